// Stand-in for Android (the phone and its OS): the app's resources. Ids and names come from the app's Resource class;
// strings, arrays and colours from Resources/values/*.xml; views from Resources/layout/NAME.xml; menus from Resources/menu/NAME.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    /// <summary>
    /// Maps resource ids and names both ways, from Android's Resource class and from the app's, and
    /// reads the Resources/values files into strings and arrays when it is built; layout and menu
    /// files are read from disk on each request. Unlike Android, only the plain values, layout and
    /// menu folders are used, with no qualified folders such as values-en or layout-land.
    /// </summary>
    internal sealed class ResourceTable
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";
        readonly string folder;
        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<int, (string kind, string name)> names = new Dictionary<int, (string, string)>();
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();

        public ResourceTable(Type resourceClass, string folder)
        {
            this.folder = folder;
            AddClass(typeof(Android.Resource), true);
            if (resourceClass != null) AddClass(resourceClass, false);
            if (folder == null) return;
            var valuesDir = Path.Combine(folder, "values");
            if (!Directory.Exists(valuesDir)) return;
            foreach (var file in Directory.GetFiles(valuesDir, "*.xml").OrderBy(f => f))
            {
                XElement root;
                try { root = XDocument.Load(file).Root; } catch (System.Xml.XmlException) { continue; }
                foreach (var e in root.Elements())
                {
                    string name = (string)e.Attribute("name");
                    if (name == null) continue;
                    string kind = e.Name.LocalName == "item" ? (string)e.Attribute("type") ?? "item" : e.Name.LocalName;
                    if (kind == "string-array" || kind == "integer-array" || kind == "array")
                        arrays[name] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                    else
                        values[kind + "/" + name] = kind == "string" ? Unescape(e.Value) : e.Value.Trim();
                }
            }
        }

        void AddClass(Type resourceClass, bool android)
        {
            foreach (var nested in resourceClass.GetNestedTypes())
            {
                string kind = nested.Name.ToLowerInvariant();
                if (!ids.TryGetValue(kind, out var map)) ids[kind] = map = new Dictionary<string, int>();
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int v = (int)f.GetValue(null);
                    string name = android ? "android:" + Snake(f.Name) : f.Name;
                    map[name] = v;
                    names.TryAdd(v, (kind, android ? Snake(f.Name) : f.Name));
                }
            }
        }

        /// <summary>Android's own names as its files write them: SimpleListItem1 is simple_list_item_1.</summary>
        static string Snake(string s) => System.Text.RegularExpressions.Regex.Replace(s, "(?<=[a-z])([A-Z0-9])", "_$1").ToLowerInvariant();

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?").Replace("\\\\", "\\");
        }

        /// <summary>The id of a name of a kind ("id", "layout", ...); 0 if there is none.</summary>
        public int Id(string kind, string name)
        {
            if (name == null) return 0;
            if (name.StartsWith("android:")) return ids.TryGetValue(kind, out var m0) && m0.TryGetValue(name, out var v0) ? v0 : 0;
            return ids.TryGetValue(kind, out var m) && m.TryGetValue(name, out var v) ? v : 0;
        }

        public string NameOf(int id) => names.TryGetValue(id, out var n) ? n.name : null;
        internal string KindOf(int id) => names.TryGetValue(id, out var n) ? n.kind : null;

        /// <summary>A reference like @string/x, @android:string/ok or a plain value.</summary>
        public string Resolve(string value)
        {
            // References into android: that are not strings come back unresolved, as the reference
            // text, whereas Android resolves them.
            for (int depth = 0; depth < 10 && value != null && value.StartsWith("@") && value.Contains('/'); depth++)
            {
                var kind = value.Substring(1, value.IndexOf('/') - 1).Replace("+", "");
                var name = value.Substring(value.IndexOf('/') + 1);
                if (kind.StartsWith("android:")) { int id = Id(kind.Substring(8), "android:" + name); return id != 0 && kind == "android:string" ? GetString(id) : value; }
                if (!values.TryGetValue(kind + "/" + name, out var v)) return value;
                value = v;
            }
            return value;
        }

        /// <summary>
        /// Android's own OK, Cancel, Yes and No come out in Italian whatever the locale setting
        /// says, whereas Android gives them in the phone's language.
        /// </summary>
        static readonly Dictionary<int, string> androidStrings = new Dictionary<int, string>
        {
            [Android.Resource.String.Ok] = "OK", [Android.Resource.String.Cancel] = "Annulla", [Android.Resource.String.Yes] = "Sì", [Android.Resource.String.No] = "No",
        };

        public string GetString(int id)
        {
            if (androidStrings.TryGetValue(id, out var s)) return s;
            var name = KindOf(id) == "string" ? NameOf(id) : null;
            if (name != null && values.TryGetValue("string/" + name, out var v)) return Resolve(v);
            throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x") + (name != null ? " (" + name + ") has no value in Resources/values" : ""));
        }

        public string GetValue(string kind, int id)
        {
            var name = NameOf(id);
            return name != null && values.TryGetValue(kind + "/" + name, out var v) ? Resolve(v) : null;
        }

        public string[] Array(string reference) => reference != null && reference.StartsWith("@array/") && arrays.TryGetValue(reference.Substring(7), out var a) ? a.Select(Resolve).ToArray() : null;

        /// <summary>
        /// Of Android's own colours, only these four are known here; any other android colour id
        /// throws, though Android has them all.
        /// </summary>
        public Android.Graphics.Color GetColor(int id)
        {
            switch (id)
            {
                case Android.Resource.Color.Transparent: return Android.Graphics.Color.Transparent;
                case Android.Resource.Color.DarkerGray: return Android.Graphics.Color.DarkerGray;
                case Android.Resource.Color.White: return Android.Graphics.Color.White;
                case Android.Resource.Color.Black: return Android.Graphics.Color.Black;
            }
            var v = GetValue("color", id);
            if (v != null && v.StartsWith("#")) return Android.Graphics.Color.ParseColor(v);
            throw new Android.Content.Res.Resources.NotFoundException("Color resource ID #0x" + id.ToString("x") + (NameOf(id) != null ? " (" + NameOf(id) + ") has no value in Resources/values" : ""));
        }

        // ---- layouts ----

        public XElement Layout(int id, out string name)
        {
            name = KindOf(id) == "layout" ? NameOf(id) : null;
            string file = name == null || folder == null ? null : Path.Combine(folder, "layout", name + ".xml");
            if (file == null || !File.Exists(file))
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + (name != null ? ": no file Resources/layout/" + name + ".xml" : " is no layout of the app"));
            return XDocument.Load(file).Root;
        }

        public XElement MenuFile(int id)
        {
            var name = KindOf(id) == "menu" ? NameOf(id) : null;
            string file = name == null || folder == null ? null : Path.Combine(folder, "menu", name + ".xml");
            if (file == null || !File.Exists(file))
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + (name != null ? ": no file Resources/menu/" + name + ".xml" : " is no menu of the app"));
            return XDocument.Load(file).Root;
        }

        /// <summary>@+id/x, @id/x or @android:id/x as a number (0 if the app's Resource class lacks it).</summary>
        public int IdRef(string value)
        {
            if (string.IsNullOrEmpty(value)) return 0;
            int slash = value.IndexOf('/');
            if (slash < 0) return 0;
            string name = value.Substring(slash + 1);
            return value.Contains("android:") ? Id("id", "android:" + name) : Id("id", name);
        }

        internal static string Attr(XElement e, string name) => (string)e.Attribute(A + name) ?? (string)e.Attribute(App + name) ?? (string)e.Attribute(name);
    }

    public static partial class Device
    {
        static readonly Dictionary<int, Func<Context, View>> androidLayouts = new Dictionary<int, Func<Context, View>>
        {
            [Android.Resource.Layout.SimpleListItem1] = c => new TextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleSpinnerItem] = c => new TextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleSpinnerDropDownItem] = c => new CheckedTextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleDropDownItem1Line] = c => new TextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleExpandableListItem1] = c => new TextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleListItemActivated1] = c => new TextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleListItemChecked] = c => new CheckedTextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleListItemSingleChoice] = c => new CheckedTextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleListItemMultipleChoice] = c => new CheckedTextView(c) { Id = Android.Resource.Id.Text1 },
            [Android.Resource.Layout.SimpleListItem2] = TwoLines,
            [Android.Resource.Layout.SimpleExpandableListItem2] = TwoLines,
        };

        static View TwoLines(Context c)
        {
            var g = new LinearLayout(c) { Orientation = Orientation.Vertical };
            g.AddView(new TextView(c) { Id = Android.Resource.Id.Text1 });
            g.AddView(new TextView(c) { Id = Android.Resource.Id.Text2 });
            return g;
        }

        /// <summary>Builds the views of a layout: Android's simple rows, or the app's Resources/layout/NAME.xml.</summary>
        internal static View Inflate(Context context, int layout, ViewGroup root)
        {
            if (androidLayouts.TryGetValue(layout, out var make)) return make(context);
            var xml = Res.Layout(layout, out _);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null) throw new Android.Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var child in xml.Elements()) Build(context, child, root);
                return root;
            }
            return Build(context, xml, null);
        }

        static readonly Assembly Android_ = typeof(View).Assembly;

        static View Build(Context context, XElement e, ViewGroup parent)
        {
            string tag = e.Name.LocalName;
            // A requestFocus element is dropped, whereas Android gives focus to its parent view.
            if (tag == "requestFocus") return null;
            View view;
            if (tag == "include")
            {
                int layoutId = Res.Id("layout", (ResourceTable.Attr(e, "layout") ?? "").Replace("@layout/", ""));
                view = Inflate(context, layoutId, parent);
                if (view == parent) return null;
                Apply(context, view, e);
                parent?.AddView(view);
                return view;
            }
            if (tag == "fragment")
            {
                // The fragment sits in a FrameLayout made here, which takes the tag's attributes;
                // Android puts the fragment's own view in the tag's place.
                var holder = new FrameLayout(context);
                Apply(context, holder, e);
                parent?.AddView(holder);
                var type = FindType(ResourceTable.Attr(e, "name") ?? (string)e.Attribute("class"));
                if (type != null && context is Android.App.Activity a && Activator.CreateInstance(type) is Android.App.Fragment f)
                    AttachFragment(a, f, holder.Id, ResourceTable.Attr(e, "tag"), holder);
                return holder;
            }
            if (tag == "view") tag = (string)e.Attribute("class") ?? "View";
            view = Create(context, tag, e.HasElements);
            Apply(context, view, e);
            parent?.AddView(view);
            if (view is ViewGroup g)
                foreach (var child in e.Elements()) Build(context, child, g);
            return view;
        }

        /// <summary>The view type an element names: Android's widgets by name, the app's own views by full name; else a plain view or group.</summary>
        static View Create(Context context, string tag, bool hasChildren)
        {
            Type type = null;
            if (tag.Contains('.'))
            {
                type = AppAssembly?.GetTypes().FirstOrDefault(t => t.FullName.Equals(tag, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(t));
                tag = tag.Substring(tag.LastIndexOf('.') + 1);
            }
            type ??= Android_.GetType("Android.Widget." + tag) ?? Android_.GetType("Android.Views." + tag);
            if (type != null && typeof(View).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
                if (ctor != null) return (View)ctor.Invoke(new object[] { context, null });
                ctor = type.GetConstructor(new[] { typeof(Context) });
                if (ctor != null) return (View)ctor.Invoke(new object[] { context });
            }
            // A class that is not found becomes a LinearLayout or a plain View, whereas Android's
            // inflater throws an InflateException.
            return hasChildren || tag.EndsWith("Layout") || tag.EndsWith("View") && tag.Contains("Scroll") ? new LinearLayout(context) : new View(context);
        }

        /// <summary>
        /// Only the attributes read below are applied; sizes, margins, padding, gravity, styles and
        /// the rest are ignored, unlike on Android.
        /// </summary>
        static void Apply(Context context, View view, XElement e)
        {
            string Attr(string n) => ResourceTable.Attr(e, n);
            int id = Res.IdRef(Attr("id"));
            if (id != 0) view.Id = id;
            switch (Attr("visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }
            if (Attr("enabled") == "false") view.Enabled = false;
            if (Attr("tag") is string tag) view.Tag = Res.Resolve(tag);
            if (view is TextView t)
            {
                if (Attr("text") is string text) t.Text = Res.Resolve(text);
                if (Attr("hint") is string hint) t.Hint = Res.Resolve(hint);
                // Text variations such as a password are dropped: anything that is not numeric,
                // phone or date becomes plain text.
                if (Attr("inputType") is string it)
                    t.InputType = it.Contains("number") ? Android.Text.InputTypes.ClassNumber | (it.Contains("Decimal") ? Android.Text.InputTypes.NumberFlagDecimal : 0) | (it.Contains("Signed") ? Android.Text.InputTypes.NumberFlagSigned : 0)
                        : it.Contains("phone") ? Android.Text.InputTypes.ClassPhone : it.Contains("date") ? Android.Text.InputTypes.ClassDatetime : Android.Text.InputTypes.ClassText;
            }
            if (view is CompoundButton cb && Attr("checked") == "true") cb.Checked = true;
            if (view is ImageView iv && Attr("src") is string src && src.StartsWith("@drawable/")) iv.SetImageResource(Res.Id("drawable", src.Substring(10)));
            if (view is LinearLayout ll && Attr("orientation") == "vertical") ll.Orientation = Orientation.Vertical;
            if (view is SearchView sv && Attr("queryHint") is string qh) sv.QueryHint = Res.Resolve(qh);
            if (view is Spinner sp && Attr("prompt") is string pr) sp.Prompt = Res.Resolve(pr);
            if (view is AbsListView lv && Attr("choiceMode") is string cm) lv.ChoiceMode = cm == "singleChoice" ? ChoiceMode.Single : cm.StartsWith("multiple") ? ChoiceMode.Multiple : ChoiceMode.None;
            if (Res.Array(Attr("entries")) is string[] entries)
            {
                if (view is Spinner s) s.Adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleSpinnerItem, entries);
                else if (view is ListView l) l.Adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleListItem1, entries);
            }
        }

        /// <summary>Reads Resources/menu/NAME.xml into a menu: items, groups and sub-menus; an item's action view class becomes its view.</summary>
        internal static void InflateMenu(Context context, int menuRes, IMenu menu) => AddItems(context, Res.MenuFile(menuRes), menu, 0);

        /// <summary>
        /// Item icons, showAsAction and onClick are not read, unlike with Android's menu inflater.
        /// </summary>
        static void AddItems(Context context, XElement parent, IMenu menu, int group)
        {
            foreach (var e in parent.Elements())
            {
                string Attr(string n) => ResourceTable.Attr(e, n);
                if (e.Name.LocalName == "group") { AddItems(context, e, menu, Res.IdRef(Attr("id"))); continue; }
                if (e.Name.LocalName != "item") continue;
                int id = Res.IdRef(Attr("id"));
                int order = int.TryParse(Attr("orderInCategory"), out var o) ? o : 0;
                string title = Res.Resolve(Attr("title") ?? "");
                var sub = e.Element("menu");
                IMenuItem item;
                if (sub != null) { var sm = menu.AddSubMenu(group, id, order, title); AddItems(context, sub, sm, 0); item = sm.Item; }
                else item = menu.Add(group, id, order, title);
                if (Attr("visible") == "false") item.SetVisible(false);
                if (Attr("enabled") == "false") item.SetEnabled(false);
                if (Attr("checkable") == "true") item.SetCheckable(true);
                if (Attr("checked") == "true") item.SetChecked(true);
                if (Attr("actionViewClass") is string cls) item.SetActionView(Create(context, cls, false));
                if (Attr("actionLayout") is string al) item.SetActionView(Res.Id("layout", al.Replace("@layout/", "")));
            }
        }
    }
}
