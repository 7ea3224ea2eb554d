/*
 * Plain holder of a PtReferenze string with an article code, two variants and a GruppoMagazzino.
 */
namespace MeldaVia
{
    public class STDT_Referenze
    {
        public string PtReferenze { get; set; }
        public string CodiceArticolo { get; set; }
        public string Variante1 { get; set; }
        public string Variante2 { get; set; }
        public string GruppoMagazzino { get; set; }
    }
}
