/*
 * Loads every GRUPPOVARIANTI row into a list while holding Maganer.DB.locker, so the shared
 * context is not queried concurrently.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class GruppoVariantiManager
    {
        public List<GRUPPOVARIANTI> GetGruppiVarianti()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<GRUPPOVARIANTI>().Select(item => item).ToList();
            }
        }

    }
}
