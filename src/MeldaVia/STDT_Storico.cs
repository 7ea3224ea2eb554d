/*
 * Plain holder of one row: document code, number and date, client, GruppoMagazzino, article,
 * quantity, net price and two variants. Nothing is computed here.
 */
using System;

namespace MeldaVia
{
    public class STDT_Storico
    {
        public string CodiceDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataDocumento { get; set; }
        public string CodiceCliente { get; set; }
        public string GruppoMagazzino { get; set; }
        public string CodiceArticolo { get; set; }
        public decimal Quantita { get; set; }
        public decimal PrezzoNetto { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }
    }
}
