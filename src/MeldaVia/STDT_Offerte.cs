/*
 * Plain holder of an article code, a price, a DataInizio/DataFine window, a note and two variants,
 * with no range checks.
 */
using System;

namespace MeldaVia
{
    public class STDT_Offerte
    {
        public string CodiceArticolo { get; set; }
        public decimal Prezzo { get; set; }
        public DateTime DataInizio { get; set; }
        public DateTime DataFine { get; set; }
        public string Note { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }
    }
}
