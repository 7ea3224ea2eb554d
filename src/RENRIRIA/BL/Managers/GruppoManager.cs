/*
 * Reads GRUPPO rows from the shared context while holding Maganer.DB.locker, either all of them or
 * the first whose CODICE equals the given code.
 */
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    internal class GruppoManager
    {
        public List<GRUPPO> GetGruppi()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<GRUPPO>().Select(item => item).ToList();
            }
        }

        public GRUPPO GetAlias(string CodiceGruppo)
        {
            lock (Maganer.DB.locker)
            {
                // Despite the method name, this filters GRUPPO on CODICE and returns null when
                // nothing matches.
                return Maganer.DB.context.Table<GRUPPO>().Where(item => item.CODICE == CodiceGruppo).FirstOrDefault();
            }
        }



    }

}
