// The host's part, played as the mod loader and the game would: the loader points the settings at the folder named
// first and starts the plug-in; the game makes a run with one player, then each kill named (Tier:gold:xp, Tier None
// for a monster that is no variant) and the blink (blink:x,z, the move input) on a small ground graph.
using BepInEx;
using MonsterVariants;
using MonsterVariants.Components;
using MonsterVariantsPlus;
using R2API;
using RoR2;
using RoR2.Navigation;
using System.Globalization;
using UnityEngine;

// Must be set before the plug-in object exists: its base constructor opens the file named by the
// GUID plus .cfg in this folder, here VariantRewards.cfg.
Paths.ConfigPath = args[0];
// The stub AddComponent runs only the constructor, so Awake is called by hand to bind the
// settings, hook kills and register the blink state.
new GameObject().AddComponent<VariantRewardsPlugin>().Awake();
List<PickupIndex> Items(params string[] names) => names.Select(name => new PickupIndex { name = name }).ToList();
// Seed 1 makes the stub generator draw the same sequence on every run.
Run.instance = new Run
{
    participatingPlayerCount = 1,
    availableTier1DropList = Items("white1", "white2", "white3"),
    availableTier2DropList = Items("green1", "green2"),
    availableTier3DropList = Items("red1", "red2"),
    treasureRng = new Xoroshiro128Plus(1),
};
// The killer stands at z -10 and each victim at z 10, so a printed droplet position tells which
// body it came from.
CharacterBody killer = new GameObject().AddComponent<CharacterBody>();
killer.transform.position = new Vector3(0f, 0f, -10f);

// Each later argument is split on colons: "Rare:20:10" gives tier Rare, 20 gold and 10 experience;
// a kill with fewer than three parts throws.
foreach (string[] command in args.Skip(1).Select(arg => arg.Split(':')))
{
    if (command[0] == "blink")
    {
        float[] move = command[1].Split(',').Select(value => float.Parse(value, CultureInfo.InvariantCulture)).ToArray();
        Blink(new Vector3(move[0], 0f, move[1]));
        continue;
    }
    GameObject victim = new GameObject();
    victim.transform.position = new Vector3(0f, 0f, 10f);
    VariantHandler handler = victim.AddComponent<VariantHandler>();
    handler.isVariant = command[0] != "None";
    // Enum.Parse matches the tier name as written, case included; a non-variant keeps the default
    // tier, and the hook skips it anyway.
    if (handler.isVariant) handler.tier = Enum.Parse<MonsterVariantTier>(command[0]);
    DeathRewards rewards = victim.AddComponent<DeathRewards>();
    rewards.goldReward = uint.Parse(command[1]);
    rewards.expReward = uint.Parse(command[2]);
    Console.WriteLine($"kill {string.Join(":", command)}");
    rewards.OnKilledServer(new DamageReport { victimBody = victim.AddComponent<CharacterBody>(), attackerBody = killer });
}

void Blink(Vector3 moveVector)
{
    SceneInfo.instance = new SceneInfo { groundNodes = new NodeGraph { nodes = new[] {
        new Vector3(0f, 0f, 0f), new Vector3(100f, 0f, 0f), new Vector3(0f, 4f, 100f), new Vector3(-100f, 0f, 0f), new Vector3(0f, 0f, -100f) } } };
    GameObject body = new GameObject();
    // With the foot offset below, the body's foot position is (0, 0, 0), which is the first ground
    // node.
    body.transform.position = new Vector3(0f, 1f, 0f);
    CharacterBody characterBody = body.AddComponent<CharacterBody>();
    // BaseState.OnEnter copies this into damageStat when the blink state starts.
    characterBody.damage = 12f;
    characterBody.footOffset = new Vector3(0f, -1f, 0f);
    CharacterMotor motor = body.AddComponent<CharacterMotor>();
    motor.mass = 100f;
    body.AddComponent<KinematicCharacterController.KinematicCharacterMotor>();
    body.AddComponent<CharacterDirection>();
    body.AddComponent<Animator>();
    body.AddComponent<InputBankTest>().moveVector = moveVector;
    CharacterModel model = body.AddComponent<CharacterModel>();
    HurtBoxGroup hurtBoxes = body.AddComponent<HurtBoxGroup>();
    EntityStateMachine machine = body.AddComponent<EntityStateMachine>();
    string Counters() => $"invisibility {model.invisibilityCount}, hurt boxes off {hurtBoxes.hurtBoxesDeactivatorCounter}, mass {motor.mass}";
    Console.WriteLine($"blink from {body.transform.position} input {moveVector}");
    // Single throws unless exactly one state type is registered, which Awake does once; the type
    // needs a public parameterless constructor.
    machine.SetState((EntityStates.EntityState)Activator.CreateInstance(LoadoutAPI.registeredStates.Single()));
    Console.WriteLine($"blinking: {Counters()}");
    while (!(machine.state is EntityStates.Idle)) machine.FixedUpdate();
    // Reached only after the state calls SetNextStateToMain, the stub machine's one way to Idle;
    // the counters print again to compare with those printed while blinking.
    Console.WriteLine($"blink ended at {body.transform.position}: {Counters()}, sprinting {characterBody.isSprinting}, " +
        string.Join(", ", characterBody.timedBuffs.Select(buff => $"{buff.Key.name} {buff.Value}s")));
}
