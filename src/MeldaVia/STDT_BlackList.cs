/*
 * Plain holder pairing CODICE_ARTICOLO with a CodiceArticoloSostitutivo string, with no checks.
 */
namespace MeldaVia
{
    public class STDT_BlackList
    {
        public string CODICE_ARTICOLO { get; set; }
        public string CodiceArticoloSostitutivo { get; set; }
    }
}
