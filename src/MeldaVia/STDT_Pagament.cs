/*
 * Plain holder of a payment CODICE, its Descrizione and a decimal Spesa.
 */
namespace MeldaVia
{
    public class STDT_Pagament
    {
        public string CODICE { get; set; }
        public string Descrizione { get; set; }
        public decimal Spesa { get; set; }
    }

}
