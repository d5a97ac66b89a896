// Stand-in for the loader's generated hooks on the game's methods: each hook added runs around the ones before it,
// and the innermost call runs the game's own method.
using System.Collections.Generic;

namespace On.RoR2
{
    public static class DeathRewards
    {
        public delegate void orig_OnKilledServer(global::RoR2.DeathRewards self, global::RoR2.DamageReport damageReport);
        public delegate void hook_OnKilledServer(orig_OnKilledServer orig, global::RoR2.DeathRewards self, global::RoR2.DamageReport damageReport);

        private static readonly List<hook_OnKilledServer> hooks = new List<hook_OnKilledServer>();

        public static event hook_OnKilledServer OnKilledServer { add => hooks.Add(value); remove => hooks.Remove(value); }

        internal static void Invoke(global::RoR2.DeathRewards self, global::RoR2.DamageReport damageReport)
        {
            orig_OnKilledServer call = (rewards, report) => rewards.PayKiller(report);
            foreach (hook_OnKilledServer hook in hooks)
            {
                orig_OnKilledServer inner = call;
                call = (rewards, report) => hook(inner, rewards, report);
            }
            call(self, damageReport);
        }
    }
}
