// Stand-in for Android (the phone and its OS): the screen as text, and a person's touches as lines.
// Touches: type ID TEXT | enter ID | tap ID | longtap ID [ROW] | pick ID N (list row, spinner entry; G or G.C in an
// expandable list) | menu ID | button positive|negative|neutral | item N | back | wait SECONDS | screen.
// A touch on ID, N, ID2 (tap LIST N ID2, type LIST N ID2 TEXT, ...) reaches the view ID2 of row N of a list (G or G.C of
// an expandable list) or of child N of another view group. While a dialog is up, only the dialog takes touches and Back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static partial class Device
    {
        /// <summary>
        /// The host's loop: prints the screen, then takes one touch a line from input and prints the screen again once
        /// the UI thread is idle. Screens that change by themselves (work finishing in the background) are printed too.
        /// Returns when the app ends or the input does.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            var lines = new System.Collections.Concurrent.BlockingCollection<string>();
            var reader = new System.Threading.Thread(() =>
            {
                string l;
                while ((l = input.ReadLine()) != null) lines.Add(l);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();
            RunUntilIdle();
            string last = Print(output, null);
            while (!ended)
            {
                if (lines.TryTake(out var line, 100))
                {
                    if (string.IsNullOrWhiteSpace(line)) continue;
                    output.WriteLine("> " + line);
                    string error = null;
                    Post(() => error = Touch(line));
                    RunUntilIdle();
                    last = Print(output, error);
                    continue;
                }
                if (lines.IsCompleted) { RunUntilIdle(); if (Screen() != last) Print(output, null); break; }
                if (RunOne(0)) { RunUntilIdle(); if (Screen() != last) last = Print(output, null); }
            }
            if (ended) output.WriteLine(crash != null ? "== the app stopped ==" : "== the app ended ==");
            output.Flush();
        }

        static string Print(TextWriter output, string error)
        {
            var notes = TakeNotes();
            string screen = Screen();
            if (error != null) output.WriteLine("?? " + error);
            foreach (var n in notes) output.WriteLine(n);
            output.WriteLine(screen);
            output.Flush();
            return screen;
        }

        /// <summary>A touch, as the host takes it, run on the UI thread now; the screen after it once idle. For tests.</summary>
        public static string Do(string touch)
        {
            string error = null;
            Post(() => error = Touch(touch));
            RunUntilIdle();
            var notes = TakeNotes();
            return (error != null ? "?? " + error + "\n" : "") + string.Concat(notes.Select(n => n + "\n")) + Screen();
        }

        // ---- the screen ----

        /// <summary>The current screen as text: the activity, its shown views by id name, the options menu, the dialogs.</summary>
        public static string Screen()
        {
            try { return ScreenText(); }
            catch (Exception e) { Crash(e); return "== the app stopped: " + e.GetType().Name + ": " + e.Message + " =="; }
        }

        static string ScreenText()
        {
            var sb = new StringBuilder();
            var a = Current;
            if (a == null) return "== no screen ==";
            sb.Append("== ").Append(a.GetType().Name).Append(" \"").Append(a.ActionBar.Title ?? a.Title).Append('"');
            if (!string.IsNullOrEmpty(a.ActionBar.Subtitle)) sb.Append(" / \"").Append(a.ActionBar.Subtitle).Append('"');
            sb.AppendLine(" ==");
            if (a.ActionBar.CustomView != null && a.ActionBar.DisplayOptions.HasFlag(ActionBarDisplayOptions.ShowCustom)) Describe(a.ActionBar.CustomView, sb, "  ");
            Describe(a.DecorView, sb, "  ");
            var menu = OptionsMenu(a);
            var items = menu.Items.Where(i => i.IsVisible).ToList();
            if (a.ActionBar.DisplayOptions.HasFlag(ActionBarDisplayOptions.HomeAsUp)) sb.AppendLine("  menu: home");
            if (items.Count > 0) sb.Append("  menu: ").AppendLine(string.Join(" | ", items.Select(MenuLine)));
            foreach (var i in items.Where(i => i.ActionView != null)) Describe(i.ActionView, sb, "  ", NameOf(i.ItemId));
            if (OpenSub != null) sb.Append("  submenu ").Append(OpenSub.Item.TitleFormatted).Append(": ").AppendLine(string.Join(" | ", OpenSub.Items.Where(i => i.IsVisible).Select(MenuLine)));
            if (OpenContextMenu != null)
            {
                sb.Append("  context menu").Append(OpenContextMenu.Header != null ? " \"" + OpenContextMenu.Header + "\"" : "").AppendLine(":");
                int n = 0;
                foreach (var i in OpenContextMenu.Items.Where(i => i.IsVisible)) sb.Append("    item ").Append(n++).Append(": ").AppendLine(MenuLine(i));
            }
            foreach (var d in ShownDialogs())
            {
                sb.Append("  -- dialog").Append(d.TitleText != null ? " \"" + d.TitleText + "\"" : "").AppendLine(" --");
                foreach (var l in d.Lines()) sb.Append("    ").AppendLine(l.Replace("\n", "\n    "));
                Describe(d.Content, sb, "    ");
                var buttons = d.ButtonLines().ToList();
                if (buttons.Count > 0) sb.Append("    buttons: ").AppendLine(string.Join(" | ", buttons));
            }
            return sb.ToString().TrimEnd();
        }

        static string MenuLine(MenuItem i) => (NameOf(i.ItemId) ?? "#" + i.ItemId) + " \"" + i.Title + "\"" + (i.IsCheckable ? (i.IsChecked ? " [x]" : " [ ]") : "") + (i.IsEnabled ? "" : " (off)") + (i.HasSubMenu ? " >" : "");

        static string NameOf(int id) => id > 0 && Res.KindOf(id) == "id" ? Res.NameOf(id) : null;

        static void Describe(View v, StringBuilder sb, string indent, string nameOverride = null)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            string name = nameOverride ?? NameOf(v.Id);
            string own = v.Describe();
            string type = v.GetType().Name;
            string state = v.Enabled ? "" : " (off)";
            switch (v)
            {
                case Spinner s:
                    int n = s.Count;
                    // The spinner's drop-down views are built for up to 30 entries on every print,
                    // even while the spinner is closed, whereas Android asks the adapter for
                    // drop-down views only when the spinner's list is opened.
                    var entries = Enumerable.Range(0, Math.Min(n, 30)).Select(i => i + " " + Row(s, i)).ToList();
                    sb.Append(indent).Append(name ?? "-").Append(" (Spinner)").Append(state).Append(": ")
                      .Append(s.SelectedItemPosition >= 0 && s.SelectedItemPosition < n ? s.SelectedItemPosition + " \"" + Row(s, s.SelectedItemPosition) + "\"" : "nothing")
                      .Append("  [").Append(string.Join(" | ", entries)).Append(n > 30 ? " | ..." : "").AppendLine("]");
                    return;
                case ExpandableListView el:
                    var ad = el.ExpandableListAdapter;
                    int groups = ad?.GroupCount ?? 0;
                    sb.Append(indent).Append(name ?? "-").Append(" (ExpandableListView): ").Append(groups).AppendLine(" groups");
                    el.Shown.Clear();
                    for (int g = 0; g < groups && g < 100; g++)
                    {
                        // Group and child views are also built with a null convertView on each
                        // print, so, unlike on Android, none is recycled, and children of expanded
                        // groups are built whether or not they would be in view.
                        sb.Append(indent).Append("  ").Append(g).Append(el.IsGroupExpanded(g) ? " v " : " > ").AppendLine(TextOf(el.Shown[g + ""] = ad.GetGroupView(g, el.IsGroupExpanded(g), null, el)));
                        RowViews(el, g + "", sb, indent + "      ");
                        if (!el.IsGroupExpanded(g)) continue;
                        int cc = ad.GetChildrenCount(g);
                        for (int c = 0; c < cc && c < 100; c++)
                        {
                            sb.Append(indent).Append("    ").Append(g).Append('.').Append(c).Append(": ").AppendLine(TextOf(el.Shown[g + "." + c] = ad.GetChildView(g, c, c == cc - 1, null, el)));
                            RowViews(el, g + "." + c, sb, indent + "        ");
                        }
                    }
                    return;
                case AbsListView lv:
                    int rows = lv.Count;
                    sb.Append(indent).Append(name ?? "-").Append(" (").Append(type).Append("): ").Append(rows).AppendLine(rows == 1 ? " row" : " rows");
                    if (lv is ListView hv) foreach (var h in hv.Headers) Describe(h, sb, indent + "  ");
                    lv.Shown.Clear();
                    // Every row up to the hundredth is built and listed, however many would fit,
                    // while an Android list only builds the rows that are scrolled into view.
                    for (int i = 0; i < rows && i < 100; i++)
                    {
                        sb.Append(indent).Append("  ").Append(i).Append(lv.IsItemChecked(i) ? "* " : ": ").AppendLine(Row(lv, i));
                        RowViews(lv, i + "", sb, indent + "     ");
                    }
                    if (rows > 100) sb.Append(indent).AppendLine("  ... " + (rows - 100) + " more");
                    if (rows == 0 && lv.EmptyView != null) Describe(lv.EmptyView, sb, indent + "  ");
                    return;
            }
            if (v is ViewGroup vg)
            {
                if (name != null && !(v is SearchView) && vg.HasClickHandler) sb.Append(indent).Append(name).Append(" (").Append(type).Append(")").Append(state).AppendLine();
                if (v is SearchView) sb.Append(indent).Append(name ?? "-").Append(" (SearchView): ").AppendLine(own);
                foreach (var c in vg.Children.ToList()) Describe(c, sb, indent);
                return;
            }
            if (name == null && string.IsNullOrEmpty(own)) return;
            if (name == null && v is TextView tv && string.IsNullOrEmpty(tv.Text) && !(v is EditText)) return;
            sb.Append(indent).Append(name ?? "-").Append(" (").Append(type).Append(")").Append(state);
            if (v is ImageView iv && iv.ImageResource != 0 && Res.NameOf(iv.ImageResource) is string img) own = img;
            if (!string.IsNullOrEmpty(own)) sb.Append(": ").Append(own);
            sb.AppendLine();
            if (v is AutoCompleteTextView ac && ac.DropDownShown && ac.Adapter != null)
                for (int i = 0; i < ac.Adapter.Count && i < 30; i++)
                    sb.Append(indent).Append("  ").Append(i).Append(": ").AppendLine(TextOf(ac.Adapter.GetView(i, null, null)));
        }

        static string Row(AdapterView list, int i)
        {
            // Rows are built by the adapter with a null convertView each time the screen is
            // printed, so adapters are never handed a recycled view, unlike Android's list views,
            // which pass back rows that scrolled away for reuse.
            try { return TextOf(list is Spinner s && s.Adapter != null ? s.Adapter.GetDropDownView(i, null, s) : list.Shown[i + ""] = list.RawAdapter.GetView(i, null, list)); }
            catch (Exception e) { return "(row fails: " + e.Message + ")"; }
        }

        /// <summary>The views of a shown row that a touch can reach (tap LIST N ID): check boxes, fields, views with a Click.</summary>
        static void RowViews(AdapterView list, string row, StringBuilder sb, string indent)
        {
            void Walk(View v)
            {
                if (v.Visibility != ViewStates.Visible) return;
                if (NameOf(v.Id) != null && (v is CompoundButton || v is EditText || v.HasClickHandler)) Describe(v, sb, indent);
                else if (v is ViewGroup g) foreach (var c in g.Children) Walk(c);
            }
            if (list.Shown.TryGetValue(row, out var view)) Walk(view);
        }

        /// <summary>What a row or view shows: the texts of its shown text views (with check marks), joined.</summary>
        internal static string TextOf(View v)
        {
            var parts = new List<string>();
            void Walk(View x)
            {
                if (x == null || x.Visibility != ViewStates.Visible) return;
                if (x is CompoundButton cb) parts.Add((cb.Checked ? "[x] " : "[ ] ") + cb.Text);
                else if (x is CheckedTextView ct) parts.Add(ct.Text);
                else if (x is TextView t) { if (!string.IsNullOrEmpty(t.Text)) parts.Add(t.Text); }
                if (x is ViewGroup g) foreach (var c in g.Children) Walk(c);
            }
            Walk(v);
            return string.Join(" | ", parts.Select(p => p.Replace("\n", " ")));
        }

        // ---- touches ----

        static SubMenu OpenSub;

        /// <summary>One touch; returns a complaint when the touch names nothing on the screen.</summary>
        static string Touch(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string cmd = parts[0].ToLowerInvariant();
            string arg = parts.Length > 1 ? parts[1] : null;
            string rest = parts.Length > 2 ? parts[2] : "";
            var a = Current;
            if (a == null) return "no screen";
            var top = ShownDialogs().LastOrDefault();
            switch (cmd)
            {
                case "screen":
                    return null;
                case "wait":
                    waitUntil = DateTime.UtcNow.AddSeconds(double.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var secs) ? secs : 1);
                    return null;
                case "back":
                    if (OpenContextMenu != null) { OpenContextMenu = null; return null; }
                    if (OpenSub != null) { OpenSub = null; return null; }
                    if (top != null) { top.Key(new KeyEvent(KeyEventActions.Down, Keycode.Back)); top.Key(new KeyEvent(KeyEventActions.Up, Keycode.Back)); return null; }
                    a.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
                    a.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
                    return null;
                case "button":
                    if (top == null) return "no dialog";
                    int which = arg switch { "positive" => -1, "negative" => -2, "neutral" => -3, _ => 0 };
                    return which != 0 && top.Press(which) ? null : "the dialog has no button " + arg;
                case "item":
                    if (!int.TryParse(arg, out int index)) return "item takes a number";
                    if (OpenContextMenu != null)
                    {
                        var visible = OpenContextMenu.Items.Where(i => i.IsVisible).ToList();
                        if (index < 0 || index >= visible.Count) return "no context menu item " + index;
                        SelectContextItem(OpenContextMenu, visible[index]);
                        return null;
                    }
                    if (top == null) return "no dialog";
                    return top.PickItem(index) ? null : "the dialog has no item " + index;
                case "menu":
                    return top != null && OpenContextMenu == null ? "a dialog is open" : Menu(a, arg);
            }
            if (arg == null) return "unknown touch: " + line;
            var view = FindView(a, top, arg);
            if (view == null) return "no view " + arg + (top != null ? " in the dialog" : " on the screen");
            var r = rest.Split(' ', 3);
            if (view is ViewGroup && !(view is SearchView) && view.IsShown && r.Length > 1 && Res.Id("id", r[1]) != 0)
            {
                view = (view is AdapterView list ? list.Shown.GetValueOrDefault(r[0]) : int.TryParse(r[0], out int child) ? ((ViewGroup)view).GetChildAt(child) : null)?.FindViewById(Res.Id("id", r[1]));
                if (view == null) return "no view " + r[1] + " in row " + r[0] + " of " + arg;
                arg = r[1];
                rest = r.Length > 2 ? r[2] : "";
            }
            if (!view.IsShown) return arg + " is not shown";
            if (!view.Enabled) return arg + " is off";
            switch (cmd)
            {
                case "type":
                    string text = rest;
                    if (view is SearchView sv) { sv.SetQuery(text, false); return null; }
                    if (view is DatePicker dp && DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date)) { dp.UpdateDate(date.Year, date.Month - 1, date.Day); return null; }
                    if (view is NumberPicker np && int.TryParse(text, out int number)) { np.Value = number; return null; }
                    if (view is TextView tv) { tv.Type(text); return null; }
                    return arg + " takes no text";
                case "enter":
                    if (view is SearchView s2) { s2.Submit(); return null; }
                    if (view is TextView t2) { t2.PressEnter(); return null; }
                    return arg + " takes no Enter";
                case "tap":
                    // A tap here sends its down and up touch events at a fixed point (1,1) and
                    // then calls PerformClick itself, so the click fires whatever the view did
                    // with the touch; on Android a tap carries the finger's real position, and the
                    // click comes from the view's own handling of the touch.
                    if (!view.DispatchTouch(new MotionEvent(MotionEventActions.Down, 1, 1)) | true) view.DispatchTouch(new MotionEvent(MotionEventActions.Up, 1, 1));
                    view.RequestFocus();
                    view.PerformClick();
                    return null;
                case "longtap":
                    if (view is AdapterView lv && int.TryParse(rest, out int row))
                    {
                        if (row < 0 || row >= lv.Count) return "no row " + row;
                        // The long-tapped row passed on is a fresh view that the adapter builds
                        // with no recycled view, not the row view printed on the screen, whereas
                        // Android passes the list's on-screen child view for that row to the
                        // long-click call.
                        lv.PerformItemLongClick(lv.RawAdapter.GetView(row, null, lv), row, lv.RawAdapter.GetItemId(row));
                        return null;
                    }
                    view.PerformLongClick();
                    return null;
                case "pick":
                    return Pick(view, arg, rest);
            }
            return "unknown touch: " + line;
        }

        static string Pick(View view, string name, string what)
        {
            if (view is ExpandableListView el)
            {
                var ad = el.ExpandableListAdapter;
                var gc = what.Split('.');
                if (!int.TryParse(gc[0], out int g) || ad == null || g < 0 || g >= ad.GroupCount) return "no group " + what;
                if (gc.Length == 1) { el.TapGroup(g); return null; }
                if (!int.TryParse(gc[1], out int c) || c < 0 || c >= ad.GetChildrenCount(g)) return "no child " + what;
                if (!el.IsGroupExpanded(g)) return "group " + g + " is closed";
                el.TapChild(g, c);
                return null;
            }
            if (view is AutoCompleteTextView auto)
            {
                if (!auto.DropDownShown || auto.Adapter == null || !int.TryParse(what, out int r) || r < 0 || r >= auto.Adapter.Count) return name + " shows no row " + what;
                auto.PickRow(r);
                return null;
            }
            if (!(view is AdapterView list)) return name + " is no list";
            if (!int.TryParse(what, out int n) || n < 0 || n >= list.Count) return name + " has no row " + what;
            if (list is Spinner sp) { sp.SetSelection(n); return null; }
            if (list is AbsListView abs && abs.ChoiceMode != ChoiceMode.None) abs.SetItemChecked(n, abs.ChoiceMode == ChoiceMode.Single || !abs.IsItemChecked(n));
            // As with longtap, the clicked row passed on is a fresh view that the adapter builds
            // here, not the row view on the screen that Android would pass to the item click.
            list.PerformItemClick(list.RawAdapter.GetView(n, null, list), n, list.RawAdapter.GetItemId(n));
            return null;
        }

        static string Menu(Activity a, string name)
        {
            if (name == null) return "menu takes an id";
            if (OpenContextMenu != null)
            {
                var ci = OpenContextMenu.Items.FirstOrDefault(i => i.IsVisible && (NameOf(i.ItemId) == name || "#" + i.ItemId == name));
                if (ci != null) { SelectContextItem(OpenContextMenu, ci); return null; }
            }
            if (name == "home")
            {
                var home = new Menu(a).Add(0, Android.Resource.Id.Home, 0, "home");
                SelectOption(a, home);
                return null;
            }
            var source = OpenSub != null ? OpenSub.Items : OptionsMenu(a).Items;
            var item = source.FirstOrDefault(i => i.IsVisible && (NameOf(i.ItemId) == name || "#" + i.ItemId == name))
                ?? OptionsMenu(a).Items.FirstOrDefault(i => i.IsVisible && NameOf(i.ItemId) == name);
            if (item == null) return "no menu item " + name;
            if (!item.IsEnabled) return name + " is off";
            OpenSub = null;
            // A checkable item has its check flipped here, before the selection callback runs;
            // Android does not change the check of a checkable options menu item by itself and
            // leaves it to the app to call SetChecked in its callback.
            if (item.IsCheckable) item.SetChecked(!item.IsChecked);
            SelectOption(a, item);
            if (item.HasSubMenu) OpenSub = item.Sub;
            return null;
        }

        /// <summary>A view by its id name: in the open dialog alone, else in the action bar, the menu's views and the screen.</summary>
        static View FindView(Activity a, Dialog top, string name)
        {
            if (name.Contains('/'))
            {
                View outer = FindView(a, top, name.Substring(0, name.IndexOf('/')));
                int inner = Res.Id("id", name.Substring(name.IndexOf('/') + 1));
                if (inner == 0) inner = Res.Id("id", "android:" + name.Substring(name.IndexOf('/') + 1));
                return outer?.FindViewById(inner);
            }
            int id = Res.Id("id", name);
            if (id == 0) id = Res.Id("id", "android:" + name);
            if (id == 0) return null;
            if (top != null) return top.Content.FindViewById(id);
            var found = a.ActionBar.CustomView?.FindViewById(id);
            if (found != null) return found;
            var item = OptionsMenu(a).FindItem(id);
            if (item?.ActionView != null) return item.ActionView;
            return a.DecorView.FindViewById(id);
        }
    }
}
