// Stand-in for Android (the phone and its OS): the device's services (network, phone, Bluetooth, location, preferences,
// settings, sound, support library, JSON), only the members the app calls. They answer from the stand-in's settings
// (StandIn.Device.Setting) and folders under the device folder, never from a fixed address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using StandIn;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public override string ToString() => text;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9, Vpn = 17 }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; internal set; }
        public ConnectivityType Type { get; internal set; }
    }

    public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2, Ethernet = 3, Vpn = 4 }

    public class NetworkCapabilities : Java.Lang.Object
    {
        public bool HasTransport(TransportType transportType) => transportType == (Device.NetworkType == ConnectivityType.Mobile ? TransportType.Cellular : TransportType.Wifi);
    }

    public class Network : Java.Lang.Object { }

    /// <summary>The network state is the stand-in's setting "network" (wifi, mobile or none; wifi by default).</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => Device.Connected ? new NetworkInfo { IsConnected = true, Type = Device.NetworkType } : null;
        public Network ActiveNetwork => Device.Connected ? new Network() : null;
        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities();
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        /// <summary>
        /// A fixed quoted name, whatever the network state. Android gives the connected network's
        /// name in quotes, or "&lt;unknown ssid&gt;" when none is known.
        /// </summary>
        public string SSID => "\"standin\"";
    }

    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo => new WifiInfo();
    }
}

namespace Android.Telephony
{
    /// <summary>The phone's identity: the stand-in's setting "device_id".</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => Device.Setting("device_id", "351756051523999");
        public string Imei => DeviceId;
        public string Meid => null;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// The resolver is ignored, and any name other than android_id gives null, whereas
            /// Android looks up each secure setting.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? Device.Setting("android_id", "5d1e0a3b2c4f6a7b") : null;
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Open(Device.PackageName + "_preferences");
    }
}

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
        public long Time { get; set; }
    }

    public interface ILocationListener : Android.Runtime.IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Power PowerRequirement { get; set; }
    }

    public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2, Low = 1, Medium = 2, High = 3 }
    public enum Power { NoRequirement = 0, Low = 1, Medium = 2, High = 3 }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location) { Location = location; }
        public Location Location { get; }
    }
    public class ProviderDisabledEventArgs : EventArgs
    {
        public ProviderDisabledEventArgs(string provider) { Provider = provider; }
        public string Provider { get; }
    }
    public class ProviderEnabledEventArgs : EventArgs
    {
        public ProviderEnabledEventArgs(string provider) { Provider = provider; }
        public string Provider { get; }
    }
    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string provider, Availability status, Bundle extras) { Provider = provider; Status = status; Extras = extras; }
        public string Provider { get; }
        public Availability Status { get; }
        public Bundle Extras { get; }
    }

    /// <summary>The position is the stand-in's setting "location" ("lat,lon"); with none set, no fix is known.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        /// <summary>
        /// The provider argument is ignored: every provider counts as on exactly when a location is
        /// set, whereas Android reports each provider on its own.
        /// </summary>
        public bool IsProviderEnabled(string provider) => Device.Setting("location", "") != "";
        public IList<string> GetProviders(bool enabledOnly) => new List<string> { GpsProvider, NetworkProvider };
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => GpsProvider;
        public Location GetLastKnownLocation(string provider) => Fix(provider);
        /// <summary>
        /// Sends at most one fix, once, and ignores minTime and minDistance. Android keeps sending
        /// updates until RemoveUpdates.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            var fix = Fix(provider);
            if (fix != null) Device.Post(() => listener.OnLocationChanged(fix));
        }
        public void RemoveUpdates(ILocationListener listener) { }
        static Location Fix(string provider)
        {
            var s = Device.Setting("location", "").Split(',');
            if (s.Length != 2) return null;
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            return new Location(provider) { Latitude = double.Parse(s[0], inv), Longitude = double.Parse(s[1], inv), Accuracy = 10, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        }
    }
}

namespace Android.Bluetooth
{
    public enum Bond { None = 10, Bonding = 11, Bonded = 12 }

    public class BluetoothClass : Java.Lang.Object
    {
        public MajorDeviceClass MajorDeviceClass { get; internal set; } = MajorDeviceClass.Imaging;
    }

    public enum MajorDeviceClass { Misc = 0, Computer = 256, Phone = 512, Networking = 768, AudioVideo = 1024, Peripheral = 1280, Imaging = 1536, Wearable = 1792, Toy = 2048, Health = 2304, Uncategorized = 7936 }

