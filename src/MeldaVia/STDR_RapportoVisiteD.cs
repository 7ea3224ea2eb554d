/*
 * Holds one description and value pair, both kept as text.
 */
namespace MeldaVia
{
    public class STDR_RapportoVisiteD
    {
        public string Descrizione { get; set; }
        public string Valore { get; set; }

    }
}
