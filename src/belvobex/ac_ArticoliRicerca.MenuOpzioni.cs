/*
 * Runs the options menu, the search box and the lifecycle hooks of the article search screen. Text
 * typed in the SearchView goes through OnQueryTextChange or OnQueryTextSubmit into StartRicerca.
 * StartRicerca passes it through the ListView text filter into the adapter's FilterList, then
 * rewrites the action bar subtitle with the total and filtered counts. The category spinner in the
 * menu and the characteristics dialog also narrow the adapter, and they refresh the subtitle the
 * same way. Handlers reach menu items through the static MyMenu, so they depend on
 * OnCreateOptionsMenu having run first. OnPrepareOptionsMenu picks items by position, so it
 * depends on the item order in the menu resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Preferences;

using PELLEDEX.Models;
using RENRIRIA.BL.Managers;

using belvobex.Core;
using MeldaVia;
using Android.Text;
using Android.Util;
using String = System.String;
using Java.IO;

namespace belvobex
{
    public partial class ac_ArticoliRicerca : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        MagartManager manager_magart = new RENRIRIA.BL.Managers.MagartManager();

        /// <summary>
        /// Used only by ShowInfoCaratteristiche, which looks up the characteristics of a single
        /// article code.
        /// </summary>
        CaratteristicheManager manager_caratteristiche = new RENRIRIA.BL.Managers.CaratteristicheManager();

        /// <summary>
        /// Every filter change sets this back as the activity title, so the subtitle is the only
        /// part of the bar that changes.
        /// </summary>
        string Titolo = "";
        /// <summary>
        /// These fields are static, so every instance of the activity shares their values, and the
        /// values outlive any one instance.
        /// </summary>
        static bool ScontoListinoBase = false;
        static bool ScontoAssegnaScontoListinoZeroOVuoto = false;
        /// <summary>
        /// Minimum trimmed length the filter text must reach before typing refilters in live mode.
        /// For example, with 3, typing "ab" leaves the list unchanged and "abc" filters it. The
        /// default of 1 lets any non-blank text filter.
        /// </summary>
        int RicercaArticoliNCharStartQuery = 1;
        static int ListinoBasePrezzo0 = 0;
        static bool ListeImmagini = false;
        static string EtichettaMarginalita = "";

        /// <summary>
        /// Position of the current article in the adapter, with -1 meaning no selection. The menu
        /// actions that work on one article do nothing while it is negative. Because it is static,
        /// it is shared across instances.
        /// </summary>
        static int mCurPosition = -1;
        /// <summary>
        /// Options shown in the characteristics filter dialog. The indices stored in
        /// IndexCaratteristicheSelect are positions in this list, so the list must keep its order
        /// between opening the dialog and confirming it.
        /// </summary>
        List<CARATTERISTICHE> ListCaratteristiche = new List<CARATTERISTICHE>();
        /// <summary>
        /// Indices checked at the last confirmation, passed back to the dialog so the previous
        /// choice reappears pre-checked.
        /// </summary>
        List<int> IndexCaratteristicheSelect = new List<int>();
        /// <summary>
        /// Builds one line per characteristic of the article, in the form "✓ CODE - description",
        /// and shows the text in a confirmation dialog. For two characteristics A and B the text is
        /// "✓ A - x" and "✓ B - y" joined by CRLF. With none, a fixed Italian message is shown
        /// instead.
        /// </summary>
        private void ShowInfoCaratteristiche(MAGART articolo)
        {
            List<CARATTERISTICHE> caratt = manager_caratteristiche.GetCaratteristicheArticoliByArticolo(articolo.CODICE);

            FragmentTransaction ft = FragmentManager.BeginTransaction();
            String infoCaratt = "";
            if (caratt.Count == 0)
            {
                infoCaratt = "Questo articolo non appartiene a nessuna caratteristica";
            }
            else
            {
                foreach (var item in caratt)
                {
                    // The separator is added only once something has been written, so the text
                    // never starts with a blank line.
                    if(infoCaratt.Trim().Length > 0) infoCaratt += "\r\n";
                    infoCaratt += "✓ " + item.CODICE + " - " + item.Descrizione;
                }
            }
            AlertMessage.ShowDialog(infoCaratt, ft, AlertMessage.TipoAlert.Conferma);
        }
        /// <summary>
        /// Event-handler signature, also called from OnRestart with null arguments. It sets the
        /// static close flag on InputArticolo, recomputes the document totals, redraws the rows and
        /// clears the adapter's cart flag. When ClearFilterArticoli is set and the search view is
        /// on screen, it also empties the query.
        /// </summary>
        public void CloseDialog(object sender, EventArgs e)
        {
            InputArticolo.InCloseDialog = true;
            CaricaTotaliDocumento();
            listAdapterArticoli.NotifyDataSetChanged();
            listAdapterArticoli.InCarrello = false;
            if (ClearFilterArticoli)
            {
                if (mSearchArticoli.IsShown)
                {
                    // Setting an empty query raises OnQueryTextChange with empty text. In both
                    // search modes that reaches StartRicerca, which restores the unfiltered list.
                    mSearchArticoli.SetQuery("", true);
                }
            }
        }
        /// <summary>
        /// Configures the search view: collapsed by default, no submit button, this activity as the
        /// query and close listener. Off TABLET10 the view starts hidden and is shown on demand by
        /// the action_search menu item.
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
        /// Off TABLET10, hides the search view again and brings back menu item 1, which
        /// OnOptionsItemSelected hid when it opened the search. Returning false lets the SearchView
        /// carry out its default close.
        /// </summary>
        public bool OnClose()
        {
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                mSearchArticoli.Visibility = ViewStates.Gone;
                MyMenu.GetItem(1).SetVisible(true);
            }
            return false;
        }
        /// <summary>
        /// Two modes depend on RicercaArticoliSubmitStartQuery. In live mode (false), every change
        /// refilters. In submit mode, only an emptied box refilters here, so clearing the text
        /// brings back the full list without a submit. Returning true marks the event as handled.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (!RicercaArticoliSubmitStartQuery)
            {
                StartRicerca(newText);
            }
            else
            {
                if (TextUtils.IsEmpty(newText))
                {
                    StartRicerca(newText);
                }
            }

            return true;
        }

        /// <summary>
        /// Filters only in submit mode, because live mode has already filtered on each keystroke.
        /// Returning false leaves the rest of the submit to the SearchView's default handling.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            if (RicercaArticoliSubmitStartQuery)
            {
                StartRicerca(query);
            }
            return false;
        }

        /// <summary>
        /// Uses the ListView text filter as a carrier: the text is set on it, read back from
        /// TextFilter and given to the adapter's FilterList. The ListView's own filter is then
        /// cleared. Whatever the outcome, the title and subtitle are rewritten from the adapter's
        /// counts.
        /// </summary>
        void StartRicerca(String newText)
        {
            if (TextUtils.IsEmpty(newText))
            {
                mListViewArticoli.ClearTextFilter();
            }
            else
            {
                mListViewArticoli.SetFilterText(newText.ToString());
            }
            // The adapter is refiltered only when the ListView reports a filter text.
            if (mListViewArticoli.TextFilter != null)
            {
                if (!RicercaArticoliSubmitStartQuery)
                {
                    // In live mode the adapter filters on an empty trimmed text, which resets the
                    // list, or on text at least RicercaArticoliNCharStartQuery long. Shorter text
                    // keeps the previous result.
                    if (mListViewArticoli.TextFilter.Trim().Length == 0 || mListViewArticoli.TextFilter.Trim().Length >= RicercaArticoliNCharStartQuery)
                    {
                        listAdapterArticoli.FilterList(this.mListViewArticoli.TextFilter.ToString());
                        listAdapterArticoli.NotifyDataSetChanged();
                    }
                }
                else
                {
                    listAdapterArticoli.FilterList(this.mListViewArticoli.TextFilter.ToString());
                    listAdapterArticoli.NotifyDataSetChanged();
                }
            }
            // Clearing after the adapter has copied the text keeps the ListView's own filtering
            // from also being applied to the rows.
            mListViewArticoli.ClearTextFilter();
            this.Title = Titolo;
            ActionBar AppActionBar = this.ActionBar;
            // TotalCountInit is the count before filtering and Count is the count after. For
            // example, 120 articles narrowed to 8 show "TOT: 120 - Filtro:8".
            AppActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit + " - Filtro:" + listAdapterArticoli.Count;
            // Only for the frequent-articles category with an open document: the customer code and
            // destination description are appended, because that list is built for that customer.
            if (mTipoArticoli == TipoArticoli.FREQUENTI && PublicData.Documento != null)
            {
                AppActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
            }
        }

        /// <summary>
        /// The last inflated menu, kept static so handlers can show, hide or retitle items by
        /// index. It is null until OnCreateOptionsMenu has run.
        /// </summary>
        public static IMenu MyMenu = null;

        /// <summary>
        /// Inflates the menu and stores it in MyMenu. On TABLET10 it takes the search view from the
        /// action_search item. It then fills the category spinner and selects the current category
        /// before attaching the selection handler. Returning true displays the menu.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);

            MyMenu = menu;

            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
            {
                mSearchArticoli = (SearchView)menu.FindItem(Resource.Id.action_search).ActionView;
                SetupSearchView();
            }

            IMenuItem item = menu.GetItem(0);

            // Filtro
            Spinner spinner_menu_filtro_articoli
                = (Spinner)menu.FindItem(Resource.Id.spinner_menu_filtro_articoli).ActionView;
            // Each entry must spell a TipoArticoli member exactly, because the selection handler
            // turns the chosen text back into the enum with Enum.Parse. An entry with no matching
            // member would make that call throw.
            ListaMenuFiltroArticoli = new List<string>();
            ListaMenuFiltroArticoli.Add("TUTTI");
            ListaMenuFiltroArticoli.Add("FREQUENTI");
            ListaMenuFiltroArticoli.Add("OFFERTE");
            ListaMenuFiltroArticoli.Add("REFERENZE");
            ListaMenuFiltroArticoli.Add("LISTINI");
            ListaMenuFiltroArticoli.Add("DISPONIBILI");
            ArrayAdapter<String> adapter_menu_filtro_articoli = new ArrayAdapter<String>(
                this, global::Android.Resource.Layout.SimpleSpinnerItem, ListaMenuFiltroArticoli);
            adapter_menu_filtro_articoli.SetDropDownViewResource(Resource.Layout.menu_spinner_item);

            spinner_menu_filtro_articoli.Adapter = adapter_menu_filtro_articoli;
            // Matches the current category by its enum name. If no entry matches, FindIndex
            // returns -1 and the spinner keeps its default first entry.
            int index_selected = ListaMenuFiltroArticoli.FindIndex(fi => fi == mTipoArticoli.ToString());
            if (index_selected >= 0)
            {
                spinner_menu_filtro_articoli.SetSelection(index_selected);
            }
            spinner_menu_filtro_articoli.ItemSelected += spinner_menu_filtro_articoli_ItemSelected;

            return true;
        }

        /// <summary>
        /// Switches the adapter to the chosen category. On TABLET10 it first empties the ListView
        /// text filter and collapses the search view, so the new category starts without a text
        /// filter. It then refreshes the title and subtitle like StartRicerca.
        /// </summary>
        private void spinner_menu_filtro_articoli_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
            {
                mListViewArticoli.ClearTextFilter();
                mListViewArticoli.SetFilterText("");

                mSearchArticoli = (SearchView)MyMenu.FindItem(Resource.Id.action_search).ActionView;
                mSearchArticoli.Iconified = true;
            }
            // The spinner position indexes ListaMenuFiltroArticoli, and that text is parsed as the
            // enum. For example, position 1 gives "FREQUENTI" and so TipoArticoli.FREQUENTI.
            mTipoArticoli = (TipoArticoli)Enum.Parse(typeof(TipoArticoli), ListaMenuFiltroArticoli[e.Position]);
            listAdapterArticoli.ChangeTipoFiltroArticoli(mTipoArticoli);
            listAdapterArticoli.NotifyDataSetChanged();
            this.Title = Titolo;
            ActionBar AppActionBar = this.ActionBar;
            AppActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit + " - Filtro:" + listAdapterArticoli.Count;
            if (mTipoArticoli == TipoArticoli.FREQUENTI && PublicData.Documento != null)
            {
                AppActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
            }
        }

        /// <summary>
        /// Sets visibility by position, so reordering the menu resource changes which item each
        /// rule hits. Items 0 and 10 show only when the caller is DAMENU. Item 3 shows only while
        /// the totals panel is hidden, and item 2 only if DisplayBottoneResoOnOff is set. Item 4
        /// hides while advanced search is open, and item 5 hides on phones and while the preset
        /// panel is open. Returning true shows the menu.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            if (mChiamante == CHIAMANTE.DAMENU)
            {
                if (TotaliVisibili)
                {
                    menu.GetItem(3).SetVisible(false);
                }
                else
                {
                    menu.GetItem(3).SetVisible(true);
                }
                menu.GetItem(0).SetVisible(true);
                if (DisplayBottoneResoOnOff)
                {
                    menu.GetItem(2).SetVisible(true);
                }
                else
                {
                    menu.GetItem(2).SetVisible(false);
                }
                menu.GetItem(10).SetVisible(true);
            }
            else
            {
                menu.GetItem(0).SetVisible(false);
                menu.GetItem(2).SetVisible(false);
                menu.GetItem(3).SetVisible(false);
                menu.GetItem(10).SetVisible(false);
            }
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
            {
                // Smartphone tablet
                if (RicercaAvanzataVisibile)
                {
                    menu.GetItem(4).SetVisible(false);
                }
                else
                {
                    menu.GetItem(4).SetVisible(true);
                }
                menu.GetItem(5).SetVisible(false);
            }
            else
            {
                if (RicercaAvanzataVisibile)
                {
                    menu.GetItem(4).SetVisible(false);
                }
                else
                {
                    menu.GetItem(4).SetVisible(true);
                }
                if (RicercaAvanzataImpostaVisibile)
                {
                    menu.GetItem(5).SetVisible(false);
                }
                else
                {
                    menu.GetItem(5).SetVisible(true);
                }
            }
            // The position of the item toggled for the print caller differs by device: 7 on phones
            // and 8 on TABLET10. It is visible only when the caller is STAMPE.
            if (mChiamante == CHIAMANTE.STAMPE)
            {
                if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
                {
                    // Smartphone tablet
                    menu.GetItem(7).SetVisible(true);
                }
                else
                {
                    menu.GetItem(8).SetVisible(true);
                }

            }
            else
            {
                if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
                {
                    // Smartphone tablet
                    menu.GetItem(7).SetVisible(false);
                }
                else
                {
                    menu.GetItem(8).SetVisible(false);
                }
            }
            
            return true;
        }

        ////////////////////////////////////////////
        // GRUPPI E SOTTOGRUPPI
        ////////////////////////////////////////////
        List<STDT_Maggrp> ListGruppi = new List<STDT_Maggrp>();
        List<STDT_Maggrp> ListSottoGruppi = new List<STDT_Maggrp>();
        ////////////////////////////////////////////
        // GRUPPI E SOTTOGRUPPI
        ////////////////////////////////////////////

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Dispatches on the item id. Each handled case returns true to consume the click; any
            // other id goes to the base class.
            switch (item.ItemId)
            {
                case Resource.Id.menu_resi:
                    // Toggles returns mode and shows the state in item 2's title. The flag is
                    // copied to the adapter so row handling follows the same mode.
                    if (InserisciResiOn == false)
                    {
                        MyMenu.GetItem(2).SetTitle("RESI ON");
                        this.InserisciResiOn = true;
                    }
                    else
                    {
                        MyMenu.GetItem(2).SetTitle("RESI OFF");
                        this.InserisciResiOn = false;
                    }
                    listAdapterArticoli.InserisciResiOn = InserisciResiOn;
                    return true;
                case Resource.Id.action_search:
                    // Shows and expands the search view and hides item 1 while it is open; OnClose
                    // and action_close bring item 1 back. An open advanced search panel is closed
                    // through its own click handler.
                    mSearchArticoli.Visibility = ViewStates.Visible;
                    mSearchArticoli.Iconified = false;
                    MyMenu.GetItem(1).SetVisible(false);

                    ScrollView RicercaAvanzata = (ScrollView)FindViewById(Resource.Id.scroll_ricercaavanzata);
                    if (RicercaAvanzataVisibile)
                    {
                        close_ricercaavanzata_Click(null, null);
                    }
                    return true;
                case Resource.Id.action_totali:
                    ScrollView totaliDocumento = (ScrollView)FindViewById(Resource.Id.totalidocumento_inclusa);
                    totaliDocumento.Visibility = ViewStates.Visible;
                    item.SetVisible(false);
                    TotaliVisibili = true;
                    // The totals panel state is written to the user's XML configuration file as
                    // well as to PublicData.List_Config, so it is restored next time.
                    MeldaVia.Configurazioni.setTotaliVisibiliArticoli(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), TotaliVisibili);
                    return true;
                case Resource.Id.action_close:
                    // On phones, an expanded search view is collapsed and hidden and item 1 comes
                    // back before the advanced search panel opens.
                    if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.TABLET10)
                    {
                        if (!mSearchArticoli.Iconified)
                        {
                            mSearchArticoli.Iconified = true;
                            mSearchArticoli.Visibility = ViewStates.Gone;
                            MyMenu.GetItem(1).SetVisible(true);
                        }

                    }
                    ApriRicercaAvanzata(item);
                    return true;
                case Resource.Id.action_open_ricercaavanzataimposta:
                    ApriRicercaAvanzataImposta(item);
                    return true;
                case Resource.Id.menu_dettagliarticolo:

                    // Does nothing without a selected article or if the adapter returns null for
                    // the position. The result comes back under DETTAGLIO_ARTICOLI.
                    if (mCurPosition >= 0)
                    {
                        Intent intent_dettaglio = new Intent(this, typeof(ac_DettaglioArticolo));
                        MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
                        if (articolo != null)
                        {
                            intent_dettaglio.PutExtra("codice_articolo", articolo.CODICE);
                            intent_dettaglio.PutExtra("variante1", articolo.Variante1);
                            intent_dettaglio.PutExtra("variante2", articolo.Variante2);
                            // The customer code is sent only when a document exists and its code
                            // is not blank.
                            if (PublicData.Documento != null && PublicData.Documento.CodiceCliente != null && PublicData.Documento.CodiceCliente.Trim().Length > 0)
                            {
                                intent_dettaglio.PutExtra("codice_cliente", PublicData.Documento.CodiceCliente);
                            }
                            string dt_comp_listini = "";
                            // The comparison date for custom price lists. It stays empty when the
                            // setting is MAI. It is the document's delivery date when the setting
                            // is DATA_CONSEGNA and a document exists, and today otherwise. It is
                            // formatted as yyyy-MM-dd.
                            if (VerificaValiditaListiniPersonalizzati != MeldaVia.Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI)
                            {
                                DateTime dt_comparazione = DateTime.Now;
                                if (PublicData.Documento != null && VerificaValiditaListiniPersonalizzati == MeldaVia.Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CONSEGNA)
                                {
                                    dt_comparazione = PublicData.Documento.DataConsegna;
                                }
                                dt_comp_listini = dt_comparazione.ToString("yyyy-MM-dd");
                            }
                            intent_dettaglio.PutExtra("data_comparazione_listini", dt_comp_listini);

                            StartActivityForResult(intent_dettaglio, DETTAGLIO_ARTICOLI);
                        }
                    }
                    return true;
                case Resource.Id.menu_articolo_annotazioni:
                    if (mCurPosition >= 0)
                    {
                        MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
                        // Collects the sheet rows whose article code and both variants match the
                        // selected article, ordered by RIGA, and joins their descriptions with
                        // newlines. The dialog uses a monospace font and appears only when at
                        // least one row exists.
                        List<STDT_SchedaArticolo> ListSchedaArticolo =
                            PublicData.List_SchedaArticolo.FindAll(fa =>
                                        fa.CODICE_ARTICOLO == articolo.CODICE
                                        && fa.Variante1 == articolo.Variante1
                                        && fa.Variante2 == articolo.Variante2)
                                    .OrderBy(ob => ob.RIGA)
                                    .ToList();
                        if (ListSchedaArticolo.Count > 0)
                        {
                            String infoAnnotazioni = "";
                            foreach (STDT_SchedaArticolo scheda in ListSchedaArticolo)
                            {
                                if (infoAnnotazioni.Trim().Length > 0)
                                {
                                    infoAnnotazioni += System.Environment.NewLine;
                                }
                                infoAnnotazioni += scheda.Descrizione;
                            }
                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(infoAnnotazioni, ft, AlertMessage.TipoAlert.Avviso, fontType: AlertMessage.FontType.MONOSPACE);
                        }
                    }
                    return true;
                case Resource.Id.menu_seleziona:
                    // ConfermaSeleziona acts only for the STAMPE caller, so this item does nothing
                    // elsewhere.
                    if (mCurPosition >= 0)
                    {
                        ConfermaSeleziona();
                    }
                    return true;
                case Resource.Id.menu_setting:
                    {
                        // Opens the generic options screen with the names of the configuration
                        // keys it may edit. The result returns under OPZIONI_CONFIGURA.
                        Intent i_ricerca = new Intent(this, typeof(ac_OpzioniConfigura));
                        i_ricerca.PutExtra("TITOLO", "Ricerca Articoli");
                        List<string> LCONF = new List<string>();
                        LCONF.Add("RicercaColaraRigheDiverse");
                        LCONF.Add("RicercaFrequentiNumberWeeks");
                        LCONF.Add("ClearFilterArticoli");
                        LCONF.Add("RicercaArticoliNCharStartQuery");
                        LCONF.Add("RicercaArticoliSubmitStartQuery");
                        LCONF.Add("RicercaArticoliSoloCodice");
                        LCONF.Add("ListeImmagini");

                        i_ricerca.PutStringArrayListExtra("LISTA_CONFIGURAZIONI", LCONF.ToArray());

                        StartActivityForResult(i_ricerca, OPZIONI_CONFIGURA);
                    }
                    return true;
                case Resource.Id.menu_extoconto:
                    {
                        Intent i_ecnew = new Intent(this, typeof(ac_EstrattoContoNew));
                        // Passes the destination's CODICE as the customer code, so this item needs
                        // PublicData.Documento and its destination to be set.
                        i_ecnew.PutExtra("codice_cliente", PublicData.Documento.STDT_Destinazione.CODICE);

                        StartActivityForResult(i_ecnew, ESTRATTO_CONTO);
                    }
                    return true;
                case Resource.Id.menu_filtra_caratteristiche:
                    RequestCaratteristicheFilter();
                    return true;
                case Android.Resource.Id.Home:
                    // A canceled result lets the caller tell leaving apart from choosing an
                    // article.
                    SetResult(Result.Canceled);
                    Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Shows each characteristic as "CODE - description" in a multiple-choice dialog, with the
        /// previously confirmed indices pre-checked. OK confirms the choice and the other button
        /// removes the filter.
        /// </summary>
        private void RequestCaratteristicheFilter()
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            List<string> ListaOptions = ListCaratteristiche.Select(item => (item.CODICE + " - " + item.Descrizione)).ToList();
            AlertRequestMulpleChoise.ShowDialog("Seleziona le caratteristiche da filtrare", ft, ConfermaSelezioneCaratteristiche, EliminaFiltroCaratteristiche, "OK", "ELIMINA FILTRO", ListaOptions.ToArray(), IndexCaratteristicheSelect.ToArray());
        }

        /// <summary>
        /// Clears both the stored selection and the adapter filter; an empty code list means no
        /// characteristics filter. The title and subtitle are then refreshed.
        /// </summary>
        private void EliminaFiltroCaratteristiche(object s, DialogClickEventArgs e)
        {
            IndexCaratteristicheSelect = new List<int>();
            List<string> codici_caratteristiche = new List<string>();
            listAdapterArticoli.ChangeFiltroCaratteristiche(codici_caratteristiche);
            listAdapterArticoli.NotifyDataSetChanged();
            this.Title = Titolo;
            ActionBar AppActionBar = this.ActionBar;
            AppActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit + " - Filtro:" + listAdapterArticoli.Count;
            if (mTipoArticoli == TipoArticoli.FREQUENTI && PublicData.Documento != null)
            {
                AppActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
            }
        }

        /// <summary>
        /// Maps the confirmed indices to codes through ListCaratteristiche. For example, indices
        /// [0, 2] give the codes of its first and third entries. The adapter is narrowed to those
        /// codes and the subtitle refreshed.
        /// </summary>
        private void ConfermaSelezioneCaratteristiche(object s, DialogClickEventArgs e)
        {
            IndexCaratteristicheSelect = AlertRequestMulpleChoise.FinalOptionSelect;
            List<string> codici_caratteristiche = new List<string>();
            foreach (int index in IndexCaratteristicheSelect)
            {
                codici_caratteristiche.Add(ListCaratteristiche[index].CODICE);
            }
            listAdapterArticoli.ChangeFiltroCaratteristiche(codici_caratteristiche);
            listAdapterArticoli.NotifyDataSetChanged();
            this.Title = Titolo;
            ActionBar AppActionBar = this.ActionBar;
            AppActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit + " - Filtro:" + listAdapterArticoli.Count;
            if (mTipoArticoli == TipoArticoli.FREQUENTI && PublicData.Documento != null)
            {
                AppActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
            }
            
        }

        /// <summary>
        /// Returns the selected article's code to the caller as "CodiceArticolo" with an Ok result
        /// and closes. Callers other than STAMPE are ignored.
        /// </summary>
        private void ConfermaSeleziona()
        {
            if (mChiamante == CHIAMANTE.STAMPE)
            {
                String codice_articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition).CODICE;

                Intent intent = new Intent();
                intent.PutExtra("CodiceArticolo", codice_articolo);
                SetResult(Result.Ok, intent);
                Finish();
            }
        }

        /// <summary>
        /// Opens the advanced search panel in manual mode, hides the item that opened it and saves
        /// the visible flag to the user configuration. On TABLET10 the manual layout is shown and
        /// the preset layout hidden.
        /// </summary>
        private void ApriRicercaAvanzata(IMenuItem item)
        {
            ScrollView RicercaAvanzata = (ScrollView)FindViewById(Resource.Id.RicercaAvanzataPanel);
            RicercaAvanzata.Visibility = ViewStates.Visible;
            item.SetVisible(false);
            RicercaAvanzataVisibile = true;
            MeldaVia.Configurazioni.setRicercaAvanzataVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), RicercaAvanzataVisibile);
            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
            {
                Android.Widget.LinearLayout ll_layout_manuale = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.layout_manuale_filtri);
                Android.Widget.LinearLayout ll_layout_imposta = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.layout_imposta_filtri);
                ll_layout_manuale.Visibility = ViewStates.Visible;
                ll_layout_imposta.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Same as ApriRicercaAvanzata but for the preset mode: it saves its own flag and, on
        /// TABLET10, shows the preset layout instead of the manual one.
        /// </summary>
        private void ApriRicercaAvanzataImposta(IMenuItem item)
        {
            ScrollView RicercaAvanzata = (ScrollView)FindViewById(Resource.Id.RicercaAvanzataPanel);
            RicercaAvanzata.Visibility = ViewStates.Visible;
            item.SetVisible(false);
            RicercaAvanzataImpostaVisibile = true;
            MeldaVia.Configurazioni.setRicercaAvanzataImpostaVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), RicercaAvanzataImpostaVisibile);
            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
            {
                Android.Widget.LinearLayout ll_layout_manuale = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.layout_manuale_filtri);
                Android.Widget.LinearLayout ll_layout_imposta = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.layout_imposta_filtri);
                ll_layout_manuale.Visibility = ViewStates.Gone;
                ll_layout_imposta.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Back sets a canceled result before the base class handles the key, so the caller gets
        /// Canceled whichever way the screen is left.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                SetResult(Result.Canceled);
            }
            return base.OnKeyDown(keyCode, e);
        }

        private void AggiungiArticolo(object sender, System.EventArgs e)
        {
        }

        private void AnnullaAggiungi(object sender, System.EventArgs e)
        {
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Saves the theme and label indices from PublicData; OnRestoreInstanceState writes them
        /// back into PublicData under the same keys.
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

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// After the shared memory is saved, the caller and the category are stored by enum name in
        /// the default preferences. Any reader must use the same keys and parse the names back.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(this);

            Memory.SaveData(sp, true, this);

            ISharedPreferencesEditor ed = sp.Edit();
            ed.PutString("mChiamante", mChiamante.ToString());
            ed.PutString("mTipoArticoli", mTipoArticoli.ToString());
            ed.Commit();
        }

        /// <summary>
        /// After the base Finish, releases the adapter's data and the adapter reference; any error
        /// in doing so is ignored.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            try
            {
                if (listAdapterArticoli != null)
                {
                    listAdapterArticoli.ListHolderDati = null;
                }
                listAdapterArticoli = null;
            }
            catch (Exception e)
            {

            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// When InputArticolo.OpenActivityEsterna is set, this restart comes back from an external
        /// screen: the flag is cleared and nothing is refreshed. Otherwise, for the DAMENU caller,
        /// CloseDialog recomputes the totals and redraws the list.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();

            if (InputArticolo.OpenActivityEsterna == true)
            {
                InputArticolo.OpenActivityEsterna = false;
            }
            else
            {
                if (mChiamante == CHIAMANTE.DAMENU)
                {
                    this.CloseDialog(null, null);
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        public partial class ArticoliBaseItemListAdapter : BaseAdapter
        {
            private ac_ArticoliRicerca activity;
            private Activity context;
            public List<MAGART> articoliFilterBase;
            public List<MAGART> articoliFilter;
            private TipoArticoli mTipoArticoli;
            private List<string> ListaCaratteristicheSelezionate;
            private CHIAMANTE mChiamante;
            private int mTotalCountInit;
            public bool ColoraRigheDiverse;
            private string PathImmagini;
            private bool VisualizzaFrequentiIntestazione;
            private bool ListaArticoliEstesaVarianti;
            private bool ControllareferenzeIntestazione;
            private bool RicercaArticoliSoloCodice;
            public static bool mBusy;
            private bool CaricateTabelleGruppiSottoGruppi;
            public TipoOrdinamento tipoOrdinamento;
            public bool InCarrello;
            public bool InConfermaInserimentoCarrello;
            public bool InCanvasRicerca;
            private InputArticolo fragInputArticolo;

            /// <summary>
            /// Read-only count shown as "TOT" in the subtitle, next to Count, which reflects the
            /// current filters.
            /// </summary>
            public int TotalCountInit
            {
                get
                {
                    return mTotalCountInit;
                }
            }

            /// <summary>
            /// Set from the returns toggle in the options menu so that the adapter follows the same
            /// mode as the screen.
            /// </summary>
            public bool InserisciResiOn { get; set; }

            public bool PromozioniListinoComeOfferte { get; set; }
        }
    }
}
