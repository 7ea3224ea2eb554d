/*
 * Shows the cash deposit slip. It totals the receipts from IncassiManager, compares the cash part
 * with the sum of denomination × quantity in PublicData.List_DistintaVersamentoTagli, and lists
 * the denominations through DistintaItemListAdapter. Tapping a row opens a numeric input, and
 * confirming it writes the new quantity into that row and reloads totals and list through
 * CaricaDati(false). When OnCreate restores saved memory, the first load moves to OnResume, which
 * waits on a pool thread until PublicData.OnLoadDati clears and then loads on the UI thread.
 * Printing checks the difference first and asks for confirmation when it is not zero.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLETIX;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using MeldaVia;
using Java.Lang;
using Android.Preferences;
using belvobex.Core;
using System.Threading;
using Android.Content;
using Android.Content.Res;

namespace belvobex

{
    [global::Android.App.Activity(Label = "Distinta Versamento", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation) ]
    public class ac_DistintaVersamento : Android.App.Activity
    {
        /*** 02/09/2019
         * E' la listview che contiene le righe della distinta di versamento
         * *************** ***/
        global::Android.Widget.ListView list_righe_distinta_versamento;
        /// <summary>
        /// Holds the row being edited, or -1 when there is none. The click handler sets it, and the
        /// numeric-input callbacks read it because they receive no row of their own.
        /// </summary>
        private int mCurrentPosition = -1;
        /*** 02/09/2019
         * E' l'adattatore ListView per la distinta di versamento
         * *************** ***/
        DistintaItemListAdapter listAdapterDistintaVersamento;

        /// <summary>
        /// True when Core.Memory.LoadData restored saved data in OnCreate. In that case the first
        /// load runs from OnResume instead of OnCreate, and RefreshList clears the flag.
        /// </summary>
        private bool AppLoadMemory = false;
        private Android.App.ActionBar bar;
        /// <summary>
        /// Static, so it holds the menu of the most recently created instance of this activity.
        /// </summary>
        public static IMenu MyMenu;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            // Saved data are loaded before the theme and layout are set, because the result
            // decides below whether the list is loaded now or in OnResume.
            AppLoadMemory = Core.Memory.LoadData(preferences, this, true, false);
            PublicData.SetTheme(bundle, this);
            // The theme is applied before SetContentView so that the inflated layout uses it.
            this.SetTheme(PublicData.mThemeId);
            SetContentView(Resource.Layout.ac_DistintaVersamento);


            //Non so perchè ma con la modalità di autorotazione ad 1, qualche volta il display viene forzato in landscape.
            //Con questo "giochino" forzo il display verso l'alto, coì sicuramente poi con la modalità di autorotazione
            //a 1 gestisce bene la visualizzazione.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                // In portrait, Rotation180 locks reverse portrait and any other rotation locks
                // portrait. In landscape, only Rotation270 gives reverse landscape; anything else
                // gives landscape.
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                else
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
            else
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;

            //Conf Action Bar
            bar = this.ActionBar;
            // HomeAsUp shows the up arrow, whose click reaches OnOptionsItemSelected as
            // Android.Resource.Id.Home and closes the activity.
            bar.DisplayOptions = Android.App.ActionBarDisplayOptions.ShowTitle |
                                 Android.App.ActionBarDisplayOptions.ShowHome |
                                 Android.App.ActionBarDisplayOptions.HomeAsUp |
                                 Android.App.ActionBarDisplayOptions.ShowCustom |
                                 Android.App.ActionBarDisplayOptions.UseLogo;
            bar.SetDisplayShowHomeEnabled(true);
            
            /***
            20/06/2019
            Obbliga a mettere la tastiera sotto senza alzarla
            ***/
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // A null bundle means a fresh start rather than a re-creation, so only then is the
            // slip rebuilt from the configured denominations. On re-creation the existing shared
            // list and its quantities are kept.
            if (bundle == null)
                PublicData.List_DistintaVersamentoTagli = MeldaVia.Func_Generiche.InizializzaDistintaVersamento(PublicData.List_ConfigDistintaVersamento);
            if (!AppLoadMemory)
            {
                // With no restored data to wait for, the list and adapter are created right away.
                CaricaDati(true);
            }
        }

        /// <summary>
        /// serve per gestire il landscape e il portait di classe
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // The base handler runs for every change, including the same orientation reported
            // again, as Android requires.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// 27/06/2019
        /// * Carica i dati letti dall'ast di FAST nella maschera
        /// </summary>
        /// <param name="inizializza">se è 1° giro inizializza le liste</param>
        private void CaricaDati(bool inizializza)
        {
            try
            {
                // Views are looked up on every call, including the refresh after each quantity
                // edit.
                list_righe_distinta_versamento = FindViewById<ListView>(Resource.Id.list_righe_distinta_versamento);

                IncassiManager manager = new IncassiManager();
                List<INCASSI> Incassi = manager.GetIncassi(false);

                EditText txt = this.FindViewById<EditText>(Resource.Id.txt_totaleContanti);
                EditText txtIncassateContanti = this.FindViewById<EditText>(Resource.Id.txt_incassateContanti);
                EditText txtVersamento = this.FindViewById<EditText>(Resource.Id.txt_versamento);
                EditText txtDifferenza = this.FindViewById<EditText>(Resource.Id.txt_differenza);

                decimal totIncassi = Incassi.Sum(su => su.ImportoIncasso);
                // Cash receipts are those with TipoPagamento "C", and only these are compared with
                // the slip. For example, 150.00 in cash against a slip of 140.00 gives a
                // difference of 10.00 in red; only an exact 0 turns it green.
                decimal totIncassiContanti = Incassi.FindAll(fa => fa.TipoPagamento == "C").Sum(su => su.ImportoIncasso);
                decimal totVersamento = PublicData.List_DistintaVersamentoTagli.Sum(su => su.qta*su.TAGLIO);
                decimal totDifferenza = totIncassiContanti - totVersamento;

                txt.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), totIncassi);
                txtIncassateContanti.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), totIncassiContanti);
                txtVersamento.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), totVersamento);
                txtDifferenza.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), totDifferenza);
                if (totDifferenza == 0)
                    txtDifferenza.SetTextColor(Android.Graphics.Color.Green);
                else
                    txtDifferenza.SetTextColor(Android.Graphics.Color.Red);

                // The first call creates the adapter and subscribes the click handler. Later calls
                // only rebuild the adapter's sorted copy and redraw, because the adapter keeps its
                // own list and would otherwise still show the old quantities.
                if (inizializza)
                {
                    list_righe_distinta_versamento.ChoiceMode = ChoiceMode.Single;
                    this.list_righe_distinta_versamento.CacheColorHint = Android.Graphics.Color.Transparent;
                    listAdapterDistintaVersamento = new DistintaItemListAdapter(this);
                    list_righe_distinta_versamento.Adapter = listAdapterDistintaVersamento;
                    list_righe_distinta_versamento.ItemClick += list_righe_distinta_versamento_ItemClick;
                }
                else
                {
                    listAdapterDistintaVersamento.CaricaDati();
                    listAdapterDistintaVersamento.NotifyDataSetChanged();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure while reading receipts or filling views is reported in an error
                // dialog instead of closing the activity.
                string testo = "Errore durante il caricamento dei dati:\r\n" + ex.Message;
                FragmentTransaction tr = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(testo, tr, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /*** 02/09/2019
         *  Gestione selezione della riga distinta versamento da modificare
         *  Lancia il numero input per inserire la qta di tagli nella distinta versamento
         * *************** ***/
        void list_righe_distinta_versamento_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Negative positions are ignored and leave the remembered row unchanged.
            if (e.Position < 0)
                return;
            // The position is stored because the confirm and cancel handlers of the dialog are not
            // given the row.
            mCurrentPosition = e.Position;
            STDT_DISTINTA_VERSAMENTO row = listAdapterDistintaVersamento.GetItemAtPosition(mCurrentPosition);

            // The row's current qta is passed as the starting value. Confirming calls
            // InserisciQtaDistinta, and cancelling calls AnnullaQtaDistinta.
            Core.NumericInput.ShowDialogInput(this, FragmentManager.BeginTransaction(), new EventHandler(InserisciQtaDistinta), new EventHandler(AnnullaQtaDistinta), 10, 0, row.qta, null);
        }

        /***
         * 20/06/2019
         * Inserimento qta tagli nella distinta versamento
         **/
        public void InserisciQtaDistinta(object sender, System.EventArgs e)
        {
            // The entered value is read from the dialog fragment held in Core.NumericInput.frag.
            decimal qtaitem = Core.NumericInput.frag.Valore;
            // Convert.ToInt32 rounds a decimal to the nearest integer with halves going to even,
            // so 2.5 becomes 2 and 3.5 becomes 4.
            this.listAdapterDistintaVersamento.GetItemAtPosition(mCurrentPosition).qta = System.Convert.ToInt32(qtaitem);

            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            // Reloading recomputes the deposit and difference totals, then re-sorts and redraws
            // the list with the new quantity.
            CaricaDati(false);
        }

        /*** 02/09/2019
         * Annulla la modifica della qta nella distinta versamento
         * ***/
        public void AnnullaQtaDistinta(object sender, System.EventArgs e)
        {
            // Clears the checked state left by single-choice mode, and the next line resets the
            // remembered row to -1.
            list_righe_distinta_versamento.SetItemChecked(mCurrentPosition, false);
            mCurrentPosition = -1;
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        public void OnInit(int status)
        {
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
        #region MenuSopra

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // **Inflate the options menu**
            MenuInflater.Inflate(Resource.Menu.menu_DistintaVersamento_Sopra, menu);
            MyMenu = menu;

            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var ultraAlert = new AlertDialog.Builder(this);

            var id = item.ItemId;
            // Up/home closes the activity, and the print button starts the check in
            // StampaDistintaVersamento. Every item, handled or not, is reported as consumed
            // because the method returns true.
            switch (id)
            {
                case global::Android.Resource.Id.Home:
                    Finish();
                    return true;
                case Resource.Id.btnStampa:
                    StampaDistintaVersamento();
                    return true;
            }

            return true;
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Back finishes the activity and still passes the key on to the base handler.
            if (keyCode == Keycode.Back)
            {
                Finish();
            }

            return base.OnKeyDown(keyCode, e);
        }
        #endregion

        /// <summary>
        /// Gestisce la stampa della distinta di versamento, deve controllare se il totale è diverso a zero, e su questo chiede la conferma per la stampa
        /// </summary>
        private void StampaDistintaVersamento()
        {
            IncassiManager manager = new IncassiManager();
            // Here the receipts counted are those with Assegno equal to 0, which is a different
            // filter from the TipoPagamento "C" one used in CaricaDati.
            decimal totIncassi = manager.GetIncassi(false).FindAll( fa=>fa.Assegno == 0).Sum(su => su.ImportoIncasso);

            decimal totVersamento = PublicData.List_DistintaVersamentoTagli.Sum(su => su.qta * su.TAGLIO);
            decimal totDifferenza = totIncassi - totVersamento;

            // Any non-zero difference, positive or negative, asks for confirmation and shows the
            // amount. Printing then continues only through ConfermaStampaDistinta, while a zero
            // difference prints at once.
            if (totDifferenza != 0)
            {
                FragmentTransaction tr = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("C'è una differenza di " + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), totDifferenza) + " tra l'incassato e il totale della distinta.\r\nVuoi comunque stampare?", tr, Core.AlertMessage.TipoAlert.Domanda, ConfermaStampaDistinta);
            }
            else
                StampaDistintaVersamentoFinale();
        }

        private void ConfermaStampaDistinta(object s, DialogClickEventArgs e)
        {
            StampaDistintaVersamentoFinale();
        }

        private void StampaDistintaVersamentoFinale()
        {
            // Any exception during the lookup or the print is caught and ignored, so a failure
            // shows no message.
            try
            {
                MeldaVia.STDT_FunzioniModuliStampe fms_ModuloStampa = new MeldaVia.STDT_FunzioniModuliStampe();
                // Print settings are looked up by the function key "DistintaVersamentoTagli". If
                // there is no entry, or the module name is blank, nothing is printed.
                fms_ModuloStampa = MeldaVia.UtentiFunzioniModuli.getFunzioneModuloStampa(PublicData.List_FunzioniModuliStampe, "DistintaVersamentoTagli");

                if (fms_ModuloStampa != null && fms_ModuloStampa.Modulo != null && fms_ModuloStampa.Modulo.Trim().Length > 0)
                {
                    string NomeModulo;
                    bool Personalizzato;
                    List<Core.Report.STDO_Report> REPORT = Core.Report.getReport();
                    // The module string is split into a report code and a personalised flag, and
                    // both must match an entry returned by Core.Report.getReport.
                    Core.Stampe.GetNomeModulo(fms_ModuloStampa.Modulo, out Personalizzato, out NomeModulo);
                    var stdoPrint = REPORT.FirstOrDefault(fi => fi.CODICE == NomeModulo && fi.personalizzato == Personalizzato);

                    // Exactly one output format is enabled: PDF when the module type is PDF, and
                    // text in every other case.
                    if (fms_ModuloStampa.TipoModulo == MeldaVia.TipoGenerazioneStampa.PDF)
                    {
                        stdoPrint.PDF = true;
                        stdoPrint.TXT = false;
                    }
                    else
                    {
                        stdoPrint.PDF = false;
                        stdoPrint.TXT = true;
                    }
                    stdoPrint.NumeroCopie = fms_ModuloStampa.NumeroCopie;
                    stdoPrint.NomeFileResult = fms_ModuloStampa.NameFileStampa;
                    stdoPrint.RichiestaConferma = fms_ModuloStampa.RichiestaConfermaStampa;

                    // Email fields are reset first and filled only when FlagMail is set.
                    stdoPrint.FlagEmail = false;
                    stdoPrint.OggettoEmail = "";
                    stdoPrint.CorpoEmail = "";
                    stdoPrint.Destinatari = "";

                    if (fms_ModuloStampa.FlagMail)
                    {
                        stdoPrint.FlagEmail = true;
                        stdoPrint.OggettoEmail = (fms_ModuloStampa.oggetto_mail == null ? fms_ModuloStampa.oggetto_mail : fms_ModuloStampa.oggetto_mail);
                        stdoPrint.CorpoEmail = (fms_ModuloStampa.corpo_mail == null ? fms_ModuloStampa.corpo_mail : fms_ModuloStampa.corpo_mail);
                        stdoPrint.Destinatari = (fms_ModuloStampa.destinatari == null ? fms_ModuloStampa.destinatari : fms_ModuloStampa.destinatari);
                    }

                    // The cancelled flag is reset before each print run.
                    Core.Report.StampaAnnullata = false;
                    Core.Report.EseguiStampa(this, stdoPrint, false, false, false);
                }
            }
            catch (System.Exception)
            {
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Theme and label index are saved under "theme" and "labelTheme", and
            // OnRestoreInstanceState reads them back with the same keys.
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

        /*******************************************************/
        protected override void OnStop()
        {
            base.OnStop();
            // Shared data are saved through Core.Memory.SaveData every time the activity stops.
            Core.Memory.SaveData(PreferenceManager.GetDefaultSharedPreferences(this), false, this);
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
            // The load runs here only when OnCreate restored saved data. It goes to a pool thread
            // because RefreshList waits in a loop before loading.
            if (AppLoadMemory)
            {
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }

        //Questo serve per ricaricare i dati quando viene adattato il Dialog a tutto schermo
        private void RefreshList()
        {
            // Spins until Core.PublicData.OnLoadDati becomes false, and only then goes on to load.
            while (Core.PublicData.OnLoadDati) { }
            FragmentTransaction TR = FragmentManager.BeginTransaction();
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            try
            {
                RunOnUiThread(() =>
                {
                    // Views can only be touched on the UI thread. Passing true when no adapter
                    // exists yet makes this the first, initializing load.
                    CaricaDati(listAdapterDistintaVersamento == null); // Itera sulla lista e aggiorna ListView
                });
                // The flag is cleared right after posting the load, so later resumes skip this
                // reload.
                AppLoadMemory = false;
            }
            catch (System.Exception ex)
            {
                Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, TR, Core.AlertMessage.TipoAlert.Errore);
            }
        }
    }
}
