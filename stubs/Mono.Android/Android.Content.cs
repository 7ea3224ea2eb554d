// Stand-in for Android (the phone and its OS): Android.Content (+ .PM, .Res), only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using StandIn;

namespace Android.Content
{

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, NoHistory = 0x40000000, ClearTask = 0x00008000, GrantReadUriPermission = 1, GrantWriteUriPermission = 2 }

    [Flags]
    public enum Bind { None = 0, AutoCreate = 1 }

    /// <summary>Anything that reaches the device: strings, services, storage and preferences.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";
        public const string LayoutInflaterService = "layout_inflater";
        public const string WifiService = "wifi";

        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual string PackageName => Device.PackageName;
        public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager();
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        public virtual Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
        public virtual Android.Views.LayoutInflater LayoutInflater => new Android.Views.LayoutInflater(this);
        public virtual Android.Content.Res.Resources.Theme Theme => new Android.Content.Res.Resources.Theme();
        /// <summary>
        /// The theme id is ignored in this stub, while Android applies the given theme to the
        /// context.
        /// </summary>
        public virtual void SetTheme(int resid) { }

        public string GetString(int resId) => Resources.GetString(resId);
        public virtual Java.Lang.Object GetSystemService(string name) => Device.SystemService(name);
        public Android.Content.Res.TypedArray ObtainStyledAttributes(int[] attrs) => new Android.Content.Res.TypedArray();

        public virtual void StartActivity(Intent intent) => Device.StartActivity(this, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) { Device.StartService(this, service); return service.Component; }
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => Device.BindService(this, service, conn);
        public virtual void UnbindService(IServiceConnection conn) { }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Device.RegisterReceiver(receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Device.UnregisterReceiver(receiver);
        /// <summary>
        /// This stub reports every permission as Granted, while Android returns Denied for any
        /// runtime permission the user has not granted.
        /// </summary>
        public Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        /// <summary>
        /// The base context is dropped here, while Android's ContextWrapper forwards its calls to
        /// the context it wraps.
        /// </summary>
        public ContextWrapper(Context baseContext) { }
    }

    public class ContentResolver : Java.Lang.Object { }

    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type) { ClassName = type.FullName; Type = type; PackageName = Device.PackageName; }
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context context, string cls) { PackageName = Device.PackageName; ClassName = cls; }
        internal Type Type;
        public string PackageName { get; }
        public string ClassName { get; }
    }

    /// <summary>An intent: the screen to open (a type) or an action for other apps, and its extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        internal readonly Bundle Extras_ = new Bundle();
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = new ComponentName(context, type); }
        /// <summary>
        /// The Package set through SetPackage is not copied here, while Android's copy constructor
        /// also copies the package.
        /// </summary>
        public Intent(Intent other) { Action = other.Action; Data = other.Data; Type = other.Type; Component = other.Component; Flags = other.Flags; Extras_.PutAll(other.Extras_); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras => Extras_.IsEmpty ? null : Extras_;
        public string Package { get; set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetClassName(string pkg, string cls) { Component = new ComponentName(pkg, cls); return this; }

        public Intent PutExtra(string name, string value) { Extras_.Values[name] = value; return this; }
        public Intent PutExtra(string name, long value) { Extras_.Values[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { Extras_.Values[name] = value; return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { Extras_.Values[name] = value; return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { Extras_.Values[name] = value; return this; }
        T Read<T>(string name, T def) => Extras_.Values.TryGetValue(name, out var v) && v is T t ? t : def;
        public string GetStringExtra(string name) => Extras_.Values.TryGetValue(name, out var v) ? v as string : null;
        public IList<string> GetStringArrayListExtra(string name) => Read<IList<string>>(name, null);
        public Java.Lang.Object GetParcelableExtra(string name) => Read<Java.Lang.Object>(name, null);
        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Component != null ? "cmp=" + Component.ClassName + " " : "") + "}";
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        internal readonly List<string> Actions = new List<string>();
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IServiceConnection : Android.Runtime.IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnKeyListener : Android.Runtime.IJavaObject
    {
        bool OnKey(IDialogInterface dialog, Android.Views.Keycode keyCode, Android.Views.KeyEvent e);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class DialogMultiChoiceClickEventArgs : EventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) { Which = which; IsChecked = isChecked; }
        public int Which { get; }
        public bool IsChecked { get; }
    }

    public class DialogKeyEventArgs : EventArgs
    {
        public DialogKeyEventArgs(bool handled, Android.Views.Keycode keyCode, Android.Views.KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
        public bool Handled { get; set; }
        public Android.Views.Keycode KeyCode { get; }
        public Android.Views.KeyEvent Event { get; }
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>Preferences kept in a file of the device folder: data/shared_prefs/NAME.txt, one "key=type:value" a line.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string file;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('='), colon = eq < 0 ? -1 : line.IndexOf(':', eq);
                if (colon < 0) continue;
                string key = Uri.UnescapeDataString(line.Substring(0, eq)), type = line.Substring(eq + 1, colon - eq - 1), v = line.Substring(colon + 1);
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                Values[key] = type switch
                {
                    "b" => bool.Parse(v),
                    "i" => int.Parse(v, inv),
                    "l" => long.Parse(v, inv),
                    "f" => float.Parse(v, inv),
                    "set" => v.Length == 0 ? new List<string>() : v.Split('\t').Select(Uri.UnescapeDataString).ToList(),
                    _ => (object)Uri.UnescapeDataString(v),
                };
            }
        }

        internal static SharedPreferences Open(string name)
        {
            lock (open)
            {
                if (!open.TryGetValue(name, out var p))
                    open[name] = p = new SharedPreferences(Path.Combine(Device.Folder("data/shared_prefs"), name + ".txt"));
                return p;
            }
        }

        internal static void Forget() { lock (open) open.Clear(); }

        internal void Save()
        {
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var lines = new List<string>();
            lock (Values)
                foreach (var kv in Values)
                {
                    string t = kv.Value switch { bool => "b", int => "i", long => "l", float => "f", ICollection<string> => "set", _ => "s" };
                    string v = kv.Value is ICollection<string> set ? string.Join("\t", set.Select(Uri.EscapeDataString))
                        : kv.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(kv.Value, inv);
                    lines.Add(Uri.EscapeDataString(kv.Key) + "=" + t + ":" + v);
                }
            File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// In this stub, a key whose stored value is of another type gives the default, while
        /// Android's getters throw ClassCastException.
        /// </summary>
        T Read<T>(string key, T def) { lock (Values) return Values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) => Read(key, defValue);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public bool Commit()
            {
                lock (prefs.Values)
                {
                    if (clear) prefs.Values.Clear();
                    foreach (var kv in changes)
                        if (kv.Value == null) prefs.Values.Remove(kv.Key); else prefs.Values[kv.Key] = kv.Value;
                }
                prefs.Save();
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, LayoutDirection = 8192, FontScale = 1073741824 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10, Locked = 14 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128, Permissions = 4096 }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName;
        public string DataDir;
        public string SourceDir;
        public string Name;
        public string ProcessName;
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
        public ApplicationInfo ApplicationInfo;
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo;
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string Name;
        public string PackageName;
    }

    /// <summary>The one app installed on the stand-in is this app; its data folder is the device's data folder.</summary>
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Any package name gets an ApplicationInfo here, while Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => new ApplicationInfo { PackageName = packageName, Name = packageName, ProcessName = packageName, DataDir = Device.Folder("data"), SourceDir = Device.Folder("data") };
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName, VersionName = Device.VersionName, VersionCode = Device.VersionCode, ApplicationInfo = GetApplicationInfo(packageName, flags) };
        /// <summary>
        /// Only this app is listed here, while Android lists the installed applications that are
        /// visible to the caller.
        /// </summary>
        public IList<ApplicationInfo> GetInstalledApplications(PackageInfoFlags flags) => new List<ApplicationInfo> { GetApplicationInfo(Device.PackageName, flags) };
        /// <summary>
        /// This stub always returns an empty list, while Android returns the activities that can
        /// handle the intent.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// The orientation stays Portrait unless code sets it, while Android updates it when the
        /// device rotates.
        /// </summary>
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public class TypedArray : Java.Lang.Object
    {
        /// <summary>
        /// This stub always gives defValue, while Android returns the resource id of the attribute
        /// at that index when it is defined.
        /// </summary>
        public int GetResourceId(int index, int defValue) => defValue;
        public Android.Graphics.Drawables.Drawable GetDrawable(int index) => new Android.Graphics.Drawables.Drawable();
        public Android.Graphics.Color GetColor(int index, int defValue) => new Android.Graphics.Color(defValue);
        public void Recycle() { }
    }

    /// <summary>The app's resources, read from its Resources folder (values/*.xml) through the Resource class.</summary>
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException() { }
            public NotFoundException(string message) : base(message) { }
        }

        public static Resources System { get; } = new Resources();
        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public string GetString(int id) => Device.Res.GetString(id);
        public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
        public Android.Graphics.Color GetColor(int id) => Device.Res.GetColor(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable { ResourceId = id };
        public int GetIdentifier(string name, string defType, string defPackage) => Device.Res.Id(defType, name);

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();
        }
    }
}
