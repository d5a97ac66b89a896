/*
 * An entity state that makes the body invisible and intangible, slides it toward the ground node
 * nearest a point ahead along its movement input, then explodes where it arrives. OnEnter hides
 * the model, disables hurt boxes and the motor, and fixes the start and destination. FixedUpdate
 * interpolates the position each tick, and once the duration has passed the authority fires the
 * blast and returns to the main state. OnExit reverses each change OnEnter made and plays the
 * closing sound, effect and overlay. Timing, sounds, effect and overlay material are read from the
 * static fields of the ImpMonster BlinkState.
 */
using EntityStates;
using EntityStates.ImpMonster;
using RoR2;
using RoR2.Navigation;
using UnityEngine;

namespace MonsterVariantsPlus.SubClasses.Skills.States.VoidReaver
{
    public class KamikazeBlink : BaseState
    {
        public static float duration = 0.3f;

        public static float blinkDistance = 120f;

        private Transform modelTransform;

        public static GameObject blinkPrefab;

        public static Material destealthMaterial;

        private float stopwatch;

        private Vector3 blinkDestination = Vector3.zero;

        private Vector3 blinkStart = Vector3.zero;

        public static string beginSoundString;

        public static string endSoundString;

        private Animator animator;

        private CharacterModel characterModel;

        private HurtBoxGroup hurtboxGroup;

        private float originalMass;

        public override void OnEnter()
        {
            base.OnEnter();
            Util.PlaySound(BlinkState.beginSoundString, base.gameObject);
            modelTransform = GetModelTransform();
            CharacterMotor characterMotor = base.GetComponent<CharacterMotor>();
            // A very large mass keeps the body from being shoved while it moves; OnExit restores the mass.
            originalMass = characterMotor.mass;
            characterMotor.mass = 69420f;
            if (modelTransform)
            {
                animator = modelTransform.GetComponent<Animator>();
                characterModel = modelTransform.GetComponent<CharacterModel>();
                hurtboxGroup = modelTransform.GetComponent<HurtBoxGroup>();
            }
            // invisibilityCount and hurtBoxesDeactivatorCounter are counters. Each increment here
            // is matched by a decrement in OnExit, so other effects holding them stay in force.
            if (characterModel)
            {
                characterModel.invisibilityCount++;
            }
            if (hurtboxGroup)
            {
                hurtboxGroup.hurtBoxesDeactivatorCounter++;
            }
            // With the motor disabled, it adds no movement of its own while FixedUpdate places the
            // body directly.
            if (base.characterMotor)
            {
                base.characterMotor.enabled = false;
            }
            // The target point lies blinkDistance along the move input. With no input, moveVector
            // is zero and the search centres on the current position.
            Vector3 blinkOffset = base.inputBank.moveVector * blinkDistance;
            blinkDestination = base.transform.position;
            blinkStart = base.transform.position;
            NodeGraph groundNodes = SceneInfo.instance.groundNodes;
            // The destination snaps to the nearest ground node for the body's hull size, with no
            // distance limit.
            NodeGraph.NodeIndex nodeIndex = groundNodes.FindClosestNode(base.transform.position + blinkOffset, base.characterBody.hullClassification, float.PositiveInfinity);
            groundNodes.GetNodePosition(nodeIndex, out blinkDestination);
            // Node positions lie on the ground. Adding the gap between the transform and the foot
            // position lifts the destination to where the transform sits when standing there.
            blinkDestination += base.transform.position - base.characterBody.footPosition;
            CreateBlinkEffect(Util.GetCorePosition(base.gameObject));
        }

        private void CreateBlinkEffect(Vector3 origin)
        {
            EffectData effectData = new EffectData();
            // The effect faces along the blink path. OnExit spawns it again at the arrival point.
            effectData.rotation = Util.QuaternionSafeLookRotation(blinkDestination - blinkStart);
            effectData.origin = origin;
            EffectManager.SpawnEffect(BlinkState.blinkPrefab, effectData, false);
        }

        private void SetPosition(Vector3 newPosition)
        {
            if (base.characterMotor)
            {
                base.characterMotor.Motor.SetPositionAndRotation(newPosition, Quaternion.identity, true);
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            stopwatch += Time.fixedDeltaTime;
            if (base.characterMotor && base.characterDirection)
            {
                base.characterMotor.velocity = Vector3.zero;
            }
            // stopwatch / duration is the interpolation fraction. With a 0.3 s duration and a 0.02
            // s tick, the body covers one fifteenth of the path per tick. Lerp clamps the
            // fraction, so later ticks hold at the destination.
            SetPosition(Vector3.Lerp(blinkStart, blinkDestination, stopwatch / BlinkState.duration));
            // Only the authority fires the blast and switches to the main state, so the explosion
            // is created once.
            if (stopwatch >= BlinkState.duration && base.isAuthority)
            {
                detonate();
                outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            Util.PlaySound(BlinkState.endSoundString, base.gameObject);
            CreateBlinkEffect(Util.GetCorePosition(base.gameObject));
            modelTransform = GetModelTransform();
            // The overlay is added to the animator's object, so it relies on animator having been
            // found in OnEnter. It fades the destealth material from full alpha to zero over one
            // second.
            if (modelTransform && BlinkState.destealthMaterial)
            {
                TemporaryOverlay temporaryOverlay = animator.gameObject.AddComponent<TemporaryOverlay>();
                temporaryOverlay.duration = 1f;
                temporaryOverlay.destroyComponentOnEnd = true;
                temporaryOverlay.originalMaterial = BlinkState.destealthMaterial;
                temporaryOverlay.inspectorCharacterModel = animator.gameObject.GetComponent<CharacterModel>();
                temporaryOverlay.alphaCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
                temporaryOverlay.animateShaderAlpha = true;
            }
            if (characterModel)
            {
                characterModel.invisibilityCount--;
            }
            if (hurtboxGroup)
            {
                hurtboxGroup.hurtBoxesDeactivatorCounter--;
            }
            if (base.characterMotor)
            {
                base.characterMotor.enabled = true;
                base.characterMotor.mass = originalMass;
            }
            PlayAnimation("Gesture, Additive", "BlinkEnd");
            // On the authority, the body leaves the blink with a one-second CloakSpeed buff and
            // sprinting turned on.
            if (base.isAuthority)
            {
                base.characterBody.AddTimedBuff(RoR2Content.Buffs.CloakSpeed, 1f);
                base.characterBody.isSprinting = true;
            }
            base.OnExit();
        }

        /// <summary>
        /// The blast is centred on the body with radius 5 and no falloff, so each target inside
        /// takes the full damageStat and a one-second stun. The attacker is never hit.
        /// </summary>
        protected BlastAttack.Result detonate()
        {
            BlastAttack blastAttack = new BlastAttack();
            blastAttack.attacker = base.gameObject;
            blastAttack.inflictor = base.gameObject;
            blastAttack.teamIndex = TeamComponent.GetObjectTeam(base.gameObject);
            blastAttack.baseDamage = base.damageStat;
            blastAttack.procCoefficient = 1f;
            blastAttack.damageType = DamageType.Stun1s;
            blastAttack.crit = Util.CheckRoll(base.characterBody.crit, base.characterBody.master);
            blastAttack.position = base.characterBody.transform.position;
            blastAttack.radius = 5f;
            blastAttack.falloffModel = BlastAttack.FalloffModel.None;
            blastAttack.attackerFiltering = AttackerFiltering.NeverHitSelf;
            return blastAttack.Fire();
        }

        /// <summary>
        /// Only interrupts of Stun priority or higher can cut the blink short.
        /// </summary>
        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Stun;
        }
    }
}
