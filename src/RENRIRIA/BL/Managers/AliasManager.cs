/*
 * Reads ALIAS rows from the shared database context under the Maganer.DB.locker lock, returning
 * either the whole table or one row picked by CODICE_ALIAS.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class AliasManager
    {
        public List<ALIAS> GetAliases()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<ALIAS>().Select(item => item).ToList();
            }
        }

        public ALIAS GetAlias(string CodiceAlias)
        {
            lock (Maganer.DB.locker)
            {
                // Returns null when no alias has that code, and only the first match when several
                // do.
                return Maganer.DB.context.Table<ALIAS>().Where(item => item.CODICE_ALIAS == CodiceAlias).FirstOrDefault();
            }
        }





    }

}
