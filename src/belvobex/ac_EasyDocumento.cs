/*
 * Shows the current document's articles in a filterable list and lets the user add or change
 * document rows by tapping an article. OnCreate loads saved data and the theme, locks the screen
 * orientation, copies the user configuration into fields, and then wires the type spinner, the
 * list adapter, the tap handlers, search, the header labels, the return button and the
 * characteristic filter. A tap counts the document rows already in
 * PublicData.Documento.STDT_Docrig for that article and picks one path from that count: a quantity
 * dialog for a new row, a prefilled quantity dialog for one row, the variant grid activity, or the
 * list's context menu. The characteristic filter dialog sends the selected codes to the adapter,
 * and then the title and the TOT/Filtro subtitle are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Widget;
using Android.Views;
using Android.Content.Res;
using Android.Graphics;
using Android.Views.InputMethods;
using MeldaVia;
using PELLEDEX.Models;
using Android.Content.PM;
using belvobex.Core;
using static belvobex.Core.AlertMessage;
using static MeldaVia.Configurazioni;
using RENRIRIA.BL.Managers;

namespace belvobex
{
    [Activity(Label = "@string/ac_EasyDocumento_label", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public partial class ac_EasyDocumento : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        #region ELEMENTI VARI GESTIONE LISTA ARTICOLI

        public bool mBusy = false;
        private SearchView mSearchArticoli;
        private ListView mListViewArticoli;
        /// <summary>
        /// Supplies the MAGART items. The tap handlers read the tapped article through
        /// GetItemAtPosition, and the subtitle shows its TotalCountInit and Count.
        /// </summary>
        private
        ArticoliBaseItemListAdapter listAdapterArticoli;
        /// <summary>
        /// Rebuilt with a new BeginTransaction on every tap and long tap, because a fragment
        /// transaction can be committed only once. The dialogs opened by the handlers receive it.
        /// </summary>
        private FragmentTransaction ftArticoli;
        /// <summary>
        /// Position of the list item most recently tapped or long-tapped.
        /// </summary>
        private int mCurPosition;

        #endregion ELEMENTI VARI GESTIONE LISTA ARTICOLI

        #region ELEMENTI INTERNI UTILIZZATI NELLA LOGICA DELLE RISPOSTE

        /// <summary>
        /// Codes for activity results. OpenCanvasRicerca passes SELEZIONA_CANVAS to
        /// StartActivityForResult and ApriFormGriglia passes GRIGLIA, so their results arrive under
        /// different codes.
        /// </summary>
        private const int TESTATA_DOCUMENTO = 1;
        private const int SELEZIONE_CLIENTE = 2;
        private const int RIGHE_DOCUMENTO = 3;
        private const int SELEZIONA_CANVAS = 4;
        private const int ESTRATTO_CONTO = 5;
        private const int INFO_CLIENTE = 6;
        /// <summary>
        /// Passed to the list adapter's constructor in OnCreate.
        /// </summary>
        private TipoArticoli mTipoArticoli;
        /// <summary>
        /// These are static, so every instance of this activity shares them. Each OnCreate reads
        /// them again from the user configuration and overwrites the earlier values.
        /// </summary>
        private static int NumeroDecimali;
        private static int NumeroDecimaliQta;
        private static int NumeroDecimaliPrezzi;
        private static int NumeroDecimaliSconti;
        private static bool ListaArticoliEstasaVarianti;
        private static bool ApriGrigliaVarianti;
        private static bool VisualizzaFrequentiIntestazione;
        private static SommaScontiClientiArticoli SommaScontiCliente;
        private static bool ScontoListinoBase;
        private static bool ScontoAssegnaScontoListinoZeroOVuoto;
        private static int ListinoBasePrezzo0;
        private static VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;
        private static bool InizializzaRigaZero;
        private static TipoQuantita TipoQuantita;
        /// <summary>
        /// Read in OnCreate. QtaNonFrazionabile affects which quantity prefills the edit dialog,
        /// and DisplayBottoneResoOnOff controls whether the return button can appear.
        /// </summary>
        public bool DisplayIconaArticoliInCanvas;
        public bool ListaArticoliSommaQtaArticoliCanvasOrdinati;
        public bool QtaNonFrazionabile;
        public bool GestioneRiassegnaSconti;
        public bool DisplayBottoneResoOnOff;
        /// <summary>
        /// FiltroDefaultArticoli uses this to choose the spinner item selected at startup.
        /// </summary>
        private DocumentoFastDefaultFiltro DocumentoFastDefaultFiltro;
        private int RicercaArticoliNCharStartQuery;
        /// <summary>
        /// Holds the result of Core.Memory.LoadData in OnCreate.
        /// </summary>
        private bool AppLoadMemory;
        /// <summary>
        /// Starts false. The return button toggles it, SetStatoInserisciReso shows its state as a
        /// colour, and a long-tap insert passes it as the last argument of
        /// InputArticolo.ShowDialogInput.
        /// </summary>
        private bool InserisciReso;
        private const int GRIGLIA = 0;
        private bool inserimento_riga = false;
        public static global::Android.Views.IMenu MyMenu;
        #endregion ELEMENTI INTERNI UTILIZZATI NELLA LOGICA DELLE RISPOSTE
     
        /// <summary>
        /// Order matters in this method: saved data and the theme come first, then configuration,
        /// then the spinner and adapter, then the handlers and the header.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ISharedPreferences spGet = PreferenceManager.GetDefaultSharedPreferences(this);
            // LoadData runs before the theme and the configuration reads below, which read
            // PublicData.
            AppLoadMemory = Core.Memory.LoadData(spGet, this);

            // When the activity is recreated with a saved bundle, the theme id is restored from
            // that bundle. SetTheme must run before SetContentView so the layout inflates with
            // that theme.
            if (bundle != null) belvobex.Core.PublicData.SetTheme(bundle, this);

            this.SetTheme(belvobex.Core.PublicData.mThemeId);

            this.SetContentView(Resource.Layout.ac_EasyDocumento_main);

            // Locks the orientation to the one recorded in ApplicationStatic. Any non-portrait
            // value becomes landscape, reversed when the rotation is 270 degrees. Portrait is
            // reversed only for a rotation of 180 degrees. For example, Landscape with Rotation90
            // gives ScreenOrientation.Landscape.
            if (SOLLETIX.ApplicationStatic.Orientazione != Android.Content.Res.Orientation.Portrait)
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
            else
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

            // Each setting is read from PublicData.List_Config together with the user's XML
            // configuration file. The list is passed by ref, so a configuration call may replace
            // it.
            NumeroDecimali = MeldaVia.Configurazioni.getNumeroDecimali(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliQta = MeldaVia.Configurazioni.getNumeroDecimaliQta(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliPrezzi = MeldaVia.Configurazioni.getNumeroDecimaliPrezzi(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliSconti = MeldaVia.Configurazioni.getNumeroDecimaliSconti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            ListaArticoliEstasaVarianti = MeldaVia.Configurazioni.getEspandiArticoliConVarianti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            ApriGrigliaVarianti = MeldaVia.Configurazioni.getApriGrigliaVarianti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            VisualizzaFrequentiIntestazione = MeldaVia.Configurazioni.getVisualizzaFrequentiIntestperDestinazione(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            SommaScontiCliente = MeldaVia.Configurazioni.getSommaScontiCliente(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            DisplayIconaArticoliInCanvas = MeldaVia.Configurazioni.getDisplayIconaArticoliInCanvasDocumentoEasy(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            ListaArticoliSommaQtaArticoliCanvasOrdinati = MeldaVia.Configurazioni.getListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            ScontoListinoBase = MeldaVia.Configurazioni.getScontoListinoBase(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            ScontoAssegnaScontoListinoZeroOVuoto = MeldaVia.Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            ListinoBasePrezzo0 = MeldaVia.Configurazioni.getListinoBasePrezzo0(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            VerificaValiditaListiniPersonalizzati = MeldaVia.Configurazioni.getVerificaValiditaListiniPersonalizzati(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            InizializzaRigaZero = MeldaVia.Configurazioni.getInizializzaRigaZero(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            RicercaArticoliNCharStartQuery = MeldaVia.Configurazioni.getRicercaArticoliNCharStartQuery(ref belvobex.Core.PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            // Called without a prefix through the using static of MeldaVia.Configurazioni. This
            // value decides which quantity field prefills the edit dialog.
            TipoQuantita = getDocumentoFastQtaInput(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            QtaNonFrazionabile = MeldaVia.Configurazioni.getQtaUlteNonFraz(ref belvobex.Core.PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            EtichettaMarginalita = MeldaVia.Configurazioni.getEtichettaRicaricoMargine(ref belvobex.Core.PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            GestioneRiassegnaSconti = getChkRiassegnaSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DocumentoFastDefaultFiltro = MeldaVia.Configurazioni.getDocumentoFastDefaultFiltro(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DisplayBottoneResoOnOff = MeldaVia.Configurazioni.getDisplayBottoneResoOnOff(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            var actionBar = this.ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowCustom | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.UseLogo;
            actionBar.SetDisplayShowHomeEnabled(true);

            // Kept so the filter callbacks can restore the title after the list changes.
            Titolo = GetString(Resource.String.ac_FastDocumentoTitle);


            // The spinner items are added in the order TUTTI, DISPONIBILI, FREQUENTI, OFFERTE,
            // REFERENZE, INDOCUMENTO. FiltroDefaultArticoli selects by index 0 to 5, so both must
            // keep the same order.
            var spSelezione = FindViewById<Spinner>(Resource.Id.spSelezione);
            spSelezione.ItemSelected += spSelezione_ItemSelected;
            var lst_TipoArticoli = new List<TipoArticoli>();
            lst_TipoArticoli.Add(TipoArticoli.TUTTI);
            lst_TipoArticoli.Add(TipoArticoli.DISPONIBILI);
            lst_TipoArticoli.Add(TipoArticoli.FREQUENTI);
            lst_TipoArticoli.Add(TipoArticoli.OFFERTE);
            lst_TipoArticoli.Add(TipoArticoli.REFERENZE);
            lst_TipoArticoli.Add(TipoArticoli.INDOCUMENTO);
            var adapterTipoArticoli = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, lst_TipoArticoli);
            adapterTipoArticoli.SetDropDownViewResource(Resource.Layout.ac_SpinnerLiveView);
            spSelezione.Adapter = adapterTipoArticoli;

            // Runs after the spinner adapter is set, because it calls SetSelection. It and the two
            // loaders run before the list adapter is built, and that adapter receives
            // mTipoArticoli and mGruppo.
            FiltroDefaultArticoli();
            CaricaGruppi();
            CaricaListiniEvoluti();

            mListViewArticoli = (ListView)FindViewById(Resource.Id.lv_Source);
            this.listAdapterArticoli = new ArticoliBaseItemListAdapter(this, this, mTipoArticoli, mGruppo, VisualizzaFrequentiIntestazione);
            this.mListViewArticoli.Adapter = this.listAdapterArticoli;
            // The activity itself receives the list's scroll events.
            this.mListViewArticoli.SetOnScrollListener(this);
            this.mListViewArticoli.TextFilterEnabled = true;

            this.mListViewArticoli.ChoiceMode = Android.Widget.ChoiceMode.Single;
            this.mListViewArticoli.CacheColorHint = Color.Transparent;

            // Registering the list is what lets the ShowContextMenu calls in the tap handlers open
            // a menu for it.
            RegisterForContextMenu(mListViewArticoli);


            mListViewArticoli.ItemClick += (object s, AdapterView.ItemClickEventArgs o) =>
            {

                // The Tag records whether a context menu came from a short tap or from a long tap,
                // which sets "LONGCLICK".
                mListViewArticoli.Tag = "CLICK";

                mCurPosition = o.Position;
                MAGART articolo = listAdapterArticoli.GetItemAtPosition(o.Position);

                ftArticoli = null;
                ftArticoli = this.FragmentManager.BeginTransaction();

                int count_inputs = 0;

                // With expanded variants, a row matches only on code plus both variants. Otherwise
                // the code alone is enough. Rows with LegameCanvas greater than 0 never count. For
                // example, article A with rows RED/S and BLUE/M counts 1 for the expanded entry
                // RED/S and 2 when variants are not expanded.
                if (ListaArticoliEstasaVarianti)
                {
                    count_inputs = PublicData.Documento.STDT_Docrig
                   .FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.Variante1 == articolo.Variante1 && fa.Variante2 == articolo.Variante2 && fa.LegameCanvas <= 0)
                   .Count;
                }
                else
                {
                    count_inputs = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.LegameCanvas <= 0).Count;
                }

                bool BlockEditRowByArticlesVariants = false;

                // True only when variant management is on and the manager reports that the article
                // has variants. Together with ApriGrigliaVarianti it sends taps to the grid
                // instead of the quantity dialog.
                if (PublicData.GestioneVarianti)
                {
                    BlockEditRowByArticlesVariants = manager_magart.GetMagartExistVarianti(articolo.CODICE);
                }

                // With no existing row, the quantity dialog opens with 0 and a null row, so
                // closing it through CloseInsUpd inserts rather than updates.
                if (count_inputs == 0)
                {

                    if (ApriGrigliaVarianti && BlockEditRowByArticlesVariants)
                    {
                        ApriFormGriglia(articolo);
                        return;

                    }
                    else
                    {
                        NumericInput.ShowDialogInput(this, ftArticoli, CloseInsUpd, null, 4, NumeroDecimaliQta, 0, null);
                    }
                }
                else
                {

                    if (count_inputs == 1)
                    {
                        // Looks first for the row matching both variants. If none matches, it
                        // falls back to the code alone, which covers a list that is not expanded,
                        // where the article entry's variants may differ from the row's.
                        var Articolo = from fi in PublicData.Documento.STDT_Docrig where fi.CodiceArticolo == articolo.CODICE && fi.Variante1 == articolo.Variante1 && fi.Variante2 == articolo.Variante2 && fi.LegameCanvas <= 0 select fi;
                        var dettaglio = Articolo.FirstOrDefault();

                        if (dettaglio == null)
                        {
                            Articolo = from fi in PublicData.Documento.STDT_Docrig where fi.CodiceArticolo == articolo.CODICE && fi.LegameCanvas <= 0 select fi;
                            dettaglio = Articolo.FirstOrDefault();

                        }
                        // Rows added automatically as expenses, or from a predocument with editing
                        // disabled, cannot be edited here. An error alert is shown and the handler
                        // stops before any dialog opens.
                        if (dettaglio.RigaSpesa)
                        {
                            string messaggio = "La riga selezionata è una voce si spesa inserita in automatico e non può essere gestita manualmente.";
                            FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(messaggio, ft, TipoAlert.Errore);
                            return;
                        }

                        if (dettaglio.predocumento_disabilita_modifica)
                        {
                            string messaggio = "La riga selezionata è stata inserita da un predocumento e la modifica è stata disabilitatata.";
                            FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(messaggio, ft, TipoAlert.Errore);
                            return;
                        }

                        if (ApriGrigliaVarianti && BlockEditRowByArticlesVariants)
                        {
                            ApriFormGriglia(articolo);
                            return;

                        }

                        // When the row's two units differ and the quantity is not fractionable,
                        // QuantitaUlteriore is always used. Otherwise TipoQuantita chooses between
                        // Quantita and QuantitaUlteriore. For any other TipoQuantita value the
                        // dialog opens at 0.
                        decimal QtaInput = 0;

                        if (dettaglio.UnitaMisura != dettaglio.UnitaMisura_1 && QtaNonFrazionabile)
                        {
                            QtaInput = dettaglio.QuantitaUlteriore;
                        }
                        else
                        {
                            if (TipoQuantita == TipoQuantita.QUANTITA)
                            {
                                QtaInput = dettaglio.Quantita;
                            }

                            if (TipoQuantita == TipoQuantita.ULTERIORE)
                            {
                                QtaInput = dettaglio.QuantitaUlteriore;

                            }
                        }


                        // Passing the row makes the dialog edit it in place, with the prefilled
                        // quantity and the configured quantity decimals.
                        NumericInput.ShowDialogInput(this, ftArticoli, CloseInsUpd, null, 4, NumeroDecimaliQta, QtaInput, dettaglio);

                    }
                    else
                    {

                        if (ApriGrigliaVarianti && BlockEditRowByArticlesVariants)
                        {
                            // Several rows exist. The rows are grouped by causale, unit price and
                            // discounts. Three rows that differ only in variant but share those
                            // three values form one group and open the grid. A second distinct
                            // price makes two groups, and the context menu is shown instead.
                            var countVariants = (from item in PublicData.Documento.STDT_Docrig
                                                 where item.CodiceArticolo == articolo.CODICE && item.LegameCanvas <= 0
                                                 group item by new
                                                 {
                                                     item.Causale,
                                                     item.PrezzoUnitario,
                                                     item.Sconti,

                                                 } into g
                                                 select g);

                            if (countVariants.Count() > 1)
                            {
                                mListViewArticoli.ShowContextMenu();
                                return;
                            }
                            else
                            {
                                ApriFormGriglia(articolo);
                                return;
                            }
                        }

                        // Without the grid, several rows always lead to the context menu so the
                        // user can choose which row to act on.
                        mListViewArticoli.ShowContextMenu();
                    }
                }

            };

            mListViewArticoli.ItemLongClick += (object s, AdapterView.ItemLongClickEventArgs o) =>
            {
                // A long tap skips the grid and quantity shortcuts. When the article has no rows,
                // it opens the full article dialog in INSERT mode with -1 and every decimal and
                // discount setting. Otherwise it shows the same context menu.
                mListViewArticoli.Tag = "LONGCLICK";

                mCurPosition = o.Position;
                MAGART articolo = listAdapterArticoli.GetItemAtPosition(o.Position);

                ftArticoli = null;
                ftArticoli = this.FragmentManager.BeginTransaction();

                int count_inputs = 0;


                if (ListaArticoliEstasaVarianti)
                {
                    count_inputs = PublicData.Documento.STDT_Docrig
                   .FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.Variante1 == articolo.Variante1 && fa.Variante2 == articolo.Variante2 && fa.LegameCanvas <= 0)
                   .Count;
                }
                else
                {
                    count_inputs = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.LegameCanvas <= 0).Count;
                }


                if (count_inputs == 0)
                {
                    InputArticolo.ShowDialogInput(this, ftArticoli, articolo, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.INSERT, -1, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, EtichettaMarginalita, InserisciReso);
                }
                else
                {
                    mListViewArticoli.ShowContextMenu();
                }
            };

            #region VISUALIZZA TIPO INTESTAZIONE SE ATTIVA

            // Tapping either header label shows the document's block description, but only when
            // BloccoTesta is greater than 0. First it copies the decimals and margin label onto
            // the document.
            TextView hTxtInt = FindViewById(Resource.Id.lbl_DescrGruCli) as TextView;
            hTxtInt.Click += (object s, EventArgs o) =>
            {
                if (PublicData.Documento.BloccoTesta > 0)
                {
                    FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    PublicData.Documento.NumeroDecimali = NumeroDecimali;
                    PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                    AlertMessage.ShowDialog(PublicData.Documento.DescrizioneBlocco, ft, TipoAlert.Avviso);
                }
            };

            TextView hTxtDest = FindViewById(Resource.Id.lbl_DescrDes) as TextView;
            hTxtDest.Click += (object s, EventArgs o) =>
            {
                if (PublicData.Documento.BloccoTesta > 0)
                {
                    FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                    PublicData.Documento.NumeroDecimali = NumeroDecimali;
                    PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                    AlertMessage.ShowDialog(PublicData.Documento.DescrizioneBlocco, ft, TipoAlert.Avviso);
                }
            };

            #endregion

            #region CONFIGURAZIONE DI RICERCA

            // The search view is the layout's, on every device (mnu_cerca opens it).
            this.mSearchArticoli = FindViewById<SearchView>(Resource.Id.search_articoli);
            // SetupSearchView runs only when the layout contains the search view.
            if (this.mSearchArticoli != null)
                this.SetupSearchView();

            #endregion CONFIGURAZIONE DI RICERCA

            #region INIZIALIZZA TESTATA DOCUMENTO 

            // The header is filled only when a document with a destination exists. The title reads
            // code-description number, and the subtitle shows the total and filtered counts, for
            // example "TOT: 120 - Filtro:35".
            if (PublicData.Documento != null)
            {

                if (PublicData.Documento.STDT_Destinazione!=null) 
                {
                    TextView lblIntestDest = FindViewById<TextView>(Resource.Id.lbl_DescrGruCli);
                    if (lblIntestDest != null)
                    {
                        lblIntestDest.SetText(PublicData.Documento.STDT_Destinazione.Descrizione, TextView.BufferType.Normal);

                        this.Title = PublicData.Documento.CodiceDocumento + "-" + PublicData.Documento.DescrizioneDocumento + " " + PublicData.Documento.NumeroDocumento.ToString();

                        actionBar.Subtitle = "TOT: " + (listAdapterArticoli.TotalCountInit).ToString()+ " - Filtro:"+(listAdapterArticoli.Count).ToString() ;
                    }
                }
 
            }

            #endregion

            // Gives the return button its starting colour, which is the off colour because
            // InserisciReso starts false.
            SetStatoInserisciReso();


            #region BTN RESO
            var btn_inserisci_resi = FindViewById<Button>(Resource.Id.btn_inserisci_resi);
            // The causali enabled for this destination and document type. The button is visible
            // only when configuration allows it and one causale has Codice "R". Its click handler
            // is attached only in that case.
            List<STDT_Causali> causali_destinazione = Func_Generiche.getCausaliVenditaAbilitati(PublicData.List_Config, PublicData.List_CauCliGru, PublicData.Documento.STDT_Destinazione.CODICE, "", PublicData.Documento.CodiceDocumento, "");
            if (DisplayBottoneResoOnOff == false)
            {
                btn_inserisci_resi.Visibility = ViewStates.Gone;
            }
            else
            {
                if (causali_destinazione.Exists(ex => ex.Codice == "R") == false)
                {
                    btn_inserisci_resi.Visibility = ViewStates.Gone;
                }
                else
                {
                    btn_inserisci_resi.Visibility = ViewStates.Visible;
                    btn_inserisci_resi.Click += btn_inserisci_resi_Click;
                }

            }
            #endregion
            try
            {
                // If loading throws, the exception is discarded and ListCaratteristiche keeps
                // whatever value it already had.
                ListCaratteristiche = manager_caratteristiche.GetCaratteristiche();
            }
            catch (Exception ex)
            { 
            
            }
            var btn_filter_caratteristiche = FindViewById<Button>(Resource.Id.btn_filter_caratteristiche);
            btn_filter_caratteristiche.Click += Btn_filter_caratteristiche_Click;
            // Dark gray means no characteristic filter is active. ConfermaSelezioneCaratteristiche
            // switches to the highlight colour when at least one code is selected.
            btn_filter_caratteristiche.SetBackgroundResource(Android.Resource.Color.DarkerGray);

        }

        /// <summary>
        /// Builds "CODICE - Descrizione" labels in ListCaratteristiche order, so the indexes the
        /// dialog returns map straight back to that list. The current IndexCaratteristicheSelect is
        /// preselected.
        /// </summary>
        private void Btn_filter_caratteristiche_Click(object sender, EventArgs e)
        {
            var ft = FragmentManager.BeginTransaction();
            var drag = ListCaratteristiche.ToList().Select(item => item.CODICE + " - " + item.Descrizione).ToList();

            AlertRequestMulpleChoise.ShowDialog("Seleziona le caratteristiche da filtrare", ft, ConfermaSelezioneCaratteristiche, EliminaFiltroCaratteristiche, "OK", "ELIMINA FILTRO", drag.ToArray(), IndexCaratteristicheSelect.ToArray());
        }

        /// <summary>
        /// Clears the stored selection and hands the adapter an empty code list. The button, the
        /// title and the TOT/Filtro subtitle then go back to their unfiltered state.
        /// </summary>
        private void EliminaFiltroCaratteristiche(object s, DialogClickEventArgs e)
        {
            IndexCaratteristicheSelect = new List<int>();
            var listaFiltro = new List<string>();
            var btn_filter_caratteristiche = FindViewById<Button>(Resource.Id.btn_filter_caratteristiche);
            btn_filter_caratteristiche.SetBackgroundResource(Android.Resource.Color.DarkerGray);
            listAdapterArticoli.ChangeFiltroCaratteristiche(listaFiltro);
            listAdapterArticoli.NotifyDataSetChanged();
            this.Title = Titolo;
            this.ActionBar.Subtitle = "TOT: " + (listAdapterArticoli.TotalCountInit).ToString() + " - Filtro:" + (listAdapterArticoli.Count).ToString();
        }

        /// <summary>
        /// Maps each selected index to a characteristic code. For example, indexes 0 and 2 give the
        /// codes of the first and third entries. With no selection, the adapter gets an empty list
        /// and the button turns gray again.
        /// </summary>
        private void ConfermaSelezioneCaratteristiche(object s, DialogClickEventArgs e)
        {
            IndexCaratteristicheSelect = AlertRequestMulpleChoise.FinalOptionSelect;
            var filtro = new List<string>();
            foreach (var item in IndexCaratteristicheSelect)
            {
                filtro.Add(ListCaratteristiche[item].CODICE);
            }
            var btn_filter_caratteristiche = FindViewById<Button>(Resource.Id.btn_filter_caratteristiche);
            if (filtro.Count > 0)
            {
                btn_filter_caratteristiche.SetBackgroundResource(Resource.Color.OttoLightButton);
            }
            else
            {
                btn_filter_caratteristiche.SetBackgroundResource(Android.Resource.Color.DarkerGray);
            }
            listAdapterArticoli.ChangeFiltroCaratteristiche(filtro);
            // NotifyDataSetChanged redraws the list before Count is read for the subtitle, so the
            // subtitle shows the filtered total.
            listAdapterArticoli.NotifyDataSetChanged();
            this.Title = Titolo;
            this.ActionBar.Subtitle = "TOT: " + (listAdapterArticoli.TotalCountInit).ToString() + " - Filtro:" + (listAdapterArticoli.Count).ToString();

        }

        /// <summary>
        /// Converts the configured default filter into a spinner index that matches the item order
        /// built in OnCreate. Any other value leaves the spinner's selection unchanged.
        /// </summary>
        private void FiltroDefaultArticoli()
        {
            var spSelezione = FindViewById<Spinner>(Resource.Id.spSelezione);

            switch (DocumentoFastDefaultFiltro)
            {
                case DocumentoFastDefaultFiltro.TUTTI:
                    spSelezione.SetSelection(0);
                    break;
                case DocumentoFastDefaultFiltro.DISPONIBILI:
                    spSelezione.SetSelection(1);
                    break;
                case DocumentoFastDefaultFiltro.FREQUENTI:
                    spSelezione.SetSelection(2);
                    break;
                case DocumentoFastDefaultFiltro.OFFERTE:
                    spSelezione.SetSelection(3);
                    break;
                case DocumentoFastDefaultFiltro.REFERENZE:
                    spSelezione.SetSelection(4);
                    break;
                case DocumentoFastDefaultFiltro.INDOCUMENTO:
                    spSelezione.SetSelection(5);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Flips the return-insert mode on each click and then repaints the button to match.
        /// </summary>
        private void btn_inserisci_resi_Click(object sender, EventArgs e)
        {
            if (InserisciReso == false)
            {
                InserisciReso = true;
            }
            else
            {
                InserisciReso = false;
            }
            SetStatoInserisciReso();
        }

        /// <summary>
        /// The button's background colour is the only visible sign of whether return-insert mode is
        /// on.
        /// </summary>
        private void SetStatoInserisciReso()
        {
            var btn_inserisci_resi = FindViewById<Button>(Resource.Id.btn_inserisci_resi);
            if (InserisciReso == false)
            {
                btn_inserisci_resi.SetBackgroundColor(this.Resources.GetColor(Resource.Color.data_bk_off));
            }
            else
            {
                btn_inserisci_resi.SetBackgroundColor(this.Resources.GetColor(Resource.Color.data_bk_on));
            }
        }

        /// <summary>
        /// The activity declares KeyboardHidden and Orientation changes, so those changes come here
        /// instead of recreating the activity. Only the base handler runs.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Opens the variant grid for the article, with a result expected under GRIGLIA. The
        /// description has the "(Variante1.Variante2)" suffix removed. For example, "Shirt
        /// (RED.XL)" with variants RED and XL becomes "Shirt ". A description without that text is
        /// passed unchanged.
        /// </summary>
        private void ApriFormGriglia(MAGART articolo)
        {
            var intent = new Intent(this, typeof(ac_ArticoliOrdineInputGriglia));
            intent.PutExtra("ARTICOLO", articolo.CODICE);
            string vDescr = articolo.Descrizione;
            vDescr = vDescr.Replace("(" + (articolo.Variante1 == null ? "" : articolo.Variante1) + "." + (articolo.Variante2 == null ? "" : articolo.Variante2 + ")"), "");
            intent.PutExtra("DESCRIZIONE_ARTICOLO", vDescr);

            StartActivityForResult(intent, ac_EasyDocumento.GRIGLIA);
        }

        /// <summary>
        /// Opens the canvas search activity for one article code and marks the caller as
        /// "DOCUMENTO". Its result comes back under SELEZIONA_CANVAS.
        /// </summary>
        public void OpenCanvasRicerca(string codice_articolo)
        {
            var intent = new Intent(this, typeof(ac_CanvasRicerca));
            intent.PutExtra("CHIAMANTE", "DOCUMENTO");
            intent.PutExtra("CODICE_ARTICOLO", codice_articolo);
            StartActivityForResult(intent, SELEZIONA_CANVAS);

        }

    }


}
