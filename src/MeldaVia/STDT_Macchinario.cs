/*
 * Plain holder of a client code, a CodiceMacchinario and its Descrizione.
 */
namespace MeldaVia
{
    public class STDT_Macchinario
    {
        public string CodiceCliente { get; set; }
        public string CodiceMacchinario { get; set; }
        public string Descrizione { get; set; }
    }
}
