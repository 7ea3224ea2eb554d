using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A printer model and the codes sent before and after each print.
    /// </summary>
    public class STDT_Stampanti
    {
        public string CODICE { get; set; } = "";
        public string descrizione { get; set; } = "";
        public string init_code { get; set; } = "";
        public string final_code { get; set; } = "";
    }
}
