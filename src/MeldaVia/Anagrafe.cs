/*
 * Builds and serves the customer-record view. getQueryFile fixes six display groups, each with its
 * column list, its querybase name (ANAGRAFICA, ANAGRAFICA_SEDE, FIDO, ESTRATTO_CONTO) and, for the
 * statement group, its sort order. InizializzaQuery writes that list to an XML file. getDatiView
 * and getStructView pass a file path on to ZE_View with TipoView.ANAGRAFE. STQV_Anagrafica holds
 * one get_ method per querybase name: each builds an AnagrafeManager, reads the customer and maps
 * the rows into STDV_Anagrafe, STDV_FIDO or list types, while QueryBaseAttribute marks each
 * method's flags. Payment descriptions and open items are read from the ZE_View.Archivi lists,
 * which are shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Sql;
using System.Web;
using System.Xml.Serialization;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using PELLEDEX;
namespace MeldaVia
{
    /// <summary>
    /// Static entry points for the view, plus the nested query class and the record types that the
    /// queries return.
    /// </summary>
    public class ViewAnagrafe
    {
        /// <summary>
        /// precondizione la lista ritornata da INIZIALIZZA deve esistere
        /// </summary>
        public static List<ZE_View.STDV_DATIGRUPPI> getDatiView(string FilePath,string codice_cliente,bool isConnect,bool EstrattoContoPerDestinazione,bool ScadenzeZippyTop)
        {
            // Fixes the view type to ANAGRAFE and passes the other arguments unchanged to
            // ZE_View.getDatiView.
            return ZE_View.getDatiView(FilePath, ZE_View.TipoView.ANAGRAFE, codice_cliente, isConnect, EstrattoContoPerDestinazione, ScadenzeZippyTop);
        }
        /// <summary>
        /// /resituisce la struttura della view in base ai permessi dell'utente
        /// </summary>
        public static List<ZE_View.STDT_VIEWGRUPPO_STRUCT> getStructView(string FilePath)
        {
            // Takes no customer code: only the file path and the ANAGRAFE view type are passed on.
            return ZE_View.getStructView(FilePath,ZE_View.TipoView.ANAGRAFE);
        }
        /// <summary>
        /// Method names are get_ followed by a querybase string used in getQueryFile. The tabular
        /// methods take a filter string, filter values and a sort string before the two flags, and
        /// the others take only the customer code and the flags.
        /// </summary>
        public class STQV_Anagrafica
        {
            /// <summary>
            /// MappaEnabled is true here and on get_ANAGRAFICA_SEDE only. The Mappa group in
            /// getQueryFile uses this query's name, ANAGRAFICA.
            /// </summary>
            [QueryBase(MappaEnabled = true)]
            public ViewAnagrafe.STDV_Anagrafe get_ANAGRAFICA(string codice_cliente,bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
            {
                // EstrattoContoPerDestinazione and ScadenzeZippyTop are not read by this method.
                AnagrafeManager am = new AnagrafeManager();
                // GetAnagrafe returns a sequence, and only its first element is used. An empty
                // result makes the method return null instead of throwing.
                var anag = am.GetAnagrafe(codice_cliente);

                // Fields are copied one to one, except PagamentoDescrizione. That field is looked
                // up by CODICE in ZE_View.Archivi.List_Pagament, and FindIndex guards the
                // FirstOrDefault, so a payment code with no match gives "" instead of a null
                // dereference. GGRitardoPagamenti is not mapped and stays 0.
                var res = anag.Select(item => new STDV_Anagrafe
                {
                    CODICE = item.CODICE,
                    Descrizione = item.Descrizione,
                    PartitaIVA = item.PartitaIVA,
                    CodiceFiscale = item.CodiceFiscale,
                    Indirizzo = item.Indirizzo,
                    Cap = item.Cap,
                    Localita = item.Localita,
                    Provincia = item.Provincia,
                    Zona = item.Zona,
                    Pagamento = item.Pagamento,
                    PagamentoDescrizione = (ZE_View.Archivi.List_Pagament.FindIndex(fi => fi.CODICE == item.Pagamento) >= 0 ? ZE_View.Archivi.List_Pagament.FirstOrDefault(fi => fi.CODICE == item.Pagamento).Descrizione : ""),
                    Sconto1 = item.Sconto1,
                    Sconto2 = item.Sconto2,
                    Sconto3 = item.Sconto3,
                    CodiceEsenzione = item.CodiceEsenzione,
                    CodiceListino = item.CodiceListino,
                    Valuta = item.Valuta,
                    GruppoListino = item.GruppoListino,
                    StatoCF = item.StatoCF,
                    CodiceAgente = item.CodiceAgente,
                    Telefono = item.Telefono,
                    Email = item.Email,
                    Giro = item.Giro,
                    Sequenza = item.Sequenza,
                    DocumentoAbituale = item.DocumentoAbituale,
                    TipoValorizzazioneDDT = item.TipoValorizzazioneDDT,
                    GestioneCessionario = item.GestioneCessionario,
                    ModificaPrezziAbilitata = item.ModificaPrezziAbilitata,
                    ModificaScontiAbilitata = item.ModificaScontiAbilitata,
                    StampaPezzi = item.StampaPezzi,
                    TipoOmaggio = item.TipoOmaggio,
                    CodiceAlias = item.CodiceAlias,
                    MonteOmaggio = item.MonteOmaggio,
                    ImportoFidoMassimo = item.ImportoFidoMassimo,
                    NumeroMassimoPartiteAperte = item.NumeroMassimoPartiteAperte,
                    NumeroMassimoGiorniScoperto = item.NumeroMassimoGiorniScoperto,
                    NumeroMassimoGSNonIncasso = item.NumeroMassimoGSNonIncasso,
                    NonControllaFidoSeIncasso = item.NonControllaFidoSeIncasso,
                    GruppoClienteCanvas = item.GruppoClienteCanvas,
                    MarginalitaMinima = item.MarginalitaMinima,
                    SaldoPunti = item.SaldoPunti,
                });

                // Select is lazy, so the mapping, including the payment lookup, runs here and only
                // for the first row.
                return res.FirstOrDefault();
            }
            /// <summary>
            /// Same mapping as get_ANAGRAFICA, but applied to the code returned by
            /// GetIntestazioneFromCliente instead of to the customer itself.
            /// </summary>
            [QueryBase(MappaEnabled = true)]
            public ViewAnagrafe.STDV_Anagrafe get_ANAGRAFICA_SEDE(string codice_cliente,bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
            {
                AnagrafeManager am = new AnagrafeManager();
                var intestazione = am.GetIntestazioneFromCliente(codice_cliente);
                // When the code maps to itself, the method returns an empty STDV_Anagrafe instead
                // of repeating the customer's data. Its guarded getters then give "" for most
                // strings, "1111111" for Giro and "S" for the two Modifica flags, and the numbers
                // are 0. The comparison is ordinal and case-sensitive.
                if (codice_cliente == intestazione)
                {
                    return new STDV_Anagrafe();
                }

                // A second lookup, this time with the intestazione code. An empty result gives
                // null at the return.
                var anag = am.GetAnagrafe(intestazione);

                // This initializer repeats get_ANAGRAFICA's field by field, so a field added to
                // STDV_Anagrafe must be mapped in both places.
                var res = anag.Select(item => new STDV_Anagrafe
                {
                    CODICE = item.CODICE,
                    Descrizione = item.Descrizione,
                    PartitaIVA = item.PartitaIVA,
                    CodiceFiscale = item.CodiceFiscale,
                    Indirizzo = item.Indirizzo,
                    Cap = item.Cap,
                    Localita = item.Localita,
                    Provincia = item.Provincia,
                    Zona = item.Zona,
                    Pagamento = item.Pagamento,
                    PagamentoDescrizione = (ZE_View.Archivi.List_Pagament.FindIndex(fi => fi.CODICE == item.Pagamento) >= 0 ? ZE_View.Archivi.List_Pagament.FirstOrDefault(fi => fi.CODICE == item.Pagamento).Descrizione : ""),
                    Sconto1 = item.Sconto1,
                    Sconto2 = item.Sconto2,
                    Sconto3 = item.Sconto3,
                    CodiceEsenzione = item.CodiceEsenzione,
                    CodiceListino = item.CodiceListino,
                    Valuta = item.Valuta,
                    GruppoListino = item.GruppoListino,
                    StatoCF = item.StatoCF,
                    CodiceAgente = item.CodiceAgente,
                    Telefono = item.Telefono,
                    Email = item.Email,
                    Giro = item.Giro,
                    Sequenza = item.Sequenza,
                    DocumentoAbituale = item.DocumentoAbituale,
                    TipoValorizzazioneDDT = item.TipoValorizzazioneDDT,
                    GestioneCessionario = item.GestioneCessionario,
                    ModificaPrezziAbilitata = item.ModificaPrezziAbilitata,
                    ModificaScontiAbilitata = item.ModificaScontiAbilitata,
                    StampaPezzi = item.StampaPezzi,
                    TipoOmaggio = item.TipoOmaggio,
                    CodiceAlias = item.CodiceAlias,
                    MonteOmaggio = item.MonteOmaggio,
                    ImportoFidoMassimo = item.ImportoFidoMassimo,
                    NumeroMassimoPartiteAperte = item.NumeroMassimoPartiteAperte,
                    NumeroMassimoGiorniScoperto = item.NumeroMassimoGiorniScoperto,
                    NumeroMassimoGSNonIncasso = item.NumeroMassimoGSNonIncasso,
                    NonControllaFidoSeIncasso = item.NonControllaFidoSeIncasso,
                    GruppoClienteCanvas = item.GruppoClienteCanvas,
                    MarginalitaMinima = item.MarginalitaMinima,
                    SaldoPunti = item.SaldoPunti
                });

                return res.FirstOrDefault();
            }
            /// <summary>
            /// Combines the limits stored on the record with exposure figures computed from the
            /// open items.
            /// </summary>
            [QueryBase(MappaEnabled = false)]
            public ViewAnagrafe.STDV_FIDO get_FIDO(string codice_cliente,bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
            {
                AnagrafeManager am = new AnagrafeManager();
                IncassiManager im = new IncassiManager();
                decimal _Esposizione = 0;
                int _N_ScadenzeAperte = 0;
                int _N_GiorniRitardo = 0;
                AnagrafeManager amn = new AnagrafeManager();
                // Fills the three out values from the shared List_Scadenze and List_Config for
                // this customer, and passes EstrattoContoPerDestinazione on. These figures are
                // computed before the record is read.
                im.ImpostaEsposizione(ZE_View.Archivi.List_Scadenze, ZE_View.Archivi.List_Config, codice_cliente,EstrattoContoPerDestinazione, out _Esposizione, out _N_ScadenzeAperte, out _N_GiorniRitardo);

                var anag = am.GetAnagrafe(codice_cliente);

                // If GetAnagrafe yields no row, the computed exposure is discarded and the method
                // returns null.
                var res = anag.Select(item => new STDV_FIDO
                {
                    ImportoFidoMassimo = item.ImportoFidoMassimo,
                    NumeroMassimoPartiteAperte = item.NumeroMassimoPartiteAperte,
                    NumeroMassimoGiorniScoperto = item.NumeroMassimoGiorniScoperto,
                    Esposizione = _Esposizione,
                    N_ScadenzeAperte = _N_ScadenzeAperte,
                    N_GiorniRitardo = _N_GiorniRitardo,

                });

                return res.FirstOrDefault();
            }
            /// <summary>
            /// Tabellare is set on this method and on get_ANAGRAFE_ARCHVIO_LISTA, the two methods
            /// that take filter and sort arguments.
            /// </summary>
            [QueryBase(MappaEnabled=false,Tabellare = true)]
            public List<STDO_EstrattoConto> get_ESTRATTO_CONTO(string codice_cliente, string str_filtri, List<object> lparam_filtri, string str_ordinamento, bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
            {
                AnagrafeManager amn = new AnagrafeManager();
                STDO_EstrattoConto estratto = new STDO_EstrattoConto();
                // Called on a freshly built STDO_EstrattoConto. The rows come from the shared
                // List_Scadenze, with true passed as the third argument and both flags passed
                // through.
                List<STDO_EstrattoConto> res = estratto.EstrattoConto(codice_cliente, ZE_View.Archivi.List_Scadenze,true,EstrattoContoPerDestinazione, ScadenzeZippyTop);
                // res is passed by ref and returned after the call, so any list the call assigns
                // to it is what the caller gets. The Scadenze group's default sort is declared in
                // getQueryFile.
                ZE_View.getListaFiltrataOrdinata<STDO_EstrattoConto>(ref res, str_filtri, lparam_filtri, str_ordinamento);
                return res;
            }
            /// <summary>
            /// Returns a single archive record straight from the manager, with no mapping.
            /// AnagrafePersonalizzati=false repeats the constructor default.
            /// </summary>
            [QueryBase(MappaEnabled = false,AnagrafePersonalizzati=false)]
            public ANAGRAFE_ARCHIVIO get_ANAGRAFE_ARCHVIO(string codice_cliente, bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
            {
                AnagrafeManager am = new AnagrafeManager();
                return am.GetAnagraficaArchivio(codice_cliente); ;
            }
            [QueryBase(MappaEnabled = false,Tabellare=true,AnagrafePersonalizzati = false)]
            public List<ANAGRAFE_ARCHIVIO> get_ANAGRAFE_ARCHVIO_LISTA(string codice_cliente, string str_filtri, List<object> lparam_filtri, string str_ordinamento, bool EstrattoContoPerDestinazione,bool ScadenzeZippyTop)
            {
                AnagrafeManager am = new AnagrafeManager();
                // The list is filtered and sorted in place the same way as the statement.
                var res = am.GetAnagraficaArchivi(codice_cliente);
                ZE_View.getListaFiltrataOrdinata<ANAGRAFE_ARCHIVIO>(ref res, str_filtri, lparam_filtri, str_ordinamento);
                return res;
            }
            /// <summary>
            /// The only query marked AnagrafePersonalizzati = true.
            /// </summary>
            [QueryBase(MappaEnabled = false, AnagrafePersonalizzati = true)]
            public List<ANAGRAFE_CAMPI_PERSONALIZZATI> get_ANAGRAFE_PERSONALIZZATI(string codice_cliente,bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
            {
                AnagrafeManager am = new AnagrafeManager();
                // The base record is read only to check that it exists.
                var anag = am.GetAnagrafica(codice_cliente);
                var res = am.GetAnagraficaCampiPersonalizzati(codice_cliente);
                // Custom fields are returned only when the customer is found and at least one
                // field exists. Otherwise the result is a new empty list, so a missing customer
                // gives an empty list and never null.
                return anag == null || res.Count == 0 ? new List<ANAGRAFE_CAMPI_PERSONALIZZATI>() : res;                
            }
        }
        /// <summary>
        /// Flat record handed to the view. The string properties with backing fields replace null
        /// with a default on both read and write.
        /// </summary>
        public class STDV_Anagrafe
        {
            /// <summary>
            /// Backing fields for the guarded properties. The plain auto-properties, such as
            /// CODICE, PartitaIVA and Email, can still be null.
            /// </summary>
            private string _Descrizione;
            private string _Indirizzo;
            private string _Cap;
            private string _Localita;
            private string _Provincia;
            private string _Zona;
            private string _Pagamento;
            private string _PagamentoDescrizione;
            private string _Sconto1;
            private string _Sconto2;
            private string _Sconto3;
            private string _GruppoListino;
            private string _StatoCF;
            private string _Giro;
            public string _ModificaPrezziAbilitata;
            private string _ModificaScontiAbilitata;
            private string _GruppoClienteCanvas;

            public string CODICE { get; set; }
            public string Descrizione
            {
                // The getter turns a stored null into "" and keeps it, and the setter stores ""
                // for null. The other backed string properties repeat this pattern unless noted.
                get { if (_Descrizione == null) _Descrizione = ""; return _Descrizione; }
                set { if (value == null) _Descrizione = ""; else _Descrizione = value; }
            }
            public string PartitaIVA { get; set; }
            public string CodiceFiscale { get; set; }
            public string Indirizzo
            {
                get { if (_Indirizzo == null) _Indirizzo = ""; return _Indirizzo; }
                set { if (value == null) _Indirizzo = ""; else _Indirizzo = value; }
            }

            public string Cap
            {
                get { if (_Cap == null) _Cap = ""; return _Cap; }
                set { if (value == null) _Cap = ""; else _Cap = value; }
            }

            public string Localita
            {
                get { if (_Localita == null) _Localita = ""; return _Localita; }
                set { if (value == null) _Localita = ""; else _Localita = value; }
            }

            public string Provincia
            {
                get { if (_Provincia == null) _Provincia = ""; return _Provincia; }
                set { if (value == null) _Provincia = ""; else _Provincia = value; }
            }

            public string Zona
            {
                get { if (_Zona == null) _Zona = ""; return _Zona; }
                set { if (value == null) _Zona = ""; else _Zona = value; }
            }

            public string Pagamento
            {
                get { if (_Pagamento == null) _Pagamento = ""; return _Pagamento; }
                set { if (value == null) _Pagamento = ""; else _Pagamento = value; }
            }

            public string PagamentoDescrizione
            {
                get { if (_PagamentoDescrizione == null) _PagamentoDescrizione = ""; return _PagamentoDescrizione; }
                set { if (value == null) _PagamentoDescrizione = ""; else _PagamentoDescrizione = value; }
            }

            public string Sconto1
            {
                get { if (_Sconto1 == null) _Sconto1 = ""; return _Sconto1; }
                set { if (value == null) _Sconto1 = ""; else _Sconto1 = value; }
            }

            public string Sconto2
            {
                get { if (_Sconto2 == null) _Sconto2 = ""; return _Sconto2; }
                set { if (value == null) _Sconto2 = ""; else _Sconto2 = value; }
            }

            public string Sconto3
            {
                get { if (_Sconto3 == null) _Sconto3 = ""; return _Sconto3; }
                set { if (value == null) _Sconto3 = ""; else _Sconto3 = value; }
            }

            public string CodiceEsenzione { get; set; }
            public string CodiceListino { get; set; }
            public string Valuta { get; set; }

            public string GruppoListino
            {
                get { if (_GruppoListino == null) _GruppoListino = ""; return _GruppoListino; }
                set { if (value == null) _GruppoListino = ""; else _GruppoListino = value; }
            }

            public string StatoCF
            {
                get { if (_StatoCF == null) _StatoCF = ""; return _StatoCF; }
                set { if (value == null) _StatoCF = ""; else _StatoCF = value; }
            }

            public string CodiceAgente { get; set; }
            public string Telefono { get; set; }
            public string Email { get; set; }

            /// <summary>
            /// Unlike the other guarded properties, Giro stores null or blank values as given and
            /// substitutes "1111111" only when read. For example, a stored "   " trims to length 0
            /// and reads as "1111111", while " 1010101 " comes back untrimmed.
            /// </summary>
            public string Giro
            {
                get
                {
                    if (_Giro == null)
                        return "1111111";
                    if (_Giro.Trim().Length > 0)
                        return _Giro;
                    return "1111111";
                }
                set { _Giro = value; }
            }
            public int Sequenza { get; set; }
            public string DocumentoAbituale { get; set; }
            public string TipoValorizzazioneDDT { get; set; }
            public string GestioneCessionario { get; set; }
            public string ModificaPrezziAbilitata
            {
                // Defaults to "S" instead of "" when null, on both read and write;
                // ModificaScontiAbilitata below does the same.
                get { if (_ModificaPrezziAbilitata == null) _ModificaPrezziAbilitata = "S"; return _ModificaPrezziAbilitata; }
                set { if (value == null) _ModificaPrezziAbilitata = "S"; else _ModificaPrezziAbilitata = value; }
            }

            public string ModificaScontiAbilitata
            {
                get { if (_ModificaScontiAbilitata == null) _ModificaScontiAbilitata = "S"; return _ModificaScontiAbilitata; }
                set { if (value == null) _ModificaScontiAbilitata = "S"; else _ModificaScontiAbilitata = value; }
            }

            public string StampaPezzi { get; set; }
            public int TipoOmaggio { get; set; }
            public string CodiceAlias { get; set; }
            public decimal MonteOmaggio { get; set; }
            public decimal ImportoFidoMassimo { get; set; }
            public int NumeroMassimoPartiteAperte { get; set; }
            public int NumeroMassimoGiorniScoperto { get; set; }
            public int NumeroMassimoGSNonIncasso { get; set; }
            public int NonControllaFidoSeIncasso { get; set; }
            public string GruppoClienteCanvas
            {
                get { if (_GruppoClienteCanvas == null) _GruppoClienteCanvas = ""; return _GruppoClienteCanvas; }
                set { if (value == null) _GruppoClienteCanvas = ""; else _GruppoClienteCanvas = value; }
            }
            public decimal MarginalitaMinima { get; set; }
            /// <summary>
            /// Neither mapping in STQV_Anagrafica sets this value, so it stays 0 in their results.
            /// </summary>
            public int GGRitardoPagamenti { get; set; }
            public decimal SaldoPunti { get; set; }
        }
        /// <summary>
        /// Result of get_FIDO: the three limits come from the record and the three actual figures
        /// from ImpostaEsposizione. The property names match the columns listed for the Fido group.
        /// </summary>
        public class STDV_FIDO
        {
            public decimal ImportoFidoMassimo { get; set; }
            public int NumeroMassimoPartiteAperte { get; set; }
            public int NumeroMassimoGiorniScoperto { get; set; }
            public decimal Esposizione { get; set; }
            public int N_ScadenzeAperte { get; set; }
            public int N_GiorniRitardo { get; set; }
        }

        /// <summary>
        /// usato per dichiarare la query base della view
        /// </summary>
        public static List<ZE_View.STDT_VIEWGRUPPO> getQueryFile()
        {
            // Groups are added in display order, and ordine is also set explicitly from 1 to 6.
            List<ZE_View.STDT_VIEWGRUPPO> lista = new List<ZE_View.STDT_VIEWGRUPPO>();
            var iselement = new ZE_View.STDT_VIEWGRUPPO();
            var iselementordinamento = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO();
            //Informazioni Cliente
            iselement = new ZE_View.STDT_VIEWGRUPPO();
            // Each group takes the same steps: a fresh STDT_VIEWGRUPPO, a label, its ordine, the
            // visibility flags, a column list, the querybase name, and empty filter and sort
            // containers.
            iselement.descrizione = "Informazioni Cliente";
            iselement.ordine = 1;
            iselement.visualizzato = true;
            iselement.nascondi_se_vuoto = true;
            //seleziono tutte le colonne
            iselement.colonne = "Indirizzo AS Indirizzo,Localita AS Località,Cap AS CAP,Provincia AS Provincia,Telefono AS Telefono#tel,Email AS e-mail#mailto,PartitaIVA AS Partita Iva,CodiceFiscale AS Codice Fiscale";
            // The column string above holds comma-separated "Property AS Label" pairs whose
            // Property names members of STDV_Anagrafe. A label may carry a # suffix such as #tel
            // or #mailto, and labels may contain spaces and accented letters.
            iselement.querybase = "ANAGRAFICA";
            iselement.filtri = new ZE_View.STDT_VIEWGRUPPO_FILTRI();
            iselement.ordinamenti = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTI();
            lista.Add(iselement);
            //contabilita anagrafe
            iselement = new ZE_View.STDT_VIEWGRUPPO();
            iselement.descrizione = "Dati contabili";
            iselement.ordine = 2;
            iselement.visualizzato = true;
            iselement.nascondi_se_vuoto = true;
            //seleziono tutte le colonne
            iselement.colonne = "Pagamento AS Pagamento,PagamentoDescrizione AS Descrizione pagamento,Sconto1 AS Sconto 1,Sconto2 AS Sconto 2,Sconto3 AS Sconto 3,Valuta AS Valuta,DocumentoAbituale AS DocumentoAbituale";
            // Uses the same ANAGRAFICA query as the first group, so one record feeds both groups
            // with different columns.
            iselement.querybase = "ANAGRAFICA";
            iselement.filtri = new ZE_View.STDT_VIEWGRUPPO_FILTRI();
            iselement.ordinamenti = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTI();
            lista.Add(iselement);

            //Informazioni Sede
            iselement = new ZE_View.STDT_VIEWGRUPPO();
            iselement.descrizione = "Sede";
            iselement.ordine = 3;
            iselement.visualizzato = true;
            iselement.nascondi_se_vuoto = true;
            //seleziono tutte le colonne
            iselement.colonne = "Indirizzo AS Indirizzo,Localita AS Località,Cap AS CAP,Provincia AS Provincia,Telefono AS Telefono#tel,Email AS e-mail#mailto,PartitaIVA AS Partita Iva,CodiceFiscale AS Codice Fiscale";
            // Same columns as the first group, but from ANAGRAFICA_SEDE, which yields an empty
            // record when the customer is its own intestazione.
            iselement.querybase = "ANAGRAFICA_SEDE";
            iselement.filtri = new ZE_View.STDT_VIEWGRUPPO_FILTRI();
            iselement.ordinamenti = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTI();
            lista.Add(iselement);

            // fido
            iselement = new ZE_View.STDT_VIEWGRUPPO();
            iselement.descrizione = "Fido";
            iselement.ordine = 4;
            iselement.visualizzato = true;
            iselement.nascondi_se_vuoto = true;
            //seleziono tutte le colonne
            iselement.colonne = "ImportoFidoMassimo AS Fido Concesso,NumeroMassimoPartiteAperte AS Numero massimo partite aperte,NumeroMassimoGiorniScoperto AS Giorni massimo giorni ritardo concessi,Esposizione AS Esposizione,N_ScadenzeAperte AS Scadenze Aperte,N_GiorniRitardo AS Giorni Ritardo";
            // The column names are the STDV_FIDO properties returned by get_FIDO.
            iselement.querybase = "FIDO";
            iselement.filtri = new ZE_View.STDT_VIEWGRUPPO_FILTRI();
            iselement.ordinamenti = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTI();
            lista.Add(iselement);

            //Scadenze
            iselement = new ZE_View.STDT_VIEWGRUPPO();
            iselement.descrizione = "Scadenze";
            iselement.ordine = 5;
            iselement.visualizzato = true;
            iselement.nascondi_se_vuoto = true;
            //seleziono tutte le colonne
            iselement.colonne = "CodiceDocumento AS Codice Documento,NumeroDocumenteo AS Numero Documento,DataDocumento AS Data Documento,DataScadenza AS Data Scadenza,ImportoFattura AS Importo Fattura,ImportoScadenza AS Importo Scadenza,ResiduoScadenza AS Residuo";
            // This group's columns name members of STDO_EstrattoConto, the row type of
            // get_ESTRATTO_CONTO.
            iselement.querybase = "ESTRATTO_CONTO";
            iselement.filtri = new ZE_View.STDT_VIEWGRUPPO_FILTRI();

            iselement.ordinamenti = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTI();
            // The only group that assigns a new list to ordinamento before adding entries.
            iselement.ordinamenti.ordinamento = new List<ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO>();
            //aggiungo gli ordinamenti
            iselementordinamento = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO();
            iselementordinamento.colonna = "CodiceDocumento";
            iselementordinamento.tipo = "ASC";
            // Entries are added CodiceDocumento ASC first and DataDocumento DESC second.
            iselement.ordinamenti.ordinamento.Add(iselementordinamento);
            iselementordinamento = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO();
            iselementordinamento.colonna = "DataDocumento";
            iselementordinamento.tipo = "DESC";
            iselement.ordinamenti.ordinamento.Add(iselementordinamento);
            lista.Add(iselement);

            // mappa ordine 6
            iselement = new ZE_View.STDT_VIEWGRUPPO();
            iselement.descrizione = "Mappa";
            iselement.ordine = 6;
            iselement.visualizzato = true;
            iselement.nascondi_se_vuoto = true;
            //seleziono tutte le colonne
            iselement.colonne = "@MAPPA";
            // Unlike the other groups, colonne holds the single token @MAPPA instead of "Property
            // AS Label" pairs. The query behind it, get_ANAGRAFICA, carries MappaEnabled = true.
            iselement.querybase = "ANAGRAFICA";
            iselement.filtri = new ZE_View.STDT_VIEWGRUPPO_FILTRI();
            iselement.ordinamenti = new ZE_View.STDT_VIEWGRUPPO_ORDINAMENTI();
            lista.Add(iselement);

            return lista;
        }
        
        /// <summary>
        /// Builds the default group list, writes it to FilePath with Func_Serializer.ListToXML and
        /// returns it. res is passed by ref, so whatever the serializer leaves in it is what gets
        /// returned.
        /// </summary>
        public static List<ZE_View.STDT_VIEWGRUPPO> InizializzaQuery(string FilePath)
        {
            var res = new List<ZE_View.STDT_VIEWGRUPPO>();
            try
            {
                res = getQueryFile();
                Func_Serializer.ListToXML(ref res, FilePath);
            }
            catch (System.Exception ex)
            {
                // A failure in building or in writing is rethrown as a plain Exception whose
                // message names this function and includes the inner message. The original
                // exception is not set as InnerException.
                throw new System.Exception("Funzione: InizializzaQuery" + System.Environment.NewLine + "Messaggio:" + System.Environment.NewLine + ex.Message);
            }
            return res;
        }
    }

    /// <summary>
    /// permette di caratterizzare che la query è di tipo fisso oppure tabellare
    /// </summary>
    public class QueryBaseAttribute : Attribute
    {
        public QueryBaseAttribute()
        {
            // All three flags start false, so any flag the attribute usage leaves out stays false.
            this.MappaEnabled = false;
            this.Tabellare = false;
            this.AnagrafePersonalizzati = false;
        }
        public bool MappaEnabled { get; set; }
        public bool Tabellare { get; set; }
        public bool AnagrafePersonalizzati { get; set; }
    }
    public static  class MethodInfoExtentions
    {
        public static IEnumerable<TAttribute> GetCustomAttributes<TAttribute>(this MethodInfo methodInfo, bool inherit) where TAttribute : Attribute
        {
            // Typed wrapper over MethodInfo.GetCustomAttributes(Type, bool). The returned object
            // array holds only attributes of that type, so the element cast succeeds, and an
            // unmarked method yields an empty sequence.
            return methodInfo.GetCustomAttributes(typeof(TAttribute), inherit).Cast<TAttribute>();
        }

    }
}
