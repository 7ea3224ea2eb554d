using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A row reason (sale, gift, return...) with its description.
    /// </summary>
    public class STDT_Causali
    {
        public string Codice { get; set; } = "";
        public string Descrizione { get; set; } = "";
    }
}
