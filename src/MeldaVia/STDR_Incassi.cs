/*
 * Builds the data for a receipts report: a header (Report), a list of detail rows (Dettaglio) and,
 * in most variants, an empty footer (Piede). Every fill method follows the same path: it loads the
 * INCASSI rows through IncassiManager without the excluded documents and loads ANAGRAFE columns
 * through AnagrafeManager. It left-joins the two on the client code, filters by a date range or by
 * a grouping ID, sorts, and projects each row into an STDR_IncassiD. It then computes report-wide
 * totals and copies them onto every detail row, so a row-based layout can print them from any
 * record. Each call replaces Report and Dettaglio, and the overload taking a company code hands
 * off to Popola658335 when that code matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia {
    /// <see cref="STDR_Report"/>
    /// <see cref="STDR_IncassiD"/>
    /// <see cref="STDR_IncassiP"/>
    public class STDR_Incassi {

        #region PROPERTIES

        /// <summary>
        /// Testata del report
        /// </summary>
        public STDR_Report Report { get; set; }


        /// <summary>
        /// Totale righe del report
        /// </summary>
        public int Righe {
            // Reads Dettaglio directly, so before any fill method has assigned the list this
            // getter throws a NullReferenceException instead of returning 0.
            get {
                //Totale righe del report
                return this.Dettaglio.Count;
            }
        }


        /// <summary>
        /// Piede del report
        /// </summary>
        public STDR_IncassiP Piede { get; set; }


        /// <summary>
        /// Dettaglio del report
        /// </summary>
        public List<STDR_IncassiD> Dettaglio { get; set; }

        #endregion


        #region PUBLIC METHODS

        /// <summary>
        /// Popola la testata e il dettaglio del report
        /// </summary>
        public void Popola(string Titolo, STDT_Utenti Utente, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, DateTime DataDa, DateTime DataA, List<string> DocumentiDaEscludere) {

            #region Popolamento testata

            //Testata del report
            this.Report = new STDR_Report();

            //Codice Agente
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;

            //Titolo
            this.Report.Titolo = Titolo;

            //Intestazione
            this.Report.Intestazione = Intestazione;               

            //Data inizio
            this.Report.DataDa = DataDa.ToString("dd/MM/yyyy");

            //Data fine
            this.Report.DataA = DataA.ToString("dd/MM/yyyy");

            #endregion


            #region Popolamento dettaglio

            //Dettaglio del report
            this.Dettaglio = new List<STDR_IncassiD>();


            //Contesto INCASSI
            IncassiManager managerIncassi = new IncassiManager();


            //Carico gli incassi escludendo i documenti indicati
            List<INCASSI> Incassi = managerIncassi.GetIncassiEscludiDocumenti(DocumentiDaEscludere);
            

            //Contesto ANAGRAFE
            AnagrafeManager ManagerAnagrafe = new AnagrafeManager();

            //Carico il dataset
            List<ANAGRAFE> Anagrafe = ManagerAnagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione,Indirizzo,Localita,Cap,Provincia", "","");

            //questa linea serve per raggruppare due result set in uno
            var result = from a in Incassi
                         join b in Anagrafe on a.CodiceCliente equals b.CODICE into anagrafeIncassi
                         from c in anagrafeIncassi.DefaultIfEmpty()
                         where a.DataIncasso.Date >= DataDa.Date && a.DataIncasso.Date <= DataA.Date
                         orderby c != null ? c.Descrizione : ""
                         select new STDR_IncassiD {
                             // The group join followed by DefaultIfEmpty makes this a left join. A
                             // receipt whose CodiceCliente has no ANAGRAFE row still appears, with
                             // c null and every address field an empty string, and it sorts first
                             // because its sort key is "". If two ANAGRAFE rows share a CODICE,
                             // the receipt appears once per match. The filter compares only the
                             // Date parts, so DataDa and DataA are both inclusive whatever their
                             // time of day.
                             RagioneSociale = c != null ? c.Descrizione : "",
                             Indirizzo = c != null ? c.Indirizzo : "",
                             Localita = c != null ? c.Localita : "",
                             Cap = c != null ? c.Cap : "",
                             Provincia = c != null ? c.Provincia : "",


                             ID = (long)a.ID,
                             DataDocumento = a.DataDocumento,
                             NumeroDocumento = a.NumeroDocumento,
                             DataIncasso = a.DataIncasso,
                             CodiceCliente = a.CodiceCliente,
                             ImportoIncasso = a.ImportoIncasso,
                             CodiceDocumento = a.CodiceDocumento,
                             Descrizione = a.Descrizione,
                             ProgressivoIncasso = a.ProgressivoIncasso,
                             Assegno = a.Assegno,
                             NumeroAssegno = a.NumeroAssegno,
                             ImportoAssegno = a.ImportoAssegno,
                             DataValutaAssegno = a.DataValutaAssegno,

                             RaggruppamentoIDIncasso = a.RaggruppamentoIDIncasso,

                             ImportoAltroPagamento = a.ImportoIncasso - a.ImportoAssegno,

                             AssegnoContanti = a.TipoPagamento,
                             TipoPagamento = a.TipoPagamento,
                             SaldoAttuale = Decimal.Zero,
                             ImportoCommissioni = a.ImportoCommissione
                         };

            //Salvo il risultato nel dettaglio
            this.Dettaglio.AddRange(result.ToList());





            //Totali
            decimal _TotaleIncassi = Dettaglio.Sum(a => a.ImportoIncasso);
            // The cheque and cash totals add ImportoIncasso, not ImportoAssegno, of the rows whose
            // TipoPagamento is exactly "A" or "C"; string equality here is ordinal and
            // case-sensitive.
            decimal _TotaleAssegni = Dettaglio.FindAll(fa => fa.TipoPagamento == "A").Sum(a => a.ImportoIncasso);
            decimal _TotaleContanti = Dettaglio.FindAll(fa => fa.TipoPagamento == "C").Sum(a => a.ImportoIncasso);
            // Any row that is neither "A" nor "C", including one with a null TipoPagamento, lands
            // in this remainder. Example: rows of type A 100, C 50 and B 30 give 180 in total, 100
            // cheques, 50 cash and 30 other.
            decimal _TotaleAltroPagamento = _TotaleIncassi - _TotaleAssegni - _TotaleContanti;



            //Legenda
            string _Legenda = "* ";
            // Builds one legend string from the payment-type list, with pairs joined by commas and
            // no spaces. Types "A" and "C" with descriptions d1 and d2 give "* A=d1,C=d2"; an
            // empty list leaves just "* ".
            for (int i = 0; i < List_TipiPagamento.Count; i++) {
                _Legenda += List_TipiPagamento[i].TipoPagamento + "=" + List_TipiPagamento[i].Descrizione;
                // The comma is added after every pair except the last, so the legend never ends
                // with a separator.
                if (i < List_TipiPagamento.Count - 1) {
                    _Legenda += ",";
                }
            }


            
            //Aggiorno i totali per ogni record del dettaglio
            for (int i = 0; i < Dettaglio.Count; i++) {
                // Every row receives the same grand totals and legend, so the report layout can
                // read them from whichever record it prints.
                STDR_IncassiD _Record = Dettaglio[i];

                // These four values are report-wide and equal on every row, not running totals;
                // changing Dettaglio after this loop leaves them stale.
                _Record.SumIncassi = _TotaleIncassi;
                _Record.SumAssegni = _TotaleAssegni;
                _Record.SumContanti = _TotaleContanti;
                _Record.SumAltroPagamento = _TotaleAltroPagamento;
                // Recomputes the same per-row difference already set in the projection: a row
                // receipt of 150 with a 100 cheque leaves 50.
                _Record.ImportoAltroPagamento = _Record.ImportoIncasso - _Record.ImportoAssegno;

                _Record.Legenda = _Legenda;

            }

            #endregion


            #region Popolamento piede del report

            //Piede di questo report
            this.Piede = new STDR_IncassiP();

            #endregion

        }




        /// <summary>
        /// Popola la testata e il dettaglio del report
        /// </summary>
        public void PopolaOrdDataIncasso(string Titolo, STDT_Utenti Utente, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, DateTime DataDa, DateTime DataA, List<string> DocumentiDaEscludere) {

            #region Popolamento testata

            //Testata del report
            this.Report = new STDR_Report();

            //Codice Agente
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;

            //Titolo
            this.Report.Titolo = Titolo;

            //Intestazione
            this.Report.Intestazione = Intestazione;

            //Data inizio
            this.Report.DataDa = DataDa.ToString("dd/MM/yyyy");

            //Data fine
            this.Report.DataA = DataA.ToString("dd/MM/yyyy");

            #endregion


            #region Popolamento dettaglio

            //Contesto INCASSI
            IncassiManager managerIncassi = new IncassiManager();

            //Carico gli incassi escludendo i documenti indicati
            List<INCASSI> Incassi = managerIncassi.GetIncassiEscludiDocumenti(DocumentiDaEscludere);

            //Contesto ANAGRAFE
            AnagrafeManager ManagerAnagrafe = new AnagrafeManager();

            //Carico il dataset
            List<ANAGRAFE> Anagrafe = ManagerAnagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione,Indirizzo,Localita,Cap,Provincia","","");

        

            //Dettaglio del report
            this.Dettaglio = new List<STDR_IncassiD>();


            //questa linea serve per raggruppare due result set in uno
            var result = from a in Incassi
                         join b in Anagrafe on a.CodiceCliente equals b.CODICE into anagrafeIncassi
                         from c in anagrafeIncassi.DefaultIfEmpty()
                         where a.DataIncasso.Date >= DataDa.Date && a.DataIncasso.Date <= DataA.Date
                         orderby a.DataIncasso, c != null ? c.Descrizione : ""
                         select new STDR_IncassiD {
                             // Uses the same left join and inclusive date filter as Popola, but
                             // sorts first by the full DataIncasso value, time included, and only
                             // then by client description. SaldoAttuale is not assigned in this
                             // projection, so it keeps the STDR_IncassiD default instead of the
                             // explicit zero used elsewhere.
                             RagioneSociale = c != null ? c.Descrizione : "",
                             Indirizzo = c != null ? c.Indirizzo : "",
                             Localita = c != null ? c.Localita : "",
                             Cap = c != null ? c.Cap : "",
                             Provincia = c != null ? c.Provincia : "",
                             ID = (long)a.ID,
                             DataDocumento = a.DataDocumento,
                             NumeroDocumento = a.NumeroDocumento,
                             DataIncasso = a.DataIncasso,
                             CodiceCliente = a.CodiceCliente,
                             ImportoIncasso = a.ImportoIncasso,
                             CodiceDocumento = a.CodiceDocumento,
                             Descrizione = a.Descrizione,
                             ProgressivoIncasso = a.ProgressivoIncasso,
                             Assegno = a.Assegno,
                             NumeroAssegno = a.NumeroAssegno,
                             ImportoAssegno = a.ImportoAssegno,
                             DataValutaAssegno = a.DataValutaAssegno,

                             RaggruppamentoIDIncasso = a.RaggruppamentoIDIncasso,

                             ImportoAltroPagamento = a.ImportoIncasso - a.ImportoAssegno,

                             AssegnoContanti = a.TipoPagamento,
                             TipoPagamento = a.TipoPagamento,
                             ImportoCommissioni = a.ImportoCommissione
                         };

            //Salvo il risultato nel dettaglio
            this.Dettaglio.AddRange(result.ToList());





            //Totali
            decimal _TotaleIncassi = Dettaglio.Sum(a => a.ImportoIncasso);
            // Same totals as in Popola: the cheque and cash figures add ImportoIncasso of the "A"
            // and "C" rows, and the rest of the grand total goes to other payments.
            decimal _TotaleAssegni = Dettaglio.FindAll(fa => fa.TipoPagamento == "A").Sum(a => a.ImportoIncasso);
            decimal _TotaleContanti = Dettaglio.FindAll(fa => fa.TipoPagamento == "C").Sum(a => a.ImportoIncasso);
            decimal _TotaleAltroPagamento = _TotaleIncassi - _TotaleAssegni - _TotaleContanti;


            //Legenda
            string _Legenda = "* ";
            // Produces the same "* code=description,..." legend as Popola; an empty list gives "*
            // ".
            for (int i = 0; i < List_TipiPagamento.Count; i++) {
                _Legenda += List_TipiPagamento[i].TipoPagamento + "=" + List_TipiPagamento[i].Descrizione;
                if (i < List_TipiPagamento.Count - 1) {
                    _Legenda += ",";
                }
            }



            //Aggiorno i totali per ogni record del dettaglio
            for (int i = 0; i < Dettaglio.Count; i++) {
                // Copies the shared totals and legend onto each row, exactly as in Popola.
                STDR_IncassiD _Record = Dettaglio[i];

                _Record.SumIncassi = _TotaleIncassi;
                _Record.SumAssegni = _TotaleAssegni;
                _Record.SumContanti = _TotaleContanti;
                _Record.SumAltroPagamento = _TotaleAltroPagamento;
                // Per-row difference between the row's own receipt and its cheque amount,
                // unchanged from the projection.
                _Record.ImportoAltroPagamento = _Record.ImportoIncasso - _Record.ImportoAssegno;

                _Record.Legenda = _Legenda;

            }

            #endregion


            #region Popolamento piede del report

            //Piede di questo report
            this.Piede = new STDR_IncassiP();

            #endregion

        }





        /// <summary>
        /// Popola la testata e il dettaglio del report
        /// </summary>
        public void PopolaConSuddivisioneRecCredDaIncSuDocEmessi(string Titolo, STDT_Utenti Utente, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, DateTime DataDa, DateTime DataA, List<string> DocumentiDaEscludere) {

            #region Popolamento testata

            //Testata del report
            this.Report = new STDR_Report();

            //Codice Agente
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;

            //Titolo
            this.Report.Titolo = Titolo;

            //Intestazione
            this.Report.Intestazione = Intestazione;

            //Data inizio
            this.Report.DataDa = DataDa.ToString("dd/MM/yyyy");

            //Data fine
            this.Report.DataA = DataA.ToString("dd/MM/yyyy");

            #endregion



            //Contesto INCASSI
            IncassiManager managerIncassi = new IncassiManager();

            //Carico gli incassi escludendo i documenti indicati
            List<INCASSI> Incassi = managerIncassi.GetIncassiEscludiDocumenti(DocumentiDaEscludere);

            //Contesto ANAGRAFE
            AnagrafeManager ManagerAnagrafe = new AnagrafeManager();

            //Carico il dataset
            List<ANAGRAFE> Anagrafe = ManagerAnagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione,Indirizzo,Localita,Cap,Provincia","","");





            #region Popolamento dettaglio

            //Dettaglio del report --SEZIONE RECUPERO CREDITI
            this.Dettaglio = new List<STDR_IncassiD>();



            //questa linea serve per raggruppare due result set in uno
            var resultRecCred = from a in Incassi
                                join b in Anagrafe on a.CodiceCliente equals b.CODICE into anagrafeIncassi
                                from c in anagrafeIncassi.DefaultIfEmpty()
                                where a.ID >= 0
                                      && (a.DataIncasso.Date >= DataDa.Date && a.DataIncasso.Date <= DataA.Date)
                                orderby c != null ? c.Descrizione : ""
                                select new STDR_IncassiD {
                                    // Rows with ID zero or above form the section marked "R", and
                                    // the next query takes rows with a negative ID and marks them
                                    // "D". Every receipt in the date range therefore falls into
                                    // exactly one section. Each section is sorted by client
                                    // description on its own, and all "R" rows are added to
                                    // Dettaglio before any "D" row.
                                    RagioneSociale = c != null ? c.Descrizione : "",
                                    Indirizzo = c != null ? c.Indirizzo : "",
                                    Localita = c != null ? c.Localita : "",
                                    Cap = c != null ? c.Cap : "",
                                    Provincia = c != null ? c.Provincia : "",
                                    ID = (long)a.ID,
                                    DataDocumento = a.DataDocumento,
                                    NumeroDocumento = a.NumeroDocumento,
                                    DataIncasso = a.DataIncasso,
                                    CodiceCliente = a.CodiceCliente,
                                    ImportoIncasso = a.ImportoIncasso,
                                    CodiceDocumento = a.CodiceDocumento,
                                    Descrizione = a.Descrizione,
                                    ProgressivoIncasso = a.ProgressivoIncasso,
                                    Assegno = a.Assegno,
                                    NumeroAssegno = a.NumeroAssegno,
                                    ImportoAssegno = a.ImportoAssegno,
                                    DataValutaAssegno = a.DataValutaAssegno,

                                    RaggruppamentoIDIncasso = a.RaggruppamentoIDIncasso,

                                    ImportoAltroPagamento = a.ImportoIncasso - a.ImportoAssegno,

                                    AssegnoContanti = a.TipoPagamento,
                                    TipoPagamento = a.TipoPagamento,
                                    RecCredIncSuDocEmesso = "R",
                                    ImportoCommissioni = a.ImportoCommissione
                                };

            //Salvo il risultato nel dettaglio
            this.Dettaglio.AddRange(resultRecCred.ToList());






            //Dettaglio del report --SEZIONE INCASSO SU DOC EMESSI
            var resultIncEmes = from a in Incassi
                                join b in Anagrafe on a.CodiceCliente equals b.CODICE into anagrafeIncassi
                                from c in anagrafeIncassi.DefaultIfEmpty()
                                where a.ID < 0
                                      && (a.DataIncasso.Date >= DataDa.Date && a.DataIncasso.Date <= DataA.Date)
                                orderby c != null ? c.Descrizione : ""
                                select new STDR_IncassiD {
                                    // Same join and date filter with the opposite ID condition;
                                    // RecCredIncSuDocEmesso carries the section letter that the
                                    // fixed legend below explains.
                                    RagioneSociale = c != null ? c.Descrizione : "",
                                    Indirizzo = c != null ? c.Indirizzo : "",
                                    Localita = c != null ? c.Localita : "",
                                    Cap = c != null ? c.Cap : "",
                                    Provincia = c != null ? c.Provincia : "",
                                    ID = (long)a.ID,
                                    DataDocumento = a.DataDocumento,
                                    NumeroDocumento = a.NumeroDocumento,
                                    DataIncasso = a.DataIncasso,
                                    CodiceCliente = a.CodiceCliente,
                                    ImportoIncasso = a.ImportoIncasso,
                                    CodiceDocumento = a.CodiceDocumento,
                                    Descrizione = a.Descrizione,
                                    ProgressivoIncasso = a.ProgressivoIncasso,
                                    Assegno = a.Assegno,
                                    NumeroAssegno = a.NumeroAssegno,
                                    ImportoAssegno = a.ImportoAssegno,
                                    DataValutaAssegno = a.DataValutaAssegno,

                                    RaggruppamentoIDIncasso = a.RaggruppamentoIDIncasso,

                                    ImportoAltroPagamento = a.ImportoIncasso - a.ImportoAssegno,

                                    AssegnoContanti = a.TipoPagamento,
                                    TipoPagamento = a.TipoPagamento,
                                    RecCredIncSuDocEmesso = "D",
                                    ImportoCommissioni = a.ImportoCommissione
                                };

            //Salvo il risultato nel dettaglio
            this.Dettaglio.AddRange(resultIncEmes.ToList());





            //Totali
            decimal _TotSezRecCred = resultRecCred.ToList().Sum(a => a.ImportoIncasso);
            // This section total and the one before it each run their query again through ToList,
            // building new row objects. Only their ImportoIncasso values are summed, and those
            // match the rows already in Dettaglio.
            decimal _TotSezIncEmes = resultIncEmes.ToList().Sum(a => a.ImportoIncasso);
            // The grand total spans both sections, so it equals the two section totals added: 400
            // in "R" and 250 in "D" give 650.
            decimal _TotaleIncassi = Dettaglio.Sum(a => a.ImportoIncasso);



            //Legenda
            string _Legenda = "* R = Recupero Crediti, D = Incasso su Documenti Emessi";



            //Aggiorno i totali per ogni record del dettaglio
            for (int i = 0; i < Dettaglio.Count; i++) {
                // This loop fills only the grand and section totals and the fixed legend. The
                // per-type cheque and cash totals are not set here. Piede is not created in this
                // method, so it keeps whatever an earlier call assigned, or null.
                STDR_IncassiD _Record = Dettaglio[i];

                // Same value on every row, covering both sections.
                _Record.SumIncassi = _TotaleIncassi;
                _Record.SumRecuperoCrediti = _TotSezRecCred;
                _Record.SumIncassoSuDocEmessi = _TotSezIncEmes;

                _Record.Legenda = _Legenda;

            }

            #endregion



        }









        /// <summary>
        /// Popola la testata e il dettaglio del report
        /// </summary>
        public void Popola(string Titolo, STDT_Utenti Utente, string NomeDitta, int idRaggruppamentoIncasso, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, List<string> DocumentiDaEscludere, string CodiceDitta, List<STDT_Scadenze> List_Scadenze, List<STDT_Config> List_Config, bool StampaEtichettaSaldoAttuale) {

            // A company code equal to this literal sends the whole job to Popola658335, which adds
            // a cheque value-date filter and formatted amount strings. The return stops this
            // method from rebuilding the report afterwards. CodiceDitta itself is not passed on.
            if (CodiceDitta == "658335") {
                this.Popola658335(Titolo, Utente, NomeDitta, idRaggruppamentoIncasso, Intestazione, List_TipiPagamento, DocumentiDaEscludere, List_Scadenze, List_Config, StampaEtichettaSaldoAttuale);
                return;
            }


            #region Popolamento testata

            //Testata del report
            this.Report = new STDR_Report();

            //Codice Agente
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;

            //Titolo
            this.Report.Titolo = Titolo;

            //Intestazione
            this.Report.Intestazione = Intestazione;

            //Azienda
            this.Report.NomeDitta = NomeDitta;

            #endregion


            #region Popolamento dettaglio

            //Contesto INCASSI
            IncassiManager managerIncassi = new IncassiManager();


            //Carico gli incassi escludendo i documenti indicati
            List<INCASSI> Incassi = managerIncassi.GetIncassiEscludiDocumenti(DocumentiDaEscludere);
            
            //Contesto ANAGRAFE
            AnagrafeManager ManagerAnagrafe = new AnagrafeManager();

            //Carico il dataset
            List<ANAGRAFE> Anagrafe = ManagerAnagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione,Indirizzo,Localita,Cap,Provincia,PercentualeCommissioniPOS,ImportoFissoCommissioniPOS","","");


            //Dettaglio del report
            this.Dettaglio = new List<STDR_IncassiD>();

            //questa linea serve per raggruppare due result set in uno
            var result = from a in Incassi
                         join b in Anagrafe on a.CodiceCliente equals b.CODICE into anagrafeIncassi
                         from c in anagrafeIncassi.DefaultIfEmpty()
                         where a.RaggruppamentoIDIncasso == idRaggruppamentoIncasso
                         orderby c != null ? c.Descrizione : ""
                         select new STDR_IncassiD {

                             // This overload selects by receipt grouping ID instead of a date
                             // range, so Report.DataDa and DataA are left unset. It also reads the
                             // two POS commission columns from ANAGRAFE, and a receipt without a
                             // client row gets 0 for both.
                             CodiceCliente=a.CodiceCliente,
                             RagioneSociale = c != null ? c.Descrizione : "",
                             Indirizzo = c != null ? c.Indirizzo : "",
                             Localita = c != null ? c.Localita : "",
                             Cap = c != null ? c.Cap : "",
                             Provincia = c != null ? c.Provincia : "",

                             ID = (long)a.ID,
                             DataDocumento = a.DataDocumento,
                             NumeroDocumento = a.NumeroDocumento,
                             DataIncasso = a.DataIncasso,
                             ImportoIncasso = a.ImportoIncasso,
                             CodiceDocumento = a.CodiceDocumento,
                             Descrizione = a.Descrizione,
                             ProgressivoIncasso = a.ProgressivoIncasso,
                             Assegno = a.Assegno,
                             NumeroAssegno = a.NumeroAssegno,
                             ImportoAssegno = a.ImportoAssegno,
                             DataValutaAssegno = a.DataValutaAssegno,

                             RaggruppamentoIDIncasso = a.RaggruppamentoIDIncasso,

                             ImportoAltroPagamento = a.ImportoIncasso - a.ImportoAssegno,

                             AssegnoContanti = a.TipoPagamento,
                             TipoPagamento = a.TipoPagamento,
                             SaldoAttuale = Decimal.Zero,
                             ImportoCommissioni = a.ImportoCommissione,
                             PercentualeCommissione = (c != null ? c.PercentualeCommissioniPOS : 0),
                             ImportoFissoCommissione = (c != null ? c.ImportoFissoCommissioniPOS : 0)
                         };


            //Salvo il risultato nel dettaglio
            this.Dettaglio.AddRange(result.ToList());





            //Saldo esposizione cliente
            if (result.ToList().Count() > 0) {
                // Runs only when the grouping produced at least one row; with none, SaldoAttuale
                // stays zero and no label is set.
                decimal _Esposizione;
                bool _PSC = Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
                // The exposure is looked up for the client of the first row in the sorted result.
                // If a grouping mixes clients, every row shows that one client's balance.
                string CodiceCliente = result.ToList()[0].CodiceCliente;
                _Esposizione = 0;
                int _TotFatture;
                int _FattureScadute;

                // ImpostaEsposizione returns the balance and two invoice counts through out
                // parameters, computed from the due dates, the configuration and the flag above.
                // Only the balance is used below.
                managerIncassi.ImpostaEsposizione(List_Scadenze, List_Config, CodiceCliente, _PSC, out _Esposizione, out _TotFatture, out _FattureScadute);



                // Calling ToList on the query runs it again and builds new row objects, so this
                // replaces the list filled by AddRange above rather than updating it. The new rows
                // carry the same field values plus the balance and label.
                this.Dettaglio = result
                    .ToList()
                    .Select(x => {
                        x.SaldoAttuale = _Esposizione;
                        // The label is written only when StampaEtichettaSaldoAttuale is true,
                        // otherwise it is an empty string. The balance goes through the shared
                        // two-decimal thousands format.
                        x.EtichettaSaldoAttuale = (StampaEtichettaSaldoAttuale == true ? "Saldo Attuale: " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), _Esposizione) : "");
                        return x;
                    }).ToList();

            }







            // Matches each row to a due-date record by ID, with the due-date ID cast to Int64 for
            // the comparison. The first match supplies its invoice amount as TotaleDocumento; a
            // row with no match keeps its default.
            foreach (var incasso in this.Dettaglio) {
                STDT_Scadenze scad = List_Scadenze.FirstOrDefault(fi => (Int64)fi.ID == incasso.ID);
                if (scad != null) {
                    incasso.TotaleDocumento = scad.ImportoFattura;
                }
            }




            //Totali
            decimal _TotaleIncassi = Dettaglio.Sum(a => a.ImportoIncasso);

            //Il totale incassi comprende anche le commissioni, perche' devono stare insieme quando saranno stampati
            decimal _TotIncassoComprendeComm = _TotaleIncassi + (Dettaglio.Count > 0 ? Dettaglio.First().ImportoCommissioni : 0);


            // The combined total computed just above adds the ImportoCommissioni of the first row
            // only, not a sum over rows: receipts of 100 and 200 with a commission of 3 on the
            // first row give 303.
            decimal _TotaleAssegni = Dettaglio.FindAll(fa => fa.TipoPagamento == "A").Sum(a => a.ImportoIncasso);
            decimal _TotaleContanti = Dettaglio.FindAll(fa => fa.TipoPagamento == "C").Sum(a => a.ImportoIncasso);
            // Other payments are the grand total minus the "A" and "C" totals, as in the
            // date-range methods.
            decimal _TotaleAltroPagamento = _TotaleIncassi - _TotaleAssegni - _TotaleContanti;


            //Aggiorno i totali per ogni record del dettaglio
            for (int i = 0; i < Dettaglio.Count; i++) {
                STDR_IncassiD _Record = Dettaglio[i];

                _Record.SumIncassi = _TotaleIncassi;
                _Record.SumAssegni = _TotaleAssegni;
                _Record.SumContanti = _TotaleContanti;
                _Record.SumAltroPagamento = _TotaleAltroPagamento;
                // This takes the grouping total, not the row's own receipt, minus the row's cheque
                // amount. With receipts of 100 and 200 and a 100 cheque on the first row, that row
                // gets 200 and the second gets 300.
                _Record.ImportoAltroPagamento = _TotaleIncassi - _Record.ImportoAssegno;

                //Totale incassi comprese le commissioni
                _Record.SumIncassiCommissioni = _TotIncassoComprendeComm;

            }

            #endregion


            #region Popolamento piede del report

            //Piede di questo report
            this.Piede = new STDR_IncassiP();

            #endregion

        }








        /// <summary>
        /// Popola la testata e il dettaglio del report
        /// </summary>
        public void Popola658335(string Titolo, STDT_Utenti Utente, string NomeDitta, int idRaggruppamentoIncasso, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, List<string> DocumentiDaEscludere, List<STDT_Scadenze> List_Scadenze, List<STDT_Config> List_Config, bool StampaEtichettaSaldoAttuale) {


            #region Popolamento testata

            //Testata del report
            this.Report = new STDR_Report();

            //Codice Agente
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;

            //Titolo
            this.Report.Titolo = Titolo;

            //Intestazione
            this.Report.Intestazione = Intestazione;

            //Azienda
            this.Report.NomeDitta = NomeDitta;

            #endregion


            #region Popolamento dettaglio

            

            //Contesto INCASSI
            IncassiManager managerIncassi = new IncassiManager();


            //Carico gli incassi escludendo i documenti indicati
            List<INCASSI> Incassi = managerIncassi.GetIncassiEscludiDocumenti(DocumentiDaEscludere);

            //Contesto ANAGRAFE
            AnagrafeManager ManagerAnagrafe = new AnagrafeManager();

            //Carico il dataset
            List<ANAGRAFE> Anagrafe = ManagerAnagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione,Indirizzo,Localita,Cap,Provincia","","");



            //Dettaglio del report
            this.Dettaglio = new List<STDR_IncassiD>();

            //questa linea serve per raggruppare due result set in uno
            var result = from a in Incassi
                         join b in Anagrafe on a.CodiceCliente equals b.CODICE into anagrafeIncassi
                         from c in anagrafeIncassi.DefaultIfEmpty()
                         where a.RaggruppamentoIDIncasso == idRaggruppamentoIncasso
                               && (a.Assegno == 0 || (a.Assegno == 1 && a.DataValutaAssegno.Date <= DateTime.Today.Date))
                         orderby c != null ? c.Descrizione : ""
                         select new STDR_IncassiD {

                             // Beyond the grouping ID, a receipt is kept only when Assegno is 0,
                             // or when it is 1 and the cheque's value date is today or earlier. A
                             // cheque dated tomorrow, or any other Assegno value, is left out, so
                             // every total below covers only those rows. Amounts also get
                             // preformatted text in the shared two-decimal thousands format.
                             CodiceCliente = a.CodiceCliente,
                             RagioneSociale = c != null ? c.Descrizione : "",
                             Indirizzo = c != null ? c.Indirizzo : "",
                             Localita = c != null ? c.Localita : "",
                             Cap = c != null ? c.Cap : "",
                             Provincia = c != null ? c.Provincia : "",

                             ID = (long)a.ID,
                             DataDocumento = a.DataDocumento,
                             NumeroDocumento = a.NumeroDocumento,
                             DataIncasso = a.DataIncasso,
                             ImportoIncasso = a.ImportoIncasso,
                             ImportoIncassoPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), a.ImportoIncasso),
                             CodiceDocumento = a.CodiceDocumento,
                             Descrizione = a.Descrizione,
                             ProgressivoIncasso = a.ProgressivoIncasso,
                             Assegno = a.Assegno,
                             NumeroAssegno = a.NumeroAssegno,
                             ImportoAssegno = a.ImportoAssegno,
                             ImportoAssegnoPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), a.ImportoAssegno),
                             DataValutaAssegno = a.DataValutaAssegno,

                             RaggruppamentoIDIncasso = a.RaggruppamentoIDIncasso,

                             ImportoAltroPagamento = a.ImportoIncasso - a.ImportoAssegno,

                             AssegnoContanti = a.TipoPagamento,
                             TipoPagamento = a.TipoPagamento,
                             SaldoAttuale = Decimal.Zero,
                             ImportoCommissioni = a.ImportoCommissione
                         };



            // Here the balance is applied before the rows reach Dettaglio. Because the
            // materialized list is assigned back to result, the later ToList copies these same
            // updated objects instead of running the query again without the balance.
            if (result.ToList().Count() > 0) {
                decimal _Esposizione;
                bool _PSC = Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
                // As in the other overload, the exposure belongs to the client of the first sorted
                // row.
                string CodiceCliente = result.ToList()[0].CodiceCliente;
                _Esposizione = 0;
                int _TotFatture;
                int _FattureScadute;

                // Fills the balance through the out parameter; the two invoice counts are not
                // used.
                managerIncassi.ImpostaEsposizione(List_Scadenze, List_Config, CodiceCliente, _PSC, out _Esposizione, out _TotFatture, out _FattureScadute);



                result = result
                    .ToList()
                    .Select(x => {
                        // Every row gets the same balance, and also the formatted label when
                        // printing it is requested.
                        x.SaldoAttuale = _Esposizione;
                        x.EtichettaSaldoAttuale = (StampaEtichettaSaldoAttuale == true ? "Saldo Attuale: " + String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), _Esposizione) : "");
                        return x;
                    }).ToList();

            }



            //Salvo il risultato nel dettaglio
            this.Dettaglio.AddRange(result.ToList());

            //Totali
            decimal _TotaleIncassi = Dettaglio.Sum(a => a.ImportoIncasso);
            // Cheque and cash totals add ImportoIncasso of the "A" and "C" rows among the rows
            // that passed the value-date filter.
            decimal _TotaleAssegni = Dettaglio.FindAll(fa => fa.TipoPagamento == "A").Sum(a => a.ImportoIncasso);
            decimal _TotaleContanti = Dettaglio.FindAll(fa => fa.TipoPagamento == "C").Sum(a => a.ImportoIncasso);
            decimal _TotaleAltroPagamento = _TotaleIncassi - _TotaleAssegni - _TotaleContanti;


            //Aggiorno i totali per ogni record del dettaglio
            for (int i = 0; i < Dettaglio.Count; i++) {
                // Copies the shared totals onto each row, together with text versions for
                // printing.
                STDR_IncassiD _Record = Dettaglio[i];

                _Record.SumIncassi = _TotaleIncassi;
                // Stores both the numeric total and its formatted text, so a layout can print the
                // text without formatting it again.
                _Record.SumIncassiPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), _TotaleIncassi);

                _Record.SumAssegni = _TotaleAssegni;
                
                _Record.SumContanti = _TotaleContanti;
                _Record.SumAltroPagamento = _TotaleAltroPagamento;
                // Both ImportoAltroPagamento and its formatted text use the grouping total minus
                // this row's cheque amount: a total of 300 and a cheque of 100 give 200 and its
                // two-decimal thousands string.
                _Record.ImportoAltroPagamento = _TotaleIncassi - _Record.ImportoAssegno;
                _Record.ImportoAltroPagamentoPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), _TotaleIncassi - _Record.ImportoAssegno);

            }

            #endregion


            #region Popolamento piede del report

            //Piede di questo report
            this.Piede = new STDR_IncassiP();

            #endregion

        }



        #endregion

    }
}
