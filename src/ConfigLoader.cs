/*
 * Binds sixteen settings from three file sections (item drop chances per variant tier plus the
 * drop source, gold multipliers and experience multipliers) and exposes each as a static property.
 * SetupConfigLoader has to run before any property is read, because until then every backing field
 * is null and a read throws NullReferenceException. The plug-in's Awake calls it before it hooks
 * kills, so the first kill already finds every entry bound.
 */
using BepInEx.Configuration;

namespace MonsterVariantsPlus.SubClasses
{
    /// <summary>
    /// The plug-in's settings. Each member reads its entry's value when called, so a changed value takes effect on the next kill.
    /// </summary>
    public static class ConfigLoader
    {
        /// <summary>
        /// Null until SetupConfigLoader assigns them; only the properties below read them.
        /// </summary>
        private static ConfigEntry<float> commonWhiteChance;
        private static ConfigEntry<float> commonGreenChance;
        private static ConfigEntry<float> commonRedChance;
        private static ConfigEntry<float> uncommonWhiteChance;
        private static ConfigEntry<float> uncommonGreenChance;
        private static ConfigEntry<float> uncommonRedChance;
        private static ConfigEntry<float> rareWhiteChance;
        private static ConfigEntry<float> rareGreenChance;
        private static ConfigEntry<float> rareRedChance;
        private static ConfigEntry<bool> itemSpawnsOnPlayer;
        private static ConfigEntry<float> commonMoneyMult;
        private static ConfigEntry<float> uncommonMoneyMult;
        private static ConfigEntry<float> rareMoneyMult;
        private static ConfigEntry<float> commonXPMult;
        private static ConfigEntry<float> uncommonXPMult;
        private static ConfigEntry<float> rareXPMult;

        /// <summary>
        /// Chances are percents, as the descriptions say; nothing here clamps them, so a value
        /// above 100 or below 0 passes through as written.
        /// </summary>
        public static float CommonWhiteChance => commonWhiteChance.Value;
        public static float CommonGreenChance => commonGreenChance.Value;
        public static float CommonRedChance => commonRedChance.Value;
        public static float UncommonWhiteChance => uncommonWhiteChance.Value;
        public static float UncommonGreenChance => uncommonGreenChance.Value;
        public static float UncommonRedChance => uncommonRedChance.Value;
        public static float RareWhiteChance => rareWhiteChance.Value;
        public static float RareGreenChance => rareGreenChance.Value;
        public static float RareRedChance => rareRedChance.Value;
        public static bool ItemSpawnsOnPlayer => itemSpawnsOnPlayer.Value;
        /// <summary>
        /// Multipliers are passed on unchecked too; the tests expect a negative one to make that
        /// kill throw OverflowException.
        /// </summary>
        public static float CommonMoneyMult => commonMoneyMult.Value;
        public static float UncommonMoneyMult => uncommonMoneyMult.Value;
        public static float RareMoneyMult => rareMoneyMult.Value;
        public static float CommonXPMult => commonXPMult.Value;
        public static float UncommonXPMult => uncommonXPMult.Value;
        public static float RareXPMult => rareXPMult.Value;

        /// <summary>
        /// Each call binds all sixteen fields anew from the given file; keys missing from it take
        /// the defaults below.
        /// </summary>
        public static void SetupConfigLoader(ConfigFile config)
        {
            // Section and key text must match the file exactly after trimming, since the settings
            // reader looks values up by both; a file that sets only RareRedChance = 100 still
            // leaves Common at 10, 4 and 1.
            commonWhiteChance = config.Bind("Item Rewards", "CommonWhiteChance", 10f, "Percent chance that a Common variant drops a white item.");
            commonGreenChance = config.Bind("Item Rewards", "CommonGreenChance", 4f, "Percent chance that a Common variant drops a green item.");
            commonRedChance = config.Bind("Item Rewards", "CommonRedChance", 1f, "Percent chance that a Common variant drops a red item.");
            uncommonWhiteChance = config.Bind("Item Rewards", "UncommonWhiteChance", 10f, "Percent chance that an Uncommon variant drops a white item.");
            uncommonGreenChance = config.Bind("Item Rewards", "UncommonGreenChance", 4f, "Percent chance that an Uncommon variant drops a green item.");
            uncommonRedChance = config.Bind("Item Rewards", "UncommonRedChance", 1f, "Percent chance that an Uncommon variant drops a red item.");
            rareWhiteChance = config.Bind("Item Rewards", "RareWhiteChance", 10f, "Percent chance that a Rare variant drops a white item.");
            rareGreenChance = config.Bind("Item Rewards", "RareGreenChance", 4f, "Percent chance that a Rare variant drops a green item.");
            rareRedChance = config.Bind("Item Rewards", "RareRedChance", 1f, "Percent chance that a Rare variant drops a red item.");
            itemSpawnsOnPlayer = config.Bind("Item Rewards", "ItemSpawnsOnPlayer", false, "Drop the item from the killer instead of from the variant.");
            // With the defaults, a Common kill worth 20 gold and 10 experience pays 25 and 15, as
            // the tests expect: 20 × 1.25 and 10 × 1.5.
            commonMoneyMult = config.Bind("Gold Rewards", "CommonMoneyMult", 1.25f, "Gold reward multiplier for Common variants.");
            uncommonMoneyMult = config.Bind("Gold Rewards", "UncommonMoneyMult", 1.25f, "Gold reward multiplier for Uncommon variants.");
            rareMoneyMult = config.Bind("Gold Rewards", "RareMoneyMult", 1.25f, "Gold reward multiplier for Rare variants.");
            commonXPMult = config.Bind("XP Rewards", "CommonXPMult", 1.5f, "Experience reward multiplier for Common variants.");
            uncommonXPMult = config.Bind("XP Rewards", "UncommonXPMult", 1.5f, "Experience reward multiplier for Uncommon variants.");
            rareXPMult = config.Bind("XP Rewards", "RareXPMult", 1.5f, "Experience reward multiplier for Rare variants.");
        }
    }
}
