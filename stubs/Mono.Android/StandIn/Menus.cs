// Stand-in for Android (the phone and its OS): options menus, sub-menus and context menus with their items.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace StandIn
{
    internal class Menu : Java.Lang.Object, IMenu
    {
        internal readonly Context Context;
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        public Menu(Context context) { Context = context; }
        MenuItem New(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(this, groupId, itemId, order, title);
            int i = Items.FindLastIndex(x => x.Order <= order) + 1;
            Items.Insert(i, item);
            return item;
        }
        public IMenuItem Add(string title) => New(0, 0, 0, title);
        public IMenuItem Add(int titleRes) => New(0, 0, 0, Context.GetString(titleRes));
        public IMenuItem Add(int groupId, int itemId, int order, string title) => New(groupId, itemId, order, title);
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => New(groupId, itemId, order, Context.GetString(titleRes));
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => New(groupId, itemId, order, title?.ToString());
        public ISubMenu AddSubMenu(string title) => AddSubMenu(0, 0, 0, title);
        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = New(groupId, itemId, order, title);
            item.Sub = new SubMenu(Context, item);
            return item.Sub;
        }
        public IMenuItem FindItem(int id)
        {
            foreach (var i in Items)
            {
                if (i.ItemId == id) return i;
                var s = i.Sub?.FindItem(id);
                if (s != null) return s;
            }
            return null;
        }
        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => Items.Count;
        public bool HasVisibleItems => Items.Any(i => i.IsVisible);
        public void Clear() => Items.Clear();
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
        public void RemoveGroup(int groupId) => Items.RemoveAll(i => i.GroupId == groupId);
        public void SetGroupVisible(int group, bool visible) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetVisible(visible); }
        public void SetGroupEnabled(int group, bool enabled) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetEnabled(enabled); }
        public void Close() { }
    }

    internal sealed class SubMenu : Menu, ISubMenu
    {
        public SubMenu(Context context, MenuItem item) : base(context) { Item = item; }
        public IMenuItem Item { get; }
        public ISubMenu SetHeaderTitle(string title) => this;
        public ISubMenu SetIcon(int iconRes) => this;
    }

    internal sealed class ContextMenu : Menu, IContextMenu
    {
        internal readonly IContextMenuContextMenuInfo Info;
        internal Android.App.Fragment Owner;
        internal string Header;
        public ContextMenu(Context context, IContextMenuContextMenuInfo info) : base(context) { Info = info; }
        public IContextMenu SetHeaderTitle(string title) { Header = title; return this; }
        public IContextMenu SetHeaderTitle(int titleRes) { Header = Context.GetString(titleRes); return this; }
        public IContextMenu SetHeaderIcon(int iconRes) => this;
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Menu menu;
        string title;
        public MenuItem(Menu menu, int groupId, int itemId, int order, string title) { this.menu = menu; GroupId = groupId; ItemId = itemId; Order = order; this.title = title; }
        internal SubMenu Sub;
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title => title;
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(title ?? "");
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public bool HasSubMenu => Sub != null;
        public ISubMenu SubMenu => Sub;
        public View ActionView { get; private set; }
        public IContextMenuContextMenuInfo MenuInfo => (menu as ContextMenu)?.Info;
        public Intent Intent { get; private set; }
        public IMenuItem SetTitle(string t) { title = t; return this; }
        public IMenuItem SetTitle(int t) { title = menu.Context.GetString(t); return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence t) { title = t?.ToString(); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetIcon(int iconRes) => this;
        public IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon) => this;
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = LayoutInflater.From(menu.Context).Inflate(resId, null); return this; }
        public IMenuItem SetIntent(Intent intent) { Intent = intent; return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) { }
        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) => this;
        public bool ExpandActionView() => true;
        public bool CollapseActionView() => true;
        public override string ToString() => title;
    }
}
