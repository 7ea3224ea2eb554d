/*
 * Plain holder pairing a CODICE string with a DESCRIZIONE string, with no logic.
 */
namespace MeldaVia
{
    public class STDT_DescOmaggi
    {
        public string CODICE { get; set; }
        public string DESCRIZIONE { get; set; }
    }
}
