/*
 * Reads TIPI_CONSEGNA rows from the shared context under Maganer.DB.locker, either as a full list
 * or as a row count.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class TipiConsegnaManager
    {
        public List<TIPI_CONSEGNA> GetTipiConsegna()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<TIPI_CONSEGNA>().Select(item => item).ToList();
            }
        }

        public int GetTipiConsegnaCount()
        {
            lock (Maganer.DB.locker)
            {
                // Returns only the number of rows, and the count is taken while the lock is still
                // held.
                return Maganer.DB.context.Table<TIPI_CONSEGNA>().Select(item => item).Count();
            }
        }
    }
}
