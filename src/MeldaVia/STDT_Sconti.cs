/*
 * Plain holder of document, client and article codes with a decimal ScontoImporto and a bool
 * Modalita.
 */
namespace MeldaVia
{
    public class STDT_Sconti
    {
        public string CodiceDocumento { get; set; }
        public string CODICE_CLIENTE { get; set; }
        public string CODICE_ARTICOLO { get; set; }
        public decimal ScontoImporto { get; set; }
        public bool Modalita { get; set; }
    }
}
