/*
 * Plain data holder for a report: three decimal amounts and one string, with no logic or
 * validation.
 */
namespace MeldaVia
{
    public class STDR_DistintaVersamentoTagliDettagliataP
    {
        public decimal TotaleDistinta { get; set; }
        public string TotaleDistintaString { get; set; }
        public decimal TotaleIncassi { get; set; }
        public decimal Differenza { get; set; }
    }
}
