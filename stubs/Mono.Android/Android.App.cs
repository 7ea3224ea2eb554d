// Stand-in for Android (the phone and its OS): Android.App, only the members the app calls.
// Activities run their lifecycle on the host's UI thread; fragments attach into their containers; dialogs show on the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    /// <summary>The app's process-wide context.</summary>
    public class Application : ContextWrapper
    {
        public static Context Context { get; internal set; } = new Application();
    }

    public class ContextThemeWrapper : ContextWrapper { }

    /// <summary>A screen. StartActivity creates it and runs OnCreate, OnStart, OnResume; Finish ends it.</summary>
    public class Activity : ContextThemeWrapper
    {
        public Activity()
        {
            Window = new Window(() => DecorView);
            DecorView = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            FragmentManager = new FragmentManager(this);
        }

        internal readonly FrameLayout DecorView;
        internal int RequestCode = -1;
        internal Activity Caller;
        internal Fragment CallerFragment;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Menu OptionsMenu;
        internal bool MenuInvalid = true;
        internal bool Created, Resumed, InCreate;
        internal readonly List<Fragment> LayoutFragments = new List<Fragment>();
        internal readonly HashSet<View> ContextMenuViews = new HashSet<View>();

        public Intent Intent { get; set; }
        public Window Window { get; }
        public FragmentManager FragmentManager { get; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public override Context ApplicationContext => Application.Context;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        /// <summary>
        /// In this stub, setting the property only stores the value and the screen never turns,
        /// unlike Android, where a new value can change the screen's orientation.
        /// </summary>
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public View CurrentFocus => View.FocusIn(DecorView);
        public MenuInflater MenuInflater => new MenuInflater(this);
        public Java.Lang.Object LastNonConfigurationInstance { get; internal set; }
        string title;
        public string Title { get => title ?? Device.Label(GetType()); set => title = value; }
        public void SetTitle(int titleId) => Title = GetString(titleId);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { Created = true; }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnPostResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        protected internal virtual Dialog OnCreateDialog(int id) => null;
        public virtual Java.Lang.Object OnRetainNonConfigurationInstance() => null;
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();
        internal bool BackTracking;
        /// <summary>Back is tracked on key down and ends the screen (OnBackPressed) on key up, as on the phone.</summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { BackTracking = true; return true; } return false; }
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back || !BackTracking) return false;
            BackTracking = false;
            OnBackPressed();
            return true;
        }
        public virtual bool DispatchKeyEvent(KeyEvent e) => Device.DispatchKey(this, e);
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnContentChanged() { }

        public void SetContentView(int layoutResID) { DecorView.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, DecorView, true); OnContentChanged(); }
        public void SetContentView(View view) { DecorView.RemoveAllViews(); view.ParentGroup?.RemoveView(view); DecorView.AddView(view); OnContentChanged(); }
        public View FindViewById(int id) => DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);

        public void RunOnUiThread(Action action) { if (Device.IsUiThread) action(); else Device.Post(action); }
        public override void StartActivity(Intent intent) => Device.StartActivity(this, intent, -1);
        public override void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(this, intent, requestCode);
        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => Device.Finish(this);
        public void Recreate() => Device.Recreate(this);
        /// <summary>
        /// In this stub, the menu is only marked to be rebuilt, unlike Android, which opens the
        /// options menu on the screen.
        /// </summary>
        public void OpenOptionsMenu() => MenuInvalid = true;
        public void RegisterForContextMenu(View view) { ContextMenuViews.Add(view); view.ContextMenuListener ??= new ContextMenuListener(this); }
        /// <summary>
        /// In this stub, every permission comes back Granted on a posted call without asking
        /// anyone, unlike Android, which prompts and lets the user deny.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) => Device.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
        /// <summary>
        /// In this stub, this always returns true and applies nothing, unlike Android, which
        /// returns false for an unsupported feature.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
        /// <summary>
        /// In this stub, the body is empty, unlike Android, which shows or hides the indeterminate
        /// progress indicator.
        /// </summary>
        public void SetProgressBarIndeterminateVisibility(bool visible) { }
        public override Java.Lang.Object GetSystemService(string name) => Device.SystemService(name);

        internal sealed class ContextMenuListener : Java.Lang.Object, View.IOnCreateContextMenuListener
        {
            readonly Activity activity;
            public ContextMenuListener(Activity activity) { this.activity = activity; }
            public void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) => activity.OnCreateContextMenu(menu, v, menuInfo);
        }
    }

    public class ExpandableListActivity : Activity
    {
        ExpandableListView list;
        public ExpandableListView ExpandableListView => list ??= FindList();
        ExpandableListView FindList()
        {
            var l = FindViewById<ExpandableListView>(Android.Resource.Id.List);
            if (l == null) { l = new ExpandableListView(this) { Id = Android.Resource.Id.List }; SetContentView(l); }
            l.ActivityChildClick = (v, g, c) => OnChildClick(l, v, g, c, l.ExpandableListAdapter.GetChildId(g, c));
            l.ActivityGroupExpand = OnGroupExpand;
            l.ActivityGroupCollapse = OnGroupCollapse;
            return l;
        }
        public void SetListAdapter(IExpandableListAdapter adapter) => ExpandableListView.SetAdapter(adapter);
        public virtual bool OnChildClick(ExpandableListView parent, View v, int groupPosition, int childPosition, long id) => false;
        public virtual void OnGroupExpand(int groupPosition) { }
        public virtual void OnGroupCollapse(int groupPosition) { }
        public override void OnContentChanged() { list = null; }
    }

    [Flags]
    public enum ActionBarDisplayOptions { UseLogo = 1, ShowHome = 2, HomeAsUp = 4, ShowTitle = 8, ShowCustom = 16 }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public ActionBarDisplayOptions DisplayOptions { get; set; } = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle;
        public View CustomView { get; private set; }
        void Flag(ActionBarDisplayOptions o, bool on) => DisplayOptions = on ? DisplayOptions | o : DisplayOptions & ~o;
        public void SetDisplayHomeAsUpEnabled(bool on) => Flag(ActionBarDisplayOptions.HomeAsUp, on);
        public void SetDisplayShowHomeEnabled(bool on) => Flag(ActionBarDisplayOptions.ShowHome, on);
        public class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// In this stub, the gravity is ignored, unlike Android, which stores it to place the
            /// custom view in the action bar.
            /// </summary>
            public LayoutParams(GravityFlags gravity) : base(WrapContent, WrapContent) { }
        }
    }

    /// <summary>A part of a screen with its own view and lifecycle, attached into a container of its activity.</summary>
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        internal Activity Host;
        internal bool Attached;
        internal int ContainerId;
        public Activity Activity => Host;
        public Bundle Arguments { get; set; }
        public bool RetainInstance { get; set; }
        public bool HasOptionsMenu { get; private set; }
        public bool MenuVisibility { get; set; } = true;
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded => Host != null && Attached;
        public bool IsResumed { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public FragmentManager FragmentManager => Host?.FragmentManager;
        public LoaderManager LoaderManager { get; } = new LoaderManager();
        /// <summary>
        /// In this stub, a fragment that is not attached falls back to system resources, and so
        /// does GetString, unlike Android, which throws IllegalStateException for a fragment not
        /// attached to an activity.
        /// </summary>
        public Resources Resources => Host?.Resources ?? Resources.System;
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Activity activity) { }
        public virtual void OnAttach(Context context) { if (context is Activity a) OnAttach(a); }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected(IMenuItem item) => false;

        public void StartActivity(Intent intent) => Host.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(Host, intent, requestCode, this);
        public void RegisterForContextMenu(View view) { view.ContextMenuListener = new ContextMenuListener(this); }

        internal sealed class ContextMenuListener : Java.Lang.Object, View.IOnCreateContextMenuListener
        {
            readonly Fragment fragment;
            public ContextMenuListener(Fragment fragment) { this.fragment = fragment; }
            public void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { ((ContextMenu)menu).Owner = fragment; fragment.OnCreateContextMenu(menu, v, menuInfo); }
        }
    }

    public class ListFragment : Fragment
    {
        ListView list;
        IListAdapter pendingAdapter;
        public ListView ListView => list ??= FindList();
        ListView FindList()
        {
            if (View == null) return null;
            var l = View as ListView ?? View.FindViewById<ListView>(Android.Resource.Id.List);
            if (l == null) return null;
            l.ItemClick += (s, e) => OnListItemClick(l, e.View, e.Position, e.Id);
            if (pendingAdapter != null) { l.Adapter = pendingAdapter; pendingAdapter = null; }
            return l;
        }
        public IListAdapter ListAdapter
        {
            get => ListView?.Adapter ?? pendingAdapter;
            set { if (ListView != null) ListView.Adapter = value; else pendingAdapter = value; }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new ListView(Activity) { Id = Android.Resource.Id.List };
        public virtual void OnListItemClick(ListView l, View v, int position, long id) { }
        internal void ViewReplaced() { list = null; _ = ListView; }
    }

    /// <summary>A fragment shown as a dialog: OnCreateDialog's dialog, holding OnCreateView's view if any.</summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public Dialog Dialog { get; internal set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public int Show(FragmentTransaction transaction, string tag) { transaction.Add(this, tag); return transaction.Commit(); }
        public void Dismiss() => Device.Post(() => { if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss(); else FragmentManager?.Remove(this); });
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { if (IsAdded && !IsRemoving) FragmentManager.Remove(this); }
    }

    /// <summary>Background loaders: the app starts none on the stand-in.</summary>
    public class LoaderManager : Java.Lang.Object
    {
        public void DestroyLoader(int id) { }
    }

    /// <summary>Keeps an activity's fragments; transactions run on the UI thread after they are committed.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        internal readonly List<Fragment> Fragments = new List<Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentById(int id) => Fragments.LastOrDefault(f => f.ContainerId == id && f.ContainerId != 0);
        public T FindFragmentById<T>(int id) where T : Fragment => FindFragmentById(id) as T;
        internal void Remove(Fragment f) => Device.RemoveFragment(activity, f);
        internal Activity Activity => activity;
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<(Fragment fragment, string tag)> added = new List<(Fragment, string)>();
        bool committed;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Add(Fragment fragment, string tag) { added.Add((fragment, tag)); return this; }
        public int Commit()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            var list = added.ToList();
            Device.Post(() => Device.AddFragments(manager.Activity, list));
            return -1;
        }
    }

    /// <summary>A window over the current screen. Show puts it on the screen; Dismiss takes it off.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; Window = new Window(() => Content); }
        /// <summary>
        /// In this stub, themeResId is ignored, unlike Android, which applies that theme to the
        /// dialog; the same holds for the AlertDialog and Builder constructors that take a theme.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }
        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context) { Cancelable = cancelable; if (cancelHandler != null) CancelEvent += cancelHandler; }

        public Context Context { get; }
        public Window Window { get; }
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; internal set; }
        internal FrameLayout Content_;
        internal FrameLayout Content => Content_ ??= new FrameLayout(Context);
        internal string Title_;
        internal bool Cancelable = true;
        internal bool CreatedDialog;
        internal DialogFragment Fragment;

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;
        public event EventHandler<DialogKeyEventArgs> KeyPress;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;
        IDialogInterfaceOnKeyListener keyListener;
        public void SetOnKeyListener(IDialogInterfaceOnKeyListener l) => keyListener = l;

        public virtual void SetTitle(string title) => Title_ = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        Message dismissMessage;
        public void SetDismissMessage(Message msg) => dismissMessage = msg;
        /// <summary>
        /// In this stub, the call is ignored and a touch outside never cancels the dialog, unlike
        /// Android, where passing true makes an outside touch cancel it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetContentView(View view) { Content.RemoveAllViews(); view.ParentGroup?.RemoveView(view); Content.AddView(view); }
        public void Create() { if (!CreatedDialog) { CreatedDialog = true; OnCreate(null); } }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnStop() { }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual void Show() => Device.RunOnUi(() =>
        {
            if (IsShowing) return;
            Create();
            IsShowing = true;
            Device.ShowDialog(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        });
        public virtual void Dismiss() => Device.RunOnUi(() =>
        {
            if (!IsShowing) return;
            IsShowing = false;
            Device.RemoveDialog(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissMessage?.Target?.SendMessage(dismissMessage);
            dismissListener?.OnDismiss(this);
            Fragment?.OnDismiss(this);
        });
        public virtual void Cancel() => Device.RunOnUi(() =>
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            cancelListener?.OnCancel(this);
            Fragment?.OnCancel(this);
            Dismiss();
        });

        /// <summary>A key while the dialog is on top: its key handlers, else Back cancels.</summary>
        internal bool Key(KeyEvent e)
        {
            if (KeyPress != null) { var a = new DialogKeyEventArgs(false, e.KeyCode, e); KeyPress(this, a); if (a.Handled) return true; }
            if (keyListener != null && keyListener.OnKey(this, e.KeyCode, e)) return true;
            if (OnKeyDown(e.KeyCode, e)) return true;
            if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up) { OnBackPressed(); return true; }
            return false;
        }

        internal virtual string TitleText => Title_;
        internal virtual IEnumerable<string> Lines() => Enumerable.Empty<string>();
        internal virtual IEnumerable<string> ButtonLines() => Enumerable.Empty<string>();
        internal virtual bool Press(int which) => false;
        internal virtual bool PickItem(int index) => false;
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    /// <summary>A dialog with a title, a message or a list of items, a view and up to three buttons.</summary>
    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context) { }

        internal string Message_;
        internal string[] Items;
        internal EventHandler<DialogClickEventArgs> ItemsHandler;
        internal IListAdapter ItemsAdapter;
        internal int CheckedItem = -2;
        internal bool[] CheckedItems;
        internal EventHandler<DialogMultiChoiceClickEventArgs> MultiHandler;
        internal View CustomView;
        internal readonly SortedDictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> ButtonsDef = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        ListView listView;

        public void SetMessage(string message) => Message_ = message;
        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler) => ButtonsDef[(int)whichButton] = (text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);
        public ListView ListView => Items == null && ItemsAdapter == null ? null : listView ??= new ListView(Context) { Adapter = ItemsAdapter ?? new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleListItem1, Items) };

        protected internal override void OnCreate(Bundle savedInstanceState)
        {
            if (CustomView != null && CustomView.ParentGroup == null) Content.AddView(CustomView);
        }

        internal override IEnumerable<string> Lines()
        {
            if (!string.IsNullOrEmpty(Message_)) yield return Message_;
            if (Items != null || ItemsAdapter != null)
            {
                int n = ItemsAdapter?.Count ?? Items.Length;
                for (int i = 0; i < n; i++)
                {
                    string text = Items != null ? Items[i] : Device.TextOf(ItemsAdapter.GetView(i, null, ListView));
                    string mark = CheckedItems != null ? (CheckedItems[i] ? "[x] " : "[ ] ") : CheckedItem > -2 ? (CheckedItem == i ? "(o) " : "( ) ") : "";
                    yield return "item " + i + ": " + mark + text;
                }
            }
        }

        internal override IEnumerable<string> ButtonLines()
        {
            foreach (var kv in ButtonsDef.Reverse())
            {
                var b = buttons.TryGetValue(kv.Key, out var bb) ? bb : null;
                if (b != null && b.Visibility != ViewStates.Visible) continue;
                yield return (kv.Key == -1 ? "positive" : kv.Key == -2 ? "negative" : "neutral") + ": " + (b?.Text ?? kv.Value.text);
            }
        }

        /// <summary>A dialog button: its own click handlers (if the app took the button) or its handler; then the dialog closes.</summary>
        internal override bool Press(int which)
        {
            if (!ButtonsDef.TryGetValue(which, out var def)) return false;
            if (buttons.TryGetValue(which, out var b) && b.HasClickHandler && !pressing)
            {
                pressing = true;
                try { b.PerformClick(); } finally { pressing = false; }
                return true;
            }
            def.handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
            return true;
        }
        bool pressing;

        internal override bool PickItem(int index)
        {
            if (CheckedItems != null)
            {
                if (index < 0 || index >= CheckedItems.Length) return false;
                CheckedItems[index] = !CheckedItems[index];
                MultiHandler?.Invoke(this, new DialogMultiChoiceClickEventArgs(index, CheckedItems[index]));
                return true;
            }
            int n = ItemsAdapter?.Count ?? Items?.Length ?? 0;
            if (index < 0 || index >= n) return false;
            if (CheckedItem > -2) { CheckedItem = index; ItemsHandler?.Invoke(this, new DialogClickEventArgs(index)); return true; }
            ItemsHandler?.Invoke(this, new DialogClickEventArgs(index));
            Dismiss();
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); Context = context; }
            public Builder(Context context, int themeResId) : this(context) { }
            public Context Context { get; }
            public Builder SetTitle(string title) { dialog.Title_ = title; return this; }
            public Builder SetMessage(string message) { dialog.Message_ = message; return this; }
            /// <summary>
            /// In this stub, the icon is dropped and the builder is returned unchanged, unlike
            /// Android, which shows the icon beside the title; SetIconAttribute below behaves the
            /// same way.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetIconAttribute(int attrId) => this;
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetView(View view) { dialog.CustomView = view; return this; }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { dialog.Items = items; dialog.CheckedItem = checkedItem; dialog.ItemsHandler = handler; return this; }
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler) { dialog.Items = items; dialog.CheckedItems = checkedItems ?? new bool[items.Length]; dialog.MultiHandler = handler; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonsDef[-1] = (text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonsDef[-2] = (text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonsDef[-3] = (text, handler); return this; }
            public AlertDialog Create() { dialog.Create(); return dialog; }
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context) { }
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
        public bool Indeterminate { get; set; }
        ProgressDialogStyle style;
        public void SetProgressStyle(ProgressDialogStyle style) => this.style = style;
        public void IncrementProgressBy(int diff) => Progress += diff;
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) => Show(context, title, message, indeterminate, false);
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = new ProgressDialog(context) { Indeterminate = indeterminate };
            d.SetTitle(title);
            d.SetMessage(message);
            d.SetCancelable(cancelable);
            d.Show();
            return d;
        }
        internal override IEnumerable<string> Lines() => base.Lines().Concat(style == ProgressDialogStyle.Horizontal && !Indeterminate ? new[] { "progress " + Progress + "/" + Max } : new string[0]);
    }

    /// <summary>A date picker dialog: its positive button sets the date it shows.</summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> dateSet;
        readonly IOnDateSetListener listener;
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            dateSet = callBack;
            Init(year, monthOfYear, dayOfMonth);
        }
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            Init(year, monthOfYear, dayOfMonth);
        }
        void Init(int year, int monthOfYear, int dayOfMonth)
        {
            DatePicker = new DatePicker(Context) { Id = Android.Resource.Id.DatePicker };
            DatePicker.Init(year, monthOfYear, dayOfMonth, null);
            CustomView = DatePicker;
            SetButton(DialogButtonType.Positive, Context.GetString(Android.Resource.String.Ok), (s, e) =>
            {
                var d = DatePicker;
                DateSet?.Invoke(this, new DateSetEventArgs(d.Year, d.Month, d.DayOfMonth));
                dateSet?.Invoke(this, new DateSetEventArgs(d.Year, d.Month, d.DayOfMonth));
                listener?.OnDateSet(d, d.Year, d.Month, d.DayOfMonth);
            });
            SetButton(DialogButtonType.Negative, Context.GetString(Android.Resource.String.Cancel), (s, e) => { });
        }
        public DatePicker DatePicker { get; private set; }
        public event EventHandler<DateSetEventArgs> DateSet;
        public interface IOnDateSetListener : Android.Runtime.IJavaObject { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    public abstract class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        /// <summary>
        /// In this stub, the body is empty and the service keeps running, unlike Android, which
        /// stops the service.
        /// </summary>
        public void StopSelf() { }
    }

    public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }
}
