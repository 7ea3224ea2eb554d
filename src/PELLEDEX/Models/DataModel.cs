/*
 * Declares the table classes that sqlite-net maps to SQLite tables: each public property becomes a
 * column, while properties marked Ignore are computed in memory and never stored. Most string
 * properties keep a private backing field and pass the value through DataConversion.ToDefaultValue
 * on both set and get, so the same default handling applies to what is assigned, what is written
 * and what is read back. Plain auto-properties skip that handling and keep whatever is assigned.
 * Where several properties share one Indexed Name, sqlite-net builds a single composite index
 * whose column order follows Order, and Unique makes the whole tuple unique.
 */
using System;
using SQLite; //Library para SQLite
using MeldaVia;
namespace PELLEDEX.Models{
    /// <summary>
    /// Holds CODICE, TABELLA and twenty text columns of up to 100 characters each. Rows are keyed
    /// only by IDCOUNT, so nothing in this class stops two rows from having the same CODICE and
    /// TABELLA.
    /// </summary>
    public class ANAGRAFE_ARCHIVIO
    {
		/// <summary>
		/// These backing fields keep the raw assigned value. Each public property converts it again
		/// on read, so a value stored before the conversion existed still comes back through the
		/// default.
		/// </summary>
		private string _CODICE;
		private string _TABELLA;
		private string _campo1;
		private string _campo2;
		private string _campo3;
		private string _campo4;
		private string _campo5;
		private string _campo6;
		private string _campo7;
		private string _campo8;
		private string _campo9;
		private string _campo10;
		private string _campo11;
		private string _campo12;
		private string _campo13;
		private string _campo14;
		private string _campo15;
		private string _campo16;
		private string _campo17;
		private string _campo18;
		private string _campo19;
		private string _campo20;

		/// <summary>
		/// SQLite assigns IDCOUNT on insert, and sqlite-net writes the generated value back into
		/// the object after Insert. Leave it at zero for new rows.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int IDCOUNT { get; set; }

