/*
 * Holds a code with a full and a short description.
 */
namespace MeldaVia
{
    public class STDO_NOTECON
    {
        public string CODICE { get; set; }
        public string DESCRIZIONE { get; set; }
        public string DESCIZIONE_MINI { get; set; }
    }
}
