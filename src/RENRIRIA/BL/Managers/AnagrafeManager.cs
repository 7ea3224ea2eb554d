/*
 * Reads and writes ANAGRAFE records keyed by CODICE, along with their rows in
 * ANAGRAFE_CAMPI_PERSONALIZZATI and ANAGRAFE_ARCHIVIO, all through the shared sqlite-net
 * connection Maganer.DB.context. Most methods hold Maganer.DB.locker around their database work,
 * so calls from different threads take turns on the one connection. The Deferred readers build a
 * SELECT from caller-supplied column, where and order-by text, so callers pass SQL fragments
 * rather than values. Write methods turn SQLiteException into a plain Exception tagged with a
 * bracketed name, and they keep constraint failures apart from other errors. The two methods that
 * write custom fields run inside one transaction and roll it back on a SQLiteException before
 * throwing.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using PELLEDEX.ModelsXml;
using MeldaVia;

namespace RENRIRIA.BL.Managers
{
    /// <summary>
    /// Holds no state of its own; every call goes to Maganer.DB, so any instance behaves the same
    /// as any other.
    /// </summary>
    class AnagrafeManager
    {
        /// <summary>
        /// Loads the whole table; the Select passes each row through unchanged, so the result is
        /// just every ANAGRAFE row in a list.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafe()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ANAGRAFE>().Select((item) =>
                {
                    return item;
                }).ToList();
            }
        }

        /// <summary>
        /// Returns a list rather than a single row, so an unknown CODICE gives an empty list
        /// instead of null.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafe(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ANAGRAFE>()
                    .Where((item) => item.CODICE == CodiceCliente).ToList();
            }
        }

        /// <summary>
        /// The OrderBy on a sqlite-net table query is turned into the SQL ORDER BY, so the rows
        /// come back already sorted by Descrizione.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafeOrderByDescrizione()
        {
            Stopwatch StopWatchOpen = new Stopwatch();
            StopWatchOpen.Reset();
            StopWatchOpen.Start();

            lock (Maganer.DB.locker)
            {
                List<ANAGRAFE> list = Maganer.DB.context.Table<ANAGRAFE>()
                    .OrderBy((item) => item.Descrizione)
                    .ToList();

                StopWatchOpen.Stop();

                return list;
            }
        }

        /// <summary>
        /// Fills only CODICE on each returned ANAGRAFE, and other properties keep their defaults.
        /// For example, Where "Zona='A'" and ORDERBY "CODICE" build "select CODICE from anagrafe
        /// where Zona='A' order by CODICE". A blank argument leaves its clause out, and a null one
        /// throws on Trim.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafeDeferredColumnCodice(string Where, string ORDERBY)
        {
            Stopwatch StopWatchOpen = new Stopwatch();
            StopWatchOpen.Reset();
            StopWatchOpen.Start();

            lock (Maganer.DB.locker)
            {
                string sql = "select ";
                sql += "CODICE";
                sql += " from anagrafe";

                // Whitespace-only text such as "  " trims to length 0, so the where clause is left
                // out.
                if (Where.Trim().Length > 0)
                {
                    sql += " where " + Where;
                }
                if (ORDERBY.Trim().Length > 0)
                {
                    sql += " order by " + ORDERBY;
                }

                // DeferredQuery reads rows lazily, so ToList is called here while the lock is
                // still held; this makes the whole read happen under the lock.
                List<ANAGRAFE> query = Maganer.DB.context.DeferredQuery<ANAGRAFE>(sql).ToList();

                StopWatchOpen.Stop();

                return query;
            }
        }

        /// <summary>
        /// Same as the CODICE-only reader, but CodiceAgente is filled as well.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafeDeferredColumnCodiceAndAgente(string Where, string ORDERBY)
        {
            Stopwatch StopWatchOpen = new Stopwatch();
            StopWatchOpen.Reset();
            StopWatchOpen.Start();

            lock (Maganer.DB.locker)
            {
                string sql = "select ";
                sql += "CODICE,CodiceAgente";
                sql += " from anagrafe";

                if (Where.Trim().Length > 0)
                {
                    sql += " where " + Where;
                }
                if (ORDERBY.Trim().Length > 0)
                {
                    sql += " order by " + ORDERBY;
                }

                List<ANAGRAFE> query = Maganer.DB.context.DeferredQuery<ANAGRAFE>(sql).ToList();

                StopWatchOpen.Stop();

                return query;
            }
        }

        /// <summary>
        /// General form of the Deferred readers. Blank Columns selects *, so every mapped property
        /// is filled; otherwise only the listed columns are, e.g. "CODICE,Descrizione" gives
        /// "select CODICE,Descrizione from anagrafe".
        /// </summary>
        public List<ANAGRAFE> GetAnagrafeDeferredColumns(string Columns, string Where, string ORDERBY)
        {
            Stopwatch StopWatchOpen = new Stopwatch();
            StopWatchOpen.Reset();
            StopWatchOpen.Start();

            lock (Maganer.DB.locker)
            {
                string sql = "select ";
                sql += (Columns.Trim().Length > 0 ? Columns : "*");
                sql += " from anagrafe";

                if (Where.Trim().Length > 0)
                {
                    sql += " where " + Where;
                }
                if (ORDERBY.Trim().Length > 0)
                {
                    sql += " order by " + ORDERBY;
                }

                // Each result row is mapped onto a new ANAGRAFE by column name, and it is read
                // fully before the lock is released.
                List<ANAGRAFE> query = Maganer.DB.context.DeferredQuery<ANAGRAFE>(sql).ToList();

                StopWatchOpen.Stop();

                return query;
            }
        }

        /// <summary>
        /// Keeps rows whose Giro text has "1" at the index GiroInt returns for Data, then sorts
        /// them by Descrizione. A Wednesday gives 3, so Giro "0001000" matches. Index 0 is never
        /// tested, because GiroInt returns 1 to 7.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafeForGiroOrderByDescrizione(DateTime Data)
        {
            lock (Maganer.DB.locker)
            {
                int giro = GiroInt(Data);

                List<ANAGRAFE> list = (Maganer.DB.context.Table<ANAGRAFE>()
                    .Where((item) => item.Giro.Substring(giro, 1) == "1")
                    .OrderBy((item) => item.Descrizione)
                    ).ToList();

                return list;
            }
        }

        /// <summary>
        /// Takes the first six characters of the given code and returns every other row whose
        /// CODICE contains them, sorted by CODICE, leaving out the given code itself. For example,
        /// "12345600" gives "123456", which matches "12345601". Contains matches anywhere in
        /// CODICE, not only at the start.
        /// </summary>
        public List<ANAGRAFE> GetAnagrafeAllDestinazioni(string CodiceClienteIntestazione)
        {
            // A code shorter than six characters throws ArgumentOutOfRangeException here, before
            // the lock is taken.
            string codice_cliente6 = CodiceClienteIntestazione.Substring(0, 6);

            lock (Maganer.DB.locker)
            {
                List<ANAGRAFE> list = (Maganer.DB.context.Table<ANAGRAFE>()
                    .Where((item) => item.CODICE != CodiceClienteIntestazione && item.CODICE.Contains(codice_cliente6))
                    .OrderBy((item) => item.CODICE)
                    ).ToList();

                return list;
            }
        }

        /// <summary>
        /// Returns the first row with that CODICE, or null when there is none.
        /// </summary>
        public ANAGRAFE GetAnagrafica(string CodiceCliente)
        {
            Stopwatch StopWatchOpen = new Stopwatch();
            StopWatchOpen.Reset();
            StopWatchOpen.Start();
            
            lock (Maganer.DB.locker)
            {
                ANAGRAFE anagrafica = Maganer.DB.context.Table<ANAGRAFE>()
                    .Where(item => item.CODICE == CodiceCliente)
                    .FirstOrDefault();

                return anagrafica;
            }
        }

        /// <summary>
        /// Wraps one code in a quoted equality filter for GetAnagrafeDeferredColumns. Single quotes
        /// are doubled and null becomes empty, so "AB'1" yields CODICE='AB''1'. Returns null when
        /// nothing matches, otherwise the first row.
        /// </summary>
        public ANAGRAFE GetAnagraficaDeferredColumns(string Columns, string CODICE)
        {
            List<ANAGRAFE> list = GetAnagrafeDeferredColumns(Columns, "CODICE='" + (CODICE ?? "").Replace("'", "''") + "'", "");
            if(list.Count == 0)
            {
                return null;
            }
            else
            {
                return list.FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns all custom-field rows stored under this CODICE_CLIENTE, or an empty list.
        /// </summary>
        public List<ANAGRAFE_CAMPI_PERSONALIZZATI> GetAnagraficaCampiPersonalizzati(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                List<ANAGRAFE_CAMPI_PERSONALIZZATI> list = Maganer.DB.context.Table<ANAGRAFE_CAMPI_PERSONALIZZATI>()
                    .Where(item => item.CODICE_CLIENTE == CodiceCliente)
                    .ToList();

                return list;
            }
        }

        /// <summary>
        /// Matches on field code and value across every CODICE_CLIENTE.
        /// </summary>
        public List<ANAGRAFE_CAMPI_PERSONALIZZATI> GetAnagraficaCampiPersonalizzati(string Codice, string Descrizione)
        {
            lock (Maganer.DB.locker)
            {
                List<ANAGRAFE_CAMPI_PERSONALIZZATI> list = Maganer.DB.context.Table<ANAGRAFE_CAMPI_PERSONALIZZATI>()
                    .Where(item => item.CODICE == Codice && item.DESCRIZIONE == Descrizione)
                    .ToList();

                return list;
            }
        }

        /// <summary>
        /// Each field code found in ANAGRAFE_CAMPI_PERSONALIZZATI appears once in the result.
        /// </summary>
        public List<string> GetAnagraficaCampiPersonalizzatiAllColumn()
        {
            lock (Maganer.DB.locker)
            {
                List<string> list = Maganer.DB.context.Table<ANAGRAFE_CAMPI_PERSONALIZZATI>()
                    .Select(s => s.CODICE)
                    .Distinct()
                    .ToList();

                return list;
            }
        }

        /// <summary>
        /// CodiceClienteDiverso picks how CODICE_CLIENTE is compared. True finds other records that
        /// hold the same field code and value; false finds this record's own matching rows.
        /// </summary>
        public List<ANAGRAFE_CAMPI_PERSONALIZZATI> GetAnagraficaCampiPersonalizzati(string CodiceCliente,string Codice, string Descrizione, bool CodiceClienteDiverso)
        {
            lock (Maganer.DB.locker)
            {
                if (CodiceClienteDiverso)
                {
                    List<ANAGRAFE_CAMPI_PERSONALIZZATI> list1 = Maganer.DB.context.Table<ANAGRAFE_CAMPI_PERSONALIZZATI>()
                        .Where(item => item.CODICE_CLIENTE != CodiceCliente && item.CODICE == Codice && item.DESCRIZIONE == Descrizione)
                        .ToList();

                    return list1;
                }
                else
                {
                    List<ANAGRAFE_CAMPI_PERSONALIZZATI> list2 = Maganer.DB.context.Table<ANAGRAFE_CAMPI_PERSONALIZZATI>()
                        .Where(item => item.CODICE_CLIENTE == CodiceCliente && item.CODICE == Codice && item.DESCRIZIONE == Descrizione)
                        .ToList();

                    return list2;
                }
            }
        }

        /// <summary>
        /// Ignores TABELLA and applies no OrderBy, so when several archive rows share the code,
        /// which one comes back is not fixed.
        /// </summary>
        public ANAGRAFE_ARCHIVIO GetAnagraficaArchivio(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                ANAGRAFE_ARCHIVIO item_archivio = Maganer.DB.context.Table<ANAGRAFE_ARCHIVIO>()
                    .Where(item => item.CODICE == CodiceCliente)
                    .FirstOrDefault();

                return item_archivio;
            }
        }

        /// <summary>
        /// Narrows the match by TABELLA as well, and returns null when no row fits.
        /// </summary>
        public ANAGRAFE_ARCHIVIO GetAnagraficaArchivio(string CodiceCliente, string Tabella)
        {
            lock (Maganer.DB.locker)
            {
                ANAGRAFE_ARCHIVIO item_archivio = Maganer.DB.context.Table<ANAGRAFE_ARCHIVIO>()
                    .Where(item => item.CODICE == CodiceCliente && item.TABELLA == Tabella)
                    .FirstOrDefault();

                return item_archivio;
            }
        }

        /// <summary>
        /// Returns every archive row for the code, one per stored row, or an empty list.
        /// </summary>
        public List<ANAGRAFE_ARCHIVIO> GetAnagraficaArchivi(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                List<ANAGRAFE_ARCHIVIO> lista_archivi = Maganer.DB.context.Table<ANAGRAFE_ARCHIVIO>()
                    .Where(item => item.CODICE == CodiceCliente)
                    .ToList();

                return lista_archivi;
            }
        }

        /// <summary>
        /// Same query building as GetAnagrafeDeferredColumns, but against the anagrafe_archivio
        /// table.
        /// </summary>
        public List<ANAGRAFE_ARCHIVIO> GetAnagrafeArchivioDeferredColumns(string Columns, string Where, string ORDERBY)
        {
            Stopwatch StopWatchOpen = new Stopwatch();
            StopWatchOpen.Reset();
            StopWatchOpen.Start();

            lock (Maganer.DB.locker)
            {
                string sql = "select ";
                sql += (Columns.Trim().Length > 0 ? Columns : "*");
                sql += " from anagrafe_archivio";

                if (Where.Trim().Length > 0)
                {
                    sql += " where " + Where;
                }
                if (ORDERBY.Trim().Length > 0)
                {
                    sql += " order by " + ORDERBY;
                }

                List<ANAGRAFE_ARCHIVIO> query = Maganer.DB.context.DeferredQuery<ANAGRAFE_ARCHIVIO>(sql).ToList();

                StopWatchOpen.Stop();

                return query;
            }
        }

        /// <summary>
        /// Keeps the first six characters of the trimmed code and appends "00", so " 12345603 "
        /// gives "12345600". If Codice is null or shorter than six characters, the exception is
        /// swallowed and the input comes back unchanged.
        /// </summary>
        public string GetIntestazioneFromCliente(string Codice)
        {
            string codice_testata = Codice;
            try
            {
                codice_testata = Codice.Trim().Substring(0, 6) + "00";
            }
            catch
            { }

            return codice_testata;
        }

        /// <summary>
        /// Counts every row, including the one with the fixed code that CreaClienteGenerico writes.
        /// </summary>
        public long GetAnagrafeCount()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ANAGRAFE>().Count();
            }
        }

        /// <summary>
        /// Leaves out the row with the fixed code "C0000000", the same code CreaClienteGenerico
        /// writes.
        /// </summary>
        public long GetAnagrafeCountNoClienteMagazzino()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ANAGRAFE>()
                    .Where(wh => wh.CODICE != "C0000000")
                    .Count();
            }
        }

        /// <summary>
        /// Reads only the ZONA column using SQL DISTINCT, then drops null and blank values, sorts
        /// and groups them. Each result carries the zone text as both CODICE and DESCRIZIONE.
        /// </summary>
        public List<STDT_GENERICO> GetZone()
        {
            lock (Maganer.DB.locker)
            {
                string sql = "select ";
                sql += "DISTINCT ZONA";
                sql += " from anagrafe";

                // ToList pulls the rows out of SQLite first, so the Where, OrderBy and GroupBy
                // that follow run in memory.
                List<STDT_GENERICO> list = Maganer.DB.context.DeferredQuery<ANAGRAFE>(sql)
                    .ToList()
                    .Where(item => item.Zona != null)
                    .Where(item => item.Zona.Trim() != "")
                    .OrderBy(item => item.Zona)
                    .GroupBy(item => item.Zona)
                    .Select(g => new STDT_GENERICO() { CODICE = g.First().Zona, DESCRIZIONE = g.First().Zona })
                    .ToList();

                return list;
            }
        }

        /// <summary>
        /// Same steps as GetZone, applied to the Localita column.
        /// </summary>
        public List<STDT_GENERICO> GetLocalita()
        {
            lock (Maganer.DB.locker)
            {
                string sql = "select ";
                sql += "DISTINCT Localita";
                sql += " from anagrafe";

                List<STDT_GENERICO> list = Maganer.DB.context.DeferredQuery<ANAGRAFE>(sql)
                    .ToList()
                    .Where(item => item.Localita != null)
                    .Where(item => item.Localita.Trim() != "")
                    .OrderBy(item => item.Localita)
                    .GroupBy(item => item.Localita)
                    .Select(g => new STDT_GENERICO() { CODICE = g.First().Localita, DESCRIZIONE = g.First().Localita })
                    .ToList();

                return list;
            }
        }

        /// <summary>
        /// Maps DayOfWeek, where Sunday is 0 and Saturday is 6, onto 1 to 7 with Sunday moved to 7.
        /// A Tuesday gives 2 and a Sunday gives 7.
        /// </summary>
        public int GiroInt(DateTime DataGiroVisita)
        {
            int i_giro = 0;

            DateTime now = DataGiroVisita;
            
            i_giro = (int)now.DayOfWeek;

            if (i_giro == 0)
            {
                return 7;
            }

            return i_giro;
        }

        /// <summary>
        /// Replaces the record with code "C0000000" and fills the new one with the given document
        /// code. It sets "N" for price and discount editing, "C" for TipoValorizzazioneDDT, and
        /// blank Pt1CL_LIST to Pt7CL_LIST.
        /// </summary>
        public void CreaClienteGenerico(string CodiceDocumento, List<STDT_Pagament> List_Pagament)
        {
            string codice = "C0000000";

            // Deletes any existing row first, so the insert below starts with no row under this
            // code.
            if (GetAnagrafica(codice) != null)
            {
                EliminaAnagrafica(codice);
            }

            ANAGRAFE anagrafica = new ANAGRAFE();

            anagrafica.CODICE = codice;
            anagrafica.DocumentoAbituale = CodiceDocumento;
            anagrafica.ModificaPrezziAbilitata = "N";
            anagrafica.ModificaScontiAbilitata = "N";

            anagrafica.TipoValorizzazioneDDT = "C"; //cliente

            // List_Pagament must not be null. The first entry's CODICE becomes Pagamento, and an
            // empty list leaves Pagamento blank.
            if (List_Pagament.Count > 0)
            {
                anagrafica.Pagamento = List_Pagament.First().CODICE;
            }
            else
            {
                anagrafica.Pagamento = "";
            }

            anagrafica.Pt1CL_LIST = "";
            anagrafica.Pt2CL_LIST = "";
            anagrafica.Pt3CL_LIST = "";
            anagrafica.Pt4CL_LIST = "";
            anagrafica.Pt5CL_LIST = "";
            anagrafica.Pt6CL_LIST = "";
            anagrafica.Pt7CL_LIST = "";

            try
            {
                Maganer.DB.context.Insert(anagrafica);
            }
            catch (SQLiteException ex)
            {
                // A constraint failure gets its own message naming the code; any other failure
                // carries the SQLite message.
                if (ex.Result == SQLite3.Result.Constraint)
                {
                    throw new Exception("[CreaClienteGenerico] errore di chiave duplicata per cliente " + anagrafica.CODICE);
                }
                else
                {
                    throw new Exception("[CreaClienteGenerico] errore in salvataggio cliente " + anagrafica.CODICE + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Re-reads the record and subtracts MonteOmaggi from MonteOmaggio, so 10 minus 3 stores 7,
        /// and a negative amount raises the total. A missing code throws before anything is
        /// written. Its messages use the tag [AggiornaMonteOmaggi].
        /// </summary>
        public void MovimentaMonteOmaggi(string CodiceCliente, decimal MonteOmaggi)
        {
            ANAGRAFE anagrafica = GetAnagrafica(CodiceCliente);
            if (anagrafica == null)
            {
                    throw new Exception("[AggiornaMonteOmaggi] Anagrafica "+CodiceCliente+" non trovata in archivio");
                }
                lock (Maganer.DB.locker)
                {
                anagrafica.MonteOmaggio -= MonteOmaggi;
                try
                {
                    Maganer.DB.context.Update(anagrafica);
                }
                catch (SQLiteException ex)
                {
                    if (ex.Result == SQLite3.Result.Constraint)
                    {
                        throw new Exception("[AggiornaMonteOmaggi] errore di chiave duplicata per cliente " + anagrafica.CODICE);
                    }
                    else
                    {
                        throw new Exception("[AggiornaMonteOmaggi] errore in salvataggio cliente " + anagrafica.CODICE + ": " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Subtracts from the caller's own object before calling Update, so that instance already
        /// holds the new value even if the Update throws.
        /// </summary>
        public void MovimentaMonteOmaggi(ANAGRAFE Anagrafica, decimal MonteOmaggi)
        {
            lock (Maganer.DB.locker)
            {
                Anagrafica.MonteOmaggio -= MonteOmaggi;
                try
                {
                    Maganer.DB.context.Update(Anagrafica);
                }
                catch (SQLiteException ex)
                {
                    if (ex.Result == SQLite3.Result.Constraint)
                    {
                        throw new Exception("[MovimentaMonteOmaggi] errore di chiave duplicata per cliente " + Anagrafica.CODICE);
                    }
                    else
                    {
                        throw new Exception("[MovimentaMonteOmaggi] errore in salvataggio cliente " + Anagrafica.CODICE + ": " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the list and three flags to Maganer.DB.AddItems unchanged. Any non-blank text it
        /// returns counts as a failure and is thrown with the method tag.
        /// </summary>
        public void SalvaAnagrafiche(List<ANAGRAFE> ListAnagrafiche)
        {
            lock (Maganer.DB.locker)
            {
                var message = Maganer.DB.AddItems(ListAnagrafiche, false, true, false);
                if (message.Trim().Length > 0)
                {
                    throw new Exception("[SalvaAnagrafiche] " + message);
                }
            }
        }

        /// <summary>
        /// sqlite-net Update writes every mapped column of the object to the row with the same
        /// primary key.
        /// </summary>
        public void AggiornaAnagrafica(ANAGRAFE anagrafica)
        {
            lock (Maganer.DB.locker)
            {
                try
                {
                    Maganer.DB.context.Update(anagrafica);
                }
                catch (SQLiteException ex)
                {
                    if (ex.Result == SQLite3.Result.Constraint)
                    {
                        throw new Exception("[AggiornaAnagrafica] errore di chiave duplicata per cliente " + anagrafica.CODICE);
                    }
                    else
                    {
                        throw new Exception("[AggiornaAnagrafica] errore in salvataggio cliente " + anagrafica.CODICE + ": " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// A single statement sets SplitPayment to 0 in every row where it is NULL; rows that
        /// already hold a value are left alone. A failure is rethrown as a plain Exception carrying
        /// the original message.
        /// </summary>
        public void AggiornaAnagraficheSplitPaymentNull()
        {
            lock (Maganer.DB.locker)
            {
                try
                {
                    string sql = "Update ANAGRAFE set";
                    sql += " SplitPayment =0";
                    sql += " Where SplitPayment IS NULL";
                    Maganer.DB.context.Execute(sql);
                }
                catch(Exception ex)
                {
                    throw new Exception("[AggiornaAnagraficheSplitPaymentNull] errore--> " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Inserts each record, then one ANAGRAFE_CAMPI_PERSONALIZZATI row per entry in its
        /// CAMPIPERSONALIZZATI.CAMPO, all in one transaction. The first SQLiteException rolls back
        /// the whole transaction, which also undoes earlier records in the list, and the rest of
        /// the list is skipped. CAMPIPERSONALIZZATI and CAMPO must be non-null on each record.
        /// </summary>
        public void SalvaAnagraficheConCampiPersonalizzati(List<ANAGRAFE> ListAnagrafiche)
        {
            Maganer.DB.context.BeginTransaction();

            foreach (ANAGRAFE AnagrafeItem in ListAnagrafiche)
            {
                try
                {
                    Maganer.DB.context.Insert(AnagrafeItem);
                }
                catch (SQLiteException ex)
                {
                    Maganer.DB.context.Rollback();
                    if (ex.Result == SQLite3.Result.Constraint)
                    {
                        throw new Exception("[SalvaAnagraficheConCampiPersonalizzati] errore di chiave duplicata per cliente " + AnagrafeItem.CODICE);
                    }
                    else
                    {
                        throw new Exception("[SalvaAnagraficheConCampiPersonalizzati] errore in salvataggio cliente " + AnagrafeItem.CODICE + ": " + ex.Message);
                    }
                }

                // Each field row takes the record's CODICE as its CODICE_CLIENTE, which ties it to
                // the record inserted just above.
                foreach (ANAGRAFE_TO_XML.STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO campi_personalizzati in AnagrafeItem.CAMPIPERSONALIZZATI.CAMPO)
                {
                    ANAGRAFE_CAMPI_PERSONALIZZATI campiPers = new ANAGRAFE_CAMPI_PERSONALIZZATI();

                    campiPers.CODICE_CLIENTE = AnagrafeItem.CODICE;
                    campiPers.CODICE = campi_personalizzati.CODICE;
                    campiPers.DESCRIZIONE = campi_personalizzati.DESCRIZIONE;

                    try
                    {
                        Maganer.DB.context.Insert(campiPers);
                    }
                    catch (SQLiteException ex)
                    {
                        Maganer.DB.context.Rollback();
                        if (ex.Result == SQLite3.Result.Constraint)
                        {
                            throw new Exception("[SalvaAnagraficheConCampiPersonalizzati] errore di chiave duplicata in inserimento campo personalizzato per cliente " + AnagrafeItem.CODICE + " colonna " + campi_personalizzati.CODICE + " valore " + campi_personalizzati.DESCRIZIONE);
                        }
                        else
                        {
                            throw new Exception("[SalvaAnagraficheConCampiPersonalizzati] errore in inserimento campo personalizzato per cliente " + AnagrafeItem.CODICE + " colonna " + campi_personalizzati.CODICE + " valore " + campi_personalizzati.DESCRIZIONE);
                        }
                    }
                }
            }

            // Reached only when no insert threw, so all rows of the call are written together.
            Maganer.DB.context.Commit();
        }

        /// <summary>
        /// Updates one record and rewrites its custom fields in a single transaction. The stored
        /// field rows are read before the transaction begins. An incoming code that is already
        /// stored has its old rows deleted before the new row is inserted; a new code is simply
        /// inserted. Stored codes missing from the incoming list stay as they are.
        /// </summary>
        public void AggiornaAnagraficheConCampiPersonalizzati(ANAGRAFE anagrafica)
        {
            List<ANAGRAFE_CAMPI_PERSONALIZZATI> listCampiPers = GetAnagraficaCampiPersonalizzati(anagrafica.CODICE);

            Maganer.DB.context.BeginTransaction();
            
            try
            {
                Maganer.DB.context.Update(anagrafica);
            }
            catch (SQLiteException ex)
            {
                // A failed update rolls back the transaction begun above before throwing, like
                // the field loop below.
                Maganer.DB.context.Rollback();
                if (ex.Result == SQLite3.Result.Constraint)
                {
                    throw new Exception("[AggiornaAnagraficheConCampiPersonalizzati] errore di chiave duplicata per cliente " + anagrafica.CODICE);
                }
                else
                {
                    throw new Exception("[AggiornaAnagraficheConCampiPersonalizzati] errore in salvataggio cliente " + anagrafica.CODICE + ": " + ex.Message);
                }
            }

            foreach (ANAGRAFE_TO_XML.STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO campi_personalizzati in anagrafica.CAMPIPERSONALIZZATI.CAMPO)
            {
                ANAGRAFE_CAMPI_PERSONALIZZATI campiPers = new ANAGRAFE_CAMPI_PERSONALIZZATI();

                campiPers.CODICE_CLIENTE = anagrafica.CODICE;
                campiPers.CODICE = campi_personalizzati.CODICE;
                campiPers.DESCRIZIONE = campi_personalizzati.DESCRIZIONE;

                try
                {
                    // The check uses the list read before the transaction, not the rows written so
                    // far in this loop.
                    if (listCampiPers.Exists(exi => exi.CODICE == campi_personalizzati.CODICE))
                    {
                        string sql = "delete from  ANAGRAFE_CAMPI_PERSONALIZZATI where";
                        sql += " CODICE_CLIENTE = ?";
                        sql += " and CODICE = ?";
                        // The values are bound through ? parameters, so the codes need no quoting
                        // here.
                        Maganer.DB.context.Execute(sql, anagrafica.CODICE, campi_personalizzati.CODICE);
                    }
                    Maganer.DB.context.Insert(campiPers);
                }
                catch (SQLiteException ex)
                {
                    Maganer.DB.context.Rollback();
                    if (ex.Result == SQLite3.Result.Constraint)
                    {
                        throw new Exception("[AggiornaAnagraficheConCampiPersonalizzati] errore di chiave duplicata in inserimento campo personalizzato per cliente " + anagrafica.CODICE + " colonna " + campi_personalizzati.CODICE + " valore " + campi_personalizzati.DESCRIZIONE);
                    }
                    else
                    {
                        throw new Exception("[AggiornaAnagraficheConCampiPersonalizzati] errore in inserimento campo personalizzato per cliente " + anagrafica.CODICE + " colonna " + campi_personalizzati.CODICE + " valore " + campi_personalizzati.DESCRIZIONE);
                    }
                }
            }
            // Commits the record update and every field row together once the loop finishes
            // without an exception.
            Maganer.DB.context.Commit();
        }

        /// <summary>
        /// Works like SalvaAnagrafiche but passes false as the third flag, and it throws the
        /// returned text without a method tag.
        /// </summary>
        public void SalvaAnagraficheCampiPersonalizzati(List<ANAGRAFE_CAMPI_PERSONALIZZATI> ListAnagraficheCampiPersonalizzati)
        {
            lock (Maganer.DB.locker)
            {
                var message = Maganer.DB.AddItems(ListAnagraficheCampiPersonalizzati, false, false, false);
                if (message.Trim().Length > 0)
                {
                    throw new Exception(message);
                }
            }
        }

        /// <summary>
        /// Doubles single quotes and maps null to empty, then removes the ANAGRAFE rows that match
        /// the filter through Maganer.DB.Remove.
        /// </summary>
        public void EliminaAnagrafica(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.Remove<ANAGRAFE>("CODICE ='" + (CodiceCliente ?? "").Replace("'", "''") + "'");
            }
        }

        /// <summary>
        /// Runs the same delete as EliminaAnagrafica. Only ANAGRAFE rows are removed here;
        /// custom-field and archive rows are not touched.
        /// </summary>
        public void EliminaAll(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.Remove<ANAGRAFE>("CODICE ='" + (CodiceCliente ?? "").Replace("'", "''") + "'");
            }
        }
    }
}
