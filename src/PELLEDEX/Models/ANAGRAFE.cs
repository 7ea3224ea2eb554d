/*
 * Defines one row of a sqlite-net table named after the class, keyed by CODICE (up to 8
 * characters), where each public property becomes a column whose size and nullability come from
 * MaxLength and NotNull. Every string property except CODICE keeps a private backing member and
 * sends both its getter and its setter through DataConversion.ToDefaultValue with one fixed
 * fallback. That fallback is mostly the empty string, but "EUR", "S" or "1111111" for a few.
 * Numeric, boolean and date properties are plain auto-properties with no fallback. The last
 * property holds a nested object that the table skips but XML serialization writes as the
 * CAMPIPERSONALIZZATI element.
 */
using SQLite;
using System;
using static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML;

namespace PELLEDEX.Models
{
    /// <summary>
    /// The class declares no constructor, so it keeps the implicit parameterless one that
    /// sqlite-net and XmlSerializer both need to create instances. Any constructor added with
    /// parameters must come with an explicit parameterless one.
    /// </summary>
    public class ANAGRAFE
    {
        /// <summary>
        /// This is the only string with no fallback wrapper, so it is null until assigned. As
        /// primary key it must be set and unique before an insert, and sqlite-net updates and
        /// deletes find the row by it. Its 8-character limit matches CODICE_CLIENTE in
        /// ANAGRAFE_CAMPI_PERSONALIZZATI.
        /// </summary>
        [PrimaryKey, MaxLength(8)]
        public string CODICE { get; set; }

        /// <summary>
        /// Backing fields like this start null on a new instance. The getter passes the field to
        /// the same fallback call as the setter, so a never-assigned field and one assigned null
        /// get identical handling on read. A new property in this pattern needs the same literal in
        /// both accessors.
        /// </summary>
        private string _Descrizione;
        /// <summary>
        /// sqlite-net uses MaxLength and NotNull when it creates the table. The setter does not cut
        /// values to 255 characters, so any length check belongs to the caller. Under NotNull, a
        /// null handed to an insert makes it fail.
        /// </summary>
        [MaxLength(255), NotNull]
        public string Descrizione
        {
            get => DataConversion.ToDefaultValue(_Descrizione, "");
            set => _Descrizione = DataConversion.ToDefaultValue(value, "");
        }

