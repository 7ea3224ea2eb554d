/*
 * Supplies the rows of the article search screen. getFilterListInit builds the base list
 * (articoliFilterBase) for the selected article type; FilterList and FilterAvanzatoList narrow
 * that base list into articoliFilter, which GetItemAtPosition and GetView read. Each of the two
 * filters ends with SetFilterCaratteristiche(false), so the characteristics filter is reapplied
 * after every text or advanced search. The current document in PublicData decides which articles
 * some types include, which articles the document allows, and the document quantity shown on each
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Views;
using Android.Widget;
using MeldaVia;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_ArticoliRicerca
    {
        /// <summary>
        /// The parts of the article list of the search that build the list of the chosen type
        /// (getFilterListInit), narrow it by the typed words (FilterList) or by the advanced
        /// search (ImpostazioniAvanzateList), and draw its rows.
        /// </summary>
        public partial class ArticoliBaseItemListAdapter
        {
            /// <summary>
            /// Holds a row's views so that a recycled row skips the FindViewById lookups. It
            /// derives from Java.Lang.Object so it can be stored as a view tag.
            /// </summary>
            class ViewHolder : Java.Lang.Object
            {
                public TextView txt_codice { get; set; }
                public TextView txt_descrizione { get; set; }
                public TextView txt_giacenza { get; set; }
                public TextView txt_qtaTotDoc { get; set; }
                public ImageView immagine_articolo { get; set; }
            }

            /// <summary>
            /// The articles of the current type. Without expanded variants each article is one
            /// row, with the variant suffix cut from its description. The total (TOT) counts the
            /// articles of the type.
            /// </summary>
            private List<MAGART> getFilterListInit()
            {
                List<MAGART> tutti;
                if (ListaArticoliEstesaVarianti)
                {
                    tutti = manager_magart.GetMagartDeferredColumns("CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", "", "Descrizione");
                }
                else
                {
                    // The extra "CODICE" argument is passed only when variants are collapsed. The
                    // lambda then changes the returned objects themselves: with Variante1 "RED"
                    // and Variante2 "XL", the description "SHIRT (RED.XL)" becomes "SHIRT " and
                    // both variants become empty.
                    tutti = manager_magart.GetMagartDeferredColumns("CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", "", "Descrizione", "CODICE").Select(x =>
                    {
                        x.Descrizione = x.Descrizione.Replace("(" + x.Variante1 + "." + x.Variante2 + ")", "");
                        x.Variante1 = "";
                        x.Variante2 = "";
                        return x;
                    }).ToList();
                }
                STDT_Doctes documento = PublicData.Documento;
                List<string> codici = null;
                // Each case fills codici with the codes the type allows. TUTTI has no case and
                // leaves it null; FREQUENTI, REFERENZE and LISTINI also leave it null when there
                // is no document or destination.
                switch (mTipoArticoli)
                {
                    case TipoArticoli.FREQUENTI:
                        if (documento != null)
                        {
                            string cliente = documento.CodiceCliente ?? "";
                            // A null customer code is compared as "". With
                            // VisualizzaFrequentiIntestazione, entries of a customer under the
                            // same heading (as StessaIntestazione decides) also count.
                            codici = PublicData.List_Frequenti.FindAll(fa => fa.CODICE_CLIENTE == cliente ||
                                (VisualizzaFrequentiIntestazione && Func_Generiche.StessaIntestazione(fa.CODICE_CLIENTE, cliente)))
                                .Select(se => se.CODICE_ARTICOLO).ToList();
                        }
                        break;
                    case TipoArticoli.OFFERTE:
                        // Keeps only offers active today. Both the start and end dates are
                        // inclusive.
                        codici = PublicData.List_Offerte.FindAll(a => a.DataInizio <= DateTime.Today && a.DataFine >= DateTime.Today).Select(a => a.CodiceArticolo).ToList();
                        break;
                    case TipoArticoli.REFERENZE:
                        if (documento != null && documento.STDT_Destinazione != null)
                        {
                            List<STDT_Referenze> referenze = PublicData.List_Referenze.FindAll(r => r.PtReferenze == documento.STDT_Destinazione.PtReferenze ||
                                (ControllareferenzeIntestazione && documento.STDT_Intestazione != null && r.PtReferenze == documento.STDT_Intestazione.PtReferenze));
                            // Unlike the other cases, this one filters tutti directly. An article
                            // qualifies if a reference names its code, or if a reference has a
                            // non-null warehouse group equal to the article's.
                            codici = tutti.Where(a => referenze.Exists(r => r.CodiceArticolo == a.CODICE || (r.GruppoMagazzino != null && r.GruppoMagazzino == a.GruppoMagazzino))).Select(a => a.CODICE).ToList();
                        }
                        break;
                    case TipoArticoli.LISTINI:
                        if (documento != null)
                            codici = PublicData.List_Listini.FindAll(l => l.CodiceCliente == documento.CodiceCliente && l.DataInizio <= DateTime.Today && l.DataFine >= DateTime.Today).Select(l => l.CodiceArticolo).ToList();
                        break;
                    case TipoArticoli.DISPONIBILI:
                        // Any non-zero quantity counts, negative ones included.
                        codici = PublicData.List_Disponibile.FindAll(d => d.Quantita != 0).Select(d => d.CodiceArticolo).ToList();
                        break;
                    case TipoArticoli.INGIACENZA:
                    case TipoArticoli.INGIACENZABOX:
                    case TipoArticoli.VENDUTI:
                    case TipoArticoli.RESI:
                        // valore picks the movement column that matches the type. An article is
                        // kept when its movements for that column sum to non-zero, so movements of
                        // +5 and -5 cancel out and leave the article out.
                        Func<MAGAZZINO, decimal> valore = m => mTipoArticoli == TipoArticoli.INGIACENZA ? m.Giacenza : mTipoArticoli == TipoArticoli.INGIACENZABOX ? m.GiacenzaBox : mTipoArticoli == TipoArticoli.VENDUTI ? m.Vendita : m.Reso;
                        codici = manager_magazzino.GetMovimentiMagazzino().GroupBy(m => m.CODICE_ARTICOLO).Where(g => g.Sum(valore) != 0).Select(g => g.Key).ToList();
                        break;
                    case TipoArticoli.INDOCUMENTO:
                        codici = documento == null ? new List<string>() : documento.STDT_Docrig.Select(r => r.CodiceArticolo).ToList();
                        break;
                }

                // Only TUTTI with null codici keeps every article. For any other type, null codici
                // gives an empty list; with codici ["A1"], only articles coded A1 remain (one row
                // per variant in expanded mode).
                List<MAGART> lista = codici == null && mTipoArticoli == TipoArticoli.TUTTI ? tutti : tutti.Where(a => codici != null && codici.Contains(a.CODICE)).ToList();
                // With a current document, the list also goes through getArticoliPerDocumento with
                // that document's code and PublicData.List_DocArt.
                if (documento != null)
                    lista = Func_Generiche.getArticoliPerDocumento(lista, PublicData.List_DocArt, documento.CodiceDocumento);
                // The total is taken after this narrowing and before any text or advanced filter.
                mTotalCountInit = lista.Count;
                return lista;
            }

            /// <summary>
            /// Keeps the article whose barcode or alias is the typed text (as FindArticolo finds
            /// it), and the articles where every typed word is found in the code or (unless the
            /// search is by code only) the description; a quoted phrase counts as one word. The
            /// characteristics filter then applies on top.
            /// </summary>
            public void FilterList(string text)
            {
                filter = text ?? "";
                // A token is either a run of characters with no whitespace or quotes, or a quoted
                // phrase. Quotes are then dropped and the token upper-cased: vite "testa piana" 10
                // gives VITE, TESTA PIANA and 10. Empty text gives no tokens, so All is true and
                // every article is kept.
                string[] parole = Regex.Matches(filter, @"(?<match>[^\s""]+)|(?<match>""[^""]*"")").Cast<Match>()
                                       .Select(m => m.Groups["match"].Value.Replace("\"", "").ToUpper()).ToArray();
                // The lookup runs only on non-blank text. Without a document it is given "" as the
                // document code.
                MAGART perCodice = filter.Trim().Length > 0 ? Func_Generiche.FindArticolo(filter, PublicData.List_DocArt, PublicData.Documento == null ? "" : PublicData.Documento.CodiceDocumento) : null;

                // Matching ignores case because both sides are upper-cased. A null description is
                // treated as "".
                articoliFilter = articoliFilterBase.Where(a => (perCodice != null && a.CODICE == perCodice.CODICE) || parole.All(p => a.CODICE.ToUpper().Contains(p) ||
                    (!RicercaArticoliSoloCodice && (a.Descrizione ?? "").ToUpper().Contains(p)))).ToList();

                SetFilterCaratteristiche(false);
            }

            /// <summary>
            /// The advanced search over the articles of the given type, with the rows coloured
            /// alternately or not.
            /// </summary>
            public void ImpostazioniAvanzateList(string descrizione, string codice, string gruppo, string sottogruppo, TipoArticoli tipoArticoli, bool coloraRigheDiverse, string modoCodice, string modoDescrizione)
            {
                // Stored before filtering because GetView reads it when the rows are redrawn.
                ColoraRigheDiverse = coloraRigheDiverse;
                if (tipoArticoli != mTipoArticoli)
                {
                    mTipoArticoli = tipoArticoli;
                    // The base list is rebuilt only when the type changes; otherwise the existing
                    // articoliFilterBase is reused as it is.
                    articoliFilterBase = getFilterListInit();
                }
                FilterAvanzatoList(descrizione, codice, gruppo, sottogruppo, modoCodice, modoDescrizione);
            }

            /// <summary>
            /// The advanced search: description and code (matched as the mode says: "$" contains,
            /// "$_" starts with, "_$" ends with, "=" equals), group and subgroup, in the chosen
            /// order. The characteristics filter then applies on top.
            /// </summary>
            public void FilterAvanzatoList(string descrizione, string codice, string gruppo, string sottogruppo, string modoCodice, string modoDescrizione)
            {
                // Starts from articoliFilterBase rather than articoliFilter, so an advanced search
                // replaces an earlier text filter instead of stacking on it. Empty criteria are
                // skipped.
                IEnumerable<MAGART> lista = articoliFilterBase;
                if (!string.IsNullOrEmpty(codice))
                    lista = lista.Where(a => Corrisponde(a.CODICE, codice, modoCodice));
                if (!string.IsNullOrEmpty(descrizione))
                    lista = lista.Where(a => Corrisponde(a.Descrizione, descrizione, modoDescrizione));
                // A subgroup, when given, takes the place of the group. Both are case-sensitive
                // prefix matches on GruppoMagazzino, where a null group counts as "".
                if (!string.IsNullOrEmpty(sottogruppo))
                    lista = lista.Where(a => (a.GruppoMagazzino ?? "").StartsWith(sottogruppo));
                else if (!string.IsNullOrEmpty(gruppo))
                    lista = lista.Where(a => (a.GruppoMagazzino ?? "").StartsWith(gruppo));

                // A value with no case keeps the base list's order. OrderBy puts null groups or
                // descriptions first.
                switch (tipoOrdinamento)
                {
                    case TipoOrdinamento.DESCRIZIONE:
                        lista = lista.OrderBy(a => a.Descrizione);
                        break;
                    case TipoOrdinamento.CODICE:
                        lista = lista.OrderBy(a => a.CODICE);
                        break;
                    case TipoOrdinamento.GRUPPO_SOTTOGRUPPO_DESCRIZIONE:
                        lista = lista.OrderBy(a => a.GruppoMagazzino).ThenBy(a => a.Descrizione);
                        break;
                    case TipoOrdinamento.GRUPPO_SOTTOGRUPPO_CODICE:
                        lista = lista.OrderBy(a => a.GruppoMagazzino).ThenBy(a => a.CODICE);
                        break;
                }
                articoliFilter = lista.ToList();
                SetFilterCaratteristiche(false);
            }

            /// <summary>
            /// Both sides are upper-cased, and a null value becomes "". An unknown or null mode
            /// means "contains". For value "ABC123" and search "abc", "$_" gives true, "_$" gives
            /// false and "=" gives false.
            /// </summary>
            static bool Corrisponde(string valore, string cercato, string modo)
            {
                valore = (valore ?? "").ToUpper();
                cercato = cercato.ToUpper();
                switch (modo)
                {
                    case "$_": return valore.StartsWith(cercato);
                    case "_$": return valore.EndsWith(cercato);
                    case "=": return valore == cercato;
                    default: return valore.Contains(cercato);
                }
            }

            /// <summary>
            /// Null only when the list is empty.
            /// </summary>
            public MAGART GetItemAtPosition(int position)
            {
                // A non-empty list is indexed directly, so an out-of-range position throws instead
                // of returning null.
                if (articoliFilter.Count > 0)
                    return articoliFilter[position];
                return null;
            }

            /// <summary>
            /// A row: code, description, stock, the quantity the current document holds, and the
            /// article's image when the ListeImmagini setting asks for it.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // position indexes the current filtered list, so it must come from that list's
                // count.
                MAGART item = articoliFilter[position];
                ViewHolder holder;
                // A new row's holder is stored under the layout id as the tag key. A recycled row
                // gets its holder back through the same key.
                if (convertView == null)
                {
                    convertView = context.LayoutInflater.Inflate(Resource.Layout.RowGenericEasyMagart2, parent, false);
                    holder = new ViewHolder();
                    holder.txt_codice = convertView.FindViewById<TextView>(Resource.Id.txt_codice);
                    holder.txt_descrizione = convertView.FindViewById<TextView>(Resource.Id.txt_descrizione);
                    holder.txt_giacenza = convertView.FindViewById<TextView>(Resource.Id.txt_giacenza);
                    holder.txt_qtaTotDoc = convertView.FindViewById<TextView>(Resource.Id.txt_qtaTotDoc);
                    holder.immagine_articolo = convertView.FindViewById<ImageView>(Resource.Id.immagine_articolo);
                    convertView.SetTag(Resource.Layout.RowGenericEasyMagart2, holder);
                }
                else
                {
                    holder = (ViewHolder)convertView.GetTag(Resource.Layout.RowGenericEasyMagart2);
                }

                // The "V1.V2" suffix shows only in expanded mode with a non-empty Variante1, as in
                // "A1 RED.XL". In collapsed mode the variants were already blanked.
                holder.txt_codice.Text = item.CODICE + (ListaArticoliEstesaVarianti && (item.Variante1 ?? "").Length > 0 ? " " + item.Variante1 + "." + item.Variante2 : "");
                holder.txt_descrizione.Text = item.Descrizione;

                // Stock is computed from the movements per row only while mBusy is false;
                // otherwise this field is not updated. With "0.##", 12.50 shows as "12.5" and 3 as
                // "3".
                if (!mBusy && holder.txt_giacenza != null)
                {
                    List<MAGAZZINO> movimenti = ListaArticoliEstesaVarianti ? manager_magazzino.GetMovimentiGiacenzaForArticolo(item.CODICE, item.Variante1, item.Variante2) : manager_magazzino.GetMovimentiGiacenzaForArticolo(item.CODICE);
                    holder.txt_giacenza.Text = "Giac. " + movimenti.Sum(m => m.Giacenza).ToString("0.##");
                }

                if (holder.txt_qtaTotDoc != null)
                {
                    decimal qta = 0;
                    // Adds up the document rows for this code, and in expanded mode only rows with
                    // the same two variants. A total of zero is shown as blank.
                    if (PublicData.Documento != null && PublicData.Documento.STDT_Docrig != null)
                        qta = PublicData.Documento.STDT_Docrig.Where(r => r.CodiceArticolo == item.CODICE && (!ListaArticoliEstesaVarianti || (r.Variante1 == item.Variante1 && r.Variante2 == item.Variante2))).Sum(r => r.Quantita);
                    holder.txt_qtaTotDoc.Text = qta != 0 ? qta.ToString("0.##") : "";
                }

                // The thumbnail shows when the ListeImmagini setting asks for it, and is not loaded
                // while the list scrolls.
                holder.immagine_articolo.Visibility = ListeImmagini ? ViewStates.Visible : ViewStates.Gone;
                if (ListeImmagini && !mBusy)
                {
                    holder.immagine_articolo.Tag = "";
                    // Null variants are passed as "". Any exception from loading the image is
                    // swallowed so the rest of the row is still drawn.
                    try { PublicData.VisualizzazioneImmaginiProdotti(context, holder.immagine_articolo, item.CODICE, item.Variante1 ?? "", item.Variante2 ?? ""); } catch { }
                }

                // Even positions are white and odd positions light gray.
                if (ColoraRigheDiverse)
                    convertView.SetBackgroundColor(position % 2 == 0 ? Android.Graphics.Color.White : Android.Graphics.Color.LightGray);

                return convertView;
            }
        }
    }
}
