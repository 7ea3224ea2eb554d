/*
 * Plain holder of a CODICE, two text fields and a decimal Prezzo that defaults to 0.
 */
namespace MeldaVia
{
    public class STDC_Nodo
    {
        public string CODICE { get; set; }
        public string Descrizione { get; set; }
        public string Note { get; set; }
        public decimal Prezzo { get; set; }
    }
}
