/*
 * Runs once at startup: logs the assembly version, records the current settings in Global,
 * then applies the saved settings to the Horse definition.
 */
using RimWorld;
using System.Reflection;
using Verse;

namespace MilkableMares
{
    [StaticConstructorOnStartup]
    public class StartUp
    {
        static StartUp()
        {
            
            Log.Message(string.Format("Milkable Mares: v{0}", Assembly.GetExecutingAssembly().GetName().Version));

            Global.lastMilkLevel = MilkableMaresSettings.MilkLevel;
            Global.lastMilkInterval = MilkableMaresSettings.MilkInterval;
            Global.lastDisableStallionYogurt = MilkableMaresSettings.disableStallionYogurt;
            MilkableMaresMod.ChangeDefs();
        }
    }
}
