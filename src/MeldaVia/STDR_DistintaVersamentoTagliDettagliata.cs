/*
 * Builds a fixed-width text report from two inputs: a cash block that lists entries by type and
 * denomination with their total, and a second block that lists the non-cash collections grouped by
 * payment type, with subtotals and a running total. Popola loads the collections, then hands them
 * to one of three layouts. PopolaPDF is the wide layout, PopolaPDF409400 is its variant for a
 * single company code, and PopolaINCH4 is a narrow layout that uses two lines per entry. Each
 * populate method rebuilds Report, Dettaglio and Piede from scratch, so the object reflects only
 * the last call. Column alignment depends entirely on the padding widths inside each method.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaVia
{
    public class STDR_DistintaVersamentoTagliDettagliata
    {
        /// <summary>
        /// Assigned anew by every populate method. CodiceAgente is LOGIN plus a space plus Cognome
        /// in both wide layouts, but LOGIN alone in PopolaINCH4. Titolo always holds the slip
        /// number as text, not the Titolo argument.
        /// </summary>
        public STDR_Report Report { get; set; }
        /// <summary>
        /// Counts every printed line, including headers, separators, blank lines and subtotals, not
        /// only data rows. Dettaglio has no initializer, so reading this before a populate call, or
        /// after a Popola call that hit the default branch, throws NullReferenceException.
        /// </summary>
        public int Righe { get => Dettaglio.Count; }
        /// <summary>
        /// Footer totals. Both PDF layouts set TotaleDistinta and TotaleDistintaString. PopolaINCH4
        /// sets TotaleDistinta, TotaleIncassi and Differenza instead.
        /// </summary>
        public STDR_DistintaVersamentoTagliDettagliataP Piede { get; set; }
        /// <summary>
        /// The report body as an ordered list of preformatted text lines. Order matters because
        /// headers, rows and subtotals are only told apart by their position.
        /// </summary>
        public List<STDR_DistintaVersamentoTagliDettagliataD> Dettaglio { get; set; }


        /// <summary>
        /// Entry point. The collections are fetched here once and passed to the chosen layout
        /// method, so every layout works on the same snapshot. CodiceDitta reaches only the PDF
        /// path, where it selects the variant layout.
        /// </summary>
        public void Popola(string Titolo,List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamento, List<STDT_TipiPagamento> List_TipiPagamento, STDT_Utenti Utente, int NumeroDistinta, TipoDistinta tipo,string CodiceDitta)
        {
            RENRIRIA.BL.Managers.IncassiManager IncassiManager = new RENRIRIA.BL.Managers.IncassiManager();
            // The whole collection list is loaded regardless of layout. Rows whose TipoPagamento
            // is "C" are dropped later inside each layout, not here.
            var List_Incassi = IncassiManager.GetIncassi(false);

            switch (tipo)
            {
                case TipoDistinta.PDF:
                    PopolaPDF(Titolo, List_DistintaVersamento, List_Incassi, List_TipiPagamento, Utente, NumeroDistinta, CodiceDitta);
                    break;
                case TipoDistinta.INCH4:
                    PopolaINCH4(Titolo, List_DistintaVersamento, List_Incassi, List_TipiPagamento, Utente, NumeroDistinta);
                    break;
                // TESTO produces exactly the same lines as PDF. Both go through PopolaPDF and its
                // company-code check.
                case TipoDistinta.TESTO:
                    PopolaPDF(Titolo, List_DistintaVersamento, List_Incassi, List_TipiPagamento, Utente, NumeroDistinta, CodiceDitta);
                    break;
                // Any other value leaves Report, Dettaglio and Piede untouched, so they keep the
                // values from an earlier call or stay null.
                default:
                    break;
            }

        }
        /// <summary>
        /// Selects the layout in Popola. TESTO and PDF share one path, and INCH4 uses the narrow
        /// one.
        /// </summary>
        public enum TipoDistinta
        {
            TESTO,
            PDF,
            INCH4,
        }

        /// <summary>
        /// Wide layout. Cash rows come to 105 characters and collection rows to 118 characters when
        /// no field overflows its width. The amount inside each bracketed total ends at column 106.
        /// </summary>
        public void PopolaPDF(string Titolo, List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamento, List<PELLEDEX.Models.INCASSI> List_Incassi, List<STDT_TipiPagamento> List_TipiPagamento, STDT_Utenti Utente, int NumeroDistinta, string CodiceDitta)
        {
            // An exact, case-sensitive string match sends this one code to the variant layout and
            // returns immediately, so none of the code below runs for it.
            if (CodiceDitta == "409400")
            {
                PopolaPDF409400(Titolo, List_DistintaVersamento,List_Incassi, List_TipiPagamento, Utente, NumeroDistinta);
                return;
            }

            Report = new STDR_Report();
            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome;
            Report.Titolo = NumeroDistinta.ToString();

            var AnagrafeManager = new RENRIRIA.BL.Managers.AnagrafeManager();

            // Sorts by TIPO ascending, then by denomination descending within each type. For
            // example, (A,10), (B,20), (A,50) become A 50, A 10, B 20. Importo is quantity times
            // denomination, so 3 × 50 gives 150.
            var CoreCorpo1 = List_DistintaVersamento.OrderBy(item => item.TIPO).ThenByDescending(item => item.TAGLIO).Select(item => new STDR_DistintaVersamentoTagliDettagliataCorpo1()
            {
                Taglio = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), item.TAGLIO),
                Tipo = item.TIPO.ToString(),
                Quantita = item.qta,
                Importo = item.qta * item.TAGLIO
            }).ToList();

            Dettaglio = new List<STDR_DistintaVersamentoTagliDettagliataD>();
            // The leading spaces roughly centre the title over the dashed separators.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "                                                 DISTINTA CONTANTI" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "Tipo                         Quantità                        Taglio                               Importo" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Decimal TotaleContanti = 0;
            foreach (var Riga in CoreCorpo1)
            {
                // PadRight and PadLeft never truncate, so a value longer than its width pushes
                // every following column to the right on that line. Widths here are 18, 19, 30 and
                // 38, for 105 characters in all.
                string rigaTaglio = Riga.Tipo.PadRight(18, ' ');
                rigaTaglio += Riga.Quantita.ToString().PadLeft(19, ' ');
                rigaTaglio += Riga.Taglio.PadLeft(30, ' ');
                rigaTaglio += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Riga.Importo).PadLeft(38, ' ');
                // If the decimal addition throws, for example on overflow, the exception is
                // swallowed and the total simply skips that row, while the row itself is still
                // printed.
                try { TotaleContanti += Riga.Importo; } catch { }

                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = rigaTaglio });

            }
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            // The bracketed amount is right-aligned to width 91 after the 15-character label, so
            // the line ends at column 106 when the text fits.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE CONTANTI" + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleContanti) + "]").PadLeft(91, ' ') });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            // Two blank lines separate the cash block from the collections block. The narrow
            // layout uses only one.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " " });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " " });

            var count = 1;
            // The client registry is loaded once with only CODICE and Descrizione. Each row below
            // searches it linearly twice, first with Exists and then with FirstOrDefault, to fetch
            // the name or fall back to an empty string.
            List<PELLEDEX.Models.ANAGRAFE> ListAnagrafe = AnagrafeManager.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");
            // GroupJoin, then SelectMany with DefaultIfEmpty, forms a left join. A collection with
            // no matching payment type still appears once with a null partner, and one matching
            // several types appears once per match. Rows are sorted by the raw payment code, and
            // because the Select runs during ToList, after sorting, ID numbers 1..n follow that
            // sorted order. The description gets a leading space and is uppercased, or falls back
            // to the trimmed code when no type matches.
            var CoreCorpo2 = List_Incassi.GroupJoin(List_TipiPagamento, Inc => Inc.TipoPagamento, TipiPagamento => TipiPagamento.TipoPagamento, (Inc, tipi_pagamento) => new { Inc, tipi_pagamento }).Where(a => a.Inc.TipoPagamento != "C").SelectMany(a => a.tipi_pagamento.DefaultIfEmpty(), (a, TipiPagamentoIncassi) => new { a, TipiPagamentoIncassi }).OrderBy(a => a.a.Inc.TipoPagamento).Select(a => new STDR_DistintaVersamentoTagliDettagliataCorpo2()
            {
                ID = count++,
                CodiceDocumento = a.a.Inc.CodiceDocumento,
                NumeroDocumento = a.a.Inc.NumeroDocumento,
                DataDocumento = a.a.Inc.DataDocumento,
                CodiceCliente = a.a.Inc.CodiceCliente,
                DescrizioneCliente = ListAnagrafe.Exists(fi => fi.CODICE == a.a.Inc.CodiceCliente) ? ListAnagrafe.FirstOrDefault(fi => fi.CODICE == a.a.Inc.CodiceCliente).Descrizione : "",
                TipiPagamentoIncassiDesc = a.TipiPagamentoIncassi == null ? " " + a.a.Inc.TipoPagamento.Trim() : " " + a.TipiPagamentoIncassi.Descrizione.Trim().ToUpper(),
                DataIncasso = a.a.Inc.DataIncasso,
                NumeroAssegno = a.a.Inc.NumeroAssegno,
                ImportoIncassato = a.a.Inc.ImportoIncasso
            }).ToList();

            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "                                              DISTINTA ALTRO PAGAMENTO" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " ID Tipo doc  N.doc Data doc Cliente                        Tipo        Data Inc. N.Assegno       Importo  Progressivo" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            // TotaleProgressivo runs across all rows of this block. TipoPagamentoCorrente and
            // TotaleNelTipoPagamento track the group currently open, and riga is the 1-based
            // position used to detect the first and last rows.
            Decimal TotaleProgressivo = 0;
            string TipoPagamentoCorrente = "";
            Decimal TotaleNelTipoPagamento = 0;
            int riga = 1;
            foreach (var row in CoreCorpo2)
            {
                try
                {
                    // A group changes whenever the description text changes, not the payment code.
                    // Because rows are sorted by code, two codes sharing a description would only
                    // merge if they are adjacent. In this layout every description starts with a
                    // space, so the first row always opens a group.
                    if (TipoPagamentoCorrente != row.TipiPagamentoIncassiDesc)
                    {
                        // No group is open before the first row, so a subtotal is written only
                        // when closing a group after the first one.
                        if (riga > 1)
                        {
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                            // 7-character label, plus the description cut or padded to 30, plus
                            // the bracketed amount right-aligned to 69, gives 106 characters. The
                            // description keeps its leading space, so two spaces follow TOTALE.
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE " + (TipoPagamentoCorrente.Length > 30 ? TipoPagamentoCorrente.Substring(0, 30) : TipoPagamentoCorrente.PadRight(30, ' ')) + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleNelTipoPagamento) + "]").PadLeft(69, ' ') });
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                        }
                        TipoPagamentoCorrente = row.TipiPagamentoIncassiDesc;
                        // The new group's subtotal starts from this row's amount rather than from
                        // zero.
                        TotaleNelTipoPagamento = row.ImportoIncassato;
                    }
                    else
                    {
                        TotaleNelTipoPagamento = TotaleNelTipoPagamento + row.ImportoIncassato;
                    }
                }
                catch { }
                // These string fields are used directly. A null CodiceDocumento, NumeroDocumento,
                // CodiceCliente or NumeroAssegno throws out of the method, because only the
                // grouping block and the additions are guarded.
                string riga2 = row.ID.ToString().PadLeft(3, ' ') + " ";
                riga2 += row.CodiceDocumento.PadRight(8, ' ');
                riga2 += row.NumeroDocumento.PadLeft(7, ' ') + " ";
                // In a .NET custom format the slash is the current culture's date separator, so
                // output such as 05/03/24 can vary with culture.
                riga2 += row.DataDocumento.ToString("dd/MM/yy").PadLeft(8, ' ') + " ";
                riga2 += row.CodiceCliente.PadRight(8, ' ') + " ";
                riga2 += (row.DescrizioneCliente.Length > 21 ? row.DescrizioneCliente.Substring(0, 21) : row.DescrizioneCliente.PadRight(21, ' ')) + " ";
                string TipiPagamentoIncassiDesc = row.TipiPagamentoIncassiDesc.Trim();
                riga2 += (TipiPagamentoIncassiDesc.Length > 11 ? TipiPagamentoIncassiDesc.Substring(0, 11) : TipiPagamentoIncassiDesc.PadRight(11, ' ')) + " ";
                riga2 += row.DataIncasso.ToString("dd/MM/yy").PadRight(9, ' ') + " ";
                // The check number is trimmed, then cut to 12 characters or padded to 12, so this
                // column always takes 13 characters with its trailing space.
                string NumeroAssegno = row.NumeroAssegno.Trim().Length > 12 ? row.NumeroAssegno.Trim().Substring(0, 12) : row.NumeroAssegno.Trim();
                riga2 += NumeroAssegno.PadRight(12, ' ') + " ";
                riga2 += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), row.ImportoIncassato).PadLeft(10, ' ') + " ";
                try { TotaleProgressivo += row.ImportoIncassato; } catch { }
                // Printed after this row's amount has been added, so each line shows the total
                // including itself. For amounts 100 and 50, the two lines show 100 and 150.
                riga2 += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleProgressivo).PadLeft(12, ' ');

                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = riga2 });
                // Only the last row closes the final group. With an empty collection list the loop
                // never runs, and the block has headers but no subtotal.
                if (riga == CoreCorpo2.Count)
                {
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE " + (TipoPagamentoCorrente.Length > 30 ? TipoPagamentoCorrente.Substring(0, 30) : TipoPagamentoCorrente.PadRight(30, ' ')) + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleNelTipoPagamento) + "]").PadLeft(69, ' ') });
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                }
                riga++;
            }

            // Piede is created before the try, so if the sum throws, the footer object still
            // exists but keeps whatever values had been set.
            Piede = new STDR_DistintaVersamentoTagliDettagliataP();
            // The slip total is cash plus every non-cash row printed above. For example, cash of
            // 150 plus collections of 200 gives 350. Rows dropped because their code is "C" are
            // not included.
            try { Piede.TotaleDistinta = List_DistintaVersamento.Sum(su => su.TAGLIO * su.qta) + TotaleProgressivo; Piede.TotaleDistintaString = "[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Piede.TotaleDistinta) + "]"; } catch { }
        }

        /// <summary>
        /// Same flow and grouping as PopolaPDF, with one change in the collections block: the
        /// collection date column is removed and its 10 characters go to a 22-character check
        /// number. Rows keep the 118-character width.
        /// </summary>
        public void PopolaPDF409400(string Titolo, List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamento, List<PELLEDEX.Models.INCASSI> List_Incassi, List<STDT_TipiPagamento> List_TipiPagamento, STDT_Utenti Utente, int NumeroDistinta)
        {
            Report = new STDR_Report();
            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome;
            Report.Titolo = NumeroDistinta.ToString();

            var AnagrafeManager = new RENRIRIA.BL.Managers.AnagrafeManager();

            var CoreCorpo1 = List_DistintaVersamento.OrderBy(item => item.TIPO).ThenByDescending(item => item.TAGLIO).Select(item => new STDR_DistintaVersamentoTagliDettagliataCorpo1()
            {
                Taglio = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), item.TAGLIO),
                Tipo = item.TIPO.ToString(),
                Quantita = item.qta,
                Importo = item.qta * item.TAGLIO
            }).ToList();

            Dettaglio = new List<STDR_DistintaVersamentoTagliDettagliataD>();
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "                                                 DISTINTA CONTANTI" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "Tipo                         Quantità                        Taglio                               Importo" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Decimal TotaleContanti = 0;
            foreach (var Riga in CoreCorpo1)
            {
                string rigaTaglio = Riga.Tipo.PadRight(18, ' ');
                rigaTaglio += Riga.Quantita.ToString().PadLeft(19, ' ');
                rigaTaglio += Riga.Taglio.PadLeft(30, ' ');
                rigaTaglio += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Riga.Importo).PadLeft(38, ' ');
                try { TotaleContanti += Riga.Importo; } catch { }

                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = rigaTaglio });

            }
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE CONTANTI" + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleContanti) + "]").PadLeft(91, ' ') });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " " });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " " });
            var count = 1;
            List<PELLEDEX.Models.ANAGRAFE> ListAnagrafe = AnagrafeManager.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");
            var CoreCorpo2 = List_Incassi.GroupJoin(List_TipiPagamento, Inc => Inc.TipoPagamento, TipiPagamento => TipiPagamento.TipoPagamento, (Inc, tipi_pagamento) => new { Inc, tipi_pagamento }).Where(a => a.Inc.TipoPagamento != "C").SelectMany(a => a.tipi_pagamento.DefaultIfEmpty(), (a, TipiPagamentoIncassi) => new { a, TipiPagamentoIncassi }).OrderBy(a => a.a.Inc.TipoPagamento).Select(a => new STDR_DistintaVersamentoTagliDettagliataCorpo2()
            {
                ID = count++,
                CodiceDocumento = a.a.Inc.CodiceDocumento,
                NumeroDocumento = a.a.Inc.NumeroDocumento,
                DataDocumento = a.a.Inc.DataDocumento,
                CodiceCliente = a.a.Inc.CodiceCliente,
                DescrizioneCliente = ListAnagrafe.Exists(fi => fi.CODICE == a.a.Inc.CodiceCliente) ? ListAnagrafe.FirstOrDefault(fi => fi.CODICE == a.a.Inc.CodiceCliente).Descrizione : "",
                TipiPagamentoIncassiDesc = a.TipiPagamentoIncassi == null ? " " + a.a.Inc.TipoPagamento.Trim() : " " + a.TipiPagamentoIncassi.Descrizione.Trim().ToUpper(),
                DataIncasso = a.a.Inc.DataIncasso,
                NumeroAssegno = a.a.Inc.NumeroAssegno,
                ImportoIncassato = a.a.Inc.ImportoIncasso
            }).ToList();

            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "                                              DISTINTA ALTRO PAGAMENTO" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            // This header matches the row layout below, with no collection-date column and a wider
            // check-number column.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " ID Tipo doc  N.doc Data doc Cliente                        Tipo        N.Assegno                 Importo  Progressivo" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
            Decimal TotaleProgressivo = 0;
            string TipoPagamentoCorrente = "";
            Decimal TotaleNelTipoPagamento = 0;
            int riga = 1;
            foreach (var row in CoreCorpo2)
            {
                try
                {
                    if (TipoPagamentoCorrente != row.TipiPagamentoIncassiDesc)
                    {
                        if (riga > 1)
                        {
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE " + (TipoPagamentoCorrente.Length > 30 ? TipoPagamentoCorrente.Substring(0, 30) : TipoPagamentoCorrente.PadRight(30, ' ')) + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleNelTipoPagamento) + "]").PadLeft(69, ' ') });
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                        }
                        TipoPagamentoCorrente = row.TipiPagamentoIncassiDesc;
                        TotaleNelTipoPagamento = row.ImportoIncassato;
                    }
                    else
                    {
                        TotaleNelTipoPagamento = TotaleNelTipoPagamento + row.ImportoIncassato;
                    }
                }
                catch { }
                string riga2 = row.ID.ToString().PadLeft(3, ' ') + " ";
                riga2 += row.CodiceDocumento.PadRight(8, ' ');
                riga2 += row.NumeroDocumento.PadLeft(7, ' ') + " ";
                riga2 += row.DataDocumento.ToString("dd/MM/yy").PadLeft(8, ' ') + " ";
                riga2 += row.CodiceCliente.PadRight(8, ' ') + " ";
                riga2 += (row.DescrizioneCliente.Length > 21 ? row.DescrizioneCliente.Substring(0, 21) : row.DescrizioneCliente.PadRight(21, ' ')) + " ";
                string TipiPagamentoIncassiDesc = row.TipiPagamentoIncassiDesc.Trim();
                riga2 += (TipiPagamentoIncassiDesc.Length > 11 ? TipiPagamentoIncassiDesc.Substring(0, 11) : TipiPagamentoIncassiDesc.PadRight(11, ' ')) + " ";
                // A trimmed check number is cut to 22 characters, or padded to 22, then followed
                // by one space.
                string NumeroAssegno = row.NumeroAssegno.Trim().Length > 22 ? row.NumeroAssegno.Trim().Substring(0, 22) : row.NumeroAssegno.Trim();
                riga2 += NumeroAssegno.PadRight(22, ' ') + " ";
                riga2 += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), row.ImportoIncassato).PadLeft(10, ' ') + " ";
                try { TotaleProgressivo += row.ImportoIncassato; } catch { }
                riga2 += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleProgressivo).PadLeft(12, ' ');

                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = riga2 });
                if (riga == CoreCorpo2.Count)
                {
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE " + (TipoPagamentoCorrente.Length > 30 ? TipoPagamentoCorrente.Substring(0, 30) : TipoPagamentoCorrente.PadRight(30, ' ')) + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleNelTipoPagamento) + "]").PadLeft(69, ' ') });
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });
                }
                riga++;
            }

            Piede = new STDR_DistintaVersamentoTagliDettagliataP();
            try { Piede.TotaleDistinta = List_DistintaVersamento.Sum(su => su.TAGLIO * su.qta) + TotaleProgressivo; Piede.TotaleDistintaString = "[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Piede.TotaleDistinta) + "]"; } catch { }
        }

        /// <summary>
        /// Narrow layout with two lines per collection. The rows carry the value date and the check
        /// flag, which both PDF layouts leave at their defaults. Unlike the PDF layouts, it also
        /// writes the slip total into Dettaglio and fills TotaleIncassi and Differenza in Piede.
        /// </summary>
        public void PopolaINCH4(string Titolo, List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamento,List<PELLEDEX.Models.INCASSI> List_Incassi, List<STDT_TipiPagamento> List_TipiPagamento, STDT_Utenti Utente, int NumeroDistinta)
        {
            Report = new STDR_Report();
            Report.CodiceAgente = Utente.LOGIN;
            Report.Titolo = NumeroDistinta.ToString();

            var AnagrafeManager = new RENRIRIA.BL.Managers.AnagrafeManager();

            var CoreCorpo1 = List_DistintaVersamento.OrderBy(item => item.TIPO).ThenByDescending(item => item.TAGLIO).Select(item => new STDR_DistintaVersamentoTagliDettagliataCorpo1()
            {
                Taglio = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), item.TAGLIO),
                Tipo = item.TIPO.ToString(),
                Quantita = item.qta,
                Importo = item.qta * item.TAGLIO
            }).ToList();
            
            Dettaglio = new List<STDR_DistintaVersamentoTagliDettagliataD>();
            // Separators here are dashed lines a fraction of the wide ones. Rows are sized to fit
            // them, as traced below.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "                      DISTINTA CONTANTI" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "Tipo            Quantità        Taglio         Importo" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
            Decimal TotaleContanti = 0;
            foreach (var Riga in CoreCorpo1)
            {
                // Widths 14, 10, 14 and 16 give 54-character cash rows. As in the wide layouts,
                // longer values are not truncated.
                string rigaTaglio = Riga.Tipo.PadRight(14, ' ');
                rigaTaglio += Riga.Quantita.ToString().PadLeft(10, ' ');
                rigaTaglio += Riga.Taglio.PadLeft(14, ' ');
                rigaTaglio += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Riga.Importo).PadLeft(16, ' ');
                try { TotaleContanti += Riga.Importo; } catch { }

                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = rigaTaglio });

            }
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
            // The 15-character label plus the amount right-aligned to 40 gives 55 characters.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE CONTANTI" + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleContanti) + "]").PadLeft(40, ' ') });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " " });
            var count = 1;
            List<PELLEDEX.Models.ANAGRAFE> ListAnagrafe = AnagrafeManager.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");
            // Same join, filter and ordering as the PDF layouts, except that the description here
            // has no leading space and keeps its original case. Subtotal labels uppercase it when
            // printed. DataValuta and Assegno are copied so the value date can be shown for
            // checks.
            var CoreCorpo2 = List_Incassi.GroupJoin(List_TipiPagamento, Inc => Inc.TipoPagamento, TipiPagamento => TipiPagamento.TipoPagamento, (Inc, tipi_pagamento) => new { Inc, tipi_pagamento }).Where(a => a.Inc.TipoPagamento != "C").SelectMany(a => a.tipi_pagamento.DefaultIfEmpty(), (a, TipiPagamentoIncassi) => new { a, TipiPagamentoIncassi }).OrderBy(a => a.a.Inc.TipoPagamento).Select(a => new STDR_DistintaVersamentoTagliDettagliataCorpo2()
            {
                ID = count++,
                CodiceDocumento = a.a.Inc.CodiceDocumento,
                NumeroDocumento = a.a.Inc.NumeroDocumento,
                DataDocumento = a.a.Inc.DataDocumento,
                CodiceCliente = a.a.Inc.CodiceCliente,
                DescrizioneCliente = ListAnagrafe.Exists(fi => fi.CODICE == a.a.Inc.CodiceCliente) ? ListAnagrafe.FirstOrDefault(fi => fi.CODICE == a.a.Inc.CodiceCliente).Descrizione : "",
                TipiPagamentoIncassiDesc = a.TipiPagamentoIncassi == null ? a.a.Inc.TipoPagamento.Trim() : a.TipiPagamentoIncassi.Descrizione.Trim(),
                DataValuta = a.a.Inc.DataValutaAssegno,
                DataIncasso = a.a.Inc.DataIncasso,
                NumeroAssegno = a.a.Inc.NumeroAssegno,
                Assegno = a.a.Inc.Assegno,
                ImportoIncassato = a.a.Inc.ImportoIncasso
            }).ToList();

            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "                    DISTINTA ALTRO PAGAMENTO" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
            // Two header lines mirror the two lines printed per collection: document and client
            // first, then payment details and amounts.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = " ID TipoDoc N.Doc  DataDoc   Cliente" });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "    TipoInc    DataInc  DataVal    N.Assegno   Importo Progress." });
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
            Decimal TotaleProgressivo = 0;
            string TipoPagamentoCorrente = "";
            Decimal TotaleNelTipoPagamento = 0;
            int riga = 1;
            foreach (var row in CoreCorpo2)
            {
                try
                {
                    if (TipoPagamentoCorrente != row.TipiPagamentoIncassiDesc)
                    {
                        if (riga > 1)
                        {
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
                            // The label is 7 characters, the uppercased description cut or padded
                            // to 30, and the bracketed amount right-aligned to 18, for 55
                            // characters.
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE " + (TipoPagamentoCorrente.Length > 30 ? TipoPagamentoCorrente.Substring(0, 30).ToUpper() : TipoPagamentoCorrente.PadRight(30, ' ').ToUpper())+ ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleNelTipoPagamento) + "]").PadLeft(18, ' ')});
                            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
                        }
                        TipoPagamentoCorrente = row.TipiPagamentoIncassiDesc;
                        TotaleNelTipoPagamento = row.ImportoIncassato;
                    }
                    else
                    {
                        TotaleNelTipoPagamento = TotaleNelTipoPagamento + row.ImportoIncassato;
                    }
                }
                catch { }
                // The ID is right-aligned to 2 and followed by ")". IDs of 100 or more widen the
                // line because padding never truncates.
                string riga1 = row.ID.ToString().PadLeft(2, ' ') + ") ";
                riga1 += row.CodiceDocumento.PadRight(4, ' ');
                riga1 += row.NumeroDocumento.PadLeft(9, ' ') + "  ";
                riga1 += row.DataDocumento.ToString("dd/MM/yy").PadLeft(8, ' ') + "  ";
                riga1 += row.CodiceCliente.PadRight(8, ' ') + " ";
                riga1 += (row.DescrizioneCliente.Length > 26 ? row.DescrizioneCliente.Substring(0, 26) : row.DescrizioneCliente.PadRight(26, ' ')) + " ";
                // The indent of four spaces aligns the second line under the first. The
                // description is already trimmed in the Select, so it is only cut or padded to 10
                // here.
                string riga2 = "    " + (row.TipiPagamentoIncassiDesc.Length > 10 ? row.TipiPagamentoIncassiDesc.Substring(0, 10) : row.TipiPagamentoIncassiDesc.PadRight(10, ' ')) + " ";
                riga2 += row.DataIncasso.ToString("dd/MM/yy").PadLeft(8, ' ') + " ";
                string DataValutaAssegno = "";
                // The value date is printed only when Assegno is 1 and the date is not
                // DateTime.MinValue. Otherwise eight spaces keep the columns aligned.
                if (row.Assegno == 1 && (row.DataValuta != DateTime.MinValue))
                {
                    DataValutaAssegno = row.DataValuta.ToString("dd/MM/yy");
                }
                riga2 += DataValutaAssegno.PadRight(8, ' ') + " ";
                // Unlike the wide layouts, the check number is not trimmed, and a short one is
                // right-aligned. For example, "123" becomes eight spaces then 123.
                riga2 += (row.NumeroAssegno.Length > 11 ? row.NumeroAssegno.Substring(0, 11) : row.NumeroAssegno.PadLeft(11, ' ')) + " ";
                riga2 += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), row.ImportoIncassato).PadLeft(9, ' ') + " ";
                try { TotaleProgressivo += row.ImportoIncassato; } catch { }
                // Adding up the second line, 4+10+1, 8+1, 8+1, 11+1, 9+1 and 9, comes to 64
                // characters when no field overflows.
                riga2 += string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleProgressivo).PadLeft(9, ' ');

                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = riga1 });
                Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = riga2 });
                if (riga == CoreCorpo2.Count)
                {
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE " + (TipoPagamentoCorrente.Length > 30 ? TipoPagamentoCorrente.Substring(0, 30).ToUpper() : TipoPagamentoCorrente.PadRight(30, ' ').ToUpper()) + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), TotaleNelTipoPagamento) + "]").PadLeft(18, ' ')});
                    Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });
                }
                riga++;
            }

            
            // Only TotaleDistinta is computed the same way as in the PDF layouts. The other two
            // values exist only in this layout.
            Piede = new STDR_DistintaVersamentoTagliDettagliataP();
            try
            {
                Piede.TotaleDistinta = List_DistintaVersamento.Sum(su => su.TAGLIO * su.qta) + TotaleProgressivo;
                // Sums over the full collection list with Assegno equal to 0, including rows with
                // code "C" that were left out of the printed block.
                Piede.TotaleIncassi = List_Incassi.FindAll(fa=>fa.Assegno==0).Sum(su => su.ImportoIncasso);
                // A positive value means TotaleIncassi exceeds the slip total. For example, 500 −
                // 450 = 50.
                Piede.Differenza = Piede.TotaleIncassi - Piede.TotaleDistinta;
            }
            catch { }

            // This line sits outside the try, so if the footer sums failed it prints whatever
            // TotaleDistinta holds.
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "TOTALE DISTINTA" + ("[" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Piede.TotaleDistinta)+ "]").PadLeft(40,' ')});
            Dettaglio.Add(new STDR_DistintaVersamentoTagliDettagliataD() { Valore = "----------------------------------------------------------------" });

        }

        /// <summary>
        /// One printed line of the report. Every header, separator, blank, row and subtotal is a
        /// separate instance.
        /// </summary>
        public class STDR_DistintaVersamentoTagliDettagliataD
        {

            public string Valore { get; set; }

        }

        /// <summary>
        /// One cash row. Taglio is already formatted text, while Importo stays numeric so it can be
        /// summed.
        /// </summary>
        public class STDR_DistintaVersamentoTagliDettagliataCorpo1
        {
            public string Taglio { get; set; }
            public string Tipo { get; set; }
            public int Quantita { get; set; }
            public decimal Importo { get; set; }

        }

        /// <summary>
        /// One collection row in the second block. ID is its 1-based position after sorting, and
        /// the description is the text the grouping compares.
        /// </summary>
        public class STDR_DistintaVersamentoTagliDettagliataCorpo2
        {

            public int ID { get; set; }
            public string CodiceDocumento { get; set; }
            public string NumeroDocumento { get; set; }
            public DateTime DataDocumento { get; set; }
            public string CodiceCliente { get; set; }
            public string DescrizioneCliente { get; set; }
            public string TipiPagamentoIncassiDesc { get; set; }
            public DateTime DataIncasso { get; set; }
            /// <summary>
            /// Filled only by PopolaINCH4. In the PDF layouts it stays DateTime.MinValue.
            /// </summary>
            public DateTime DataValuta { get; set; }
            public string NumeroAssegno { get; set; }
            /// <summary>
            /// Filled only by PopolaINCH4, where the value 1 enables printing of DataValuta.
            /// </summary>
            public int Assegno { get; set; }
            public decimal ImportoIncassato { get; set; }
            public decimal ImportoProgressivo { get; set; }



        }


    }



}
