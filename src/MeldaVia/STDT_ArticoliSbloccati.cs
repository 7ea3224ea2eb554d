/*
 * Pairs a client code with an article code. CODICE_CLIENTE reads back as "" instead of null,
 * whether it was never set or was set to null.
 */
namespace MeldaVia
{
    public class STDT_ArticoliSbloccati
    {
        private string _CODICE_CLIENTE;
        public string CODICE_CLIENTE
        {
            get { if (_CODICE_CLIENTE == null) { _CODICE_CLIENTE = ""; } return _CODICE_CLIENTE; }
            set { if (value == null) { _CODICE_CLIENTE = ""; } else { _CODICE_CLIENTE = value; } }
        }
        public string CODICE_ARTICOLO { get; set; }
    }
}
