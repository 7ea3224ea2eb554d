// Stand-in for Android (the phone and its OS): the device itself. It keeps the one UI thread's queue, the activity
// stack, the dialogs and toasts on the screen, the device folder and the stand-in's settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static partial class Device
    {
        static string deviceDir = Path.GetFullPath("device");
        static Dictionary<string, string> settings = new Dictionary<string, string>();
        internal static ResourceTable Res = new ResourceTable(null, null);
        internal static Assembly AppAssembly;
        internal static string PackageName = "belvobex";
        internal static string VersionName = "1.0";
        internal static int VersionCode = 1;
        internal static string AssetsFolder = "Assets";

        /// <summary>Default settings of the stand-in, written to DEVICE/settings.txt on first start for a person to change.</summary>
        static readonly string[] DefaultSettings =
        {
            "# Settings of the Android stand-in: key=value",
            "device_id=351756051523999",
            "android_id=5d1e0a3b2c4f6a7b",
            "serial=STANDIN0001",
            "# network: wifi, mobile or none",
            "network=wifi",
            "# paired Bluetooth devices, NAME@ADDRESS;... (bytes sent to one go to bluetooth/NAME.prn)",
            "bluetooth=Stampante BT@00:11:22:33:44:55",
            "# Bluetooth devices in range that are not paired, NAME@ADDRESS;... (discovery finds them)",
            "bluetooth_in_range=",
            "# position as lat,lon (empty: no fix)",
            "location=",
            "# the phone's Google account (a mail address; empty: none)",
            "account=",
            "# Android version (API level) and screen rotation (0-3)",
            "sdk=28",
            "rotation=0",
            "# the phone's language and region (numbers and dates are read and written in it)",
            "locale=it-IT",
        };

        /// <summary>
        /// Gets the stand-in ready: the app's Resource class (ids and names), its Resources folder (layouts, menus,
        /// values) and the device folder (storage, preferences, settings). The calling thread becomes the UI thread.
        /// </summary>
        public static void Start(Type resourceClass, string resourcesFolder, string deviceFolder)
        {
            deviceDir = Path.GetFullPath(deviceFolder);
            Directory.CreateDirectory(deviceDir);
            string settingsFile = Path.Combine(deviceDir, "settings.txt");
            if (!File.Exists(settingsFile)) File.WriteAllLines(settingsFile, DefaultSettings);
            settings = File.ReadAllLines(settingsFile).Where(l => !l.TrimStart().StartsWith("#") && l.Contains('='))
                .Select(l => l.Split('=', 2)).GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.Last()[1].Trim());
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture =
                new System.Globalization.CultureInfo(settings.TryGetValue("locale", out var locale) && locale.Length > 0 ? locale : "it-IT");
            AppAssembly = resourceClass.Assembly;
            resourcesFolder = Path.GetFullPath(resourcesFolder);
            Res = new ResourceTable(resourceClass, resourcesFolder);
            AssetsFolder = Path.Combine(Path.GetDirectoryName(resourcesFolder), "Assets");
            ReadManifest(Path.Combine(Path.GetDirectoryName(resourcesFolder), "Properties", "AndroidManifest.xml"));
            Android.Content.SharedPreferences.Forget();
            lock (queue) { queue.Clear(); }
            Activities.Clear();
            Dialogs.Clear();
            notes.Clear();
            receivers.Clear();
            ended = false;
            crash = null;
            View.Focused = null;
            uiThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(Sync);
            Application.Context = new Application();
        }

        static void ReadManifest(string file)
        {
            if (!File.Exists(file)) return;
            try
            {
                var root = System.Xml.Linq.XDocument.Load(file).Root;
                System.Xml.Linq.XNamespace a = "http://schemas.android.com/apk/res/android";
                PackageName = (string)root.Attribute("package") ?? PackageName;
                VersionName = (string)root.Attribute(a + "versionName") ?? VersionName;
                VersionCode = int.TryParse((string)root.Attribute(a + "versionCode"), out var c) ? c : VersionCode;
            }
            catch (System.Xml.XmlException) { }
        }

        /// <summary>A setting of the stand-in (DEVICE/settings.txt).</summary>
        public static string Setting(string key, string fallback) { lock (settings) return settings.TryGetValue(key, out var v) ? v : fallback; }
        internal static int SettingInt(string key, int fallback) => int.TryParse(Setting(key, null), out var v) ? v : fallback;
        internal static bool Connected => Setting("network", "wifi") != "none";
        internal static Android.Net.ConnectivityType NetworkType => Setting("network", "wifi") == "mobile" ? Android.Net.ConnectivityType.Mobile : Android.Net.ConnectivityType.Wifi;

        /// <summary>A folder of the device (made if missing): DEVICE/relative.</summary>
        public static string Folder(string relative)
        {
            string dir = Path.Combine(deviceDir, relative);
            Directory.CreateDirectory(dir);
            return dir;
        }

        // ---- the UI thread ----

        static Thread uiThread;
        static readonly List<(DateTime due, Action action)> queue = new List<(DateTime, Action)>();
        internal static bool IsUiThread => Thread.CurrentThread == uiThread;
        internal static readonly SynchronizationContext Sync = new UiContext();

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                Device.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Work for the UI thread, run in order when the host pumps.</summary>
        public static void Post(Action action) => PostDelayed(action, 0);

        internal static void PostDelayed(Action action, long delayMillis)
        {
            lock (queue)
            {
                var due = DateTime.UtcNow.AddMilliseconds(delayMillis);
                int i = queue.FindLastIndex(q => q.due <= due) + 1;
                queue.Insert(i, (due, action));
                Monitor.PulseAll(queue);
            }
        }

        internal static void RunOnUi(Action action) { if (IsUiThread) action(); else Post(action); }

        static bool RunOne(int waitMillis)
        {
            Action next = null;
            lock (queue)
            {
                var limit = DateTime.UtcNow.AddMilliseconds(waitMillis);
                while (true)
                {
                    var now = DateTime.UtcNow;
                    if (queue.Count > 0 && queue[0].due <= now) { next = queue[0].action; queue.RemoveAt(0); break; }
                    if (now >= limit) return false;
                    var wait = limit - now;
                    if (queue.Count > 0 && queue[0].due - now < wait) wait = queue[0].due - now;
                    Monitor.Wait(queue, wait < TimeSpan.FromMilliseconds(1) ? TimeSpan.FromMilliseconds(1) : wait);
                }
            }
            try { next(); }
            catch (Exception e) when (!(e is ThreadInterruptedException)) { Crash(e); }
            return true;
        }

        /// <summary>
        /// Pumps the UI thread until it is idle: nothing has run for a short quiet time, no work is due soon and no
        /// progress dialog is up (a progress dialog is waited for up to a minute).
        /// </summary>
        public static void RunUntilIdle(int quietMillis = 400)
        {
            var start = DateTime.UtcNow;
            while (!ended)
            {
                if (RunOne(quietMillis)) continue;
                bool busy = Dialogs.Any(d => d is ProgressDialog) || DueSoon(quietMillis) || DateTime.UtcNow < waitUntil;
                if (!busy || DateTime.UtcNow - start > TimeSpan.FromMinutes(1)) return;
            }
        }

        internal static DateTime waitUntil;

        static bool DueSoon(int millis) { lock (queue) return queue.Count > 0 && queue[0].due <= DateTime.UtcNow.AddMilliseconds(millis); }

        /// <summary>Pumps the UI thread until the condition holds (checked on the UI thread) or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMillis = 30000)
        {
            var limit = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            while (!condition())
            {
                if (ended || DateTime.UtcNow > limit) return false;
                RunOne(50);
            }
            return true;
        }

        static volatile bool ended;
        static Exception crash;
        /// <summary>The exception that crashed the app, if it did.</summary>
        public static Exception CrashException => crash;

        /// <summary>An exception nobody caught on the UI thread stops the app, as on the phone.</summary>
        static void Crash(Exception e)
        {
            crash = e;
            Console.Error.WriteLine("!! the app stopped: " + e);
            Note("!! the app stopped: " + e.GetType().Name + ": " + e.Message);
            ended = true;
        }

        internal static void EndApp() { ended = true; if (!IsUiThread) lock (queue) Monitor.PulseAll(queue); }

        // ---- notes shown once on the next screen: toasts, intents to other apps ----

        static readonly List<string> notes = new List<string>();
        internal static void Note(string line) { lock (notes) notes.Add(line); }
        internal static void ShowToast(string text) => Note("toast: " + text);
        static List<string> TakeNotes() { lock (notes) { var l = notes.ToList(); notes.Clear(); return l; } }

        // ---- services of the device ----

        sealed class WindowManager : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }

        internal static Java.Lang.Object SystemService(string name) => name switch
        {
            Context.ConnectivityService => new Android.Net.ConnectivityManager(),
            Context.TelephonyService => new Android.Telephony.TelephonyManager(),
            Context.LocationService => new Android.Locations.LocationManager(),
            Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            Context.WindowService => new WindowManager(),
            Context.LayoutInflaterService => new LayoutInflater(Application.Context),
            Context.WifiService => new Android.Net.Wifi.WifiManager(),
            _ => null,
        };

        static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
        internal static void RegisterReceiver(BroadcastReceiver r, IntentFilter f) { lock (receivers) receivers.Add((r, f)); }
        internal static void UnregisterReceiver(BroadcastReceiver r) { lock (receivers) receivers.RemoveAll(x => x.receiver == r); }
        internal static void SendBroadcast(Context context, Intent intent)
        {
            List<BroadcastReceiver> to;
            lock (receivers) to = receivers.Where(x => x.filter.Actions.Contains(intent.Action)).Select(x => x.receiver).ToList();
            foreach (var r in to) Post(() => r.OnReceive(context ?? Current ?? Application.Context, intent));
        }

        internal static void StartService(Context context, Intent intent)
        {
            var type = intent.Component?.Type;
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return;
            Post(() =>
            {
                var s = (Service)Activator.CreateInstance(type);
                s.OnCreate();
                s.OnStartCommand(intent, 0, 1);
            });
        }

        internal static bool BindService(Context context, Intent intent, IServiceConnection conn)
        {
            var type = intent.Component?.Type;
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return false;
            Post(() =>
            {
                var s = (Service)Activator.CreateInstance(type);
                s.OnCreate();
                conn.OnServiceConnected(intent.Component, s.OnBind(intent));
            });
            return true;
        }
    }
}
