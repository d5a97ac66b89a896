/*
 * Scales a monster's experience reward by the configured multiplier for its variant tier. Common
 * and Uncommon have their own settings, and any other tier uses the Rare multiplier.
 */
using MonsterVariants.Components;
using System;

namespace MonsterVariantsPlus.SubClasses
{
    public class MultiplyXP
    {
        public static uint MultiplyExperience(uint monsterXP, VariantHandler enemyVariant)
        {
            float multCommon = ConfigLoader.CommonXPMult;
            float multUncommon = ConfigLoader.UncommonXPMult;
            float multRare = ConfigLoader.RareXPMult;

            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Common)
            {
                // Going through int means an XP value above int.MaxValue throws OverflowException
                // before any scaling.
                Single monsterXPSingle = Convert.ToInt32(monsterXP);
                monsterXPSingle = monsterXPSingle * multCommon;
                // Rounding is to the nearest whole number, with ties going to even: 7 XP × 1.5 =
                // 10.5 gives 10. A negative multiplier makes the conversion throw.
                uint monsterXPInt = Convert.ToUInt32(monsterXPSingle);
                return monsterXPInt;
            }
            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Uncommon)
            {
                Single monsterXPSingle = Convert.ToInt32(monsterXP);
                monsterXPSingle = monsterXPSingle * multUncommon;
                uint monsterXPInt = Convert.ToUInt32(monsterXPSingle);
                return monsterXPInt;
            }
            else
            {
                Single monsterXPSingle = Convert.ToInt32(monsterXP);
                monsterXPSingle = monsterXPSingle * multRare;
                uint monsterXPInt = Convert.ToUInt32(monsterXPSingle);
                return monsterXPInt;
            }
        }
    }
}
