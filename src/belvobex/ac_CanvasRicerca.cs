/*
 * Lists the STDT_Canvas bundles in PublicData.List_Canvas that fit the current document's customer
 * group and date, optionally only those that contain one article code, and lets the user narrow
 * them with a word search. OnCreate builds CanvasBaseItemListAdapter, and the adapter reads the
 * activity's FiltroPerCodiceArticolo and the outer static decimal settings, so both must be set
 * before it is built. When the caller is DOCUMENTO, tapping a bundle opens ac_CanvasOrdineInput
 * for a new entry, or a context menu to add, edit, copy or delete the bundle's rows in
 * PublicData.Documento, and a totals panel shows that document's figures. The scroll listener
 * shares a static busy flag with the adapter so images are not loaded while the list moves. OnStop
 * saves state to shared preferences, OnCreate reads it back after a reload, and OnResume then
 * rebuilds the list on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Newtonsoft.Json;

using SQLite;

using RENRIRIA;
using SOLLETIX;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Orientation and keyboard changes are declared here, so Android calls OnConfigurationChanged
    /// instead of destroying and recreating the activity, and the adapter, the search text and the
    /// totals panel survive a rotation.
    /// </summary>
    [Activity(Label = "@string/ac_canvasricerca_label"
        , ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)    
       )]
    public class ac_CanvasRicerca : Android.App.Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        /// <summary>
        /// Supplies one row per bundle, with code, description, validity dates, price, and the
        /// count and value of that bundle's rows already in the document. Rows are built from
        /// canvasFilter, which the constructor fills once and FilterList replaces on each search.
        /// </summary>
        public class CanvasBaseItemListAdapter : BaseAdapter
        {
            #region attributi e costanti
            /// <summary>
            /// The callers shown pass the same activity for both fields. This one is used to read
            /// FiltroPerCodiceArticolo and to load images.
            /// </summary>
            private ac_CanvasRicerca activity;
            /// <summary>
            /// This one is used to inflate rows and to start the image viewer.
            /// </summary>
            private Activity context;
            /// <summary>
            /// The list the ListView is showing now. Each search and sort assigns a new list here,
            /// so canvasIniziali keeps the unfiltered set.
            /// </summary>
            public List<STDT_Canvas> canvasFilter;
            // The bundles the constructor keeps, which every search starts from.
            private List<STDT_Canvas> canvasIniziali;

            /// <summary>
            /// Stored from the caller. The activity itself uses the same value to decide whether
            /// clicks open bundle forms.
            /// </summary>
            private CHIAMANTE mChiamante;

            /// <summary>
            /// Number of bundles found at construction, before any search. The activity shows it as
            /// TOT in the action bar subtitle, next to Count as Filtro.
            /// </summary>
            private int mTotalCountInit;

            private bool DisplayImmagineCanvas;
            private String PathImmagini;

            /// <summary>
            /// Static, and set from the activity's scroll listener. While it is true, GetView shows
            /// the placeholder picture instead of loading each bundle's image.
            /// </summary>
            public static bool mBusy = false;
            /// <summary>
            /// Reset to false by CloseCarrello and by the activity's CloseDialog.
            /// </summary>
            public bool InCarrello = false;
            public bool InConfermaInserimentoCarrello = false;
            /// <summary>
            /// The last text passed to FilterList, stored before it is split into words.
            /// </summary>
            public string filter = "";

            private String InfoSegnalazione = "";

            #endregion
            public int TotalCountInit
            {
                get { return mTotalCountInit; }
            }

            #region Costruttori
            /// <summary>
            /// Selects the bundles valid for the current document once. Later searches start from
            /// that set, so a change to the document's customer group or date needs a new adapter,
            /// which is what RefreshList builds.
            /// </summary>
            public CanvasBaseItemListAdapter(Activity context, ac_CanvasRicerca activity, bool DisplayImmagineCanvas, CHIAMANTE mChiamante)
            {
                this.context = context;
                this.activity = activity;

                this.mChiamante = mChiamante;

                this.DisplayImmagineCanvas = DisplayImmagineCanvas;

                this.PathImmagini = PublicData.getPathImmagini();

                // Each bundle must be valid on this date. DataInizio and DataFine are compared by
                // day only, so a bundle whose end date is the document date is still included.
                DateTime DataDocumento = PublicData.Documento.DataDocumento;


                // With no article code, every bundle that passes the group and date test is
                // listed. Otherwise only bundles that have an element with that article code are
                // listed.
                if (activity.FiltroPerCodiceArticolo.Trim().Length == 0)
                {
                    // A bundle with an empty (or blank) GruppoClienteCanvas applies to every
                    // customer, and one with a group applies only when the group equals the
                    // document header's group exactly. For example, with header group "A", bundles
                    // with group "" and "A" are kept and a bundle with group "B" is dropped.
                    canvasFilter = PublicData.List_Canvas
                                    .Where(item =>
                                        (
                                           (item.GruppoClienteCanvas.Trim().Length == 0
                                            || (item.GruppoClienteCanvas.Trim().Length > 0 && item.GruppoClienteCanvas == PublicData.Documento.STDT_Intestazione.GruppoClienteCanvas)
                                           ) &&
                                           (item.DataInizio.Date <= DataDocumento.Date && item.DataFine.Date >= DataDocumento.Date)
                                        )
                                    )
                                   .OrderBy(item => item.Descrizione)
                                   .ToList();
                }
                else
                {
                    // The join yields one pair per bundle element. A bundle that lists the wanted
                    // article on two elements would appear twice, so grouping by CODICE and taking
                    // the first keeps one copy of each bundle. The same group and date tests as
                    // the other branch apply.
                    canvasFilter = PublicData.List_Canvas
                                .Join(PublicData.List_CanvasElemento,
                                        item => item.CODICE,
                                        elemento => elemento.CodiceCanvas,
                                        (item, elemento) => new { item = item, elemento = elemento }
                                     )
                                .Where(a =>
                                        (
                                           (a.item.GruppoClienteCanvas.Trim().Length == 0
                                            || (a.item.GruppoClienteCanvas.Trim().Length > 0 && a.item.GruppoClienteCanvas == PublicData.Documento.STDT_Intestazione.GruppoClienteCanvas)
                                           ) &&
                                           (a.elemento.CodiceArticolo == activity.FiltroPerCodiceArticolo) &&
                                           (a.item.DataInizio.Date <= DataDocumento.Date && a.item.DataFine.Date >= DataDocumento.Date)
                                        )
                                )
                                .GroupBy(a => a.item.CODICE, a => a.item)
                                .Select(gruppo => gruppo.First())
                                .OrderBy(ob => ob.Descrizione)
                                .ToList();

                }
                // The total is taken before any search narrows the list, so TotalCountInit does
                // not change when the user types.
                this.mTotalCountInit = canvasFilter.Count;
                // Both fields refer to the same list here. FilterList assigns new lists to
                // canvasFilter and never changes this one.
                this.canvasIniziali = canvasFilter;
            }
            #endregion

            /// <summary>
            /// Returns 0 when no list is set, so the ListView can ask for a count before any rows
            /// exist.
            /// </summary>
            public override int Count
            {
                get { return (canvasFilter == null) ? 0 : canvasFilter.Count; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // could wrap an Article in a Java.Lang.Object
                // to return it here if needed
                return position;
            }

            /// <summary>
            /// The position is the id, so ids change whenever a search reorders or shortens the
            /// list.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Fills one row from canvasFilter[position], reusing convertView when the ListView
            /// hands one back. The price, image and per-document figures are recomputed on every
            /// call, which is why NotifyDataSetChanged after a document change is enough to refresh
            /// them.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                STDT_Canvas item = canvasFilter[position];
                bool inizializza = false;
                // A null convertView means a freshly inflated row, the only case where the click
                // handler is attached.
                if (convertView == null)
                {
                    inizializza = true;
                }
                // Recycled rows keep the views and handlers set on them earlier, so every field
                // below is set again for each position.
                LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.listview_item_canvas, parent, false)) as LinearLayout;

                TextView labelCODICE = view.FindViewById(Resource.Id.textview_item_codice_canvas) as TextView;
                TextView labelDescrizione = view.FindViewById(Resource.Id.textview_item_descrizione_canvas) as TextView;
                TextView labelDataEvoluti = view.FindViewById(Resource.Id.textview_item_date_canvas) as TextView;
                TextView labelPrezzo = view.FindViewById(Resource.Id.textview_item_prezzo_canvas) as TextView;
                TextView labelQuantita = view.FindViewById(Resource.Id.textview_item_quantita_canvas) as TextView;
                TextView labeltotale = view.FindViewById(Resource.Id.textview_item_totale_canvas) as TextView;
                TextView labelprezzo_medio = view.FindViewById(Resource.Id.textview_item_prezzo_medio_canvas) as TextView;

                ImageView imageItem = (ImageView)view.FindViewById(Resource.Id.imageview_image_forLIST_canvas);
                // Attaching the handler only on the first inflate stops a recycled row from
                // gaining one more handler, and opening the viewer once more per click, each time
                // it is reused.
                if (inizializza)
                {
                    imageItem.Click += new EventHandler(immagine_articolo_Click);
                }
                // With images turned off in the configuration, the image view takes no space in
                // the row.
                if (!DisplayImmagineCanvas)
                {
                    imageItem.Visibility = ViewStates.Gone;
                }

                labelCODICE.SetText(item.CODICE, TextView.BufferType.Normal);
                labelDescrizione.SetText(item.Descrizione, TextView.BufferType.Normal);
                // The text has the form "da dd/MM/yyyy a dd/MM/yyyy".
                string testo_date = "";
                labelDataEvoluti.Text = "";
                if (item.DataInizio != null)
                {
                    testo_date += "da " + item.DataInizio.ToString("dd/MM/yyyy");
                }
                if (item.DataFine != null)
                {
                    testo_date += " a " + item.DataFine.ToString("dd/MM/yyyy");
                }
                labelDataEvoluti.Text = testo_date;

                // A price of zero or less hides the field, but Invisible (not Gone) keeps its
                // space so the other columns stay aligned.
                if (item.Prezzo > 0)
                {
                    labelPrezzo.Visibility = ViewStates.Visible;
                    // The number of decimals comes from the outer activity's static
                    // NumeroDecimaliPrezzi, read in OnCreate before the adapter is created.
                    string prezzoStringaFormattata = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(NumeroDecimaliPrezzi), item.Prezzo);
                    labelPrezzo.SetText(prezzoStringaFormattata, TextView.BufferType.Normal);


                }
                else
                {
                    labelPrezzo.Visibility = ViewStates.Invisible;
                }

                // While the list is scrolling, images are not loaded. The activity redraws the
                // rows once scrolling stops, and this branch then runs for them.
                if (!mBusy)
                {
                    imageItem.SetImageResource(Resource.Drawable.image_not_found);
                    // The click handler opens the viewer only when Tag holds a non-empty name.
                    // Resetting it here stops a recycled row from opening the previous bundle's
                    // picture if loading does not set a new one.
                    imageItem.Tag = "";
                    if (DisplayImmagineCanvas)
                    {
                        try
                        {
                            // Any error while loading the picture is ignored, and the row keeps
                            // the placeholder set just above.
                            PublicData.VisualizzazioneImmaginiProdotti(activity, imageItem, item.CODICE, "", "");
                        }
                        catch { }
                    }
                    else
                    {
                        imageItem.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    // While busy, the placeholder is still set, so a recycled row does not show
                    // another bundle's picture.
                    if (DisplayImmagineCanvas) 
                    {
                        imageItem.SetImageResource(Resource.Drawable.image_not_found);
                    }
                    else
                    {
                        imageItem.Visibility = ViewStates.Gone;
                    }
                }

                // Document rows that belong to this bundle. Rows added together share one
                // LegameCanvas value, so each value is one use of the bundle.
                List<STDT_Docrig> RigheDoc=PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceCanvas == item.CODICE); 

                // Quantity is the number of distinct link values, not a sum of row quantities. For
                // example, rows with links 1, 1 and 2 give 2.
                decimal labelQuantitaLocale = RigheDoc.GroupBy(gb => gb.LegameCanvas).Count();
                labelQuantita.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), labelQuantitaLocale);

                // Only rows with Causale "V" count toward the value. For example, link 1 with V
                // rows of 30 and 20 plus a row with another causale, and link 2 with one V row of
                // 25, give a total of 75.
                decimal labelTotale = RigheDoc.FindAll(fa => fa.Causale == "V").Sum(su => su.TotaleRiga);
                decimal labelPrezzoMedio = 0;
                // The average is computed only for a positive total, and it then stays at 0
                // otherwise. A positive total needs at least one row, so the quantity is at least
                // 1 here. With the example above, 75 / 2 = 37.5.
                if (labelTotale > 0)
                {
                    labelPrezzoMedio = labelTotale / labelQuantitaLocale;
                }

                // Totals and averages use NumeroDecimali, while the quantity used
                // NumeroDecimaliQta above.
                labeltotale.Text = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(NumeroDecimali), labelTotale);
                labelprezzo_medio.Text = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(NumeroDecimali), labelPrezzoMedio);

                return view;
            }

            /// <summary>
            /// Clears the cart flag. It has the signature of a dialog close handler.
            /// </summary>
            void CloseCarrello(object sender, EventArgs e)
            {
                InCarrello = false;
            }

            /// <summary>
            /// Opens ac_ImageViewBase for the file name stored in the image's Tag, with an empty
            /// note. A blank tag, as set while no picture is loaded, does nothing.
            /// </summary>
            private void immagine_articolo_Click(object sender, EventArgs e)
            {
                String nomeFileImmagine = ((ImageView)sender).Tag.ToString();
                if (nomeFileImmagine.Trim().Length > 0)
                {
                    string Note = "";

                    Intent dialogImmaginiBase = new Intent(context, typeof(ac_ImageViewBase));
                    dialogImmaginiBase.PutExtra("NomeFileImmagine", nomeFileImmagine);
                    dialogImmaginiBase.PutExtra("Note", Note);

                    context.StartActivity(dialogImmaginiBase);
                }

            }

            /// <summary>
            /// Returns null when the list is empty. Otherwise position must be inside canvasFilter,
            /// as positions from the ListView are.
            /// </summary>
            public STDT_Canvas GetItemAtPosition(int position)
            {
                if (canvasFilter.Count > 0)
                {
                    return canvasFilter[position];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Splitting on single spaces makes each word a further condition. For example, "olio
            /// 5" keeps bundles whose code or description contains "OLIO" and also contains "5". An
            /// empty text gives one empty word, which every bundle contains, so the full starting
            /// set comes back. Two spaces in a row give an empty word that filters nothing.
            /// </summary>
            public void FilterList(string text)
            {
                filter = text;
                string[] filterArray = filter.Split(' ');

                // The search starts again from the bundles the constructor kept (customer group,
                // order-date validity and article code) rather than the current filtered list.
                // The first word must match code or description, case-insensitively.
                canvasFilter = canvasIniziali
                                .Where(item =>
                                     (
                                       item.CODICE.ToUpper().Contains(filterArray[0].ToUpper())
                                       || item.Descrizione.ToUpper().Contains(filterArray[0].ToUpper())
                                     )
                                )
                               .OrderBy(item => item.Descrizione)
                               .ToList();

                // Each further word narrows the current result again, in the same case-insensitive
                // way as the first.
                if (filterArray.Length > 1)
                {
                    for (int i = 1; i < filterArray.Length; i++)
                    {
                        // ToList runs each Where at once, so every lambda reads the value of i for
                        // its own pass of the loop.
                        canvasFilter = canvasFilter
                                .Where(item =>
                                     (
                                       item.CODICE.ToUpper().Contains(filterArray[i].ToUpper())
                                       || item.Descrizione.ToUpper().Contains(filterArray[i].ToUpper())
                                     )
                                )
                               .ToList();
                    }
                }

                // The arguments are not read by ImpostazioniAvanzateList. The call only sorts the
                // result by description again.
                ImpostazioniAvanzateList("", "", "", "", false, "", "");
            }

            /// <summary>
            /// Takes code, description, group, subgroup, colouring and filter-type arguments, and
            /// in this body only calls OrdiniArticoli.
            /// </summary>
            public void ImpostazioniAvanzateList(string codice_articolo, string descrizione_articolo, string gruppo, string sottogruppo, bool coloraRigheDiverse, string tipo_filtro_codice, string tipo_filtro_descrizione)
            {
                OrdiniArticoli();
            }

            /// <summary>
            /// Sorts the current rows by description into a new list.
            /// </summary>
            private void OrdiniArticoli()
            {
                canvasFilter = canvasFilter.OrderBy(ob => ob.Descrizione).ToList();
            }

        }

        /// <summary>
        /// Who opened the screen. It is read from the CHIAMANTE intent extra after upper-casing, so
        /// it must match a member name. It is saved under "mChiamante" in OnStop and restored in
        /// OnCreate after a memory reload. Only DOCUMENTO lets clicks open bundle forms and shows
        /// the totals panel.
        /// </summary>
        public enum CHIAMANTE
        {
            DOCUMENTO = 0,
            ALTRO = 1,
            STAMPE = 2
        }
 

        #region Attributi
        /// <summary>
        /// Set by OnScrollStateChanged and copied into the adapter's static flag, which GetView
        /// reads.
        /// </summary>
        public bool mBusy =false;

        private SearchView mSearchArticoli;
        private String EtichettaMarginalita = "";

        private ListView mListViewCanvas;
        /// <summary>
        /// Replaced by RefreshList after a memory reload, so code that uses the adapter must read
        /// this field each time and not keep its own copy.
        /// </summary>
        private CanvasBaseItemListAdapter listAdapterCanvas;

        /// <summary>
        /// The bundle last picked in the list. The context-menu handlers and VerificaCanvasUguali
        /// act on it, so it must be set before the menu opens.
        /// </summary>
        private STDT_Canvas canvas = new STDT_Canvas();
        private FragmentTransaction ftArticoli = null;
        /// <summary>
        /// Link values of the selected bundle's rows in the document. VerificaCanvasUguali fills
        /// it, and EliminaCanvas deletes the rows with these values, so the confirm dialog depends
        /// on that order.
        /// </summary>
        private List<int> LegamiCanvas = new List<int>();

        /// <summary>
        /// Static, so it survives across instances. OnCreate resets it to -1 on every start.
        /// </summary>
        private static int mCurPosition = -1;
        private static bool GestioneCarrello = true;

        private CHIAMANTE mChiamante;

        /// <summary>
        /// Request codes passed to StartActivityForResult. CANVAS is used for new, edit and copy
        /// forms, and CANVAS_MODIFICA_SCELTA when the user must choose among differing entries.
        /// </summary>
        private const int DETTAGLIO_ARTICOLI = 0;
        private const int CANVAS = 1;
        private const int CANVAS_MODIFICA_SCELTA = 2;

        /// <summary>
        /// Context-menu item ids. They are a separate set of numbers from the request codes above,
        /// so NUOVO and CANVAS both being 1 does not clash.
        /// </summary>
        private const int NUOVO = 1;
        private const int MODIFICA = 2;
        private const int COPIA = 3;
        private const int ELIMINA = 4;

        /// <summary>
        /// Static, and also stored in the user's configuration file through Configurazioni. It
        /// decides whether the totals panel is shown and whether the calculator menu item is
        /// visible.
        /// </summary>
        private static bool TotaliVisibili = false;
        /// <summary>
        /// Decimal counts from the configuration, read in OnCreate. The nested adapter reads them
        /// too, so they must be loaded before it is constructed.
        /// </summary>
        private static Int32 NumeroDecimali;
        private static Int32 NumeroDecimaliQta;
        private static Int32 NumeroDecimaliPrezzi;
        private static Int32 NumeroDecimaliSconti;
        /// <summary>
        /// When true, the payments button is hidden and its click does nothing.
        /// </summary>
        public bool DisableIncassoSuDocumento = false;

        /// <summary>
        /// An article code from the CODICE_ARTICOLO extra, or empty. The adapter constructor reads
        /// it to list only bundles that contain that article.
        /// </summary>
        public string FiltroPerCodiceArticolo;

        /// <summary>
        /// Whether rows show bundle images. It is read from the configuration in OnCreate and
        /// passed to each new adapter, including the one RefreshList builds.
        /// </summary>
        bool ListeImmagini;

        /// <summary>
        /// The result of Memory.LoadData in OnCreate. When true, the caller is read back from
        /// preferences and OnResume rebuilds the list once the data has loaded.
        /// </summary>
        bool AppLoadMemory = false;
        #endregion

        #region Funzioni Activity
        /// <summary>
        /// The order matters here: the decimal settings and FiltroPerCodiceArticolo are set before
        /// the adapter is created, because its constructor and GetView read them. The theme is
        /// applied before SetContentView so the layout is inflated with it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            mCurPosition = -1;

            base.OnCreate(bundle);

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // LoadData reports whether data had to be loaded again. Its result decides below
            // whether the caller comes from preferences, and later whether OnResume refreshes the
            // list.
            AppLoadMemory = Memory.LoadData(prefs, this, true, true);


            // The screen is locked to the orientation and rotation stored in ApplicationStatic.
            // Rotation180 in portrait selects ReversePortrait, and Rotation270 in landscape
            // selects ReverseLandscape.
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

            if (AppLoadMemory)
            {
                // The saved caller is used only after a memory reload, with ALTRO as the default.
                // A CHIAMANTE intent extra read later replaces it.
                mChiamante = (CHIAMANTE)Enum.Parse(typeof(CHIAMANTE), prefs.GetString("mChiamante", "ALTRO"));
            }
            // The panel setting is read only on a fresh start or a reload. Otherwise the static
            // value that the panel's buttons last set is kept.
            if (bundle == null || AppLoadMemory)
            {
                TotaliVisibili = Configurazioni.getTotaliVisibiliCanvas(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            }

            // Each of these settings is read from the configuration list and the user's
            // configuration file on every creation.
            NumeroDecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliSconti = Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            EtichettaMarginalita = Configurazioni.getEtichettaRicaricoMargine(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            DisableIncassoSuDocumento = Configurazioni.getDisableIncassoSuDocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // On a re-creation, PublicData.SetTheme reads the values that OnSaveInstanceState
            // stored.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }

            this.SetTheme(PublicData.mThemeId);

            // Create your application here
            SetContentView(Resource.Layout.ac_canvas_main);

            ActionBar actionBar = this.ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);
            
            // Enum.Parse throws for a name that is not a CHIAMANTE member, so the extra must be
            // one of DOCUMENTO, ALTRO or STAMPE in any case.
            if (Intent.GetStringExtra("CHIAMANTE") != null)
            {
                mChiamante = (CHIAMANTE)Enum.Parse(typeof(CHIAMANTE), Intent.GetStringExtra("CHIAMANTE").ToString().ToUpper());
            }

            // Reset on every creation so a code from an earlier intent does not carry over when
            // the extra is absent.
            FiltroPerCodiceArticolo = "";
            if (Intent.GetStringExtra("CODICE_ARTICOLO") != null)
            {
                FiltroPerCodiceArticolo = Intent.GetStringExtra("CODICE_ARTICOLO").ToString();
            }

            // Sorts the shared price-list data before the list is built.
            CaricaListiniEvoluti();

            mListViewCanvas = FindViewById<ListView>(Resource.Id.listview_itembase_search_canvas);
            ListeImmagini = Configurazioni.getListeImmaginiCanvas(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // The article-code filter and the group and date tests run here, once.
            listAdapterCanvas = new CanvasBaseItemListAdapter(this, this, ListeImmagini, mChiamante);

            mListViewCanvas.Adapter = listAdapterCanvas;
            mListViewCanvas.SetOnScrollListener(this);
            mListViewCanvas.TextFilterEnabled = true;
            mListViewCanvas.ChoiceMode = ChoiceMode.Single;
            mListViewCanvas.CacheColorHint = Color.Transparent;
            mListViewCanvas.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);

            // TOT is the count before any search and Filtro the count shown now. Both are equal at
            // this point.
            actionBar.Subtitle = "TOT: " + listAdapterCanvas.TotalCountInit.ToString() + " - Filtro:" + listAdapterCanvas.Count.ToString();

            // Create context menu for each item in ListView
            this.RegisterForContextMenu(mListViewCanvas);

            #region Impostazione di SearchView
            // get reference to SearchView for Articoli
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                // On devices other than TABLET10 the SearchView is part of the layout. On TABLET10
                // it is the action view of a menu item, set up in OnCreateOptionsMenu.
                mSearchArticoli = this.FindViewById<SearchView>(Resource.Id.search_canvas);
                // setup SearchView
                SetupSearchView();
            }
            #endregion
            // The totals panel may be missing from the layout in use, in which case none of its
            // buttons are wired.
            ScrollView scrl = (ScrollView)FindViewById(Resource.Id.scrl_calcolatrice);
            if (scrl != null)
            {
                // Totals are filled and the buttons wired only for a document caller, and the
                // panel's visibility then follows TotaliVisibili.
                if (mChiamante == CHIAMANTE.DOCUMENTO)
                {
                    CaricaTotaliDocumento();
                    if (!TotaliVisibili)
                    {
                        scrl.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        scrl.Visibility = ViewStates.Visible;
                    }

                    // The button's visibility is set by ImpostaEnableDisableImpostaPagamento,
                    // whose rules the click handler checks again.
                    Button btnImpostaPagamenti = (Button)FindViewById(Resource.Id.btnImpostaPagamenti);
                    btnImpostaPagamenti.Click += new EventHandler(btnImpostaPagamenti_Click);
                    ImpostaEnableDisableImpostaPagamento();

                    // The button to recalculate discount tiers is shown, and given a handler, only
                    // when the configuration enables reassigning discounts.
                    bool riassegnaSconti = Configurazioni.getChkRiassegnaSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                    Button btnRicalcolaSconti = (Button)FindViewById(Resource.Id.btnRicalcolaSconti);

                    if (riassegnaSconti)
                    {
                        btnRicalcolaSconti.Visibility = ViewStates.Visible;
                        btnRicalcolaSconti.Click += new EventHandler(btnRicalcolaSconti_Click);
                    }
                    else
                    {
                        btnRicalcolaSconti.Visibility = ViewStates.Gone;
                    }

                    // Closing the panel also stores TotaliVisibili as false, so it stays closed on
                    // later visits.
                    ImageView btnclose_calcolatrice = (ImageView)FindViewById(Resource.Id.btnclose_calcolatrice);
                    btnclose_calcolatrice.Click += new EventHandler(close_calcolatrice_Click);

                }
                else
                {
                    // Other callers never see document totals.
                    scrl.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Shows the payments button unless the document is a pre-document, payments on documents
        /// are disabled, or an automatic-collection rule applies. The result is true when the
        /// document's payment code is in PagamentiIncassoAutomatico, or its document code is in
        /// DocumentiIncassoAutomatico. For a document that is not a pre-document,
        /// AssegnaPagamentoAutomatico runs first so the payment code is current before these
        /// checks.
        /// </summary>
        private bool ImpostaEnableDisableImpostaPagamento()
        {
            bool pagamento_incasso_automatico = false;
            if (PublicData.Documento != null)
            {
                if (!PublicData.Documento.predocumento)
                {
                    PublicData.Documento.AssegnaPagamentoAutomatico();
                }
            }

            if (PublicData.Documento != null && PublicData.Documento.PagamentiIncassoAutomatico != null && PublicData.Documento.PagamentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodicePagamento))
                {
                    pagamento_incasso_automatico = true;
                }
            }
            if (PublicData.Documento != null && PublicData.Documento.PagamentiIncassoAutomatico != null && PublicData.Documento.DocumentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodiceDocumento))
                {
                    pagamento_incasso_automatico = true;
                }
            }

            // The button starts visible and each rule below can only hide it, so any one matching
            // rule is enough to hide it.
            Button btnImpostaPagamenti = (Button)FindViewById(Resource.Id.btnImpostaPagamenti);
            btnImpostaPagamenti.Visibility = ViewStates.Visible;
            if (PublicData.Documento != null && PublicData.Documento.predocumento)
            {
                btnImpostaPagamenti.Visibility = ViewStates.Gone;
            }
            if (PublicData.Documento != null && DisableIncassoSuDocumento)
            {
                btnImpostaPagamenti.Visibility = ViewStates.Gone;
            }
            if (PublicData.Documento != null && pagamento_incasso_automatico)
            {
                btnImpostaPagamenti.Visibility = ViewStates.Gone;
            }
            return pagamento_incasso_automatico;
        }


        
        /// <summary>
        /// The base class is told about every configuration change. Keyboard changes are handled
        /// here without recreating, as declared
        /// in the Activity attribute.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Only the base handling runs, so views and fields are kept as they are after a
            // rotation.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Applies end-of-document discount tiers to PublicData.Documento, which is passed by ref.
        /// It then lists the rows changed in a table dialog, or shows a notice when none were
        /// changed, and reloads the totals.
        /// </summary>
        void btnRicalcolaSconti_Click(object sender, EventArgs e)
        {
            try
            {
                List<MeldaVia.ReturnScontiScaglione> righe_aggiornate = MeldaVia.Func_Generiche.SetScontiFineDoc(ref PublicData.Documento, PublicData.List_RiassegnaSconti, PublicData.List_Config);
                if (righe_aggiornate.Count > 0)
                {
                    TableLayout table = PublicData.SetTabellaScaglioniSconti(righe_aggiornate,this);

                    FragmentTransaction FT_MSG_DIALOG = FragmentManager.BeginTransaction();

                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", FT_MSG_DIALOG, null, null, "OK", "", table);
                }
                else
                {
                    string ss = "Non sono stati trovati scaglioni di sconti da applicare!";
                    FragmentTransaction FT_MSG_DIALOG = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(ss, FT_MSG_DIALOG, AlertMessage.TipoAlert.Avviso);
                }
                // The totals are reloaded in both cases because the call can change the document.
                // On an exception they are not reloaded, and the error message is shown.
                CaricaTotaliDocumento();
            }
            catch (Exception esH1)
            {
                string ss = "Errore durante il ricalcolo degli scaglioni sconti :" + "\r\n" + esH1.Message;
                FragmentTransaction FT_MSG_DIALOG = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ss, FT_MSG_DIALOG, AlertMessage.TipoAlert.Errore);
                return;
            }
        }

        /// <summary>
        /// Sorts the shared PublicData.List_ListEvol by Pt1a through Pt6a, in that order of keys.
        /// It is static and replaces the shared list, so every screen that reads it sees the new
        /// order.
        /// </summary>
        private static void CaricaListiniEvoluti()
        {
            PublicData.List_ListEvol =
                (from f in PublicData.List_ListEvol
                 orderby f.Pt1a, f.Pt2a, f.Pt3a, f.Pt4a, f.Pt5a, f.Pt6a
                 select f)
                .ToList<STDT_ListEvol>();
        }

        /// <summary>
        /// Method for receiving state of ListView during scrolling
        /// </summary>
        /// <param name="view"></param>
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
        }

        /// <summary>
        /// Method for receiving change of Status
        /// </summary>
        /// <param name="view"></param>
        /// <param name="scrollState"></param>
        public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            // Fling and TouchScroll mark the list as busy, and Idle clears the flag.
            switch (scrollState)
            {
                case ScrollState.Fling:
                    mBusy = true;
                    break;
                case ScrollState.Idle:
                    mBusy = false;
                    break;
                case ScrollState.TouchScroll:
                    mBusy = true;
                    break;
            }
            // The adapter reads a static copy of the flag in GetView.
            CanvasBaseItemListAdapter.mBusy = mBusy;
            // Redrawing the visible rows when scrolling stops lets GetView load the images it
            // skipped while busy.
            listAdapterCanvas.NotifyDataSetChanged();
        }

        /// <summary>
        /// Hides the totals panel and stores that choice in the configuration. It makes the
        /// calculator item visible again so the panel can be reopened. MyMenu must already be set
        /// by OnCreateOptionsMenu.
        /// </summary>
        void close_calcolatrice_Click(object sender, EventArgs e)
        {
            ScrollView scrl = (ScrollView)FindViewById(Resource.Id.scrl_calcolatrice);
            scrl.Visibility = ViewStates.Gone;
            TotaliVisibili = false;
            Configurazioni.setTotaliVisibiliCanvas(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), TotaliVisibili);
            MyMenu.GetItem(1).SetVisible(true);
        }

        /// <summary>
        /// Copies the figures of PublicData.Documento into the panel, formatted with
        /// NumeroDecimali. It also re-checks the payments button first. Any exception, such as a
        /// missing view or document, is caught and shown as an error, and fields already filled
        /// keep their new values.
        /// </summary>
        private void CaricaTotaliDocumento()
        {
            try
            {
                ImpostaEnableDisableImpostaPagamento();
                // imposto etichetta marginalita
                TextView labelmarginalita = FindViewById<TextView>(Resource.Id.textview_Marginalita);
                labelmarginalita.Text = EtichettaMarginalita;
                string fmt = Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(NumeroDecimali);

                EditText EsposizioneCliente = (EditText)FindViewById(Resource.Id.edEsposizione);
                EsposizioneCliente.Text = String.Format(fmt, PublicData.Documento.Esposizione);

                EditText edTotDocCalkt = (EditText)FindViewById(Resource.Id.edTotDocCalkt);
                edTotDocCalkt.Text = String.Format(fmt, PublicData.Documento.TotaleDocumento);

                TextView labelacconto = (TextView)FindViewById(Resource.Id.textview_Acconto);
                labelacconto.Text = String.Format(fmt, PublicData.Documento.Acconto);

                EditText edTotDisponibile = (EditText)FindViewById(Resource.Id.edTotDisponibile);
                edTotDisponibile.Text = String.Format(fmt, PublicData.Documento.Disponibile);
                // A negative available amount is shown in red and any other in white, so the
                // colour is reset when the value recovers.
                if (PublicData.Documento.Disponibile < 0)
                {
                    edTotDisponibile.SetTextColor(Android.Graphics.Color.Red);
                }
                else
                {
                    edTotDisponibile.SetTextColor(Android.Graphics.Color.White);
                }

                EditText edLimiteDiFido = (EditText)FindViewById(Resource.Id.edLimiteDiFido);
                decimal limitefido = PublicData.Documento.STDT_Intestazione.ImportoFidoMassimo;
                // With the statement kept per destination, the credit limit comes from the
                // destination, not from the header customer.
                if (PublicData.Documento.EstrattoContoPerDestinazione)
                {
                    limitefido = PublicData.Documento.STDT_Destinazione.ImportoFidoMassimo;
                }
                edLimiteDiFido.Text = String.Format(fmt, limitefido);

                EditText edRicaricoMargine = (EditText)FindViewById(Resource.Id.edRicaricoMargine);
                // The configuration chooses the margin shown: the total amount, the percentage, or
                // both, as the total followed by the percentage and "%" in parentheses.
                switch (Configurazioni.getTotaliCalcolatriceTipoMargine(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
                {
                    case Configurazioni.CalcolatriceTipoMargine.TOTALE:
                        edRicaricoMargine.Text = String.Format(fmt, PublicData.Documento.TotaleMarginalita);
                        break;
                    case Configurazioni.CalcolatriceTipoMargine.PERCENTUALE:
                        edRicaricoMargine.Text = String.Format(fmt, PublicData.Documento.PercentualeMarginalita);
                        break;
                    case Configurazioni.CalcolatriceTipoMargine.ENTRAMBI:
                        edRicaricoMargine.Text = String.Format(fmt, PublicData.Documento.TotaleMarginalita) + "(" + String.Format(fmt, PublicData.Documento.PercentualeMarginalita) + "%)";
                        break;
                }

                EditText edTotOmaggiContributo = (EditText)FindViewById(Resource.Id.edTotOmaggiContributo);
                // Free goods are shown as taxable amount plus tax.
                edTotOmaggiContributo.Text = String.Format(fmt, PublicData.Documento.TotaleOmaggioImponibile + PublicData.Documento.TotaleOmaggioImposta);

                EditText edNettoAPagare = (EditText)FindViewById(Resource.Id.edNettoAPagare);
                edNettoAPagare.Text = String.Format(fmt, PublicData.Documento.NettoAPagare);

                EditText edTotDocCalkt1 = (EditText)FindViewById(Resource.Id.edTotDocCalkt1);
                edTotDocCalkt1.Text = String.Format(fmt, PublicData.Documento.TotaleImponibile);

                EditText edTotDocCalkt2 = (EditText)FindViewById(Resource.Id.edTotDocCalkt2); //tot.contr.escludendo gli omaggi
                edTotDocCalkt2.Text = String.Format(fmt, PublicData.Documento.TotaleImponibileEclusoOmaggi);

                EditText edTotDocCalkt3 = (EditText)FindViewById(Resource.Id.edTotDocCalkt3);
                edTotDocCalkt3.Text = String.Format(fmt, PublicData.Documento.TotaleImposta);

                EditText edTotDocCalkt4 = (EditText)FindViewById(Resource.Id.edTotDocCalkt4);
                edTotDocCalkt4.Text = String.Format(fmt, PublicData.Documento.TotaleQuantita);

                EditText edTotDocCalkt5 = (EditText)FindViewById(Resource.Id.edTotDocCalkt5);
                edTotDocCalkt5.Text = String.Format(fmt, PublicData.Documento.TotaleQuantitaScaricate);

                EditText edTotDocCalkt6 = (EditText)FindViewById(Resource.Id.edTotDocCalkt6);
                edTotDocCalkt6.Text = String.Format(fmt, PublicData.Documento.TotaleQuantitaCaricate);

                EditText edTotDocCalkt7 = (EditText)FindViewById(Resource.Id.edTotDocCalkt7);
                // Counts use "{0:0,0}", which adds group separators and pads to at least two
                // digits, so 7 rows show as "07".
                edTotDocCalkt7.Text = String.Format("{0:0,0}", PublicData.Documento.NumeroRigheDocumento);

                EditText edTotDocCalkt8 = (EditText)FindViewById(Resource.Id.edTotDocCalkt8);
                edTotDocCalkt8.Text = String.Format(fmt, PublicData.Documento.TotaleValorePeso);

                EditText edTotDocCalkt9 = (EditText)FindViewById(Resource.Id.edTotDocCalkt9);
                edTotDocCalkt9.Text = String.Format(fmt, PublicData.Documento.TotaleVolumePeso);

                EditText edTotDocCalkt10 = (EditText)FindViewById(Resource.Id.edTotDocCalkt10);
                edTotDocCalkt10.Text = String.Format("{0:0,0}", PublicData.Documento.NumeroReferenzeDocumento);

            }
            catch (Exception ex)
            {
                string Write_Msg = "Errore durante il caricamento dei totali del documento:" + "\r\n" + ex.Message;

                FragmentTransaction FT_MSG_DIALOG = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(Write_Msg, FT_MSG_DIALOG, AlertMessage.TipoAlert.Errore);
                return;
            }
        }

        /// <summary>
        /// Checks the same rules as ImpostaEnableDisableImpostaPagamento again, so a click does
        /// nothing when collection is disabled or automatic. Otherwise it opens the payment dialog,
        /// and the totals are reloaded when the dialog closes.
        /// </summary>
        void btnImpostaPagamenti_Click(object sender, EventArgs e)
        {
            if (DisableIncassoSuDocumento)
            {
                return;
            }
            if (PublicData.Documento != null && PublicData.Documento.PagamentiIncassoAutomatico != null && PublicData.Documento.PagamentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodicePagamento))
                {
                    return; //esco dalla funzione perchè c'è un pagamento con flag [Incasso Automatico] e non deve essere variato
                }
            }
            if (PublicData.Documento != null && PublicData.Documento.PagamentiIncassoAutomatico != null && PublicData.Documento.DocumentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodiceDocumento))
                {
                    return; //esco dalla funzione perchè c'è un documento con flag [Incasso Automatico] e non deve essere variato
                }
            }
            FragmentTransaction ftSelect = FragmentManager.BeginTransaction();
            InputDocumentoImpostaPagamento.ShowDialogInput(this, ftSelect, new EventHandler(CloseDialogImpostaPagamento));
        }

        private void CloseDialogImpostaPagamento(object sender, EventArgs e)
        {
            CaricaTotaliDocumento();
        }

        /// <summary>
        /// A fresh STDT_Canvas is assigned before the checks, so the selection is replaced even
        /// when the click leads nowhere. A position of -1 unchecks the first row.
        /// </summary>
        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            canvas = new STDT_Canvas();

            if (e.Position != -1)
            {
                mListViewCanvas.SetItemChecked(e.Position, true);
            }
            else
            {
                mListViewCanvas.SetItemChecked(0, false);
            }

            mCurPosition = e.Position;

            if (mCurPosition >= 0)
            {
                // Only a document caller opens bundle forms. Other callers just mark the row.
                if (mChiamante == CHIAMANTE.DOCUMENTO)
                {
                    canvas = listAdapterCanvas.GetItemAtPosition(mCurPosition);
                    ApriFormCanvas();
                }
            }
        }

        /// <summary>
        /// A bundle with no rows in the document goes straight to a new entry. Otherwise the
        /// context menu asks whether to add another, edit, copy or delete.
        /// </summary>
        private void ApriFormCanvas()
        {
            // The links are cleared here and filled again by VerificaCanvasUguali when the menu
            // choice needs them.
            LegamiCanvas = new List<int>();
            if (PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceCanvas == canvas.CODICE).Count() == 0)
            {
                ApriFormCanvasNuovo();
            }
            else
            {
                mListViewCanvas.ShowContextMenu();
            }
        }

        /// <summary>
        /// Opens the entry form in NUOVO mode for the selected bundle's code.
        /// </summary>
        private void ApriFormCanvasNuovo()
        {
            Intent dialogCanvasInput = new Intent(this, typeof(ac_CanvasOrdineInput));
            dialogCanvasInput.PutExtra("CANVAS", canvas.CODICE);
            dialogCanvasInput.PutExtra("MODALITA_CANVAS", "NUOVO");

            StartActivityForResult(dialogCanvasInput, CANVAS);
        }

        /// <summary>
        /// The link values are turned into one string by PublicData.getLegamiCanvasUpdate and sent
        /// as LEGAMICANVAS_UPDATE. Only MODIFICA and COPIA set a mode; any other value sends no
        /// MODALITA_CANVAS extra.
        /// </summary>
        private void ApriFormCanvasModifica(STDT_Canvas canvas, List<int> LegamiCanvasUpdate, int modalita)
        {
            string legamicanvasupdate = PublicData.getLegamiCanvasUpdate(LegamiCanvasUpdate);

            Intent dialogCanvasInput = new Intent(this, typeof(ac_CanvasOrdineInput));
            dialogCanvasInput.PutExtra("CANVAS", canvas.CODICE);
            switch (modalita)
            {
                case MODIFICA:
                    dialogCanvasInput.PutExtra("MODALITA_CANVAS", "MODIFICA");
                    break;
                case COPIA:
                    dialogCanvasInput.PutExtra("MODALITA_CANVAS", "COPIA");
                    break;
            }
            dialogCanvasInput.PutExtra("LEGAMICANVAS_UPDATE", legamicanvasupdate);

            StartActivityForResult(dialogCanvasInput, CANVAS);
        }

        /// <summary>
        /// Results are not read here. When the activity was stopped behind the form, OnRestart
        /// refreshes the totals and rows for a document caller.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        #region context menu
        /// <summary>
        /// Every menu item id is one of the NUOVO to ELIMINA constants that OnContextItemSelected
        /// switches on.
        /// </summary>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            menu.SetHeaderTitle("Seleziona operazione");

            menu.Add(0, NUOVO, 0, "NUOVO");
            menu.Add(0, MODIFICA, 0, "MODIFICA");
            menu.Add(0, COPIA, 0, "COPIA");
            menu.Add(0, ELIMINA, 0, "ELIMINA");
        }

        /// <summary>
        /// Every selection returns true, so the event is treated as handled even for an unknown id.
        /// </summary>
        public override bool OnContextItemSelected(IMenuItem menuItem)
        {
            switch (menuItem.ItemId)
            {
                case NUOVO:
                    ApriFormCanvasNuovo();
                    break;

                case MODIFICA:
                    VerificaCanvasUguali(MODIFICA);
                    break;

                case COPIA:
                    VerificaCanvasUguali(COPIA);
                    break;

                case ELIMINA:
                    VerificaCanvasUguali(ELIMINA);

                    break;
            }
            return true;
        }



        /// <summary>
        /// Collects the selected bundle's links in the document and asks CheckCanvasUguali whether
        /// its entries are alike. When they are, delete asks for confirmation and edit or copy
        /// opens the form for all links at once. When they are not, ac_CanvasOrdine opens with the
        /// chosen mode so the user can choose an entry, under request code CANVAS_MODIFICA_SCELTA.
        /// </summary>
        private void VerificaCanvasUguali(int modalita)
        {
            LegamiCanvas = Func_Generiche.GetLegamicanvasDocumento(PublicData.Documento, canvas.CODICE);
            bool verificaCanvasUguali = Func_Generiche.CheckCanvasUguali(PublicData.Documento, canvas.CODICE, LegamiCanvas, PublicData.List_CanvasElemento);
            if (verificaCanvasUguali)
            {
                if (modalita == ELIMINA)
                {
                    RichiestaConfermaEliminaCanvas();
                }
                else
                {
                    ApriFormCanvasModifica(canvas, LegamiCanvas, modalita);
                }
            }
            else
            {
                string legamicanvasupdate = PublicData.getLegamiCanvasUpdate(LegamiCanvas);

                Intent dialogCanvasInput = new Intent(this, typeof(ac_CanvasOrdine));
                dialogCanvasInput.PutExtra("CANVAS", canvas.CODICE);
                switch (modalita)
                {
                    case MODIFICA:
                        dialogCanvasInput.PutExtra("MODALITA_CANVAS", "MODIFICA");
                        break;
                    case COPIA:
                        dialogCanvasInput.PutExtra("MODALITA_CANVAS", "COPIA");
                        break;
                    case ELIMINA:
                        dialogCanvasInput.PutExtra("MODALITA_CANVAS", "ELIMINA");
                        break;
                }
                StartActivityForResult(dialogCanvasInput, CANVAS_MODIFICA_SCELTA);
            }
        }

        /// <summary>
        /// EliminaCanvas is attached as the dialog's click handler. It uses LegamiCanvas as
        /// VerificaCanvasUguali left it.
        /// </summary>
        private void RichiestaConfermaEliminaCanvas()
        {
            FragmentTransaction ftSelect = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog("Sei sicuro di voler eliminare dall'ordine il canvas selezionato?", ftSelect, AlertMessage.TipoAlert.Conferma, new EventHandler<DialogClickEventArgs>(EliminaCanvas));

        }

        /// <summary>
        /// Removes every document row whose LegameCanvas is in LegamiCanvas, which deletes all uses
        /// of the selected bundle. It then refreshes the totals and rows and saves the temporary
        /// document. If any step throws, the error is shown, and rows already removed stay removed.
        /// </summary>
        private void EliminaCanvas(object s, DialogClickEventArgs e)
        {
            try
            {
                foreach (int legame in LegamiCanvas)
                {
                    PublicData.Documento.STDT_Docrig.RemoveAll(ra => ra.LegameCanvas == legame);
                }

                CloseDialog(null, null);

                DocumentoTemporaneo.SaveDocumentoTemp(this);
            }
            catch (Exception esE1)
            {
                string ss = "Errore durante l'eliminazione del canvas selezionato: " + esE1.Message;

                FragmentTransaction FT_MSG_DIALOG = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ss, FT_MSG_DIALOG, AlertMessage.TipoAlert.Errore);

                return;
            }
        }

        #endregion

        #region CloseDialog
        /// <summary>
        /// Reloads the totals and redraws the rows, which recomputes each bundle's count and value
        /// from the document. It clears the adapter's cart flag. OnRestart and EliminaCanvas call
        /// it with null arguments.
        /// </summary>
        public void CloseDialog(object sender, EventArgs e)
        {
            CaricaTotaliDocumento();
            listAdapterCanvas.NotifyDataSetChanged();
            listAdapterCanvas.InCarrello = false;
        }
        #endregion
        #endregion

        #region Query Search Text Listener
        /// <summary>
        /// Makes each text change call back into OnQueryTextChange. Submit is off because filtering
        /// happens as the user types. Outside TABLET10 the view starts hidden, and the search menu
        /// item shows it.
        /// </summary>
        private void SetupSearchView()
        {
            mSearchArticoli.SetIconifiedByDefault(true);
            mSearchArticoli.SetOnQueryTextListener(this);
            mSearchArticoli.SubmitButtonEnabled = false;
            mSearchArticoli.SetQueryHint("Cerca Articolo");
            mSearchArticoli.SetOnCloseListener(this);

            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                mSearchArticoli.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Returning false keeps the SearchView's default close behaviour. On phones the view is
        /// hidden again and the search item (index 0) comes back.
        /// </summary>
        public bool OnClose()
        {
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                mSearchArticoli.Visibility = ViewStates.Gone;
                MyMenu.GetItem(0).SetVisible(true);
            }
            return false;
        }

        /// <summary>
        /// The text goes into the ListView's text filter, and the adapter then filters on what the
        /// ListView reports. FilterList runs only when TextFilter is not null. The subtitle is
        /// updated after each change.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (TextUtils.IsEmpty(newText))
            {
                mListViewCanvas.ClearTextFilter();
            }
            else
            {
                mListViewCanvas.SetFilterText(newText.ToString());
            }
            if (mListViewCanvas.TextFilter != null)
            {
                listAdapterCanvas.FilterList(mListViewCanvas.TextFilter.ToString());
                listAdapterCanvas.NotifyDataSetChanged();
            }
            ActionBar.Subtitle = "TOT: " + listAdapterCanvas.TotalCountInit.ToString() + " - Filtro:" + listAdapterCanvas.Count.ToString();
            return true;
        }

        /// <summary>
        /// Returning false leaves the submit to the SearchView's default handling. Submit is
        /// disabled in SetupSearchView anyway.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            return false;
        }
        #endregion

        #region Menu
        /// <summary>
        /// MyMenu is kept for the handlers that show or hide item 0 (search) and item 1
        /// (calculator) later.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.M_CANVAS, menu);
            MyMenu = menu;

            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
            {
                // get reference to SearchView for Articoli
                mSearchArticoli = (SearchView)menu.FindItem(Resource.Id.menu_SearchArticoli).ActionView;

                // setup SearchView
                SetupSearchView();
            }
            return true;
        }

        /// <summary>
        /// Static, so it refers to the menu of the last instance whose options menu was created.
        /// </summary>
        public static IMenu MyMenu = null;

        /// <summary>
        /// The calculator item shows only for a document caller while the totals panel is hidden,
        /// and the panel's own close button shows it again.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            if (mChiamante == CHIAMANTE.DOCUMENTO)
            {

                if (TotaliVisibili)
                {
                    menu.GetItem(1).SetVisible(false);
                }
                else
                {
                    menu.GetItem(1).SetVisible(true);
                }

            }
            else
            {
                menu.GetItem(1).SetVisible(false);
            }


            return true;
        }

        /// <summary>
        /// Search shows and expands the SearchView and hides its menu item. Calculator shows the
        /// panel, hides its item and stores the choice. Home ends the activity with Canceled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_SearchArticoli:
                    mSearchArticoli.Visibility = ViewStates.Visible;
                    mSearchArticoli.Iconified = false;
                    MyMenu.GetItem(0).SetVisible(false);
                    return true;
                case Resource.Id.menu_Calcolatrice:
                    ScrollView scrl = (ScrollView)FindViewById(Resource.Id.scrl_calcolatrice);
                    scrl.Visibility = ViewStates.Visible;
                    item.SetVisible(false);
                    TotaliVisibili = true;
                    Configurazioni.setTotaliVisibiliCanvas(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), TotaliVisibili);
                    return true;
                case Android.Resource.Id.Home:
                    base.SetResult(Result.Canceled);
                    Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
        #endregion

        #region Abstract functions
        private void AggiungiArticolo(object sender, EventArgs e)
        {

        }

        private void AnnullaAggiungi(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the theme and label index that PublicData.SetTheme applies when OnCreate receives
        /// the bundle.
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
        #endregion

        #region Vita Activity
        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Saves the shared data and the caller name, so OnCreate can rebuild the same screen when
        /// LoadData reports a reload.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            Memory.SaveData(prefs, true, this);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString("mChiamante", mChiamante.ToString());
            editor.Commit();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Returning from a form started by this activity comes back through here, so a document
        /// caller sees the new totals and bundle counts.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            if (mChiamante == CHIAMANTE.DOCUMENTO)
            {
                CloseDialog(null, null);
            }
        }

        /// <summary>
        /// After a memory reload the list is rebuilt off the UI thread, because RefreshList waits
        /// until PublicData.OnLoadDati turns false.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (AppLoadMemory)
            {
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }
        /// <summary>
        /// Waits for data loading to finish, sorts the price-list data, and builds a new adapter,
        /// whose constructor runs the bundle selection again. Only the swap of the adapter and the
        /// subtitle run on the UI thread.
        /// </summary>
        private void RefreshList()
        {
            while (PublicData.OnLoadDati)
            {
            };
            FragmentTransaction FT_MSG_DIALOG = FragmentManager.BeginTransaction();
            try
            {
                CaricaListiniEvoluti();

                // Looks up the same listview_itembase_search_canvas used in OnCreate. If that id
                // isn't in this layout, the lookup returns null and the list isn't rebuilt.
                mListViewCanvas = FindViewById<ListView>(Resource.Id.listview_itembase_search_canvas);
                if (mListViewCanvas != null)
                {
                    listAdapterCanvas = new CanvasBaseItemListAdapter(this, this, ListeImmagini, mChiamante);
                    RunOnUiThread(() =>
                    {
                        // Clearing the adapter first makes the ListView drop the rows built by the
                        // old adapter before it takes the new one.
                        mListViewCanvas.Adapter = null;
                        mListViewCanvas.Adapter = listAdapterCanvas;
                        ActionBar.Subtitle = "TOT: " + listAdapterCanvas.TotalCountInit.ToString() + " - Filtro:" + listAdapterCanvas.Count.ToString();
                    });
                }
            }
            catch (Exception esE)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + esE.Message, FT_MSG_DIALOG, AlertMessage.TipoAlert.Errore);
            }

        }
        #endregion

    }

}
