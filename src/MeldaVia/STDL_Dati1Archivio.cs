using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// One entry of a browsed archive: its heading and its labelled field values.
    /// </summary>
    public class STDL_Dati1Archivio
    {
        public object Campo1LivelloPrincipale { get; set; }
        public List<object> Campi1Livello { get; set; }
    }
}
