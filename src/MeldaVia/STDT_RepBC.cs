/*
 * Holds a KEY with Valore and DatoModificato strings. Only Classe maps null to "", on both read
 * and write.
 */
namespace MeldaVia
{
    public class STDT_RepBC
    {
        public string KEY { get; set; }
        public string Valore { get; set; }
        public string DatoModificato { get; set; }

        private string _Classe;
        public string Classe { get { if (_Classe == null) { _Classe = ""; } return _Classe; } set { if (value != null) { _Classe = value; } else { _Classe = ""; } } }

    }
}
