using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A company the device works for, and its code.
    /// </summary>
    public class STDT_CodiciDitte
    {
        public string CODICE_DITTA { get; set; } = "";
        public string DITTA { get; set; } = "";
    }
}
