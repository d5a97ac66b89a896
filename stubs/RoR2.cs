// Stand-in for the game: the run, bodies and their components, rewards, pickups, blasts and the ground node graph,
// with the members that the plug-in calls. What the game would draw, sound or send over the network is left out;
// what it makes happen in the world prints one line.
using EntityStates;
using RoR2;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoR2
{
    public class Run
    {
        public static Run instance;
        public int participatingPlayerCount;
        public List<PickupIndex> availableTier1DropList, availableTier2DropList, availableTier3DropList;
        public Xoroshiro128Plus treasureRng;
    }

    public class Xoroshiro128Plus
    {
        private readonly System.Random source;
        /// <summary>
        /// Wraps System.Random seeded with the seed's low 32 bits, so its draws differ from the
        /// game's own xoroshiro128+ generator for the same seed.
        /// </summary>
        public Xoroshiro128Plus(ulong seed) { source = new System.Random((int)seed); }
        public int RangeInt(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    public struct PickupIndex
    {
        public string name;
        public override string ToString() => name;
    }

    public static class PickupDropletController
    {
        public static void CreatePickupDroplet(PickupIndex pickupIndex, Vector3 position, Vector3 velocity) =>
            Console.WriteLine($"droplet {pickupIndex} at {position} velocity {velocity}");
    }

    public class DamageReport { public CharacterBody victimBody, attackerBody; }

    public class DeathRewards : MonoBehaviour
    {
        public uint goldReward, expReward;
        public void OnKilledServer(DamageReport damageReport) => On.RoR2.DeathRewards.Invoke(this, damageReport);
        internal void PayKiller(DamageReport damageReport) => Console.WriteLine($"killer paid {goldReward} gold, {expReward} experience");
    }

    public class CharacterBody : MonoBehaviour
    {
        public float damage, crit;
        public bool isSprinting;
        public HullClassification hullClassification;
        public CharacterMaster master;
        public Vector3 footOffset;
        public Vector3 footPosition => transform.position + footOffset;
        public readonly Dictionary<BuffDef, float> timedBuffs = new Dictionary<BuffDef, float>();
        public void AddTimedBuff(BuffDef buffDef, float duration) => timedBuffs[buffDef] = duration;
    }

    public enum HullClassification { Human }

    public class CharacterMaster : MonoBehaviour { }

    public class CharacterMotor : KinematicCharacterController.BaseCharacterController
    {
        public float mass;
        public Vector3 velocity;
    }

    public class CharacterDirection : MonoBehaviour { }

    public class InputBankTest : MonoBehaviour { public Vector3 moveVector; }

    public class CharacterModel : MonoBehaviour { public int invisibilityCount; }

    public class HurtBoxGroup : MonoBehaviour { public int hurtBoxesDeactivatorCounter; }

    public class TemporaryOverlay : MonoBehaviour
    {
        public float duration;
        public bool destroyComponentOnEnd, animateShaderAlpha;
        public Material originalMaterial;
        public CharacterModel inspectorCharacterModel;
        public AnimationCurve alphaCurve;
    }

    public class BuffDef { public string name; }

    public static class RoR2Content
    {
        public static class Buffs { public static readonly BuffDef CloakSpeed = new BuffDef { name = "CloakSpeed" }; }
    }

    public enum TeamIndex { None }

    public class TeamComponent : MonoBehaviour
    {
        public TeamIndex teamIndex;
        public static TeamIndex GetObjectTeam(GameObject gameObject) => gameObject.GetComponent<TeamComponent>()?.teamIndex ?? TeamIndex.None;
    }

    public enum DamageType { Stun1s }

    public enum AttackerFiltering { NeverHitSelf }

    public class BlastAttack
    {
        public GameObject attacker, inflictor;
        public TeamIndex teamIndex;
        public float baseDamage, procCoefficient, radius;
        public DamageType damageType;
        public bool crit;
        public Vector3 position;
        public FalloffModel falloffModel;
        public AttackerFiltering attackerFiltering;
        public enum FalloffModel { None }
        public struct Result { }
        public Result Fire()
        {
            Console.WriteLine($"blast at {position} radius {radius} damage {baseDamage} {damageType}");
            return new Result();
        }
    }

    public class EffectData
    {
        public Quaternion rotation;
        public Vector3 origin;
    }

    public static class EffectManager
    {
        public static void SpawnEffect(GameObject effectPrefab, EffectData effectData, bool transmit) { }
    }

    public static class Util
    {
        public static void PlaySound(string soundString, GameObject gameObject) { }
        /// <summary>
        /// Uses the transform position; the game gives a body's core position when the object has
        /// one.
        /// </summary>
        public static Vector3 GetCorePosition(GameObject gameObject) => gameObject.transform.position;
        public static Quaternion QuaternionSafeLookRotation(Vector3 forward) => Quaternion.identity;
        /// <summary>
        /// Ignores the master, whose luck can reroll the chance in the game.
        /// </summary>
        public static bool CheckRoll(float percentChance, CharacterMaster master) => UnityEngine.Random.Range(0f, 100f) < percentChance;
    }

    public class EntityStateMachine : MonoBehaviour
    {
        public EntityState state;
        private EntityState nextState;
        public void SetState(EntityState newState)
        {
            state?.OnExit();
            state = newState;
            newState.outer = this;
            newState.OnEnter();
        }
        /// <summary>
        /// Always goes to Idle, whereas the game's machine goes to its configured main state.
        /// </summary>
        public void SetNextStateToMain() => nextState = new Idle();
        public void FixedUpdate()
        {
            state?.FixedUpdate();
            if (nextState == null) return;
            EntityState next = nextState;
            nextState = null;
            SetState(next);
        }
    }

    public class SceneInfo
    {
        public static SceneInfo instance;
        public Navigation.NodeGraph groundNodes;
    }
}

namespace RoR2.Navigation
{
    public class NodeGraph
    {
        public Vector3[] nodes;
        public struct NodeIndex { public int nodeIndex; }
        /// <summary>
        /// Ignores the hull class, which the game uses to skip nodes that the hull can't use.
        /// </summary>
        public NodeIndex FindClosestNode(Vector3 position, HullClassification hullClassification, float maxDistance)
        {
            NodeIndex closest = new NodeIndex { nodeIndex = -1 };
            float closestDistance = maxDistance * maxDistance;
            for (int i = 0; i < nodes.Length; i++)
            {
                float distance = (nodes[i] - position).sqrMagnitude;
                if (distance <= closestDistance)
                {
                    closest.nodeIndex = i;
                    closestDistance = distance;
                }
            }
            return closest;
        }
        public bool GetNodePosition(NodeIndex nodeIndex, out Vector3 position)
        {
            bool found = nodeIndex.nodeIndex >= 0;
            position = found ? nodes[nodeIndex.nodeIndex] : Vector3.zero;
            return found;
        }
    }
}

namespace KinematicCharacterController
{
    public class BaseCharacterController : MonoBehaviour
    {
        public KinematicCharacterMotor Motor => GetComponent<KinematicCharacterMotor>();
    }

    public class KinematicCharacterMotor : MonoBehaviour
    {
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation, bool bypassInterpolation)
        {
            transform.position = position;
            transform.rotation = rotation;
        }
    }
}

namespace EntityStates
{
    public enum InterruptPriority { Any, Stun }

    public class EntityState
    {
        public EntityStateMachine outer;
        public GameObject gameObject => outer.gameObject;
        public Transform transform => gameObject.transform;
        public CharacterBody characterBody => GetComponent<CharacterBody>();
        public CharacterMotor characterMotor => GetComponent<CharacterMotor>();
        public CharacterDirection characterDirection => GetComponent<CharacterDirection>();
        public InputBankTest inputBank => GetComponent<InputBankTest>();
        // Here the game runs as its own host, which has authority over every object.
        public bool isAuthority => true;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // The body's own object stands for its model.
        public Transform GetModelTransform() => transform;
        public void PlayAnimation(string layerName, string animationStateName) { }
        public virtual void OnEnter() { }
        public virtual void FixedUpdate() { }
        public virtual void OnExit() { }
        public virtual InterruptPriority GetMinimumInterruptPriority() => InterruptPriority.Any;
    }

    public class BaseState : EntityState
    {
        public float damageStat;
        public override void OnEnter()
        {
            base.OnEnter();
            // Only the damage stat is copied; the game's BaseState also takes attack speed, crit
            // and move speed.
            if (characterBody) damageStat = characterBody.damage;
        }
    }

    public class Idle : EntityState { }

}

namespace EntityStates.ImpMonster
{
    public class BlinkState : BaseState
    {
        public static float duration = 0.3f;
        public static GameObject blinkPrefab;
        public static Material destealthMaterial = new Material();
        public static string beginSoundString, endSoundString;
    }
}
