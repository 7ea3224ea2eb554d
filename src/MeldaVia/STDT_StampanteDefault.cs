using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// The Bluetooth printer in use, its model and print settings.
    /// </summary>
    public class STDT_StampanteDefault
    {
        public string NAME { get; set; } = "";
        public string ADDRESS { get; set; } = "";
        public TipoStampante tipo { get; set; }
        public int Speed { get; set; }
        public int ShiftChar { get; set; }
        public int RigheVuoteTesta { get; set; }
        public int RigheVuotePiede { get; set; }
        public string CodiceStampante { get; set; } = "";
        public int PausaCopia { get; set; }
    }
}
