/*
 * Grants a possible bonus item when a monster variant dies. TryExtraReward picks one random item
 * from each of the run's white, green and red drop lists, rolls a percentage against the chances
 * configured for the variant's tier, and passes at most one of those items to CreateDroplet.
 * CreateDroplet launches the pickup from the player or from the victim, as the config selects, in
 * a direction set by the shared Offset angle.
 */
using MonsterVariants.Components;
using RoR2;
using System.Collections.Generic;
using UnityEngine;

namespace MonsterVariantsPlus.SubClasses
{
    public class ExtraRewards
    {
        /// <summary>
        /// Angle in radians: a full turn divided by the player count, so 4 players give π/2. As a
        /// static readonly field it is computed once, when the class is first used, from the run
        /// active at that moment.
        /// </summary>
        private static readonly float Offset = (2 * Mathf.PI) / Run.instance.participatingPlayerCount;
        public static void TryExtraReward(VariantHandler enemyVariant, CharacterBody victimBody, CharacterBody playerBody)
        {

            List<PickupIndex> itemListTier1 = Run.instance.availableTier1DropList;
            // All three tier variables refer to the same run treasureRng, so each call takes three
            // draws from it whether or not anything drops.
            Xoroshiro128Plus itemRandomTier1 = Run.instance.treasureRng;
            int nextItemTier1 = itemRandomTier1.RangeInt(0, itemListTier1.Count); //this works as long as there is at least one item in the list

            List<PickupIndex> itemListTier2 = Run.instance.availableTier2DropList;
            Xoroshiro128Plus itemRandomTier2 = Run.instance.treasureRng;
            int nextItemTier2 = itemRandomTier2.RangeInt(0, itemListTier2.Count);

            List<PickupIndex> itemListTier3 = Run.instance.availableTier3DropList;
            Xoroshiro128Plus itemRandomTier3 = Run.instance.treasureRng;
            int nextItemTier3 = itemRandomTier3.RangeInt(0, itemListTier3.Count);


            // The roll is checked against cumulative thresholds, red first. With red 2, green 8
            // and white 30, a roll under 2 gives red, 2 up to 10 gives green, 10 up to 40 gives
            // white, and 40 or more gives nothing.
            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Common)
            {
                // The tier roll comes from Unity's global generator, not the run's treasureRng.
                float rollResult = UnityEngine.Random.Range(0f, 100f);

                if (rollResult < ConfigLoader.CommonRedChance)
                {
                    CreateDroplet(itemListTier3, nextItemTier3, victimBody, playerBody);
                }
                else if (rollResult < ConfigLoader.CommonGreenChance + ConfigLoader.CommonRedChance)
                {
                    CreateDroplet(itemListTier2, nextItemTier2, victimBody, playerBody);
                }
                else if (rollResult < ConfigLoader.CommonWhiteChance + ConfigLoader.CommonGreenChance + ConfigLoader.CommonRedChance)
                {
                    CreateDroplet(itemListTier1, nextItemTier1, victimBody, playerBody);
                }
            }


            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Uncommon)
            {
                float rollResult = UnityEngine.Random.Range(0f, 100f);

                if (rollResult < ConfigLoader.UncommonRedChance)
                {
                    CreateDroplet(itemListTier3, nextItemTier3, victimBody, playerBody);
                }
                else if (rollResult < ConfigLoader.UncommonGreenChance + ConfigLoader.UncommonRedChance)
                {
                    CreateDroplet(itemListTier2, nextItemTier2, victimBody, playerBody);
                }
                else if (rollResult < ConfigLoader.UncommonWhiteChance + ConfigLoader.UncommonGreenChance + ConfigLoader.UncommonRedChance)
                {
                    CreateDroplet(itemListTier1, nextItemTier1, victimBody, playerBody);
                }
            }

            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Rare)
            {
                float rollResult = UnityEngine.Random.Range(0f, 100f);

                if (rollResult < ConfigLoader.RareRedChance)
                {
                    CreateDroplet(itemListTier3, nextItemTier3, victimBody, playerBody);
                }
                else if (rollResult < ConfigLoader.RareGreenChance + ConfigLoader.RareRedChance)
                {
                    CreateDroplet(itemListTier2, nextItemTier2, victimBody, playerBody);
                }
                else if (rollResult < ConfigLoader.RareWhiteChance + ConfigLoader.RareGreenChance + ConfigLoader.RareRedChance)
                {
                    CreateDroplet(itemListTier1, nextItemTier1, victimBody, playerBody);
                }
            }
        }

        /// <summary>
        /// nextItem must be a valid index into itemList, which holds when it came from RangeInt
        /// over that list's count.
        /// </summary>
        private static void CreateDroplet(List<PickupIndex> itemList, int nextItem, CharacterBody victimBody, CharacterBody playerBody)
        {
            // Launch velocity is 20 upward plus 5 sideways in the Offset direction. With Offset
            // π/2 the sideways part is (0, 0, 5), so the item flies up and forward.
            Vector3 offsetFromPlayer = (Vector3.up * 20f) + (5f * Vector3.right * Mathf.Cos(Offset)) + (5f * Vector3.forward * Mathf.Sin(Offset));
            Vector3 offsetFromEnemy = (Vector3.up * 20f) + (5f * Vector3.right * Mathf.Cos(Offset)) + (5f * Vector3.forward * Mathf.Sin(Offset));
            // When ItemSpawnsOnPlayer is set, the droplet starts at the player and the method
            // returns early. Otherwise it starts at the victim.
            if (ConfigLoader.ItemSpawnsOnPlayer)
            {
                PickupDropletController.CreatePickupDroplet(itemList[nextItem], playerBody.transform.position, offsetFromPlayer);
                return;
            }
            PickupDropletController.CreatePickupDroplet(itemList[nextItem], victimBody.transform.position, offsetFromEnemy);


        }
    }
}
