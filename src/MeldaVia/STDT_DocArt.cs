/*
 * Plain holder pairing a CodiceArticolo with a CodiceDocumento, with no logic.
 */
namespace MeldaVia
{
    public class STDT_DocArt
    {
        public string CodiceArticolo { get; set; }
        public string CodiceDocumento { get; set; }
    }
}
