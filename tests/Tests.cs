/*
 * One test a job of the mod, run through the host of stubs/ on the repo's mod folder.
 */
using MilkableMares;
using RimWorld;
using Verse;
using Xunit;
using static MilkableMares.MilkableMaresSettings;

public class Jobs
{
    /// <summary>
    /// Holds all console output of host, stubs and mod for the whole run, so later assertions also
    /// see text written by the static constructor and by other tests.
    /// </summary>
    static readonly StringWriter Out = new();
    static readonly Mod Mod;
    static readonly int Started;
    const string Saved = "Config/MilkableMaresSettings.xml";

    static Jobs()
    {
        Console.SetOut(Out);
        Directory.CreateDirectory("Config");
        // Written before the host starts so that the mod's constructor loads a milk level of 12,
        // which the Start test expects to find on the horse's milk amount.
        File.WriteAllText(Saved, "<ModSettings><MilkableMares_MilkLevel>12</MilkableMares_MilkLevel></ModSettings>");
        Mod = Host.Start("../../../..", true)[0];
        Mod.WriteSettings();
        // The host started in the play scene; from here on, writes count as out of play unless a
        // test sets the flag itself.
        GenScene.InPlayScene = false;
        Started = Horse.milkAmount;
    }

    static CompProperties_Milkable Horse => ThingDef.Named("Horse").GetCompProperties<CompProperties_Milkable>();

    [Fact]
    public void Start()
    {
        Assert.Contains("Milkable Mares: v1.0.0.0", Out.ToString());
        Assert.Equal(12, Started);
    }

    [Fact]
    public void SettingsPersist()
    {
        Mod.WriteSettings();
        foreach (var key in new[] { "MilkLevel", "MilkInterval", "disableYogurt" }) Assert.Contains("MilkableMares_" + key, File.ReadAllText(Saved));
        disableStallionYogurt = false;
        File.WriteAllText(Saved, "<ModSettings/>");
        // A new instance reads the file again because the stub caches settings per Mod; the empty
        // file gives every value its default, asserted as 9, 2 and true.
        new MilkableMaresMod(null);
        Assert.Equal((9, 2, true), (MilkLevel, MilkInterval, disableStallionYogurt));
        File.Delete(Saved);
        MilkLevel = 5;
        // With no file, nothing is loaded, so the static value set just before must survive.
        new MilkableMaresMod(null);
        Assert.Equal(5, MilkLevel);
    }

    [Fact]
    public void Window()
    {
        (MilkLevel, disableStallionYogurt) = (1, true);
        // The first, empty line only prints; each later line clicks the control with that number,
        // and 99999 typed into control 9 must be clamped to 9999.
        Host.Window(Mod, new StringReader("6\n10\n5\n9 99999\nclose"));
        Assert.Contains("== Milkable Mares ==\n1. column 1, y 5: Milk settings", Out.ToString());
        Assert.Equal((2, 9999, false), (MilkLevel, MilkInterval, disableStallionYogurt));
    }

    [Fact]
    public void Save()
    {
        // Derived from the last applied value so that the write sees a change whatever earlier
        // tests left.
        MilkLevel = Global.lastMilkLevel + 1;
        Mod.WriteSettings();
        Assert.Equal((MilkLevel, MilkLevel), (Global.lastMilkLevel, Horse.milkAmount));
        Assert.DoesNotContain("reload", Out.ToString());
        GenScene.InPlayScene = true;
        MilkInterval = Global.lastMilkInterval + 1;
        Mod.WriteSettings();
        GenScene.InPlayScene = false;
        Assert.Contains("[PositiveEvent] Milk settings changed: reload", Out.ToString());
        // No setting changed since the last write, so the mod must not apply the amount again and
        // the zero must stay.
        Horse.milkAmount = 0;
        Mod.WriteSettings();
        Assert.Equal(0, Horse.milkAmount);
    }
}
