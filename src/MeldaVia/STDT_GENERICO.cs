using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A code and its description (tables of the data files shown in pick lists).
    /// </summary>
    public class STDT_GENERICO
    {
        public string CODICE { get; set; } = "";
        public string DESCRIZIONE { get; set; } = "";
    }
}
