/*
 * Shows customers in a ListFragment and filters them with a where clause built from the search
 * text and the filter properties. A tapped or long-pressed customer is sent to an action chosen by
 * the caller and by configuration. CaricaListaClienti creates the nested adapter, whose
 * constructor loads display settings and runs SearchList at once, so searchText and the filters
 * must be set first. Taps go through SelectPosition, which either loads the detail fragment in
 * two-pane mode or sends an action code to OpenLinkContext; context-menu items use the same codes.
 * mCurPosition links selection, menu and dispatch, and a static busy flag makes rows skip status
 * lookups while the list scrolls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

using androids = Android.Support.V4;
using androidc = Android.Support;
using System.Text.RegularExpressions;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using belvobex.Core;

namespace belvobex {
    /// <summary>
    /// The fragment is its own scroll listener so that scroll-state changes can switch the
    /// adapter's busy flag; CaricaListaClienti registers it on the ListView.
    /// </summary>
    public class fgClientiLista : ListFragment, AbsListView.IOnScrollListener   { 

        /// <summary>
        /// Row of the customer that actions work on. OpenLinkContext does nothing while it is
        /// negative, and SelectPosition, SelectCliente and OnCreateContextMenu write it.
        /// </summary>
        public int mCurPosition;
        public string[] items;
        /// <summary>
        /// True in the two-pane layout. There a tap loads the customer into the form fragment
        /// beside the list instead of opening an action, and no context menu is registered.
        /// </summary>
        public bool mDualFragments;
        /// <summary>
        /// Screen that opened the list. It picks the tap action in SelectPosition and the items of
        /// the context menu, and it is passed on to every activity that gets opened.
        /// </summary>
        public ac_ClientiView.CHIAMANTE mChiamante;
        private Context _context;
        /// <summary>
        /// Set only while SelectPosition dispatches a tap, so that OnCreateContextMenu keeps the
        /// tapped row instead of reading the row from the menu info.
        /// </summary>
        private bool mMenuDaTocco;

        private string _searchText;

        int NumeroDecimali = 0;
        private string EtichettaMarginalita = "";
        /// <summary>
        /// Tap action in single-pane mode. This default applies until getConfigurazioni reads the
        /// configured value.
        /// </summary>
        private MeldaVia.Configurazioni.ClientiVieOpenFormLink sel_cliente_small_link = MeldaVia.Configurazioni.ClientiVieOpenFormLink.SCHEDA_CLIENTE;
        public fgClientiLista()
        {
           
        }

        /// <summary>
        /// Never returns null: an unset or null value reads as an empty string, so SearchList can
        /// run its regex on it directly.
        /// </summary>
        public string searchText
        {
            get
            {
                if (_searchText == null)
                    return "";
                else
                    return _searchText;
            }
            set
            {
                _searchText = value;
            }
        }

        /// <summary>
        /// DateTime.MinValue, the default, means SearchList adds no Giro clause; any other date
        /// adds the Giro clause for that day.
        /// </summary>
        public DateTime filterGiro { set; get; }
        /// <summary>
        /// Read only when filterGiro is set. It also excludes customers whose DataUltimaVisita
        /// falls on the filterGiro date.
        /// </summary>
        public bool filterGiroEvaso { set; get; }

        /// <summary>
        /// Compared after trimming. "B" keeps only rows with StatoCF B, any other non-blank value
        /// keeps all other rows, and a blank or null value adds no clause.
        /// </summary>
        public string filterStato { set; get; }

        /// <summary>
        /// A non-blank value is trimmed, has its quotes doubled and must equal Zona exactly; null
        /// or blank adds no clause.
        /// </summary>
        public string filterZona { set; get; }

        /// <summary>
        /// A non-blank value is trimmed, has its quotes doubled and must equal Localita exactly;
        /// null or blank adds no clause.
        /// </summary>
        public string filterLocalita { set; get; }



        /// <summary>
        /// Loads configuration, sets single choice so the selected row stays checked, and registers
        /// the long-press menu only in single-pane mode. If CaricaListaClienti has not stored a
        /// context yet, getConfigurazioni returns at once and the defaults stay.
        /// </summary>
        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            getConfigurazioni();

            ListView lv = ListView;
            lv.ChoiceMode = ChoiceMode.Single;
            lv.CacheColorHint = Color.Transparent;

            if (!mDualFragments)
            {
                RegisterForContextMenu(lv);
            }
           

        }

        /// <summary>
        /// Loads the tap action and display settings from the user's configuration file into
        /// fields. It needs _context; when that is null the current values stay unchanged.
        /// </summary>
        public void getConfigurazioni()
        {
            if (this._context == null)
                return;

            NumeroDecimali = MeldaVia.Configurazioni.getNumeroDecimali(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this._context));
            EtichettaMarginalita = MeldaVia.Configurazioni.getEtichettaRicaricoMargine(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this._context));

            sel_cliente_small_link = MeldaVia.Configurazioni.getRicercaClientiSchedeSmallDisplay(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this._context));
         }


        /// <summary>
        /// Null until CaricaListaClienti runs; the selection and action paths need it to be set.
        /// </summary>
        public ClientiListAdapter AdapterClienti;

        /// <summary>
        /// In single-pane mode, an OK result carrying a "seleziona" extra runs action 9, Seleziona,
        /// on the customer at mCurPosition. The request code is not checked, so any result with
        /// that extra triggers it.
        /// </summary>
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {

            if(!this.mDualFragments)
                if (resultCode == Result.Ok && data.GetStringExtra("seleziona") != null)
                {
                    //Acquisisci il cliente
                    OpenLinkContext(9);
                }
            
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Must run before any selection, because SelectPosition, SelectCliente and OpenLinkContext
        /// use AdapterClienti. A null argument keeps the context stored earlier, and the stored
        /// context must be an Activity because of the cast. Calling it again rebuilds the adapter
        /// and reruns the query with the current searchText and filters.
        /// </summary>
        public void CaricaListaClienti(Context _context) {
            if (_context != null)
                this._context = _context;

            AdapterClienti = new ClientiListAdapter((Activity)this._context, this);
            ListAdapter = AdapterClienti;  // lista in concatenamento dall'elenco dei clienti
            // Scroll events must reach OnScrollStateChanged, or the busy flag never changes.
            ListView.SetOnScrollListener(this);
        }

        public void OnScroll(AbsListView view, int firstVisibleItem,
            int visibleItemCount, int totalItemCount)
        {

        }

        /// <summary>
        /// Idle clears the busy flag and the two moving states set it. The value is copied to the
        /// adapter's static flag, which every adapter instance shares. NotifyDataSetChanged then
        /// redraws the visible rows, so the status badges skipped during scrolling are filled in
        /// once the list stops.
        /// </summary>
        public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            switch (scrollState)
            {
                case ScrollState.Idle:
                    mBusy = false;
                    break;
                case ScrollState.Fling:
                case ScrollState.TouchScroll:
                    mBusy = true;
                    break;
            }

            ClientiListAdapter.mBusy = mBusy;

            if (AdapterClienti != null)
                AdapterClienti.NotifyDataSetChanged();
        }

        /// <summary>
        /// True while the list is being flung or dragged, as set by OnScrollStateChanged.
        /// </summary>
        public bool mBusy;


        /// <summary>
        /// Position -1 means no selection: it unchecks row 0 and, in single-pane mode, dispatches
        /// nothing. In two-pane mode SelectCliente still runs for -1, which stores -1 in
        /// mCurPosition.
        /// </summary>
        public void SelectPosition(int position)
        {

            ListView lv = ListView;

            if (position != -1)
            {
                lv.SetItemChecked(position, true);
            }
            else
            {
                lv.SetItemChecked(0, false);
            }
            
            
            if (this.mDualFragments)
            {
                SelectCliente(position);
            }
            else
            {
                // mCurPosition is set before dispatch because OpenLinkContext and the context menu
                // read the row from it.
                if (position != -1)
                {
                    mCurPosition = position;
                    mMenuDaTocco = true;
                    // When the caller is DOCUMENTO_PRE, a tap opens a PRE document (code 5)
                    // whatever tap action is configured.
                    if (this.mChiamante == ac_ClientiView.CHIAMANTE.DOCUMENTO_PRE)
                    {
                        OpenLinkContext(5);
                    }
                    else
                    {
                        // The codes passed here are the same ids the context menu uses: 10 (0x0a)
                        // opens the customer card, 3 a new document and 4 a fast document.
                        switch (sel_cliente_small_link)
                        {
                            case MeldaVia.Configurazioni.ClientiVieOpenFormLink.MENU_OPZIONI:
                                lv.ShowContextMenu();
                                break;
                            case MeldaVia.Configurazioni.ClientiVieOpenFormLink.SCHEDA_CLIENTE:
                                OpenLinkContext(10);
                                break;
                            case MeldaVia.Configurazioni.ClientiVieOpenFormLink.DOCUMENTO_NUOVO:
                                // The FREQUENTI and STAMPE menus hold only Seleziona and Scheda
                                // Cliente, so for those callers the document actions fall back to
                                // showing the menu.
                                if (this.mChiamante == ac_ClientiView.CHIAMANTE.FREQUENTI || this.mChiamante == ac_ClientiView.CHIAMANTE.STAMPE)
                                    lv.ShowContextMenu();
                                else
                                    OpenLinkContext(3);
                                break;
                            case MeldaVia.Configurazioni.ClientiVieOpenFormLink.DOCUMENTO_FAST:
                                if (this.mChiamante == ac_ClientiView.CHIAMANTE.FREQUENTI || this.mChiamante == ac_ClientiView.CHIAMANTE.STAMPE)
                                    lv.ShowContextMenu();
                                else
                                    OpenLinkContext(4);
                                break;

                        }

                    }
                    // Cleared after dispatch so that a later long press takes its row from the
                    // menu info again.
                    mMenuDaTocco = false;
                }
            }

        }





        public int GetPosition()
        {
            return mCurPosition;
        }

        /// <summary>
        /// Loads the chosen customer into the form fragment of the two-pane layout. The position
        /// must be below the filtered row count, and a null record loads an empty code.
        /// mCurPosition is stored even when the form fragment is absent. Any exception is shown in
        /// an error dialog instead of propagating.
        /// </summary>
        void SelectCliente(int position)
        {
            try
            {
                fgClientiForm details = (fgClientiForm)FragmentManager.FindFragmentById(Resource.Id.frag_clienti_form);

                if (details != null)
                {
                    if (position != -1 && position < AdapterClienti.anagrafeFilter.Count)
                    {
                        ANAGRAFE item = AdapterClienti.GetItemAtPosition(position);
                        String codiceCliente = "";
                        if (item != null)
                        {
                            codiceCliente = item.CODICE;
                        }
                        details.CaricaDati(codiceCliente);
                    }
                }
                mCurPosition = position;
            }
            catch (Exception ex)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("[SelectCliente] Errore durante la selezione del cliente->" + ex.Message, ft, AlertMessage.TipoAlert.Errore, null, null, null, "");
            }
        }


        public override void OnListItemClick(ListView l, View v, int position, long id)
        {
            this.SelectPosition(position);
        }


        /// <summary>
        /// Runs on a long press in single-pane mode, or on ShowContextMenu from SelectPosition.
        /// Item ids are the action codes OpenLinkContext switches on. Each listed document caller
        /// leaves out its own action: CLIENTI has no Seleziona, DOCUMENTO_NUOVO no Documento nuovo,
        /// DOCUMENTO_FAST no Documento fast and DOCUMENTO_PRE no PRE Documento.
        /// </summary>
        public override void OnCreateContextMenu(IContextMenu menu, View v,IContextMenuContextMenuInfo menuInfo)
        {

            AdapterView.AdapterContextMenuInfo info = (AdapterView.AdapterContextMenuInfo)menuInfo;
            // A long press supplies the pressed row in info; a menu opened by a tap keeps the row
            // SelectPosition already stored.
            if (!mMenuDaTocco && info != null)
                mCurPosition = info.Position;
              
            menu.SetHeaderTitle("Seleziona operazione su cliente");

            // Callers not listed in this switch get a menu with only the header title.
            switch (this.mChiamante)
            {
                case ac_ClientiView.CHIAMANTE.CLIENTI:
                    menu.Add(0, 0x0a, 1, "Scheda Cliente");
                    menu.Add(0, 0x03, 2, "Documento nuovo");
                    menu.Add(0, 0x04, 3, "Documento fast");
                    menu.Add(0, 0x05, 4, "PRE Documento");
                    menu.Add(0, 0x06, 5, "Estratto Conto");
                    menu.Add(0, 0x08, 6, "Modifica Cliente");
                    menu.Add(0, 0x0c, 7, "Segnalazione Cliente");
                    menu.Add(0, 0x0d, 8, "Stampa Report Carta Intestata");
                    break;
                case ac_ClientiView.CHIAMANTE.DOCUMENTO_NUOVO:
                    menu.Add(0, 0x09, 0, "Seleziona");
                    menu.Add(0, 0x0a, 1, "Scheda Cliente");
                    menu.Add(0, 0x04, 3, "Documento fast");
                    menu.Add(0, 0x05, 4, "PRE Documento");
                    menu.Add(0, 0x06, 5, "Estratto Conto");
                    menu.Add(0, 0x08, 6, "Modifica Cliente");
                    menu.Add(0, 0x0c, 7, "Segnalazione Cliente");
                    menu.Add(0, 0x0d, 8, "Stampa Report Carta Intestata");
                    break;
                case ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST:
                    menu.Add(0, 0x09, 0, "Seleziona");
                    menu.Add(0, 0x0a, 1, "Scheda Cliente");
                    menu.Add(0, 0x03, 2, "Documento nuovo");
                    menu.Add(0, 0x05, 3, "PRE Documento");
                    menu.Add(0, 0x06, 4, "Estratto Conto");
                    menu.Add(0, 0x08, 5, "Modifica Cliente");
                    menu.Add(0, 0x0c, 6, "Segnalazione Cliente");
                    menu.Add(0, 0x0d, 7, "Stampa Report Carta Intestata");
                    break;
                case ac_ClientiView.CHIAMANTE.DOCUMENTO_PRE:
                    menu.Add(0, 0x09, 0, "Seleziona");
                    menu.Add(0, 0x0a, 1, "Scheda Cliente");
                    menu.Add(0, 0x03, 2, "Documento nuovo");
                    menu.Add(0, 0x06, 3, "Estratto Conto");
                    menu.Add(0, 0x08, 4, "Modifica Cliente");
                    menu.Add(0, 0x0c, 5, "Segnalazione Cliente");
                    menu.Add(0, 0x0d, 6, "Stampa Report Carta Intestata");
                    break;
                case ac_ClientiView.CHIAMANTE.FREQUENTI:
                case ac_ClientiView.CHIAMANTE.STAMPE:
                    menu.Add(0, 0x09, 0, "Seleziona");
                    menu.Add(0, 0x0a, 1, "Scheda Cliente");
                    break;

            }
        }
        /// <summary>
        /// Runs the item's id as an action code, then returns true to mark the selection as
        /// handled.
        /// </summary>
        public override bool OnContextItemSelected(IMenuItem menuItem)
        {
            OpenLinkContext(menuItem.ItemId);

            return true;
        }

        /// <summary>
        /// Finds the customer at mCurPosition and starts the action for the given code, passing the
        /// customer code and the caller. A negative position, a lookup exception (shown as an error
        /// dialog) or a null record stops it before any action, and codes without a case do
        /// nothing.
        /// </summary>
        void OpenLinkContext(int link)
        {

            if (mCurPosition < 0)
                return;

            String item = "";
            ANAGRAFE cliente = null;
            try
            {
                // Throws when the adapter is null or the position is past the filtered list; the
                // catch turns this into a dialog.
                cliente = AdapterClienti.GetItemAtPosition(mCurPosition);
            }
            catch (Exception ex)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("Errore durante la selezione del cliente->" + ex.Message, ft, AlertMessage.TipoAlert.Errore, null, null, null, "");
                return;
            }

            if (cliente == null)
                return;

            item = cliente.CODICE;
            switch (link)
            {
                case 0x09: //Seleziona
                    ac_ClientiView.OpenActivity openActivity1 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, item, mChiamante);
                    openActivity1.Show();
                    break;
                case 0x0a://Scheda
                    // The customer card is started for a result with request code 10. Its result
                    // comes back to OnActivityResult, which may then run Seleziona.
                    var intent1 = new Intent(_context, typeof(ac_ClienteView));
                    intent1.PutExtra("cliente_select", item);
                    intent1.PutExtra("CHIAMANTE", this.mChiamante.ToString());

                    this.StartActivityForResult(intent1, 10);
                    break;

                case 0x0b://Crea nuovo cliente

                    break;
                case 0x03://Crea nuovo documento
                    ac_ClientiView.OpenActivity openActivity2 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.DOCUMENTO_NUOVO, item, mChiamante);
                    openActivity2.Show();
                    break;
                case 0x04://Crea nuovo documento fast
                    ac_ClientiView.OpenActivity openActivity3 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.DOCUMENTO_FAST, item, mChiamante);
                    openActivity3.Show();
                    break;
                case 0x05://Crea nuovo PreDocumento
                    ac_ClientiView.OpenActivity openActivity4 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.DOCUMENTO_PRE, item, mChiamante);
                    openActivity4.Show();
                    break;
                case 0x06://Estratto conto
                    ac_ClientiView.OpenActivity openActivity5 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.ESTRATTO_CONTO, item, mChiamante);
                    openActivity5.Show();
                    break;
                case 0x07:
                    break;
                case 0x08:
                    ac_ClientiView.OpenActivity openActivity6 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.MODIFICA_CLIENTE, item, mChiamante);
                    openActivity6.Show();
                    break;
                case 0x0c:
                    ac_ClientiView.OpenActivity openActivity7 = new ac_ClientiView.OpenActivity(_context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.SEGNALAZIONE_CLIENTE, item, mChiamante);
                    openActivity7.Show();
                    break;
                case 0x0d:
                    StampaCartaIntestata(item);
                    break;

            }
            

        }

        /// <summary>
        /// Only the base state is saved: mCurPosition, searchText and the filters are not written
        /// to the bundle.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }


         /// <summary>
         /// Prints the ClienteCartaIntestata report for one customer. The configured print function
         /// must exist and name a non-blank module. The module is split into a name and a
         /// customized flag, and the report matching both is taken from the report list; if none
         /// matches, the method returns without printing or notice. Output format, copies, file
         /// name, confirmation and optional mail settings are copied onto that report before
         /// EseguiStampa runs it.
         /// </summary>
         public void StampaCartaIntestata(string CodiceCliente) {
             MeldaVia.STDT_FunzioniModuliStampe item_print = MeldaVia.UtentiFunzioniModuli.getFunzioneModuloStampa(belvobex.Core.PublicData.List_FunzioniModuliStampe, "ClienteCartaIntestata");

             if (item_print != null) {
                 if (item_print.Modulo != null)
                     if (item_print.Modulo.Trim().Length > 0) {

                         //stampa l'item del report trovato
      
                         List<belvobex.Core.Report.STDO_Report> ListReports = belvobex.Core.Report.getReport();

                         String strNomeModul;
                         bool personalizzato;
                         belvobex.Core.Stampe.GetNomeModulo(item_print.Modulo, out personalizzato, out strNomeModul);

                         belvobex.Core.Report.STDO_Report rpt = ListReports.FirstOrDefault(fi => fi.CODICE == strNomeModul && fi.personalizzato == personalizzato);
                         if (rpt == null)
                             return;

                         //imposta i parametri del modulo
                         if (item_print.TipoModulo == MeldaVia.TipoGenerazioneStampa.PDF)
                         {
                             // Exactly one output format is set: PDF when the module type is PDF,
                             // text for any other type.
                             rpt.PDF = true;
                             rpt.TXT = false;
                         }
                         else
                         {
                             rpt.PDF = false;
                             rpt.TXT = true;
                         }

                         // Copies, result file name and print confirmation come straight from the
                         // print function.
                         rpt.NumeroCopie = item_print.NumeroCopie;
                         rpt.NomeFileResult = item_print.NameFileStampa;
                         rpt.RichiestaConferma = item_print.RichiestaConfermaStampa;
                         rpt.PARAMETRI.Split(',');

                         //imposto il codice cliente
                         belvobex.Core.Report.CodiceCliente = CodiceCliente;
                        
                    
                         //EMAIL
                     
                         rpt.FlagEmail = false;
                         // The mail fields are cleared first, so with FlagMail off the report has
                         // no subject, body or recipients.
                         rpt.OggettoEmail = "";
                         rpt.CorpoEmail = "";
                         rpt.Destinatari = "";
                         // With mail on, each text is copied with null turned into an empty
                         // string, so the Contains and Replace below never see null.
                         if (item_print.FlagMail)
                         {
                             rpt.FlagEmail = true;
                             rpt.OggettoEmail = (item_print.oggetto_mail == null) ? "" : item_print.oggetto_mail;
                             rpt.CorpoEmail = (item_print.corpo_mail == null) ? "" : item_print.corpo_mail;
                             rpt.Destinatari = (item_print.destinatari == null) ? "" : item_print.destinatari;
                             
                             // Every @cliente placeholder is replaced by the customer's trimmed
                             // email, or removed when the customer has none. For example,
                             // "ufficio;@cliente" becomes "ufficio;" followed by the email, or
                             // just "ufficio;".
                             if (rpt.Destinatari.Contains("@cliente"))
                             {
                                RENRIRIA.BL.Managers.AnagrafeManager anag_manager = new RENRIRIA.BL.Managers.AnagrafeManager();
                                ANAGRAFE anagrafica = anag_manager.GetAnagrafica(CodiceCliente);
                                String valore = "";
                                if (anagrafica != null)
                                    if (anagrafica.Email != null)
                                        if (anagrafica.Email.Trim().Length > 0)
                                            valore = anagrafica.Email.Trim();

                                rpt.Destinatari = rpt.Destinatari.Replace("@cliente", valore);
                             }

                         }

                         // The shared cancel flag is cleared before each print run.
                         belvobex.Core.Report.StampaAnnullata = false;

                         belvobex.Core.Report.EseguiStampa(this.Activity, rpt, false, false, false);
                     }
             }
         }

        /// <summary>
        /// Drag shadow that paints a theme drawable behind the view. The drawable is read from the
        /// AppTheme styleable at index 1, sized to the view's current width and height, and given
        /// the view as its callback; the TypedArray is recycled once the drawable is taken.
        /// OnDrawShadow draws the base shadow, then the drawable, then the view on top.
        /// </summary>
        private class MyDragShadowBuilder : Android.Views.View.DragShadowBuilder
        {
            Android.Graphics.Drawables.Drawable mShadow;

            public MyDragShadowBuilder(View v)
                : base(v)
            {
                TypedArray a = v.Context.ObtainStyledAttributes(Resource.Styleable.AppTheme);
                mShadow = a.GetDrawable(1);
                mShadow.Callback = v;
                mShadow.SetBounds(0, 0, v.Width, v.Height);
                a.Recycle();
            }

            public override void OnDrawShadow(Canvas canvas)
            {
                base.OnDrawShadow(canvas);
                mShadow.Draw(canvas);
                View.Draw(canvas);
            }
        }

        /// <summary>
        /// Adapter over the customer records that SearchList loads. Each row shows code and name,
        /// plus an optional address line, optional lock and warning badges and optional
        /// pre-document buttons, depending on flags read by setImpostazioni. Badge and button tags
        /// carry the message or customer code that the click handlers read back.
        /// </summary>
        public class ClientiListAdapter : BaseAdapter
        {
            /// <summary>
            /// Holds a row's child views so recycled rows skip FindViewById. It derives from
            /// Java.Lang.Object so that SetTag can store it.
            /// </summary>
            private class ViewHolder : Java.Lang.Object
            {
                public TextView txt_codice {set; get;}
                public TextView txt_descrizione { set; get; }
                public TextView txt_indirizzo_localita { set; get; }
                public TextView txt_stato_bloccato { set; get; }
                public TextView txt_stato_aperto { set; get; }
                public TextView txt_stato_avviso { set; get; }
                public TextView txt_stato_avviso_arancione { set; get; }
                public TextView txt_predocumento_exist_nodocumento { set; get; }
                public TextView txt_predocumento_exist_nodocumento_modifica { set; get; }
                public TextView txt_predocumento_exist_sidocumento { set; get; }
                public ImageView image_cliente { set; get; }
            }

            fgClientiLista fg_lista_clienti;
            Activity context;

            /// <summary>
            /// Static, so the value the fragment sets applies to every adapter instance. While it
            /// is true, GetView skips the lock-state and pre-document lookups.
            /// </summary>
            public static bool mBusy; //stato scorrimento ListView

            /// <summary>
            /// Rows shown by the list, in query order. Null until SearchList runs; Count treats
            /// null as zero rows.
            /// </summary>
            public List<ANAGRAFE> anagrafeFilter;

            private AnagrafeManager anagrafe_manager = new AnagrafeManager();

            /// <summary>
            /// Copy of the search text used by the last SearchList call.
            /// </summary>
            public String filter = "";

            public Boolean RicercaPerIndirizzo = false;
            public Boolean RicercaPerLocalita = false;
            public Boolean RicercaVisualizzaIndirizzo = false;
            public Boolean RicercaVisualizzaLocalita = false;
            public Boolean RicercaVisualizzaBloccato = false;
            public Boolean RicercaVisualizzaStatoPreDocumento = false;
            public Boolean RicercaVisualizzaStatoPreDocumentoDataOdierna = false;

            //Impostazioni visualizzazione
            public Boolean DisabilitaModificaPredocumento = false;
            public Boolean ListeImmaginiClienti = false;

            private MeldaVia.Configurazioni.TipoOrdinamentoClienti TipoOrdinamento;

            /// <summary>
            /// Settings load before SearchList because the query reads RicercaPerIndirizzo and
            /// TipoOrdinamento. The fragment's searchText and filters are read at this point.
            /// </summary>
            public ClientiListAdapter(Activity context,fgClientiLista fg_lista_clienti)
            {
                this.context = context;

                this.fg_lista_clienti = fg_lista_clienti;
                setImpostazioni();
                
                this.SearchList();



            }

            //Carica impostazioni visualizzazione
            public void setImpostazioni() {
                // Each setting is read from the user's configuration file. RicercaPerIndirizzo and
                // TipoOrdinamento shape the query in SearchList; the Visualizza flags,
                // DisabilitaModificaPredocumento and ListeImmaginiClienti are read by GetView.
                this.RicercaPerIndirizzo = MeldaVia.Configurazioni.getRicercaClientiIndirizzo(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));
                this.RicercaPerLocalita = MeldaVia.Configurazioni.getRicercaClientiLocalita(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));
                this.RicercaVisualizzaIndirizzo = MeldaVia.Configurazioni.getRicercaClientiVisualizzaIndirizzo(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));
                this.RicercaVisualizzaLocalita = MeldaVia.Configurazioni.getRicercaClientiVisualizzaLocalita(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));
                this.RicercaVisualizzaBloccato = MeldaVia.Configurazioni.getRicercaClientiVisualizzaBloccato(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));
                this.RicercaVisualizzaStatoPreDocumento = MeldaVia.Configurazioni.getRicercaClientiVisualizzaStatoPreDocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));
                this.RicercaVisualizzaStatoPreDocumentoDataOdierna = MeldaVia.Configurazioni.getRicercaClientiVisualizzaStatoPreDocumentoDataOdierna(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));

                this.DisabilitaModificaPredocumento = MeldaVia.Configurazioni.getDisabilitaModificaPredocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));

                this.ListeImmaginiClienti = MeldaVia.Configurazioni.getListeImmaginiClienti(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));

                this.TipoOrdinamento = MeldaVia.Configurazioni.getRicercaClientiTipoOrdinamento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this.context));

            
            }

            public override int Count
            {
                get { return this.anagrafeFilter == null ? 0 : anagrafeFilter.Count; }
            }

            /// <summary>
            /// Returns the position itself, not the record; the customer record comes from
            /// GetItemAtPosition.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Builds or refills one row. A new row inflates anagrafe_list_item8, stores its views
            /// in a ViewHolder under the layout id and wires the click handlers once; a recycled
            /// row reuses that holder, so handlers are never added twice. Visibilities are set
            /// again on each call because a recycled row carries the previous customer's state.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                String cliente_codice = this.anagrafeFilter[position].CODICE;
                ANAGRAFE cliente = this.anagrafeFilter[position];

                ClientiListAdapter.ViewHolder holder;
                if (convertView == null)
                {
                    holder = new ClientiListAdapter.ViewHolder();
                    convertView = context.LayoutInflater.Inflate(Resource.Layout.anagrafe_list_item8, parent, false);

                    holder.txt_codice = convertView.FindViewById<TextView>(Resource.Id.txt_codice);
                    holder.txt_descrizione = convertView.FindViewById<TextView>(Resource.Id.txt_descrizione);

                    holder.txt_indirizzo_localita = convertView.FindViewById<TextView>(Resource.Id.txt_indirizzo_localita);

                    holder.txt_stato_bloccato = convertView.FindViewById<TextView>(Resource.Id.txt_bloccato);
                    holder.txt_stato_aperto = convertView.FindViewById<TextView>(Resource.Id.txt_aperto);
                    holder.txt_stato_avviso = convertView.FindViewById<TextView>(Resource.Id.txt_avviso);
                    holder.txt_stato_avviso_arancione = convertView.FindViewById<TextView>(Resource.Id.txt_avviso_arancione);

                    holder.txt_predocumento_exist_nodocumento = convertView.FindViewById<TextView>(Resource.Id.txt_predocumento_exist_nodocumento);
                    holder.txt_predocumento_exist_nodocumento_modifica = convertView.FindViewById<TextView>(Resource.Id.txt_predocumento_exist_nodocumento_modifica);
                    holder.txt_predocumento_exist_sidocumento = convertView.FindViewById<TextView>(Resource.Id.txt_predocumento_exist_sidocumento);
                    holder.image_cliente = convertView.FindViewById<ImageView>(Resource.Id.image_cliente);
                
                    holder.txt_stato_bloccato.Click += stato_bloccato_Click;
                    holder.txt_stato_avviso.Click += stato_avviso_Click;
                    holder.txt_stato_avviso_arancione.Click += stato_avviso_Click;

                    holder.txt_predocumento_exist_nodocumento.Click += predocumento_Click;
                    holder.txt_predocumento_exist_nodocumento_modifica.Click += predocumento_modifica_Click;

                    convertView.SetTag(Resource.Layout.anagrafe_list_item8, holder);
                }
                else
                {
                    // The holder is looked up under the same layout-id key used when the row was
                    // created.
                    holder = (ClientiListAdapter.ViewHolder)convertView.GetTag(Resource.Layout.anagrafe_list_item8);
                }

                this.ListeImmaginiClienti = false; //disabilitata l'immagine lista
                if (!this.ListeImmaginiClienti)
                {
                    holder.image_cliente.Visibility = ViewStates.Gone;
                }
                holder.image_cliente.SetImageResource(Resource.Drawable.user);
                holder.image_cliente.Tag = "";


                String display_txt_codice = cliente.CODICE;
                String display_txt_descrizione = cliente.Descrizione;


                holder.txt_codice.Text = display_txt_codice;
                holder.txt_descrizione.Text = display_txt_descrizione;

                // The line is cleared first and then built by appending: the address, plus " - "
                // and the Cap when that is non-blank; then a space if text already exists, the
                // locality, and the province in brackets when non-blank. For example, Indirizzo A,
                // Cap B, Localita C and Provincia D give "A - B C (D)"; with only the locality
                // shown the result is "C (D)".
                holder.txt_indirizzo_localita.Text = "";
                if (this.RicercaVisualizzaIndirizzo || this.RicercaVisualizzaLocalita)
                {
                    holder.txt_indirizzo_localita.Visibility = ViewStates.Visible;
                    
                    if (this.RicercaVisualizzaIndirizzo) {
                        holder.txt_indirizzo_localita.Text = cliente.Indirizzo;
                        if (cliente.Cap.Trim().Length > 0)
                            holder.txt_indirizzo_localita.Text += " - " + cliente.Cap;
                    }

                    if (this.RicercaVisualizzaLocalita) {
                        if (holder.txt_indirizzo_localita.Text.Trim().Length > 0)
                            holder.txt_indirizzo_localita.Text += " ";

                        holder.txt_indirizzo_localita.Text += cliente.Localita;

                        if (cliente.Provincia.Trim().Length > 0)
                            holder.txt_indirizzo_localita.Text += " (" + cliente.Provincia + ")";
                    }
                }
                else
                {
                    holder.txt_indirizzo_localita.Visibility = ViewStates.Gone;
                }

                // With lock display off, all four badges are Gone. With it on, they start
                // Invisible so their space is kept, and they stay that way while scrolling until a
                // redraw after the list goes idle fills in the real state.
                if (!this.RicercaVisualizzaBloccato)
                {
                    holder.txt_stato_bloccato.Visibility = ViewStates.Gone;
                    holder.txt_stato_aperto.Visibility = ViewStates.Gone;

                    holder.txt_stato_avviso.Visibility = ViewStates.Gone;
                    holder.txt_stato_avviso_arancione.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.txt_stato_bloccato.Visibility = ViewStates.Invisible;
                    holder.txt_stato_aperto.Visibility = ViewStates.Invisible;

                    holder.txt_stato_avviso.Visibility = ViewStates.Invisible;
                    holder.txt_stato_avviso_arancione.Visibility = ViewStates.Invisible;
                }

                // The lock state comes from setting up a document header for this customer from
                // the shared lists in PublicData; this per-row step is skipped while mBusy is set.
                if (!mBusy && this.RicercaVisualizzaBloccato)
                {
                    //inizializzo documento per leggere le eventuali note
                    MeldaVia.STDT_Doctes doc = new MeldaVia.STDT_Doctes();
                    bool great = true;
                    try
                    {
                        great = doc.InizializzaTesta(belvobex.Core.PublicData.List_Docana, 
                                                     belvobex.Core.PublicData.List_Scadenze, 
                                                     belvobex.Core.PublicData.List_Notecli,
                                                     belvobex.Core.PublicData.List_NoteAgente,
                                                     belvobex.Core.PublicData.List_Config,
                                                     belvobex.Core.PublicData.List_Cessionari, 
                                                     belvobex.Core.PublicData.List_DescOmaggi, 
                                                     belvobex.Core.PublicData.utente, cliente_codice, 2, "", false, SOLLETIX.ApplicationStatic.NomeDittaLogon);
                    
                        string mex_blocco_cliente = "";
                        Boolean blocca_cliente = false;
                        // Order of checks: a failed header setup, StatoCF B (spaces and case
                        // ignored) or BloccoTestaIniziale 2 each mark the customer blocked.
                        // Otherwise 1 shows the plain warning, 3 the orange warning and any other
                        // value the open badge. Exactly one badge ends up Visible.
                        if (this.RicercaVisualizzaBloccato) {
                            if (!great)
                            {
                                blocca_cliente = true;
                                mex_blocco_cliente = "Errore in inizializzazione della testata!";
                            }
                            else
                                if (cliente.StatoCF.Trim().ToUpper() == "B")
                                {
                                    blocca_cliente = true;
                                    mex_blocco_cliente = "Cliente con stato bloccato";
                                }
                                else
                                    if (doc.BloccoTestaIniziale == 2)
                                    {
                                        // DescrizioneBloccoIniziale is set only while
                                        // DescrizioneBlocco is read, then cleared again.
                                        blocca_cliente = true;
                                        doc.DescrizioneBloccoIniziale = true;
                                        mex_blocco_cliente = doc.DescrizioneBlocco;
                                        doc.DescrizioneBloccoIniziale = false;
                                    }

                            //elenco dell'immagine stato del cliente
                            if (blocca_cliente)
                            {
                                holder.txt_stato_bloccato.Visibility = ViewStates.Visible;
                                holder.txt_stato_aperto.Visibility = ViewStates.Gone;

                                holder.txt_stato_avviso.Visibility = ViewStates.Gone;
                                holder.txt_stato_avviso_arancione.Visibility = ViewStates.Gone;
                            }
                            else
                                if (doc.BloccoTestaIniziale == 1)
                                {
                                    doc.DescrizioneBloccoIniziale = true;
                                    mex_blocco_cliente = doc.DescrizioneBlocco;
                                    doc.DescrizioneBloccoIniziale = false;

                                    holder.txt_stato_bloccato.Visibility = ViewStates.Gone;
                                    holder.txt_stato_avviso.Visibility = ViewStates.Visible; //visibile l'avviso del cliente
                                    holder.txt_stato_avviso_arancione.Visibility = ViewStates.Gone;
                                    holder.txt_stato_aperto.Visibility = ViewStates.Gone;
                                }
                                else
                                    if (doc.BloccoTestaIniziale == 3)
                                    {
                                        doc.DescrizioneBloccoIniziale = true;
                                        mex_blocco_cliente = doc.DescrizioneBlocco;
                                        doc.DescrizioneBloccoIniziale = false;

                                        holder.txt_stato_bloccato.Visibility = ViewStates.Gone;
                                        holder.txt_stato_avviso.Visibility = ViewStates.Gone; 
                                        holder.txt_stato_avviso_arancione.Visibility = ViewStates.Visible; 
                                        holder.txt_stato_aperto.Visibility = ViewStates.Gone;

                                    }
                                    else
                                    {
                                        holder.txt_stato_bloccato.Visibility = ViewStates.Gone;
                                        holder.txt_stato_avviso.Visibility = ViewStates.Gone;
                                        holder.txt_stato_avviso_arancione.Visibility = ViewStates.Gone;
                                        holder.txt_stato_aperto.Visibility = ViewStates.Visible;
                                    }
                        }

                        //tag bloccato e avviso mex di avviso blocco cliente
                        holder.txt_stato_bloccato.Tag = mex_blocco_cliente;
                        holder.txt_stato_avviso.Tag = mex_blocco_cliente;
                        holder.txt_stato_avviso_arancione.Tag = mex_blocco_cliente;

                    }
                    catch (Exception ex)
                    {
                        // An exception leaves the row with whatever badge state was set before it,
                        // and the row is still returned.
                        great = false;
                    }
                }
                // The pre-document buttons start hidden on every call and appear only when the
                // list is not scrolling and the setting is on.
                holder.txt_predocumento_exist_nodocumento.Visibility = ViewStates.Gone;
                holder.txt_predocumento_exist_nodocumento_modifica.Visibility = ViewStates.Gone;

                holder.txt_predocumento_exist_sidocumento.Visibility = ViewStates.Gone;

                if (!mBusy && this.RicercaVisualizzaStatoPreDocumento)
                {
                    //Inserisco elenco predocumenti cliente
                    List<MeldaVia.STDT_Predocumento> dispositivi_trovati = PublicData.List_Predocumento.FindAll(fa => fa.dispositivo == true && fa.CodiceCliente == cliente.CODICE);

                    // tutti_scaduti chooses between the issued badge and the action buttons. With
                    // the today option, every entry must have data_ultima_copia_righe dated today;
                    // otherwise every entry must have a date other than DateTime.MinValue. For
                    // example, with one entry copied today and one never copied, 1 of 2 match, so
                    // the buttons show.
                    if (dispositivi_trovati.Count > 0)
                    {
                        //verifica se tutte le righe sono scaduti
                        Boolean tutti_scaduti = false;
                        if (RicercaVisualizzaStatoPreDocumentoDataOdierna)
                            tutti_scaduti = dispositivi_trovati.FindAll(f => f.data_ultima_copia_righe.Date == DateTime.Now.Date).Count == dispositivi_trovati.Count;
                        else
                            tutti_scaduti = dispositivi_trovati.FindAll(f => f.data_ultima_copia_righe.Date != DateTime.MinValue.Date).Count == dispositivi_trovati.Count;

                        if (tutti_scaduti)
                        {
                            holder.txt_predocumento_exist_nodocumento.Visibility = ViewStates.Gone;
                            holder.txt_predocumento_exist_nodocumento_modifica.Visibility = ViewStates.Gone;

                            holder.txt_predocumento_exist_sidocumento.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            //cambia la label del bottone se vince picking
                            if (dispositivi_trovati.FirstOrDefault().picking)
                                holder.txt_predocumento_exist_nodocumento.Text = "EMETTI DOCUMENTO PER PICKING";
                            else
                                holder.txt_predocumento_exist_nodocumento.Text = "EMETTI DOCUMENTO DA PREDOCUMENTO";

                            // Only the first matching entry's picking flag chooses the label
                            // above. The emit button is shown here, and the edit button only when
                            // pre-document editing is allowed; both carry the customer code as a
                            // tag for their click handlers.
                            holder.txt_predocumento_exist_nodocumento.Visibility = ViewStates.Visible;
                            if (DisabilitaModificaPredocumento)
                                holder.txt_predocumento_exist_nodocumento_modifica.Visibility = ViewStates.Gone;
                            else
                                holder.txt_predocumento_exist_nodocumento_modifica.Visibility = ViewStates.Visible;

                            holder.txt_predocumento_exist_sidocumento.Visibility = ViewStates.Gone;

                            holder.txt_predocumento_exist_nodocumento.Tag = cliente.CODICE;
                            holder.txt_predocumento_exist_nodocumento_modifica.Tag = cliente.CODICE;

                        }
                            

                    }
                    else
                    {
                        holder.txt_predocumento_exist_nodocumento.Visibility = ViewStates.Gone;
                        holder.txt_predocumento_exist_nodocumento_modifica.Visibility = ViewStates.Gone;

                        holder.txt_predocumento_exist_sidocumento.Visibility = ViewStates.Gone;
                    }
                }

                return convertView;
            }

            /// <summary>
            /// True while a state dialog is open, so further badge taps do not open another.
            /// CloseStato clears it from either dialog button, and a failure while opening the
            /// dialog clears it too.
            /// </summary>
            Boolean DisplayStato = false;

            //VISUALIZZA STATO BLOCCATO
            private void stato_bloccato_Click(System.Object sender, System.EventArgs e)
            {
                // Shows the pressed badge's stored message as an error dialog; a tap while a
                // dialog is already open returns here.
                if (DisplayStato)
                    return;

                try
                {
                    TextView txt_stato_bloccato = sender as TextView;

                    if (txt_stato_bloccato != null)
                    {
                        DisplayStato = true;

                        // If Tag is null, ToString throws and the catch resets DisplayStato, so no
                        // dialog appears.
                        string mess = txt_stato_bloccato.Tag.ToString();

                        FragmentTransaction ft = this.context.FragmentManager.BeginTransaction();

                        DisplayStato = true;
                        AlertMessage.ShowDialog(mess, ft, AlertMessage.TipoAlert.Errore, new EventHandler<Android.Content.DialogClickEventArgs>(CloseStato), new EventHandler<Android.Content.DialogClickEventArgs>(CloseStato));


                    }
                }
                catch
                {
                    DisplayStato = false;
                }
            }

            /// <summary>
            /// Starts the DOCUMENTO_NUOVO_PRELEVAPREDOCUMENTO activity for the customer code
            /// GetView stored in the button's tag, passing the fragment's caller; any exception is
            /// swallowed.
            /// </summary>
            private void predocumento_Click(System.Object sender, System.EventArgs e)
            {
                try
                {
                    TextView txt_predocumento_exist_nodocumento = sender as TextView;

                    if (txt_predocumento_exist_nodocumento != null)
                    {

                        string codice = txt_predocumento_exist_nodocumento.Tag.ToString();


                        ac_ClientiView.OpenActivity openActivity2 = new ac_ClientiView.OpenActivity(this.context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.DOCUMENTO_NUOVO_PRELEVAPREDOCUMENTO, codice, this.fg_lista_clienti.mChiamante);
                        openActivity2.Show();

                    }
                }
                catch
                {
                    
                }
            }

            /// <summary>
            /// Works like predocumento_Click but opens DOCUMENTO_PRE for the edit button; any
            /// exception is swallowed.
            /// </summary>
            private void predocumento_modifica_Click(System.Object sender, System.EventArgs e)
            {
                try {
                    TextView txt_predocumento_exist_nodocumento_modifica = sender as TextView;

                    if (txt_predocumento_exist_nodocumento_modifica != null)
                    {

                        string codice = txt_predocumento_exist_nodocumento_modifica.Tag.ToString();

                        ac_ClientiView.OpenActivity openActivity2 = new ac_ClientiView.OpenActivity(this.context, ac_ClientiView.OpenActivity.ACTIVITY_LINK.DOCUMENTO_PRE, codice, this.fg_lista_clienti.mChiamante);
                        openActivity2.Show();

                    }
                }
                catch
                {
                   
                }
            }
            //VISUALIZZA STATO AVVISO
            private void stato_avviso_Click(System.Object sender, System.EventArgs e)
            {
                // Handles both warning badges, plain and orange, and shows the stored message as a
                // warning dialog under the same DisplayStato guard.
                if (DisplayStato)
                    return;

                try
                {
                    TextView txt_stato_avviso = sender as TextView;

                    if (txt_stato_avviso != null)
                    {
                        DisplayStato = true;

                        string mess = txt_stato_avviso.Tag.ToString();

                        FragmentTransaction ft = this.context.FragmentManager.BeginTransaction();

                        AlertMessage.ShowDialog(mess, ft, AlertMessage.TipoAlert.Avviso, new EventHandler<Android.Content.DialogClickEventArgs>(CloseStato), new EventHandler<Android.Content.DialogClickEventArgs>(CloseStato));


                    }
                }
                catch
                {
                    DisplayStato = false;
                }
            }

            /// <summary>
            /// Bound to both dialog buttons, so whichever button closes the dialog re-enables the
            /// badges.
            /// </summary>
            private void CloseStato(System.Object sender, System.EventArgs e)
            {
                DisplayStato = false;
            }


            /// <summary>
            /// Returns null only for an empty list. Any other position is indexed directly, so a
            /// position past the end or a null list throws, which OpenLinkContext reports in a
            /// dialog. The count and position are written to the console on each call.
            /// </summary>
            public PELLEDEX.Models.ANAGRAFE GetItemAtPosition(int position)
            {
                
                Console.WriteLine("[ZIPPY ANAGRAFE COUNT] " + anagrafeFilter.Count.ToString() + " POSITION " + position.ToString());

                if (anagrafeFilter.Count > 0)
                {
                    return anagrafeFilter[position];
                }

                return null;

            }


            /// <summary>
            /// Rebuilds anagrafeFilter from the fragment's search text and filters. It builds a
            /// where-clause string, picks the order from TipoOrdinamento and asks AnagrafeManager
            /// for the listed columns only. It does not call NotifyDataSetChanged itself.
            /// </summary>
            public void SearchList()
            {
                filter = fg_lista_clienti.searchText;

                // Splits the text into tokens on whitespace, keeps double-quoted phrases whole and
                // then strips the quotes; for example, ab "x y" gives ab and x y. An empty or
                // blank text gives no tokens, so only the base clause and the filters apply.
                Regex regex = new Regex("(?<match>[^\\s\"]+)|(?<match>\"[^\"]*\")");
                var allMatchResults = regex.Matches(filter);

                var parse =
                        allMatchResults.Cast<Match>()
                            .Where(m => m.Groups["match"].Success).Select(m => m.Groups["match"].Value.Replace("\"", "")).ToArray();


                //parametri query
               
                string descrizione = "";
                Boolean est_first;
               
                List<object> parametri = new List<object>();

                // The clause starts with this exclusion so that every later clause can be joined
                // with and. est_first is already true here, so each token and filter clause is
                // prefixed with and.
                descrizione += "(CODICE <> 'C0000000')";
                est_first = true;
                foreach (string parse_element in parse)
                {

                    if (est_first)
                        descrizione += " and ";
                    else
                        est_first = true;

                    // Each token must appear in CODICE or Descrizione, or in Indirizzo when
                    // address search is on. Tokens are joined with and, so every token must match.
                    // Quotes are doubled for the SQL literal, so D'A becomes D''A. For the token
                    // ab the clause is (CODICE LIKE '%ab%' or Descrizione Like '%ab%').
                    descrizione += "(CODICE LIKE '%" + parse_element.Replace("'", "''") + "%' or Descrizione Like '%" + parse_element.Replace("'","''") + "%'";

                    if (this.RicercaPerIndirizzo)
                        descrizione += " or Indirizzo LIKE '%" + parse_element.Replace("'", "''") + "%'";

                    descrizione += ")";

                }

                //filter stato blocco cliente
                if (fg_lista_clienti.filterStato != null && fg_lista_clienti.filterStato.Trim().Length > 0)
                {

                    if (est_first)
                        descrizione += " and ";
                    else
                        est_first = true;


                    if (fg_lista_clienti.filterStato.Trim() == "B")
                        descrizione += " StatoCF ='B'";
                    else
                        descrizione += " StatoCF <>'B'";

                }

                //filter zona
                if (fg_lista_clienti.filterZona != null && fg_lista_clienti.filterZona.Trim().Length > 0)
                {

                    if (est_first)
                        descrizione += " and ";
                    else
                        est_first = true;

                    descrizione += " Zona ='" + fg_lista_clienti.filterZona.Trim().Replace("'","''") + "'";

                }
                //filter localita
                if (fg_lista_clienti.filterLocalita != null && fg_lista_clienti.filterLocalita.Trim().Length > 0)
                {


                    if (est_first)
                        descrizione += " and ";
                    else
                        est_first = true;


                    descrizione += " Localita ='" + fg_lista_clienti.filterLocalita.Trim().Replace("'", "''") + "'";

                }

                //filter giro
                if (fg_lista_clienti.filterGiro != DateTime.MinValue)
                {

                    if (est_first)
                        descrizione += " and ";
                    else
                        est_first = true;


                    // The value from GiroInt is used as the character position in Giro, and SQLite
                    // substr counts from 1. A customer qualifies when that character is '1'; for
                    // example, 3 gives substr(Giro,3,1) ='1'.
                    int Giorno = anagrafe_manager.GiroInt(fg_lista_clienti.filterGiro);

                    descrizione += " substr(Giro," + Giorno + ",1) ='1'";

                    //se giro evaso
                    if (fg_lista_clienti.filterGiroEvaso)
                    {
                        // With filterGiroEvaso set, customers whose last visit falls on the filter
                        // date are excluded. Both sides are compared as yyyy-MM-dd text.
                        descrizione += " and strftime('%Y-%m-%d',DataUltimaVisita)<>'" + fg_lista_clienti.filterGiro.ToString("yyyy-MM-dd") + "'";
                    }
                }

                string pOrdinamento = "";

                // DEFAULT and DESCRIZIONE both sort by Descrizione; a value not listed here leaves
                // the order empty.
                switch (this.TipoOrdinamento)
                { 
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.CODICE:
                        pOrdinamento = "CODICE";
                        break;
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.DEFAULT:
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.DESCRIZIONE:
                        pOrdinamento = "Descrizione";
                        break;
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.ZONA_CODICE:
                        pOrdinamento = "Zona,CODICE";
                        break;
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.ZONA_DESCRIZIONE:
                        pOrdinamento = "Zona,Descrizione";
                        break;
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.LOCALITA_CODICE:
                        pOrdinamento = "Localita,CODICE";
                        break;
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.LOCALITA_DESCRIZIONE:
                        pOrdinamento = "Localita,Descrizione";
                        break;
                    case MeldaVia.Configurazioni.TipoOrdinamentoClienti.SEQUENZA:
                        pOrdinamento = "Sequenza,Descrizione";
                        break;
                }


                // The requested columns cover every field that GetView and OpenLinkContext read
                // from a record.
                anagrafeFilter = anagrafe_manager.GetAnagrafeDeferredColumns("CODICE,Descrizione,Indirizzo,Cap,Localita,Provincia,StatoCF", descrizione, pOrdinamento);
            }


            
        }
    }
}
