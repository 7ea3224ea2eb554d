// Stand-in for Android (the phone and its OS): Android.OS, only the members the app calls.
using System;
using System.Collections.Generic;
using StandIn;

namespace Android.OS
{
    /// <summary>Saved state and intent extras: a plain dictionary.</summary>
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
        public bool IsEmpty => Values.Count == 0;
        public object Get(string key) => Values.TryGetValue(key, out var v) ? v : null;
        T Read<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;
        public void PutString(string key, string value) => Values[key] = value;
        public void PutInt(string key, int value) => Values[key] = value;
        public string GetString(string key) => Read<string>(key, null);
        public int GetInt(string key) => Read(key, 0);
        public void PutAll(Bundle other) { foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
    }

    public enum BuildVersionCodes { Base = 1, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)Device.SettingInt("sdk", 28);
        }
        public static string Serial => Device.Setting("serial", "STANDIN0001");
        public static string GetSerial() => Serial;
    }

    /// <summary>The phone's storage: folders under the device folder on this machine; like a phone's, it holds its Download folder.</summary>
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.GetDirectoryName(Device.Folder("sdcard/" + DirectoryDownloads)));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Device.Folder(System.IO.Path.Combine("sdcard", type)));
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;
        /// <summary>Killing the app's own process ends the app on the stand-in.</summary>
        public static void KillProcess(int pid) => Device.EndApp();
    }

    public interface IBinder : Android.Runtime.IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder { }

    public interface IParcelable : Android.Runtime.IJavaObject { }

    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Message : Java.Lang.Object
    {
        public int What;
        public Handler Target;
    }

    /// <summary>Work handed to a Handler runs on the host's one UI thread.</summary>
    public class Handler : Java.Lang.Object
    {
        readonly Action<Message> handle;
        public Handler() { }
        public Handler(Looper looper) { }
        public Handler(Action<Message> handler) { handle = handler; }
        public Handler(Looper looper, Action<Message> handler) { handle = handler; }
        public virtual void HandleMessage(Message msg) { handle?.Invoke(msg); }
        /// <summary>
        /// Target is not set on the message, whereas Android points it at this handler. Any looper
        /// given to a constructor is ignored.
        /// </summary>
        public bool SendMessage(Message msg) { Device.Post(() => HandleMessage(msg)); return true; }
        public bool SendEmptyMessage(int what) => SendMessage(new Message { What = what });
        public bool SendEmptyMessageDelayed(int what, long delayMillis) { var msg = new Message { What = what }; Device.PostDelayed(() => HandleMessage(msg), delayMillis); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Device.PostDelayed(action, delayMillis); return true; }
    }
}
