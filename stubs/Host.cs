/*
 * Stand-in of the game's start (not the game): loads a mod from its folder in the game's order,
 * then opens its settings window as text, one command a line from stdin, until "close".
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.XPath;
using RimWorld;
using Verse;

public static class Host
{
    public static List<Mod> Start(string dir, bool play)
    {
        GenScene.InPlayScene = play;
        Console.WriteLine("Mod: " + XElement.Load(Path.Combine(dir, "About", "About.xml")).Element("name").Value);
        foreach (var f in Files(dir, "Languages/English/Keyed"))
            foreach (var e in XElement.Load(f).Elements()) Translator.Keyed[e.Name.LocalName] = e.Value;
        var types = Files(dir, "Assemblies", "*.dll").SelectMany(f => Assembly.LoadFrom(f).GetTypes()).ToList();
        var mods = types.Where(t => t.IsSubclassOf(typeof(Mod))).Select(t => (Mod)Activator.CreateInstance(t, new ModContentPack())).ToList();
        var defs = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Defs.xml"));
        foreach (var op in Files(dir, "Patches").SelectMany(f => XElement.Load(f).Elements("Operation")))
            foreach (var e in defs.XPathSelectElements(op.Element("xpath").Value)) e.Add(op.Element("value").Elements());
        ThingDef.All = defs.Root.Elements("ThingDef").Select(e => (ThingDef)Fill(new ThingDef(), e)).ToDictionary(d => d.defName);
        foreach (var t in types.Where(t => t.IsDefined(typeof(StaticConstructorOnStartup)))) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        PrintHorse();
        return mods;
    }

    static IEnumerable<string> Files(string dir, string sub, string pattern = "*.xml") =>
        Directory.Exists(Path.Combine(dir, sub)) ? Directory.GetFiles(Path.Combine(dir, sub), pattern) : [];

    static object Fill(object o, XElement e)
    {
        foreach (var c in e.Elements())
        {
            var f = o.GetType().GetField(c.Name.LocalName);
            if (f?.Name == "comps") f.SetValue(o, c.Elements("li").Select(li => (CompProperties)Fill(Activator.CreateInstance(typeof(Host).Assembly.GetTypes().First(t => t.Name == li.Attribute("Class").Value)), li)).ToList());
            else f?.SetValue(o, Convert.ChangeType(c.Value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
        }
        return o;
    }

    static void PrintHorse()
    {
        var milk = ThingDef.Named("Horse").GetCompProperties<CompProperties_Milkable>();
        Console.WriteLine($"Horse milk: amount {milk.milkAmount}, every {milk.milkIntervalDays} days, female only {milk.milkFemaleOnly}");
    }

    public static void Window(Mod mod, TextReader input)
    {
        var rect = new UnityEngine.Rect(0f, 0f, 864f, 584f);
        for (var line = ""; line != null && line != "close"; line = input.ReadLine())
        {
            Listing_Standard.Input = line;
            mod.DoSettingsWindowContents(rect);
            Listing_Standard.Input = null;
            Console.WriteLine($"== {mod.SettingsCategory()} ==");
            mod.DoSettingsWindowContents(rect);
        }
        // Settings are written once, after "close" or the end of input; the game writes them when
        // its settings window closes.
        mod.WriteSettings();
        PrintHorse();
    }

    static void Main(string[] args)
    {
        foreach (var mod in Start(args[0], args.Contains("--play"))) Window(mod, Console.In);
    }
}
