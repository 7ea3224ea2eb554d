/*
 * Builds a document-list report from the documents that Func_Generiche.Documenti_List loads from
 * an archive path. Each Popola variant filters and sorts those documents, copies each one into a
 * detail row, and then fills the header (Report) and the footer totals (Piede). The variants
 * differ in several ways: the filter they apply, the total they copy, whether margins are filled,
 * and whether extra rows are added. PopolaConIncassi also appends incasso rows from
 * IncassiManager, joined to client records, and re-sorts everything. Every call replaces Report,
 * Dettaglio and Piede, so results from a previous call on the same instance are discarded.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;

namespace MeldaVia
{
    public class STDR_ElencoDocumenti
    {
        /// <summary>
        /// Header data, rebuilt by each Popola call. CodiceAgente holds LOGIN alone in
        /// PopolaConIncassi, and LOGIN followed by surname and name in the other variants.
        /// </summary>
        public STDR_Report Report { get; set; }

        /// <summary>
        /// Counts detail rows, so in PopolaConIncassi it includes the appended incasso rows and can
        /// exceed Piede.TotaleNumeroDocumenti. Dettaglio has no initializer, so reading this before
        /// any Popola call throws NullReferenceException.
        /// </summary>
        public int Righe {
            get {
                return Dettaglio.Count;
            }
        }

        public STDR_ElencoDocumentiP Piede { get; set; }
        /// <summary>
        /// Detail rows in report order. Each Popola call assigns a new list instead of clearing the
        /// old one.
        /// </summary>
        public List<STDR_ElencoDocumentiD> Dettaglio { get; set; }

        /// <summary>
        /// Lists every archived document whose code is not in DocumentiDaEscludere, one row per
        /// document, then computes footer totals and the markup ratio. A null exclusion list makes
        /// Any throw.
        /// </summary>
        public void Popola(string Titolo, string PathArchiviDocumenti, STDT_Utenti Utente, string Intestazione, List<string> DocumentiDaEscludere)
        {
            var Oggetto = new List<STDT_Doctes>();

            // Sorts by document code ascending, then by number and date both descending. Within
            // one code the highest number comes first, and the date only orders documents whose
            // numbers are equal.
            Oggetto =
            Func_Generiche.Documenti_List(PathArchiviDocumenti)
                          .Where
                          (
                            wh => !DocumentiDaEscludere.Any(de => de == wh.CodiceDocumento)
                          )
                          .OrderBy(item => item.CodiceDocumento)
                          .ThenByDescending(item => item.NumeroDocumento)
                          .ThenByDescending(item => item.DataDocumento)
                          .ToList();

            Report = new STDR_Report();

            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;

            Dettaglio = new List<STDR_ElencoDocumentiD>();
            foreach (var Doc in Oggetto)
            {
                var NewDetail = new STDR_ElencoDocumentiD();

                NewDetail.CodiceDocumento = Doc.CodiceDocumento;
                NewDetail.NumeroDocumento = Doc.NumeroDocumento;
                // In this custom format the slashes become the current culture's date separator.
                // The DateTime is also kept because day-first text compares by day before year and
                // cannot be sorted chronologically.
                NewDetail.DataDocumento = Doc.DataDocumento.ToString("dd/MM/yyyy");

                NewDetail.DataDocumentoDateTime = Doc.DataDocumento;

                // Every document must have a STDT_Destinazione; a null one throws here.
                NewDetail.Cliente = Doc.STDT_Destinazione.CODICE;
                NewDetail.ClienteDescrizione = Doc.STDT_Destinazione.Descrizione;

                NewDetail.TotaleDocumento = Doc.TotaleDocumento;
                NewDetail.TotaleIncasso = Doc.Incasso;
                NewDetail.NettoAPagare = Doc.NettoAPagare;

                // Margin fields are 0 for documents that are not sales documents, so they add
                // nothing to the footer margin sum, which is read from Dettaglio.
                NewDetail.TotaleMarginalitaDocumento = Doc.IsDocumentoVendita ? Doc.TotaleMarginalita : 0;
                NewDetail.PercentualeMarginalitaDocumento = Doc.IsDocumentoVendita ? Doc.PercentualeMarginalita : 0;

                Dettaglio.Add(NewDetail);
            }

            Piede = new STDR_ElencoDocumentiP();
            // Footer totals read Oggetto directly, except the margin total, which reads Dettaglio
            // so that the zeroing of non-sales documents applies.
            Piede.TotaleNumeroDocumenti = Oggetto.Count;
            Piede.TotaleDocumenti = Oggetto.Sum(su => su.TotaleDocumento);
            Piede.TotaleIncassi = Oggetto.Sum(su => su.Incasso);
            Piede.TotaleNettoAPagare = Oggetto.Sum(su => su.NettoAPagare);
            Piede.TotaleMarginalitaDocumenti = Dettaglio.Sum(su => su.TotaleMarginalitaDocumento);

            Piede.TotalePercentualeMarginalitaDocumenti = 0;

            // The ratio is computed only when at least one document uses FATTORE_K, but the costs
            // are then summed over the V, O and Oo rows of all documents, each row costing
            // ListinoMarginalita times Quantita. Example: TotaleDocumenti 1500 over costs 1000
            // gives 1.5. When costs are zero the value stays 0 and no division happens.
            if (Oggetto.Exists(f => f.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K))
            {
                var TotaleCosti = Oggetto.Sum
                                    (
                                        su => su.STDT_Docrig.FindAll(f => f.Causale == "V" || f.Causale == "O" || f.Causale == "Oo")
                                                            .Sum(s => s.ListinoMarginalita * s.Quantita)
                                    );

                if (TotaleCosti != 0)
                    Piede.TotalePercentualeMarginalitaDocumenti = Piede.TotaleDocumenti / TotaleCosti;
            }
        }

        /// <summary>
        /// Builds the same listing as Popola, with three differences: the row total is
        /// TotaleDocumentoNettoOmaggi, incasso rows are merged in, and those rows are filtered by
        /// DocumentiDaEscludereIncassi. Both exclusion lists must be non-null.
        /// </summary>
        public void PopolaConIncassi(string Titolo, string PathArchiviDocumenti, STDT_Utenti Utente, string Intestazione, List<string> DocumentiDaEscludere, List<string> DocumentiDaEscludereIncassi)
        {
            var Oggetto = new List<STDT_Doctes>();

            Oggetto =
            Func_Generiche.Documenti_List(PathArchiviDocumenti)
                          .Where
                          (
                            wh => !DocumentiDaEscludere.Any(de => de == wh.CodiceDocumento)
                          )
                          .OrderBy(item => item.CodiceDocumento)
                          .ThenByDescending(item => item.NumeroDocumento)
                          .ThenByDescending(item => item.DataDocumento)
                          .ToList();

            Report = new STDR_Report();

            Report.CodiceAgente = Utente.LOGIN;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;

            Dettaglio = new List<STDR_ElencoDocumentiD>();
            foreach (var Doc in Oggetto)
            {
                var NewDetail = new STDR_ElencoDocumentiD();

                NewDetail.CodiceDocumento = Doc.CodiceDocumento;
                NewDetail.NumeroDocumento = Doc.NumeroDocumento;
                NewDetail.DataDocumento = Doc.DataDocumento.ToString("dd/MM/yyyy");

                NewDetail.DataDocumentoDateTime = Doc.DataDocumento;

                NewDetail.Cliente = Doc.STDT_Destinazione.CODICE;
                NewDetail.ClienteDescrizione = Doc.STDT_Destinazione.Descrizione;

                NewDetail.TotaleDocumento = Doc.TotaleDocumentoNettoOmaggi;
                NewDetail.NettoAPagare = Doc.NettoAPagare;
                NewDetail.TotaleIncasso = Doc.Incasso;

                NewDetail.TotaleMarginalitaDocumento = Doc.IsDocumentoVendita ? Doc.TotaleMarginalita : 0;
                NewDetail.PercentualeMarginalitaDocumento = Doc.IsDocumentoVendita ? Doc.PercentualeMarginalita : 0;

                Dettaglio.Add(NewDetail);
            }

            ///RECUPERA LISTA *DeferredColumns
            AnagrafeManager managerAnagrafe = new AnagrafeManager();

            var incassiDeferred = new IncassiManager();
            // The call takes no filter arguments. Only DocumentiDaEscludereIncassi narrows the
            // result, and nothing ties it to the archive path used above.
            var dbIncassi = incassiDeferred.GetIncassiRecuperoCrediti();

            dbIncassi = dbIncassi.Where
                         (
                           wh => !DocumentiDaEscludereIncassi.Any(de => de == wh.CodiceDocumento)
                         ).ToList();

            // Loads client records with the two columns that the join below reads, CODICE and
            // Descrizione.
            var anagraficheDeferred = managerAnagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

            // Left outer join on client code. An incasso with no matching client still yields a
            // row, with an empty description. An incasso matching several client records yields
            // one row per match.
            var queryCodiciArticoliNonTrovati = from incasso in dbIncassi
                                                join Anagrafe in anagraficheDeferred
                                                on incasso.CodiceCliente equals Anagrafe.CODICE
                                                into anagrafiche
                                                from AnagraficaJoinLeft in anagrafiche.DefaultIfEmpty()
                                                select new
                                                {
                                                    CodiceDocumento = incasso.CodiceDocumento,
                                                    NumeroDocumento = incasso.NumeroDocumento,
                                                    DataDocumento = incasso.DataDocumento,
                                                    CodiceCliente = incasso.CodiceCliente,
                                                    ClienteDescrizione = (AnagraficaJoinLeft == null ? "" : AnagraficaJoinLeft.Descrizione),
                                                    ImportoIncasso = incasso.ImportoIncasso
                                                };

            // Turns each joined incasso into a detail row. DataDocumento holds the marker "Recup."
            // instead of a date, and TotaleDocumento is 0 so the document total is unaffected.
            // Margin and NettoAPagare keep their default of 0.
            var incassiDaConsiderare =
              queryCodiciArticoliNonTrovati.
                          ToList()
                         .Select(incasso =>
                               new STDR_ElencoDocumentiD
                               {
                                   CodiceDocumento = incasso.CodiceDocumento,
                                   NumeroDocumento = incasso.NumeroDocumento,
                                   DataDocumento = "Recup.",
                                   DataDocumentoDateTime = incasso.DataDocumento,
                                   Cliente = incasso.CodiceCliente,
                                   ClienteDescrizione = incasso.ClienteDescrizione,
                                   TotaleDocumento = 0,
                                   TotaleIncasso = incasso.ImportoIncasso
                               }).ToList();

            // Appended rows are not in order yet; the re-sort below places them.
            Dettaglio.AddRange(incassiDaConsiderare);

            // Re-sorts documents and incasso rows together so each incasso lands among the rows of
            // its own document code. Here date is ordered before number, the reverse of the
            // initial sort.
            var list = Dettaglio.OrderBy((STDR_ElencoDocumentiD item) => item.CodiceDocumento).ThenByDescending((STDR_ElencoDocumentiD item) => item.DataDocumentoDateTime).ThenByDescending((STDR_ElencoDocumentiD item) => item.NumeroDocumento).ToList();

            Dettaglio = list;

            Piede = new STDR_ElencoDocumentiP();
            // Document count and NettoAPagare come from Oggetto only, while the document and
            // incasso totals read Dettaglio and so include incasso rows. Example: 300 collected on
            // documents plus 200 from incasso rows gives TotaleIncassi 500. Below, that splits
            // into TotaleIncassiSuDocumenti 300 and TotaleIncassiSuRecuperoCrediti 200, provided
            // each incasso matched at most one client record.
            Piede.TotaleNumeroDocumenti = Oggetto.Count;
            Piede.TotaleDocumenti = Dettaglio.Sum(su => su.TotaleDocumento);
            Piede.TotaleIncassi = Dettaglio.Sum(su => su.TotaleIncasso);
            Piede.TotaleNettoAPagare = Oggetto.Sum(su => su.NettoAPagare);
            Piede.TotaleMarginalitaDocumenti = Dettaglio.Sum(su => su.TotaleMarginalitaDocumento);

            Piede.TotalePercentualeMarginalitaDocumenti = 0;

            if (Oggetto.Exists(f => f.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K))
            {
                // Same ratio as in Popola, but the numerator is the Dettaglio-based
                // TotaleDocumenti, built from TotaleDocumentoNettoOmaggi. The costs still come
                // from every document's V, O and Oo rows.
                var TotaleCosti = Oggetto.Sum
                                    (
                                        su => su.STDT_Docrig.FindAll(f => f.Causale == "V" || f.Causale == "O" || f.Causale == "Oo")
                                                            .Sum(s => s.ListinoMarginalita * s.Quantita)
                                    );

                if (TotaleCosti != 0)
                    Piede.TotalePercentualeMarginalitaDocumenti = Piede.TotaleDocumenti / TotaleCosti;
            }

            Piede.TotaleIncassiSuDocumenti = Oggetto.Sum(su => su.Incasso);
            // Sums the filtered incassi from before the join, so each incasso counts once here
            // even if the join repeated its row in Dettaglio.
            Piede.TotaleIncassiSuRecuperoCrediti = dbIncassi.Sum(su => su.ImportoIncasso);
        }

        /// <summary>
        /// Lists documents outside the exclusion list whose TipoDocumento is not B, F or O, and
        /// adds CodicePagamento to each row. No margin fields are filled, so those footer values
        /// stay 0.
        /// </summary>
        public void PopolaDocNonDiVendita(string Titolo, string PathArchiviDocumenti, STDT_Utenti Utente, string Intestazione, List<string> DocumentiDaEscludere)
        {
            var Oggetto = new List<STDT_Doctes>();

            Oggetto =
            Func_Generiche.Documenti_List(PathArchiviDocumenti)
                          .Where
                          (
                            wh => !DocumentiDaEscludere.Any(de => de == wh.CodiceDocumento)
                          )
                          .Where(item => item.TipoDocumento != "B" && item.TipoDocumento != "F" && item.TipoDocumento != "O")
                          .OrderBy(item => item.CodiceDocumento)
                          .ThenByDescending(item => item.NumeroDocumento)
                          .ThenByDescending(item => item.DataDocumento)
                          .ToList();

            Report = new STDR_Report();

            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;

            Dettaglio = new List<STDR_ElencoDocumentiD>();
            foreach (var Doc in Oggetto)
            {
                var NewDetail = new STDR_ElencoDocumentiD();

                NewDetail.CodiceDocumento = Doc.CodiceDocumento;
                NewDetail.NumeroDocumento = Doc.NumeroDocumento;
                NewDetail.DataDocumento = Doc.DataDocumento.ToString("dd/MM/yyyy");

                NewDetail.DataDocumentoDateTime = Doc.DataDocumento;

                NewDetail.Cliente = Doc.STDT_Destinazione.CODICE;
                NewDetail.ClienteDescrizione = Doc.STDT_Destinazione.Descrizione;

                NewDetail.TotaleDocumento = Doc.TotaleDocumento;
                NewDetail.TotaleIncasso = Doc.Incasso;
                NewDetail.NettoAPagare = Doc.NettoAPagare;
                NewDetail.CodicePagamento = Doc.CodicePagamento;
                Dettaglio.Add(NewDetail);
            }
            Piede = new STDR_ElencoDocumentiP();
            Piede.TotaleNumeroDocumenti = Oggetto.Count;
            Piede.TotaleDocumenti = Oggetto.Sum(su => su.TotaleDocumento);
            Piede.TotaleIncassi = Oggetto.Sum(su => su.Incasso);
            Piede.TotaleNettoAPagare = Oggetto.Sum(su => su.NettoAPagare);
        }

        /// <summary>
        /// Keeps only documents whose code is in DocumentiDaConsiderare, so an empty list yields an
        /// empty report with zero totals. It also stores NomeDitta in the header and fills text
        /// versions of the totals with thousands separators.
        /// </summary>
        public void PopolaDaConfigurazione(string Titolo, string PathArchiviDocumenti, STDT_Utenti Utente, string Intestazione, List<string> DocumentiDaConsiderare, List<string> DocumentiDaEscludere, string NomeDitta)
        {
            var Oggetto = new List<STDT_Doctes>();

            Oggetto =
            Func_Generiche.Documenti_List(PathArchiviDocumenti)
                          .Where
                          (
                            wh => DocumentiDaConsiderare.Any(de => de == wh.CodiceDocumento)
                          )
                          .OrderBy(item => item.CodiceDocumento)
                          .ThenByDescending(item => item.NumeroDocumento)
                          .ThenByDescending(item => item.DataDocumento)
                          .ToList();

            Report = new STDR_Report();

            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;
            Report.NomeDitta = NomeDitta;

            Dettaglio = new List<STDR_ElencoDocumentiD>();
            foreach (var Doc in Oggetto)
            {
                var NewDetail = new STDR_ElencoDocumentiD();

                NewDetail.CodiceDocumento = Doc.CodiceDocumento;
                NewDetail.NumeroDocumento = Doc.NumeroDocumento;
                NewDetail.DataDocumento = Doc.DataDocumento.ToString("dd/MM/yyyy");

                NewDetail.DataDocumentoDateTime = Doc.DataDocumento;

                NewDetail.Cliente = Doc.STDT_Destinazione.CODICE;
                NewDetail.ClienteDescrizione = Doc.STDT_Destinazione.Descrizione;

                NewDetail.TotaleDocumento = Doc.TotaleDocumento;
                // Text versions use the format string returned by
                // GetFormatoDecimaliSeparatoreMigliaia(2), applied under the current culture. The
                // numeric values stay alongside for sums.
                NewDetail.TotaleDocumentoPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.TotaleDocumento);
                NewDetail.TotaleIncasso = Doc.Incasso;
                NewDetail.NettoAPagare = Doc.NettoAPagare;

                NewDetail.TotaleImponibilePuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Doc.TotaleImponibile);

                NewDetail.TotaleMarginalitaDocumento = Doc.IsDocumentoVendita ? Doc.TotaleMarginalita : 0;
                NewDetail.PercentualeMarginalitaDocumento = Doc.IsDocumentoVendita ? Doc.PercentualeMarginalita : 0;

                Dettaglio.Add(NewDetail);
            }
            Piede = new STDR_ElencoDocumentiP();
            Piede.TotaleNumeroDocumenti = Oggetto.Count;
            Piede.TotaleDocumenti = Oggetto.Sum(su => su.TotaleDocumento);
            Piede.TotaleMarginalitaDocumenti = Dettaglio.Sum(su => su.TotaleMarginalitaDocumento);
            Piede.TotalePercentualeMarginalitaDocumenti = 0;

            // Same FATTORE_K ratio as in Popola, taken over the included documents only.
            if (Oggetto.Exists(f => f.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K))
            {
               var TotaleCosti = Oggetto.Sum
                                   (
                                       su => su.STDT_Docrig.FindAll(f => f.Causale == "V" || f.Causale == "O" || f.Causale == "Oo")
                                                           .Sum(s => s.ListinoMarginalita * s.Quantita)
                                   );

              if (TotaleCosti != 0)
                  Piede.TotalePercentualeMarginalitaDocumenti = Piede.TotaleDocumenti / TotaleCosti;
            }

            // Formats the same sum already assigned to TotaleDocumenti, with the format string
            // used for the rows.
            Piede.TotaleDocumentiPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Oggetto.Sum(su => su.TotaleDocumento));
            Piede.TotaleIncassi = Oggetto.Sum(su => su.Incasso);
            Piede.TotaleImponibile = Oggetto.Sum(su => su.TotaleImponibile);
            Piede.TotaleNettoAPagare = Oggetto.Sum(su => su.NettoAPagare);
            Piede.TotaleImponibilePuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Oggetto.Sum(su => su.TotaleImponibile));
        }

        /// <summary>
        /// Footer totals. Fields a variant does not set keep their defaults: the incasso split is
        /// filled only by PopolaConIncassi, and TotaleImponibile with its text only by
        /// PopolaDaConfigurazione.
        /// </summary>
        public class STDR_ElencoDocumentiP
        {
            public int TotaleNumeroDocumenti { get; set; }
            public decimal TotaleDocumenti { get; set; }
            public string TotaleDocumentiPuntoMigliaia { get; set; }
            public decimal TotaleIncassi { get; set; }
            public decimal TotaleNettoAPagare { get; set; }
            
            /// <summary>
            /// Set only by PopolaConIncassi: incassi recorded on the listed documents.
            /// </summary>
            public decimal TotaleIncassiSuDocumenti { get; set; }

            /// <summary>
            /// Set only by PopolaConIncassi: the filtered incasso amounts, each counted once.
            /// </summary>
            public decimal TotaleIncassiSuRecuperoCrediti { get; set; }

            public decimal TotaleImponibile { get; set; }
            public String TotaleImponibilePuntoMigliaia { get; set; }

            public decimal TotaleMarginalitaDocumenti { get; set; }
            /// <summary>
            /// Holds TotaleDocumenti divided by costs, not multiplied by 100. It is 0 when no
            /// document uses FATTORE_K or the costs are zero.
            /// </summary>
            public decimal TotalePercentualeMarginalitaDocumenti { get; set; }
        }
    }
}
