/*
 * Reads ALIQUOTE rows through the shared Maganer.DB context and holds Maganer.DB.locker for each
 * query. It returns either every row or the first row whose CODICE matches.
 */
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    class AliquoteManager
    {
        public List<ALIQUOTE> GetAliquote()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ALIQUOTE>().Select((item) =>
                {
                    return item;
                }).ToList();
            }
        }

        public ALIQUOTE GetAliquota(string CodiceAliquota)
        {
            lock (Maganer.DB.locker)
            {
                // Yields null when no CODICE matches the given code.
                return Maganer.DB.context.Table<ALIQUOTE>().Where((item) => item.CODICE == CodiceAliquota).FirstOrDefault();
            }
        }
    }
}
