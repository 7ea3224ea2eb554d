// Stand-in for Android (the phone and its OS): the activity stack, fragments, dialogs and menus of the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static partial class Device
    {
        internal static readonly List<Activity> Activities = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        static readonly Dictionary<Activity, List<(int code, Result result, Intent data, Fragment fragment)>> pendingResults = new Dictionary<Activity, List<(int, Result, Intent, Fragment)>>();

        /// <summary>The screen on top.</summary>
        public static Activity Current => Activities.LastOrDefault();

        /// <summary>Opens a screen of the app, as the launcher does (on the UI thread's next turn).</summary>
        public static void Launch(Type activityType, Intent intent = null)
        {
            intent ??= new Intent(Application.Context, activityType);
            intent.Component ??= new ComponentName(Application.Context, activityType);
            Post(() => Open(activityType, intent, null, -1, null));
        }

        /// <summary>The activity marked MainLauncher = true in the app's assembly.</summary>
        public static Type MainLauncher(Assembly app) => app.GetTypes()
            .FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        internal static string Label(Type t)
        {
            var label = t.GetCustomAttribute<ActivityAttribute>()?.Label;
            if (label == null) return t.Name;
            return label.StartsWith("@") ? Res.Resolve(label) : label;
        }

        internal static void StartActivity(Context from, Intent intent, int requestCode, Fragment fragment = null)
        {
            var caller = from as Activity;
            var type = intent.Component?.Type ?? FindType(intent.Component?.ClassName);
            if (type != null && typeof(Activity).IsAssignableFrom(type))
            {
                Post(() => Open(type, intent, caller, requestCode, fragment));
                return;
            }
            // An intent for another app (mail, viewer, ...): the device writes it down and shows it.
            var target = intent.Action == Intent.ActionChooser && intent.Extras?.Get(Intent.ExtraIntent) is Intent inner ? inner : intent;
            string line = "intent: " + target.Action + (target.Data != null ? " data=" + target.Data : "") + (target.Type != null ? " type=" + target.Type : "")
                + string.Concat((target.Extras?.Values ?? new Dictionary<string, object>()).Select(kv => " " + kv.Key + "=" + Show(kv.Value)));
            // Any intent that names no activity type of the app is only noted and logged here,
            // never started, while Android starts a matching activity of another app or throws
            // ActivityNotFoundException when none matches.
            Note(line);
            File.AppendAllText(Path.Combine(Folder(""), "intents.log"), DateTime.Now.ToString("s") + " " + line + System.Environment.NewLine);
            // A request for a result sent outside the app always comes back as Result.Canceled
            // with no data in this stub, while on Android the other app sets its own result.
            if (requestCode >= 0 && caller != null) Post(() => Deliver(caller, requestCode, Result.Canceled, null, fragment));
        }

        static string Show(object v) => v is System.Collections.IEnumerable e && !(v is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : v?.ToString();

        static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name) || AppAssembly == null) return null;
            // A class name also matches here by its simple name or with case ignored, which
            // Android's exact component match does not allow.
            return AppAssembly.GetType(name) ?? AppAssembly.GetTypes().FirstOrDefault(t => t.FullName.Equals(name, StringComparison.OrdinalIgnoreCase) || t.Name == name);
        }

        static void Open(Type type, Intent intent, Activity caller, int requestCode, Fragment fragment)
        {
            if (ended) return;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask) && intent.Flags.HasFlag(ActivityFlags.NewTask))
                foreach (var a in Activities.ToList()) Destroy(a, false);
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop) && Activities.FindIndex(a => a.GetType() == type) is int i && i >= 0)
                foreach (var a in Activities.Skip(i).ToList()) Destroy(a, false);
            var previous = Current;
            if (previous != null) { previous.Resumed = false; previous.OnPause(); }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            activity.CallerFragment = fragment;
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            if (attr != null && attr.WindowSoftInputMode != 0) activity.Window.SetSoftInputMode(attr.WindowSoftInputMode);
            Activities.Add(activity);
            activity.InCreate = true;
            try { activity.OnCreate(null); } finally { activity.InCreate = false; }
            FinishLayoutFragments(activity);
            activity.OnStart();
            activity.OnPostCreate(null);
            activity.OnResume();
            activity.OnPostResume();
            activity.Resumed = true;
            OptionsMenu(activity);
            if (previous != null && Activities.Contains(previous))
            {
                previous.OnStop();
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Destroy(previous, false);
            }
        }

        internal static void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            Post(() => Destroy(activity, true));
        }

        /// <summary>A screen made anew in its place: the old one ends, a new one of its type runs with the same intent.</summary>
        internal static void Recreate(Activity old) => Post(() =>
        {
            int i = Activities.IndexOf(old);
            if (i < 0) return;
            bool top = Current == old;
            if (top && old.Resumed) { old.Resumed = false; old.OnPause(); }
            old.OnStop();
            // Fragments are detached and not rebuilt for the new activity here, unlike Android,
            // which recreates attached fragments from the saved state.
            foreach (var f in old.FragmentManager.Fragments.ToList()) DetachFragment(old, f);
            old.OnDestroy();
            old.IsDestroyed = true;
            foreach (var d in Dialogs.Where(d => Owner(d) == old).ToList()) Dialogs.Remove(d);
            var a = (Activity)Activator.CreateInstance(old.GetType());
            a.Intent = old.Intent; a.Caller = old.Caller; a.RequestCode = old.RequestCode; a.CallerFragment = old.CallerFragment;
            // OnRetainNonConfigurationInstance and OnSaveInstanceState run on the old activity
            // after its OnDestroy in this stub, while Android calls both before onDestroy, so an
            // activity that clears fields in OnDestroy hands the cleared values to the new one
            // here.
            a.LastNonConfigurationInstance = old.OnRetainNonConfigurationInstance();
            Activities[i] = a;
            foreach (var x in Activities) if (x.Caller == old) x.Caller = a;
            var state = new Bundle();
            old.OnSaveInstanceState(state);
            a.InCreate = true;
            try { a.OnCreate(state); } finally { a.InCreate = false; }
            FinishLayoutFragments(a);
            a.OnStart();
            a.OnRestoreInstanceState(state);
            a.OnPostCreate(state);
            if (top) { a.OnResume(); a.OnPostResume(); a.Resumed = true; }
            OptionsMenu(a);
        });

        /// <summary>Ends a screen: the one below comes back and gets the result it asked for.</summary>
        static void Destroy(Activity activity, bool deliver)
        {
            if (!Activities.Contains(activity)) return;
            activity.IsFinishing = true;
            bool wasTop = Current == activity;
            if (wasTop && activity.Resumed) { activity.Resumed = false; activity.OnPause(); }
            Activities.Remove(activity);
            foreach (var d in Dialogs.Where(d => Owner(d) == activity).ToList()) Dialogs.Remove(d);
            if (deliver && activity.RequestCode >= 0 && activity.Caller != null && Activities.Contains(activity.Caller))
                Queue(activity.Caller, (activity.RequestCode, activity.ResultCode, activity.ResultData, activity.CallerFragment));
            if (wasTop && Current != null && deliver) Resume(Current);
            activity.OnStop();
            foreach (var f in activity.FragmentManager.Fragments.ToList()) DetachFragment(activity, f);
            activity.OnDestroy();
            activity.IsDestroyed = true;
            if (Activities.Count == 0) ended = true;
        }

        static void Queue(Activity caller, (int, Result, Intent, Fragment) result)
        {
            if (!pendingResults.TryGetValue(caller, out var l)) pendingResults[caller] = l = new List<(int, Result, Intent, Fragment)>();
            l.Add(result);
        }

        static void Deliver(Activity caller, int code, Result result, Intent data, Fragment fragment)
        {
            if (fragment != null) fragment.OnActivityResult(code, result, data); else caller.OnActivityResult(code, result, data);
        }

        static void Resume(Activity a)
        {
            if (pendingResults.Remove(a, out var results))
                foreach (var r in results) Deliver(a, r.code, r.result, r.data, r.fragment);
            if (Current != a) return;
            a.OnRestart();
            a.OnStart();
            a.OnResume();
            a.OnPostResume();
            a.Resumed = true;
            a.MenuInvalid = true;
        }

        // ---- fragments ----

        internal static void AddFragments(Activity activity, List<(Fragment fragment, string tag)> added)
        {
            foreach (var (f, tag) in added) AttachFragment(activity, f, 0, tag, null);
        }

        /// <summary>Attaches a fragment: its lifecycle runs and its view goes into its container (a dialog fragment shows its dialog).</summary>
        internal static void AttachFragment(Activity activity, Fragment f, int containerId, string tag, ViewGroup container)
        {
            if (f.Attached) return;
            f.Host = activity;
            f.Tag = tag;
            f.ContainerId = containerId;
            f.Attached = true;
            f.IsRemoving = false;
            activity.FragmentManager.Fragments.Add(f);
            f.OnAttach((Context)activity);
            f.OnCreate(null);
            var inflater = LayoutInflater.From(activity);
            if (f is DialogFragment df && df.ShowsDialog && containerId == 0 && container == null)
            {
                var dialog = df.OnCreateDialog(null);
                df.Dialog = dialog;
                dialog.Fragment = df;
                var view = df.OnCreateView(inflater, null, null);
                if (view != null) { dialog.SetContentView(view); df.View = view; df.OnViewCreated(view, null); }
                dialog.OwnerActivity ??= activity;
                dialog.SetCancelable(df.Cancelable);
                df.OnActivityCreated(null);
                df.OnStart();
                dialog.Show();
                df.OnResume();
                df.IsResumed = true;
                return;
            }
            container ??= containerId != 0 ? activity.FindViewById(containerId) as ViewGroup : null;
            var v = f.OnCreateView(inflater, container, null);
            f.View = v;
            if (v != null)
            {
                if (container != null && v.ParentGroup == null) container.AddView(v);
                (f as ListFragment)?.ViewReplaced();
                f.OnViewCreated(v, null);
            }
            // A fragment of the layout set in the activity's OnCreate goes on once that OnCreate has returned.
            if (activity.InCreate) { activity.LayoutFragments.Add(f); return; }
            StartFragment(activity, f);
        }

        static void FinishLayoutFragments(Activity activity)
        {
            var list = activity.LayoutFragments.ToList();
            activity.LayoutFragments.Clear();
            foreach (var f in list) if (f.Attached) StartFragment(activity, f);
        }

        static void StartFragment(Activity activity, Fragment f)
        {
            f.OnActivityCreated(null);
            f.OnViewStateRestored(null);
            f.OnStart();
            f.OnResume();
            f.IsResumed = true;
            activity.MenuInvalid |= f.HasOptionsMenu;
        }

        internal static void DetachFragment(Activity activity, Fragment f)
        {
            if (!f.Attached || f.IsRemoving) return;
            f.IsRemoving = true;
            f.IsResumed = false;
            f.OnPause();
            f.OnStop();
            if (f is DialogFragment df && df.Dialog != null && df.Dialog.IsShowing) df.Dialog.Dismiss();
            if (f.View != null)
            {
                f.OnDestroyView();
                f.View.ParentGroup?.RemoveView(f.View);
                f.View = null;
            }
            f.OnDestroy();
            f.OnDetach();
            f.Attached = false;
            activity.FragmentManager.Fragments.Remove(f);
            activity.MenuInvalid |= f.HasOptionsMenu;
        }

        internal static void RemoveFragment(Activity activity, Fragment f) => RunOnUi(() => DetachFragment(activity, f));

        // ---- dialogs ----

        static Activity Owner(Dialog d) => d.OwnerActivity ?? d.Context as Activity;
        internal static void ShowDialog(Dialog d) { Dialogs.Remove(d); Dialogs.Add(d); }
        internal static void RemoveDialog(Dialog d) => Dialogs.Remove(d);
        /// <summary>The dialogs on the current screen, the top one last.</summary>
        internal static List<Dialog> ShownDialogs() => Dialogs.Where(d => Owner(d) == null || Owner(d) == Current || !Activities.Contains(Owner(d))).ToList();

        // ---- menus ----

        internal static Menu OptionsMenu(Activity a)
        {
            if (!a.MenuInvalid && a.OptionsMenu != null) return a.OptionsMenu;
            a.MenuInvalid = false;
            var menu = new Menu(a);
            bool show = a.OnCreateOptionsMenu(menu);
            foreach (var f in a.FragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.MenuVisibility).ToList()) f.OnCreateOptionsMenu(menu, a.MenuInflater);
            show &= a.OnPrepareOptionsMenu(menu);
            foreach (var f in a.FragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.MenuVisibility).ToList()) f.OnPrepareOptionsMenu(menu);
            a.OptionsMenu = show ? menu : new Menu(a);
            return a.OptionsMenu;
        }

        static void SelectOption(Activity a, IMenuItem item)
        {
            if (a.OnMenuItemSelected(0, item)) return;
            foreach (var f in a.FragmentManager.Fragments.Where(f => f.HasOptionsMenu).ToList())
                if (f.OnOptionsItemSelected(item)) return;
            if (item.ItemId == Android.Resource.Id.Home) return;
        }

        internal static ContextMenu OpenContextMenu;

        internal static bool ShowContextMenu(View view, IContextMenuContextMenuInfo info)
        {
            if (view.ContextMenuListener == null) return false;
            var menu = new ContextMenu(view.Context, info);
            view.ContextMenuListener.OnCreateContextMenu(menu, view, info);
            if (menu.Size() == 0) return false;
            OpenContextMenu = menu;
            return true;
        }

        static void SelectContextItem(ContextMenu menu, IMenuItem item)
        {
            OpenContextMenu = null;
            var a = Current;
            if (a == null) return;
            if (menu.Owner != null) { if (!a.OnContextItemSelected(item)) menu.Owner.OnContextItemSelected(item); return; }
            if (a.OnContextItemSelected(item)) return;
            foreach (var f in a.FragmentManager.Fragments.ToList()) if (f.OnContextItemSelected(item)) return;
        }

        // ---- keys ----

        internal static bool DispatchKey(Activity a, KeyEvent e)
        {
            var focus = a.CurrentFocus;
            if (focus != null && focus.DispatchKey(e)) return true;
            return e.Action == KeyEventActions.Down ? a.OnKeyDown(e.KeyCode, e) : a.OnKeyUp(e.KeyCode, e);
        }
    }
}
