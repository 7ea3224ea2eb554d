namespace MeldaVia
{
    /// <summary>
    /// Reduced VAT code applied to an article, with its type.
    /// </summary>
    public class STDT_IvaRidotta
    {
        public string CODICE_ARTICOLO { get; set; }
        public string CodiceIVA { get; set; }
        public string Tipo { get; set; }		// Sarà di contenuto: P o D (Positiva o Depositata)
    }
}
