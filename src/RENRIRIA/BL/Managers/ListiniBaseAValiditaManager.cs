/*
 * Reads LISTINI_BASE_A_VALIDITA rows from the shared context under Maganer.DB.locker, either the
 * whole table or a single row for one listino and article. For the single row, candidates are
 * fetched by the two codes, optionally narrowed to those whose validity range covers a date,
 * sorted, and the first is returned.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class ListiniBaseAValiditaManager
    {
        public System.Collections.Generic.List<LISTINI_BASE_A_VALIDITA> GetListiniBaseAValiditaAll()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<LISTINI_BASE_A_VALIDITA>().Select(item => item).ToList();
            }
        }

        public LISTINI_BASE_A_VALIDITA GetListinoBaseAValidita(string CodiceListino, string CodiceArticolo, System.DateTime DataComparazione,bool not_data_validita)
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();

            lock (Maganer.DB.locker)
            {
                // Only the two code equalities go into the query, and the date filter below runs
                // in memory on this list.
                List<LISTINI_BASE_A_VALIDITA> li= Maganer.DB.context.Table<LISTINI_BASE_A_VALIDITA>().Where(item => item.CodiceListino== CodiceListino && item.CodiceArticolo == CodiceArticolo).ToList();
                // When not_data_validita is true, the date check is skipped and every row for the
                // pair stays a candidate.
                if (!not_data_validita)
                {
                    // Only the date parts are compared and both bounds are inclusive, so a row
                    // whose DataFine falls on the same day as DataComparazione still matches even
                    // if DataComparazione has a later time of day.
                    li = li.FindAll(f => f.DataInizio.Date <= DataComparazione.Date && f.DataFine.Date >= DataComparazione.Date);
                }
                // Earliest DataInizio wins and ties go to the earliest DataFine, so among
                // overlapping ranges the one that started first is returned.
                li = li.OrderBy(item => item.DataInizio).ThenBy(item => item.DataFine).ToList();

                stopwatch.Stop();
                if (li.Count > 0)
                {
                    return li.First();
                }
                else
                {
                    // Null when no row matches the codes, or none covers the date.
                    return null;
                }
            }
        }

    }

}
