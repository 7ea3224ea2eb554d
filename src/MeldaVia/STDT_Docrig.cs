using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using PELLEDEX.Models;

namespace MeldaVia
{
    /// <summary>
    /// A row of a document (STDT_Doctes.STDT_Docrig): the article, quantities, price, discounts,
    /// VAT, gift flags, canvas and pre-order references, and the checks made on the row. The
    /// totals are worked out from the stored values on every read. A row with a negative
    /// NumeroRiga is left out of the document totals.
    /// </summary>
    public partial class STDT_Docrig : ICloneable
    {
        public object Clone() { return this.MemberwiseClone(); }

        public enum QTA_DA_NORMALIZZA
        {
            Principale = 0,
            Alternativa,
            UnitaMisura2,
            UnitaMisura3
        }

        #region articolo
        public int NumeroRiga { get; set; }
        public string CodiceArticolo { get; set; } = "";
        public string Descrizione { get; set; } = "";
        public string Variante1 { get; set; } = "";
        public string Variante2 { get; set; } = "";
        public string Lotto { get; set; } = "";
        public string Barcode { get; set; } = "";
        public string Classe { get; set; } = "";
        public string GruppoMagazzino { get; set; } = "";
        public string CodiceGruppo { get; set; } = "";
        public string CodiceArticoloAlternativo { get; set; } = "";
        public string DescrizioneArticoloAlternativo { get; set; } = "";
        public string SchedaArticolo { get; set; } = "";
        public string NoteRiga { get; set; } = "";
        public int StampaNotePiede { get; set; }
        public decimal VolumePeso { get; set; }
        public int ShelfLife { get; set; }
        public bool GestioneLotto { get; set; }
        public TipoLotto tipoLotto { get; set; }
        public int Lotto_non_vendibile { get; set; }
        public bool LottoRiservato { get; set; }
        #endregion

        #region quantita
        /// <summary>
        /// "V" sale, "O"/"Oo" gift, "R" accounting entry and the others of STDT_Causali.
        /// </summary>
        public string Causale { get; set; } = "V";
        /// <summary>
        /// 1 the goods leave the van (sale), -1 they come in (load, return).
        /// </summary>
        public int SegnoRiga { get; set; } = 1;
        public string UnitaMisura { get; set; } = "";
        public string UnitaMisura_1 { get; set; } = "";
        public string UnitaMisura_2 { get; set; } = "";
        public string UnitaMisura_3 { get; set; } = "";
        public decimal Quantita { get; set; }
        public decimal QuantitaUlteriore { get; set; }
        public decimal Quantita2 { get; set; }
        public decimal Quantita3 { get; set; }
        public decimal Giacenza { get; set; }
        /// <summary>
        /// 1 when the row takes more than the stock left.
        /// </summary>
        [XmlIgnore]
        public int Sottoscorta
        {
            get { return SegnoRiga > 0 && Quantita > Giacenza ? 1 : 0; }
        }
        public decimal GiacenzaBox { get; set; }
        [XmlIgnore]
        public List<RISERVATI> ListRiservati { get; set; } = new List<RISERVATI>();
        #endregion

        #region prezzi e sconti
        public decimal PrezzoUnitario { get; set; }
        public decimal PrezzoListino { get; set; }
        public decimal PrezzoOfferta { get; set; }
        public decimal PrezzoUltimo { get; set; }
        public DateTime? DataUltima { get; set; }
        public decimal PrezzoRichiesto { get; set; }
        public decimal PrezzoUnitarioSaveIniziale { get; set; }
        public string ScontiSaveIniziale { get; set; } = "";
        public decimal PrezzoUnitarioSaveArticoliScontoNatura { get; set; }
        public string ScontiSaveArticoliScontoNatura { get; set; } = "";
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
        /// Cost price the margin is worked out on.
        /// </summary>
        public decimal ListinoMarginalita { get; set; }
        public decimal ListinoMinimo { get; set; }
        public bool NoMarginalitaListinoMinimo0 { get; set; }
        public bool ListinoPersonalizzato { get; set; }
        public bool ListinoPersonalizzatoGenerato { get; set; }
        public bool ListinoPersonalizzatoSconto { get; set; }
        /// <summary>
        /// Cascade of row discounts in percent, "10+5".
        /// </summary>
        public string Sconti { get; set; } = "";
        /// <summary>
        /// Discounts added at the end of the document, on top of Sconti.
        /// </summary>
        public string ScontiAssegnati { get; set; } = "";
        public string QuantitaSconti { get; set; } = "";
        /// <summary>
        /// Discount in value: per unit, or on the whole row when ScontoImportoModalita is set.
        /// </summary>
        public decimal ScontoImporto { get; set; }
        public bool ScontoImportoModalita { get; set; }
        public int ProdottoInOfferta { get; set; }
        public int ProdottoFrequente { get; set; }
        public decimal QuantitaVenduto { get; set; }
        public decimal QuantitaSostituito { get; set; }
        public string CodicePagamento { get; set; } = "";
        public string CodiceCessionario { get; set; } = "";
        public bool RigaSpesa { get; set; }
        #endregion

