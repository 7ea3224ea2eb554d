/*
 * Plain holder of a client code, an int Pag3060 and a payment code.
 */
namespace MeldaVia
{
    public class STDT_PagXArt
    {
        public string CodiceCliente { get; set; }
        public int Pag3060 { get; set; }
        public string CodicePagamento { get; set; }
    }
}
