/*
 * Holds one document being built on the device: its header fields, its rows in STDT_Docrig, the
 * header, destination and assignee customer records, and a large set of configuration switches.
 * From these it works out totals, VAT groups, margin, credit room and a family of block checks.
 * Each integer Blocco property returns 0 for none, 1 for a warning and 2 for a hard block.
 * BloccoTesta and BloccoTestaIniziale fold them into one level, DescrizioneBlocco turns them into
 * text, and CodiciFunzioniSblocco turns them into an unlock request code. InizializzaTesta
 * prepares a new document. PreDoctesToXML saves it, moving stock, gift allowances, counters, due
 * dates and collections with sign 1, and PostDoctesFromXML reverses those effects with sign -1
 * when an edit begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia {
    //Serie di contenitori che permettono di tracciare documenti e righe di documenti
    public class STDT_Doctes {
        private bool _predocumento;
        public int ID { get; set; }
        /// <summary>
        /// Set from the boPredocumento argument of InizializzaTesta and carried over by the copy
        /// constructor.
        /// </summary>
        public bool predocumento {
            get { return _predocumento; }
            set { _predocumento = value; }
        }


        // PREDOCUMENTO - PICKING
        private bool _predocumento_picking;

        /// <summary>
        /// Carried over by the copy constructor together with List_RighePickingPredocumento.
        /// </summary>
        public bool predocumento_picking {
            get { return _predocumento_picking; }
            set { _predocumento_picking = value; }
        }

        //singolo predocumento analizzato nei pdt
        public List<STDT_Predocumento> List_RighePickingPredocumento { get; set; }

        /// <summary>
        /// Warehouse groups handed to MagazzinoManager.MovimentaMagazzinoFromDocumento on both the
        /// save path and the reversal path, so the reversal sees the same list as the save did.
        /// InizializzaTesta resets it to an empty list, and the copy constructor shares the
        /// source's list instance rather than copying its items.
        /// </summary>
        public List<string> GruppiMagazzinoInclusiResoGlobale { get; set; }

        /// <summary>
        /// True for every TipoDocumento except the six codes C, R, X, I, Y and S, so an empty code,
        /// the default, counts as a sales document. BloccoGruppiObbligatori runs its check only
        /// when this is true, and InizializzaTesta uses the same six codes to force the credit
        /// check to NO.
        /// </summary>
        public bool IsDocumentoVendita {
            get {
                if (this.TipoDocumento == "C" ||
                    this.TipoDocumento == "R" ||
                    this.TipoDocumento == "X" ||
                    this.TipoDocumento == "I" ||
                    this.TipoDocumento == "Y" ||
                    this.TipoDocumento == "S") {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True only for C, X and I, which are a subset of the codes that IsDocumentoVendita treats
        /// as non-sales; any other code, including the empty default, gives false.
        /// </summary>
        public bool IsDocumentoCaricoMagazzino {
            get {
                if (this.TipoDocumento == "C" ||
                    this.TipoDocumento == "X" ||
                    this.TipoDocumento == "I") {
                    return true;
                }
                return false;
            }
        }

        private string _CodiceDocumento = "OC";

        public string CodiceDocumento {
            get { return _CodiceDocumento; }
            set { _CodiceDocumento = value; }
        }
        private string _TipoDocumento = "";

        /// <summary>
        /// Null is turned into an empty string on both set and get, so the many comparisons against
        /// single-letter type codes never meet null, and an unset type simply matches none of them.
        /// </summary>
        public string TipoDocumento {
            get { if (_TipoDocumento == null) _TipoDocumento = ""; return _TipoDocumento; }
            set { if (value == null) _TipoDocumento = ""; else _TipoDocumento = value; }
        }
        private string _CodiceEsenzioneIvaDocumento = "";

        public string CodiceEsenzioneIvaDocumento {
            get { return _CodiceEsenzioneIvaDocumento; }
            set { _CodiceEsenzioneIvaDocumento = value; }
        }
        /// <summary>
        /// Held as text. ImpostaNumero sets it to the document table counter plus one, and
        /// FunzioneSblocco appends it to the unlock function when BloccoDocumentoNumeroDocumento is
        /// on.
        /// </summary>
        private string _NumeroDocumento = "0";

        public string NumeroDocumento {
            get { return _NumeroDocumento; }
            set { _NumeroDocumento = value; }
        }
        /// <summary>
        /// Defaults to the moment of construction. CreaPrefissoSuffisso takes its year for the year
        /// placeholders, and PreDoctesToXML passes it to InserisciScadenza both as document date
        /// and as due date.
        /// </summary>
        private DateTime _DataDocumento = DateTime.Now;

        public DateTime DataDocumento {
            get { return _DataDocumento; }
            set { _DataDocumento = value; }
        }
        private string _NomeDitta = "";

        public string NomeDitta {
            get { return _NomeDitta; }
            set { _NomeDitta = value; }
        }
        /// <summary>
        /// InserisciScadenza takes the first six characters and appends 00 when the statement is
        /// not kept per destination, so the code needs at least six characters; for example
        /// 12345607 becomes 12345600.
        /// </summary>
        private string _CodiceCliente = "00000000";

        public string CodiceCliente {
            get { return _CodiceCliente; }
            set { _CodiceCliente = value; }
        }
        private string _CodiceAgente = "000";

        public string CodiceAgente {
            get { return _CodiceAgente; }
            set { _CodiceAgente = value; }
        }
        private string _Valuta = "EUR";

        public string Valuta {
            get { return _Valuta; }
            set { _Valuta = value; }
        }
        /// <summary>
        /// Matched against three payment lists. The credit-check exclusion list is compared trimmed
        /// and upper-cased, while the full-collection and automatic-collection lists are compared
        /// exactly. FunzioneSbloccoPagamento also places it in the payment change request.
        /// </summary>
        private string _CodicePagamento = "000";

        public string CodicePagamento {
            get { return _CodicePagamento; }
            set { _CodicePagamento = value; }
        }
        /// <summary>
        /// InizializzaTesta builds it from the destination's three discounts joined with plus signs
        /// and skips empty ones. Sconto1 10, Sconto2 5 and an empty Sconto3 give 10+5. An empty
        /// Sconto1 with Sconto2 5 gives just 5.
        /// </summary>
        private string _ScontoTestata = "";

        public string ScontoTestata {
            get { return _ScontoTestata; }
            set { _ScontoTestata = value; }
        }
        /// <summary>
        /// Defaults to now, but InizializzaTesta moves it to yesterday whenever the delivery date
        /// check is not NO. Because BloccoDataConsegna compares dates only, yesterday is always
        /// earlier than today, so a new document keeps that warning or block until a delivery date
        /// of today or later is entered.
        /// </summary>
        private DateTime _DataConsegna = DateTime.Now;

        public DateTime DataConsegna {
            get { return _DataConsegna; }
            set { _DataConsegna = value; }
        }
        private bool _ConsegnaPomeridiana;

        public bool ConsegnaPomeridiana {
            get { return _ConsegnaPomeridiana; }
            set { _ConsegnaPomeridiana = value; }
        }
        private string _TipoConsegna = "";

        public string TipoConsegna {
            get { return _TipoConsegna; }
            set { _TipoConsegna = value; }
        }
        private string _NoteTesta = "";

        public string NoteTesta {
            get { return _NoteTesta; }
            set { _NoteTesta = value; }
        }
        private string _NotePiede = "";

        public string NotePiede {
            get { return _NotePiede; }
            set { _NotePiede = value; }
        }
        private string _TipoMonteOmaggio = "";

        public string TipoMonteOmaggio {
            get { return _TipoMonteOmaggio; }
            set { _TipoMonteOmaggio = value; }
        }
        private string _NumeroColli = "";

        public string NumeroColli {
            get { return _NumeroColli; }
            set { _NumeroColli = value; }
        }
        /// <summary>
        /// Part of Incasso, so raising it lowers NettoAPagare and raises Disponibile.
        /// AssegnaPagamentoAutomatico and PreDoctesToXML overwrite it with the whole NettoAPagare
        /// when automatic collection applies. InserisciScadenza records a collection only when it
        /// is above zero.
        /// </summary>
        private decimal _Acconto = 0;

        public decimal Acconto {
            get { return _Acconto; }
            set { _Acconto = value; }
        }

        /// <summary>
        /// The cheque amount, cheque number, payment type and value date are passed unchanged to
        /// IncassiManager.SalvaIncasso by InserisciIncasso.
        /// </summary>
        private decimal _ImportoAssegno = 0;

        public decimal ImportoAssegno {
            get { return _ImportoAssegno; }
            set { _ImportoAssegno = value; }
        }

        private string _NumeroAssegno = "";

        public string NumeroAssegno {
            get { return _NumeroAssegno; }
            set { _NumeroAssegno = value; }
        }

        /// <summary>
        /// PreDoctesToXML fills an empty value with C when automatic collection applies and due
        /// dates are generated; InserisciIncasso sets its Acco flag to 1 only for A.
        /// </summary>
        private string _TipoPagamento = "";

        public string TipoPagamento {
            get { return _TipoPagamento; }
            set { _TipoPagamento = value; }
        }

        private DateTime _DataValutaAssegno;

        public DateTime DataValutaAssegno {
            get { return _DataValutaAssegno; }
            set { _DataValutaAssegno = value; }
        }

        /// <summary>
        /// InizializzaTesta fills it from the first List_Cessionari entry for this customer, and
        /// only when the configured assignee mode is CLIENTE. PreDoctesToXML later loads the
        /// matching record into STDT_Cessionario.
        /// </summary>
        private string _CodiceCessionario = "";

        public string CodiceCessionario {
            get { return _CodiceCessionario; }
            set { _CodiceCessionario = value; }
        }

        private decimal _Abbuono = 0;

        public decimal Abbuono {
            get { return _Abbuono; }
            set { _Abbuono = value; }
        }
        private decimal _ScontoCassa = 0;

        public decimal ScontoCassa {
            get { return _ScontoCassa; }
            set { _ScontoCassa = value; }
        }
        private string _CodiceMacchinario = "";

        public string CodiceMacchinario {
            get { return _CodiceMacchinario; }
            set { _CodiceMacchinario = value; }
        }
        private decimal _ImportoSpesePagamento = 0;

        public decimal ImportoSpesePagamento {
            get { return _ImportoSpesePagamento; }
            set { _ImportoSpesePagamento = value; }
        }
        private int _DocumentoEliminato = 0;

        public int DocumentoEliminato {
            get { return _DocumentoEliminato; }
            set { _DocumentoEliminato = value; }
        }
        private string _TargaAutomezzo = "";

        public string TargaAutomezzo {
            get { return _TargaAutomezzo; }
            set { _TargaAutomezzo = value; }
        }
        private string _NomeAgente = "";

        public string NomeAgente {
            get { return _NomeAgente; }
            set { _NomeAgente = value; }
        }
        private string _EmailAgente = "";

        public string EmailAgente {
            get { return _EmailAgente; }
            set { _EmailAgente = value; }
        }
        private string _TelefonoAgente = "";

        public string TelefonoAgente {
            get { return _TelefonoAgente; }
            set { _TelefonoAgente = value; }
        }
        private int _Inviato;

        public int Inviato {
            get { return _Inviato; }
            set { _Inviato = value; }
        }

        /// <summary>
        /// Reset to 0 by InizializzaTesta and otherwise only carried over by the copy constructor.
        /// </summary>
        private int _ForzatoNonConsolidato = 0;

        public int ForzatoNonConsolidato {
            get { return _ForzatoNonConsolidato; }
            set { _ForzatoNonConsolidato = value; }
        }

        /// <summary>
        /// Starts from the configured consolidation value converted with Convert.ToInt16; Consolida
        /// then sets it to 1 or 0.
        /// </summary>
        private int _Consolidato;

        public int Consolidato {
            get { return _Consolidato; }
            set { _Consolidato = value; }
        }
        /// <summary>
        /// When this holds a path, the first non-temporary save in PreDoctesToXML deletes that file
        /// and clears the collection totals, and the document table counter stays as it is.
        /// </summary>
        private string _NomeFileModificato = "";

        public string NomeFileModificato {
            get { return _NomeFileModificato; }
            set { _NomeFileModificato = value; }
        }
        private string _NoteCliente = "";

        public string NoteCliente {
            get { return _NoteCliente; }
            set { _NoteCliente = value; }
        }
        /// <summary>
        /// NoteAgente, NoteCorpoStampa and NoteTestaStampa are rebuilt by InizializzaTesta from
        /// agent notes, customer notes of type X and, for split payment with the default placement,
        /// the split payment wording.
        /// </summary>
        public string NoteAgente { get; set; }
        public string NoteCorpoStampa { get; set; }
        public string NoteTestaStampa { get; set; }
        /// <summary>
        /// Returns the split payment wording only for types F and B when the header customer uses
        /// split payment and the wording has a custom position; otherwise it returns an empty
        /// string. When the position is not custom, InizializzaTesta appends the same wording to
        /// the notes instead, so under the configuration read at initialization only one of the two
        /// places carries it.
        /// </summary>
        public string NoteSplitPayment {
            get {
                if (this.TipoDocumento == "F" || this.TipoDocumento == "B") {
                    if (this.STDT_Intestazione.SplitPayment && this.SplitPaymentDicituraStampaPosizioneCustom) {
                        return this.SplitPaymentDicituraStampa;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Exposure, open item count and days overdue come from IncassiManager.ImpostaEsposizione
        /// through ImpostaEsposizioneDodumento. Esposizione lowers Disponibile, and the two
        /// counters are compared with the customer limits in BloccoFido.
        /// </summary>
        public decimal Esposizione { get; set; }
        public int N_ScadenzeAperte { get; set; }
        public int N_GiorniRitardo { get; set; }

        public string DescrizioneDocumento { get; set; }

        public string DescrizionePagamento { get; set; }

        /// <summary>
        /// Set at the end of PreDoctesToXML from the first document table entry of type C.
        /// </summary>
        public string RiferimentoCaricoItegrativo { get; set; }

        public bool NoListinoMinimoConListinoPersonalizzato { get; set; }

        /// <summary>
        /// When true, BloccoMarginalitaMin gives no block if every row has ListinoMarginalita zero.
        /// </summary>
        public bool NoMarginalitaListinoMinimo0 { get; set; }

        /// <summary>
        /// When true, BloccoMarginalitaMin gives no block for a document whose taxable amount is
        /// zero.
        /// </summary>
        public bool NoMarginalitaControlloImponibile0 { get; set; }

        /// <summary>
        /// Lower and upper limits on the taxable amount net of goods gifts, used by
        /// BloccoImportoMinDoc and BloccoImportoMaxDoc. A maximum of zero switches the upper check
        /// off.
        /// </summary>
        public decimal ImponibileMinimo { get; set; }

        public decimal ImponibileMassimo { get; set; }

        private List<string> _DocumentiBloccoImportoMassimo;

        /// <summary>
        /// Never returns null: a missing list, including one set to null, is replaced by a new
        /// empty list on the next read, so callers can use Count and Exists directly. The other
        /// lazily created lists below behave the same way. When this list has entries,
        /// BloccoImportoMaxDoc checks only documents whose code is listed.
        /// </summary>
        public List<string> DocumentiBloccoImportoMassimo {
            get {
                if (_DocumentiBloccoImportoMassimo == null)
                    _DocumentiBloccoImportoMassimo = new List<string>();
                return _DocumentiBloccoImportoMassimo;
            }
            set {
                _DocumentiBloccoImportoMassimo = value;
            }
        }

        /// <summary>
        /// Zero switches BloccoImportoMinDocDaIncassare off, because that check needs a positive
        /// threshold.
        /// </summary>
        public decimal TotaleDocumentoMinimoDaIncassare { get; set; }

        /// <summary>
        /// Gift allowance of the agent. BloccoMonteOmaggi uses it instead of the customer's
        /// allowance when the header customer's MonteOmaggio is -1, and InizializzaTesta loads it
        /// from configuration.
        /// </summary>
        public decimal ImportoMonteOmaggiAgente { get; set; }

        /// <summary>
        /// When true, the credit limit, open item limit and overdue limits are read from
        /// STDT_Destinazione instead of STDT_Intestazione. InserisciScadenza then also keeps the
        /// full customer code instead of the six-character base.
        /// </summary>
        public bool EstrattoContoPerDestinazione { get; set; }

        public bool StampaScontoExtra { get; set; }

        /// <summary>
        /// Builds a note only when StampaScontoExtra is on and every row whose Descrizione is not
        /// the text null has the same non-empty last discount. Rows 10+5 and 20+5 both yield 5 and
        /// give (Sc.Ext 5%). Rows 10+5 and 10+3 differ and give an empty string, and so does a row
        /// without any discount or a document with no such rows.
        /// </summary>
        public string ScontoExtra {
            get {
                string e = "";
                if (this.StampaScontoExtra) {
                    List<string> ListScontiExtra = new List<string>();
                    foreach (STDT_Docrig k in this.STDT_Docrig.Where(f => f.Descrizione != "null")) {
                        ListScontiExtra.Add(EstraiUltimoSconto(k.Sconti).Trim());
                    }
                    if (ListScontiExtra.Count > 0) {
                        if (ListScontiExtra.Exists(f => f == "")) {
                            return "";
                        }
                        if (ListScontiExtra.Exists(f => f != ListScontiExtra[0])) {
                            return "";
                        }
                        e = "(Sc.Ext " + ListScontiExtra[0] + "%)";
                    }
                }
                return e;
            }
        }

        /// <summary>
        /// Returns the part after the last plus sign of a chained discount, or the whole value when
        /// there is no plus: 20+10 gives 10 and 15 gives 15. An empty value gives an empty string.
        /// A chain for which Func_Generiche.CalcolaSconti returns 0 also gives an empty string,
        /// which makes ScontoExtra print nothing.
        /// </summary>
        private string EstraiUltimoSconto(string sconto) {
            if (sconto.Trim().Length == 0) {
                return "";
            }
            if (!sconto.Contains("+")) {
                return sconto.Trim();
            }
            if (Func_Generiche.CalcolaSconti(sconto, false) == 0) {
                return "";
            }
            return sconto.Substring(sconto.LastIndexOf("+") + 1).Trim();
        }

        /// <summary>
        /// Holds a ControlliEnum name. The getter and setter translate the digits 0, 1 and 2 into
        /// NO, AVVISA and BLOCCA and keep any other text as given. The Blocco properties read it
        /// with Enum.Parse ignoring case, so a value that is neither a name nor a number makes
        /// Enum.Parse throw when the block is read.
        /// </summary>
        private string _ConfigControlloFido = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);

        public string ConfigControlloFido {
            get {
                switch (_ConfigControlloFido) {
                    case "0": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);
                    case "1": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA);
                    case "2": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA);
                    default: return _ConfigControlloFido;
                }
            }
            set {
                switch (value) {
                    case "0": _ConfigControlloFido = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO); break;
                    case "1": _ConfigControlloFido = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA); break;
                    case "2": _ConfigControlloFido = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA); break;
                    default: _ConfigControlloFido = value; break;
                }
            }
        }
        /// <summary>
        /// Same digit-to-name translation as ConfigControlloFido; BloccoMonteOmaggi reads it.
        /// </summary>
        private string _ConfigMonteOmaggio = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);

        public string ConfigMonteOmaggio {
            get {
                switch (_ConfigMonteOmaggio) {
                    case "0": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);
                    case "1": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA);
                    case "2": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA);
                    default: return _ConfigMonteOmaggio;
                }
            }
            set {
                switch (value) {
                    case "0": _ConfigMonteOmaggio = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO); break;
                    case "1": _ConfigMonteOmaggio = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA); break;
                    case "2": _ConfigMonteOmaggio = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA); break;
                    default: _ConfigMonteOmaggio = value; break;
                }
            }
        }

        /// <summary>
        /// Same digit-to-name translation; BloccoDataConsegna reads it, and InizializzaTesta reads
        /// it to decide whether to preset yesterday as the delivery date.
        /// </summary>
        private string _ConfigBloccoDataConsegna = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);

        public string ConfigBloccoDataConsegna {
            get {
                switch (_ConfigBloccoDataConsegna) {
                    case "0": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);
                    case "1": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA);
                    case "2": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA);
                    default: return _ConfigBloccoDataConsegna;
                }
            }
            set {
                switch (value) {
                    case "0": _ConfigBloccoDataConsegna = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO); break;
                    case "1": _ConfigBloccoDataConsegna = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA); break;
                    case "2": _ConfigBloccoDataConsegna = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA); break;
                    default: _ConfigBloccoDataConsegna = value; break;
                }
            }
        }

        /// <summary>
        /// Same digit-to-name translation; BloccoSaldoPunti reads it.
        /// </summary>
        private string _ConfigControlloSaldoPunti = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);

        public string ConfigControlloSaldoPunti {
            get {
                switch (_ConfigControlloSaldoPunti) {
                    case "0": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);
                    case "1": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA);
                    case "2": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA);
                    default: return _ConfigControlloSaldoPunti;
                }
            }
            set {
                switch (value) {
                    case "0": _ConfigControlloSaldoPunti = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO); break;
                    case "1": _ConfigControlloSaldoPunti = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA); break;
                    case "2": _ConfigControlloSaldoPunti = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA); break;
                    default: _ConfigControlloSaldoPunti = value; break;
                }
            }
        }

        /// <summary>
        /// Same digit-to-name translation; BloccoOmaggioPrezzoNoZero reads it.
        /// </summary>
        private string _ConfigControlloOmaggioPrezzoNoZero = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);

        public string ConfigControlloOmaggioPrezzoNoZero {
            get {
                switch (_ConfigControlloOmaggioPrezzoNoZero) {
                    case "0": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);
                    case "1": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA);
                    case "2": return Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA);
                    default: return _ConfigControlloOmaggioPrezzoNoZero;
                }
            }
            set {
                switch (value) {
                    case "0": _ConfigControlloOmaggioPrezzoNoZero = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO); break;
                    case "1": _ConfigControlloOmaggioPrezzoNoZero = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.AVVISA); break;
                    case "2": _ConfigControlloOmaggioPrezzoNoZero = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.BLOCCA); break;
                    default: _ConfigControlloOmaggioPrezzoNoZero = value; break;
                }
            }
        }

        /// <summary>
        /// When true, BloccoCliente blocks if either the header record or the destination record
        /// has StatoCF B. When false, only the destination counts.
        /// </summary>
        private bool _BloccoClienteIntestazioneDestinazione = true;

        public bool BloccoClienteIntestazioneDestinazione {
            get { return _BloccoClienteIntestazioneDestinazione; }
            set { _BloccoClienteIntestazioneDestinazione = value; }
        }

        /// <summary>
        /// Adds NumeroDocumento to the unlock function string, so that string, and the code derived
        /// from it, changes with the document number.
        /// </summary>
        private bool _BloccoDocumentoNumeroDocumento = false;

        public bool BloccoDocumentoNumeroDocumento {
            get { return _BloccoDocumentoNumeroDocumento; }
            set { _BloccoDocumentoNumeroDocumento = value; }
        }

        /// <summary>
        /// When true and Disponibile is negative, the FID unlock code carries the amount over the
        /// limit in brackets.
        /// </summary>
        private bool _GestioneExtraFido = false;

        public bool GestioneExtraFido {
            get { return _GestioneExtraFido; }
            set { _GestioneExtraFido = value; }
        }

        /// <summary>
        /// Switches BloccoAccMagDoc on; it defaults to on until configuration is loaded.
        /// </summary>
        private bool _BloccoAccMagTotDoc = true;

        public bool BloccoAccMagTotDoc {
            get { return _BloccoAccMagTotDoc; }
            set { _BloccoAccMagTotDoc = value; }
        }

        /// <summary>
        /// Together with CalcMarginalitaEsclusoPromozioni, this selects which rows
        /// PercentualeMarginalita counts. The promotions flag is tested first, so this flag matters
        /// only when the promotions flag is false.
        /// </summary>
        private bool _CalcMarginalitaEsclusoListiniPersOfferte = true;

        public bool CalcMarginalitaEsclusoListiniPersOfferte {
            get { return _CalcMarginalitaEsclusoListiniPersOfferte; }
            set { _CalcMarginalitaEsclusoListiniPersOfferte = value; }
        }

        private bool _CalcMarginalitaEsclusoPromozioni = false;

        public bool CalcMarginalitaEsclusoPromozioni {
            get { return _CalcMarginalitaEsclusoPromozioni; }
            set { _CalcMarginalitaEsclusoPromozioni = value; }
        }

        /// <summary>
        /// TotaleIncassato and IncassoSuDocumento are reset to zero by InizializzaTesta and on the
        /// first save of an edited document. RecuperoCrediti is their difference,
        /// IncassoSuDocumento is part of Incasso, and a positive TotaleIncassato makes
        /// PostDoctesFromXML delete the collections of idRagguppamentoIncassi.
        /// </summary>
        private decimal _TotaleIncassato = decimal.Zero;
        public decimal TotaleIncassato {
            get { return _TotaleIncassato; }
            set { _TotaleIncassato = value; }
        }

        private decimal _IncassoSuDocumento = decimal.Zero;
        public decimal IncassoSuDocumento {
            get { return _IncassoSuDocumento; }
            set { _IncassoSuDocumento = value; }
        }

        private bool _CalcListinoMinimoEsclusoListiniPersOfferte = true;

        public bool CalcListinoMinimoEsclusoListiniPersOfferte {
            get { return _CalcListinoMinimoEsclusoListiniPersOfferte; }
            set { _CalcListinoMinimoEsclusoListiniPersOfferte = value; }
        }

        /// <summary>
        /// Payment codes, compared trimmed and case-insensitively, for which BloccoFido returns 0
        /// before any other test.
        /// </summary>
        private List<string> _PagamentiDaEscludereControlloFido;

        public List<string> PagamentiDaEscludereControlloFido {
            get {
                if (_PagamentiDaEscludereControlloFido == null)
                    _PagamentiDaEscludereControlloFido = new List<string>();
                return _PagamentiDaEscludereControlloFido;
            }
            set {
                _PagamentiDaEscludereControlloFido = value;
            }
        }

        private List<string> _PagamentiBloccoIncassoTotale;

        //Lista codice pagamenti di cui è necessario l'incasso totale del documento per completare l'ordine
        public List<string> PagamentiBloccoIncassoTotale {
            get {
                if (_PagamentiBloccoIncassoTotale == null)
                    _PagamentiBloccoIncassoTotale = new List<string>();
                return _PagamentiBloccoIncassoTotale;
            }
            set {
                _PagamentiBloccoIncassoTotale = value;
            }
        }

        private List<string> _DocumentiBloccoIncassoTotale;

        //Lista codici documento di cui è necessario l'incasso totale del documento per completare l'ordine
        public List<string> DocumentiBloccoIncassoTotale {
            get {
                if (_DocumentiBloccoIncassoTotale == null)
                    _DocumentiBloccoIncassoTotale = new List<string>();
                return _DocumentiBloccoIncassoTotale;
            }
            set {
                _DocumentiBloccoIncassoTotale = value;
            }
        }

        private bool _CalcMarginalitaEscludiSconti = true;

        public bool CalcMarginalitaEscludiSconti {
            get { return _CalcMarginalitaEscludiSconti; }
            set { _CalcMarginalitaEscludiSconti = value; }
        }
        /// <summary>
        /// Payment codes, matched exactly, for which the document is collected in full
        /// automatically. AssegnaPagamentoAutomatico and PreDoctesToXML then set Acconto to the
        /// whole NettoAPagare. BloccoFido skips the limit tests for a positive document when the
        /// destination allows collecting instead of checking credit.
        /// </summary>
        private List<string> _PagamentiIncassoAutomatico;

        public List<string> PagamentiIncassoAutomatico {
            get {
                if (_PagamentiIncassoAutomatico == null)
                    _PagamentiIncassoAutomatico = new List<string>();
                return _PagamentiIncassoAutomatico;
            }
            set {
                _PagamentiIncassoAutomatico = value;
            }
        }

        private List<string> _DocumentiIncassoAutomatico;

        /// <summary>
        /// Same as PagamentiIncassoAutomatico, but keyed by document code.
        /// </summary>
        public List<string> DocumentiIncassoAutomatico {
            get {
                if (_DocumentiIncassoAutomatico == null)
                    _DocumentiIncassoAutomatico = new List<string>();
                return _DocumentiIncassoAutomatico;
            }
            set {
                _DocumentiIncassoAutomatico = value;
            }
        }

        private List<string> _DocumentiEscludiRiservati;
        //Documenti da escudere nei controlli di giacenza riservata
        public List<string> DocumentiEscludiRiservati {
            get {
                if (_DocumentiEscludiRiservati == null)
                    _DocumentiEscludiRiservati = new List<string>();
                return _DocumentiEscludiRiservati;
            }
            set {
                _DocumentiEscludiRiservati = value;
            }
        }

        private List<string> _DocumentiDaEscludereDocDaContrFidoGiacMarg;

        /// <summary>
        /// Documenti da escludere dal controllo Fido, Giacenze e Marginalità
        /// </summary>
        public List<string> DocumentiDaEscludereDocDaContrFidoGiacMarg {
            // BloccoFido and BloccoMarginalitaMin compare these codes with CodiceDocumento,
            // trimmed and case-insensitively, and return 0 on a match.
            get {
                if (_DocumentiDaEscludereDocDaContrFidoGiacMarg == null)
                    _DocumentiDaEscludereDocDaContrFidoGiacMarg = new List<string>();
                return _DocumentiDaEscludereDocDaContrFidoGiacMarg;
            }
            set {
                _DocumentiDaEscludereDocDaContrFidoGiacMarg = value;
            }
        }

        private int _ListinoMonteOmaggi = 0;

        /// <summary>
        /// Selects which of Listino1 to Listino9 values goods gifts for the gift allowance; 0 or
        /// less values them at their row totals instead. A value above 9 matches no case, so
        /// TotaleOmaggioClienteListino and the list part of MovimentaMonteomaggi both come out as
        /// 0.
        /// </summary>
        public int ListinoMonteOmaggi {
            get { return _ListinoMonteOmaggi; }
            set { _ListinoMonteOmaggi = value; }
        }

        /// <summary>
        /// Compares the gifts in this document with the available gift allowance and returns 0, 1
        /// for AVVISA or 2 for BLOCCA; with the check set to NO it is always 0. Canvas gifts are
        /// subtracted from the gift total first, since they draw on the canvas allowances that
        /// MovimentaMonteomaggi moves separately.
        /// </summary>
        public int BloccoMonteOmaggi {
            get {
                int result = 0;
                Configurazioni.ControlliEnum monteomaggi = (Configurazioni.ControlliEnum)Enum.Parse(typeof(Configurazioni.ControlliEnum), this.ConfigMonteOmaggio, true);
                // This branch applies when the header customer has its own allowance, meaning
                // MonteOmaggio is not -1. With MonteOmaggio 50, list-valued gifts 80 and canvas
                // gifts 20, the excess is 60, which is above 50, so the level is set. With
                // MonteOmaggio 60 or more the result is 0.
                if (this.STDT_Intestazione.MonteOmaggio != -1) {
                    if (monteomaggi != Configurazioni.ControlliEnum.NO &&
                        this.TotaleOmaggioClienteListino - this.TotaleOmaggioCanvas > 0 &&
                        this.STDT_Intestazione.MonteOmaggio < (this.TotaleOmaggioClienteListino - this.TotaleOmaggioCanvas)) {
                        if (monteomaggi == Configurazioni.ControlliEnum.AVVISA) {
                            result = 1;
                        }
                        else {
                            result = 2;
                        }
                    }
                }
                else {
                    // MonteOmaggio -1 means the customer has no allowance of its own, so the
                    // agent's ImportoMonteOmaggiAgente is checked against the gifts valued at row
                    // totals.
                    if (monteomaggi != Configurazioni.ControlliEnum.NO &&
                        TotaleOmaggioImponibilePerMonteOmaggi - TotaleOmaggioCanvas > 0 &&
                        this.ImportoMonteOmaggiAgente < (TotaleOmaggioImponibilePerMonteOmaggi - TotaleOmaggioCanvas)) {
                        if (monteomaggi == Configurazioni.ControlliEnum.AVVISA) {
                            result = 1;
                        }
                        else {
                            result = 2;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns 0, 1 or 2 for the credit situation. The order of the early returns decides which
        /// rule wins, so reordering them changes results.
        /// </summary>
        public int BloccoFido {
            get {
                int result = 0;
                Configurazioni.ControlliEnum fido = (Configurazioni.ControlliEnum)Enum.Parse(typeof(Configurazioni.ControlliEnum), this.ConfigControlloFido, true);

                // A matching excluded payment code or excluded document code ends the check with
                // 0, ahead even of the overdue rule below.
                if (this.PagamentiDaEscludereControlloFido != null &&
                    this.CodicePagamento != null &&
                    this.PagamentiDaEscludereControlloFido.Exists(exi => exi.Trim().ToUpper() == this.CodicePagamento.Trim().ToUpper())) {
                    return result;
                }

                if (this.DocumentiDaEscludereDocDaContrFidoGiacMarg != null &&
                    this.DocumentiDaEscludereDocDaContrFidoGiacMarg.Exists(exi => exi.Trim().ToUpper() == this.CodiceDocumento.Trim().ToUpper())) {
                    return result;
                }

                // Automatic collection, by payment code or by document code, matters only to the
                // shortcut below.
                bool boIncassoAutomatico = false;
                if (this.PagamentiIncassoAutomatico.Count > 0 &&
                    this.PagamentiIncassoAutomatico.Exists(exi => exi == this.CodicePagamento)) {
                    boIncassoAutomatico = true;
                }
                if (this.DocumentiIncassoAutomatico.Count > 0 &&
                    this.DocumentiIncassoAutomatico.Exists(exi => exi == this.CodiceDocumento)) {
                    boIncassoAutomatico = true;
                }

                // When the destination allows collecting to bypass the credit check, a customer
                // overdue beyond both day limits gets a hard 2 whatever ConfigControlloFido says,
                // even NO. Example: 40 days late with limits 30 and 35 gives 2. With the second
                // limit at -1 this rule is off.
                if (this.STDT_Destinazione.NonControllaFidoSeIncasso == 1) {
                    int NumeroMassimoGiorniScoperto = this.STDT_Intestazione.NumeroMassimoGiorniScoperto;
                    int NumeroMassimoGSNonIncasso = this.STDT_Intestazione.NumeroMassimoGSNonIncasso;
                    if (this.EstrattoContoPerDestinazione) {
                        NumeroMassimoGiorniScoperto = this.STDT_Destinazione.NumeroMassimoGiorniScoperto;
                        NumeroMassimoGSNonIncasso = this.STDT_Destinazione.NumeroMassimoGSNonIncasso;
                    }
                    if (this.N_GiorniRitardo > NumeroMassimoGiorniScoperto &&
                        NumeroMassimoGSNonIncasso != -1 && this.N_GiorniRitardo > NumeroMassimoGSNonIncasso) {
                        result = 2;
                        return result;
                    }
                }

                // Still under that destination setting, a positive document passes without the
                // limit tests if it is collected automatically or if NettoAPagare is already 0.
                if (this.STDT_Destinazione.NonControllaFidoSeIncasso == 1 && boIncassoAutomatico && this.TotaleDocumento > 0) {
                    return result;
                }
                if (this.STDT_Destinazione.NonControllaFidoSeIncasso == 1 && this.NettoAPagare == 0 && this.TotaleDocumento > 0) {
                    return result;
                }

                // Limits of zero or less switch the open item and overdue tests off, while a
                // negative Disponibile always counts. Example: Disponibile -50 with AVVISA gives
                // 1, and 12 open items against a limit of 10 with BLOCCA gives 2.
                int NumeroMassimoPartiteAperte = this.STDT_Intestazione.NumeroMassimoPartiteAperte;
                int NumeroMassimoGiorniScoperto2 = this.STDT_Intestazione.NumeroMassimoGiorniScoperto;
                if (this.EstrattoContoPerDestinazione) {
                    NumeroMassimoPartiteAperte = this.STDT_Destinazione.NumeroMassimoPartiteAperte;
                    NumeroMassimoGiorniScoperto2 = this.STDT_Destinazione.NumeroMassimoGiorniScoperto;
                }

                if (fido != Configurazioni.ControlliEnum.NO &&
                     (this.Disponibile < 0 ||
                     (this.N_ScadenzeAperte > NumeroMassimoPartiteAperte && NumeroMassimoPartiteAperte > 0) ||
                     (this.N_GiorniRitardo > NumeroMassimoGiorniScoperto2 && NumeroMassimoGiorniScoperto2 > 0))) {
                    if (fido == Configurazioni.ControlliEnum.AVVISA) {
                        result = 1;
                    }
                    else {
                        result = 2;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// With the check on and the destination's SaldoPunti at 0 or below, gift rows trigger the
        /// level. If any row has Descomaggi_ScontoNaturaBloccati, goods-gift rows count except
        /// those that are also tax gifts with Descomaggi_Codice 3. Otherwise any gift row with unit
        /// price 0 counts. In the first filter &amp;&amp; binds tighter than ||, so it reads as
        /// (goods gift and not tax gift) or (goods gift, tax gift and code not 3).
        /// </summary>
        public int BloccoSaldoPunti {
            get {
                int result = 0;
                Configurazioni.ControlliEnum saldopunti = (Configurazioni.ControlliEnum)Enum.Parse(typeof(Configurazioni.ControlliEnum), this.ConfigControlloSaldoPunti, true);
                if (saldopunti != Configurazioni.ControlliEnum.NO && this.STDT_Destinazione.SaldoPunti <= 0) {
                    if (this.STDT_Docrig.Exists(a => a.Descomaggi_ScontoNaturaBloccati)) {
                        if (this.STDT_Docrig.FindAll(fa => fa.OmaggioMerce == 1 && fa.OmaggioIva == 0 ||
                                 (fa.OmaggioMerce == 1 && fa.OmaggioIva == 1 && fa.Descomaggi_Codice != "3")).Count > 0) {
                            if (saldopunti == Configurazioni.ControlliEnum.AVVISA) {
                                result = 1;
                            }
                            else {
                                result = 2;
                            }
                        }
                    }
                    else if (this.STDT_Docrig.FindAll(fa => (fa.OmaggioIva == 1 || fa.OmaggioMerce == 1) && fa.PrezzoUnitario == 0).Count > 0) {
                        if (saldopunti == Configurazioni.ControlliEnum.AVVISA) {
                            result = 1;
                        }
                        else {
                            result = 2;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Any goods-gift or tax-gift row with a positive unit price triggers the configured level.
        /// </summary>
        public int BloccoOmaggioPrezzoNoZero {
            get {
                int result = 0;
                Configurazioni.ControlliEnum omaggioprezzonozero = (Configurazioni.ControlliEnum)Enum.Parse(typeof(Configurazioni.ControlliEnum), this.ConfigControlloOmaggioPrezzoNoZero, true);
                if (omaggioprezzonozero != Configurazioni.ControlliEnum.NO) {
                    if (this.STDT_Docrig.FindAll(fa => (fa.OmaggioIva == 1 || fa.OmaggioMerce == 1) && fa.PrezzoUnitario > 0).Count > 0) {
                        if (omaggioprezzonozero == Configurazioni.ControlliEnum.AVVISA) {
                            result = 1;
                        }
                        else {
                            result = 2;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns only 0 or 2: 2 when the payment code is listed and Incasso is below the total
        /// net of gifts. That total includes tax even under split payment. Example: a total of 122
        /// with no gifts and Acconto 100 gives 2 until Acconto reaches 122.
        /// </summary>
        public int BloccoIncassoTotaleDocumentoSuCodicePagamento {
            get {
                int result = 0;
                if (this.PagamentiBloccoIncassoTotale.Count > 0 &&
                    this.PagamentiBloccoIncassoTotale.Exists(exi => exi == this.CodicePagamento) &&
                    this.Incasso < this.TotaleDocumentoNettoOmaggi) {
                    result = 2;
                }
                return result;
            }
        }

        /// <summary>
        /// Same rule as the payment-code version, keyed on the document code list.
        /// </summary>
        public int BloccoIncassoTotaleDocumentoSuCodiceDocumento {
            get {
                int result = 0;
                if (this.DocumentiBloccoIncassoTotale.Count > 0 &&
                    this.DocumentiBloccoIncassoTotale.Exists(exi => exi == this.CodiceDocumento) &&
                    this.Incasso < this.TotaleDocumentoNettoOmaggi) {
                    result = 2;
                }
                return result;
            }
        }

        private List<STDT_GRUPPI_OBBLIGATORI> _GruppiObbligatoriDocumento;

        /// <summary>
        /// Mandatory warehouse groups from configuration. Each entry has a document code, which may
        /// be empty to mean every document, and a group.
        /// </summary>
        public List<STDT_GRUPPI_OBBLIGATORI> GruppiObbligatoriDocumento {
            get { return _GruppiObbligatoriDocumento; }
            set { _GruppiObbligatoriDocumento = value; }
        }

        /// <summary>
        /// For sales documents with configured groups, the document passes if any applicable
        /// entry's group appears in a row. An entry applies when its document code is empty or
        /// equals CodiceDocumento, trimmed and case-insensitive.
        /// </summary>
        public bool BloccoGruppiObbligatori {
            get {
                bool blocco = false;
                if (this.IsDocumentoVendita) {
                    if (this.GruppiObbligatoriDocumento != null &&
                        this.GruppiObbligatoriDocumento.Count > 0) {
                        bool presente = false;
                        foreach (STDT_GRUPPI_OBBLIGATORI gruppo in this.GruppiObbligatoriDocumento) {
                            if (gruppo.CODICE_DOCUMENTO.Trim().Length <= 0 ||
                                 (gruppo.CODICE_DOCUMENTO.Trim().Length > 0 &&
                                 gruppo.CODICE_DOCUMENTO.Trim().ToUpper() == this.CodiceDocumento.Trim().ToUpper())) {
                                presente = this.STDT_Docrig.Exists(e => e.GruppoMagazzino == gruppo.GRUPPO);
                                if (presente) {
                                    break;
                                }
                            }
                        }
                        // When nothing matched, the document still passes if every entry names a
                        // specific document code and none of them is this document's code, because
                        // then no requirement applies to it. Example: with only ORD/G1 configured,
                        // a FAT document gives no block. An entry with an empty code and group G1
                        // blocks any sales document that has no G1 row.
                        if (!presente) {
                            if (this.GruppiObbligatoriDocumento.Count == this.GruppiObbligatoriDocumento.FindAll(f => f.CODICE_DOCUMENTO.Trim().Length > 0).Count &&
                                !this.GruppiObbligatoriDocumento.Exists(e => e.CODICE_DOCUMENTO.Trim().ToUpper() == this.CodiceDocumento.Trim().ToUpper())) {
                                presente = true;
                            }
                        }
                        blocco = !presente;
                    }
                }
                return blocco;
            }
        }

        /// <summary>
        /// Set from outside this class. When true it is a hard block in both head levels, adds TRA
        /// to the unlock codes and adds a fixed message.
        /// </summary>
        public bool BloccoEmissioneArchiviDaRicevere { get; set; }

        /// <summary>
        /// Compares dates without their time part: a delivery date of today passes, while yesterday
        /// gives 1 for AVVISA or 2 for BLOCCA.
        /// </summary>
        public int BloccoDataConsegna {
            get {
                int result = 0;
                Configurazioni.ControlliEnum bloccodataconsegna = (Configurazioni.ControlliEnum)Enum.Parse(typeof(Configurazioni.ControlliEnum), this.ConfigBloccoDataConsegna, true);
                if (bloccodataconsegna != Configurazioni.ControlliEnum.NO) {
                    if (DateTime.Compare(this.DataConsegna.Date, DateTime.Now.Date) < 0) {
                        if (bloccodataconsegna == Configurazioni.ControlliEnum.AVVISA) {
                            result = 1;
                        }
                        else {
                            result = 2;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Takes the worst row level: any row at 2 gives 2, otherwise any row at 1 gives 1.
        /// </summary>
        public int BloccoRighe {
            get {
                int result = 0;
                if (this.STDT_Docrig.Exists(a => a.BloccoRiga == 2)) {
                    result = 2;
                }
                else if (this.STDT_Docrig.Exists(a => a.BloccoRiga == 1)) {
                    result = 1;
                }
                return result;
            }
        }

        /// <summary>
        /// Applies only to types B, F, G, O and P, and only ever returns 0 or 2. It returns 0 for
        /// an excluded document code, for a zero taxable amount under
        /// NoMarginalitaControlloImponibile0, and when no row has ListinoMarginalita under
        /// NoMarginalitaListinoMinimo0. Otherwise a document with rows blocks when
        /// PercentualeMarginalita is below the destination minimum, for example 8 against 10.
        /// </summary>
        public int BloccoMarginalitaMin {
            get {
                int result = 0;
                if (this.TipoDocumento == "B" ||
                     this.TipoDocumento == "F" ||
                     this.TipoDocumento == "G" ||
                     this.TipoDocumento == "O" ||
                     this.TipoDocumento == "P") {
                    if (this.DocumentiDaEscludereDocDaContrFidoGiacMarg != null &&
                        this.DocumentiDaEscludereDocDaContrFidoGiacMarg.Exists(exi => exi.Trim().ToUpper() == this.CodiceDocumento.Trim().ToUpper())) {
                        return result;
                    }
                    if (this.TotaleImponibile == 0 && this.NoMarginalitaControlloImponibile0) {
                        return result;
                    }
                    if (NoMarginalitaListinoMinimo0) {
                        if (this.STDT_Docrig.FindAll(f => f.ListinoMarginalita != 0).Count() == 0) {
                            return result;
                        }
                    }

                    if (this.PercentualeMarginalita < this.STDT_Destinazione.MarginalitaMinima && this.NumeroRigheDocumento > 0) {
                        result = 2;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Documents whose rows all have causale R are not checked, and with no rows the count
        /// comparison is true as well. Example: a taxable amount of 100 with 30 of goods gifts
        /// against a minimum of 80 nets 70 and gives 2.
        /// </summary>
        public int BloccoImportoMinDoc {
            get {
                int result = 0;
                if (this.TipoDocumento == "B" ||
                     this.TipoDocumento == "F" ||
                     this.TipoDocumento == "G" ||
                     this.TipoDocumento == "O" ||
                     this.TipoDocumento == "P") {
                    bool boDocumentoRegistrazioneContabile = false;
                    if (this.STDT_Docrig != null) {
                        boDocumentoRegistrazioneContabile = this.STDT_Docrig.Count == this.STDT_Docrig.Where(wh => (wh.Causale == "R")).Count();
                    }
                    if (!boDocumentoRegistrazioneContabile && this.NumeroRigheDocumento > 0 &&
                        (this.TotaleImponibile - this.TotaleOmaggioImponibile) < this.ImponibileMinimo) {
                        result = 2;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// A zero ImponibileMassimo turns the check off before anything else, and a non-empty
        /// DocumentiBloccoImportoMassimo limits it to the listed codes. Otherwise it mirrors
        /// BloccoImportoMinDoc in the other direction: a net taxable amount of 1200 against a
        /// maximum of 1000 gives 2.
        /// </summary>
        public int BloccoImportoMaxDoc {
            get {
                if (this.ImponibileMassimo == 0) {
                    return 0;
                }

                int result = 0;
                if (this.TipoDocumento == "B" ||
                     this.TipoDocumento == "F" ||
                     this.TipoDocumento == "G" ||
                     this.TipoDocumento == "O" ||
                     this.TipoDocumento == "P") {
                    if (this.DocumentiBloccoImportoMassimo.Count() > 0 &&
                        !this.DocumentiBloccoImportoMassimo.Exists(e => e == this.CodiceDocumento)) {
                        return 0;
                    }

                    bool boDocumentoRegistrazioneContabile = false;
                    if (this.STDT_Docrig != null) {
                        boDocumentoRegistrazioneContabile = this.STDT_Docrig.Count == this.STDT_Docrig.Where(wh => (wh.Causale == "R")).Count();
                    }
                    if (!boDocumentoRegistrazioneContabile && this.NumeroRigheDocumento > 0 &&
                        (this.TotaleImponibile - this.TotaleOmaggioImponibile) > this.ImponibileMassimo) {
                        result = 2;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Blocks a small document that is not fully paid. With a minimum of 50, a total net of
        /// gifts of 40 and NettoAPagare 40, the result is 2. An Acconto of 40 brings NettoAPagare
        /// to 0 and clears it. A zero minimum, or a document made only of R rows, never blocks.
        /// </summary>
        public int BloccoImportoMinDocDaIncassare {
            get {
                int result = 0;
                if (this.TipoDocumento == "B" ||
                     this.TipoDocumento == "F" ||
                     this.TipoDocumento == "G" ||
                     this.TipoDocumento == "O" ||
                     this.TipoDocumento == "P") {
                    bool boDocumentoRegistrazioneContabile = false;
                    if (this.STDT_Docrig != null) {
                        boDocumentoRegistrazioneContabile = this.STDT_Docrig.Count == this.STDT_Docrig.Where(wh => (wh.Causale == "R")).Count();
                    }
                    if (this.TotaleDocumentoMinimoDaIncassare > 0 && !boDocumentoRegistrazioneContabile &&
                        this.NumeroRigheDocumento > 0 && this.TotaleDocumentoNettoOmaggi < this.TotaleDocumentoMinimoDaIncassare &&
                        this.NettoAPagare > 0) {
                        result = 2;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Only ever returns 0 or 2, and StatoCF B is the only state tested. States G and O are
        /// handled only by BloccoTestaIniziale and DescrizioneBlocco.
        /// </summary>
        public int BloccoCliente {
            get {
                int result = 0;
                if (this.BloccoClienteIntestazioneDestinazione) {
                    if (this.STDT_Intestazione.StatoCF == "B" || this.STDT_Destinazione.StatoCF == "B") {
                        result = 2;
                    }
                }
                else if (this.STDT_Destinazione.StatoCF == "B") {
                    result = 2;
                }
                return result;
            }
        }

        /// <summary>
        /// Blocks when a positive Acconto exceeds the payable total, which under split payment is
        /// the taxable amount alone. With a taxable amount of 100, tax of 22, split payment and
        /// Acconto 110, the result is 2. Without split payment the total is 122 and it passes.
        /// </summary>
        public int BloccoAccMagDoc {
            get {
                int result = 0;
                if (this.BloccoAccMagTotDoc) {
                    if (this.Acconto > 0 && this.TotaleDocumentoSplitPayment < this.Acconto) {
                        result = 2;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Folds every check into one level: any 2 gives 2, otherwise any 1 gives 1. Checks that
        /// never return 1 appear only in the first group. Each property is recomputed on every
        /// read, so one call walks the rows many times.
        /// </summary>
        public int BloccoTesta {
            get {
                if (this.BloccoFido == 2 ||
                    this.BloccoRighe == 2 ||
                    this.BloccoMarginalitaMin == 2 ||
                    this.BloccoCliente == 2 ||
                    this.BloccoDataConsegna == 2 ||
                    this.BloccoMonteOmaggi == 2 ||
                    this.BloccoAccMagDoc == 2 ||
                    this.BloccoIncassoTotaleDocumentoSuCodicePagamento == 2 ||
                    this.BloccoIncassoTotaleDocumentoSuCodiceDocumento == 2 ||
                    this.BloccoImportoMinDoc == 2 ||
                    this.BloccoImportoMaxDoc == 2 ||
                    this.BloccoImportoMinDocDaIncassare == 2 ||
                    this.BloccoSaldoPunti == 2 ||
                    this.BloccoOmaggioPrezzoNoZero == 2 ||
                    this.BloccoEmissioneArchiviDaRicevere ||
                    this.BloccoGruppiObbligatori) {
                    return 2;
                }
                else if (this.BloccoFido == 1 ||
                    this.BloccoRighe == 1 ||
                    this.BloccoDataConsegna == 1 ||
                    this.BloccoMonteOmaggi == 1 ||
                    this.BloccoAccMagDoc == 1 ||
                    this.BloccoSaldoPunti == 1 ||
                    this.BloccoOmaggioPrezzoNoZero == 1) {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Reduced set of checks used when DescrizioneBloccoIniziale is on. Delivery date,
        /// full-collection, amount, points, gift price and mandatory group checks are left out.
        /// StatoCF G on the destination adds a warning, and StatoCF O gives 3 only when nothing
        /// else raised a level.
        /// </summary>
        public int BloccoTestaIniziale {
            get {
                if (this.BloccoFido == 2 ||
                     this.BloccoRighe == 2 ||
                     this.BloccoMarginalitaMin == 2 ||
                     this.BloccoCliente == 2 ||
                     this.BloccoMonteOmaggi == 2 ||
                     this.BloccoAccMagDoc == 2 ||
                     this.BloccoEmissioneArchiviDaRicevere) {
                    return 2;
                }
                else if (this.BloccoFido == 1 ||
                     this.BloccoRighe == 1 ||
                     this.BloccoMonteOmaggi == 1 ||
                     this.BloccoAccMagDoc == 1 ||
                     this.STDT_Destinazione.StatoCF == "G") {
                    return 1;
                }
                else if (this.STDT_Destinazione.StatoCF == "O") {
                    return 3;
                }
                return 0;
            }
        }

        #region "Marginalita"
        private int _NumeroDecimali;

        /// <summary>
        /// Decimal count used to build the number format that DescrizioneBlocco gets from
        /// Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia.
        /// </summary>
        public int NumeroDecimali {
            get { return _NumeroDecimali; }
            set { _NumeroDecimali = value; }
        }
        private string _EtichettaMarginalita;

        public string EtichettaMarginalita {
            get { return _EtichettaMarginalita; }
            set { _EtichettaMarginalita = value; }
        }

        private Configurazioni.TIPO_RICARICO_MARGINE _TipoRicaricoMargine;

        /// <summary>
        /// Chooses how PercentualeMarginalita builds its base: RICARICO uses ListinoMarginalita
        /// times quantity, MARGINALITA uses row totals, and FATTORE_K returns a ratio instead of a
        /// percentage.
        /// </summary>
        public Configurazioni.TIPO_RICARICO_MARGINE TipoRicaricoMargine {
            get { return _TipoRicaricoMargine; }
            set { _TipoRicaricoMargine = value; }
        }
        #endregion
        #region "BloccoDescrizione"
        private bool _DescrizioneBloccoIniziale = false;

        /// <summary>
        /// Switches DescrizioneBlocco to BloccoTestaIniziale and leaves the delivery date out of
        /// both the message text and the unlock codes.
        /// </summary>
        public bool DescrizioneBloccoIniziale {
            get { return _DescrizioneBloccoIniziale; }
            set { _DescrizioneBloccoIniziale = value; }
        }

        /// <summary>
        /// Builds the text shown to the user. Head messages go to avviso or blocco through
        /// SetDescrizioneBlocco, and row messages go to separate row lists. The non-empty sections
        /// are then joined in a fixed order, warnings, blocks, row warnings and row blocks, with a
        /// blank line between sections. When the chosen head level is 2, the unlock request code is
        /// appended.
        /// </summary>
        public string DescrizioneBlocco {
            get {
                string formato = Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(this.NumeroDecimali);

                string result = "";
                string avviso = "";
                string blocco = "";
                string avvisoRighe = "";
                string bloccoRighe = "";
                // The margin message gives the percentage and the absolute margin
                // TotaleMarginalita, both formatted with NumeroDecimali decimals.
                if (this.BloccoMarginalitaMin > 0) {
                    string descrmessaggio = "Documento con " + this.EtichettaMarginalita + " " + string.Format(formato, this.PercentualeMarginalita) + "% minore di " + this.STDT_Destinazione.MarginalitaMinima.ToString() + "%";
                    descrmessaggio += Environment.NewLine + "Importo " + this.EtichettaMarginalita + " " + string.Format(formato, this.TotaleMarginalita);
                    this.SetDescrizioneBlocco(this.BloccoMarginalitaMin, descrmessaggio, ref avviso, ref blocco);
                }
                // Each credit cause found adds its own message at the level of BloccoFido. The
                // open item and overdue messages compare against the STDT_Intestazione limits, and
                // the suffix about collecting reads the STDT_Intestazione settings.
                if (this.BloccoFido > 0) {
                    if (this.Disponibile < 0) {
                        string descrmessaggio = "Cliente fuori fido di €." + string.Format(formato, this.Disponibile);
                        this.SetDescrizioneBlocco(this.BloccoFido, descrmessaggio, ref avviso, ref blocco);
                    }

                    if (this.N_ScadenzeAperte > STDT_Intestazione.NumeroMassimoPartiteAperte) {
                        string descrmessaggio = "Cliente con numero partite aperte " + string.Format("{0:0,0}", this.N_ScadenzeAperte) + " maggiore di " + string.Format("{0:0,0}", this.STDT_Intestazione.NumeroMassimoPartiteAperte);
                        this.SetDescrizioneBlocco(this.BloccoFido, descrmessaggio, ref avviso, ref blocco);
                    }
                    if (this.N_GiorniRitardo > STDT_Intestazione.NumeroMassimoGiorniScoperto) {
                        string descrmessaggio = "Cliente con numero di giorni di scoperto " + string.Format("{0:0,0}", this.N_GiorniRitardo) + " maggiore di " + string.Format("{0:0,0}", this.STDT_Intestazione.NumeroMassimoGiorniScoperto);
                        if (this.STDT_Intestazione.NonControllaFidoSeIncasso == 1 && this.STDT_Intestazione.NumeroMassimoGSNonIncasso != -1 && this.N_GiorniRitardo > STDT_Intestazione.NumeroMassimoGSNonIncasso) {
                            descrmessaggio += " (il numero di giorni di scoperto ha superato " + string.Format("{0:0,0}", this.STDT_Intestazione.NumeroMassimoGSNonIncasso) + " gg e non puoi sbloccare incassando totalmente il documento)";
                        }
                        this.SetDescrizioneBlocco(this.BloccoFido, descrmessaggio, ref avviso, ref blocco);
                    }
                }
                // StatoCF G adds a warning, and StatoCF O adds level 3, which SetDescrizioneBlocco
                // also files under warnings.
                if (this.STDT_Destinazione.StatoCF == "G") {
                    string descrmessaggio = "Cliente con giorni max consentiti";
                    this.SetDescrizioneBlocco(1, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.STDT_Destinazione.StatoCF == "O") {
                    string descrmessaggio = "Cliente che si avvicina al fido";
                    this.SetDescrizioneBlocco(3, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoSaldoPunti > 0) {
                    string descrmessaggio = "Il cliente ha un saldo punti <= 0 e non è possibile fare omaggi";
                    this.SetDescrizioneBlocco(this.BloccoSaldoPunti, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoOmaggioPrezzoNoZero > 0) {
                    string descrmessaggio = "Omaggio con Prezzo > 0 non possibile";
                    this.SetDescrizioneBlocco(this.BloccoOmaggioPrezzoNoZero, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoIncassoTotaleDocumentoSuCodicePagamento > 0) {
                    string descrmessaggio = "Il cliente ha un codice di pagamento per il quale devi incassare il totale del documento";
                    this.SetDescrizioneBlocco(this.BloccoIncassoTotaleDocumentoSuCodicePagamento, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoIncassoTotaleDocumentoSuCodiceDocumento > 0) {
                    string descrmessaggio = "Questo documento richiede l'incasso totale del documento";
                    this.SetDescrizioneBlocco(this.BloccoIncassoTotaleDocumentoSuCodiceDocumento, descrmessaggio, ref avviso, ref blocco);
                }

                // Hidden on the initial description, matching the CON code that
                // CodiciFunzioniSblocco leaves out in the same case.
                if (this.BloccoDataConsegna > 0 && !this.DescrizioneBloccoIniziale) {
                    string descrmessaggio = "La data di consegna del documento deve essere maggiore o uguale della data corrente (Data impostata " + this.DataConsegna.ToString("dd/MM/yyyy") + ")";
                    this.SetDescrizioneBlocco(this.BloccoDataConsegna, descrmessaggio, ref avviso, ref blocco);
                }

                // Always written as a block, since this flag has no warning level.
                if (this.BloccoEmissioneArchiviDaRicevere) {
                    string descrmessaggio = "Non sei connesso a internet e non puoi emettere documenti perchè non possiamo verificare se ci sono aggiornamenti di archivi.";
                    this.SetDescrizioneBlocco(2, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoImportoMinDoc > 0) {
                    string descrmessaggio = "Documento con imponibile " + string.Format(formato, this.TotaleImponibile - this.TotaleOmaggioImponibile) + " minore di " + string.Format(formato, this.ImponibileMinimo);
                    this.SetDescrizioneBlocco(this.BloccoImportoMinDoc, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoImportoMaxDoc > 0) {
                    string descrmessaggio = "Documento con imponibile " + string.Format(formato, this.TotaleImponibile - this.TotaleOmaggioImponibile) + " maggiore di " + string.Format(formato, this.ImponibileMassimo);
                    this.SetDescrizioneBlocco(this.BloccoImportoMaxDoc, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoImportoMinDocDaIncassare > 0) {
                    string descrmessaggio = "Totale documento " + string.Format(formato, this.TotaleDocumentoNettoOmaggi) + " minore di " + string.Format(formato, this.TotaleDocumentoMinimoDaIncassare) + " e devi incassare completamente il documento";
                    this.SetDescrizioneBlocco(this.BloccoImportoMinDocDaIncassare, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoCliente > 0) {
                    string descrmessaggio = "Cliente Bloccato";
                    this.SetDescrizioneBlocco(this.BloccoCliente, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoAccMagDoc > 0) {
                    string descrmessaggio = "Acconto Maggiore del totale documento";
                    this.SetDescrizioneBlocco(this.BloccoAccMagDoc, descrmessaggio, ref avviso, ref blocco);
                }

                if (this.BloccoMonteOmaggi > 0) {
                    string descrmessaggio = "Superamento Monteomaggi";
                    this.SetDescrizioneBlocco(this.BloccoMonteOmaggi, descrmessaggio, ref avviso, ref blocco);
                }
                if (this.BloccoGruppiObbligatori) {
                    string descrmessaggio = "Articoli obbligatori non presenti nel documento";
                    this.SetDescrizioneBlocco(2, descrmessaggio, ref avviso, ref blocco);
                }

                avvisoRighe = "";
                bloccoRighe = "";

                // Row messages carry the row position counted from 1 over all rows, including rows
                // with a negative NumeroRiga.
                if (this.BloccoRighe > 0) {
                    int numerorigadett = 0;
                    foreach (STDT_Docrig riga in this.STDT_Docrig) {
                        numerorigadett++;
                        if (riga.BloccoBlackList > 0) {
                            string descrmessaggio = "Articolo In BlackList alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoBlackList, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoArticoloNonVendibile > 0) {
                            string descrmessaggio = "Articolo Non Vendibile per questo cliente " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoArticoloNonVendibile, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoMonteomaggiCanvas > 0) {
                            string descrmessaggio = "Monte omaggi canvas non sufficiente su riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoMonteomaggiCanvas, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoGiacenze > 0) {
                            string descrmessaggio = "Giacenza Non Sufficiente alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoGiacenze, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoGiacenzeSede > 0) {
                            string descrmessaggio = "Giacenza Sede Non Sufficiente alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoGiacenzeSede, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        // Uses the enum overload with BLOCCA, which files the message as a row
                        // block.
                        if (riga.BloccoGiacenzaRiservata) {
                            string descrmessaggio = "Giacenza Riservata Non Sufficiente alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(Configurazioni.ControlliEnum.BLOCCA, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        // Box stock messages are appended straight to result, so they appear
                        // before every section header and in neither row list.
                        if (riga.BloccoGiacenzeBox > 0) {
                            string descrmessaggio = "Giacenza Box Non Sufficiente alla riga " + numerorigadett.ToString();
                            result = result + Environment.NewLine + descrmessaggio;
                        }
                        if (riga.BloccoListinoMinimo > 0) {
                            string descrmessaggio = "Prezzo Inferiore Al Listino Minimo alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoListinoMinimo, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoModificaPrezzoListinoPersonalizzato > 0) {
                            string descrmessaggio = "Prezzo applicato inferiore del prezzo del listino personalizzato " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoModificaPrezzoListinoPersonalizzato, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoLottoObbligatorio > 0) {
                            string descrmessaggio = "Lotto Non Inserito alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoLottoObbligatorio, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoLottoNonVendibile > 0) {
                            string descrmessaggio = "Lotto prensente inserto con lotto non vendibile diverso alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoLottoNonVendibile, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoLottoValido > 0) {
                            string descrmessaggio = "Lotto non valido alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoLottoValido, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoPrz0 > 0) {
                            string descrmessaggio = "Prezzo pari a 0 alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoPrz0, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoReferenze > 0) {
                            string descrmessaggio = "L'articolo non è nelle referenze associate al cliente alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoReferenze, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }
                        if (riga.BloccoArticoloSpesa > 0) {
                            string descrmessaggio = "L'articolo è una voce di spesa che viene gestita in automatico dal sistema alla riga " + numerorigadett.ToString() + " e non puà essere gestito manualmente";
                            this.SetDescrizioneBlocco(riga.BloccoArticoloSpesa, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.BloccoPrzUltimo > 0) {
                            string descrmessaggio = "Prezzo diverso dall'ultima vendita alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.BloccoPrzUltimo, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        if (riga.ProdottoInOfferta > 0) {
                            string descrmessaggio = "Prodotto in offerta alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(riga.ProdottoInOfferta, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }

                        // The three decimal checks and the list price check are always filed as
                        // row blocks.
                        if (riga.BloccoDecimaliQta) {
                            string descrmessaggio = "Decimali quantità applicata > dei decimali permessi in configurazione per le quantità alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(2, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }
                        if (riga.BloccoDecimaliPrezzi) {
                            string descrmessaggio = "Decimali prezzo applicato > dei decimali permessi in configurazione per i prezzi alla riga " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(2, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }
                        if (riga.BloccoDecimaliScontoImporto) {
                            string descrmessaggio = "Decimali sconto importo applicato > dei decimali permessi in configurazione per gli sconti " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(2, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }
                        if (riga.BloccoPercentualeSuperamentoListino) {
                            string descrmessaggio = "Il prezzo applicato è superiore al prezzo listino 1 " + numerorigadett.ToString();
                            this.SetDescrizioneBlocco(2, descrmessaggio, ref avvisoRighe, ref bloccoRighe);
                        }
                    }
                }
                // Warnings come first, then blocks, row warnings and row blocks; a blank line
                // separates each section from text already present.
                if (avviso.Trim().Length > 0) {
                    if (result.Trim().Length > 0) {
                        result += Environment.NewLine;
                    }
                    result = result + "-------------- AVVISI --------------" + Environment.NewLine;
                    result = result + avviso + Environment.NewLine;
                }
                if (blocco.Trim().Length > 0) {
                    if (result.Trim().Length > 0) {
                        result += Environment.NewLine;
                    }
                    result = result + "------------- BLOCCHI --------------" + Environment.NewLine;
                    result = result + blocco + Environment.NewLine;
                }

                if (avvisoRighe.Trim().Length > 0) {
                    if (result.Trim().Length > 0) {
                        result += Environment.NewLine;
                    }
                    result = result + "----- AVVISI SU RIGHE DOCUMENTO ----" + Environment.NewLine;
                    result = result + avvisoRighe + Environment.NewLine;
                }
                if (bloccoRighe.Trim().Length > 0) {
                    if (result.Trim().Length > 0) {
                        result += Environment.NewLine;
                    }
                    result = result + "---- BLOCCHI SU RIGHE DOCUMENTO ----" + Environment.NewLine;
                    result = result + bloccoRighe + Environment.NewLine;
                }

                // The unlock code is added only for a hard head level, taken from
                // BloccoTestaIniziale or from BloccoTesta as DescrizioneBloccoIniziale selects.
                int blocco1 = 0;
                if (this.DescrizioneBloccoIniziale) {
                    blocco1 = this.BloccoTestaIniziale;
                }
                else {
                    blocco1 = this.BloccoTesta;
                }

                if (blocco1 == 2) {
                    // The line holds the agent code, a space and the FunzioneSblocco string, for
                    // example 012 00012301-FID+MAR.
                    string funzioneSblocco = this.FunzioneSblocco();
                    result = result + Environment.NewLine + Environment.NewLine + "CODICE DI RICHIESTA SBLOCCO:" + Environment.NewLine + this.CodiceAgente + " " + funzioneSblocco + @"" + Environment.NewLine;
                }
                return result;
            }
        }

        /// <summary>
        /// Appends a message prefixed with a dash to avviso for levels 1 and 3, or to blocco for
        /// level 2, with a line break between messages. Level 0, or any other number, adds nothing.
        /// </summary>
        private void SetDescrizioneBlocco(int livello, string messaggio, ref string avviso, ref string blocco) {
            if (livello == 1 || livello == 3) {
                if (avviso.Trim().Length > 0) {
                    avviso = avviso + Environment.NewLine;
                }
                avviso = avviso + "- " + messaggio;
            }
            if (livello == 2) {
                if (blocco.Trim().Length > 0) {
                    blocco = blocco + Environment.NewLine;
                }
                blocco = blocco + "- " + messaggio;
            }
        }

        /// <summary>
        /// Maps AVVISA to 1 and BLOCCA to 2. NO becomes 0, so the message is dropped.
        /// </summary>
        private void SetDescrizioneBlocco(Configurazioni.ControlliEnum livello, string messaggio, ref string avviso, ref string blocco) {
            int lev = 0;
            if (livello == Configurazioni.ControlliEnum.AVVISA) {
                lev = 1;
            }
            if (livello == Configurazioni.ControlliEnum.BLOCCA) {
                lev = 2;
            }
            SetDescrizioneBlocco(lev, messaggio, ref avviso, ref blocco);
        }
        #endregion

        /// <summary>
        /// Returns the Func_Generiche.DecodePwd result for the agent code and unlock function only
        /// when BloccoTesta is 2, and an empty string otherwise. It always uses the full
        /// BloccoTesta, never the initial head level.
        /// </summary>
        public string PwdSblocco {
            get {
                string funzioneSblocco = this.FunzioneSblocco();
                if (this.BloccoTesta == 2)
                    return Func_Generiche.DecodePwd(this.CodiceAgente, funzioneSblocco);
                return "";
            }
        }

        /// <summary>
        /// Builds the payment change function and passes it with the agent code to
        /// Func_Generiche.DecodePwd, without checking any block.
        /// </summary>
        public string PwdSbloccoPagamento(string CodicePagamentoNew) {
            string funzioneSblocco = this.FunzioneSbloccoPagamento(CodicePagamentoNew);
            return Func_Generiche.DecodePwd(this.CodiceAgente, funzioneSblocco);
        }

        public string _PwdSbloccoPagamentoSave;

        public string PwdSbloccoPagamentoSave {
            get { return _PwdSbloccoPagamentoSave; }
            set { _PwdSbloccoPagamentoSave = value; }
        }

        public string _Longitudine, _Latitudine;
        public string Longitudine {
            get { return _Longitudine; }
            set { _Longitudine = value; }
        }
        public string Latitudine {
            get { return _Latitudine; }
            set { _Latitudine = value; }
        }

        private bool _CalcMonteOmaggiEscludiOmaggioTotale = true;

        /// <summary>
        /// When true, goods gifts that are also tax gifts are left out of the gift allowance
        /// totals, and canvas gifts are limited to the same non-tax gifts, so both sides of the
        /// subtraction in BloccoMonteOmaggi cover the same kind of rows.
        /// </summary>
        public bool CalcMonteOmaggiEscludiOmaggioTotale {
            get { return _CalcMonteOmaggiEscludiOmaggioTotale; }
            set { _CalcMonteOmaggiEscludiOmaggioTotale = value; }
        }

        private bool _SplitPaymentDicituraStampaPosizioneCustom = true;

        public bool SplitPaymentDicituraStampaPosizioneCustom {
            get { return _SplitPaymentDicituraStampaPosizioneCustom; }
            set { _SplitPaymentDicituraStampaPosizioneCustom = value; }
        }

        private string _SplitPaymentDicituraStampa = "";

        public string SplitPaymentDicituraStampa {
            get { return _SplitPaymentDicituraStampa; }
            set { _SplitPaymentDicituraStampa = value; }
        }

        /// <summary>
        /// Legend for the row causale codes. With no gift descriptions, the fixed O and Oo entries
        /// are used. Otherwise each description adds one entry made of O, its trimmed code, an
        /// equals sign and its text.
        /// </summary>
        public string LegendaCausali {
            get {
                string legenda = "";
                if (this.List_DescOmaggi.Count == 0) {
                    legenda = "* V=Vendita,R=Reso,S=Sostituito,O=OmaggioMerc,Oo=OmaggioTot";
                }
                else {
                    legenda = "* V=Vendita, R=Reso, S=Sostituito";
                    foreach (STDT_DescOmaggi desco in this.List_DescOmaggi) {
                        legenda = legenda + ", O" + desco.CODICE.Trim() + "=" + desco.DESCRIZIONE;
                    }
                }
                return legenda;
            }
        }
        /// <summary>
        /// Zeroing Acconto before reading NettoAPagare matters because NettoAPagare already
        /// subtracts Acconto. With a payable total of 122 and Acconto 20, reading first would give
        /// 102, while zeroing first sets Acconto to the full 122. Without a matching payment or
        /// document code nothing changes.
        /// </summary>
        public void AssegnaPagamentoAutomatico() {
            bool boIncassoAutomatico = false;
            string CodicePagametro = this.CodicePagamento;
            if (this.PagamentiIncassoAutomatico.Count > 0 &&
                this.PagamentiIncassoAutomatico.Exists(exi => exi == CodicePagametro)) {
                boIncassoAutomatico = true;
            }
            if (this.DocumentiIncassoAutomatico.Count > 0 &&
                this.DocumentiIncassoAutomatico.Exists(exi => exi == this.CodiceDocumento)) {
                boIncassoAutomatico = true;
            }
            if (boIncassoAutomatico) {
                this.Acconto = 0;
                this.Acconto = this.NettoAPagare;
            }
        }
        private string _TipoValorizzazioneDDT = "";

        /// <summary>
        /// Set to C for type F unless the destination asks for E or F; other types copy the
        /// destination value. When an assignee record is found, PreDoctesToXML replaces it with the
        /// assignee's value.
        /// </summary>
        public string TipoValorizzazioneDDT {
            get { return _TipoValorizzazioneDDT; }
            set { _TipoValorizzazioneDDT = value; }
        }
        private string _CodiceEsenzioneCliente = "";

        public string CodiceEsenzioneCliente {
            get { return _CodiceEsenzioneCliente; }
            set { _CodiceEsenzioneCliente = value; }
        }
        private string _Prefisso = "";

        /// <summary>
        /// Prefix and suffix come from the configured print patterns after CreaPrefissoSuffisso
        /// fills in their placeholders.
        /// </summary>
        public string Prefisso {
            get { return _Prefisso; }
            set { _Prefisso = value; }
        }

        private string _Suffisso = "";

        public string Suffisso {
            get { return _Suffisso; }
            set { _Suffisso = value; }
        }

        //Il numero del documento applicando prefisso e suffisso
        public string NumeroDocumentoInStampa {
            // Example: prefix A12/, number 15 and an empty suffix give A12/15.
            get {
                return this.Prefisso + this.NumeroDocumento + this.Suffisso;
            }
        }

        /// <summary>
        /// Header customer record. Its split payment flag, credit limits, gift allowance and
        /// StatoCF drive many checks, so it must be set before totals or blocks are read.
        /// </summary>
        public ANAGRAFE STDT_Intestazione { get; set; }

        /// <summary>
        /// Destination record, source of StatoCF, points balance, minimum margin and the
        /// collect-instead-of-credit setting.
        /// </summary>
        public ANAGRAFE STDT_Destinazione { get; set; }

        public ANAGRAFE STDT_Cessionario { get; set; }

        /// <summary>
        /// The rows that every total is computed from. The copy constructor makes a new list
        /// holding the same row objects, so adding or removing rows in a copy leaves the source
        /// alone, while editing a row changes both.
        /// </summary>
        public List<STDT_Docrig> STDT_Docrig { get; set; }

        /// <summary>
        /// Groups the real rows, those with NumeroRiga 0 or more and Descrizione other than the
        /// text null, by VAT code and both gift flags, so gift rows form groups of their own. Tax
        /// is rounded once per group, half away from zero: two rows of 0.25 at 10% give 0.05, not
        /// the 0.06 that rounding each row would give. The RSM fields receive the same sums, and
        /// the list is rebuilt on every read.
        /// </summary>
        public List<STDT_DocIVA> STDT_DocIVA {
            get {
                return (from righe in this.STDT_Docrig where righe.NumeroRiga >= 0 && righe.Descrizione != "null"
                        group righe by new { righe.CodiceIVA, righe.OmaggioMerce, righe.OmaggioIva } into g
                        select new STDT_DocIVA {
                            OmaggioIva = g.Key.OmaggioIva,
                            OmaggioMerce = g.Key.OmaggioMerce,
                            CodiceIVA = g.Key.CodiceIVA,
                            DescrizioneIVA = g.Max(p => p.DescrizioneIVA),
                            Aliquota = g.Max(p => p.Aliquota),
                            Imponibile = g.Sum(p => p.TotaleRiga),
                            Imposta = Math.Round(g.Sum(p => (p.TotaleRiga * p.Aliquota) / 100), 2, MidpointRounding.AwayFromZero),
                            ImponibileOmaggiRSM = g.Sum(p => (p.TotaleRiga)),
                            ImpostaOmaggiRSM = Math.Round(g.Sum(p => (p.TotaleRiga * p.Aliquota) / 100), 2, MidpointRounding.AwayFromZero),
                        }).ToList<STDT_DocIVA>();
            }
        }

        public List<PELLEDEX.Models.INCASSI> List_STDT_Incassi { get; set; }
        private string _idRagguppamentoIncassi = "";

        public string idRagguppamentoIncassi {
            get { return _idRagguppamentoIncassi; }
            set { _idRagguppamentoIncassi = value; }
        }

        public List<STDT_DescOmaggi> List_DescOmaggi { get; set; }

        /// <summary>
        /// Counts every row, including the ones that STDT_DocIVA leaves out.
        /// </summary>
        public decimal NumeroRigheDocumento {
            get {
                return this.STDT_Docrig.Count();
            }
        }
        /// <summary>
        /// Number of distinct article codes among all rows.
        /// </summary>
        public decimal NumeroReferenzeDocumento {
            get {
                return this.STDT_Docrig.Select(se => se.CodiceArticolo).Distinct().Count();
            }
        }
        public decimal TotaleVolumePeso {
            get {
                return this.STDT_Docrig.Sum(a => a.VolumePeso);
            }
        }
        /// <summary>
        /// Taxable amount per unit of volume or weight: 500 over 250 gives 2. A zero total returns
        /// 0 instead of dividing.
        /// </summary>
        public decimal TotaleValorePeso {
            get {
                decimal TotaleVolume = this.TotaleVolumePeso;
                if (TotaleVolume == 0) {
                    return 0;
                }
                return TotaleImponibile / TotaleVolume;
            }
        }
        //Utilizzato anche nelle stampe del documento
        public decimal TotaleImponibile {
            get {
                // Sum of the group taxable amounts, gift rows included; callers that need a net
                // figure subtract TotaleOmaggioImponibile themselves.
                return this.STDT_DocIVA.Sum(a => a.Imponibile);
            }
        }
        public decimal TotaleImponibileEclusoOmaggi {
            get {
                return this.STDT_DocIVA.Sum(a => a.Imponibile) - TotaleOmaggioImponibile;
            }
        }
        /// <summary>
        /// Sum of the per-group rounded taxes, so it can differ by cents from rounding the tax of
        /// the whole document at once.
        /// </summary>
        public decimal TotaleImposta {
            get {
                return this.STDT_DocIVA.Sum(a => a.Imposta);
            }
        }
        //Omaggio calcolato sul listino cliente ad eccezione degli omaggi di tipo canvas
        public decimal TotaleOmaggioClienteListino {
            // With ListinoMonteOmaggi from 1 to 9, goods gifts are valued at that list price times
            // quantity: 3 pieces at a Listino2 of 4.50 give 13.50. Otherwise the value is worked
            // out as in TotaleOmaggioImponibilePerMonteOmaggi, with tax gifts excluded when
            // CalcMonteOmaggiEscludiOmaggioTotale is on.
            get {
                decimal result = 0;
                if (this.ListinoMonteOmaggi > 0) {
                    switch (this.ListinoMonteOmaggi) {
                        case 1: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino1 * a.Quantita); break;
                        case 2: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino2 * a.Quantita); break;
                        case 3: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino3 * a.Quantita); break;
                        case 4: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino4 * a.Quantita); break;
                        case 5: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino5 * a.Quantita); break;
                        case 6: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino6 * a.Quantita); break;
                        case 7: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino7 * a.Quantita); break;
                        case 8: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino8 * a.Quantita); break;
                        case 9: result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.Listino9 * a.Quantita); break;
                    }
                }
                else {
                    decimal TotaleOmaggiEscluseIva = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1 && a.OmaggioIva == 0).Sum(a => a.TotaleRiga);
                    decimal TotaleOmaggiInclusiIva = 0;
                    if (!this.CalcMonteOmaggiEscludiOmaggioTotale) {
                        TotaleOmaggiInclusiIva = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1 && a.OmaggioIva == 1).Sum(a => a.TotaleRiga);
                    }
                    result = TotaleOmaggiEscluseIva + TotaleOmaggiInclusiIva;
                }
                return result;
            }
        }
        /// <summary>
        /// Canvas-linked goods gifts at row totals, limited to non-tax gifts when
        /// CalcMonteOmaggiEscludiOmaggioTotale is on. BloccoMonteOmaggi and MovimentaMonteomaggi
        /// subtract it from the gift totals.
        /// </summary>
        public decimal TotaleOmaggioCanvas {
            get {
                decimal result = 0;
                if (this.CalcMonteOmaggiEscludiOmaggioTotale == true) {
                    result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1 && a.OmaggioIva == 0 && a.LegameCanvas > 0).Sum(a => a.TotaleRiga);
                }
                else {
                    result = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1 && a.LegameCanvas > 0).Sum(a => a.TotaleRiga);
                }
                return result;
            }
        }
        /// <summary>
        /// All goods gifts at row totals, whatever their tax gift flag. The minimum and maximum
        /// amount checks subtract it from the taxable amount.
        /// </summary>
        public decimal TotaleOmaggioImponibile {
            get {
                return this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1).Sum(a => a.TotaleRiga);
            }
        }
        /// <summary>
        /// Goods gifts without the tax gift flag, plus goods gifts with it only when
        /// CalcMonteOmaggiEscludiOmaggioTotale is off.
        /// </summary>
        public decimal TotaleOmaggioImponibilePerMonteOmaggi {
            get {
                decimal TotaleOmaggiEscluseIva = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1 && a.OmaggioIva == 0).Sum(a => a.TotaleRiga);
                decimal TotaleOmaggiInclusiIva = 0;
                if (!this.CalcMonteOmaggiEscludiOmaggioTotale) {
                    TotaleOmaggiInclusiIva = this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioMerce == 1 && a.OmaggioIva == 1).Sum(a => a.TotaleRiga);
                }
                return TotaleOmaggiEscluseIva + TotaleOmaggiInclusiIva;
            }
        }

        /// <summary>
        /// Tax on tax-gift rows, rounded once half away from zero: 100 at 22% gives 22.00. Unlike
        /// the other gift totals, it does not require OmaggioMerce.
        /// </summary>
        public decimal TotaleOmaggioImposta {
            get {
                return decimal.Round(this.STDT_Docrig.FindAll(a => a.NumeroRiga >= 0 && a.OmaggioIva == 1).Sum(a => a.TotaleRiga * a.Aliquota / 100), 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// This combined figure is what NettoAPagare and the net totals subtract.
        /// </summary>
        public decimal TotaleOmaggi {
            get {
                return this.TotaleOmaggioImponibile + this.TotaleOmaggioImposta;
            }
        }

        //Marginalità totale
        public decimal TotaleMarginalita {
            // Only rows with NumeroRiga 0 or more count here, while PercentualeMarginalita sums
            // Marginalita over all rows.
            get {
                return this.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0).Sum(a => a.Marginalita);
            }
        }

        public decimal TotaleSconti {
            get {
                return this.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0).Sum(a => a.TotaleRigaSconti);
            }
        }

        //Marginalita percentuale totale
        public decimal PercentualeMarginalita {
            // Returns margin as a percentage, or as a ratio for FATTORE_K. Rows with causale V, O
            // or Oo build the base, and the flags decide which of them are skipped. The numerator
            // is always the Marginalita of every row, skipped rows included.
            get {
                decimal ImponibileMarg = decimal.Zero;
                decimal ImponibileListinoMarg = decimal.Zero;
                // Promotions branch. It skips rows without a margin list price under
                // NoMarginalitaListinoMinimo0 and canvas-linked rows. It also skips rows whose
                // total reaches the amount computed from the offer price or from a generated
                // personal list price.
                if (this.CalcMarginalitaEsclusoPromozioni) {
                    foreach (STDT_Docrig riga in this.STDT_Docrig) {
                        if (riga.Causale == "V" ||
                            riga.Causale == "O" ||
                            riga.Causale == "Oo") {
                            if (riga.ListinoMarginalita == 0 && riga.NoMarginalitaListinoMinimo0) {
                                continue;
                            }

                            if (riga.LegameCanvas > 0) {
                                continue;
                            }
                            bool boInclusoNelCalcolo = true;
                            boInclusoNelCalcolo = true;
                            // A row is left out when GetCalcolaPrezzoRigaRound of the offer price
                            // is not above the row total.
                            if (riga.ProdottoInOfferta == 1 && riga.GetCalcolaPrezzoRigaRound(riga.PrezzoOfferta) <= riga.TotaleRiga)  {
                                boInclusoNelCalcolo = false;
                            }

                            if ((riga.ListinoPersonalizzato || riga.ListinoPersonalizzatoSconto) && riga.ListinoPersonalizzatoGenerato &&
                                riga.GetCalcolaPrezzoRigaRound(riga.PrezzoListino) <= riga.TotaleRiga) {
                                boInclusoNelCalcolo = false;
                            }
                            if (!boInclusoNelCalcolo) {
                                continue;
                            }
                            // RICARICO example: a Marginalita of 20 over ListinoMarginalita 10
                            // times 8 pieces, which is 80, gives 25.
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.RICARICO) {
                                ImponibileListinoMarg += riga.ListinoMarginalita * riga.Quantita;
                            }
                            // MARGINALITA example: the same 20 over a row total of 100 gives 20.
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.MARGINALITA) {
                                ImponibileListinoMarg += riga.TotaleRiga;
                            }
                            // FATTORE_K collects both sums and returns revenue over list cost: 100
                            // over 80 gives 1.25, and it returns 0 when the list cost is 0.
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K) {
                                ImponibileListinoMarg += riga.TotaleRiga;
                                ImponibileMarg += riga.ListinoMarginalita * riga.Quantita;

                            }
                        }
                    }
                    if (ImponibileListinoMarg != decimal.Zero) {
                        if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K) {
                            if (ImponibileMarg == decimal.Zero)
                                return decimal.Zero;
                            return ImponibileListinoMarg / ImponibileMarg;
                        }
                        // A zero base returns 0 instead of dividing.
                        return (this.STDT_Docrig.Sum(a => a.Marginalita) / ImponibileListinoMarg) * 100;
                    }
                    return decimal.Zero;
                }
                else if (!this.CalcMarginalitaEsclusoListiniPersOfferte) {
                    foreach (STDT_Docrig riga in this.STDT_Docrig) {
                        if (riga.Causale == "V" ||
                        riga.Causale == "O" ||
                        riga.Causale == "Oo") {
                            if (riga.ListinoMarginalita == 0 && riga.NoMarginalitaListinoMinimo0) {
                                continue;
                            }

                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.RICARICO) {
                                ImponibileListinoMarg += riga.ListinoMarginalita * riga.Quantita;
                            }
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.MARGINALITA) {
                                ImponibileListinoMarg += riga.TotaleRiga;
                            }
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K) {
                                ImponibileListinoMarg += riga.TotaleRiga;
                                ImponibileMarg += riga.ListinoMarginalita * riga.Quantita;

                            }
                        }
                    }
                    if (ImponibileListinoMarg != decimal.Zero) {
                        if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K) {
                            if (ImponibileMarg == decimal.Zero)
                                return decimal.Zero;
                            return ImponibileListinoMarg / ImponibileMarg;
                        }
                        return (this.STDT_Docrig.Sum(a => a.Marginalita) / ImponibileListinoMarg) * 100;
                    }
                    return decimal.Zero;
                }
                else {
                    foreach (STDT_Docrig riga in this.STDT_Docrig) {
                        if (riga.Causale == "V" ||
                        riga.Causale == "O" ||
                        riga.Causale == "Oo") {
                            if (riga.ListinoPersonalizzato && riga.Causale == "V") {
                                continue;
                            }
                            if (riga.ProdottoInOfferta == 1 &&
                                riga.PrezzoOfferta * riga.Quantita == riga.TotaleRiga &&
                                riga.Causale == "V") {
                                continue;
                            }
                            if (riga.LegameCanvas > 0) {
                                continue;
                            }
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.RICARICO) {
                                ImponibileListinoMarg += riga.ListinoMarginalita * riga.Quantita;
                            }
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.MARGINALITA) {
                                ImponibileListinoMarg += riga.TotaleRiga;
                            }
                            if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K) {
                                ImponibileListinoMarg += riga.TotaleRiga;
                                ImponibileMarg += riga.ListinoMarginalita * riga.Quantita;

                            }
                        }
                    }
                    if (ImponibileListinoMarg != decimal.Zero) {
                        if (this.TipoRicaricoMargine == Configurazioni.TIPO_RICARICO_MARGINE.FATTORE_K) {
                            if (ImponibileMarg == decimal.Zero)
                                return decimal.Zero;
                            return ImponibileListinoMarg / ImponibileMarg;
                        }
                        return (this.STDT_Docrig.Sum(a => a.Marginalita) / ImponibileListinoMarg) * 100;
                    }
                    return decimal.Zero;

                }
            }
        }

        //Totale quantità di acquisto
        public decimal TotaleQuantitaScaricate {
            // Rows with a positive SegnoRiga, leaving out RigaSpesa rows and negative NumeroRiga.
            // Rows with a sign of 0 fall into neither this total nor TotaleQuantitaCaricate.
            get {
                return this.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0 && !fa.RigaSpesa && fa.SegnoRiga > 0).Sum(a => a.Quantita);
            }
        }

        //Totale quantità di carico
        public decimal TotaleQuantitaCaricate {
            // Rows with a negative SegnoRiga. TotaleQuantitaDifferenza subtracts this from the
            // positive-sign total.
            get {
                return this.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0 && !fa.RigaSpesa && fa.SegnoRiga < 0).Sum(a => a.Quantita);
            }
        }

        //Totale differenza (quantità scaricate - quantità caricate)
        public decimal TotaleQuantitaDifferenza {
            get {
                return this.TotaleQuantitaScaricate - this.TotaleQuantitaCaricate;
            }
        }

        //Totale quantità
        public decimal TotaleQuantita {
            get {
                return this.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0 && !fa.RigaSpesa).Sum(a => a.Quantita);
            }
        }

        //Totale quantità escludendo i prodotti omaggi
        public decimal TotaleQuantitaEscludiOmaggi {
            get {
                return this.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0 && !fa.RigaSpesa && fa.OmaggioMerce == 0).Sum(a => a.Quantita);
            }
        }

        /// <summary>
        /// Sums the per-row taxed totals over every row, without the per-group tax rounding that
        /// TotaleDocumento uses.
        /// </summary>
        public decimal SommaTotaliRigheIvate {
            get {
                return this.STDT_Docrig.Sum(a => a.TotaleRigaIvata);
            }
        }

        /// <summary>
        /// Under split payment the payable total is the taxable amount alone, so NettoAPagare,
        /// BloccoAccMagDoc and the due date amount all leave the tax out.
        /// </summary>
        public decimal TotaleDocumentoSplitPayment {
            get {
                if (this.STDT_Intestazione.SplitPayment) {
                    return this.TotaleImponibile;
                }
                return this.TotaleDocumento;
            }
        }
        public decimal TotaleDocumento {
            get {
                return this.TotaleImponibile + this.TotaleImposta;
            }
        }

        public decimal TotaleDocumentoNettoOmaggi {
            get {
                return this.TotaleDocumento - this.TotaleOmaggi;
            }
        }

        //Collegato all'acconto
        public decimal NettoAPagare {
            // Example: no split payment, taxable 100, tax 22, gifts 10, Acconto 50 and no prior
            // collection give 62. The value turns negative when more is collected than is due.
            get {
                return this.TotaleDocumentoSplitPayment - this.TotaleOmaggi - this.Incasso;
            }
        }

        public decimal TotaleDocumentoSplitPaymentNettoOmaggi {
            get {
                return this.TotaleDocumentoSplitPayment - this.TotaleOmaggi;
            }
        }

        /// <summary>
        /// Amount collected beyond this document: 150 collected with 100 on the document gives 50.
        /// Zero or less collected gives 0.
        /// </summary>
        public decimal RecuperoCrediti {
            get {
                if (this.TotaleIncassato > 0) {
                    return this.TotaleIncassato - this.IncassoSuDocumento;
                }
                return 0;
            }
        }

        //disponibile
        public decimal Disponibile {
            // Credit limit from the header or destination record, minus exposure, minus this
            // document's payable amount. For example 1000 less 900 less 150 is -50, which triggers
            // BloccoFido. Collecting more on the document raises the result.
            get {
                decimal importofidomassimo = this.STDT_Intestazione.ImportoFidoMassimo;
                if (this.EstrattoContoPerDestinazione) {
                    importofidomassimo = this.STDT_Destinazione.ImportoFidoMassimo;
                }
                return importofidomassimo - this.Esposizione - this.NettoAPagare;
            }
        }

        //Esposizione + nettoapagare
        public decimal SaldoAttuale {
            get {
                return this.Esposizione + this.NettoAPagare;
            }
        }

        /// <summary>
        /// Sum of Acconto and IncassoSuDocumento; every payable and collection check goes through
        /// it.
        /// </summary>
        public decimal Incasso {
            get {
                return this.Acconto + this.IncassoSuDocumento;
            }
        }



        /// <summary>
        /// Leaves the rows and customer records null, so totals and blocks fail until they are set,
        /// as InizializzaTesta does.
        /// </summary>
        public STDT_Doctes() { }

        /// <summary>
        /// Shallow copy of a previous document: scalar values are copied, while customer records,
        /// configuration lists and row objects are shared. Fields not assigned here keep their
        /// defaults, among them ListinoMonteOmaggi, GruppiObbligatoriDocumento,
        /// DocumentiEscludiRiservati, List_STDT_Incassi and the cheque fields. A null argument
        /// gives a bare object, as the default constructor does.
        /// </summary>
        public STDT_Doctes(STDT_Doctes DocumentoPrecedente) {
            if (DocumentoPrecedente != null) {
                this.ID = DocumentoPrecedente.ID;
                this.TipoRicaricoMargine = DocumentoPrecedente.TipoRicaricoMargine;
                this.CodiceDocumento = DocumentoPrecedente.CodiceDocumento;
                this.TipoDocumento = DocumentoPrecedente.TipoDocumento;
                this.CodiceEsenzioneIvaDocumento = DocumentoPrecedente.CodiceEsenzioneIvaDocumento;
                this.NumeroDocumento = DocumentoPrecedente.NumeroDocumento;
                this.DataDocumento = DocumentoPrecedente.DataDocumento;
                this.CodiceCliente = DocumentoPrecedente.CodiceCliente;
                this.CodiceAgente = DocumentoPrecedente.CodiceAgente;
                this.Valuta = DocumentoPrecedente.Valuta;
                this.CodicePagamento = DocumentoPrecedente.CodicePagamento;
                this.ScontoTestata = DocumentoPrecedente.ScontoTestata;
                this.DataConsegna = DocumentoPrecedente.DataConsegna;
                this.ConsegnaPomeridiana = DocumentoPrecedente.ConsegnaPomeridiana;
                this.TipoConsegna = DocumentoPrecedente.TipoConsegna;
                this.NoteTesta = DocumentoPrecedente.NoteTesta;
                this.NotePiede = DocumentoPrecedente.NotePiede;
                this.TipoMonteOmaggio = DocumentoPrecedente.TipoMonteOmaggio;
                this.NumeroColli = DocumentoPrecedente.NumeroColli;
                this.Acconto = DocumentoPrecedente.Acconto;
                this.CodiceCessionario = DocumentoPrecedente.CodiceCessionario;
                this.Abbuono = DocumentoPrecedente.Abbuono;
                this.ScontoCassa = DocumentoPrecedente.ScontoCassa;
                this.CodiceMacchinario = DocumentoPrecedente.CodiceMacchinario;
                this.ImportoSpesePagamento = DocumentoPrecedente.ImportoSpesePagamento;
                this.DocumentoEliminato = DocumentoPrecedente.DocumentoEliminato;
                this.TargaAutomezzo = DocumentoPrecedente.TargaAutomezzo;
                this.NomeAgente = DocumentoPrecedente.NomeAgente;
                this.EmailAgente = DocumentoPrecedente.EmailAgente;
                this.TelefonoAgente = DocumentoPrecedente.TelefonoAgente;
                this.NomeDitta = DocumentoPrecedente.NomeDitta;
                this.Inviato = DocumentoPrecedente.Inviato;
                this.Consolidato = DocumentoPrecedente.Consolidato;
                this.ForzatoNonConsolidato = DocumentoPrecedente.ForzatoNonConsolidato;
                this.NomeFileModificato = DocumentoPrecedente.NomeFileModificato;
                this.NoteCliente = DocumentoPrecedente.NoteCliente;
                this.NoteAgente = DocumentoPrecedente.NoteAgente;
                this.NoteCorpoStampa = DocumentoPrecedente.NoteCorpoStampa;
                this.NoteTestaStampa = DocumentoPrecedente.NoteTestaStampa;
                this.SplitPaymentDicituraStampa = DocumentoPrecedente.SplitPaymentDicituraStampa;
                this.SplitPaymentDicituraStampaPosizioneCustom = DocumentoPrecedente.SplitPaymentDicituraStampaPosizioneCustom;
                this.Esposizione = DocumentoPrecedente.Esposizione;
                this.N_ScadenzeAperte = DocumentoPrecedente.N_ScadenzeAperte;
                this.N_GiorniRitardo = DocumentoPrecedente.N_GiorniRitardo;
                this.DescrizioneDocumento = DocumentoPrecedente.DescrizioneDocumento;
                this.DescrizionePagamento = DocumentoPrecedente.DescrizionePagamento;
                this.RiferimentoCaricoItegrativo = DocumentoPrecedente.RiferimentoCaricoItegrativo;
                this.NoListinoMinimoConListinoPersonalizzato = DocumentoPrecedente.NoListinoMinimoConListinoPersonalizzato;
                this.NoMarginalitaListinoMinimo0 = DocumentoPrecedente.NoMarginalitaListinoMinimo0;
                this.NoMarginalitaControlloImponibile0 = DocumentoPrecedente.NoMarginalitaControlloImponibile0;
                this.ImponibileMinimo = DocumentoPrecedente.ImponibileMinimo;
                this.ImponibileMassimo = DocumentoPrecedente.ImponibileMassimo;
                this.DocumentiBloccoImportoMassimo = DocumentoPrecedente.DocumentiBloccoImportoMassimo;
                this.TotaleDocumentoMinimoDaIncassare = DocumentoPrecedente.TotaleDocumentoMinimoDaIncassare;
                this.ImportoMonteOmaggiAgente = DocumentoPrecedente.ImportoMonteOmaggiAgente;
                // The configuration strings are copied as stored names; the setters translate only
                // the digits, so names pass through unchanged.
                this.ConfigControlloFido = DocumentoPrecedente.ConfigControlloFido;
                this.ConfigControlloSaldoPunti = DocumentoPrecedente.ConfigControlloSaldoPunti;
                this.ConfigControlloOmaggioPrezzoNoZero = DocumentoPrecedente.ConfigControlloOmaggioPrezzoNoZero;
                this.ConfigBloccoDataConsegna = DocumentoPrecedente.ConfigBloccoDataConsegna;
                this.Prefisso = DocumentoPrecedente.Prefisso;
                this.Suffisso = DocumentoPrecedente.Suffisso;
                this.PagamentiDaEscludereControlloFido = DocumentoPrecedente.PagamentiDaEscludereControlloFido;
                this.DocumentiDaEscludereDocDaContrFidoGiacMarg = DocumentoPrecedente.DocumentiDaEscludereDocDaContrFidoGiacMarg;
                this.NumeroDecimali = DocumentoPrecedente.NumeroDecimali;
                this.EtichettaMarginalita = DocumentoPrecedente.EtichettaMarginalita;
                this.DescrizioneBloccoIniziale = DocumentoPrecedente.DescrizioneBloccoIniziale;
                this.TipoPagamento = DocumentoPrecedente.TipoPagamento;
                this.TipoValorizzazioneDDT = DocumentoPrecedente.TipoValorizzazioneDDT;
                this.CodiceEsenzioneCliente = DocumentoPrecedente._CodiceEsenzioneCliente;
                this.TotaleIncassato = DocumentoPrecedente.TotaleIncassato;
                this.IncassoSuDocumento = DocumentoPrecedente.IncassoSuDocumento;
                this.idRagguppamentoIncassi = DocumentoPrecedente.idRagguppamentoIncassi;
                this.BloccoClienteIntestazioneDestinazione = DocumentoPrecedente.BloccoClienteIntestazioneDestinazione;
                this.BloccoDocumentoNumeroDocumento = DocumentoPrecedente.BloccoDocumentoNumeroDocumento;
                this.GestioneExtraFido = DocumentoPrecedente.GestioneExtraFido;
                this.BloccoAccMagTotDoc = DocumentoPrecedente.BloccoAccMagTotDoc;
                this.CalcMarginalitaEsclusoListiniPersOfferte = DocumentoPrecedente.CalcMarginalitaEsclusoListiniPersOfferte;
                this.CalcMarginalitaEsclusoPromozioni = DocumentoPrecedente.CalcMarginalitaEsclusoPromozioni;
                this.CalcListinoMinimoEsclusoListiniPersOfferte = DocumentoPrecedente.CalcListinoMinimoEsclusoListiniPersOfferte;
                this.CalcMarginalitaEscludiSconti = DocumentoPrecedente.CalcMarginalitaEscludiSconti;
                this.CalcMonteOmaggiEscludiOmaggioTotale = DocumentoPrecedente.CalcMonteOmaggiEscludiOmaggioTotale;
                this.ConfigMonteOmaggio = DocumentoPrecedente.ConfigMonteOmaggio;
                this.PagamentiBloccoIncassoTotale = DocumentoPrecedente.PagamentiBloccoIncassoTotale;
                this.DocumentiBloccoIncassoTotale = DocumentoPrecedente.DocumentiBloccoIncassoTotale;
                this.PagamentiIncassoAutomatico = DocumentoPrecedente.PagamentiIncassoAutomatico;
                this.DocumentiIncassoAutomatico = DocumentoPrecedente.DocumentiIncassoAutomatico;
                this.EstrattoContoPerDestinazione = DocumentoPrecedente.EstrattoContoPerDestinazione;
                this.StampaScontoExtra = DocumentoPrecedente.StampaScontoExtra;
                this.predocumento = DocumentoPrecedente.predocumento;
                this.STDT_Intestazione = DocumentoPrecedente.STDT_Intestazione;
                this.STDT_Destinazione = DocumentoPrecedente.STDT_Destinazione;
                this.STDT_Cessionario = DocumentoPrecedente.STDT_Cessionario;
                this.List_DescOmaggi = DocumentoPrecedente.List_DescOmaggi;
                this.predocumento_picking = DocumentoPrecedente.predocumento_picking;
                // Starts as an empty list so the copy never holds null, then shares the source's
                // list when there is one. GruppiMagazzinoInclusiResoGlobale below follows the same
                // rule.
                this.List_RighePickingPredocumento = new List<STDT_Predocumento>();
                if (DocumentoPrecedente.List_RighePickingPredocumento != null)
                    this.List_RighePickingPredocumento = DocumentoPrecedente.List_RighePickingPredocumento;
                this.GruppiMagazzinoInclusiResoGlobale = new List<string>();
                if (DocumentoPrecedente.GruppiMagazzinoInclusiResoGlobale != null)
                    this.GruppiMagazzinoInclusiResoGlobale = DocumentoPrecedente.GruppiMagazzinoInclusiResoGlobale;
                // A new list holding the same row objects as the source.
                this.STDT_Docrig = new List<STDT_Docrig>();
                if (DocumentoPrecedente.STDT_Docrig != null) {
                    foreach (STDT_Docrig riga in DocumentoPrecedente.STDT_Docrig) {
                        this.STDT_Docrig.Add(riga);
                    }
                }
            }
        }

        /// <summary>
        /// Loads number, type, exemption code and description from the document table entry for
        /// CodiceDocumento. The number is the counter plus one; the counter itself is increased
        /// only by PreDoctesToXML on save. When no entry matches, those fields keep their values,
        /// but prefix and suffix are still rebuilt.
        /// </summary>
        public void ImpostaNumero(List<STDT_Docana> List_Docana, List<STDT_Config> List_Config) {
            STDT_Docana Docana_temp = List_Docana.FirstOrDefault(m => m.CODICE_DOCUMENTO == this.CodiceDocumento);
            if (Docana_temp != null) {
                this.NumeroDocumento = (Docana_temp.Contatore + 1).ToString();
                this.TipoDocumento = Docana_temp.TipoDocumento;
                this.CodiceDocumento = Docana_temp.CODICE_DOCUMENTO;
                this.CodiceEsenzioneIvaDocumento = Docana_temp.CodiceEsenzione;
                this.DescrizioneDocumento = Docana_temp.Descrizione;
                // For type F the valuation is C unless the destination asks for E or F. Other
                // types take the destination's value, provided the destination is loaded.
                if (Docana_temp.TipoDocumento == "F") {
                    this.TipoValorizzazioneDDT = "C";
                    if (this.STDT_Destinazione != null && this.STDT_Destinazione.TipoValorizzazioneDDT == "E") {
                        this.TipoValorizzazioneDDT = "E";
                    }
                    if (this.STDT_Destinazione != null && this.STDT_Destinazione.TipoValorizzazioneDDT == "F") {
                        this.TipoValorizzazioneDDT = "F";
                    }
                }
                else if (this.STDT_Destinazione != null) {
                    this.TipoValorizzazioneDDT = this.STDT_Destinazione.TipoValorizzazioneDDT;
                }
            }
            // Prefix and suffix read CodiceAgente, CodiceDocumento and DataDocumento, so those
            // must already hold their final values.
            this.Prefisso = this.CreaPrefissoSuffisso(Configurazioni.getPrefissoStampa(ref List_Config, ""));
            this.Suffisso = this.CreaPrefissoSuffisso(Configurazioni.getSuffissoStampa(ref List_Config, ""));
        }

        /// <summary>
        /// Prepares a new document for the customer code StCodiceCliente. It loads the
        /// configuration switches and the header and destination records, picks the document type,
        /// fills agent, payment, discount and notes, computes exposure and numbers the document. It
        /// throws when the header record is missing, and returns false, with configuration already
        /// loaded, when the destination record is missing.
        /// </summary>
        public bool InizializzaTesta(List<STDT_Docana> List_Docana, List<STDT_Scadenze> List_Scadenze, List<STDT_Notecli> List_Notecli, List<STDT_NoteAgente> List_Noteage, List<STDT_Config> List_Config, List<STDT_Cessionari> List_Cessionari, List<STDT_DescOmaggi> List_DescOmaggi, STDT_Utenti Utente, string StCodiceCliente, int numeroDecimali, string etichettaMarginalita, bool boPredocumento, string Ditta) {
            string codicedocumento = "";
            // Reset so that an object being reinitialized does not keep groups from a previous
            // document.
            this.GruppiMagazzinoInclusiResoGlobale = new List<string>();

            //Il cliente deve essere bloccato nel testata del documento
            this.BloccoClienteIntestazioneDestinazione = Configurazioni.getBloccoClienteIntestazioneDestinazione(ref List_Config, "");

            //Chiedi conferma per il blocco del documento in presenza degli stessi numeri ma agenti diversi
            this.BloccoDocumentoNumeroDocumento = Configurazioni.getBloccoDocumentoNumeroDocumento(ref List_Config, "");

            //Controlla il fido extra e non visualizza errore di cliente fuori dal fido
            this.GestioneExtraFido = Configurazioni.getGestioneExtraFido(ref List_Config, "");
            this.BloccoAccMagTotDoc = Configurazioni.getBloccoIncassoMagTotDoc(ref List_Config, "");
            this.CalcMarginalitaEsclusoListiniPersOfferte = Configurazioni.getCalcMarginalitaEsclusoListiniPersOfferte(ref List_Config, "");
            this.CalcMarginalitaEsclusoPromozioni = Configurazioni.getCalcMarginalitaEsclusoPromozioni(ref List_Config, "");
            this.CalcListinoMinimoEsclusoListiniPersOfferte = Configurazioni.getCalcListinoMinimoEsclusoListiniPersOfferte(ref List_Config, "");
            this.CalcMarginalitaEscludiSconti = Configurazioni.getMarginalitaEscludiSconti(ref List_Config, "");
            this.CalcMonteOmaggiEscludiOmaggioTotale = Configurazioni.getOmaggioTotaleNoMonteOmaggi(ref List_Config, "");
            this.PagamentiDaEscludereControlloFido = Configurazioni.getEscludiPagamentiControlloFido(ref List_Config, "");
            this.PagamentiBloccoIncassoTotale = Configurazioni.getPagamentiBloccoIncassoTotale(ref List_Config, "");
            this.DocumentiBloccoIncassoTotale = Configurazioni.getCodiciDocumentoBloccoIncassoTotale(ref List_Config, "");
            this.PagamentiIncassoAutomatico = Configurazioni.getPagamentiIncassoAutomatico(ref List_Config, "");
            this.DocumentiIncassoAutomatico = Configurazioni.getDocumentiIncassoAutomatico(ref List_Config, "");
            this.DocumentiEscludiRiservati = Configurazioni.getDocumentiEscludiRiservati(ref List_Config, "");
            this.DocumentiDaEscludereDocDaContrFidoGiacMarg = Configurazioni.getEscludiDocDaContrFidoGiacMarg(ref List_Config, "");
            this.ListinoMonteOmaggi = Configurazioni.getListinoMonteOmaggio(ref List_Config, "");
            this.TipoRicaricoMargine = Configurazioni.getTipoRicaricoMargine(ref List_Config, "");
            this.GruppiObbligatoriDocumento = Configurazioni.getGruppiArticoliObbligatoriDocVendita(ref List_Config, "");
            this.SplitPaymentDicituraStampaPosizioneCustom = Configurazioni.getSplitPaymentDicituraStampaPosizioneCustom(ref List_Config, "");
            this.SplitPaymentDicituraStampa = Configurazioni.getSplitPaymentDicituraStampa(ref List_Config, "");
            this.List_DescOmaggi = List_DescOmaggi;
            this.predocumento = boPredocumento;
            AnagrafeManager ane_manager = new AnagrafeManager();
            // The header record is found through the destination code, so both records come from
            // the one customer code passed in.
            ANAGRAFE Intestazione = ane_manager.GetAnagrafica(ane_manager.GetIntestazioneFromCliente(StCodiceCliente));
            ANAGRAFE Destinazione = ane_manager.GetAnagrafica(StCodiceCliente);

            if (Intestazione == null) {
                throw new Exception("Intestazione cliente non trovata in archivio");
            }


            //ESTRAZIONE PARAMETRI DA ARCHIVI/TABELLE

            if (Destinazione != null) {

                // The document is chosen in three steps. First the destination's usual document
                // code is tried exactly. Next comes the first code in sorted order that starts
                // with it among types F, O, B, P and G. Last comes the first entry of those types
                // in list order. Example: a usual code FA with entries FA2 and FA1 picks FA1.
                STDT_Docana Docana_temp = List_Docana.FirstOrDefault(m => m.CODICE_DOCUMENTO == Destinazione.DocumentoAbituale);

                if (Docana_temp == null) {
                    Docana_temp = List_Docana.FindAll(m => m.CODICE_DOCUMENTO.StartsWith(Destinazione.DocumentoAbituale) && (m.TipoDocumento == "F" || m.TipoDocumento == "O" || m.TipoDocumento == "B" || m.TipoDocumento == "P" || m.TipoDocumento == "G")).OrderBy(ob => ob.CODICE_DOCUMENTO).FirstOrDefault();
                }

                if (Docana_temp != null) {
                    codicedocumento = Docana_temp.CODICE_DOCUMENTO;
                    this.TipoDocumento = Docana_temp.TipoDocumento;
                    this.CodiceEsenzioneIvaDocumento = Docana_temp.CodiceEsenzione;
                }
                else {
                    Docana_temp = List_Docana.FindAll(fi => fi.TipoDocumento == "F" || fi.TipoDocumento == "O" || fi.TipoDocumento == "B" || fi.TipoDocumento == "P" || fi.TipoDocumento == "G").FirstOrDefault();
                    if (Docana_temp != null) {
                        codicedocumento = Docana_temp.CODICE_DOCUMENTO;
                        this.TipoDocumento = Docana_temp.TipoDocumento;
                        this.CodiceEsenzioneIvaDocumento = Docana_temp.CodiceEsenzione;
                    }
                }

                // When no document was found, codicedocumento is still empty, so CodiceDocumento
                // becomes empty.
                this.NumeroDecimali = numeroDecimali;
                this.EtichettaMarginalita = etichettaMarginalita;
                this.CodiceDocumento = codicedocumento;
                this.CodiceCliente = Destinazione.CODICE;
                this.CodiceAgente = Utente.LOGIN;
                this.CodiceEsenzioneCliente = Destinazione.CodiceEsenzione;
                this.Valuta = Destinazione.Valuta;
                this.CodicePagamento = Destinazione.Pagamento;
                this.ScontoTestata = Destinazione.Sconto1;
                if (Destinazione.Sconto2 != null && Destinazione.Sconto2.Trim().Length > 0) {
                    if (this.ScontoTestata.Trim().Length == 0) {
                        this.ScontoTestata += Destinazione.Sconto2;
                    }
                    else {
                        this.ScontoTestata = this.ScontoTestata + "+" + Destinazione.Sconto2;
                    }
                }
                if (Destinazione.Sconto3 != null && Destinazione.Sconto3.Trim().Length > 0) {
                    if (this.ScontoTestata.Trim().Length == 0) {
                        this.ScontoTestata += Destinazione.Sconto3;
                    }
                    else {
                        this.ScontoTestata = this.ScontoTestata + "+" + Destinazione.Sconto3;
                    }
                }
                // The assignee is looked up only in CLIENTE mode; otherwise CodiceCessionario
                // keeps its current value.
                if (Configurazioni.getCessionarioModalitaGestione(ref List_Config, "") == Configurazioni.CessionarioModalita.CLIENTE) {
                    List<STDT_Cessionari> l = List_Cessionari.FindAll(a => a.CODICE_CLIENTE == this.CodiceCliente).ToList();
                    if (l.Count > 0) {
                        this.CodiceCessionario = l.FirstOrDefault().CODICE_CESSIONARIO;
                    }
                }
                this.TargaAutomezzo = Utente.Targa;
                this.NomeAgente = Utente.Cognome + " " + Utente.Nome;
                this.NomeDitta = Ditta;
                this.EmailAgente = Utente.Email;
                this.TelefonoAgente = Utente.Telefono;

                // The exposure counters start at zero and are filled by
                // ImpostaEsposizioneDodumento further down.
                this.NoteCliente = "";
                this.Esposizione = decimal.Zero;
                this.N_ScadenzeAperte = 0;
                this.N_GiorniRitardo = 0;

                this.NoteAgente = "";
                this.NoteCliente = "";
                this.NoteTestaStampa = "";
                this.NoteCorpoStampa = "";
                // Agent notes are joined with line breaks and then also become NoteTestaStampa.
                foreach (STDT_NoteAgente noteage in List_Noteage) {
                    if (this.NoteAgente.Trim().Length == 0) {
                        this.NoteAgente = noteage.Descrizione;
                    }
                    else {
                        this.NoteAgente = this.NoteAgente + Environment.NewLine + noteage.Descrizione;
                    }
                }

                this.NoteTestaStampa = this.NoteAgente;

                // Notes of type X go to NoteAgente and NoteCorpoStampa, and other types go to
                // NoteCliente. The destination's notes come first. The header's notes fill only a
                // kind the destination lacks, and entries with an empty customer code fill a kind
                // missing from both. A kind counts as present even when its text is empty, and
                // that still stops the fallback.
                bool boCondizioniDocumentoCliente = false;
                bool boDescrizioneDocumentoCliente = false;
                bool boCondizioniDocumentoIntestazione = false;
                bool boDescrizioneDocumentoIntestazione = false;
                foreach (STDT_Notecli notecli in List_Notecli.FindAll(a => a.CodiceCliente == Destinazione.CODICE)) {
                    if (notecli.Tipo == "X") {
                        boCondizioniDocumentoCliente = true;
                        if (notecli.Descrizione.Trim().Length > 0) {
                            this.NoteAgente = this.NoteAgente + (this.NoteAgente.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                            this.NoteCorpoStampa = this.NoteCorpoStampa + (this.NoteCorpoStampa.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                        }
                    }
                    else {
                        boDescrizioneDocumentoCliente = true;
                        if (notecli.Descrizione.Trim().Length > 0) {
                            this.NoteCliente = this.NoteCliente + (this.NoteCliente.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                        }
                    }
                }
                if (!boCondizioniDocumentoCliente || !boDescrizioneDocumentoCliente) {
                    foreach (STDT_Notecli notecli in List_Notecli.FindAll(a => a.CodiceCliente == Intestazione.CODICE)) {
                        if (notecli.Tipo == "X") {
                            if (!boCondizioniDocumentoCliente) {
                                boCondizioniDocumentoIntestazione = true;
                                if (notecli.Descrizione.Trim().Length > 0) {
                                    this.NoteAgente = this.NoteAgente + (this.NoteAgente.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                                    this.NoteCorpoStampa = this.NoteCorpoStampa + (this.NoteCorpoStampa.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                                }
                            }

                        }
                        else {
                            if (!boDescrizioneDocumentoCliente) {
                                boDescrizioneDocumentoIntestazione = true;
                                if (notecli.Descrizione.Trim().Length > 0) {
                                    this.NoteCliente = this.NoteCliente + (this.NoteCliente.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                                }
                            }
                        }
                    }

                }
                bool boPresenteCondizioniDocumento = false;
                if (boCondizioniDocumentoIntestazione || boCondizioniDocumentoCliente) {
                    boPresenteCondizioniDocumento = true;
                }
                bool boPresenteDescrizioneDocumento = false;
                if (boDescrizioneDocumentoIntestazione || boDescrizioneDocumentoCliente) {
                    boPresenteDescrizioneDocumento = true;
                }
                if (!boPresenteCondizioniDocumento || !boPresenteDescrizioneDocumento) {
                    foreach (STDT_Notecli notecli in List_Notecli.FindAll(a => a.CodiceCliente == "")) {
                        if (notecli.Tipo == "X") {
                            if (!boPresenteCondizioniDocumento) {
                                if (notecli.Descrizione.Trim().Length > 0) {
                                    this.NoteAgente = this.NoteAgente + (this.NoteAgente.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                                    this.NoteCorpoStampa = this.NoteCorpoStampa + (this.NoteCorpoStampa.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                                }
                            }
                        }
                        else {
                            if (!boPresenteDescrizioneDocumento) {
                                if (notecli.Descrizione.Trim().Length > 0) {
                                    this.NoteCliente = this.NoteCliente + (this.NoteCliente.Trim().Length > 0 ? Environment.NewLine : "") + notecli.Descrizione;
                                }
                            }
                        }
                    }
                }

                // For F and B with split payment and the default placement, the wording goes into
                // the notes; with the custom placement NoteSplitPayment supplies it instead.
                if (this.TipoDocumento == "F" || this.TipoDocumento == "B") {
                    if (Intestazione.SplitPayment && !this.SplitPaymentDicituraStampaPosizioneCustom) {
                        this.NoteAgente = this.NoteAgente + (this.NoteAgente.Trim().Length > 0 ? Environment.NewLine : "") + this.SplitPaymentDicituraStampa;
                        this.NoteCorpoStampa = this.NoteCorpoStampa + (this.NoteCorpoStampa.Trim().Length > 0 ? Environment.NewLine : "") + this.SplitPaymentDicituraStampa;
                    }
                }

                this.EstrattoContoPerDestinazione = Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
                this.StampaScontoExtra = Configurazioni.getStampeDocumentoScontoExtra(ref List_Config, "");
                // Exposure is computed for the destination code, with the per-destination setting
                // read just before it.
                this.ImpostaEsposizioneDodumento(List_Scadenze, List_Config, Destinazione.CODICE, this.EstrattoContoPerDestinazione);
                // The row list starts empty, which lets totals be read from here on.
                this.STDT_Docrig = new List<STDT_Docrig>();
                this.STDT_Intestazione = new ANAGRAFE();
                this.STDT_Intestazione = Intestazione;
                this.STDT_Destinazione = new ANAGRAFE();
                this.STDT_Destinazione = Destinazione;
                this.STDT_Cessionario = new ANAGRAFE();
                // Called after CodiceDocumento, CodiceAgente and STDT_Destinazione are set,
                // because it reads all three.
                this.ImpostaNumero(List_Docana, List_Config);

                // A minimum margin of 0 on either record is replaced by the configured default.
                // This changes the record objects obtained from AnagrafeManager, not copies of
                // them.
                if (this.STDT_Intestazione.MarginalitaMinima == 0) {
                    this.STDT_Intestazione.MarginalitaMinima = Configurazioni.getMarginalitaMin(ref List_Config, "");
                }

                if (this.STDT_Destinazione.MarginalitaMinima == 0) {
                    this.STDT_Destinazione.MarginalitaMinima = Configurazioni.getMarginalitaMin(ref List_Config, "");
                }
                this.NoListinoMinimoConListinoPersonalizzato = Configurazioni.getNoListinoMinimoConListinoPersonalizzato(ref List_Config, "");
                this.NoMarginalitaListinoMinimo0 = Configurazioni.getNoMarginalitaListinoMinimo0(ref List_Config, "");
                this.NoMarginalitaControlloImponibile0 = Configurazioni.getNoMarginalitaControlloImponibile0(ref List_Config, "");

                this.ImponibileMinimo = Configurazioni.getImportoMinDoc(ref List_Config, "");
                this.ImponibileMassimo = Configurazioni.getImportoMaxDoc(ref List_Config, "");
                this.DocumentiBloccoImportoMassimo = Configurazioni.getCodiciDocumentoImportoMaxDoc(ref List_Config, "");
                this.TotaleDocumentoMinimoDaIncassare = Configurazioni.getImportoMinDocDaIncassare(ref List_Config, "");
                this.ImportoMonteOmaggiAgente = Configurazioni.getImportoMonteOmaggioAgente(ref List_Config, "");
                this.Consolidato = Convert.ToInt16(Configurazioni.getDOCCONSOLIDATO(ref List_Config, ""));
                this.ForzatoNonConsolidato = 0;
                // For the six non-sales types the credit check is forced to NO; other types take
                // the configured level.
                if (Docana_temp.TipoDocumento == "C" ||
                    Docana_temp.TipoDocumento == "X" ||
                    Docana_temp.TipoDocumento == "Y" ||
                    Docana_temp.TipoDocumento == "S" ||
                    Docana_temp.TipoDocumento == "I" ||
                    Docana_temp.TipoDocumento == "R") {
                    this.ConfigControlloFido = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.ControlliEnum.NO);
                }
                else {
                    this.ConfigControlloFido = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.getControlloFido(ref List_Config, ""));
                }
                this.ConfigBloccoDataConsegna = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.getConfigBloccoDataConsegna(ref List_Config, ""));
                this.ConfigMonteOmaggio = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.getControlloMonteOmaggio(ref List_Config, ""));
                this.ConfigControlloSaldoPunti = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.getControlloSaldoPunti(ref List_Config, ""));
                this.ConfigControlloOmaggioPrezzoNoZero = Enum.GetName(typeof(Configurazioni.ControlliEnum), Configurazioni.getControlloOmaggioPrezzoNoZero(ref List_Config, ""));
                // Presets yesterday when the delivery date check is active, so the check does not
                // pass until a valid date is entered.
                if ((Configurazioni.ControlliEnum)Enum.Parse(typeof(Configurazioni.ControlliEnum), this.ConfigBloccoDataConsegna, true) != Configurazioni.ControlliEnum.NO) {
                    this.DataConsegna = DateTime.Now.AddDays(-1);
                }

                this.TipoConsegna = "";
                // The first delivery type returned by TipiConsegnaManager becomes the default;
                // when there is none, the field stays empty.
                TipiConsegnaManager t = new TipiConsegnaManager();
                if (t.GetTipiConsegnaCount() > 0) {
                    this.TipoConsegna = t.GetTipiConsegna().FirstOrDefault().CODICE;
                }
                this.idRagguppamentoIncassi = "";
                this.TotaleIncassato = decimal.Zero;
                this.IncassoSuDocumento = decimal.Zero;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the exposure, open items and days overdue computed by
        /// IncassiManager.ImpostaEsposizione into the document. It can be called again to refresh
        /// them.
        /// </summary>
        public void ImpostaEsposizioneDodumento(List<STDT_Scadenze> List_Scadenze, List<STDT_Config> List_Config, string CodiceCliente, bool EstrattoContoPerDestinazione) {
            IncassiManager incmanager = new IncassiManager();
            decimal Esposizione = decimal.Zero;
            int N_ScadenzeAperte = 0;
            int N_GiorniRitardo = 0;
            incmanager.ImpostaEsposizione(List_Scadenze, List_Config, CodiceCliente, EstrattoContoPerDestinazione, out Esposizione, out N_ScadenzeAperte, out N_GiorniRitardo);
            this.Esposizione = Esposizione;
            this.N_ScadenzeAperte = N_ScadenzeAperte;
            this.N_GiorniRitardo = N_GiorniRitardo;
        }

        private string CreaPrefissoSuffisso(string p) {
            return p.Replace("@A@", this.CodiceAgente).Replace("@T@", this.CodiceDocumento).Replace("@YY@", this.DataDocumento.Year.ToString().Substring(2))
                                                         .Replace("@YYYY@", this.DataDocumento.Year.ToString());
        }

        #region "Metodi Eseguiti prima dell'inserimento"
        //Assegna al campo id il numero relativo all'ultima id utilizzato+1
        public void AssegnaID(int ULTIMOID) {
            // Stores ULTIMOID as given, so any increment is up to the caller. The negated ID keys
            // the due date record and its collections.
            this.ID = ULTIMOID;
        }

        /// <summary>
        /// True marks the document consolidated with 1, and false clears it to 0.
        /// </summary>
        public void Consolida(bool Operazione) {
            if (Operazione) {
                this.Consolidato = 1;
            }
            else {
                this.Consolidato = 0;
            }
        }

        //Aggiorna i monteomaggi e canvas in relazione alle quantità utilizzate
        public string MovimentaMonteomaggi(ref List<STDT_Canvas> List_Canvas, ref List<STDT_Config> List_Config, int InsElim, string FileConfigXML, string FileCanvasXML) {
            //Utilizzato se nel documento non ci sono omaggi associato al monte omaggio canvas
            // ma ci sono articoli omaggi con prezzo diverso da 0
            decimal TotaleOmaggioListinoArticoloOmaggio = 0;
            // InsElim is 1 when saving and -1 when reversing. Each canvas-linked goods-gift row
            // takes its row total off the matching canvas allowance, or gives it back on reversal.
            // Rows whose canvas is not in List_Canvas are passed over, and the canvas file is
            // rewritten in every case.
            foreach (STDT_Docrig Riga in this.STDT_Docrig.FindAll(a => a.FlagMonteOmaggiCanvas && a.OmaggioMerce == 1)) {
                STDT_Canvas temp_canvas = List_Canvas.Find(a => a.CODICE == Riga.CodiceCanvas);
                if (temp_canvas != null) {
                    temp_canvas.MonteOmaggi -= Riga.TotaleRiga * InsElim;
                }
            }
            Func_Serializer.ListToXML<STDT_Canvas>(ref List_Canvas, FileCanvasXML);
            // With a list selected, zero-priced goods gifts are also valued at that list price
            // times quantity, and this amount is added to the allowance movement below.
            if (this.ListinoMonteOmaggi > 0) {
                foreach (STDT_Docrig Riga in this.STDT_Docrig.FindAll(a => a.PrezzoUnitario == 0 && a.OmaggioMerce == 1)) {
                    switch (this.ListinoMonteOmaggi) {
                        case 1: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino1 * Riga.Quantita; break;
                        case 2: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino2 * Riga.Quantita; break;
                        case 3: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino3 * Riga.Quantita; break;
                        case 4: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino4 * Riga.Quantita; break;
                        case 5: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino5 * Riga.Quantita; break;
                        case 6: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino6 * Riga.Quantita; break;
                        case 7: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino7 * Riga.Quantita; break;
                        case 8: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino8 * Riga.Quantita; break;
                        case 9: TotaleOmaggioListinoArticoloOmaggio += Riga.Listino9 * Riga.Quantita; break;
                    }
                }
            }

            // Runs only when the gift allowance configuration is ON. A customer with its own
            // allowance, on types B, F, O and G, is charged through
            // AnagrafeManager.MovimentaMonteOmaggi and TipoMonteOmaggio becomes C. A customer with
            // -1 moves the agent's configured amount with the opposite sign, for any type, and
            // TipoMonteOmaggio becomes A. Example: gifts 40, canvas 10 and zero-priced list value
            // 5 on save pass 35 for the customer, or -35 for the agent.
            if (Configurazioni.getConfigMonteOmaggio(ref List_Config, "OFF") == Configurazioni.ConfigMonteOmaggio.ON) {
                AnagrafeManager anaManager = new AnagrafeManager();
                ANAGRAFE Cliente = anaManager.GetAnagrafica(this.CodiceCliente);
                if (Cliente == null) {
                    // Failures come back as text starting with the method name instead of as
                    // exceptions, and an empty string means success.
                    return "[MovimentaMonteomaggi] Anagrafica " + this.CodiceCliente + " non presente in archivio";
                }
                if (Cliente.MonteOmaggio != -1) {
                    if (this.TipoDocumento == "B" || this.TipoDocumento == "F" || this.TipoDocumento == "O" || this.TipoDocumento == "G") {
                        decimal Totale = (this.TotaleOmaggioImponibilePerMonteOmaggi - this.TotaleOmaggioCanvas + TotaleOmaggioListinoArticoloOmaggio) * InsElim;
                        try {
                            anaManager.MovimentaMonteOmaggi(Cliente, Totale);
                            this.TipoMonteOmaggio = "C";
                        }
                        catch (Exception e) {
                            return "[MovimentaMonteomaggi] errore in aggiornamento movimenta monteomaggio cliente " + this.CodiceCliente + ": " + e.Message;
                        }
                    }
                }
                else {
                    Configurazioni.setImportoMonteOmaggioAgente(ref List_Config, FileConfigXML, (this.TotaleOmaggioImponibilePerMonteOmaggi - this.TotaleOmaggioCanvas + TotaleOmaggioListinoArticoloOmaggio) * (InsElim * -1), false);
                    this.TipoMonteOmaggio = "A";
                }
            }
            return "";
        }
        #endregion
        //Inserisce una scadenza in archivio e incasso associato
        public void InserisciScadenza(ref List<STDT_Scadenze> Scadenze, List<STDT_Docana> List_Docana, List<STDT_TipiPagamento> List_TipiPagamento, string FilePathScadenze, int raggruppamentoIDIncasso, ref bool GeneraIdRaggruppamentoIncasso, string FilePathDocumenti, bool ripristina, bool EstrattoContoPerDestinazione) {
            // Uses the current time as the due date.
            InserisciScadenza(ref Scadenze, List_Docana, List_TipiPagamento, FilePathScadenze, raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso, FilePathDocumenti, ripristina, System.DateTime.Now, EstrattoContoPerDestinazione);
        }
        public void InserisciScadenza(ref List<STDT_Scadenze> Scadenze, List<STDT_Docana> List_Docana, List<STDT_TipiPagamento> List_TipiPagamento, string FilePathScadenze, int raggruppamentoIDIncasso, ref bool GeneraIdRaggruppamentoIncasso, string FilePathDocumenti, bool ripristina, DateTime DataScadenzaPartitaAperta, bool EstrattoContoPerDestinazione) {
            // Creates a due date record keyed by the negated document ID, so that
            // PostDoctesFromXML can find and remove it. Its amount is NettoAPagare plus Acconto
            // plus IncassoSuDocumento, which comes back to the payable total less gifts: 122 less
            // 10 gives 112 however much was collected.
            string CodiceClienteScadenza = this.CodiceCliente.Trim();
            if (!EstrattoContoPerDestinazione) {
                CodiceClienteScadenza = this.CodiceCliente.Substring(0, 6) + "00";
            }
            STDT_Scadenze Scadenza = new STDT_Scadenze();
            Scadenza.CodiceCliente = CodiceClienteScadenza;
            Scadenza.CodiceDocumento = this.CodiceDocumento;
            Scadenza.DataDocumento = this.DataDocumento;
            Scadenza.DataScadenza = DataScadenzaPartitaAperta;
            Scadenza.DataScadenzaUp = DataScadenzaPartitaAperta;
            Scadenza.ID = -ID;
            Scadenza.ImportoFattura = this.TotaleDocumentoSplitPayment;
            Scadenza.ImportoScadenza = this.NettoAPagare + this.Acconto + this.IncassoSuDocumento;
            Scadenza.NumeroDocumento = this.NumeroDocumento;
            Scadenze.Add(Scadenza);
            try {
                // The whole list is written at once, and a write failure is rethrown with the
                // method name prefixed.
                Func_Serializer.ListToXML<STDT_Scadenze>(ref Scadenze, FilePathScadenze);
            }
            catch (Exception e) {
                throw new Exception("[InserisciScadenza] Errore durante il serialize delle scadenze:" + e.Message);
            }
            // On a normal save a positive Acconto becomes a collection, and
            // GeneraIdRaggruppamentoIncasso is set for the caller.
            if (!ripristina) {
                if (this.Acconto > decimal.Zero) {
                    GeneraIdRaggruppamentoIncasso = true;
                    try {
                        this.InserisciIncasso(Scadenza, List_Docana, List_TipiPagamento, raggruppamentoIDIncasso, FilePathDocumenti);
                    }
                    catch (Exception e) {
                        throw new Exception("[InserisciScadenza] Errore durante l'inserimento dell'incasso della scadenza generata:" + e.Message);
                    }
                }
            }
            else {
                // When restoring, the collections saved with the document in List_STDT_Incassi
                // that IncassiManager no longer holds are saved again; Except compares them using
                // INCASSI's own equality.
                try {
                    IncassiManager incmanager = new IncassiManager();
                    List<INCASSI> List_Incassi = incmanager.GetIncassi(false);
                    List<INCASSI> List_Incassi_Ric = this.List_STDT_Incassi.Except(List_Incassi).ToList();
                    incmanager.SalvaIncassi(List_Incassi_Ric);

                }
                catch (Exception e) {
                    throw new Exception("[InserisciScadenza] Errore durante il ripristino degli incassi:" + e.Message);
                }
            }
        }
        //Inserimento degli incassi al momento dell'inserimento del documento
        public void InserisciIncasso(STDT_Scadenze Scadenza, List<STDT_Docana> List_Docana, List<STDT_TipiPagamento> List_TipiPagamento, int raggruppamentoIDIncasso, string FilePathDocumenti) {
            // Acco is 1 for payment type A. The collection is built from the due date record with
            // Acconto as its amount and the record's DataScadenzaUp as its date, then saved with
            // the cheque fields and the grouping number.
            int Acco = 0;
            if (this.TipoPagamento == "A") {
                Acco = 1;
            }
            IncassiManager incmanager = new IncassiManager();
            INCASSI Incasso = incmanager.InizializzaIncasso(Scadenza, this.Acconto, Scadenza.DataScadenzaUp);
            List<INCASSI> List_Incassi = new List<INCASSI>();
            List_Incassi.Add(Incasso);
            List<STDT_Scadenze> Scadenze = new List<STDT_Scadenze>();
            incmanager.SalvaIncasso(List_Incassi, List_Docana, Acco, this.TipoPagamento, this.DataValutaAssegno, this.NumeroAssegno, this.ImportoAssegno, "", raggruppamentoIDIncasso, FilePathDocumenti, false, false, ref Scadenze, List_TipiPagamento);
        }
        //Metodo principale per la gestione dell'inserimento del documento con tutte le integrazioni
        public void PreDoctesToXML(ref List<STDT_Config> List_Config, string FileConfigXML, ref List<STDT_Scadenze> List_Scadenze, string FilePathScadenzeXML, ref List<STDT_Canvas> List_Canvas, string FileCanvasXML, ref List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_Pagament> List_Pagament, List<STDT_TipiPagamento> List_TipiPagamento, string FilePathDocanaXML, int ULTIMOID, bool boPrimaVolta, bool SaveFileTemp, int raggruppamentoIDIncasso, ref bool GeneraIdRaggruppamentoIncasso, bool EstrattoContoPerDestinazione) {
            // Save path. The ID is assigned first because the due date and collections use its
            // negative. Without a document table entry for the code, the stock, gift, counter and
            // due date steps are all skipped, and only the assignee and the type-C reference below
            // run.
            AnagrafeManager Manager = new AnagrafeManager();
            this.AssegnaID(ULTIMOID);
            int pos = List_Docana.FindIndex(m => m.CODICE_DOCUMENTO == this.CodiceDocumento);
            if (pos >= 0) {
                STDT_Docana Docana = List_Docana[pos];

                bool boCaricoDocumentoContabile = false;
                bool boResoDocumentoContabile = false;
                if (Docana.TipoDocumento == "C") {
                    boCaricoDocumentoContabile = true;
                }

                if (Docana.TipoDocumento == "R") {
                    boResoDocumentoContabile = true;
                }
                //Valorizza il campo descrizione pagamento
                STDT_Pagament Pag_Result = List_Pagament.FirstOrDefault(m => m.CODICE == this.CodicePagamento);
                // A missing payment code or payment description stops the save with an exception
                // before any stock moves.
                this.DescrizionePagamento = "";
                if (Pag_Result != null) {
                    if (Pag_Result.Descrizione != null) {
                        this.DescrizionePagamento = Pag_Result.Descrizione;
                    }
                    else {
                        throw new Exception("Codice pagamento cliente non trovato in archivio");
                    }
                }
                else {
                    throw new Exception("Codice pagamento cliente non trovato in archivio");
                }

                Configurazioni.CaricoIntegrativoColonna PosColonna = Configurazioni.getCaricoIntegrativoPosColonna(ref List_Config, "");

                bool ValorizzaCampoEliminaMagazzino = Configurazioni.getResoGlobaleEliminaMagazzino(ref List_Config, "");

                // Stock moves with sign 1 here; PostDoctesFromXML moves the same rows with -1 and
                // with both carico and reso flags false.
                MagazzinoManager magmanager = new MagazzinoManager();
                magmanager.MovimentaMagazzinoFromDocumento(this.STDT_Docrig, this.TipoDocumento, 1, boCaricoDocumentoContabile, boResoDocumentoContabile, ValorizzaCampoEliminaMagazzino, PosColonna, this.GruppiMagazzinoInclusiResoGlobale);
                // Gift allowances move with sign 1 before collection is decided, using the gift
                // totals of the rows as saved.
                this.MovimentaMonteomaggi(ref List_Canvas, ref List_Config, 1, FileConfigXML, FileCanvasXML);
                // The first real save of an edited document deletes its edit file and clears the
                // collection totals. Otherwise the counter increases and today's date is recorded,
                // except on temporary saves, and the document table is written back either way.
                if (this.NomeFileModificato != "" && boPrimaVolta != false && !SaveFileTemp) {
                    this.idRagguppamentoIncassi = "";
                    this.TotaleIncassato = decimal.Zero;
                    this.IncassoSuDocumento = decimal.Zero;
                    System.IO.File.Delete(this.NomeFileModificato);
                }
                else {
                    if (!SaveFileTemp) {
                        Docana.Contatore = Docana.Contatore + 1;
                        Docana.DataUltimoDocumento = System.DateTime.Today;
                        List_Docana[pos] = Docana;
                    }
                    Func_Serializer.ListToXML<STDT_Docana>(ref List_Docana, FilePathDocanaXML);
                }

                STDT_ModuliConfig temp_moduli = List_ModuliConfig.FirstOrDefault(fi => fi.TIPODOCUMENTO == Docana.TipoDocumento);

                // Automatic collection is decided after stock and counters and before the due
                // date, so the due date's collection sees the full Acconto. Zeroing first matters
                // because NettoAPagare subtracts Acconto. An empty TipoPagamento becomes C only
                // when due dates will be generated.
                if (this.PagamentiIncassoAutomatico.Count > 0 &&
                    this.PagamentiIncassoAutomatico.Exists(exi => exi == this.CodicePagamento)) {
                    this.Acconto = 0;
                    this.Acconto = this.NettoAPagare;
                    if (Docana.GeneraScadenze == 1 || (temp_moduli != null && temp_moduli.GeneraScadenze == 1)) {
                        if (this.TipoPagamento == "") {
                            this.TipoPagamento = "C";
                        }
                    }
                }
                if (this.DocumentiIncassoAutomatico.Count > 0 &&
                    this.DocumentiIncassoAutomatico.Exists(exi => exi == this.CodiceDocumento)) {
                    this.Acconto = 0;
                    this.Acconto = this.NettoAPagare;
                    if (Docana.GeneraScadenze == 1 || (temp_moduli != null && temp_moduli.GeneraScadenze == 1)) {
                        if (this.TipoPagamento == "") {
                            this.TipoPagamento = "C";
                        }
                    }
                }

                // Verifica se esiste una serie di pagamenti da inserire dovuto ad un acconto
                if (Docana.GeneraScadenze == 1 || (temp_moduli != null && temp_moduli.GeneraScadenze == 1)) {
                    // Due dates are generated when either the document table flag or the module
                    // configuration for the type asks for them. They are dated on DataDocumento,
                    // and an empty documents path is passed on.
                    this.InserisciScadenza(ref List_Scadenze, List_Docana, List_TipiPagamento, FilePathScadenzeXML, raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso, "", false, this.DataDocumento, EstrattoContoPerDestinazione);
                }
            }

            // The assignee record is reloaded on every save. When it is found, its DDT valuation
            // replaces the document's; when it is not, STDT_Cessionario becomes null.
            ANAGRAFE Cessionario = Manager.GetAnagrafica(this.CodiceCessionario);
            this.STDT_Cessionario = Cessionario;
            if (this.STDT_Cessionario != null) {
                this.TipoValorizzazioneDDT = this.STDT_Cessionario.TipoValorizzazioneDDT;
            }

            // The reference names the first type-C document table entry by code and counter, plus
            // the last document date when one is set.
            STDT_Docana docanaTemp = List_Docana.FirstOrDefault(m => m.TipoDocumento == "C");
            this.RiferimentoCaricoItegrativo = "";
            if (docanaTemp != null) {
                this.RiferimentoCaricoItegrativo = docanaTemp.CODICE_DOCUMENTO + " " + docanaTemp.Contatore + (docanaTemp.DataUltimoDocumento == DateTime.MinValue ? "" : " del " + docanaTemp.DataUltimoDocumento.ToString());
            }

        }

        /// <summary>
        /// Reverses a saved document when boModifica is true and does nothing otherwise. The
        /// collections are read before serializing, so the edit copy carries them for
        /// InserisciScadenza to restore. The object is written to FilePath and copied to
        /// FilePathMod, and File.Copy fails if that file exists; the temporary file is then
        /// deleted. Stock and gift allowances move back with -1, the collections of the document
        /// and its group are deleted, and the due date with the negated ID is removed.
        /// </summary>
        public void PostDoctesFromXML(string FilePath, string FilePathMod, bool boModifica, ref List<STDT_Canvas> List_Canvas, ref List<STDT_Config> List_Config, string FileConfigXML, string FileCanvasXML, ref List<STDT_Scadenze> List_Scadenze, string FilePathScadenzeXML) {
            // Se modificato il documento, bisogna spostarlo nelle modifiche temporanee
            if (boModifica) {
                IncassiManager incmanager = new IncassiManager();
                // An empty grouping id becomes -1 in the lookup.
                this.List_STDT_Incassi = incmanager.GetIncassiForModificaDocumento(-ID, this.idRagguppamentoIncassi.Trim().Length > 0 ? Convert.ToDecimal(this.idRagguppamentoIncassi) : -1);
                STDT_Doctes Doc = this;
                Func_Serializer.StructToXML<STDT_Doctes>(ref Doc, FilePath);

                System.IO.File.Copy(FilePath, FilePathMod);

                // Elimina il file non modificato temporaneo
                if (System.IO.File.Exists(FilePath)) {
                    System.IO.File.Delete(FilePath);
                }

                Configurazioni.CaricoIntegrativoColonna PosColonna = Configurazioni.getCaricoIntegrativoPosColonna(ref List_Config, "");
                bool ValorizzaCampoEliminaMagazzino = Configurazioni.getResoGlobaleEliminaMagazzino(ref List_Config, "");
                MagazzinoManager magmanager = new MagazzinoManager();
                magmanager.MovimentaMagazzinoFromDocumento(this.STDT_Docrig, this.TipoDocumento, -1, false, false, ValorizzaCampoEliminaMagazzino, PosColonna, Doc.GruppiMagazzinoInclusiResoGlobale);
                this.MovimentaMonteomaggi(ref List_Canvas, ref List_Config, -1, FileConfigXML, FileCanvasXML);

                // Modifica Incasso
                incmanager.EliminaIncassiByID(-this.ID);

                // A positive TotaleIncassato requires idRagguppamentoIncassi to hold a number,
                // because Convert.ToDecimal parses it here.
                if (this.TotaleIncassato > decimal.Zero) {
                    incmanager.EliminaIncassiByIDRaggruppamentoIncassi(Convert.ToDecimal(this.idRagguppamentoIncassi));
                }


                // eliComScadenza, rimozione della vecchia scadenza associata alla modifica
                List_Scadenze.RemoveAll(a => a.ID == -this.ID);
                // The due date file is rewritten only when a path is given.
                if (FilePathScadenzeXML.Trim().Length > 0) {
                    Func_Serializer.ListToXML<STDT_Scadenze>(ref List_Scadenze, FilePathScadenzeXML);
                }

            }
        }

        /// <summary>
        /// Joins the code of each hard head block with plus signs in a fixed order: SAP, OPZ, FID,
        /// RIG, MAR, DOM, DIM, DOS, PAG, TRA, INC, CON, CLI, ACC, MON, GAO. The same set of blocks
        /// therefore always gives the same text. Example: credit and margin blocks give FID+MAR.
        /// </summary>
        private string CodiciFunzioniSblocco() {
            string codfunzioni = "";
            if (this.BloccoSaldoPunti == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "SAP";
            }
            if (this.BloccoOmaggioPrezzoNoZero == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "OPZ";
            }

            if (this.BloccoFido == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                // With GestioneExtraFido on and a negative Disponibile, the amount over the limit
                // follows in brackets: a Disponibile of -50 gives FID[50].
                codfunzioni += "FID" + (this.GestioneExtraFido ? (this.Disponibile < 0 ? "[" + (-this.Disponibile).ToString() + "]" : "") : "");
            }

            if (this.BloccoRighe == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "RIG";
            }

            if (this.BloccoMarginalitaMin == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "MAR";
            }

            if (this.BloccoImportoMinDoc == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "DOM";
            }

            if (this.BloccoImportoMaxDoc == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "DIM";
            }

            if (this.BloccoImportoMinDocDaIncassare == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "DOS";
            }

            if (this.BloccoIncassoTotaleDocumentoSuCodicePagamento == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "PAG";
            }

            if (this.BloccoEmissioneArchiviDaRicevere) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "TRA";
            }

            if (this.BloccoIncassoTotaleDocumentoSuCodiceDocumento == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "INC";
            }

            // Left out on the initial description, as in DescrizioneBlocco.
            if (this.BloccoDataConsegna == 2 && !this.DescrizioneBloccoIniziale) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "CON";
            }

            if (this.BloccoCliente == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "CLI";
            }
            if (this.BloccoAccMagDoc == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "ACC";
            }
            if (this.BloccoMonteOmaggi == 2) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "MON";
            }

            if (this.BloccoGruppiObbligatori) {
                if (codfunzioni.Trim().Length > 0) {
                    codfunzioni += "+";
                }
                codfunzioni += "GAO";
            }

            return codfunzioni;
        }
        /// <summary>
        /// Customer code, optionally the document number, then a dash and the block codes:
        /// 00012301-FID+MAR, or 0001230115-FID+MAR with number 15 and
        /// BloccoDocumentoNumeroDocumento on.
        /// </summary>
        private string FunzioneSblocco() {
            string funzione = CodiceCliente;
            if (this.BloccoDocumentoNumeroDocumento)
                funzione = funzione + NumeroDocumento;

            funzione = funzione + "-" + this.CodiciFunzioniSblocco();
            return funzione;
        }

        /// <summary>
        /// Customer code, then PAG, the current payment code and the new one, joined by dashes:
        /// current 001 and new 002 give 00012301-PAG-001-002.
        /// </summary>
        public string FunzioneSbloccoPagamento(string CodicePagamentoNew) {
            string funzione = CodiceCliente;
            string campi = "";
            campi = campi + "PAG" + "-" + this.CodicePagamento + "-" + CodicePagamentoNew;
            funzione = funzione + "-" + campi;
            return funzione;
        }

        /// <summary>
        /// Property forms of FunzioneSblocco and CodiciFunzioniSblocco; each read recomputes every
        /// block.
        /// </summary>
        public string GetFunzioneSblocco {
            get { return this.FunzioneSblocco(); }
        }

        public string GetCodiciFunzioniSblocco {
            get { return this.CodiciFunzioniSblocco(); }
        }
    }
}
