/*
 * Reads and updates per-article stock records in the MAGAZZINO table, keyed by article code, lot
 * and two variant codes, plus reserved quantities held as RISERVATI rows. Every method takes the
 * shared Maganer.DB.locker before touching Maganer.DB.context, so these calls run one at a time
 * alongside any other code that uses the same lock. The read methods either filter with Table<T>()
 * queries or build SQL text with ? placeholders bound positionally, and several compute a balance
 * as carico-vendita-omaggio-reso+rettificapositiva-rettificanegativa.
 * MovimentaMagazzinoFromDocumento is the one writer: it applies a list of document rows to the
 * counters inside a single transaction, then optionally runs table-wide fold or reset statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PELLEDEX.Models;
using MeldaVia;
using System.Diagnostics;

namespace RENRIRIA.BL.Managers
{
    /// <summary>
    /// Holds no fields of its own; all state lives in the shared Maganer.DB connection, and each
    /// method must keep taking Maganer.DB.locker around any use of the context.
    /// </summary>
    class MagazzinoManager
    {
        /// <summary>
        /// Sums QtaUlteDisponibile over the article's RISERVATI rows that are either open to all
        /// clients (empty CodiceCliente) or assigned to the given client. For example, rows of 5
        /// (no client), 3 (client A) and 2 (client B) give 8 when asked for client A. With an empty
        /// CodiceCliente argument, only the unassigned rows count. Rows with zero or negative
        /// quantity are included in the sum.
        /// </summary>
        public decimal GetGiacenzaRiservata(string CodiceArticolo,string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<RISERVATI>().Where(item => item.CodiceArticolo == CodiceArticolo && (item.CodiceCliente=="" || (item.CodiceCliente!="" && item.CodiceCliente==CodiceCliente))).Sum(s => s.QtaUlteDisponibile);
            }
        }
        /// <summary>
        /// Uses the same client rule as GetGiacenzaRiservata, but drops rows with
        /// QtaUlteDisponibile of zero or less and returns the rows rather than a sum. The first
        /// ToList loads the whole RISERVATI table, so the filter runs in memory rather than in the
        /// query.
        /// </summary>
        public List<RISERVATI> GetListRiservatiForArticolo(string CodiceArticolo, string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<RISERVATI>().ToList().Where(item => item.CodiceArticolo == CodiceArticolo && item.QtaUlteDisponibile > 0 && (item.CodiceCliente == "" || (item.CodiceCliente != "" && item.CodiceCliente == CodiceCliente))).ToList();
            }
        }
        /// <summary>
        /// Returns every reserved row that still has a positive QtaUlteDisponibile, filtered in
        /// memory after loading the whole table.
        /// </summary>
        public List<RISERVATI> GetListRiservati()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<RISERVATI>().ToList().Where(item => item.QtaUlteDisponibile>0).ToList();
            }
        }
        public List<MAGAZZINO> GetMovimentiMagazzino() 
        {
            lock (Maganer.DB.locker)
            {
                return (Maganer.DB.context.Table<MAGAZZINO>().Select(item => item)).ToList();
            }
        }
        /// <summary>
        /// Returns stock rows whose article code and both variants match a MAGART row, optionally
        /// limited to the given MAGART.GruppoMagazzino values. With RaggruppaPerArticolo, the rows
        /// are merged in memory per article and variant pair, so lot detail is lost.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiMagazzinoPerGruppo(List<string> GruppiMagazzinoFilter, bool RaggruppaPerArticolo) 
        {
            List<MAGAZZINO> magazzino = new List<MAGAZZINO>();
            lock (Maganer.DB.locker)
            {
                string sqlListino = "SELECT MAGAZZINO.*";
                sqlListino += "FROM MAGAZZINO ";
                // The inner join drops any MAGAZZINO row that has no MAGART row matching on code,
                // VARIANTE1 and VARIANTE2.
                sqlListino += "INNER JOIN MAGART ON MAGAZZINO.CODICE_ARTICOLO = MAGART.CODICE AND MAGAZZINO.VARIANTE1 = MAGART.VARIANTE1 AND MAGAZZINO.VARIANTE2 = MAGART.VARIANTE2 ";
                if (GruppiMagazzinoFilter.Count > 0)
                {
                    // Adds one ? per group, so three groups give IN (?,?,?). The group strings are
                    // then passed as the positional arguments in the same order.
                    sqlListino += " WHERE MAGART.GruppoMagazzino IN (" + string.Join(",", GruppiMagazzinoFilter.Select(s => "?").ToArray()) + ")";
                }
                // With an empty filter, the argument array is empty, which matches SQL text that
                // then has no placeholders.
                magazzino = Maganer.DB.context.DeferredQuery<MAGAZZINO>(sqlListino, GruppiMagazzinoFilter.Cast<object>().ToArray()).ToList();
                if (RaggruppaPerArticolo)
                {
                    // Merges lots: two rows of article A with no variants and Carico 10 and 5
                    // become one row with Carico 15 and an empty LOTTO. Only the listed counters
                    // are summed. Other fields, such as ScaricoBox, CaricoBox and
                    // LOTTO_NON_VENDIBILE, are not copied from the group.
                    magazzino = magazzino.GroupBy(item => new { item.CODICE_ARTICOLO, item.VARIANTE1, item.VARIANTE2 }).Select(g => new MAGAZZINO
                    {
                        CODICE_ARTICOLO = g.First().CODICE_ARTICOLO,
                        LOTTO = "",
                        VARIANTE1 = g.First().VARIANTE1,
                        VARIANTE2 = g.First().VARIANTE2,
                        Carico = g.Sum(s=>s.Carico),
                        Vendita = g.Sum(s => s.Vendita),
                        Omaggio = g.Sum(s => s.Omaggio),
                        Reso = g.Sum(s => s.Reso),
                        RettificaPositiva = g.Sum(s => s.RettificaPositiva),
                        RettificaNegativa = g.Sum(s => s.RettificaNegativa),
                        Ordinato = g.Sum(s => s.Ordinato),
                        GiacenzaSede = g.Sum(s => s.GiacenzaSede)
                    }).ToList();
                }
            }
            return magazzino;
        }
        public List<MAGAZZINO> GetMovimentiMagazzinoVenduto()
        {
            lock (Maganer.DB.locker)
            {
                // The match is nonzero, so rows whose Vendita went negative are returned as well.
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.Vendita != 0)).ToList();
            }
        }

        public List<MAGAZZINO> GetMovimentiMagazzinoReso()
        {
            lock (Maganer.DB.locker)
            {
                // Same nonzero rule as above, applied to Reso.
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.Reso != 0)).ToList();
            }
        }

        /// <summary>
        /// Returns the lots of one article and variant pair whose balance expression is not zero,
        /// so negative balances are returned too, sorted by LOTTO. Null arguments are bound as
        /// empty strings, the same values MovimentaMagazzinoFromDocumento stores for a missing lot
        /// or variant.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiGiacenzaForArticolo(string codice_articolo, string variante1, string variante2)
        {
            lock (Maganer.DB.locker)
            {
                string sqlListino = "select * from magazzino where ";
                sqlListino += " (carico-vendita-omaggio-reso+rettificapositiva-rettificanegativa)!=0 ";
                sqlListino += " and CODICE_ARTICOLO=? and VARIANTE1=? and VARIANTE2=?";
                sqlListino += " order by LOTTO";
                return Maganer.DB.context.DeferredQuery<MAGAZZINO>(sqlListino, codice_articolo ?? "", variante1 ?? "", variante2 ?? "").ToList();
            }
        }

        /// <summary>
        /// Same as the overload above, but covers every variant of the article.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiGiacenzaForArticolo(string codice_articolo)
        {
            lock (Maganer.DB.locker)
            {
                string sqlListino = "select * from magazzino where ";
                sqlListino += " (carico-vendita-omaggio-reso+rettificapositiva-rettificanegativa)!=0 ";
                sqlListino += " and CODICE_ARTICOLO=?";
                sqlListino += " order by LOTTO";
                return Maganer.DB.context.DeferredQuery<MAGAZZINO>(sqlListino, codice_articolo ?? "").ToList();
            }
        }

        /// <summary>
        /// Unlike the per-article queries, this keeps only rows with a strictly positive balance
        /// and applies no ordering.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiGiacenza()
        {
            lock (Maganer.DB.locker)
            {
                string sqlListino = "select * from magazzino where ";
                sqlListino += " (carico-vendita-omaggio-reso+rettificapositiva-rettificanegativa) > 0 ";
                return Maganer.DB.context.DeferredQuery<MAGAZZINO>(sqlListino).ToList();
            }
        }

        /// <summary>
        /// Unlike the SQL-based overloads, the arguments are compared as given, with no
        /// null-to-empty substitution.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiMagazzino(string codice_articolo, string variante1, string variante2)
        {
            lock (Maganer.DB.locker)
            {
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == codice_articolo && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2)).ToList();
            }
        }

        public List<MAGAZZINO> GetMovimentiMagazzino(string codice_articolo, string variante1, string variante2, string lotto)
        {
            lock (Maganer.DB.locker)
            {
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == codice_articolo && item.LOTTO == lotto && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2)).ToList();
            }
        }

        public List<MAGAZZINO> GetMovimentiMagazzino(string codice_articolo, string variante1, string variante2, bool lotto_non_vendibile)
        {
            lock (Maganer.DB.locker)
            {
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == codice_articolo && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2 && item.LOTTO_NON_VENDIBILE == lotto_non_vendibile)).ToList();
            }
        }

        /// <summary>
        /// Note the != on LOTTO_NON_VENDIBILE: this returns rows of the same article, variants and
        /// lot whose flag is the opposite of the one passed. For example, passing true finds the
        /// rows of that lot flagged false.
        /// </summary>
        public List<MAGAZZINO> GetMagazzinoStessoLotto(string codice_articolo, string variante1, string variante2, string lotto, bool lotto_non_vendibile)
        {
            lock (Maganer.DB.locker)
            {
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == codice_articolo && item.LOTTO == lotto && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2 && item.LOTTO_NON_VENDIBILE != lotto_non_vendibile)).ToList();
            }
        }

        /// <summary>
        /// Matches on lot and variants only, so rows of different articles that share a lot code
        /// are all returned.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiMagazzinoForLotto(string lotto, string variante1, string variante2)
        {
            lock (Maganer.DB.locker)
            {
                return (Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.LOTTO == lotto && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2)).ToList();
            }
        }

        /// <summary>
        /// Returns nonzero-balance rows, optionally limited to articles whose code appears in
        /// MAGART under one of the groups. The subquery compares codes only, so variants are not
        /// matched here, unlike in GetMovimentiMagazzinoPerGruppo.
        /// </summary>
        public List<MAGAZZINO> GetMovimentiMagazzinoGiacenza(List<string> GruppiMagazzinoFilter)
        {

            List<MAGAZZINO> listMovMag = new List<MAGAZZINO>();
            lock (Maganer.DB.locker)
            {
                string sqlListino = "select * from magazzino where (carico-vendita-omaggio-reso+rettificapositiva-rettificanegativa)!=0";
                if (GruppiMagazzinoFilter.Count > 0)
                {
                    string sqlGruppiMagazzino = "";
                    foreach (string gruppo in GruppiMagazzinoFilter)
                    {
                        // Puts a comma before every placeholder after the first, so three groups
                        // give ?,?,?.
                        if (sqlGruppiMagazzino.Trim().Length > 0)
                        {
                            sqlGruppiMagazzino += ",";
                        }
                        sqlGruppiMagazzino += "?";
                    }
                    sqlListino += " and CODICE_ARTICOLO IN (select distinct codice from magart where gruppomagazzino in (" + sqlGruppiMagazzino + "))";
                }
                listMovMag = Maganer.DB.context.DeferredQuery<MAGAZZINO>(sqlListino, GruppiMagazzinoFilter.Cast<object>().ToArray()).ToList();
            }
            return listMovMag;
        }

        /// <summary>
        /// Sums the Giacenza value over every lot and variant row of the article.
        /// </summary>
        public decimal GetGiacenzaMagazzino(string CodiceArticolo)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo).Sum(su => su.Giacenza);
            }
        }

        /// <summary>
        /// Sums GiacenzaSede instead of Giacenza. GetGiacenzaSedeMagazzino(string) runs the same
        /// query.
        /// </summary>
        public decimal GetGiacenzaMagazzinoSede(string CodiceArticolo)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo).Sum(su => su.GiacenzaSede);
            }
        }

        public decimal GetGiacenzaMagazzino(string CodiceArticolo, string variante1, string variante2)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2).Sum(su => su.Giacenza);
            }
        }

        /// <summary>
        /// Counts only rows whose LOTTO_NON_VENDIBILE equals the flag, so the two kinds of lots can
        /// be totalled separately.
        /// </summary>
        public decimal GetGiacenzaMagazzino(string CodiceArticolo, string variante1, string variante2, bool lotto_non_vendibile)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2 && item.LOTTO_NON_VENDIBILE == lotto_non_vendibile).Sum(su => su.Giacenza);
            }
        }


        /// <summary>
        /// Returns the single row for the full key (article, lot and both variants), or null when
        /// that combination has no row yet.
        /// </summary>
        public MAGAZZINO GetGiacenzaMagazzinoItem(string CodiceArticolo, string Lotto, string variante1, string variante2)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2 && item.LOTTO == Lotto).FirstOrDefault();
            }
        }

        /// <summary>
        /// Uses the same flag split as above, summed across all variants of the article.
        /// </summary>
        public decimal GetGiacenzaMagazzino(string CodiceArticolo,bool lotto_non_vendibile)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo && item.LOTTO_NON_VENDIBILE == lotto_non_vendibile).Sum(su => su.Giacenza);
            }
        }

        public decimal GetGiacenzaSedeMagazzino(string CodiceArticolo)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo).Sum(su => su.GiacenzaSede);
            }
        }

        public decimal GetGiacenzaSedeMagazzino(string CodiceArticolo, string variante1, string variante2)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == CodiceArticolo && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2).Sum(su => su.GiacenzaSede);
            }
        }

        /// <summary>
        /// Totals the counters per MAGART.GruppoMagazzino and returns them in MAGAZZINO shape.
        /// CODICE_ARTICOLO carries the group code, and the lot and variant columns are empty
        /// strings.
        /// </summary>
        public List<MAGAZZINO> GetGiacenzeMagazzinoPerGruppoMagazzino()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            lock (Maganer.DB.locker)
            {
                // If no MAGART row has a nonempty Variante1, the join uses the article code alone.
                // Otherwise it also matches both variants, so stock rows whose variants have no
                // MAGART entry drop out of the totals.
                bool hasVar = Maganer.DB.context.Table<MAGART>().Where(f => f.Variante1 != "").Count() > 0;
                string sql = "select ";
                sql += "MAGART.GRUPPOMAGAZZINO AS  CODICE_ARTICOLO,";
                sql += "'' AS LOTTO,";
                sql += "'' AS VARIANTE1,";
                sql += "'' AS VARIANTE2,";
                sql += "SUM(Carico) AS Carico,";
                sql += "SUM(Vendita) AS Vendita,";
                sql += "SUM(Omaggio) AS Omaggio,";
                sql += "SUM(Reso) AS Reso,";
                sql += "SUM(RettificaPositiva) AS RettificaPositiva,";
                sql += "SUM(RettificaNegativa) AS RettificaNegativa,";
                sql += "SUM(Ordinato) AS Ordinato,";
                sql += "SUM(GiacenzaSede) AS GiacenzaSede ";
                sql += "FROM MAGAZZINO ";
                sql += "INNER JOIN MAGART ON MAGAZZINO.CODICE_ARTICOLO = MAGART.CODICE ";
                if (hasVar)
                {
                    sql += " AND MAGAZZINO.VARIANTE1 = MAGART.VARIANTE1 AND MAGAZZINO.VARIANTE2 = MAGART.VARIANTE2 ";
                }
                sql += "GROUP BY MAGART.GRUPPOMAGAZZINO";

                var result = Maganer.DB.context.DeferredQuery<MAGAZZINO>(sql).ToList();
                stopWatch.Stop();
                return result;
            }
        }

        /// <summary>
        /// Totals the counters per article across all lots and variants, with no MAGART join, so
        /// articles missing from MAGART are still included.
        /// </summary>
        public List<MAGAZZINO> GetGiacenzeMagazzinoPerArticolo()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            lock (Maganer.DB.locker)
            {                
                string sql = "select ";
                sql += "CODICE_ARTICOLO,";
                sql += "'' AS LOTTO,";
                sql += "'' AS VARIANTE1,";
                sql += "'' AS VARIANTE2,";
                sql += "SUM(Carico) AS Carico,";
                sql += "SUM(Vendita) AS Vendita,";
                sql += "SUM(Omaggio) AS Omaggio,";
                sql += "SUM(Reso) AS Reso,";
                sql += "SUM(RettificaPositiva) AS RettificaPositiva,";
                sql += "SUM(RettificaNegativa) AS RettificaNegativa,";
                sql += "SUM(Ordinato) AS Ordinato,";
                sql += "SUM(GiacenzaSede) AS GiacenzaSede ";
                sql += "FROM MAGAZZINO ";
                sql += "GROUP BY CODICE_ARTICOLO";            

                var result = Maganer.DB.context.DeferredQuery<MAGAZZINO>(sql).ToList();
                stopWatch.Stop();
                return result;
            }
        }


        public long GetMovimentiMagazzinoCount()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGAZZINO>().Count();
            }
        }

        /// <summary>
        /// Applies each document row to the MAGAZZINO record for its article, lot and variants,
        /// creating the record when it is missing. It then optionally runs table-wide fold or reset
        /// statements, all in one transaction under the lock. Quantities are multiplied by
        /// SegnoRiga and InsElim, so for most document types a call with InsElim 1 followed by one
        /// with -1 for the same rows cancels the column changes. TipoDocumento picks the columns,
        /// and unlisted codes fall through to the gift, sale and return handling.
        /// </summary>
        public void MovimentaMagazzinoFromDocumento(List<STDT_Docrig> RigheDocumento, string TipoDocumento, int InsElim, bool CaricoFiscale, bool ResoGlobale, bool ResoGlobaleEliminaMagazzino, MeldaVia.Configurazioni.CaricoIntegrativoColonna ColonnaCaricoIntegrativo,List<String> GruppiResoGlobale)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.BeginTransaction();
                try
                {
                    foreach (STDT_Docrig riga_documento in RigheDocumento)
                    {
                        // Expense rows and rows with LottoRiservato set leave stock untouched.
                        if (riga_documento.RigaSpesa || riga_documento.LottoRiservato)
                        {
                            continue;
                        }
                        // Null lot and variants become empty strings, so the lookup and any new
                        // record use the same key the SQL readers bind for null.
                        string lotto = (riga_documento.Lotto == null ? "" : riga_documento.Lotto);
                        string variante1 = (riga_documento.Variante1 == null ? "" : riga_documento.Variante1);
                        string variante2 = (riga_documento.Variante2 == null ? "" : riga_documento.Variante2);
                        var magRecord = Maganer.DB.context.Table<MAGAZZINO>().Where(item => item.CODICE_ARTICOLO == riga_documento.CodiceArticolo && item.LOTTO == lotto && item.VARIANTE1 == variante1 && item.VARIANTE2 == variante2).FirstOrDefault();
                        // A new record starts with default counters and takes LOTTO_NON_VENDIBILE
                        // from the document row. An existing record keeps its own flag.
                        if (magRecord == null)
                        {
                            //aggiungo il record se non esiste
                            magRecord = new MAGAZZINO
                            {
                                CODICE_ARTICOLO = riga_documento.CodiceArticolo,
                                LOTTO = lotto,
                                VARIANTE1 = variante1,
                                VARIANTE2 = variante2,
                                LOTTO_NON_VENDIBILE = Convert.ToBoolean(riga_documento.Lotto_non_vendibile)
                            };
                            Maganer.DB.AddItem(magRecord);
                        }
                        switch (TipoDocumento)
                        {
                            case "C":
                                // Example: Quantita 4, SegnoRiga 1 and InsElim -1 subtract 4 from
                                // both Carico and ScaricoBox.
                                magRecord.Carico += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                magRecord.ScaricoBox += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            case "I":
                                // The configured column decides where the quantity goes. With any
                                // other setting, only ScaricoBox changes.
                                if (ColonnaCaricoIntegrativo == MeldaVia.Configurazioni.CaricoIntegrativoColonna.CARICO)
                                {
                                    magRecord.Carico += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                }
                                else if (ColonnaCaricoIntegrativo == MeldaVia.Configurazioni.CaricoIntegrativoColonna.RETTIFICA_POSITIVA)
                                {
                                    magRecord.RettificaPositiva += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                }
                                magRecord.ScaricoBox += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            case "X":
                                magRecord.RettificaPositiva += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                magRecord.ScaricoBox += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            // Y mirrors X on the negative side: RettificaNegativa grows and the
                            // box quantity goes to CaricoBox rather than ScaricoBox.
                            case "Y":
                                magRecord.RettificaNegativa += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                magRecord.CaricoBox += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            // Unlike Y, S touches no box column.
                            case "S":
                                magRecord.RettificaNegativa += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            case "O":
                                magRecord.Ordinato += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            case "R":
                                // When removing (InsElim -1), only Carico changes, by the signed
                                // quantity without the InsElim factor. For example, Quantita 5
                                // with SegnoRiga 1 adds 5. Otherwise the six movement counters are
                                // zeroed, and Ordinato and GiacenzaSede keep their values.
                                if (InsElim == -1)
                                {
                                    magRecord.Carico += riga_documento.Quantita * riga_documento.SegnoRiga;
                                }
                                else
                                {
                                    magRecord.Carico = 0;
                                    magRecord.Vendita = 0;
                                    magRecord.Omaggio = 0;
                                    magRecord.Reso = 0;
                                    magRecord.RettificaPositiva = 0;
                                    magRecord.RettificaNegativa = 0;
                                }
                                magRecord.CaricoBox += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                break;
                            // P leaves the counters unchanged, though the record is still created
                            // if missing and written by the Update below.
                            case "P":
                                break;
                            default:
                                // Gift rows go to Omaggio whatever their sign. Otherwise the sign
                                // picks Vendita or Reso and the unsigned quantity is added, so a
                                // return of 2 with InsElim 1 raises Reso by 2. A SegnoRiga other
                                // than 1 or -1 changes nothing.
                                if (riga_documento.OmaggioMerce == 1)
                                {
                                    magRecord.Omaggio += riga_documento.Quantita * riga_documento.SegnoRiga * InsElim;
                                }
                                else
                                {
                                    if (riga_documento.SegnoRiga == 1)
                                    {
                                        magRecord.Vendita += riga_documento.Quantita * InsElim;
                                    }
                                    else if (riga_documento.SegnoRiga == -1)
                                    {
                                        magRecord.Reso += riga_documento.Quantita * InsElim;
                                    }
                                }
                                break;
                        }
                        // Each record is written back per row, so a later row with the same key
                        // reads the already updated counters through the lookup above.
                        Maganer.DB.context.Update(magRecord);
                    }


                    // Folds every row in the table, not just the document's: Carico becomes the
                    // running balance and the movement counters are reset. Example: Carico 10,
                    // Vendita 3, Reso 1 and RettificaPositiva 2 give Carico 10, with the others at
                    // zero. This runs for removals too.
                    if (CaricoFiscale)
                    {
                        string sqlCaricoFiscale = "Update MAGAZZINO set";
                        sqlCaricoFiscale += " Carico = Carico - Vendita - Omaggio + Reso + RettificaPositiva - RettificaNegativa,";
                        sqlCaricoFiscale += " Vendita=0,";
                        sqlCaricoFiscale += " Omaggio=0,";
                        sqlCaricoFiscale += " Reso=0,";
                        sqlCaricoFiscale += " RettificaPositiva=0,";
                        sqlCaricoFiscale += " RettificaNegativa=0";

                        Maganer.DB.context.Execute(sqlCaricoFiscale);
                    }

                    // Skipped on removal. It either zeroes the six movement counters or deletes
                    // the rows, across the whole table or only for articles whose code is in
                    // MAGART under the listed groups.
                    if (ResoGlobale && InsElim!=-1)
                    {
                        string sqlResoGlobale = "";
                        if (!ResoGlobaleEliminaMagazzino)
                        {
                            sqlResoGlobale = "Update MAGAZZINO set";
                            sqlResoGlobale += " Carico = 0,";
                            sqlResoGlobale += " Vendita=0,";
                            sqlResoGlobale += " Omaggio=0,";
                            sqlResoGlobale += " Reso=0,";
                            sqlResoGlobale += " RettificaPositiva=0,";
                            sqlResoGlobale += " RettificaNegativa=0";
                        }
                        else
                        {
                            sqlResoGlobale = "DELETE FROM MAGAZZINO ";
                        }

                        if (GruppiResoGlobale.Count>0)
                        {
                            sqlResoGlobale+=" where CODICE_ARTICOLO IN (SELECT CODICE FROM MAGART WHERE GruppoMagazzino IN (";
                            // Appends ?, per group and then trims the final comma, so two groups
                            // give IN (?,?)) with both brackets closed.
                            foreach (string gruppo in GruppiResoGlobale)
                            {
                                sqlResoGlobale += "?,";
                            }
                            if (sqlResoGlobale.EndsWith(","))
                            {
                                sqlResoGlobale = sqlResoGlobale.Substring(0, sqlResoGlobale.Length - 1);
                            }
                            sqlResoGlobale+="))";
                        }

                        // With no groups, the argument array is empty and the statement has no
                        // placeholders.
                        Maganer.DB.context.Execute(sqlResoGlobale, GruppiResoGlobale.Cast<object>().ToArray());
                    }
                    Maganer.DB.context.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes the row updates and any fold or reset together. The rethrown
                    // exception keeps only the original message, not its type or stack.
                    Maganer.DB.context.Rollback();
                    throw new Exception("[MovimentaMagazzinoFromDocumento] errore in aggiornamento giacenze: " + ex.Message);
                }
            }
        }
    }
}
