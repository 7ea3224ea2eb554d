/*
 * Plain holder linking a payment code to an article code, a Modalita string and an int Rate.
 */
namespace MeldaVia
{
    public class STDT_PagSpese
    {
        public string CodicePagamento { get; set; }
        public string CodiceArticolo { get; set; }
        public string Modalita { get; set; }
        public int Rate { get; set; }
    }
}
