/*
 * Reads article records (MAGART) and a few related tables through the shared SQLite connection in
 * Maganer.DB.context. Every method takes the lock on Maganer.DB.locker before touching that
 * connection, so its queries run one at a time with any other code that takes the same lock.
 * Single-article lookups search by code, by both variants, by one variant chosen with a flag, or
 * by code-or-barcode, and return the first match or null. Several methods build raw SQL and map
 * the rows into MAGART through DeferredQuery, so only the selected columns are filled.
 * MagartToIntegrazione writes batches of articles and group links inside one transaction.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    class MagartManager
    {
        /// <summary>
        /// Returns the first UMULTEXDO row matching both the article code and the document code, or
        /// null when none does.
        /// </summary>
        public UMULTEXDO GetUmUlteXDocumento(string CodiceArticolo, string CodiceDocumento)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<UMULTEXDO>().Where(item => item.CodiceArticolo == CodiceArticolo && item.CodiceDocumento == CodiceDocumento).FirstOrDefault();
            }
        }
        /// <summary>
        /// Loads every MAGART row into memory; the Select is an identity projection and filters
        /// nothing.
        /// </summary>
        public List<MAGART> GetMagarts()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<MAGART>().
                    Select(item => item).
                    ToList();
            }
        }
        /// <summary>
        /// No ordering is applied, so when several rows share the code (for example one per
        /// variant) the row returned is whichever SQLite yields first.
        /// </summary>
        public MAGART GetMagart(string CodiceArticolo)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                MAGART _return=Maganer.DB.context.Table<MAGART>().
                    Where(item => item.CODICE == CodiceArticolo).FirstOrDefault();
                sw.Stop();
                return _return;
            }
        }
        public MAGART GetMagart(string CodiceArticolo, string Variante1, string Variante2)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                MAGART _return= Maganer.DB.context.Table<MAGART>().
                    Where(item => item.CODICE == CodiceArticolo && item.Variante1==Variante1 && item.Variante2==Variante2).FirstOrDefault();
                sw.Stop();
                return _return;
            }
        }
        /// <summary>
        /// The flag picks which variant column CodiceVariante is compared with: true searches
        /// Variante1, false Variante2, and the other variant is ignored. For example ("A1", "RED",
        /// true) returns the first row with CODICE A1 and Variante1 RED, whatever its Variante2.
        /// </summary>
        public MAGART GetMagart(string CodiceArticolo, string CodiceVariante, bool variante1)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            MAGART articolo = null;
            lock (Maganer.DB.locker)
            {
                if (variante1)
                    articolo = Maganer.DB.context.Table<MAGART>().
                        Where(item => item.CODICE == CodiceArticolo && item.Variante1 == CodiceVariante).FirstOrDefault();
                else
                    articolo = Maganer.DB.context.Table<MAGART>().
                        Where(item => item.CODICE == CodiceArticolo && item.Variante2 == CodiceVariante).FirstOrDefault();
            }

            sw.Stop();
            return articolo;
        }
        /// <summary>
        /// The same string is matched against both CODICE and Barcode, so the caller may pass
        /// either; if it is one row's code and another row's barcode, the first row found wins.
        /// </summary>
        public MAGART GetMagartForBarcode(string CodiceArticolo)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                MAGART _return = Maganer.DB.context.Table<MAGART>().
                    Where(item => item.CODICE == CodiceArticolo || item.Barcode== CodiceArticolo).FirstOrDefault();
                sw.Stop();
                return _return;
            }
        }

        /// <summary>
        /// Passes an empty GROUP_BY, which the full overload leaves out of the query.
        /// </summary>
        public List<MAGART> GetMagartDeferredColumns(string Columns,string Where,string ORDERBY)
        {
            return GetMagartDeferredColumns(Columns, Where, ORDERBY, "");
        }

        /// <summary>
        /// Columns, Where, GROUP_BY and ORDERBY are inserted into the SQL text as written, each
        /// clause only when it is non-blank after trimming, and blank Columns becomes "*". For
        /// example ("CODICE", "", "CODICE", "") gives "select CODICE from magart order by CODICE".
        /// A null argument throws on Trim.
        /// </summary>
        public List<MAGART> GetMagartDeferredColumns(string Columns, string Where, string ORDERBY,string GROUP_BY)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                string delimiterColumns = Columns.Trim().Length > 0 ? Columns : "*";
                string query = "select "+ delimiterColumns + " from magart";
                if (Where.Trim().Length > 0)
                {
                    query += " where " + Where;
                }
                if (GROUP_BY.Trim().Length > 0)
                {
                    query += " group by " + GROUP_BY;
                }
                if (ORDERBY.Trim().Length > 0)
                {
                    query += " order by " + ORDERBY;
                }
                // ToList runs the deferred query while the lock is still held; only columns named
                // in the select list are set on the returned objects, the others keep their
                // defaults.
                var retVal= Maganer.DB.context.DeferredQuery<MAGART>(query).ToList();
                sw.Stop();
                return retVal;
            }
        }
        /// <summary>
        /// Reads only CODICE with a bound parameter and returns true when at least one row has that
        /// code.
        /// </summary>
        public bool GetMagartExist(string CodiceArticolo)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                string query = "select CODICE from magart where CODICE=?";
                var retVal = Maganer.DB.context.DeferredQuery<MAGART>(query, CodiceArticolo).ToList();
                sw.Stop();
                if (retVal.Count == 0)
                    return false;
                return true;
            }
        }
        public bool GetMagartExistVarianti(string CodiceArticolo)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                string query = "select CODICE,Variante1,Variante2 from magart where CODICE=?";
                var retVal = Maganer.DB.context.DeferredQuery<MAGART>(query, CodiceArticolo).ToList();
                sw.Stop();
                if (retVal.Count == 0)
                    return false;
                // True only when the article exists and at least one of its rows has a non-blank
                // Variante1 or Variante2; a null variant value would make Trim throw.
                return retVal.Exists(e => e.Variante1.Trim().Length > 0 || e.Variante2.Trim().Length > 0);
            }
        }

        /// <summary>
        /// Returns every row for the code, with only CODICE, Variante1 and Variante2 filled.
        /// </summary>
        public List<MAGART> GetMagartVarianti(string CodiceArticolo)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                string query = "select CODICE,Variante1,Variante2 from magart where CODICE=?";
                var retVal = Maganer.DB.context.DeferredQuery<MAGART>(query, CodiceArticolo).ToList();
                sw.Stop();
                return retVal;
            }
        }


        /// <summary>
        /// Asks whether any article at all has a variant; limit 1 stops at the first row with a
        /// non-empty Variante1 or Variante2.
        /// </summary>
        public bool GetMagartExistVarianti()
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                string query = "select CODICE,Variante1,Variante2 from magart where Variante1 <>'' or Variante2 <>'' limit 1";
                var retVal = Maganer.DB.context.DeferredQuery<MAGART>(query).ToList();
                sw.Stop();
                if (retVal.Count == 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Builds a list in which each article appears once per combination of its group-1 and
        /// group-2 variant codes, taking Variante1 and Variante2 from GRUPPOVARIANTI rather than
        /// from the stored columns.
        /// </summary>
        public List<MAGART> GetListMagartVarianti()
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            lock (Maganer.DB.locker)
            {
                // Column names come from the sqlite-net mapping of MAGART, minus the two variants
                // and Descrizione, which the query supplies itself.
                var mapping = Maganer.DB.context.GetMapping(typeof(MAGART), CreateFlags.None).Columns;

                string maptable = string.Join(",\n", mapping.
                    Where(wh => wh.Name != "Variante1" && wh.Name != "Variante2" && wh.Name != "Descrizione").
                    Select(se => se.Name).ToArray());

                string query = "select articoli.*,";
                query += "IFNULL(ArtVar1.CodiceVar,'') as Variante1,IFNULL(ArtVar2.CodiceVar,'') as Variante2 ";
                query += " from ";
                query +=" (select " + maptable;
                // The joined column list never ends with a comma, so this adds the separator
                // before the Descrizione expression.
                if(!query.EndsWith(","))
                    query += ",";
                // Strips the stored "(Variante1.Variante2)" suffix from the description so a
                // suffix for the joined codes can be added later. For example "Shirt (RED.L)" with
                // variants RED and L becomes "Shirt ".
                query +=" replace(Descrizione,'(' || Variante1 || '.' || Variante2 || ')','') as Descrizione ";
                // Grouping by CODICE collapses an article's variant rows into one; SQLite takes
                // the other column values from one of those rows.
                query += " from MAGART group by CODICE) articoli ";
                // Left joins keep articles that have no variant groups, and IFNULL in the outer
                // select turns their missing codes into empty strings.
                query += " left join ";
                query += "(select  ";
                query += "PROGRU1GRU2.CodiceArticolo as CodiceArticolo, GRUPPOVARIANTI.CodiceVar  ";
                query += "from PROGRU1GRU2 INNER JOIN GRUPPOVARIANTI ON PROGRU1GRU2.CodiceGruppo1=GRUPPOVARIANTI.CODICE  ";
                query += ") ArtVar1  ";
                query += "ON articoli.CODICE = ArtVar1.CodiceArticolo ";
                query += "left join ";
                query += "(select  ";
                query += "PROGRU1GRU2.CodiceArticolo as CodiceArticolo,GRUPPOVARIANTI.CodiceVar ";
                query += "from PROGRU1GRU2 INNER JOIN GRUPPOVARIANTI ON PROGRU1GRU2.CodiceGruppo2=GRUPPOVARIANTI.CODICE  ";
                query += ") ArtVar2  ";
                query += "ON articoli.CODICE = ArtVar2.CodiceArticolo ";


                // After the rows are loaded, " (V1.V2)" is appended to the description whenever
                // either variant code is non-empty, so an article without groups keeps the cleaned
                // description.
                var retVal = Maganer.DB.context.DeferredQuery<MAGART>(query).ToList().Select(
                    x => { x.Descrizione = x.Descrizione + (x.Variante1 != "" || x.Variante2 != "" ? " (" + x.Variante1 + "." + x.Variante2 + ")" : ""); return x; }).ToList();
                sw.Stop();
                return retVal;
            }
        }


        /// <summary>
        /// Both lists are inserted in one transaction; on any failure both are rolled back and the
        /// error is rethrown as a plain Exception whose message carries the method name and the
        /// original message.
        /// </summary>
        public void MagartToIntegrazione(List<MAGART> ListMagart,List<PROGRU1GRU2> ListProgru1gru2)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.BeginTransaction();
                try
                {
                    Maganer.DB.context.InsertAll(ListMagart, true);
                    Maganer.DB.context.InsertAll(ListProgru1gru2, true);
                    Maganer.DB.context.Commit();
                }
                catch (Exception ex)
                {
                    Maganer.DB.context.Rollback();
                    throw new Exception("[MagartToIntegrazione] errore in integrazione magart: "+ex.Message);                        
                }

            }
        }

        public List<ARTICOLI_SCONTONATURA_BLOCCATI> GetArticoliScontoNaturaBloccati()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ARTICOLI_SCONTONATURA_BLOCCATI>().ToList();
            }
        }
        /// <summary>
        /// Returns the blocked rows for one article code, empty when there are none.
        /// </summary>
        public List<ARTICOLI_SCONTONATURA_BLOCCATI> GetArticoloScontoNaturaBloccati(string codice_codice)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ARTICOLI_SCONTONATURA_BLOCCATI>().Where(wh => wh.CODICE_ARTICOLO == codice_codice).ToList();
            }
        }

        public int GetCountArticoliNonVendibili()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ARTICOLI_NON_VENDIBILI>().Count();
            }
        }
        /// <summary>
        /// A row for this customer is checked first; failing that, a row with an empty
        /// CODICE_CLIENTE counts as applying to every customer. For example an article listed only
        /// with CODICE_CLIENTE "" returns true for any customer code.
        /// </summary>
        public bool GetExistArticoloNonVendibili(string codice_cliente,string codice_articolo)
        {
            lock (Maganer.DB.locker)
            {
                bool retVal= Maganer.DB.context.Table<ARTICOLI_NON_VENDIBILI>().Where(wh => wh.CODICE_CLIENTE == codice_cliente && wh.CODICE_ARTICOLO == codice_articolo).Count() > 0;
                if (!retVal)
                    retVal = Maganer.DB.context.Table<ARTICOLI_NON_VENDIBILI>().Where(wh => wh.CODICE_CLIENTE == ""  && wh.CODICE_ARTICOLO == codice_articolo).Count() > 0;
                return retVal;
                
            }
        }
    }
}
