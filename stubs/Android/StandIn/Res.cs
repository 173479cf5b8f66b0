// The app's resources: ids read by reflection from the app's generated Resource classes, and
// the layout, menu and values XML (and assets) found beside the app assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Views;

namespace StandIn
{
    /// <summary>
    /// Rebuilds the resource table by reflection over the app's Resource classes and from the XML
    /// beside the assembly, so that Find, Names and File map between names, ids and layout or menu
    /// files much as Android's Resources does, and hands out new ids for names that nothing
    /// declared.
    /// </summary>
    public static class Res
    {
        static readonly Dictionary<string, Dictionary<string, int>> ByName = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<string, Dictionary<int, List<string>>> ByValue = new Dictionary<string, Dictionary<int, List<string>>>();
        static readonly Dictionary<string, Dictionary<string, string>> Values = new Dictionary<string, Dictionary<string, string>>();
        static readonly Dictionary<string, XElement> Files = new Dictionary<string, XElement>();
        static readonly Dictionary<string, int> AndroidIds = new Dictionary<string, int>
        {
            ["id/content"] = Android.Resource.Id.Content,
            ["id/home"] = Android.Resource.Id.Home,
            ["id/text1"] = Android.Resource.Id.Text1,
            ["id/day"] = 16909003,
            ["id/month"] = 16909004,
            ["id/year"] = 16909005
        };
        static int fresh = 0x7e000000;

        public static Assembly App { get; private set; }

        public static string Dir { get; set; }

        public static string AssetsDir { get; set; }

        public static string PackageName { get; private set; } = "app";

        public static string VersionName { get; private set; } = "1.0";

        public static void Load(Assembly app)
        {
            App = app;
            var home = Path.GetDirectoryName(app.Location);
            Dir = Dir ?? Path.Combine(home, "Resources");
            AssetsDir = AssetsDir ?? Path.Combine(home, "Assets");
            foreach (var resource in app.GetTypes().Where(t => t.Name == "Resource"))
            {
                foreach (var kind in resource.GetNestedTypes())
                {
                    foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        Add(kind.Name.ToLowerInvariant(), field.Name, (int)field.GetValue(null));
                    }
                }
            }
            PackageName = app.GetName().Name;
            VersionName = app.GetName().Version?.ToString(2) ?? "1.0";
            var manifest = new[] { Path.Combine(home, "AndroidManifest.xml"), Path.Combine(home, "Properties", "AndroidManifest.xml") }.FirstOrDefault(System.IO.File.Exists);
            if (manifest != null)
            {
                var root = XElement.Load(manifest);
                PackageName = (string)root.Attribute("package") ?? PackageName;
                VersionName = (string)root.Attribute(Inflater.Android + "versionName") ?? VersionName;
            }
            // Only the unqualified values folder is read, so folders such as values-es or
            // values-night, which Android would pick by configuration, are ignored.
            if (Directory.Exists(Path.Combine(Dir, "values")))
            {
                foreach (var file in Directory.GetFiles(Path.Combine(Dir, "values"), "*.xml"))
                {
                    foreach (var element in XElement.Load(file).Elements())
                    {
                        var name = (string)element.Attribute("name");
                        if (name != null)
                        {
                            Table(Values, element.Name.LocalName)[name] = element.Value;
                        }
                    }
                }
            }
        }

        static Dictionary<TK, TV> Table<TK, TV>(Dictionary<string, Dictionary<TK, TV>> tables, string kind)
        {
            if (!tables.TryGetValue(kind, out var table))
            {
                tables[kind] = table = new Dictionary<TK, TV>();
            }
            return table;
        }

        static void Add(string kind, string name, int value)
        {
            Table(ByName, kind)[name] = value;
            var names = Table(ByValue, kind);
            if (!names.TryGetValue(value, out var list))
            {
                names[value] = list = new List<string>();
            }
            if (!list.Contains(name))
            {
                list.Add(name);
            }
        }

        // The value of a name; an id the app does not declare gets a fresh value (so @+id/x works).
        public static int Find(string kind, string name)
        {
            if (Table(ByName, kind).TryGetValue(name, out var value))
            {
                return value;
            }
            // For kinds other than id, this gives 0, as Android's getIdentifier does for an
            // unknown name, only when no XML file of that name exists under Dir; when such a file
            // exists, a new number is handed out.
            if (kind != "id" && !System.IO.File.Exists(Path.Combine(Dir, kind, name + ".xml")))
            {
                return 0;
            }
            Add(kind, name, ++fresh);
            return fresh;
        }

        /// <summary>
        /// Only the ids listed in AndroidIds are known; every other android id gives 0 here,
        /// although Android defines them all.
        /// </summary>
        public static int AndroidId(string kind, string name) => AndroidIds.TryGetValue(kind + "/" + name, out var id) ? id : 0;

        public static IReadOnlyList<string> Names(string kind, int value)
        {
            return Table(ByValue, kind).TryGetValue(value, out var list) ? list : (IReadOnlyList<string>)new string[0];
        }

        public static string Name(string kind, int value) => Names(kind, value).FirstOrDefault();

        public static string Describe(int id) => Name("id", id) ?? AndroidIds.FirstOrDefault(p => p.Value == id).Key ?? "#0x" + id.ToString("x");

        // A view answers to an id when it has that value or one of the names that value stands for.
        internal static bool IsId(View view, int id)
        {
            return view.Id == id || (view.IdName != null && Names("id", id).Contains(view.IdName));
        }

        public static string Value(string kind, string name) => Table(Values, kind).TryGetValue(name, out var value) ? value : null;

        public static string String(string name)
        {
            var value = Value("string", name);
            return value?.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
        }

        // Resolves an attribute value: @string/x reads values, anything else is literal.
        internal static string Text(string value)
        {
            if (value != null && value.StartsWith("@string/", StringComparison.Ordinal))
            {
                return String(value.Substring(8)) ?? value;
            }
            return value;
        }

        internal static XElement File(string kind, int id)
        {
            foreach (var name in Names(kind, id))
            {
                var path = Path.Combine(Dir, kind, name + ".xml");
                if (Files.TryGetValue(path, out var cached))
                {
                    return cached;
                }
                if (System.IO.File.Exists(path))
                {
                    return Files[path] = XElement.Load(path);
                }
            }
            throw new Android.Content.Res.Resources.NotFoundException($"{kind} #0x{id:x} ({string.Join(", ", Names(kind, id))}) has no file in {Path.Combine(Dir, kind)}");
        }
    }
}
