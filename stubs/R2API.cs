// Stand-in for the content helper library: it keeps the entity state types registered with the game.
using System;
using System.Collections.Generic;

namespace R2API
{
    public static class LoadoutAPI
    {
        public static readonly HashSet<Type> registeredStates = new HashSet<Type>();
        public static bool AddSkill(Type type) => registeredStates.Add(type);
    }
}
