/*
 * Settings are bound before the kill hook is added, so ConfigLoader's properties are ready by the
 * first kill. The hook changes the reward's gold and experience before calling orig, so the
 * original payout sees the scaled values. Every variant marker on the victim is applied in turn,
 * so two markers would scale the rewards twice.
 */
using BepInEx;
using MonsterVariants.Components;
using MonsterVariantsPlus.SubClasses;
using MonsterVariantsPlus.SubClasses.Skills.States.VoidReaver;
using R2API;

namespace MonsterVariantsPlus
{
    /// <summary>
    /// The plug-in that the loader starts: binds the settings, adds the rewards to variant kills and registers the blink state.
    /// </summary>
    [BepInPlugin("VariantRewards", "Variant Rewards", "1.0.0")]
    public class VariantRewardsPlugin : BaseUnityPlugin
    {
        public void Awake()
        {
            ConfigLoader.SetupConfigLoader(Config);
            On.RoR2.DeathRewards.OnKilledServer += (orig, self, damageReport) =>
            {
                foreach (VariantHandler handler in damageReport.victimBody.gameObject.GetComponents<VariantHandler>())
                {
                    if (!handler.isVariant) continue;
                    ExtraRewards.TryExtraReward(handler, damageReport.victimBody, damageReport.attackerBody);
                    self.goldReward = MultiplyGold.MultiplyMoney(self.goldReward, handler);
                    self.expReward = MultiplyXP.MultiplyExperience(self.expReward, handler);
                }
                orig(self, damageReport);
            };
            LoadoutAPI.AddSkill(typeof(KamikazeBlink));
        }
    }
}
