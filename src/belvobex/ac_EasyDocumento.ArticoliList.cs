/*
 * Builds the article list shown by the nested adapter, according to the mode in mTipoArticoli and
 * an optional group prefix in mGruppo. It loads the article rows once and records their count in
 * mTotalCountInit. A switch then narrows the rows by joining them against shared data in
 * PublicData (frequent items, offers, references, document rows) or against the stock rows in
 * ListMagazzino. ListaArticoliEstasaVarianti decides whether variants stay as separate rows and
 * whether the joins compare them. Every path ends by passing the result through
 * Func_Generiche.getArticoliPerDocumento for the current document code.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using PELLEDEX;
using Models = PELLEDEX.Models;
using belvobex.Core;
using iTextSharp.text;
using iTextSharp.text.pdf;
using MeldaVia;

namespace belvobex
{
    public partial class ac_EasyDocumento : Activity, SearchView.IOnQueryTextListener, ListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        #region TIPI
        /// <summary>
        /// The members carry explicit numbers 0 to 5, so a stored or passed integer maps to the
        /// same mode as long as these values are kept; mTipoArticoli selects the matching case in
        /// ArticoliList.
        /// </summary>
        public enum TipoArticoli
        {
            TUTTI = 0,
            FREQUENTI = 1,
            OFFERTE = 2,
            DISPONIBILI = 3,
            REFERENZE = 4,
            INDOCUMENTO = 5
        }

        public partial class ArticoliBaseItemListAdapter : BaseAdapter
        {
            /// <summary>
            /// Returns a new list on each call. It reads mTipoArticoli, mGruppo,
            /// ListaArticoliEstasaVarianti, VisualizzaFrequentiIntestazione,
            /// ControllareferenzeIntestazione and the shared PublicData collections, so all of
            /// these must be set before the adapter asks for its items. As a side effect it
            /// overwrites mTotalCountInit.
            /// </summary>
            private List<Models.MAGART> ArticoliList()
            {
                // Stays empty if mTipoArticoli holds a value that no case handles, because the
                // switch has no default; that empty list still goes through
                // getArticoliPerDocumento.
                List<Models.MAGART> FilterList = new List<Models.MAGART>();
                List<Models.MAGART> FilteredList = new List<Models.MAGART>();
                // When variants are kept, each code and variant pair is its own row and later
                // joins compare all three fields; otherwise the rows are reduced to plain codes.
                if(ListaArticoliEstasaVarianti)
                {
                    // Loads only the five named columns. The TUTTI case keeps rows in the order
                    // returned here, while the other cases sort by Descrizione themselves.
                    FilteredList = manager_magart.GetMagartDeferredColumns("CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", "","Descrizione");
                }
                else
                {
                    // The extra "CODICE" argument is passed only on this path. Each row is then
                    // changed in place: the variant suffix is cut from its description and both
                    // variants are blanked, so later code sees only the code. Example: Descrizione
                    // "SHIRT (RED.L)" with Variante1 "RED" and Variante2 "L" becomes "SHIRT " with
                    // a trailing space. A description without that exact suffix is left as it is.
                    FilteredList = manager_magart.GetMagartDeferredColumns("CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", "", "Descrizione","CODICE").Select(x=>{x.Descrizione=x.Descrizione.Replace("("+x.Variante1+"."+x.Variante2+")",""); x.Variante1=""; x.Variante2="";return x; }).ToList();
                }

                // Taken before the mode and group filters, so it counts every loaded row, not the
                // rows returned.
                mTotalCountInit = FilteredList.Count();
                // Every case follows the same pattern. An empty mGruppo uses all rows; otherwise
                // only rows whose GruppoMagazzino starts with mGruppo are used. For example, "01"
                // keeps groups "01" and "0105" but not "10".
                switch (mTipoArticoli)
                {
                    case TipoArticoli.TUTTI:
                        if (mGruppo == "") { FilterList = FilteredList; }
                        else { FilterList = FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo)); } 
                        break;
                    // Availability comes from ListMagazzino, not from any column of the loaded
                    // rows, and the totals are recomputed on every call.
                    case TipoArticoli.DISPONIBILI:
                        if (mGruppo == "")
                        {
                            // Totals Giacenza per article code over all stock rows, whatever their
                            // variant.
                            var SumGiacenzaPerArt = from RigheMag in ListMagazzino
                                                    group RigheMag by RigheMag.CODICE_ARTICOLO into MagaGroup
                                                    select new { Codice = MagaGroup.Key, Giacenza = MagaGroup.Sum(s => s.Giacenza) };

                            // The inner join drops articles that have no stock rows at all, and
                            // the filter drops those whose rows add up to zero, so negative totals
                            // still show. Example: rows of 5 and -5 give 0 and the article is
                            // hidden; rows of 3 and -5 give -2 and it is shown.
                            FilterList = (from item in FilteredList
                                          join sub in SumGiacenzaPerArt
                                            on item.CODICE equals sub.Codice
                                          where sub.Giacenza != 0
                                          orderby item.Descrizione
                                          select item).ToList();
                        }
                        else
                        {
                            // The mGruppo prefix filter applies to the articles only, not to the
                            // stock rows being summed.
                            var SumGiacenzaPerArt = from RigheMag in ListMagazzino
                                                    group RigheMag by RigheMag.CODICE_ARTICOLO into MagaGroup
                                                    select new { Codice = MagaGroup.Key, Giacenza = MagaGroup.Sum(s => s.Giacenza) };

                            FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                          join sub in SumGiacenzaPerArt
                                            on item.CODICE equals sub.Codice
                                          where sub.Giacenza != 0
                                          orderby item.Descrizione
                                          select item).ToList();
                        }
                        break;
                    // Frequent items are an inner join against PublicData.List_Frequenti limited
                    // to the document's customer. Articles never listed for that customer are
                    // dropped, and the results are sorted by description.
                    case TipoArticoli.FREQUENTI:
                        if (mGruppo == "")
                        {
                            // With VisualizzaFrequentiIntestazione set, frequent items also come
                            // from any customer whose code shares the first six characters with
                            // the document's customer.
                            if(VisualizzaFrequentiIntestazione)
                            {
                                if(!ListaArticoliEstasaVarianti)
                                {
                                    // Variants were blanked earlier, so this join uses the code
                                    // alone and a frequent entry matches the single row of that
                                    // article.
                                    FilterList = (from item in FilteredList
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente || Func_Generiche.StessaIntestazione(fa.CODICE_CLIENTE, PublicData.Documento.CodiceCliente)).Select(se => new { CODICE_ARTICOLO = se.CODICE_ARTICOLO, CODICE_CLIENTE = se.CODICE_CLIENTE }).Distinct()
                                                    on item.CODICE equals sub.CODICE_ARTICOLO
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                                else
                                {
                                    // Here the join key is the code plus both variants, so only
                                    // the exact variant pairs recorded as frequent appear. An
                                    // entry whose variants differ from every row matches nothing.
                                    FilterList = (from item in FilteredList
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente || Func_Generiche.StessaIntestazione(fa.CODICE_CLIENTE, PublicData.Documento.CodiceCliente)).Select(se => new { CODICE_ARTICOLO = se.CODICE_ARTICOLO, CODICE_CLIENTE = se.CODICE_CLIENTE, VARIANTE1=se.VARIANTE1,VARIANTE2=se.VARIANTE2 }).Distinct()
                                                    on new { Codice = item.CODICE,Variante1=item.Variante1,Variante2=item.Variante2 } equals new { Codice = sub.CODICE_ARTICOLO, Variante1 = sub.VARIANTE1, Variante2 = sub.VARIANTE2 }
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                            }
                            else
                            {
                                if(!ListaArticoliEstasaVarianti)
                                {
                                    // Reduces the entries to distinct article codes first, so
                                    // several frequent entries for the same code still yield the
                                    // article once.
                                    FilterList = (from item in FilteredList
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente).Select(se => se.CODICE_ARTICOLO).Distinct()
                                                    on item.CODICE equals sub
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                                else
                                {
                                    FilterList = (from item in FilteredList
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente).Select(se => new { CODICE_ARTICOLO = se.CODICE_ARTICOLO, VARIANTE1 = se.VARIANTE1, VARIANTE2 = se.VARIANTE2 }).Distinct()
                                                    on new { Codice = item.CODICE, Variante1 = item.Variante1, Variante2 = item.Variante2 } equals new { Codice = sub.CODICE_ARTICOLO, Variante1 = sub.VARIANTE1, Variante2 = sub.VARIANTE2 }
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                            }
                        }
                        else
                        {
                            // Same four joins as the branch above, but run on the articles left
                            // after the mGruppo prefix filter.
                            if(VisualizzaFrequentiIntestazione)
                            {
                                if(!ListaArticoliEstasaVarianti)
                                {
                                    FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente || Func_Generiche.StessaIntestazione(fa.CODICE_CLIENTE, PublicData.Documento.CodiceCliente)).Select(se => new { CODICE_ARTICOLO = se.CODICE_ARTICOLO, CODICE_CLIENTE = se.CODICE_CLIENTE }).Distinct()
                                                    on item.CODICE equals sub.CODICE_ARTICOLO
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                                else

                                {
                                    FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente || Func_Generiche.StessaIntestazione(fa.CODICE_CLIENTE, PublicData.Documento.CodiceCliente)).Select(se => new { CODICE_ARTICOLO = se.CODICE_ARTICOLO, CODICE_CLIENTE = se.CODICE_CLIENTE, VARIANTE1 = se.VARIANTE1, VARIANTE2 = se.VARIANTE2 }).Distinct()
                                                    on new { Codice = item.CODICE, Variante1 = item.Variante1, Variante2 = item.Variante2 } equals new { Codice = sub.CODICE_ARTICOLO, Variante1 = sub.VARIANTE1, Variante2 = sub.VARIANTE2 }
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                            }
                            else
                            {
                                if(!ListaArticoliEstasaVarianti)
                                {
                                    FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente).Select(se => se.CODICE_ARTICOLO).Distinct()
                                                    on item.CODICE equals sub
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                                else
                                {
                                    FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                  join sub in PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == PublicData.Documento.CodiceCliente).Select(se => new { CODICE_ARTICOLO = se.CODICE_ARTICOLO, VARIANTE1 = se.VARIANTE1, VARIANTE2 = se.VARIANTE2 }).Distinct()
                                                    on new { Codice = item.CODICE, Variante1 = item.Variante1, Variante2 = item.Variante2 } equals new { Codice = sub.CODICE_ARTICOLO, Variante1 = sub.VARIANTE1, Variante2 = sub.VARIANTE2 }
                                                  orderby item.Descrizione
                                                  select item).ToList();
                                }
                            }
                        }
                        break;
                    // An offer counts only when today lies between DataInizio and DataFine, both
                    // inclusive, compared with DateTime.Today, which is the local date at
                    // midnight. Offers are matched by article code only, never by variant.
                    case TipoArticoli.OFFERTE:
                        if (mGruppo == "")
                        {
                            // Distinct codes mean an article with several active offers appears
                            // only once.
                            FilterList = (from item in FilteredList
                                          join sub in PublicData.List_Offerte.FindAll(a => a.DataInizio <= DateTime.Today && a.DataFine >= DateTime.Today).Select(a => a.CodiceArticolo).Distinct()
                                            on item.CODICE equals sub
                                          orderby item.Descrizione
                                          select item).ToList();
                        }
                        else
                        {
                            FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                          join sub in PublicData.List_Offerte.FindAll(a => a.DataInizio <= DateTime.Today && a.DataFine >= DateTime.Today).Select(a => a.CodiceArticolo).Distinct()
                                            on item.CODICE equals sub
                                          orderby item.Descrizione
                                          select item).ToList();
                        }
                        break;
                    // An article qualifies either through an entry for its own code or through an
                    // entry for its exact warehouse group. Both are limited to the PtReferenze of
                    // the document's destination.
                    case TipoArticoli.REFERENZE:
                        // Both branches assign both lists, so both are set before they are merged.
                        List<Models.MAGART> filterArtPerCodiceArt= new List<Models.MAGART>();
                        List<Models.MAGART> filterArtPerGruppoMagz = new List<Models.MAGART>();
                        if (mGruppo == "")
                        {
                            if(!ControllareferenzeIntestazione)
                            {
                                filterArtPerCodiceArt = (from item in FilteredList
                                                         join sub in PublicData.List_Referenze
                                                           on item.CODICE equals sub.CodiceArticolo
                                                         where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze
                                                         select item).ToList();
                                // This join tests GruppoMagazzino for equality, unlike the mGruppo
                                // filter, which matches a prefix.
                                filterArtPerGruppoMagz = (from item in FilteredList
                                                          join sub in PublicData.List_Referenze
                                                            on item.GruppoMagazzino equals sub.GruppoMagazzino
                                                          where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze
                                                          select item).ToList();
                            }
                            else
                            {
                                // With ControllareferenzeIntestazione set, entries for the
                                // header's PtReferenze also count. An article can then match
                                // entries of both, so each partial result is grouped by code and
                                // variants and keeps the first row of each group.
                                filterArtPerCodiceArt = (from item in FilteredList
                                                         join sub in PublicData.List_Referenze
                                                           on item.CODICE equals sub.CodiceArticolo
                                                         where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze || sub.PtReferenze==PublicData.Documento.STDT_Intestazione.PtReferenze
                                                         select item).GroupBy(a => new { a.CODICE, a.Variante1, a.Variante2 }).Select(g => g.First()).ToList();
                                filterArtPerGruppoMagz = (from item in FilteredList
                                                          join sub in PublicData.List_Referenze
                                                            on item.GruppoMagazzino equals sub.GruppoMagazzino
                                                          where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze || sub.PtReferenze == PublicData.Documento.STDT_Intestazione.PtReferenze
                                                          select item).GroupBy(a => new { a.CODICE, a.Variante1, a.Variante2 }).Select(g => g.First()).ToList();
                            }
                            // FilterList becomes the same list object as filterArtPerCodiceArt,
                            // and AddRange appends the group matches to it. An article matched
                            // both ways is therefore present twice until the deduplication below.
                            FilterList = filterArtPerCodiceArt;
                            FilterList.AddRange(filterArtPerGruppoMagz);
                        }
                        else
                        {
                            // Same as the empty-group branch, but the mGruppo prefix filter runs
                            // before both joins, so an article needs a group starting with mGruppo
                            // to be listed.
                            if(!ControllareferenzeIntestazione)
                            {
                                filterArtPerCodiceArt = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                         join sub in PublicData.List_Referenze
                                                           on item.CODICE equals sub.CodiceArticolo
                                                         where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze
                                                         select item).ToList();
                                filterArtPerGruppoMagz = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                          join sub in PublicData.List_Referenze
                                                            on item.GruppoMagazzino equals sub.GruppoMagazzino
                                                          where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze
                                                          select item).ToList();
                            }
                            else
                            {
                                filterArtPerCodiceArt = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                         join sub in PublicData.List_Referenze
                                                           on item.CODICE equals sub.CodiceArticolo
                                                         where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze || sub.PtReferenze==PublicData.Documento.STDT_Intestazione.PtReferenze
                                                         select item).GroupBy(a => new { a.CODICE, a.Variante1, a.Variante2 }).Select(g => g.First()).ToList();
                                filterArtPerGruppoMagz = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                                          join sub in PublicData.List_Referenze
                                                            on item.GruppoMagazzino equals sub.GruppoMagazzino
                                                          where sub.PtReferenze == PublicData.Documento.STDT_Destinazione.PtReferenze || sub.PtReferenze == PublicData.Documento.STDT_Intestazione.PtReferenze
                                                          select item).GroupBy(a => new { a.CODICE, a.Variante1, a.Variante2 }).Select(g => g.First()).ToList();
                            }
                            FilterList = filterArtPerCodiceArt;
                            FilterList.AddRange(filterArtPerGruppoMagz);
                        }
                        // Merging the code matches and the group matches can repeat an article.
                        // This keeps one row per CODICE and variant pair, ordered by description,
                        // since the merged list is not otherwise sorted.
                        FilterList = FilterList.GroupBy(item => new { item.CODICE, item.Variante1, item.Variante2 }).OrderBy(g => g.First().Descrizione).Select(g => g.First()).ToList();
                        break;
                    // Keeps articles whose code appears in any row of the current document's
                    // STDT_Docrig. Variants are not compared, so with variants expanded, every
                    // variant of such an article is listed.
                    case TipoArticoli.INDOCUMENTO:
                        if (mGruppo == "")
                        {
                            FilterList = (from item in FilteredList
                                          join sub in PublicData.Documento.STDT_Docrig.Select(a => a.CodiceArticolo).Distinct()
                                            on item.CODICE equals sub
                                          orderby item.Descrizione
                                          select item).ToList();
                        }
                        else
                        {
                            FilterList = (from item in FilteredList.FindAll(a => a.GruppoMagazzino.StartsWith(mGruppo))
                                          join sub in PublicData.Documento.STDT_Docrig.Select(a => a.CodiceArticolo).Distinct()
                                            on item.CODICE equals sub
                                          orderby item.Descrizione
                                          select item).ToList();
                        }
                        break;
                }
                // Runs after every mode. It passes the filtered list, PublicData.List_DocArt and
                // the current CodiceDocumento to Func_Generiche.getArticoliPerDocumento, and its
                // return value, not the list built by the switch, is what the adapter receives.
                FilterList = Func_Generiche.getArticoliPerDocumento(FilterList, PublicData.List_DocArt, PublicData.Documento.CodiceDocumento);
                return FilterList;
            }
        #endregion
        }
    }
}
