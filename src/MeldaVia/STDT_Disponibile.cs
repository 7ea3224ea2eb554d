using System;

namespace MeldaVia
{
    /// <summary>
    /// Incoming availability for an article, by delivery date, variant and lot.
    /// </summary>
    public class STDT_Disponibile
    {
        public string CodiceArticolo { get; set; }
        public string Tipo { get; set; }			//Ordine d'acquisto (OA), ordine di produzione (OP), Reso (RS)
        public DateTime DataConsegna { get; set; }
        public decimal Quantita { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }
        public string Lotto { get; set; }
    }
}
