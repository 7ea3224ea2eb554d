/*
 * Android activity that lists, edits and saves the rows of the shared document held in
 * PublicData.Documento. OnCreate reads configuration flags, locks the orientation and builds the
 * expandable row list, the totals panel, the autocomplete search and the barcode spinners. Rows
 * arrive by a keyed-in barcode (DispatchKeyEvent into InserisciRiga), by an external scanner app,
 * by autocomplete or by search activities, and each row dialog closes through CloseDialog, which
 * rebuilds rows, totals and title. Saving runs SalvaDocumento, SalvaDocumentoPre, the block and
 * unlock checks, SalvaDocumentoFinale and DocumentoSalva, whose background wait finishes the
 * activity with Result.FirstUser once PublicData.SalvaDocumentoFinish turns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Net;
using System.Threading.Tasks;
using MeldaVia;
using static MeldaVia.Configurazioni;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using System.IO;
using Android.Text;
using belvobex.Core;


namespace belvobex
{    
    /// <summary>
    /// Orientation and KeyboardHidden are listed in ConfigurationChanges, so Android delivers those
    /// changes to OnConfigurationChanged instead of recreating the activity. The built list, the
    /// flags and the open dialogs therefore survive a keyboard or rotation change. OnCreate also
    /// pins RequestedOrientation, so a rotation rarely reaches this activity at all.
    /// </summary>
    [Activity(Label = "@string/ac_documento_righe_label", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class ac_DocumentoRighe : Android.App.Activity
    {
        /// <summary>
        /// ExpandableListView that shows the document rows grouped by type. CaricaRigheDocumento
        /// looks it up again on each call and gives it a freshly built adapter.
        /// </summary>
        private ExpandableListView mListViewExpandableRigheDocumento;        
        /// <summary>
        /// Rebuilt from the shared document on every CaricaRigheDocumento call. The click handlers
        /// ask it for group types (GetGruppo) and for the row behind a child position
        /// (GetRigaDocumento).
        /// </summary>
        private RigheDocumentosExpandableListAdapter listAdapterRigheDocumento;
        /// <summary>
        /// Articles that back the autocomplete box. The suggestion strings are built from this list
        /// as CODICE + " " + Descrizione, and articoloricerca_ItemClick finds the article by
        /// rebuilding that same string, so the two formats must stay identical.
        /// </summary>
        public List<MAGART> List_MagartAutoComplete = new List<MAGART>();        
        AutoCompleteCustomAdapter adapter_autocomplete;
        /// <summary>
        /// Child position of the last clicked row. A negative value means the click opens no
        /// dialog.
        /// </summary>
        int mCurrPosition;
        /// <summary>
        /// Shared holder for the fragment transaction of the most recent dialog. Every dialog call
        /// first assigns a new BeginTransaction to it, so no transaction is reused after it has
        /// been committed.
        /// </summary>
        private  Android.App.FragmentTransaction ftRigheDocumento;
        private MagartManager manager_magart = new MagartManager();
        private RichiestaPasswordAutomatiche manager_richiesta_password = new RichiestaPasswordAutomatiche();

        /// <summary>
        /// Request codes for StartActivityForResult. OnActivityResult handles
        /// SELEZIONA_ARTICOLI_BARCODE, ESTRATTO_CONTO and CHECK_PICKING on their own. Any other
        /// code falls through to the common refresh at its end. OnPrepareOptionsMenu also uses the
        /// values of SELEZIONA_ARTICOLI_RESI, SELEZIONA_CANVAS, SELEZIONA_ARTICOLI_BARCODE and
        /// ESTRATTO_CONTO as menu item positions 10, 11, 12 and 14, so changing these numbers also
        /// changes which menu entries are shown or hidden.
        /// </summary>
        private const int SELEZIONA_ARTICOLI = 4;
        private const int SELEZIONA_ARTICOLI_FREQUENTI = 5;
        private const int SELEZIONA_ARTICOLI_OFFERTE = 6;
        private const int SELEZIONA_ARTICOLI_REFERENZE = 7;
        private const int SELEZIONA_ARTICOLI_LISTINI = 8;
        private const int SELEZIONA_ARTICOLI_DISPONIBILI = 9;
        private const int SELEZIONA_ARTICOLI_RESI = 10;
        private const int SELEZIONA_CANVAS = 11;
        private const int SELEZIONA_ARTICOLI_BARCODE = 12;
        private const int TESTATA_DOCUMENTO = 13;
        private const int ESTRATTO_CONTO = 14;
        private const int INFO_CLIENTE = 15;

        /// <summary>
        /// Request code of the picking check activity. A Result.FirstUser reply to it makes this
        /// activity exit through ConfermaUscita.
        /// </summary>
        private const int CHECK_PICKING = 16;

        /// <summary>
        /// Set when the external scanner is launched. While it stays true, CloseDialog relaunches
        /// the scanner after each row dialog, which gives a continuous scan loop. The loop ends
        /// when OnActivityResult sets it back to false, on a cancelled scan or an unknown code.
        /// </summary>
        bool BarcodeMod;
        /// <summary>
        /// Static, so the choice is shared by every instance of this activity. It is read from
        /// configuration in OnCreate and written back with setTotaliVisibiliRighe whenever the user
        /// shows or hides the totals.
        /// </summary>
        static bool TotaliVisibili;
        /// <summary>
        /// Read-only mode. It comes from the "CONSULTA" intent extra as "0" or "1". It hides the
        /// barcode field, the search row and the editing menu items, and makes row clicks open the
        /// dialog in CONSULTA mode.
        /// </summary>
        bool Consulta;
        bool VisualizzaTastieraInAutomatico;
        bool DisplayRowRicercaScanDocumentoRighe;
        /// <summary>
        /// Barcode mask text from configuration. OnCreate parses it into
        /// ListBarcodeMaskDescription, and InserisciRiga passes it on unchanged to
        /// InizializzaRigaDaBarcode.
        /// </summary>
        string StringaFormatoBarcode = "";
        /// <summary>
        /// Descriptions of the fixed barcode masks. When the list is non-empty, the mask spinner is
        /// shown; its position p (from 1) selects entry p-1, because position 0 is a placeholder.
        /// </summary>
        List<string> ListBarcodeMaskDescription = new List<string>();        
        /// <summary>
        /// Positions of the CANVAS groups that the user has expanded. CaricaRigheDocumento reopens
        /// these positions after each adapter rebuild. They are stored as indexes, so they refer to
        /// whatever group sits at that index in the rebuilt list.
        /// </summary>
        List<int> CanvasNodiAperti = new List<int>();

        /// <summary>
        /// Static decimal counts from configuration. NumeroDecimali formats the totals, and all
        /// four are passed to the row adapter, to the InputArticolo dialogs and, for quantities,
        /// prices and discounts, to the barcode row initialisation.
        /// </summary>
        private static int NumeroDecimali;
        private static int NumeroDecimaliQta;
        private static int NumeroDecimaliPrezzi;
        private static int NumeroDecimaliSconti;
        string EtichettaMarginalita = "";
        private static bool ListaArticoliEstesaVarianti;
        private static SommaScontiClientiArticoli SommaScontiCliente;

        /// <summary>
        /// Identifica se visualizzare nei documenti la lista frequenti in intestazione con informazioni per destinazione
        /// </summary>
        public static bool VisualizzaFrequentiIntestazione;

        /// <summary>
        /// Permette di disabilitare l'incasso sul documento
        /// </summary>
        public bool DisableIncassoSuDocumento;

        /// <summary>
        /// Permette di disabilitare la funzione di modifica degli sconti
        /// </summary>
        public bool DisabilitaSconti;

        /// <summary>
        /// Permette di disabilitare la funzione di modifica degli sconti in Importo
        /// </summary>
        public bool DisabilitaScontiImporto;

        //RIGA ZERO
        /// <summary>
        /// Valorizzazione dei prezzi e degli sconti tramite listino base
        /// </summary>
        bool ScontoListinoBase;
        //RIGA ZERO
        /// <summary>
        /// Valorizza gli sconti a 0 se listino assente o a ""       
        /// </summary>
        Boolean ScontoAssegnaScontoListinoZeroOVuoto;
        //RIGA ZERO
        /// <summary>
        /// Listino da utilizzare per l'articolo in cui il prezzo 0        
        /// </summary>
        int ListinoBasePrezzo0;
        //RIGA ZERO
        VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;

        /// <summary>
        /// Parametro che indica se c'è un articolo vuoto nelle righe da inizializzare in automatico
        /// </summary>
        bool InizializzaRigaZero;

        /// <summary>
        /// Parametro che abilita la funzione di Riapplica sconti al documento
        /// </summary>
        Boolean EnableRiapplicaSconti;

        //BARCODE
        NumeroListino BarcodeListinoConversione;
        BarcodeLetturaUguale BarcodeLetturaUguale;
        BarcodeLetturaUguale BarcodeLetturaUgualeMask;
        /// <summary>
        /// Fiktro per l'inserimento corretto delle righe
        /// </summary>
        bool IsBarcodeMaskFisso { get { return ListBarcodeMaskDescription.Count > 0; } }
        /// <summary>
        /// Recomputed on every access. It is true when at least one List_RepBC entry has a
        /// non-blank Classe, and it decides whether the class spinner is shown and read.
        /// </summary>
        bool IsRepBcClassi { get { return belvobex.Core.PublicData.List_RepBC.Where(w => w.Classe != null && w.Classe.Trim().Length > 0).Count() > 0; } }
        /// <summary>
        /// Distinct non-blank classes from List_RepBC. GroupBy keeps them in the order of their
        /// first appearance. SetBarcodeSostituzionePerClasse fills the spinner from this list after
        /// a placeholder, and InserisciRiga maps spinner position p back to index p-1. The two
        /// calls line up only while List_RepBC does not change between them.
        /// </summary>
        List<string> ClassiSostituzioneBarcode { get { return belvobex.Core.PublicData.List_RepBC.Where(w => w.Classe != null && w.Classe.Trim().Length > 0).GroupBy(g => g.Classe).Select(s => s.Key).ToList(); } }
        
        /// <summary>
        /// Aggiunge la mancanza di suono di segnalazione che la riga e' stata inserita correttamente (in f.do a true)
        /// </summary>
        bool BarcodeInserisciRigaSuonoOK;
        /// <summary>
        /// Carattere numero 1 da 1 a 9 se 0 e'disabilitato
        /// </summary>
        int BarcodeDecimaliFirstChar1;
        /// <summary>
        /// Carattere numero 2 da 1 a 9 se 0 e'disabilitato
        /// </summary>
        int BarcodeDecimaliFirstChar2;
        /// <summary>
        /// Apre la modifica della riga dopo la lettura del barcode
        /// </summary>
        bool BarcodeLetturaVenditaOpenModificaRiga;

        /// <summary>
        /// Tells whether barcode merges add to Quantita (QUANTITA) or to QuantitaUlteriore (any
        /// other value). It is also passed to InizializzaRigaDaBarcode.
        /// </summary>
        TipoQuantita TipoQuantita;
        /// <summary>
        /// Set when a row dialog is opened from a child click, and cleared by CloseDialog,
        /// OnActivityResult and the discount reapply handlers.
        /// </summary>
        bool itemClick;

        /// <summary>
        /// Determina se il documento e' stato riaperto dalla memoria o e' stato aperto tramite passaggio dati in formato xml
        /// </summary>
        bool AppLoadMemory;
        /// <summary>
        /// Action bar of this activity. OnCreate sets home-as-up on it, and OnOptionsItemSelected
        /// finishes the activity when Home is pressed.
        /// </summary>
        Android.App.ActionBar bar;

        /// <summary>
        /// barcode_FocusChange acts only while this is true, and it clears the flag on its first
        /// pass.
        /// </summary>
        bool InBarCode;
        /// <summary>
        /// While true, DispatchKeyEvent consumes every key event, so a scanner cannot send another
        /// barcode into the field. It is set while the merge question or the row edit dialog after
        /// a scan is open, and cleared by CloseDialog and by both merge answer handlers.
        /// </summary>
        bool InInserisciRigaBarcode;
        /// <summary>
        /// Error text returned by SalvaNuovoDocumento or SalvaNuovoDocumentoPre. It is assigned on
        /// the UI thread before the wait task starts, and read after the wait: empty text means
        /// success.
        /// </summary>
        string errori = "";

        /// <summary>
        /// While true, InserisciRiga empties the barcode field and ignores the read. It is set when
        /// the edit dialog opens after a scan, and cleared by CloseDialog.
        /// </summary>
        bool DialogBarcodeOpen;

        

        /// <summary>
        /// Static menu captured in OnCreateOptionsMenu. close_calcolatrice_Click uses it to show
        /// item 0 again, so it needs the options menu to have been created first.
        /// </summary>
        public static Android.Views.IMenu MyMenu;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // LoadData restores the shared state from preferences. Its result becomes
            // AppLoadMemory; when false, OnCreate refreshes the title and OnActivityResult runs
            // its common refresh.
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            AppLoadMemory = belvobex.Core.Memory.LoadData(preferences, this, true, true);

            // These three flags are read before SetContentView because they decide how the window
            // and the layout start: totals panel, automatic keyboard and the search/scan row.
            TotaliVisibili = MeldaVia.Configurazioni.getTotaliVisibiliRighe(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            VisualizzaTastieraInAutomatico = MeldaVia.Configurazioni.getDisplayKeyboardRigheDocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            DisplayRowRicercaScanDocumentoRighe = MeldaVia.Configurazioni.getDisplayRowRicercaScanDocumentoRighe(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            // The theme is applied before SetContentView, since Android applies a theme only to
            // views inflated after it is set.
            belvobex.Core.PublicData.SetTheme(bundle, this);
            SetTheme(belvobex.Core.PublicData.mThemeId);
            SetContentView(Resource.Layout.ac_documento_righe);
            // Pins the orientation recorded in ApplicationStatic. Portrait with Rotation180
            // becomes ReversePortrait. Landscape with Rotation270 becomes ReverseLandscape. Every
            // other rotation keeps the plain orientation.
            if (SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    this.RequestedOrientation = ScreenOrientation.ReversePortrait;
                }
                else
                {
                    this.RequestedOrientation = ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                    this.RequestedOrientation = ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    this.RequestedOrientation = ScreenOrientation.Landscape;
                }
            }
           
            bar = this.ActionBar;
            bar.DisplayOptions = ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowCustom;
            bar.SetDisplayShowHomeEnabled(true);
            // The soft keyboard stays hidden unless the configuration asks to show it
            // automatically, so hardware scanners can type into the barcode field without the
            // keyboard covering the list.
            if (VisualizzaTastieraInAutomatico == false)
            {
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            }
            LinearLayout linearlayoutBARCODEScAN = FindViewById<LinearLayout>(Resource.Id.linearlayoutBARCODEScAN);
            // The search/scan row is hidden when the configuration turns it off.
            // SetRicercaAutoCompleteArticolo reads the same flag and skips building the
            // autocomplete in that case.
            if (DisplayRowRicercaScanDocumentoRighe == false)
            {
                if (linearlayoutBARCODEScAN != null)
                {
                    linearlayoutBARCODEScAN.Visibility = Android.Views.ViewStates.Gone;
                }
            }
            else
            {
                linearlayoutBARCODEScAN.Visibility = Android.Views.ViewStates.Visible;
            }

            // The extra is converted to an integer and then to a boolean: "1" or any other nonzero
            // number gives read-only mode, and "0" gives editing. OnOptionsItemSelected passes the
            // same "0"/"1" format on to the header activity.
            if (this.Intent.GetStringExtra("CONSULTA") != null)
            {
                Consulta = System.Convert.ToBoolean(System.Convert.ToInt32(this.Intent.GetStringExtra("CONSULTA").ToString()));
            }

            // All configuration reads share one try block. If one read throws, the reads after it
            // are skipped, those fields keep their defaults, and a warning dialog is shown while
            // OnCreate goes on.
            try
            {
                NumeroDecimali = MeldaVia.Configurazioni.getNumeroDecimali(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                NumeroDecimaliQta = MeldaVia.Configurazioni.getNumeroDecimaliQta(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                NumeroDecimaliPrezzi = MeldaVia.Configurazioni.getNumeroDecimaliPrezzi(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                NumeroDecimaliSconti = MeldaVia.Configurazioni.getNumeroDecimaliSconti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                ListaArticoliEstesaVarianti = MeldaVia.Configurazioni.getEspandiArticoliConVarianti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                SommaScontiCliente = MeldaVia.Configurazioni.getSommaScontiCliente(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                VisualizzaFrequentiIntestazione = MeldaVia.Configurazioni.getVisualizzaFrequentiIntestperDestinazione(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                //alteri scritta ricarico con la configurazione
                EtichettaMarginalita = MeldaVia.Configurazioni.getEtichettaRicaricoMargine(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));


                //BARCODE                
                BarcodeListinoConversione = MeldaVia.Configurazioni.getBarcodeListinoConversione(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));                
				BarcodeDecimaliFirstChar1 = MeldaVia.Configurazioni.getBarcodeDecimaliFirstChar1(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                BarcodeDecimaliFirstChar2 = MeldaVia.Configurazioni.getBarcodeDecimaliFirstChar2(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                BarcodeLetturaUguale = MeldaVia.Configurazioni.getBarcodeLetturaUguale(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                BarcodeLetturaUgualeMask = MeldaVia.Configurazioni.getBarcodeLetturaUgualeMask(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                BarcodeInserisciRigaSuonoOK = MeldaVia.Configurazioni.getBarcodeInserisciRigaSuonoOK(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                StringaFormatoBarcode = MeldaVia.Configurazioni.getBarcodeMask(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                // Splits the mask text into the descriptions shown in the mask spinner. A
                // non-empty result turns IsBarcodeMaskFisso on.
                ListBarcodeMaskDescription = MeldaVia.Func_Generiche.GetBarcodeMaskDescription(StringaFormatoBarcode);
                BarcodeLetturaVenditaOpenModificaRiga = MeldaVia.Configurazioni.getBarcodeLetturaVenditaOpenModificaRiga(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                DisableIncassoSuDocumento = MeldaVia.Configurazioni.getDisableIncassoSuDocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                DisabilitaSconti = MeldaVia.Configurazioni.getBloccoCambioSconto(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                DisabilitaScontiImporto = MeldaVia.Configurazioni.getBloccoCambioScontoImporto(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                //RIGA ZERO
                ScontoListinoBase = MeldaVia.Configurazioni.getScontoListinoBase(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)); //Quando arriva articolo 0 sul documento
                ScontoAssegnaScontoListinoZeroOVuoto = MeldaVia.Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                ListinoBasePrezzo0 = MeldaVia.Configurazioni.getListinoBasePrezzo0(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                VerificaValiditaListiniPersonalizzati = MeldaVia.Configurazioni.getVerificaValiditaListiniPersonalizzati(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                InizializzaRigaZero = MeldaVia.Configurazioni.getInizializzaRigaZero(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                EnableRiapplicaSconti = MeldaVia.Configurazioni.getRiapplicaScontoRigheDocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                TipoQuantita = MeldaVia.Configurazioni.getDocumentoFastQtaInput(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                
            }
            catch (Exception eedd)
            {
                // Each setup stage has its own try block with its own message, so a failure in one
                // stage does not stop the stages after it.
                string m = "Errore durante l'apertura (caricamento configurazioni) :\r\n" + eedd.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Avviso, null, null);
            }
            try
            {
                // The header title is set here only when the document was not restored from
                // memory. AggiornaTestata assumes Documento and its destination are both present.
                if (AppLoadMemory == false)
                {
                    if (belvobex.Core.PublicData.Documento != null)
                    {                        
                        AggiornaTestata();
                    }
                }
            }
            catch (Exception eggg)
            {
                string m = "Errore durante l'apertura (aggiornamento testata) :\r\n" + eggg.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Avviso, null, null);
            }
            try
            {
                    if (belvobex.Core.PublicData.Documento != null)
                    {                        
                        // The only call with true. It creates the adapter and subscribes the child
                        // and group click handlers. Every later refresh passes false, so the
                        // handlers are attached once.
                        CaricaRigheDocumento(true);                        
                    }
            }
            catch (Exception eggg)
            {
                string m = "Errore durante l'apertura (caricamento righe documento) :\r\n" + eggg.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Avviso, null, null);
            }
            try
            {
                    // Totals are loaded only when the layout has the totals scroll view. Its
                    // visibility then follows TotaliVisibili.
                    ScrollView scrollViewTotali = (ScrollView)FindViewById(Resource.Id.scrollViewTotali);
                    if (scrollViewTotali != null)
                    {
                        if (belvobex.Core.PublicData.Documento != null)
                        {
                            CaricaTotaliDocumento();
                        }
                        if (TotaliVisibili == false)
                        {
                            scrollViewTotali.Visibility = Android.Views.ViewStates.Gone;
                        }
                        else
                        {
                            scrollViewTotali.Visibility = Android.Views.ViewStates.Visible;
                        }
                    }

                    ImageView close_calcolatrice = (ImageView)FindViewById(Resource.Id.close_calcolatrice);
                    // The close icon on the totals panel hides it and saves the choice
                    // (close_calcolatrice_Click).
                    close_calcolatrice.Click += close_calcolatrice_Click;

                    Button BtnImpostaPagamenti = (Button)FindViewById(Resource.Id.btnImpostaPagamenti);
                    BtnImpostaPagamenti.Click += btnImpostaPagamenti_Click;
                    // Sets up the payments button and may assign an automatic payment to the
                    // document as a side effect. CaricaTotaliDocumento runs the same step again on
                    // each totals refresh.
                    ImpostaEnableDisableImpostaPagamento();

                    // The recalculate-discount button is shown, and gets its handler, only when
                    // end-of-document discount reassignment is enabled. SalvaDocumento reads the
                    // same setting.
                    bool visualizza_ricalcolo = MeldaVia.Configurazioni.getChkRiassegnaSconti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                    Button btnricalcolasconti = (Button)FindViewById(Resource.Id.btnRicalcolaSconti);
                    if (visualizza_ricalcolo == true)
                    {
                        btnricalcolasconti.Visibility = ViewStates.Visible;
                        btnricalcolasconti.Click += btnRicalcolaSconti_Click;

                    }
                    else
                    {
                        btnricalcolasconti.Visibility = ViewStates.Gone;
                    }

                    // Passing true attaches the autocomplete item click and the scan button click.
                    // This is the only call, so the handlers are attached once.
                    SetRicercaAutoCompleteArticolo(true);
                    SetBarcodeMaskDescriptionFissi();
                    // The class spinner is filled only on a fresh start. When the activity is
                    // recreated with a saved state bundle, this setup is skipped.
                    if (bundle == null)
                        SetBarcodeSostituzionePerClasse();
                    BarcodeMod = false;

                    EditText barcode = this.FindViewById<EditText>(Resource.Id.txtBarCode);                    
                    // In read-only mode the barcode field is hidden, so DispatchKeyEvent never
                    // finds focus on it and cannot insert rows.
                    if (Consulta)
                    {                        
                        barcode.Visibility = ViewStates.Gone;
                    }
                    else
                    {                        
                        barcode.Visibility = ViewStates.Visible;
                    }

            }
            catch (Exception eeww)
            {
                string se = "Errore durante l'apertura :\r\n" + eeww.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(se, ftRigheDocumento, AlertMessage.TipoAlert.Avviso, null, null);
            }
        }

        /// <summary>
        /// Decides whether the payments button is shown and returns true when collection on this
        /// document is automatic. When editing a final document, it first calls
        /// AssegnaPagamentoAutomatico. It returns true when the document's payment code is in
        /// PagamentiIncassoAutomatico or its document code is in DocumentiIncassoAutomatico. The
        /// button starts visible and is then hidden when the document is a predocument, when
        /// collection on the document is disabled, or when the result is true. Each rule can only
        /// hide the button, so their order does not matter.
        /// </summary>
        bool ImpostaEnableDisableImpostaPagamento()
        {
            Boolean paganti_automatici_impostato = false;
            if (Consulta == false)
            {
                if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.predocumento == false)
                {
                    belvobex.Core.PublicData.Documento.AssegnaPagamentoAutomatico();
                }
            }

            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico != null && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Count > 0)
            {
                // Example: if CodicePagamento appears in PagamentiIncassoAutomatico, the flag
                // becomes true and the button is hidden. btnImpostaPagamenti_Click applies the
                // same test, so a stray click opens nothing.
                if (belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == belvobex.Core.PublicData.Documento.CodicePagamento))
                {
                    paganti_automatici_impostato = true;
                }
            }

            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico != null && belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Count > 0)
            {
                if (belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == belvobex.Core.PublicData.Documento.CodiceDocumento))
                {
                    paganti_automatici_impostato = true;
                }
            }

            Button BtnImpostaPagamenti = (Button)FindViewById(Resource.Id.btnImpostaPagamenti);
            BtnImpostaPagamenti.Visibility = ViewStates.Visible;

            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.predocumento)
            {
                BtnImpostaPagamenti.Visibility = ViewStates.Gone;
            }

            if (belvobex.Core.PublicData.Documento != null && DisableIncassoSuDocumento == true)
            {
                BtnImpostaPagamenti.Visibility = ViewStates.Gone;
            }

            if (belvobex.Core.PublicData.Documento != null & paganti_automatici_impostato == true)
            {
                BtnImpostaPagamenti.Visibility = ViewStates.Gone;
            }

            return paganti_automatici_impostato;
        }

        #region setRotazioneSchermo
        /// <summary>
        /// Called for the configuration changes declared in the Activity attribute instead of a
        /// recreation. Only the base class reacts, so the current layout and state stay as they
        /// are.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }
        #endregion

        /// <summary>
        /// Applies the end-of-document discount tiers. SetScontiFineDoc changes the shared document
        /// through ref and returns the tiers it applied. A table of them is shown, or a notice when
        /// there are none. The rows, totals and title are then rebuilt in both cases, right after
        /// the dialog call, so the list already shows the new discounts behind the dialog.
        /// </summary>
        void btnRicalcolaSconti_Click(object sender, EventArgs e)
        {
            try
            {
                List<ReturnScontiScaglione> scaglioni_sconti = MeldaVia.Func_Generiche.SetScontiFineDoc(ref belvobex.Core.PublicData.Documento, belvobex.Core.PublicData.List_RiassegnaSconti, belvobex.Core.PublicData.List_Config);
                if (scaglioni_sconti.Count > 0)
                {
                    TableLayout layout_scaglioni = belvobex.Core.PublicData.SetTabellaScaglioniSconti(scaglioni_sconti, this);
                    ftRigheDocumento = FragmentManager.BeginTransaction();
                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", ftRigheDocumento, null, null, "OK", "", layout_scaglioni);
                }
                else
                {
                    string m = "Non sono stati trovati scaglioni di sconti da applicare!";
                    ftRigheDocumento = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Avviso, null, null);


                }
                CaricaRigheDocumento(false);
                CaricaTotaliDocumento();
                AggiornaTestata();
            }
            catch (Exception l)
            {
                string m = "Errore durante il ricalcolo degli scaglioni sconti :\r\n" + l.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
            }

        }

        /// <summary>
        /// Acts only while InBarCode is true and the sender is the barcode field, and it clears the
        /// flag so it runs once. If the field has just lost focus, focus is pulled back to it and
        /// the soft keyboard is shown, keeping the field ready for the next read.
        /// </summary>
        void barcode_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (InBarCode == false)
            {
                return;
            }
            try
            {
                EditText txtBarCode = (EditText)sender;
                if (txtBarCode.Id == Resource.Id.txtBarCode)
                {
                    InBarCode = false;
                    if (e.HasFocus == false)
                    {
                        txtBarCode.ClearFocus();
                        txtBarCode.RequestFocus();
                        Window.SetSoftInputMode(SoftInput.StateVisible);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Catches the Enter key that keyboard-style scanners send after a barcode. Enter or
        /// NumpadEnter on the focused barcode field calls InserisciRiga. The check accepts both
        /// Down and Up, so one key press can arrive twice; the first call empties the field, and
        /// the second call finds empty text and returns at once. If there is no focused view, the
        /// exception is swallowed and the key goes to the base handler.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            try
            {
                // While a dialog opened by a scan is waiting, every key is consumed here, so
                // further scanner input cannot start a second insertion.
                if (InInserisciRigaBarcode)
                {                    
                    return true;
                }
                if (CurrentFocus.Id == Resource.Id.txtBarCode)
                {
                    System.Console.WriteLine("ACTION " + e.Action + " - KEY EVENT " + e.KeyCode.ToString());
                    EditText barcode = FindViewById<EditText>(Resource.Id.txtBarCode);
                    System.Console.WriteLine("BARCODE" + barcode.Text.ToString() + "BARCODE");
                    if ((e.Action == KeyEventActions.Down) || (e.Action == KeyEventActions.Up))
                    {
                        if (e.KeyCode == Keycode.NumpadEnter || e.KeyCode == Keycode.Enter)
                        {                            
                            barcode.Text
                                .Replace("\r\n", "")
                                .Replace("\n", "")
                                .Replace("\r", "");
                            System.Console.WriteLine("BARCODENO" + barcode.Text + "BARCODENO");
                            if (barcode != null)
                            {
                                InserisciRiga(barcode);
                            }
                            return true;
                        }

                    }


                }
            }
            catch (Exception eee)
            {
            }
            return base.DispatchKeyEvent(e);
        }

        /// <summary>
        /// Turns the text in the barcode field into a document row. It builds a new
        /// PublicData.RigaDocumento and lets InizializzaRigaDaBarcode resolve the code against the
        /// shared lists and configuration. It then branches: blocking error, normal insert,
        /// duplicate offered for merging, duplicate rejected, or article not found. Except on the
        /// merge question, which returns early, it finishes by emptying the field, hiding the
        /// keyboard and focusing the field for the next read.
        /// </summary>
        void InserisciRiga(EditText barcode)
        {
            // A read that arrives while the post-scan edit dialog is open is thrown away and the
            // field is emptied, so it is not kept for later.
            if (DialogBarcodeOpen)
            {
                barcode.Text = "";
                return;
            }
            // Empty or blank text, such as the second Enter event after a read, returns without
            // touching the document.
            if (barcode.Text.Trim().Length == 0)
            {
                return;
            }
            belvobex.Core.PublicData.RigaDocumento = new STDT_Docrig();
            
            // Removes the CR, LF and tab characters that scanners append as terminators before the
            // code is looked up.
            string txtBarCode = barcode.Text
                                        .Replace("\r\n", "")
                                        .Replace("\n", "")
                                        .Replace("\r", "")
                                        .Replace("\t", "");
            bool iniz_gruppo_sconti_abbinati_su_padre = MeldaVia.Configurazioni.getRigheSpeseInInizializza(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            bool bc_consenti_barcode_ean13_prefissi_car = MeldaVia.Configurazioni.getAbilitaGestioneBarcodeEAN13Caratteristici(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            string BarcodeMaskDescription = "";
            // Position 0 of the mask spinner is the "-- SELEZIONA TIPO BARCODE --" placeholder.
            // Position 2, for example, selects ListBarcodeMaskDescription[1]. With no selection,
            // an empty description is passed.
            if (IsBarcodeMaskFisso)
            {
                Spinner spinner_barcode_tipo = this.FindViewById<Spinner>(Resource.Id.spinner_barcode_tipo);
                int PosizioneSelezioneBC = spinner_barcode_tipo.SelectedItemPosition;
                if (PosizioneSelezioneBC > 0)
                {
                    BarcodeMaskDescription = ListBarcodeMaskDescription[PosizioneSelezioneBC - 1];
                }
            }
            string classe_seleziona = "";
            // Same mapping for the class spinner: position p (from 1) selects
            // ClassiSostituzioneBarcode[p-1], and the placeholder at 0 leaves the class empty.
            if (IsRepBcClassi)
            {
                Spinner spinner_barcode_classi = this.FindViewById<Spinner>(Resource.Id.spinner_barcode_classi);
                int PosizioneSelezioneClw = spinner_barcode_classi.SelectedItemPosition;
                if (PosizioneSelezioneClw > 0)
                {
                    classe_seleziona = ClassiSostituzioneBarcode[PosizioneSelezioneClw - 1];
                }
            }
            bool ErroreInserimento = false;
            string ErroreMessaggio = "";

            bool BarcodeUguale = false;
            bool BarcodeUgualeMask = false;

            // Fills RigaDocumento from the barcode and returns whether a row was initialised. The
            // branches below read the out values this way: ErroreInserimento with ErroreMessaggio
            // is a blocking error; BarcodeUgualeMask marks a duplicate of a row that is already
            // present; BarcodeUguale tells whether that duplicate may be merged. The code after
            // this call treats the last entry of STDT_Docrig as the row that was just read.
            bool RigaInizializzata = belvobex.Core.PublicData.RigaDocumento.InizializzaRigaDaBarcode(

                                                                    ref belvobex.Core.PublicData.Documento,
                                                                    belvobex.Core.PublicData.List_Frequenti,
                                                                    belvobex.Core.PublicData.List_Disponibile,
                                                                    belvobex.Core.PublicData.List_BlackList,
                                                                    belvobex.Core.PublicData.List_Referenze,
                                                                    belvobex.Core.PublicData.List_Offerte,
                                                                    belvobex.Core.PublicData.List_Listini,
                                                                    belvobex.Core.PublicData.List_Config,
                                                                    belvobex.Core.PublicData.List_ListConf,
                                                                    belvobex.Core.PublicData.List_ListEvol,
                                                                    belvobex.Core.PublicData.List_Sconti,
                                                                    belvobex.Core.PublicData.List_Prodalt,
                                                                    belvobex.Core.PublicData.List_PagXArt,
                                                                    belvobex.Core.PublicData.List_Docana,
                                                                    belvobex.Core.PublicData.List_ModuliConfig,
                                                                    belvobex.Core.PublicData.List_IvaSc,
                                                                    belvobex.Core.PublicData.List_IvaRidotta,
                                                                    belvobex.Core.PublicData.List_DocArt,
                                                                    belvobex.Core.PublicData.List_ConfigRepBC,
                                                                    belvobex.Core.PublicData.List_RepBC,                                                                    
                                                                    belvobex.Core.PublicData.List_SchedaArticolo,
                                                                    belvobex.Core.PublicData.List_PagSpese,
                                                                    txtBarCode,
                                                                    NumeroDecimaliPrezzi,
                                                                    NumeroDecimaliSconti,
                                                                    NumeroDecimaliQta,
                                                                    "",
                                                                    "",
                                                                    SommaScontiCliente,
                                                                    BarcodeListinoConversione,
                                                                    BarcodeLetturaUguale,
                                                                    BarcodeLetturaUgualeMask,
                                                                    BarcodeDecimaliFirstChar1,
                                                                    BarcodeDecimaliFirstChar2,
																	ScontoListinoBase, //RIGA ZERO
                                                                    ScontoAssegnaScontoListinoZeroOVuoto, //RIGA ZERO
                                                                    ListinoBasePrezzo0, //RIGA ZERO
                                                                    VerificaValiditaListiniPersonalizzati,
                                                                    TipoQuantita,
                                                                    StringaFormatoBarcode,
                                                                    BarcodeMaskDescription,
                                                                    classe_seleziona,                                                                    
                                                                    InizializzaRigaZero,
                                                                    iniz_gruppo_sconti_abbinati_su_padre,
                                                                    bc_consenti_barcode_ean13_prefissi_car,
                                                                    out BarcodeUgualeMask,
                                                                    out BarcodeUguale,
                                                                    out ErroreInserimento,
                                                                    out ErroreMessaggio);
            // Starts as the negation of RigaInizializzata and is forced to true in the
            // rejected-duplicate branch. The success sound at the end plays only while it stays
            // false and BarcodeInserisciRigaSuonoOK is on.
            bool ErroreInserimentoEffettivamenteNo = !RigaInizializzata;
            // A blocking error is checked first and wins over every other outcome. Both buttons of
            // its dialog run ConfermaBarcodeNonTrovato.
            if (ErroreInserimento == true)
            {                
                string m = "BLOCCO su inserimento riga:\r\n" + ErroreMessaggio;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Errore, new EventHandler<DialogClickEventArgs>(ConfermaBarcodeNonTrovato), new EventHandler<DialogClickEventArgs>(ConfermaBarcodeNonTrovato), null, null);
            }
            else if (RigaInizializzata)
            {                
                // Normal insert. CloseDialog runs first to rebuild the list and totals. The flags
                // for the edit dialog are set after it because CloseDialog clears them. When the
                // configuration asks for it, the edit dialog then opens in UPDATE mode on the last
                // row.
                if (BarcodeUgualeMask == false)
                {                            
                    CloseDialog(null, null);
                    if (BarcodeLetturaVenditaOpenModificaRiga)
                    {
                        ftRigheDocumento = null;
                        ftRigheDocumento = FragmentManager.BeginTransaction();
                        // Index of the appended row: with 5 rows, for example, the value is 4.
                        // InputArticolo receives it as the row to edit.
                        int numero_righe_v = (belvobex.Core.PublicData.Documento.STDT_Docrig.Count - 1);


                        DialogBarcodeOpen = true;
                        InInserisciRigaBarcode = true;
                        InputArticolo.ShowDialogInput(this, ftRigheDocumento, null, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.UPDATE, numero_righe_v, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaScontiCliente,EtichettaMarginalita, false);
                    }
                    // Saves the temporary copy of the document after each accepted read, so the
                    // new row outlasts an interruption.
                    SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
                }
                else
                {
                    // Duplicate that may be merged. Key input stays blocked and two alert tones
                    // sound while the question is open. The return skips the field clearing and
                    // the success sound; BarcodeUgualeSommaQta or BarcodeUgualeAnnullaSommaQta
                    // handle the appended last row and clear the field.
                    if (BarcodeUguale == true)
                    {
                        InInserisciRigaBarcode = true;
                        ftRigheDocumento = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Barcode con articolo,lotto,variante1 e variante2 già presente nelle righe del documento (" + txtBarCode + ")\r\nVuoi aggiungere la riga sommando la quantità?", ftRigheDocumento, AlertMessage.TipoAlert.Domanda, new EventHandler<DialogClickEventArgs>(BarcodeUgualeSommaQta), new EventHandler<DialogClickEventArgs>(BarcodeUgualeAnnullaSommaQta), null, null);
                        ToneGenerator toneG = new ToneGenerator(Android.Media.Stream.Alarm, Volume.Max);
                        toneG.StartTone(Android.Media.Tone.CdmaAlertNetworkLite, 2000);
                        toneG.StartTone(Android.Media.Tone.CdmaAlertCallGuard, 4000);
                        return;
                    }
                    // Duplicate that may not be merged. The flag suppresses the success sound, and
                    // the error dialog clears the field when it is dismissed.
                    ErroreInserimentoEffettivamenteNo = true;
                    string m = "Barcode con articolo,lotto,variante1 e variante2 già presente nelle righe del documento (" + txtBarCode + ")";
                    ftRigheDocumento = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Errore, new EventHandler<DialogClickEventArgs>(ConfermaBarcodeNonTrovato), new EventHandler<DialogClickEventArgs>(ConfermaBarcodeNonTrovato), null, null);
                }
            }
            else
            {
                string m = "Articolo " + txtBarCode + " non trovato";
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Errore, new EventHandler<DialogClickEventArgs>(ConfermaBarcodeNonTrovato), new EventHandler<DialogClickEventArgs>(ConfermaBarcodeNonTrovato), null, null);
            }
            if (ErroreInserimentoEffettivamenteNo == false & BarcodeInserisciRigaSuonoOK)
            {
                belvobex.Core.Suoni.SuonoBarcodeSuccesso();
            }

            // Runs after every branch that does not return early. The field is emptied, the soft
            // keyboard opened implicitly is hidden, and focus returns to the field for the next
            // scan.
            EditText txtBarCode_back = this.FindViewById<EditText>(Resource.Id.txtBarCode);
            txtBarCode_back.Text = "";
            InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.ImplicitOnly);
            txtBarCode_back.RequestFocus();
        }

        /// <summary>
        /// Handler for both buttons of the barcode error dialogs. It empties the barcode field and
        /// gives it focus again.
        /// </summary>
        void ConfermaBarcodeNonTrovato(object s, DialogClickEventArgs e)
        {
            EditText txtBarCode = this.FindViewById<EditText>(Resource.Id.txtBarCode);
            txtBarCode.Text = "";
            txtBarCode.RequestFocus();
        }
        /// <summary>
        /// Merges the row just read into the existing row with the same article, variants, lot and
        /// causale. The match must have a different NumeroRiga, so the last row never matches
        /// itself. The quantity of the found row is added to the last row and the found row is
        /// removed. Example with TipoQuantita QUANTITA: an existing row of 3 and a new row of 1
        /// leave one last row of 4. Removing an earlier index keeps the new row in the last place.
        /// </summary>
        void BarcodeUgualeSommaQta(object s, DialogClickEventArgs e)
        {
            InInserisciRigaBarcode = false;
            
            STDT_Docrig riga_nuova_giacenza = belvobex.Core.PublicData.Documento.STDT_Docrig.Last();            
            int IndexRigaTrovata = belvobex.Core.PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.CodiceArticolo == riga_nuova_giacenza.CodiceArticolo &&
                                                                                                        fi.Variante1 == riga_nuova_giacenza.Variante1 &&
                                                                                                        fi.Variante2 == riga_nuova_giacenza.Variante2 &&
                                                                                                        fi.Lotto == riga_nuova_giacenza.Lotto &&
                                                                                                        fi.Causale == riga_nuova_giacenza.Causale &&
                                                                                                        fi.NumeroRiga != riga_nuova_giacenza.NumeroRiga);
            // QUANTITA adds to the main quantity. Any other setting adds to QuantitaUlteriore.
            // NormalizzaQTA is then told which of the two quantities was changed.
            if (TipoQuantita == TipoQuantita.QUANTITA)
            {
                Decimal qtarigaprincipale = belvobex.Core.PublicData.Documento.STDT_Docrig[IndexRigaTrovata].Quantita;
                belvobex.Core.PublicData.Documento.STDT_Docrig.RemoveAt(IndexRigaTrovata);
                belvobex.Core.PublicData.Documento.STDT_Docrig.Last().Quantita += qtarigaprincipale;
                belvobex.Core.PublicData.Documento.STDT_Docrig.Last().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, MeldaVia.Configurazioni.getQtaUlteNonFraz(ref belvobex.Core.PublicData.List_Config, ""));
            }
            else
            {
                Decimal qtarigaalternativa = belvobex.Core.PublicData.Documento.STDT_Docrig[IndexRigaTrovata].QuantitaUlteriore;
                belvobex.Core.PublicData.Documento.STDT_Docrig.RemoveAt(IndexRigaTrovata);
                belvobex.Core.PublicData.Documento.STDT_Docrig.Last().QuantitaUlteriore += qtarigaalternativa;
                belvobex.Core.PublicData.Documento.STDT_Docrig.Last().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Alternativa, MeldaVia.Configurazioni.getQtaUlteNonFraz(ref belvobex.Core.PublicData.List_Config, ""));
            }
            // With the quantity changed, stock, VAT, gift description and lot validity are worked
            // out again on the merged row.
            STDT_Docrig riga_nuova = belvobex.Core.PublicData.Documento.STDT_Docrig.Last();
            riga_nuova.AssegnaGiacenza(ref belvobex.Core.PublicData.Documento, ref riga_nuova);
            riga_nuova.AssegnaIvaOO();
            riga_nuova.AssegnaDescOmaggio(belvobex.Core.PublicData.Documento);
            riga_nuova.verificaLottoValido();

            // Removes the last entry and adds riga_nuova back in its place, so the list ends with
            // the instance that was just updated.
            belvobex.Core.PublicData.Documento.STDT_Docrig.RemoveAt(belvobex.Core.PublicData.Documento.STDT_Docrig.Count -1);
            belvobex.Core.PublicData.Documento.STDT_Docrig.Add(riga_nuova);
            // Saves the temporary document, then calls CloseDialog, which clears the
            // input-blocking flags and rebuilds the list and totals.
            SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
            CloseDialog(null, null);


            EditText txtBarCode= this.FindViewById<EditText>(Resource.Id.txtBarCode);
            txtBarCode.Text = "";
            InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.ImplicitOnly);
            txtBarCode.RequestFocus();
        }

        /// <summary>
        /// The user declined the merge. The row appended by the read is removed from the end of
        /// STDT_Docrig, the document is saved, the view is refreshed and the barcode field is made
        /// ready again.
        /// </summary>
        void BarcodeUgualeAnnullaSommaQta(object s, DialogClickEventArgs e)
        {
            InInserisciRigaBarcode = false;
            belvobex.Core.PublicData.Documento.STDT_Docrig.RemoveAt(belvobex.Core.PublicData.Documento.STDT_Docrig.Count - 1);
            SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
            CloseDialog(null, null);
            EditText txtBarCode = this.FindViewById<EditText>(Resource.Id.txtBarCode);
            txtBarCode.Text = "";
            InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.ImplicitOnly);
            txtBarCode.RequestFocus();
        }

        /// <summary>
        /// Shows the mask spinner only when fixed masks exist. Its entries are the placeholder
        /// followed by ListBarcodeMaskDescription in the same order, which is what InserisciRiga's
        /// p-1 mapping expects.
        /// </summary>
        void SetBarcodeMaskDescriptionFissi()
        {
            Spinner spinner_barcode_tipo = this.FindViewById<Spinner>(Resource.Id.spinner_barcode_tipo);
            if (IsBarcodeMaskFisso == false)
            {
                spinner_barcode_tipo.Visibility = ViewStates.Gone;
                return;
            }
            else
            {
                spinner_barcode_tipo.Visibility = ViewStates.Visible;
            }
            List<string> list = new List<string>();
            list.Add("-- SELEZIONA TIPO BARCODE --");            
            list.AddRange(ListBarcodeMaskDescription);
            ArrayAdapter aa = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, list);
            aa.SetDropDownViewResource(Resource.Layout.Spinner_view_dropdown_o);            
            spinner_barcode_tipo.Adapter = aa;
        }

        /// <summary>
        /// Same setup for the class spinner: hidden when no List_RepBC entry has a class, otherwise
        /// filled with a placeholder followed by ClassiSostituzioneBarcode.
        /// </summary>
        void SetBarcodeSostituzionePerClasse()
        {
            Spinner spinner_barcode_tipo = this.FindViewById<Spinner>(Resource.Id.spinner_barcode_classi);
            if (IsRepBcClassi == false)
            {
                spinner_barcode_tipo.Visibility = ViewStates.Gone;
                return;
            }
            else
            {
                spinner_barcode_tipo.Visibility = ViewStates.Visible;
            }
            List<string> list = new List<string>();
            list.Add("-- SELEZIONA CLASSE --");
            list.AddRange(ClassiSostituzioneBarcode);
            ArrayAdapter aa = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, list);
            aa.SetDropDownViewResource(Resource.Layout.Spinner_view_dropdown_o);
            spinner_barcode_tipo.Adapter = aa;
        }

        /// <summary>
        /// Builds the article autocomplete. It is done only when editing and only when the
        /// search/scan row is enabled; otherwise the search box and the scan button are hidden. The
        /// articles are loaded sorted by Descrizione and may be narrowed to the ones allowed for
        /// the document type. setClick controls whether the click handlers are attached.
        /// </summary>
        void SetRicercaAutoCompleteArticolo(bool setClick)
        {
            AutoCompleteTextView articoloricerca = (AutoCompleteTextView)FindViewById(Resource.Id.articoloricerca);
            Button btnScan = this.FindViewById<Button>(Resource.Id.btnScan);
            if (Consulta == false &&
                DisplayRowRicercaScanDocumentoRighe==true)
            {
                List_MagartAutoComplete = new List<MAGART>();
                // With extended variants, each article and variant combination gets its own entry.
                // Otherwise the load also receives a "CODICE" argument, and each entry has its
                // variant suffix removed and its variants blanked.
                if (ListaArticoliEstesaVarianti)
                {

                    List_MagartAutoComplete = manager_magart.GetMagartDeferredColumns(
                            "CODICE,Variante1,Variante2,Descrizione",
                            "",
                            "Descrizione");
                }
                else
                {

                    List_MagartAutoComplete = manager_magart.GetMagartDeferredColumns(
                            "CODICE,Variante1,Variante2,Descrizione", "", "Descrizione", "CODICE");

                    List_MagartAutoComplete = List_MagartAutoComplete.Select(x =>
                    {
                        // Example: Descrizione "Maglia (ROS.XL)" with Variante1 "ROS" and
                        // Variante2 "XL" becomes "Maglia " and both variants become empty. The
                        // lambda changes the loaded objects themselves and returns them.
                        x.Descrizione = x.Descrizione.Replace("(" + x.Variante1 + "." + x.Variante2 + ")", "");
                        x.Variante1 = "";
                        x.Variante2 = "";
                        return x;
                    }).ToList();
                }

                

                // A non-empty List_DocArt limits the suggestions to the articles allowed for the
                // current CodiceDocumento.
                if (belvobex.Core.PublicData.List_DocArt.Count > 0)
                {
                    List_MagartAutoComplete = MeldaVia.Func_Generiche.getArticoliPerDocumento(List_MagartAutoComplete, belvobex.Core.PublicData.List_DocArt, belvobex.Core.PublicData.Documento.CodiceDocumento);
                }


                // Suggestion text is "CODICE Descrizione". The item click rebuilds the same text
                // to find the chosen article, so both sides must use this format.
                string[] lstMAGART_STDT = List_MagartAutoComplete.Select(item => item.CODICE + " " + item.Descrizione).ToArray();
                adapter_autocomplete = new AutoCompleteCustomAdapter(this, Android.Resource.Layout.SimpleDropDownItem1Line, lstMAGART_STDT.ToArray());
                articoloricerca.Adapter = adapter_autocomplete;
                // Handlers are added only when setClick is true. Any later call with false would
                // rebuild the suggestions without stacking duplicate handlers.
                if (setClick == true)
                {
                    articoloricerca.ItemClick += articoloricerca_ItemClick;
                    btnScan.Click += btnScan_Click;
                }
            }
            else
            {
                articoloricerca.Visibility = ViewStates.Gone;
                btnScan.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Array adapter whose Count, GetItem and GetView read MatchItems instead of the base class
        /// list. Its filter keeps the items that contain every space-separated word of the typed
        /// text, in any order and ignoring case. AllItems keeps the full set, and each filter pass
        /// replaces MatchItems.
        /// </summary>
        public class AutoCompleteCustomAdapter : ArrayAdapter, IFilterable
        {
            private LayoutInflater inflater;
            private Filter filter;
            public string[] AllItems;
            public string[] MatchItems;
            public AutoCompleteCustomAdapter(Activity context, int txtViewResourceId, string[] items)
                : base(context, txtViewResourceId, items)
            {
                inflater = context.LayoutInflater;
                filter = new SuggestionsFilter(this);
                AllItems = items;
                MatchItems = items;
            }
            /// <summary>
            /// Number of current matches. A null MatchItems gives 0.
            /// </summary>
            public override int Count
            {
                get
                {
                    try
                    {
                        if (MatchItems != null)
                        {
                            return this.MatchItems.Length;
                        }
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("errore in Count:" + ex.Message);
                        return 0;
                    }
                }
            }
            /// <summary>
            /// Returns the match at the given position, converted to a Java object. An empty match
            /// list returns "". Other failures are logged and also return "".
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                try
                {
                    if (MatchItems.Count() > 0)
                    {
                        return MatchItems[position];
                    }
                    else
                    {
                        return "";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("errore in GetItem:" + ex.Message);
                    return "";
                }
            }
            /// <summary>
            /// Inflates the platform's one-line drop-down layout when no view is recycled, then
            /// writes the match at this position into its text. Errors are logged and the view is
            /// returned as it is.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var view = convertView;
                try
                {
                    if (view == null)
                    {
                        view = inflater.Inflate(Android.Resource.Layout.SimpleDropDownItem1Line, null);
                    }
                    if (MatchItems != null)
                    {
                        if (MatchItems.Count() >= position)
                        {
                            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = MatchItems[position];
                        }
                    }
                    return view;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("errore in GetView:" + ex.Message);
                }
                return view;
            }
            /// <summary>
            /// Returns the single SuggestionsFilter made in the constructor, so the autocomplete
            /// uses the custom word matching instead of the ArrayAdapter prefix filter.
            /// </summary>
            public override Filter Filter
            {
                get
                {
                    try
                    {
                        return filter;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("errore in Filter:" + ex.Message);
                        return null;
                    }
                }
            }
            /// <summary>
            /// Android runs PerformFiltering on a worker thread and PublishResults on the UI
            /// thread. The matched strings go from one to the other through the volatile field
            /// risultatiFiltro; FilterResults carries the count used to decide how to notify the
            /// adapter.
            /// </summary>
            private class SuggestionsFilter : Filter
            {
                private AutoCompleteCustomAdapter customAdapter;
                private volatile string[] risultatiFiltro;
                public SuggestionsFilter(AutoCompleteCustomAdapter adapter)
                {
                    this.customAdapter = adapter;
                }
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {

                    try
                    {
                        List<String> results = new List<String>();
                        // The pending list is emptied first, so a null constraint leaves no suggestions.
                        risultatiFiltro = results.ToArray();
                        FilterResults result = new FilterResults();
                        if (constraint != null)
                        {
                            // Example: typing "cola 33" gives the words "cola" and "33". The first
                            // pass keeps items containing "COLA", and the loop keeps those that
                            // also contain "33", so "ABC123 COCA COLA 33CL" matches. Two spaces in
                            // a row produce an empty word, which every item contains.
                            String searchFor = constraint.ToString().Trim();                       
                            Console.WriteLine("searchFor:" + searchFor);
                            string[] filterArray = searchFor.Split(' ');
                            var matchItemsList = customAdapter.AllItems.Where(item => item.ToUpper().Contains(filterArray[0].ToUpper())).ToList();
                            if (filterArray.Length > 1)
                            {
                                for (int i = 1; i < filterArray.Length; i++)
                                {
                                    // ToList runs each pass at once, so every lambda uses the
                                    // value of i from its own pass.
                                    matchItemsList = matchItemsList.Where(item => item.ToUpper().Contains(filterArray[i].ToUpper())).ToList();

                                }
                            }
                            results = matchItemsList.ToList();
                            risultatiFiltro = results.ToArray();
                            Console.WriteLine("resultCount:" + results.Count);
                            // The matches are also copied as Java strings into FilterResults. Its
                            // Count is what PublishResults checks.
                            Java.Lang.Object[] resultObjects = new Java.Lang.Object[results.Count];
                            for (int i = 0; i < results.Count; i++)
                            {
                                resultObjects[i] = new Java.Lang.String(results[i]);
                            }
                            result.Values = resultObjects;
                            result.Count = results.Count;                            
                        }
                        return result;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("errore in PerformFiltering:" + ex.Message);
                        return null;
                    }
                }
                /// <summary>
                /// Replaces the adapter's matches with the last filtered array. A non-zero count
                /// redraws the list; zero, including the empty result of a null constraint,
                /// invalidates it and the drop-down shows nothing.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    try
                    {
                        customAdapter.MatchItems = risultatiFiltro;
                        if (results != null && results.Count > 0)
                        {
                            customAdapter.NotifyDataSetChanged();
                        }
                        else
                        {
                            customAdapter.NotifyDataSetInvalidated();
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("error in PublishResults:" + ex.Message);
                        customAdapter.NotifyDataSetInvalidated();
                    }
                }
            }
        }

        /// <summary>
        /// GetItem reads MatchItems, so e.Position indexes the filtered suggestions the user saw.
        /// The article is found by comparing trimmed, upper-cased "CODICE Descrizione" text, and
        /// the first match is used when several articles share it. The INSERT dialog gets row index
        /// -1, and the search box is cleared for the next search.
        /// </summary>
        void articoloricerca_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            string chiave = (string)(adapter_autocomplete.GetItem(e.Position));            
            MAGART MAGART_SCELTO = List_MagartAutoComplete.FirstOrDefault(fi =>
            (fi.CODICE + " " + fi.Descrizione).Trim().ToUpper() == chiave.Trim().ToUpper());
            if (MAGART_SCELTO != null)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                InputArticolo.ShowDialogInput(this, ft, MAGART_SCELTO, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.INSERT, -1, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaScontiCliente ,EtichettaMarginalita, false);


                AutoCompleteTextView articoloricerca = (AutoCompleteTextView)FindViewById(Resource.Id.articoloricerca);
                articoloricerca.Text = "";
            }
        }
           
            /// <summary>
            /// Opens the external barcode scanner only when an installed application has the
            /// scanner's process name. If reading the installed list throws, the scanner counts as
            /// missing and the installation notice is shown.
            /// </summary>
            void btnScan_Click(object sender, EventArgs e)
            {   
                    bool base_scanner_installato = false;
                    try
                    {
                    
                    if ((from ex in this.PackageManager.GetInstalledApplications(0) select ex).ToList().Exists(ex => ex.ProcessName == "com.google.zxing.client.android"))
                        {
                            base_scanner_installato = true;
                        }
                    }
                    catch (Exception ese)
                    {                       
                }

                if (base_scanner_installato)
                {
                    BARCODEOpen();
                }
                else
                {
                    string m = "Per utilizzare l'opzione SCAN è necessario scaricare e installare l'app per il barcode scanner.\r\n" +
                               "Vai sul market e cerca Barcode Scanner ZXing Team.\r\n" +
                               "L'app è GRATUITA.\r\n" +
                               "Una volta installata l'app potrai utilizzare questa funzione.";
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(m, ft, AlertMessage.TipoAlert.Avviso, null, null);


                }
            
        }

        /// <summary>
        /// Starts the scanner app explicitly with a 30 ms result display and a prompt. The scan
        /// comes back to OnActivityResult with SELEZIONA_ARTICOLI_BARCODE. Setting BarcodeMod makes
        /// CloseDialog reopen the scanner after each inserted article.
        /// </summary>
        void BARCODEOpen()
        {
            Intent i = new Intent("com.google.zxing.client.android.SCAN");
            i.SetPackage("com.google.zxing.client.android");
            i.PutExtra("RESULT_DISPLAY_DURATION_MS", (long)30);
            i.PutExtra("PROMPT_MESSAGE", "Scan prodotto");
            BarcodeMod = true;
            StartActivityForResult(i, SELEZIONA_ARTICOLI_BARCODE);
        }



        /// <summary>
        /// Hides the totals panel, saves the hidden state in configuration and shows item 0 of
        /// MyMenu again, the entry that brings the panel back. It depends on the options menu
        /// having already been created.
        /// </summary>
        void close_calcolatrice_Click(object sender, EventArgs e)
        {
            ScrollView scrollViewTotali = (ScrollView)FindViewById(Resource.Id.scrollViewTotali);
            scrollViewTotali.Visibility = ViewStates.Gone;
            TotaliVisibili = false;
            MeldaVia.Configurazioni.setTotaliVisibiliRighe(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this), TotaliVisibili);
            MyMenu.GetItem(0).SetVisible(true);
        }

        /// <summary>
        /// Fills the totals panel from the computed fields of the shared document. It first updates
        /// the payments button, which can also assign an automatic payment. Amounts use
        /// NumeroDecimali with group separators; row and reference counts use "{0:#,0}", a whole
        /// number with group separators. Any exception is shown in an error dialog, and the fields
        /// not yet written keep their old text.
        /// </summary>
        void CaricaTotaliDocumento()
        {
            try
            {
                ImpostaEnableDisableImpostaPagamento();

                TextView textMarginalita = this.FindViewById<TextView>(Resource.Id.textMarginalita);
                textMarginalita.Text = EtichettaMarginalita;



                string formato_decimale = MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(NumeroDecimali);
                EditText txtDocEsposizioneDocumento = (EditText)FindViewById(Resource.Id.txtDocEsposizioneDocumento);
                EditText txtDocTotaleImponibile = (EditText)FindViewById(Resource.Id.txtDocTotaleImponibile);
                TextView txtDocVersatoDocumento = (TextView)FindViewById(Resource.Id.txtDocVersatoDocumento);
                EditText txtDocDisponibileDocumento = (EditText)FindViewById(Resource.Id.txtDocDisponibileDocumento);
               
                //CLIENTE
                EditText txtDocFido = (EditText)FindViewById(Resource.Id.txtDocFido);

                EditText txtDocTotaleMarginalita = (EditText)FindViewById(Resource.Id.txtDocTotaleMarginalita);

                EditText txtDocTotaleOmaggi = (EditText)FindViewById(Resource.Id.txtDocTotaleOmaggi);


                EditText txtDocNetto = (EditText)FindViewById(Resource.Id.txtDocNetto);

                EditText txtDocTotaleImponibileNetto = (EditText)FindViewById(Resource.Id.txtDocTotaleImponibileNetto);

                EditText txtDocTotaleImponibileNettoEclusoOmaggi = (EditText)FindViewById(Resource.Id.txtDocTotaleImponibileNettoEclusoOmaggi);

                EditText txtDocTotaleIva = (EditText)FindViewById(Resource.Id.txtDocTotaleIva);

                EditText txtDocTotaleQta = (EditText)FindViewById(Resource.Id.txtDocTotaleQta);

                EditText txtDocTotaleQtaScaricate = (EditText)FindViewById(Resource.Id.txtDocTotaleQtaScaricate);

                EditText txtDocTotaleQtaCaricate = (EditText)FindViewById(Resource.Id.txtDocTotaleQtaCaricate);

                EditText txtDocTotaleRighe = (EditText)FindViewById(Resource.Id.txtDocTotaleRighe);

                EditText txtDocTotaleValorePeso = (EditText)FindViewById(Resource.Id.txtDocTotaleValorePeso);

                EditText txtDocTotaleVolumePeso = (EditText)FindViewById(Resource.Id.txtDocTotaleVolumePeso);

                EditText txtDocTotaleReferenze = (EditText)FindViewById(Resource.Id.txtDocTotaleReferenze);


                txtDocEsposizioneDocumento.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.Esposizione);
                txtDocTotaleImponibile.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleDocumento);
                txtDocVersatoDocumento.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.Acconto);
                txtDocDisponibileDocumento.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.Disponibile);
                // A negative available amount is shown in red, zero or more in white.
                if (belvobex.Core.PublicData.Documento.Disponibile < 0)
                {
                    txtDocDisponibileDocumento.SetTextColor(Android.Graphics.Color.Red);
                }
                else
                {
                    txtDocDisponibileDocumento.SetTextColor(Android.Graphics.Color.White);
                }
                // The credit limit comes from the customer header, or from the destination when
                // the statement is kept per destination.
                decimal fido_visualizza = belvobex.Core.PublicData.Documento.STDT_Intestazione.ImportoFidoMassimo;
                if (belvobex.Core.PublicData.Documento.EstrattoContoPerDestinazione == true)
                {
                    fido_visualizza = belvobex.Core.PublicData.Documento.STDT_Destinazione.ImportoFidoMassimo;
                }
                txtDocFido.Text = String.Format(formato_decimale, fido_visualizza);

                // The configuration chooses the margin display: TOTALE shows the amount,
                // PERCENTUALE the percentage, ENTRAMBI the amount followed by the percentage and a
                // % sign in parentheses. Any other value leaves the field unchanged.
                switch (MeldaVia.Configurazioni.getTotaliCalcolatriceTipoMargine(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)))
                {
                    case CalcolatriceTipoMargine.TOTALE:
                        txtDocTotaleMarginalita.Text =
                           String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleMarginalita);
                        break;
                    case CalcolatriceTipoMargine.PERCENTUALE:
                        txtDocTotaleMarginalita.Text =
                           String.Format(formato_decimale, belvobex.Core.PublicData.Documento.PercentualeMarginalita);
                        break;
                    case CalcolatriceTipoMargine.ENTRAMBI:
                        txtDocTotaleMarginalita.Text =
                           String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleMarginalita) +
                           "(" + String.Format(formato_decimale, belvobex.Core.PublicData.Documento.PercentualeMarginalita) + "%)";
                        break;
                }
                
                // The gift total is shown as taxable amount plus tax of the gift rows.
                txtDocTotaleOmaggi.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleOmaggioImponibile + belvobex.Core.PublicData.Documento.TotaleOmaggioImposta);
                txtDocNetto.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.NettoAPagare);
                txtDocTotaleImponibileNetto.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleImponibile);
                txtDocTotaleImponibileNettoEclusoOmaggi.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleImponibileEclusoOmaggi);
                txtDocTotaleIva.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleImposta);
                txtDocTotaleQta.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleQuantita);
                txtDocTotaleQtaScaricate.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleQuantitaScaricate);
                txtDocTotaleQtaCaricate.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleQuantitaCaricate);
                txtDocTotaleRighe.Text = String.Format("{0:#,0}", belvobex.Core.PublicData.Documento.NumeroRigheDocumento);
                txtDocTotaleValorePeso.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleValorePeso);
                txtDocTotaleVolumePeso.Text = String.Format(formato_decimale, belvobex.Core.PublicData.Documento.TotaleVolumePeso);
                txtDocTotaleReferenze.Text = String.Format("{0:#,0}", belvobex.Core.PublicData.Documento.NumeroReferenzeDocumento);
            }
            catch (Exception eeww)
            {
                string m = "Errore durante il caricamento dei totali del documento:\r\n" + eeww.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);


            }
        }
        /// <summary>
        /// Repeats the checks of ImpostaEnableDisableImpostaPagamento, apart from the predocument
        /// one, so a click while collection is disabled or automatic opens nothing. Otherwise the
        /// payment dialog opens, and closing it refreshes only the totals.
        /// </summary>
        void btnImpostaPagamenti_Click(object sender, EventArgs e)
        {
            if (DisableIncassoSuDocumento == true)
            {
                return;
            }
            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico != null && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Count > 0)
            {
                if (belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == belvobex.Core.PublicData.Documento.CodicePagamento))
                {
                    return;
                }
            }

            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico != null && belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Count > 0)
            {
                if (belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == belvobex.Core.PublicData.Documento.CodiceDocumento))
                {
                    return;
                }
            }
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
            InputDocumentoImpostaPagamento.ShowDialogInput(this, ft, CloseDialogImpostaPagamento);
        }

        void CloseDialogImpostaPagamento(object sender, EventArgs e)
        {
            CaricaTotaliDocumento();

        }

        public void OnInit(int status)
        {
        }
        /// <summary>
        /// Carica le righe del documento, l'istanza è già caricata
        /// </summary>
        void CaricaRigheDocumento(bool inizializza)
        {
            try
            {
                mListViewExpandableRigheDocumento = (ExpandableListView)this.FindViewById(Resource.Id.ExpandableListViewRigheDocumento);                
                if (inizializza)
                {
                    listAdapterRigheDocumento = new RigheDocumentosExpandableListAdapter(this,
                    this,
                    NumeroDecimali,
                    NumeroDecimaliQta,
                    NumeroDecimaliPrezzi,
                    NumeroDecimaliSconti,
                    ListaArticoliEstesaVarianti,
                    SommaScontiCliente,
                    VisualizzaFrequentiIntestazione);
                    mListViewExpandableRigheDocumento.SetAdapter(listAdapterRigheDocumento);                    
                    mListViewExpandableRigheDocumento.ChildClick += mListViewExpandableRigheDocumento_ChildClick;
                    mListViewExpandableRigheDocumento.GroupClick += mListViewExpandableRigheDocumento_GroupClick;
                }
                else
                {
                    // Refresh path: the new adapter replaces the old one without touching the
                    // click handlers attached during initialisation.
                    listAdapterRigheDocumento = new RigheDocumentosExpandableListAdapter(this,
                    this,
                    NumeroDecimali,
                    NumeroDecimaliQta,
                    NumeroDecimaliPrezzi,
                    NumeroDecimaliSconti,
                    ListaArticoliEstesaVarianti,
                    SommaScontiCliente,
                    VisualizzaFrequentiIntestazione); mListViewExpandableRigheDocumento.SetAdapter(listAdapterRigheDocumento);
                    listAdapterRigheDocumento.NotifyDataSetChanged();
                }
                // ARTICOLI groups are always expanded. Other groups are expanded only if their
                // position is in CanvasNodiAperti.
                for (Int32 i = 0; i < listAdapterRigheDocumento.GroupCount; i++)
                {
                    if (listAdapterRigheDocumento.GetGruppo(i).tipo_gruppo == TipoGruppo.ARTICOLI)
                    {
                        mListViewExpandableRigheDocumento.ExpandGroup(i);
                    }
                    else if (CanvasNodiAperti.Exists(exi => exi == i))
                    {
                        mListViewExpandableRigheDocumento.ExpandGroup(i);
                    }
               }
            }
            catch (Exception eeww)
            {
                string m = "Errore durante il caricamento delle righe del documento:\r\n" + eeww.Message;
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
            }
        }

        /// <summary>
        /// CANVAS groups record their open state in CanvasNodiAperti before being toggled, so a
        /// later rebuild can reopen them. Example: clicking a collapsed CANVAS group at position 3
        /// adds 3 and expands it; clicking it again removes 3 and collapses it. Groups of every
        /// type are then expanded or collapsed here.
        /// </summary>
        void mListViewExpandableRigheDocumento_GroupClick(object sender, ExpandableListView.GroupClickEventArgs e)
        {
            if (listAdapterRigheDocumento.GetGruppo(e.GroupPosition).tipo_gruppo == MeldaVia.TipoGruppo.CANVAS )
            {                
                if (mListViewExpandableRigheDocumento.IsGroupExpanded(e.GroupPosition))
                {
                    int chiave = CanvasNodiAperti.FindIndex(fi => fi == e.GroupPosition);
                    if (chiave >= 0)
                    {
                        CanvasNodiAperti.RemoveAt(chiave);
                    }
                }
                else
                {                    
                    CanvasNodiAperti.Add(e.GroupPosition);
                }
            }            
            if (mListViewExpandableRigheDocumento.IsGroupExpanded(e.GroupPosition))
            {
                mListViewExpandableRigheDocumento.CollapseGroup(e.GroupPosition);
            }
            else
            {
                mListViewExpandableRigheDocumento.ExpandGroup(e.GroupPosition);
            }
        }

        /// <summary>
        /// Only children of ARTICOLI groups react. The clicked row is found in STDT_Docrig by its
        /// NumeroRiga, because the position in the list view does not match the position in the
        /// document. That index is passed to InputArticolo in UPDATE mode, or in CONSULTA mode when
        /// the activity is read-only.
        /// </summary>
        void mListViewExpandableRigheDocumento_ChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            
            if (listAdapterRigheDocumento.GetGruppo(e.GroupPosition).tipo_gruppo != TipoGruppo.ARTICOLI)
            {
                return;
            }
            if (e.ChildPosition != -1)
            {
                //Selected item
                mListViewExpandableRigheDocumento.SetItemChecked(e.ChildPosition, true);
            }
            else
            {
                ////Greyed item
                mListViewExpandableRigheDocumento.SetItemChecked(0, false);
            }
            mCurrPosition = e.ChildPosition;
            STDT_Docrig riga_documento_selezionata = listAdapterRigheDocumento.GetRigaDocumento(e.GroupPosition, e.ChildPosition);            
            int numero_righe = belvobex.Core.PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.NumeroRiga == riga_documento_selezionata.NumeroRiga);
            if (mCurrPosition >= 0)
            {
                itemClick = true;
                Android.App.FragmentTransaction ft = null;
                ft = FragmentManager.BeginTransaction();
                if (Consulta == false)
                {
                    InputArticolo.ShowDialogInput(this, ft, null, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.UPDATE, numero_righe, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaScontiCliente, EtichettaMarginalita, false);
                }
                else
                {
                    InputArticolo.ShowDialogInput(this, ft, null, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.CONSULTA, numero_righe, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaScontiCliente, EtichettaMarginalita, false);
                }
            }            
        }

        /// <summary>
        /// Common close callback for row dialogs and the end of most edit paths. It clears the
        /// input flags so key events and barcode reads are accepted again, then rebuilds rows,
        /// totals and title. While BarcodeMod is true it relaunches the scanner, which keeps the
        /// scan-insert loop running.
        /// </summary>
        void CloseDialog(object sender, EventArgs e)
        {
            InInserisciRigaBarcode = false;
            DialogBarcodeOpen = false;
            itemClick = false;
            CaricaRigheDocumento(false);
            CaricaTotaliDocumento();
            AggiornaTestata();
            if (BarcodeMod)
            {
                BARCODEOpen();
            }
        }

        /// <summary>
        /// Sets the activity title. A predocument shows "PREDOCUMENTO del", the date as dd/MM/yyyy,
        /// the customer code and the destination description. A final document shows its code and
        /// number in place of the prefix. It needs both Documento and its STDT_Destinazione to be
        /// set.
        /// </summary>
        void AggiornaTestata()
        {
            string titolo_sotto = "";
            if (belvobex.Core.PublicData.Documento.predocumento)
            {
                titolo_sotto = "PREDOCUMENTO del " + belvobex.Core.PublicData.Documento.DataDocumento.ToString("dd/MM/yyyy") + " " +
                belvobex.Core.PublicData.Documento.CodiceCliente + " " + belvobex.Core.PublicData.Documento.STDT_Destinazione.Descrizione;
            }
            else
            {
                titolo_sotto = belvobex.Core.PublicData.Documento.CodiceDocumento + " " +
                belvobex.Core.PublicData.Documento.NumeroDocumento + " del " +
                belvobex.Core.PublicData.Documento.DataDocumento.ToString("dd/MM/yyyy") + " " +
                belvobex.Core.PublicData.Documento.CodiceCliente + " " + belvobex.Core.PublicData.Documento.STDT_Destinazione.Descrizione;
            }
            Title = titolo_sotto;
        }

        /// <summary>
        /// Asks for a discount to reapply to all rows. It is refused when the destination's
        /// ModificaScontiAbilitata, trimmed and upper-cased, is "N", or when discount changes are
        /// disabled by configuration. The refusal text names the configuration reason first. With
        /// configured discounts, a choice dialog lists them after a blank first entry; otherwise a
        /// free-text dialog is shown.
        /// </summary>
        void RequestRiapplicaScontoRighe()
        {
            bool ConsentiModificaSconto = true;
            if (belvobex.Core.PublicData.Documento.STDT_Destinazione.ModificaScontiAbilitata.Trim().ToUpper() == "N")
            {
                ConsentiModificaSconto = false;
            }
            if (ConsentiModificaSconto == true)
            {
                if (DisabilitaSconti == true)
                {
                    ConsentiModificaSconto = false;
                }
            }
            if (ConsentiModificaSconto == true)
            {
                ftRigheDocumento = FragmentManager.BeginTransaction();
                List<string> ScontiDisponibiliList = new List<string>();
                ScontiDisponibiliList.Add("");
                ScontiDisponibiliList.AddRange(MeldaVia.Configurazioni.getListaScontiRiapplica(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)));
                // The list always starts with a blank entry, so a count above 1 means at least one
                // discount is configured.
                if (ScontiDisponibiliList.Count > 1)
                {
                    string messaggio = "Selezionare lo sconto +/- da riapplicare su tutte le righe del documento.\r\n" +
                                        "ATTENZIONE:Se si conferma l'operazione non si potrà più annullare lo sconto applicato!";
                    AlertMessage.ShowDialog(messaggio, ftRigheDocumento, AlertMessage.TipoAlert.Option, new EventHandler<DialogClickEventArgs>(ConfermaRequestRiapplicaScontoRigheOption), new EventHandler<DialogClickEventArgs>(AnnullaRequestRiapplicaScontoRighe), ScontiDisponibiliList.ToArray(), "", null, AlertMessage.TextType.TEXT);

                }
                else
                {
                    string messaggio = "Digita lo sconto +/- da riapplicare su tutte le righe del documento.\r\n" +
                                        "ATTENZIONE:Se si conferma l'operazione non si potrà più annullare lo sconto applicato!";
                    AlertMessage.ShowDialog(messaggio, ftRigheDocumento, AlertMessage.TipoAlert.TextAndMessage, new EventHandler<DialogClickEventArgs>(ConfermaRequestRiapplicaScontoRighe), new EventHandler<DialogClickEventArgs>(AnnullaRequestRiapplicaScontoRighe), null, "", null, AlertMessage.TextType.TEXT);
                }
            }
            else
            {
                ftRigheDocumento = FragmentManager.BeginTransaction();
                string messaggio = "";
                if (DisabilitaSconti == true)
                {
                    messaggio = "Ti è stata disabilitata la possibilità di modificare lo sconto sulle configurazioni di Zippy.";
                }
                else
                {
                    messaggio = "Il cliente ha la modifica sconti disabilitata.";
                }
                messaggio = messaggio + "\r\nQuindi non puoi riapplicare lo sconto su tutte le righe del documento";
                AlertMessage.ShowDialog(messaggio, ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
                
            }
        }


        /// <summary>
        /// Builds the list again in the same order as the dialog (blank entry plus configured
        /// discounts), so OptionSelect points at the option that was shown. Example: configured
        /// discounts "5" and "-3" give the list "", "5", "-3", and OptionSelect 2 selects "-3". On
        /// an exception, only the error is shown and nothing is refreshed or saved; on success, the
        /// view is rebuilt and the temporary document saved.
        /// </summary>
        public void ConfermaRequestRiapplicaScontoRigheOption(object s, DialogClickEventArgs e)
        {
            itemClick = false;
            int OptionSelect = belvobex.Core.AlertMessage.OptionSelect;
            List<string> ScontiDisponibiliList = new List<string>();
            ScontiDisponibiliList.Add("");
            ScontiDisponibiliList.AddRange(MeldaVia.Configurazioni.getListaScontiRiapplica(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)));
            if (OptionSelect >= 0)
            {
                FragmentTransaction ft3 = FragmentManager.BeginTransaction();
                string sconto = (ScontiDisponibiliList[OptionSelect]);
                    try
                    {
                        MeldaVia.Func_Generiche.RiapplicaScontoRigheDocumento(ref belvobex.Core.PublicData.Documento, sconto);
                    }
                    catch (Exception eet)
                    {
                        AlertMessage.ShowDialog("Errore durante l'applicazione dello sconto sulle righe del documento:" + eet.Message, ft3, AlertMessage.TipoAlert.Errore, null, null);
                        return;
                    }

                    AlertMessage.ShowDialog("Assegnazione sconto avvenuto con successo", ft3, AlertMessage.TipoAlert.Successo, null, null);
                    CaricaRigheDocumento(false);
                    CaricaTotaliDocumento();
                    AggiornaTestata();
                    SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
                
            }
        }
        /// <summary>
        /// Reads the typed discount from the edit field of AlertMessage's text view and applies it
        /// the same way as the option variant. A missing field does nothing.
        /// </summary>
        public void ConfermaRequestRiapplicaScontoRighe(object s, DialogClickEventArgs e)
        {
            itemClick = false;
            EditText txtsconto = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
            if (txtsconto != null)
            {
                FragmentTransaction ft3 = FragmentManager.BeginTransaction();
                string sconto = (txtsconto.Text);
                try
                {
                    MeldaVia.Func_Generiche.RiapplicaScontoRigheDocumento(ref belvobex.Core.PublicData.Documento, sconto);
                }
                catch (Exception eet)
                {
                    AlertMessage.ShowDialog("Errore durante l'applicazione dello sconto sulle righe del documento:" + eet.Message, ft3, AlertMessage.TipoAlert.Errore, null, null);
                    return;
                }

                AlertMessage.ShowDialog("Assegnazione sconto avvenuto con successo", ft3, AlertMessage.TipoAlert.Successo, null, null);
                CaricaRigheDocumento(false);
                CaricaTotaliDocumento();
                AggiornaTestata();
                SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
            }
        }

        public void AnnullaRequestRiapplicaScontoRighe(object s, DialogClickEventArgs e)
        {
            itemClick = false;
        }


        /// <summary>
        /// Handles the results of the activities started here. Scanner results either open the
        /// insert dialog or end the scan loop. The cases 9999, 100 and CHECK_PICKING return early
        /// and skip the common refresh and the base call. Every other request code, including the
        /// article search lists, reaches the refresh at the end.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            itemClick = false;
            switch (requestCode)
            {                
                case SELEZIONA_ARTICOLI_BARCODE:
                    if (resultCode == Result.Ok)
                    {
                        // The scanned code is looked up with FindArticolo against List_DocArt for
                        // the current document code. When found, BarcodeMod stays true, so closing
                        // the insert dialog reopens the scanner through CloseDialog.
                        string barcode_letto = data.GetStringExtra("SCAN_RESULT");                        
                        MAGART barcode_trovato = MeldaVia.Func_Generiche.FindArticolo(barcode_letto, belvobex.Core.PublicData.List_DocArt, belvobex.Core.PublicData.Documento.CodiceDocumento);
                        if (barcode_trovato != null)
                        {                              
                            Android.App.FragmentTransaction ft = null;
                            ft = FragmentManager.BeginTransaction();
                            InputArticolo.ShowDialogInput(this, ft, barcode_trovato, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.INSERT, -1, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaScontiCliente,EtichettaMarginalita, false);

                        }
                        else
                        {
                            // An unknown code or a cancelled scan sets BarcodeMod to false, which
                            // ends the continuous scan loop.
                            BarcodeMod = false;
                            Android.App.FragmentTransaction ft = null;
                            ft = FragmentManager.BeginTransaction();
                            string m = "Il codice articolo " + barcode_letto + " non è stato trovato in archivio.";
                            AlertMessage.ShowDialog(m, ft, AlertMessage.TipoAlert.Errore, null, null);

                        }
                    }
                    else if (resultCode == Result.Canceled)
                    {
                        BarcodeMod = false;
                    }
                    break;
                case ESTRATTO_CONTO:

                    // After the statement view, the document exposure is recomputed from the due
                    // dates for the destination and the totals are reloaded; the code then goes on
                    // to the common refresh.
                    bool estrattocontoperdestinazione = MeldaVia.Configurazioni.getEstrattoContoDestinazione(ref belvobex.Core.PublicData.List_Config, "");
                    belvobex.Core.PublicData.Documento.ImpostaEsposizioneDodumento(belvobex.Core.PublicData.List_Scadenze,
                                                                                         belvobex.Core.PublicData.List_Config,
                                                                                         belvobex.Core.PublicData.Documento.STDT_Destinazione.CODICE,
                                                                                         estrattocontoperdestinazione);

                    CaricaTotaliDocumento();

                    break;

                case 9999:
                    // The flag from ac_FirmaPdf is passed to SalvaIncassoContestuale, then reset
                    // so it does not carry over to the next result.
                    belvobex.Core.PublicData.SalvaIncassoContestuale(data, ac_FirmaPdf.AcquisizioneFirmaReportAccodamento);
                    ac_FirmaPdf.AcquisizioneFirmaReportAccodamento = false;
                    return;

                case 100:
                    // Copies the rows of the document whose path is in the "DocumentoPath" extra.
                    // On success the view is rebuilt and the temporary document saved.
                    string CodiceDocumentoSelezionato = "";
                    if (data.GetStringExtra("DocumentoPath") != null)
                    {
                        CodiceDocumentoSelezionato = data.GetStringExtra("DocumentoPath");
                    }
                    if (belvobex.Core.PublicData.CopiaRigheDocumentoSelezionato(this, CodiceDocumentoSelezionato) == true)
                    {
                        CloseDialog(null, null);
                        SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
                    }
                    return;

                case CHECK_PICKING:
                    // A Result.FirstUser reply from the picking check is passed up: ConfermaUscita
                    // sets the same result and finishes this activity.
                    if (resultCode == Result.FirstUser)
                    {
                        ConfermaUscita(null, null);
                    }
                    return;
            }

            // Refresh after the other activities, only when the document was not restored from
            // memory and exists.
            if (AppLoadMemory == false)
            {
                if (belvobex.Core.PublicData.Documento != null)
                {                            
                    CaricaRigheDocumento(false);
                    CaricaTotaliDocumento();
                    AggiornaTestata();
                }
            }
            base.OnActivityResult(requestCode, resultCode, data);

        }

        /// <summary>
        /// The menu is kept in the static MyMenu so that close_calcolatrice_Click can change item 0
        /// outside the menu callbacks.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.activity_documento_righe_option_menu, menu);
            MyMenu = menu;
            return true;            
        }

        /// <summary>
        /// Items are addressed by their position in the inflated menu, not by id. Item 0 (show
        /// totals) is visible only while totals are hidden. Read-only mode hides positions 1 and 3
        /// to 12; editing shows them, and position 3 follows EnableRiapplicaSconti. Positions 10,
        /// 11, 12 and 14 are reached through the values of request-code constants. A picking
        /// predocument hides 12 and shows 14; otherwise 14 is hidden. Reordering the menu resource
        /// changes which entries these calls affect.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            if (TotaliVisibili == true)
            {
                menu.GetItem(0).SetVisible(false);
            }
            else
            {
                menu.GetItem(0).SetVisible(true);
            }
            if (Consulta == true)
            {
                menu.GetItem(1).SetVisible(false);
                menu.GetItem(3).SetVisible(false);
                menu.GetItem(4).SetVisible(false);
                menu.GetItem(5).SetVisible(false);
                menu.GetItem(6).SetVisible(false);
                menu.GetItem(7).SetVisible(false);
                menu.GetItem(8).SetVisible(false);
                menu.GetItem(9).SetVisible(false);
                menu.GetItem(SELEZIONA_ARTICOLI_RESI).SetVisible(false);
                menu.GetItem(SELEZIONA_CANVAS).SetVisible(false);
                menu.GetItem(SELEZIONA_ARTICOLI_BARCODE).SetVisible(false);
            }
            else
            {
                menu.GetItem(1).SetVisible(true);
                if (EnableRiapplicaSconti)
                {   
                    menu.GetItem(3).SetVisible(true);
                }
                else
                {
                    menu.GetItem(3).SetVisible(false);
                }
                menu.GetItem(4).SetVisible(true);
                menu.GetItem(5).SetVisible(true);
                menu.GetItem(6).SetVisible(true);
                menu.GetItem(7).SetVisible(true);
                menu.GetItem(8).SetVisible(true);
                menu.GetItem(9).SetVisible(true);
                menu.GetItem(SELEZIONA_ARTICOLI_RESI).SetVisible(true);
                menu.GetItem(SELEZIONA_CANVAS).SetVisible(true);
                menu.GetItem(SELEZIONA_ARTICOLI_BARCODE).SetVisible(true);
            }

            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.predocumento_picking == true)
            {
                menu.GetItem(SELEZIONA_ARTICOLI_BARCODE).SetVisible(false);
                menu.GetItem(ESTRATTO_CONTO).SetVisible(true);
            }
            else
            {
                menu.GetItem(ESTRATTO_CONTO).SetVisible(false);                
            }
            return true;
        }

        /// <summary>
        /// Menu actions. The search lists start ac_ArticoliRicerca with CHIAMANTE "DOCUMENTO" and a
        /// TIPOARTICOLI kind; their results reach the common refresh in OnActivityResult. Riapplica
        /// sconto runs only when enabled, even if the item were visible. Home finishes the activity
        /// without setting a result.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            int selectid = item.ItemId;
            switch (selectid)
            {
                // Shows the totals panel, hides this menu item and saves the visible state, the
                // reverse of close_calcolatrice_Click.
                case Resource.Id.menu_documento_righe_visualizza_totali:
                    ScrollView scrollViewTotali = (ScrollView)FindViewById(Resource.Id.scrollViewTotali);
                    scrollViewTotali.Visibility = ViewStates.Visible;
                    item.SetVisible(false);
                    TotaliVisibili = true;
                    MeldaVia.Configurazioni.setTotaliVisibiliRighe(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this), TotaliVisibili);
                    break;
                case Resource.Id.menu_documento_righe_salva:
                    SalvaDocumento();
                    break;
                case Resource.Id.menu_righe_riapplica_sconto:
                    if (EnableRiapplicaSconti)
                    {
                        RequestRiapplicaScontoRighe();
                    }
                    break;
                case Resource.Id.menu_righe_lista_articoli_generici:
                    Intent articoliintent = new Intent(this, typeof(ac_ArticoliRicerca));
                    articoliintent.PutExtra("CHIAMANTE", "DOCUMENTO");
                    articoliintent.PutExtra("TIPOARTICOLI", "TUTTI");
                    StartActivityForResult(articoliintent, SELEZIONA_ARTICOLI);
                    break;
                case Resource.Id.menu_righe_lista_articoli_frequenti:
                    Intent articolifrequentiintent = new Intent(this, typeof(ac_ArticoliRicerca));
                    articolifrequentiintent.PutExtra("CHIAMANTE", "DOCUMENTO");
                    articolifrequentiintent.PutExtra("TIPOARTICOLI", "FREQUENTI");
                    StartActivityForResult(articolifrequentiintent, SELEZIONA_ARTICOLI_FREQUENTI);
                    break;
                case Resource.Id.menu_righe_lista_articoli_offerte:
                    Intent scontoscheda = new Intent(this, typeof(ac_ArticoliRicerca));
                    scontoscheda.PutExtra("CHIAMANTE", "DOCUMENTO");
                    scontoscheda.PutExtra("TIPOARTICOLI", "OFFERTE");
                    StartActivityForResult(scontoscheda, SELEZIONA_ARTICOLI_OFFERTE);
                    break;
                case Resource.Id.menu_righe_lista_articoli_listini:
                    Intent articolilistinintent = new Intent(this, typeof(ac_ArticoliRicerca));
                    articolilistinintent.PutExtra("CHIAMANTE", "DOCUMENTO");
                    articolilistinintent.PutExtra("TIPOARTICOLI", "LISTINI");
                    StartActivityForResult(articolilistinintent, SELEZIONA_ARTICOLI_LISTINI);
                    break;
                case Resource.Id.menu_righe_lista_articoli_referenze:
                    Intent ReferenzeIntent = new Intent(this, typeof(ac_ArticoliRicerca));
                    ReferenzeIntent.PutExtra("CHIAMANTE", "DOCUMENTO");
                    ReferenzeIntent.PutExtra("TIPOARTICOLI", "REFERENZE");
                    StartActivityForResult(ReferenzeIntent, SELEZIONA_ARTICOLI_REFERENZE);
                    break;
                case Resource.Id.menu_righe_lista_articoli_disponibili:
                    Intent ListaDisponibiliIntent = new Intent(this, typeof(ac_ArticoliRicerca));
                    ListaDisponibiliIntent.PutExtra("CHIAMANTE", "DOCUMENTO");
                    ListaDisponibiliIntent.PutExtra("TIPOARTICOLI", "DISPONIBILI");
                    StartActivityForResult(ListaDisponibiliIntent, SELEZIONA_ARTICOLI_DISPONIBILI);
                    break;
                case Resource.Id.menu_righe_canvas:
                    Intent CanvasIntent = new Intent(this, typeof(ac_CanvasRicerca));
                    CanvasIntent.PutExtra("CHIAMANTE", "DOCUMENTO");
                    StartActivityForResult(CanvasIntent, SELEZIONA_CANVAS);
                    break;
                case Resource.Id.menu_documento_righe_testata_documento:
                    // The header activity gets the read-only state in the same "0"/"1" format that
                    // OnCreate parses.
                    string consulta = "0";
                    if (Consulta == true)
                    {
                        consulta = "1";
                    }
                    Intent testataIntent = new Intent(this, typeof(ac_DocumentoTestata));
                    testataIntent.PutExtra("CONSULTA", consulta);
                    StartActivityForResult(testataIntent, TESTATA_DOCUMENTO);
                    break;
                case Resource.Id.menu_righe_estratto_conto:
                    {
                        Intent EstrattoConto = new Intent(this, typeof(ac_EstrattoContoNew));
                        EstrattoConto.PutExtra("codice_cliente", belvobex.Core.PublicData.Documento.STDT_Destinazione.CODICE);
                        StartActivityForResult(EstrattoConto, ESTRATTO_CONTO);
                        break;
                    }

                case Resource.Id.menu_righe_lista_articoli_copia_righe:
                    belvobex.Core.PublicData.OpenOptionRigheDocumento(this, new EventHandler<DialogClickEventArgs>(ConfermaSelezioneCopiaRigheDocumento));
                    break;
                case Resource.Id.menu_info_cliente:
                    {
                        Intent intent = new Intent(this, typeof(ac_ClienteView));
                        intent.PutExtra("cliente_select", belvobex.Core.PublicData.Documento.CodiceCliente);
                        intent.PutExtra("CHIAMANTE", "INFO");
                        StartActivityForResult(intent, INFO_CLIENTE);
                        break;
                    }
                case Resource.Id.menu_ver_picking:
                    {
                        Intent intent = new Intent(this, typeof(ac_DocumentoCheckPicking));
                        intent.PutExtra("CONSULTA", "SI");
                        StartActivityForResult(intent, CHECK_PICKING);
                        break;
                    }

                case Android.Resource.Id.Home:
                    this.Finish();
                    return true;
            }
            return true;
        }


        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Exit used after a successful save and after the picking check. It returns
        /// Result.FirstUser to the caller before finishing.
        /// </summary>
        private void ConfermaUscita(object s, DialogClickEventArgs e)
        {
            SetResult(Result.FirstUser);
            this.Finish();
        }

       /// <summary>
       /// Copies rows from a chosen document. On success the view is rebuilt and the temporary
       /// document saved, as in the request-100 result path.
       /// </summary>
       private void ConfermaSelezioneCopiaRigheDocumento(object s, DialogClickEventArgs e)
    {
        if (belvobex.Core.PublicData.CopiaRigheDocumento(this) == true)
        {
            CloseDialog(null, null);
            SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
        }
    }

        #region Save/Restore Bundle



        /// <summary>
        /// Keeps the theme and label indexes in the bundle, and OnRestoreInstanceState writes them
        /// back to PublicData on recreation.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", belvobex.Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", belvobex.Core.PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            belvobex.Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
            belvobex.Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");

        }
        #endregion       


    #region activity_life
    protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// On every stop, the shared state is saved with Memory.SaveData, and the current document
        /// number is stored under "NumeroDocumento", an empty string when there is no document or
        /// number. Commit writes the preferences synchronously.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            belvobex.Core.Memory.SaveData(preferences, false, this);
            ISharedPreferencesEditor editor = preferences.Edit();
            string NumeroDocumento = "";
            if (belvobex.Core.PublicData.Documento != null && belvobex.Core.PublicData.Documento.NumeroDocumento != null)
            {
                NumeroDocumento = belvobex.Core.PublicData.Documento.NumeroDocumento;
            }
            editor.PutString("NumeroDocumento", NumeroDocumento);
            editor.Commit();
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
    #endregion 
        
        /// <summary>
        /// Starts a save. ForzatoNonConsolidato is reset to 0 on each attempt; only the unlock path
        /// sets it to 1. When discount reassignment is enabled, the tiers are applied first and
        /// shown with buttons to confirm or cancel the save, or a question is asked when none
        /// apply. Only confirmation goes on to SalvaDocumentoPre. The refresh below runs as soon as
        /// the dialog is shown.
        /// </summary>
        void SalvaDocumento()
        {
            belvobex.Core.PublicData.Documento.ForzatoNonConsolidato = 0;
            if (MeldaVia.Configurazioni.getChkRiassegnaSconti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)))
            {
                List<ReturnScontiScaglione> scaglioni_sconti = MeldaVia.Func_Generiche.SetScontiFineDoc(ref belvobex.Core.PublicData.Documento, belvobex.Core.PublicData.List_RiassegnaSconti, belvobex.Core.PublicData.List_Config);
                if (scaglioni_sconti.Count > 0)
                {
                    TableLayout layout_scaglioni = belvobex.Core.PublicData.SetTabellaScaglioniSconti(scaglioni_sconti, this);
                    ftRigheDocumento = FragmentManager.BeginTransaction();
                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", ftRigheDocumento, new EventHandler<DialogClickEventArgs>(ConfermaSalvaDocumentoRiassegnaSconti), new EventHandler<DialogClickEventArgs>(NonConfermaSalvaDocumentoRiassegnaSconti),"CONFERMA SALVATAGGIO DOCUMENTO", "ANNULLA", layout_scaglioni);

                }
                else
                {
                    string m = "Non sono stati trovati scaglioni di sconti da applicare!\r\n" +
                                "Si desidera continuare con il salvataggio del documento?";
                    ftRigheDocumento = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(m, ftRigheDocumento, AlertMessage.TipoAlert.Domanda, new EventHandler<DialogClickEventArgs>(ConfermaSalvaDocumentoRiassegnaSconti), null, null, null);


                }
                CaricaRigheDocumento(false);
                CaricaTotaliDocumento();
                AggiornaTestata();
                }
            else
            {
                SalvaDocumentoPre();
            }
        }

        public void ConfermaSalvaDocumentoRiassegnaSconti(object s, DialogClickEventArgs e)
        {
            SalvaDocumentoPre();
        }
        /// <summary>
        /// Cancel leaves the document unsaved. The tiers already applied by SetScontiFineDoc stay
        /// on the rows.
        /// </summary>
        public void NonConfermaSalvaDocumentoRiassegnaSconti(object s, DialogClickEventArgs e)
        {
            
        }

        /// <summary>
        /// Checks before the final save, in this order. A missing document shows an error. A
        /// predocument goes to SalvaPreDocumento without the empty-row check. A document with no
        /// rows is refused. A picking predocument first opens the picking check. Then BloccoTesta
        /// decides: 0 saves at once or after a confirmation, 1 shows the block text and asks to
        /// save anyway, 2 refuses and asks for an unlock code. Any other BloccoTesta value shows
        /// nothing and does not save.
        /// </summary>
        void SalvaDocumentoPre()
        {
            ftRigheDocumento = FragmentManager.BeginTransaction();
            if (belvobex.Core.PublicData.Documento == null)
            {
                AlertMessage.ShowDialog("Il documento risulta non valorizzato!Contattare il produttore", ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
                return;
            }
            if (belvobex.Core.PublicData.Documento.predocumento)
            {
                SalvaPreDocumento();
                return;
            }
            if (belvobex.Core.PublicData.Documento.STDT_Docrig == null || belvobex.Core.PublicData.Documento.STDT_Docrig.Count == 0)
            {
                AlertMessage.ShowDialog("Non hai inserito articoli nel documento", ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
                return;
            }

            if (belvobex.Core.PublicData.Documento.predocumento_picking == true)
            {
                Intent intent = new Intent(this, typeof(ac_DocumentoCheckPicking));
                intent.PutExtra("CHIAMANTE", "RIGHE");
                StartActivityForResult(intent, CHECK_PICKING);
                return;
            }

            try
            {
                bool ChiediConfermaSalvataggioDocumento = MeldaVia.Configurazioni.getRichiestaConfermaSalvataggioDocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                string messaggioconferma = "";
                switch (belvobex.Core.PublicData.Documento.BloccoTesta)
                {
                    case 0:
                        if (ChiediConfermaSalvataggioDocumento == false)
                        {
                            SalvaDocumentoFinale();
                        }
                        else
                        {
                            messaggioconferma = "Vuoi salvare il documento?";
                            AlertMessage.ShowDialog(messaggioconferma, ftRigheDocumento, AlertMessage.TipoAlert.Conferma, new EventHandler<DialogClickEventArgs>(ConfermaSalvaDocumento), null);
                        }
                        break;
                    case 1:
                        // The document receives the display decimals and the margin label before
                        // its DescrizioneBlocco text is read into the message.
                        belvobex.Core.PublicData.Documento.NumeroDecimali = NumeroDecimali;
                        belvobex.Core.PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                        messaggioconferma = belvobex.Core.PublicData.Documento.DescrizioneBlocco + "\r\n";
                        messaggioconferma = messaggioconferma + "Vuoi comunque salvare il documento?";
                        AlertMessage.ShowDialog(messaggioconferma, ftRigheDocumento, AlertMessage.TipoAlert.Conferma, new EventHandler<DialogClickEventArgs>(ConfermaSalvaDocumento), null);
                        break;
                    case 2:
                        belvobex.Core.PublicData.Documento.NumeroDecimali = NumeroDecimali;
                        belvobex.Core.PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                        messaggioconferma = belvobex.Core.PublicData.Documento.DescrizioneBlocco + "\r\n";
                        messaggioconferma = messaggioconferma + "Non puoi salvare il documento.";
                        // The automatic password button is offered only when the block function
                        // allows automatic passwords and ISConnect reports a connection. Otherwise
                        // the dialog offers to send the unlock request by mail.
                        bool mostra_password = manager_richiesta_password.FunzioneInPasswordAutomatiche(belvobex.Core.PublicData.Documento,
                                                                                    belvobex.Core.PublicData.List_Config);

                        ConnectivityManager cm =
                            (ConnectivityManager)GetSystemService(Context.ConnectivityService);
                        if (mostra_password == true && belvobex.Core.PublicData.ISConnect(cm) == true)
                        {
                            AlertMessage.ShowDialog(messaggioconferma, ftRigheDocumento, AlertMessage.TipoAlert.TextAndMessage, new EventHandler<DialogClickEventArgs>(ConfermaCodiceSblocco), null, "PASSWORD AUTOMATICA", new EventHandler<DialogClickEventArgs>(RichiestaPasswordAutomatica), null, "", null, AlertMessage.TextType.TEXT);
                        }
                        else
                        {
                            AlertMessage.ShowDialog(messaggioconferma, ftRigheDocumento, AlertMessage.TipoAlert.TextAndMessage, new EventHandler<DialogClickEventArgs>(ConfermaCodiceSblocco), null, "MAIL CODICE BLOCCO", new EventHandler<DialogClickEventArgs>(MailCodiceSblocco), null, "", null, AlertMessage.TextType.TEXT);
                        }
                        break;
                }
            }

            catch (Exception g)
            {
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + g.Message, ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
            }

        }

        /// <summary>
        /// Gets the unlock code from the password manager, using the document's unlock function and
        /// agent code, and checks it exactly like a typed code. If the request throws, an error is
        /// shown and nothing is checked.
        /// </summary>
        public void RichiestaPasswordAutomatica(object s, DialogClickEventArgs e)
        {
            string encrypt;
            try
            {
                encrypt = manager_richiesta_password.RichiestaPasswordAutomatica(belvobex.Core.PublicData.Documento.GetFunzioneSblocco, belvobex.Core.PublicData.Documento.CodiceAgente);
            }
            catch (Exception ex)
            {
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la richiesta della password automatica:\r\n" + ex.Message, ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
                return;
            }
            ConfermaCodiceSbloccoControllo(encrypt);
        }

        /// <summary>
        /// The button press closes the blocked dialog, so the same dialog is shown again first,
        /// ready for the code to be typed. A mail is then prepared to the company address from
        /// configuration, with the agent login in the subject and the agent code and unlock
        /// function in the body.
        /// </summary>
        void MailCodiceSblocco(object s, DialogClickEventArgs e)
        {
            belvobex.Core.PublicData.Documento.NumeroDecimali = NumeroDecimali;
            belvobex.Core.PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
            string messaggioconferma = belvobex.Core.PublicData.Documento.DescrizioneBlocco + "\r\n";
            messaggioconferma = messaggioconferma + "Non puoi salvare il documento.";
            ftRigheDocumento = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog(messaggioconferma, ftRigheDocumento, AlertMessage.TipoAlert.TextAndMessage, new EventHandler<DialogClickEventArgs>(ConfermaCodiceSblocco), null, "MAIL CODICE BLOCCO", new EventHandler<DialogClickEventArgs>(MailCodiceSblocco), null, "", null, AlertMessage.TextType.TEXT);

            string emaildittamail = MeldaVia.Configurazioni.getEMailDitta(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            bool BloccoMetodoInvioMail = MeldaVia.Configurazioni.getSetGmailAppDefault(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            belvobex.Core.PublicData.SendMail(this, emaildittamail, null, "", "Richiesta codice sblocco cliente da agente " + belvobex.Core.PublicData.utente.LOGIN, "Richiesta codice sblocco cliente da agente " + belvobex.Core.PublicData.utente.LOGIN + ":\r\n\r\n" +
                belvobex.Core.PublicData.Documento.CodiceAgente + " " +
                                                belvobex.Core.PublicData.Documento.GetFunzioneSblocco, BloccoMetodoInvioMail);
        }

        /// <summary>
        /// Final save. When the destination manages cessionari ("S") and any row has a
        /// CodiceCessionario other than "" (a null code also counts), separate documents per
        /// cessionario are created; the user is asked first only if the configuration requires it.
        /// Otherwise the document is saved normally.
        /// </summary>
        void SalvaDocumentoFinale()
        {
            try
            {
                bool ChiediConfermaSalvataggioDocumentoCessionari = MeldaVia.Configurazioni.getRichiestaConfermaSalvataggioDocumentoCessionari(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                //SE I campi extra per il cliente sono diversi voglio fargli la domanda se creare i documenti separati
                if (belvobex.Core.PublicData.Documento.STDT_Destinazione.GestioneCessionario == "S")
                {
                    if (belvobex.Core.PublicData.Documento.STDT_Docrig.Where(a => a.CodiceCessionario != "").Count() > 0)
                    {
                        //mostro il messaggio di conferma di creazione docs separati
                        if (ChiediConfermaSalvataggioDocumentoCessionari == true)
                        {
                            //gli faccio creare i documenti
                            AlertMessage.ShowDialog("Vuoi creare i documenti per cessionario?", ft, AlertMessage.TipoAlert.Domanda, DocumentoCreaCessionari, DocumentoNonCreaCessionari);
                        }
                        else
                        {
                            //di default gli faccio creare i docs a cessionario
                            DocumentoCreaCessionari(null, null);
                        }
                    }
                    else
                    {
                        //gli faccio salvare il documento normalmente
                        DocumentoSalva(false);
                    }
                }
                else
                {
                    //gli faccio salvare il documento normalmente
                    DocumentoSalva(false);
                }
            }
            catch (Exception g)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + g.Message, ft, AlertMessage.TipoAlert.Errore, null, null);

            }
        }


        /// <summary>
        /// Resets errori and the shared finish flag before starting the save, then waits for the
        /// flag on a background task. The flag must be false before SalvaNuovoDocumento is called,
        /// because the wait ends only when it becomes true again.
        /// </summary>
        void DocumentoSalva(bool CreaCessionari)
        {
            errori = "";
            belvobex.Core.PublicData.SalvaDocumentoFinish = false;

            errori = belvobex.Core.PublicData.SalvaNuovoDocumento(CreaCessionari, this, false);
            try
            {
                Task.Factory.StartNew(() =>
                {
                    AttesaSalvaDocumento();

                });
            }
            catch (Exception ef)
            {
            }
        }

        /// <summary>
        /// Same save-and-wait sequence for a predocument, using SalvaNuovoDocumentoPre. The exit
        /// and error handling are the same.
        /// </summary>
        void SalvaPreDocumento()
        {
            errori = "";
            belvobex.Core.PublicData.SalvaDocumentoFinish = false;

            errori = belvobex.Core.PublicData.SalvaNuovoDocumentoPre(this);
            try
            {
                Task.Factory.StartNew(() =>
                {
                    AttesaSalvaDocumento();

                });
            }
            catch (Exception ef)
            {
            }
        }

        /// <summary>
        /// Runs on a thread-pool task and loops with an empty body until
        /// PublicData.SalvaDocumentoFinish is true, keeping the UI thread free meanwhile. The
        /// result is handled on the UI thread: empty errori exits through ConfermaUscita, any other
        /// text goes to SalvataggioAvvenutoErrori and the activity stays open.
        /// </summary>
        void AttesaSalvaDocumento()
        {
            do
            { }
            while (belvobex.Core.PublicData.SalvaDocumentoFinish != true);
            RunOnUiThread(() =>
            {
                if (errori.Trim().Length == 0)
                {
                    ConfermaUscita(null, null);
                }
                else
                {
                    belvobex.Core.PublicData.SalvataggioAvvenutoErrori(this, errori);
                }
            });
        }

        /// <summary>
        /// Reads the typed unlock code from AlertMessage's text view. A missing edit field does
        /// nothing.
        /// </summary>
        public void ConfermaCodiceSblocco(object s, DialogClickEventArgs e)
        {
            EditText txtCodiceSblocco = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
            if (txtCodiceSblocco != null)
            {
                ConfermaCodiceSbloccoControllo(txtCodiceSblocco.Text);
            }
        }

        /// <summary>
        /// Checks an unlock code. When the document's unlock function contains "[", a code without
        /// "[" is refused at once. CheckExtraFido returns the code to compare and reports whether
        /// it grants extra credit and how much. The branches are tested in this order: a wrong code
        /// on an order ("O") with non-consolidated saving enabled still saves, as not consolidated;
        /// a matching code saves; any other code is refused.
        /// </summary>
        public void ConfermaCodiceSbloccoControllo(string codice_sblocco_utente)
        {
            bool codiceSbloccoinPWD = (belvobex.Core.PublicData.Documento.GetFunzioneSblocco.Contains("["));
            bool isExtraFido;
            double importoExtraFido;
            string codice_sblocco_utente_extra_fido = MeldaVia.Func_Generiche.CheckExtraFido(codice_sblocco_utente, out isExtraFido, out importoExtraFido);            
            if (codiceSbloccoinPWD == true && codice_sblocco_utente.Trim().Contains("[") == false)
            {
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Codice Sblocco non corretto!", ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
                return;
            }
            bool SalvaOrdineNonConsolidato = MeldaVia.Configurazioni.getBloccoOrdineSalvaNonConsolidato(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            if ((belvobex.Core.PublicData.Documento.PwdSblocco != codice_sblocco_utente_extra_fido.Trim()) && belvobex.Core.PublicData.Documento.TipoDocumento == "O" && (SalvaOrdineNonConsolidato == true))
            {
                    // The order is marked not consolidated, and ForzatoNonConsolidato = 1 records
                    // that the save went through this path.
                    belvobex.Core.PublicData.Documento.Consolida(false);
                    belvobex.Core.PublicData.Documento.ForzatoNonConsolidato = 1;
                    SalvaDocumentoFinale();
            }
            else if (belvobex.Core.PublicData.Documento.PwdSblocco == codice_sblocco_utente_extra_fido.Trim())
            {
                if (isExtraFido == false)
                {
                    SalvaDocumentoFinale();
                }
                else
                {
                    // Extra credit covers a negative available amount up to its size. Example:
                    // granted 200 with Disponibile -150 passes, because -150 >= -200. With
                    // Disponibile -250 it is refused, and the message reports 200 against 250.
                    if ((belvobex.Core.PublicData.Documento.Disponibile >= -Convert.ToDecimal(importoExtraFido)))
                    {
                        SalvaDocumentoFinale();
                    }
                    else
                    {
                        ftRigheDocumento = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Non è possibile salvare perchè importo concesso Extra Fido è di " + importoExtraFido.ToString() + " su " + (-belvobex.Core.PublicData.Documento.Disponibile).ToString(), ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
                    }

                    }
            }
            else
            {
                ftRigheDocumento = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Codice Sblocco non corretto!", ftRigheDocumento, AlertMessage.TipoAlert.Errore, null, null);
            }
        }

        /// <summary>
        /// Confirmation from the BloccoTesta 0 and 1 dialogs; it goes straight to the final save.
        /// </summary>
        public void ConfermaSalvaDocumento(object s, DialogClickEventArgs e)
        {
                SalvaDocumentoFinale();
         }

        /// <summary>
        /// The two answers to the cessionario question: true creates separate documents per
        /// cessionario, false saves one document.
        /// </summary>
        public void DocumentoCreaCessionari(object s, DialogClickEventArgs e)
        {
            DocumentoSalva(true);
        }
        public void DocumentoNonCreaCessionari(object s, DialogClickEventArgs e)
        {
            DocumentoSalva(false);
        }
    }
}
