/*
 * Holds one row for a client and article, with quantity, a discount string, a unit price and many
 * optional attributes. Every string except CodiceCliente, CodiceArticolo and Sconti goes through a
 * property that turns null into a default, so those reads never give null. The default is "" for
 * most of them and "V" for Causale. The bool flags default to false and data_ultima_copia_righe
 * defaults to DateTime.MinValue; nothing here links or validates these values against each other.
 */
using System;

namespace MeldaVia
{
    public class STDT_Predocumento
    {
        public string CodiceCliente { get; set; }
        public string CodiceArticolo { get; set; }
        public decimal Quantita { get; set; }
        /// <summary>
        /// Sconti is a plain auto-property, so unlike the wrapped strings it can read back null.
        /// </summary>
        public string Sconti { get; set; }
        public decimal PrezzoUnitario { get; set; }

        /// <summary>
        /// When the field is null, the getter writes the default into it, so after one read the
        /// backing field itself holds the default.
        /// </summary>
        private string _Lotto;
        public string Lotto
        {
            get { if (_Lotto == null) _Lotto = ""; return _Lotto; }
            set { if (value == null) _Lotto = ""; else _Lotto = value; }
        }

        private string _Variante1;
        public string Variante1
        {
            get { if (_Variante1 == null) _Variante1 = ""; return _Variante1; }
            set { if (value == null) _Variante1 = ""; else _Variante1 = value; }
        }

        private string _Variante2;
        public string Variante2
        {
            get { if (_Variante2 == null) _Variante2 = ""; return _Variante2; }
            set { if (value == null) _Variante2 = ""; else _Variante2 = value; }
        }

        private string _Barcode;
        public string Barcode
        {
            get { if (_Barcode == null) _Barcode = ""; return _Barcode; }
            set { if (value == null) _Barcode = ""; else _Barcode = value; }
        }

        /// <summary>
        /// Causale defaults to "V", not "": a new row, or one whose Causale was set to null, reads
        /// back "V". Setting it to "" keeps "", because only null is replaced.
        /// </summary>
        private string _Causale;
        public string Causale
        {
            get { if (_Causale == null) _Causale = "V"; return _Causale; }
            set { if (value == null) _Causale = "V"; else _Causale = value; }
        }
        /// <summary>
        /// The bool and DateTime properties from here down are plain wrappers over their fields,
        /// with no default mapping.
        /// </summary>
        private bool _sconto_natura;
        public bool sconto_natura
        {
            get { return _sconto_natura; }
            set { _sconto_natura = value; }
        }
        private bool _materiale_promo_pubblicitario;
        public bool materiale_promo_pubblicitario
        {
            get { return _materiale_promo_pubblicitario; }
            set { _materiale_promo_pubblicitario = value; }
        }

        private string _NoteRiga;
        public string NoteRiga
        {
            get { if (_NoteRiga == null) _NoteRiga = ""; return _NoteRiga; }
            set { if (value == null) _NoteRiga = ""; else _NoteRiga = value; }
        }

        private bool _disabilita_modifica;
        public bool disabilita_modifica
        {
            get { return _disabilita_modifica; }
            set { _disabilita_modifica = value; }
        }

        private string _ClasseRaggruppamento;
        public string ClasseRaggruppamento
        {
            get { if (_ClasseRaggruppamento == null) _ClasseRaggruppamento = ""; return _ClasseRaggruppamento; }
            set { if (value == null) _ClasseRaggruppamento = ""; else _ClasseRaggruppamento = value; }
        }
        private bool _dispositivo;
        public bool dispositivo
        {
            get { return _dispositivo; }
            set { _dispositivo = value; }
        }

        private DateTime _data_ultima_copia_righe;
        public DateTime data_ultima_copia_righe
        {
            get { return _data_ultima_copia_righe; }
            set { _data_ultima_copia_righe = value; }
        }

        private bool _picking;
        public bool picking
        {
            get { return _picking; }
            set { _picking = value; }
        }

        private string _NoteTesta;
        public string NoteTesta
        {
            get { if (_NoteTesta == null) _NoteTesta = ""; return _NoteTesta; }
            set { if (value == null) _NoteTesta = ""; else _NoteTesta = value; }
        }
    }
}