		/// <summary>
		/// MaxLength becomes the declared column size in the generated CREATE TABLE. SQLite does
		/// not enforce declared lengths, so longer strings are still stored unless other code trims
		/// them.
		/// </summary>
		[MaxLength(8)]
		public string CODICE {
			set { _CODICE = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CODICE, ""); }
		}
		[MaxLength(50)]
		public string TABELLA {
			set { _TABELLA = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_TABELLA, ""); }
		}
		[MaxLength(100)]
		public string campo1 {
			set { _campo1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo1, ""); }
		}
		[MaxLength(100)]
		public string campo2 {
			set { _campo2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo2, ""); }
		}
		[MaxLength(100)]
		public string campo3 {
			set { _campo3 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo3, ""); }
		}
		[MaxLength(100)]
		public string campo4 {
			set { _campo4 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo4, ""); }
		}
		[MaxLength(100)]
		public string campo5 {
			set { _campo5 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo5, ""); }
		}
		[MaxLength(100)]
		public string campo6 {
			set { _campo6 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo6, ""); }
		}
		[MaxLength(100)]
		public string campo7 {
			set { _campo7 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo7, ""); }
		}
		[MaxLength(100)]
		public string campo8 {
			set { _campo8 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo8, ""); }
		}
		[MaxLength(100)]
		public string campo9 {
			set { _campo9 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo9, ""); }
		}
		[MaxLength(100)]
		public string campo10 {
			set { _campo10 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo10, ""); }
		}
		[MaxLength(100)]
		public string campo11 {
			set { _campo11 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo11, ""); }
		}
		[MaxLength(100)]
		public string campo12 {
			set { _campo12 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo12, ""); }
		}
		[MaxLength(100)]
		public string campo13 {
			set { _campo13 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo13, ""); }
		}
		[MaxLength(100)]
		public string campo14 {
			set { _campo14 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo14, ""); }
		}
		[MaxLength(100)]
		public string campo15 {
			set { _campo15 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo15, ""); }
		}
		[MaxLength(100)]
		public string campo16 {
			set { _campo16 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo16, ""); }
		}
		[MaxLength(100)]
		public string campo17 {
			set { _campo17 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo17, ""); }
		}
		[MaxLength(100)]
		public string campo18 {
			set { _campo18 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo18, ""); }
		}
		[MaxLength(100)]
		public string campo19 {
			set { _campo19 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo19, ""); }
		}
		[MaxLength(100)]
		public string campo20 {
			set { _campo20 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_campo20, ""); }
		}
	}
	/// <summary>
	/// Maps CODICE_ALIAS to CodiceArticolo, Variante1 and Variante2. The key is a plain
	/// auto-property, so unlike the three mapped columns it gets no default conversion.
	/// </summary>
	public class ALIAS
    {
		private string _CodiceArticolo;
		private string _Variante1;
		private string _Variante2;

		/// <summary>
		/// The alias text is the primary key, so inserting a second row with the same CODICE_ALIAS
		/// fails. Insert-or-replace overwrites the existing row instead.
		/// </summary>
		[PrimaryKey]
		[MaxLength(50)]
		public string CODICE_ALIAS { get; set; }

		[MaxLength(50)]
		public string CodiceArticolo
        {
			set { _CodiceArticolo = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceArticolo, ""); }
		}
		[MaxLength(20)]
		public string Variante1
		{
			set { _Variante1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Variante1, ""); }
		}
		[MaxLength(20)]
		public string Variante2
		{
			set { _Variante2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Variante2, ""); }
		}
	}
	/// <summary>
	/// Keyed by CODICE and carries two decimal rates. sqlite-net declares decimal columns as
	/// floating point, so Aliquota and AliquotaRSM round-trip through double precision.
	/// </summary>
	public class ALIQUOTE
	{
		private string _Descrizione;

		[PrimaryKey]
		[MaxLength(10)]
		public string CODICE { get; set; }

		[MaxLength(50)]
		public string Descrizione
		{
			set { _Descrizione = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Descrizione, ""); }
		}

		public decimal Aliquota { get; set; }
		public decimal AliquotaRSM { get; set; }
	}
	/// <summary>
	/// One row per CODICE_ARTICOLO holding two integer columns. The string key is the primary key,
	/// so each article can appear only once.
	/// </summary>
	public class ARTICOLI_SCONTONATURA_BLOCCATI
	{

		[PrimaryKey]
		[MaxLength(25)]
		public string CODICE_ARTICOLO { get; set; }

		public int PromoPubblicitario { get; set; }
		public int ApplicaPrezzo0 { get; set; }
	}
	/// <summary>
	/// ID is a surrogate key. Uniqueness of the real key comes from the composite index below.
	/// </summary>
	public class ARTICOLI_NON_VENDIBILI
	{

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		/// <summary>
		/// Orders 1 and 2 of IX_PK_ARTICOLI_NON_VENDIBILI form a unique pair. Client "C1" with
		/// article "A1" can be inserted once, and a second insert of the same pair raises a
		/// constraint error. "C1" with "A2" is still allowed.
		/// </summary>
		[MaxLength(8)]
		[Indexed(Name = "IX_PK_ARTICOLI_NON_VENDIBILI", Order = 1, Unique = true)]
		public string CODICE_CLIENTE { get; set; }

		[MaxLength(25)]
		[Indexed(Name = "IX_PK_ARTICOLI_NON_VENDIBILI", Order = 2, Unique = true)]
		public string CODICE_ARTICOLO { get; set; }
	}
	/// <summary>
	/// A lookup table of up to three-character CODICE values, each paired with a Descrizione.
	/// </summary>
	public class TIPI_CONSEGNA
	{
		private string _Descrizione;

		[PrimaryKey]
		[MaxLength(3)]
		public string CODICE { get; set; }

		[MaxLength(50)]
		public string Descrizione
		{
			set { _Descrizione = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Descrizione, ""); }
		}
	}
	/// <summary>
	/// The four-column unique index lets the same CodiceListino and CodiceArticolo appear once per
	/// distinct DataInizio/DataFine pair. Nothing here checks that those date ranges do not
	/// overlap.
	/// </summary>
	public class LISTINI_BASE_A_VALIDITA
    {
		private string _Sconto;

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		/// <summary>
		/// NotNull makes SQLite reject inserts where these columns are null. Because the key
		/// columns are plain auto-properties, callers must set them before inserting.
		/// </summary>
		[MaxLength(5)]
		[NotNull]
		[Indexed(Name = "IX_PK_LISTINI_BASE_A_VALIDITA", Order = 1, Unique = true)]
		public string CodiceListino { get; set; }

		[MaxLength(25)]
		[NotNull]
		[Indexed(Name = "IX_PK_LISTINI_BASE_A_VALIDITA", Order = 2, Unique = true)]
		public string CodiceArticolo { get; set; }

		[NotNull]
		[Indexed(Name = "IX_PK_LISTINI_BASE_A_VALIDITA", Order = 3, Unique = true)]
		public DateTime DataInizio { get; set; }

		[NotNull]
		[Indexed(Name = "IX_PK_LISTINI_BASE_A_VALIDITA", Order = 4, Unique = true)]
		public DateTime DataFine { get; set; }

		/// <summary>
		/// Prezzo is a numeric column, while Sconto is kept as text of up to 20 characters and is
		/// never parsed in this class.
		/// </summary>
		public decimal Prezzo { get; set; }

		[MaxLength(20)]
		public string Sconto
		{
			set { _Sconto = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Sconto, ""); }
		}
	}
	/// <summary>
	/// The unique index covers CODICE, Variante1 and Variante2 together, so one CODICE can have
	/// many rows that differ by variant.
	/// </summary>
	public class MAGART
	{
		private string _Descrizione;
		private string _UnitaMisura;
		private string _GruppoMagazzino;
		private string _CodiceIVA;
		private string _Sconto1;
		private string _Sconto2;
		private string _Sconto3;
		private string _Barcode;
		private string _UnitaMisura1;
		private string _UnitaMisura2;
		private string _UnitaMisura3;
		private string _CodiceCessionario;
		private string _Pt1AR_LIST;
		private string _Pt2AR_LIST;
		private string _Pt3AR_LIST;
		private string _Pt4AR_LIST;
		private string _Pt5AR_LIST;
		private string _Pt6AR_LIST;
		private string _Pt7AR_LIST;
		private string _FlagOmagiabile;
		private string _TipoOmaggio;
		private string _CodiceMacchinario;
		private string _DescrGruppo1;
		private string _DescrGruppo2;
		private string _Classe;

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		[MaxLength(25)]
		[NotNull]
		[Indexed(Name = "IX_PK_MAGART", Order = 1, Unique = true)]
		public string CODICE { get; set; }

		/// <summary>
		/// Variante1 and Variante2 are plain auto-properties and may hold null. SQLite treats NULLs
		/// in a unique index as distinct, so rows whose variants are null are not caught by
		/// IX_PK_MAGART as duplicates of each other.
		/// </summary>
		[MaxLength(20)]
		[Indexed(Name = "IX_PK_MAGART", Order = 2, Unique = true)]
		public string Variante1 { get; set; }

		[MaxLength(20)]
		[Indexed(Name = "IX_PK_MAGART", Order = 3, Unique = true)]
		public string Variante2 { get; set; }

		[MaxLength(100)]
		public string Descrizione
		{
			set { _Descrizione = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Descrizione, ""); }
		}

		[MaxLength(3)]
		public string UnitaMisura
		{
			set { _UnitaMisura = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_UnitaMisura, ""); }
		}

		[MaxLength(10)]
		public string GruppoMagazzino
		{
			set { _GruppoMagazzino = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_GruppoMagazzino, ""); }
		}

		/// <summary>
		/// Nine independent decimal columns, Listino1 to Listino9, numbered from 1. Nothing in this
		/// class relates them to each other.
		/// </summary>
		public decimal Listino1 { get; set; }
		public decimal Listino2 { get; set; }
		public decimal Listino3 { get; set; }
		public decimal Listino4 { get; set; }
		public decimal Listino5 { get; set; }
		public decimal Listino6 { get; set; }
		public decimal Listino7 { get; set; }
		public decimal Listino8 { get; set; }
		public decimal Listino9 { get; set; }

		/// <summary>
		/// CodiceIVA and the following converted string columns combine NotNull with the default
		/// conversion. Whether null can reach the database therefore depends on what ToDefaultValue
		/// returns for null.
		/// </summary>
		[MaxLength(4)]
		[NotNull]
		public string CodiceIVA
		{
			set { _CodiceIVA = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceIVA, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Sconto1
		{
			set { _Sconto1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Sconto1, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Sconto2
		{
			set { _Sconto2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Sconto2, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Sconto3
		{
			set { _Sconto3 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Sconto3, ""); }
		}
		
		[MaxLength(20)]
		[NotNull]
		public string Barcode
		{
			set { _Barcode = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Barcode, ""); }
		}

		[MaxLength(3)]
		[NotNull]
		public string UnitaMisura1
		{
			set { _UnitaMisura1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_UnitaMisura1, ""); }
		}

		[MaxLength(3)]
		[NotNull]
		public string UnitaMisura2
		{
			set { _UnitaMisura2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_UnitaMisura2, ""); }
		}

		[MaxLength(3)]
		[NotNull]
		public string UnitaMisura3
		{
			set { _UnitaMisura3 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_UnitaMisura3, ""); }
		}

		/// <summary>
		/// Fattore1 to Fattore3 are stored as numbers next to the text columns UnitaMisura1 to
		/// UnitaMisura3. No conversion between them happens in this class.
		/// </summary>
		public decimal Fattore1 { get; set; }
		public decimal Fattore2 { get; set; }
		public decimal Fattore3 { get; set; }

		[MaxLength(8)]
		[NotNull]
		public string CodiceCessionario
		{
			set { _CodiceCessionario = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceCessionario, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt1AR_LIST
		{
			set { _Pt1AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt1AR_LIST, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt2AR_LIST
		{
			set { _Pt2AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt2AR_LIST, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt3AR_LIST
		{
			set { _Pt3AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt3AR_LIST, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt4AR_LIST
		{
			set { _Pt4AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt4AR_LIST, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt5AR_LIST
		{
			set { _Pt5AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt5AR_LIST, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt6AR_LIST
		{
			set { _Pt6AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt6AR_LIST, ""); }
		}

		[MaxLength(20)]
		[NotNull]
		public string Pt7AR_LIST
		{
			set { _Pt7AR_LIST = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Pt7AR_LIST, ""); }
		}

		[MaxLength(1)]
		public string FlagOmagiabile
		{
			set { _FlagOmagiabile = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_FlagOmagiabile, ""); }
		}

		[MaxLength(2)]
		public string TipoOmaggio
		{
			set { _TipoOmaggio = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_TipoOmaggio, ""); }
		}

		public decimal Quadratura { get; set; }
		/// <summary>
		/// These int columns are stored as SQLite integers. No range or meaning is enforced here,
		/// so any int value can be written.
		/// </summary>
		public int NoPezzoZero { get; set; }
		public int GestioneLotti { get; set; }
		public int GestioneVariante1 { get; set; }
		public int GestioneVariante2 { get; set; }
		
		[MaxLength(20)]
		public string CodiceMacchinario
		{
			set { _CodiceMacchinario = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceMacchinario, ""); }
		}
		public int Pag3060 { get; set; }
		
		[MaxLength(20)]
		[NotNull]
		public string DescrGruppo1
		{
			set { _DescrGruppo1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_DescrGruppo1, ""); }
		}
		
		[MaxLength(20)]
		[NotNull]
		public string DescrGruppo2
		{
			set { _DescrGruppo2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_DescrGruppo2, ""); }
		}
		
		[MaxLength(20)]
		[NotNull]
		public string Classe
		{
			set { _Classe = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Classe, ""); }
		}
		/// <summary>
		/// timestamp is an ordinary column and is not filled automatically. How DateTime is encoded
		/// depends on the options of the SQLite connection.
		/// </summary>
		public DateTime timestamp { get; set; }
		public decimal Peso { get; set; }
		public int StampaNotePiede { get; set; }
		/// <summary>
		/// Stored as a blob. LinkSchedaTecnica is the readable view of it and has no setter, so to
		/// change the link a caller must assign new bytes to BLinkSchedaTecnica.
		/// </summary>
		public byte [] BLinkSchedaTecnica { get; set; }
		/// <summary>
		/// Ignore keeps this computed property out of the table. It returns an empty string when
		/// the blob is null and otherwise converts the bytes with Func_Generiche.StringFromByte on
		/// every read.
		/// </summary>
		[Ignore]
		public string LinkSchedaTecnica
        {
			get
            {
				if (BLinkSchedaTecnica==null)
                {
					return "";
                }
				else
                {
					return Func_Generiche.StringFromByte(BLinkSchedaTecnica);
				}
			}
        }
		public int ShelfLife { get; set; }
	}
	/// <summary>
	/// Links CodiceArticolo to a pair of group codes. The unique index over all three columns
	/// allows an article to belong to several group pairs, but allows each exact triple only once.
	/// </summary>
	public class PROGRU1GRU2
	{
		private string _CodiceArticolo;
		private string _CodiceGruppo1;
		private string _CodiceGruppo2;

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		[MaxLength(25)]
		[NotNull]
		[Indexed(Name = "IX_PK_PROGRU1GRU2", Order = 1, Unique = true)]
		public string CodiceArticolo
        {
			set { _CodiceArticolo = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceArticolo, ""); }
		}
		[MaxLength(20)]
		[NotNull]
		[Indexed(Name = "IX_PK_PROGRU1GRU2", Order = 2, Unique = true)]
		public string CodiceGruppo1
		{
			set { _CodiceGruppo1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceGruppo1, ""); }
		}
		[MaxLength(20)]
		[NotNull]
		[Indexed(Name = "IX_PK_PROGRU1GRU2", Order = 3, Unique = true)]
		public string CodiceGruppo2
		{
			set { _CodiceGruppo2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CodiceGruppo2, ""); }
		}
	}
	/// <summary>
	/// Pairs a CODICE with a CodiceVar under a unique index over both. Neither column has default
	/// conversion, so NotNull rejects an insert where either is null.
	/// </summary>
	public class GRUPPOVARIANTI
	{
		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		[MaxLength(20)]
		[NotNull]
		[Indexed(Name = "IX_PK_GRUPPOVARIANTI", Order = 1, Unique = true)]
		public string CODICE { get; set; }

		[MaxLength(20)]
		[NotNull]
		[Indexed(Name = "IX_PK_GRUPPOVARIANTI", Order = 2, Unique = true)]
		public string CodiceVar { get; set; }
	}
	/// <summary>
	/// A lookup table keyed by a CODICE of up to 20 characters, with a converted Descrizione.
	/// </summary>
	public class VARIANTI
	{
		private string _Descrizione;

		[PrimaryKey]
		[MaxLength(20)]
		public string CODICE { get; set; }

		[MaxLength(50)]
		public string Descrizione
		{
			set { _Descrizione = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Descrizione, ""); }
		}
	}
	/// <summary>
	/// Has the same shape as VARIANTI but is mapped to its own table.
	/// </summary>
	public class GRUPPO
	{
		private string _Descrizione;

		[PrimaryKey]
		[MaxLength(20)]
		public string CODICE { get; set; }

		[MaxLength(50)]
		public string Descrizione
		{
			set { _Descrizione = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_Descrizione, ""); }
		}
	}
	/// <summary>
	/// One integer counter per CODICE. Nothing in this class increments it, so callers must read,
	/// change and update the row themselves.
	/// </summary>
	public class SYSTEM_CONTATORI
    {

		[PrimaryKey]
		[MaxLength(20)]
		public string CODICE { get; set; }
		public int contatore { get; set; }
	}
	public class INCASSI_HISTORY
	{
		private string _Versamento;

		/// <summary>
		/// IDCOUNT is the SQLite row key generated on insert. The decimal ID below is an ordinary
		/// column with no uniqueness, so the same ID may appear on several rows.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int IDCOUNT { get; set; }

		public DateTime DataTrasmissione { get; set; }
		public decimal ID { get; set; }
		public int RaggruppamentoIDIncasso { get; set; }
		public DateTime DataDocumento { get; set; }
		[MaxLength(50)]
		public string NumeroDocumento { get; set; }
		public DateTime DataIncasso { get; set; }
		[MaxLength(8)]
		public string CodiceCliente { get; set; }
		public decimal ImportoIncasso { get; set; }
		[MaxLength(10)]
		public string CodiceDocumento { get; set; }
		[MaxLength(255)]
		public string Descrizione { get; set; }
		public decimal ProgressivoIncasso { get; set; }
		/// <summary>
		/// Assegno is an integer column. The NumeroAssegno, ImportoAssegno and DataValutaAssegno
		/// columns are stored independently of its value.
		/// </summary>
		public int Assegno { get; set; }
		[MaxLength(20)]
		public string NumeroAssegno { get; set; }
		public decimal ImportoAssegno { get; set; }
		public DateTime DataValutaAssegno { get; set; }
		[MaxLength(5)]
		public string TipoPagamento { get; set; }
		public decimal ImportoCommissione { get; set; }
		[MaxLength(2)]
		public string Versamento
        {
			// Versamento is the only property in this file whose default is "N" rather than an
			// empty string, and it goes through conversion on both set and get.
			set { _Versamento = DataConversion.ToDefaultValue(value, "N"); }
			get { return DataConversion.ToDefaultValue(_Versamento, "N"); }
		}
	}
	/// <summary>
	/// The unique index spans article, LOTTO, VARIANTE1 and VARIANTE2. All four pass through the
	/// default conversion, so each distinct lot and variant combination of an article gets its own
	/// row.
	/// </summary>
	public class MAGAZZINO
    {
		private string _CODICE_ARTICOLO;
		private string _LOTTO;
		private string _VARIANTE1;
		private string _VARIANTE2;
		private string _GruppoMagazzino;

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		[MaxLength(25)]
		[Indexed(Name = "IX_PK_MAGAZZINO", Order = 1, Unique = true)]
		[NotNull]
		public string CODICE_ARTICOLO
        {
			set { _CODICE_ARTICOLO = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_CODICE_ARTICOLO, ""); }
		}

		[MaxLength(255)]
		[Indexed(Name = "IX_PK_MAGAZZINO", Order = 2, Unique = true)]
		[NotNull]
		public string LOTTO {
			set { _LOTTO = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_LOTTO, ""); }
		}

		[MaxLength(20)]
		[Indexed(Name = "IX_PK_MAGAZZINO", Order = 3, Unique = true)]
		[NotNull]
		public string VARIANTE1
        {
			set { _VARIANTE1 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_VARIANTE1, ""); }
		}

		[MaxLength(20)]
		[Indexed(Name = "IX_PK_MAGAZZINO", Order = 4, Unique = true)]
		[NotNull]
		public string VARIANTE2
		{
			set { _VARIANTE2 = DataConversion.ToDefaultValue(value, ""); }
			get { return DataConversion.ToDefaultValue(_VARIANTE2, ""); }
		}
		/// <summary>
		/// sqlite-net stores bool as an integer column.
		/// </summary>
		public bool LOTTO_NON_VENDIBILE { get; set; }
		public decimal Carico { get; set; }
		public decimal Vendita { get; set; }
		public decimal Omaggio { get; set; }
		public decimal Reso { get; set; }
		public decimal RettificaPositiva { get; set; }
		public decimal RettificaNegativa { get; set; }
		public decimal Ordinato { get; set; }
		public decimal CaricoBox { get; set; }
		public decimal ScaricoBox { get; set; }
		public decimal GiacenzaSede { get; set; }

		/// <summary>
		/// Computed on every read and never stored. With Carico 100, Vendita 30, Omaggio 5, Reso 2,
		/// RettificaPositiva 4 and RettificaNegativa 1 it gives 100 - 30 - 5 + 2 + 4 - 1 = 70.
		/// Ordinato, GiacenzaSede and the Box columns take no part in it, and the result can be
		/// negative.
		/// </summary>
		[Ignore]
		public decimal Giacenza
		{
			get { return (Carico - Vendita - Omaggio + Reso + RettificaPositiva - RettificaNegativa); }
		}

		/// <summary>
		/// Computed separately from Giacenza, using only the Box columns. CaricoBox 20 and
		/// ScaricoBox 8 give 12.
		/// </summary>
		[Ignore]
		public decimal GiacenzaBox
		{
			get { return (CaricoBox - ScaricoBox); }
		}

		/// <summary>
		/// Ignore means this value is never written to or loaded from the table, so after a query
		/// it is empty until code assigns it. Null is turned into an empty string on both set and
		/// get.
		/// </summary>
		[Ignore]
		public string GruppoMagazzino
		{ 
			get { return  _GruppoMagazzino == null ? "" : _GruppoMagazzino; }
			set { _GruppoMagazzino = value == null ? "" : value; }
		}
	}
	/// <summary>
	/// MigrationId is a primary key without AutoIncrement, so the caller supplies it, and inserting
	/// the same id twice fails with a constraint error.
	/// </summary>
	public class MigrationHistory
	{
		[PrimaryKey]
		public long MigrationId { get; set; }

		[MaxLength(250)]
		public string MigrationScriptName { get; set; }

		public DateTime DataUpdate { get; set; }

		[MaxLength(50)]
		public string ProductVersion { get; set; }
	}
}
