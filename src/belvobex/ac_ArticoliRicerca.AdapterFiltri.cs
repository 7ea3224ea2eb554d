/*
 * Defines part of a list adapter for the article search screen: it keeps a base article list and a
 * narrowed list that is shown. The constructor and the two Change methods rebuild the base list
 * with getFilterListInit, then set articoliFilter from it, narrowing by the selected
 * characteristic codes. When a non-default sort is active it is applied again through
 * ImpostazioniAvanzateList. Count reads the narrowed list, while mTotalCountInit records the size
 * of the base list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_ArticoliRicerca : Activity, Android.Widget.SearchView.IOnQueryTextListener, Android.Widget.AbsListView.IOnScrollListener, Android.Widget.SearchView.IOnCloseListener
    {
        public partial class ArticoliBaseItemListAdapter : Android.Widget.BaseAdapter
        {
            private bool VisualizzaCaratteristicheInLista = true;

            private TipoLotto tipoLotto = TipoLotto.TUTTI;

            public ArticoliBaseItemListAdapter(Activity context, ac_ArticoliRicerca activity, ac_ArticoliRicerca.TipoArticoli mTipoArticoli,
                ac_ArticoliRicerca.CHIAMANTE mChiamante, bool VisualizzaFrequentiIntestazione, bool ListaArticoliEstesaVarianti,
                bool ControllaReferenzeIntestazione, bool RicercaArticoliSoloCodice, bool InserisciResiOn, bool PromozioniListinoComeOfferte)
            {
                // Starts empty, so the first SetFilterCaratteristiche call leaves the base list
                // unfiltered.
                ListaCaratteristicheSelezionate = new List<string>();
                VisualizzaCaratteristicheInLista = MeldaVia.Configurazioni.getRicercaArticoliVisualizzaCaratteristiche(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

                this.InserisciResiOn = InserisciResiOn;

                // The destination registry record is looked up only for this caller and only when
                // a document is open; otherwise it keeps the empty ANAGRAFE from its field
                // initializer.
                if (mChiamante == CHIAMANTE.AltroDocumentoOrdine)
                {
                    if (PublicData.Documento != null)
                    {
                        AnagrafeDestinazione = anagrafe_manager.GetAnagrafica(PublicData.Documento.CodiceCliente);
                    }
                }

                InCarrello = false;

                this.context = context;
                this.activity = activity;

                this.mTipoArticoli = mTipoArticoli;
                this.mChiamante = mChiamante;

                PathImmagini = PublicData.getPathImmagini();

                this.VisualizzaFrequentiIntestazione = VisualizzaFrequentiIntestazione;
                this.ListaArticoliEstesaVarianti = ListaArticoliEstesaVarianti;
                this.ControllareferenzeIntestazione = ControllaReferenzeIntestazione;
                this.RicercaArticoliSoloCodice = RicercaArticoliSoloCodice;
                this.PromozioniListinoComeOfferte = PromozioniListinoComeOfferte;

                tipoOrdinamento = TipoOrdinamento.DEFAULT;

                CaricateTabelleGruppiSottoGruppi = false;

                tipoLotto = TipoLotto.TUTTI;

                // The lot display type is read from the open document's type and code; for any
                // other caller, or with no document, it stays TUTTI.
                if (mChiamante == CHIAMANTE.AltroDocumentoOrdine)
                {
                    if (PublicData.Documento != null)
                    {
                        STDT_Docrig d_r = new STDT_Docrig();
                        tipoLotto = d_r.getTipologiaVisualizzazioneLotto(
                            PublicData.Documento.TipoDocumento,
                            PublicData.Documento.CodiceDocumento,
                            PublicData.List_Docana,
                            PublicData.List_ModuliConfig);
                    }
                }               
                

                // Every field above is assigned before the base list is built, so
                // getFilterListInit sees this call's settings.
                articoliFilterBase = getFilterListInit();

                SetFilterCaratteristiche(true);

                // Records the size of the base list, not of the characteristic-filtered list.
                mTotalCountInit = articoliFilterBase.Count;
            }

            private void SetFilterCaratteristiche(bool set_filter_base = true)
            {
                // With true, articoliFilter points at the same list object as articoliFilterBase;
                // with false it keeps its current content and is only narrowed.
                if (set_filter_base) //Viene passato l'articoli filter base...
                {
                    articoliFilter = articoliFilterBase;
                }

                if (ListaCaratteristicheSelezionate.Count > 0)
                {
                    List<string> ArticoliPerCaratteristiche = manager_caratteristiche.GetArticoliByCaratteristiche(ListaCaratteristicheSelezionate);

                    // Keeps only articles whose CODICE is among the returned codes, e.g. base
                    // A,B,C with returned B,C,D gives B,C. ToList builds a new list, so the base
                    // list is not altered.
                    articoliFilter = articoliFilter.Where(w => ArticoliPerCaratteristiche.Any(codice => w.CODICE == codice)).ToList();
                }
            }

            public void ChangeTipoFiltroArticoli(ac_ArticoliRicerca.TipoArticoli mTipoArticoli)
            {
                this.mTipoArticoli = mTipoArticoli;

                articoliFilterBase = getFilterListInit();

                // This method does not call FilterList, so articoliFilter restarts from the whole
                // new base list narrowed only by characteristics.
                SetFilterCaratteristiche(true);

                if (tipoOrdinamento != TipoOrdinamento.DEFAULT)
                {
                    ImpostazioniAvanzateList("", "", "", "", mTipoArticoli, ColoraRigheDiverse, "", ""); //Mantiene l'ordinamento X nello stesso specificando il mTipoArticoli
                }

                mTotalCountInit = articoliFilterBase.Count;
            }

            public void ChangeFiltroCaratteristiche(List<string> CodiciCaratteristiche)
            {
                // Stores the caller's list reference; an empty list turns the characteristic
                // filter off.
                ListaCaratteristicheSelezionate = CodiciCaratteristiche;

                articoliFilterBase = getFilterListInit();

                // The text filter runs first, then SetFilterCaratteristiche(false) narrows its
                // result, so both filters apply together.
                FilterList(filter);

                SetFilterCaratteristiche(false);

                // A custom sort is reapplied after every rebuild because the new list comes back
                // in the order getFilterListInit gives.
                if (tipoOrdinamento != TipoOrdinamento.DEFAULT)
                {
                    ImpostazioniAvanzateList("", "", "", "", mTipoArticoli, ColoraRigheDiverse, "", ""); 
                }

                mTotalCountInit = articoliFilterBase.Count;
            }

            public override int Count
            {
                get
                {
                    // Returns 0 when articoliFilter is null, so the list view shows no rows.
                    if (articoliFilter == null)
                    {
                        return 0;
                    }
                    return articoliFilter.Count;
                }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // Returns only the position; callers must look up the article in articoliFilter
                // themselves.
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Text of the manual search; ChangeFiltroCaratteristiche passes it to FilterList so
            /// the text search survives a change of characteristics.
            /// </summary>
            public string filter = ""; //filtro esterno ricerca "manuale"...

            private List<MeldaVia.STDT_Maggrp> gruppiSottogruppi = new List<MeldaVia.STDT_Maggrp>();


            public List<ViewHolderDati> ListHolderDati { get; set; }

            private RENRIRIA.BL.Managers.AnagrafeManager anagrafe_manager = new RENRIRIA.BL.Managers.AnagrafeManager();
            private RENRIRIA.BL.Managers.MagartManager manager_magart = new RENRIRIA.BL.Managers.MagartManager();
            private RENRIRIA.BL.Managers.MagazzinoManager manager_magazzino = new RENRIRIA.BL.Managers.MagazzinoManager();
            private RENRIRIA.BL.Managers.CaratteristicheManager manager_caratteristiche = new RENRIRIA.BL.Managers.CaratteristicheManager();
            /// <summary>
            /// Replaced only in the constructor for the AltroDocumentoOrdine caller with an open
            /// document.
            /// </summary>
            private PELLEDEX.Models.ANAGRAFE AnagrafeDestinazione = new PELLEDEX.Models.ANAGRAFE();
            private string InfoSegnalazione = "";
        }
    }
}
