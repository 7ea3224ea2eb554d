using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A print module or report offered by the server: TIPO "M" module or "R" report, EST the
    /// kinds of file it comes in ("P" pdf, "T" text), its version and layout parameters.
    /// </summary>
    public class STDT_Stampe
    {
        public string CODICE { get; set; } = "";
        public string DESCRIZIONE { get; set; } = "";
        public string TIPO { get; set; } = "";
        public string EST { get; set; } = "";
        public string VERSIONE { get; set; } = "";
        public string PARAMETRI { get; set; } = "";
        public string ARCHIVIO { get; set; } = "";
        public string RAGGRUPPAMENTO { get; set; } = "";
        public string LOGO_INGOMBRO { get; set; } = "";
        public string FOOTER_INGOMBRO { get; set; } = "";
    }
}
