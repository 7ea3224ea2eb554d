using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// One line of a document's VAT summary: the rows of one VAT code and gift kind.
    /// </summary>
    public class STDT_DocIVA
    {
        public string CodiceIVA { get; set; }
        public string DescrizioneIVA { get; set; }
        public decimal Aliquota { get; set; }
        public int OmaggioMerce { get; set; }
        public int OmaggioIva { get; set; }
        public decimal Imponibile { get; set; }
        public decimal Imposta { get; set; }
        public decimal ImponibileOmaggiRSM { get; set; }
        public decimal ImpostaOmaggiRSM { get; set; }
    }
}
