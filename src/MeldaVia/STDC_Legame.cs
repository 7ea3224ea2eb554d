/*
 * Plain holder pairing a CODICE_PADRE string with a CODICE_FIGLIO string, with no logic.
 */
namespace MeldaVia
{
    public class STDC_Legame
    {
        public string CODICE_PADRE { get; set; }
        public string CODICE_FIGLIO { get; set; }
    }
}
