/*
 * Holds one rule row that links a client, an article, an article group and a document code to five
 * bool flags. The four string codes go through properties that turn null into "", so reads of them
 * never return null. The flags default to false until they are set.
 */
namespace MeldaVia
{
    public class STDT_CauCliGru
    {
        private string _CodiceCliente;
        private string _CodiceArticolo;
        private string _GruppoArticolo;
        /// <summary>
        /// Unlike the other three backing fields, this one is public, so code can write null into
        /// it directly; the CodiceDocumento getter still turns that null into "" on the next read.
        /// </summary>
        public string _CodiceDocumento;

        /// <summary>
        /// When the field is null, the getter writes "" into it, so after one read the backing
        /// field itself holds "".
        /// </summary>
        public string CodiceCliente
        {
            get { if (_CodiceCliente == null) { _CodiceCliente = ""; } return _CodiceCliente; }
            set { if (value == null) { _CodiceCliente = ""; } else { _CodiceCliente = value; } }
        }

        public string CodiceArticolo
        {
            get { if (_CodiceArticolo == null) { _CodiceArticolo = ""; } return _CodiceArticolo; }
            set { if (value == null) { _CodiceArticolo = ""; } else { _CodiceArticolo = value; } }
        }

        public string GruppoArticolo
        {
            get { if (_GruppoArticolo == null) { _GruppoArticolo = ""; } return _GruppoArticolo; }
            set { if (value == null) { _GruppoArticolo = ""; } else { _GruppoArticolo = value; } }
        }

        public string CodiceDocumento
        {
            get { if (_CodiceDocumento == null) { _CodiceDocumento = ""; } return _CodiceDocumento; }
            set { if (value == null) { _CodiceDocumento = ""; } else { _CodiceDocumento = value; } }
        }

        public bool VenditaAbilitata { get; set; }
        public bool ResoAbilitata { get; set; }
        public bool SostituitoAbilitata { get; set; }
        public bool OmaggioConRivalsaAbilitata { get; set; }
        public bool OmaggioSenzaRivalsaAbilitata { get; set; }
    }
}
