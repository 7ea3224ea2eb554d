using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A report printed at the end of the day; personalizzato marks a customer's own module.
    /// </summary>
    public class STDT_ReportFineGiornata
    {
        public string CODICE { get; set; } = "";
        public bool personalizzato { get; set; }
    }
}
