/*
 * Holds one numbered RIGA of text. Descrizione reads back as "" rather than null, whether it was
 * never set or was set to null.
 */
namespace MeldaVia
{
    public class STDT_NoteAgente
    {
        public int RIGA { get; set; }

        private string _Descrizione;
        public string Descrizione
        {
            get { if (_Descrizione == null) { _Descrizione = ""; } return _Descrizione; }
            set { if (value == null) { _Descrizione = ""; } else { _Descrizione = value; } }
        }
    }
}
