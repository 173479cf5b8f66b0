// Builds real view objects from layout XML and menus from menu XML. Element names are the short
// names of android.widget/android.view classes or the Java names of the library widgets; an
// element not in the table becomes a plain view group (with children) or view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    internal static class Inflater
    {
        internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        internal static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";

        static readonly Dictionary<string, Func<Context, View>> Types = new Dictionary<string, Func<Context, View>>
        {
            ["TextView"] = c => new TextView(c),
            ["EditText"] = c => new EditText(c),
            ["Button"] = c => new Button(c),
            ["ImageView"] = c => new ImageView(c),
            ["ImageButton"] = c => new ImageButton(c),
            ["CheckBox"] = c => new CheckBox(c),
            ["Switch"] = c => new Switch(c),
            ["Spinner"] = c => new Spinner(c),
            ["AutoCompleteTextView"] = c => new AutoCompleteTextView(c),
            ["LinearLayout"] = c => new LinearLayout(c),
            ["FrameLayout"] = c => new FrameLayout(c),
            ["WebView"] = c => new Android.Webkit.WebView(c),
            ["androidx.appcompat.widget.Toolbar"] = c => new AndroidX.AppCompat.Widget.Toolbar(c),
            ["androidx.appcompat.widget.AppCompatTextView"] = c => new AndroidX.AppCompat.Widget.AppCompatTextView(c),
            ["androidx.recyclerview.widget.RecyclerView"] = c => new AndroidX.RecyclerView.Widget.RecyclerView(c),
            ["androidx.swiperefreshlayout.widget.SwipeRefreshLayout"] = c => new AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout(c),
            ["androidx.viewpager.widget.ViewPager"] = c => new AndroidX.ViewPager.Widget.ViewPager(c),
            ["com.google.android.material.bottomnavigation.BottomNavigationView"] = c => new Google.Android.Material.BottomNavigation.BottomNavigationView(c)
        };

        static readonly Dictionary<int, string> BuiltIn = new Dictionary<int, string>
        {
            [global::Android.Resource.Layout.SimpleListItem1] = "simple_list_item_1",
            [global::Android.Resource.Layout.SimpleSpinnerItem] = "simple_spinner_item",
            [global::Android.Resource.Layout.SimpleSpinnerDropDownItem] = "simple_spinner_dropdown_item"
        };

        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            if (BuiltIn.ContainsKey(layoutId))
            {
                var text = new TextView(context) { Id = global::Android.Resource.Id.Text1, IdName = "text1" };
                return Attach(text, root, attachToRoot);
            }
            var element = Res.File("layout", layoutId);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    // Android's LayoutInflater throws InflateException in this case, while this
                    // throws Java.Lang.IllegalArgumentException with the same message.
                    throw new Java.Lang.IllegalArgumentException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(context, element, root);
                return root;
            }
            return Attach(Build(context, element), root, attachToRoot);
        }

        static View Attach(View view, ViewGroup root, bool attachToRoot)
        {
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static View Build(Context context, XElement element)
        {
            if (element.Name.LocalName == "include")
            {
                var name = ((string)element.Attribute("layout") ?? "").Replace("@layout/", "");
                var included = Inflate(context, Res.Find("layout", name), null, false);
                Apply(included, element);
                return included;
            }
            var tag = element.Name.LocalName;
            // An unknown tag gives a FrameLayout when it has child elements and a plain View
            // otherwise. Android's LayoutInflater fails with InflateException here because it
            // cannot load the class.
            var view = Types.TryGetValue(tag, out var make)
                ? make(context)
                : element.Elements().Any() ? new FrameLayout(context) : new View(context);
            Apply(view, element);
            if (view is ViewGroup group)
            {
                AddChildren(context, element, group);
            }
            return view;
        }

        static void AddChildren(Context context, XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                // A merge element below the root has its children added straight to the group,
                // whereas Android's LayoutInflater rejects it because merge must be the root
                // element.
                if (child.Name.LocalName == "merge")
                {
                    AddChildren(context, child, group);
                }
                else
                {
                    group.AddView(Build(context, child));
                }
            }
        }

        /// <summary>
        /// Only id, visibility, enabled, text, hint, checked, the toolbar's app:title and the
        /// bottom navigation's app:menu are read, while Android also applies the rest, such as
        /// sizes, padding and styles.
        /// </summary>
        static void Apply(View view, XElement element)
        {
            var id = (string)element.Attribute(Android + "id");
            if (id != null)
            {
                var name = id.Substring(id.IndexOf('/') + 1);
                view.IdName = name;
                view.Id = id.StartsWith("@android:", StringComparison.Ordinal) ? Res.AndroidId("id", name) : Res.Find("id", name);
            }
            switch ((string)element.Attribute(Android + "visibility"))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            if ((string)element.Attribute(Android + "enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is TextView text)
            {
                text.Text = Res.Text((string)element.Attribute(Android + "text")) ?? text.Text;
                text.Hint = Res.Text((string)element.Attribute(Android + "hint")) ?? text.Hint;
            }
            if (view is CompoundButton compound && (string)element.Attribute(Android + "checked") == "true")
            {
                compound.Checked = true;
            }
            if (view is AndroidX.AppCompat.Widget.Toolbar toolbar)
            {
                toolbar.Title = Res.Text((string)element.Attribute(App + "title")) ?? toolbar.Title;
            }
            var menu = (string)element.Attribute(App + "menu");
            if (menu != null && view is Google.Android.Material.BottomNavigation.BottomNavigationView navigation)
            {
                navigation.Items = new Menu(view.Context);
                InflateMenu(Res.Find("menu", menu.Replace("@menu/", "")), navigation.Items);
                if (navigation.Items.Size() > 0)
                {
                    navigation.SelectedItemIdQuiet = navigation.Items.GetItem(0).ItemId;
                }
            }
        }

        public static void InflateMenu(int menuRes, Menu menu)
        {
            // Only item elements directly under the root are read, so items inside group elements
            // or nested menus are skipped, unlike Android's MenuInflater.
            foreach (var item in Res.File("menu", menuRes).Elements().Where(e => e.Name.LocalName == "item"))
            {
                var id = (string)item.Attribute(Android + "id") ?? "";
                var name = id.Substring(id.IndexOf('/') + 1);
                menu.Add(new MenuItem(
                    id.StartsWith("@android:", StringComparison.Ordinal) ? Res.AndroidId("id", name) : Res.Find("id", name),
                    name,
                    Res.Text((string)item.Attribute(Android + "title")) ?? "")
                {
                    Enabled = (string)item.Attribute(Android + "enabled") != "false",
                    Visible = (string)item.Attribute(Android + "visible") != "false"
                });
            }
        }
    }

    public sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();

        public Menu(Context context)
        {
        }

        internal IReadOnlyList<MenuItem> Items => items;

        internal void Add(MenuItem item) => items.Add(item);

        public IMenuItem GetItem(int index) => items[index];

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id || Res.Names("id", id).Contains(i.Name));

        public int Size() => items.Count;
    }

    public sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, string name, string title)
        {
            ItemId = itemId;
            Name = name;
            Title = title;
        }

        public int ItemId { get; }

        internal string Name { get; }

        internal string Title { get; }

        internal bool Enabled { get; set; } = true;

        internal bool Visible { get; set; } = true;

        public IMenuItem SetEnabled(bool enabled)
        {
            Enabled = enabled;
            return this;
        }
    }
}
