/*
 * Lets the user choose one of two warehouse print types, lists the matching document codes from
 * the shared PublicData.List_Docana in a spinner, shows the next document number and today's date,
 * and prints a report configured under the "CaricoFiscale" module. Loading runs through
 * CaricaDocumenti, which calls CaricaListaDocumenti and rebuilds the spinner, whose selection
 * fills the number via CaricaContatore. Printing starts from the menu in StampaMagazzino. A worker
 * task then waits on static Report flags and, on success, AggiornaContatore writes the used number
 * back to List_Docana and its XML file. List_Documenti must stay in the same order as the spinner
 * items, because spinner positions index into it.
 */
namespace belvobex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content.PM;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using MeldaVia;
    using belvobex.Core;
    using System.Threading.Tasks;
    
    /// <summary>
    /// KeyboardHidden and Orientation are handled by the activity itself, so those changes call
    /// OnConfigurationChanged instead of recreating the activity and repeating OnCreate.
    /// </summary>
    [Android.App.Activity(Label="@string/ac_stampa_magazzino_label", ConfigurationChanges=(Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation))]
    public class ac_StampaMagazzino : Android.App.Activity
    {
        
        public Android.App.ProgressDialog dialog;
        
        /// <summary>
        /// Result of Memory.LoadData in OnCreate; when true, the document list is not built in
        /// OnCreate but in OnResume through RefreshList.
        /// </summary>
        private bool AppLoadMemory;
        
        /// <summary>
        /// Time of day as HH:mm:ss, stamped from the same DateTime.Now as the date field and passed
        /// to GetTitoloXE together with code, number and date.
        /// </summary>
        private string OraDocumento = "";
        
        /// <summary>
        /// Replaced with a new list on every CaricaListaDocumenti call; its order matches the
        /// spinner items one to one, so SelectedItemPosition and ItemSelected positions index
        /// straight into it.
        /// </summary>
        private System.Collections.Generic.List<ac_StampaMagazzino.documenti> List_Documenti = new System.Collections.Generic.List<ac_StampaMagazzino.documenti>();
        
        /// <summary>
        /// Set in StampaMagazzino and read after printing by AggiornaContatore to find the
        /// List_Docana entry to update.
        /// </summary>
        private string CodiceDocumento = "";
        
        /// <summary>
        /// Text of the number field at print time; AggiornaContatore converts it with
        /// Convert.ToInt32, so a non-numeric value ends in the error dialog there.
        /// </summary>
        private string NumeroDocumento = "";
        
        private string DataDocumento = "";
        
        /// <summary>
        /// Print module configuration found under the name "CaricoFiscale"; if it is null or its
        /// Modulo is null or blank, the activity shows a dialog and closes.
        /// </summary>
        private MeldaVia.STDT_FunzioniModuliStampe caricoIntegrativo;
        
        /// <summary>
        /// When true the stored counter is shown unchanged and never written back after printing;
        /// when false the field shows counter plus one and a successful print saves it.
        /// </summary>
        private bool ContatoreManuale;
        
        /// <summary>
        /// Filled from the radio buttons in CaricaDocumenti; if neither is checked it keeps its
        /// previous value, which starts as XE (0).
        /// </summary>
        private ac_StampaMagazzino.TipoStampaMagazzino tipoStampaMagazzino;
        
        /// <summary>
        /// Null until OnCreateOptionsMenu runs, which can be after the first CaricaDocumenti call,
        /// so every use checks it first.
        /// </summary>
        public Android.Views.IMenu MyMenu;
        
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Android.Content.ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // LoadData's return value decides below whether documents load now or later in
            // OnResume.
            this.AppLoadMemory = belvobex.Core.Memory.LoadData(prefs, this, true, false);
            // The theme id saved in OnSaveInstanceState is restored before SetTheme, and SetTheme
            // has to come before SetContentView to affect the inflated views.
            if ((bundle != null))
            {
                belvobex.Core.PublicData.SetTheme(bundle, this);
            }
            this.SetTheme(belvobex.Core.PublicData.mThemeId);
            this.SetContentView(2130903188);
            // Locks the screen to the stored app orientation: Portrait with Rotation180 gives
            // ReversePortrait, otherwise Portrait; any other orientation with Rotation270 gives
            // ReverseLandscape, otherwise Landscape.
            if ((SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait))
            {
                if ((SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180))
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                }
                else
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
            }
            else
            {
                if ((SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270))
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }
            }
            Android.App.ActionBar ab = this.ActionBar;
            ab.DisplayOptions = (Android.App.ActionBarDisplayOptions.UseLogo | Android.App.ActionBarDisplayOptions.ShowHome | Android.App.ActionBarDisplayOptions.HomeAsUp | Android.App.ActionBarDisplayOptions.ShowTitle | Android.App.ActionBarDisplayOptions.ShowCustom);
            ab.SetDisplayShowHomeEnabled(true);
            Android.Widget.RadioButton rbXE = this.FindViewById<Android.Widget.RadioButton>(2131493716);
            Android.Widget.RadioButton rbXF = this.FindViewById<Android.Widget.RadioButton>(2131493717);
            // Both radio buttons share one handler, and any state change on either one rebuilds
            // the document list for the newly checked type.
            rbXE.CheckedChange += new System.EventHandler<Android.Widget.CompoundButton.CheckedChangeEventArgs>(this.rb_tipo_stampa_CheckedChange);
            rbXF.CheckedChange += new System.EventHandler<Android.Widget.CompoundButton.CheckedChangeEventArgs>(this.rb_tipo_stampa_CheckedChange);
            // With memory loaded, shared data may still be loading, so OnResume queues RefreshList
            // instead, which waits for it to finish.
            if ((this.AppLoadMemory != true))
            {
                this.CaricaDocumenti();
            }
            // Looked up after the list is loaded; the checks below close the activity if this
            // configuration cannot be used for printing.
            this.caricoIntegrativo = MeldaVia.UtentiFunzioniModuli.getFunzioneModuloStampa(belvobex.Core.PublicData.List_FunzioniModuliStampe, "CaricoFiscale");
            // Read from the user's XML configuration; decides whether CaricaContatore adds one and
            // whether a successful print updates the counter.
            this.ContatoreManuale = MeldaVia.Configurazioni.getXEManualeContatore(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            // Null configuration, null Modulo and a blank Modulo after Trim are the three cases
            // that show the not-configured dialog.
            if ((this.caricoIntegrativo == null))
            {
                this.DisplayMessageStampaNonConfigurata();
            }
            else
            {
                if ((this.caricoIntegrativo.Modulo == null))
                {
                    this.DisplayMessageStampaNonConfigurata();
                }
                else
                {
                    if ((this.caricoIntegrativo.Modulo.Trim().Length == 0))
                    {
                        this.DisplayMessageStampaNonConfigurata();
                    }
                }
            }
        }
        
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Orientation is fixed in OnCreate. The base handler runs for every change, whether
            // or not it differs from the stored app orientation.
            base.OnConfigurationChanged(newConfig);
        }
        
        /// <summary>
        /// Both dialog buttons are wired to StampaNonConfigurata, so whichever one the user taps
        /// closes the activity.
        /// </summary>
        private void DisplayMessageStampaNonConfigurata()
        {
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            belvobex.Core.AlertMessage.ShowDialog("Per stampare il carico fiscale devi andare a configurare il modulo in:\r\nSISTEMA --> Fun" +
                    "zioni Moduli\r\n e agganciare il modulo di stampa a CaricoFiscale.", ft, belvobex.Core.AlertMessage.TipoAlert.Errore, new System.EventHandler<Android.Content.DialogClickEventArgs>(this.StampaNonConfigurata), new System.EventHandler<Android.Content.DialogClickEventArgs>(this.StampaNonConfigurata));
        }
        
        private void StampaNonConfigurata(object sender, System.EventArgs e)
        {
            this.Finish();
        }
        
        private void rb_tipo_stampa_CheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            this.CaricaDocumenti();
        }
        
        /// <summary>
        /// Clears the number, date and time, sets the print type from the radio buttons, rebuilds
        /// List_Documenti and the spinner, then stamps the current date and time. Any exception
        /// becomes an initialization error dialog. The date and number fields are disabled, so the
        /// user cannot type into them.
        /// </summary>
        private void CaricaDocumenti()
        {
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            try
            {
                Android.Widget.RadioButton rbXE = this.FindViewById<Android.Widget.RadioButton>(2131493716);
                Android.Widget.RadioButton rbXF = this.FindViewById<Android.Widget.RadioButton>(2131493717);
                Android.Widget.EditText edData = this.FindViewById<Android.Widget.EditText>(2131493587);
                edData.Enabled = false;
                Android.Widget.EditText edXE = this.FindViewById<Android.Widget.EditText>(2131493336);
                edXE.Enabled = false;
                Android.Widget.Spinner ddlCodiceDocumento = this.FindViewById<Android.Widget.Spinner>(2131493719);
                edXE.Text = "";
                edData.Text = "";
                this.OraDocumento = "";
                // If both buttons are checked, XF wins because its test runs second.
                if ((rbXE.Checked == true))
                {
                    this.tipoStampaMagazzino = ac_StampaMagazzino.TipoStampaMagazzino.XE;
                }
                if ((rbXF.Checked == true))
                {
                    this.tipoStampaMagazzino = ac_StampaMagazzino.TipoStampaMagazzino.XF;
                }
                this.CaricaListaDocumenti();
                // Menu item 0 is hidden when the filtered list is empty, so printing cannot start
                // without a document to select.
                if ((this.MyMenu != null))
                {
                    if ((this.List_Documenti.Count == 0))
                    {
                        this.MyMenu.GetItem(0).SetVisible(false);
                    }
                    else
                    {
                        this.MyMenu.GetItem(0).SetVisible(true);
                    }
                }
                // Each spinner label is "code - description"; for example, code "A1" with
                // description "Carico" becomes "A1 - Carico".
                System.Collections.Generic.List<string> codiceDoc = System.Linq.Enumerable.ToList<string>(System.Linq.Enumerable.Select<ac_StampaMagazzino.documenti, string>(this.List_Documenti, (System.Func<ac_StampaMagazzino.documenti, string>)(se => (se.codice + (" - " + se.descrizione)))));
                Android.Widget.ArrayAdapter adpCodiceDocumento = new Android.Widget.ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, codiceDoc);
                adpCodiceDocumento.SetDropDownViewResource(2130903148);
                ddlCodiceDocumento.Adapter = adpCodiceDocumento;
                // When the spinner reports a selection, CaricaContatore fills the number field for
                // that position.
                ddlCodiceDocumento.ItemSelected += new System.EventHandler<Android.Widget.AdapterView.ItemSelectedEventArgs>(this.ddlCodiceDocumento_ItemSelected);
                // One DateTime.Now reading feeds both strings, so the date field and OraDocumento
                // describe the same moment.
                System.DateTime DataOra = System.DateTime.Now;
                edData.Text = DataOra.ToString("dd/MM/yyyy");
                this.OraDocumento = DataOra.ToString("HH:mm:ss");
            }
            catch (System.Exception errore)
            {
                belvobex.Core.AlertMessage.ShowDialog(("Errore durante l\'inizializzazione:" + errore.Message), ft, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }
        
        /// <summary>
        /// Builds code/description pairs from PublicData.List_Docana in its original order. XE
        /// keeps entries whose TipoDocumento is "C" or "W"; XF keeps only "Z". The result is empty
        /// when nothing matches.
        /// </summary>
        private void CaricaListaDocumenti()
        {
            this.List_Documenti = new System.Collections.Generic.List<ac_StampaMagazzino.documenti>();
            switch (this.tipoStampaMagazzino)
            {
                case ac_StampaMagazzino.TipoStampaMagazzino.XE:
                    this.List_Documenti = System.Linq.Enumerable.ToList<ac_StampaMagazzino.documenti>(System.Linq.Enumerable.Select<MeldaVia.STDT_Docana, ac_StampaMagazzino.documenti>(System.Linq.Enumerable.Where<MeldaVia.STDT_Docana>(belvobex.Core.PublicData.List_Docana, (System.Func<MeldaVia.STDT_Docana, bool>)(item => ((item.TipoDocumento == "C") 
                                    || (item.TipoDocumento == "W")))), (System.Func<MeldaVia.STDT_Docana, ac_StampaMagazzino.documenti>)(item => new ac_StampaMagazzino.documenti {
                                codice = item.CODICE_DOCUMENTO,
                                descrizione = item.Descrizione
                            })));
                    break;
                case ac_StampaMagazzino.TipoStampaMagazzino.XF:
                    this.List_Documenti = System.Linq.Enumerable.ToList<ac_StampaMagazzino.documenti>(System.Linq.Enumerable.Select<MeldaVia.STDT_Docana, ac_StampaMagazzino.documenti>(System.Linq.Enumerable.Where<MeldaVia.STDT_Docana>(belvobex.Core.PublicData.List_Docana, (System.Func<MeldaVia.STDT_Docana, bool>)(item => (item.TipoDocumento == "Z"))), (System.Func<MeldaVia.STDT_Docana, ac_StampaMagazzino.documenti>)(item => new ac_StampaMagazzino.documenti {
                                codice = item.CODICE_DOCUMENTO,
                                descrizione = item.Descrizione
                            })));
                    break;
            }
        }
        
        private void ddlCodiceDocumento_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            this.CaricaContatore(e.Position);
        }
        
        /// <summary>
        /// Maps a spinner position to List_Documenti, finds the first List_Docana entry with the
        /// same code and shows its Contatore. If ContatoreManuale is false it adds one, so a stored
        /// 41 shows as 42; if true it shows 41. A missing entry or null code shows "0". A position
        /// outside the list throws and is reported as a counter error.
        /// </summary>
        private void CaricaContatore(int position)
        {
            try
            {
                ac_StampaMagazzino.documenti DocSelected = this.List_Documenti[position];
                MeldaVia.STDT_Docana docana = System.Linq.Enumerable.FirstOrDefault<MeldaVia.STDT_Docana>(belvobex.Core.PublicData.List_Docana, (System.Func<MeldaVia.STDT_Docana, bool>)(fi => (fi.CODICE_DOCUMENTO == DocSelected.codice)));
                Android.Widget.EditText edXE = this.FindViewById<Android.Widget.EditText>(2131493336);
                if (docana != null)
                {
                    if ((docana.CODICE_DOCUMENTO != null))
                    {
                        int Contatore = docana.Contatore;
                        if ((this.ContatoreManuale != true))
                        {
                            Contatore = (Contatore + 1);
                        }
                        edXE.Text = Contatore.ToString();
                    }
                    else
                    {
                        edXE.Text = "0";
                    }
                }
                else
                {
                    edXE.Text = "0";
                }
            }
            catch (System.Exception errore)
            {
                Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog(("Errore durante la selezione del contatore:" + errore.Message), ft, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }
        
        /// <summary>
        /// Works in two steps. First it checks that there is stock to print: a zero count shows a
        /// warning, and a failure shows an error; either way it stops. Then it fills the report
        /// settings from caricoIntegrativo, records the chosen document, starts the print and hands
        /// the wait to a worker task.
        /// </summary>
        private void StampaMagazzino()
        {
            // Cleared first so that a failed run does not leave values from an earlier print for
            // AggiornaContatore.
            this.CodiceDocumento = "";
            this.NumeroDocumento = "";
            this.DataDocumento = "";
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            try
            {
                RENRIRIA.BL.Managers.MagazzinoManager mgr = new RENRIRIA.BL.Managers.MagazzinoManager();
                if ((mgr.GetMovimentiGiacenza().Count == 0))
                {
                    belvobex.Core.AlertMessage.ShowDialog("Non ci sono giacenze da poter stampare.", ft, belvobex.Core.AlertMessage.TipoAlert.Avviso);
                    return;
                }
            }
            catch (System.Exception errore)
            {
                belvobex.Core.AlertMessage.ShowDialog(("Errore durante la verifica dei dati da stampare:" + errore.Message), ft, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            try
            {
                string NomeModulo;
                bool isModuloPersonalizzato;
                belvobex.Core.Report.STDO_Report rpt = new belvobex.Core.Report.STDO_Report();
                System.Collections.Generic.List<belvobex.Core.Report.STDO_Report> Report = belvobex.Core.Report.getReport();
                // GetNomeModulo splits the configured module into a name and a custom-module flag;
                // the report must match on both CODICE and personalizzato.
                belvobex.Core.Stampe.GetNomeModulo(this.caricoIntegrativo.Modulo, out isModuloPersonalizzato, out NomeModulo);
                rpt = System.Linq.Enumerable.FirstOrDefault<belvobex.Core.Report.STDO_Report>(Report, (System.Func<belvobex.Core.Report.STDO_Report, bool>)(fi => ((fi.CODICE == NomeModulo) 
                                && (fi.personalizzato == isModuloPersonalizzato))));
                // Exactly one output format is set: PDF when the module type is PDF, TXT for any
                // other type.
                if ((this.caricoIntegrativo.TipoModulo == MeldaVia.TipoGenerazioneStampa.PDF))
                {
                    rpt.PDF = true;
                    rpt.TXT = false;
                }
                else
                {
                    rpt.PDF = false;
                    rpt.TXT = true;
                }
                rpt.NumeroCopie = this.caricoIntegrativo.NumeroCopie;
                rpt.NomeFileResult = this.caricoIntegrativo.NameFileStampa;
                rpt.RichiestaConferma = this.caricoIntegrativo.RichiestaConfermaStampa;
                rpt.PARAMETRI.Split(',');
                Android.Widget.Spinner ddlCodiceDocumento = this.FindViewById<Android.Widget.Spinner>(2131493719);
                // The spinner position indexes List_Documenti because both come from the same
                // CaricaDocumenti call.
                ac_StampaMagazzino.documenti DocSelect = this.List_Documenti[ddlCodiceDocumento.SelectedItemPosition];
                if ((DocSelect.codice == null))
                {
                    throw new System.Exception("codice documento non trovato");
                }
                Android.Widget.EditText edData = this.FindViewById<Android.Widget.EditText>(2131493587);
                Android.Widget.EditText edNumero = this.FindViewById<Android.Widget.EditText>(2131493336);
                this.CodiceDocumento = DocSelect.codice;
                // The number comes from the field filled by CaricaContatore, so it is the shown
                // counter, which is already incremented unless ContatoreManuale is set.
                this.NumeroDocumento = edNumero.Text;
                this.DataDocumento = edData.Text;
                // Reset before printing so that a cancellation from an earlier print cannot stop
                // this one from updating the counter.
                belvobex.Core.Report.StampaAnnullata = false;
                belvobex.Core.Report.NumeroDocumentoDataDocumento = belvobex.Core.Report.GetTitoloXE(this.CodiceDocumento, this.NumeroDocumento, this.DataDocumento, this.OraDocumento);
                rpt.FlagEmail = false;
                rpt.OggettoEmail = "";
                rpt.CorpoEmail = "";
                rpt.Destinatari = "";
                // The email fields are cleared above and filled from the configuration only when
                // FlagMail is true.
                if ((this.caricoIntegrativo.FlagMail == true))
                {
                    rpt.FlagEmail = true;
                    rpt.OggettoEmail = ((this.caricoIntegrativo.oggetto_mail != null) ? this.caricoIntegrativo.oggetto_mail : this.caricoIntegrativo.oggetto_mail);
                    rpt.CorpoEmail = ((this.caricoIntegrativo.corpo_mail != null) ? this.caricoIntegrativo.corpo_mail : this.caricoIntegrativo.corpo_mail);
                    rpt.Destinatari = ((this.caricoIntegrativo.destinatari != null) ? this.caricoIntegrativo.destinatari : this.caricoIntegrativo.destinatari);
                }
                belvobex.Core.Report.EseguiStampa(this, rpt, false, false, false);
                // The wait runs on a worker thread; what follows it runs on the UI thread.
                System.Threading.Tasks.Task.Factory.StartNew(() => AttesaTermineStampa());
            }
            catch (System.Exception)
            {
                // A failure while preparing the report returns without a dialog, and no wait task
                // is started.
                return;
            }
        }
        
        /// <summary>
        /// Runs on a worker thread and spins until Report.StampaFinish turns true. The counter
        /// update below therefore happens, on the UI thread, only after the print step reports
        /// it has finished.
        /// </summary>
        private void AttesaTermineStampa()
        {
            while ((belvobex.Core.Report.StampaFinish == false))
            {
            }
            RunOnUiThread(() =>
            {
                // A cancelled print resets the flag for the next run and skips both the counter
                // update and the error message.
                if ((belvobex.Core.Report.StampaAnnullata == true))
                {
                    belvobex.Core.Report.StampaAnnullata = false;
                    return;
                }
                // The counter is saved only when the print reports no error and the counter is
                // automatic; an error shows a dialog instead.
                if ((belvobex.Core.Report.ErroreStampaReport == false))
                {
                    if ((this.ContatoreManuale != true))
                    {
                        this.AggiornaContatore();
                    }
                }
                else
                {
                    Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    belvobex.Core.AlertMessage.ShowDialog("Errore durante la stampa.", ft, belvobex.Core.AlertMessage.TipoAlert.Errore);
                }
            });
        }
        
        private void AggiornaContatore()
        {
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            try
            {
                int index = belvobex.Core.PublicData.List_Docana.FindIndex(new System.Predicate<MeldaVia.STDT_Docana>((fi => (fi.CODICE_DOCUMENTO == this.CodiceDocumento))));
                MeldaVia.STDT_Docana d = belvobex.Core.PublicData.List_Docana[index];
                d.Contatore = System.Convert.ToInt32(this.NumeroDocumento);
                d.DataUltimoDocumento = System.DateTime.Now;
                belvobex.Core.PublicData.List_Docana[index] = d;
                string final = (belvobex.Core.PublicData.FilePathXML + this.GetString(2131165291).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon));
                MeldaVia.Func_Serializer.ListToXML(ref belvobex.Core.PublicData.List_Docana, final);
            }
            catch (System.Exception errore)
            {
                belvobex.Core.AlertMessage.ShowDialog(("Errore durante l\'aggiornamento dei contatori:" + errore.Message), ft, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            // Reloads the list and recomputes the number for the current spinner position, so the
            // field shows the next number after the saved one.
            this.RunOnUiThread((System.Action)(() => {
                this.CaricaDocumenti();
                Android.Widget.Spinner ddlCodiceDocumento = this.FindViewById<Android.Widget.Spinner>(2131493719);
                this.CaricaContatore(ddlCodiceDocumento.SelectedItemPosition);
            }));
            // Shown only when the update and save above succeeded; the error path returns before
            // this line.
            belvobex.Core.AlertMessage.ShowDialog("Stampa Magazzino avvenuta con successo!", ft, belvobex.Core.AlertMessage.TipoAlert.Successo);
        }
        
        /// <summary>Inizializza il menu dell'activity.</summary>
        /// <returns>true perché il menu viene visualizzato.</returns>
        /// <param name="menu">Il menu in cui vengono inserite le voci.</param>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            this.MenuInflater.Inflate(2131427355, menu);
            this.MyMenu = menu;
            // Same visibility rule as in CaricaDocumenti, applied here for the case where the list
            // was loaded before the menu existed.
            if ((this.List_Documenti.Count == 0))
            {
                this.MyMenu.GetItem(0).SetVisible(false);
            }
            else
            {
                this.MyMenu.GetItem(0).SetVisible(true);
            }
            return true;
        }
        
        /// <summary>Questo metodo viene chiamato ogni volta che il menu viene aperto.</summary>
        /// <returns>true perché il menu viene visualizzato.</returns>
        /// <param name="menu">Il menu che viene aperto.</param>
        public override bool OnPrepareOptionsMenu(Android.Views.IMenu menu)
        {
            return true;
        }
        
        /// <summary>Gestisce gli eventi relativi ai menu a comparsa.</summary>
        /// <returns>true in ogni caso.</returns>
        /// <param name="item">Voce di menu scelta.</param>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // Home closes the activity, and the print menu item starts StampaMagazzino; every
            // item, known or not, returns true.
            int id = item.ItemId;
            if ((id == Android.Resource.Id.Home))
            {
                this.Finish();
                return true;
            }
            else
            {
                if ((id == 2131493841))
                {
                    this.StampaMagazzino();
                    return true;
                }
            }
            return true;
        }
        
        /// <summary>Gestisce gli eventi dei tasti.</summary>
        /// <returns>Il risultato della gestione predefinita del tasto.</returns>
        /// <param name="keyCode">Codice chiave dell'evento.</param>
        /// <param name="e">Evento tasti.</param>
        public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            // Back finishes the activity, and the key is still passed on to the base handler.
            if ((keyCode == Android.Views.Keycode.Back))
            {
                this.Finish();
            }
            return base.OnKeyDown(keyCode, e);
        }
        
        protected override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Theme id and label index are saved here; OnRestoreInstanceState reads them back, and
            // OnCreate passes the bundle to PublicData.SetTheme.
            outState.PutInt("theme", belvobex.Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", belvobex.Core.PublicData.mLabelIndex);
        }
        
        protected override void OnRestoreInstanceState(Android.OS.Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            belvobex.Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
            belvobex.Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }
        
        protected override void OnPause()
        {
            base.OnPause();
        }
        
        protected override void OnStop()
        {
            base.OnStop();
            Android.Content.ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // Saves shared data to preferences each time the activity stops; OnCreate loads it
            // again with Memory.LoadData.
            belvobex.Core.Memory.SaveData(prefs, false, this);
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
            // Only when memory was loaded in OnCreate: the list is rebuilt on a pool thread
            // through RefreshList, which waits for loading to finish.
            if ((this.AppLoadMemory == true))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback((object o) => this.RefreshList()));
            }
        }
        
        /// <summary>
        /// Runs on a pool thread and spins while PublicData.OnLoadDati is true, then posts
        /// CaricaDocumenti to the UI thread. The try only covers posting; errors inside
        /// CaricaDocumenti are caught by its own handler.
        /// </summary>
        private void RefreshList()
        {
            while ((belvobex.Core.PublicData.OnLoadDati == true))
            {
            }
            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            try
            {
                this.RunOnUiThread((System.Action)(() => this.CaricaDocumenti()));
            }
            catch (System.Exception errore)
            {
                belvobex.Core.AlertMessage.ShowDialog(("errore dopo caricamento dei dati:" + errore.Message), ft, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }
        
        /// <summary>
        /// Value type holding one spinner entry: the document code used to look up List_Docana and
        /// the description shown next to it.
        /// </summary>
        private struct documenti
        {
            
            public string codice {get; set;}
            
            public string descrizione {get; set;}
        }
        
        /// <summary>
        /// Selected by the two radio buttons; CaricaListaDocumenti uses it to choose which
        /// TipoDocumento values to keep.
        /// </summary>
        private enum TipoStampaMagazzino
        {
            
            XE = 0,
            
            XF = 1,
        }
    }
}
