/*
 * Builds and refreshes the article list of the easy-document activity, and defines the adapter
 * that narrows that list by characteristics. RefreshList waits for data loading to end and reloads
 * the advanced price lists. It then builds a new ArticoliBaseItemListAdapter and, on the UI
 * thread, attaches it to the list view and writes the totals into the action bar subtitle. The
 * adapter holds two lists: articoliFilterBase, the full set from ArticoliList, and articoliFilter,
 * the subset that is shown. A change of characteristics rebuilds the base, reapplies the text
 * filter and then keeps only the articles linked to the selected characteristics.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using belvobex.Core;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using static belvobex.Core.PublicData;
using SearchView = Android.Widget.SearchView;

namespace belvobex
{
    public partial class ac_EasyDocumento : Android.App.Activity, SearchView.IOnQueryTextListener, System.IDisposable, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        public string mGruppo = "";
        private string Titolo = "";
        private string EtichettaMarginalita = "";
        private MagartManager manager_magart = new MagartManager();
        private VariantiManager manager_varianti = new VariantiManager();
        private RichiestaPasswordAutomatiche manager_richiesta_password = new RichiestaPasswordAutomatiche();

        private CaratteristicheManager manager_caratteristiche = new CaratteristicheManager();
        private List<CARATTERISTICHE> ListCaratteristiche = new List<CARATTERISTICHE>();
        private List<int> IndexCaratteristicheSelect = new List<int>();

        private int indexRowUpdate = -1;
        private string NumeroDocumento = "";
        private string errori = "";

        void RefreshList()
        {
            // Polls OnLoadDati with no pause and moves on only once it reads false, so the adapter
            // is built after loading has ended.
            do
            {

            } while (OnLoadDati == true);

            // The transaction is used only by the error dialog in the catch block.
            var trx = FragmentManager.BeginTransaction();

            try
            {
                CaricaListiniEvoluti();

                mListViewArticoli = FindViewById<ListView>(Resource.Id.mListViewArticoli);


                if (mListViewArticoli != null)
                {

                    listAdapterArticoli = new ArticoliBaseItemListAdapter(this, this, mTipoArticoli, mGruppo, VisualizzaFrequentiIntestazione);

                    // The adapter is built on the calling thread. Swapping it into the list view
                    // and updating the subtitle touch views, so they go through RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        CaricaGruppi();
                        mListViewArticoli.Adapter = null;

                        mListViewArticoli.Adapter = listAdapterArticoli;

                        var actionBar = ActionBar;

                        // With TotalCountInit 120 and Count 35 in DISPONIBILI mode, the subtitle
                        // reads "TOT: 120 - Filtro:35 (DISPONIBILI)".
                        actionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count.ToString();

                        if (mTipoArticoli == TipoArticoli.DISPONIBILI)
                        {
                            actionBar.Subtitle = actionBar.Subtitle + " (DISPONIBILI)";
                        }
                    });

                }
            }
            catch (System.Exception ex)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, trx, AlertMessage.TipoAlert.Errore);
            }
        }

        public partial class ArticoliBaseItemListAdapter : BaseAdapter
        {
            Activity context;
            ac_EasyDocumento activity;

            public List<MAGART> articoliFilter;
            public List<MAGART> articoliFilterBase;
            private TipoArticoli mTipoArticoli;
            private string mGruppo;
            public bool VisualizzaFrequentiIntestazione;
            public bool ControllareferenzeIntestazione;

            public string filter = "";
            private int mTotalCountInit;
            private List<MeldaVia.STDT_Maggrp> gruppiSottogruppi = new List<MeldaVia.STDT_Maggrp>();
            private List<MAGAZZINO> ListMagazzino = new List<MAGAZZINO>();

            ANAGRAFE AnagrafeDestinazione = new ANAGRAFE();
            private AnagrafeManager anagrafe_manager = new AnagrafeManager();
            private MagartManager manager_magart = new MagartManager();

            private bool RicercaArticoliSoloCodice;
            private bool VisualizzaCaratteristicheInLista = true;
            private CaratteristicheManager manager_caratteristiche = new CaratteristicheManager();
            /// <summary>
            /// Static, so one flag is shared by every adapter instance.
            /// </summary>
            public static bool mBusy;
            public bool InCanvasRicerca;
            private List<string> ListaCaratteristicheSelezionate;
            private bool CaratteristicheVisible;
            public ArticoliBaseItemListAdapter(Activity context, ac_EasyDocumento activity, TipoArticoli mTipoArticoli, string mGruppo, bool VisualizzaFrequentiIntestazione)
            {

                // The destination customer is looked up by the client code of the current global
                // document, and the warehouse movements and search settings are read before the
                // lists are built.
                AnagrafeDestinazione = anagrafe_manager.GetAnagrafica(belvobex.Core.PublicData.Documento.CodiceCliente);
                ListaCaratteristicheSelezionate = new List<string>();


                MagazzinoManager manager_magazzino = new MagazzinoManager();
                ListMagazzino = manager_magazzino.GetMovimentiMagazzino();



                this.context = context;
                this.activity = activity;
                this.mTipoArticoli = mTipoArticoli;
                this.mGruppo = mGruppo;
                this.VisualizzaFrequentiIntestazione = VisualizzaFrequentiIntestazione;

                ControllareferenzeIntestazione = MeldaVia.Configurazioni.getControllaReferenzeIntestazione(ref List_Config);

                RicercaArticoliSoloCodice = MeldaVia.Configurazioni.getRicercaArticoliSoloCodice(ref List_Config);
                VisualizzaCaratteristicheInLista = MeldaVia.Configurazioni.getRicercaArticoliVisualizzaCaratteristiche(ref List_Config);
                // Characteristics count as visible only when at least one exists and the
                // configuration enables them in the list.
                CaratteristicheVisible = manager_caratteristiche.GetCaratteristiche().Count > 0 && VisualizzaCaratteristicheInLista;

                articoliFilterBase = ArticoliList();

                // articoliFilter starts as the same list object as articoliFilterBase, not a copy.
                articoliFilter = articoliFilterBase;
            }

            public int TotalCountInit
            {
                get { return mTotalCountInit; }
            }

            public void ChangeFiltroCaratteristiche(List<string> CodiciCaratteristiche)
            {
                // The order matters here. The base is rebuilt first, then FilterList reapplies the
                // current text filter. SetFilterCaratteristiche(false) then narrows that result
                // instead of resetting it to the base, so the text filter and the characteristics
                // filter stay combined. TotalCountInit becomes the size of the new base.
                ListaCaratteristicheSelezionate = CodiciCaratteristiche;

                articoliFilterBase = ArticoliList();

                FilterList(filter);

                SetFilterCaratteristiche(false);
                mTotalCountInit = articoliFilterBase.Count;

            }

            /// <summary>
            /// With set_filter_base true, the shown list is first reset to the full base. An empty
            /// selection removes nothing further. Otherwise an article is kept when its CODICE
            /// equals any code returned for the selection: codes A1 and B2 over articles A1 and C3
            /// leave only A1, and repeated codes do not duplicate articles.
            /// </summary>
            private void SetFilterCaratteristiche(bool set_filter_base = true)
            {
                if (set_filter_base)
                {
                    articoliFilter = articoliFilterBase;
                }

                if (ListaCaratteristicheSelezionate.Count > 0)
                {
                    List<string> ArticoliPerCaratteristiche = manager_caratteristiche.GetArticoliByCaratteristiche(ListaCaratteristicheSelezionate);

                    articoliFilter = articoliFilter.Where(w => ArticoliPerCaratteristiche.Any(codice => w.CODICE == codice)).ToList();
                }
            }

        }
    }
}
