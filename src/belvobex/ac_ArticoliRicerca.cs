/*
 * Shows a searchable list of articles and, when opened from a document, the document's totals,
 * payment and discount controls and an advanced-search panel. OnCreate loads saved app state,
 * locks the screen orientation and reads many configuration flags into fields. It then works out
 * the caller and the article type, picks the title and builds the list adapter from those flags,
 * so the flags must be read before ImpostaAdapterList runs. A long click on an item inside a
 * document opens the article input dialog, but only if at least one sales reason code is enabled
 * for that article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Preferences;
using System.Xml.Serialization;
using System.Drawing;
using Android.Content.PM;
using Android.Util;
using MeldaVia;
using static MeldaVia.Configurazioni;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using SOLLETIX;
using PELLEDEX;
using belvobex.Core;
using static MeldaVia.Func_Generiche;
using static belvobex.Core.PublicData;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Linq;
using belvobex.Core;

namespace belvobex
{
    [Activity(Label = "@string/ac_articoliricerca_label", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public partial class ac_ArticoliRicerca : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        public bool mBusy = false;
        SearchView mSearchArticoli;
        ListView mListViewArticoli;
        ArticoliBaseItemListAdapter listAdapterArticoli;
        /// <summary>
        /// Transaction used by the long-click handler; a new one is begun for each long click
        /// because a FragmentTransaction can be committed only once.
        /// </summary>
        FragmentTransaction ftArticoli;
        /// <summary>
        /// Static like most flags below, so the value outlives this activity instance; it is
        /// reassigned on every OnCreate.
        /// </summary>
        private static VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;

        /// <summary>
        /// Default caller. Saved preferences override it when memory is reloaded, and the
        /// "CHIAMANTE" intent extra overrides both because it is applied later in OnCreate.
        /// </summary>
        private CHIAMANTE mChiamante = CHIAMANTE.ALTRO;
        const int DETTAGLIO_ARTICOLI = 0;
        const int GRIGLIA = 1;
        /// <summary>
        /// Request code passed to StartActivityForResult by OpenCanvasRicerca.
        /// </summary>
        const int SELEZIONA_CANVAS = 2;
        const int OPZIONI_CONFIGURA = 3;
        const int ESTRATTO_CONTO = 4;

        /// <summary>
        /// Same precedence as mChiamante: default TUTTI, then preferences, then the "TIPOARTICOLI"
        /// extra. Chooses the title and is handed to the adapter.
        /// </summary>
        private TipoArticoli mTipoArticoli = TipoArticoli.TUTTI;

        //RicercaAvanzata
        private static Boolean TotaliVisibili;
        /// <summary>
        /// These static flags are refreshed only on a fresh start or a memory reload. On a recreate
        /// with a saved bundle they keep the values from the previous instance.
        /// </summary>
        private static Boolean RicercaAvanzataVisibile;
        private static Boolean RicercaAvanzataImpostaVisibile;
        private static Boolean RicercaAvanzataColoraRigheDiverse;
        /// <summary>
        /// Instance field assigned in the same conditional block as the statics. On a recreate with
        /// a bundle and no memory reload it stays false.
        /// </summary>
        public bool RicercafrequentiNumeroWeeks = false;
        private static string RicercaAvanzataTipoOrdinamentoArticoli;
        private static string RicercaAvanzataTipoFiltroCodice;
        private static string RicercaAvanzataTipoFiltroDescrizione;
        private bool ClearFilterArticoli = false;
        private static bool GestioneCarrello;
        //BaseIntestazione
        private static int NumeroDecimali;
        private static int NumeroDecimaliQta;
        private static int NumeroDecimaliPrezzi;
        private static int NumeroDecimaliSconti;
         
        private static bool ListaArticoliEstasaVarianti;
        private static bool PromozioniListinoComeOfferte;
        private static bool ApriGrigliaVarianti;
        private static bool VisualizzaFrequentiIntestazione;
        private static bool ControllareferenzeIntestazione;
        private static SommaScontiClientiArticoli SommaScontiCliente;
        public bool DisplayIconaArticoliInCanvas = false;
        public bool ListaArticoliSommaQtaArticoliCanvasOrdinati = false;
        private bool RicercaArticoliSubmitStartQuery = false;
        private bool RicercaArticoliSoloCodice = false;
        public bool DisableIncassoSuDocumento = false;
        public bool ApplicaSempreOfferta = false;
        public bool DisabilitaPrezzoScontoInApplicaOfferta = false;
        public bool DisplayBottoneResoOnOff = false;
        /// <summary>
        /// Forced to false on every OnCreate, then passed to both the adapter and the input dialog.
        /// </summary>
        private Boolean InserisciResiOn = false;
        /// <summary>
        /// Result of Core.Memory.LoadData. When true, the type and caller are restored from
        /// preferences and the conditional configuration block is re-read.
        /// </summary>
        private Boolean AppLoadMemory = false;

        const int INFO_IMMAGINE = 1;
        const int INFO_SCHEDA_ARTICOLO = 2;
        const int INFO_SCHEDA_TECNICA = 3;
        const int INFO_INFORMAZIONI_COMPLETE = 4;
        const int INFO_CARATTERISTICHE = 5;
        private List<string> ListaMenuFiltroArticoli;

        /// <summary>
        /// Builds the screen in a fixed order: state and configuration, then theme, layout, caller
        /// and type, adapter, subtitle, search view, totals and advanced search. Later steps depend
        /// on fields set by earlier ones.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            // No list row is current until the user long-clicks one.
            mCurPosition = -1;
            base.OnCreate(bundle);
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            AppLoadMemory = Core.Memory.LoadData(prefs, this, true, true);
            InserisciResiOn = false;

            #region Orientamento
            // Locks the orientation the app recorded. Example: a landscape device at Rotation270
            // gets ReverseLandscape, and a portrait device at Rotation180 gets ReversePortrait.
            // Any other rotation gets the plain orientation.
            if (ApplicationStatic.Orientazione != Android.Content.Res.Orientation.Portrait)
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
            else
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
            #endregion

            if (AppLoadMemory)
            {
                // Enum.Parse throws on a name that is not a member, so stored values must match
                // the enum names exactly. The defaults "TUTTI" and "ALTRO" apply only when the key
                // is missing.
                mTipoArticoli = (TipoArticoli)Enum.Parse(typeof(TipoArticoli), prefs.GetString("mTipoArticoli", "TUTTI"));
                mChiamante = (CHIAMANTE)Enum.Parse(typeof(CHIAMANTE), prefs.GetString("mChiamante", "ALTRO"));
            }

            // Reads the search and total settings only on a fresh launch (no bundle) or after a
            // memory reload.
            if (bundle == null || AppLoadMemory)
            {
                TotaliVisibili = MeldaVia.Configurazioni.getTotaliVisibiliArticoli(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                RicercaAvanzataVisibile = MeldaVia.Configurazioni.getRicercaAvanzataVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                RicercaAvanzataImpostaVisibile = MeldaVia.Configurazioni.getRicercaAvanzataImpostaVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                RicercaAvanzataTipoOrdinamentoArticoli = MeldaVia.Configurazioni.getRicercaAvanzataTipoOrdinamento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                RicercaAvanzataColoraRigheDiverse = MeldaVia.Configurazioni.getRicercaAvanzataColoraRigheDiverse(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                RicercafrequentiNumeroWeeks = MeldaVia.Configurazioni.getRicercaFrequentiNumberWeeks(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                RicercaAvanzataTipoFiltroCodice = MeldaVia.Configurazioni.getRicercaAvanzataTipoFiltroCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                RicercaAvanzataTipoFiltroDescrizione = MeldaVia.Configurazioni.getRicercaAvanzataTipoFiltroDescrizione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                GestioneCarrello = MeldaVia.Configurazioni.getGestioneCarrello(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            }
            // Everything from here down is re-read on every OnCreate, including recreations.
            NumeroDecimali = MeldaVia.Configurazioni.getNumeroDecimali(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliQta = MeldaVia.Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliPrezzi = MeldaVia.Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliSconti = MeldaVia.Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            
            ListaArticoliEstasaVarianti = MeldaVia.Configurazioni.getEspandiArticoliConVarianti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            PromozioniListinoComeOfferte = MeldaVia.Configurazioni.getPromozioniListinoComeOfferte(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ApriGrigliaVarianti = MeldaVia.Configurazioni.getApriGrigliaVarianti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            VisualizzaFrequentiIntestazione = MeldaVia.Configurazioni.getVisualizzaFrequentiIntestperDestinazione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            SommaScontiCliente = MeldaVia.Configurazioni.getSommaScontiCliente(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ClearFilterArticoli = MeldaVia.Configurazioni.getClearFilterArticoli(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DisplayIconaArticoliInCanvas = MeldaVia.Configurazioni.getDisplayIconaArticoliInCanvas(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ListaArticoliSommaQtaArticoliCanvasOrdinati = MeldaVia.Configurazioni.getListaArticoliSommaQtaArticoliCanvasOrdinati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            EtichettaMarginalita = MeldaVia.Configurazioni.getEtichettaRicaricoMargine(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            RicercaArticoliNCharStartQuery = MeldaVia.Configurazioni.getRicercaArticoliNCharStartQuery(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            RicercaArticoliSubmitStartQuery = MeldaVia.Configurazioni.getRicercaArticoliSubmitStartQuery(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            RicercaArticoliSoloCodice = MeldaVia.Configurazioni.getRicercaArticoliSoloCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ControllareferenzeIntestazione = MeldaVia.Configurazioni.getControllaReferenzeIntestazione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DisableIncassoSuDocumento = MeldaVia.Configurazioni.getDisableIncassoSuDocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ApplicaSempreOfferta = MeldaVia.Configurazioni.getApplicaSempreOfferta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DisabilitaPrezzoScontoInApplicaOfferta = MeldaVia.Configurazioni.getDisabilitaPrezzoScontoInApplicaOfferta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ScontoListinoBase = MeldaVia.Configurazioni.getScontoListinoBase(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ScontoAssegnaScontoListinoZeroOVuoto = MeldaVia.Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ListinoBasePrezzo0 = MeldaVia.Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            VerificaValiditaListiniPersonalizzati = MeldaVia.Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DisplayBottoneResoOnOff = MeldaVia.Configurazioni.getDisplayBottoneResoOnOff(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // The theme id is restored from the bundle only on recreation. SetTheme must run
            // before SetContentView so the layout inflates with it.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            SetTheme(mThemeId);

            SetContentView(Resource.Layout.ArticoliRicerca);

            ActionBar theActionBar = ActionBar;
            // Shows the logo, home-as-up, title and custom view together in the action bar.
            theActionBar.DisplayOptions = ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowCustom;
            theActionBar.SetDisplayShowHomeEnabled(true);


            // The extra is uppercased before parsing, so "documento" maps to DOCUMENTO. An unknown
            // name makes Enum.Parse throw here, outside any try block.
            if (Intent.GetStringExtra("CHIAMANTE") != null)
                mChiamante = (CHIAMANTE)Enum.Parse(typeof(CHIAMANTE), Intent.GetStringExtra("CHIAMANTE").ToString().ToUpper());

            if (Intent.GetStringExtra("TIPOARTICOLI") != null)
                mTipoArticoli = (TipoArticoli)Enum.Parse(typeof(TipoArticoli), Intent.GetStringExtra("TIPOARTICOLI").ToString().ToUpper());

            // Types without a case leave Titolo unchanged.
            switch (mTipoArticoli)
            {
                case TipoArticoli.TUTTI:
                    Titolo = GetString(Resource.String.titoloTuttiArticoli);
                    break;
                case TipoArticoli.FREQUENTI:
                    Titolo = GetString(Resource.String.titoloFrequenti);
                    break;
                case TipoArticoli.OFFERTE:
                    Titolo = GetString(Resource.String.titoloOfferte);
                    break;
                case TipoArticoli.REFERENZE:
                    Titolo = GetString(Resource.String.titoloReferenze);
                    break;
                case TipoArticoli.LISTINI:
                    Titolo = GetString(Resource.String.titoloListini);
                    break;
                case TipoArticoli.DISPONIBILI:
                    Titolo = GetString(Resource.String.titoloDisponibili);
                    break;

            }
            // Any failure is swallowed, and ListCaratteristiche keeps whatever value it already
            // had.
            try
            {
                ListCaratteristiche = manager_caratteristiche.GetCaratteristiche();
            }
            catch (Exception ex)
            {

            }
            // Sorts the evolved price lists before the adapter is built.
            CaricaListiniEvoluti();

            // The list view must be found before ImpostaAdapterList, which assigns its adapter and
            // listeners.
            mListViewArticoli = FindViewById<ListView>(Resource.Id.listviewarticoli);
            ListeImmagini = MeldaVia.Configurazioni.getListeImmagini(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ImpostaAdapterList();

            Title = Titolo;
            // Needs the adapter built above. Example: TotalCountInit 120 and Count 35 give "TOT:
            // 120 - Filtro:35".
            theActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - " + "Filtro:" + listAdapterArticoli.Count.ToString();

            if (mTipoArticoli == TipoArticoli.FREQUENTI)
            {
                // For frequent articles the subtitle adds the customer code and destination. This
                // reads PublicData.Documento directly.
                theActionBar.Subtitle = theActionBar.Subtitle + " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
            }

            // Every device type except TABLET10 gets the search view set up here.
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                mSearchArticoli = FindViewById<SearchView>(Resource.Id.search_articoli);
                SetupSearchView();
            }

            //VISIBILE SOLO SU UN ARTICOLO-CHIAMANTE DOCUMENTO
            try
            {
                // One try covers both totals and advanced search. Any exception there ends the
                // rest of the setup and shows a warning dialog with the message.
                ScrollView layout_totali = (ScrollView)FindViewById(Resource.Id.scrollView_totali);
                if (layout_totali != null)
                {
                    // Totals and payment controls are wired only for a document caller with a
                    // loaded document. Otherwise the panel is hidden.
                    if (mChiamante == CHIAMANTE.DOCUMENTO && PublicData.Documento != null)
                    {
                        CaricaTotaliDocumento();
                        if (!TotaliVisibili)
                            layout_totali.Visibility = ViewStates.Gone;
                        else
                            layout_totali.Visibility = ViewStates.Visible;

                        Button btn_impostapagamento = (Button)FindViewById(Resource.Id.btnimpostapagamenti);
                        btn_impostapagamento.Click += btnImpostaPagamenti_Click;

                        // May hide the payment button, depending on the document's automatic
                        // collection rules and the DisableIncassoSuDocumento flag.
                        ImpostaEnableDisableImpostaPagamento();

                        // Read on the spot rather than stored. It decides whether the discount
                        // recalculation button is shown and wired.
                        bool RiassegnaSconti = MeldaVia.Configurazioni.getChkRiassegnaSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                        Button btn_ricalcolasconti = (Button)FindViewById(Resource.Id.btn_ricalcolasconti);
                        if (RiassegnaSconti)
                        {
                            btn_ricalcolasconti.Visibility = ViewStates.Visible;
                            btn_ricalcolasconti.Click += btnRicalcolaSconti_Click;
                        }
                        else
                            btn_ricalcolasconti.Visibility = ViewStates.Gone;

                        ImageView close_calcolatrice = (ImageView)FindViewById(Resource.Id.close_calcolatrice);
                        close_calcolatrice.Click += close_calcolatrice_Click;


                    }
                    else
                    {
                        layout_totali.Visibility = ViewStates.Gone;
                    }
                }

                //INIT RICERCA AVANZATA ARTICOLO
                ScrollView panelRicercaAvanzata = (ScrollView)FindViewById(Resource.Id.RicercaAvanzataPanel);
                // The advanced-search setup depends on the totals scroll view existing in the
                // inflated layout.
                if (layout_totali != null)
                {
                    ImpostaRicercaAvanzata();
                    // On devices that are not smartphones the panel follows
                    // RicercaAvanzataVisibile alone.
                    if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.SMARTPHONE)
                    {
                        if (!RicercaAvanzataVisibile)
                            panelRicercaAvanzata.Visibility = ViewStates.Gone;
                        else
                            panelRicercaAvanzata.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        LinearLayout llParametriRicercaAvanzata = FindViewById<LinearLayout>(Resource.Id.ParametriRicercaAvanzata);
                        LinearLayout llParametriImpostaRicercaAvanzata = FindViewById<LinearLayout>(Resource.Id.ParametriImpostaRicercaAvanzata);

                        // On smartphones the panel shows if either flag is set. If both are set,
                        // the "imposta" sub-panel wins because its check runs last. If neither is
                        // set, the sub-panels are left as inflated.
                        if (RicercaAvanzataVisibile == true || RicercaAvanzataImpostaVisibile == true)
                        {
                            panelRicercaAvanzata.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            panelRicercaAvanzata.Visibility = ViewStates.Gone;
                        }

                        if (RicercaAvanzataVisibile == true)
                        {
                            llParametriRicercaAvanzata.Visibility = ViewStates.Visible;
                            llParametriImpostaRicercaAvanzata.Visibility = ViewStates.Gone;
                        }

                        if (RicercaAvanzataImpostaVisibile == true)
                        {
                            llParametriRicercaAvanzata.Visibility = ViewStates.Gone;
                            llParametriImpostaRicercaAvanzata.Visibility = ViewStates.Visible;
                        }
                    }


                    ImageView close_ricercaavanzata = (ImageView)FindViewById(Resource.Id.close_ricercaavanzata);
                    close_ricercaavanzata.Click += close_ricercaavanzata_Click;

                    ImageButton btn_ricercaavanzata_cerca = (ImageButton)FindViewById(Resource.Id.ricercaavanzata_cerca);
                    btn_ricercaavanzata_cerca.Click += ricerca_avanzata_cerca_Click;

                    ImageButton btn_ricercaavanzata_cerca_pulisci = (ImageButton)FindViewById(Resource.Id.ricercaavanzata_cerca_pulisci);
                    btn_ricercaavanzata_cerca_pulisci.Click += ricerca_avanzata_cerca_pulisci_Click;


                    ImageButton btn_ricercaavanzata_imposta = (ImageButton)FindViewById(Resource.Id.ricercaavanzata_imposta);
                    btn_ricercaavanzata_imposta.Click += ricerca_avanzata_imposta_Click;

                    // Applies the stored settings straight away when row colouring or a
                    // non-DEFAULT sort order is configured. The handler is called with null sender
                    // and args.
                    if (RicercaAvanzataColoraRigheDiverse || RicercaAvanzataTipoOrdinamentoArticoli != "DEFAULT")
                    {
                        ricerca_avanzata_imposta_Click(null, null);
                    }
                }
                //FINE RICERCA AVANZATA ARTICOLO
            }
            catch (Exception ex)
            {
                string msg = "Errore durante l'apertura  :\r\n" + ex.Message;
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, fragmentTransaction, AlertMessage.TipoAlert.Avviso);
            }
        }

        /// <summary>
        /// Decides whether the payment button is shown and returns whether automatic collection
        /// blocks it. The button is first made visible, then hidden when the document is a
        /// pre-document, when DisableIncassoSuDocumento is set, or when the payment or document
        /// code is in the matching automatic-collection list. Example: CodicePagamento "X" present
        /// in PagamentiIncassoAutomatico returns true and hides the button.
        /// </summary>
        bool ImpostaEnableDisableImpostaPagamento()
        {
            bool IsDisabled = false;

            //Assegna Pagamento Automatico
            if (PublicData.Documento != null && !PublicData.Documento.predocumento)
            {
                // Runs before the checks below so they see the automatically assigned payment
                // code.
                PublicData.Documento.AssegnaPagamentoAutomatico();
            }
            if (PublicData.Documento != null && PublicData.Documento.PagamentiIncassoAutomatico != null && PublicData.Documento.PagamentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodicePagamento))
                {
                    IsDisabled = true;
                }
            }
            if (PublicData.Documento != null && PublicData.Documento.DocumentiIncassoAutomatico != null && PublicData.Documento.DocumentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodiceDocumento))
                {
                    IsDisabled = true;
                }
            }

            Button btn_impostapagamento = (Button)FindViewById(Resource.Id.btnimpostapagamenti);
            // Reset to visible on each call so a hide from an earlier call does not stick.
            btn_impostapagamento.Visibility = ViewStates.Visible;
            //Disabilita quando vario anagrafica post cliente
            if (PublicData.Documento != null && PublicData.Documento.predocumento)
            {
                btn_impostapagamento.Visibility = ViewStates.Gone;
            }
            if (PublicData.Documento != null && DisableIncassoSuDocumento)
            {
                btn_impostapagamento.Visibility = ViewStates.Gone;
            }

            if (PublicData.Documento != null && IsDisabled)
            {
                btn_impostapagamento.Visibility = ViewStates.Gone;
            }
            return IsDisabled;
        }

        /// <summary>
        /// Builds a new adapter from the current flags and attaches it, the scroll listener, the
        /// click handlers and the context menu. Each call adds another click handler to the same
        /// ListView.
        /// </summary>
        void ImpostaAdapterList()
        {
            listAdapterArticoli = new ArticoliBaseItemListAdapter(this, this, mTipoArticoli, mChiamante, VisualizzaFrequentiIntestazione, ListaArticoliEstasaVarianti, ControllareferenzeIntestazione,RicercaArticoliSoloCodice,InserisciResiOn,PromozioniListinoComeOfferte);
            mListViewArticoli.Adapter = listAdapterArticoli;
            mListViewArticoli.SetOnScrollListener(this);
            // Lets the list filter its rows from typed text through the adapter.
            mListViewArticoli.TextFilterEnabled = true;
            mListViewArticoli.ChoiceMode = ChoiceMode.Single;
            mListViewArticoli.CacheColorHint = Android.Graphics.Color.Transparent;
            mListViewArticoli.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listView_ItemClick);

            RegisterForContextMenu(mListViewArticoli);

            // Long click is wired only when the caller is a document, because the dialog inserts a
            // row into PublicData.Documento.
            if (mChiamante == CHIAMANTE.DOCUMENTO)
            {
                //ATTIVA INPUT ARTICOLO PERSONALIZZATO DA LUNGO INVIO SU ARTICOLO
                mListViewArticoli.ItemLongClick += new System.EventHandler<Android.Widget.AdapterView.ItemLongClickEventArgs>((s, o) =>
                {
                    // Position -1 means no row was hit, so row 0 is unchecked instead.
                    if (o.Position != -1)
                    {
                        mListViewArticoli.SetItemChecked(o.Position, true);
                    }
                    else
                    {
                        mListViewArticoli.SetItemChecked(0, false);
                    }
                    mCurPosition = o.Position;

                    // A negative position skips the dialog entirely.
                    if (mCurPosition >= 0)
                    {
                        ftArticoli = FragmentManager.BeginTransaction();
                        MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
                        // Asks for the sales reason codes enabled for this destination, document
                        // code and article code. An empty result blocks the input dialog and shows
                        // an error instead.
                        if (MeldaVia.Func_Generiche.getCausaliVenditaAbilitati(PublicData.List_Config, List_CauCliGru, PublicData.Documento.STDT_Destinazione.CODICE, "", PublicData.Documento.CodiceDocumento, articolo.CODICE).Count > 0)
                        {
                            // Opens the full input dialog in INSERT mode. Index -1 means there is
                            // no existing row, and CloseDialog is the callback when it closes.
                            InputArticolo.ShowDialogInput(this, ftArticoli, articolo, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.INSERT, -1, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, EtichettaMarginalita, InserisciResiOn);
                        }
                        else
                        {
                            AlertMessage.ShowDialog("Hai disabilitato tutte le causali.Abilita almeno una causale.", ftArticoli, AlertMessage.TipoAlert.Errore, null, null, null, "");
                        }
                    }

                });
            }
        }

        /// <summary>
        /// The Activity attribute declares orientation and keyboard changes as handled, so those
        /// changes arrive here instead of recreating the activity. Only the base call runs, so the
        /// layout is not reloaded.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Reapplies end-of-document discount brackets to PublicData.Documento, which is passed by
        /// ref and may be changed. The applied brackets are shown in a table, or a notice appears
        /// when there are none. Errors are shown in an error dialog.
        /// </summary>
        void btnRicalcolaSconti_Click(object sender, EventArgs e)
        {
            try
            {
                List<ReturnScontiScaglione> listaScaglioni = MeldaVia.Func_Generiche.SetScontiFineDoc(ref PublicData.Documento, PublicData.List_RiassegnaSconti, PublicData.List_Config);
                if (listaScaglioni.Count > 0)
                {
                    Android.Widget.TableLayout tab = PublicData.SetTabellaScaglioniSconti(listaScaglioni, this);
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", ft, null, null, "OK", "", tab);
                }
                else
                {
                    string msg = "Non sono stati trovati scaglioni di sconti da applicare!";
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Avviso);
                }
                // Runs in both branches so the totals match the document after the recalculation.
                CaricaTotaliDocumento();
            }
            catch (Exception ex)
            {
                string msg = "Errore durante il ricalcolo degli scaglioni sconti :\r\n" + ex.Message;
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, fragmentTransaction, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Re-entry guard for ricerca_avanzata_opt_CheckedChange, whose own Checked changes raise
        /// the event again.
        /// </summary>
        Boolean InOptChange = false;

        /// <summary>
        /// Keeps exactly the chosen radio button checked by clearing every child of the group and
        /// then re-checking the selected one.
        /// </summary>
        void ricerca_avanzata_opt_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {

            // A nested call that arrives while the guard is set returns immediately and clears the
            // guard.
            if (InOptChange == true)
            {
                InOptChange = false;
                return;
            }

            RadioGroup Grp = (RadioGroup)sender;
            RadioButton rb;
            if (Grp != null)
            {
                InOptChange = true;
                // Captured before the loop, because clearing every child changes
                // CheckedRadioButtonId.
                rb = (RadioButton)FindViewById(Grp.CheckedRadioButtonId);
                for (int i = 0, n = Grp.ChildCount; i < n; i++)
                {
                    // Each child is cast to RadioButton, so the group must contain only radio
                    // buttons.
                    RadioButton rbCurrent = (RadioButton)Grp.GetChildAt(i);
                    rbCurrent.Checked = false;
                }
                rb.Checked = true;
                InOptChange = false;
            }

        }

        /// <summary>
        /// Opens ac_CanvasRicerca as a document caller for one article code. Its result comes back
        /// under request code SELEZIONA_CANVAS (2).
        /// </summary>
        public void OpenCanvasRicerca(string codice_articolo)
        {
            Intent CanvasRicerca = new Intent(this, typeof(ac_CanvasRicerca));
            CanvasRicerca.PutExtra("CHIAMANTE", "DOCUMENTO");
            CanvasRicerca.PutExtra("CODICE_ARTICOLO", codice_articolo);
            StartActivityForResult(CanvasRicerca, SELEZIONA_CANVAS);
        }

        #region METODI STATICI

        /// <summary>
        /// Replaces PublicData.List_ListEvol with a copy ordered by Pt1a through Pt6a. Example: two
        /// entries with equal Pt1a are ordered by Pt2a, and so on down the keys.
        /// </summary>
        private static void CaricaListiniEvoluti()
        {
            PublicData.List_ListEvol = PublicData.List_ListEvol.OrderBy(f => f.Pt1a).ThenBy(f => f.Pt2a).ThenBy(f => f.Pt3a).ThenBy(f => f.Pt4a).ThenBy(f => f.Pt5a).ThenBy(f => f.Pt6a).ToList();
        }
        #endregion

        /// <summary>
        /// Required by AbsListView.IOnScrollListener because ImpostaAdapterList registers this
        /// activity as the scroll listener; no per-scroll work is done.
        /// </summary>
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {

        }
    }
}
