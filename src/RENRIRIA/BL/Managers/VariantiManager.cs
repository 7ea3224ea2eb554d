/*
 * Reads variant data: all VARIANTI rows, their count, and for one article its variant codes,
 * optionally with group and variant descriptions. The per-article methods run raw SQL through
 * DeferredQuery, and result columns are mapped by name onto the nested VARIANTI_ARTICOLI class.
 * All access is serialized on Maganer.DB.locker.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class VariantiManager
    {

        /// <summary>
        /// Result shape for the per-article queries, whose property names must match the SQL column
        /// aliases, so DescrizioneVarinate1 and 2 are spelled the same way in both places.
        /// </summary>
        public class VARIANTI_ARTICOLI
        {
            public string CodiceArticolo
            {
                get;
                set;
            }
            public string Variante1
            {
                get;
                set;
            }
            public string Variante2
            {
                get;
                set;
            }
            public string DescrizioneVarinate1
            {
                get;
                set;
            }
            public string DescrizioneVarinate2
            {
                get;
                set;
            }
            public string DescrizioneGruppo1
            {
                get;
                set;
            }
            public string DescrizioneGruppo2
            {
                get;
                set;
            }
        }

        public List<VARIANTI> GetVarianti()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<VARIANTI>().Select(item => item).ToList();
            }
        }

        /// <summary>
        /// Counts by loading the CODICE of every variant into VARIANTI objects and counting the
        /// resulting list.
        /// </summary>
        public int GetVariantiCount()
        {
            lock (Maganer.DB.locker)
            {

                string sql = "";
                sql += "select CODICE from varianti ";

                var t = Maganer.DB.context.DeferredQuery<VARIANTI>(sql);

                return t.ToList().Count();
            }
        }

        /// <summary>
        /// Returns one row per pairing of a first-group variant with a second-group variant.
        /// Example: 3 and 2 variants give 6 rows, none on either side gives one row of empty
        /// strings, and an article code absent from MAGART gives an empty list.
        /// </summary>
        public List<VARIANTI_ARTICOLI> GetVariantiMagart(string CodiceArticolo)
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();

            lock (Maganer.DB.locker)
            {
                string sql = "";
                sql += "select MAGART.CODICE as CodiceArticolo,IFNULL(Varianti1.CodiceVar,'') as Variante1,IFNULL(Varianti2.CodiceVar,'') as Variante2,";
                sql += "IFNULL(Varianti1.DescrizioneGruppo,'') as DescrizioneGruppo1,";
                sql += "IFNULL(Varianti2.DescrizioneGruppo,'') as DescrizioneGruppo2,";
                sql += "IFNULL(Varianti1.DescrizioneVariante,'') as DescrizioneVarinate1,";
                sql += "IFNULL(Varianti2.DescrizioneVariante,'') as DescrizioneVarinate2";
                sql += " from MAGART left join ";
                sql += "(select CodiceArticolo,CodiceVar,CodiceGruppo1,GRUPPO.Descrizione as DescrizioneGruppo,VARIANTI.Descrizione as DescrizioneVariante ";
                // The INNER JOIN keeps only PROGRU1GRU2 rows whose CodiceGruppo1 exists in
                // GRUPPOVARIANTI. The left joins add descriptions that may be null, which IFNULL
                // turns into ''.
                sql += "from PROGRU1GRU2 INNER JOIN GRUPPOVARIANTI ON PROGRU1GRU2.CodiceGruppo1=GRUPPOVARIANTI.CODICE ";
                sql += "left join GRUPPO on CodiceGruppo1=GRUPPO.CODICE ";
                sql += "left join VARIANTI on CodiceVar = VARIANTI.CODICE ";
                // Joined on MAGART.CODICE, so k subquery rows repeat the article row k times
                // before the second join multiplies them again.
                sql += "where CodiceArticolo=?) as Varianti1 on MAGART.CODICE = Varianti1.CodiceArticolo ";
                sql += "left join ";
                sql += " (select CodiceArticolo,CodiceVar,CodiceGruppo2,GRUPPO.Descrizione as DescrizioneGruppo,VARIANTI.Descrizione as DescrizioneVariante ";
                // Mirror of the first subquery but keyed on CodiceGruppo2, giving the second
                // variant of each pair.
                sql += "from PROGRU1GRU2 INNER JOIN GRUPPOVARIANTI ON PROGRU1GRU2.CodiceGruppo2=GRUPPOVARIANTI.CODICE ";
                sql += "left join GRUPPO on CodiceGruppo2=GRUPPO.CODICE ";
                sql += "left join VARIANTI on CodiceVar = VARIANTI.CODICE ";
                sql += "where CodiceArticolo=?) as Varianti2 on MAGART.CODICE = Varianti2.CodiceArticolo ";
                sql += "where MAGART.CODICE=? ";
                // SQLite sorts '' before any non-empty code, so rows without a first variant come
                // first.
                sql += "ORDER BY Variante1,Variante2";




                // The three placeholders are filled in order with the same code: the first
                // subquery, the second subquery, then the outer filter.
                var t = Maganer.DB.context.DeferredQuery<VARIANTI_ARTICOLI>(sql, CodiceArticolo, CodiceArticolo, CodiceArticolo);

                var task=t.ToList();
                stopwatch.Stop();
                return task;
            }
        }

        /// <summary>
        /// Reads Variante1 and Variante2 directly from the MAGART row. Descriptions are not
        /// selected, so those properties stay null.
        /// </summary>
        public List<VARIANTI_ARTICOLI> GetVariantiMagartEstesa(string CodiceArticolo)
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();

            lock (Maganer.DB.locker)
            {
                string sql = "";
                // IFNULL turns missing codes into '', matching the empty-string convention of
                // GetVariantiMagart.
                sql += "select MAGART.CODICE as CodiceArticolo,IFNULL(Variante1,'') as Variante1,IFNULL(Variante2,'') as Variante2";
                sql += " from MAGART ";
                sql += "where MAGART.CODICE=? ";
                sql += "ORDER BY Variante1,Variante2";




                var t = Maganer.DB.context.DeferredQuery<VARIANTI_ARTICOLI>(sql, CodiceArticolo);

                var task = t.ToList();
                stopwatch.Stop();                
                return task;
            }
        }


    }
}
