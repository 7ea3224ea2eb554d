/*
 * Plain holder of a CLASSE and a Tipo with the decimals FinoA and Sconto.
 */
namespace MeldaVia
{
    public class STDT_RiassegnaSconti
    {
        public string CLASSE { get; set; }
        public string Tipo { get; set; }
        public decimal FinoA { get; set; }
        public decimal Sconto { get; set; }
    }
}