        private string _PartitaIVA;
        [MaxLength(17), NotNull]
        public string PartitaIVA
        {
            get => DataConversion.ToDefaultValue(_PartitaIVA, "");
            set => _PartitaIVA = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// This allows 30 characters, well above PartitaIVA's 17, and neither setter checks format
        /// or length.
        /// </summary>
        private string _CodiceFiscale;
        [MaxLength(30), NotNull]
        public string CodiceFiscale
        {
            get => DataConversion.ToDefaultValue(_CodiceFiscale, "");
            set => _CodiceFiscale = DataConversion.ToDefaultValue(value, "");
        }

        private string _Indirizzo;
        [MaxLength(100), NotNull]
        public string Indirizzo
        {
            get => DataConversion.ToDefaultValue(_Indirizzo, "");
            set => _Indirizzo = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// Kept as text, so a value such as "00100" keeps its leading zeros, which an integer
        /// column would reduce to 100.
        /// </summary>
        private string _Cap;
        [MaxLength(10), NotNull]
        public string Cap
        {
            get => DataConversion.ToDefaultValue(_Cap, "");
            set => _Cap = DataConversion.ToDefaultValue(value, "");
        }

        private string _Localita;
        [MaxLength(100), NotNull]
        public string Localita
        {
            get => DataConversion.ToDefaultValue(_Localita, "");
            set => _Localita = DataConversion.ToDefaultValue(value, "");
        }

        private string _Provincia;
        [MaxLength(5), NotNull]
        public string Provincia
        {
            get => DataConversion.ToDefaultValue(_Provincia, "");
            set => _Provincia = DataConversion.ToDefaultValue(value, "");
        }

        private string _Zona;
        [MaxLength(5), NotNull]
        public string Zona
        {
            get => DataConversion.ToDefaultValue(_Zona, "");
            set => _Zona = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// Unlike its neighbours, this backing member is a private auto-property rather than a
        /// field. The MaxLength and NotNull on the next line attach to the public Pagamento, not to
        /// it, and only the public property becomes a column.
        /// </summary>
        private string _Pagamento { get; set; }
        [MaxLength(10), NotNull]
        public string Pagamento
        {
            get => DataConversion.ToDefaultValue(_Pagamento, "");
            set => _Pagamento = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// Sconto1 to Sconto3 are text of up to 20 characters, not numbers. Nothing here parses or
        /// checks them, so code that computes with them must convert each one itself.
        /// </summary>
        private string _Sconto1;
        [MaxLength(20), NotNull]
        public string Sconto1
        {
            get => DataConversion.ToDefaultValue(_Sconto1, "");
            set => _Sconto1 = DataConversion.ToDefaultValue(value, "");
        }

        private string _Sconto2;
        [MaxLength(20), NotNull]
        public string Sconto2
        {
            get => DataConversion.ToDefaultValue(_Sconto2, "");
            set => _Sconto2 = DataConversion.ToDefaultValue(value, "");
        }

        private string _Sconto3;
        [MaxLength(20), NotNull]
        public string Sconto3
        {
            get => DataConversion.ToDefaultValue(_Sconto3, "");
            set => _Sconto3 = DataConversion.ToDefaultValue(value, "");
        }

        private string _CodiceEsenzione;
        [MaxLength(10), NotNull]
        public string CodiceEsenzione
        {
            get => DataConversion.ToDefaultValue(_CodiceEsenzione, "");
            set => _CodiceEsenzione = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// CodiceListino is limited to 5 characters, while Pt1CL_LIST to Pt7CL_LIST below allow 20.
        /// The class ties none of these values to each other.
        /// </summary>
        private string _CodiceListino;
        [MaxLength(5), NotNull]
        public string CodiceListino
        {
            get => DataConversion.ToDefaultValue(_CodiceListino, "");
            set => _CodiceListino = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// This falls back to "EUR" instead of the empty string. The getter and setter must keep
        /// the same literal, or a never-assigned value and one set to null would pass through
        /// different fallbacks.
        /// </summary>
        private string _Valuta;
        [MaxLength(10), NotNull]
        public string Valuta
        {
            get => DataConversion.ToDefaultValue(_Valuta, "EUR");
            set => _Valuta = DataConversion.ToDefaultValue(value, "EUR");
        }

        private string _GruppoListino;
        [MaxLength(5), NotNull]
        public string GruppoListino
        {
            get => DataConversion.ToDefaultValue(_GruppoListino, "");
            set => _GruppoListino = DataConversion.ToDefaultValue(value, "");
        }

        private string _StatoCF;
        [MaxLength(1), NotNull]
        public string StatoCF
        {
            get => DataConversion.ToDefaultValue(_StatoCF, "");
            set => _StatoCF = DataConversion.ToDefaultValue(value, "");
        }

        private string _CodiceAgente;
        [MaxLength(20), NotNull]
        public string CodiceAgente
        {
            get => DataConversion.ToDefaultValue(_CodiceAgente, "");
            set => _CodiceAgente = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// This is also a private auto-property instead of a field and behaves the same way. The
        /// attributes on the next line belong to Telefono.
        /// </summary>
        private string _Telefono { get; set; }
        [MaxLength(20), NotNull]
        public string Telefono
        {
            get => DataConversion.ToDefaultValue(_Telefono, "");
            set => _Telefono = DataConversion.ToDefaultValue(value, "");
        }

        private string _Email;
        [MaxLength(100), NotNull]
        public string Email
        {
            get => DataConversion.ToDefaultValue(_Email, "");
            set => _Email = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// DefaultValue assigns nothing; XmlSerializer uses it only to omit the element when the
        /// value equals "1111111". The accessors pass the same seven characters to the fallback
        /// call themselves, so all three literals must match. When the element is omitted,
        /// deserialization never calls the setter, and the getter's fallback call with "1111111"
        /// applies on read. Seven characters exactly fill MaxLength(7), so a longer fallback would
        /// exceed the declared column size.
        /// </summary>
        private string _Giro;
        [MaxLength(7), NotNull]
        [System.ComponentModel.DefaultValue("1111111")]
        public string Giro
        {
            get => DataConversion.ToDefaultValue(_Giro, "1111111");
            set => _Giro = DataConversion.ToDefaultValue(value, "1111111");
        }

        /// <summary>
        /// This is a plain int that reads 0 on a new instance. With no fallback wrapper, 0 cannot
        /// be told apart from a value never set.
        /// </summary>
        public int Sequenza { get; set; }

        private string _DocumentoAbituale;
        [MaxLength(50), NotNull]
        public string DocumentoAbituale
        {
            get => DataConversion.ToDefaultValue(_DocumentoAbituale, "");
            set => _DocumentoAbituale = DataConversion.ToDefaultValue(value, "");
        }

        private string _TipoValorizzazioneDDT;
        [MaxLength(1), NotNull]
        public string TipoValorizzazioneDDT
        {
            get => DataConversion.ToDefaultValue(_TipoValorizzazioneDDT, "");
            set => _TipoValorizzazioneDDT = DataConversion.ToDefaultValue(value, "");
        }

        private string _GestioneCessionario;
        [MaxLength(1), NotNull]
        public string GestioneCessionario
        {
            get => DataConversion.ToDefaultValue(_GestioneCessionario, "");
            set => _GestioneCessionario = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// ModificaPrezziAbilitata and ModificaScontiAbilitata fall back to "S", a one-character
        /// value that fits MaxLength(1). ModificaScontoImportoAbilitata at the end of the class
        /// uses the same fallback.
        /// </summary>
        private string _ModificaPrezziAbilitata;
        [MaxLength(1), NotNull]
        public string ModificaPrezziAbilitata
        {
            get => DataConversion.ToDefaultValue(_ModificaPrezziAbilitata, "S");
            set => _ModificaPrezziAbilitata = DataConversion.ToDefaultValue(value, "S");
        }

        private string _ModificaScontiAbilitata;
        [MaxLength(1), NotNull]
        public string ModificaScontiAbilitata
        {
            get => DataConversion.ToDefaultValue(_ModificaScontiAbilitata, "S");
            set => _ModificaScontiAbilitata = DataConversion.ToDefaultValue(value, "S");
        }

        private string _StampaPezzi;
        [MaxLength(1), NotNull]
        public string StampaPezzi
        {
            get => DataConversion.ToDefaultValue(_StampaPezzi, "");
            set => _StampaPezzi = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// The backing field is spelled _ptREFERENZE while the property is PtReferenze. sqlite-net
        /// maps public properties, so the column is named PtReferenze and the field name does not
        /// matter to the table.
        /// </summary>
        private string _ptREFERENZE;
        [MaxLength(20), NotNull]
        public string PtReferenze
        {
            get => DataConversion.ToDefaultValue(_ptREFERENZE, "");
            set => _ptREFERENZE = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// Pt1CL_LIST to Pt3CL_LIST carry no NotNull, so their columns accept NULL, whereas
        /// Pt4CL_LIST to Pt7CL_LIST are created NOT NULL. The accessors treat all seven the same
        /// way.
        /// </summary>
        private string _pt1CL_LIST;
        [MaxLength(20)]
        public string Pt1CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt1CL_LIST, "");
            set => _pt1CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        private string _pt2CL_LIST;
        [MaxLength(20)]
        public string Pt2CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt2CL_LIST, "");
            set => _pt2CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        private string _pt3CL_LIST;
        [MaxLength(20)]
        public string Pt3CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt3CL_LIST, "");
            set => _pt3CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        private string _pt4CL_LIST;
        [MaxLength(20), NotNull]
        public string Pt4CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt4CL_LIST, "");
            set => _pt4CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        private string _pt5CL_LIST;
        [MaxLength(20), NotNull]
        public string Pt5CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt5CL_LIST, "");
            set => _pt5CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        private string _pt6CL_LIST;
        [MaxLength(20), NotNull]
        public string Pt6CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt6CL_LIST, "");
            set => _pt6CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        private string _pt7CL_LIST;
        [MaxLength(20), NotNull]
        public string Pt7CL_LIST
        {
            get => DataConversion.ToDefaultValue(_pt7CL_LIST, "");
            set => _pt7CL_LIST = DataConversion.ToDefaultValue(value, "");
        }

        public int TipoOmaggio { get; set; }

        private string _CodiceAlias;
        [MaxLength(8), NotNull]
        public string CodiceAlias
        {
            get => DataConversion.ToDefaultValue(_CodiceAlias, "");
            set => _CodiceAlias = DataConversion.ToDefaultValue(value, "");
        }

        public decimal MonteOmaggio { get; set; }

        /// <summary>
        /// ImportoFidoMassimo and the limits after it are plain value properties, and a new
        /// instance reads 0 for each. Code testing these limits therefore sees 0 both for an
        /// explicit zero and for a value never loaded.
        /// </summary>
        public decimal ImportoFidoMassimo { get; set; }

        public int NumeroMassimoPartiteAperte { get; set; }

        public int NumeroMassimoGiorniScoperto { get; set; }

        public int NumeroMassimoGSNonIncasso { get; set; }

        /// <summary>
        /// This is held as an int rather than a bool, so any integer can be stored; the class does
        /// not restrict it to 0 or 1.
        /// </summary>
        public int NonControllaFidoSeIncasso { get; set; }

        private string _GruppoClienteCanvas;
        [MaxLength(20), NotNull]
        public string GruppoClienteCanvas
        {
            get => DataConversion.ToDefaultValue(_GruppoClienteCanvas, "");
            set => _GruppoClienteCanvas = DataConversion.ToDefaultValue(value, "");
        }

        public decimal MarginalitaMinima { get; set; }

        public int GGRitardoPagamenti { get; set; }

        /// <summary>
        /// A DateTime that is never assigned reads as DateTime.MinValue, and with no fallback
        /// wrapper that value reaches the table unchanged.
        /// </summary>
        public DateTime Data { get; set; }

        /// <summary>
        /// Code and description pairs, such as TipoFigura with DescTipoFigura, are stored side by
        /// side as separate columns. Nothing here keeps a description in step when its code
        /// changes.
        /// </summary>
        private string _TipoFigura;
        [MaxLength(1)]
        public string TipoFigura
        {
            get => DataConversion.ToDefaultValue(_TipoFigura, "");
            set => _TipoFigura = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescTipoFigura;
        [MaxLength(50)]
        public string DescTipoFigura
        {
            get => DataConversion.ToDefaultValue(_DescTipoFigura, "");
            set => _DescTipoFigura = DataConversion.ToDefaultValue(value, "");
        }

        private string _Fax;
        [MaxLength(20)]
        public string Fax
        {
            get => DataConversion.ToDefaultValue(_Fax, "");
            set => _Fax = DataConversion.ToDefaultValue(value, "");
        }

        private string _SitoInternet;
        [MaxLength(100)]
        public string SitoInternet
        {
            get => DataConversion.ToDefaultValue(_SitoInternet, "");
            set => _SitoInternet = DataConversion.ToDefaultValue(value, "");
        }

        private string _CciaaRea;
        [MaxLength(50)]
        public string CciaaRea
        {
            get => DataConversion.ToDefaultValue(_CciaaRea, "");
            set => _CciaaRea = DataConversion.ToDefaultValue(value, "");
        }

        private string _Pec;
        [MaxLength(100)]
        public string Pec
        {
            get => DataConversion.ToDefaultValue(_Pec, "");
            set => _Pec = DataConversion.ToDefaultValue(value, "");
        }

        public decimal FatturatoMensilePrevisto { get; set; }

        private string _ModalitaFatturazione;
        [MaxLength(10)]
        public string ModalitaFatturazione
        {
            get => DataConversion.ToDefaultValue(_ModalitaFatturazione, "");
            set => _ModalitaFatturazione = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescModalitaFatturazione;
        [MaxLength(50)]
        public string DescModalitaFatturazione
        {
            get => DataConversion.ToDefaultValue(_DescModalitaFatturazione, "");
            set => _DescModalitaFatturazione = DataConversion.ToDefaultValue(value, "");
        }

        private string _CondizioniPagamentoDeperibili;
        [MaxLength(20)]
        public string CondizioniPagamentoDeperibili
        {
            get => DataConversion.ToDefaultValue(_CondizioniPagamentoDeperibili, "");
            set => _CondizioniPagamentoDeperibili = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescCondizioniPagamentoDeperibili;
        [MaxLength(50)]
        public string DescCondizioniPagamentoDeperibili
        {
            get => DataConversion.ToDefaultValue(_DescCondizioniPagamentoDeperibili, "");
            set => _DescCondizioniPagamentoDeperibili = DataConversion.ToDefaultValue(value, "");
        }

        private string _CondizioniPagamentoNonDeperibili;
        [MaxLength(20)]
        public string CondizioniPagamentoNonDeperibili
        {
            get => DataConversion.ToDefaultValue(_CondizioniPagamentoNonDeperibili, "");
            set => _CondizioniPagamentoNonDeperibili = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescCondizioniPagamentoNonDeperibili;
        [MaxLength(50)]
        public string DescCondizioniPagamentoNonDeperibili
        {
            get => DataConversion.ToDefaultValue(_DescCondizioniPagamentoNonDeperibili, "");
            set => _DescCondizioniPagamentoNonDeperibili = DataConversion.ToDefaultValue(value, "");
        }

        private string _Banca1;
        [MaxLength(50)]
        public string Banca1
        {
            get => DataConversion.ToDefaultValue(_Banca1, "");
            set => _Banca1 = DataConversion.ToDefaultValue(value, "");
        }

        private string _Banca2;
        [MaxLength(50)]
        public string Banca2
        {
            get => DataConversion.ToDefaultValue(_Banca2, "");
            set => _Banca2 = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// Note allows 255 characters like Descrizione but, unlike it, has no NotNull.
        /// </summary>
        private string _Note;
        [MaxLength(255)]
        public string Note
        {
            get => DataConversion.ToDefaultValue(_Note, "");
            set => _Note = DataConversion.ToDefaultValue(value, "");
        }

        private string _PuntoRiferimento;
        [MaxLength(50)]
        public string PuntoRiferimento
        {
            get => DataConversion.ToDefaultValue(_PuntoRiferimento, "");
            set => _PuntoRiferimento = DataConversion.ToDefaultValue(value, "");
        }


		/// <summary>
		/// This and the properties down to ScaAlle_3 use block-bodied accessors instead of
		/// expression bodies. The calls and fallback are the same as elsewhere.
		/// </summary>
		private string _ResponsabileOrdini;
        [MaxLength(50)]
		public string ResponsabileOrdini
		{
            get { return DataConversion.ToDefaultValue(_ResponsabileOrdini, ""); }
            set { _ResponsabileOrdini = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _GiorniConsegna;
        [MaxLength(50)]
		public string GiorniConsegna
		{
            get { return DataConversion.ToDefaultValue(_GiorniConsegna, ""); }
            set { _GiorniConsegna = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _FasciaOrariaMattina;
        [MaxLength(50)]
		public string FasciaOrariaMattina
		{
            get { return DataConversion.ToDefaultValue(_FasciaOrariaMattina, ""); }
            set { _FasciaOrariaMattina = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _FasciaOrariaPomeriggio;
        [MaxLength(50)]
		public string FasciaOrariaPomeriggio
		{
            get { return DataConversion.ToDefaultValue(_FasciaOrariaPomeriggio, ""); }
            set { _FasciaOrariaPomeriggio = DataConversion.ToDefaultValue(value, ""); }
		}
		
		/// <summary>
		/// The three Dalle/Alle pairs are plain strings of up to 20 characters. Nothing parses them
		/// as times or checks that a start comes before its end.
		/// </summary>
		private string _ScaDalle;
        [MaxLength(20)]
		public string ScaDalle
		{
            get { return DataConversion.ToDefaultValue(_ScaDalle, ""); }
            set { _ScaDalle = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _ScaAlle;
        [MaxLength(20)]
		public string ScaAlle
		{
            get { return DataConversion.ToDefaultValue(_ScaAlle, ""); }
            set { _ScaAlle = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _ScaDalle_2;
        [MaxLength(20)]
		public string ScaDalle_2
		{
            get { return DataConversion.ToDefaultValue(_ScaDalle_2, ""); }
            set { _ScaDalle_2 = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _ScaAlle_2;
        [MaxLength(20)]
		public string ScaAlle_2
		{
            get { return DataConversion.ToDefaultValue(_ScaAlle_2, ""); }
            set { _ScaAlle_2 = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _ScaDalle_3;
        [MaxLength(20)]
		public string ScaDalle_3
		{
            get { return DataConversion.ToDefaultValue(_ScaDalle_3, ""); }
            set { _ScaDalle_3 = DataConversion.ToDefaultValue(value, ""); }
		}
		
		private string _ScaAlle_3;
        [MaxLength(20)]
		public string ScaAlle_3
		{
            get { return DataConversion.ToDefaultValue(_ScaAlle_3, ""); }
            set { _ScaAlle_3 = DataConversion.ToDefaultValue(value, ""); }
		}

        private string _GiornoChiusura;
        [MaxLength(20)]
        public string GiornoChiusura
        {
            get => DataConversion.ToDefaultValue(_GiornoChiusura, "");
            set => _GiornoChiusura = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// Unlike the text fields around it, this int has no fallback and reads 0 when unset.
        /// </summary>
        public int PostiASedere { get; set; }

        private string _TipoLocale;
        [MaxLength(20)]
        public string TipoLocale
        {
            get => DataConversion.ToDefaultValue(_TipoLocale, "");
            set => _TipoLocale = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescTipoLocale;
        [MaxLength(50)]
        public string DescTipoLocale
        {
            get => DataConversion.ToDefaultValue(_DescTipoLocale, "");
            set => _DescTipoLocale = DataConversion.ToDefaultValue(value, "");
        }

        private string _TipoCucinaPrevalente;
        [MaxLength(20)]
        public string TipoCucinaPrevalente
        {
            get => DataConversion.ToDefaultValue(_TipoCucinaPrevalente, "");
            set => _TipoCucinaPrevalente = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescTipoCucinaPrevalente;
        [MaxLength(50)]
        public string DescTipoCucinaPrevalente
        {
            get => DataConversion.ToDefaultValue(_DescTipoCucinaPrevalente, "");
            set => _DescTipoCucinaPrevalente = DataConversion.ToDefaultValue(value, "");
        }

        private string _FasciaPrezzo;
        [MaxLength(20)]
        public string FasciaPrezzo
        {
            get => DataConversion.ToDefaultValue(_FasciaPrezzo, "");
            set => _FasciaPrezzo = DataConversion.ToDefaultValue(value, "");
        }

        private string _DescFasciaPrezzo;
        [MaxLength(50)]
        public string DescFasciaPrezzo
        {
            get => DataConversion.ToDefaultValue(_DescFasciaPrezzo, "");
            set => _DescFasciaPrezzo = DataConversion.ToDefaultValue(value, "");
        }

        private string _CodiceRiferimento;
        [MaxLength(20)]
        public string CodiceRiferimento
        {
            get => DataConversion.ToDefaultValue(_CodiceRiferimento, "");
            set => _CodiceRiferimento = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// SedeAmministrativa and Trattativa are bool columns that start false on a new instance.
        /// </summary>
        public bool SedeAmministrativa { get; set; }

        public bool Trattativa { get; set; }

        public decimal SaldoPunti { get; set; }

        /// <summary>
        /// The percentage and the fixed amount are kept as separate decimals. This class does not
        /// combine them, so any charge calculation happens where they are read.
        /// </summary>
        public decimal PercentualeCommissioniPOS { get; set; }

        public decimal ImportoFissoCommissioniPOS { get; set; }

        /// <summary>
        /// Like Data, this reads as DateTime.MinValue when never set.
        /// </summary>
        public DateTime DataUltimaVisita { get; set; }

        public bool SplitPayment { get; set; }

        /// <summary>
        /// This allows at most 10 characters, while PecSDI below allows 50; neither setter checks
        /// content.
        /// </summary>
        private string _CodiceDestinatarioSDI;
        [MaxLength(10)]
        public string CodiceDestinatarioSDI
        {
            get => DataConversion.ToDefaultValue(_CodiceDestinatarioSDI, "");
            set => _CodiceDestinatarioSDI = DataConversion.ToDefaultValue(value, "");
        }

        private string _PecSDI;
        [MaxLength(50)]
        public string PecSDI
        {
            get => DataConversion.ToDefaultValue(_PecSDI, "");
            set => _PecSDI = DataConversion.ToDefaultValue(value, "");
        }

        /// <summary>
        /// This is the last table column and has the same "S" fallback and NotNull as the other
        /// Modifica flags.
        /// </summary>
        private string _ModificaScontoImportoAbilitata;
        [MaxLength(1), NotNull]
        public string ModificaScontoImportoAbilitata
        {
            get => DataConversion.ToDefaultValue(_ModificaScontoImportoAbilitata, "S");
            set => _ModificaScontoImportoAbilitata = DataConversion.ToDefaultValue(value, "S");
        }

        /// <summary>
        /// Ignore keeps sqlite-net from making a column for this object, so inserts and updates
        /// leave it out and a row read from the table comes back with it null. XmlElement gives it
        /// the element name CAMPIPERSONALIZZATI for XmlSerializer. Within this class it is filled
        /// only by XML deserialization or by direct assignment.
        /// </summary>
        [Ignore, System.Xml.Serialization.XmlElement("CAMPIPERSONALIZZATI")]
        public STDT_ANAGRAFE_CAMPI_PERSONALIZZATI CAMPIPERSONALIZZATI { get; set; }
    }
}
