/*
 * Builds a daily visit report from several sources: the archived and deleted documents, the
 * entries returned by IncassiManager.GetIncassi, customer names from AnagrafeManager and the
 * end-of-day records passed in. The result is a header object plus a flat list of
 * description/value rows. Popola is the single entry point. It switches on CodiceDitta: the value
 * 658335 goes to Popola658335, 663029 goes to Popola663029, and any other value gets the generic
 * layout built inline. Every path replaces Report and Dettaglio with new instances and then
 * appends rows in a fixed order, so sections appear exactly in the order they are added. Section
 * separators are ordinary rows filled with dashes.
 */
namespace MeldaVia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RENRIRIA.BL.Managers;
    using PELLEDEX.Models;



    /// <summary>
    /// Holds the result of a Popola call. Report carries the header fields and Dettaglio the
    /// ordered rows a caller renders. Both stay null until one of the Popola methods has run,
    /// because the class sets neither anywhere else.
    /// </summary>
    public class STDR_RapportoVisite
    {
        /// <summary>
        /// Header fields set at the start of each Popola run: agent, title, heading and company
        /// name, plus Targa in the 658335 layout. That layout also copies Report.DataReport into
        /// its own title rows.
        /// </summary>
        public STDR_Report Report { get; set; }

        /// <summary>
        /// Number of report rows. It reads Dettaglio directly, so it is only usable after a Popola
        /// method has assigned the list; before that Dettaglio is null and the access throws.
        /// </summary>
        public Int32 Righe
        {
            get
            {
                return Dettaglio.Count;
            }
        }
        /// <summary>
        /// Ordered report rows, each pairing a left-hand Descrizione with a right-hand Valore.
        /// Amounts are stored already converted to strings, many with a leading space, so no
        /// numeric value survives into this list and any later arithmetic would have to parse them
        /// back.
        /// </summary>
        public List<STDR_RapportoVisiteD> Dettaglio { get; set; }

        /// <summary>
        /// Dispatches on CodiceDitta. A null or unknown code falls through to the default branch,
        /// since a C# string switch sends null to default. TotaleDocumento chooses gross versus
        /// taxable amounts in per-document lines. DettCCessione splits direct sales from
        /// c/cessione. RiepilogoArticoliVenduti adds the article summary, and ordine_articoli sets
        /// its order.
        /// </summary>
        public void Popola(String Titolo,
                           String PathArchiviDocumenti,
                           String PathArchiviDocumentiEliminati,
                           String NomeDitta,
                           List<STDT_TipiPagamento> List_TipiPagamento,
                           List<STDT_FinegiornataTestata> List_FineGiornataTestata,
                           List<STDT_Scadenze> List_Scadenze,
                           List<STDT_Predocumento> List_Predocumento,
                           List<STDT_Maggrp> List_Maggrp,
                           Boolean RiepilogoArticoliVenduti,
                           STDT_Utenti Utente,
                           String Intestazione,
                           List<String> DocumentiDaEscludere,
                           Boolean TotaleDocumento,
                           Boolean DettCCessione,
                           String CodiceDitta,
                           Configurazioni.RapportoVisiteOrdine ordine_articoli)
        {
            switch (CodiceDitta)
            {
                case "658335":
                    // The 658335 layout receives neither ordine_articoli nor CodiceDitta, and its
                    // row sequence contains no article summary section.
                    this.Popola658335(Titolo, 
                                   PathArchiviDocumenti,
                                   PathArchiviDocumentiEliminati,
                                   NomeDitta,
                                   List_TipiPagamento,
                                   List_FineGiornataTestata,
                                   List_Scadenze,
                                   List_Predocumento,
                                   List_Maggrp,
                                   RiepilogoArticoliVenduti,
                                   Utente,
                                   Intestazione,
                                   DocumentiDaEscludere,
                                   TotaleDocumento,
                                   DettCCessione);
                    break;
                case "663029":
                    // The 663029 layout receives every parameter. Its totals and document detail
                    // are always the unsplit kind, whatever DettCCessione holds.
                    this.Popola663029(Titolo, 
                                   PathArchiviDocumenti,
                                   PathArchiviDocumentiEliminati,
                                   NomeDitta,
                                   List_TipiPagamento,
                                   List_FineGiornataTestata,
                                   List_Scadenze,
                                   List_Predocumento,
                                   List_Maggrp,
                                   RiepilogoArticoliVenduti,
                                   Utente,
                                   Intestazione,
                                   DocumentiDaEscludere,
                                   TotaleDocumento,
                                   DettCCessione,
                                   CodiceDitta,
                                   ordine_articoli);
                    break;
                default:
                    // Default layout. Doc holds the consolidated documents and DocDel the deleted
                    // ones, both read by Func_Generiche.Documenti_List from the two archive paths.
                    // Every section below works on these two lists after the exclusion step.
                    List<STDT_Doctes> Doc = new List<STDT_Doctes>();
                    Doc = Func_Generiche.Documenti_List(PathArchiviDocumenti);

                    List<STDT_Doctes> DocDel = new List<STDT_Doctes>();
                    DocDel = Func_Generiche.Documenti_List(PathArchiviDocumentiEliminati);

                    // Each CodiceDocumento listed in DocumentiDaEscludere is removed from both
                    // lists before any count or sum. Excluded codes therefore vanish from every
                    // section, including DOCUMENTI ANNULLATI and the per-type summary. An empty
                    // exclusion list leaves both lists untouched, and a code matching nothing
                    // removes nothing.
                    foreach (String DOC in DocumentiDaEscludere)
                    {
                        Doc.RemoveAll(a => a.CodiceDocumento == DOC);
                        DocDel.RemoveAll(a => a.CodiceDocumento == DOC);
                    }

                    // The entries are fetched once with GetIncassi(false) and reused by every
                    // incasso figure and by the incasso detail, so all those rows describe the
                    // same snapshot.
                    IncassiManager IncMan = new IncassiManager();
                    List<INCASSI> Inc = IncMan.GetIncassi(false);

                    #region Report

                    this.Report = new STDR_Report();
                    // The agent text joins login, surname and first name with single spaces; LOGIN
                    // "A1", Cognome "X" and Nome "Y" give "A1 X Y".
                    this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
                    this.Report.Titolo = Titolo;
                    this.Report.Intestazione = Intestazione;
                    this.Report.NomeDitta = NomeDitta;

                    // A fresh list on every call, so running Popola twice on the same instance
                    // does not accumulate rows from the previous run.
                    this.Dettaglio = new List<STDR_RapportoVisiteD>();

                    // A section separator is an ordinary row. Its Descrizione is the section title
                    // followed by dashes, and its Valore is all dashes, so anything iterating
                    // Dettaglio receives it like any other data row.
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "---- Riepilogo Numeri " + "--------------------------------------------------------------------------------------------------------------------------------",
                        Valore = "------------------------------------------------------"
                    });

                    // Counts distinct CodiceCliente over documents of type B or F only. Other
                    // types, and repeated documents for the same customer, do not raise it. For
                    // example, B for C1, F for C1 and B for C2 give 2.
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "CLIENTI SERVITI",
                        Valore = Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Select(a => a.CodiceCliente).Distinct().Count().ToString()
                    });

                    // Counts every remaining document of any type, unlike the customer count
                    // above, which only looks at B and F.
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "DOCUMENTI CONSOLIDATI",
                        Valore = Doc.Count().ToString()
                    });

                    // Deleted documents left after the exclusion step; no type filter applies
                    // here.
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "DOCUMENTI ANNULLATI",
                        Valore = DocDel.Count().ToString()
                    });

                    // Counts every entry returned by GetIncassi, whatever its ID sign or Assegno
                    // value.
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "INCASSI EFFETTUATI",
                        Valore = Inc.Count().ToString()
                    });

                    // Sums the Incasso field stored on the B and F documents themselves, not the
                    // returned entries. The value is reused below by the INCASSATO row and by the
                    // INCASSO GENERALE value.
                    Decimal IncassoEffettuatoDocumentoEmesso = Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F")
                                                                .Sum(a => a.Incasso);

                    // Without DettCCessione the totals cover all B and F documents together, with
                    // c/cessione shown as one extra line. With it, the else branch splits several
                    // totals into direct sales and c/cessione. A document counts as c/cessione
                    // when CodiceCessionario is non-null and still has text after Trim.
                    if (!DettCCessione)
                    {
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Totali Importi Documenti Di Vendita" + "--------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        // Gross totals of B and F documents. Amounts in this branch use decimal
                        // ToString with no format, so their decimals follow the stored scale and
                        // their separator follows the current culture.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "VENDUTO",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleDocumento).ToString()
                        });

                        // A subset of VENDUTO: B and F documents whose CodiceCessionario has text
                        // after trimming. A null, empty or whitespace-only code keeps a document
                        // out.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "VENDUTO C/CESSIONE",
                            Valore = " " + Doc.FindAll(a => a.CodiceCessionario != null && a.CodiceCessionario.Trim().Length > 0 && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.TotaleDocumento).ToString()
                        });

                        // Taxable total over B and F. It equals IMPONIBILE BOLLE plus IMPONIBILE
                        // FATTURE below, since those two filters together cover exactly the same
                        // documents.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPONIBILE TOTALE",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleImponibile).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPONIBILE BOLLE",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B").Sum(a => a.TotaleImponibile).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPONIBILE FATTURE",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "F").Sum(a => a.TotaleImponibile).ToString()
                        });

                        // Tax, margin, omaggi and sconti are each read from the document header
                        // fields and summed over B and F, not recomputed from document rows.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPOSTA",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleImposta).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "MARGINALITA'",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleMarginalita).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "OMAGGI",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleOmaggi).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "SCONTI",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleSconti).ToString()
                        });

                        // The parenthesised figure sums entries with negative ID, which this code
                        // ties to documents, as the join in the split branch shows. Valore sums
                        // Incasso from the documents. For example, document Incasso 300 and
                        // negative-ID entries of 280 print "(280)" beside 300.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "INCASSATO SU DOCUMENTI EMESSI (" + Inc.FindAll(a => a.ID < 0).Sum(a => a.ImportoIncasso).ToString() + ")",
                            Valore = " " + IncassoEffettuatoDocumentoEmesso.ToString()
                        });

                        // Entries with ID zero or above. Together with the negative-ID entries
                        // they make up every entry in Inc, so the two groups never overlap.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "RECUPERO CREDITI",
                            Valore = " " + Inc.FindAll(a => a.ID >= 0).Sum(a => a.ImportoIncasso).ToString()
                        });

                        // Entries with Assegno equal to 1, whatever their ID sign, so these
                        // amounts are also inside INCASSATO or RECUPERO CREDITI rather than
                        // additional to them.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "ASSEGNI",
                            Valore = " " + Inc.FindAll(a => a.Assegno == 1).Sum(a => a.ImportoIncasso).ToString()
                        });

                        // The label shows the sum of all entries, while Valore adds RECUPERO
                        // CREDITI to the document-side Incasso. For example, document Incasso 300,
                        // negative-ID entries 280 and other entries 200 give label "(480)" and
                        // Valore 500.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "INCASSO GENERALE (" + Inc.Sum(a => a.ImportoIncasso).ToString() + ")",
                            Valore = " " + (Inc.FindAll(a => a.ID >= 0).Sum(a => a.ImportoIncasso) + IncassoEffettuatoDocumentoEmesso).ToString()
                        });

                        // Outstanding amount per B/F document, TotaleDocumento minus Incasso,
                        // summed. A document paid 60 out of 100 adds 40; an overpaid one lowers
                        // the sum.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "SOSPESO SU DOCUMENTI EMESSI",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F")
                                                  .Sum(a => a.TotaleDocumento - a.Incasso).ToString()
                        });
                    }
                    else
                    {
                        // Split layout. For B and F documents every direct/c-cessione pair adds up
                        // to its total line, because a blank versus non-blank CodiceCessionario
                        // places each document in exactly one of the two.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Totali Importi Documenti Di Vendita" + "--------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "VENDUTO TOTALE (IVA COMPRESA)",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleDocumento).ToString()
                        });

                        // Direct sales: CodiceCessionario null or blank after Trim. For example,
                        // totals 100 with no code, 50 with code "  " and 70 with code "X1" give
                        // 150 here, 70 on the next line and 220 on the line above.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "VENDUTO (IVA COMPRESA)",
                            Valore = " " + Doc.FindAll(a => (a.CodiceCessionario == null || a.CodiceCessionario.Trim().Length == 0) && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.TotaleDocumento).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "VENDUTO C/CESSIONE (IVA COMPRESA)",
                            Valore = " " + Doc.FindAll(a => a.CodiceCessionario != null && a.CodiceCessionario.Trim().Length > 0 && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.TotaleDocumento).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPONIBILE TOTALE",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleImponibile).ToString()
                        });

                        // Taxable split with the same two predicates as the sales split, so
                        // IMPONIBILE plus IMPONIBILE C/CESSIONE equals IMPONIBILE TOTALE.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPONIBILE",
                            Valore = " " + Doc.FindAll(a => (a.CodiceCessionario == null || a.CodiceCessionario.Trim().Length == 0) && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.TotaleImponibile).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPONIBILE C/CESSIONE",
                            Valore = " " + Doc.FindAll(a => a.CodiceCessionario != null && a.CodiceCessionario.Trim().Length > 0 && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.TotaleImponibile).ToString()
                        });

                        // Tax, margin, omaggi and sconti stay unsplit in this branch, summed over
                        // all B and F documents.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "IMPOSTA",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleImposta).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "MARGINALITA'",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleMarginalita).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "OMAGGI",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleOmaggi).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "SCONTI",
                            Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleSconti).ToString()
                        });

                        // Document-side Incasso restricted to direct-sale B and F documents. It
                        // feeds the Valore of the next row.
                        Decimal IncassoSuDoc = Doc.FindAll(a => (a.CodiceCessionario == null || a.CodiceCessionario.Trim().Length == 0) && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.Incasso);
                        // Collection-side counterpart. Each negative-ID entry is matched to a
                        // document by turning the document ID into its negative: ID 12 becomes
                        // "-12", then -12, matching an entry with ID -12. Only documents with
                        // blank CodiceCessionario pass. The join runs over documents of every
                        // type, and an entry matching several documents is counted once per match.
                        Decimal IncNonCessionario = (from incassi in Inc.FindAll(a => a.ID < 0)
                                                     join documenti in Doc on incassi.ID equals Convert.ToDecimal(Convert.ToString("-" + documenti.ID))
                                                     where documenti.CodiceCessionario == null || documenti.CodiceCessionario.Trim().Length == 0
                                                     select incassi).ToList().Sum(su => su.ImportoIncasso);

                        // Shows the collection-side figure in parentheses and the document-side
                        // figure as Valore, both limited to direct sales.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "INCASSATO SU DOC.EMESSI (ESCL.C/CESS.) (" + IncNonCessionario + ")",
                            Valore = " " + IncassoSuDoc.ToString()
                        });

                        // Entries with ID zero or above, unsplit. They are not joined to
                        // documents, so no cessionario filter applies.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "RECUPERO CREDITI",
                            Valore = " " + Inc.FindAll(a => a.ID >= 0).Sum(a => a.ImportoIncasso).ToString()
                        });

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "ASSEGNI",
                            Valore = " " + Inc.FindAll(a => a.Assegno == 1).Sum(a => a.ImportoIncasso).ToString()
                        });

                        // Same formula as the unsplit branch. Valore uses
                        // IncassoEffettuatoDocumentoEmesso, which covers B and F documents both
                        // with and without a cessionario.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "INCASSO GENERALE (" + Inc.Sum(a => a.ImportoIncasso).ToString() + ")",
                            Valore = " " + (Inc.FindAll(a => a.ID >= 0).Sum(a => a.ImportoIncasso) + IncassoEffettuatoDocumentoEmesso).ToString()
                        });

                        // Outstanding amounts for direct-sale B and F documents only, computed per
                        // document as TotaleDocumento minus Incasso.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "SOSPESO SU DOCUMENTI EMESSI (ESCLUSO C/CESSIONE)",
                            Valore = " " + Doc.FindAll(a => (a.CodiceCessionario == null || a.CodiceCessionario.Trim().Length == 0) && (a.TipoDocumento == "B" || a.TipoDocumento == "F"))
                                                  .Sum(a => a.TotaleDocumento - a.Incasso).ToString()
                        });
                    }

                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "---- Riepilogo Per Tipo Documento " + "--------------------------------------------------------------------------------------------------------------------",
                        Valore = "------------------------------------------------------"
                    });

                    // One row per CodiceDocumento over documents of any type, in the order each
                    // code first appears in Doc. The count is padded to three characters: 4
                    // documents of code X become "4   X ...". Max picks the alphabetically
                    // greatest code-plus-description string, which for a shared code is the
                    // greatest DescrizioneDocumento.
                    var riepilogoDocumenti = from DocPerTipo in Doc
                                             group DocPerTipo by DocPerTipo.CodiceDocumento into g
                                             select new STDR_RapportoVisiteD()
                                             {
                                                 // Inside these lambdas the bare TotaleDocumento is
                                                 // the Boolean parameter, while a.TotaleDocumento is
                                                 // the document amount. True sums gross totals; false
                                                 // sums TotaleImponibile.
                                                 Descrizione = g.Count().ToString().PadRight(3, ' ') + " " + g.Max(a => a.CodiceDocumento + " " + a.DescrizioneDocumento),
                                                 Valore = " " + g.Sum(a => TotaleDocumento == true ? a.TotaleDocumento : a.TotaleImponibile).ToString()
                                             };

                    this.Dettaglio.AddRange(riepilogoDocumenti.ToList());

                    if (!DettCCessione)
                    {
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Dettaglio Documenti " + "----------------------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        // Sorted by cessionario code, then TipoDocumento, then DataDocumento.
                        // Documents without STDT_Cessionario are keyed by an empty string and so
                        // come first. Every document needs a non-null STDT_Destinazione because
                        // its Descrizione is read unconditionally. DataDocumento prints with its
                        // default ToString.
                        var dettaglioDocumenti = from Doc1 in Doc.OrderBy(Doc => Doc.STDT_Cessionario != null ? Doc.STDT_Cessionario.CODICE : "").ThenBy(Doc => Doc.TipoDocumento).ThenBy(Doc => Doc.DataDocumento)
                                                 select new STDR_RapportoVisiteD()
                                                 {
                                                     Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                                     Valore = " " + (TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString())
                                                 };

                        this.Dettaglio.AddRange(dettaglioDocumenti.ToList());
                    }
                    else
                    {
                        // The complete list repeats every document by type, date and number. The
                        // two lists after it hold the same documents again, divided by
                        // cessionario, so each document appears twice in this branch.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Dettaglio Documenti Completo " + "--------------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        var dettaglioDocumenti = from Doc1 in Doc.OrderBy(Doc => Doc.TipoDocumento).ThenBy(Doc => Doc.DataDocumento).ThenBy(Doc => Doc.NumeroDocumento)
                                                 select new STDR_RapportoVisiteD()
                                                 {
                                                     Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                                     Valore = " " + (TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString())
                                                 };

                        this.Dettaglio.AddRange(dettaglioDocumenti.ToList());

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Dettaglio Documenti Vendite Dirette " + "--------------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        // Direct-sale detail, using the same blank-code predicate as the split
                        // totals. These rows cover every document type, while the split totals
                        // above only sum B and F.
                        var dettaglioDocumentiVenditaDiretta = from Doc1 in Doc.Where(Doc => Doc.CodiceCessionario == null || Doc.CodiceCessionario.Trim().Length == 0).OrderBy(Doc => Doc.TipoDocumento).ThenBy(Doc => Doc.DataDocumento).ThenBy(Doc => Doc.NumeroDocumento)
                                                               select new STDR_RapportoVisiteD()
                                                               {
                                                                   Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                                                   Valore = " " + (TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString())
                                                               };

                        this.Dettaglio.AddRange(dettaglioDocumentiVenditaDiretta.ToList());

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Dettaglio Documenti C/Cessione " + "--------------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        // The complementary set: documents whose CodiceCessionario still has text
                        // after Trim, in the same type/date/number order.
                        var dettaglioDocumentiCCessione = from Doc1 in Doc.Where(Doc => Doc.CodiceCessionario != null && Doc.CodiceCessionario.Trim().Length > 0).OrderBy(Doc => Doc.TipoDocumento)
                                                                                                                                                                  .ThenBy(Doc => Doc.DataDocumento)
                                                                                                                                                                  .ThenBy(Doc => Doc.NumeroDocumento)
                                                          select new STDR_RapportoVisiteD()
                                                          {
                                                              Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                                              Valore = " " + (TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString())
                                                          };

                        this.Dettaglio.AddRange(dettaglioDocumentiCCessione.ToList());
                    }

                    // Incasso detail header. Its rows list every entry from GetIncassi, without
                    // the value-date filter used in the 658335 layout.
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "---- Dettaglio Incassi " + "------------------------------------------------------------------------------------------",
                        Valore = "------------------------------------------------------"
                    });

                    #region Anagrafe

                    // Loads customer codes and descriptions through GetAnagrafeDeferredColumns
                    // with the column list "CODICE,Descrizione" and two empty arguments. The
                    // result only names customers in the incasso detail below.
                    AnagrafeManager AnaMan = new AnagrafeManager();
                    var ListaAnagrafe = AnaMan.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

                    #endregion

                    // Two left joins. An unknown TipoPagamento falls back to its raw code, and a
                    // customer missing from the anagrafe leaves the name empty. If a key matches
                    // several lookup entries, the incasso is emitted once per match. Amounts use
                    // the two-decimal format from GetFormatoDecimaliSeparatoreMigliaia.
                    var dettaglioIncassi = from Inc1 in Inc
                                           join TipiPagemnto in List_TipiPagamento on Inc1.TipoPagamento equals TipiPagemnto.TipoPagamento into tipi_pagamento from TipiPagemntoIncassi in tipi_pagamento.DefaultIfEmpty()
                                           join Anagrafe1 in ListaAnagrafe on Inc1.CodiceCliente equals Anagrafe1.CODICE into AnagrafeIncassi from Anagrafe in AnagrafeIncassi.DefaultIfEmpty()
                                           select new STDR_RapportoVisiteD()
                                           { 
                                               // ToShortDateString makes the date format follow the
                                               // current culture. A matched payment type prints its
                                               // Descrizione trimmed and upper-cased.
                                               Descrizione = Inc1.CodiceDocumento + " " + Inc1.NumeroDocumento + " " + Inc1.DataDocumento.ToShortDateString() + " " + (TipiPagemntoIncassi == null ? " " + Inc1.TipoPagamento : " " + TipiPagemntoIncassi.Descrizione.Trim().ToUpper()) + " " + Inc1.CodiceCliente + " " + (Anagrafe == null ? "" : Anagrafe.Descrizione),
                                               Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Inc1.ImportoIncasso),
                                           };

                    this.Dettaglio.AddRange(dettaglioIncassi.ToList());

                    // Only the split layout adds the outstanding-documents and omaggi/sconti
                    // detail lists.
                    if (DettCCessione)
                    {
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Dettaglio Sospesi (esclusi c/cessione) " + "------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        // Direct-sale documents of any type whose Incasso is below
                        // TotaleDocumento. Valore still shows the full total or taxable amount per
                        // the flag, not the outstanding difference.
                        var dettaglioSospesi = from Doc1 in Doc.Where(Doc => (Doc.CodiceCessionario == null || Doc.CodiceCessionario.Trim().Length == 0) && Doc.Incasso < Doc.TotaleDocumento).OrderBy(Doc => Doc.TipoDocumento).ThenBy(Doc => Doc.DataDocumento).ThenBy(Doc => Doc.NumeroDocumento)
                                               select new STDR_RapportoVisiteD()
                                               {
                                                   Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                                   Valore = " " + (TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString())
                                               };

                        this.Dettaglio.AddRange(dettaglioSospesi.ToList());

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Dettaglio Omaggi/Sconti " + "--------------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        // Documents with a positive TotaleOmaggi or TotaleSconti. When both are
                        // zero or negative the document stays out. Valore again shows the
                        // document's total or taxable amount, not the omaggi or sconti.
                        var dettaglioOmaggiSconti = from Doc1 in Doc.Where(Doc => Doc.TotaleOmaggi > 0 || Doc.TotaleSconti > 0).OrderBy(Doc => Doc.TipoDocumento).ThenBy(Doc => Doc.DataDocumento).ThenBy(Doc => Doc.NumeroDocumento)
                                                    select new STDR_RapportoVisiteD()
                                                    {
                                                        Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                                        Valore = " " + (TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString())
                                                    };

                        this.Dettaglio.AddRange(dettaglioOmaggiSconti.ToList());
                    }

                    // The article summary gathers every row of the B and F documents, drops rows
                    // flagged RigaSpesa, sorts them, then groups by CodiceArticolo.
                    if (RiepilogoArticoliVenduti)
                    {
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- Riepilogo Articoli Venduti " + "------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        List<STDT_Docrig> RigheArticoli = new List<STDT_Docrig>();

                        // Rows come from each document's STDT_Docrig collection, so a document of
                        // another type contributes no articles even when it has rows.
                        foreach (STDT_Doctes Doc1 in Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F"))
                        {
                            foreach (STDT_Docrig Rigadocumento in Doc1.STDT_Docrig)
                            {
                                RigheArticoli.Add(Rigadocumento);
                            }
                        }

                        // A deferred query. The OrderBy below is chained onto it, and nothing runs
                        // until ToList materialises the grouping.
                        var RigheArticoliNoSpese = RigheArticoli.Where(wh => wh.RigaSpesa == false);

                        // Sorting before grouping decides the group order, since GroupBy keeps
                        // groups in the order each key first appears. Any value other than
                        // CODICE_ARTICOLO selects description order, which orders articles by the
                        // description of their first row.
                        if (ordine_articoli == Configurazioni.RapportoVisiteOrdine.CODICE_ARTICOLO)
                            RigheArticoliNoSpese = RigheArticoliNoSpese.OrderBy(ob => ob.CodiceArticolo);
                        else
                            RigheArticoliNoSpese = RigheArticoliNoSpese.OrderBy(ob => ob.Descrizione);

                        var riepilogoArticoli = from Art in RigheArticoliNoSpese
                                                group Art by Art.CodiceArticolo into g
                                                select new STDR_RapportoVisiteD()
                                                {
                                                    // Quantity is the sum of Quantita times SegnoRiga,
                                                    // so rows with a negative sign subtract: 5 at sign 1
                                                    // and 2 at sign -1 give 3, right-aligned in ten
                                                    // characters. Code and description come from the
                                                    // group's first row. Valore sums TotaleRiga as
                                                    // stored, without SegnoRiga.
                                                    Descrizione = g.Sum(a => a.Quantita * a.SegnoRiga).ToString().PadLeft(10, ' ') + " " + g.First().CodiceArticolo + " " + g.First().Descrizione,
                                                    Valore = " " + g.Sum(a => a.TotaleRiga).ToString()
                                                };

                        this.Dettaglio.AddRange(riepilogoArticoli.ToList());
                    }

                    #region KM

                    // The KM section appears only when existFineGiornataKMIniziali reports a
                    // record for today. The record used is the first whose DataInsKMIniziali falls
                    // on today's date.
                    if (Func_Generiche.existFineGiornataKMIniziali(List_FineGiornataTestata, DateTime.Today))
                    {
                        STDT_FinegiornataTestata Testata = List_FineGiornataTestata.FirstOrDefault(fi => fi.DataInsKMIniziali.Date == DateTime.Today);

                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "---- KM " + "-----------------------------------------------------------------------------------------------------------------",
                            Valore = "------------------------------------------------------"
                        });

                        Int32 KmIniziali = Testata.KM_Iniziali;
                        Int32 KmFinali = Testata.KM_Finali;

                        // Distance is KmFinali minus KmIniziali, so 12000 to 12150 gives 150.
                        // Nothing clamps the result, so a KM_Finali below KM_Iniziali shows a
                        // negative distance.
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = "Da " + KmIniziali + " a " + KmFinali,
                            Valore = (KmFinali - KmIniziali).ToString()
                        });

                        // A null or empty Spese list skips the reimbursement header as well as its
                        // rows. Otherwise one row is added per expense, with the amount in the
                        // two-decimal format.
                        if (Testata.Spese != null && Testata.Spese.Count > 0)
                        {
                            this.Dettaglio.Add(new STDR_RapportoVisiteD()
                            {
                                Descrizione = "---- Rimborsi " + "-----------------------------------------------------------------------------------------------------------------",
                                Valore = "------------------------------------------------------"
                            });

                            foreach (STDT_FinegiornataSpese rimborso in Testata.Spese)
                            {
                                this.Dettaglio.Add(new STDR_RapportoVisiteD()
                                {
                                    Descrizione = rimborso.Descrizione,
                                    Valore = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), rimborso.Importo),
                                });
                            }
                        }
                    }

                    #endregion

                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Layout for the 658335 code. It repeats the header inside Dettaglio and puts mileage
        /// first. It lists pre-documents and negative stock, and includes type P documents in the
        /// totals. An entry counts only if Assegno is 0, or Assegno is 1 with DataValutaAssegno not
        /// after today. It ends with a cash statement whose last figure subtracts today's expenses
        /// from those entries.
        /// </summary>
        public void Popola658335(String Titolo,
                           String PathArchiviDocumenti,
                           String PathArchiviDocumentiEliminati,
                           String NomeDitta,
                           List<STDT_TipiPagamento> List_TipiPagamento,
                           List<STDT_FinegiornataTestata> List_FineGiornataTestata,
                           List<STDT_Scadenze> List_Scadenze,
                           List<STDT_Predocumento> List_Predocumento,
                           List<STDT_Maggrp> List_Maggrp,
                           Boolean RiepilogoArticoliVenduti,
                           STDT_Utenti Utente,
                           String Intestazione,
                           List<String> DocumentiDaEscludere,
                           Boolean TotaleDocumento,
                           Boolean DettCCessione)
        {
            // Loading and exclusion follow the same steps as the default branch, so excluded codes
            // also drop out of every section here.
            List<STDT_Doctes> Doc = new List<STDT_Doctes>();
            Doc = Func_Generiche.Documenti_List(PathArchiviDocumenti);

            List<STDT_Doctes> DocDel = new List<STDT_Doctes>();
            DocDel = Func_Generiche.Documenti_List(PathArchiviDocumentiEliminati);

            foreach (String DOC in DocumentiDaEscludere)
            {
                Doc.RemoveAll(a => a.CodiceDocumento == DOC);
                DocDel.RemoveAll(a => a.CodiceDocumento == DOC);
            }

            // Managers are created up front. anaman serves both the pre-document names and the
            // cash statement, and magMan supplies the stock levels.
            IncassiManager IncMan = new IncassiManager();
            AnagrafeManager anaman = new AnagrafeManager();
            MagazzinoManager magMan = new MagazzinoManager();
            List<INCASSI> Inc = IncMan.GetIncassi(false);

            #region Report

            this.Report = new STDR_Report();
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            this.Report.Titolo = Titolo;
            this.Report.Intestazione = Intestazione;
            this.Report.NomeDitta = NomeDitta;
            // Targa is copied onto the header so the KM line can print it next to the readings.
            this.Report.Targa = Utente.Targa;

            this.Dettaglio = new List<STDR_RapportoVisiteD>();

            // The header is also written as the first rows of Dettaglio: title with
            // Report.DataReport as printed by its ToString, then agent, then company, then a plain
            // dash line.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = Report.Titolo,
                Valore = Report.DataReport.ToString(),
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "Agente: " + Report.CodiceAgente,
                Valore = "",
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = Report.NomeDitta,
                Valore = "",
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "-----------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            #region KM

            // Same lookup as the default layout, but no reimbursement rows here. Expenses appear
            // later in the cash statement and are subtracted there.
            if (Func_Generiche.existFineGiornataKMIniziali(List_FineGiornataTestata, DateTime.Today))
            {
                STDT_FinegiornataTestata Testata = List_FineGiornataTestata.FirstOrDefault(fi => fi.DataInsKMIniziali.Date == DateTime.Today);

                this.Dettaglio.Add(new STDR_RapportoVisiteD()
                {
                    Descrizione = "---- KM " + "-----------------------------------------------------------------------------------------------------------------",
                    Valore = "------------------------------------------------------"
                });

                Int32 KmIniziali = Testata.KM_Iniziali;
                Int32 KmFinali = Testata.KM_Finali;

                // For example, Targa "T1" with readings 500 and 620 gives "Targa: T1   Da 500 a
                // 620" with Valore 120.
                this.Dettaglio.Add(new STDR_RapportoVisiteD()
                {
                    Descrizione = "Targa: " + Report.Targa + "   Da " + KmIniziali + " a " + KmFinali,
                    Valore = (KmFinali - KmIniziali).ToString()
                });
            }

            #endregion

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Riepilogo Numeri " + "--------------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // Customer count over B and F only, even though this layout's totals also include type
            // P documents.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "CLIENTI SERVITI",
                Valore = Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Select(a => a.CodiceCliente).Distinct().Count().ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "DOCUMENTI CONSOLIDATI",
                Valore = Doc.Count().ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "DOCUMENTI ANNULLATI",
                Valore = DocDel.Count().ToString()
            });

            // Counts only eligible entries: Assegno 0, or Assegno 1 with a value date up to today.
            // An Assegno 1 entry dated tomorrow stays out until that day, and other Assegno values
            // are never counted. The same filter drives INCASSO GENERALE, the cash detail and
            // Totale da versare.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "INCASSI EFFETTUATI",
                Valore = Inc.FindAll(Inc1 => Inc1.Assegno == 0 || (Inc1.Assegno == 1 && Inc1.DataValutaAssegno.Date <= DateTime.Today.Date)).Count.ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Predocumenti Non Evasi " + "--------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // A pre-document qualifies when dispositivo is true and data_ultima_copia_righe falls
            // on a day other than today. This check uses DateTime.Now.Date while the others use
            // DateTime.Today; both give the current date.
            var documentiNonEvasi = List_Predocumento.FindAll(fa => fa.dispositivo == true && fa.data_ultima_copia_righe.Date != DateTime.Now.Date);

            // The anagrafe is loaded here only when at least one such pre-document exists.
            // Otherwise the section keeps just its header.
            if (documentiNonEvasi.Count > 0)
            {
                var Anagrafe = anaman.GetAnagrafeDeferredColumns("CODICE,descrizione", "", "");

                // Keeps the first pre-document per CodiceCliente, orders by that code and
                // inner-joins with the anagrafe. A customer missing there is dropped from the
                // list, and each row shows only code and name.
                var predocumentiNonEvasi = from predocumenti in documentiNonEvasi.GroupBy(predocumenti => predocumenti.CodiceCliente)
                                                                                .Select(g => g.First()).ToList().OrderBy(g => g.CodiceCliente)
                                           join anagrafe in Anagrafe on predocumenti.CodiceCliente equals anagrafe.CODICE
                                           select new STDR_RapportoVisiteD()
                                           {
                                               Descrizione = predocumenti.CodiceCliente + " - " + anagrafe.Descrizione,
                                               Valore = " "
                                           };

                this.Dettaglio.AddRange(predocumentiNonEvasi.ToList());
            }

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Giacenze Per Gruppo Magazzino Negative " + "--------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // Stock entries below zero from GetGiacenzeMagazzinoPerGruppoMagazzino, left-joined to
            // List_Maggrp by matching CODICE_ARTICOLO with CODICE. Unmatched rows sort first under
            // an empty key and print the code followed by a trailing space, since a null
            // description concatenates as empty.
            var magazzinoNegativo = from Magazzino in magMan.GetGiacenzeMagazzinoPerGruppoMagazzino().FindAll(a => a.Giacenza < 0)
                                    join B in List_Maggrp on Magazzino.CODICE_ARTICOLO equals B.CODICE into innerGroup
                                    from inn in innerGroup.DefaultIfEmpty()
                                    orderby inn?.Descrizione ?? ""
                                    select new STDR_RapportoVisiteD()
                                    {
                                        Descrizione = Magazzino.CODICE_ARTICOLO + " " + inn?.Descrizione,
                                        Valore = Magazzino.Giacenza.ToString(),
                                    };

            this.Dettaglio.AddRange(magazzinoNegativo.ToList());


            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Totali Importi Documenti Di Vendita" + "--------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // Amounts in this layout all use the two-decimal format, unlike the plain ToString of
            // the default layout.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE BOLLE",
                Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.FindAll(a => a.TipoDocumento == "B").Sum(a => a.TotaleImponibile))
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE FATTURE",
                Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.FindAll(a => a.TipoDocumento == "F").Sum(a => a.TotaleImponibile))
            });

            // Type P documents get their own taxable line and join B and F in IMPONIBILE TOTALE
            // and MARGINALITA', so the total equals the three lines above it.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE DA MAGAZZINO",
                Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.FindAll(a => a.TipoDocumento == "P").Sum(a => a.TotaleImponibile))
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE TOTALE",
                Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F" || a.TipoDocumento == "P").Sum(a => a.TotaleImponibile))
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "MARGINALITA'",
                Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F" || a.TipoDocumento == "P").Sum(a => a.TotaleMarginalita))
            });

            // Despite its name, this list holds every eligible entry, Assegno 0 and Assegno 1
            // alike. INCASSO GENERALE is their plain sum, with no split by ID sign.
            var assegni = Inc.FindAll(Inc1 => Inc1.Assegno == 0 || (Inc1.Assegno == 1 && Inc1.DataValutaAssegno.Date <= DateTime.Today.Date));

            decimal incasso_documenti = assegni.Sum(a => a.ImportoIncasso);
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "INCASSO GENERALE ",
                Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), incasso_documenti)
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Dettaglio Documenti " + "----------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // Sorts all documents first and filters to B, F and P afterwards; Where keeps the
            // sorted order. Dates print as dd/MM/yyyy here, and amounts use the two-decimal format
            // chosen by the TotaleDocumento flag.
            var dettaglioDocumenti = from Doc1 in Doc.OrderBy(Doc => Doc.STDT_Cessionario != null ? Doc.STDT_Cessionario.CODICE : "")
                                                     .ThenBy(Doc => Doc.TipoDocumento)
                                                     .ThenBy(Doc => Doc.DataDocumento)
                                                     .Where(Doc=>Doc.TipoDocumento == "B" || Doc.TipoDocumento == "F" || Doc.TipoDocumento == "P")
                                     select new STDR_RapportoVisiteD()
                                     {
                                         Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento.ToString("dd/MM/yyyy") + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                         Valore = " " + (TotaleDocumento == true ? String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc1.TotaleDocumento) : String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc1.TotaleImponibile))
                                     };

            this.Dettaglio.AddRange(dettaglioDocumenti.ToList());

            // A blank row separates the sales part from the cash statement that follows.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = " ",
                Valore = "",
            });

            #region Report Incassi

            // The cash statement repeats the title block, with "Rendiconto di Cassa" in place of
            // Titolo and the same Report.DataReport value.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "Rendiconto di Cassa",
                Valore = Report.DataReport.ToString(),
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "Agente: " + Report.CodiceAgente,
                Valore = "",
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = Report.NomeDitta,
                Valore = "",
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // The anagrafe is read again here whether or not the earlier load ran, since that one
            // only happens when pre-documents qualified.
            var ListaAnagrafe = anaman.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

            // Same left joins as the default incasso detail plus the eligibility filter, so this
            // list and Totale da versare cover exactly the same entries.
            var dettaglioIncassi = from Inc1 in Inc
                                   join TipiPagemnto in List_TipiPagamento on Inc1.TipoPagamento equals TipiPagemnto.TipoPagamento into tipi_pagamento
                                    from TipiPagemntoIncassi in tipi_pagamento.DefaultIfEmpty()
                                   join Anagrafe1 in ListaAnagrafe on Inc1.CodiceCliente equals Anagrafe1.CODICE into AnagrafeIncassi
                                    from Anagrafe in AnagrafeIncassi.DefaultIfEmpty()
                                   where Inc1.Assegno == 0 || (Inc1.Assegno == 1 && Inc1.DataValutaAssegno.Date <= DateTime.Today.Date)
                                   select new STDR_RapportoVisiteD()
                                   {
                                       Descrizione = Inc1.CodiceDocumento + " " + Inc1.NumeroDocumento + " " + Inc1.DataDocumento.ToShortDateString() + " " + (TipiPagemntoIncassi == null ? " " + Inc1.TipoPagamento : " " + TipiPagemntoIncassi.Descrizione.Trim().ToUpper()) + " " + Inc1.CodiceCliente + " " + (Anagrafe == null ? "" : Anagrafe.Descrizione),
                                       Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Inc1.ImportoIncasso),
                                   };

            this.Dettaglio.AddRange(dettaglioIncassi.ToList());

            // Running total of today's expenses, filled only while listing them. It stays 0 when
            // there is no record for today or the record has no Spese.
            decimal SpeseSostenute = 0;

            #region Spese sostenute

            if (Func_Generiche.existFineGiornataKMIniziali(List_FineGiornataTestata, DateTime.Today))
            {
                // Same first-record lookup as the KM section above, so the expenses listed here
                // belong to the record whose readings were printed.
                STDT_FinegiornataTestata Testata = List_FineGiornataTestata.FirstOrDefault(fi => fi.DataInsKMIniziali.Date == DateTime.Today);
                

                if (Testata.Spese != null && Testata.Spese.Count > 0)
                {
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "---- Dettaglio Spese " + "-----------------------------------------------------------------------------------------------------------------",
                        Valore = "------------------------------------------------------"
                    });

                    foreach(STDT_FinegiornataSpese spese in Testata.Spese)
                    {
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = spese.Descrizione,
                            Valore = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), spese.Importo),
                        });
                        // Each amount is both printed and accumulated, so expenses of 25 and 15
                        // leave SpeseSostenute at 40.
                        SpeseSostenute += spese.Importo;
                    }
                }
            }
            #endregion

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "--------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            decimal DAVERSARE = 0;
            // When Inc is empty, DAVERSARE stays 0 and expenses are not subtracted. Otherwise it
            // is the eligible entries minus expenses: eligible 500 and expenses 40 give 460.
            // Expenses above the takings give a negative figure, and entries present but none
            // eligible give minus the expenses.
            if (Inc.Count > 0)
            {
                DAVERSARE = Inc.FindAll(fa => fa.Assegno == 0 || (fa.Assegno == 1 && fa.DataValutaAssegno.Date <= DateTime.Today.Date)).Sum(a => a.ImportoIncasso) - SpeseSostenute;
            }

            // The final figure of the cash statement, in the two-decimal format, framed by dash
            // lines above and below.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "Totale da versare",
                Valore = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), DAVERSARE) ?? ""
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "--------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            #endregion
            #endregion
        }

        /// <summary>
        /// Layout for the 663029 code. It uses the same sources as the default but is always
        /// unsplit and has no MARGINALITA' line. It has a single document detail in which non-sales
        /// documents show no amount, and it ends with the article summary, mileage and
        /// reimbursements. ordine_articoli orders that article summary.
        /// </summary>
        public void Popola663029(String Titolo,
                           String PathArchiviDocumenti,
                           String PathArchiviDocumentiEliminati,
                           String NomeDitta,
                           List<STDT_TipiPagamento> List_TipiPagamento,
                           List<STDT_FinegiornataTestata> List_FineGiornataTestata,
                           List<STDT_Scadenze> List_Scadenze,
                           List<STDT_Predocumento> List_Predocumento,
                           List<STDT_Maggrp> List_Maggrp,
                           Boolean RiepilogoArticoliVenduti,
                           STDT_Utenti Utente,
                           String Intestazione,
                           List<String> DocumentiDaEscludere,
                           Boolean TotaleDocumento,
                           Boolean DettCCessione,
                           String CodiceDitta,
                           Configurazioni.RapportoVisiteOrdine ordine_articoli)
        {
            // Loading and exclusion follow the same steps as the default branch.
            List<STDT_Doctes> Doc = new List<STDT_Doctes>();
            Doc = Func_Generiche.Documenti_List(PathArchiviDocumenti);

            List<STDT_Doctes> DocDel = new List<STDT_Doctes>();
            DocDel = Func_Generiche.Documenti_List(PathArchiviDocumentiEliminati);

            foreach (String DOC in DocumentiDaEscludere)
            {
                Doc.RemoveAll(a => a.CodiceDocumento == DOC);
                DocDel.RemoveAll(a => a.CodiceDocumento == DOC);
            }

            IncassiManager IncMan = new IncassiManager();
            // A single fetch of entries, reused by every incasso figure and the detail list below.
            List<INCASSI> Inc = IncMan.GetIncassi(false);

            #region Report

            this.Report = new STDR_Report();
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            this.Report.Titolo = Titolo;
            this.Report.Intestazione = Intestazione;
            this.Report.NomeDitta = NomeDitta;

            this.Dettaglio = new List<STDR_RapportoVisiteD>();

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Riepilogo Numeri " + "--------------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "CLIENTI SERVITI",
                Valore = Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Select(a => a.CodiceCliente).Distinct().Count().ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "DOCUMENTI CONSOLIDATI",
                Valore = Doc.Count().ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "DOCUMENTI ANNULLATI",
                Valore = DocDel.Count().ToString()
            });

            // Counts every entry, without the value-date filter used in the 658335 layout.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "INCASSI EFFETTUATI",
                Valore = Inc.Count().ToString()
            });

            // Document-side Incasso over B and F, reused by the INCASSATO row and by the INCASSO
            // GENERALE value.
            Decimal IncassoEffettuatoDocumentoEmesso = Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F")
                                                        .Sum(a => a.Incasso);

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Totali Importi Documenti Di Vendita" + "--------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "VENDUTO",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleDocumento).ToString()
            });

            // c/cessione means CodiceCessionario still has text after Trim. Here it appears only
            // as this single line, not as a split of the other totals.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "VENDUTO C/CESSIONE",
                Valore = " " + Doc.FindAll(a => a.CodiceCessionario != null && a.CodiceCessionario.Trim().Length > 0 && (a.TipoDocumento == "B" || a.TipoDocumento == "F")).Sum(a => a.TotaleDocumento).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE TOTALE",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleImponibile).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE BOLLE",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B").Sum(a => a.TotaleImponibile).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPONIBILE FATTURE",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "F").Sum(a => a.TotaleImponibile).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "IMPOSTA",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleImposta).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "OMAGGI",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleOmaggi).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "SCONTI",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F").Sum(a => a.TotaleSconti).ToString()
            });

            // The parenthesised figure sums negative-ID entries, and Valore is the document-side
            // Incasso, as in the default layout.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "INCASSATO SU DOCUMENTI EMESSI (" + Inc.FindAll(a => a.ID < 0).Sum(a => a.ImportoIncasso).ToString() + ")",
                Valore = " " + IncassoEffettuatoDocumentoEmesso.ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "RECUPERO CREDITI",
                Valore = " " + Inc.FindAll(a => a.ID >= 0).Sum(a => a.ImportoIncasso).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "ASSEGNI",
                Valore = " " + Inc.FindAll(a => a.Assegno == 1).Sum(a => a.ImportoIncasso).ToString()
            });

            // The label is the sum of all entries. Valore adds the entries with ID zero or above
            // to the document-side Incasso.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "INCASSO GENERALE (" + Inc.Sum(a => a.ImportoIncasso).ToString() + ")",
                Valore = " " + (Inc.FindAll(a => a.ID >= 0).Sum(a => a.ImportoIncasso) + IncassoEffettuatoDocumentoEmesso).ToString()
            });

            // Outstanding per B/F document, TotaleDocumento minus Incasso, summed over both
            // cessionario kinds.
            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "SOSPESO SU DOCUMENTI EMESSI",
                Valore = " " + Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F")
                                      .Sum(a => a.TotaleDocumento - a.Incasso).ToString()
            });

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Riepilogo Per Tipo Documento " + "--------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // Same per-code summary as the default layout. It still sums every document, including
            // those whose detail line below shows no amount.
            var riepilogoDocumenti = from DocPerTipo in Doc
                                     group DocPerTipo by DocPerTipo.CodiceDocumento into g
                                     select new STDR_RapportoVisiteD()
                                     {
                                         Descrizione = g.Count().ToString().PadRight(3, ' ') + " " + g.Max(a => a.CodiceDocumento + " " + a.DescrizioneDocumento),
                                         Valore = " " + g.Sum(a => TotaleDocumento == true ? a.TotaleDocumento : a.TotaleImponibile).ToString()
                                     };

            this.Dettaglio.AddRange(riepilogoDocumenti.ToList());

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Dettaglio Documenti " + "----------------------------------------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            // Same ordering as the default detail: documents without STDT_Cessionario first, then
            // type and date. Every document still needs a non-null STDT_Destinazione.
            var dettaglioDocumenti = from Doc1 in Doc.OrderBy(Doc => Doc.STDT_Cessionario != null ? Doc.STDT_Cessionario.CODICE : "").ThenBy(Doc => Doc.TipoDocumento).ThenBy(Doc => Doc.DataDocumento)
                                     select new STDR_RapportoVisiteD()
                                     {
                                         // Only documents with IsDocumentoVendita true show an
                                         // amount; the others keep Valore as a single space. The
                                         // nested conditional reads as IsDocumentoVendita ? (flag
                                         // ? total : taxable) : empty.
                                         Descrizione = Doc1.CodiceDocumento + " " + Doc1.NumeroDocumento + " " + Doc1.DataDocumento + " " + Doc1.CodiceCliente + " " + Doc1.STDT_Destinazione.Descrizione,
                                         Valore = " " + (Doc1.IsDocumentoVendita ? TotaleDocumento == true ? Doc1.TotaleDocumento.ToString() : Doc1.TotaleImponibile.ToString() : "")
                                     };

            this.Dettaglio.AddRange(dettaglioDocumenti.ToList());

            this.Dettaglio.Add(new STDR_RapportoVisiteD()
            {
                Descrizione = "---- Dettaglio Incassi " + "------------------------------------------------------------------------------------------",
                Valore = "------------------------------------------------------"
            });

            #region Anagrafe

            AnagrafeManager AnaMan = new AnagrafeManager();
            var ListaAnagrafe = AnaMan.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

            #endregion

            // Incasso detail with the same fallbacks as the default: the raw TipoPagamento when no
            // type matches, and an empty name when the customer is missing from the anagrafe.
            var dettaglioIncassi = from Inc1 in Inc
                                   join TipiPagemnto in List_TipiPagamento on Inc1.TipoPagamento equals TipiPagemnto.TipoPagamento into tipi_pagamento
                                   from TipiPagemntoIncassi in tipi_pagamento.DefaultIfEmpty()
                                   join Anagrafe1 in ListaAnagrafe on Inc1.CodiceCliente equals Anagrafe1.CODICE into AnagrafeIncassi
                                   from Anagrafe in AnagrafeIncassi.DefaultIfEmpty()
                                   select new STDR_RapportoVisiteD()
                                   {
                                       Descrizione = Inc1.CodiceDocumento + " " + Inc1.NumeroDocumento + " " + Inc1.DataDocumento.ToShortDateString() + " " + (TipiPagemntoIncassi == null ? " " + Inc1.TipoPagamento : " " + TipiPagemntoIncassi.Descrizione.Trim().ToUpper()) + " " + Inc1.CodiceCliente + " " + (Anagrafe == null ? "" : Anagrafe.Descrizione),
                                       Valore = " " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Inc1.ImportoIncasso),
                                   };

            this.Dettaglio.AddRange(dettaglioIncassi.ToList());

            if (RiepilogoArticoliVenduti)
            {
                this.Dettaglio.Add(new STDR_RapportoVisiteD()
                {
                    Descrizione = "---- Riepilogo Articoli Venduti " + "------------------------------------------------------------------------------------------",
                    Valore = "------------------------------------------------------"
                });

                List<STDT_Docrig> RigheArticoli = new List<STDT_Docrig>();

                // Article rows are gathered only from B and F documents, through each document's
                // STDT_Docrig collection.
                foreach (STDT_Doctes Doc1 in Doc.FindAll(a => a.TipoDocumento == "B" || a.TipoDocumento == "F"))
                {
                    foreach (STDT_Docrig Rigadocumento in Doc1.STDT_Docrig)
                    {
                        RigheArticoli.Add(Rigadocumento);
                    }
                }

                var RigheArticoliNoSpese = RigheArticoli.Where(wh => wh.RigaSpesa == false);

                // Ordering before grouping fixes the group order, because GroupBy keeps
                // first-appearance order. Any value other than CODICE_ARTICOLO sorts by the row
                // description.
                if (ordine_articoli == Configurazioni.RapportoVisiteOrdine.CODICE_ARTICOLO)
                    RigheArticoliNoSpese = RigheArticoliNoSpese.OrderBy(ob => ob.CodiceArticolo);
                else
                    RigheArticoliNoSpese = RigheArticoliNoSpese.OrderBy(ob => ob.Descrizione);

                var riepilogoArticoli = from Art in RigheArticoliNoSpese
                                        group Art by Art.CodiceArticolo into g
                                        select new STDR_RapportoVisiteD()
                                        {
                                            // Signed quantity per article, Quantita times
                                            // SegnoRiga summed and padded to ten characters.
                                            // Valore is the plain sum of TotaleRiga.
                                            Descrizione = g.Sum(a => a.Quantita * a.SegnoRiga).ToString().PadLeft(10, ' ') + " " + g.First().CodiceArticolo + " " + g.First().Descrizione,
                                            Valore = " " + g.Sum(a => a.TotaleRiga).ToString()
                                        };
                    
                this.Dettaglio.AddRange(riepilogoArticoli.ToList());
            }

            #region KM

            // Mileage and reimbursement rows are built exactly as in the default layout, including
            // a negative distance when the final reading is lower.
            if (Func_Generiche.existFineGiornataKMIniziali(List_FineGiornataTestata, DateTime.Today))
            {
                STDT_FinegiornataTestata Testata = List_FineGiornataTestata.FirstOrDefault(fi => fi.DataInsKMIniziali.Date == DateTime.Today);

                this.Dettaglio.Add(new STDR_RapportoVisiteD()
                {
                    Descrizione = "---- KM " + "-----------------------------------------------------------------------------------------------------------------",
                    Valore = "------------------------------------------------------"
                });

                Int32 KmIniziali = Testata.KM_Iniziali;
                Int32 KmFinali = Testata.KM_Finali;

                this.Dettaglio.Add(new STDR_RapportoVisiteD()
                {
                    Descrizione = "Da " + KmIniziali + " a " + KmFinali,
                    Valore = (KmFinali - KmIniziali).ToString()
                });

                // A null or empty Spese list skips the reimbursement header along with its rows.
                if (Testata.Spese != null && Testata.Spese.Count > 0)
                {
                    this.Dettaglio.Add(new STDR_RapportoVisiteD()
                    {
                        Descrizione = "---- Rimborsi " + "-----------------------------------------------------------------------------------------------------------------",
                        Valore = "------------------------------------------------------"
                    });

                    foreach (STDT_FinegiornataSpese rimborso in Testata.Spese)
                    {
                        this.Dettaglio.Add(new STDR_RapportoVisiteD()
                        {
                            Descrizione = rimborso.Descrizione,
                            Valore = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), rimborso.Importo),
                        });
                    }
                }
            }

            #endregion

            #endregion
        }
    }
}
