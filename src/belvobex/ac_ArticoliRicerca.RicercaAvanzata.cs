/*
 * Runs the advanced-search panel of the article search screen. It fills spinners with groups,
 * subgroups, code and description filter modes, sort orders and article types, and restores saved
 * choices. Later it reads the same widgets back on Search, Clear or Apply settings and passes the
 * values to the list adapter. Filter, sort and colouring choices are saved through Configurazioni,
 * then the panel closes and the action bar shows the totals. ListGruppi and ListSottoGruppi must
 * stay aligned with their spinners, where position 0 is a placeholder, so list index equals
 * spinner position minus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Provider;
using Android.Media;

using belvobex.Core;

using MeldaVia;
using Android.Views.InputMethods;

namespace belvobex
{
    public partial class ac_ArticoliRicerca : Android.App.Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        /// <summary>
        /// Idle clears the busy flag, and both touch scroll and fling set it. The flag is then
        /// copied to the adapter and the list is redrawn, so rows get redrawn when scrolling stops.
        /// </summary>
        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            switch (scrollState)
            {
                case ScrollState.Idle:
                    mBusy = false;
                    break;

                case ScrollState.TouchScroll:
                    mBusy = true;
                    break;

                case ScrollState.Fling:
                    mBusy = true;
                    break;
            }

            // This is a static field of the adapter class, so every instance of it shares this one
            // flag.
            ArticoliBaseItemListAdapter.mBusy = mBusy;

            // The null check covers a scroll event that arrives before the adapter has been
            // created.
            if (listAdapterArticoli != null)
            {
                listAdapterArticoli.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Builds every advanced-search spinner and selects the values saved in the user
        /// configuration. Any exception shows an error dialog, and the remaining setup steps are
        /// skipped.
        /// </summary>
        void ImpostaRicercaAvanzata()
        {
            try
            {
                if (FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList) != null)
                {
                    List<string> List_SpinnerGruppi = new List<string>();

                    //----
                    string[] List_SpinnerGruppi2 = { "--- SELEZIONA GRUPPO ---" };
                    var List_SpinnerGruppi_y = List_SpinnerGruppi2;

                    _ = PublicData.List_Maggrp;

                    ListGruppi = new List<STDT_Maggrp>();

                    // Groups are codes exactly three characters long after trimming. Shorter codes
                    // are added below as extra top-level entries. Longer codes are subgroups,
                    // which the group handler finds by their first three characters.
                    ListGruppi = PublicData.List_Maggrp.FindAll(fa => fa.CODICE.Trim().Length == 3);

                    List<STDT_Maggrp> ListGruppiVirtuali = new List<STDT_Maggrp>();

                    ListGruppiVirtuali = PublicData.List_Maggrp.FindAll(fa => fa.CODICE.Trim().Length < 3);

                    // Union merges the two sets and drops repeated elements under the element
                    // type's equality. The result is sorted by Descrizione, so spinner rows and
                    // ListGruppi share one order.
                    var query_order_gruppiVirtuali = from ob in ListGruppi.Select(item => item).Union(ListGruppiVirtuali.Select(item => item)) orderby ob.Descrizione ascending select ob;
                    // From here on, ListGruppi[i] is shown at spinner position i + 1, because the
                    // placeholder takes position 0. Every handler that reads a group code depends
                    // on this offset.
                    ListGruppi = query_order_gruppiVirtuali.ToList();
                    //------

                    List_SpinnerGruppi = (from ob in List_SpinnerGruppi_y.Select(item => item).Union(ListGruppi.Select(item => item.Descrizione + " (" + item.CODICE + ")")) select ob).ToList();

                    // Rows are the placeholder and then one "Descrizione (CODICE)" label per
                    // group. For example, a group with code ABC and description VITI appears as
                    // "VITI (ABC)".
                    ArrayAdapter list_adapter_gruppi = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, List_SpinnerGruppi);
                    list_adapter_gruppi.SetDropDownViewResource(Resource.Layout.Spinner_Item);

                    // The subgroup spinner is filled only by this handler. Until a group selection
                    // is reported, it holds no rows.
                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList).ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(ricerca_avanzata_gruppo_ItemSelected);

                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList).Adapter = list_adapter_gruppi;
                }

                // The same four symbols back both the code and description filter spinners. The
                // selected text is passed unchanged to the adapter and saved, so a saved value
                // maps straight back to its index.
                List<string> List_Filtri = new List<string>();

                List_Filtri.Add("$");
                List_Filtri.Add("_$");
                List_Filtri.Add("$_");
                List_Filtri.Add("=");


                //--------------
                if (FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroCodice) != null)
                {
                    ArrayAdapter list_adapter_filtri = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, List_Filtri);
                    list_adapter_filtri.SetDropDownViewResource(Resource.Layout.Spinner_Item);

                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroCodice).Adapter = list_adapter_filtri;
                }                

                // Restores the code filter mode saved by the search handlers. The stored string is
                // looked up by text in the list above.
                FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroCodice).SetSelection(List_Filtri.FindIndex(fi => fi == RicercaAvanzataTipoFiltroCodice));

                //--------------
                if (FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroDescrizione) != null)
                {
                    ArrayAdapter list_adapter_filtri = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, List_Filtri);
                    list_adapter_filtri.SetDropDownViewResource(Resource.Layout.Spinner_Item);

                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroDescrizione).Adapter = list_adapter_filtri;
                }                

                // Restores the description filter mode in the same way.
                FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroDescrizione).SetSelection(List_Filtri.FindIndex(fi => fi == RicercaAvanzataTipoFiltroDescrizione));

                //--------------
                List<string> List_Ordinamenti = new List<string>();

                // Entries are the enum member names, so ricerca_avanzata_imposta_Click can turn
                // the selected text back into the enum with Enum.Parse.
                foreach (ArticoliBaseItemListAdapter.TipoOrdinamento ordinamento in Enum.GetValues(typeof(ArticoliBaseItemListAdapter.TipoOrdinamento)))
                    List_Ordinamenti.Add(ordinamento.ToString());


                if (FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerOrdinamentoArticoli) != null)
                {
                    ArrayAdapter list_adapter_ordinamenti = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, List_Ordinamenti);
                    list_adapter_ordinamenti.SetDropDownViewResource(Resource.Layout.Spinner_Item);

                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerOrdinamentoArticoli).Adapter = list_adapter_ordinamenti;
                }

                FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerOrdinamentoArticoli).SetSelection(List_Ordinamenti.FindIndex(fi => fi == RicercaAvanzataTipoOrdinamentoArticoli));

                //-------
                List<string> List_Tipi = new List<string>();

                foreach (TipoArticoli tipo_articolo in Enum.GetValues(typeof(TipoArticoli)))
                {
                    // FREQUENTI is left out only when the caller is ALTRO. Every other caller sees
                    // all article types.
                    if (mChiamante != CHIAMANTE.ALTRO || tipo_articolo != TipoArticoli.FREQUENTI)
                    {
                        List_Tipi.Add(tipo_articolo.ToString());
                    }
                }


                if (FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerTipoArticoli) != null)
                {
                    ArrayAdapter list_adapter_tipi = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, List_Tipi);
                    list_adapter_tipi.SetDropDownViewResource(Resource.Layout.Spinner_Item);

                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerTipoArticoli).Adapter = list_adapter_tipi;
                }

                // Any caller other than ALTRO selects the current type directly.
                if (mChiamante != CHIAMANTE.ALTRO)
                {
                    FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerTipoArticoli).SetSelection(List_Tipi.FindIndex(fi => fi == mTipoArticoli.ToString()));
                }
                else
                {
                    // For ALTRO, FREQUENTI is not in the list, so a current FREQUENTI type selects
                    // TUTTI instead.
                    if (mTipoArticoli == TipoArticoli.FREQUENTI)
                        FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerTipoArticoli).SetSelection(List_Tipi.FindIndex(fi => fi == TipoArticoli.TUTTI.ToString()));
                    else
                        FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerTipoArticoli).SetSelection(List_Tipi.FindIndex(fi => fi == mTipoArticoli.ToString()));
                }                

                // Restores the saved row-colouring option.
                FindViewById<CheckBox>(Resource.Id.RicercaAvanzataChecBoxRigheDiverse).Checked = RicercaAvanzataColoraRigheDiverse;
            }
            catch (Exception exc)
            {
                // Errors are shown to the user as a dialog rather than thrown to the caller.
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("Errore durante l'impostazione della ricerca avanzata:\r\n" + exc.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Rebuilds the subgroup spinner whenever the group selection changes. At position 0 (the
        /// placeholder), the subgroup spinner is disabled and holds only its own placeholder.
        /// Otherwise, the group code comes from ListGruppi at position minus one. Subgroups are
        /// codes longer than three whose first three characters, trimmed, equal that code. For
        /// example, group ABC matches ABC01 but not ABD01.
        /// </summary>
        void ricerca_avanzata_gruppo_ItemSelected (object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner) sender;
            
            try
            {
                string[] List_SpinnerSottoGruppi2 = { "--- SELEZIONA SOTTOGRUPPO ---" };
                var List_SpinnerSottoGruppi_y = List_SpinnerSottoGruppi2;

                // Reset first so that the placeholder case leaves an empty list. Then the search
                // handlers cannot read a subgroup from the previous group.
                ListSottoGruppi = new List<STDT_Maggrp>();

                var RicercaAvanzataSpinnerSottoGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerSottoGruppiList);
                if (e.Position > 0)
                {
                    RicercaAvanzataSpinnerSottoGruppiList.Enabled = true;

                    var gruppo = ListGruppi[e.Position - 1].CODICE;

                    var ListGruppi2 = PublicData.List_Maggrp.FindAll(fa => fa.CODICE.Trim().Length > 3 && fa.CODICE.Trim().Substring(0, 3).Trim() == gruppo);
                    
                    // Sorted by Descrizione to match the row order built below.
                    ListSottoGruppi = ListGruppi2.OrderBy(ob => ob.Descrizione).ToList();
                }
                else
                {
                    RicercaAvanzataSpinnerSottoGruppiList.Enabled = false;
                }

                List<string> List_SpinnerSottoGruppi = new List<string>();

                // Subgroup rows show only Descrizione, and Concat keeps one row per subgroup even
                // when descriptions repeat, so position minus one matches the ListSottoGruppi
                // entry.
                List_SpinnerSottoGruppi = (from ob in List_SpinnerSottoGruppi_y.Select(item => item).Concat(ListSottoGruppi.Select(item => item.Descrizione)) select ob).ToList();

                ArrayAdapter list_adapter_gruppi = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, List_SpinnerSottoGruppi);
                list_adapter_gruppi.SetDropDownViewResource(Resource.Layout.Spinner_Item);

                // A new adapter replaces the rows, so subgroup rows from the previous group no
                // longer appear.
                RicercaAvanzataSpinnerSottoGruppiList.Adapter = list_adapter_gruppi;                
            }
            catch (Exception exc)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("Errore durante la ricerca dei sottogruppi:\r\n" + exc.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Hides the panel, clears the matching visibility flag, saves that flag to the user
        /// configuration and shows the menu item that reopens the panel. On the default device
        /// type, one panel serves both search and settings. The search flag is cleared when set,
        /// otherwise the settings flag, using menu items 4 and 5. Other device types always clear
        /// the search flag.
        /// </summary>
        void close_ricercaavanzata_Click(object sender, EventArgs e)
        {
            var RicercaAvanzataLayout = (ScrollView)FindViewById(Resource.Id.RicercaAvanzataPanel);

            RicercaAvanzataLayout.Visibility = ViewStates.Gone;


            // Compares with the enum's default value, the zero member.
            if (PublicData.tipoDispositivo == default(PublicData.TipoDispositivo))
            {
                if (RicercaAvanzataVisibile == true)
                {
                    RicercaAvanzataVisibile = false;

                    Configurazioni.setRicercaAvanzataVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), RicercaAvanzataVisibile);

                    MyMenu.GetItem(4).SetVisible(true);
                }
                else
                {
                    RicercaAvanzataImpostaVisibile = false;

                    Configurazioni.setRicercaAvanzataImpostaVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), RicercaAvanzataImpostaVisibile);

                    MyMenu.GetItem(5).SetVisible(true);
                }
            }
            else
            {
                RicercaAvanzataVisibile = false;

                Configurazioni.setRicercaAvanzataVisibile(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), RicercaAvanzataVisibile);

                MyMenu.GetItem(4).SetVisible(true);
            }
        }

        /// <summary>
        /// Applies the advanced filter. Each missing widget or placeholder selection becomes an
        /// empty string. The two filter modes are also saved. Afterwards, the keyboard is hidden,
        /// the panel is closed and the subtitle shows total and filtered counts.
        /// </summary>
        void ricerca_avanzata_cerca_Click(object sender, EventArgs e)
        {
            try
            {
                EditText RicercaAvanzataDescrizione = FindViewById<EditText>(Resource.Id.RicercaAvanzataDescrizione);
                string sDescrizione = "";
                if (RicercaAvanzataDescrizione != null)
                {
                    sDescrizione = RicercaAvanzataDescrizione.Text;
                }

                EditText RicercaAvanzataPNT = FindViewById<EditText>(Resource.Id.RicercaAvanzataPNT);
                string sPNT = "";
                if (RicercaAvanzataPNT != null)
                {
                    sPNT = RicercaAvanzataPNT.Text;
                }

                Spinner RicercaAvanzataSpinnerGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList);
                string sGruppo = "";
                // Position 0 is the placeholder and leaves sGruppo empty.
                if (RicercaAvanzataSpinnerGruppiList != null && RicercaAvanzataSpinnerGruppiList.SelectedItemPosition > 0)
                {
                    var gruppo = RicercaAvanzataSpinnerGruppiList.SelectedItem;
                    // The minus one undoes the placeholder offset set up in
                    // ImpostaRicercaAvanzata.
                    sGruppo = ListGruppi[RicercaAvanzataSpinnerGruppiList.SelectedItemPosition - 1].CODICE; ;
                }

                Spinner RicercaAvanzataSpinnerSottoGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerSottoGruppiList);
                string sSottoGruppo = "";
                if (RicercaAvanzataSpinnerSottoGruppiList != null && RicercaAvanzataSpinnerSottoGruppiList.SelectedItemPosition > 0)
                {
                    // This lookup relies on ListSottoGruppi having been rebuilt by the group
                    // handler for the current group.
                    sSottoGruppo = ListSottoGruppi[RicercaAvanzataSpinnerSottoGruppiList.SelectedItemPosition - 1].CODICE;
                }

                Spinner RicercaAvanzataSpinnerFiltroCodice = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroCodice);
                string FColumnCodice = "";
                // The test is >= 0 because every row here is a real mode with no placeholder. A
                // negative position means nothing is selected, and the mode stays empty.
                if (RicercaAvanzataSpinnerFiltroCodice != null && RicercaAvanzataSpinnerFiltroCodice.SelectedItemPosition >= 0)
                {
                    FColumnCodice = RicercaAvanzataSpinnerFiltroCodice.SelectedItem.ToString();

                    // Saved on every search, so the next ImpostaRicercaAvanzata call restores this
                    // mode.
                    Configurazioni.setRicercaAvanzataTipoFiltroCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), FColumnCodice);
                }

                Spinner RicercaAvanzataSpinnerFiltroDescrizione = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroDescrizione);
                string FColumnDescrizione = "";
                if (RicercaAvanzataSpinnerFiltroDescrizione != null && RicercaAvanzataSpinnerFiltroDescrizione.SelectedItemPosition >= 0)
                {
                    FColumnDescrizione = RicercaAvanzataSpinnerFiltroDescrizione.SelectedItem.ToString();

                    Configurazioni.setRicercaAvanzataTipoFiltroDescrizione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), FColumnDescrizione);
                }

                // Only on TABLET10 are the list's text filter and the search view reset before the
                // advanced filter runs.
                if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
                {
                    //tablet
                    mListViewArticoli.ClearTextFilter();
                    mListViewArticoli.SetFilterText("");

                    mSearchArticoli = (SearchView)MyMenu.FindItem(Resource.Id.action_search).ActionView;
                    mSearchArticoli.Iconified = true;
                }

                // Group and subgroup are passed as codes, not labels. The filter modes are passed
                // as the spinner symbols.
                listAdapterArticoli.FilterAvanzatoList(sDescrizione,
                                                       sPNT,
                                                       sGruppo,
                                                       sSottoGruppo,
                                                       FColumnCodice,
                                                       FColumnDescrizione
                                                       );

                // Refresh so the list shows the filtered result.
                listAdapterArticoli.NotifyDataSetChanged();

                InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                if (imm != null && this.CurrentFocus != null)
                {
                    // CurrentFocus can be null when no view holds focus; the keyboard is then
                    // left as it is.
                    imm.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, 0);
                }

                // Closing also clears and saves the visibility flag, so the panel stays hidden
                // until it is reopened from the menu.
                close_ricercaavanzata_Click(sender, e);

                Title = Titolo;
                // For example, TotalCountInit 250 and Count 12 give "TOT: 250 - Filtro:12".
                ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count.ToString();

                if (mTipoArticoli == TipoArticoli.FREQUENTI)
                {
                    // For FREQUENTI, the customer code and destination description of the current
                    // document are appended.
                    ActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
                }
            }
            catch (Exception exc)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("Errore durante la ricerca avanzata:\r\n" + exc.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }


        /// <summary>
        /// Resets the advanced search. It empties both text fields and moves both group spinners to
        /// their placeholders. Then it runs FilterAvanzatoList with empty text, group and subgroup
        /// values, while keeping and re-saving the current filter modes. Unlike Search, it clears
        /// the list's text filter on every device type.
        /// </summary>
        void ricerca_avanzata_cerca_pulisci_Click(object sender, EventArgs e)
        {
            try
            {
                EditText RicercaAvanzataDescrizione = FindViewById<EditText>(Resource.Id.RicercaAvanzataDescrizione);
                string sDescrizione = "";
                if (RicercaAvanzataDescrizione != null)
                {
                    RicercaAvanzataDescrizione.Text = sDescrizione;
                }

                EditText RicercaAvanzataPNT = FindViewById<EditText>(Resource.Id.RicercaAvanzataPNT);
                string sPNT = "";
                if (RicercaAvanzataPNT != null)
                {
                    RicercaAvanzataPNT.Text = sPNT;
                }


                //++++++++++++
                Spinner RicercaAvanzataSpinnerGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList);
                string sGruppo = "";
                if (RicercaAvanzataSpinnerGruppiList != null)
                {
                    var list3 = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList);
                    // Selecting the placeholder lets the group handler, once the event fires,
                    // disable the subgroup spinner and empty its list.
                    list3.SetSelection(0);                    
                }

                Spinner RicercaAvanzataSpinnerSottoGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerSottoGruppiList);
                string sSottoGruppo = "";
                if (RicercaAvanzataSpinnerSottoGruppiList != null)
                {
                    var list3 = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerSottoGruppiList);
                    list3.SetSelection(0); 
                }


                Spinner RicercaAvanzataSpinnerFiltroCodice = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroCodice);
                string FColumnCodice = "";
                if (RicercaAvanzataSpinnerFiltroCodice != null && RicercaAvanzataSpinnerFiltroCodice.SelectedItemPosition >= 0)
                {
                    FColumnCodice = RicercaAvanzataSpinnerFiltroCodice.SelectedItem.ToString();

                    Configurazioni.setRicercaAvanzataTipoFiltroCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), FColumnCodice);
                }

                Spinner RicercaAvanzataSpinnerFiltroDescrizione = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroDescrizione);
                string FColumnDescrizione = "";
                if (RicercaAvanzataSpinnerFiltroDescrizione != null && RicercaAvanzataSpinnerFiltroDescrizione.SelectedItemPosition >= 0)
                {
                    FColumnDescrizione = RicercaAvanzataSpinnerFiltroDescrizione.SelectedItem.ToString();

                    Configurazioni.setRicercaAvanzataTipoFiltroDescrizione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), FColumnDescrizione);
                }

                //++++++++++++
                mListViewArticoli.ClearTextFilter();
                mListViewArticoli.SetFilterText("");

                mSearchArticoli = (SearchView)MyMenu.FindItem(Resource.Id.action_search).ActionView;
                mSearchArticoli.Iconified = true;

                // Apart from the filter modes, every argument is an empty string here, whatever
                // the spinners showed before the reset.
                listAdapterArticoli.FilterAvanzatoList(sDescrizione, 
                                                       sPNT, 
                                                       sGruppo,
                                                       sSottoGruppo,
                                                       FColumnCodice,
                                                       FColumnDescrizione
                                                       );

                listAdapterArticoli.NotifyDataSetChanged();

                InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                // The keyboard is hidden only when some view holds focus.
                if (this.CurrentFocus != null)
                    imm.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, 0);

                close_ricercaavanzata_Click(sender, e);

                Title = Titolo;
                ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count.ToString();

                if (mTipoArticoli == TipoArticoli.FREQUENTI)
                {
                    ActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
                }
            }
            catch (Exception exc)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("Errore durante la ricerca avanzata:\r\n" + exc.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Applies the settings. It reads sort order and article type on top of the search fields
        /// and rebuilds the list through ImpostazioniAvanzateList with the colouring option. It
        /// then saves colouring and sort order and makes the chosen type current. A null sender
        /// means the call came from code, not from a button.
        /// </summary>
        void ricerca_avanzata_imposta_Click(object sender, EventArgs e)
        {
            try
            {
                Spinner RicercaAvanzataSpinnerOrdinamentoArticoli = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerOrdinamentoArticoli);
                string sOrdinamentoSelezionato = "";
                if (RicercaAvanzataSpinnerOrdinamentoArticoli != null)
                {
                    // The selected text is an enum name parsed further down. A missing selection
                    // throws, and the outer catch shows the error dialog.
                    sOrdinamentoSelezionato = RicercaAvanzataSpinnerOrdinamentoArticoli.SelectedItem.ToString();
                }

                Spinner RicercaAvanzataSpinnerTipoArticoli = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerTipoArticoli);
                TipoArticoli sTipoArticoliSelezionato = TipoArticoli.TUTTI;
                if (RicercaAvanzataSpinnerTipoArticoli != null)
                {
                    sTipoArticoliSelezionato = (TipoArticoli)Enum.Parse(typeof(TipoArticoli), RicercaAvanzataSpinnerTipoArticoli.SelectedItem.ToString());
                }

                // Under an ALTRO caller, ImpostaRicercaAvanzata shows TUTTI when the current type
                // is FREQUENTI. Without this step, a call from code would switch the list away
                // from FREQUENTI.
                if (sender == null)
                {
                    //nel caso di offerte e sender null, poichè diventa FREQUENTI il tipoarticoli buttandolo sui tutti
                    if (mTipoArticoli == TipoArticoli.FREQUENTI)
                    {
                        sTipoArticoliSelezionato = TipoArticoli.FREQUENTI;
                    }
                }

                EditText RicercaAvanzataDescrizione = FindViewById<EditText>(Resource.Id.RicercaAvanzataDescrizione);
                string sDescrizione = "";
                if (RicercaAvanzataDescrizione != null)
                {
                    sDescrizione = RicercaAvanzataDescrizione.Text;
                }

                EditText RicercaAvanzataPNT = FindViewById<EditText>(Resource.Id.RicercaAvanzataPNT);
                string sPNT = "";
                if (RicercaAvanzataPNT != null)
                {
                    sPNT = RicercaAvanzataPNT.Text;
                }

                Spinner RicercaAvanzataSpinnerGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerGruppiList);
                string sGruppo = "";
                // This uses the same placeholder offset as the search handler.
                if (RicercaAvanzataSpinnerGruppiList != null && RicercaAvanzataSpinnerGruppiList.SelectedItemPosition > 0)
                {
                    sGruppo = ListGruppi[RicercaAvanzataSpinnerGruppiList.SelectedItemPosition - 1].CODICE;
                }

                Spinner RicercaAvanzataSpinnerSottoGruppiList = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerSottoGruppiList);
                string sSottoGruppo = "";
                if (RicercaAvanzataSpinnerSottoGruppiList != null && RicercaAvanzataSpinnerSottoGruppiList.SelectedItemPosition > 0)
                {
                    sSottoGruppo = ListSottoGruppi[RicercaAvanzataSpinnerSottoGruppiList.SelectedItemPosition - 1].CODICE;
                }

                Spinner RicercaAvanzataSpinnerFiltroCodice = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroCodice);
                string FColumnCodice = "";
                if (RicercaAvanzataSpinnerFiltroCodice != null && RicercaAvanzataSpinnerFiltroCodice.SelectedItemPosition >= 0)
                {
                    FColumnCodice = RicercaAvanzataSpinnerFiltroCodice.SelectedItem.ToString();

                    // Filter modes are saved here too, so the next panel setup restores them.
                    Configurazioni.setRicercaAvanzataTipoFiltroCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), FColumnCodice);
                }

                Spinner RicercaAvanzataSpinnerFiltroDescrizione = FindViewById<Spinner>(Resource.Id.RicercaAvanzataSpinnerFiltroDescrizione);
                string FColumnDescrizione = "";
                if (RicercaAvanzataSpinnerFiltroDescrizione != null && RicercaAvanzataSpinnerFiltroDescrizione.SelectedItemPosition >= 0)
                {
                    FColumnDescrizione = RicercaAvanzataSpinnerFiltroDescrizione.SelectedItem.ToString();

                    Configurazioni.setRicercaAvanzataTipoFiltroDescrizione(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), FColumnDescrizione);
                }

                CheckBox RicercaAvanzataChecBoxRigheDiverse = FindViewById<CheckBox>(Resource.Id.RicercaAvanzataChecBoxRigheDiverse);

                ArticoliBaseItemListAdapter.TipoOrdinamento it = (ArticoliBaseItemListAdapter.TipoOrdinamento)Enum.Parse(typeof(ArticoliBaseItemListAdapter.TipoOrdinamento), sOrdinamentoSelezionato);
                // Set before ImpostazioniAvanzateList runs, so that call sees the new sort order.
                listAdapterArticoli.tipoOrdinamento = it;


                listAdapterArticoli.ImpostazioniAvanzateList(sDescrizione, 
                                                             sPNT, 
                                                             sGruppo, 
                                                             sSottoGruppo, 
                                                             sTipoArticoliSelezionato,
                                                             RicercaAvanzataChecBoxRigheDiverse.Checked,
                                                             FColumnCodice,
                                                             FColumnDescrizione
                                                             );

                listAdapterArticoli.NotifyDataSetChanged();

                // If no view has focus, the exception is swallowed here and the close call below
                // is skipped, so the panel stays visible. The title, type and settings steps after
                // this still run.
                try
                {
                    InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, 0);

                    close_ricercaavanzata_Click(sender, e);
                }
                catch { };


                Title = Titolo;
                // The counts are read after the list has been rebuilt.
                ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count.ToString();

                if (mTipoArticoli == TipoArticoli.FREQUENTI)
                {
                    ActionBar.Subtitle += " (CL: " + PublicData.Documento.CodiceCliente + " - " + PublicData.Documento.STDT_Destinazione.Descrizione + ")";
                }


                // Set only after the subtitle, so the FREQUENTI suffix above still follows the
                // previous type.
                mTipoArticoli = sTipoArticoliSelezionato;

                // Both values are saved only when every step above succeeds. An earlier exception
                // jumps to the catch, and nothing is saved.
                Configurazioni.setRicercaAvanzataColoraRigheDiverse(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), RicercaAvanzataChecBoxRigheDiverse.Checked);
                Configurazioni.setRicercaAvanzataTipoOrdinamento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), sOrdinamentoSelezionato);
            }
            catch (Exception exc)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog("Errore durante le impostazioni della ricerca avanzata:\r\n" + exc.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Hides the calculator panel, clears and saves the totals visibility flag, and shows menu
        /// item 2 again so the panel can be reopened.
        /// </summary>
        void close_calcolatrice_Click(object sender, EventArgs e)
        {
            var CalcolatriceLayout = (ScrollView)FindViewById(Resource.Id.Calcolatrice);

            CalcolatriceLayout.Visibility = ViewStates.Gone;

            TotaliVisibili = false;
            Configurazioni.setTotaliVisibiliArticoli(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this), TotaliVisibili);

            MyMenu.GetItem(2).SetVisible(true);
        }


    }
}