    /// <summary>A device of the stand-in, paired or in range. A printer: the bytes sent to it go to device/bluetooth/NAME.prn.</summary>
    public class BluetoothDevice : Java.Lang.Object, IParcelable
    {
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";
        internal BluetoothDevice(string name, string address, Bond bond = Bond.Bonded) { Name = name; Address = address; BondState = bond; }
        public string Name { get; }
        public string Address { get; }
        public Bond BondState { get; }
        public BluetoothClass BluetoothClass { get; } = new BluetoothClass();
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);
        public override string ToString() => Address;
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;
        Stream output;
        internal BluetoothSocket(BluetoothDevice device) { this.device = device; }
        public void Connect()
        {
            // Connecting to a device in range that is not paired pairs it, as the phone does once the user accepts.
            if (device.BondState != Bond.Bonded) BluetoothAdapter.Pair(device);
            string file = Path.Combine(Device.Folder("bluetooth"), string.Concat(device.Name.Select(c => char.IsLetterOrDigit(c) ? c : '_')) + ".prn");
            output = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        }
        public Stream OutputStream => output ?? throw new Java.IO.IOException("socket not connected");
        public void Close() { output?.Dispose(); output = null; }
    }

    /// <summary>
    /// The paired devices are the stand-in's setting "bluetooth" ("NAME@ADDRESS;..."), by default one printer; the devices
    /// in range that are not paired are the setting "bluetooth_in_range" (same form). Discovery finds both.
    /// </summary>
    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";
        static readonly BluetoothAdapter adapter = new BluetoothAdapter();
        public static BluetoothAdapter DefaultAdapter => adapter;
        public bool IsEnabled => true;
        public bool IsDiscovering { get; private set; }
        public ICollection<BluetoothDevice> BondedDevices => Devices().Where(d => d.BondState == Bond.Bonded).ToList();
        public bool CancelDiscovery() { IsDiscovering = false; return true; }
        /// <summary>Discovery finds the devices in range, paired or not, then ends.</summary>
        public bool StartDiscovery()
        {
            IsDiscovering = true;
            // No discovery-started broadcast is sent, and the found intent carries only the
            // device. Android also sends ACTION_DISCOVERY_STARTED and adds extras such as the
            // device class.
            Device.Post(() =>
            {
                foreach (var d in Devices())
                {
                    var found = new Intent(BluetoothDevice.ActionFound);
                    found.PutExtra(BluetoothDevice.ExtraDevice, d);
                    Device.SendBroadcast(null, found);
                }
                IsDiscovering = false;
                Device.SendBroadcast(null, new Intent(ActionDiscoveryFinished));
            });
            return true;
        }
        /// <summary>
        /// An unknown address gives a device named after its address and already bonded, because
        /// the constructor's bond defaults to Bonded. Android does not pair such a device, and it
        /// rejects a malformed address with IllegalArgumentException.
        /// </summary>
        public BluetoothDevice GetRemoteDevice(string address) => Devices().FirstOrDefault(d => d.Address.Equals(address, StringComparison.OrdinalIgnoreCase)) ?? new BluetoothDevice(address, address);
        static List<BluetoothDevice> Devices()
        {
            var paired = Devices("bluetooth", "Stampante BT@00:11:22:33:44:55", Bond.Bonded).ToList();
            return paired.Concat(Devices("bluetooth_in_range", "", Bond.None).Where(d => !paired.Any(p => p.Address == d.Address))).ToList();
        }
        /// <summary>Adds the device to the paired ones (until the host starts again).</summary>
        internal static void Pair(BluetoothDevice d) => Device.SetSetting("bluetooth", Device.Setting("bluetooth", "Stampante BT@00:11:22:33:44:55") + ";" + d.Name + "@" + d.Address);
        static IEnumerable<BluetoothDevice> Devices(string key, string fallback, Bond bond) => Device.Setting(key, fallback)
            .Split(';', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split('@')).Where(p => p.Length == 2)
            .Select(p => new BluetoothDevice(p[0].Trim(), p[1].Trim(), bond));
    }
}

namespace Android.Media
{
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }
    public static class Volume { public const int Max = 100; }
    public enum Tone { PropBeep = 24, PropAck = 25, PropNack = 26, CdmaAlertCallGuard = 93, CdmaAlertNetworkLite = 94 }

    /// <summary>The phone's beeper: a line on standard error.</summary>
    public class ToneGenerator : Java.Lang.Object
    {
        public ToneGenerator(Stream streamType, int volume) { }
        public bool StartTone(Tone toneType, int durationMs) { Console.Error.WriteLine("[tone " + toneType + "]"); return true; }
        public void Release() { }
    }
}

namespace Android.Support.V4.Content
{
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// The whole absolute path is placed after the authority. Android's FileProvider maps the
        /// path through the roots configured for that authority and throws IllegalArgumentException
        /// for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + "/" + file.AbsolutePath.TrimStart('/'));
    }
}

namespace Android.Accounts
{
    public class Account : Java.Lang.Object
    {
        public Account(string name, string type) { Name = name; Type = type; }
        public string Name { get; }
        public string Type { get; }
    }

    /// <summary>The accounts on the phone: the stand-in's setting "account" (a mail address; none by default).</summary>
    public class AccountManager : Java.Lang.Object
    {
        public static AccountManager Get(Context context) => new AccountManager();
        public Account[] GetAccountsByType(string type)
        {
            var name = Device.Setting("account", "");
            return name == "" ? new Account[0] : new[] { new Account(name, type) };
        }
    }
}
