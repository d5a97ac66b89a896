/*
 * Each test writes a settings file into a new temporary folder, runs the built example with that
 * folder and its commands, and checks the printed lines and, where it matters, the exit code.
 * RunExample returns the standard output followed by the error output, so an unhandled exception's
 * text is part of what the tests match.
 */
using System.Diagnostics;
using Xunit;

// Each test runs the example, which starts the plug-in as the loader does and plays the game's part, in a process of
// its own, so that the plug-in's static state starts fresh with the settings file that the test writes.
public class ExampleTests
{
    private static (string output, int exitCode) RunExample(string settings, params string[] commands)
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The name must be the plug-in GUID plus .cfg, the file that the base plug-in class opens.
        File.WriteAllText(Path.Combine(folder, "VariantRewards.cfg"), settings);
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string argument in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), folder }.Concat(commands))
            start.ArgumentList.Add(argument);
        using Process process = Process.Start(start)!;
        string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        process.WaitForExit();
        return (output, process.ExitCode);
    }

    [Fact]
    public void VariantKillPaysMultipliedRewardsAndDropsAnItem_OtherKillsAreUnchanged()
    {
        (string output, int exitCode) = RunExample("[Item Rewards]\nRareRedChance = 100\n[Gold Rewards]\nRareMoneyMult = 2\n[XP Rewards]\nRareXPMult = 3\n",
            "Rare:20:10", "None:20:10");

        Assert.Equal(0, exitCode);
        // Rare with multipliers 2 and 3 turns 20 gold and 10 experience into 40 and 30, and a red
        // chance of 100 drops a red item at the victim's z 10; the None kill is paid as given.
        Assert.Equal("kill Rare:20:10\ndroplet red1 at (0.0, 0.0, 10.0) velocity (5.0, 20.0, 0.0)\nkiller paid 40 gold, 30 experience\n"
            + "kill None:20:10\nkiller paid 20 gold, 10 experience\n", output);
    }

    [Fact]
    public void ItemChancesAreStackedBands_AndTheDropCanComeFromTheKiller()
    {
        string settings = "# all chances of Uncommon at 0, Rare green only\n[Item Rewards]\nItemSpawnsOnPlayer = true\n"
            + "UncommonWhiteChance = 0\nUncommonGreenChance = 0\nUncommonRedChance = 0\nRareWhiteChance = 0\nRareGreenChance = 100\nRareRedChance = 0\n";

        (string output, _) = RunExample(settings, "Uncommon:1:1", "Rare:1:1");

        // Every Uncommon chance is 0, so no droplet may appear before the Rare kill; Rare can only
        // roll green, and ItemSpawnsOnPlayer puts the drop at the killer's z -10.
        Assert.DoesNotContain("droplet", output.Split("kill Rare")[0]);
        Assert.Matches(@"kill Rare:1:1\ndroplet green\d at \(0\.0, 0\.0, -10\.0\)", output);
    }

    [Fact]
    public void MultipliersApplyPerTier_RoundHalfToEven_MissingKeysTakeDefaults_AndANegativeOneThrows()
    {
        (string output, int exitCode) = RunExample("[Gold Rewards]\nUncommonMoneyMult = 0.5\nRareMoneyMult = -1\n[XP Rewards]\nUncommonXPMult = 0.25\n",
            "Common:20:10", "Uncommon:5:10", "Rare:20:10");

        Assert.Matches(@"kill Common:20:10\n(droplet .*\n)?killer paid 25 gold, 15 experience\n", output);
        // 5 × 0.5 and 10 × 0.25 are both 2.5, and each rounds to the even 2.
        Assert.Matches(@"kill Uncommon:5:10\n(droplet .*\n)?killer paid 2 gold, 2 experience\n", output);
        // A multiplier of -1 gives -20 gold, which can't be a uint, so this kill throws before any
        // payout and the process fails.
        Assert.DoesNotContain("killer paid", output.Split("kill Rare")[1]);
        Assert.Contains("OverflowException", output);
        Assert.NotEqual(0, exitCode);
    }

    [Fact]
    public void BlinkEndsOnTheNearestGroundNode_ThenExplodesAndRestoresTheBody()
    {
        (string output, int exitCode) = RunExample("", "blink:1,0");

        Assert.Equal(0, exitCode);
        Assert.Contains("blinking: invisibility 1, hurt boxes off 1, mass 69420\n"
            + "blast at (100.0, 1.0, 0.0) radius 5 damage 12 Stun1s\n"
            + "blink ended at (100.0, 1.0, 0.0): invisibility 0, hurt boxes off 0, mass 100, sprinting True, CloakSpeed 1s\n", output);
    }
}
