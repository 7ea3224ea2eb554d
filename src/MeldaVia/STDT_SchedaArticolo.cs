/*
 * Holds one numbered RIGA of Descrizione text for an article code and variant pair. Variante1 and
 * Variante2 never read back null, because null is stored or returned as "", while Descrizione can
 * read back null.
 */
namespace MeldaVia
{
    public class STDT_SchedaArticolo
    {
        public string CODICE_ARTICOLO { get; set; }
        public int RIGA { get; set; }
        public string Descrizione { get; set; }

        private string _Variante1;
        public string Variante1
        {
            get { if (_Variante1 == null) { _Variante1 = ""; } return _Variante1; }
            set { if (value == null) { _Variante1 = ""; } else { _Variante1 = value; } }
        }

        private string _Variante2;
        public string Variante2
        {
            get { if (_Variante2 == null) { _Variante2 = ""; } return _Variante2; }
            set { if (value == null) { _Variante2 = ""; } else { _Variante2 = value; } }
        }
    }
}
