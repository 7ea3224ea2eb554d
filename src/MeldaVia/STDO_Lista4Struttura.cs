/*
 * Holds a description paired with a string value.
 */
namespace MeldaVia {

    public class STDO_Lista4Struttura {
        public string Descrizione { get; set; }
        public string Valore { get; set; }
    }
    }
