/*
 * Holds one numbered text line for a client code and Tipo. Descrizione never reads back as null,
 * because null is stored or returned as "".
 */
namespace MeldaVia
{
    public class STDT_Notecli
    {
        public string CodiceCliente { get; set; }
        public string Tipo { get; set; }
        public int Riga { get; set; }

        private string _Descrizione;
        public string Descrizione
        {
            get { if (_Descrizione == null) { _Descrizione = ""; } return _Descrizione; }
            set { if (value == null) { _Descrizione = ""; } else { _Descrizione = value; } }
        }
    }
}
