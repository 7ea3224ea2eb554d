/*
 * Drives the login screen. It restores the saved screen orientation and theme, fills a company
 * spinner and a login box from the last access stored in the generic configuration, and checks the
 * license, the app version and the installed print templates. When the user confirms, it validates
 * the password before opening the main menu. Most state lives in the static PublicData and
 * ApplicationStatic classes, so the spinner handler, the login TextChanged handler and Entra all
 * read and write the same current user, PublicData.utente. Longer flows are chained through
 * AlertMessage dialogs whose callbacks are the methods further down, and child screens are started
 * with the request codes declared at the top so that OnActivityResult can resume the right step. A
 * second chain uploads the user file to a support FTP server and opens an e-mail asking for the
 * access data to be recovered.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;

using Android.Telephony;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Data;

using System.Text;
using SOLLETIX;
using RENRIRIA.BL.Managers;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Orientation and screen size are declared as handled changes, so rotating the device calls
    /// OnConfigurationChanged instead of destroying and recreating the activity; the fixed
    /// RequestedOrientation set in OnCreate keeps the screen in the stored orientation anyway.
    /// </summary>
    [Activity(Label = "@string/ac_login_label", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class ac_Login : Activity
    {
        /// <summary>
        /// Request codes passed to StartActivityForResult and compared in OnActivityResult.
        /// GENERICO is shared by the menu and by the demo company download, so returning from
        /// either one reloads the companies and the last login.
        /// </summary>
        private const int GENERICO = 1;
        private const int DOWNLOADSTAMPE = 2;
        private const int LICENZA = 3;
        /// <summary>
        /// Returned by the import log viewer, after which OnActivityResult opens the menu.
        /// </summary>
        private const int DISPLAYLOGIMPORTXML = 4;
        /// <summary>
        /// Returned by the orientation screen, after which OnActivityResult applies the stored
        /// orientation again.
        /// </summary>
        private const int CAMBIA_ORIENTAMENTO_SCHERMO = 5;

        private bool Ricreate = false;
        /// <summary>
        /// Set only when the activity is first created from an intent carrying the DOWNLOADDATIDEMO
        /// extra. CaricaDati clears it as it starts the demo data download, so a later rerun of
        /// CaricaDati does not start the download again.
        /// </summary>
        private bool DownloadDatiDemo = false;
        /// <summary>
        /// Progress dialog opened by RecuperaUtentiDitta and dismissed by
        /// _GenerazioneRecuperoUtenti on each of its exits, whether the upload succeeds or fails.
        /// </summary>
        public ProgressDialog dialog;

        //FTP
        public String UserNameFTP;
        /// <summary>
        /// FTP connection settings and client, assigned only inside _GenerazioneRecuperoUtenti just
        /// before connecting. Host, port, passive mode and credentials are fixed there, while the
        /// transfer type and the timeout come from the user configuration.
        /// </summary>
        public String passwordFTP;
        public int PortaFTP;
        public String Host;
        public bool FtpPassivo;
        private MeldaVia.Configurazioni.TipoFtp TipoFTP;
        private int FTPTimeout;
        private ftp FTP;
        /// <summary>
        /// One-shot guard. It is set to true just before a programmatic spinner.SetSelection, so
        /// spinner_ItemSelected ignores the next selection event and neither prompts for a user nor
        /// overwrites the login while the screen is being restored.
        /// </summary>
        private bool on_activity_result;

        protected override void OnCreate (Bundle bundle)
       {
            base.OnCreate(bundle);

            //Nuova gestione rotazione schermo
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Loads the saved variables from the default shared preferences; this is the
            // counterpart of the Memory.SaveData call in OnStop.
            Memory.LoadData(prefs, this, false, false);
            // Locks the screen to the stored orientation. Portrait becomes reverse portrait only
            // for a 180 degree rotation, and any other orientation becomes reverse landscape only
            // for a 270 degree rotation; otherwise plain portrait or landscape is used. For
            // example, Portrait with Rotation90 gives Portrait, and Landscape with Rotation270
            // gives ReverseLandscape.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                    RequestedOrientation = ScreenOrientation.ReversePortrait;
                else
                    RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                    RequestedOrientation = ScreenOrientation.ReverseLandscape;
                else
                    RequestedOrientation = ScreenOrientation.Landscape;
            }

            //Se non è stata fatta la configurazione del sistema mi ricaccia nel main che avvia la configurazione
            if (PublicData.FilePathXML == null)
            {
                // Without a configured data path the app is sent back to Main, which starts the
                // setup, and this screen is closed.
                Intent i = new Intent(this, typeof(Main));
                StartActivity(i);
                Finish();
            }

            // All view setup lives in CaricaDati so that OnActivityResult can repeat it with a
            // null bundle after the license screen returns.
            CaricaDati(bundle);
        }


        /// <summary>
        /// Called instead of a restart because the class attribute lists orientation and screen
        /// size. Nothing is rebuilt, so the current layout and its handlers stay in place.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Builds the whole screen. A null bundle means a first creation, or the rerun after the
        /// license screen, and only then are the device type, the license, the demo download
        /// request, the last company and the last user set up; with a saved bundle those steps are
        /// skipped. The version and print checks run on every call that finds a network connection.
        /// </summary>
        void CaricaDati(Bundle bundle)
        {
            //Leggo la variabile d'ambiente utente
            try
            {

                // Preselects the last logged user before the layout exists, so that the user's
                // configuration lists are loaded and the theme id is set. The theme must be
                // applied before SetContentView, because Android uses a theme only for views
                // inflated after it is set.
                string LoginLastAccess = MeldaVia.Configurazioni.getLastAccessUtente(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this));
                if (LoginLastAccess.Trim().Length > 0)
                {
                    // This is an exact, case-sensitive match on LOGIN. With no match, utente stays
                    // null and only PublicData.SetTheme below affects the theme.
                    PublicData.utente = PublicData.List_Utenti.Find(fi => fi.LOGIN == LoginLastAccess);
                    if (PublicData.utente != null)
                    {                       
                        string RuoloUtente = PublicData.utente.CodiceRuolo;
                        PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIG_UTENTI, RuoloUtente, this);
                        PublicData.mThemeId = Convert.ToInt32(Resource.Style.AppBaseTheme);
                        PublicData.mLabelIndex = 1;
                    }
                }

                PublicData.SetTheme(bundle, this);
                SetTheme(PublicData.mThemeId); 
            }
            catch (System.Exception ex) { }

            // A rerun inflates a new view tree, so every FindViewById below and every handler
            // attached later refers to the new views.
            SetContentView(Resource.Layout.ac_Login);

            ActionBar actionBar = ActionBar;
            // HomeAsUp makes the app icon send Android.Resource.Id.Home, which
            // OnOptionsItemSelected handles by ending the process.
            actionBar.DisplayOptions = ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);


            if (bundle == null)
			{
                // The device class is inferred from which layout variant was inflated. A
                // fragment_container_tb10 view gives TABLET10, a fragment_container_tb7 view gives
                // TABLET7, and neither gives SMARTPHONE. OnCreateOptionsMenu picks the menu
                // resource from this value.
                if (FindViewById<FrameLayout>(Resource.Id.fragment_container_tb10) != null)
                {
                    PublicData.tipoDispositivo = PublicData.TipoDispositivo.TABLET10;

                }
                else
                {
                    if (FindViewById<FrameLayout>(Resource.Id.fragment_container_tb7) != null)
                    {
                        PublicData.tipoDispositivo = PublicData.TipoDispositivo.TABLET7;
                    }
                    else
                    {
                        PublicData.tipoDispositivo = PublicData.TipoDispositivo.SMARTPHONE;
                    }
                }       

              var phoneInfo = (TelephonyManager)GetSystemService(Android.Content.Context.TelephonyService);
              var id = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);   

                //Questa procedura può anche uscire dal sistema!!!!!!!!!!!
              if (PublicData.VerificaLicenza(this, PackageManager.GetApplicationInfo(PackageName, 0), (ConnectivityManager)GetSystemService(ConnectivityService), FragmentManager.BeginTransaction(), false))
              {
                    // When VerificaLicenza reports true, the rest of the setup is abandoned. The
                    // companies stay unloaded and no handlers are attached to the login box or the
                    // spinner.
                    return;
              }
            }

            try
            {
                // A failure while loading the companies shows an error and stops the setup, so
                // none of the later steps run.
                CaricaDitte();
            }
            catch (System.Exception ex)
            {
                String msg = "Errore durante il caricamento delle ditte:\r\n" + ex.Message;
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);               
                return;
            }

            try
            {
                // Shows an optional text passed by the caller in the "messaggio" extra. When the
                // extra is absent, the ToString call on the null result throws and the empty catch
                // leaves the label unchanged.
                String messaggio = Intent.GetStringExtra("messaggio").ToString();
                if (messaggio.Trim().Length > 0)
                {
                    TextView txtMessaggio = FindViewById<TextView>(Resource.Id.txtMessaggio);
                    txtMessaggio.Text = messaggio;
                }
            }
            catch (System.Exception ex) { }

            //Caso in cui sto lanciando app tramite logo riscattato
            if (bundle == null)
            {
                // Checked only on a fresh creation, so an activity recreated with a saved bundle
                // does not start the demo download a second time.
                if (Intent.GetStringExtra("DOWNLOADDATIDEMO") != null)
                    DownloadDatiDemo = true;
            }

            EditText txtClick1 = FindViewById<EditText>(Resource.Id.txtLogin);
            Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnDitta);

            try
            {
                // The handler is attached before the last login is written into the box below.
                // That write therefore fires txtLogin_TextChanged, which loads the user exactly as
                // typed input would.
                txtClick1.TextChanged += txtLogin_TextChanged;              
            }
            catch (System.Exception ex) { }

            if (bundle == null)
            {
                //Seleziono ultima ditta selezionata
                try
                {
                    string LastDitta = MeldaVia.Configurazioni.getLastAccessDitta(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this));
                    if (LastDitta.Trim().Length > 0)
                    {
                        // The stored company is looked up by exact name in PublicData.Ditte, the
                        // same list that is bound to the spinner, so the index found is the
                        // spinner position. A name that is no longer in the list leaves the
                        // selection unchanged.
                        int index = PublicData.Ditte.FindIndex(fi => fi == LastDitta);
                        if (index != -1)
                        {
                            // The flag is raised before SetSelection so that spinner_ItemSelected
                            // skips this restore instead of prompting for one of the company's
                            // users.
                            on_activity_result = true;
                            spinner.SetSelection(index);
                        }                   
                    }
                }
                catch (System.Exception ex)
                {
                    String msg = "Errore durante il caricamento dell'ultima ditta:\r\n" + ex.Message;
                    Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                }


                try
                {
                //Imposto ultimo utente loggato             
                string LoginLastAccess = MeldaVia.Configurazioni.getLastAccessUtente(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this));
                // Writing the stored login into the box fires txtLogin_TextChanged, which reloads
                // the user and may ask to switch to that user's default company.
                if (LoginLastAccess.Trim().Length > 0)
                {
                    PublicData.utente = PublicData.List_Utenti.Find(fi => fi.LOGIN == LoginLastAccess);
                    if (PublicData.utente.LOGIN != null)
                    {
                        txtClick1.Text = PublicData.utente.LOGIN;
                    }
                }
                }
                catch (System.Exception ex)
                {
                    String msg = "Errore durante il caricamento dell'ultimo utente:\r\n" + ex.Message;
                    Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                }

                //Aggiorno le liste
                try
                {
                    // Reloads the role-based lists for the current user whenever the login box is
                    // not empty after the restore.
                    if (txtClick1.Text.Trim().Length > 0)
                    {
                        PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIG_UTENTI, PublicData.utente.CodiceRuolo, this);
                    }
                }
                catch (System.Exception ex)
                {
                    String msg = "Errore durante il caricamento delle liste utente:\r\n" + ex.Message;
                    Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                }
            }

            try
            {
                // Starts the demo data download requested by the launching intent. The flag is
                // cleared first so that a rerun of CaricaDati does not start it again.
                if (DownloadDatiDemo)
                {
                    DownloadDatiDemo = false;
                    Intent nuova = new Intent(this, typeof(ac_DownloadDamiDemo));
                    StartActivity(nuova);
                }
            }
            catch (System.Exception ex) { }

            try
            {
                // Everything below needs the network. Without a connection, the printer list, the
                // version check and the print check are all skipped silently.
                if (PublicData.ISConnect((ConnectivityManager)GetSystemService(ConnectivityService)))
                {
                    PublicData.getListaStampanti(this);

                    //Verifico versione applicazione
                    PackageInfo pInfo = PackageManager.GetPackageInfo(PackageName, 0);

                    // A true result means the installed version, read from the package
                    // VersionName, needs updating. In that case the print check is not done during
                    // this pass.
                    if (PublicData.VerificaVersioneApplicazione(this, PackageManager.GetApplicationInfo(PackageName, 0), FragmentManager.BeginTransaction(), ((Java.Lang.Object)pInfo.VersionName).ToString().Trim()))
                    {
                        String AvvisoAggiornamento = MeldaVia.Configurazioni.getAvvisoDownloadAggiornamentoApp(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));                    
                        Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();

                        // The reaction comes from the user configuration. "Messaggio + Richiesta"
                        // asks the question and opens the store page on yes, "Solo Messaggio" only
                        // tells the user to contact IT, and any other value shows nothing.
                        switch (AvvisoAggiornamento)
                        {
                            case "Messaggio + Richiesta":
                                AlertMessage.ShowDialog("Versione app da aggiornare!!!\r\nVuoi scaricare l'aggiornamento?", transaction, AlertMessage.TipoAlert.Domanda, AggiornaVersioneApplicazione);
                                break;

                            case "Solo Messaggio":
                                AlertMessage.ShowDialog("Versione app da aggiornare!!!\r\nAvvisare il responsabile IT per il download del nuovo aggiornamento!", transaction, AlertMessage.TipoAlert.Avviso);
                                break;
                        }
                    }
                    else
                    {

                        try
                        {
                        //Verifico se le stampe sono già installate
                        String ErrorMessage = "";
                        // A true result is turned into an exception carrying ErrorMessage, which
                        // the catch below reports as a print check error. Only a false result goes
                        // on to the installed print list.
                        bool bRet = PublicData.getFileStampeServer(this, PackageManager.GetApplicationInfo(PackageName, 0), FragmentManager.BeginTransaction(), out ErrorMessage);
                        if (bRet)
                            throw new System.Exception(ErrorMessage);
                        
                        if (!bRet)
                        {
                            // An empty print list leads to the first-time download offer.
                            // Otherwise VerificaAggiornaStampe decides whether an update download
                            // is offered.
                            if (PublicData.List_Stampe.Count <= 0)
                            {
                                String Message = 
                                         "Non hai le STAMPE installate!!!\r\n"
                                        + "Le stampe ti permetteranno, ad esempio, di poter generare l'ordine sia in formato PDF che txt; inviare il file tramite e-mail o stamparlo.\r\n"
                                        + "Vuoi scaricarle adesso?";

                                Android.App.FragmentTransaction transaction1 = FragmentManager.BeginTransaction();
                                AlertMessage.ShowDialog(Message, transaction1, AlertMessage.TipoAlert.Domanda, DownloadStampePrimaVolta);
                            }
                            else
                            {                        
                                try
                                {
                                    if (PublicData.VerificaAggiornaStampe())
                                    {
                                        Android.App.FragmentTransaction transaction2 = FragmentManager.BeginTransaction();
                                        AlertMessage.ShowDialog("Le STAMPE devono essere aggiornate!!!\r\nVuoi scaricarle adesso?", transaction2, AlertMessage.TipoAlert.Domanda, DownloadStampeAggiornamento);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    Android.App.FragmentTransaction transaction3 = FragmentManager.BeginTransaction();
                                    AlertMessage.ShowDialog("Errore durante la verifica dell'aggiornamento delle stampe:\r\n" + ex.Message, transaction3, AlertMessage.TipoAlert.Errore);
                                }
                            }
                        }
                        }
                        catch (System.Exception ex)
                        {
                            String msg = "Errore durante la verifica delle stampe da aggiornare:\r\n" + ex.Message;
                            Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                        }
                    }
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Dialog callback that opens the store listing for the package through a market: URI. If
        /// no installed app can handle the URI, StartActivity throws and the exception text is
        /// shown instead.
        /// </summary>
        public void AggiornaVersioneApplicazione(object s, DialogClickEventArgs e)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(global::Android.Net.Uri.Parse("market://details?id=belvobex"));
                StartActivity(intent);
            }
            catch (System.Exception ex)
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Starts the print download screen with PRIMAVOLTA set to "SI".
        /// DownloadStampeAggiornamento starts the same screen without that extra, and both use the
        /// DOWNLOADSTAMPE request code.
        /// </summary>
        public void DownloadStampePrimaVolta(object s, DialogClickEventArgs e)
        {
            try
            {
                Intent nuova = new Intent(this, typeof(ac_DownloadStampe));
                nuova.PutExtra("PRIMAVOLTA", "SI");
                StartActivityForResult(nuova, DOWNLOADSTAMPE);
            }
            catch (System.Exception ex)
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        public void DownloadStampeAggiornamento(object s, DialogClickEventArgs e)
        {
            try
            {
                Intent nuova = new Intent(this, typeof(ac_DownloadStampe));
                StartActivityForResult(nuova, DOWNLOADSTAMPE);
            }
            catch (System.Exception ex)
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        //Carica Combo Ditte
        private void CaricaDitte()
        {
            // Without a company list, or after a failed license check, the spinner gets no adapter
            // and no selection handler.
            if (PublicData.Ditte == null)
                return;

            if (PublicData.LICENZA_FALLITA)
                return;

            Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnDitta);

            //Eventi spinner
            spinner.ItemSelected += spinner_ItemSelected;

            // Binds the spinner directly to PublicData.Ditte, so spinner positions equal list
            // indexes. Every FindIndex on Ditte in this class relies on that.
            var adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, PublicData.Ditte);
            adapter.SetDropDownViewResource(Resource.Layout.cdt_lv_Single);
            spinner.Adapter = adapter;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater inflater = MenuInflater;

            // Phones get their own menu resource. The choice rests on tipoDispositivo, which
            // CaricaDati sets on a first creation.
            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.SMARTPHONE)
                inflater.Inflate(Resource.Menu.logonmenu_smartphone, menu);
            else
                inflater.Inflate(Resource.Menu.logonmenu, menu);
            return true;
        }


        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Routes menu items to the screens and flows of this class. Both the Home item and any id
        /// not listed close the activity and then kill the whole process, so the app ends instead
        /// of returning to an earlier screen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var builder = new AlertDialog.Builder(this);
            int id = item.ItemId;

            switch (id)
            {
                
                // The license screen is started for a result, and its return reruns CaricaDati as
                // a first creation.
                case Resource.Id.actino1:

                    Intent nuovaLic = new Intent(this, typeof(ac_Licenza));
                    StartActivityForResult(nuovaLic, LICENZA);

                    return true;

                case Resource.Id.accambiapwd:
                    CambioPassword();
                    break;
               
                case Resource.Id.action_settings:
                    // The action_settings item is the login action: it validates the password and
                    // opens the menu.
                    Entra();
                    break;

                case Resource.Id.actimportCSV:
                    // Creates the demo company folder and then downloads its data.
                    CreaDittaDemo();
                    break;

                case Resource.Id.actDownloadDemo:
                    Intent nuova = new Intent(this, typeof(ac_DownloadDamiDemo));
                    StartActivity(nuova);
                    break;

                case Android.Resource.Id.Home:
                    Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    break;

                case Resource.Id.actRecupUtenti:
                    DimenticatoAccessi();
                    break;


                case Resource.Id.actionOrientation:
                    CambiaOrientamentoSchermo();                    
                    break;

                // Downloading the APK from the configured update address is confirmed first;
                // DownloadInstallApk runs only when the question is accepted.
                case Resource.Id.actionUpgradeZEAPK:

                    string msg1;
                    msg1 = "Tramite questa funzionalità verrà scaricata la versione di Zippy Evolution presente sul portale.\r\n" +
                           "Questa versione potrebbe essere una versione più aggiornata rispetto a quella presente nel Play Store.\r\n" +
                           "Questa versione, inoltre, potrebbe essere in beta.\r\n" +
                           "Sei sicuro di voler scaricare e installare questa versione?\r\n";

                    Android.App.FragmentTransaction transaction1 = FragmentManager.BeginTransaction();

                    AlertMessage.ShowDialog(msg1, transaction1, AlertMessage.TipoAlert.Domanda, DownloadInstallApk);
                                   
                    return true;

                //Pulsante esci
                default:
                    Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    break;
            }

            return true;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The keys "theme" and "labelTheme" are read back in OnRestoreInstanceState.
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // Android calls this after OnCreate and OnStart, so these values reach PublicData only
            // after CaricaDati has already applied a theme for this instance.
            PublicData.mThemeId = savedInstanceState.GetInt("theme");
            PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();

            //Salvataggio variabili al volo
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Saves the shared variables each time the screen leaves the foreground, matching the
            // Memory.LoadData call in OnCreate.
            Memory.SaveData(prefs, false, this);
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
        }

        /// <summary>
        /// The orientation screen is started for a result so that the chosen orientation can be
        /// applied when it returns, in OnActivityResult.
        /// </summary>
        private void CambiaOrientamentoSchermo()
        {
            Intent nuova = new Intent(this, typeof(ac_CambiaOrientamentoSchermo));
            StartActivityForResult(nuova, CAMBIA_ORIENTAMENTO_SCHERMO);
        }
        
        /// <summary>
        /// Probes the update address and shows the version published next to the APK; on
        /// confirmation it downloads the APK and launches the package installer. The APK and its
        /// version text are saved under fixed names in the public Downloads folder, replacing any
        /// earlier copies. Network errors on the two opening requests are caught at the bottom and
        /// end the method without a message.
        /// </summary>
        private void DownloadInstallApk(object s, DialogClickEventArgs e)
        {
            // The application context is captured here for the FileProvider call inside the button
            // handler.
            Context context_save = this.ApplicationContext;

            string FileApkLocal = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path, "belvobex-Signed.apk");
            // The update's address comes from the settings, with the maker's server as default.
            string UrlAggiornamento = PreferenceManager.GetDefaultSharedPreferences(this).GetString("UrlAggiornamento", "http://downloads.example/");
            // The APK and its version text sit under the same base address, so UrlAggiornamento
            // must end with a slash. For example, a base "B/" gives "B/belvobex-Signed.apk" and
            // "B/belvobex-Signed.txt".
            string HttpFile = UrlAggiornamento + "belvobex-Signed.apk";

            string HttpFile_Name_version = UrlAggiornamento + "belvobex-Signed.txt";
            string File_Name_version = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path, "belvobex-Signed.txt");

            System.Net.HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(HttpFile);
            AlertDialog alert = null;

            try
            {
                // The response to the APK address is used only as a probe. An error status makes
                // GetResponse raise a WebException, which the outer catch absorbs, so no dialog
                // appears.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    //Ricavo il numero di versione contenuto nel txt pubblicato online
                    System.Net.HttpWebRequest request_versione = (HttpWebRequest)System.Net.WebRequest.Create(HttpFile_Name_version);

                    string versione = "";
                    using (HttpWebResponse response_versione = (HttpWebResponse)request_versione.GetResponse())
                    {
                        //Scarico il file txt
                        System.Net.WebClient w_versione = new WebClient();
                        // Any earlier copy of the version file is deleted before the download, so
                        // the text read below comes from this download.
                        if (System.IO.File.Exists(File_Name_version))
                        {
                            System.IO.File.Delete(File_Name_version);
                        }
                        w_versione.DownloadFile(HttpFile_Name_version, File_Name_version);

                        // The whole file content is shown as the version, so the published file is
                        // expected to hold only the version text.
                        versione = System.IO.File.ReadAllText(File_Name_version);
                    }

                    try
                    {
                        alert = new AlertDialog.Builder(this).Create();
                        alert.SetTitle("INFO VERSIONE");
                        alert.SetMessage("La versione attualmente pubblicata è la " + versione + "\nSei sicuro di continuare con l'installazione?");
                        alert.SetButton("SI", (a, b) =>
                        {
                            try
                            {
                                // Removes the previous download before the new APK is written
                                // under the same name.
                                if (System.IO.File.Exists(FileApkLocal))
                                {
                                    System.IO.File.Delete(FileApkLocal);
                                }

                                System.Net.WebClient client = new WebClient();
                                client.DownloadFile(HttpFile, FileApkLocal);

                                var file = new Java.IO.File(FileApkLocal);

                                Intent intent;
                                // From Android 7 (API 24) on, a file: URI handed to another app
                                // raises FileUriExposedException. So the installer gets a content
                                // URI from the FileProvider with authority belvobex.fileprovider,
                                // together with read permission. Older versions accept the plain
                                // file URI.
                                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                                {
                                    var apkUri = Android.Support.V4.Content.FileProvider.GetUriForFile(context_save,
                                                                        "belvobex.fileprovider", file);

                                    intent = new Intent(Intent.ActionView);
                                    intent.SetDataAndType(apkUri, "application/vnd.android.package-archive");

                                    intent.AddFlags(ActivityFlags.NewTask);
                                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                                }
                                else
                                {
                                    var apkUri = Android.Net.Uri.FromFile(file);
                                    intent = new Intent(Intent.ActionView);
                                    intent.SetDataAndType(apkUri, "application/vnd.android.package-archive");
                                    intent.AddFlags(ActivityFlags.NewTask);
                                }

                                this.StartActivity(intent);
                            }
                            catch (System.Exception ex)
                            {
                                alert = new AlertDialog.Builder(this).Create();
                                alert.SetTitle("INFO");
                                alert.SetMessage("Error Installing application Please try again later" + ex);
                                alert.SetCanceledOnTouchOutside(true);
                                alert.Show();
                            }
                        });

                        // The NO button only closes the dialog.
                        alert.SetButton2("NO", (a, b) =>
                        {
                            return;

                        });

                        alert.SetCanceledOnTouchOutside(true);
                        alert.Show();
                    }
                    catch (System.Exception ex)
                    {
                        alert = new AlertDialog.Builder(this).Create();
                        alert.SetTitle("INFO");
                        alert.SetMessage(ex.Message);
                        alert.SetCanceledOnTouchOutside(true);
                        alert.Show();
                    }
                }
            }
            catch (System.Net.WebException ex)
            {


            }
        }

        /// <summary>
        /// First step of the access recovery chain. It requires a network connection and a non-demo
        /// license, then explains the procedure and, on yes, continues in
        /// RecuperaUtentiChiediCellulare.
        /// </summary>
        private void DimenticatoAccessi()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);

            Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();

            if (!PublicData.ISConnect(connectivityManager))
            {
                AlertMessage.ShowDialog("Per utilizzare questa funzione devi avere un collegamento valido a internet.", transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            // Demo licenses are stopped here with the contact message, so they never reach the
            // upload.
            if (PublicData.LicenzaDemo)
            {
                String msg1;
                msg1 = "Per utilizzare questa funzione devi avere una licenza installata.\r\n" +
                       "Contatta il produttore Esempio Software s.r.l.:\r\n" +
                       "Telefono 0000.000000:\r\n" +
                       "Fax 0000.000001:\r\n" +
                       "o manda una e-mail di richiesta a assistenza@support.example.\r\n";

                AlertMessage.ShowDialog(msg1, transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            String msg;
            msg = "Se hai cliccato qui è perchè hai dimenticato i tuoi accessi.\r\n" +
                   "Puoi aver dimenticato la password del tuo utente o direttamente il tuo login o addirittura la password del tuo utente amministrativo.\r\n" +
                   "Se continui con questa procedura gli utenti utilizzati dalla tua app verranno inviati ai produttori dell'app.\r\n" +
                  "Tu ci dovrai fornire un numero di telefono sul quale contattarti e ti richiameremo non appena ricevuta la mail di richiesta assistenza comunicando i tuoi dati di accesso.\r\n" +
                    "Attenzione. Se sei un agente e la tua azienda ti ha limitato a non essere un amministratore contatteremo anche l'azienda per essere sicuri che possiamo fornirti queste informazioni\r\n" +
                    "Desideri continuare?";
            
            //Continua e chiedi numero di telefono
            AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Domanda, RecuperaUtentiChiediCellulare);
        }

        /// <summary>
        /// Opens a text-entry dialog for a phone number. AlertMessage exposes the entry view as
        /// text_entry_view, which RecuperaUtentiTelefono reads on confirmation.
        /// </summary>
        private void RecuperaUtentiChiediCellulare(object s, DialogClickEventArgs e)
        {
            try
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Inserire un recapito telefonico per essere ricontattati.", transaction, AlertMessage.TipoAlert.Text, RecuperaUtentiTelefono, null, null, "");
                return;
            }
            catch (System.Exception ex)
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Copies the text of the edt field in AlertMessage.text_entry_view into numero_telefono. A
        /// blank value ends the chain with an error; otherwise a second text dialog asks for the
        /// company name.
        /// </summary>
        private void RecuperaUtentiTelefono(object s, DialogClickEventArgs e)
        {
            EditText txt_entrty = AlertMessage.text_entry_view.FindViewById<EditText>(Resource.Id.edt); ;
            if (txt_entrty != null)
            {
                numero_telefono = txt_entrty.Text;
            }
            else
            {
                return;
            }

            Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
            if (numero_telefono.Trim().Length == 0)
            {
                AlertMessage.ShowDialog("Devi inserire un numero di telefono. Altrimenti non sappiamo dove contattarti eventualmente per fornirti gli accessi", transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            try
            {
                AlertMessage.ShowDialog("Inserire il nome della tua ditta", transaction, AlertMessage.TipoAlert.Text, RecuperaUtentiDitta, null, null, "");
                return;
            }
            catch (System.Exception ex)
            {
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Last user step of the chain. It stores the company name and rejects a blank one, then
        /// shows a progress dialog and moves the FTP upload and the e-mail composition to a thread
        /// pool worker.
        /// </summary>
        private void RecuperaUtentiDitta(object s, DialogClickEventArgs e)
        {
            EditText txt_entrty = AlertMessage.text_entry_view.FindViewById<EditText>(Resource.Id.edt); ;
            if (txt_entrty != null)
            {
                nome_ditta = txt_entrty.Text;
            }
            else
            {
                return;
            }    

            if (nome_ditta.Trim().Length == 0)
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Devi inserire il nome della tua ditta", transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            //Dialog di generazione da visualizzare a video        
            dialog = ProgressDialog.Show(this, "", "Generazione invio in corso...", true);
            // The worker reads numero_telefono and nome_ditta from fields, so both must be set
            // before it is queued, as they are above.
            System.Threading.ThreadPool.QueueUserWorkItem(o => _GenerazioneRecuperoUtenti());
        }

        /// <summary>
        /// Uploads the local user recovery file to the support FTP server under a device-specific
        /// name. It then opens an e-mail to support that quotes that name together with the
        /// company, the phone number, the app version, the IMEI and the license. Each failing FTP
        /// step closes the connection, dismisses the progress dialog, shows the error and stops, so
        /// no e-mail is composed for a failed upload.
        /// </summary>
        private void _GenerazioneRecuperoUtenti()
        {
            string UUID = "";
            string NomeFileRecupUtenti = "";
            string FileRecupUtenti = "";

            try
            {
                TelephonyManager phoneInfo = (TelephonyManager)GetSystemService(Android.Content.Context.TelephonyService);

                UUID = PublicData.getUniqueID(this, phoneInfo);
                // The remote name embeds the device id returned by getUniqueID, so uploads from
                // different devices get different names. For example, an id "abc" gives
                // "UTENTI_abc.XML".
                NomeFileRecupUtenti = "UTENTI_" + UUID + ".XML";
                // The local file path is the data folder followed by a file name kept in the
                // string resources.
                FileRecupUtenti = PublicData.FilePathXML + GetString(Resource.String.ml_FileRecuperaUtenti);
            }
            catch (System.Exception ex)
            {
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
            }

            //Apro connessione FTP
            try
            {         
                UserNameFTP = "<FTP_USERNAME>";
                passwordFTP = "<FTP_PASSWORD>";
                PortaFTP = 21;
                Host = "ftp.support.example";
                FtpPassivo = true;
                // Transfer type and timeout are read from the user configuration; the remaining
                // connection settings are fixed above.
                TipoFTP = MeldaVia.Configurazioni.getTIPOFTP(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                FTPTimeout = MeldaVia.Configurazioni.getFTPTimeout(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                FTP = new ftp(Host, UserNameFTP, passwordFTP, PortaFTP, FtpPassivo, TipoFTP, FTPTimeout);
                FTP.Connect();
            }
            catch (System.Exception ex)
            {
                dialog.Dismiss();

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante l'impostazione dei dati FTP:\r\n " + ex.Message, transaction, AlertMessage.TipoAlert.Errore);

                return;
            }

            //Upload del file di Recupero Utenti
            try
            {
                string destinationpath = "/BACKUP/RECUPEROUTENTI/";
                // Files are placed in /BACKUP/RECUPEROUTENTI/ on the server before the upload.
                FTP.ChangeDirectory(destinationpath);

                try
                {
                    //Upload su server FTP
                    string filepathorigine = FileRecupUtenti;
                    string deststringorigine = NomeFileRecupUtenti;
                    FTP.Upload(filepathorigine, deststringorigine);

                    try
                    {
                        // Errors while closing after the upload are ignored, because Upload has
                        // already returned at this point.
                        FTP.Close();
                    }
                    catch { }
                }
                catch (System.Exception ex)
                {
                    //CLOSE
                    try
                    {
                        FTP.Close();
                    }
                    catch { }

                    //Dialog di errore da visualizzare a video        
                    dialog.Dismiss();

                    Android.App.FragmentTransaction transaction;
                    transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Errore durante l'impostazione dei dati FTP:\r\n " + ex.Message, transaction, AlertMessage.TipoAlert.Errore);

                    return;
                }
            }
            catch (System.Exception ex)
            {
                //CLOSE
                try
                {
                    FTP.Close();
                }
                catch { }

                //Dialog di errore da visualizzare a video        
                dialog.Dismiss();

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante l'impostazione dei dati FTP:\r\n " + ex.Message, transaction, AlertMessage.TipoAlert.Errore);

                return;
            }

            // Reached only after a successful upload.
            dialog.Dismiss();

            String subject = "Richiesta assistenza Zippy Evolution per recupero utenti da " + nome_ditta + " numero telefono " + numero_telefono;
            String msgBody = "Richiesta assistenza Zippy Evolution per recupero utenti da " + nome_ditta + " numero telefono " + numero_telefono;

            msgBody = msgBody + "\r\nNome file utenti " + NomeFileRecupUtenti;

            PackageInfo pInfo = PackageManager.GetPackageInfo(PackageName, 0);
            msgBody = msgBody + "\r\nVersione zippy: " + ((Java.Lang.Object)pInfo.VersionName).ToString();
            msgBody = msgBody + "\r\nIMEI: " + PublicData.LicenzaImei;
            msgBody = msgBody + "\r\nLicenza: " + PublicData.Licenza;

            msgBody += "\r\n------------------------------------------------------";
            msgBody += "\r\n";

            // The message/rfc822 type limits the choice to e-mail apps, and the recipient is the
            // support address.
            Intent email = new Intent(Intent.ActionSend);
            email.PutExtra(Intent.ExtraEmail, new String[] { "assistenza@support.example" });

            email.PutExtra(Intent.ExtraSubject, subject);
            email.PutExtra(Intent.ExtraText, msgBody);
            email.SetType("message/rfc822");

            // When the configuration asks for Gmail as the default, the first resolved activity
            // whose package ends in "gm", or whose class name contains "gmail", is targeted
            // directly and the chooser is skipped. If none matches, the intent stays open to any
            // mail app.
            if (MeldaVia.Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
            {
                var gmailApp = PackageManager.QueryIntentActivities(email, 0).FirstOrDefault(fi => fi.ActivityInfo.PackageName.EndsWith("gm") || fi.ActivityInfo.Name.ToLower().Contains("gmail"));
                if (gmailApp != null)
                    email.SetClassName(gmailApp.ActivityInfo.PackageName, gmailApp.ActivityInfo.Name);
            }

            StartActivity(email);
        }



        /// <summary>
        /// Reacts to a company choice by matching it against each user's DittaDefault. One matching
        /// user fills the login box, which fires txtLogin_TextChanged. Several matches ask the user
        /// to pick one, unless the current login is already among them, and no match leaves the box
        /// alone. For example, company "A" with users "u1" and "u2" and login "x" opens a list
        /// showing u1 and u2.
        /// </summary>
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The restore steps set the flag right before SetSelection, and this consumes it on
            // the event that follows, so one programmatic selection does not trigger the user
            // prompt.
            if (on_activity_result)
            {
                on_activity_result = false;
                return;
            }

            Spinner spinner = (Spinner)sender;
            String ditta_selezionata = spinner.GetItemAtPosition(e.Position).ToString();


            // Kept in a field because SelezionaUtentiDefault maps the picked index back into this
            // same list.
            utenti_con_ditta_default = PublicData.List_Utenti.FindAll(fa => fa.DittaDefault == ditta_selezionata).ToList();

            EditText txtLogin = FindViewById<EditText>(Resource.Id.txtLogin);

            //Se solo un utente mi carica il login
            if (utenti_con_ditta_default.Count == 1)
            {
                // The text is set only when it differs, which avoids a redundant TextChanged and a
                // reload of the same user.
                if (utenti_con_ditta_default[0].LOGIN != txtLogin.Text)
                    txtLogin.Text = utenti_con_ditta_default[0].LOGIN;
            }

            //Se più utenti con la stessa ditta ed è diversa dall'ultimo utente loggato allora apri open box negli utenti
            if (utenti_con_ditta_default.Count > 1)
            {
                if(!utenti_con_ditta_default.Exists(exi => exi.LOGIN == txtLogin.Text))
                {
                    Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Seleziona uno tra questi utenti associati alla ditta selezionata", transaction, AlertMessage.TipoAlert.Option, SelezionaUtentiDefault, null, utenti_con_ditta_default.Select(se => se.LOGIN).ToArray(), "");
                }
            }
        }

        /// <summary>
        /// Resumes the screen after a child activity; the result code is not checked. GENERICO,
        /// returned by the menu and the demo download, rebuilds the company spinner and reselects
        /// the last company and login stored by the last Entra. LICENZA reruns the full first-time
        /// setup, DISPLAYLOGIMPORTXML opens the menu after the import log has been read, and
        /// CAMBIA_ORIENTAMENTO_SCHERMO applies the stored orientation again. Errors are ignored and
        /// the base method is always called.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == GENERICO)
                {
                    CaricaDitte();

                    //Seleziono ultima ditta selezionata
                    Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnDitta);
                    string LastDitta = MeldaVia.Configurazioni.getLastAccessDitta(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this));
                    if (LastDitta.Trim().Length > 0)
                    {
                        int index = PublicData.Ditte.FindIndex(fi => fi == LastDitta);
                        if (index != -1)
                        {
                            on_activity_result = true;
                            spinner.SetSelection(index);
                        }                       
                    }

                    EditText txtLogin = FindViewById<EditText>(Resource.Id.txtLogin);

                    //Leggo la variabile d'ambiente utente
                    string LoginLastAccess = MeldaVia.Configurazioni.getLastAccessUtente(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this));
                    if (LoginLastAccess.Trim().Length > 0)
                    {
                        PublicData.utente = PublicData.List_Utenti.Find(fi => fi.LOGIN == LoginLastAccess);
                        if (PublicData.utente.LOGIN != null)
                        {
                            txtLogin.Text = PublicData.utente.LOGIN;
                        }
                    }
                }

                if (requestCode == LICENZA)
                {
                    CaricaDati(null);
                }

                if(requestCode == DISPLAYLOGIMPORTXML)
                {
                    OpenMenu();
                }

                if (requestCode == CAMBIA_ORIENTAMENTO_SCHERMO)
                {
                    // Same mapping as in OnCreate, reading ApplicationStatic again after the
                    // orientation screen returns.
                    if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
                    {
                        if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                            RequestedOrientation = ScreenOrientation.ReversePortrait;
                        else
                            RequestedOrientation = ScreenOrientation.Portrait;
                    }
                    else
                    {
                        if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                            RequestedOrientation = ScreenOrientation.ReverseLandscape;
                        else
                            RequestedOrientation = ScreenOrientation.Landscape;
                    }
                }
            }
            catch (System.Exception ex) { }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Runs on every change to the login box's text, whether typed or set by code. Only an
        /// exact match of the trimmed text with a LOGIN selects a user: typing "ab" and then "abc"
        /// matches nothing for "ab" and selects "abc" once it is complete. A non-matching text sets
        /// PublicData.utente to null, so Entra and CambioPassword then refuse with "Utente non
        /// valido". A match loads the role's configuration lists, resets the theme id and label
        /// index, and offers to switch the spinner to the user's default company when it differs.
        /// </summary>
        protected void txtLogin_TextChanged(object sender, System.EventArgs e)
        {
            if (Ricreate)
            {
                Ricreate = false;
                return;
            }

            try
            {
                EditText editText = (EditText)sender;

                PublicData.utente = PublicData.List_Utenti.Find(fi => fi.LOGIN == editText.Text.Trim());
                if (PublicData.utente != null)
                {            
                    string RuoloUtente = PublicData.utente.CodiceRuolo;
                    PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIG_UTENTI, RuoloUtente, this);
                    PublicData.mThemeId = Convert.ToInt32(Resource.Style.AppBaseTheme);
                    PublicData.mLabelIndex = 1;

                    if (PublicData.utente.DittaDefault.Trim().Length > 0)
                    {
                        Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnDitta);
                        // The spinner text is trimmed but the stored default is not. When the
                        // selection already equals the default, no question is asked.
                        if (spinner.GetItemAtPosition(spinner.SelectedItemPosition).ToString().Trim() != PublicData.utente.DittaDefault)
                        {
                            Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(
                                "Per il login " + PublicData.utente.LOGIN + " la ditta di default è " + PublicData.utente.DittaDefault +
                                "\r\nVuoi selezionare la ditta di default per entrare nel sistema?", transaction, AlertMessage.TipoAlert.Domanda, 
                                SelezionaDittaDefault);
                        }

                    }
                }                
            }
            catch (System.Exception ex)
            {
                String msg = "Errore durante la lettura dell'utente:\r\n" + ex.Message;
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);  
            }
        }

        /// <summary>
        /// Moves the spinner to the current user's default company if that company is in Ditte. The
        /// ItemSelected event that follows finds this user among the company's users, so the login
        /// is normally kept.
        /// </summary>
        private void SelezionaDittaDefault(object s, DialogClickEventArgs e)
        {
            Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnDitta);
            int index = PublicData.Ditte.FindIndex(fi => fi == PublicData.utente.DittaDefault);
            if (index >= 0)
                spinner.SetSelection(index);
        }

        /// <summary>
        /// OptionSelect indexes the login array built from utenti_con_ditta_default in
        /// spinner_ItemSelected, so that list must not change between showing the options and this
        /// callback. A negative value leaves the login unchanged.
        /// </summary>
        private void SelezionaUtentiDefault(object s, DialogClickEventArgs e)
        {
            if (AlertMessage.OptionSelect >= 0)
            {
                EditText txtLogin = FindViewById<EditText>(Resource.Id.txtLogin);
                txtLogin.Text = utenti_con_ditta_default[AlertMessage.OptionSelect].LOGIN;
            }
        }

        /// <summary>
        /// The demo company is created only when its folder does not exist yet; an existing folder
        /// raises an error telling the user to refresh the demo data instead. The folder is created
        /// before the download screen starts, and the return with GENERICO reloads the companies.
        /// </summary>
        private void CreaDittaDemo()
        {
            try
            {
                String pathditta = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.PathDittaDemo + "/";

                if (System.IO.Directory.Exists(pathditta))
                    throw new System.Exception("Ditta " + ApplicationStatic.PathDittaDemo + " già esistente!\r\n" + 
                        "Se si vuole aggiornare i dati cliccare sul bottone AGGIORNA DATI DEMO");

                System.IO.Directory.CreateDirectory(pathditta);

                //Dialog di download da visualizzare a video        
                Intent nuova = new Intent(this, typeof(ac_DownloadDamiDemo));                
                StartActivityForResult(nuova, GENERICO);
            }
            catch (System.Exception e)
            {
                String msg = "" + e.Message;

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// The password screen needs a selected user, which exists only when the login box matches
        /// a LOGIN exactly.
        /// </summary>
        private void CambioPassword()
        {
            try
            {
                if (PublicData.utente == null)
                    throw new System.Exception("Utente non valido");             

                Intent nuova = new Intent(this, typeof(ac_CambioPassword));                
                StartActivity(nuova);
            }
            catch (System.Exception e)
            {
                String msg = "" + e.Message;

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Login action. It checks the password of the user selected by the login box, records the
        /// company and the user as the last access, and prepares the archives and the optional
        /// downloads. It then passes through database creation, migration or XML import before the
        /// menu opens. Any failure in the checks shows its message as an error.
        /// </summary>
        private void Entra()
        {
            if (PublicData.LICENZA_FALLITA)
                return;

            try
            {
                if (PublicData.utente == null)
                    throw new System.Exception("Utente non valido");

                if (PublicData.utente.Password == null)
                    throw new System.Exception("Utente non valido");

                EditText txtLogin = FindViewById<EditText>(Resource.Id.txtLogin);
                EditText txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);

                // Both sides are trimmed, so leading or trailing spaces in the typed or stored
                // password do not matter; otherwise the comparison is exact and case sensitive.
                if (txtPassword.Text.Trim() != PublicData.utente.Password.ToString().Trim())
                    throw new System.Exception("Password non corretta");
                
                Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnDitta);
                // The chosen company becomes NomeDittaLogon and, together with the login, is
                // stored as the last access that CaricaDati and OnActivityResult read to preselect
                // them.
                ApplicationStatic.NomeDittaLogon = spinner.GetItemAtPosition(spinner.SelectedItemPosition).ToString();
                MeldaVia.Configurazioni.setLastAccessDitta(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this), ApplicationStatic.NomeDittaLogon);
                MeldaVia.Configurazioni.setLastAccessUtente(ref PublicData.List_ConfigDefault, PublicData.getFileXmlConfigGenerico(this), PublicData.utente.LOGIN);

                PublicData.InizializzaArchivi();

                //Provo ad agganciarmi alla 4 per aggiornare variabili per configurazioni scaricate dalla 4
                try
                {                                      
                    bool DisabilitaRicezioneConfCentralizzate = MeldaVia.Configurazioni.getDisabilitaRicezioneConfCentralizzate(ref PublicData.List_Config, "");
                    var CodiceDitta = PublicData.List_CodiciDitte.FirstOrDefault(fi => fi.DITTA == ApplicationStatic.NomeDittaLogon);

                    // Centrally managed configurations are fetched only when three conditions
                    // hold: there is a connection, a non-blank company code is mapped to this
                    // company name, and the download is not disabled in the configuration.
                    // Failures are ignored so that the login goes on.
                    if (PublicData.ISConnect((ConnectivityManager)GetSystemService(ConnectivityService)) && CodiceDitta != null && CodiceDitta.CODICE_DITTA.Trim().Length > 0 && !DisabilitaRicezioneConfCentralizzate)
                    {
                        PublicData.DownloadConfigurazioniCentralizzate(this, CodiceDitta.CODICE_DITTA, PublicData.utente.LOGIN, PublicData.utente.CodiceRuolo);
                    }
                }
                catch (System.Exception ex) { }                

                //Eliminazione documenti inviati da impostazioni
                try
                {
                    // Removes already-sent documents as set in the configuration; any error is
                    // ignored so that the login is not blocked.
                    PublicData.EliminaDocumentiInviatiAutomatico();
                }
                catch (System.Exception ex) { }

                //Carica preferencies per le variabili di primo accesso
                ISharedPreferences prefsicon = PreferenceManager.GetDefaultSharedPreferences(this);
                PublicData.InizializzaDataGiroVisita(prefsicon.Edit());

                // At most one gate runs, checked in this order: database creation, structure
                // migration, XML import. Each one shows a notice whose callbacks carry the chain
                // on until it ends in OpenMenu. Only when none of them applies is the menu opened
                // directly.
                if (SOLLETIX.Inizialize.GenerateDataBase() )
                {
                            String msg = "ATTENZIONE!!!\r\n" +
                                            "Con le nuove versioni di Zippy Evolution gli archivi verranno gestiti in un database.\r\n" +
                                            "Prima di accedere al sistema è necessario effettuare la creazione del database";

                            Android.App.FragmentTransaction transaction;
                            transaction = FragmentManager.BeginTransaction();
                            // The same handler is given in both callback positions, so the
                            // database is created whichever of the two fires.
                            AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Avviso, AvvisoCreazioneDataBase, AvvisoCreazioneDataBase);
                            return;
                }
                else if (PELLEDEX.MigrationDataBase.IsMigrationDB() )
                {
                    String msg = "ATTENZIONE!!!\r\n" +
                                    "E' necessario aggiornare la struttura del database di Zippy Evolution.";

                    Android.App.FragmentTransaction transaction;
                    transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Avviso, AvvisoMigrazioneDB, AvvisoMigrazioneDB);
                    return;
                }
                else if (SOLLETIX.ImportXMLToDataBase.ExecImportXml() )
                {
                    RequestEseguiImportXml();
                    return;
                }
                

                OpenMenu();
            }
            catch (System.Exception e)
            {
                String msg = "" + e.Message;

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Creates the database. On failure it reports the error and stops before the menu;
        /// otherwise it checks whether old XML archives still need importing and opens the menu
        /// when they do not.
        /// </summary>
        public void AvvisoCreazioneDataBase(object sender, EventArgs e)
        {
            try
            {
                SOLLETIX.Inizialize.CreaDataBase();
            }
            catch (System.Exception ex)
            {
                String msg = "Errore durante la creazione del database!!!\r\n" +
                                "Contattare l'assistenza e risolvere il problema:\r\n" + ex.Message;

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            //Se serve importa dati archivi old
            if ( SOLLETIX.ImportXMLToDataBase.ExecImportXml())
            {
                RequestEseguiImportXml();
                return;
            }

            OpenMenu();
        }

        /// <summary>
        /// Same flow as AvvisoCreazioneDataBase, but it runs the structure migration scripts
        /// instead of creating the database.
        /// </summary>
        public void AvvisoMigrazioneDB(object sender, EventArgs e)
        {
            try
            {
                PELLEDEX.MigrationDataBase.MigrationDB();
            }
            catch (System.Exception ex)
            {
                String msg = "Errore durante l'esecuzione degli script di aggiornamento del database!!!\r\n" +
                                "Contattare l'assistenza e risolvere il problema:\r\n" + ex.Message;

                Android.App.FragmentTransaction transaction;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            //Se serve importa dati archivi old
            if(SOLLETIX.ImportXMLToDataBase.ExecImportXml())
            {
                RequestEseguiImportXml();
                return;
            }

            OpenMenu();
        }

        /// <summary>
        /// Announces the XML import; AvvisoImportXml runs whichever of the two callbacks fires.
        /// </summary>
        private void RequestEseguiImportXml()
        {
            String msg = "ATTENZIONE!!!\r\n" +
                            "Con le nuove versioni di Zippy Evolution gli archivi verranno gestiti in un database.\r\n" +
                            "Prima di accedere al sistema è necessario effettuare l'importazione dei file XML (archivi old) nel database.\r\n" +
                            "Gli archivi importati verranno storicizzati in una cartella di backup e al termine verrà visualizzato un messaggio con gli archivi importati.\r\n" +
                            "Verificare il contenuto prima di lavorare";

            Android.App.FragmentTransaction transaction;
            transaction = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Avviso, AvvisoImportXml, AvvisoImportXml);
        }

        /// <summary>
        /// Moves two counters from plain files into the counters store: the first line of systemInc
        /// becomes SYSTEMINCASSI and the first line of systemDist becomes SYSTEMDISTINTA. A line "
        /// 42 " stores 42, while an empty or non-numeric first line stores 0. Each file is deleted
        /// only after its counter update succeeds, so a failed update is tried again at the next
        /// OpenMenu.
        /// </summary>
        private void MigrazioneFileContatori()
        {
            RENRIRIA.BL.Managers.SystemContatoriManager systemContatoriManager = new SystemContatoriManager();

            string pathSystemInc = System.IO.Path.Combine(ApplicationStatic.ApplicationPath ,"systemInc");
            if (System.IO.File.Exists(pathSystemInc))
            {
                TextReader tr = new StreamReader(pathSystemInc);

                int systeminc = 0;
                try
                {
                    systeminc = System.Convert.ToInt32(tr.ReadLine().Trim());
                }
                catch (System.Exception) { }

                try
                {
                    systemContatoriManager.UpdateContatore("SYSTEMINCASSI", systeminc);

                    System.IO.File.Delete(pathSystemInc);
                }
                catch (System.Exception) { }
            }

            string pathSystemDist = System.IO.Path.Combine(ApplicationStatic.ApplicationPath, "systemDist");
            if (System.IO.File.Exists(pathSystemDist))
            {
                TextReader tr = new StreamReader(pathSystemDist);

                int systemdist = 0;
                try
                {
                    systemdist = System.Convert.ToInt32(tr.ReadLine().Trim());
                }
                catch (System.Exception) { }

                try
                {
                    systemContatoriManager.UpdateContatore("SYSTEMDISTINTA", systemdist);

                    System.IO.File.Delete(pathSystemDist);
                }
                catch (System.Exception) { }

            }
        }    

        /// <summary>
        /// Runs the XML import and keeps its return value in LogImportazioneXml, which
        /// DisplayLogImportazioneDati passes to the text viewer as the file name. The completion
        /// notice leads there whichever of its callbacks fires. A failed import shows an error and
        /// the menu is not opened.
        /// </summary>
        public void AvvisoImportXml(object sender, EventArgs e)
        {
            Android.App.FragmentTransaction transaction;
            transaction = FragmentManager.BeginTransaction();

            try
            {
                LogImportazioneXml = "";
                LogImportazioneXml = SOLLETIX.ImportXMLToDataBase.ImportXml();

                AlertMessage.ShowDialog(
                    "ATTENZIONE!!!!\r\n" +
                    "La procedura di importazione dati è completata!\r\n" +
                    "Verificare nel file di log eventuali errori e se presenti non lavorare in Zippy Evolution ma contattare il produttore!\r\n", transaction,
                 AlertMessage.TipoAlert.Avviso, DisplayLogImportazioneDati, DisplayLogImportazioneDati);
            }
            catch (System.Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante l'importazione degli archivi XML nel database!!!\r\n" +
                                "Contattare l'assistenza e risolvere il problema:\r\n" + ex.Message, transaction,
                                                    AlertMessage.TipoAlert.Errore);
            }     
        }

        /// <summary>
        /// Returning from the viewer with DISPLAYLOGIMPORTXML makes OnActivityResult open the menu,
        /// so the log is seen before any work starts.
        /// </summary>
        public void DisplayLogImportazioneDati(object s, DialogClickEventArgs e)
        {
            Intent nuova = new Intent(this, typeof(ac_AnteprimaFileTesto));
            nuova.PutExtra("FILENAME", LogImportazioneXml);
            StartActivityForResult(nuova, DISPLAYLOGIMPORTXML);
        }

        /// <summary>
        /// Assigns a new ZEDatabase to Maganer.DB and moves the old counter files. It then starts
        /// the menu with GENERICO, so the menu's return reloads this screen's companies and last
        /// login.
        /// </summary>
        void OpenMenu()
        {
            RENRIRIA.BL.Managers.Maganer.DB = new PELLEDEX.ZEDatabase();
            MigrazioneFileContatori();
            
            Intent nuova = new Intent(this, typeof(ac_Menu));
            StartActivityForResult(nuova, GENERICO);
        }

        /// <summary>
        /// Phone number and company name typed in the recovery dialogs and read by
        /// _GenerazioneRecuperoUtenti on a worker thread.
        /// </summary>
        private String numero_telefono = "";
        private String nome_ditta = "";        
        /// <summary>
        /// Users whose default company is the selected one; filled by spinner_ItemSelected and
        /// indexed by SelezionaUtentiDefault.
        /// </summary>
        List<MeldaVia.STDT_Utenti> utenti_con_ditta_default = new List<MeldaVia.STDT_Utenti>();

        /// <summary>
        /// Return value of the last XML import, handed to the text viewer as the log file name.
        /// </summary>
        string LogImportazioneXml = "";
    }
}
