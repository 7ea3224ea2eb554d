/*
 * Holds an article code with two variant values as plain settable string properties.
 */
namespace MeldaVia {
    class ArticoliVarianti {
        public string CODICE { get; set; }
        public string VARIANTE1 { get; set; }
        public string VARIANTE2 { get; set; }
    }
}
