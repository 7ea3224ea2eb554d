/*
 * Helpers that reshape the row list of a document (STDT_Doctes) for printing, add a row split
 * across stock lots, subtract collections from due dates, and rebuild automatic expense rows. The
 * three print methods read from a document built from the input and from cloned rows. They build a
 * new row list, renumber it, and only at the end replace Documento.STDT_Docrig, so the caller sees
 * the new list only after the method completes. The two grouping methods sort the rows and then
 * make one pass, comparing each row with the key of the group in progress and using NumeroRiga to
 * find the row that carries the group total. The canvas method marks the rows it generates with a
 * negative NumeroRiga, and that sign survives the final renumbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    public static partial class Func_Generiche
    {
        /// <summary>
        /// Effettua la stampa documento a canvas campi personali che restituisce tutti gli articoli di legame canvas in distinta base
        /// </summary>
        public static void GetDocumentoCanvasStampa(ref STDT_Doctes Documento)
        {
            // The rows are read from doc_canvas, and Documento is only written to at the end, so
            // the original list stays intact until it is replaced.
            STDT_Doctes doc_canvas = new STDT_Doctes(Documento);
            // Rows with LegameCanvas zero or less are ordinary rows that pass through unchanged,
            // in NumeroRiga order.
            List<STDT_Docrig> List_Rows = doc_canvas.STDT_Docrig.FindAll(fa => fa.LegameCanvas <= 0).OrderBy(ob => ob.NumeroRiga).ToList();
            // Rows with a positive LegameCanvas belong to a canvas link; they are grouped per link
            // below and are also kept in the output.
            List<STDT_Docrig> List_Rows_Canvas = doc_canvas.STDT_Docrig.FindAll(fa => fa.LegameCanvas > 0).OrderBy(ob => ob.NumeroRiga).ToList();
            List<string> List_Canvas = GetCanvasDocumento(doc_canvas);
            List<STDT_Docrig> List_Rows_Canvas_new = new List<STDT_Docrig>();
            // For each canvas, identical links are collapsed into one set of generated rows whose
            // quantities are multiplied by the number of identical links.
            foreach (string id_canvas in List_Canvas)
            {
                // List_add_legami_canvas_controllati collects links already merged into an earlier
                // one, so the outer loop skips them when it reaches them.
                List<int> List_legami_canvas = GetLegamicanvasDocumento(doc_canvas, id_canvas);
                List<int> List_add_legami_canvas_controllati = new List<int>();
                for (int i = 0; i < List_legami_canvas.Count; i++)
                {
                    int legame_canvas = List_legami_canvas[i];
                    if (!List_add_legami_canvas_controllati.Exists(ex => ex == legame_canvas))
                    {
                        List<STDT_Docrig> List_RowsCurrent = List_Rows_Canvas.FindAll(fa => fa.LegameCanvas == legame_canvas);
                        // qtaTot starts at 1 for the current link itself and grows by one for each
                        // later identical link. Example: links 4, 7 and 9 with identical rows give
                        // qtaTot 3, links 7 and 9 are marked as merged, and only link 4 produces
                        // output.
                        decimal qtaTot = 1;
                        if (List_RowsCurrent.Count > 0)
                        {
                            if (i < List_legami_canvas.Count)
                            {
                                // Only later links are compared, so each group of identical links
                                // is counted from its first member.
                                for (int j = i + 1; j < List_legami_canvas.Count; j++)
                                {
                                    int legame_canvas_succ = List_legami_canvas[j];
                                    List<STDT_Docrig> List_RowsCurrent_da_confrontare = List_Rows_Canvas.FindAll(fa => fa.LegameCanvas == legame_canvas_succ);
                                    if (List_RowsCurrent_da_confrontare.Count > 0)
                                    {
                                        bool add_questa_canvas = true;
                                        // A different row count already rules out a match, but the
                                        // field checks below still run.
                                        if (List_RowsCurrent_da_confrontare.Count != List_RowsCurrent.Count)
                                        {
                                            add_questa_canvas = false;
                                        }
                                        // Every row of the current link must have a row in the
                                        // other link that is equal on these nine fields. Fields
                                        // not listed here do not affect the match.
                                        foreach (STDT_Docrig item_primo in List_RowsCurrent)
                                        {
                                            if (!List_RowsCurrent_da_confrontare.Exists(fa => fa.CodiceArticolo == item_primo.CodiceArticolo
                                                                                            && fa.GruppoCanvas == item_primo.GruppoCanvas
                                                                                            && fa.Causale == item_primo.Causale
                                                                                            && fa.PrezzoUnitario == item_primo.PrezzoUnitario
                                                                                            && fa.Quantita == item_primo.Quantita
                                                                                            && fa.RigaCanvas == item_primo.RigaCanvas
                                                                                            && fa.Sconti == item_primo.Sconti
                                                                                            && fa.Variante1 == item_primo.Variante1
                                                                                            && fa.Variante2 == item_primo.Variante2
                                                                                            ))
                                            {
                                                add_questa_canvas = false;
                                                break;
                                            }
                                        }
                                        // The check is repeated in the opposite direction, so the
                                        // other link may not hold a row that is missing from the
                                        // current one.
                                        foreach (STDT_Docrig item_altro in List_RowsCurrent_da_confrontare)
                                        {
                                            if (!List_RowsCurrent.Exists(fa => fa.CodiceArticolo == item_altro.CodiceArticolo
                                                                                            && fa.GruppoCanvas == item_altro.GruppoCanvas
                                                                                            && fa.Causale == item_altro.Causale
                                                                                            && fa.PrezzoUnitario == item_altro.PrezzoUnitario
                                                                                            && fa.Quantita == item_altro.Quantita
                                                                                            && fa.RigaCanvas == item_altro.RigaCanvas
                                                                                            && fa.Sconti == item_altro.Sconti
                                                                                            && fa.Variante1 == item_altro.Variante1
                                                                                            && fa.Variante2 == item_altro.Variante2
                                                                                            ))
                                            {
                                                add_questa_canvas = false;
                                                break;
                                            }
                                        }

                                        if (add_questa_canvas)
                                        {
                                            qtaTot++;
                                            // The merged link's number comes from its first row.
                                            // All rows of that list share the same LegameCanvas,
                                            // so any row would give the same value.
                                            List_add_legami_canvas_controllati.Add(List_RowsCurrent_da_confrontare.First().LegameCanvas);
                                        }
                                    }
                                }
                            }
                        }
                        // If the link has no rows, nothing is generated for it. Each generated row
                        // is a clone with its quantity multiplied by qtaTot and then normalized on
                        // the main unit without the non-fractional option.
                        foreach (STDT_Docrig riga in List_RowsCurrent)
                        {
                            STDT_Docrig new_row = (STDT_Docrig)riga.Clone();
                            // A negative NumeroRiga marks a generated summary row; the renumbering
                            // loop keeps this sign.
                            new_row.NumeroRiga = riga.NumeroRiga * (-1);
                            new_row.Quantita = riga.Quantita * qtaTot;
                            new_row.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
                            List_Rows_Canvas_new.Add(new_row);
                        }
                    }
                }
            }
            // The final order is: ordinary rows, then the generated summary rows, then the
            // original canvas rows, which stay in the document.
            Documento.STDT_Docrig = new List<STDT_Docrig>();
            Documento.STDT_Docrig.AddRange(List_Rows);
            Documento.STDT_Docrig.AddRange(List_Rows_Canvas_new);
            Documento.STDT_Docrig.AddRange(List_Rows_Canvas);
            // Rows are renumbered by position starting at 1, and rows that had a negative number
            // keep the negative sign. Example: two ordinary rows become 1 and 2, two summary rows
            // become -3 and -4, and the original canvas rows follow as 5, 6 and so on.
            for (int i = 0; i < Documento.STDT_Docrig.Count; i++)
            {
                STDT_Docrig riga_new = Documento.STDT_Docrig[i];
                bool numeroNeg = false;
                if (riga_new.NumeroRiga < 0)
                {
                    numeroNeg = true;
                }
                riga_new.NumeroRiga = i + 1;
                if (numeroNeg)
                {
                    riga_new.NumeroRiga = riga_new.NumeroRiga * (-1);
                }
                Documento.STDT_Docrig[i] = riga_new;
            }
        }
        /// <summary>
        /// Effettua la stampa documento aggregando righe con lo steso articolo
        /// </summary>
        public static void GetDocumentoRaggruppaArticoliStampa(ref STDT_Doctes Documento, bool QtaNonFrazionabile)
        {
            // The method works on clones of the rows, so setting Quantita and NumeroRiga during
            // grouping is done on the clones.
            STDT_Doctes doc_canvas = new STDT_Doctes(Documento);
            List<STDT_Docrig> List_Rows = new List<STDT_Docrig>();

            foreach (STDT_Docrig riga in doc_canvas.STDT_Docrig)
            {
                STDT_Docrig new_riga = (STDT_Docrig)riga.Clone();
                List_Rows.Add(new_riga);
            }

            // Only consecutive rows can merge, so this sort order decides which rows with the same
            // key end up next to each other.
            List_Rows = List_Rows.OrderBy(item => item.Descrizione).
                                  ThenBy(item => item.CodiceArticolo).
                                  ThenBy(item => item.Variante1).
                                  ThenBy(item => item.Variante2).
                                  ThenBy(item => item.Causale).
                                  ThenBy(item => item.Sconti).
                                  ThenBy(item => item.PrezzoUnitario).
                                  ToList();

            // The empty strings and -1 mean that no group has started yet; the first row seeds the
            // group state.
            string codice_old = "";
            string variante1_old = "";
            string variante2_old = "";
            string causale_old = "";
            string sconti_old = "";
            decimal prezzo_old = -1;
            // row_riga_somma holds the NumeroRiga of the group's first row, which becomes the
            // output row carrying the total, and qtaTot is the running sum of the group's
            // quantities.
            int row_riga_somma = 0;
            decimal qtaTot = 0;
            List<STDT_Docrig> List_Rows_New = new List<STDT_Docrig>();
            foreach (STDT_Docrig riga in List_Rows)
            {
                if (codice_old == "" && variante1_old == "" && variante2_old == "" && causale_old == "" && sconti_old == "" && prezzo_old == -1)
                {
                    codice_old = riga.CodiceArticolo;
                    variante1_old = riga.Variante1;
                    variante2_old = riga.Variante2;
                    causale_old = riga.Causale;
                    sconti_old = riga.Sconti;
                    prezzo_old = riga.PrezzoUnitario;
                    row_riga_somma = riga.NumeroRiga;
                    qtaTot = riga.Quantita;
                    continue;
                }
                // Rows join the current group only when article, both variants, reason, discounts
                // and unit price are all equal.
                if (codice_old == riga.CodiceArticolo
                    && variante1_old == riga.Variante1
                    && variante2_old == riga.Variante2
                    && causale_old == riga.Causale
                    && sconti_old == riga.Sconti
                    && prezzo_old == riga.PrezzoUnitario)
                {
                    qtaTot += riga.Quantita;
                    // Absorbed rows get NumeroRiga -1. Later they are not emitted, and FindIndex
                    // on row_riga_somma does not match them instead of the group's first row.
                    riga.NumeroRiga = -1;
                }
                else
                {
                    // When the key changes, the group's first row is found by its number, given
                    // the total, normalized, and emitted. The current row then starts the next
                    // group. Example: A qty 2, A qty 3, B qty 1 gives A with 5, then B with 1.
                    int index_riga_somma = List_Rows.FindIndex(fi => fi.NumeroRiga == row_riga_somma);
                    if (index_riga_somma >= 0)
                    {
                        STDT_Docrig riga_somma = List_Rows[index_riga_somma];
                        riga_somma.Quantita = qtaTot;
                        riga_somma.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaNonFrazionabile);
                        List_Rows_New.Add(riga_somma);

                        codice_old = riga.CodiceArticolo;
                        variante1_old = riga.Variante1;
                        variante2_old = riga.Variante2;
                        causale_old = riga.Causale;
                        sconti_old = riga.Sconti;
                        prezzo_old = riga.PrezzoUnitario;
                        row_riga_somma = riga.NumeroRiga;
                        qtaTot = riga.Quantita;
                    }
                }

            }
            // The last group is flushed after the loop. With an empty row list, row_riga_somma
            // stays 0, nothing matches, and the result is empty.
            int index_riga_somma_last = List_Rows.FindIndex(fi => fi.NumeroRiga == row_riga_somma);
            if (index_riga_somma_last >= 0)
            {
                STDT_Docrig riga_somma = List_Rows[index_riga_somma_last];
                riga_somma.Quantita = qtaTot;
                riga_somma.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaNonFrazionabile);
                List_Rows_New.Add(riga_somma);
            }
            // The merged rows are renumbered 1..n in sorted order, so the original row numbers are
            // lost.
            for (int i = 0; i < List_Rows_New.Count; i++)
            {
                STDT_Docrig riga_new = List_Rows_New[i];
                riga_new.NumeroRiga = i + 1;
                List_Rows_New[i] = riga_new;
            }
            // The caller's row list is replaced by the merged rows only.
            Documento.STDT_Docrig = new List<STDT_Docrig>();
            Documento.STDT_Docrig.AddRange(List_Rows_New);
        }

        /// <summary>
        /// Effettua la stampa documento aggregando righe con lo stesso lotto
        /// </summary>
        public static void GetDocumentoRaggruppaLotto(ref STDT_Doctes Documento, bool QtaNonFrazionabile)
        {
            // The same algorithm as the article grouping above, with Lotto as an extra key, so
            // quantities of one article in different lots stay on separate rows.
            STDT_Doctes doc_canvas = new STDT_Doctes(Documento);
            List<STDT_Docrig> List_Rows = new List<STDT_Docrig>();

            foreach (STDT_Docrig riga in doc_canvas.STDT_Docrig)
            {
                STDT_Docrig new_riga = (STDT_Docrig)riga.Clone();
                List_Rows.Add(new_riga);
            }

            // Lotto sits between the variants and the reason in the sort, so rows of the same
            // article and variants that share a lot become adjacent.
            List_Rows = List_Rows.OrderBy(item => item.Descrizione).
                                  ThenBy(item => item.CodiceArticolo).
                                  ThenBy(item => item.Variante1).
                                  ThenBy(item => item.Variante2).
                                  ThenBy(item => item.Lotto).
                                  ThenBy(item => item.Causale).
                                  ThenBy(item => item.Sconti).
                                  ThenBy(item => item.PrezzoUnitario).
                                  ToList();

            string codice_old = "";
            string variante1_old = "";
            string variante2_old = "";
            string lotto_old = "";
            string causale_old = "";
            string sconti_old = "";
            decimal prezzo_old = -1;
            int row_riga_somma = 0;
            decimal qtaTot = 0;
            List<STDT_Docrig> List_Rows_New = new List<STDT_Docrig>();
            foreach (STDT_Docrig riga in List_Rows)
            {
                // The seeding test also requires lotto_old to be empty before the first row
                // defines the group.
                if (codice_old == "" && lotto_old == "" && variante1_old == "" && variante2_old == "" && causale_old == "" && sconti_old == "" && prezzo_old == -1)
                {
                    codice_old = riga.CodiceArticolo;
                    variante1_old = riga.Variante1;
                    variante2_old = riga.Variante2;
                    lotto_old = riga.Lotto;
                    causale_old = riga.Causale;
                    sconti_old = riga.Sconti;
                    prezzo_old = riga.PrezzoUnitario;
                    row_riga_somma = riga.NumeroRiga;
                    qtaTot = riga.Quantita;
                    continue;
                }
                // The group key includes the lot. Example: article X lot L1 qty 2, X lot L1 qty 1,
                // X lot L2 qty 4 gives L1 with 3 and L2 with 4.
                if (codice_old == riga.CodiceArticolo
                    && lotto_old == riga.Lotto
                    && variante1_old == riga.Variante1
                    && variante2_old == riga.Variante2
                    && causale_old == riga.Causale
                    && sconti_old == riga.Sconti
                    && prezzo_old == riga.PrezzoUnitario)
                {
                    qtaTot += riga.Quantita;
                    riga.NumeroRiga = -1;
                }
                else
                {
                    // On a key change, the total is written to the group's first row and the group
                    // state, lot included, is reseeded from the current row.
                    int index_riga_somma = List_Rows.FindIndex(fi => fi.NumeroRiga == row_riga_somma);
                    if (index_riga_somma >= 0)
                    {
                        STDT_Docrig riga_somma = List_Rows[index_riga_somma];
                        riga_somma.Quantita = qtaTot;
                        riga_somma.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaNonFrazionabile);
                        List_Rows_New.Add(riga_somma);

                        codice_old = riga.CodiceArticolo;
                        variante1_old = riga.Variante1;
                        variante2_old = riga.Variante2;
                        causale_old = riga.Causale;
                        sconti_old = riga.Sconti;
                        prezzo_old = riga.PrezzoUnitario;
                        lotto_old = riga.Lotto;
                        row_riga_somma = riga.NumeroRiga;
                        qtaTot = riga.Quantita;
                    }
                }

            }
            // The last lot group is flushed after the loop. An empty input adds nothing.
            int index_riga_somma_last = List_Rows.FindIndex(fi => fi.NumeroRiga == row_riga_somma);
            if (index_riga_somma_last >= 0)
            {
                STDT_Docrig riga_somma = List_Rows[index_riga_somma_last];
                riga_somma.Quantita = qtaTot;
                riga_somma.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaNonFrazionabile);
                List_Rows_New.Add(riga_somma);
            }
            for (int i = 0; i < List_Rows_New.Count; i++)
            {
                STDT_Docrig riga_new = List_Rows_New[i];
                riga_new.NumeroRiga = i + 1;
                List_Rows_New[i] = riga_new;
            }
            // The caller's rows are replaced by the lot-grouped rows numbered 1..n.
            Documento.STDT_Docrig = new List<STDT_Docrig>();
            Documento.STDT_Docrig.AddRange(List_Rows_New);
        }

        /// <summary>
        /// Metodo per mettere le righe documento ordinate per classe ed il suo numero riga
        /// </summary>
        /// <param name="Documento">STDT_Doctes</param>
        public static void GetDocumentoOrdineRigheClasse(ref STDT_Doctes Documento)
        {
            // OrderBy is stable and orders by Classe, then by the existing NumeroRiga. Row numbers
            // are not changed, and a new list replaces the old one.
            Documento.STDT_Docrig = Documento.STDT_Docrig.OrderBy(item => item.Classe).ThenBy(item => item.NumeroRiga).ToList();
        }


        /// <summary>
        /// Aggiunta di una riga al documento in input con eventuale suddivisione delle quantità in base alla disponibilità di lotto
        /// </summary>
        /// <param name="Documento">STDT_Doctes</param>
        /// <param name="RigaDocumento">STDT_Docrig</param>
        /// <param name="QtaUlteFraz">Bool</param>
        public static void DocumentoAddRiga(ref STDT_Doctes Documento, STDT_Docrig RigaDocumento, bool QtaUlteFraz)
        {
            // The warehouse manager supplies the per-lot stock lines used to split the row.
            MagazzinoManager m = new MagazzinoManager();

            // Lot splitting applies only to these document types and only when
            // ConfigLottoObbligatorio equals the name of ControlliEnum.BLOCCA. Every other case
            // falls through to the plain add at the end.
            if (Documento.TipoDocumento == "B" || Documento.TipoDocumento == "F" || Documento.TipoDocumento == "Y" || Documento.TipoDocumento == "S" || Documento.TipoDocumento == "G")
            {
                if (RigaDocumento.ConfigLottoObbligatorio == Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA))
                {
                    // quantita is the quantity still to be placed across lots; it shrinks as rows
                    // are added.
                    decimal quantita = RigaDocumento.Quantita;
                    bool addRow = false;
                    // With reason "R" no stock is searched, so the row is added once with its full
                    // quantity by the branch after the loop.
                    if (RigaDocumento.Causale != "R")
                    {
                        List<MAGAZZINO> giacenze = m.GetMovimentiGiacenzaForArticolo(RigaDocumento.CodiceArticolo);

                        // A variant filter is applied only when the row has a non-blank variant,
                        // and it compares trimmed values.
                        if (RigaDocumento.Variante1.Trim().Length > 0)
                        {
                            giacenze = giacenze.FindAll(fa => fa.VARIANTE1.Trim() == RigaDocumento.Variante1.Trim());
                        }
                        if (RigaDocumento.Variante2.Trim().Length > 0)
                        {
                            giacenze = giacenze.FindAll(fa => fa.VARIANTE2.Trim() == RigaDocumento.Variante2.Trim());
                        }

                        // When the row asks for a sellable or non-sellable lot, only stock lines
                        // with the matching LOTTO_NON_VENDIBILE flag remain.
                        if (RigaDocumento.tipoLotto == TipoLotto.NON_VENDIBILE || RigaDocumento.tipoLotto == TipoLotto.VENDIBILE)
                        {
                            giacenze = giacenze.FindAll(fa => (fa.LOTTO_NON_VENDIBILE ? TipoLotto.NON_VENDIBILE : TipoLotto.VENDIBILE) == RigaDocumento.tipoLotto);
                        }

                        // With both flags set, the search is restricted to the row's own lot.
                        if (RigaDocumento.ControlloGiacenzaPerLotto && RigaDocumento.GestioneLotto)
                        {
                            giacenze = giacenze.FindAll(fa => fa.LOTTO.Trim() == RigaDocumento.Lotto.Trim());
                        }

                        // The row's preferred lot is moved to the front so it is used up first; at
                        // index 0 it is already first.
                        if (RigaDocumento.Lotto.Trim().Length > 0)
                        {
                            int index = giacenze.FindIndex(fi => fi.LOTTO.Trim() == RigaDocumento.Lotto.Trim());
                            if (index > 0)
                            {
                                MAGAZZINO mag_index = giacenze[index];
                                giacenze.RemoveAt(index);
                                giacenze.Insert(0, mag_index);
                            }
                        }

                        foreach (MAGAZZINO magaLotto in giacenze)
                        {
                            // Stock lines with a blank lot are skipped, because in this branch
                            // every added row must carry a lot.
                            if (RigaDocumento.ConfigLottoObbligatorio == Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA)
                                && magaLotto.LOTTO.Trim().Length == 0)
                            {
                                continue;
                            }
                            if (quantita > 0)
                            {
                                // Available stock for this lot is its Giacenza minus what the
                                // document already holds for the same article, variants and lot,
                                // signed by SegnoRiga. Example: Giacenza 10 and existing rows
                                // totalling 4 with sign 1 leave 6.
                                decimal giacenza_rows = Documento.STDT_Docrig.Where(a => a.CodiceArticolo == RigaDocumento.CodiceArticolo
                                                                                            && a.Variante1 == RigaDocumento.Variante1
                                                                                            && a.Variante2 == RigaDocumento.Variante2
                                                                                            && a.Lotto == magaLotto.LOTTO)
                                                                             .Sum(a => a.Quantita * a.SegnoRiga);
                                giacenza_rows = magaLotto.Giacenza - giacenza_rows;

                                if (giacenza_rows > 0)
                                {
                                    RigaDocumento.Lotto = magaLotto.LOTTO;
                                    // The row takes the smaller of the remaining need and the
                                    // available stock.
                                    if (quantita >= giacenza_rows)
                                    {
                                        RigaDocumento.Quantita = giacenza_rows;
                                    }
                                    else
                                    {
                                        RigaDocumento.Quantita = quantita;
                                    }
                                    RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaUlteFraz);
                                    STDT_Docrig DocumentoRigaRow = new STDT_Docrig();
                                    // Each added row is a clone of RigaDocumento, which is then
                                    // reused with a new lot and quantity for the next stock line.
                                    DocumentoRigaRow = (STDT_Docrig)RigaDocumento.Clone();

                                    // The new row number is the last row's number plus 1, or 1 for
                                    // an empty document, so it relies on the last row holding the
                                    // highest number.
                                    int numeroRiga = 1;
                                    if (Documento.STDT_Docrig.Count > 0)
                                    {
                                        numeroRiga = Documento.STDT_Docrig.LastOrDefault().NumeroRiga + 1;
                                    }
                                    DocumentoRigaRow.NumeroRiga = numeroRiga;
                                    Documento.STDT_Docrig.Add(DocumentoRigaRow);
                                    // The remaining need drops by the available amount and can go
                                    // negative, which stops further rows. Example: need 8, lot A
                                    // has 6, so a row of 6 leaves 2; lot B has 5, so a row of 2
                                    // leaves -3.
                                    quantita = quantita - giacenza_rows;
                                    addRow = true;
                                }
                            }
                        }
                    }

                    // Any need left after all lots is added to the last row, which is the last one
                    // appended by this call. Example: need 8 with only 6 in stock gives one row of
                    // 8 in that lot.
                    if (quantita > 0 && addRow == true)
                    {
                        STDT_Docrig last_row = Documento.STDT_Docrig.Last();
                        last_row.Quantita = last_row.Quantita + quantita;
                        last_row.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaUlteFraz);
                        Documento.STDT_Docrig[Documento.STDT_Docrig.Count - 1] = last_row;
                        return;
                    }
                    else if (quantita > 0 && addRow == false)
                    {
                        RigaDocumento.Quantita = quantita;
                        RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaUlteFraz);
                        STDT_Docrig DocumentoRowFinal = new STDT_Docrig();
                        DocumentoRowFinal = (STDT_Docrig)RigaDocumento.Clone();

                        int numeroRiga = 1;
                        if (Documento.STDT_Docrig.Count > 0)
                        {
                            numeroRiga = Documento.STDT_Docrig.LastOrDefault().NumeroRiga + 1;
                        }
                        DocumentoRowFinal.NumeroRiga = numeroRiga;
                        Documento.STDT_Docrig.Add(DocumentoRowFinal);
                        return;
                    }
                    // A quantity of zero or less at the start adds no row.
                    return;
                }
            }
            /*default*/
            if (QtaUlteFraz)
            {
                RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Alternativa, QtaUlteFraz);
            }
            Documento.STDT_Docrig.Add(RigaDocumento);
        }

        /// <summary>
        /// Reduces due dates by the collections already recorded, then saves the remaining due
        /// dates to FilePathScadenze and returns the serializer's string result.
        /// </summary>
        public static string EliminaScadenze(ref List<STDT_Scadenze> Scadenze, string FilePathScadenze)
        {
            /*Determiniamo gli incassi effettuati ed eliminiamo il corrispettivo incassato dalle scadenze principali*/
            IncassiManager i = new IncassiManager();
            List<INCASSI> Incassi = i.GetIncassi(false);

            foreach (INCASSI incasso in Incassi)
            {
                // A collection matches a due date by ID and CodiceCliente, and only the first
                // matching due date is reduced.
                int index = Scadenze.FindIndex(fi => fi.ID == incasso.ID && fi.CodiceCliente == incasso.CodiceCliente);
                if (index >= 0)
                {
                    STDT_Scadenze scadenza = Scadenze[index];
                    scadenza.ImportoScadenza = scadenza.ImportoScadenza - incasso.ImportoIncasso;
                    // A due date paid in full or overpaid is removed; continue skips the
                    // write-back at an index that no longer holds it.
                    if (scadenza.ImportoScadenza <= 0)
                    {
                        Scadenze.RemoveAt(index);
                        continue;
                    }
                    Scadenze[index] = scadenza;
                }
            }
            // Scadenze is passed by ref, so the caller's list reflects the reductions and removals
            // as well as the saved file.
            return Func_Serializer.ListToXML<STDT_Scadenze>(ref Scadenze, FilePathScadenze);
        }
        public static void AggiornaVociSpeseAutomatiche(ref STDT_Doctes Documento, List<STDT_PagUltimaFat> List_PagUltimaFat, List<STDT_PagSpese> List_PagSpese, List<STDT_Scadenze> List_Scadenze, List<STDT_Config> List_Config, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig)
        {
            // Existing expense rows are removed first, so rebuilding does not leave the old
            // automatic expenses beside the new ones.
            Documento.STDT_Docrig.RemoveAll(fa => fa.RigaSpesa);
            // InserisciSpese rebuilds the expense rows from payment, due date, configuration and
            // module data, with its last argument set to true.
            InserisciSpese(Documento, List_PagUltimaFat, List_PagSpese, List_Scadenze, List_Config, List_Docana, List_ModuliConfig, true);
        }
    }
}
