using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System.Data;

using Android.Content;
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Views;
using Android.Content.PM;
using Android.Net;

using MeldaVia;
using SOLLETIX;
using System.IO;
using System.Collections;
using System.Xml;
using Android.Preferences;
using System.Text;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Orientation and hidden-keyboard changes are declared as handled, so Android calls
    /// OnConfigurationChanged instead of recreating the activity for them, and the instance fields
    /// below survive a rotation.
    /// </summary>
    [Activity(Label = "@string/ac_login_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class ac_Trasmissioni : Activity
	{
        /// <summary>
        /// Rows of the send spinner; the KEY of the selected row becomes TipoInvioDati, and "N"
        /// means nothing is to be sent.
        /// </summary>
        List<STDO_Lista4Elenco> ListInvio = new List<STDO_Lista4Elenco>();
        /// <summary>
        /// Rows of the receive spinner, only "N" and "C"; indexed by
        /// spRicezione.SelectedItemPosition.
        /// </summary>
        List<STDO_Lista4Elenco> ListRicevi = new List<STDO_Lista4Elenco>();
        /// <summary>
        /// Configured FTP hosts shown in spIndirizzo; KEY is the host name that SetDatiTrasmissioni
        /// connects to, and check selects the public rather than the private passive-mode setting.
        /// </summary>
        List<STDO_Lista4Elenco> ListIndirizzo = new List<STDO_Lista4Elenco>();

        const int INVIO_DATI = 0;
        const int RICEZIONE_ARCHIVI = 1;
        const int CONVERT_TO_TXT = 2;

        public ProgressDialog progress_dialog;
        public int progress = 0;

        /// <summary>
        /// Full path of the last log file written by GeneraFileLogTrasmissioni; it is static and
        /// also saved in preferences by OnStop, so the log preview still finds it after a restart.
        /// </summary>
        static string NomeFileLog;
        /// <summary>
        /// Chronological text of the current run, built from WriteRowLog lines and written to disk
        /// by GeneraFileLogTrasmissioni.
        /// </summary>
        public string LogMessageTrasmissioni = "";
        /// <summary>
        /// Cleared by any failed upload in InvioDati; it gates the upload of the TrasmissioneOK.txt
        /// marker.
        /// </summary>
        public bool TrasmissioneOK = true;
        /// <summary>
        /// Set to true when reception starts and back to false on any per-file download error; the
        /// Back key and the Home button return Result.Ok to the caller only while it is true.
        /// </summary>
        public bool RicezioneOK = false;
        /// <summary>
        /// Read from configuration in OnCreate; when true both directions are fixed to "Completo"
        /// and listing runs through FindFilesDaRicevereEInviare instead of the spinner handlers.
        /// </summary>
        bool InviaRiceviContestuale = false;

        /// <summary>
        /// FTP flavour and timeout copied from configuration by SetDatiTrasmissioni and passed to
        /// the Core.ftp constructor.
        /// </summary>
        MeldaVia.Configurazioni.TipoFtp TipoFTP;
        int FTPTimeout;

        /// <summary>
        /// Attempt count for RinvioFile and for the final reconnect in InvioDati; the default 10 is
        /// replaced by the configured value in SetDatiTrasmissioni.
        /// </summary>
        int NMaxRinvioFile = 10;
        /// <summary>
        /// While true, the Back key and the Home button are swallowed so the screen stays open.
        /// </summary>
        bool InElaborazione = false;
        /// <summary>
        /// Set when at least one incasso entry is uploaded; TrasmettiFiles then runs
        /// TrasmissioneCaricaScadenze once and clears it.
        /// </summary>
        bool CaricaScadenze = false;

        /// <summary>
        /// When true nothing is sent: files are converted into the local export folder, semaphore
        /// files are written there instead of uploaded, and SetDatiTrasmissioni builds no FTP
        /// client.
        /// </summary>
        private bool SoloConversioneFile = false;
        /// <summary>
        /// Result of Core.Memory.LoadData in OnCreate; while true the spinner handlers skip their
        /// listing and OnResume queues RefreshList, which clears it.
        /// </summary>
        private bool AppLoadMemory = false;

        /// <summary>
        /// Temp XML copies of listFilesImport and listFilesExport under
        /// PublicData.FilePathTempFile; OnStop writes them, RefreshList reads them and a fresh
        /// OnCreate deletes them.
        /// </summary>
        private const string FILE_IMPORT_TEMP = "LISTFILESIMPORT_TEMP.XML";
        private const string FILE_EXPORT_TEMP = "LISTFILESEXPORT_TEMP.XML";

        //FILE EXPORT
        private bool boExportClienteNuovoInTestataDocumento = false;
        /// <summary>
        /// With this on, each conversion pass writes all its documents into the TXT file of its
        /// first document, and InvioDati uploads only the first entry of each pass.
        /// </summary>
        private bool boExportDocumentiUnicoFile = false;
        /// <summary>
        /// Passed to the export listing; entries flagged documento_eliminato are converted with
        /// ExportDocumentiEliminatiCarattere and sent in a pass of their own.
        /// </summary>
        private bool boExportDocumentiEliminati = false;
        /// <summary>
        /// Passed to listing, to the incassi conversion and to TrasmissioneCaricaScadenze, where it
        /// switches from deleting every incasso to deleting those returned by GetIncassi one by
        /// one.
        /// </summary>
        private bool boGestioneVersamenti = false;
        private bool boGestioneVersamentiExportNonVersato = false;
        /// <summary>
        /// When true, the end-of-day report question after the host choice is skipped and the
        /// reports are generated straight away.
        /// </summary>
        private bool TrasmissioneStampeObbligatorieNoDomanda = false;
        string ExportDocumentiEliminatiCarattere = "-";
        /// <summary>
        /// Progressive number passed to CreaFileIncassiTXT; TrasmettiFiles reads it without
        /// advancing the stored counter and only TrasmissioneCaricaScadenze writes it back.
        /// </summary>
        int ContatoreIncassi = 0;

        /// <summary>
        /// Cloud upload needs both this setting and a non-empty CODICE_DITTA; InvioDati sets all
        /// three fields at the start of sending.
        /// </summary>
        private bool InvioDocumentiAlCloud = false;
        private string CODICE_DITTA = "";
        private string IdentificativCloud = "";

        /// <summary>
        /// Progress dialog shared by every background step; each worker dismisses it on its exit
        /// paths.
        /// </summary>
        ProgressDialog dialog;
        DateTime dataStartTrasmissione;

        private bool RichiestaStampeFineGiornataEffettuata = false;

        /// <summary>
        /// Builds the screen, reads the export options, fills the spinners and, on a fresh start,
        /// clears the temp list files. In combined send-and-receive mode it then starts listing,
        /// asking first for a host when the two configured hosts differ. When bundle is not null,
        /// after Recreate or a process restart, the static lists are shown as they are instead of
        /// being listed again.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle bundle)
		{
            DataTable dt = new DataTable("customer");
            StringWriter textWriter = new StringWriter();
            dt.WriteXml(textWriter);
            string xmlString = textWriter.ToString();

            base.OnCreate(bundle);
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Restores global app data from preferences; a true result marks that this instance
            // runs after the process lost its memory, which RefreshList handles later.
            AppLoadMemory = Core.Memory.LoadData(prefs, this, true, false);

            // Applies the saved theme before SetContentView so the layout is inflated with it.
            PublicData.SetTheme(bundle, this);
            this.SetTheme(PublicData.mThemeId);

			SetContentView(Resource.Layout.Trasmissioni2);

			#region ORIENTAZIONE

			// Locks the screen to the orientation recorded in ApplicationStatic: a 180 degree
			// rotation maps to reverse portrait, 270 to reverse landscape, and any other rotation
			// to the plain portrait or landscape.
			if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
			{
				if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
				{
					RequestedOrientation = ScreenOrientation.ReversePortrait;
				}
				else
				{
					RequestedOrientation = ScreenOrientation.Portrait;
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
					RequestedOrientation = ScreenOrientation.Landscape;
				}
			}

			#endregion ORIENTAZIONE

			ActionBar actionBar = this.ActionBar;
			actionBar.DisplayOptions = ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowCustom;
			actionBar.SetDisplayShowHomeEnabled(true);

			// Only a fresh start resets the static FTP client and lists and drops the temp files;
			// after Recreate the bundle is not null and the lists filled before the recreate are
			// kept.
			if (bundle == null)
            {
                FTP = null;
                listFilesExport = new List<STDO_ListaElencoTrasmissioni>();
                listFilesImport = new List<STDO_ListaElencoTrasmissioni>();

                if (File.Exists(PublicData.FilePathTempFile + FILE_IMPORT_TEMP))
                {
                    File.Delete(PublicData.FilePathTempFile + FILE_IMPORT_TEMP);
                }
                if (File.Exists(PublicData.FilePathTempFile + FILE_EXPORT_TEMP))
                {
                    File.Delete(PublicData.FilePathTempFile + FILE_EXPORT_TEMP);
                }
            }

            Title = "Trasmissioni";
			// The subtitle shows the configured FTP type.
			actionBar.Subtitle = MeldaVia.Configurazioni.getTIPOFTP(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)).ToString();

            // These options are read once per activity instance, so a configuration change takes
            // effect the next time the screen is created.
            boExportClienteNuovoInTestataDocumento = MeldaVia.Configurazioni.getFILETXTCLIENTENUOVO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            boExportDocumentiUnicoFile = MeldaVia.Configurazioni.getFILEUNICODOCUMENTI(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            boExportDocumentiEliminati = MeldaVia.Configurazioni.getINVIODOCUMENTIELIMINATI(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            boGestioneVersamenti = Configurazioni.getGestioneVersamentoIncassi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            boGestioneVersamentiExportNonVersato = Configurazioni.getExportVersamentoIncassiNonIncassati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            TrasmissioneStampeObbligatorieNoDomanda = Configurazioni.getTrasmissioneStampeObbligatorieNoDomanda(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            ExportDocumentiEliminatiCarattere = Configurazioni.getINVIODOCUMENTIELIMINATICARATTERE(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // Must run before the host comparison below, since it fills ListIndirizzo.
            CaricaComboBox();

            CheckBox chkSoloConversioneDati = FindViewById<CheckBox>(Resource.Id.chkSoloConversioneDati);
            // Configuration can lock the conversion-only checkbox so the user cannot choose it.
            if (Configurazioni.getDisableSoloConversione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
            {
                chkSoloConversioneDati.Enabled = false;
            }
            else
            {
                chkSoloConversioneDati.Enabled = true;
            }

            // The combined mode is read again here for the panels and listing; CaricaComboBox has
            // already locked the spinners from the same setting.
            InviaRiceviContestuale = MeldaVia.Configurazioni.getFTPInviaRicevi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool boIndirizziHostDiversi = false;
            // Two hosts count as different only if their trimmed KEYs differ; with keys "a" and "a
            // " no host question is asked and listing starts at once.
            if (InviaRiceviContestuale && ListIndirizzo.Count > 1 && ListIndirizzo[0].KEY.Trim() != ListIndirizzo[1].KEY.Trim())
            {
                boIndirizziHostDiversi = true;
            }

            // Outside combined mode both file panels stay hidden until a spinner selection other
            // than "N" shows them.
            if (!InviaRiceviContestuale)
            {
                FindViewById<LinearLayout>(Resource.Id.llFilesDaRicevere).Visibility = ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.llFilesDaInviare).Visibility = ViewStates.Gone;
            }

            // Fresh start in combined mode: panels shown and host spinner locked, then listing
            // starts at once or after the choice handled by ConfermaSelezioneHost.
            if (bundle == null && InviaRiceviContestuale)
            {
                FindViewById<LinearLayout>(Resource.Id.llFilesDaInviare).Visibility = ViewStates.Visible;
                FindViewById<LinearLayout>(Resource.Id.llFilesDaRicevere).Visibility = ViewStates.Visible;
                FindViewById<Spinner>(Resource.Id.spIndirizzo).Enabled = false;

                if (!boIndirizziHostDiversi)
                {
                    InviaRiceviContestualeStart();
                }
                else
                {
                    FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Seleziona se utilizzare host pubblico o host privato", ft, AlertMessage.TipoAlert.Option, ConfermaSelezioneHost, null, ListIndirizzo.Select(se => se.Descrizione).ToArray());
                }
            }
            else
            {
                // Reached after Recreate or outside combined mode: the static lists are rendered
                // as numbered lines, import entries by nomeTXT and export entries by descrizione,
                // and the done columns are cleared.
                try
                {
                    TextView FilesDaRicevere = FindViewById<TextView>(Resource.Id.txtFilesDaRicevere);
                    string testo = "";
                    for (int i = 0; i < listFilesImport.Count; i++)
                    {
                        // For two pending files "a.txt" and "b.xml" this yields "1.a.txt" and
                        // "2.b.xml" on separate lines.
                        testo = testo + (i + 1).ToString() + "." + listFilesImport[i].nomeTXT + "\r\n";
                    }
                    FilesDaRicevere.Text = testo;

                    TextView FilesRicevuti = FindViewById<TextView>(Resource.Id.txtFilesRicevuti);
                    FilesRicevuti.Text = "";

                    TextView FilesDaInviare = FindViewById<TextView>(Resource.Id.txtFilesDaInviare);
                    testo = "";
                    for (int i = 0; i < listFilesExport.Count; i++)
                    {
                        testo = testo + (i + 1).ToString() + "." + listFilesExport[i].descrizione + "\r\n";
                    }
                    FilesDaInviare.Text = testo;

                    TextView FilesInviati = FindViewById<TextView>(Resource.Id.txtFilesInviati);
                    FilesInviati.Text = "";
                }
                catch (Exception ex)
                {
                    FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Errore durante il caricamento dei files: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
                }
            }

            // Mirrors the checkbox into SoloConversioneFile now and on every later change.
            if (chkSoloConversioneDati != null)
            {
                SoloConversioneFile = chkSoloConversioneDati.Checked;
                chkSoloConversioneDati.CheckedChange += FlagSoloConversioneDati_CheckedChange;
            }
            // After Recreate in combined mode the host choice and the conversion-only option stay
            // locked and conversion-only stays off, as InviaRiceviContestualeStart left them.
            if (bundle != null && InviaRiceviContestuale)
            {
                FindViewById<Spinner>(Resource.Id.spIndirizzo).Enabled = false;
                if (chkSoloConversioneDati != null)
                {
                    chkSoloConversioneDati.Enabled = false;
                    SoloConversioneFile = false;
                }
            }

            // License verification runs as a background task only when a network is available; its
            // outcome is not awaited here.
            if (PublicData.ISConnect((ConnectivityManager)GetSystemService(Context.ConnectivityService)))
            {
                Task.Factory.StartNew(() => { PublicData.VerificaLicenza(this, this.PackageManager.GetApplicationInfo(this.PackageName, 0), (ConnectivityManager)GetSystemService(Context.ConnectivityService), this.FragmentManager.BeginTransaction(), false); });
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // The screen orientation is locked above. Every handled change reaches the base
            // class, as Android requires.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// When the app was restored from preferences, the lists are reloaded off the UI thread
        /// because RefreshList waits for PublicData.OnLoadDati.
        /// </summary>
        protected override void OnResume()
        {
            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] RESUME ACTIVITY");
            base.OnResume();

            if (AppLoadMemory)
                ThreadPool.QueueUserWorkItem(o => RefreshList());
        }

        /// <summary>
        /// Restores the screen after a process restart: waits until PublicData.OnLoadDati clears,
        /// reloads both lists from the temp XML files written by OnStop, then on the UI thread
        /// rebuilds settings, panels, log text and menu state from preferences. If the preferences
        /// say a run was in progress, the user is warned that it stopped and must be repeated.
        /// </summary>
        private void RefreshList()
        {
            // Spins on this pool thread until the global data load has finished.
            while (PublicData.OnLoadDati)
            {
            }

            FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            var settings = PreferenceManager.GetDefaultSharedPreferences(this);
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] RESFRESH LIST AFTER RESUME ACTIVITY");
            try
            {
                bool InTrasmissione = false;
                string XmlListaImport = PublicData.FilePathTempFile + FILE_IMPORT_TEMP;
                // A missing temp file leaves the corresponding list as it is.
                if (File.Exists(XmlListaImport))
                {
                    Func_Serializer.ListFromXML(ref listFilesImport, XmlListaImport);
                }

                XmlListaImport = PublicData.FilePathTempFile + FILE_EXPORT_TEMP;
                if (File.Exists(XmlListaImport))
                {
                    Func_Serializer.ListFromXML(ref listFilesExport, XmlListaImport);
                }

                // SetDatiTrasmissioni runs here to rebuild the static connection settings and FTP
                // client, which a new process starts without.
                RunOnUiThread(() => {
                    SetDatiTrasmissioni();

                    LinearLayout llFilesDaRicevere = FindViewById<LinearLayout>(Resource.Id.llFilesDaRicevere);
                    // Each panel is shown only when its list has entries.
                    if (listFilesImport.Count > 0)
                    {
                        llFilesDaRicevere.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        llFilesDaRicevere.Visibility = ViewStates.Gone;
                    }

                    LinearLayout llFilesDaInviare = FindViewById<LinearLayout>(Resource.Id.llFilesDaInviare);
                    if (listFilesExport.Count > 0)
                    {
                        llFilesDaInviare.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        llFilesDaInviare.Visibility = ViewStates.Gone;
                    }

                    UpdateTextViewRicezione();
                    UpdateTextViewInvio();

                    // Values saved by OnStop; the stored run flag decides whether the first menu
                    // item is visible.
                    tvTrasmissioni.Text = settings.GetString("tvTrasmissioni", "");
                    NomeFileLog = settings.GetString("NomeFileLog", "");
                    LogMessageTrasmissioni = settings.GetString("LogMessageTrasmissioni", "");
                    InTrasmissione = settings.GetBoolean("InTrasmissione", false);

                    MyMenu.GetItem(0).SetVisible(InTrasmissione);
                });

                // From here on the spinner handlers list files again on selection.
                AppLoadMemory = false;

                //Avviso se la trasmissione era in corso quando il S/O ha rilasciato la memoria dell'app
                if (settings.GetBoolean("InTrasmissione", false))
                {
                    AlertMessage.ShowDialog("Attenzione!!!\r\n" +
                        "Il S/O ha eliminato la memoria dell'app.\r\n" +
                        "Se stavi trasmettendo questa si è bloccata e quindi devi rieffettuare la trasmissione", ft, AlertMessage.TipoAlert.Avviso);
                }
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        protected override Dialog OnCreateDialog(int id)
        {
            return progress_dialog;
        }

        /// <summary>
        /// Callback of the host choice dialog; AlertMessage.OptionSelect holds the chosen index
        /// into ListIndirizzo, and a negative value means no choice, in which case nothing starts.
        /// </summary>
        private void ConfermaSelezioneHost(object s, DialogClickEventArgs e)
        {
            int op = AlertMessage.OptionSelect;
            if (op >= 0)
            {
                FindViewById<Spinner>(Resource.Id.spIndirizzo).SetSelection(op);

                // With no end-of-day reports configured, listing starts straight away; otherwise
                // the reports are generated directly or after a yes/no question, and both answers
                // end in InviaRiceviContestualeStart.
                if (PublicData.List_ReportFineGiornata.Count == 0)
                {
                    InviaRiceviContestualeStart();
                    return;
                }

                if (TrasmissioneStampeObbligatorieNoDomanda)
                {
                    GeneraStampeFineGiornata(null, null);
                    return;
                }

                FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Vuoi generare le stampe obbligatorie di fine giornata?", ft, AlertMessage.TipoAlert.Domanda, GeneraStampeFineGiornata, NonGeneraStampeFineGiornata);
            }
        }

        /// <summary>
        /// Shows the progress dialog, turns conversion-only off and locks it, since combined
        /// listing needs the server, and lists both directions on a pool thread;
        /// FindFilesDaRicevereEInviare dismisses the dialog and recreates the activity.
        /// </summary>
        private void InviaRiceviContestualeStart()
        {
            CheckBox chkSoloConversioneDati = FindViewById<CheckBox>(Resource.Id.chkSoloConversioneDati);

            dialog = ProgressDialog.Show(this, "", "Caricamento dei files da ricevere e inviare in corso...", true);

            if (chkSoloConversioneDati != null)
            {
                chkSoloConversioneDati.Enabled = false;
                SoloConversioneFile = false;
            }

            ThreadPool.QueueUserWorkItem(o => FindFilesDaRicevereEInviare());
        }

        /// <summary>
        /// Conversion-only mode does not receive, so checking the box moves the receive spinner to
        /// row 0 ("N") and locks it; if the row changes, the selection handler clears the import
        /// list.
        /// </summary>
        private void FlagSoloConversioneDati_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox chkSoloConversioneDati = (CheckBox)sender;
            SoloConversioneFile = chkSoloConversioneDati.Checked;

            if (SoloConversioneFile)
            {
                Spinner spRicezioneFile = FindViewById<Spinner>(Resource.Id.spRicezione);
                spRicezioneFile.SetSelection(0);
                spRicezioneFile.Enabled = false;
            }
            else
            {
                FindViewById<Spinner>(Resource.Id.spRicezione).Enabled = true;
            }
        }

        /// <summary>
        /// Back is swallowed while InElaborazione is set; otherwise the result code is set before
        /// the base class closes the activity, so the caller learns whether reception succeeded.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                if (InElaborazione)
                    return true;

                if (RicezioneOK)
                    SetResult(Result.Ok);
                else
                    SetResult(Result.Canceled);

            }

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Fills the three spinners from ListInvio, ListRicevi and the configured hosts. In
        /// combined mode both direction spinners are fixed on "Completo" and locked with no
        /// selection handlers; otherwise the handlers that drive listing are attached.
        /// </summary>
        private void CaricaComboBox()
        {
            try
            {
                ListInvio.Add(new STDO_Lista4Elenco() { Descrizione = "-- Nessuno --", KEY = "N" });
                ListInvio.Add(new STDO_Lista4Elenco() { Descrizione = "Completo", KEY = "C" });
                ListInvio.Add(new STDO_Lista4Elenco() { Descrizione = "Documenti", KEY = "D" });
                ListInvio.Add(new STDO_Lista4Elenco() { Descrizione = "Incassi", KEY = "I" });
                ListInvio.Add(new STDO_Lista4Elenco() { Descrizione = "Solo Ordini", KEY = "O" });
                ListInvio.Add(new STDO_Lista4Elenco() { Descrizione = "Solo Anagrafiche", KEY = "A" });

                List<string> listInvio = ListInvio.Select(se => se.Descrizione).ToList();

                Spinner spInvio = FindViewById<Spinner>(Resource.Id.spInvio);
                ArrayAdapter<String> adapterInvio = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleSpinnerItem, listInvio);
                adapterInvio.SetDropDownViewResource(Resource.Layout.SpinnerRow);
                spInvio.Adapter = adapterInvio;

                ListRicevi.Add(new STDO_Lista4Elenco() { Descrizione = "-- Nessuno --", KEY = "N" });
                ListRicevi.Add(new STDO_Lista4Elenco() { Descrizione = "Completo", KEY = "C" });

                listInvio = new List<string>();
                listInvio = ListRicevi.Select(se => se.Descrizione).ToList();

                Spinner spRicezione = FindViewById<Spinner>(Resource.Id.spRicezione);
                adapterInvio = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleSpinnerItem, listInvio);
                adapterInvio.SetDropDownViewResource(Resource.Layout.SpinnerRow);
                spRicezione.Adapter = adapterInvio;

                // The host list comes from configuration and replaces the empty list created with
                // the field.
                ListIndirizzo = Configurazioni.getHostLista(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                listInvio = new List<string>();
                listInvio = ListIndirizzo.Select(se => se.Descrizione).ToList();

                Spinner spIndirizzo = FindViewById<Spinner>(Resource.Id.spIndirizzo);
                adapterInvio = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleSpinnerItem, listInvio);
                adapterInvio.SetDropDownViewResource(Resource.Layout.SpinnerRow);
                spIndirizzo.Adapter = adapterInvio;

                if (Configurazioni.getFTPInviaRicevi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
                {
                    // FindIndex on ListInvio returns 1 for "C", which is also the "Completo" row
                    // of ListRicevi, so the same index serves both spinners.
                    spInvio.SetSelection(ListInvio.FindIndex(fi => fi.KEY == "C"));
                    spRicezione.SetSelection(ListInvio.FindIndex(fi => fi.KEY == "C"));
                    spInvio.Enabled = false;
                    spRicezione.Enabled = false;
                }
                else
                {
                    // Handlers are attached after the adapters are set.
                    spRicezione.ItemSelected += spRicezione_ItemSelected;
                    spInvio.ItemSelected += spInvio_ItemSelected;
                }
            }
            catch (Exception ex)
            {
                FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante l'inizializzazione delle liste: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Clears the import list, stores the chosen KEY in the static TipoRicezioneDati and, for
        /// any choice but "N", lists server files on a pool thread through FindFilesDaRicevere; "N"
        /// clears and hides the panel. Nothing is listed while AppLoadMemory is set.
        /// </summary>
        private void spRicezione_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            listFilesImport = new List<STDO_ListaElencoTrasmissioni>();

            Spinner spinner = (Spinner)sender;
            TipoRicezioneDati = ListRicevi[spinner.SelectedItemPosition].KEY;

            LinearLayout llFilesDaRicevere = FindViewById<LinearLayout>(Resource.Id.llFilesDaRicevere);
            if (!AppLoadMemory)
            {
                if (TipoRicezioneDati.Trim().ToUpper() != "N")
                {
                    llFilesDaRicevere.Visibility = ViewStates.Visible;
                    dialog = ProgressDialog.Show(this, "", "Caricamento dei files da ricevere in corso...", true);
                    ThreadPool.QueueUserWorkItem(o => FindFilesDaRicevere());
                }
                else
                {
                    FindViewById<TextView>(Resource.Id.txtFilesDaRicevere).Text = "";
                    FindViewById<TextView>(Resource.Id.txtFilesRicevuti).Text = "";
                    llFilesDaRicevere.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Shows the send panel and the progress dialog and lists local files to send on a pool
        /// thread; FindFilesDaInviare dismisses the dialog.
        /// </summary>
        private void CaricaFilesDaInviare()
        {
            FindViewById<LinearLayout>(Resource.Id.llFilesDaInviare).Visibility = ViewStates.Visible;
            dialog = ProgressDialog.Show(this, "", "Caricamento dei files da inviare in corso...", true);
            ThreadPool.QueueUserWorkItem(o => FindFilesDaInviare());
        }

        /// <summary>
        /// Send-side twin of the receive handler with one more step: if end-of-day reports are
        /// configured the user is first asked whether to generate them, and both answers continue
        /// to CaricaFilesDaInviare.
        /// </summary>
        private void spInvio_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            listFilesExport = new List<STDO_ListaElencoTrasmissioni>();

            Spinner spinner = (Spinner)sender;
            TipoInvioDati = ListInvio[spinner.SelectedItemPosition].KEY;

            LinearLayout llFilesDaInviare = FindViewById<LinearLayout>(Resource.Id.llFilesDaInviare);

            if (!AppLoadMemory)
            {
                if (TipoInvioDati.Trim().ToUpper() != "N")
                {
                    if (PublicData.List_ReportFineGiornata.Count == 0)
                    {
                        CaricaFilesDaInviare();
                        return;
                    }

                    FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Vuoi generare le stampe obbligatorie di fine giornata?", ft, AlertMessage.TipoAlert.Domanda, GeneraStampeFineGiornata, NonGeneraStampeFineGiornata);
                }
                else
                {
                    FindViewById<TextView>(Resource.Id.txtFilesDaInviare).Text = "";
                    FindViewById<TextView>(Resource.Id.txtFilesInviati).Text = "";
                    llFilesDaInviare.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Yes-answer of the report question; generation waits for each print to finish, so it runs
        /// on a pool thread behind the progress dialog.
        /// </summary>
        private void GeneraStampeFineGiornata(object s, DialogClickEventArgs e)
        {
            RichiestaStampeFineGiornataEffettuata = true;
            dialog = ProgressDialog.Show(this, "", "Generazione files delle stampe fine giornata in corso...", true);
            ThreadPool.QueueUserWorkItem(o => GenerazioneStampeFineGiornata());
        }

        /// <summary>
        /// Prints each configured end-of-day report, merges the resulting PDFs into one file and
        /// the TXT outputs into another, and sends each merged file through Stampe. On success it
        /// continues on the UI thread with the listing for the current mode; on any error it shows
        /// the message and returns, so no listing follows.
        /// </summary>
        private void GenerazioneStampeFineGiornata()
        {
            try
            {
                List<Core.Report.STDO_Report> report_list = Core.Report.getReport();

                List<string> result_report = new List<string>();

                foreach (STDT_ReportFineGiornata report_fine_giornata in PublicData.List_ReportFineGiornata)
                {
                    // A configured report is matched on both CODICE and personalizzato; one with
                    // no match in the report catalogue is skipped without a message.
                    Core.Report.STDO_Report report = report_list.Where(f => f.CODICE == report_fine_giornata.CODICE && f.personalizzato == report_fine_giornata.personalizzato).FirstOrDefault();
                    if (report != null)
                    {
                        // One copy, and the static completion, error and grouping state of
                        // Core.Report is reset before each print so the previous report does not
                        // carry over.
                        report.NumeroCopie = 1;
                        Core.Report.StampaFinish = false;
                        Core.Report.IdRaggruppamentoIncassi = -1;
                        Core.Report.EseguiStampa(this, report, false, false, true);
                        // Busy-waits on this pool thread until EseguiStampa signals completion
                        // through StampaFinish.
                        do { } while (!Core.Report.StampaFinish);
                        // A report that fails only because it has no data is not treated as an
                        // error; its result path is still collected and later dropped if no file
                        // exists there.
                        if (Core.Report.ErroreStampaReport && !Core.Report.MessaggioErroreStampaReport.ToLower().Contains("non sono stati trovati dati da stampare"))
                        {
                            throw new Exception("Errore durante la stampa del report di fine giornata " + report.CODICE + " : " + Core.Report.MessaggioErroreStampaReport);
                        }

                        result_report.Add(Core.Report.FileStampaResult);
                    }
                }

                // Result paths are split by extension, case-insensitively; paths whose file does
                // not exist or whose extension is neither PDF nor TXT are ignored.
                if (result_report.Count > 0)
                {
                    ArrayList arrayPdf = new ArrayList();
                    ArrayList arrayTxt = new ArrayList();

                    foreach (string file in result_report)
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Exists)
                        {
                            if (fi.Extension.Trim().ToUpper() == ".PDF") { arrayPdf.Add(file); }
                            if (fi.Extension.Trim().ToUpper() == ".TXT") { arrayTxt.Add(file); }
                        }
                    }

                    if (arrayPdf.Count > 0)
                    {
                        // The name carries a timestamp down to hundredths of a second, in the form
                        // report-fine-giornata-yyyyMMdd_HHmmssff.pdf inside the stampe result
                        // folder.
                        string outputFile = Path.Combine(PublicData.getPathStampeResult(), "report-fine-giornata-" + DateTime.Now.ToString("yyyyMMdd_HHmmssff") + ".pdf");
                        ZE_Pdf.Pdf.ConcatPdfFile(arrayPdf, outputFile);

                        Stampe _stampe = new Stampe();

                        _stampe._activity = this;
                        _stampe.dialog = dialog;

                        // Stampe keeps its job in static fields, so they are reset and loaded with
                        // only the merged file and one copy before printing.
                        Stampe._ListPuntiFirmaDocumentiAccodati = new List<Stampe.PUNTI_FIRMA_DOCUMENTIACCODATI>();
                        Stampe._FileStampaResult = new Dictionary<string, int>();
                        Stampe._FileStampaResult.Add(outputFile, 1);
                        Stampe.FlagMail = false;
                        Stampe.StampeGeneriche = true;

                        bool esitoRitornoStampa = false;
                        _stampe.StampaFileMetodo(out esitoRitornoStampa, true);
                    }

                    if (arrayTxt.Count > 0)
                    {
                        string fileTXT = Path.Combine(PublicData.getPathStampeResult(), "report-fine-giornata-" + DateTime.Now.ToString("yyyyMMdd_HHmmssff") + ".txt");

                        // Appends every TXT result, line by line in list order, into one new file.
                        using (StreamWriter w = File.AppendText(fileTXT))
                        {
                            foreach (Object testoTmp in arrayTxt)
                            {
                                using (StreamReader tw = File.OpenText(testoTmp.ToString()))
                                {
                                    String line;
                                    while ((line = tw.ReadLine()) != null)
                                    {
                                        w.WriteLine(line);
                                    }
                                    tw.Close();
                                }
                            }
                            w.Flush();
                            w.Close();
                        }

                        Stampe _stampe = new Stampe();

                        _stampe._activity = this;
                        _stampe.dialog = dialog;

                        Stampe._ListPuntiFirmaDocumentiAccodati = new List<Stampe.PUNTI_FIRMA_DOCUMENTIACCODATI>();
                        Stampe._FileStampaResult = new Dictionary<string, int>();
                        Stampe._FileStampaResult.Add(fileTXT, 1);
                        Stampe.FlagMail = false;
                        Stampe.StampeGeneriche = true;

                        bool esitoRitornoStampa = false;
                        _stampe.StampaFileMetodo(out esitoRitornoStampa, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error path dismisses the dialog and returns without listing files.
                dialog.Dismiss();
                FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la generazione dei files di stampa di fine giornata: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
                return;
            }

            dialog.Dismiss();
            // Listing touches views and starts new work, so it is posted to the UI thread; which
            // listing runs depends on the combined mode.
            RunOnUiThread(() => {
                if (!InviaRiceviContestuale)
                {
                    CaricaFilesDaInviare();
                }
                else
                {
                    InviaRiceviContestualeStart();
                }
            });
        }

        /// <summary>
        /// No-answer of the report question: goes straight to the listing for the current mode.
        /// </summary>
        private void NonGeneraStampeFineGiornata(object s, DialogClickEventArgs e)
        {
            RichiestaStampeFineGiornataEffettuata = true;
            if (!InviaRiceviContestuale)
            {
                CaricaFilesDaInviare();
            }
            else
            {
                InviaRiceviContestualeStart();
            }
        }

        /// <summary>
        /// Keeps the inflated menu in MyMenu, which other methods use to toggle the first item.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.menu_Trasmissioni, menu);
            MyMenu = menu;
            return true;
        }

        IMenu MyMenu;
        /// <summary>
        /// Hides the first item on every prepare and hides the second one in combined mode, where
        /// the spinners are locked.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            MyMenu.GetItem(0).SetVisible(false);
            if (Configurazioni.getFTPInviaRicevi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
            {
                MyMenu.GetItem(1).SetVisible(false);
            }
            else
            {
                MyMenu.GetItem(1).SetVisible(true);
            }

            return true;
        }

        /// <summary>
        /// Run, clear, log preview and Home actions; every case returns true, so no item reaches
        /// the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			switch (item.ItemId)
			{
				case Resource.Id.mnuTrasmisisonEsegui:
					// A run needs at least one listed file in either direction.
					if (listFilesExport.Count == 0 && listFilesImport.Count == 0)
					{
						FragmentTransaction ft = this.FragmentManager.BeginTransaction();
						AlertMessage.ShowDialog("Devi selezionare almeno o ricezione o invio dati.\r\nSe non ci sono files da ricevere o da inviare ritorna dopo aver emesso dei documenti da inviare o ricontrolla se ci sono files da ricevere più tardi.", ft, AlertMessage.TipoAlert.Errore,
                            OpenDialogFolder, OpenDialogFolder);
                    }
                    else
					{
                        // Starts TrasmettiFiles on a pool thread behind the progress dialog; the
                        // first menu item is shown only when log files are generated, and OnStop
                        // stores its visibility as the run-in-progress flag.
                        CaricaScadenze = false;
                        dialog = ProgressDialog.Show(this, "", "Trasmissione in corso...", true);
                        if (GeneraFileLog)
                        {
                            MyMenu.GetItem(0).SetVisible(true);
                        }
                        ThreadPool.QueueUserWorkItem(o => TrasmettiFiles());
                    }
					return true;

				case Resource.Id.mnuTrasmisisonePulisci:
					Spinner spInvio = FindViewById<Spinner>(Resource.Id.spInvio);
					Spinner spRicezione = FindViewById<Spinner>(Resource.Id.spRicezione);

					FindViewById<TextView>(Resource.Id.txtLogTrasmissioni).Text = "";
					// Outside combined mode, moving both spinners to row 0 ("N") fires their
					// handlers, which empty the lists and hide the panels.
					spInvio.SetSelection(0);
					spRicezione.SetSelection(0);

                    MyMenu.GetItem(0).SetVisible(false);
                    return true;

                case Resource.Id.mnuLogTrasmissione:
                    AnteprimaFileLog();
                    return true;

                // Same result logic as the Back key, then the screen closes.
                case Android.Resource.Id.Home:
                    if (InElaborazione)
                        return true;

                    if (RicezioneOK)
                        SetResult(Result.Ok);
                    else
                        SetResult(Result.Canceled);
                    Finish();

					return true;

                default:
					return true;
			}
		}

        /// <summary>
        /// Only the theme ids go into the bundle; the lists survive through static fields and the
        /// temp files written by OnStop.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);

            PublicData.mThemeId = savedInstanceState.GetInt("theme");
            PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Persists everything RefreshList needs after the process is killed: global data through
        /// Core.Memory, the log view text, log file name, log text and run flag in preferences, and
        /// both lists as temp XML. Empty lists are not written.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            Core.Memory.SaveData(prefs, true, this);

            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            // save your data members to the ISharedPreferences editor
            var editor = prefs.Edit();
            editor.PutString("tvTrasmissioni", tvTrasmissioni.Text.ToString());
            editor.PutString("NomeFileLog", NomeFileLog);
            editor.PutString("LogMessageTrasmissioni", LogMessageTrasmissioni);
            // The visibility of the first menu item is stored as InTrasmissione.
            if (MyMenu.GetItem(0).IsVisible)
            {
                editor.PutBoolean("InTrasmissione", true);
            }
            else
            {
                editor.PutBoolean("InTrasmissione", false);
            }
            // Commit writes synchronously, so the values are on disk before the method returns.
            editor.Commit();

            //Salvataggio delle liste su file per riaperura activity dopo memoria rilasciata da S/O 
            if (listFilesImport != null && listFilesImport.Count > 0)
            {
                string XmlListaImport = PublicData.FilePathTempFile + FILE_IMPORT_TEMP;
                Func_Serializer.ListToXML(ref listFilesImport, XmlListaImport);
            }
            if (listFilesExport != null && listFilesExport.Count > 0)
            {
                string XmlListaEsport = PublicData.FilePathTempFile + FILE_EXPORT_TEMP;
                Func_Serializer.ListToXML(ref listFilesExport, XmlListaEsport);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        /// <summary>
        /// Combined listing on a pool thread: one connection lists the server import folder, then
        /// the local files to send, after which the activity is recreated to show the result. Each
        /// failing step writes its error to the log view, closes the connection and dismisses the
        /// dialog before returning.
        /// </summary>
        private void FindFilesDaRicevereEInviare()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            // SetDatiTrasmissioni clears TipoRicezioneDati and TipoInvioDati, so both are read
            // back from the spinners below.
            if (!SetDatiTrasmissioni())
            {
                dialog.Dismiss();
                return;
            }

            if (!Connessione())
            {
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                Spinner spRicezione = FindViewById<Spinner>(Resource.Id.spRicezione);
                TipoRicezioneDati = ListRicevi[spRicezione.SelectedItemPosition].KEY;
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                if (!SetFilesDaRicevere())
                {
                    if (FTP.IsConnect())
                        FTP.Close();
                    dialog.Dismiss();
                    return;
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                Spinner spInvio = FindViewById<Spinner>(Resource.Id.spInvio);
                TipoInvioDati = ListInvio[spInvio.SelectedItemPosition].KEY;
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                // Moves to the parent of DirImport before SetFilesDaInviare changes into
                // DirExport.
                FTP.ChangeDirectory("..");
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + "Errore durante la connessione alla cartella home:" + ex.Message + "\r\n"; });
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                RichiestaStampeFineGiornataEffettuata = false;
                if (!SetFilesDaInviare())
                {
                    if (FTP.IsConnect())
                        FTP.Close();
                    dialog.Dismiss();
                    return;
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                FTP.ChangeDirectory("..");
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + "Errore durante la connessione alla cartella home:" + ex.Message + "\r\n"; });
            }
            finally
            {
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
            }

            // The connection is already closed here; only the rendering of both lists is left.
            try
            {
                TextView FilesDaRicevere = FindViewById<TextView>(Resource.Id.txtFilesDaRicevere);
                string testo = "";
                for (int i = 0; i < listFilesImport.Count; i++)
                {
                    testo = testo + (i + 1).ToString() + "." + listFilesImport[i].nomeTXT + "\r\n";
                }
                string testoDaRicevere = testo;
                RunOnUiThread(() => { FilesDaRicevere.Text = testoDaRicevere; });

                TextView FilesRicevuti = FindViewById<TextView>(Resource.Id.txtFilesRicevuti);
                RunOnUiThread(() => { FilesRicevuti.Text = ""; });

                TextView FilesDaInviare = FindViewById<TextView>(Resource.Id.txtFilesDaInviare);
                testo = "";
                for (int i = 0; i < listFilesExport.Count; i++)
                {
                    testo = testo + (i + 1).ToString() + "." + listFilesExport[i].descrizione + "\r\n";
                }
                // The lambda captures testo, which is not changed after this point, so the view
                // gets the export text.
                RunOnUiThread(() => { FilesDaInviare.Text = testo; });

                TextView FilesInviati = FindViewById<TextView>(Resource.Id.txtFilesInviati);
                RunOnUiThread(() => { FilesInviati.Text = ""; });
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
            }
            finally
            {
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                // Recreate hands a bundle to OnCreate, which then keeps and shows the static lists
                // instead of starting over.
                RunOnUiThread(() => { Recreate(); });
            }
        }

        /// <summary>
        /// Lists the server import folder into listFilesImport and renders it; the connection is
        /// opened and closed within the call.
        /// </summary>
        private void FindFilesDaRicevere()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            // SetDatiTrasmissioni clears both direction keys, so the values chosen through the
            // spinners are saved here and put back afterwards.
            string tipoInvio = TipoInvioDati;
            string tipoRicezione = TipoRicezioneDati;
            if (!SetDatiTrasmissioni())
            {
                dialog.Dismiss();
                return;
            }
            TipoInvioDati = tipoInvio;
            TipoRicezioneDati = tipoRicezione;

            if (!Connessione())
            {
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                if (!SetFilesDaRicevere())
                {
                    if (FTP.IsConnect())
                        FTP.Close();
                    dialog.Dismiss();
                    return;
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                TextView FilesDaRicevere = FindViewById<TextView>(Resource.Id.txtFilesDaRicevere);
                string testo = "";
                for (int i = 0; i < listFilesImport.Count; i++)
                {
                    testo = testo + (i + 1).ToString() + "." + listFilesImport[i].nomeTXT + "\r\n";
                }
                RunOnUiThread(() => { FilesDaRicevere.Text = testo; });

                TextView FilesRicevuti = FindViewById<TextView>(Resource.Id.txtFilesRicevuti);
                RunOnUiThread(() => { FilesRicevuti.Text = ""; });
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
            }
            finally
            {
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
            }
        }

        /// <summary>
        /// Builds listFilesExport from local data for TipoInvioDati. In conversion-only mode no
        /// connection is made and no FTP call happens; otherwise the connection only checks
        /// DirExport and is closed at the end.
        /// </summary>
        private void FindFilesDaInviare()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            // The checkbox is read again because the user may have toggled it after the spinner
            // selection.
            CheckBox chkSoloConversioneDati = FindViewById<CheckBox>(Resource.Id.chkSoloConversioneDati);
            if (chkSoloConversioneDati != null)
            {
                SoloConversioneFile = chkSoloConversioneDati.Checked;
            }

            string tipoInvio = TipoInvioDati;
            if (!SetDatiTrasmissioni())
            {
                dialog.Dismiss();
                return;
            }
            TipoInvioDati = tipoInvio;

            // Conversion-only skips the connection, and SetDatiTrasmissioni does not rebuild the
            // FTP client in that mode, which is why the FTP calls below are guarded too.
            if (!SoloConversioneFile && !Connessione())
            {
                if (FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            RichiestaStampeFineGiornataEffettuata = false;
            if (!SetFilesDaInviare())
            {
                if (!SoloConversioneFile && FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
                return;
            }

            try
            {
                TextView FilesDaInviare = FindViewById<TextView>(Resource.Id.txtFilesDaInviare);
                string testo = "";
                for (int i = 0; i < listFilesExport.Count; i++)
                {
                    testo = testo + (i + 1).ToString() + "." + listFilesExport[i].descrizione + "\r\n";
                }
                RunOnUiThread(() => { FilesDaInviare.Text = testo; });

                TextView FilesInviati = FindViewById<TextView>(Resource.Id.txtFilesInviati);
                RunOnUiThread(() => { FilesInviati.Text = ""; });
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = tvTrasmissioni.Text + ex.Message + "\r\n"; });
            }
            finally
            {
                if (!SoloConversioneFile && FTP.IsConnect())
                    FTP.Close();
                dialog.Dismiss();
            }
        }

        private void AddTextView(LinearLayout layout, String testo)
        {
            this.RunOnUiThread(() => {
                TextView textview = new TextView(this);
                textview.Text = testo;
                textview.SetTextAppearance(this, Resource.Style.ItemSpinnerElement);
                textview.SetSingleLine(true);
                LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
                textview.LayoutParameters = lp;
                layout.AddView(textview);
            });
        }

        /// <summary>
        /// Prefixes the text with the time to hundredths, as in "[14:05:09:37] text", echoes it to
        /// the console and returns it with a CRLF, ready to append to LogMessageTrasmissioni.
        /// </summary>
        private string WriteRowLog(string testo)
        {
            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] " + testo);
            return "[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] " + testo + "\r\n";
        }

        /// <summary>
        /// Runs one transmission on a pool thread with the lists and static settings left by the
        /// last listing: connect, optionally generate a global return document, convert to TXT,
        /// upload, download, close, then reload schedules when incassi were sent. The "Connessione
        /// al server caduta" exception from either direction ends the run early after the schedule
        /// reload. Each exit writes the log file and dismisses the dialog.
        /// </summary>
        private void TrasmettiFiles()
        {
            // Cleared so the log preview cannot open a previous run's file until this run writes
            // its own.
            NomeFileLog = "";
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            CheckBox chkSoloConversioneDati = FindViewById<CheckBox>(Resource.Id.chkSoloConversioneDati);
            if (chkSoloConversioneDati != null)
            {
                SoloConversioneFile = chkSoloConversioneDati.Checked;
            }

            RunOnUiThread(() => { tvTrasmissioni.Text = ""; });

            CaricaScadenze = false;

            LogMessageTrasmissioni = "";
            LogMessageTrasmissioni = LogMessageTrasmissioni + "-- I N I Z I O   T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
            LogMessageTrasmissioni += "\r\n";
            // FTP is still null when no client has been built yet in this process, as on a first
            // run in conversion-only mode, so the type line needs a client.
            if (FTP != null)
            {
                LogMessageTrasmissioni = LogMessageTrasmissioni + "TIPOLOGIA CONNESSIONE FTP IMPOSTATA " + FTP.tipoFTP.ToString();
            }
            LogMessageTrasmissioni += "\r\n";

            // In conversion-only mode the run does not connect.
            if (!SoloConversioneFile)
            {
                LogMessageTrasmissioni += WriteRowLog("Connessione in corso...");
                if (!Connessione())
                {
                    if (FTP.IsConnect())
                        FTP.Close();

                    GeneraFileLogTrasmissioni();
                    dialog.Dismiss();
                    return;
                }
                LogMessageTrasmissioni += WriteRowLog("Connessione stabilita...");
            }

            // Everything in this block needs files to send.
            if (listFilesExport.Count > 0)
            {
                #region INVIO RESO GLOBALE
                // The global return document is generated only when configured and the send type
                // is "C" or "D"; it is saved as a normal document and appended to listFilesExport,
                // so it is converted and sent with the others.
                if (Configurazioni.getTrasmissioneDocumentiGeneraResoGlobale(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
                {
                    if (TipoInvioDati.Trim().ToUpper() == "C" || TipoInvioDati.Trim().ToUpper() == "D")
                    {
                        LogMessageTrasmissioni += WriteRowLog("-- INIZIO GENERAZIONE RESO GLOBALE --");

                        STDT_Doctes Reso = new STDT_Doctes();
                        bool boErroreGenerazioneResoGlobale = false;

                        #region GENERA RESO GLOBALE

                        try
                        {
                            // Uses the first document code whose TipoDocumento is "R"; without one
                            // the run stops with an error.
                            STDT_Docana codice_documento_reso = PublicData.List_Docana.Where(fi => fi.TipoDocumento == "R").FirstOrDefault();
                            if (codice_documento_reso == null)
                            {
                                throw new Exception("Non hai un codice di documento di tipo RESO");
                            }

                            string codice_documento = codice_documento_reso.CODICE_DOCUMENTO;
                            bool flag_espandi_varianti = Configurazioni.getEspandiArticoliConVarianti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            // Decimal counts for totals, quantities, prices and discounts come
                            // from configuration and are passed to the generator as they are.
                            int n_dec = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            int n_dec_qta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            int n_dec_prz = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            int n_dec_sco = Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            Reso = Func_Generiche.GeneraResoGlobale(PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_Config, PublicData.List_Cessionari, PublicData.utente, codice_documento, PublicData.List_Pagament, PublicData.List_Prodalt, null, flag_espandi_varianti, n_dec_qta, n_dec_prz, n_dec_sco, n_dec, "");
                            // SalvaNuovoDocumento saves PublicData.Documento, so the generated
                            // document is placed there first.
                            PublicData.Documento = Reso;
                        }
                        catch (Exception ex)
                        {
                            LogMessageTrasmissioni += WriteRowLog("errore durante la generazione del reso globale: " + ex.Message);
                            boErroreGenerazioneResoGlobale = true;
                            // A generation error closes the log with the end banner and ends the
                            // run before any conversion or upload.
                            LogMessageTrasmissioni = LogMessageTrasmissioni + "-- FINE  T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                            GeneraFileLogTrasmissioni();
                            dialog.Dismiss();
                            return;
                        }


                        #endregion

                        #region SALVATAGGIO RESO GLOBALE

                        if (!boErroreGenerazioneResoGlobale)
                        {
                            // An empty return document has nothing to save and nothing to add to
                            // the list.
                            if (Reso == null || Reso.STDT_Docrig.Count == 0)
                            {
                                LogMessageTrasmissioni += WriteRowLog("non ci sono righe di magazzino da azzerare con il RESO GLOBALE");
                            }
                            else
                            {
                                LogMessageTrasmissioni += WriteRowLog("salvataggio RESO GLOBALE");

                                try
                                {
                                    // A non-empty response string is an error message;
                                    // PublicData.Documento is cleared right after the save.
                                    string resp = PublicData.SalvaNuovoDocumento(false, this, true, false);
                                    PublicData.Documento = null;

                                    if (resp.Trim().Length > 0)
                                    {
                                        throw new Exception(resp);
                                    }
                                    LogMessageTrasmissioni += WriteRowLog("salvataggio RESO GLOBALE avvenuto con successo");
                                }
                                catch (Exception ex)
                                {
                                    LogMessageTrasmissioni += WriteRowLog("errore durante il salvataggio del reso globale: " + ex.Message);
                                    boErroreGenerazioneResoGlobale = true;
                                    LogMessageTrasmissioni = LogMessageTrasmissioni + "-- FINE  T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                                    GeneraFileLogTrasmissioni();
                                    dialog.Dismiss();
                                    return;
                                }
                            }

                            // Only the first path in PublicData._salva_documento_lDocumenti is
                            // taken as the saved document; its descrizione is the part after the
                            // last "/".
                            if (!boErroreGenerazioneResoGlobale && PublicData._salva_documento_lDocumenti != null && PublicData._salva_documento_lDocumenti.Count > 0)
                            {
                                string xrDocumento = PublicData._salva_documento_lDocumenti[0];

                                listFilesExport.Add(new STDO_ListaElencoTrasmissioni() { nomeTXT = "", nomeXML = xrDocumento, descrizione = xrDocumento.Substring(xrDocumento.LastIndexOf("/") + 1), incasso = false, anagrafe = false, trasmesso = false, errori = false });


                                LogMessageTrasmissioni += WriteRowLog("-- FINE GENERAZIONE RESO GLOBALE --");

                                // The send panel is refreshed so the extra entry is visible.
                                TextView FilesDaInviare = FindViewById<TextView>(Resource.Id.txtFilesDaInviare);
                                string testo = "";
                                for (int i = 0; i < listFilesExport.Count; i++)
                                {
                                    testo = testo + (i + 1).ToString() + "." + listFilesExport[i].descrizione + "\r\n";
                                }
                                RunOnUiThread(() => { FilesDaInviare.Text = testo; });
                            }
                        }
                        #endregion
                    }
                }
                #endregion INVIO RESO GLOBALE


                try
                {
                    // The counter is read without advancing it; TrasmissioneCaricaScadenze stores
                    // it only after incassi were sent.
                    RENRIRIA.BL.Managers.SystemContatoriManager contatoriManager = new RENRIRIA.BL.Managers.SystemContatoriManager();
                    try
                    {
                        //aggiornamento progressivo incassi
                        ContatoreIncassi = contatoriManager.GetNextContatoreNoUpdate("FEXPORTINCASSI");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    // Values wider than five digits wrap to 1, so 99999 is kept and 100000 becomes
                    // 1. Any failure reading the counter is swallowed and leaves the previous
                    // value.
                    if (ContatoreIncassi.ToString().Length > 5)
                    {
                        ContatoreIncassi = 1;
                    }
                }
                catch (Exception)
                {
                }

                // With FileXML the XML files are sent as they are and conversion is skipped; a
                // conversion failure ends the whole run before anything is uploaded.
                if (!FileXML && !ConversioneInvioDati())
                {
                    LogMessageTrasmissioni = LogMessageTrasmissioni + "-- FINE  T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                    GeneraFileLogTrasmissioni();
                    dialog.Dismiss();
                    return;
                }

                TrasmissioneOK = true;
                // Only the dropped-connection message ends the run here; any other exception from
                // InvioDati is ignored and reception still follows.
                try
                {
                    InvioDati();
                }
                catch (Exception exInvioDati)
                {
                    // Matching is on the exact message text, so code that reports a dropped
                    // connection must use this exact string.
                    if (exInvioDati.Message == "Connessione al server caduta")
                    {
                        if (CaricaScadenze)
                        {
                            // Incassi already uploaded before the drop still lead to the schedule
                            // reload.
                            TrasmissioneCaricaScadenze();
                            CaricaScadenze = false;
                        }
                        LogMessageTrasmissioni = LogMessageTrasmissioni + "-- FINE  T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                        GeneraFileLogTrasmissioni();
                        dialog.Dismiss();
                        return;
                    }
                }
            }

            // Reception uses the connection InvioDati left open after its final reconnect.
            if (listFilesImport.Count > 0)
            {
                // Set before reception; any per-file failure in RicezioneDati sets it back to
                // false.
                RicezioneOK = true;
                try
                {
                    RicezioneDati();
                }
                catch (Exception exRicezioneDati)
                {
                    if (exRicezioneDati.Message == "Connessione al server caduta")
                    {
                        if (CaricaScadenze)
                        {
                            TrasmissioneCaricaScadenze();
                            CaricaScadenze = false;
                        }
                        LogMessageTrasmissioni = LogMessageTrasmissioni + "-- FINE  T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                        GeneraFileLogTrasmissioni();
                        dialog.Dismiss();
                        return;
                    }
                }
            }

            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] PRIMA DI CHIUSURA FTP");
            // Conversion-only runs have no connection to close.
            if (!SoloConversioneFile)
            {
                if (FTP.IsConnect())
                    FTP.Close();
            }
            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] DOPO CHIUSURA FTP");

            //
            // 1' chiama carica scadenze per schedulatore db e riaggiorna lista scadenze situazione cliente
            //
            if (CaricaScadenze)
            {
                TrasmissioneCaricaScadenze();
                CaricaScadenze = false;
            }

            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] FINE TRASMISSIONE");
            // The end banner goes into the log before it is written to disk.
            LogMessageTrasmissioni = LogMessageTrasmissioni + "-- FINE  T R A S M I S S I O N E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
            GeneraFileLogTrasmissioni();
            if (dialog != null)
            {
                dialog.Dismiss();
            }
            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] DOPO DISMISS DIALOG");

            // In conversion-only mode the user is told where the converted files are, since they
            // must be moved by hand.
            if (SoloConversioneFile)
            {
                string testo = "I files convertiti si trovano nella cartella " + PublicData.getDocumentiPathExport(this) + "\r\n" +
                    "Prendere i files contenuti in questa cartella e inviarli al gestionale manualmente.\r\n" +
                    "Per non inviare più volte i files al gestionale eliminarli dal tablet dopo averli trasferiti dal tablet.";

                FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(testo, ft, AlertMessage.TipoAlert.Successo, OpenDialogFolder, OpenDialogFolder);
            }
        }

        public void OpenDialogFolder(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Writes LogMessageTrasmissioni to a new timestamped file in the log folder when logging
        /// is configured, remembers its path in NomeFileLog and offers to open it. Any exception is
        /// swallowed, so a log problem does not interrupt the run.
        /// </summary>
        private void GeneraFileLogTrasmissioni()
        {
            try
            {
                if (GeneraFileLog)
                {
                    // A new file per run, named LogTrasmissioni plus a timestamp to hundredths of
                    // a second.
                    string fileLog = "LogTrasmissioni" + DateTime.Now.ToString("yyyyMMdd_HHmmssff") + ".txt";
                    NomeFileLog = PublicData.GetPathLogTrasmissioni() + fileLog;
                    StreamWriter write = File.AppendText(NomeFileLog);
                    write.Write(LogMessageTrasmissioni);
                    write.Flush();
                    write.Close();
                    FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Vuoi aprire il dettaglio della trasmissione avvenuta?", ft, AlertMessage.TipoAlert.Domanda, ApriDettaglioTrasmissione, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Yes-callback of the question asked by GeneraFileLogTrasmissioni.
        /// </summary>
        public void ApriDettaglioTrasmissione(object s, DialogClickEventArgs e)
        {
            AnteprimaFileLog();
        }

        /// <summary>
        /// Opens the text preview screen on NomeFileLog, which stays empty from the start of a run
        /// until its log file is written.
        /// </summary>
        private void AnteprimaFileLog()
        {
            Intent intent;
            intent = new Intent(this, typeof(ac_AnteprimaFileTesto));
            intent.PutExtra("FILENAME", NomeFileLog);
            this.StartActivity(intent);
        }

        #region SETTINGS TRASMISSIONI

        /// <summary>
        /// Connection and option settings shared by every instance of the screen;
        /// SetDatiTrasmissioni resets and reloads them all from configuration, and TrasmettiFiles
        /// uses the values it left behind.
        /// </summary>
        static string DirExport = "";
        static string DirImport = "";
        static string UserNameFTP = "";
        static string passwordFTP = "";
        static int PortaFTP = 21;
        static bool GeneraFileLog = false;
        static string Host = "";
        static bool FtpPassivo = false;
        /// <summary>
        /// When true, each uploaded file is followed by an "S"-prefixed semaphore file.
        /// </summary>
        static public bool InviaSemaforo = false;
        static bool InviaTrasmissioniOK = false;
        /// <summary>
        /// When true, local files are deleted after a successful upload instead of being moved to
        /// the sent area.
        /// </summary>
        static public bool EliminaFilesInvio = false;
        /// <summary>
        /// When true, each downloaded file is deleted from the server.
        /// </summary>
        static public bool EliminaFilesRicezione = false;
        /// <summary>
        /// When true, XML files are uploaded as they are and the TXT conversion is skipped.
        /// </summary>
        static bool FileXML = false;
        /// <summary>
        /// Send and receive type keys; set by the spinner handlers or read from the spinners, and
        /// cleared by SetDatiTrasmissioni.
        /// </summary>
        static string TipoInvioDati = "";
        static string TipoRicezioneDati = "";

        /// <summary>
        /// One FTP client per process; SetDatiTrasmissioni builds it, and Connessione, RinvioFile
        /// and InvioDati reconnect it in place.
        /// </summary>
        static Core.ftp FTP = null;

        /// <summary>
        /// Entries for each direction carry trasmesso and errori flags; the loops skip entries
        /// already sent, and the text views split sent from pending by trasmesso.
        /// </summary>
        static public List<STDO_ListaElencoTrasmissioni> listFilesExport = new List<STDO_ListaElencoTrasmissioni>();
        static public List<STDO_ListaElencoTrasmissioni> listFilesImport = new List<STDO_ListaElencoTrasmissioni>();

        /// <summary>
        /// Resets every static setting, reloads them from configuration and, unless
        /// conversion-only, builds a new FTP client for the selected host; returns false with the
        /// error prepended to the log view when anything fails. Callers that need a direction key
        /// must save it first, since both are cleared.
        /// </summary>
        private bool SetDatiTrasmissioni()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            DirExport = "";
            DirImport = "";
            UserNameFTP = "";
            passwordFTP = "";
            PortaFTP = 21;
            GeneraFileLog = false;
            Host = "";
            FtpPassivo = false;
            InviaSemaforo = false;
            InviaTrasmissioniOK = false;
            EliminaFilesInvio = false;
            EliminaFilesRicezione = false;
            FileXML = false;
            TipoInvioDati = "";
            TipoRicezioneDati = "";

            try
            {
                DirExport = Configurazioni.getFTPDirExport(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                if (!DirExport.StartsWith("/")) { DirExport = DirExport; }

                DirImport = Configurazioni.getFTPDirImport(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                if (!DirImport.StartsWith("/")) { DirImport = DirImport; }

                UserNameFTP = Configurazioni.getFTPUserName(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                passwordFTP = Configurazioni.getFTPPassword(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                string porta = Configurazioni.getFTPPorta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                // A non-numeric port such as "21a" fails the whole setup with a readable message.
                try
                {
                    PortaFTP = Convert.ToInt32(porta);
                }
                catch
                {
                    throw new Exception("La porta ftp configurata deve essere numerica.");
                }

                // Decides whether GeneraFileLogTrasmissioni writes log files and whether the run
                // menu item is shown.
                GeneraFileLog = Configurazioni.getFTPLog(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                // The selected host row gives the host name and, through its check flag, whether
                // the public or the private passive-mode setting applies. With no host configured
                // the position is -1, the indexing throws, and the catch below reports it.
                Spinner sp = FindViewById<Spinner>(Resource.Id.spIndirizzo);

                Configurazioni.TipoHostFTP tipoHostFTP;
                if (ListIndirizzo[sp.SelectedItemPosition].check)
                    tipoHostFTP = Configurazioni.TipoHostFTP.PUBBLICO;
                else
                    tipoHostFTP = Configurazioni.TipoHostFTP.PRIVATO;

                Host = ListIndirizzo[sp.SelectedItemPosition].KEY;
                FtpPassivo = Configurazioni.getFTPPassivo(tipoHostFTP, ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                InviaSemaforo = Configurazioni.getInviaSemaforo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                // Enables the TrasmissioneOK.txt marker sent at the end of InvioDati.
                InviaTrasmissioniOK = Configurazioni.getFileTrasmissioniOk(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                EliminaFilesInvio = Configurazioni.getTrasmissioniCancellaFileInvio(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                EliminaFilesRicezione = Configurazioni.getTrasmissioniCancellaFileRicezione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                FileXML = Configurazioni.getTrasmissioniFileXML(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                TipoFTP = Configurazioni.getTIPOFTP(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                FTPTimeout = Configurazioni.getFTPTimeout(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                NMaxRinvioFile = Configurazioni.getNMaxRiconnessioneFTP(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                // In conversion-only mode any earlier FTP instance is left as it is.
                if (!SoloConversioneFile)
                {
                    FTP = new Core.ftp(Host, UserNameFTP, passwordFTP, PortaFTP, FtpPassivo, TipoFTP, FTPTimeout);
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => {
                    string testo = "Errore durante la preparazione dei dati di connessione:\r\n" + ex.Message + "\r\n";
                    string testoObl = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoObl;
                });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the FTP connection; on failure it prepends the error to the log view, closes a
        /// half-open connection, logs the message and returns false instead of throwing.
        /// </summary>
        private bool Connessione()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            try
            {
                FTP.Connect();
            }
            catch (Exception ex)
            {
                // Messages are prepended, so the newest is at the top of the log view, while
                // LogMessageTrasmissioni grows in time order.
                RunOnUiThread(() => {
                    string testo = "Errore durante la connessione al server FTP: " + ex.Message + "\r\n";
                    string testoOld = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoOld;
                });
                if (FTP.IsConnect())
                    FTP.Close();

                LogMessageTrasmissioni += WriteRowLog(ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Changes into DirImport and rebuilds listFilesImport from the server listing; returns
        /// false with an error in the log view if the folder or the listing fails. The connection
        /// is left inside DirImport.
        /// </summary>
        private bool SetFilesDaRicevere()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            try
            {
                FTP.ChangeDirectory(DirImport);
            }
            catch (Exception ex)
            {
                string Messaggio = "Errore durante la connessione alla directory " + DirImport + ":\r\n" + ex.Message;
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });
                return false;
            }

            try
            {
                listFilesImport = new List<STDO_ListaElencoTrasmissioni>();

                string[] list = FTP.ListFile();
                // Names ending in .TXT or .XML in any case are taken, with the name stored in both
                // nomeTXT and descrizione; logo.png and footer.png match only in lower case and
                // are flagged img_stampe, so "LOGO.PNG" is skipped.
                for (int i = 0; i < list.Length; i++)
                {
                    //INSERISCO NELLA LISTA SOLO I FILES TXT E XML
                    if (list[i].ToString().Trim().ToUpper().EndsWith(".TXT"))
                    {
                        listFilesImport.Add(new STDO_ListaElencoTrasmissioni() { nomeTXT = list[i].ToString().Trim(), nomeXML = "", descrizione = list[i].ToString().Trim(), incasso = false, trasmesso = false, errori = false });
                    }
                    if (list[i].ToString().Trim().ToUpper().EndsWith(".XML"))
                    {
                        listFilesImport.Add(new STDO_ListaElencoTrasmissioni() { nomeTXT = list[i].ToString().Trim(), nomeXML = "", descrizione = list[i].ToString().Trim(), incasso = false, trasmesso = false, errori = false });
                    }

                    //Inserisco file immagini stampe se presenti
                    if ((list[i].ToString().Trim() == "logo.png") || (list[i].ToString().Trim() == "footer.png"))
                    {
                        // Flagged entries are moved to the images folder by RicezioneDati after
                        // download.
                        listFilesImport.Add(new STDO_ListaElencoTrasmissioni() { nomeTXT = list[i].ToString().Trim(), nomeXML = "", descrizione = list[i].ToString().Trim(), incasso = false, img_stampe = true, trasmesso = false, errori = false });
                    }
                }
            }
            catch (Exception ex)
            {
                string Messaggio = "Errore durante la preparazione dei dati da ricevere:" + ex.Message + "\r\n";
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks DirExport on the server unless conversion-only, then asks
        /// PublicData.getTrasmissioniListaFile for the local files of TipoInvioDati with the
        /// deleted-document and versamenti options. listFilesExport is replaced only when the call
        /// succeeds.
        /// </summary>
        private bool SetFilesDaInviare()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            try
            {
                if (!SoloConversioneFile)
                {
                    FTP.ChangeDirectory(DirExport);
                }
            }
            catch (Exception ex)
            {
                string Messaggio = "Errore durante la connessione alla directory " + DirExport + ":\r\n" + ex.Message;
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });
                return false;
            }
            try
            {
                // TipoInvioDati must be set before this call; the listing depends on it.
                listFilesExport = PublicData.getTrasmissioniListaFile(this, TipoInvioDati, boExportDocumentiEliminati, boGestioneVersamenti, boGestioneVersamentiExportNonVersato);
            }
            catch (Exception ex)
            {
                string Messaggio = "Errore durante la preparazione dei dati da inviare (" + DirExport + "):" + ex.Message + "\r\n";
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts pending export entries to TXT in the local export folder in three passes, plain
        /// documents, deleted documents and incassi, storing each generated path in nomeTXT. The
        /// first failure logs, shows the message and returns false, which makes TrasmettiFiles stop
        /// before uploading. The output format depends on the configuration flags read once at the
        /// start.
        /// </summary>
        private bool ConversioneInvioDati()
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            LogMessageTrasmissioni += WriteRowLog("--INIZIO CONVERSIONE A TXT DEI DATI DA INVIARE--");

            //PARAMETRI
            bool boScontoImportoRigheAssociate = MeldaVia.Configurazioni.getGestioneScontoImporto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Full_Varianti = MeldaVia.Configurazioni.getFTPFILETXTVARIANTI(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Full_Varianti_Fisse = MeldaVia.Configurazioni.getFILETXTFUORIFIDO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Esposiz_Spese_Incasso = MeldaVia.Configurazioni.getFTPFILETXTQUADRATURA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Omaggio_Tipo_Riga = MeldaVia.Configurazioni.getFTPFILETXTTIPOMONTEOMAGGIO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Quadratura_Netto = MeldaVia.Configurazioni.getFILETXTQUADRATURANETTO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Expand_art_combo = MeldaVia.Configurazioni.getFTPFILETXTSC3CA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Descriz_Lunga_Over24 = MeldaVia.Configurazioni.getFTPFILETXTLUNGFIS(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Associa_Omag_Espositori = MeldaVia.Configurazioni.getFTPFILETXTASS(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Incassi_Rif_Pag = MeldaVia.Configurazioni.getFILETXTINCASSIRIFPAG(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Accoda_Id_Raggruppamento_Incassi = MeldaVia.Configurazioni.getFILETXTACCODAIDRAGGRUPPAMENTOINCASSI(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Accoda_Commissioni_Incassi = MeldaVia.Configurazioni.getFILETXTACCODACOMMISSIONIINCASSI(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Canvass_Rif = MeldaVia.Configurazioni.getFILETXTCANVAS(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Causale_As400 = MeldaVia.Configurazioni.getFILETXTAS400(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Cod_Causale_Offerta = MeldaVia.Configurazioni.getFILETXTOFFERTA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Cod_Listino_Su_Tutte_Le_Righe = MeldaVia.Configurazioni.getFILETXTLISTINO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Tipo_Omaggio_Su_Tutte_Le_Righe = MeldaVia.Configurazioni.getFILETXTCANVASOMAGGIO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Tipo_Canvass_Su_Tutte_Le_Righe = MeldaVia.Configurazioni.getFILETXTCANVASRIGA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Doc_Consegna_Pomeridiana = MeldaVia.Configurazioni.getDocumentoConsegnaPomeridiana(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool DataOra_Documento = MeldaVia.Configurazioni.getFILETXTDATADOCUMENTOORA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Location = MeldaVia.Configurazioni.getFILETXTLOCATION(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool Prezzo_Richiesto = MeldaVia.Configurazioni.getFILETXTPREZZORICHIESTO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool AbilitaCodiceABarreSuRigheDocumento = MeldaVia.Configurazioni.getFILETXTACCODABARCODELOTTO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool AccodaFlagFatturaAutomaticaPreDocumentoNumero = MeldaVia.Configurazioni.getFILETXTACCODAPRELEVADAPREDOCUMENTO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool AccodaFlagKmIniziali_KmFinali_FinalitaUso_Targa_Dipendente = MeldaVia.Configurazioni.getFILETXTACCODAKMINIZIALIFINALITARGA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool AccodaMacchinario = Configurazioni.getFILETXTACCODAMACCHINARIO(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool boPredocumentoEliminaPredocunoEvaso = Configurazioni.getDocumentoEvasoEliminaPredocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            #region START EXPORT FILES

            // The export folder is emptied first, so files from an earlier run cannot be picked up
            // again; delete failures are ignored.
            string DirExportPath = PublicData.getDocumentiPathExport(this);
            //CANCELLO TUTTI I FILES
            try
            {
                DirectoryInfo currentDirectory = new DirectoryInfo(DirExportPath);
                foreach (FileInfo fi in currentDirectory.GetFiles())
                {
                    fi.Delete();
                }
            }
            catch (Exception) { }

            string ExportKmIniziali = "";
            string ExportKmFinali = "";
            // Today's start and end km from the end-of-day record are passed only when the km
            // option is on; otherwise both stay empty strings.
            if (AccodaFlagKmIniziali_KmFinali_FinalitaUso_Targa_Dipendente)
            {
                STDT_FinegiornataTestata fineGiornataTestata = Func_Generiche.getFineGiornataRecordDay(ref PublicData.List_FinegiornataTestata, DateTime.Now);

                ExportKmIniziali = fineGiornataTestata.KM_Iniziali.ToString();
                ExportKmFinali = fineGiornataTestata.KM_Finali.ToString();
            }
            // Target file for single-file export: empty until the first document is converted,
            // then that document's TXT name is passed to every later call in the pass. Each pass
            // resets it, so deleted documents do not share a file with plain ones.
            string Filedestinazionedoc = "";
            // Pass one: unsent plain documents, excluding incasso, anagrafe, stampe_result and
            // deleted entries.
            foreach (STDO_ListaElencoTrasmissioni listaDocument in listFilesExport.Where(wh => !wh.trasmesso && !wh.anagrafe && !wh.incasso && !wh.stampe_result && !wh.documento_eliminato).ToList())
            {
                try
                {
                    LogMessageTrasmissioni += WriteRowLog("conversione file " + listaDocument.nomeXML);

                    // Date format and quantity decimals are read again for each document.
                    string ExportFormatoData = MeldaVia.Configurazioni.getExportFormatoData(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    int ExportNDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    listaDocument.nomeTXT = MeldaVia.Func_XML_TO_TXT.CreaFileDocumentoTXT(listaDocument.nomeXML, DirExportPath, ExportFormatoData, ExportNDecimaliQta,
                        Full_Varianti, Esposiz_Spese_Incasso, Omaggio_Tipo_Riga, Quadratura_Netto, Expand_art_combo, Descriz_Lunga_Over24,
                        Canvass_Rif, Causale_As400, Cod_Causale_Offerta, Cod_Listino_Su_Tutte_Le_Righe,
                        Tipo_Omaggio_Su_Tutte_Le_Righe, Tipo_Canvass_Su_Tutte_Le_Righe, boScontoImportoRigheAssociate, Doc_Consegna_Pomeridiana, DataOra_Documento, Location, Prezzo_Richiesto,
                        boExportClienteNuovoInTestataDocumento, AbilitaCodiceABarreSuRigheDocumento, AccodaFlagFatturaAutomaticaPreDocumentoNumero, AccodaFlagKmIniziali_KmFinali_FinalitaUso_Targa_Dipendente,
                        ExportKmIniziali, ExportKmFinali, AccodaMacchinario, Full_Varianti_Fisse, boPredocumentoEliminaPredocunoEvaso, PublicData.List_Predocumento, Filedestinazionedoc, false, "");

                    // Only the first converted document of the pass fixes the target name.
                    if (boExportDocumentiUnicoFile && Filedestinazionedoc.Trim().Length == 0)
                    {
                        Filedestinazionedoc = listaDocument.nomeTXT;
                    }

                    LogMessageTrasmissioni += WriteRowLog("conversione file " + listaDocument.nomeXML + " avvenuto con successo.");
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => {
                        string testo = ex.Message + "\r\n";
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = testo + testoTemp;
                    });
                    LogMessageTrasmissioni += WriteRowLog(ex.Message);
                    // One failed document ends the whole conversion; later entries keep their
                    // previous nomeTXT.
                    return false;
                }
            }

            Filedestinazionedoc = "";
            // Pass two: unsent deleted documents, converted with the deletion flag set and
            // ExportDocumentiEliminatiCarattere.
            foreach (STDO_ListaElencoTrasmissioni listaDocument in listFilesExport.Where(wh => !wh.trasmesso && !wh.anagrafe && !wh.incasso && wh.documento_eliminato).ToList())
            {
                try
                {
                    LogMessageTrasmissioni += WriteRowLog("conversione file " + listaDocument.nomeXML);

                    string ExportFormatoData = MeldaVia.Configurazioni.getExportFormatoData(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    int ExportNDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    listaDocument.nomeTXT = MeldaVia.Func_XML_TO_TXT.CreaFileDocumentoTXT(listaDocument.nomeXML, DirExportPath, ExportFormatoData, ExportNDecimaliQta,
                        Full_Varianti, Esposiz_Spese_Incasso, Omaggio_Tipo_Riga, Quadratura_Netto, Expand_art_combo, Descriz_Lunga_Over24,
                        Canvass_Rif, Causale_As400, Cod_Causale_Offerta, Cod_Listino_Su_Tutte_Le_Righe,
                        Tipo_Omaggio_Su_Tutte_Le_Righe, Tipo_Canvass_Su_Tutte_Le_Righe, boScontoImportoRigheAssociate, Doc_Consegna_Pomeridiana, DataOra_Documento, Location, Prezzo_Richiesto,
                        boExportClienteNuovoInTestataDocumento, AbilitaCodiceABarreSuRigheDocumento, AccodaFlagFatturaAutomaticaPreDocumentoNumero, AccodaFlagKmIniziali_KmFinali_FinalitaUso_Targa_Dipendente,
                        ExportKmIniziali, ExportKmFinali, AccodaMacchinario, Full_Varianti_Fisse, boPredocumentoEliminaPredocunoEvaso, PublicData.List_Predocumento, Filedestinazionedoc, true, ExportDocumentiEliminatiCarattere);

                    if (boExportDocumentiUnicoFile && Filedestinazionedoc.Trim().Length == 0)
                    {
                        Filedestinazionedoc = listaDocument.nomeTXT;
                    }

                    LogMessageTrasmissioni += WriteRowLog("conversione file " + listaDocument.nomeXML + " avvenuto con successo.");
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => {
                        string testo = ex.Message + "\r\n";
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = testo + testoTemp;
                    });
                    LogMessageTrasmissioni += WriteRowLog(ex.Message);
                    return false;
                }
            }


            Filedestinazionedoc = "";
            // Pass three: incasso entries; CreaFileIncassiTXT gets the export folder and
            // ContatoreIncassi rather than the entry's XML, and its returned name is stored in the
            // entry.
            foreach (STDO_ListaElencoTrasmissioni listaDocument in listFilesExport.Where(wh => !wh.trasmesso && !wh.anagrafe && wh.incasso && !wh.documento_eliminato).ToList())
            {
                try
                {
                    LogMessageTrasmissioni += WriteRowLog("conversione file " + listaDocument.nomeXML);

                    string ExportFormatoData = MeldaVia.Configurazioni.getExportFormatoData(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    int ExportNDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    listaDocument.nomeTXT = MeldaVia.Func_XML_TO_TXT.CreaFileIncassiTXT(DirExportPath, ExportFormatoData, Associa_Omag_Espositori, Incassi_Rif_Pag,
                        Descriz_Lunga_Over24, Causale_As400, Accoda_Id_Raggruppamento_Incassi, Accoda_Commissioni_Incassi, 
                        ContatoreIncassi, boGestioneVersamenti, boGestioneVersamentiExportNonVersato);

                    LogMessageTrasmissioni += WriteRowLog("Nome file incassi generato " + listaDocument.nomeTXT);
                    LogMessageTrasmissioni += WriteRowLog("conversione file " + listaDocument.nomeXML + " avvenuto con successo.");
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => {
                        string testo = ex.Message + "\r\n";
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = testo + testoTemp;
                    });
                    LogMessageTrasmissioni += WriteRowLog(ex.Message);
                    return false;
                }
            }

            // The pre-document list passed to every document conversion is saved back to its XML
            // file when evaded pre-documents are removed; a save error is only logged and does not
            // stop the run.
            if (boPredocumentoEliminaPredocunoEvaso)
            {
                try
                {
                    string _PathXmlPredocumento = PublicData.FilePathXML + GetString(Resource.String.FILE_PREDOCUMENTO).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                    string resp = Func_Serializer.ListToXML(ref PublicData.List_Predocumento, _PathXmlPredocumento);
                    if (resp.Trim().Length > 0)
                    {
                        throw new Exception("Errore durante l'aggiornamento dell'archivio predocumento: " + resp);
                    }
                }
                catch (Exception exPre)
                {
                    LogMessageTrasmissioni += WriteRowLog("errore in salvataggio archivio predocumento: " + exPre.Message);
                    LogMessageTrasmissioni += "\r\n";
                }
            }

            LogMessageTrasmissioni += WriteRowLog("--FINE CONVERSIONE A TXT DEI DATI DA INVIARE--");
            LogMessageTrasmissioni += "\r\n";

            #endregion END CREA FILE TXT

            return true;
        }

        /// <summary>
        /// Uploads pending export entries in groups: documents, deleted documents, incassi with
        /// anagrafe, then stampe_result files. Each successful entry is marked trasmesso,
        /// optionally copied to the cloud and its local files moved or deleted. Per-entry failures
        /// set errori and clear TrasmissioneOK while the loop goes on, but the dropped-connection
        /// message is rethrown to TrasmettiFiles; afterwards the connection is closed and reopened
        /// and the TrasmissioneOK.txt marker is sent when configured, everything succeeded and
        /// something was sent.
        /// </summary>
        private bool InvioDati()
        {
            TrasmissioneOK = true;

            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            // True until the first upload of a pass; with single-file export only that first entry
            // is uploaded, since its TXT holds every document of the pass.
            bool boSoloSemaforoProcDoc = true;

            string LogTrasmissioniCloud = "";

            #region INVIO DOCUMENTI AL CLOUD

            InvioDocumentiAlCloud = MeldaVia.Configurazioni.getInviaDocumentoAlCloud(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // Cloud sending needs the company code matched on the logon company name; without a
            // match CODICE_DITTA keeps its earlier value, empty on a new instance.
            STDT_CodiciDitte codiceDitta = PublicData.List_CodiciDitte.Where(fi => fi.DITTA == ApplicationStatic.NomeDittaLogon).FirstOrDefault();
            if (codiceDitta != null && codiceDitta.DITTA != null)
                CODICE_DITTA = codiceDitta.CODICE_DITTA;
            bool boInviaDocumentiAlCloud = InvioDocumentiAlCloud && CODICE_DITTA.Trim().Length > 0;
            if (boInviaDocumentiAlCloud)
            {
                // The device identifier is fetched only when the cloud is used.
                IdentificativCloud = PublicData.CloudIdenfificativoDispositivo();
            }
            #endregion

            #region COLLEGAMENTO DIRECTORY

            if (!SoloConversioneFile)
            {
                LogMessageTrasmissioni += WriteRowLog("--INIZIO INVIO DATI--");
                // On failure the client reconnects once and retries the directory change; a second
                // failure ends sending with false.
                try
                {
                    LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirExport);
                    FTP.ChangeDirectory(DirExport);
                    LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirExport + " avvenuta con successo.");
                }
                catch (Exception)
                {
                    try
                    {
                        LogMessageTrasmissioni += WriteRowLog("Ritento collegamento a directory in " + DirExport);
                        FTP.Connect();
                        FTP.ChangeDirectory(DirExport);
                        LogMessageTrasmissioni += WriteRowLog("Ritento collegamento a directory in " + DirExport + " avvenuta con successo.");
                    }
                    catch (Exception ex3)
                    {
                        string Messaggio = "Errore durante la connessione alla directory " + DirExport + ":\r\n" + ex3.Message;
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });
                        return false;
                    }
                }
            }
            else
            {
                LogMessageTrasmissioni += WriteRowLog("--SOLO CONVERSIONE FILES--");
            }

            #endregion

            if (boInviaDocumentiAlCloud)
            {
                LogMessageTrasmissioni += WriteRowLog("--INVIO DOCUMENTI AL CLOUD--");
            }

            bool BoDocumentiInviati = false;
            // When set, incassi also get an "A" copy and its semaphore in UploadFile, or the
            // matching local files in conversion-only mode.
            bool flagSemaforoIncassi = MeldaVia.Configurazioni.getFTPFILETXTINCA(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));


            #region DOCUMENTI
            try
            {
                bool boErroreUploadFileUnico = false;

                // With single-file export and pending documents D1, D2 and D3, only D1's file is
                // uploaded; D2 and D3 skip the upload with reponseUploadFile still true and are
                // marked sent and moved like D1. If D1's upload fails, D2 and D3 are skipped and
                // stay pending.
                foreach (STDO_ListaElencoTrasmissioni ListaDocumenti in listFilesExport.Where(wh => !wh.trasmesso && !wh.incasso && !wh.anagrafe && !wh.documento_eliminato).ToList())
                {
                    if (boErroreUploadFileUnico)
                        continue;

                    try
                    {
                        bool FlagFileTrasmessoCloud = false;

                        string fileImport = "";
                        // FileXML sends the original XML; otherwise an entry without a converted
                        // TXT gets errori and is skipped.
                        if (FileXML)
                        {
                            fileImport = ListaDocumenti.nomeXML;
                        }
                        else
                        {
                            if (ListaDocumenti.nomeTXT.Trim().Length > 0)
                            {
                                fileImport = ListaDocumenti.nomeTXT;
                            }
                            else
                            {
                                ListaDocumenti.errori = true;
                                continue;
                            }
                        }

                        // The server file takes the local file's name.
                        string fileName = (new FileInfo(fileImport)).Name;
                        bool reponseUploadFile = true;
                        if (!SoloConversioneFile)
                        {
                            // Only the first entry of a single-file pass is checked on disk and
                            // uploaded.
                            if (!boExportDocumentiUnicoFile || (boExportDocumentiUnicoFile && boSoloSemaforoProcDoc))
                            {
                                if (!File.Exists(fileImport))
                                {
                                    throw new Exception("Il file " + fileImport + " non è più presente sul dispositivo");
                                }

                                reponseUploadFile = UploadFile(fileImport, fileName, ListaDocumenti, flagSemaforoIncassi);
                                if (boExportDocumentiUnicoFile)
                                {
                                    if (!reponseUploadFile)
                                        boErroreUploadFileUnico = true;
                                    boSoloSemaforoProcDoc = false;
                                }
                            }
                        }
                        else
                        {
                            // Conversion-only writes the semaphore and copy files locally instead
                            // of uploading.
                            reponseUploadFile = GenerateFileSemaforoSoloConversione(fileImport, fileName, ListaDocumenti, flagSemaforoIncassi);
                        }
                        if (!reponseUploadFile)
                        {
                            throw new Exception("errori in upload del file");
                        }

                        // The entry is marked sent before the cloud copy and file moves, so their
                        // failures do not make it pending again.
                        ListaDocumenti.trasmesso = true;

                        BoDocumentiInviati = true;

                        // The cloud result decides whether the local file may be deleted or is
                        // moved with a not-sent mark.
                        FlagFileTrasmessoCloud = UploadFileCloud(boInviaDocumentiAlCloud, ListaDocumenti, ref LogTrasmissioniCloud);

                        if (FileXML)
                        {
                            SpostamentoUploadFileXml(fileName, boInviaDocumentiAlCloud, ListaDocumenti, FlagFileTrasmessoCloud);
                        }
                        else
                        {
                            SpostamentoUploadFileTxt(boInviaDocumentiAlCloud, ListaDocumenti, FlagFileTrasmessoCloud);
                        }

                        ListaDocumenti.errori = false;

                        UpdateTextViewInvio();
                    }
                    catch (Exception ex)
                    {
                        TrasmissioneOK = false;
                        RunOnUiThread(() => {
                            string testo = ex.Message + "\r\n";
                            LogMessageTrasmissioni += WriteRowLog(ex.Message);
                            string testoObl = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoObl;
                        });
                        ListaDocumenti.errori = true;

                        // A dropped connection is rethrown past the outer catch so TrasmettiFiles
                        // stops the run.
                        if (ex.Message == "Connessione al server caduta")
                        {
                            throw new Exception(ex.Message);
                        }
                    }

                    // The cloud messages collected so far are appended to the log view after each
                    // entry.
                    RunOnUiThread(() => {
                        tvTrasmissioni.Text += LogTrasmissioniCloud;
                    });
                }


                #region DOCUMENTI DA CANCELLARE 
                // Pass state is reset so the deleted documents get their own first upload.
                boSoloSemaforoProcDoc = true;
                boErroreUploadFileUnico = false;
                foreach (STDO_ListaElencoTrasmissioni ListaDocumenti in listFilesExport.Where(wh => !wh.trasmesso && !wh.incasso && !wh.anagrafe && wh.documento_eliminato).ToList())
                {
                    if (boErroreUploadFileUnico)
                        continue;

                    try
                    {
                        bool FlagFileTrasmessoCloud = false;

                        string fileImport = "";
                        if (FileXML)
                        {
                            fileImport = ListaDocumenti.nomeXML;
                        }
                        else
                        {
                            if (ListaDocumenti.nomeTXT.Trim().Length > 0)
                            {
                                fileImport = ListaDocumenti.nomeTXT;
                            }
                            else
                            {
                                ListaDocumenti.errori = true;
                                continue;
                            }
                        }

                        string fileName = (new FileInfo(fileImport)).Name;
                        bool reponseUploadFile = true;
                        if (!SoloConversioneFile)
                        {
                            if (!boExportDocumentiUnicoFile || (boExportDocumentiUnicoFile && boSoloSemaforoProcDoc))
                            {
                                if (!File.Exists(fileImport))
                                {
                                    throw new Exception("Il file " + fileImport + " non è più presente sul dispositivo");
                                }

                                reponseUploadFile = UploadFile(fileImport, fileName, ListaDocumenti, flagSemaforoIncassi);
                                if (boExportDocumentiUnicoFile)
                                {
                                    if (!reponseUploadFile)
                                        boErroreUploadFileUnico = true;
                                    boSoloSemaforoProcDoc = false;
                                }
                            }
                        }
                        else
                        {
                            reponseUploadFile = GenerateFileSemaforoSoloConversione(fileImport, fileName, ListaDocumenti, flagSemaforoIncassi);
                        }
                        if (!reponseUploadFile)
                        {
                            throw new Exception("errori in upload del file");
                        }

                        ListaDocumenti.trasmesso = true;

                        BoDocumentiInviati = true;

                        FlagFileTrasmessoCloud = UploadFileCloud(boInviaDocumentiAlCloud, ListaDocumenti, ref LogTrasmissioniCloud);

                        if (FileXML)
                        {
                            SpostamentoUploadFileXml(fileName, boInviaDocumentiAlCloud, ListaDocumenti, FlagFileTrasmessoCloud);
                        }
                        else
                        {
                            SpostamentoUploadFileTxt(boInviaDocumentiAlCloud, ListaDocumenti, FlagFileTrasmessoCloud);
                        }

                        ListaDocumenti.errori = false;

                        UpdateTextViewInvio();
                    }
                    catch (Exception ex)
                    {
                        TrasmissioneOK = false;
                        RunOnUiThread(() => {
                            string testo = ex.Message + "\r\n";
                            LogMessageTrasmissioni += WriteRowLog(ex.Message);
                            string testoObl = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoObl;
                        });
                        ListaDocumenti.errori = true;

                        if (ex.Message == "Connessione al server caduta")
                        {
                            throw new Exception(ex.Message);
                        }
                    }

                    RunOnUiThread(() => {
                        tvTrasmissioni.Text += LogTrasmissioniCloud;
                    });
                }
                #endregion

            }
            catch (Exception ex)
            {
                if (ex.Message == "Connessione al server caduta")
                {
                    throw new Exception(ex.Message);
                }
                RunOnUiThread(() => {
                    string testo = "Errore durante l'invio " + ex.Message + "\r\n";
                    LogMessageTrasmissioni += WriteRowLog(ex.Message);
                    string testoObl = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoObl;
                });
            }
            #endregion

            #region INCASSI
            try
            {
                // Incassi and anagrafe entries are sent one by one, without the single-file rule;
                // anagrafe entries use their XML even when TXT conversion is on.
                foreach (STDO_ListaElencoTrasmissioni ListaIncassi in listFilesExport.Where(wh => ((!wh.trasmesso && wh.incasso) || (!wh.trasmesso && wh.anagrafe)) && !wh.documento_eliminato).ToList())
                {
                    try
                    {
                        bool FlagFileTrasmessoCloud = false;

                        string fileImport = "";
                        if (FileXML || ListaIncassi.anagrafe)
                        {
                            fileImport = ListaIncassi.nomeXML;
                        }
                        else
                        {
                            if (ListaIncassi.nomeTXT.Trim().Length > 0)
                            {
                                fileImport = ListaIncassi.nomeTXT;
                            }
                            else
                            {
                                ListaIncassi.errori = true;
                                continue;
                            }
                        }

                        string fileName = (new FileInfo(fileImport)).Name;
                        bool reponseUploadFile = true;
                        if (!SoloConversioneFile)
                        {
                            // Outside conversion-only mode, a local file removed since listing
                            // fails the entry instead of uploading nothing.
                            if (!File.Exists(fileImport))
                            {
                                throw new Exception("Il file " + fileImport + " non è più presente sul dispositivo");
                            }
                            reponseUploadFile = UploadFile(fileImport, fileName, ListaIncassi, flagSemaforoIncassi);
                        }
                        else
                        {
                            reponseUploadFile = GenerateFileSemaforoSoloConversione(fileImport, fileName, ListaIncassi, flagSemaforoIncassi);
                        }
                        if (!reponseUploadFile)
                        {
                            throw new Exception("errori in upload del file");
                        }

                        ListaIncassi.trasmesso = true;

                        BoDocumentiInviati = true;

                        // Any uploaded incasso makes TrasmettiFiles reload schedules and clear
                        // incassi afterwards.
                        if (ListaIncassi.incasso)
                            CaricaScadenze = true;

                        // UploadFileCloud skips incasso entries, so only anagrafe entries of this
                        // group can reach the cloud.
                        FlagFileTrasmessoCloud = UploadFileCloud(boInviaDocumentiAlCloud, ListaIncassi, ref LogTrasmissioniCloud);

                        if (FileXML)
                        {
                            SpostamentoUploadFileXml(fileName, boInviaDocumentiAlCloud, ListaIncassi, FlagFileTrasmessoCloud);
                        }
                        else
                        {
                            SpostamentoUploadFileTxt(boInviaDocumentiAlCloud, ListaIncassi, FlagFileTrasmessoCloud);
                        }

                        ListaIncassi.errori = false;

                        UpdateTextViewInvio();
                    }
                    catch (Exception ex)
                    {

                        TrasmissioneOK = false;
                        RunOnUiThread(() => {
                            string testo = ex.Message + "\r\n";
                            LogMessageTrasmissioni += WriteRowLog(ex.Message);
                            string testoObl = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoObl;
                        });
                        ListaIncassi.errori = true;

                        if (ex.Message == "Connessione al server caduta")
                        {
                            throw new Exception(ex.Message);
                        }
                    }

                    RunOnUiThread(() => {
                        tvTrasmissioni.Text += LogTrasmissioniCloud;
                    });

                }
            }
            catch (Exception exInvio)
            {
                if (exInvio.Message == "Connessione al server caduta")
                {
                    throw new Exception(exInvio.Message);
                }
                RunOnUiThread(() => {
                    string testo = "Errore durante l'invio " + exInvio.Message + "\r\n";
                    LogMessageTrasmissioni += WriteRowLog(exInvio.Message);
                    string testoObl = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoObl;
                });
            }
            #endregion

            #region STAMPE RESULT
            try
            {
                bool boSondaggiPdfGenerati = false;
                // stampe_result files are uploaded as they are with no "A" copy; a semaphore still
                // follows when InviaSemaforo is set, and conversion-only mode does not change this
                // group.
                foreach (STDO_ListaElencoTrasmissioni ListaStampeResult in listFilesExport.Where(wh => !wh.trasmesso && wh.stampe_result && !wh.documento_eliminato).ToList())
                {
                    try
                    {
                        string fileImport = ListaStampeResult.nomeXML;
                        string fileName = (new FileInfo(fileImport)).Name;
                        if (!File.Exists(fileImport))
                        {
                            throw new Exception("Il file " + fileImport + " non è più presente sul dispositivo");
                        }
                        bool reponseUploadFile = UploadFile(fileImport, fileName, ListaStampeResult, false);
                        if (!reponseUploadFile)
                        {
                            throw new Exception("errori in upload del file");
                        }

                        ListaStampeResult.trasmesso = true;

                        BoDocumentiInviati = true;

                        ListaStampeResult.errori = false;

                        boSondaggiPdfGenerati = true;

                        UpdateTextViewInvio();
                    }
                    catch (Exception ex)
                    {

                        TrasmissioneOK = false;
                        RunOnUiThread(() => {
                            string testo = ex.Message + "\r\n";
                            LogMessageTrasmissioni += WriteRowLog(ex.Message);
                            string testoObl = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoObl;
                        });

                        ListaStampeResult.errori = true;
                        if (ex.Message == "Connessione al server caduta")
                        {
                            throw new Exception(ex.Message);
                        }
                    }

                    RunOnUiThread(() => {
                        tvTrasmissioni.Text += LogTrasmissioniCloud;
                    });
                }
                // After at least one report upload, the stampe result folder is emptied except for
                // the file of the first stampe_result entry, matched by file name.
                if (boSondaggiPdfGenerati)
                {
                    FileInfo fileSondaggioDaMantenereInSD = new FileInfo(listFilesExport.Where(f => f.stampe_result).FirstOrDefault().nomeXML);

                    DirectoryInfo currentDirectory = new DirectoryInfo(PublicData.getPathStampeResult());
                    foreach (FileInfo fi in currentDirectory.GetFiles())
                    {
                        if (fi.Name != fileSondaggioDaMantenereInSD.Name)
                        {
                            File.Delete(fi.FullName);
                        }
                    }
                }
            }
            catch (Exception exInvio)
            {
                if (exInvio.Message == "Connessione al server caduta")
                {
                    throw new Exception(exInvio.Message);
                }
                RunOnUiThread(() => {
                    string testo = "Errore durante l'invio " + exInvio.Message + "\r\n";
                    LogMessageTrasmissioni += WriteRowLog(exInvio.Message);
                    string testoObl = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoObl;
                });
            }
            #endregion

            LogMessageTrasmissioni += WriteRowLog("--FINE INVIO DATI--");
            LogMessageTrasmissioni += "\r\n";

            // The final marker is sent on a fresh connection: the current one is closed and up to
            // NMaxRinvioFile attempts are made; with NMaxRinvioFile at 0 no attempt is made.
            if (!SoloConversioneFile)
            {
                #region RICONNESSIONE
                //RICONNESSIONE
                try
                {
                    FTP.Close();
                }
                catch (Exception) { }

                bool flagRiconnessione = false;
                try
                {
                    for (int i = 0; i < NMaxRinvioFile; i++)
                    {
                        if (Connessione())
                        {
                            flagRiconnessione = true;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    string Messaggio = "Errore durante la riconnessione al server impostato. Il sistema ha tentato di collegarsi per " + NMaxRinvioFile + " volte.";
                    LogMessageTrasmissioni += WriteRowLog(Messaggio);
                    RunOnUiThread(() => {
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = Messaggio + testoTemp;
                    });
                }

                #region INVIO VOCE TRASMISSIONE OK

                // Everything was sent but no reconnection succeeded, so no marker is sent; the
                // user is told to contact an administrator.
                if (!flagRiconnessione && TrasmissioneOK && InviaTrasmissioniOK)
                {
                    if (BoDocumentiInviati)
                    {
                        string Messaggio = "Non è stato possibile inviare il file TrasmissioneOK per mancanza di connessione anche se i files dei documenti/incassi sono stati completamente inviati. Contattare l'amministratore!";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });
                    }
                }

                // The marker holds the single ASCII byte "." and is written on the fresh
                // connection without a directory change; on failure RinvioFile retries it,
                // changing into DirExport on each attempt.
                if (flagRiconnessione && TrasmissioneOK && InviaTrasmissioniOK)
                {
                    if (BoDocumentiInviati)
                    {
                        try
                        {
                            LogMessageTrasmissioni += WriteRowLog("Invio file TrasmissioneOK.txt");

                            string oggetto = ".";
                            Byte[] ByteArray = Encoding.ASCII.GetBytes(oggetto);
                            MemoryStream stream = new MemoryStream(ByteArray, 0, ByteArray.Length);
                            try
                            {
                                FTP.Upload(ByteArray, "TrasmissioneOK.txt");
                            }
                            catch (Exception ex)
                            {
                                if (!RinvioFile("TrasmissioneOK.txt", ByteArray, "TrasmissioneOK.txt", ex.Message))
                                {
                                    throw new Exception("Errori in rinvio file TrasmissioneOK.txt");
                                }
                            }

                            LogMessageTrasmissioni += WriteRowLog("Invio file TrasmissioneOK.txt avvenuto con successo.");
                        }
                        catch (Exception exSemaforo)
                        {
                            RunOnUiThread(() => {
                                LogMessageTrasmissioni += WriteRowLog(exSemaforo.Message);
                                string testo = exSemaforo.Message + "\r\n";
                                string testoOld = tvTrasmissioni.Text;
                                tvTrasmissioni.Text = testo + testoOld;
                            });
                        }
                    }
                }

                #endregion

                #endregion
            }

            // Console trace of how many entries the export list holds at the end.
            string messaggioFineInvio = "[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] FINE INVIO DATI LISTAEXPORT " + listFilesExport.Count().ToString();
            Console.WriteLine(messaggioFineInvio);

            return true;
        }

        /// <summary>
        /// Uploads one local file as FileServer into the current FTP directory, with an optional
        /// "A" copy for incassi and optional semaphore files, calling RinvioFile after each failed
        /// upload. Returns false when an upload still fails or on any exception, and does not
        /// throw.
        /// </summary>
        private bool UploadFile(string FileLocale, string FileServer, STDO_ListaElencoTrasmissioni FileExport, bool GeneraFileIncassiA)
        {
            try
            {
                LogMessageTrasmissioni += WriteRowLog("->INVIO FILE " + FileLocale);

                // When new customers travel in document headers, anagrafe files are not uploaded;
                // their semaphore is still sent if enabled.
                if (!boExportClienteNuovoInTestataDocumento || !FileExport.anagrafe)
                {
                    if (FileExport.incasso && GeneraFileIncassiA)
                    {
                        // The copy replaces the first character of the server name, so "X123.txt"
                        // is also sent as "A123.txt".
                        string fileImportA = "A" + FileServer.Substring(1);
                        LogMessageTrasmissioni += WriteRowLog("Invio file " + fileImportA + " in corso...");

                        try
                        {
                            FTP.Upload(FileLocale, fileImportA);
                        }
                        catch (Exception ex)
                        {
                            if (!RinvioFile(FileLocale, null, fileImportA, ex.Message))
                            {
                                return false;
                            }
                        }

                        LogMessageTrasmissioni += WriteRowLog("Invio file " + fileImportA + " avvenuto con successo.");
                    }
                    try
                    {
                        // The main file goes after its "A" copy, so a failed copy stops the entry
                        // before the main upload.
                        FTP.Upload(FileLocale, FileServer);//Upload file
                    }
                    catch (Exception ex)
                    {
                        if (!RinvioFile(FileLocale, null, FileServer, ex.Message))
                        {
                            return false;
                        }
                    }

                    LogMessageTrasmissioni += WriteRowLog("Invio file " + FileLocale + " avvenuto con successo.");
                }

                // The semaphore holds a single space and is named "S" plus the server name, so
                // "X123.txt" gets "SX123.txt"; for incassi with the copy, "SA123.txt" follows.
                if (InviaSemaforo)
                {
                    LogMessageTrasmissioni += WriteRowLog("Invio file semaforo.");

                    string oggetto = " ";
                    Byte[] ByteArray = Encoding.ASCII.GetBytes(oggetto);
                    MemoryStream stream = new MemoryStream(ByteArray, 0, ByteArray.Length);

                    string SemaforoFileServer = "S" + FileServer;
                    try
                    {
                        FTP.Upload(ByteArray, SemaforoFileServer);
                    }
                    catch (Exception ex)
                    {
                        if (!RinvioFile(SemaforoFileServer, ByteArray, SemaforoFileServer, ex.Message))
                        {
                            return false;
                        }
                    }

                    LogMessageTrasmissioni += WriteRowLog("Invio file semaforo avvenuto con successo.");

                    if (FileExport.incasso && GeneraFileIncassiA)
                    {
                        LogMessageTrasmissioni += WriteRowLog("Invio file semaforo A.");

                        string fileSemaforoIncassiA = "SA" + FileServer.Substring(1);

                        try
                        {
                            FTP.Upload(ByteArray, fileSemaforoIncassiA);
                        }
                        catch (Exception ex)
                        {
                            if (!RinvioFile(fileSemaforoIncassiA, ByteArray, fileSemaforoIncassiA, ex.Message))
                            {
                                return false;
                            }
                        }
                        LogMessageTrasmissioni += WriteRowLog("Invio file semaforo A avvenuto con successo.");
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Retries one upload up to NMaxRinvioFile times: each attempt closes the client,
        /// reconnects through Connessione, changes into DirExport and uploads the local file, or
        /// the bytes when ByteArray is given. Returns true on the first success and false after the
        /// last attempt; progress lines go to both the log text and the log view, and every retried
        /// file lands in DirExport.
        /// </summary>
        private bool RinvioFile(string FileLocale, Byte[] ByteArray, string FileServer, string MessageExceptionOriginal)
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            string Messaggio = "";
            try
            {
                Messaggio = "-->SI SONO VERIFICATI ERRORI DURANTE L'INVIO DEL FILE " + FileLocale + "!!!";
                LogMessageTrasmissioni += WriteRowLog(Messaggio);
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });

                Messaggio = "L'ERRORE SEGNALATO E' " + MessageExceptionOriginal;
                LogMessageTrasmissioni += WriteRowLog(Messaggio);
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });

                Messaggio = "Il sistema proverà a riconnettersi e rinviare il file per un massimo di " + NMaxRinvioFile + " volte.";
                LogMessageTrasmissioni += WriteRowLog(Messaggio);
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });

                #region RICONNESSIONE
                // A failed reconnection, directory change or upload moves on to the next attempt;
                // with NMaxRinvioFile at 3 and the directory change failing each time, three
                // reconnects are made and false is returned.
                for (int i = 0; i < NMaxRinvioFile; i++)
                {
                    Messaggio = "RICONNESSIONE E UPLOAD DEL FILE N " + (i + 1).ToString() + " IN CORSO";
                    LogMessageTrasmissioni += WriteRowLog(Messaggio);
                    RunOnUiThread(() => {
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = Messaggio + testoTemp;
                    });

                    try
                    {
                        FTP.Close();
                    }
                    catch { }

                    Messaggio = "connessione n " + (i + 1).ToString() + " in corso...";
                    LogMessageTrasmissioni += WriteRowLog(Messaggio);
                    RunOnUiThread(() => {
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = Messaggio + testoTemp;
                    });
                    if (!Connessione())
                    {
                        Messaggio = "connessione n " + (i + 1).ToString() + " fallita";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });
                    }
                    else
                    {
                        Messaggio = "connessione n " + (i + 1).ToString() + " eseguita con successo.";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });

                        Messaggio = "connessione alla directory di export n " + (i + 1).ToString() + " in corso...";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });
                        try
                        {
                            FTP.ChangeDirectory(DirExport);
                        }
                        catch (Exception exConn)
                        {
                            Messaggio = "connessione alla directory di export n " + (i + 1).ToString() + " fallita: " + exConn.Message;
                            LogMessageTrasmissioni += WriteRowLog(Messaggio);
                            RunOnUiThread(() => {
                                string testoTemp = tvTrasmissioni.Text;
                                tvTrasmissioni.Text = Messaggio + testoTemp;
                            });
                            continue;
                        }
                        Messaggio = "connessione alla directory di export n " + (i + 1).ToString() + " eseguita con successo";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });

                        Messaggio = "rinvio del file n " + (i + 1).ToString() + " in corso...";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });
                        try
                        {
                            // A null ByteArray means FileLocale is a path on disk; otherwise the
                            // bytes are sent and FileLocale is only used in messages.
                            if (ByteArray == null)
                            {
                                FTP.Upload(FileLocale, FileServer);//Upload file
                            }
                            else
                            {
                                FTP.Upload(ByteArray, FileServer);//Upload file
                            }
                        }
                        catch (Exception exRinvio)
                        {
                            Messaggio = "rinvio del file n " + (i + 1).ToString() + " fallito: " + exRinvio.Message;
                            LogMessageTrasmissioni += WriteRowLog(Messaggio);
                            RunOnUiThread(() => {
                                string testoTemp = tvTrasmissioni.Text;
                                tvTrasmissioni.Text = Messaggio + testoTemp;
                            });
                            continue;
                        }
                        Messaggio = "rinvio del file n " + (i + 1).ToString() + " eseguito con successo!";
                        LogMessageTrasmissioni += WriteRowLog(Messaggio);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Messaggio + testoTemp;
                        });
                        return true;
                    }
                }
                return false;
                #endregion RICONNESSIONE

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Conversion-only counterpart of UploadFile: writes the "A" copy and the semaphore files
        /// into local folders instead of sending them. Returns false on any exception.
        /// </summary>
        private bool GenerateFileSemaforoSoloConversione(string FileLocale, string FileServer, STDO_ListaElencoTrasmissioni FileExport, bool GeneraFileIncassiA)
        {
            try
            {
                if (FileExport.incasso && GeneraFileIncassiA)
                {
                    // The "A" copy sits next to the local file; File.Copy does not overwrite, so
                    // an existing file with that name makes the call fail.
                    string fileImportA = Path.Combine(new FileInfo(FileLocale).Directory.FullName, "A" + FileServer.Substring(1));

                    File.Copy(FileLocale, fileImportA);

                    LogMessageTrasmissioni += WriteRowLog("Generazione file incassi " + fileImportA + " avvenuto con successo.");
                }

                if (InviaSemaforo)
                {
                    // When new customers travel in document headers, anagrafe entries get no
                    // semaphore here.
                    if (!boExportClienteNuovoInTestataDocumento || !FileExport.anagrafe)
                    {
                        LogMessageTrasmissioni += WriteRowLog("Genero file semaforo.");

                        string oggetto = " ";
                        Byte[] ByteArray = Encoding.ASCII.GetBytes(oggetto);
                        MemoryStream stream = new MemoryStream(ByteArray, 0, ByteArray.Length);

                        string SemaforoFileServer = "S" + FileServer;

                        string path = PublicData.getDocumentiPathExport(this);
                        // Semaphores go into the export folder with FileMode.Create, so an older
                        // semaphore of the same name is replaced.
                        FileStream semafororfile = new FileStream(path + SemaforoFileServer, FileMode.Create, FileAccess.Write);
                        stream.WriteTo(semafororfile);
                        semafororfile.Close();

                        if (FileExport.incasso && GeneraFileIncassiA)
                        {
                            string fileImportA = "SA" + FileServer.Substring(1);

                            FileStream semaforoIncfile = new FileStream(path + fileImportA, FileMode.Create, FileAccess.Write);
                            stream.WriteTo(semaforoIncfile);
                            semaforoIncfile.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the entry's XML to the cloud web service when cloud sending is on, skipping
        /// incassi and, when new customers travel in document headers, anagrafe entries. Returns
        /// true only when the service answers with an empty string; failures are logged, appended
        /// to LogTrasmissioniCloud for the view and not thrown.
        /// </summary>
        private bool UploadFileCloud(bool TrasmissioneCloud, STDO_ListaElencoTrasmissioni FileExport, ref string LogTrasmissioniCloud)
        {
            bool flagFileTrasmessoCloud = false;

            //INVIO DOCUMENTI AL CLOUD
            if (TrasmissioneCloud && !FileExport.incasso)
            {
                if (!boExportClienteNuovoInTestataDocumento || !FileExport.anagrafe)
                {
                    // Without a network the entry is not tried and counts as not sent to the
                    // cloud.
                    if (!PublicData.ISConnect((ConnectivityManager)GetSystemService(Context.ConnectivityService)))
                    {
                        string messaggio = "Trasmissione file " + FileExport.nomeXML + " al CLOUD non possibile per mancanza di connesione";

                        LogMessageTrasmissioni += WriteRowLog(messaggio);
                        LogTrasmissioniCloud = LogTrasmissioniCloud + messaggio + "\r\n";
                    }
                    else
                    {

                        var url = "http://cloud-service.example/zi/Servizi/ZI_Cross.asmx";
                        ServizioZIWeb.ZI_Cross servizioDoc = new ServizioZIWeb.ZI_Cross();
                        servizioDoc.Url = url;
                        // Each request may take up to 15 seconds.
                        servizioDoc.Timeout = 15000;
                        try
                        {
                            try
                            {
                                LogMessageTrasmissioni += WriteRowLog("--->Trasmissione file " + FileExport.nomeXML + " al CLOUD");

                                XmlDocument FilexmlDocTmp = new XmlDocument();
                                FilexmlDocTmp.Load(FileExport.nomeXML);
                                // The XML is loaded from disk and sent as a document; a non-empty
                                // answer is the service's error text.
                                var resp = servizioDoc.InserisciDocumento(FilexmlDocTmp, CODICE_DITTA, "FromZippyEvolution", IdentificativCloud);
                                if (resp.Trim().Length > 0)
                                {
                                    throw new Exception(resp);
                                }

                                flagFileTrasmessoCloud = true;
                            }
                            catch (WebException wex)
                            {
                                LogTrasmissioniCloud = LogTrasmissioniCloud + " -->Errore invio al CLOUD " + FileExport.nomeXML + ". Errore: " + wex.Message;

                                LogMessageTrasmissioni += WriteRowLog("Richiesta invio documento al CLOUD non riuscita:");
                                LogMessageTrasmissioni += WriteRowLog(wex.Message);

                                // For HTTP protocol errors the status code and description of the
                                // response are added to both logs.
                                if (wex.Status == WebExceptionStatus.ProtocolError)
                                {
                                    LogMessageTrasmissioni += WriteRowLog("Status Code : " + ((HttpWebResponse)wex.Response).StatusCode);
                                    LogMessageTrasmissioni += WriteRowLog("Status Description : " + ((HttpWebResponse)wex.Response).StatusDescription);

                                    LogTrasmissioniCloud = LogTrasmissioniCloud + ".Status Code : " + ((HttpWebResponse)wex.Response).StatusCode;
                                    LogTrasmissioniCloud = LogTrasmissioniCloud + " - Status Description : " + ((HttpWebResponse)wex.Response).StatusDescription;
                                }
                                LogTrasmissioniCloud = LogTrasmissioniCloud + "\r\n";
                            }
                        }
                        catch (Exception ex)
                        {
                            LogMessageTrasmissioni += WriteRowLog("Richiesta invio documento al CLOUD non riuscita:" + ex.Message);
                            LogTrasmissioniCloud = LogTrasmissioniCloud + "Trasmissione file " + FileExport.nomeXML + " al CLOUD non possibile per errore:" + ex.Message + "\r\n";
                        }
                    }
                }

            }

            return flagFileTrasmessoCloud;
        }

        /// <summary>
        /// Post-upload housekeeping when XML files are sent as they are. With deletion enabled, a
        /// document's XML is deleted unless its cloud copy failed, and the method ends; otherwise
        /// the document is moved to the sent area, marked not sent when the cloud copy failed.
        /// Incasso files are left in place, and failures only produce a warning asking the user to
        /// remove the file by hand.
        /// </summary>
        private void SpostamentoUploadFileXml(string NomeFile, bool TrasmissioneCloud, STDO_ListaElencoTrasmissioni FileExport, bool FileTrasmessoCloud)
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            try
            {
                if (EliminaFilesInvio && !FileExport.incasso)
                {
                    // When the cloud copy failed, the file is kept and moved instead, with
                    // boInviato false.
                    if (!TrasmissioneCloud || (TrasmissioneCloud && FileTrasmessoCloud))
                    {
                        try
                        {
                            LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeXML);
                            File.Delete(FileExport.nomeXML);
                            LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeXML + " avvenuto con successo.");
                        }
                        catch (Exception exDelete)
                        {
                            RunOnUiThread(() => {
                                string testo = "Attenzione che il file " + FileExport.descrizione
                                       + " è stato inviato ma non è stato possibile eliminarlo per:" + exDelete.Message
                                       + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                                LogMessageTrasmissioni += WriteRowLog(testo);
                                string testoTemp = tvTrasmissioni.Text;
                                tvTrasmissioni.Text = testo + testoTemp;
                            });
                        }
                        return;
                    }
                }

                //Sposta file incassi TXT, non inviare A su cloud in quanto non utile
                if (!FileExport.incasso)
                {
                    try
                    {
                        LogMessageTrasmissioni += WriteRowLog("Spostamento file " + NomeFile + " in inviati.");
                        bool boInviato = true;
                        if (TrasmissioneCloud && !FileTrasmessoCloud)
                            boInviato = false;

                        PublicData.DocumentoSpostainInviato(NomeFile, boInviato, FileExport.documento_eliminato);
                        LogMessageTrasmissioni += WriteRowLog("Spostamento file " + NomeFile + " in inviati avvenuta con successo.");
                    }
                    catch (Exception exDelete)
                    {
                        RunOnUiThread(() => {
                            string testo = "Attenzione che il file " + FileExport.descrizione
                                   + " è stato inviato ma non è stato possibile spostarlo nella cartella INVIATI per:" + exDelete.Message
                                   + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                            LogMessageTrasmissioni += WriteRowLog(testo);
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoTemp;
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => {
                    string testo = "Attenzione!!! Ci sono stati errori durante la cancellazione del documento inviato " + FileExport.descrizione
                       + " è stato inviato ma non è stato possibile spostarlo nella cartella INVIATI per:" + ex.Message
                       + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                    LogMessageTrasmissioni += WriteRowLog(testo);
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoTemp;
                });
            }
        }

        /// <summary>
        /// Post-upload housekeeping when TXT conversions are sent. With deletion enabled and no
        /// failed cloud copy, the XML and, outside conversion-only, the TXT are deleted. Otherwise
        /// the TXT is deleted outside conversion-only, documents are moved to the sent area with
        /// the cloud outcome, and anagrafe entries are moved with AnagrafeSpostainInviato. Incasso
        /// files are neither deleted nor moved here.
        /// </summary>
        private void SpostamentoUploadFileTxt(bool TrasmissioneCloud, STDO_ListaElencoTrasmissioni FileExport, bool FileTrasmessoCloud)
        {
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            try
            {
                if (EliminaFilesInvio && !FileExport.incasso)
                {
                    if (!TrasmissioneCloud || (TrasmissioneCloud && FileTrasmessoCloud))
                    {
                        try
                        {
                            LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeXML);
                            File.Delete(FileExport.nomeXML);
                            LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeXML + " avvenuto con successo.");
                        }
                        catch (Exception exDelete)
                        {
                            RunOnUiThread(() => {
                                string testo = "Attenzione che il file " + FileExport.descrizione
                                       + " è stato inviato ma non è stato possibile eliminarlo per:" + exDelete.Message
                                       + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                                LogMessageTrasmissioni += WriteRowLog(testo);
                                string testoTemp = tvTrasmissioni.Text;
                                tvTrasmissioni.Text = testo + testoTemp;
                            });
                        }

                        // Conversion-only keeps the TXT in the export folder, since the user moves
                        // it by hand.
                        if (SoloConversioneFile)
                        {
                            return;
                        }

                        try
                        {
                            if (!FileExport.anagrafe && File.Exists(FileExport.nomeTXT))
                            {
                                LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeTXT);
                                File.Delete(FileExport.nomeTXT);
                                LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeTXT + " avvenuto con successo.");
                            }
                        }
                        catch (Exception exDelete)
                        {
                            RunOnUiThread(() => {
                                string testo = "Attenzione che il file " + FileExport.nomeTXT
                                       + " è stato inviato ma non è stato possibile eliminarlo per:" + exDelete.Message
                                       + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                                LogMessageTrasmissioni += WriteRowLog(testo);
                                string testoTemp = tvTrasmissioni.Text;
                                tvTrasmissioni.Text = testo + testoTemp;
                            });
                        }
                        return;
                    }
                }

                //Sposta file incassi TXT, non inviare A su cloud in quanto non utile
                if (!SoloConversioneFile)
                {
                    try
                    {
                        if (!FileExport.anagrafe && !FileExport.incasso && File.Exists(FileExport.nomeTXT))
                        {
                            LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeTXT);
                            File.Delete(FileExport.nomeTXT);
                            LogMessageTrasmissioni += WriteRowLog("Eliminazione file " + FileExport.nomeTXT + " avvenuto con successo.");
                        }
                    }
                    catch (Exception exDelete)
                    {
                        RunOnUiThread(() => {
                            string testo = "Attenzione che il file " + FileExport.nomeTXT
                                   + " è stato inviato ma non è stato possibile eliminarlo per:" + exDelete.Message
                                   + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                            LogMessageTrasmissioni += WriteRowLog(testo);
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoTemp;
                        });
                    }
                }

                // The sent-area move marks the document not sent when its cloud copy failed.
                if (!FileExport.incasso && !FileExport.anagrafe)
                {
                    try
                    {
                        LogMessageTrasmissioni += WriteRowLog("Spostamento file " + FileExport.nomeXML + " in inviati.");
                        bool boInviato = true;
                        if (TrasmissioneCloud && !FileTrasmessoCloud)
                            boInviato = false;

                        // DocumentoSpostainInviato takes the file name only, the part after the
                        // last "/" of nomeXML.
                        PublicData.DocumentoSpostainInviato(FileExport.nomeXML.Substring(FileExport.nomeXML.LastIndexOf("/") + 1), boInviato, FileExport.documento_eliminato);
                        LogMessageTrasmissioni += WriteRowLog("Spostamento file " + FileExport.nomeXML + " in inviati avvenuto con successo.");
                    }
                    catch (Exception exDelete)
                    {
                        RunOnUiThread(() => {
                            string testo = "Attenzione che il file " + FileExport.nomeXML
                                   + " è stato inviato ma non è stato possibile spostarlo nella cartella INVIATI per:" + exDelete.Message
                                   + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                            LogMessageTrasmissioni += WriteRowLog(testo);
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoTemp;
                        });
                    }
                }

                if (FileExport.anagrafe)
                {
                    try
                    {
                        LogMessageTrasmissioni += WriteRowLog("Spostamento file " + FileExport.nomeXML + " in inviati.");

                        PublicData.AnagrafeSpostainInviato(FileExport.nomeXML.Substring(FileExport.nomeXML.LastIndexOf("/") + 1));
                        LogMessageTrasmissioni += WriteRowLog("Spostamento file " + FileExport.nomeXML + " in inviati avvenuto con successo.");
                    }
                    catch (Exception exDelete)
                    {
                        RunOnUiThread(() => {
                            string testo = "Attenzione che il file " + FileExport.nomeXML
                                   + " è stato inviato ma non è stato possibile spostarlo nella cartella INVIATI per:" + exDelete.Message
                                   + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                            LogMessageTrasmissioni += WriteRowLog(testo);
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoTemp;
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => {
                    string testo = "Attenzione!!! Ci sono stati errori durante la cancellazione del documento inviato " + FileExport.descrizione
                       + " è stato inviato ma non è stato possibile spostarlo nella cartella INVIATI per:" + ex.Message
                       + ".ELIMINARE IL FILE MANUALMENTE ALTRIMENTI VERRA' INVIATO UN'ALTRA VOLTA.\r\n";
                    LogMessageTrasmissioni += WriteRowLog(testo);
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoTemp;
                });
            }
        }

        /// <summary>
        /// Splits listFilesExport into sent and pending columns, each numbered from 1; for entries
        /// sent, pending, sent named a, b, c it shows "1.a" and "2.c" as sent and "1.b" as pending.
        /// The text is built on the calling thread and applied through RunOnUiThread.
        /// </summary>
        private void UpdateTextViewInvio()
        {
            TextView FilesDaInviare = FindViewById<TextView>(Resource.Id.txtFilesDaInviare);
            TextView FilesInviati = FindViewById<TextView>(Resource.Id.txtFilesInviati);
            string testodainviare = "";
            string testoinviati = "";
            int Cont3 = 0;
            int Cont4 = 0;
            for (int i = 0; i < listFilesExport.Count; i++)
            {
                if (listFilesExport[i].trasmesso)
                {
                    Cont4++;
                    testoinviati = testoinviati + Cont4.ToString() + "." + listFilesExport[i].descrizione + "\r\n";
                }
                else
                {
                    Cont3++;
                    testodainviare = testodainviare + Cont3.ToString() + "." + listFilesExport[i].descrizione + "\r\n";
                }
            }

            RunOnUiThread(() => { FilesDaInviare.Text = testodainviare;
                FilesInviati.Text = testoinviati; });
        }

        #endregion



        #region Ricezione Dati

        /// <summary>
        /// Downloads every pending import entry from DirImport into the local import folder, moving
        /// print images to the images folder and deleting server copies when configured. Socket
        /// errors lead to a reconnect and up to 20 tries of the same file; any other download error
        /// stops the remaining downloads. Per-file failures clear RicezioneOK, remove the partial
        /// local file and set errori; only the dropped-connection message reaches TrasmettiFiles.
        /// </summary>
        private bool RicezioneDati()
        {

            #region Usato per connessione

            LogMessageTrasmissioni += WriteRowLog("--INIZIO RICEZIONE DATI--");

            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            TrasmissioneOK = true;

            // If the directory change fails, the connection is reopened once and the change
            // repeated; a second failure ends reception with false.
            try
            {
                LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirImport);
                FTP.ChangeDirectory(DirImport);
                LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirImport + " avvenuta con successo.");
            }
            catch (Exception ex)
            {
                LogMessageTrasmissioni += WriteRowLog("Errore durante la connessione alla direcory " + DirImport + ": " + ex.Message);
                string Messaggio = "Errore durante la connessione alla directory " + DirImport + ": " + ex.Message + "\r\n";
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });

                //SE FTP FA DISCONNESSIONE STRANA PER CUI NON C'è LA DIRECTORY MI CONNETTO QUI
                Messaggio = "Riconnessione per blocco trasmissione\r\n";
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });
                LogMessageTrasmissioni += WriteRowLog("Riconnessione per blocco trasmissione");
                if (!Connessione())
                {
                    LogMessageTrasmissioni += WriteRowLog("Riconnessione per blocco trasmissione avvenuta con errore");
                    return false;
                }

                LogMessageTrasmissioni += WriteRowLog("Riconnessione per blocco trasmissione avvenuta con successo");
                Messaggio = "Riconnessione per blocco trasmissione avvenuta con successo\r\n";
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });

                LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirImport);
                try
                {
                    FTP.ChangeDirectory(DirImport);
                }
                catch (Exception ex1)
                {
                    LogMessageTrasmissioni += WriteRowLog(ex.Message);
                    Messaggio = "Errore durante la connessione alla directory " + DirImport + ":\r\n" + ex1.Message;
                    RunOnUiThread(() => {
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = Messaggio + testoTemp;
                    });
                    return false;
                }

                LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirImport + " avvenuta con successo.");
            }
            #endregion

            // Retry state kept across loop passes: the name of the file that last hit a socket
            // error and how many times it did.
            string nomefilerinominato = "";
            string errorfilerinominato = "";
            int NTentativiDownload = 0;
            try
            {
                for (int i = 0; i < listFilesImport.Count; i++)
                {
                    try
                    {
                        // Entries already received in this list are skipped, so a repeated run
                        // only fetches what is left.
                        if (listFilesImport[i].trasmesso) { continue; }

                        string nomefile = listFilesImport[i].nomeTXT;
                        // Directory entries "." and ".." are skipped.
                        if (nomefile.Trim() == ".") { continue; }
                        if (nomefile.Trim() == "..") { continue; }
                        LogMessageTrasmissioni += WriteRowLog("--- Ricezione file " + nomefile + " ---");

                        #region Download

                        //EFFETUO RICEZIONE FILES
                        bool BoFileXML = nomefile.Trim().ToLower().EndsWith(".xml");

                        try
                        {
                            // XML and TXT files may go to different local import folders.
                            nomefilerinominato = PublicData.getDocumentiPathImport(this, BoFileXML) + nomefile;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Errore durante la lettura della cartella di import locale: " + ex.Message);
                        }

                        // The server name must stay inside the import folder after the path is
                        // resolved; a name such as "../x.txt" is rejected and the file counts as
                        // failed.
                        if (!PercorsoInCartella(PublicData.getDocumentiPathImport(this, BoFileXML), nomefilerinominato))
                        {
                            throw new Exception("Nome file non valido: " + nomefile);
                        }

                        // A leftover local file is removed before downloading; a delete failure is
                        // ignored.
                        if (File.Exists(nomefilerinominato))
                        {
                            try
                            {
                                File.Delete(nomefilerinominato);
                            }
                            catch
                            { }
                        }

                        // Clients other than the native one read the server size before
                        // downloading; a size error fails the file.
                        if (FTP.tipoFTP != MeldaVia.Configurazioni.TipoFtp.Nativo)
                        {
                            long size_file_server = 0;
                            try
                            {
                                size_file_server = FTP.GetFileTransferSize(nomefile);
                            }
                            catch (Exception ex)
                            {
                                LogMessageTrasmissioni += WriteRowLog("errore durante la lettura del size del file " + ex.Message);
                                throw new Exception(ex.Message);
                            }
                            LogMessageTrasmissioni += WriteRowLog("file size " + size_file_server.ToString());
                        }

                        try
                        {
                            FTP.Download(nomefile, nomefilerinominato);
                        }
                        catch (Exception ex)
                        {
                            // A socket error is handled as a stalled transfer on a live
                            // connection: reconnect, return to DirImport, then either write an
                            // empty local file or retry the same index.
                            if (ex.Message.Contains("SOCKETERROR"))
                            {
                                
                                LogMessageTrasmissioni += WriteRowLog("ERRORE IN DOWNLOAD DEL FILE " + nomefile + "!!!La connessione c'è ma la trasmissione potrebbe essere bloccata");

                                LogMessageTrasmissioni += WriteRowLog("Riconnessione per blocco trasmissione");
                                if (!Connessione())
                                {
                                    throw new Exception("CONNECTFAILED GETFILE");
                                }

                                try
                                {
                                    LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirImport);
                                    FTP.ChangeDirectory(DirImport);
                                    LogMessageTrasmissioni += WriteRowLog("Cambio directory in " + DirImport + " avvenuta con successo.");
                                }
                                catch (Exception ex2)
                                {
                                    throw new Exception("CONNECTFAILED GETFILE " + ex2);
                                }


                                // A zero-byte server file is written as an empty local file and
                                // counted as received.
                                if (FTP.GetFileTransferSize(nomefile) == 0)
                                {
                                    LogMessageTrasmissioni += WriteRowLog("Il file è a 0 byte. Lo scrivo vuoto in locale");
                                    if (File.Exists(nomefilerinominato))
                                    {
                                        File.Delete(nomefilerinominato);
                                    }
                                    File.WriteAllText(nomefilerinominato, "");
                                }
                                else
                                {
                                    LogMessageTrasmissioni += WriteRowLog("Riprovo download del file");

                                    // The count restarts at 1 when a different file fails; the
                                    // same file failing again increments it, so its 20th failed
                                    // try throws and the remaining files are not tried.
                                    if (errorfilerinominato.Trim().Length == 0 || errorfilerinominato.Trim() != listFilesImport[i].nomeTXT)
                                    {
                                        NTentativiDownload = 1;
                                        errorfilerinominato = listFilesImport[i].nomeTXT;
                                    }
                                    else
                                    {
                                        NTentativiDownload++;
                                    }

                                    //TENTATIVO DI RILETTURA DEL FILE PER 20 VOLTE
                                    if (NTentativiDownload >= 20)
                                    {
                                        throw new Exception("CONNECTFAILED GETFILE");
                                    }

                                    // Decrementing i makes the loop's increment land on the same
                                    // file again.
                                    i = i - 1;
                                    continue;
                                }
                            }
                            else
                            {
                                // Any download error other than a socket error stops reception.
                                LogMessageTrasmissioni += WriteRowLog("ERRORE IN DOWNLOAD DEL FILE " + nomefile + "!!!La connessione potrebbe essere caduta");
                                LogMessageTrasmissioni += WriteRowLog("Trasmissione interrotta");
                                throw new Exception("CONNECTFAILED GETFILE");
                            }
                        }

                        if (File.Exists(PublicData.getDocumentiPathImport(this, false) + listFilesImport[i].nomeTXT))
                        {
                            FileInfo fInfD = new FileInfo(PublicData.getDocumentiPathImport(this, false) + listFilesImport[i].nomeTXT);
                            LogMessageTrasmissioni += WriteRowLog("totale size download " + fInfD.Length);
                        }

                        // se file è di tipo immagine stampe, lo sposto dalla cartella Import alla cartella Immagini
                        if (listFilesImport[i].img_stampe)
                        {
                            string PathImmagini = Path.Combine(ApplicationStatic.PathImmagini, listFilesImport[i].nomeTXT);
                            if (PathImmagini.Trim().Length > 0)
                            {
                                if (File.Exists(PathImmagini))
                                {
                                    File.Delete(PathImmagini);
                                }

                                File.Move(nomefilerinominato, PathImmagini);
                            }
                        }

                        #endregion

                        LogMessageTrasmissioni += WriteRowLog("Ricezione file " + nomefile + " avvenuto con successo.");
                        // Marked received before the optional server deletion, so a deletion
                        // failure does not queue the file again.
                        listFilesImport[i].trasmesso = true;

                        //CANCELLA FILES
                        if (EliminaFilesRicezione)
                        {
                            try
                            {
                                LogMessageTrasmissioni += WriteRowLog("Cancellazione file " + nomefile + " dal server.");
                                FTP.DeleteFile(nomefile);
                                LogMessageTrasmissioni += WriteRowLog("Cancellazione file " + nomefile + " dal server avvenuto con successo.");
                            }
                            catch (Exception exDelete)
                            {
                                LogMessageTrasmissioni += WriteRowLog(exDelete.Message);
                                listFilesImport[i].errori = true;
                                string descrizioneFile = listFilesImport[i].descrizione;
                                RunOnUiThread(() => {
                                    string testo = "Attenzione che il file " + descrizioneFile
                                           + " è stato importato ma non è stato possibile eliminarlo dal server per:" + exDelete.Message
                                           + ".\r\n";
                                    string testoOld = tvTrasmissioni.Text;
                                    tvTrasmissioni.Text = testo + testoOld;
                                });
                            }
                        }

                        listFilesImport[i].errori = false;

                        UpdateTextViewRicezione();
                    }
                    catch (Exception ex)
                    {
                        LogMessageTrasmissioni = LogMessageTrasmissioni + "Errore in download del file: " + WriteRowLog(ex.Message);

                        // One failed file is enough for the caller to get Result.Canceled.
                        RicezioneOK = false;
                        RunOnUiThread(() => {
                            string testo = ex.Message + "\r\n";
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = testo + testoTemp;
                        });

                        // The partial file is removed from the TXT import folder, and only when
                        // the path stays inside that folder.
                        string cartellaEliminazione = PublicData.getDocumentiPathImport(this, false);
                        string eliminafile = cartellaEliminazione + listFilesImport[i].nomeTXT;

                        if (PercorsoInCartella(cartellaEliminazione, eliminafile) && File.Exists(eliminafile))
                        {
                            File.Delete(eliminafile);
                        }

                        listFilesImport[i].errori = true;

                        // A failed reconnect or the 20th failed try becomes a timeout that the
                        // outer catch logs, ending reception with the remaining files still
                        // pending.
                        if (ex.Message.Contains("CONNECTFAILED GETFILE"))
                        {
                            throw new Exception("Connect timeout. Trasmissione interrotta.");
                        }

                    }
                }
            }
            catch (Exception exRicezione)
            {
                if (exRicezione.Message == "Connessione al server caduta")
                {
                    throw new Exception(exRicezione.Message);
                }
                RunOnUiThread(() => {
                    string testo = "Errore durante la ricezione " + exRicezione.Message + "\r\n";
                    LogMessageTrasmissioni += WriteRowLog(exRicezione.Message);
                    string testoOld = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = testo + testoOld;
                });
            }

            LogMessageTrasmissioni += WriteRowLog("--FINE RICEZIONE DATI--");
            LogMessageTrasmissioni += "\r\n";
            return true;
        }

        /// <summary>
        /// Returns true when percorso, after resolving relative parts, lies inside cartella. A
        /// separator is appended to the folder so "/data/import2/a.txt" does not match
        /// "/data/import", and "/data/import/../x.txt" resolves to "/data/x.txt" and fails. An
        /// empty folder means the current directory, and the comparison is ordinal, so case
        /// matters.
        /// </summary>
        private static bool PercorsoInCartella(string cartella, string percorso)
        {
            string cartellaCompleta = Path.GetFullPath(string.IsNullOrEmpty(cartella) ? "." : cartella);
            if (!cartellaCompleta.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                cartellaCompleta += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(percorso).StartsWith(cartellaCompleta, StringComparison.Ordinal);
        }

        /// <summary>
        /// Runs after incassi were sent: clears the local schedule file unless exposure is net of
        /// incassi, removes the sent incassi, stores ContatoreIncassi as the new FEXPORTINCASSI
        /// value, copies the removed incassi to history and reloads schedules from the server. Each
        /// step's error is logged and shown, and only an unexpected exception ends the method
        /// early.
        /// </summary>
        private void TrasmissioneCaricaScadenze()
        {
            LogMessageTrasmissioni += WriteRowLog("--INIZIO CARICAMENTO ARCHIVIO SCADENZE E INCASSI--");

            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.txtLogTrasmissioni);

            try
            {
                //Svuoto archivio lista scadenze
                bool EsposizioneAlNettoDegliIncassi = MeldaVia.Configurazioni.getEsposizioneAlNettoDegliIncassi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                string fileScadenze = PublicData.FilePathXML + GetString(Resource.String.FILE_SCADENZE).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                string Log = "";
                // With exposure net of incassi the local schedules are kept as they are.
                if (!EsposizioneAlNettoDegliIncassi)
                {
                    Log = MeldaVia.Func_Generiche.EliminaScadenze(ref PublicData.List_Scadenze, fileScadenze);
                    if (Log.Trim().Length > 0)
                    {
                        Log = "Errore durante la depurazione di scadenze --> " + Log;
                        LogMessageTrasmissioni += WriteRowLog(Log);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Log + testoTemp;
                        });
                    }
                }

                Log = "";
                try
                {
                    RENRIRIA.BL.Managers.IncassiManager incassiManager = new RENRIRIA.BL.Managers.IncassiManager();

                    // The list is read before deletion, so the history save below gets the same
                    // incassi that were removed.
                    List<PELLEDEX.Models.INCASSI> incassi = incassiManager.GetIncassi(boGestioneVersamenti);

                    LogMessageTrasmissioni += WriteRowLog("incassi da eliminare " + incassi.Count);
                    try
                    {
                        // With boGestioneVersamenti only the incassi returned by GetIncassi are
                        // deleted; otherwise every incasso is removed at once.
                        if (boGestioneVersamenti)
                        {
                            foreach (PELLEDEX.Models.INCASSI incasso in incassi)
                            {
                                incassiManager.EliminaIncasso(incasso);
                            }
                        }
                        else
                        {
                            incassiManager.EliminaAllIncassi();
                        }
                    }
                    catch (Exception exEliminaIncassi)
                    {
                        LogMessageTrasmissioni += WriteRowLog("ATTENZIONE! non siamo riusciti ad eliminare gli incassi inviati.Contattattare l'emministratore!!!:" + exEliminaIncassi.Message);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Log + testoTemp;
                        });
                    }
                    LogMessageTrasmissioni += WriteRowLog("incassi eliminati con successo");

                    //AGGIORNAMENTO CONTATORI INCASSI
                    LogMessageTrasmissioni += WriteRowLog("aggiornamento incassi contatore file txt " + ContatoreIncassi.ToString());
                    RENRIRIA.BL.Managers.SystemContatoriManager contaManager = new RENRIRIA.BL.Managers.SystemContatoriManager();
                    try
                    {
                        // Stores the value read with GetNextContatoreNoUpdate at the start of the
                        // run, so the next incassi export continues from it.
                        contaManager.UpdateContatore("FEXPORTINCASSI", ContatoreIncassi);

                        LogMessageTrasmissioni += WriteRowLog("aggiornamento incassi contatore file txt avvenuto con successo");
                    }
                    catch (Exception exContEx)
                    {
                        Log = "Errore durante l'aggiornamento del contatore incassi!Contattare l'amministratore prima di rinviare gli incassi: " + exContEx.Message;
                        LogMessageTrasmissioni += WriteRowLog(Log);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Log + testoTemp;
                        });
                    }

                    //SALVAGGIO INCASSI IN INCASSI_HISTORY
                    LogMessageTrasmissioni += WriteRowLog("Salvataggio incassi in incassi history");
                    try
                    {
                        incassiManager.SalvaIncassiHistory(incassi);
                        LogMessageTrasmissioni += WriteRowLog("salvataggio incassi history avvenuto con successo");
                    }
                    catch (Exception exEx)
                    {
                        Log = "Errore durante il salvataggio degli incassi history!Contattare l'amministratore prima di rinviare gli incassi: " + exEx.Message;
                        LogMessageTrasmissioni += WriteRowLog(Log);
                        RunOnUiThread(() => {
                            string testoTemp = tvTrasmissioni.Text;
                            tvTrasmissioni.Text = Log + testoTemp;
                        });
                    }
                }
                catch (Exception exInc)
                {
                    Log = exInc.Message;
                }

                //Leggo lista scadenze dal server
                Log =   Log + PublicData.CaricaListe(PublicData.TipoCaricamento.SCADENZE, PublicData.utente.CodiceRuolo, this, -1);
                if (Log.Trim().Length > 0)
                {
                    LogMessageTrasmissioni += WriteRowLog(Log);
                    RunOnUiThread(() => {
                        string testoTemp = tvTrasmissioni.Text;
                        tvTrasmissioni.Text = Log + testoTemp;
                    });
                }
            }
            catch (Exception ex)
            {
                LogMessageTrasmissioni += WriteRowLog(ex.Message);
                string Messaggio = "Errore durante il caricamento di INCASSI e SCADENZE " + DirImport + ":\r\n" + ex.Message;
                RunOnUiThread(() => {
                    string testoTemp = tvTrasmissioni.Text;
                    tvTrasmissioni.Text = Messaggio + testoTemp;
                });
                return;
            }

            LogMessageTrasmissioni += WriteRowLog("--FINE CARICAMENTO ARCHIVIO SCADENZE E INCASSI--");
            LogMessageTrasmissioni += "\r\n";

        }

        /// <summary>
        /// Import-side twin of UpdateTextViewInvio: received and pending columns are numbered
        /// separately and applied on the UI thread.
        /// </summary>
        private void UpdateTextViewRicezione()
        {
            TextView FilesDaRicevere = FindViewById<TextView>(Resource.Id.txtFilesDaRicevere);
            TextView FilesRicevuti = FindViewById<TextView>(Resource.Id.txtFilesRicevuti);
            string testodaricevere = "";
            string testoricevuti = "";
            int Cont3 = 0;
            int Cont4 = 0;
            for (int i = 0; i < listFilesImport.Count; i++)
            {
                if (listFilesImport[i].trasmesso)
                {
                    Cont4++;
                    testoricevuti = testoricevuti + Cont4.ToString() + "." + listFilesImport[i].descrizione + "\r\n";
                }
                else
                {
                    Cont3++;
                    testodaricevere = testodaricevere + Cont3.ToString() + "." + listFilesImport[i].descrizione + "\r\n";
                }
            }

            RunOnUiThread(() => { FilesDaRicevere.Text = testodaricevere;
                FilesRicevuti.Text = testoricevuti; });
        }

        #endregion
    }
}
