/*
 * Stores the milk settings in static fields and saves or loads them through Scribe_Values. Missing
 * keys load as 9, 2 and true, and the final true argument writes each value even when it equals
 * its default.
 */
using RimWorld;
using Verse;

namespace MilkableMares
{
    public class MilkableMaresSettings : ModSettings
    {
        public static int MilkLevel = 9;
        public static int MilkInterval = 1;
        public static bool disableStallionYogurt = true;

        public override void ExposeData()
        {
            base.ExposeData();
            Scribe_Values.Look(ref MilkLevel, "MilkableMares_MilkLevel", 9, true);
            Scribe_Values.Look(ref MilkInterval, "MilkableMares_MilkInterval", 2, true);
            Scribe_Values.Look(ref disableStallionYogurt, "MilkableMares_disableYogurt", true, true);
        }
    }
}
