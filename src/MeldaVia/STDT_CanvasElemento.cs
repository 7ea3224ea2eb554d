/*
 * Plain holder for one row keyed by CodiceCanvas, Gruppo and CodiceArticolo, with price, discount,
 * quantity and two variants.
 */
namespace MeldaVia
{
    public class STDT_CanvasElemento
    {
        public string CodiceCanvas { get; set; }
        public string Gruppo { get; set; }
        public string CodiceArticolo { get; set; }
        public string RigaCanvas { get; set; }
        public string Causale { get; set; }
        public decimal PrezzoUnitario { get; set; }
        public decimal Sconto { get; set; }
        public decimal Quantita { get; set; }
        /// <summary>
        /// Fisso and Univoco are plain ints that default to 0, and nothing here limits their
        /// values.
        /// </summary>
        public int Fisso { get; set; }
        public int Univoco { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }
    }
}
