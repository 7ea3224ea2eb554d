using System;

namespace MeldaVia
{
    /// <summary>
    /// Due date entry. Clone is a shallow MemberwiseClone, which is enough because all fields are
    /// values or immutable strings.
    /// </summary>
    public class STDT_Scadenze : ICloneable
    {
        public object Clone() { return (this.MemberwiseClone()); }

        /// <summary>
        /// The ID is decimal, not int, as the class declares it.
        /// </summary>
        public decimal ID { get; set; }
        public DateTime DataDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataScadenza { get; set; }
        /// <summary>
        /// Data di scadenza utilizzata per la visualizzazione dei dati sul dispositivo anche se è variato il tipo di pagamento
        /// </summary>
        public DateTime DataScadenzaUp { get; set; }
        public string CodiceCliente { get; set; }
        public decimal ImportoScadenza { get; set; }
        public decimal ImportoFattura { get; set; }
        public string CodiceDocumento { get; set; }
    }
}