        #region iva e omaggi
        public string CodiceIVA { get; set; } = "";
        public string DescrizioneIVA { get; set; } = "";
        public decimal Aliquota { get; set; }
        [XmlIgnore]
        public List<STDT_IvaRidotta> ListIvaRidottaSuArticolo { get; set; } = new List<STDT_IvaRidotta>();
        /// <summary>
        /// VAT code of gift rows (Oo), from the setting CodIvaOo.
        /// </summary>
        public string CodIvaOo { get; set; } = "";
        public string Descomaggi_Codice { get; set; } = "";
        public bool Descomaggi_ScontoNaturaBloccati { get; set; }
        public bool Descomaggi_PromoPubblicitarioBloccati { get; set; }
        #endregion

        #region canvas
        public string CodiceCanvas { get; set; } = "";
        public string DescrizioneCanvas { get; set; } = "";
        public string GruppoCanvas { get; set; } = "";
        public string RigaCanvas { get; set; } = "";
        public int LegameCanvas { get; set; }
        public decimal MonteOmaggiCanvas { get; set; }
        public bool FlagMonteOmaggiCanvas { get; set; }
        #endregion

        #region predocumento
        public bool PREDOCUMENTO { get; set; }
        public string predocumento_causale { get; set; } = "";
        public string predocumento_classe { get; set; } = "";
        public bool predocumento_materiale_promopubblicitario { get; set; }
        public bool predocumento_sconto_natura { get; set; }
        public bool predocumento_disabilita_modifica { get; set; }
        public bool predocumento_evasione_riga { get; set; }
        #endregion

        #region controlli
        public string ConfigLottoObbligatorio { get; set; } = "NO";
        public string ConfigBloccoGiacenze { get; set; } = "NO";
        public bool ControlloGiacenzaPerLotto { get; set; }
        public int BloccoBlackList { get; set; }
        public int BloccoArticoloNonVendibile { get; set; }
        public int BloccoMonteomaggiCanvas { get; set; }
        public Configurazioni.ControlliEnum BloccoGiacenze { get; set; }
        public Configurazioni.ControlliEnum BloccoGiacenzeBox { get; set; }
        public int BloccoGiacenzeSede { get; set; }
        public bool BloccoGiacenzaRiservata { get; set; }
        public int BloccoListinoMinimo { get; set; }
        public int BloccoModificaPrezzoListinoPersonalizzato { get; set; }
        public Configurazioni.ControlliEnum BloccoLottoObbligatorio { get; set; }
        public Configurazioni.ControlliEnum BloccoLottoNonVendibile { get; set; }
        public int BloccoLottoValido { get; set; }
        public int BloccoPrz0 { get; set; }
        public int BloccoReferenze { get; set; }
        public int BloccoArticoloSpesa { get; set; }
        public int BloccoPrzUltimo { get; set; }
        public bool BloccoDecimaliQta { get; set; }
        public bool BloccoDecimaliPrezzi { get; set; }
        public bool BloccoDecimaliScontoImporto { get; set; }
        public bool BloccoPercentualeSuperamentoListino { get; set; }

        static int Livello(Configurazioni.ControlliEnum c) { return c == Configurazioni.ControlliEnum.BLOCCA ? 2 : (c == Configurazioni.ControlliEnum.AVVISA ? 1 : 0); }
        static int Livello(int l) { return l == 2 ? 2 : (l == 1 || l == 3 ? 1 : 0); }

