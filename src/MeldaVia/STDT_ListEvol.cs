/*
 * Plain holder of one row with an Id_listconf int, six Pt da/a string pairs, a price, a Sconto
 * kept as a string, quantity fields, a causale and a date window.
 */
using System;

namespace MeldaVia
{
    public class STDT_ListEvol
    {
        public int Id_listconf { get; set; }
        /// <summary>
        /// The Pt*da and Pt*a values are plain strings, and nothing here checks that each da value
        /// comes before its a value.
        /// </summary>
        public string Pt1da { get; set; }
        public string Pt1a { get; set; }
        public string Pt2da { get; set; }
        public string Pt2a { get; set; }
        public string Pt3da { get; set; }
        public string Pt3a { get; set; }
        public string Pt4da { get; set; }
        public string Pt4a { get; set; }
        public string Pt5da { get; set; }
        public string Pt5a { get; set; }
        public string Pt6da { get; set; }
        public string Pt6a { get; set; }
        public decimal Prezzo { get; set; }
        public string Sconto { get; set; }
        public decimal QuantitaMinima { get; set; }
        public decimal QuantitaMultipla { get; set; }
        public string ptCanv_ProCanv { get; set; }
        public decimal QtuantitaCampagna { get; set; }
        public string Causale { get; set; }
        /// <summary>
        /// Unset dates stay DateTime.MinValue, and nothing checks that DataInizio precedes
        /// DataFine.
        /// </summary>
        public DateTime DataInizio { get; set; }
        public DateTime DataFine { get; set; }
    }
}
