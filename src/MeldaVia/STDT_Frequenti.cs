/*
 * Holds one row keyed by client and article code, with two variants, a date, a price, three
 * quantities, a QuantitaSconti string, a group code and a note. VARIANTE1, VARIANTE2,
 * QuantitaSconti and Note never return null, because their getters replace null with "" and their
 * setters store "" in place of null.
 */
using System;

namespace MeldaVia
{
    public class STDT_Frequenti
    {
        public string CODICE_CLIENTE { get; set; }
        public string CODICE_ARTICOLO { get; set; }

        private string _VARIANTE1;
        public string VARIANTE1
        {
            get { if (_VARIANTE1 == null) { _VARIANTE1 = ""; } return _VARIANTE1; }
            set { if (value == null) { _VARIANTE1 = ""; } else { _VARIANTE1 = value; } }
        }

        private string _VARIANTE2;
        public string VARIANTE2
        {
            get { if (_VARIANTE2 == null) { _VARIANTE2 = ""; } return _VARIANTE2; }
            set { if (value == null) { _VARIANTE2 = ""; } else { _VARIANTE2 = value; } }
        }

        public DateTime Data { get; set; }
        public decimal Prezzo { get; set; }
        public decimal QuantitaDaProporre { get; set; }
        public decimal QuantitaVenduto { get; set; }
        public decimal QuantitaSostituito { get; set; }

        /// <summary>
        /// _QuantitaSconti is itself a public auto-property that serves as the store. Reading it
        /// directly can therefore still give null until QuantitaSconti has been read or set once.
        /// </summary>
        public string _QuantitaSconti { get; set; }
        public string QuantitaSconti
        {
            get { if (_QuantitaSconti == null) { _QuantitaSconti = ""; } return _QuantitaSconti; }
            set { if (value == null) { _QuantitaSconti = ""; } else { _QuantitaSconti = value; } }
        }

        public string CodiceGruppo { get; set; }                        // Aggiunto per associazione con Sugg_vendita
        /// <summary>
        /// Follows the same pattern as _QuantitaSconti, so it can read null until Note is read or
        /// set.
        /// </summary>
        public string _Note { get; set; }
        public string Note
        {
            get { if (_Note == null) { _Note = ""; } return _Note; }
            set { if (value == null) { _Note = ""; } else { _Note = value; } }
        }
    }
}
