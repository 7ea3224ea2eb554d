/*
 * Plain holder for one row filed under a NumeroDistinta, with invoice number and date, incasso
 * date, amount and progressive, document type, description and assegno fields.
 */
using System;

namespace MeldaVia
{
    public class STDT_DistintaVersamento
    {
        public int NumeroDistinta { get; set; }
        public DateTime DataFattura { get; set; }
        public string NumeroFattura { get; set; }
        public DateTime DataIncasso { get; set; }
        public string Codicecf { get; set; }
        public decimal ImportoIncassato { get; set; }
        public string TipoDocumento { get; set; }
        public string Descrizione { get; set; }
        public decimal ProgressivoIncasso { get; set; }
        /// <summary>
        /// CheckAssegno is an int, not a bool, and defaults to 0. Unset DateTime fields stay
        /// DateTime.MinValue.
        /// </summary>
        public int CheckAssegno { get; set; }
        public string NumeroAssegno { get; set; }
        public decimal ImportoAssegno { get; set; }
        public DateTime DataValuta { get; set; }
    }
}
