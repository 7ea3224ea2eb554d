/*
 * Lets the user choose between downloading recent or all product images, then hands the work to
 * DownloadImageProdottiService and closes the screen. OnCreate restores saved data and theme,
 * fixes the screen orientation from ApplicationStatic, and leaves the OK button disabled until
 * Inizializza finds a network connection. That check runs at once when saved data did not load,
 * and otherwise from OnResume through RefreshList once PublicData.OnLoadDati clears. The click
 * stores the choice in the static DownloadImageAll and asks for confirmation, whose callback
 * starts the service. Separately, OnStart binds the same service through the application context,
 * and the connection object is handed across configuration-driven recreation so the binding is not
 * dropped then.
 */
using System;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Android.Net;

using SOLLETIX;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// KeyboardHidden and Orientation changes go to OnConfigurationChanged instead of recreating
    /// the activity, so the retained-connection path in OnCreate is reached only through other
    /// configuration changes.
    /// </summary>
    [Activity(Label = "@string/ac_downloadimage_label"
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation
        
        )]
    public class ac_DownloadImage : Activity
    {
        public ProgressDialog dialog = null;
        /// <summary>
        /// Result of Memory.LoadData in OnCreate; it decides whether Inizializza runs directly from
        /// OnCreate (false) or later from OnResume via RefreshList (true).
        /// </summary>
        bool AppLoadMemory = false;
        /// <summary>
        /// Static, so the chosen mode outlives this activity after Finish and can be read by code
        /// outside it; it keeps its previous value when neither radio button is checked.
        /// </summary>
        public static bool DownloadImageAll = false;

        #region "SERVIZIO DOWNLOADIMAGEPRODOTTI"

        /// <summary>
        /// Receives the bind callbacks for DownloadImageProdottiService and writes the binder and
        /// bound flag back into the activity that created it.
        /// </summary>
        private class DownloadImageProdottiConnection : Java.Lang.Object, IServiceConnection
        {
            ac_DownloadImage activity;

            DownloadImageProdottiServiceBinder binder;

            public DownloadImageProdottiServiceBinder Binder
            {
                get { return binder; }
            }

            public DownloadImageProdottiConnection(ac_DownloadImage activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// A binder of any other type is ignored, which leaves isBound false so OnDestroy will
            /// not try to unbind.
            /// </summary>
            public void OnServiceConnected(ComponentName name, IBinder service)
            {
                if (service is DownloadImageProdottiServiceBinder)
                {
                    var downloadImageServiceBinder = (DownloadImageProdottiServiceBinder)service;
                    activity.binder = downloadImageServiceBinder;
                    activity.isBound = true;
                    this.binder = (DownloadImageProdottiServiceBinder)service;
                }
            }

            /// <summary>
            /// Clearing isBound lets the next OnStart bind again with a fresh connection.
            /// </summary>
            public void OnServiceDisconnected(ComponentName name)
            {
                activity.isBound = false;
            }
        }

        bool isBound = false;
        /// <summary>
        /// Set by OnRetainNonConfigurationInstance just before a configuration-driven destroy,
        /// telling OnDestroy to keep the binding for the next instance.
        /// </summary>
        bool isConfigurationChange = false;
        DownloadImageProdottiServiceBinder binder;
        DownloadImageProdottiConnection downloadImageServiceConnection;
        #endregion
        protected override void OnCreate(Bundle bundle)
        {


            base.OnCreate(bundle);
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // The two flag arguments are passed to Memory.LoadData unchanged; the returned value
            // is kept in AppLoadMemory.
            AppLoadMemory = Memory.LoadData(prefs, this, true, false);

            // 201608310 Ottimizzazione Temi: potrebbe esserci il problema di lanciare l'apk da casa e un'altra persona 
            // poi prima o poi la mostra che è stata lanciata dal padrone originario. Allora dobbiamo usare il theme salvato nella memoria.
            if (bundle != null)
            {
                // Reads the theme values that OnSaveInstanceState stored under "theme" and
                // "labelTheme".
                PublicData.SetTheme(bundle, this);
            }
            // The theme must be set before SetContentView so the inflated layout picks it up.
            SetTheme(PublicData.mThemeId);
            SetContentView(Resource.Layout.la_DownloadImage);


            #region Impostazione orientamento
            // Portrait with Rotation180 locks to ReversePortrait and landscape with Rotation270
            // locks to ReverseLandscape; every other rotation maps to plain Portrait or Landscape.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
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
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }

            }
            #endregion

            #region ActionBar

            ActionBar actionBar = this.ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);
            #endregion            

            #region carico bottoni
            Button btn_ok = FindViewById<Button>(Resource.Id.btn_downloadimage_ok);
            btn_ok.Click += DownloadImage_Click;
            // Stays disabled until Inizializza confirms a connection, so no download can be
            // requested offline.
            btn_ok.Enabled = false;
            #endregion


            if (!AppLoadMemory)
            {
                Inizializza();
            }

            // Holds whatever the previous instance returned from OnRetainNonConfigurationInstance;
            // on a fresh start it is null and the binder is left unset.
            downloadImageServiceConnection = LastNonConfigurationInstance as DownloadImageProdottiConnection;
            if (downloadImageServiceConnection != null)
            {
                binder = downloadImageServiceConnection.Binder;
            }

        }
        /// <summary>
        /// The orientation is declared in ConfigurationChanges, so the activity is not recreated on
        /// rotation. The base handler runs for every change, as Android requires.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            //tolgo il ricaricamento con il cambio di orentamento
            base.OnConfigurationChanged(newConfig);
        }
        private void DownloadImage_Click(object sender, EventArgs e)
        {
            #region controllo scelte inserite

            RadioButton rbt_ultimi = FindViewById<RadioButton>(Resource.Id.rbt_ultimi);
            RadioButton rbt_tutti = FindViewById<RadioButton>(Resource.Id.rbt_tutti);

            // If neither button is checked, the static flag keeps its last value; if both were
            // checked, the later test makes rbt_tutti win.
            if (rbt_ultimi.Checked == true)
            {
                DownloadImageAll = false;
            }
            if (rbt_tutti.Checked == true)
            {
                DownloadImageAll = true;
            }

            
            #endregion

            string Domanda = "Questa operazione potrebbe richiedere qualche minuto.\r\nSei sicuro di voler procedere?";

            FragmentTransaction fft = this.FragmentManager.BeginTransaction();
            // DownloadImageProdotti is passed as the confirm handler, so nothing starts unless the
            // user accepts the dialog.
            AlertMessage.ShowDialog(Domanda, fft, AlertMessage.TipoAlert.Conferma, DownloadImageProdotti, null);

        }
        #region BOTTONI CONFERMA E AGGIORNA

        /// <summary>
        /// Enables the OK button when a connection is reported; when there is none it shows an
        /// error and returns with the button still disabled, and any exception is reported as an
        /// error dialog too.
        /// </summary>
        private void Inizializza()
        {
            string mess = "";

            FragmentTransaction fft = FragmentManager.BeginTransaction();

            try
            {
                //verifico la connessione
                if (!PublicData.ISConnect((ConnectivityManager)GetSystemService(Context.ConnectivityService)))
                {
                    mess = "Per utilizzare questa funzione devi avere un collegamento valido a internet.";
                    AlertMessage.ShowDialog(mess, fft, AlertMessage.TipoAlert.Errore);
                    return;
                }


                Button btn_ok = FindViewById<Button>(Resource.Id.btn_downloadimage_ok);
                btn_ok.Enabled = true;
               

            }
            catch (System.Exception ex)
            {
                mess = "Errore durante l'inizializzazione:" + ex.Message;
                AlertMessage.ShowDialog(mess, fft, AlertMessage.TipoAlert.Errore);
            }

        }

        #endregion


        #region DOWNLOAD IMMAGINI

        /// <summary>
        /// Avvio del servizio di download delle immagini dei prodotti
        /// </summary>
        public void DownloadImageProdotti(object s, DialogClickEventArgs e)
        {
            // The service is started as well as bound, so it keeps running after Finish once the
            // binding made in OnStart is released in OnDestroy.
            StartService(new Intent(this, typeof(DownloadImageProdottiService)));
            Finish();
        }
        #endregion


        #region menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.me_explore_download, menu);
            return true;
        }
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int CurrentSelectedOptionItemId = item.ItemId;

            switch (CurrentSelectedOptionItemId)
            {
                // The action bar's up/home item closes the screen.
                case global::Android.Resource.Id.Home:
                    Finish();
                    return true;
            }
            // Every other item is also reported as handled.
            return true;

        }
        #endregion
        #region Gestione tasto premuto
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);

        }

        #endregion


        #region Gestione cambio  rotazione (portrait-landscape)
        /// <summary>
        /// Stores the current theme values so OnCreate and OnRestoreInstanceState can reapply them
        /// on recreation.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // 201608310 Ottimizzazione Temi:
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            // 201608310 Ottimizzazione Temi:
            base.OnRestoreInstanceState(savedInstanceState);

            PublicData.mThemeId = savedInstanceState.GetInt("theme");
            PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }
        #endregion

        protected override void OnPause()
        {
            base.OnPause();
        }
        protected override void OnStop()
        {
            base.OnStop();

            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Persists application data each time the screen leaves view, matching the LoadData
            // call in OnCreate.
            Memory.SaveData(prefs, false, this);
        }
        protected override void OnStart()
        {
            base.OnStart();

            // Binds through the application context with AutoCreate, so the service is created if
            // it is not running. A return to the screen keeps the connection already bound.
            // OnDestroy unbinds only when isBound was set by OnServiceConnected.
            if (!isBound)
            {
                Intent downloadImageServiceToStart = new Intent(this, typeof(DownloadImageProdottiService));
                downloadImageServiceConnection = new DownloadImageProdottiConnection(this);
                ApplicationContext.BindService(downloadImageServiceToStart, downloadImageServiceConnection, Bind.AutoCreate);
            }

        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

            try
            {
                // On a configuration change the connection was handed to the next instance, so
                // unbinding here would cut its link to the service.
                if (!isConfigurationChange)
                {
                    if (isBound)
                    {
                        ApplicationContext.UnbindService(downloadImageServiceConnection);
                        isBound = false;
                    }
                }
            }
            catch
            {
                // Any exception from UnbindService is swallowed so destruction always completes.
                ;

            }
        }

        public override Java.Lang.Object OnRetainNonConfigurationInstance()
        {
            base.OnRetainNonConfigurationInstance();
            // The flag must be set here, before OnDestroy runs for this instance, so the binding
            // survives.
            isConfigurationChange = true;
            return downloadImageServiceConnection;
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }
        protected override void OnResume()
        {
            base.OnResume();

            if (AppLoadMemory)
            {
                // RefreshList can wait on PublicData.OnLoadDati, so it is queued on a pool thread
                // instead of holding the UI thread.
                ThreadPool.QueueUserWorkItem
                (o =>
                    RefreshList()
                );
            }
        }


        #region GESTIONE DELLA GRID

        void RefreshList()
        {
            while (PublicData.OnLoadDati) ;
            FragmentTransaction fft = FragmentManager.BeginTransaction();

            try
            {
                // Inizializza touches views and shows dialogs, so it is posted to the UI thread;
                // it runs again on every resume while AppLoadMemory is true.
                this.RunOnUiThread(() => Inizializza());
            }
            catch (System.Exception ex)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, fft, AlertMessage.TipoAlert.Errore);

            }
        }
        #endregion
    }
}
