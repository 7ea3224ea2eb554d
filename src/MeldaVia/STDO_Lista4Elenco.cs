/*
 * Generic selection-list entry: description, key, a check flag starting false, and five free text
 * fields.
 */
namespace MeldaVia {

    public class STDO_Lista4Elenco {
        public string Descrizione { get; set; }
        public string KEY { get; set; }
        public bool check { get; set; } = false;
        public string campo1 { get; set; }
        public string campo2 { get; set; }
        public string campo3 { get; set; }
        public string campo4 { get; set; }
        public string campo5 { get; set; }
    }
}
