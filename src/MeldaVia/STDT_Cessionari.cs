/*
 * Plain holder linking CODICE_CLIENTE to a CODICE_CESSIONARIO and a CodiceClientePerCessionario
 * string.
 */
namespace MeldaVia
{
    public class STDT_Cessionari
    {
        public string CODICE_CLIENTE { get; set; }					//<Chiave>[Codice_Cliente]</ Chiave >
        public string CODICE_CESSIONARIO { get; set; }
        public string CodiceClientePerCessionario { get; set; }
    }
}
