/*
 * Loads every PROGRU1GRU2 row into a list while holding Maganer.DB.locker, so the shared context
 * is not queried concurrently.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class Progru1Gru2Manager
    {
        public List<PROGRU1GRU2> GetProgru1Gru2s()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<PROGRU1GRU2>().Select(item => item).ToList();
            }
        }

    }
}
