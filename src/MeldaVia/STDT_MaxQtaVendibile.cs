/*
 * Plain holder of document, client and article codes, with QtaMax and QtaIniziale decimals that
 * both default to 0.
 */
namespace MeldaVia
{
    public class STDT_MaxQtaVendibile
    {
        public string CodiceDocumento { get; set; }
        public string CodiceCliente { get; set; }
        public string CodiceArticolo { get; set; }
        public decimal QtaMax { get; set; }
        public decimal QtaIniziale { get; set; }
    }
}
