/*
 * Keeps the warehouse screen's article list and the stock totals its rows show. The constructor
 * reads two user settings, loads the stock movements and sums them per article, then builds the
 * base list and shows all of it. ChangeTipoFiltroArticoli repeats that load for another list type
 * and applies the stored search text again. In both paths CaricaMagazzino runs before
 * getFilterListInit, so the totals are rebuilt before the base list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using MeldaVia;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_Magazzino
    {
        /// <summary>
        /// The articles of the warehouse screen with their stock: the state and the constructor
        /// of the adapter whose filters (getFilterListInit, FilterList) and rows (GetView) stand
        /// in the other parts.
        /// </summary>
        public partial class ArticoliBaseItemListAdapter
        {
            private Activity context;
            private TipoArticoli mTipoArticoli;
            private CHIAMANTE mChiamante;
            public List<MAGART> articoliFilterBase = new List<MAGART>();
            public List<MAGART> articoliFilter = new List<MAGART>();
            public string filter = "";
            private bool RicercaArticoliSoloCodice;
            private int mTotalCountInit;
            private MagartManager manager_magart = new MagartManager();
            private Configurazioni.ControlliEnum ConfigBloccoGiacenzeBox;

            // The stock movements, and their totals per article (and variants, when the list
            // shows them) that the rows display.
            private List<MAGAZZINO> List_Magazzino;
            private List<MagRaggr> ListMag;

            /// <summary>
            /// Articles loaded before the filter of the list type is applied.
            /// </summary>
            public int TotalCountInit
            {
                get { return mTotalCountInit; }
            }

            public ArticoliBaseItemListAdapter(Activity context, TipoArticoli mTipoArticoli, CHIAMANTE mChiamante)
            {
                this.context = context;
                this.mTipoArticoli = mTipoArticoli;
                this.mChiamante = mChiamante;
                RicercaArticoliSoloCodice = Configurazioni.getRicercaArticoliSoloCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
                ConfigBloccoGiacenzeBox = Configurazioni.getConfigBloccoGiacenzeBox(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

                // Movements and totals are loaded before the base list is built, the same order
                // ChangeTipoFiltroArticoli keeps.
                CaricaMagazzino();
                articoliFilterBase = getFilterListInit();
                // Both fields point to the same list object, not a copy, so the rows start out as
                // the whole base list with no text filter.
                articoliFilter = articoliFilterBase;
            }

            /// <summary>
            /// Shows the articles of another list type, keeping the text filter.
            /// </summary>
            public void ChangeTipoFiltroArticoli(TipoArticoli mTipoArticoli)
            {
                this.mTipoArticoli = mTipoArticoli;
                CaricaMagazzino();
                articoliFilterBase = getFilterListInit();
                // The stored text is passed back in, so a search typed before the type change
                // still applies to the new base list.
                FilterList(filter);
            }

            void CaricaMagazzino()
            {
                List_Magazzino = new MagazzinoManager().GetMovimentiMagazzino();
                // Movements are grouped and every quantity is summed. With variants off, both
                // variant keys are "", so an article gets one row: two movements of article A with
                // Giacenza 3 and -1 become one MagRaggr with Giacenza 2. With variants on, there
                // is one row per article and variant pair.
                ListMag = (from x in List_Magazzino
                           group x by new
                           {
                               x.CODICE_ARTICOLO,
                               VARIANTE1 = ac_Magazzino.ListaArticoliEstasaVarianti ? x.VARIANTE1 : "",
                               VARIANTE2 = ac_Magazzino.ListaArticoliEstasaVarianti ? x.VARIANTE2 : ""
                           } into g
                           select new MagRaggr
                           {
                               CODICE_ARTICOLO = g.Key.CODICE_ARTICOLO,
                               VARIANTE1 = g.Key.VARIANTE1,
                               VARIANTE2 = g.Key.VARIANTE2,
                               Giacenza = g.Sum(s => s.Giacenza),
                               GiacenzaBox = g.Sum(s => s.GiacenzaBox),
                               Reso = g.Sum(s => s.Reso),
                               Carico = g.Sum(s => s.Carico),
                               Vendita = g.Sum(s => s.Vendita),
                               Omaggio = g.Sum(s => s.Omaggio),
                               RettificaNegativa = g.Sum(s => s.RettificaNegativa),
                               RettificaPositiva = g.Sum(s => s.RettificaPositiva)
                           }).ToList();
            }
        }
    }
}
