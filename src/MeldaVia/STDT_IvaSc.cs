/*
 * Plain holder of a document code, a client code and the strings Da and A.
 */
namespace MeldaVia
{
    public class STDT_IvaSc
    {
        public string CodiceDocumento { get; set; }
        public string CodiceCliente { get; set; }
        public string Da { get; set; }
        public string A { get; set; }
    }
}
