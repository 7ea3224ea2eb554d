using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// Getter of the setting PublicData's transmission list reads in its one-argument form.
    /// </summary>
    public partial class Configurazioni
    {
        public static bool getTrasmissioneStampeResult(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kTrasmissioneStampeResult);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }
    }
}
