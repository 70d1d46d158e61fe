/*
 * Lets the player tune horse milking in the mod settings window and writes the values into the
 * Horse definition's milk comp. The window edits static fields of MilkableMaresSettings directly.
 * On save, WriteSettings compares those fields with the copies in Global. Only when one differs
 * does it refresh the copies, show a reload notice during play, and call ChangeDefs.
 */
using RimWorld;
using UnityEngine;
using Verse;

namespace MilkableMares
{
    public class MilkableMaresMod : Mod
    {
        /// <summary>
        /// Returned by GetSettings, but the values live in static fields, so the window and
        /// ChangeDefs read the class statics instead of this instance.
        /// </summary>
        public static MilkableMaresSettings settings;
        public static bool alreadyInitializedDefLists = false;

        int lineSpace = 10;
        int buttonSpace = 2;


        public MilkableMaresMod(ModContentPack content) : base(content)
        {
            // Loading runs ExposeData, which fills the static fields.
            settings = GetSettings<MilkableMaresSettings>();
        }
        public override string SettingsCategory()
        {
            return "MilkableMares".Translate();
        }
        public override void DoSettingsWindowContents(Rect inRect)
        {
            Listing_Standard ls = new Listing_Standard();
            ls.Begin(new Rect(inRect.x, inRect.y + 24f, inRect.width, inRect.height - 24f));
            ls.verticalSpacing = lineSpace;
            ls.ColumnWidth = 250;
            ls.Gap(5f);


            // Column one holds the four labels; the later columns start with 32-unit gaps so their
            // controls line up beside the matching label rows.
            ls.Label("MilkableMares_MilkSettings".Translate());
            ls.Label("   " + "MilkableMares_EnableYogurtName".Translate(), -1, "MilkableMares_EnableYogurtDesc".Translate());
            ls.Label("   " + "MilkableMares_MilkLevelName".Translate(), -1, "MilkableMares_MilkLevelDesc".Translate());
            ls.Label("   " + "MilkableMares_MilkIntervalName".Translate(), -1, "MilkableMares_MilkIntervalDesc".Translate());


            ls.NewColumn();

            ls.verticalSpacing = lineSpace;
            ls.ColumnWidth = 24;
            ls.Gap(32f);
            // Bound by ref, so ticking it changes the setting at once; the horse def is only
            // updated in WriteSettings.
            ls.CheckboxLabeled("", ref MilkableMaresSettings.disableStallionYogurt, "MilkableMares_MilkSettingsDesc".Translate());
            ls.verticalSpacing = buttonSpace;

            // The button call comes first so the button is still drawn when the value is 1; the
            // check then keeps the value at 1 or more.
            if (ls.ButtonText("-") && MilkableMaresSettings.MilkLevel > 1)
            {
                MilkableMaresSettings.MilkLevel--;
            }
            if (ls.ButtonText("-") && MilkableMaresSettings.MilkInterval > 1)
            {
                MilkableMaresSettings.MilkInterval--;
            }

            ls.NewColumn();

            ls.ColumnWidth = 40;
            ls.verticalSpacing = lineSpace;
            ls.Gap(5f);
            ls.Gap(32f);
            ls.Gap(32f);
            // Buffers are rebuilt from the value every frame, so plus and minus clicks show up in
            // the field at once.
            string milkLevelBuffer = MilkableMaresSettings.MilkLevel.ToString();
            ls.TextFieldNumeric(ref MilkableMaresSettings.MilkLevel, ref milkLevelBuffer, 1, 9999);
            string milkIntervalBuffer = MilkableMaresSettings.MilkInterval.ToString();
            ls.TextFieldNumeric(ref MilkableMaresSettings.MilkInterval, ref milkIntervalBuffer, 1, 9999);


            ls.NewColumn();
            ls.ColumnWidth = 24;

            ls.verticalSpacing = buttonSpace;
            ls.Gap(32f);
            ls.Gap(32f);

            if (ls.ButtonText("+"))
            {
                MilkableMaresSettings.MilkLevel++;
            }
            if (ls.ButtonText("+"))
            {
                MilkableMaresSettings.MilkInterval++;
            }

            ls.End();
        }
        public override void WriteSettings()
        {
            base.WriteSettings();

            // Example: raising MilkLevel from 9 to 12 makes this test true, so the def is
            // rewritten; saving again with no edits changes nothing.
            if (MilkableMaresSettings.disableStallionYogurt != Global.lastDisableStallionYogurt ||
                MilkableMaresSettings.MilkLevel != Global.lastMilkLevel ||
                MilkableMaresSettings.MilkInterval != Global.lastMilkInterval)
            {
                Global.lastMilkLevel = MilkableMaresSettings.MilkLevel;
                Global.lastMilkInterval = MilkableMaresSettings.MilkInterval;
                Global.lastDisableStallionYogurt = MilkableMaresSettings.disableStallionYogurt;
                if (GenScene.InPlayScene)
                {
                    Messages.Message("MilkableMares_AlertReload".Translate(), MessageTypeDefOf.PositiveEvent);
                }
                ChangeDefs();
            }
        }
        public static void ChangeDefs()
        {
            // Writes into the shared Horse def's comp properties, so horses read the new amount,
            // interval and female-only flag from their def.
            ThingDef thingDef = ThingDef.Named("Horse");

            thingDef.GetCompProperties<CompProperties_Milkable>().milkAmount = MilkableMaresSettings.MilkLevel;
            thingDef.GetCompProperties<CompProperties_Milkable>().milkIntervalDays = MilkableMaresSettings.MilkInterval;
            thingDef.GetCompProperties<CompProperties_Milkable>().milkFemaleOnly = MilkableMaresSettings.disableStallionYogurt;
        }
    }

    /// <summary>
    /// Last values applied, used by WriteSettings to detect changes; the starting numbers match the
    /// settings' field initializers.
    /// </summary>
    public static class Global
    {
        public static int lastMilkLevel = 9;
        public static int lastMilkInterval = 1;
        public static bool lastDisableStallionYogurt = true;
    }
}
