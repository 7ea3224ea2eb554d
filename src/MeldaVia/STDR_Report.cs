/*
 * Header data for a report: company, vehicle, customer and address fields, a date range and a
 * warehouse group.
 */
using System;

namespace MeldaVia
{
    public class STDR_Report
    {
        /// <summary>
        /// Recomputed on each read, so two reads can differ, and it cannot be set.
        /// </summary>
        public DateTime DataReport { get { return DateTime.Now; } }
        public string CodiceAgente { get; set; }
        public string NomeDitta { get; set; }
        public string Targa { get; set; }
        public string Titolo { get; set; }
        public string Intestazione { get; set; }
        public string Descrizione { get; set; }
        public string Indirizzo { get; set; }
        public string Localita { get; set; }
        public string Cap { get; set; }
        public string Provincia { get; set; }
        public string PartitaIva { get; set; }
        public string CodiceFiscale { get; set; }
        public string CodiceCliente { get; set; }

        /// <summary>
        /// Both range bounds are kept as plain strings, not parsed dates.
        /// </summary>
        public string DataDa { get; set; }
        public string DataA { get; set; }

        public string GruppoMagazzino { get; set; }
    }
}
