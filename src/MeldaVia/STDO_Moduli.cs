/*
 * Holds a code and description with three flags: personalizzato, PDF and TXT.
 */
using SQLite;
using Newtonsoft.Json;
namespace MeldaVia
{
    public class STDO_Moduli
    {
        public string CODICE { get; set; }
        public string Descrizione { get; set; }
        public bool personalizzato { get; set; }
        public bool PDF { get; set; }
        public bool TXT { get; set; }


    }
}
