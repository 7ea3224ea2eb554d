/*
 * Lets the user pick a paired or newly found Bluetooth device and store it, with its print
 * settings, as the app's default printer. On creation the screen shows the stored default and
 * checks the adapter. It then either lists paired devices or asks Android to turn Bluetooth on,
 * and every later step comes back through OnActivityResult, which dispatches on the four request
 * codes. Tapping a paired device opens ac_ConfiguraStampanteBT with the current values as string
 * extras, and its Ok result is parsed into the static fields and saved through
 * PublicData.SaveStampanteDefault. The search button opens ac_BluetoothDeviceList, and the address
 * it returns is handed to a ConnectThread that opens an RFCOMM socket with the serial-port UUID.
 * The static adapter, list and printer fields are shared across instances of the activity and with
 * that thread.
 */
using System;

using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeldaVia;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Java.Util;
using System.Threading;
using SOLLETIX;

using System.Linq;
using belvobex.Core;
using static belvobex.Core.PublicData;

namespace belvobex
{
    /// <summary>
    /// Screen for choosing the default Bluetooth printer; because the attribute lists Orientation
    /// and KeyboardHidden, Android delivers those changes to OnConfigurationChanged instead of
    /// recreating the activity.
    /// </summary>
    [Activity(Label = "@string/ac_associastampantebluetooth_label", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class ac_AssociaStampanteBluetooth : Activity
    {
        // Intent request code
        private const int REQUEST_CONNECT_DEVICE = 1;
        /// <summary>
        /// Request codes 2 and 3 both start the enable-Bluetooth prompt and differ only in what
        /// OnActivityResult does after an Ok: 2 opens the search screen, 3 loads the paired list.
        /// </summary>
        private const int REQUEST_ENABLE_BT_FIND_DEVICE = 2;
        private const int REQUEST_ENABLE_BT_CARICA_DEVICE_ASS = 3;
        /// <summary>
        /// Request code for the printer configuration screen; only its Ok result saves a new
        /// default printer.
        /// </summary>
        private const int CONFIGURA_STAMPANTE_BT = 4;

        /// <summary>
        /// Static so the ConnectThread can cancel discovery through it; it is refreshed from
        /// DefaultAdapter in OnCreate and on each search click.
        /// </summary>
        private static Android.Bluetooth.BluetoothAdapter bluetoothAdapter = null;
        /// <summary>
        /// Address and name of the tapped paired device, kept in statics until the configuration
        /// screen returns and SaveStampanteDefault stores them together with the settings below.
        /// </summary>
        private static string address_stampante = "";
        private static string name = "";
        private static string tipo_stampante = "";
        private static int speed_stampante = 0;
        private static int shiftchar_stampante = 0;
        private static int righevuotetesta_stampante = 0;
        private static int righevuotepiede_stampante = 0;
        private static int pausa_copia = 0;
        /// <summary>
        /// The adapter rows and DevicesAddress are filled in step, so a row's position is also the
        /// index of its address; the placeholder row for an empty list has no address entry.
        /// </summary>
        private static Android.Widget.ArrayAdapter<string> DevicesAssociatiArrayAdapter;
        private static List<string> DevicesAddress;
        /// <summary>
        /// Read from the user configuration in OnCreate; when true, paired devices are listed
        /// whatever their Bluetooth class.
        /// </summary>
        private bool DisplayAllDevice = false;


        // INIZIO :: SPP 
        private static UUID UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"); //UUID  per stampante 
        // FINE :: SPP 


        private bool AppLoadMemory = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Android.Content.ISharedPreferences preferenzeapp = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // The result of LoadData is kept so OnResume knows whether to start RefreshList, which
            // waits for the loading flag and then redraws the default printer.
            AppLoadMemory = Memory.LoadData(preferenzeapp, this, true, false);

            // Only a recreated activity has a bundle; its saved theme values are passed to
            // PublicData before mThemeId is applied to this activity.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            this.SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.AssociaStampanteBluetooth);


            // Locks the screen to the orientation recorded in ApplicationStatic: Portrait with
            // Rotation180 gives ReversePortrait, Landscape with Rotation270 gives
            // ReverseLandscape, and every other rotation gives the plain form.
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
            // The click handlers are attached on every creation, including after a restore.
            Button btnCercaDispositivi = (Button)FindViewById(Resource.Id.btnCercaDispositivi);

            btnCercaDispositivi.Click += new System.EventHandler(btnCercaDispositivi_Click);

            ListView laLista = (ListView)FindViewById(Resource.Id.devices_associati);
            laLista.ItemClick += new System.EventHandler<AdapterView.ItemClickEventArgs>(DevicesAssociatiListView_ItemClick);

            // Shows the stored default before any Bluetooth work, so it appears even while the
            // adapter is off.
            CaricaStampanteDefault();

            DisplayAllDevice = MeldaVia.Configurazioni.getBluetoothAllDevice(ref List_Config, PublicData.getFileXmlConfigUtente(this));
            // Get local Bluetooth adapter
            bluetoothAdapter = Android.Bluetooth.BluetoothAdapter.DefaultAdapter;

            // If the adapter is null, then Bluetooth is not supported
            if (bluetoothAdapter == null)
            {
                // With no adapter there is nothing to enable, but the enable request is still
                // attempted; the list is loaded only if that request comes back Ok.
                try
                {
                    RequestEnableBt(REQUEST_ENABLE_BT_CARICA_DEVICE_ASS);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Se disabilitato chiedo abilitazione
                if (!bluetoothAdapter.IsEnabled)
                {
                    RequestEnableBt(REQUEST_ENABLE_BT_CARICA_DEVICE_ASS);
                }
                else
                {
                    // With Bluetooth already on, the paired list loads now, and the name and
                    // printer type left in the static fields by an earlier instance are cleared;
                    // the paths that first ask to enable Bluetooth don't clear them.
                    CaricaListaDevicesAssociati();
                    name = "";

                    tipo_stampante = "";
                }
            }



        }

        /// <summary>
        /// The base handler runs for every change reported to the activity.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }


        /// <summary>
        /// Fills the NomeDispositivo text with the first entry of List_StampanteDefault, one value
        /// per line (name, address, speed, blank head and foot lines, character shift, copy pause,
        /// printer code), or with a fixed message when the list is empty. It runs on creation, from
        /// RefreshList and after a new default is saved.
        /// </summary>
        private void CaricaStampanteDefault()
        {
            TextView txtStampanteDefault = (TextView)FindViewById(Resource.Id.NomeDispositivo);

            if (txtStampanteDefault != null)
            {
                if (PublicData.List_StampanteDefault.Count > 0)
                {
                    txtStampanteDefault.Text = PublicData.List_StampanteDefault[0].NAME + "\n" + PublicData.List_StampanteDefault[0].ADDRESS + "+\nVelocità (mls) " + PublicData.List_StampanteDefault[0].Speed.ToString()
                        + "+\nRighe Vuote Testa  " + PublicData.List_StampanteDefault[0].RigheVuoteTesta.ToString() + "+\nRighe Vuote Piede  " + PublicData.List_StampanteDefault[0].RigheVuotePiede.ToString()
                        + "+\nShift Caratteri  " + PublicData.List_StampanteDefault[0].ShiftChar.ToString() + "+\nPausa Copia  " + PublicData.List_StampanteDefault[0].PausaCopia.ToString()
                        + "+\nTipo Stampante  " + PublicData.List_StampanteDefault[0].CodiceStampante.ToString();
                }
                else
                {
                    txtStampanteDefault.Text = "Nessuna stampante di default associata";
                }
            }

        }

        /// <summary>
        /// Opens the configuration screen for the tapped paired device, passing the current
        /// settings as string extras.
        /// </summary>
        private void DevicesAssociatiListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            // The placeholder row has no entry in DevicesAddress, so it is recognised by its text
            // and ignored; indexing DevicesAddress with its position would fail.
            bool Annulla = ((TextView)e.View).Text.ToString().Contains(this.Resources.GetText(Resource.String.none_found).ToString());
            if (!Annulla)
            {
                address_stampante = DevicesAddress[e.Position];

                // The name is read from the adapter rather than from the row text, and is kept for
                // SaveStampanteDefault.
                name = bluetoothAdapter.GetRemoteDevice(address_stampante).Name;

                try
                {
                    // Values sent for a device that isn't the stored default: an empty printer
                    // type and "0" for every number.
                    string Type = "";
                    string Speed = "0";
                    string shiftChar = "0";
                    string righevuotetesta = "0";
                    string righevuotepiede = "0";
                    string PausaCopia = "0";

                    if (PublicData.List_StampanteDefault.Count > 0)
                    {
                        // Stored settings are reused only when the names match. If the default is
                        // named "P1" and the tapped device is also "P1", its speed and other
                        // values prefill the form, while a device named "P2" gets the zero
                        // defaults; two devices with the same name share the stored values.
                        if (name == PublicData.List_StampanteDefault[0].NAME)
                        {
                            STDT_StampanteDefault SDT = PublicData.List_StampanteDefault[0];
                            Type = SDT.CodiceStampante;
                            Speed = SDT.Speed.ToString();
                            righevuotetesta = SDT.RigheVuoteTesta.ToString();
                            righevuotepiede = SDT.RigheVuotePiede.ToString();
                            shiftChar = SDT.ShiftChar.ToString();
                            PausaCopia = SDT.PausaCopia.ToString();
                        }
                    }


                    Intent ConfiguraStampante = new Intent(this, typeof(ac_ConfiguraStampanteBT));
                    ConfiguraStampante.PutExtra("TIPO_STAMPANTE", Type);
                    ConfiguraStampante.PutExtra("VELOCITA_TRASMISSIONE", Speed);
                    ConfiguraStampante.PutExtra("RIGHE_VUOTE_TESTA", righevuotetesta);
                    ConfiguraStampante.PutExtra("RIGHE_VUOTE_PIEDE", righevuotepiede);
                    ConfiguraStampante.PutExtra("SHIFT_CARATTERI", shiftChar);
                    ConfiguraStampante.PutExtra("PAUSA_COPIA", PausaCopia);

                    // The answer comes back in OnActivityResult under CONFIGURA_STAMPANTE_BT,
                    // where these same extra keys are read.
                    StartActivityForResult(ConfiguraStampante, CONFIGURA_STAMPANTE_BT);

                }
                catch (Exception)
                {
                }



            }
        }

        /// <summary>
        /// Dialog handlers chain the prompts: choosing a printer type, or cancelling, which takes
        /// the entry coded GENERICA, leads to the speed prompt, and confirming the speed leads to
        /// the shift prompt.
        /// </summary>
        private void ConfermaTipoStampante(object s, DialogClickEventArgs e)
        {
            // OptionSelect is used as an index into List_Stampanti, so it must lie within that
            // list.
            tipo_stampante = PublicData.List_Stampanti[AlertMessage.OptionSelect].CODICE;

            RichiediSpeed();
        }

        private void AnnullaTipoStampante(object s, DialogClickEventArgs e)
        {
            tipo_stampante = PublicData.List_Stampanti.FirstOrDefault(fi => fi.CODICE == "GENERICA").CODICE;

            RichiediSpeed();
        }

        /// <summary>
        /// Opens a numeric text dialog for the transmission speed in milliseconds, prefilled with
        /// "0"; confirming it runs ConfermaTextItemSpeed.
        /// </summary>
        private void RichiediSpeed()
        {
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();

            AlertMessage.ShowDialog("Digita la velocità di trasmissione in millesecondi (esempio 1 secondo = 1000)", ft,
                                          AlertMessage.TipoAlert.Text, ConfermaTextItemSpeed, null,
                                          null, "0", null,
                                          AlertMessage.TextType.NUMBER);
        }

        private void RichiediShiftCaratteri()
        {
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();

            AlertMessage.ShowDialog("Digita lo shift di caratteri per ogni riga", ft,
                                          AlertMessage.TipoAlert.Text, ConfermaTextItemShiftChar, null,
                                          null, "0", null,
                                          AlertMessage.TextType.NUMBER);
        }

        private void ConfermaTextItemSpeed(object s, DialogClickEventArgs e)
        {
            Android.Widget.EditText textItemSpeed = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
            if (textItemSpeed != null)
            {
                try
                {
                    // If the text does not parse, the exception is swallowed and speed_stampante
                    // keeps its previous value; the shift prompt is shown either way.
                    speed_stampante = Convert.ToInt32(textItemSpeed.Text);
                }
                catch (Exception)
                {

                }
                RichiediShiftCaratteri();
            }
        }

        private void ConfermaTextItemShiftChar(object s, DialogClickEventArgs e)
        {
        }



        /// <summary>
        /// Makes sure Bluetooth is on before opening the search screen; when it is off, the enable
        /// prompt starts with code 2 and the search opens only if that prompt returns Ok.
        /// </summary>
        private void btnCercaDispositivi_Click(object sender, EventArgs e)
        {
            try
            {
                // Get local Bluetooth adapter
                bluetoothAdapter = Android.Bluetooth.BluetoothAdapter.DefaultAdapter;

                // If the adapter is null, then Bluetooth is not supported
                if (bluetoothAdapter == null)
                {
                    RequestEnableBt(REQUEST_ENABLE_BT_FIND_DEVICE);
                }
                else
                {
                    // Se disabilitato chiedo abilitazione
                    if (!bluetoothAdapter.IsEnabled)
                    {
                        RequestEnableBt(REQUEST_ENABLE_BT_FIND_DEVICE);
                    }
                    else
                    {
                        CercaDispositivi();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Starts Android's enable-Bluetooth prompt; the request code chosen by the caller decides
        /// what OnActivityResult does next.
        /// </summary>
        private void RequestEnableBt(int RequestIntent)
        {
            var EnableBTIntent = new Intent(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);

            StartActivityForResult(EnableBTIntent, RequestIntent);
        }

        /// <summary>
        /// Rebuilds the paired-device list from scratch on each call, so repeated calls don't
        /// duplicate rows, and starts a discovery scan when none is running.
        /// </summary>
        public void CaricaListaDevicesAssociati()
        {
            DevicesAddress = new List<string>();
            DevicesAssociatiArrayAdapter = new Android.Widget.ArrayAdapter<string>(this, Resource.Layout.device_name);

            Android.Widget.ListView lv = (ListView)FindViewById(Resource.Id.devices_associati);

            lv.Adapter = DevicesAssociatiArrayAdapter;


            // Only devices already bonded with the phone are shown here; unpaired devices are
            // found on the search screen.
            var associatedDevices = bluetoothAdapter.BondedDevices;


            if (!bluetoothAdapter.IsDiscovering)
            {
                bluetoothAdapter.StartDiscovery();
            }


            foreach (var device in associatedDevices)
            {
                // Unless DisplayAllDevice is set, a device is listed only when its class is known
                // and its major class is Imaging or Uncategorized; the null check comes first so
                // MajorDeviceClass is never read from a null class. With the flag set, every
                // bonded device is listed.
                if (DisplayAllDevice || (device.BluetoothClass != null))
                {
                    if (DisplayAllDevice || (device.BluetoothClass.MajorDeviceClass == Android.Bluetooth.MajorDeviceClass.Imaging || device.BluetoothClass.MajorDeviceClass == Android.Bluetooth.MajorDeviceClass.Uncategorized))
                    {
                        // Add the name and address to an array adapter to show in a ListView
                        DevicesAssociatiArrayAdapter.Add(device.Name + "\n" + device.Address);

                        DevicesAddress.Add(device.Address);
                    }
                }

            }

            // An empty result gets one placeholder row with the none_found text, which the item
            // click handler checks for.
            if (DevicesAssociatiArrayAdapter.Count == 0)
            {
                string none = this.Resources.GetText(Resource.String.none_found).ToString();
                DevicesAssociatiArrayAdapter.Add(none);
            }
        }

        /// <summary>
        /// Opens the device search screen; the chosen address comes back under
        /// REQUEST_CONNECT_DEVICE.
        /// </summary>
        private void CercaDispositivi()
        {
            try
            {
                Intent serverIntent = new Intent(this, typeof(ac_BluetoothDeviceList));
                StartActivityForResult(serverIntent, REQUEST_CONNECT_DEVICE);
            }
            catch (Exception)
            {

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
            // The theme id and label index are saved under keys that OnRestoreInstanceState and
            // the PublicData.SetTheme call in OnCreate receive back.
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            PublicData.mThemeId = savedInstanceState.GetInt("theme");
            PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        #endregion "menu"

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
            Android.Content.ISharedPreferences preferenzeapp = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // Saves the shared app data to the default preferences each time the activity stops,
            // the counterpart of the LoadData call in OnCreate.
            Memory.SaveData(preferenzeapp, false, this);
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (AppLoadMemory == true)
            {
                // RefreshList runs only when LoadData returned true, and on a pool thread because
                // it waits for the loading flag.
                System.Threading.ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }

        /// <summary>
        /// Waits on a pool thread until PublicData.OnLoadDati is false, then redraws the default
        /// printer on the UI thread and clears AppLoadMemory so later resumes skip the wait.
        /// </summary>
        private void RefreshList()
        {
            // Spins without sleeping until the data load reports it has finished.
            while (PublicData.OnLoadDati)
            {

            }

            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
        Android.Content.ISharedPreferences preferenzeapp = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);

            try
            {
                // The TextView may only be touched on the UI thread, so the redraw is posted
                // there.
                this.RunOnUiThread(() =>
                {
                    CaricaStampanteDefault();
                });


                AppLoadMemory = false;

            }
            catch (Exception x)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + x.Message, ft,
                                               AlertMessage.TipoAlert.Errore, null, null, null,
                                               null, null, AlertMessage.TextType.NONE);
            }
        }


        /// <summary>
        /// Single return point for every screen this activity starts; each case acts only on an Ok
        /// result, so a cancelled prompt or screen leaves everything unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            switch (requestCode)
            {
                case REQUEST_ENABLE_BT_FIND_DEVICE: // Il bluetooth ti serve per cercare un dispositivo allora cerco
                    if (resultCode == Android.App.Result.Ok)
                    {
                        CercaDispositivi();
                    }
                    break;
                case REQUEST_ENABLE_BT_CARICA_DEVICE_ASS: // Il bluetooth ti serve per caricare i device associati
                    if (resultCode == Android.App.Result.Ok)
                    {
                        CaricaListaDevicesAssociati();
                    }
                    break;
                // The search screen returns the address under EXTRA_DEVICE_ADDRESS; the device is
                // resolved through the shared adapter and handed to Connect.
                case REQUEST_CONNECT_DEVICE:
                    if (resultCode == Android.App.Result.Ok)
                    {
                        // Get the device MAC address
                        string address = data.Extras.GetString(ac_BluetoothDeviceList.EXTRA_DEVICE_ADDRESS);
                        // Get the BLuetoothDevice object
                        BluetoothDevice device = bluetoothAdapter.GetRemoteDevice(address);
                        // Attempt to connect to the device
                        Connect(device);
                    }
                    break;

                // Every value returns as a string extra and is parsed to int; the whole set is
                // then stored with the name and address kept from the item click, and the text on
                // screen is redrawn.
                case CONFIGURA_STAMPANTE_BT:
                    if (resultCode == Android.App.Result.Ok)
                    {
                        tipo_stampante = data.GetStringExtra("TIPO_STAMPANTE").ToString();
                        speed_stampante = Convert.ToInt32(data.GetStringExtra("VELOCITA_TRASMISSIONE").ToString());
                        shiftchar_stampante = Convert.ToInt32(data.GetStringExtra("SHIFT_CARATTERI").ToString());
                        righevuotetesta_stampante = Convert.ToInt32(data.GetStringExtra("RIGHE_VUOTE_TESTA").ToString());
                        righevuotepiede_stampante = Convert.ToInt32(data.GetStringExtra("RIGHE_VUOTE_PIEDE").ToString());
                        pausa_copia = Convert.ToInt32(data.GetStringExtra("PAUSA_COPIA").ToString());

                        

                        // The connection type stored from this screen is always BLUETOOTH.
                        PublicData.SaveStampanteDefault(this, name, address_stampante, MeldaVia.TipoStampante.BLUETOOTH,
                                          speed_stampante, tipo_stampante, shiftchar_stampante, righevuotetesta_stampante, righevuotepiede_stampante, pausa_copia);
                        CaricaStampanteDefault();
                    }

                    break;
            }
        }

        /// <summary>
        /// Starts a background RFCOMM connection to the device; Synchronized locks on the activity
        /// instance, so two calls can't replace connectThread at the same time.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public void Connect(BluetoothDevice device)
        {
            // Cancel any thread currently running a connection
            if (_state == STATE_CONNECTING)
            {
                if (connectThread != null)
                {
                    connectThread.Cancel();
                    connectThread = null;
                }
            }

            // Cancel any thread currently running a connection

            if (connectThread != null)
            {
                // Any previous thread is cancelled whatever the state, which closes its socket and
                // ends a blocked Connect on that thread with an IOException.
                connectThread.Cancel();
                connectThread = null;
            }

            // Start the thread to connect with the given device
            connectThread = new ConnectThread(device, this);
            // Start returns at once and the socket work runs on the new thread, so the state is
            // set and the list reloaded without waiting for the connection.
            connectThread.Start();

            SetState(STATE_CONNECTING);


            // Reloads the paired list, which also restarts discovery when none is running.
            CaricaListaDevicesAssociati();
        }

        // Variaibili di stato relative alla connesione

        protected static int _state; // The current state of the chat connection
        /// <summary>
        /// Connection state values; _state is static, so its value is shared by every instance of
        /// the activity.
        /// </summary>
        public const int STATE_NONE = 0; // We're doing nothing
        public const int STATE_LISTEN = 1; // Now listening for incoming connections
        public const int STATE_CONNECTING = 2; // Now initiating an outgoing connection
        public const int STATE_CONNECTED = 3; // Now connected to a remote device

        /// <summary>
        /// Current connection thread, or null; Connect cancels it before replacing it.
        /// </summary>
        protected ConnectThread connectThread;

        /// <summary>
        /// Set the current state of the chat connection
        /// </summary>
        /// <param name="state">state  An integer defining the current connection state</param>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        private void SetState(int state)
        {
            _state = state;
        }

        /// <summary>
        /// Java thread that owns one RFCOMM socket to one device, opened with the serial-port UUID.
        /// </summary>
        protected class ConnectThread : Java.Lang.Thread
        {
            private BluetoothSocket mmSocket;
            private BluetoothDevice mmDevice;
            ac_AssociaStampanteBluetooth _activity;

            public ConnectThread(BluetoothDevice device, ac_AssociaStampanteBluetooth activity)
            {
                mmDevice = device;
                _activity = activity;

                BluetoothSocket tmp = null;
                try
                {
                    // If the socket cannot be created, mmSocket stays null; Run and Cancel then
                    // skip the socket.
                    tmp = device.CreateRfcommSocketToServiceRecord(UUID);
                }
                catch (Java.IO.IOException)
                {
                }

                // Stays null when socket creation threw an IOException.
                mmSocket = tmp;
            }

            public override void Run()
            {
                // Stops any scan first, including one CaricaListaDevicesAssociati may have
                // started, because an active discovery slows a connection.
                bluetoothAdapter.CancelDiscovery();

                // The connect is attempted only for a device that is not yet bonded; for an
                // already bonded device the socket is left unopened.
                try
                {
                    // When the socket connects it should block until it succeeds (or time out) and also return an exception when it cannot connect.
                    if (mmSocket != null && mmDevice.BondState != Bond.Bonded)
                        mmSocket.Connect();
                }
                catch (Java.IO.IOException)
                {
                    // On failure the socket is closed, and an error from Close is ignored as well.
                    try
                    {
                        mmSocket.Close();
                    }
                    catch (Java.IO.IOException)
                    {
                    }
                }

            }

            /// <summary>
            /// Closes the socket if one was created; Connect calls this before a new thread
            /// replaces this one.
            /// </summary>
            public void Cancel()
            {
                try
                {
                    mmSocket?.Close();
                }
                catch (Java.IO.IOException)
                {
                }
            }
        }


    }
}
