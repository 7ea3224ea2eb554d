/*
 * Plain data holder for one row of a collections report: customer address, the collected document,
 * amounts split by cheque, cash and other payment, running totals, balance and commission figures.
 * It has no logic of its own, so each decimal amount and its string "PuntoMigliaia" twin are set
 * separately by whoever fills the row, and nothing here keeps the two in step.
 */
using System;

namespace MeldaVia
{
    public class STDR_IncassiD
    {
        public STDR_IncassiD()
        {
        }

        public string RagioneSociale { get; set; }
        public string Indirizzo { get; set; }
        public string Localita { get; set; }
        public string Cap { get; set; }
        public string Provincia { get; set; }
        public long ID { get; set; }
        /// <summary>
        /// Unset DateTime properties hold DateTime.MinValue and unset decimals hold 0, so a row
        /// that was never filled looks the same as one with zero amounts.
        /// </summary>
        public DateTime DataDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal TotaleDocumento { get; set; }
        public DateTime DataIncasso { get; set; }
        public string CodiceCliente { get; set; }
        public decimal ImportoIncasso { get; set; }
        public string ImportoIncassoPuntoMigliaia { get; set; }
        public string CodiceDocumento { get; set; }
        public string Descrizione { get; set; }
        public decimal ProgressivoIncasso { get; set; }
        /// <summary>
        /// Assegno is an int, not a bool; the values it takes are decided by the code that fills
        /// the row.
        /// </summary>
        public int Assegno { get; set; }
        public string NumeroAssegno { get; set; }
        public decimal ImportoAssegno { get; set; }
        public string ImportoAssegnoPuntoMigliaia { get; set; }
        public DateTime DataValutaAssegno { get; set; }
        public int RaggruppamentoIDIncasso { get; set; }
        public decimal ImportoAltroPagamento { get; set; }
        public string ImportoAltroPagamentoPuntoMigliaia { get; set; }
        public decimal SumIncassi { get; set; }
        public string SumIncassiPuntoMigliaia { get; set; }
        public decimal SumAssegni { get; set; }
        public decimal SumContanti { get; set; }
        public decimal SumAltroPagamento { get; set; }
        public string AssegnoContanti { get; set; }
        public string TipoPagamento { get; set; }
        public string Legenda { get; set; }
        public string RecCredIncSuDocEmesso { get; set; }
        public decimal SumRecuperoCrediti { get; set; }
        public decimal SumIncassoSuDocEmessi { get; set; }
        public decimal SaldoAttuale { get; set; }
        public string EtichettaSaldoAttuale { get; set; }
        public decimal ImportoCommissioni { get; set; }
        public decimal PercentualeCommissione { get; set; }
        public decimal ImportoFissoCommissione { get; set; }
        public decimal SumIncassiCommissioni { get; set; }
    }
}
