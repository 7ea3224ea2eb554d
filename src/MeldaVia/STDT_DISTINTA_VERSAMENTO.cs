using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// One line of a deposit slip: how many notes or coins (TIPO) of one value (TAGLIO).
    /// </summary>
    public class STDT_DISTINTA_VERSAMENTO
    {
        public TIPO_TAGLIO TIPO { get; set; }
        public decimal TAGLIO { get; set; }
        public int qta { get; set; }
    }
}
