/*
 * Downloads a company's custom print files over FTPS into local folders and shows a running log in
 * the output TextView, with the newest line first. OnCreate queues TrasmettiFiles on a thread-pool
 * thread the first time the activity is created. TrasmettiFiles reads the port and host from
 * shared preferences, then builds and connects the shared ftp client. TrasmissioneRicezioneDati
 * then enters the company's MODULI folder and later its REPORT folder, downloading each listed
 * file. InElaborazione stays true while this runs and blocks Back and Home. OnStop saves the log
 * to preferences, and RefreshList restores it when Memory.LoadData returned true in OnCreate.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using MeldaVia;
using belvobex.Core;
using Android.Preferences;
using Android.Content;
using System.Text;
using SOLLETIX;
using System.Threading;
using FragmentTransaction = Android.App.FragmentTransaction;
using Android.Content.Res;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace belvobex
{
    /// <summary>
    /// Rotation and screen-size changes do not recreate the activity, so a running transfer and its
    /// log stay on screen when the device turns.
    /// </summary>
    [Activity(Label = "@string/ac_downloadstampepersonalizzate_label",ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ac_DownloadStampePersonalizzate : Activity
    {
        private List<STDO_Lista4Elenco> ListRicevi = new List<STDO_Lista4Elenco>();
        MeldaVia.Configurazioni.TipoFtp TipoFTP;
        int FTPTimeout;
        /// <summary>
        /// TrasmettiFiles creates this client, and TrasmissioneRicezioneDati and both ConnectDir
        /// methods share it. Those methods assume it is already set and connected.
        /// </summary>
        ftp FTP;
        //indica se è in atto la trasmissione di dati
        bool InElaborazione;
        //Appena effettuato l'accesso per qulache strano motivo il S/O elimina le variabili in memoria senza distrugerle del tutto.
        //In questo caso ripristino la memoria dall'archivio locale
        bool AppLoadMemory;
        /// <summary>
        /// TrasmettiFiles fills these in just before it builds the client. The user name and
        /// password are fixed there, while PortaFTP and Host come from preferences.
        /// </summary>
        public string UserNameFTP;
        public string passwordFTP;
        public int PortaFTP;
        public string Host;
        public bool FtpPassivo;
        /// <summary>
        /// Set when TrasmissioneRicezioneDati starts and read on the UI thread at its end to show
        /// how long the download took.
        /// </summary>
        private DateTime dataStartTrasmissione;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
            // This result is kept in AppLoadMemory, and OnResume uses it to decide whether
            // RefreshList must restore the saved log.
            AppLoadMemory = Memory.LoadData(settings, this, true);
            PublicData.SetTheme(bundle, this);
            this.SetTheme(PublicData.mThemeId);
            SetContentView(Resource.Layout.trasmissioneDati);
            // Locks the screen to the orientation recorded in ApplicationStatic. Portrait turns
            // into reverse portrait only at a 180° rotation. Any other orientation becomes
            // landscape, reversed only at 270°.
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
            ActionBar actionBar = this.ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.UseLogo;
            actionBar.SetDisplayShowHomeEnabled(true);
            // Only a fresh start launches the transfer, so a recreation from saved state does not
            // queue it again. The work runs off the UI thread, and every UI update inside it goes
            // through RunOnUiThread.
            if (bundle == null)
            {
                actionBar.Subtitle = "FTPS";
                System.Threading.ThreadPool.QueueUserWorkItem(o => TrasmettiFiles());
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public override bool OnKeyDown([GeneratedEnum] Android.Views.Keycode keyCode, KeyEvent e)
        {
            // While a transfer runs, the Back key is consumed by returning true, so the screen
            // cannot be left mid-download. Otherwise the default handling applies.
            if ((keyCode == Keycode.Back) && this.InElaborazione)
            {
                return true;
            }
            else
            {
                return base.OnKeyDown(keyCode, e);
            }
        }

        private void TrasmettiFiles()
        {
            // Every exit path below sets this back to false so the screen can be left again. That
            // includes the early returns for a non-numeric port, a setup error or a failed
            // connection.
            InElaborazione = true;
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.output);
            //Esempio di come trovare nel thread principale l'oggetto che non posso trovare in un thread differente

            RunOnUiThread(() => tvTrasmissioni.Text = "");
            try
            {
                // Each new line is put in front of the existing text, so the log reads newest
                // first.
                RunOnUiThread(() => { tvTrasmissioni.Text = "I N I Z I O   D O W N L O A D   S T A M P E   P E R S O N A L I Z Z A T E\r\n" + tvTrasmissioni.Text; });
                UserNameFTP = "ftpuser01";
                passwordFTP = "<FTP_PASSWORD>";
                // Address and port of the custom prints server come from the settings, with the maker's server as default.
                ISharedPreferences impostazioni = PreferenceManager.GetDefaultSharedPreferences(this);
                // The port is stored as text and defaults to "21". Convert.ToInt32 throws on
                // anything non-numeric, such as "21a", and the run then stops with a message
                // before any connection is attempted.
                string t = impostazioni.GetString("PortaFtpStampePersonalizzate", "21");
                try
                {
                    PortaFTP = Convert.ToInt32(t);
                }
                catch
                {
                    RunOnUiThread(() => { tvTrasmissioni.Text = "La porta ftp configurata deve essere numerica\r\n" + tvTrasmissioni.Text; });
                    InElaborazione = false;
                    return;
                }

                Host = impostazioni.GetString("HostFtpStampePersonalizzate", "files.vendor.example");
                // Passive mode, FTPS and a timeout of 20 are fixed here and passed to the ftp
                // constructor in its parameter order.
                FtpPassivo = true;
                TipoFTP = MeldaVia.Configurazioni.TipoFtp.FTPS;
                FTPTimeout = 20;
                FTP = new ftp(Host, UserNameFTP, passwordFTP, PortaFTP, FtpPassivo, TipoFTP, FTPTimeout);
            }
            catch (Exception e)
            {
                Exception exRicezione = e;
                RunOnUiThread(() => { tvTrasmissioni.Text = ("Errore durante la preparazione dei dati da ricevere :" + exRicezione.Message + "\r\n") + tvTrasmissioni.Text; });
                InElaborazione = false;
                return;
            }
            TextView output = FindViewById<TextView>(Resource.Id.output);
            try
            {
                RunOnUiThread(() => { tvTrasmissioni.Text = "Connessione in corso...\r\n" + tvTrasmissioni.Text; });

                FTP.Connect();
                RunOnUiThread(() => { tvTrasmissioni.Text = "Connessione stabilita.\r\n" + tvTrasmissioni.Text; });
            }
            catch (Exception e)
            {
                Exception exRicezione = e;
                RunOnUiThread(() => { tvTrasmissioni.Text = ("Errore durante la connessione al server host " + Host + ":" + exRicezione.Message + "\r\n") + tvTrasmissioni.Text; });
                InElaborazione = false;
                // The client is closed only when IsConnect reports an open session after the
                // failed Connect.
                if (FTP.IsConnect()) { FTP.Close(); }
                return;
            }

            try
            {
                // Any exception that leaves the download is logged here instead of ending the
                // thread, so the close and the reset of InElaborazione below still happen. One
                // example is a dropped connection that outlasted its retries.
                TrasmissioneRicezioneDati();
            }
            catch (Exception e)
            {
                Exception exRicezione = e;
                RunOnUiThread(() => { tvTrasmissioni.Text = ("Errore durante la ricezione " + exRicezione.Message + "\r\n") + tvTrasmissioni.Text; });
            }

            // The end marker is written and the connection closed whether or not the download
            // succeeded.
            this.RunOnUiThread(() => { tvTrasmissioni.Text = "F I N E  D O W N L O A D\r\n" + tvTrasmissioni.Text; });
            if (FTP.IsConnect()) { FTP.Close(); }
            InElaborazione = false;
        }

        /// <summary>
        /// Returns true when setup fails: no company code, a folder that cannot be entered, or a
        /// failed listing. Otherwise it returns Errore, which turns true when any single file fails
        /// for a reason other than a dropped connection. The MODULI phase finishes before the
        /// REPORT phase starts.
        /// </summary>
        private bool TrasmissioneRicezioneDati()
        {
            bool Errore = false;
            List<string> List_FilesModuliDownload = new List<string>();
            List<string> List_FilesReportDownload = new List<string>();
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.output);
            dataStartTrasmissione = DateTime.Now;
            RunOnUiThread(() => { tvTrasmissioni.Text = "-- RICEZIONE DATI --\r\n" + tvTrasmissioni.Text; });

            string CodiceDitta = "";
            try
            {
                CodiceDitta = PublicData.getCodiceDitta();
                // A code made only of spaces counts as missing, so a blank code stops the method
                // before any server folder is changed.
                if (CodiceDitta.Trim().Length == 0)
                {
                    throw new Exception("Non hai impostato il codice ditta. Impossibile continuare.");
                }
            }
            catch (Exception ex) { string Messaggio = ex.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }

            try
            {
                string pathStampe = ConnectDirModuli(CodiceDitta);
            }
            catch (Exception ex) { string Messaggio = ex.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }

            string localpathdittamoduli = ""; //path di storage
            string localpathditttareport = ""; //path di storage
            try
            {
                this.RunOnUiThread(() => { tvTrasmissioni.Text = "Preparazione dei moduli da ricevere in corso...\r\n" + tvTrasmissioni.Text; });
                // The listing is taken after ConnectDirModuli, so it names the files in the
                // company's MODULI folder. The local report folder for the second phase is also
                // worked out here, once.
                List_FilesModuliDownload = FTP.ListFile().ToList();
                var pathstampe = PublicData.getPathStampePersonalizzate();
                localpathdittamoduli = PublicData.getPathStampeModuli(pathstampe);
                localpathditttareport = PublicData.getPathStampeReport(pathstampe);              
                this.RunOnUiThread(() => { tvTrasmissioni.Text = "Fine preparazione dei moduli da ricevere.\r\n" + tvTrasmissioni.Text; });
            }
            catch (Exception ex) { string Messaggio = "Errore durante la preparazione dei dati da ricevere:\r\n" + ex.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }
            string nomefileInErrore = "";
            // These two values count consecutive connection drops on the same file. They are reset
            // before the report phase.
            int TrovaErroreStessoFile = 0;
            try
            {
                for (int i = 0; i < List_FilesModuliDownload.Count; i++)
                {
                    try
                    {
                        string NomeFileDOWN = (List_FilesModuliDownload[i]).ToString();
                        RunOnUiThread(() => { tvTrasmissioni.Text = "Ricezione file " + NomeFileDOWN + "\r\n" + tvTrasmissioni.Text; });
                        // PercorsoLocale rejects names that could point outside the local folder.
                        // That exception is caught below like any other non-connection error: it
                        // sets Errore, and the loop moves on to the next file.
                        string filelocaledaxml = PercorsoLocale(localpathdittamoduli, NomeFileDOWN);
                        FTP.Download(NomeFileDOWN, filelocaledaxml);
                    }
                    catch (Exception ex)
                    {
                        // Only the exact message "Connessione al server caduta" triggers a retry.
                        // The folder is entered again through ConnectDirModuli, and if that fails
                        // the whole method ends, returning true.
                        if (ex.Message == "Connessione al server caduta")
                        {
                            //per ora gestisco il problema con un messaggio che dovrebbe aiutare l'assistenza in soccorso dell'operatore
                            try
                            {
                                ConnectDirModuli(CodiceDitta);
                            }
                            catch (Exception exx) { string Messaggio = exx.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }
                            // The counter restarts at 1 whenever the failing file differs from the
                            // last one, and it grows when the same file fails again. Example: if
                            // file A drops 20 times in a row, the count goes 1, 2 … 20 and the
                            // twentieth failure throws. If A drops twice and then B drops, B
                            // starts at 1.
                            if (nomefileInErrore.Trim().Length == 0 || nomefileInErrore.Trim() != (List_FilesModuliDownload[i]).ToString())
                            {
                                TrovaErroreStessoFile = 1;
                                nomefileInErrore = (List_FilesModuliDownload[i]).ToString();
                            }
                            else
                            {
                                TrovaErroreStessoFile++;
                            }
                            if (TrovaErroreStessoFile >= 20)
                            {
                                throw new Exception(ex.Message);
                            }
                            else
                            {
                                // Stepping i back by one makes the loop's i++ land on the same
                                // index, so the same file is tried again.
                                int i2 = i;
                                i = i2 - 1;
                            }
                        }
                        else
                        {
                            // Other errors do not stop the loop. The file is skipped, its message
                            // is logged and the method will return true.
                            Errore = true;
                            this.RunOnUiThread(() => { tvTrasmissioni.Text = ex.Message + "\r\n" + tvTrasmissioni.Text; });
                        }
                    }
                }

            }
            catch (Exception ez)
            {
                Exception exRicezione = ez;
                // The retry-limit exception carries the same message, so it is passed up to
                // TrasmettiFiles and the report phase is not attempted. Any other message is
                // logged and the report phase still runs.
                if (exRicezione.Message == "Connessione al server caduta")
                {
                    throw new Exception(exRicezione.Message);
                }
                this.RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante la ricezione " + exRicezione.Message + "\r\n" + tvTrasmissioni.Text; });
            }

            //***
            try
            {
                // The client moves from MODULI to the company's REPORT folder, so the listing
                // below returns report files.
                ConnectDirReport(CodiceDitta);
            }
            catch (Exception ex) { string Messaggio = ex.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }
            try
            {
                this.RunOnUiThread(() => { tvTrasmissioni.Text = "Preparazione dei report da ricevere in corso...\r\n" + tvTrasmissioni.Text; });
                List_FilesReportDownload = FTP.ListFile().ToList();
                this.RunOnUiThread(() => { tvTrasmissioni.Text = "Fine preparazione dei report da ricevere.\r\n" + tvTrasmissioni.Text; });
            }
            catch (Exception ex) { string Messaggio = "Errore durante la preparazione dei da ricevere:\r\n" + ex.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }
            // Clearing these means failures from the modules phase do not count toward the report
            // retries.
            nomefileInErrore = "";
            TrovaErroreStessoFile = 0;
            try
            {
                // Same retry rules as the modules loop, except that it reconnects with
                // ConnectDirReport and writes into the local report folder.
                for (int i = 0; i < List_FilesReportDownload.Count; i++)
                {
                    try
                    {
                        string NomeFileDOWN = (List_FilesReportDownload[i]).ToString();
                        RunOnUiThread(() => { tvTrasmissioni.Text = "Ricezione file " + NomeFileDOWN + "\r\n" + tvTrasmissioni.Text; });
                        string filelocaledaxml = PercorsoLocale(localpathditttareport, NomeFileDOWN);
                        FTP.Download(NomeFileDOWN, filelocaledaxml);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message == "Connessione al server caduta")
                        {
                            //per ora gestisco il problema con un messaggio che dovrebbe aiutare l'assistenza in soccorso dell'operatore
                            try
                            {
                                ConnectDirReport(CodiceDitta);
                            }
                            catch (Exception exx) { string Messaggio = exx.Message; this.RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; }); return true; }
                            if (nomefileInErrore.Trim().Length == 0 || nomefileInErrore.Trim() != (List_FilesReportDownload[i]).ToString())
                            {
                                TrovaErroreStessoFile = 1;
                                nomefileInErrore = (List_FilesReportDownload[i]).ToString();
                            }
                            else
                            {
                                TrovaErroreStessoFile++;
                            }
                            if (TrovaErroreStessoFile >= 20)
                            {
                                throw new Exception(ex.Message);
                            }
                            else
                            {
                                int i2 = i;
                                i = i2 - 1;
                            }
                        }
                        else
                        {
                            Errore = true;
                            this.RunOnUiThread(() => { tvTrasmissioni.Text = ex.Message + "\r\n" + tvTrasmissioni.Text; });
                        }
                    }
                }

            }
            catch (Exception ez)
            {
                Exception exRicezione = ez;
                if (exRicezione.Message == "Connessione al server caduta")
                {
                    throw new Exception(exRicezione.Message);
                }
                this.RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante la ricezione " + exRicezione.Message + "\r\n" + tvTrasmissioni.Text; });
            }
            //***
            this.RunOnUiThread(() => { TimeSpan dif = DateTime.Now - dataStartTrasmissione; tvTrasmissioni.Text = "Ricezione dati avvenuto in " + dif.ToString("c") + "\r\n" + tvTrasmissioni.Text; });

            return Errore;
        }

        /// <summary>
        /// Builds the local target path by plain concatenation, so cartella must already end with a
        /// separator: "/x/MODULI/" and "a.xml" give "/x/MODULI/a.xml". An empty name, "." or "..",
        /// or any name containing '/' or '\' throws instead. This keeps every downloaded file
        /// directly inside cartella.
        /// </summary>
        private static string PercorsoLocale(string cartella, string nomeFile)
        {
            if (string.IsNullOrEmpty(nomeFile) || nomeFile == "." || nomeFile == ".." || nomeFile.IndexOfAny(new[] { '/', '\\' }) >= 0)
            {
                throw new Exception("Nome file non valido: " + nomeFile);
            }
            return cartella + nomeFile;
        }

        /// <summary>
        /// Asks the client to change to /STAMPE/DITTE/&lt;code&gt;/MODULI/ and returns that path;
        /// code ABC gives /STAMPE/DITTE/ABC/MODULI/. On failure it rethrows with the path placed
        /// before the original message, and callers show that text as it is.
        /// </summary>
        private string ConnectDirModuli(string codiceDitta)
        {
            string pathstampe = "";
            try
            {
                pathstampe = "/STAMPE/DITTE/" + codiceDitta + "/MODULI/";
                FTP.ChangeDirectory(pathstampe);
            }
            catch (Exception ex) { throw new Exception("Errore durante la connessione alla directory  " + pathstampe + " :\r\n" + ex.Message); }
            return pathstampe;
        }

        /// <summary>
        /// Works like ConnectDirModuli but for the company's REPORT folder.
        /// </summary>
        private string ConnectDirReport(string codiceDitta)
        {
            string pathstampe = "";
            try
            {
                pathstampe = "/STAMPE/DITTE/" + codiceDitta + "/REPORT/"; ;
                FTP.ChangeDirectory(pathstampe);
            }
            catch (Exception ex) { throw new Exception("Errore durante la connessione alla directory  " + pathstampe + " :\r\n" + ex.Message); }
            return pathstampe;
        }

        //****************************************************************************
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_toolbar, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            AlertDialog.Builder alertdialogbuilder = new AlertDialog.Builder(this);
            // Every menu item is reported as handled. Home closes the activity only when no
            // transfer is running and is otherwise ignored.
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    if (!InElaborazione)  //non esegue l'uscita se è in corso la ricezione dei file
                    {
                        Finish();
                    }
                    return true;
                default:
                    return true;
            }
        }
        //***********************************************************************************
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Saves the theme id and label index held in PublicData so OnRestoreInstanceState can
            // put them back after a recreation.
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

        protected override void OnStop()
        {
            base.OnStop();
            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
            // When the screen stops, memory and the current log text are written to the default
            // preferences. RefreshList reads the "tvTrasmissioni" key back.
            Memory.SaveData(settings, false, this);
            TextView output = FindViewById<TextView>(Resource.Id.output);
            ISharedPreferencesEditor prefEditor = settings.Edit();
            prefEditor.PutString("tvTrasmissioni", output.Text);
            prefEditor.Commit();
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
            // The saved log is restored only when OnCreate reloaded memory from the local archive.
            // It runs on a worker thread because RefreshList waits first.
            if (AppLoadMemory)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }

        //***********************************************************************************
        private void RefreshList()
        {
            // Spins on this worker thread until PublicData.OnLoadDati turns false, so the log and
            // the warning appear only after data loading has ended.
            while (PublicData.OnLoadDati)
            {

            }
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
            TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.output);
            try
            {
                this.RunOnUiThread(() => { tvTrasmissioni.Text = settings.GetString("tvTrasmissioni", ""); });
                // Cleared so that later OnResume calls do not restore the log and show the warning
                // again.
                AppLoadMemory = false;
                AlertMessage.ShowDialog("Attenzione!!!\r\n" +
                                        "Il S/O ha eliminato la memoria dell'app.\r\n" +
                                        "Se stavi ricevendo le stampe personalizzate, la procedura si è bloccata e quindi devi rieffettuare la trasmissione", ft, AlertMessage.TipoAlert.Avviso);
            }
            catch (Exception Ex)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + Ex.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }
    }
}
