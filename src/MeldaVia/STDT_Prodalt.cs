/*
 * Holds a CodiceArticoloAlternativo for a client and article pair, with Omaggiabile and
 * TipoOmaggio as strings and two variants. Only DescrizioneArticolo maps null to ""; the other
 * strings can read back null.
 */
namespace MeldaVia
{
    public class STDT_Prodalt
    {
        public string CodiceCliente { get; set; }
        public string CodiceArticolo { get; set; }
        public string CodiceArticoloAlternativo { get; set; }
        public string Omaggiabile { get; set; }
        public string TipoOmaggio { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }

        private string _DescrizioneArticolo;
        public string DescrizioneArticolo
        {
            get { if (_DescrizioneArticolo == null) { _DescrizioneArticolo = ""; } return _DescrizioneArticolo; }
            set { if (value == null) { _DescrizioneArticolo = ""; } else { _DescrizioneArticolo = value; } }
        }
    }
}
