using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A goods group of which a sales document must hold a row; an empty CODICE_DOCUMENTO applies
    /// to every document code.
    /// </summary>
    public class STDT_GRUPPI_OBBLIGATORI
    {
        public string GRUPPO { get; set; }
        public string CODICE_DOCUMENTO { get; set; }
    }
}
