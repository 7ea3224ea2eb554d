/*
 * Builds the initial list of MAGART articles for the adapter, based on the selected article type.
 * It loads articles through manager_magart: for INDOCUMENTO only the codes on the current
 * document's rows are loaded, and with no codes nothing is loaded. Depending on
 * ListaArticoliEstasaVarianti, it returns either one row per variant or rows with the variant text
 * stripped. It records the loaded count in mTotalCountInit, then narrows the list by summing a
 * quantity from List_Magazzino or by document row order. It reads mTipoArticoli,
 * ListaArticoliEstasaVarianti, List_Magazzino and PublicData.Documento, and writes
 * mTotalCountInit, articoliFilter and, for INDOCUMENTO, each article's DescrGruppo1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using belvobex.Core;
using PELLEDEX.Models;
using MeldaVia;
using PELLEDEX;

namespace belvobex
{
    public partial class ac_Magazzino : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        public partial class ArticoliBaseItemListAdapter : BaseAdapter
        {
            #region Private
            /// <summary>
            /// Returns a new list; the MAGART objects in it are the ones loaded here and may be
            /// changed in place (description, variants, DescrGruppo1).
            /// </summary>
            private List<MAGART> getFilterListInit()
            {
                // Stays empty if mTipoArticoli matches no case in the switch below, so such types
                // yield an empty list before the final call.
                List<MAGART> returnList = new List<MAGART>();

                // Holds the unfiltered load; its size is what mTotalCountInit records, before any
                // type filter.
                List<MAGART> tmpList = new List<MAGART>();
                // Filter condition for the load; an empty string is passed through unchanged for
                // every type except INDOCUMENTO.
                string con = "";
                if (mTipoArticoli == TipoArticoli.INDOCUMENTO)
                {
                    // Distinct article codes used on the current document's rows; if there are
                    // none, con stays empty.
                    List<string> cod = PublicData.Documento.STDT_Docrig.Select(a => a.CodiceArticolo).Distinct().ToList();
                    if (cod.Count > 0)
                    {
                        // Builds a quoted IN list by hand, so each code has to be escaped as it is
                        // added.
                        con = "CODICE IN (";
                        foreach (string c in cod)
                        {
                            // Null codes become '' and single quotes are doubled, e.g. codes A and
                            // O'B give "CODICE IN ('A','O''B',".
                            con = con + "'" + (c ?? "").Replace("'", "''") + "',";
                        }
                        // Drops the trailing comma from the last code before the closing
                        // parenthesis is added.
                        con = con.Substring(0, con.Length - 1);
                        con = con + ")";
                    }
                }
                // An INDOCUMENTO list with no codes must not run the load with an empty condition,
                // which would fetch articles unrelated to the document; it yields an empty list
                // instead.
                if ((mTipoArticoli == TipoArticoli.INDOCUMENTO) && (con == ""))
                {
                    tmpList = new List<MAGART>();
                }
                else
                {
                    // When variants are expanded, each variant row is kept as loaded, with its own
                    // Variante1 and Variante2.
                    if (ListaArticoliEstasaVarianti == true)
                    {
                        tmpList = manager_magart.GetMagartDeferredColumns(
                            "CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", con, "Descrizione");
                    }
                    else
                    {
                        // Same columns, condition and ordering as the expanded load, plus an extra
                        // "CODICE" argument.
                        tmpList = manager_magart.GetMagartDeferredColumns(
                            "CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", con, "Descrizione", "CODICE");

                        // Rewrites every loaded row in place, so all later joins see blank
                        // variants.
                        tmpList = tmpList.Select(x =>
                        {
                            // Strips the variant suffix, e.g. Variante1 "RED" and Variante2 "L"
                            // turn "Shirt (RED.L)" into "Shirt " (the space before the parenthesis
                            // remains).
                            x.Descrizione = x.Descrizione.Replace("(" + x.Variante1 + "." + x.Variante2 + ")", "");
                            x.Variante1 = "";
                            x.Variante2 = "";
                            return x;
                        }).ToList();
                    }
                }

                // Set on every path, including the empty INDOCUMENTO case where it becomes 0.
                mTotalCountInit = tmpList.Count();

                // Each stock-based case sums one List_Magazzino quantity and keeps articles whose
                // sum is not zero; articles with no stock rows at all are dropped by the inner
                // join.
                switch (mTipoArticoli)
                {
                    // No narrowing: the full load is returned in the order the load produced.
                    case TipoArticoli.TUTTI:
                        returnList = tmpList;
                        break;
                    // Filters on the summed Giacenza.
                    case TipoArticoli.INGIACENZA:
                        if (ListaArticoliEstasaVarianti == true)
                        {
                            // Groups by code and variants, and the join below matches on code and
                            // both variants, so each variant row is kept only when its own group
                            // sums to non-zero. An article without variants has null variants,
                            // which the stock rows read as empty.
                            var endesc = (from x in List_Magazzino
                                          group x by new
                                          {
                                              x.CODICE_ARTICOLO,
                                              x.VARIANTE1,
                                              x.VARIANTE2
                                          } into MagaGroup
                                          select new
                                          {
                                              // Same value as MagaGroup.Key.CODICE_ARTICOLO, since
                                              // the code is part of the group key.
                                              Codice = MagaGroup.First().CODICE_ARTICOLO,
                                              Variante1 = MagaGroup.Key.VARIANTE1,
                                              Variante2 = MagaGroup.Key.VARIANTE2,
                                              Giacenza = MagaGroup.Sum(s => s.Giacenza)
                                          }).ToList();

                            // The two anonymous key types have the same property names and types,
                            // so the join compares code and both variants by value.
                            returnList = (from a in tmpList
                                          join b in endesc on new { C = a.CODICE, V1 = a.Variante1 ?? "", V2 = a.Variante2 ?? "" } equals new { C = b.Codice, V1 = b.Variante1, V2 = b.Variante2 }
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }
                        else
                        {
                            // Without variants the stock is summed per code across all its
                            // variants, e.g. rows of 3 and -3 sum to 0 and the article is dropped.
                            var endesc = (from x in List_Magazzino
                                          group x by x.CODICE_ARTICOLO into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.Key,
                                              Giacenza = MagaGroup.Sum(s => s.Giacenza)
                                          });

                            // Result is re-sorted by description, so the load's own ordering does
                            // not carry over.
                            returnList = (from a in tmpList
                                          join b in endesc on a.CODICE equals b.Codice
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }

                        break;
                    // Same logic as INGIACENZA, but sums GiacenzaBox instead of Giacenza.
                    case TipoArticoli.INGIACENZABOX:
                        if (ListaArticoliEstasaVarianti == true)
                        {
                            var endesc = (from x in List_Magazzino
                                          group x by new
                                          {
                                              x.CODICE_ARTICOLO,
                                              x.VARIANTE1,
                                              x.VARIANTE2
                                          } into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.First().CODICE_ARTICOLO,
                                              Variante1 = MagaGroup.Key.VARIANTE1,
                                              Variante2 = MagaGroup.Key.VARIANTE2,
                                              Giacenza = MagaGroup.Sum(s => s.GiacenzaBox)
                                          }).ToList();

                            // Matches on code and both variants, as in INGIACENZA.
                            returnList = (from a in tmpList
                                          join b in endesc on new { C = a.CODICE, V1 = a.Variante1 ?? "", V2 = a.Variante2 ?? "" } equals new { C = b.Codice, V1 = b.Variante1, V2 = b.Variante2 }
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }
                        else
                        {
                            var endesc = (from x in List_Magazzino
                                          group x by x.CODICE_ARTICOLO into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.Key,
                                              Giacenza = MagaGroup.Sum(s => s.GiacenzaBox)
                                          });

                            returnList = (from a in tmpList
                                          join b in endesc on a.CODICE equals b.Codice
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }

                        break;
                    // Same logic, but sums Vendita; the sum is still named Giacenza so the filter
                    // reads the same.
                    case TipoArticoli.VENDUTI:
                        if (ListaArticoliEstasaVarianti == true)
                        {
                            var endesc = (from x in List_Magazzino
                                          group x by new
                                          {
                                              x.CODICE_ARTICOLO,
                                              x.VARIANTE1,
                                              x.VARIANTE2
                                          } into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.First().CODICE_ARTICOLO,
                                              Variante1 = MagaGroup.Key.VARIANTE1,
                                              Variante2 = MagaGroup.Key.VARIANTE2,
                                              Giacenza = MagaGroup.Sum(s => s.Vendita)
                                          }).ToList();

                            returnList = (from a in tmpList
                                          join b in endesc on new { C = a.CODICE, V1 = a.Variante1 ?? "", V2 = a.Variante2 ?? "" } equals new { C = b.Codice, V1 = b.Variante1, V2 = b.Variante2 }
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }
                        else
                        {
                            var endesc = (from x in List_Magazzino
                                          group x by x.CODICE_ARTICOLO into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.Key,
                                              Giacenza = MagaGroup.Sum(s => s.Vendita)
                                          });

                            returnList = (from a in tmpList
                                          join b in endesc on a.CODICE equals b.Codice
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }

                        break;
                    // Same logic, summing Reso.
                    case TipoArticoli.RESI:
                        if (ListaArticoliEstasaVarianti == true)
                        {
                            var endesc = (from x in List_Magazzino
                                          group x by new
                                          {
                                              x.CODICE_ARTICOLO,
                                              x.VARIANTE1,
                                              x.VARIANTE2
                                          } into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.First().CODICE_ARTICOLO,
                                              Variante1 = MagaGroup.Key.VARIANTE1,
                                              Variante2 = MagaGroup.Key.VARIANTE2,
                                              Giacenza = MagaGroup.Sum(s => s.Reso)
                                          });

                            // This grouping is not materialised with ToList, so it is re-evaluated
                            // when the join runs.
                            returnList = (from a in tmpList
                                          join b in endesc on new { C = a.CODICE, V1 = a.Variante1 ?? "", V2 = a.Variante2 ?? "" } equals new { C = b.Codice, V1 = b.Variante1, V2 = b.Variante2 }
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }
                        else
                        {
                            var endesc = (from x in List_Magazzino
                                          group x by x.CODICE_ARTICOLO into MagaGroup
                                          select new
                                          {
                                              Codice = MagaGroup.Key,
                                              Giacenza = MagaGroup.Sum(s => s.Reso)
                                          });

                            returnList = (from a in tmpList
                                          join b in endesc on a.CODICE equals b.Codice
                                          where b.Giacenza != 0
                                          orderby a.Descrizione
                                          select a).ToList();
                        }
                        break;
                    // The load was already limited to the document's codes; this join and ordering
                    // put the articles into document order.
                    case TipoArticoli.INDOCUMENTO:
                        // Stored in the articoliFilter field as well as being used below; codes
                        // are distinct, so each loaded row appears at most once.
                        articoliFilter = (from a in
                                              (from item in tmpList
                                               join sub in
                                                   (from a in PublicData.Documento.STDT_Docrig select a.CodiceArticolo).Distinct()
                                               on item.CODICE equals sub
                                               select new { item, sub })
                                          orderby a.item.Descrizione
                                          select a.item).ToList();
                        // Tags each article with the first document row that uses it.
                        foreach (MAGART a in articoliFilter)
                        {
                            // The 1000 offset makes string order match numeric order while row
                            // numbers stay four digits, e.g. rows 5 and 12 give "1005" and "1012",
                            // which sort correctly as text.
                            a.DescrGruppo1 = (PublicData.Documento.STDT_Docrig.Where(x => x.CodiceArticolo == a.CODICE).Min(x => x.NumeroRiga) + 1000).ToString();
                        }
                        // Sorts by that tag, so articles follow their first appearance in the
                        // document rather than their description.
                        returnList = articoliFilter.OrderBy(a => a.DescrGruppo1).ToList();
                        break;
                }

                // Applied after every case, including TUTTI and the empty INDOCUMENTO case, using
                // the document's code and PublicData.List_DocArt.
                returnList = Func_Generiche.getArticoliPerDocumento(returnList, PublicData.List_DocArt, PublicData.Documento.CodiceDocumento);

                return returnList;
            }
            #endregion
        }
    }

}
