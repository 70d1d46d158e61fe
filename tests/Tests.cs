/*
 * One test a job of the mod, run through the host of stubs/ on the repo's mod folder.
 */
using MilkableMares;
using RimWorld;
using Verse;
using Xunit;

public class Jobs
{
    static readonly StringWriter Out = new();
    static readonly Mod Mod;
    const string File = "Config/MilkableMaresSettings.xml";

    static Jobs()
    {
        Console.SetOut(Out);
        Directory.CreateDirectory("Config");
        System.IO.File.WriteAllText(File, "<ModSettings><MilkableMares_MilkLevel>12</MilkableMares_MilkLevel></ModSettings>");
        Mod = Host.Start("../../../..", false)[0];
    }

    static CompProperties_Milkable Horse => ThingDef.Named("Horse").GetCompProperties<CompProperties_Milkable>();

    [Fact]
    public void Start()
    {
        Assert.Contains("Milkable Mares: v1.0.0.0", Out.ToString());
        Assert.Equal(12, Horse.milkAmount);
    }
}
