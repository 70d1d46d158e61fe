/*
 * Stand-in of the game's API (not the game): only the members the mod calls, doing their work
 * in plain form. Settings live in Config/ of the working directory; the window is drawn as text.
 */
using System.Globalization;
using System.Xml.Linq;
using Verse;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}

namespace Verse
{
    public class ModContentPack { }

    public abstract class Mod
    {
        ModSettings modSettings;
        public Mod(ModContentPack content) { }
        public T GetSettings<T>() where T : ModSettings, new()
        {
            if (modSettings == null)
            {
                modSettings = new T();
                if (File.Exists(modSettings.FilePath)) Scribe_Values.Run(modSettings, XElement.Load(modSettings.FilePath));
            }
            return (T)modSettings;
        }
        public virtual string SettingsCategory() => "";
        public virtual void DoSettingsWindowContents(UnityEngine.Rect inRect) { }
        /// <summary>
        /// Settings go to Config/ with the class name as file name, relative to the working
        /// directory; RimWorld keeps them in its own config folder under a name that also holds the
        /// mod's identifier.
        /// </summary>
        public virtual void WriteSettings()
        {
            var node = new XElement("ModSettings");
            Scribe_Values.Run(modSettings, null, node);
            Directory.CreateDirectory("Config");
            node.Save(modSettings.FilePath);
        }
    }

    public abstract class ModSettings
    {
        internal string FilePath => Path.Combine("Config", GetType().Name + ".xml");
        public virtual void ExposeData() { }
    }

    public static class Scribe_Values
    {
        static XElement loading, saving;
        internal static void Run(ModSettings s, XElement load, XElement save = null)
        {
            (loading, saving) = (load, save);
            s.ExposeData();
            (loading, saving) = (null, null);
        }

        public static void Look<T>(ref T value, string label, T defaultValue = default, bool forceSave = false)
        {
            if (saving != null && (forceSave || !Equals(value, defaultValue))) saving.Add(new XElement(label, value));
            if (loading == null) return;
            var e = loading.Element(label);
            value = e == null ? defaultValue : (T)Convert.ChangeType(e.Value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class StaticConstructorOnStartup : Attribute { }

    public static class Log
    {
        public static void Message(string text) => Console.WriteLine(text);
    }

    public class Def { public string defName; }
    public class MessageTypeDef : Def { }

    public static class Messages
    {
        /// <summary>
        /// Prints the def name and text to the console, where the game shows an on-screen message
        /// instead.
        /// </summary>
        public static void Message(string text, MessageTypeDef def) => Console.WriteLine($"[{def.defName}] {text}");
    }

    public static class GenScene
    {
        public static bool InPlayScene;
    }

    public class CompProperties { }

    public class ThingDef : Def
    {
        public static Dictionary<string, ThingDef> All = new();
        public List<CompProperties> comps = new();
        /// <summary>
        /// A defName that is not in the dictionary throws KeyNotFoundException here, while
        /// RimWorld's lookup logs an error and returns null.
        /// </summary>
        public static ThingDef Named(string defName) => All[defName];
        public T GetCompProperties<T>() where T : CompProperties => comps.OfType<T>().FirstOrDefault();
    }

    public static class Translator
    {
        public static Dictionary<string, string> Keyed = new();
        public static string Translate(this string key) => Keyed.TryGetValue(key, out var s) ? s : key;
    }

    public class Listing_Standard
    {
        public static string Input;
        public float verticalSpacing = 2f;
        public float ColumnWidth;
        float curY;
        int column, count;

        public void Begin(UnityEngine.Rect rect) { ColumnWidth = rect.width; column = 1; }
        public void End() { }
        public void Gap(float gapHeight = 12f) => curY += gapHeight;
        public void NewColumn() { curY = 0; column++; }

        string Control(float height, string shown)
        {
            count++;
            if (Input == null) Console.WriteLine($"{count}. column {column}, y {curY}: {shown}");
            curY += height + verticalSpacing;
            var cmd = Input?.Split(' ', 2);
            return cmd?[0] == count.ToString() ? cmd.Length > 1 ? cmd[1] : "" : null;
        }

        public void Label(string label, float maxHeight = -1f, string tooltip = null) => Control(22f, label + (tooltip == null ? "" : $" ({tooltip})"));
        public bool ButtonText(string label) => Control(30f, $"[{label}]") != null;

        public void CheckboxLabeled(string label, ref bool checkOn, string tooltip = null)
        {
            if (Control(24f, $"{label}[{(checkOn ? "X" : " ")}] ({tooltip})") != null) checkOn = !checkOn;
        }

        public void TextFieldNumeric<T>(ref T val, ref string buffer, float min = 0f, float max = 1e9f) where T : struct
        {
            var text = Control(22f, $"[{buffer}]");
            if (double.TryParse(text, CultureInfo.InvariantCulture, out var d))
            {
                val = (T)Convert.ChangeType(Math.Clamp(d, min, max), typeof(T));
                buffer = val.ToString();
            }
        }
    }
}

namespace RimWorld
{
    public class CompProperties_Milkable : CompProperties
    {
        public int milkAmount;
        public int milkIntervalDays;
        public bool milkFemaleOnly;
    }

    public static class MessageTypeDefOf
    {
        public static MessageTypeDef PositiveEvent = new() { defName = "PositiveEvent" };
    }
}
