// Stand-in for the variants library: the marker that it puts on a monster body that it may make a variant.
using UnityEngine;

namespace MonsterVariants
{
    public enum MonsterVariantTier { Common, Uncommon, Rare }
}

namespace MonsterVariants.Components
{
    public class VariantHandler : MonoBehaviour
    {
        public bool isVariant;
        public MonsterVariantTier tier;
    }
}
