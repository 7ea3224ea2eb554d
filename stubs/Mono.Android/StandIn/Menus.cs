// Stand-in for Android (the phone and its OS): options menus, sub-menus and context menus with their items.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace StandIn
{
    /// <summary>
    /// Menus keep their items in one list sorted by order, with equal orders staying in the order
    /// they were added, and FindItem also looks through sub-menus. Nothing is drawn: a context
    /// menu's header title and every item flag are only stored, for the host or the app to read
    /// back.
    /// </summary>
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
        public IMenuItem Add(int groupId, int itemId, int order, string title) => New(groupId, itemId, order, title);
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
    }

    internal sealed class SubMenu : Menu, ISubMenu
    {
        public SubMenu(Context context, MenuItem item) : base(context) { Item = item; }
        public IMenuItem Item { get; }
    }

    internal sealed class ContextMenu : Menu, IContextMenu
    {
        internal readonly IContextMenuContextMenuInfo Info;
        internal Android.App.Fragment Owner;
        internal string Header;
        public ContextMenu(Context context, IContextMenuContextMenuInfo info) : base(context) { Info = info; }
        public IContextMenu SetHeaderTitle(string title) { Header = title; return this; }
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
        public View ActionView { get; private set; }
        public IMenuItem SetTitle(string t) { title = t; return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence t) { title = t?.ToString(); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = LayoutInflater.From(menu.Context).Inflate(resId, null); return this; }
        public override string ToString() => title;
    }
}
