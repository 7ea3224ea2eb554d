/*
 * Plain holder for one record with a CodiceAgente and client data, destination address, logistics
 * and product flags with type codes and descriptions, article data, notes and return details.
 * Every property is a plain auto-property, so unset strings stay null and unset dates stay
 * DateTime.MinValue.
 */
using System;

namespace MeldaVia
{
    public class STDT_Segnalazione
    {
        public string CODICE { get; set; }
        public string CodiceAgente { get; set; }
        public DateTime DataInserimento { get; set; }
        public DateTime DataConsegna { get; set; }
        public string CodCliente { get; set; }
        public string RagioneSociale { get; set; }
        public string IndirizzoDestinazione { get; set; }
        public string LocalitaDestinazione { get; set; }
        public bool SegnalazioneLogistica { get; set; }
        public bool SegnalazioneProdotto { get; set; }
        public string TipoSegnalazioneLogistica { get; set; }
        public string DescTipoSegnalazioneLogistica { get; set; }
        public string TipoSegnalazioneProdotto { get; set; }
        public string DescTipoSegnalazioneProdotto { get; set; }
        public string CodArticolo { get; set; }
        public string DescrizioneArticolo { get; set; }
        public string FamigliaArticolo { get; set; }
        public string Note { get; set; }
        public bool NotaRitiro { get; set; }
        public string UM { get; set; }
        /// <summary>
        /// Qta is a string, not a number, and ConfezioneIntegra, EtichettaOriginale and
        /// ControlloAgente are strings too, so nothing here parses or checks them.
        /// </summary>
        public string Qta { get; set; }
        public DateTime DataScadenza { get; set; }
        public string ConfezioneIntegra { get; set; }
        public string EtichettaOriginale { get; set; }
        public string ControlloAgente { get; set; }
    }
}
