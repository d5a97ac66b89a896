/*
 * Scales a monster's gold reward by the configured multiplier for its variant tier. Common and
 * Uncommon use their own settings, and any other tier falls through to the Rare multiplier.
 */
using MonsterVariants.Components;
using System;

namespace MonsterVariantsPlus.SubClasses
{
    public class MultiplyGold
    {
        public static uint MultiplyMoney(uint monsterGold, VariantHandler enemyVariant)
        {
            float multCommon = ConfigLoader.CommonMoneyMult;
            float multUncommon = ConfigLoader.UncommonMoneyMult;
            float multRare = ConfigLoader.RareMoneyMult;

            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Common)
            {
                // The uint passes through int to float. A value above int.MaxValue makes
                // Convert.ToInt32 throw OverflowException.
                Single monsterGoldSingle = Convert.ToInt32(monsterGold);
                monsterGoldSingle = monsterGoldSingle * multCommon;
                // Convert.ToUInt32 rounds to the nearest whole number, with ties going to even, so
                // 25 gold × 1.5 = 37.5 becomes 38. A negative product throws OverflowException.
                uint monsterGoldInt = Convert.ToUInt32(monsterGoldSingle);
                return monsterGoldInt;
            }
            if (enemyVariant.tier == MonsterVariants.MonsterVariantTier.Uncommon)
            {
                Single monsterGoldSingle = Convert.ToInt32(monsterGold);
                monsterGoldSingle = monsterGoldSingle * multUncommon;
                uint monsterGoldInt = Convert.ToUInt32(monsterGoldSingle);
                return monsterGoldInt;
            }
            else
            {
                Single monsterGoldSingle = Convert.ToInt32(monsterGold);
                monsterGoldSingle = monsterGoldSingle * multRare;
                uint monsterGoldInt = Convert.ToUInt32(monsterGoldSingle);
                return monsterGoldInt;
            }
        }
    }
}