        IEnumerable<KeyValuePair<int, string>> Segnalazioni()
        {
            yield return new KeyValuePair<int, string>(Livello(BloccoBlackList), "Articolo In BlackList");
            yield return new KeyValuePair<int, string>(Livello(BloccoArticoloNonVendibile), "Articolo Non Vendibile per questo cliente");
            yield return new KeyValuePair<int, string>(Livello(BloccoMonteomaggiCanvas), "Monte omaggi canvas non sufficiente");
            yield return new KeyValuePair<int, string>(Livello(BloccoGiacenze), "Giacenza Non Sufficiente");
            yield return new KeyValuePair<int, string>(Livello(BloccoGiacenzeBox), "Giacenza Box Non Sufficiente");
            yield return new KeyValuePair<int, string>(Livello(BloccoGiacenzeSede), "Giacenza Sede Non Sufficiente");
            yield return new KeyValuePair<int, string>(BloccoGiacenzaRiservata ? 2 : 0, "Giacenza Riservata Non Sufficiente");
            yield return new KeyValuePair<int, string>(Livello(BloccoListinoMinimo), "Prezzo Inferiore Al Listino Minimo");
            yield return new KeyValuePair<int, string>(Livello(BloccoModificaPrezzoListinoPersonalizzato), "Prezzo applicato inferiore del prezzo del listino personalizzato");
            yield return new KeyValuePair<int, string>(Livello(BloccoLottoObbligatorio), "Lotto Non Inserito");
            yield return new KeyValuePair<int, string>(Livello(BloccoLottoNonVendibile), "Lotto non vendibile");
            yield return new KeyValuePair<int, string>(Livello(BloccoLottoValido), "Lotto non valido");
            yield return new KeyValuePair<int, string>(Livello(BloccoPrz0), "Prezzo pari a 0");
            yield return new KeyValuePair<int, string>(Livello(BloccoReferenze), "L'articolo non è nelle referenze associate al cliente");
            yield return new KeyValuePair<int, string>(Livello(BloccoArticoloSpesa), "L'articolo è una voce di spesa gestita in automatico dal sistema");
            yield return new KeyValuePair<int, string>(Livello(BloccoPrzUltimo), "Prezzo diverso dall'ultima vendita");
            yield return new KeyValuePair<int, string>(BloccoDecimaliQta ? 2 : 0, "Decimali quantità > dei decimali permessi");
            yield return new KeyValuePair<int, string>(BloccoDecimaliPrezzi ? 2 : 0, "Decimali prezzo > dei decimali permessi");
            yield return new KeyValuePair<int, string>(BloccoDecimaliScontoImporto ? 2 : 0, "Decimali sconto importo > dei decimali permessi");
            yield return new KeyValuePair<int, string>(BloccoPercentualeSuperamentoListino ? 2 : 0, "Il prezzo applicato è superiore al prezzo listino 1");
        }

        /// <summary>
        /// 2 when a check of the row blocks it, 1 when one only warns, else 0.
        /// </summary>
        [XmlIgnore]
        public int BloccoRiga
        {
            get { return Segnalazioni().Select(s => s.Key).DefaultIfEmpty(0).Max(); }
        }

        /// <summary>
        /// The messages of the checks that warn or block, one a line.
        /// </summary>
        [XmlIgnore]
        public string DescrizioneBlocco
        {
            get { return string.Join(Environment.NewLine, Segnalazioni().Where(s => s.Key > 0).Select(s => "- " + s.Value)); }
        }
        #endregion

        #region totali
        /// <summary>
        /// Row discounts followed by the discounts assigned at the end of the document.
        /// </summary>
        [XmlIgnore]
        public string ScontiTotali
        {
            get
            {
                string s = (Sconti ?? "").Trim();
                string a = (ScontiAssegnati ?? "").Trim();
                return a == "" ? s : (s == "" ? a : s + "+" + a);
            }
        }

        /// <summary>
        /// Quantity times price, rounded to cents: what the row would total at that price before
        /// discounts.
        /// </summary>
        public decimal GetCalcolaPrezzoRigaRound(decimal Prezzo)
        {
            return Math.Round(Quantita * Prezzo, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Unit price after the percent discounts and a per-unit value discount.
        /// </summary>
        [XmlIgnore]
        public decimal PrezzoUnitarioNettoSconti
        {
            get
            {
                decimal netto = PrezzoUnitario * (1 - Func_Generiche.CalcolaSconti(ScontiTotali, false) / 100);
                if (!ScontoImportoModalita) netto -= ScontoImporto;
                return netto;
            }
        }

        /// <summary>
        /// Taxable amount of the row: quantity times the net unit price, less a whole-row value
        /// discount, rounded to cents away from zero.
        /// </summary>
        [XmlIgnore]
        public decimal TotaleRiga
        {
            get
            {
                decimal totale = Quantita * PrezzoUnitarioNettoSconti;
                if (ScontoImportoModalita) totale -= ScontoImporto;
                return Math.Round(totale, 2, MidpointRounding.AwayFromZero);
            }
        }

        [XmlIgnore]
        public decimal TotaleRigaSconti
        {
            get { return GetCalcolaPrezzoRigaRound(PrezzoUnitario) - TotaleRiga; }
        }

        [XmlIgnore]
        public decimal TotaleRigaIvata
        {
            get { return TotaleRiga + Math.Round(TotaleRiga * Aliquota / 100, 2, MidpointRounding.AwayFromZero); }
        }

        /// <summary>
        /// Taxable amount less the cost (ListinoMarginalita times quantity); 0 without a cost when
        /// NoMarginalitaListinoMinimo0 is set.
        /// </summary>
        [XmlIgnore]
        public decimal Marginalita
        {
            get
            {
                if (ListinoMarginalita == 0 && NoMarginalitaListinoMinimo0) return 0;
                return TotaleRiga - Math.Round(ListinoMarginalita * Quantita, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Margin over the cost, in percent; 0 without a cost.
        /// </summary>
        [XmlIgnore]
        public decimal PercentualeMarginalita
        {
            get
            {
                decimal costo = Math.Round(ListinoMarginalita * Quantita, 2, MidpointRounding.AwayFromZero);
                return costo == 0 ? 0 : Marginalita / costo * 100;
            }
        }
        #endregion
    }
}
