using System;
using Android.App;
using Android.Bluetooth;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using System.Collections.Generic;

using belvobex.Core;
using SOLLETIX;
using static belvobex.Core.PublicData;


namespace belvobex
{
    /// <summary>
    /// Rotation is handled in OnConfigurationChanged, so the receivers registered in OnCreate are
    /// not torn down and registered twice.
    /// </summary>
    [Activity(Label = "@string/ac_associastampantebluetooth_label", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class ac_BluetoothDeviceList : Activity
    {
        BluetoothAdapter bluetoothAdapter;

        public const string EXTRA_DEVICE_ADDRESS = "device_address";
        private Receiver receiver;
        /// <summary>
        /// These are static so the Receiver writes to the same adapter and address list that the
        /// click handler reads.
        /// </summary>
        private static ArrayAdapter<string> newDevicesArrayAdapter;
        private static List<string> DevicesAddress;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            this.SetTheme(PublicData.mThemeId);

            // The window feature has to be requested before SetContentView, or the title progress
            // spinner cannot be shown.
            base.RequestWindowFeature(WindowFeatures.IndeterminateProgress);

            SetContentView(Resource.Layout.BluetoothDeviceList);

            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    RequestedOrientation = ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                    RequestedOrientation = ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }
            }



            ActionBar actionB = this.ActionBar;
            actionB.DisplayOptions = ActionBarDisplayOptions.ShowCustom | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.UseLogo;
            actionB.SetDisplayShowHomeEnabled(true);


            // Initialize array adapter for newly discovered devices
            newDevicesArrayAdapter = new Android.Widget.ArrayAdapter<string>(this,Resource.Layout.device_name);
		
		    // Find and set up the ListView for newly discovered devices

			ListView listProduct = (ListView)FindViewById(Resource.Id.new_devices);
			listProduct.Adapter = newDevicesArrayAdapter;
			listProduct.ItemClick += new System.EventHandler<AdapterView.ItemClickEventArgs>(NewDevicesListView_ItemClick);

            DevicesAddress = new List<string>();

            // One receiver handles both the device-found and the discovery-finished broadcasts; it
            // is unregistered in OnDestroy.
            receiver = new Receiver(this);

            // Register for broadcasts when a device is discovered
            var filterFound = new IntentFilter(BluetoothDevice.ActionFound);
            RegisterReceiver(receiver, filterFound);

            // Register for broadcasts when discovery has finished
            filterFound = new IntentFilter(BluetoothAdapter.ActionDiscoveryFinished);
            RegisterReceiver(receiver, filterFound);

            // Get the local Bluetooth adapter
            bluetoothAdapter = BluetoothAdapter.DefaultAdapter;

            // Scopro nuovi dispositivi
            DoDiscovery();

        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        // Search for new devices
        void DoDiscovery()
        {
            // With no adapter there is nothing to scan. Any scan already running, for example the
            // one started by the paired-list screen, is stopped so that a fresh scan starts.
            if (bluetoothAdapter == null)
            {
                return;
            }
            bluetoothAdapter.CancelDiscovery();

            // Se sta richiedendo non posso scoprire
            if (bluetoothAdapter.IsDiscovering)
            {
                bluetoothAdapter.CancelDiscovery();
            }

		    // Request discover from Bluetooth Adapter
            bluetoothAdapter.StartDiscovery();		

            // Indicate scanning in the title	
		    SetProgressBarIndeterminateVisibility(true);	
		    SetTitle(Resource.String.scanning); 
		    
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Make sure we're not doing discovery anymore
            if (bluetoothAdapter != null)
            {
                bluetoothAdapter.CancelDiscovery();
            }

            // Unregister broadcast listeners
            this.UnregisterReceiver(receiver);
        }

        private void NewDevicesListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Cancel discovery because it's costly and we're about to connect
            bluetoothAdapter.CancelDiscovery();

            // The "none" placeholder row has no matching address, so its position is past the end
            // of DevicesAddress and the tap is ignored.
            if (e.Position < DevicesAddress.Count)
            {
                var address = DevicesAddress[e.Position];

                // Create the result Intent and include the MAC address
                Intent intent = new Intent();
                intent.PutExtra(EXTRA_DEVICE_ADDRESS, address);

                // Set result and finish this Activity
                SetResult(Android.App.Result.Ok, intent);
                Finish();
            }
        }

        #region "menu"

        public override bool OnCreateOptionsMenu(IMenu menu)
        {           
            // Create the menu from XML
            MenuInflater.Inflate(Resource.Menu.menu_vuoto, menu);

            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            return true;
        }

        // Invoked by the Android system to let you save temporary UI state. This is the UI equivalent of OnPause and OnResume
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        #endregion "menu"


        // The BroadcastReceiver that listens for discovered devices and
	    // changes the title when discovery is finished

        public class Receiver : BroadcastReceiver
        {
            private Activity _activity;
            public Receiver(Activity activity)
            {
                _activity = activity;

            }
            public override void OnReceive(Context context, Intent intent)
            {
                var actionFound = intent.Action;

                // When discovery finds a device
                if (actionFound == BluetoothDevice.ActionFound)
                {
                    // Get the BluetoothDevice object from the Intent
                    BluetoothDevice device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);

                    // If it's already paired, skip it, because it's been listed already
                    if (device.BondState != Bond.Bonded)
                    {
                        // Only imaging or uncategorised devices are listed here; the show-all
                        // setting is not checked in this file. BluetoothClass is read without a
                        // null check.
                        if (device.BluetoothClass.MajorDeviceClass == MajorDeviceClass.Imaging || device.BluetoothClass.MajorDeviceClass == MajorDeviceClass.Uncategorized)
                        {
                            newDevicesArrayAdapter.Add(device.Name + "\n" + device.Address + "\n" + device.BluetoothClass.MajorDeviceClass.ToString());
                            DevicesAddress.Add(device.Address);
                            
                        }
                    }

                    // When discovery is finished, change the Activity title
                }
                else if (actionFound == BluetoothAdapter.ActionDiscoveryFinished)
                {
                    _activity.SetProgressBarIndeterminateVisibility(false);
                    _activity.SetTitle(Resource.String.select_device);

                    // The placeholder row is added only to the adapter, so it has no address and
                    // the position check in the click handler ignores it.
                    if (newDevicesArrayAdapter.Count == 0)
                    {
                        string noDevices = _activity.Resources.GetText(Resource.String.none_found).ToString();
                        newDevicesArrayAdapter.Add(noDevices);

                    }
                }
            }
        }

    }
}
