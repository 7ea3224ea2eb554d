using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A note or coin value offered on the deposit slip.
    /// </summary>
    public class STDT_CONFIG_DISTINTA_VERSAMENTO
    {
        public TIPO_TAGLIO TIPO { get; set; }
        public decimal TAGLIO { get; set; }
    }
}
