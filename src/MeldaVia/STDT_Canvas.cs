using System;

namespace MeldaVia
{
    /// <summary>
    /// Promotion header; the customer group reads as "" rather than null, while the other text
    /// fields may stay null.
    /// </summary>
    public class STDT_Canvas
    {
        public string CODICE { get; set; }

        private string _GruppoClienteCanvas;
        public string GruppoClienteCanvas
        {
            get { if (_GruppoClienteCanvas == null) { _GruppoClienteCanvas = ""; } return _GruppoClienteCanvas; }
            set { if (value == null) { _GruppoClienteCanvas = ""; } else { _GruppoClienteCanvas = value; } }
        }
        public string Descrizione { get; set; }
        public decimal Prezzo { get; set; }		// prezzo di riferimento per il sistema a importo
        public decimal Sconto { get; set; }		// sconto di riferimento
        /// <summary>
        /// DateTime defaults to DateTime.MinValue when the stored row leaves it unset.
        /// </summary>
        public DateTime DataInizio { get; set; }	// inizio validità
        public DateTime DataFine { get; set; }	// fine validità
        public decimal MonteOmaggi { get; set; }	// Monte omaggi
        public bool FlagMonteOmaggi { get; set; }	// Flag utilizzo monte omaggi
        /// <summary>
        /// How the canvas is proposed: Configurazioni.TIPOLOGIA_CANVAS_AUTOMATICI by name.
        /// </summary>
        public string TipologiaAutomatica { get; set; }
    }
}
