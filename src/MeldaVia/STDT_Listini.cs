/*
 * Plain holder of one row with document, article, client and group codes, a decimal Prezzo, a
 * Sconto string, a date window, two variants and an int Generato.
 */
using System;

namespace MeldaVia
{
    public class STDT_Listini
    {
        public string CodiceDocumento { get; set; }
        public string CodiceArticolo { get; set; }
        public string CodiceCliente { get; set; }
        public string GruppoMagazzino { get; set; }
        public string GruppoCliente { get; set; }
        public decimal Prezzo { get; set; }
        public string Sconto { get; set; }
        public DateTime DataInizio { get; set; }
        public DateTime DataFine { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }
        public int Generato { get; set; }
    }
}
