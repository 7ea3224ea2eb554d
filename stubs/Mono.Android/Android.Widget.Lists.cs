// Stand-in for Android (the phone and its OS): Android.Widget lists, spinners, search and their adapters,
// only the members the app calls. Lists render their rows through their adapter (GetView) when shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable : Android.Runtime.IJavaObject
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter() { }
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool IsEnabled(int position) => true;
        /// <summary>
        /// Nothing in this class ever adds to observers, so this notifies no one; Android's
        /// BaseAdapter notifies the observers registered with it, such as the list showing the
        /// adapter, which then redraws its rows.
        /// </summary>
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToList()) o.OnInvalidated(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Box.Of(this[position]);
    }

    /// <summary>Wraps a .NET value as a Java object (strings stay Java strings).</summary>
    internal static class Box
    {
        internal static Java.Lang.Object Of(object value) => value switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => new Java.Lang.String(s),
            _ => new Java.Lang.Object(value),
        };
    }

    /// <summary>Holds its items and shows each as the text of a row (the layout's text view, or Android's simple rows).</summary>
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        internal readonly Context Context_;
        internal readonly int Resource;
        internal readonly int TextViewId;
        internal List<object> Items;
        List<object> original;
        int dropDownResource;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, (IEnumerable)null) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList objects) : this(context, textViewResourceId, 0, (IEnumerable)objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, Java.Lang.Object[] objects) : this(context, textViewResourceId, 0, (IEnumerable)objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects) : this(context, resource, textViewResourceId, (IEnumerable)objects) { }
        protected ArrayAdapter(Context context, int resource, int textViewResourceId, IEnumerable objects)
        {
            Context_ = context;
            Resource = dropDownResource = resource;
            TextViewId = textViewResourceId;
            Items = objects == null ? new List<object>() : objects.Cast<object>().ToList();
        }
        public override int Count => Items.Count;
        public override Java.Lang.Object GetItem(int position) => Box.Of(Items[position]);
        public override long GetItemId(int position) => position;
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;

        public override View GetView(int position, View convertView, ViewGroup parent) => Row(Resource, position, convertView, parent);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Row(dropDownResource, position, convertView, parent);
        View Row(int resource, int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(Context_).Inflate(resource, parent, false);
            // With no text view id, this takes the view itself or, failing that, its first
            // TextView anywhere below it. An id that finds nothing leaves the row unchanged.
            // Android's ArrayAdapter throws IllegalStateException in both cases: when the row is
            // not a TextView and when the id finds no TextView.
            var text = TextViewId != 0 ? view.FindViewById<TextView>(TextViewId) : view as TextView ?? view.Find(v => v is TextView) as TextView;
            var item = Items[position];
            if (text != null) text.Text = item is Java.Lang.ICharSequence cs ? cs.ToString() : item?.ToString();
            return view;
        }

        /// <summary>Keeps the items whose text starts with (or has a word starting with) the typed prefix.</summary>
        public virtual Filter Filter => new PrefixFilter(this);

        /// <summary>
        /// A new filter is made at every read of Filter, unlike Android's ArrayAdapter, which
        /// creates its filter once and returns that same one each time.
        /// </summary>
        sealed class PrefixFilter : Filter
        {
            readonly ArrayAdapter adapter;
            public PrefixFilter(ArrayAdapter adapter) { this.adapter = adapter; }
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                adapter.original ??= adapter.Items.ToList();
                string prefix = constraint?.ToString().ToLowerInvariant() ?? "";
                var kept = prefix.Length == 0 ? adapter.original.ToList()
                    : adapter.original.Where(i => { var t = (i?.ToString() ?? "").ToLowerInvariant(); return t.StartsWith(prefix) || t.Split(' ').Any(w => w.StartsWith(prefix)); }).ToList();
                return new FilterResults { Values = new Java.Lang.Object(kept), Count = kept.Count };
            }
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                adapter.Items = (List<object>)results.Values.Boxed;
                // Always reports a change, even when nothing matched; Android's ArrayAdapter calls
                // NotifyDataSetInvalidated when the result count is 0.
                adapter.NotifyDataSetChanged();
            }
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId, 0, (IEnumerable)null) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, (IEnumerable)objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, (IEnumerable)objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, (IEnumerable)objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, (IEnumerable)objects) { }
        /// <summary>
        /// Adds to the shown items only. After a filter has run, the next filtering starts again
        /// from the saved original list, so the added item drops out. Android's ArrayAdapter, while
        /// filtered, adds the item to that unfiltered list instead.
        /// </summary>
        public void Add(T item) { Items.Add(item); NotifyDataSetChanged(); }
    }

    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);
        /// <summary>Filters away from the UI thread and publishes on it, as the phone does.</summary>
        public void InvokeFilter(Java.Lang.ICharSequence constraint)
        {
            // Filtering runs on the caller's thread before this returns, and only publishing is
            // queued; Android queues the request, filters on a worker thread and drops requests
            // that a newer one overtakes.
            var results = PerformFiltering(constraint);
            Device.Post(() => PublishResults(constraint, results));
        }
        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));

        public class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }
            public int Count { get; set; }
        }
    }

    /// <summary>A view showing its adapter's items; a touch picks one.</summary>
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context) { }

        internal IAdapter RawAdapter_;
        public IAdapter RawAdapter { get => RawAdapter_; set => SetRawAdapter(value); }
        internal virtual void SetRawAdapter(IAdapter adapter) { RawAdapter_ = adapter; }
        public int Count => RawAdapter_?.Count ?? 0;
        public View EmptyView { get; set; }
        public virtual int SelectedItemPosition { get; internal set; } = -1;
        public long SelectedItemId => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter_.GetItemId(SelectedItemPosition) : long.MinValue;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter_.GetItem(SelectedItemPosition) : null;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter_ == null || position < 0 || position >= Count ? null : RawAdapter_.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter_ == null || position < 0 || position >= Count ? long.MinValue : RawAdapter_.GetItemId(position);
        public virtual void SetSelection(int position) { SelectedItemPosition = position; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public IOnItemClickListener OnItemClickListener { get; set; }
        public IOnItemLongClickListener OnItemLongClickListener { get; set; }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        /// <summary>The rows' views as the screen last showed them, by position (G or G.C in an expandable list).</summary>
        internal readonly Dictionary<string, View> Shown = new Dictionary<string, View>();
        /// <summary>The row as shown: the adapter's view for that position.</summary>
        internal virtual View RowView(int position) => RawAdapter_.GetView(position, null, this);

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            if (OnItemClickListener != null) { OnItemClickListener.OnItemClick(this, view, position, id); handled = true; }
            return handled;
        }

        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick != null) { var a = new ItemLongClickEventArgs(true, this, view, position, id); ItemLongClick(this, a); if (a.Handled) return true; }
            if (OnItemLongClickListener != null && OnItemLongClickListener.OnItemLongClick(this, view, position, id)) return true;
            return Device.ShowContextMenu(this, new AdapterContextMenuInfo(view, position, id));
        }

        internal void FireItemSelected(int position)
        {
            if (position < 0 || position >= Count)
            {
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
                OnItemSelectedListener?.OnNothingSelected(this);
                return;
            }
            // The listeners get a fresh view from the adapter, not the row the screen shows; on
            // Android the selected row's view on screen is passed.
            var view = RowView(position);
            long id = RawAdapter_.GetItemId(position);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
            OnItemSelectedListener?.OnItemSelected(this, view, position, id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
        public class AdapterContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
        {
            public AdapterContextMenuInfo(View targetView, int position, long id) { TargetView = targetView; Position = position; Id = id; }
            public View TargetView { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public interface IOnItemClickListener : Android.Runtime.IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemLongClickListener : Android.Runtime.IJavaObject { bool OnItemLongClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : Android.Runtime.IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context) { }
        public ChoiceMode ChoiceMode { get; set; }
        readonly SortedSet<int> checkedItems = new SortedSet<int>();
        public bool IsItemChecked(int position) => checkedItems.Contains(position);
        public void SetItemChecked(int position, bool value)
        {
            // Records checks even when ChoiceMode is None; Android's SetItemChecked returns
            // without change in that mode. In Single mode, checking one position clears every
            // other, so at most one stays checked.
            if (value && ChoiceMode == ChoiceMode.Single) checkedItems.Clear();
            if (value) checkedItems.Add(position); else checkedItems.Remove(position);
        }
        public void ClearChoices() => checkedItems.Clear();
        public bool TextFilterEnabled { get; set; }
        public Android.Graphics.Color CacheColorHint { get; set; }
        public string TextFilter { get; private set; }
        public void SetFilterText(string filterText)
        {
            // Filters whether or not TextFilterEnabled is set; Android applies the filter text
            // only when text filtering is enabled.
            TextFilter = filterText;
            (RawAdapter_ as IFilterable)?.Filter.InvokeFilter(filterText);
        }
        public void ClearTextFilter() { if (TextFilter != null) SetFilterText(""); }
        IOnScrollListener scrollListener;
        public void SetOnScrollListener(IOnScrollListener l) => scrollListener = l;
        public event EventHandler<ScrollEventArgs> Scroll;
        internal override void SetRawAdapter(IAdapter adapter)
        {
            base.SetRawAdapter(adapter);
            ClearChoices();
            // Reports every item as visible, from the first, since rows have no size here; on
            // Android visibleItemCount counts only the rows on screen. OnScrollStateChanged is
            // never called here.
            Device.Post(() => { scrollListener?.OnScroll(this, 0, Count, Count); Scroll?.Invoke(this, new ScrollEventArgs(this, 0, Count, Count)); });
        }

        public interface IOnScrollListener : Android.Runtime.IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int first, int visible, int total) { View = view; FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState state) { View = view; ScrollState = state; }
            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
        public ListView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public virtual IListAdapter Adapter { get => RawAdapter_ as IListAdapter; set => SetRawAdapter(value); }
        public int DividerHeight { get; set; }
        internal readonly List<View> Headers = new List<View>();
        internal readonly List<View> Footers = new List<View>();
        internal override View Find(Func<View, bool> match) => base.Find(match) ?? Headers.Concat(Footers).Select(h => h.Find(match)).FirstOrDefault(f => f != null);
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context) { }
        public IListAdapter Adapter { get => RawAdapter_ as IListAdapter; set => SetRawAdapter(value); }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public ISpinnerAdapter Adapter { get => RawAdapter_ as ISpinnerAdapter; set => SetRawAdapter(value); }
        public string Prompt { get; set; }
        int notified = -1;
        internal override void SetRawAdapter(IAdapter adapter)
        {
            base.SetRawAdapter(adapter);
            SelectedItemPosition = Count > 0 ? 0 : -1;
            notified = -2;
            NotifyLater();
        }
        public override void SetSelection(int position)
        {
            SelectedItemPosition = position;
            NotifyLater();
        }
        /// <summary>The selection is told to listeners on the next layout pass, as on the phone: once per change.</summary>
        void NotifyLater() => Device.Post(() =>
        {
            if (SelectedItemPosition == notified) return;
            notified = SelectedItemPosition;
            FireItemSelected(SelectedItemPosition);
        });
        internal override View RowView(int position) => RawAdapter_.GetView(position, null, this);
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context) { }
        string query = "";
        IOnQueryTextListener queryListener;
        IOnCloseListener closeListener;
        public string QueryHint { get; set; }
        public bool Iconified { get; set; } = true;
        public bool SubmitButtonEnabled { get; set; }
        public void SetQueryHint(string hint) => QueryHint = hint;
        public void SetIconifiedByDefault(bool iconified) => Iconified = iconified;
        public void SetOnQueryTextListener(IOnQueryTextListener l) => queryListener = l;
        public void SetOnCloseListener(IOnCloseListener l) => closeListener = l;
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public void SetQuery(string text, bool submit)
        {
            text ??= "";
            if (text != query)
            {
                query = text;
                QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, text));
                queryListener?.OnQueryTextChange(text);
            }
            if (submit) Submit();
        }
        internal bool Submit()
        {
            // Submits even an empty or all-blank query; Android's SearchView passes a submit on to
            // its listener only when the trimmed query is not empty.
            var a = new QueryTextSubmitEventArgs(false, query);
            QueryTextSubmit?.Invoke(this, a);
            if (a.Handled) return true;
            return queryListener != null && queryListener.OnQueryTextSubmit(query);
        }
        internal override string Describe() => TextView.Quote(query) + (query.Length == 0 && QueryHint != null ? " (hint " + TextView.Quote(QueryHint) + ")" : "");

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }
        public interface IOnCloseListener : Android.Runtime.IJavaObject { bool OnClose(); }
        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }
        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; }
        }
        public class CloseEventArgs : EventArgs
        {
            public CloseEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
    }

    public interface IExpandableListAdapter : Android.Runtime.IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        void OnGroupExpanded(int groupPosition);
        void OnGroupCollapsed(int groupPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract bool HasStableIds { get; }
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void OnGroupCollapsed(int groupPosition) { }
        /// <summary>
        /// As in BaseAdapter, the observer list is never filled in this class, so this notifies no
        /// one; Android's adapter notifies its registered observers.
        /// </summary>
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
    }

    /// <summary>Groups and children given as lists of maps; each row shows the values of its keys in its text views.</summary>
    public class SimpleExpandableListAdapter : BaseExpandableListAdapter
    {
        readonly Context context;
        readonly IList<IDictionary<string, object>> groupData;
        readonly IList<IList<IDictionary<string, object>>> childData;
        readonly int groupLayout, childLayout;
        readonly string[] groupFrom, childFrom;
        readonly int[] groupTo, childTo;
        public SimpleExpandableListAdapter(Context context, IList<IDictionary<string, object>> groupData, int groupLayout, string[] groupFrom, int[] groupTo,
            IList<IList<IDictionary<string, object>>> childData, int childLayout, string[] childFrom, int[] childTo)
        {
            this.context = context; this.groupData = groupData; this.groupLayout = groupLayout; this.groupFrom = groupFrom; this.groupTo = groupTo;
            this.childData = childData; this.childLayout = childLayout; this.childFrom = childFrom; this.childTo = childTo;
        }
        public override int GroupCount => groupData.Count;
        public override int GetChildrenCount(int groupPosition) => childData[groupPosition].Count;
        public override Java.Lang.Object GetGroup(int groupPosition) => Box.Of(groupData[groupPosition]);
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) => Box.Of(childData[groupPosition][childPosition]);
        public override long GetGroupId(int groupPosition) => groupPosition;
        public override long GetChildId(int groupPosition, int childPosition) => childPosition;
        /// <summary>
        /// Android's SimpleExpandableListAdapter reports stable ids (true); this stub reports
        /// false.
        /// </summary>
        public override bool HasStableIds => false;
        public override bool IsChildSelectable(int groupPosition, int childPosition) => true;
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent) => Bind(groupLayout, groupData[groupPosition], groupFrom, groupTo, convertView, parent);
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent) => Bind(childLayout, childData[groupPosition][childPosition], childFrom, childTo, convertView, parent);
        View Bind(int layout, IDictionary<string, object> data, string[] from, int[] to, View convertView, ViewGroup parent)
        {
            var v = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            // Copies each value's text, turning any value into its string and a missing key into
            // an empty string. Android's SimpleExpandableListAdapter casts each value to a string,
            // so a value of another type throws there, and it loops over the to ids alone.
            for (int i = 0; i < from.Length && i < to.Length; i++)
                if (v.FindViewById(to[i]) is TextView t) t.Text = data.TryGetValue(from[i], out var o) ? o?.ToString() : "";
            return v;
        }
    }

    public class ExpandableListView : ListView
    {
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context) { }
        IExpandableListAdapter expandableAdapter;
        readonly HashSet<int> expanded = new HashSet<int>();
        public IExpandableListAdapter ExpandableListAdapter => expandableAdapter;
        public void SetAdapter(IExpandableListAdapter adapter) { expandableAdapter = adapter; expanded.Clear(); }
        IOnChildClickListener childClickListener;
        IOnGroupClickListener groupClickListener;
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;
        internal Func<View, int, int, bool> ActivityChildClick;
        internal Action<int> ActivityGroupExpand, ActivityGroupCollapse;
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);
        public bool ExpandGroup(int groupPosition)
        {
            if (!expanded.Add(groupPosition)) return false;
            expandableAdapter?.OnGroupExpanded(groupPosition);
            GroupExpand?.Invoke(this, new GroupExpandEventArgs(groupPosition));
            ActivityGroupExpand?.Invoke(groupPosition);
            return true;
        }
        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition)) return false;
            expandableAdapter?.OnGroupCollapsed(groupPosition);
            GroupCollapse?.Invoke(this, new GroupCollapseEventArgs(groupPosition));
            ActivityGroupCollapse?.Invoke(groupPosition);
            return true;
        }

        /// <summary>A touch on a group row: its handlers, else it opens or closes.</summary>
        internal void TapGroup(int group)
        {
            var view = expandableAdapter.GetGroupView(group, IsGroupExpanded(group), null, this);
            long id = expandableAdapter.GetGroupId(group);
            if (GroupClick != null) { var a = new GroupClickEventArgs(true, this, view, group, id); GroupClick(this, a); if (a.Handled) return; }
            if (groupClickListener != null && groupClickListener.OnGroupClick(this, view, group, id)) return;
            if (IsGroupExpanded(group)) CollapseGroup(group); else ExpandGroup(group);
        }

        internal void TapChild(int group, int child)
        {
            var view = expandableAdapter.GetChildView(group, child, child == expandableAdapter.GetChildrenCount(group) - 1, null, this);
            long id = expandableAdapter.GetChildId(group, child);
            if (ChildClick != null) { var a = new ChildClickEventArgs(true, this, view, group, child, id); ChildClick(this, a); if (a.Handled) return; }
            if (childClickListener != null && childClickListener.OnChildClick(this, view, group, child, id)) return;
            ActivityChildClick?.Invoke(view, group, child);
        }

        public interface IOnChildClickListener : Android.Runtime.IJavaObject { bool OnChildClick(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id); }
        public interface IOnGroupClickListener : Android.Runtime.IJavaObject { bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id); }
        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }
        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }
        public class GroupExpandEventArgs : EventArgs { public GroupExpandEventArgs(int g) { GroupPosition = g; } public int GroupPosition { get; } }
        public class GroupCollapseEventArgs : EventArgs { public GroupCollapseEventArgs(int g) { GroupPosition = g; } public int GroupPosition { get; } }
        public class ExpandableListContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
        {
            public ExpandableListContextMenuInfo(View targetView, long packedPosition, long id) { TargetView = targetView; PackedPosition = packedPosition; Id = id; }
            public View TargetView { get; }
            public long PackedPosition { get; }
            public long Id { get; }
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
