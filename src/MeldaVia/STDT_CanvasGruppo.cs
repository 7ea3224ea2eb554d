/*
 * Holds CodiceCanvas, Gruppo, an element count and ImportoMinimo/ImportoMassimo; nothing checks
 * the minimum against the maximum.
 */
namespace MeldaVia
{
    public class STDT_CanvasGruppo
    {
        public string CodiceCanvas { get; set; }
        public string Gruppo { get; set; }
        public int NumeroElementi { get; set; }
        public decimal ImportoMinimo { get; set; }
        public decimal ImportoMassimo { get; set; }
    }
}
