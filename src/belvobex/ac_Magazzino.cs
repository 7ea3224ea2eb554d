/*
 * Shows the warehouse article list for the current document and adds document rows from typed or
 * scanned barcodes. OnCreate loads stored data, locks the screen orientation, reads many settings
 * from the user's XML configuration into fields, and wires the filter spinner, the article list,
 * the search box and the barcode field. Pressing Enter in the barcode field goes through
 * DispatchKeyEvent to InserisciRiga. InserisciRiga builds a new row in the shared
 * PublicData.RigaDocumento using PublicData.Documento, the PublicData lists and those settings.
 * Depending on the outcome it shows an error dialog, or refreshes the list, the header and
 * optionally an edit dialog for the new row. The two optional spinners, for barcode masks and
 * replacement classes, feed extra values into that row creation.
 */
namespace belvobex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.Content;
    using Android.OS;
    using Android.Preferences;
    using Android.Runtime;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using MeldaVia;
    using static MeldaVia.Configurazioni;
    using PELLEDEX.Models;
    using SOLLETIX;
    using belvobex.Core;
    using Android.App;
    using Android.Graphics;

    [Activity(Label = "@string/ac_magazzino_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public partial class ac_Magazzino : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        /// <summary>
        /// Public busy flag; it is neither read nor written in this activity's shown members.
        /// </summary>
        public bool mBusy;
        private SearchView mSearchArticoli;
        private ListView mListViewArticoli;
        private ArticoliBaseItemListAdapter listAdapterArticoli;

        private FragmentTransaction ftArticoli;
        /// <summary>
        /// Position of the last long-pressed list row, or -1 when the press hit no row; only values
        /// of zero or more open the input dialog.
        /// </summary>
        private int mCurPosition;
        /// <summary>
        /// Document type code; when it equals "R", long-pressing a row does nothing.
        /// </summary>
        private string cTipoDoc;

        /// <summary>
        /// Default quantity-input mode from "DocumentoFastQtaInput"; it is passed to every barcode
        /// row creation.
        /// </summary>
        private TipoQuantita TipoQuantita;

        /// <summary>
        /// Current article filter; it must be set before the list adapter is built in OnCreate,
        /// because the adapter receives it at construction.
        /// </summary>
        private TipoArticoli mTipoArticoli;

        /// <summary>
        /// Decimal settings are static, so every instance shares them and each OnCreate overwrites
        /// them with the current configuration values.
        /// </summary>
        private static int NumeroDecimali;
        private static int NumeroDecimaliQta;
        private static int NumeroDecimaliPrezzi;
        private static int NumeroDecimaliSconti;
        /// <summary>
        /// Indica se è attiva l'estrazione automatica degli articoli con variante in modalità dettaglio immediato (true) o riepilogativo (false)
        /// </summary>
        private static bool ListaArticoliEstasaVarianti;
        /// <summary>
        /// impostazione in-XML 'ApriGrigliaVarianti' ("Apri grigliatura varianti per gli articoli con variante di 1°livello"). false: apre direttamente dettaglio quantità col prezzo medio
        /// </summary>
        private static bool ApriGrigliaVarianti;
        /// <summary>
        /// Setting for how customer and article discounts combine; it is passed both to the input
        /// dialogs and to barcode row creation.
        /// </summary>
        private static SommaScontiClientiArticoli SommaScontiCliente;
        private static bool ScontoListinoBase;
        private static bool ScontoAssegnaScontoListinoZeroOVuoto;
        private static int ListinoBasePrezzo0;
        private static VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;
        private static bool InizializzaRigaZero;
        /// <summary>
        /// Read from configuration in OnCreate; none of the members shown here use it.
        /// </summary>
        private bool AperturaDirettaMagazzinoRighe;
        private bool ClearFilterArticoli;

        /// <summary>
        /// Barcode settings read once in OnCreate and passed unchanged to InizializzaRigaDaBarcode
        /// on every scan.
        /// </summary>
        private NumeroListino BarcodeListinoConversione;
        private BarcodeLetturaUguale BarcodeLetturaUguale;
        private BarcodeLetturaUguale BarcodeLetturaUgualeMask;
        private int BarcodeDecimaliFirstChar1;
        private int BarcodeDecimaliFirstChar2;
        /// <summary>
        /// When true, a successful scan immediately opens the new row in the input dialog for
        /// editing.
        /// </summary>
        private bool BarcodeLetturaMagazzinoOpenModificaRiga;
        /// <summary>
        /// When true, a scan that adds a row plays the success sound.
        /// </summary>
        private bool BarcodeInserisciRigaSuonoOK;
        /// <summary>
        /// Result of loading the stored in-memory data at the start of OnCreate.
        /// </summary>
        private bool AppLoadMemory;

        /// <summary>
        /// Configured starting filter, applied to the spinner and to mTipoArticoli by
        /// FiltroDefaultArticoli.
        /// </summary>
        private MagazzinoFiltroDefaultTipi MagazzinoDefaultFiltro;



        /// <summary>
        /// True when the intent asks to resume an existing document; OnCreate then also fills in
        /// the header fields.
        /// </summary>
        private bool RecuperoDocumento;


        private const int MAGAZZINO_RIGHE = 1;
        /// <summary>
        /// Set by DispatchKeyEvent just before InserisciRiga, so that only the Enter-key path
        /// clears the field, plays the sound and moves focus afterwards.
        /// </summary>
        private bool InBarCode = false;
        /// <summary>
        /// Set after a key-driven insert so that the next key event is swallowed; this stops the
        /// matching Up event of the same Enter press from inserting a second row.
        /// </summary>
        private bool InInserisciRigaBarcode = false;
        private const int GRIGLIA = 0;

        public static IMenu MyMenu;



        /// <summary>
        /// True when the configured barcode mask produced at least one description; it controls
        /// both whether the mask spinner is visible and whether InserisciRiga reads it.
        /// </summary>
        private bool IsBarcodeMaskFisso
        {
            get
            {
                return ListBarcodeMaskDescription.Count > 0;
            }

        }


        /// <summary>
        /// True when at least one entry in PublicData.List_RepBC has a non-blank class.
        /// </summary>
        private bool IsRepBcClassi
        {
            get
            {
                return PublicData.List_RepBC.Where(w=>w.Classe!=null && w.Classe.Trim().Length > 0).Count() > 0;
            }
        }

        /// <summary>
        /// Uses the same filter as IsRepBcClassi and keeps list order, duplicates included, so
        /// spinner position p (p &gt; 0) maps to index p - 1 here.
        /// </summary>
        private System.Collections.Generic.List<string> ClassiSostituzioneBarcode
        {
            get
            {
                return PublicData.List_RepBC.Where(w => w.Classe != null && w.Classe.Trim().Length > 0).Select(s=>s.Classe).ToList();
            }
        }



		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Runs before the theme and layout are set up, so the shared data and
            // PublicData.mThemeId are loaded first.
            AppLoadMemory = Core.Memory.LoadData(prefs, this, true, true);

            // When the activity is recreated, its saved bundle is used to restore the theme before
            // it is applied.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            SetTheme(PublicData.mThemeId);
            SetContentView(Resource.Layout.ac_magazzino);

            // Orientation is fixed from the stored application orientation rather than following
            // the sensor: portrait with 180° rotation gives reverse portrait, and landscape with
            // 270° rotation gives reverse landscape.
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

            ActionBar ac = ActionBar;
            ac.DisplayOptions = ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowCustom;
            ac.SetDisplayShowHomeEnabled(true);
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            // Both checks must hold; any other value, or no extra at all, leaves RecuperoDocumento
            // false and CodiceDocumento unchanged.
            if (Intent.GetStringExtra("RECUPERODOCUMENTO") != null && Intent.GetStringExtra("RECUPERODOCUMENTO") == "SI")
            {
                RecuperoDocumento = true;
                CodiceDocumento = PublicData.Documento.CodiceDocumento;
            }

            Titolo = GetString(Resource.String.ac_magazzino_label);

            // 08.10.2012 leggo i filtri : Configurazioni.xml
            AperturaDirettaMagazzinoRighe = MeldaVia.Configurazioni.getDocumentoMagazzinoRigheDiretto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            //21.11.2014
            ClearFilterArticoli = MeldaVia.Configurazioni.getClearFilterArticoli(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // Each setting is read through the shared PublicData.List_Config together with the
            // user's XML configuration file.
            NumeroDecimali = MeldaVia.Configurazioni.getNumeroDecimali(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliQta = MeldaVia.Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliPrezzi = MeldaVia.Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliSconti = MeldaVia.Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ListaArticoliEstasaVarianti = MeldaVia.Configurazioni.getEspandiArticoliConVarianti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ApriGrigliaVarianti = MeldaVia.Configurazioni.getApriGrigliaVarianti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            SommaScontiCliente = MeldaVia.Configurazioni.getSommaScontiCliente(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ScontoListinoBase = MeldaVia.Configurazioni.getScontoListinoBase(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ScontoAssegnaScontoListinoZeroOVuoto = MeldaVia.Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ListinoBasePrezzo0 = MeldaVia.Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            VerificaValiditaListiniPersonalizzati = MeldaVia.Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            InizializzaRigaZero = MeldaVia.Configurazioni.getInizializzaRigaZero(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));





            // 02.03.2014
            BarcodeListinoConversione = MeldaVia.Configurazioni.getBarcodeListinoConversione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // paramteri nuovi per gestione multilingua su XML
            BarcodeLetturaUguale = MeldaVia.Configurazioni.getBarcodeLetturaUguale(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // These general barcode comparison settings can be replaced just below by
            // document-specific ones.
            BarcodeLetturaUgualeMask = MeldaVia.Configurazioni.getBarcodeLetturaUgualeMask(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // 09.03.2018 : In bc ean13 sopostitutivi standard imposto lo stesso parametro : se specificati imposto quelli gli altri
            MeldaVia.Configurazioni.BarcodeLetturaUguale barcodeLetturaUgualeEx = MeldaVia.Configurazioni.getBarcodeLetturaUgualeDocumentoMagazzino(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            MeldaVia.Configurazioni.BarcodeLetturaUguale barcodeLetturaUgualeMaskEx = MeldaVia.Configurazioni.getBarcodeLetturaUgualeMaskDocumentoMagazzino(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // The document-specific value wins unless it is UGUALE_VENDITA, which keeps the
            // general value. For example, a general EAN setting combined with a document setting
            // of UGUALE_VENDITA leaves the general setting in force.
            if (barcodeLetturaUgualeEx != MeldaVia.Configurazioni.BarcodeLetturaUguale.UGUALE_VENDITA)
            {
                BarcodeLetturaUguale = barcodeLetturaUgualeEx;
            }
            if (barcodeLetturaUgualeMaskEx != MeldaVia.Configurazioni.BarcodeLetturaUguale.UGUALE_VENDITA)
            {
                BarcodeLetturaUgualeMask = barcodeLetturaUgualeMaskEx;
            }
            // 09.03.2018 : FINE

            // serve nel barcode ean 13 : offset di caratteri nel barcode per la ricerca di decimali lunghezza 2: 
            // esempio se 0 il barcode 81233455666 2 decimali avrà 55 pari ai caratteri nella posizione 0 e 1 
            // (se volessi estrarre da composizione 3 per segno di qta per esempio dovrei mettere 1)
            BarcodeDecimaliFirstChar1 = MeldaVia.Configurazioni.getBarcodeDecimaliFirstChar1(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // Character offsets into an EAN13 barcode for reading two decimal digits, as the
            // comment above describes.
            BarcodeDecimaliFirstChar2 = MeldaVia.Configurazioni.getBarcodeDecimaliFirstChar2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            //24.10.2019 : Nuova gestione barcode composto
            // Il formato è da inserie sical in XML : Es : 00CCCCCCCCCCCCGGMMMMMMDDDDDQQQQQP (doppi le cifre in ordine: P sta per prefisso)
            StringaFormatoBarcode = MeldaVia.Configurazioni.getBarcodeMask(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // The parsed mask descriptions fill IsBarcodeMaskFisso and the mask spinner; the raw
            // format string is also passed to every barcode row creation.
            ListBarcodeMaskDescription = Func_Generiche.GetBarcodeMaskDescription(StringaFormatoBarcode);

            BarcodeLetturaMagazzinoOpenModificaRiga = MeldaVia.Configurazioni.getBarcodeLetturaMagazzinoOpenModificaRiga(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            BarcodeInserisciRigaSuonoOK = MeldaVia.Configurazioni.getBarcodeInserisciRigaSuonoOK(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            MagazzinoDefaultFiltro = MeldaVia.Configurazioni.getMagazzinoDefaultFiltro(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // 20.01.2022 imposto quantità di default da come configurato in "DocumentoFastQtaInput"
            TipoQuantita = MeldaVia.Configurazioni.getDocumentoFastQtaInput(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));




            // Spinner entries are added in a fixed order that FiltroDefaultArticoli relies on when
            // it selects by position.
            Spinner spinner = FindViewById<Spinner>(Resource.Id.spSelezione);
            spinner.ItemSelected += spSelezione_ItemSelected;

            List<TipoArticoli> ListaTipiArticoli = new List<TipoArticoli>();
            ListaTipiArticoli.Add(TipoArticoli.TUTTI);
            ListaTipiArticoli.Add(TipoArticoli.INGIACENZA);
            ListaTipiArticoli.Add(TipoArticoli.INGIACENZABOX);
            ListaTipiArticoli.Add(TipoArticoli.VENDUTI);
            ListaTipiArticoli.Add(TipoArticoli.RESI);
            ListaTipiArticoli.Add(TipoArticoli.INDOCUMENTO);



            ArrayAdapter dataAdapter = new ArrayAdapter(this, global::Android.Resource.Layout.SimpleSpinnerItem, ListaTipiArticoli);
            dataAdapter.SetDropDownViewResource(Resource.Layout.CellSpinnerDropdownItem);
            spinner.Adapter = dataAdapter;

            // Must run before the adapter is created below, because the adapter takes
            // mTipoArticoli when it is constructed.
            FiltroDefaultArticoli();

            mListViewArticoli = FindViewById<ListView>(Resource.Id.myListArticoli);
            listAdapterArticoli = new ArticoliBaseItemListAdapter(this, mTipoArticoli, CHIAMANTE.DOCUMENTO);
            mListViewArticoli.Adapter = listAdapterArticoli;
            mListViewArticoli.SetOnScrollListener(this);
            mListViewArticoli.TextFilterEnabled = true;
            mListViewArticoli.ChoiceMode = Android.Widget.ChoiceMode.Single;
            mListViewArticoli.CacheColorHint= Color.Transparent;
            mListViewArticoli.ItemClick += listView_ItemClick;
            SetSubTitle();
            if (RecuperoDocumento)
                ImpostaDatiTestataMaschera();


            RegisterForContextMenu(mListViewArticoli);
            // Long-pressing a row opens the quick (EASY) input dialog in INSERT mode for that
            // article, with position -1 because no existing row is being edited.
            mListViewArticoli.ItemLongClick += (s, o) =>
            {
                if (cTipoDoc != "R")
                {
                    // A press that hits no row reports -1; in that case row 0 is unchecked instead
                    // of a row being checked.
                    if (o.Position != -1)
                    {
                        mListViewArticoli.SetItemChecked(o.Position, true);
                        
                    }
                    else
                    {
                        mListViewArticoli.SetItemChecked(0, false);
                    }

                    mCurPosition = o.Position;
                    if (mCurPosition >= 0)
                    {
                        ftArticoli = FragmentManager.BeginTransaction();
                        MAGART magart = listAdapterArticoli.GetItemAtPosition(mCurPosition);
                        InputArticoloMaga.ShowDialogInput(this, this, ftArticoli, magart, InputArticoloMaga.TipoInput.EASY, InputArticoloMaga.Modalita.INSERT, -1, new EventHandler(CloseDialog), NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, ScontoListinoBase, InizializzaRigaZero);
                    }
                }
            };

            View ButtonSegnalazione = FindViewById<View>(Resource.Id.buttonSegnalazioneArt);
            ButtonSegnalazione.Click += Segnalazione_Click;

            // On TABLET10 devices the search box is hidden and never set up.
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                mSearchArticoli = FindViewById<SearchView>(Resource.Id.searchViewArticolo);
                SetupSearchView();

            }
            else
            {
                mSearchArticoli = FindViewById<SearchView>(Resource.Id.searchViewArticolo);
                mSearchArticoli.Visibility = ViewStates.Gone;
            }


            // 21.11.2013 : torno al campo barcode (forse dovevo farlo direttamente su activity ma siccome su vecchia versione era su isActivityResult 
            // e ritornava qui che era astratta prima rimanevo qui e ridava a tutti in quella classe).
            //21.03.2016
            EditText barcode = FindViewById<EditText>(Resource.Id.barcode);
            barcode.FocusChange += barcode_FocusChange;

            // Both optional spinners are configured last, once the mask descriptions and
            // replacement-class data are available.
            SetBarcodeMaskDescriptionFissi();
            SetBarcodeSostituzionePerClasse();
        }




        /// <summary>
        /// Hides the mask spinner when there are no masks. Otherwise it puts a placeholder at
        /// position 0 and the descriptions after it, so InserisciRiga treats position 0 as "no
        /// mask".
        /// </summary>
        private void SetBarcodeMaskDescriptionFissi()
        {
            Android.Widget.Spinner spBarcodeMaskDescription = this.FindViewById<Android.Widget.Spinner>(Resource.Id.spBarcodeMaskDescription);
            if (IsBarcodeMaskFisso == false)
            {
                spBarcodeMaskDescription.Visibility = ViewStates.Gone;
                return;
            }
            else
            {
                spBarcodeMaskDescription.Visibility = ViewStates.Visible;
            }

            // popolo lo spinner
            System.Collections.Generic.List<string> ListaTipiBarcode = new List<string>();
            ListaTipiBarcode.Add("-- SELEZIONA TIPO BARCODE --");
            ListaTipiBarcode.AddRange(ListBarcodeMaskDescription);
            ArrayAdapter dataAdapter = new ArrayAdapter(this, global::Android.Resource.Layout.SimpleSpinnerItem, ListaTipiBarcode);
            dataAdapter.SetDropDownViewResource(Resource.Layout.CellSpinnerDropdownItem);
            spBarcodeMaskDescription.Adapter = dataAdapter;

        }

        private void SetBarcodeSostituzionePerClasse()
        {
            // 06.12.2023 - Gestione "ClasseArt" per classi sostituzione andar à impersonalizzare per la classe del cliente 
            Android.Widget.Spinner spBarcodeSostituzionePerClasse = this.FindViewById<Android.Widget.Spinner>(Resource.Id.spBarcodeSostituzionePerClasse);
            // Hidden when no replacement entry has a class; InserisciRiga then passes an empty
            // class.
            if (IsRepBcClassi == false)
            {
                spBarcodeSostituzionePerClasse.Visibility = ViewStates.Gone;
                return;
            }
            else
            {
                spBarcodeSostituzionePerClasse.Visibility = ViewStates.Visible;
            }

            // Position 0 is a placeholder meaning no class; position p > 0 stands for
            // ClassiSostituzioneBarcode[p - 1].
            List<string> ListaClassi = new List<string>();
            ListaClassi.Add("-- SELEZIONA CLASSE --");
            ListaClassi.AddRange(ClassiSostituzioneBarcode);
            ArrayAdapter dataAdapter = new ArrayAdapter(this, global::Android.Resource.Layout.SimpleSpinnerItem, ListaClassi);
            dataAdapter.SetDropDownViewResource(Resource.Layout.CellSpinnerDropdownItem);
            spBarcodeSostituzionePerClasse.Adapter = dataAdapter;
        }



        /// <summary>
        /// The spinner positions here must match the order in which OnCreate adds the items to
        /// ListaTipiArticoli.
        /// </summary>
        private void FiltroDefaultArticoli()
        {
            Spinner spinner = FindViewById<Spinner>(Resource.Id.spSelezione);

            // If the configured value matches none of the cases, mTipoArticoli and the spinner
            // selection keep their current values.
            switch (MagazzinoDefaultFiltro)
            {
                case MagazzinoFiltroDefaultTipi.TUTTI:
                    mTipoArticoli = ac_Magazzino.TipoArticoli.TUTTI;
                    spinner.SetSelection(0);
                    break;

                case MagazzinoFiltroDefaultTipi.INGIACENZA:
                    mTipoArticoli = ac_Magazzino.TipoArticoli.INGIACENZA;
                    spinner.SetSelection(1);
                    break;

                case MagazzinoFiltroDefaultTipi.INGIACENZABOX:
                    mTipoArticoli = ac_Magazzino.TipoArticoli.INGIACENZABOX;
                    spinner.SetSelection(2);
                    break;

                case MagazzinoFiltroDefaultTipi.VENDUTI:
                    mTipoArticoli = ac_Magazzino.TipoArticoli.VENDUTI;
                    spinner.SetSelection(3);
                    break;

                case MagazzinoFiltroDefaultTipi.RESI:
                    mTipoArticoli = ac_Magazzino.TipoArticoli.RESI;
                    spinner.SetSelection(4);
                    break;

                case MagazzinoFiltroDefaultTipi.INDOCUMENTO:
                    mTipoArticoli = ac_Magazzino.TipoArticoli.INDOCUMENTO;
                    spinner.SetSelection(5);
                    break;
            }

        }

        /// <summary>
        /// The manifest handles orientation changes itself; the base handler is called for every
        /// change, as Android requires.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // A key-driven insert sets this flag at its end, so the next event, usually the Up of
            // the same Enter, is consumed once and the flag is cleared.
            if (InInserisciRigaBarcode)
            {
                // Ho già letto io barcode : evento doppio nell'activity non effettua più nulla
                InInserisciRigaBarcode = false;
                return true;
            }


            // Enter is handled only while the barcode field has focus; keys in other views pass
            // straight to the base dispatcher.
            if (CurrentFocus != null && CurrentFocus.Id == Resource.Id.barcode)
            {
                // Both Down and Up match here, but after an insert triggered by Down the Up event
                // is swallowed by the flag check above, so one Enter press adds one row.
                if (e.Action == global::Android.Views.KeyEventActions.Down || e.Action == global::Android.Views.KeyEventActions.Up)
                {
                    if (e.KeyCode == global::Android.Views.Keycode.NumpadEnter || e.KeyCode == global::Android.Views.Keycode.Enter)
                    {
                        EditText barcode = FindViewById<EditText>(Resource.Id.barcode);
                        if (barcode != null)
                        {
                            InBarCode = true;
                            InserisciRiga(barcode);
                        }
                    }
                }
            }
            // The event still reaches the base dispatcher after an insert, so the field and the
            // activity receive it as usual.
            return base.DispatchKeyEvent(e);
        }



        private void InserisciRiga(EditText barcode)
        {
            // Each scan starts from a fresh shared row object, which InizializzaRigaDaBarcode
            // fills and adds to the document.
            PublicData.RigaDocumento = new STDT_Docrig();


            bool enterFound = false;
            bool inserisciRiga = false;

            // Removes line breaks and tabs that scanners append, for example "8001234567890\r\n"
            // becomes "8001234567890"; inner spaces are kept.
            string strNewLine = barcode.Text.Replace("\r\n", "").Replace("\n", "").Replace("\r", "").Replace("\t", "");

            // Input that is empty or only whitespace only clears the field; no row is attempted
            // and no dialog is shown.
            if (strNewLine.Trim().Length == 0)
            {
                barcode.Text = "";
                return;
            }

            // mömo il rep bc che ho selezionato
            string TestoBarcodeMask = "";
            if (IsBarcodeMaskFisso)
            {
                int i = this.FindViewById<Spinner>(Resource.Id.spBarcodeMaskDescription).SelectedItemPosition;
                // Position 0 is the placeholder, so position 2, for example, selects
                // ListBarcodeMaskDescription[1]; position 0 leaves the mask text empty.
                if (i > 0)
                {
                    i = i - 1;
                    TestoBarcodeMask = ListBarcodeMaskDescription[i];
                }
            }
            //------------------------------------
            // Rep bc classe
            //------------------------------------
            string RepBcClasse = "";
            // Same mapping as the mask spinner: position p > 0 gives ClassiSostituzioneBarcode[p -
            // 1], and position 0 sends an empty class.
            if (IsRepBcClassi)
            {
                int i = this.FindViewById<Spinner>(Resource.Id.spBarcodeSostituzionePerClasse).SelectedItemPosition;
                if (i > 0)
                {
                    i = i - 1;
                    RepBcClasse = ClassiSostituzioneBarcode[i];
                }
            }

            

            // Read from configuration on every scan instead of being cached in a field like the
            // other barcode settings.
            bool GestioneBarcodeEAN13Caratteristici = MeldaVia.Configurazioni.getAbilitaGestioneBarcodeEAN13Caratteristici(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            //21.08.2019 bloccante
            bool barcodeNonTrovato = false;
            string exBarcodeNonTrovato = "";

            // Creates the row from the cleaned barcode with list 0 and read count 0. It reports a
            // duplicate through enterFound, a blocking failure and its message through
            // barcodeNonTrovato and exBarcodeNonTrovato, and success through inserisciRiga, which
            // also receives the return value.
            inserisciRiga = PublicData.RigaDocumento.InizializzaRigaDaBarcode(
            ref PublicData.Documento,
            //
            PublicData.List_Frequenti,
            PublicData.List_Disponibile,
            PublicData.List_BlackList,
            PublicData.List_Referenze,
            PublicData.List_Offerte,
            PublicData.List_Listini,
            PublicData.List_Config,
            PublicData.List_ListConf,
            PublicData.List_ListEvol,
            PublicData.List_Sconti,
            PublicData.List_Prodalt,
            PublicData.List_PagXArt,
            PublicData.List_Docana,
            PublicData.List_ModuliConfig,
            PublicData.List_IvaSc,
            PublicData.List_IvaRidotta,
            PublicData.List_DocArt,
            PublicData.List_ConfigRepBC,
            PublicData.List_RepBC,
            PublicData.List_SchedaArticolo,
            //27.02.2023
            PublicData.List_PagSpese,
            //
            // 29.01.2019  modificato per bc rep class default sarà "", impostato dalla classe quando richiesto o scannerizzato :
            strNewLine,
            //
            0,//listino
            0,//n.ro lettura (se 0 se la legge per singole ricerche : se passo ZERO fa una lettura sola forzando barcode = variante 1)
            NumeroDecimaliQta,//numerodecimali
            "",//repBcCampo : serve per inserimento diretto da barcode esteso repbc EAN13andCampo aggiungi in docrig
            "",//repBcClasse : serbe per gestione dinamica delle classi in barcode (se blank non ne tiene conto mette la prima classe)
            SommaScontiCliente,
            BarcodeListinoConversione,
            // 06.09.2016 aggiunti i parametri sotto
            BarcodeLetturaUguale,
            BarcodeLetturaUgualeMask,
            BarcodeDecimaliFirstChar1,
            BarcodeDecimaliFirstChar2,
            //04.10.2016
            ScontoListinoBase,
            ScontoAssegnaScontoListinoZeroOVuoto,
            ListinoBasePrezzo0,
            //05.10.2016
            VerificaValiditaListiniPersonalizzati,
            TipoQuantita, StringaFormatoBarcode,
            TestoBarcodeMask,
            RepBcClasse,
            InizializzaRigaZero, false,
            GestioneBarcodeEAN13Caratteristici,
            out enterFound,
            out inserisciRiga,
            out barcodeNonTrovato,
            out exBarcodeNonTrovato);

            // Starts true when no row was added; it decides below whether the success sound may
            // play.
            bool exBarcodeNonTrovatoBool = !inserisciRiga;
            // A blocking failure is reported first, whatever the other outputs say; both dialog
            // buttons run the same handler, which clears the field and refocuses it.
            if (barcodeNonTrovato)
            {
                // da 08.03.2017 uso dialog dati eccezioni 
                string message = "BLOCCO su inserimento riga:\r\n" + exBarcodeNonTrovato;
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(message, ft, AlertMessage.TipoAlert.Errore,
                    new EventHandler<DialogClickEventArgs>(this.ConfermaBarcodeNonTrovato),
                    new EventHandler<DialogClickEventArgs>(this.ConfermaBarcodeNonTrovato));
            }
                

            else if (inserisciRiga)
            {
                // A row was added and no identical row was found, so the list is refreshed by the
                // filter shown in the spinner and the header is updated.
                if (!enterFound)
                {
                    Spinner spinner = FindViewById<Spinner>(Resource.Id.spSelezione);
                    mListViewArticoli = FindViewById<ListView>(Resource.Id.myListArticoli);
                    // Matches the spinner's text against the filter names; text matching no case
                    // leaves mTipoArticoli unchanged.
                    switch (spinner.SelectedItem.ToString())
                    {
                        case "TUTTI":
                            mTipoArticoli = TipoArticoli.TUTTI;
                            break;

                        case "INDOCUMENTO":
                            mTipoArticoli = TipoArticoli.INDOCUMENTO;
                            break;

                        case "VENDUTI":
                            mTipoArticoli = TipoArticoli.VENDUTI;
                            break;

                        case "RESI":
                            mTipoArticoli = TipoArticoli.RESI;
                            break;

                        case "INGIACENZA":
                            mTipoArticoli = TipoArticoli.INGIACENZA;
                            break;

                        case "INGIACENZABOX":
                            mTipoArticoli = TipoArticoli.INGIACENZABOX;
                            break;
                    }

                    // 06.10.2022
                    refresh(true);
                    ImpostaDatiTestataMaschera();

                    // 17.02.2014
                    if (BarcodeLetturaMagazzinoOpenModificaRiga)
                    {
                        ftArticoli = FragmentManager.BeginTransaction();
                        // modifico ultima inserita : questa
                        int POSITION = (PublicData.Documento.STDT_Docrig.Count - 1);
                        InputArticoloMaga.ShowDialogInput(this, this, ftArticoli, null, InputArticoloMaga.TipoInput.EASY, InputArticoloMaga.Modalita.UPDATE, POSITION, new EventHandler(CloseDialog), NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, ScontoListinoBase, InizializzaRigaZero);
                    }
                }
                else
                {
                    // An identical row already exists, so an error is shown and the success sound
                    // is suppressed.
                    exBarcodeNonTrovatoBool = true; // lo metto qui sotto catch bloccante

                    exBarcodeNonTrovato = "Barcode con articolo,lotto,variante1 e variante2 già presente nelle righe nel documento (" + strNewLine + ")";

                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(exBarcodeNonTrovato, ft, AlertMessage.TipoAlert.Errore);
                }
            }
            else
            {
                // Cod Barre non collegato ad articolo da stampare in pop-up
                // 03.09.2020
                exBarcodeNonTrovato = "Articolo " + strNewLine + " non trovato";
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(exBarcodeNonTrovato, ft, AlertMessage.TipoAlert.Errore,
                    new EventHandler<DialogClickEventArgs>(this.ConfermaBarcodeNonTrovato));
            }

            // Runs only for Enter-key inserts; the field is cleared whatever the outcome, so the
            // next scan starts empty.
            if (InBarCode)
            {
                // The sound plays only when a row was added and was not a duplicate, and only if
                // the setting allows it.
                if (exBarcodeNonTrovatoBool == false
                    && BarcodeInserisciRigaSuonoOK)
                {
                    Suoni.SuonoBarcodeSuccesso();
                }

                // 17.02.2014 spostato prima di indebolimento per pulizia del campo
                InBarCode = false;
                EditText barcode2 = FindViewById<EditText>(Resource.Id.barcode);
                barcode2.Text = "";
                // Makes DispatchKeyEvent swallow the next key event, normally the Up of the Enter
                // that triggered this insert.
                InInserisciRigaBarcode = true;

                // 10.06.2017
                barcode2.RequestFocus();
                // Keeps the focus in the barcode field for the next scan while hiding the
                // on-screen keyboard the focus request could raise.
                InputMethodManager inputMethodManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
            }

        }

        /// <summary>
        /// Dialog button handler for failed scans: it empties the barcode field and gives it focus,
        /// ready for the next scan.
        /// </summary>
        private void ConfermaBarcodeNonTrovato(object s, DialogClickEventArgs e)
        {
            EditText barcodeBuf = FindViewById<EditText>(Resource.Id.barcode);
            barcodeBuf.Text = "";

            //27.09.2020
            barcodeBuf.RequestFocus();

        }

    }
}
