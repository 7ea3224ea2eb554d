/*
 * Shows the canvases already placed in the current document as an expandable list. Each group is
 * one canvas with its ordered quantity and summed price, and each child is one selected article
 * with its quantity, row price and list price. OnCreate loads pricing and decimal settings into
 * static fields, reads the canvas code and mode from the intent, picks the group icon for that
 * mode and builds the nested adapter. Tapping a group icon either opens ac_CanvasOrdineInput for a
 * result (modify or copy) or asks for confirmation and removes the matching document rows
 * (delete). In both cases the list is rebuilt through Refresh. The mode, the icon and the settings
 * are static and shared with the adapter, so OnCreate must fill them before any row is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Orientation = Android.Content.Res.Orientation;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MeldaVia;
using static MeldaVia.Configurazioni;

using PELLEDEX;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using SOLLETIX;
using belvobex.Core;

using FragmentTransaction = Android.App.FragmentTransaction;
using Android.Graphics.Drawables;

namespace belvobex
{
    [Activity(Label = "@string/ac_canvas_ordine_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ac_CanvasOrdine : Activity
    {
        #region CostantiPubbliche
        /// <summary>
        /// Static so the nested adapter can read them as ac_CanvasOrdine.X without an instance.
        /// They are reloaded on every OnCreate, and until then they keep whatever a previous
        /// instance stored.
        /// </summary>
        private static int NumeroDecimali;
        private static int NumeroDecimaliQta;
        private static int NumeroDecimaliPrezzi;
        private static int NumeroDecimaliSconti;
        private static SommaScontiClientiArticoli SommaScontiCliente;
        private static Boolean ScontoListinoBase;
        private static Boolean ScontoAssegnaScontoListinoZeroOVuoto;
        private static int ListinoBasePrezzo0;
        /// <summary>
        /// Passed unchanged to GetPrezzoSconto together with the document's delivery date.
        /// </summary>
        private static VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;
        /// <summary>
        /// When true, GetChildView also accepts a frequent-article record of another customer code
        /// for which Func_Generiche.StessaIntestazione holds, not just the document's own customer.
        /// </summary>
        public static Boolean VisualizzaFrequentiIntestazione;
        #endregion

        private ExpandableListView mListViewExpandableCanvas;
        CanvasExpandableListAdapter listAdapterCanvas;

        /// <summary>
        /// Chosen from the MODALITA_CANVAS extra. It decides which icon every group shows and what
        /// tapping that icon does.
        /// </summary>
        public enum ModalitaCanvas
        {
            MODIFICA = 0,
            COPIA = 1,
            ELIMINA = 2,
        }

        /// <summary>
        /// Stays empty when the intent carries no CANVAS extra. It is passed as is to every adapter
        /// and forwarded to the input activity.
        /// </summary>
        private String CodiceCanvas = "";
        /// <summary>
        /// One drawable, set in OnCreate for the current mode and given to the icon of every group
        /// row in GetGroupView.
        /// </summary>
        public static Android.Graphics.Drawables.Drawable imageview_gruppo;

        public static ModalitaCanvas mModalitaCanvas;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Impostazione del tema
            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            // The saved bundle goes to PublicData.SetTheme before mThemeId is applied, and the
            // theme is set before SetContentView so the layout inflates with it.
            // OnSaveInstanceState writes the "theme" and "labelTheme" values into that bundle.
            this.SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.canvas_ordine);

            // Azionamento OnConfigurationChanged
            if (ApplicationStatic.Orientazione == Orientation.Portrait)
            {
                // Locks the screen to the app-wide stored orientation. Portrait becomes reverse
                // portrait only for a stored rotation of 180, and landscape becomes reverse
                // landscape only for 270; any other rotation keeps the normal variant.
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                else
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                else
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }

            #region Aggiornamento Costanti Pubbliche
            // Each setting is read from the shared PublicData.List_Config and the user's XML
            // configuration file. The adapter uses them for number formats and as inputs to
            // STDT_Docrig.GetPrezzoSconto.
            NumeroDecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            NumeroDecimaliSconti = Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            SommaScontiCliente = Configurazioni.getSommaScontiCliente(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ScontoListinoBase = Configurazioni.getScontoListinoBase(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ScontoAssegnaScontoListinoZeroOVuoto = Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            ListinoBasePrezzo0 = Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            VerificaValiditaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            VisualizzaFrequentiIntestazione = Configurazioni.getVisualizzaFrequentiIntestperDestinazione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            #endregion

            // Impostazioni Barra Principale
            ActionBar actionbar = ActionBar;
            actionbar.DisplayOptions = Android.App.ActionBarDisplayOptions.ShowHome | Android.App.ActionBarDisplayOptions.HomeAsUp | Android.App.ActionBarDisplayOptions.ShowTitle | Android.App.ActionBarDisplayOptions.UseLogo | Android.App.ActionBarDisplayOptions.ShowCustom;
            actionbar.SetDisplayShowHomeEnabled(true);

            // Recupero parametri dalla activity
            if (this.Intent.GetStringExtra("CANVAS") != null)
                CodiceCanvas = this.Intent.GetStringExtra("CANVAS").ToString();

            // Visualizzazione Icona
            mModalitaCanvas = ModalitaCanvas.MODIFICA;
            // Mode defaults to MODIFICA when the extra is absent. The value is upper-cased before
            // Enum.Parse, so "copia" matches COPIA, while a string naming no member makes
            // Enum.Parse throw.
            if (this.Intent.GetStringExtra("MODALITA_CANVAS") != null)
                mModalitaCanvas = (ModalitaCanvas)Enum.Parse(typeof(ModalitaCanvas), this.Intent.GetStringExtra("MODALITA_CANVAS").ToString().ToUpper());
            TypedArray ta = null;
            Int32 resoureceId = 0;
            switch (mModalitaCanvas)
            {
                case ModalitaCanvas.MODIFICA:
                    ta = this.Theme.ObtainStyledAttributes(new int[] { Resource.Attribute.iconModifica });
                    break;
                case ModalitaCanvas.ELIMINA:
                    ta = this.Theme.ObtainStyledAttributes(new int[] { Resource.Attribute.iconElimina });
                    break;
                case ModalitaCanvas.COPIA:
                    ta = this.Theme.ObtainStyledAttributes(new int[] { Resource.Attribute.iconCopia });
                    break;
            }
            // Index 0 because each branch asks the theme for a single attribute. The switch covers
            // all three modes, so ta is always assigned here.
            resoureceId = ta.GetResourceId(0, 0);
            imageview_gruppo = this.Resources.GetDrawable(resoureceId);

            mListViewExpandableCanvas = FindViewById<ExpandableListView>(Resource.Id.lv_canvas_ordine);
            // The activity is passed twice: as Activity for inflating views and starting the input
            // activity, and as ac_CanvasOrdine so a confirmed delete can call Refresh.
            listAdapterCanvas = new CanvasExpandableListAdapter(this, CodiceCanvas, this);
            mListViewExpandableCanvas.SetAdapter(listAdapterCanvas);

            // Expand all groups
            for (int i = 0; i < listAdapterCanvas.GroupCount; i++)
            {
                // Runs after SetAdapter because GroupCount comes from the lists the adapter loaded
                // from the document.
                mListViewExpandableCanvas.ExpandGroup(i);
            }
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            // Orientation and keyboard changes are declared in the Activity attribute, so the
            // activity is not recreated. Every change is passed to the base class.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Builds a new adapter instead of only notifying, because the adapter reads the document's
        /// canvas rows only in its constructor. A new adapter also starts with InModifica false.
        /// </summary>
        public void Refresh()
        {
            listAdapterCanvas = new CanvasExpandableListAdapter(this, CodiceCanvas, this);
            mListViewExpandableCanvas.SetAdapter(listAdapterCanvas);

            // Called on the adapter that was just attached, so the list redraws from the freshly
            // loaded data.
            listAdapterCanvas.NotifyDataSetChanged();

            // Expand all groups
            for (int i = 0; i < listAdapterCanvas.GroupCount; i++)
            {
                mListViewExpandableCanvas.ExpandGroup(i);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Request code 0 is the one modifica_Click uses. The result code is not checked, so a
            // cancelled input screen still clears the tap guard and reloads the list.
            if (requestCode == 0)
            {
                listAdapterCanvas.InModifica = false;
                this.Refresh();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            MenuInflater.Inflate(Resource.Menu.CanvasOrdineMenu, menu);
            // Static, so it holds the menu of the last instance that inflated it.
            MyMenu = menu;
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            var fg_ruolo = FragmentManager.FindFragmentById<fgRuoliformRuolo>(Resource.Id.framelayout_ruoliform_container);
            return true;
        }

        //Gestisce tutti gli eventui del menu.
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // A null item is reported as handled without further work.
            if (item == null) return true;
            var fgconfigurazioni = FragmentManager.FindFragmentById<fgConfigurazioni>(Resource.Id.framelayout_ruolicfg_container);

            int itemid = item.ItemId;

            //Gestisce il torna indietro della actionbar
            if (itemid == Android.Resource.Id.Home)
            {
                // The action bar Home/up button closes the activity. Every other item is also
                // reported as handled without any action.
                this.Finish();
                return true;
            }
            return true;
        }

        public static IMenu MyMenu;


        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                // Sets Canceled before the base class handles Back, so the calling activity
                // receives Canceled when the user leaves with the Back key.
                SetResult(Result.Canceled);
            }
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These two values are what PublicData.SetTheme receives in OnCreate when the activity
            // is recreated.
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }
        

        #region CanvasExpandableListAdapter
        /// <summary>
        /// Group positions index List_CanvasSelezionati, one entry per canvas in the document.
        /// Child positions index that entry's List_CanvasSelezionato articles.
        /// </summary>
        public class CanvasExpandableListAdapter : BaseExpandableListAdapter
        {
            private Activity context;
            private ac_CanvasOrdine canvas_ordine_activity;

            private String CodiceCanvas = "";

            private List<int> LegamiCanvas = new List<int>();
            private List<STDO_CanvasSelezionati> List_CanvasSelezionati = new List<STDO_CanvasSelezionati>();

            private JavaList<IDictionary<string, object>> groups = new JavaList<IDictionary<string, object>>();
            private JavaList<IList<IDictionary<string, object>>> children = new JavaList<IList<IDictionary<string, object>>>();

            private AnagrafeManager anagrafe_manager = new AnagrafeManager();
            private MagartManager manager_magart = new MagartManager();

            /// <summary>
            /// Tap guard. modifica_Click sets it before opening the input activity or the delete
            /// dialog. The dialog handlers, OnActivityResult or a new adapter clear it, and while
            /// it is true further icon taps are ignored.
            /// </summary>
            public bool InModifica;

            public CanvasExpandableListAdapter(Activity context, String CodiceCanvas, ac_CanvasOrdine canvas_ordine_activity)
            {
                this.context = context;
                this.CodiceCanvas = CodiceCanvas;
                this.canvas_ordine_activity = canvas_ordine_activity;

                // First collects the canvas link ids of the document rows for this canvas code.
                // Those ids, plus the global canvas and canvas-element lists, are then used to
                // build the grouped selection that drives every count and view below.
                LegamiCanvas = Func_Generiche.GetLegamicanvasDocumento(PublicData.Documento, CodiceCanvas);
                List_CanvasSelezionati = Func_Generiche.GetCanvasSelezionati(PublicData.Documento, CodiceCanvas, LegamiCanvas, PublicData.List_Canvas, PublicData.List_CanvasElemento);
            }

            #region Items
            /// <summary>
            /// Returns the position itself, boxed as a Java object. The real child data comes from
            /// GetCanvasSelezionato.
            /// </summary>
            public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
            {
                return childPosition;
            }

            public override long GetChildId(int groupPosition, int childPosition)
            {
                // Ids are just positions, so they are unique only within one group.
                return childPosition;
            }

            public STDO_CanvasSelezionato GetCanvasSelezionato(int groupPosition, int childPosition)
            {
                return List_CanvasSelezionati[groupPosition].List_CanvasSelezionato[childPosition];
            }

            public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
            {
                STDO_CanvasSelezionato item = GetCanvasSelezionato(groupPosition, childPosition);

                // Reuses the recycled row when the list provides one. Otherwise it inflates
                // without attaching (false), because the list view attaches the row itself.
                LinearLayout ll = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.canvas_ordine_listitem, parent, false)) as LinearLayout;

                TextView tvText1 = ll.FindViewById(Resource.Id.label) as TextView;
                TextView tvText2 = ll.FindViewById(Resource.Id.desc) as TextView;

                // Recupero informazioni
                MAGART magart = manager_magart.GetMagart(item.CodiceArticolo);

                // Riga 1 del listitem
                tvText1.Text = item.CodiceArticolo + " - " + magart.Descrizione;

                // Riga 2 del listitem (prezzo, sconto...)
                Decimal PrezzoU = 0;
                String PrezzoUInfo = "";
                Decimal ScontoC = 0;
                Boolean ScontoCRipartito = false;
                // The customer is looked up from the document header, so every child row prices
                // against the same customer.
                ANAGRAFE anagrafe_cliente = anagrafe_manager.GetAnagrafica(PublicData.Documento.CodiceCliente);
                Boolean AssegnaScontoEsclusivoArticolo = false;
                Boolean AssegnaScontoEsclusivoCategoriaMerceologica = false;
                Boolean AssegnaScontoEsclusivoCategoriaStatisticaArticolo = false;
                LISTINI_BASE_A_VALIDITA listino_valido = null;
                // Fills PrezzoU, PrezzoUInfo, the discount and the exclusivity flags through ref.
                // Of these outputs, only PrezzoU reaches the text below, as the list price shown
                // in brackets.
                STDT_Docrig.GetPrezzoSconto(PublicData.Documento.CodiceDocumento, magart, anagrafe_cliente, PublicData.List_Listini, PublicData.List_ListConf, PublicData.List_ListEvol, PublicData.List_Sconti, ref PrezzoU, ref PrezzoUInfo, ref ScontoC, ref ScontoCRipartito, ac_CanvasOrdine.NumeroDecimaliPrezzi, ac_CanvasOrdine.NumeroDecimaliSconti, ac_CanvasOrdine.SommaScontiCliente, ac_CanvasOrdine.ScontoListinoBase,
                    ac_CanvasOrdine.ScontoAssegnaScontoListinoZeroOVuoto, ac_CanvasOrdine.ListinoBasePrezzo0, ref AssegnaScontoEsclusivoArticolo, ref AssegnaScontoEsclusivoCategoriaMerceologica, ref AssegnaScontoEsclusivoCategoriaStatisticaArticolo, PublicData.Documento.DataConsegna, ac_CanvasOrdine.VerificaValiditaListiniPersonalizzati, ref listino_valido);
                // A matching frequent-article record replaces the computed list price with its own
                // Prezzo. Only the first match is used.
                if (ac_CanvasOrdine.VisualizzaFrequentiIntestazione)
                {
                    STDT_Frequenti item_frequente = PublicData.List_Frequenti.Where(exi => exi.CODICE_ARTICOLO == item.CodiceArticolo && (exi.CODICE_CLIENTE == PublicData.Documento.CodiceCliente || Func_Generiche.StessaIntestazione(exi.CODICE_CLIENTE, PublicData.Documento.CodiceCliente))).FirstOrDefault();
                    if (item_frequente != null && item_frequente.CODICE_ARTICOLO != null)
                        PrezzoU = item_frequente.Prezzo;
                }
                else
                {
                    STDT_Frequenti item_frequente = PublicData.List_Frequenti.Where(exi => exi.CODICE_ARTICOLO == item.CodiceArticolo && exi.CODICE_CLIENTE == PublicData.Documento.CodiceCliente).FirstOrDefault();
                    if (item_frequente != null && item_frequente.CODICE_ARTICOLO != null)
                        PrezzoU = item_frequente.Prezzo;
                }

                // The second line is built as quantity, " x ", unit of measure, element quantity,
                // then either the gift text or the row price, then the list price. For example, 2
                // × PZ 6 at a row price of 1.5 reads as "2 x PZ 6 a €1.50 (Listino €…)", with
                // decimals following the configured formats.
                tvText2.Text = String.Format(Func_Generiche.GetFormatoDecimali(ac_CanvasOrdine.NumeroDecimaliQta), item.Quantita) + " x " + magart.UnitaMisura + " " + String.Format(Func_Generiche.GetFormatoDecimaliZero(ac_CanvasOrdine.NumeroDecimaliQta), item.QuantitaElemento);
                // A Causale of "O" or "Oo" replaces the row price with the gift text. The list
                // price in brackets is appended in both cases.
                if (item.Causale == "O" || item.Causale == "Oo")
                {
                    tvText2.Text += " in OMAGGIO ";
                }
                else
                {
                    tvText2.Text += " a €" + String.Format(Func_Generiche.GetFormatoDecimali(ac_CanvasOrdine.NumeroDecimaliPrezzi), item.PrezzoUnitario);
                }
                tvText2.Text += " (Listino €" + String.Format(Func_Generiche.GetFormatoDecimali(ac_CanvasOrdine.NumeroDecimaliPrezzi), PrezzoU) + ")";

                return ll;
            }

            public override int GetChildrenCount(int groupPosition)
            {
                // Both GetChildrenCount and GetChildView index the same list, so their positions
                // always line up.
                return List_CanvasSelezionati[groupPosition].List_CanvasSelezionato.Count;
            }

            public override Java.Lang.Object GetGroup(int groupPosition)
            {
                return groupPosition;
            }

            public override Int32 GroupCount
            {
                get
                {
                    // One group per canvas selection found in the document.
                    return List_CanvasSelezionati.Count;
                }
            }

            public override long GetGroupId(int groupPosition)
            {
                return groupPosition;
            }

            public STDO_CanvasSelezionati GetLegameCanvasSelezionato(int groupPosition)
            {
                return List_CanvasSelezionati[groupPosition];
            }

            public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
            {
                STDO_CanvasSelezionati item = GetLegameCanvasSelezionato(groupPosition);

                LinearLayout ll = (convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.canvas_ordine_listitem_group, parent, false)) as LinearLayout;

                TextView tvText1 = ll.FindViewById(Resource.Id.label) as TextView;
                TextView tvText2 = ll.FindViewById(Resource.Id.desc) as TextView;
                ImageView img_gruppo = ll.FindViewById(Resource.Id.img_gruppo) as ImageView;

                // Adds each article's unit price once, without weighting by its Quantita, then
                // multiplies by the canvas count. For example, prices 2.00 and 3.50 with
                // qta_ordinata 4 give 5.50 and a total of 22.00.
                Decimal prezzo_somma = item.List_CanvasSelezionato.Sum(su => su.PrezzoUnitario);
                Decimal prezzo_totale = (prezzo_somma * item.qta_ordinata);

                tvText1.Text = "N. " + item.qta_ordinata.ToString() + " di " + item.canvas.CODICE + " - " + item.canvas.Descrizione;
                tvText2.Text = "al prezzo di €" + String.Format(Func_Generiche.GetFormatoDecimali(ac_CanvasOrdine.NumeroDecimaliPrezzi), prezzo_somma) + " per un totale di €" + String.Format(Func_Generiche.GetFormatoDecimali(ac_CanvasOrdine.NumeroDecimaliPrezzi), prezzo_totale);

                switch (mModalitaCanvas)
                {
                    case ModalitaCanvas.MODIFICA:
                        break;

                    case ModalitaCanvas.COPIA:
                        break;

                    case ModalitaCanvas.ELIMINA:
                        break;
                }

                // Every group shows the same mode icon. The Tag stores the group's first link id
                // as text, and modifica_Click uses it to find which canvas was tapped.
                img_gruppo.SetImageDrawable(imageview_gruppo);
                img_gruppo.Tag = item.primo_legame.ToString();
                img_gruppo.Click += new EventHandler(modifica_Click);

                return ll;
            }
            #endregion

            /// <summary>
            /// Filled by modifica_Click and read by EliminaCanvas after the user confirms. This
            /// field is what carries the tapped selection across the confirmation dialog.
            /// </summary>
            private List<int> LegamiCanvasUpdate = new List<int>();
            void modifica_Click(Object sender, EventArgs e)
            {
                //Prevenire altri eventi
                if (InModifica) return;
                ImageView obj = (ImageView)sender;
                if (obj != null)
                {
                    // An empty tag is ignored. InModifica is raised before any work so that
                    // repeated taps during the operation do nothing.
                    if (((string)obj.Tag).ToString().Trim().Length > 0)
                    {
                        InModifica = true;

                        int legame_canvas = Convert.ToInt32(((string)obj.Tag).ToString());
                        // Collects the link ids that Func_Generiche.GetLegamicanvasDocumentoUguali
                        // returns for the tapped link, using the canvas and canvas-element lists.
                        // These are the rows that are edited or deleted together.
                        LegamiCanvasUpdate = Func_Generiche.GetLegamicanvasDocumentoUguali(PublicData.Documento, legame_canvas, PublicData.List_Canvas, PublicData.List_CanvasElemento);

                        switch (mModalitaCanvas)
                        {
                            case ModalitaCanvas.COPIA:
                            case ModalitaCanvas.MODIFICA:
                                // Turns the collected link ids into a single string extra for the
                                // input activity.
                                String legame_uguali_effettuati = PublicData.getLegamiCanvasUpdate(LegamiCanvasUpdate);

                                Intent intent = new Intent(context, typeof(ac_CanvasOrdineInput));
                                intent.PutExtra("CANVAS", this.CodiceCanvas);
                                if (mModalitaCanvas == ModalitaCanvas.MODIFICA)
                                    intent.PutExtra("MODALITA_CANVAS", "MODIFICA");
                                if (mModalitaCanvas == ModalitaCanvas.COPIA)
                                    intent.PutExtra("MODALITA_CANVAS", "COPIA");
                                intent.PutExtra("LEGAMICANVAS_UPDATE", legame_uguali_effettuati);
                                // Started from the owning activity with request code 0, which is
                                // what OnActivityResult checks before refreshing.
                                context.StartActivityForResult(intent, 0);

                                break;

                            case ModalitaCanvas.ELIMINA:
                                // The rows are not removed yet. The confirmation dialog's handlers
                                // decide, and InModifica stays true until one of them runs.
                                RichiestaConfermaEliminaCanvas();

                                break;
                        }
                    }
                }
            }

            private void RichiestaConfermaEliminaCanvas()
            {
                FragmentTransaction trans = context.FragmentManager.BeginTransaction();
                // The confirm button is wired to EliminaCanvas, the cancel button to NonEliminaCanvas.
                AlertMessage.ShowDialog("Sei sicuro di voler eliminare dall'ordine il canvas selezionato?", trans, AlertMessage.TipoAlert.Conferma, EliminaCanvas, NonEliminaCanvas);
            }

            /// <summary>
            /// Clears the guard first, so further taps work again even if the removal fails.
            /// </summary>
            private void EliminaCanvas(Object s, DialogClickEventArgs e)
            {
                InModifica = false;

                try
                {
                    // Removes every document row whose LegameCanvas is one of the collected ids.
                    // If an exception occurs partway, rows already removed stay removed and only
                    // the error dialog follows.
                    foreach (int legame in LegamiCanvasUpdate)
                        PublicData.Documento.STDT_Docrig.RemoveAll(ra => ra.LegameCanvas == legame);

                    // Refresh runs before the temporary save, so the list reflects the removal
                    // whether or not the save succeeds.
                    canvas_ordine_activity.Refresh();
                    DocumentoTemporaneo.SaveDocumentoTemp(context);
                }
                catch (Exception ex)
                {
                    FragmentTransaction trans = context.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Errore durante l'eliminazione del canvas selezionato: " + ex.Message, trans, AlertMessage.TipoAlert.Errore, null, null);
                }
            }

            private void NonEliminaCanvas(Object s, DialogClickEventArgs e)
            {
                // Cancel leaves the document unchanged and only releases the tap guard.
                InModifica = false;
            }

            public override bool HasStableIds
            {
                get { return true; }
            }

            public override bool IsChildSelectable(int groupPosition, int childPosition)
            {
                // Every article row can be selected.
                return true;
            }
        }
        #endregion
    }
}
