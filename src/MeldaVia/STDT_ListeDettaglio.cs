using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A field shown in a detail list of a structure (Struttura, e.g. STDT_Docrig or MAGART): its
    /// property name, label, position, decimals and whether it is shown.
    /// </summary>
    public class STDT_ListeDettaglio
    {
        public string Struttura { get; set; } = "";
        public string CodiceCampo { get; set; } = "";
        public string DescrizioneCampo { get; set; } = "";
        public int Posizione { get; set; }
        public bool Abilitato { get; set; }
        public string Decimali { get; set; } = "";
    }
}
