/*
 * Static helpers for sales documents kept as XML files in folders, and for the lists that go with
 * them. EliminaIncassi reverses an incasso amount inside the matching document file and then
 * deletes the incasso through IncassiManager. ElencoDocumenti, DocumentoRecuperaDettaglio and
 * Documenti_List read documents with Func_Serializer.DoctesFromXML, which reports success as a
 * blank string. The other methods build documents from STDT_Storico rows, split a customer's usual
 * document codes, or append rows copied from another document or from predocument rows. For each
 * copied row, InizializzaRiga creates the row and the copied values then overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    public static partial class Func_Generiche
    {
        /// <summary>
        /// For each incasso, a negative ID means its amount may be recorded in a document file, and
        /// that file is adjusted first. The manager deletion then runs for every incasso in the
        /// list, whatever its sign and whether or not a file was found.
        /// </summary>
        public static void EliminaIncassi(List<INCASSI> List_IncassiDelete, List<STDT_Docana> List_Docana, string FilePathDocumenti)
        {
            // One manager instance serves every deletion in the loop.
            RENRIRIA.BL.Managers.IncassiManager _incassiManager = new RENRIRIA.BL.Managers.IncassiManager();
            foreach (INCASSI incasso in List_IncassiDelete)
            {
                // Positive or zero IDs skip straight to the deletion. For negative ones, the
                // negated ID becomes part of the file name pattern.
                if (incasso.ID < 0)
                {
                    // If the document code is not in List_Docana, no file is searched, but the
                    // incasso is still deleted below.
                    STDT_Docana di = List_Docana.Find(fi => fi.CODICE_DOCUMENTO == incasso.CodiceDocumento);
                    if (di != null)
                    {
                        // Example: ID -57, TipoDocumento "F" and CodiceDocumento "FT" give the
                        // pattern "DF57_FT_*".
                        string DocumentPattern = "D" + di.TipoDocumento + (incasso.ID * -1).ToString() + "_" + incasso.CodiceDocumento + "_*";
                        // Directory.GetFiles throws if FilePathDocumenti does not exist. That
                        // exception leaves the method, so this incasso and the ones after it are
                        // not deleted.
                        foreach (string FileDocumento in System.IO.Directory.GetFiles(FilePathDocumenti, DocumentPattern))
                        {
                            STDT_Doctes Documento = new STDT_Doctes();
                            List<STDT_Config> ConfigurazioniModifica = new List<STDT_Config>();
                            List<STDT_Canvas> ListCanvas = new List<STDT_Canvas>();
                            List<STDT_Scadenze> Scadenze = new List<STDT_Scadenze>();
                            // The extra lists are filled by the parser but not used here. Any
                            // non-blank result means the file could not be read, and it is
                            // skipped.
                            string result = Func_Serializer.DoctesFromXML(ref Documento, FileDocumento, "", false, ref ConfigurazioniModifica, ref ListCanvas, "", "", ref Scadenze, "");
                            if (result.Trim().Length == 0)
                            {
                                // The file name narrows the search by type, ID and code only. The
                                // client and document number must also match before the file is
                                // touched.
                                if (Documento.CodiceDocumento == incasso.CodiceDocumento && Documento.CodiceCliente == incasso.CodiceCliente && Documento.NumeroDocumento == incasso.NumeroDocumento)
                                {
                                    // When the document's grouping id equals this incasso's
                                    // RaggruppamentoIDIncasso as text and IncassoSuDocumento is
                                    // positive, the amount is removed from the incasso fields.
                                    // Otherwise it is removed from the advance (Acconto).
                                    if (Documento.idRagguppamentoIncassi != null && Documento.idRagguppamentoIncassi == incasso.RaggruppamentoIDIncasso.ToString() && Documento.IncassoSuDocumento > 0)
                                    {
                                        // IncassoSuDocumento is not clamped and may go below zero.
                                        Documento.IncassoSuDocumento -= incasso.ImportoIncasso;
                                        if (Documento.TotaleIncassato > 0)
                                        {
                                            // Example: TotaleIncassato 30 and ImportoIncasso 50
                                            // give -20, which the next check clamps to 0.
                                            Documento.TotaleIncassato -= incasso.ImportoIncasso;
                                            if (Documento.TotaleIncassato < 0)
                                                Documento.TotaleIncassato = 0;
                                        }
                                        // The grouping id is cleared, so a second pass for the
                                        // same incasso takes the Acconto branch instead.
                                        Documento.idRagguppamentoIncassi = "";
                                    }
                                    else
                                    {
                                        // Acconto is reduced without a floor. ImportoAssegno is
                                        // reduced only when it is already positive, and it is not
                                        // clamped either.
                                        Documento.Acconto -= incasso.ImportoIncasso;
                                        if (Documento.ImportoAssegno > 0)
                                            Documento.ImportoAssegno -= incasso.ImportoIncasso;
                                    }
                                    // Overwrites the same file it was read from.
                                    Func_Serializer.StructToXML<STDT_Doctes>(ref Documento, FileDocumento);
                                    // Only the first matching file is updated. Any further files
                                    // matching the pattern are left unchanged.
                                    break;
                                }
                            }
                        }
                    }
                }
                // Runs after any file update, with the ID as stored (negative or not) and the
                // grouping id cast to Decimal.
                _incassiManager.EliminaIncassiByIDAndIDRaggruppamentoIncassi(incasso.ID, (Decimal)incasso.RaggruppamentoIDIncasso);
            }
        }

        /// <summary>
        /// Builds one list entry per readable XML file in DirPath. Consolidati is passed through as
        /// a filter, so files that fail to parse or fail the filter are left out.
        /// </summary>
        public static List<STDO_Lista4Elenco> ElencoDocumenti(string DirPath, int Consolidati)
        {
            List<STDO_Lista4Elenco> elencoDocumenti = new List<STDO_Lista4Elenco>();
            RENRIRIA.BL.Managers.TipiConsegnaManager _tipiConsegnaManager = new RENRIRIA.BL.Managers.TipiConsegnaManager();
            List<TIPI_CONSEGNA> Lista_Tipi_Consegna = new List<TIPI_CONSEGNA>();
            // The count check avoids loading delivery types when there are none. The list then
            // stays empty, and the lookup in DocumentoRecuperaDettaglio is skipped.
            if (_tipiConsegnaManager.GetTipiConsegnaCount() > 0)
                Lista_Tipi_Consegna = _tipiConsegnaManager.GetTipiConsegna();
            foreach (string FileDocumento in ElencoFile(DirPath, "*.XML", false))
            {
                STDO_Lista4Elenco Documento = DocumentoRecuperaDettaglio(Consolidati, FileDocumento, Lista_Tipi_Consegna);
                // A null means the file could not be parsed or its Consolidato did not pass the
                // filter.
                if (Documento != null)
                    elencoDocumenti.Add(Documento);
            }
            return elencoDocumenti;
        }

        /// <summary>
        /// Parses one file and turns it into a list entry. KEY holds the file path; campo1 to
        /// campo4 hold code, number, date and ID. Consolidati 2 accepts every document; any other
        /// value must equal Documento.Consolidato. For example, 0 keeps only documents whose
        /// Consolidato is 0.
        /// </summary>
        public static STDO_Lista4Elenco DocumentoRecuperaDettaglio(int Consolidati, string FileDocumento, List<TIPI_CONSEGNA> ListTipiConsegna)
        {
            STDT_Doctes Documento = new STDT_Doctes();
            List<STDT_Config> ConfigurazioniModifica = new List<STDT_Config>();
            List<STDT_Canvas> ListCanvas = new List<STDT_Canvas>();
            List<STDT_Scadenze> Scadenze = new List<STDT_Scadenze>();
            string result = Func_Serializer.DoctesFromXML(ref Documento, FileDocumento, "", false, ref ConfigurazioniModifica, ref ListCanvas, "", "", ref Scadenze, "");
            if (result.Trim().Length == 0)
            {
                STDO_Lista4Elenco SDO = new STDO_Lista4Elenco();
                SDO.KEY = FileDocumento;
                // The date here uses the default culture-dependent ToString. campo3 below uses the
                // fixed yyyy-MM-dd pattern.
                SDO.Descrizione = Documento.CodiceDocumento + " " + Documento.NumeroDocumento + " del " + Documento.DataDocumento;
                SDO.campo1 = Documento.CodiceDocumento;
                SDO.campo2 = Documento.NumeroDocumento;
                SDO.campo3 = Documento.DataDocumento.ToString("yyyy-MM-dd");
                SDO.campo4 = Documento.ID.ToString();

                if (Documento.STDT_Destinazione != null)
                {
                    SDO.Descrizione += " " + Documento.STDT_Destinazione.CODICE + " " + Documento.STDT_Destinazione.Descrizione;
                }
                // The delivery date is always appended, even when the document carries a default
                // date.
                SDO.Descrizione += " Data Consegna " + Documento.DataConsegna.ToString("dd/MM/yyyy");
                if (ListTipiConsegna.Count > 0)
                {
                    // The first delivery type whose CODICE equals the document's TipoConsegna
                    // supplies the text. If none matches, nothing is added.
                    TIPI_CONSEGNA tipo_consegna = ListTipiConsegna.FirstOrDefault(f => f.CODICE == Documento.TipoConsegna);
                    if (tipo_consegna != null)
                    {
                        SDO.Descrizione += " " + tipo_consegna.Descrizione;
                    }
                }
                // The holder is appended only when both destination and holder exist and their
                // codes differ.
                if (Documento.STDT_Destinazione != null && Documento.STDT_Intestazione != null && Documento.STDT_Destinazione.CODICE != Documento.STDT_Intestazione.CODICE)
                {
                    SDO.Descrizione += " Intestatario " + Documento.STDT_Intestazione.CODICE + " " + Documento.STDT_Intestazione.Descrizione;
                }

                // The filter is applied after the description is built. A rejected document
                // returns null, just like an unreadable one.
                if (Consolidati != 2 && Consolidati != Documento.Consolidato)
                    return null;
                return SDO;

            }
            // Reached only when DoctesFromXML returned a non-blank error string.
            return null;
        }

        /// <summary>
        /// Ritorna l'elenco dei documenti letti correttamente dalla cartella
        /// </summary>
        public static List<STDT_Doctes> Documenti_List(string DirPath)
        {
            // Files that fail to parse are skipped silently. The order of the result follows the
            // order ElencoFile returns.
            List<STDT_Doctes> DocumentiList = new List<STDT_Doctes>();
            foreach (string FileDocumento in ElencoFile(DirPath, "*.XML", true))
            {
                STDT_Doctes Documento = new STDT_Doctes();
                List<STDT_Config> ConfigurazioniModifica = new List<STDT_Config>();
                List<STDT_Canvas> ListCanvas = new List<STDT_Canvas>();
                List<STDT_Scadenze> Scadenze = new List<STDT_Scadenze>();
                string result = Func_Serializer.DoctesFromXML(ref Documento, FileDocumento, "", false, ref ConfigurazioniModifica, ref ListCanvas, "", "", ref Scadenze, "");
                if (result.Trim().Length == 0)
                {
                    DocumentiList.Add(Documento);
                }
            }
            return DocumentiList;
        }


        /// <summary>
        /// Produces one document per distinct combination of document code, number, date and client
        /// found in List_Storico. Each history row with that combination becomes one document row.
        /// </summary>
        public static List<STDT_Doctes> DocumentiFromStorico_List(List<STDT_Storico> List_Storico, List<STDT_Docana> List_Docana)
        {
            List<STDT_Doctes> documentiRitorno = new List<STDT_Doctes>();

            RENRIRIA.BL.Managers.AnagrafeManager _anagrafeManager = new RENRIRIA.BL.Managers.AnagrafeManager();
            RENRIRIA.BL.Managers.MagartManager _magartManager = new RENRIRIA.BL.Managers.MagartManager();

            // The grouping key is an anonymous type, so two rows group together only when all four
            // fields are equal.
            var query = (from item in List_Storico
                         group item by new { item.CodiceDocumento, item.NumeroDocumento, item.DataDocumento, item.CodiceCliente } into g
                         select new { g.Key.CodiceDocumento, g.Key.NumeroDocumento, g.Key.DataDocumento, g.Key.CodiceCliente });

            foreach (var item in query.ToList())
            {
                STDT_Doctes documento = new STDT_Doctes();
                documento.CodiceDocumento = item.CodiceDocumento;
                // Uses the first matching STDT_Docana. When the code is unknown, TipoDocumento
                // falls back to "B".
                STDT_Docana di = List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == item.CodiceDocumento);
                if (di != null)
                {
                    documento.TipoDocumento = di.TipoDocumento;
                }
                else
                {
                    documento.TipoDocumento = "B";
                }
                documento.NumeroDocumento = item.NumeroDocumento;
                documento.DataDocumento = item.DataDocumento;
                documento.CodiceCliente = item.CodiceCliente;
                // Two lookups run for each document: the holder code is taken from the client,
                // then that holder's record is fetched.
                ANAGRAFE ana = _anagrafeManager.GetAnagrafica(_anagrafeManager.GetIntestazioneFromCliente(item.CodiceCliente));
                // STDT_Intestazione is never left null. When no record is found, it holds the
                // client code and a placeholder description.
                documento.STDT_Intestazione = new ANAGRAFE();
                if (ana != null)
                {
                    documento.STDT_Intestazione = ana;
                }
                else
                {
                    documento.STDT_Intestazione.CODICE = item.CodiceCliente;
                    documento.STDT_Intestazione.Descrizione = "cliente non trovato in anagrafica";
                }
                // Selects the rows of this group again by the same four fields, keeping their
                // order in List_Storico.
                List<STDT_Storico> ListaStoricoDaCopiare = List_Storico.FindAll(fi => fi.CodiceDocumento == item.CodiceDocumento && fi.NumeroDocumento == item.NumeroDocumento && fi.DataDocumento == item.DataDocumento && fi.CodiceCliente == item.CodiceCliente).ToList();
                documento.STDT_Docrig = new List<STDT_Docrig>();
                foreach (STDT_Storico riga in ListaStoricoDaCopiare)
                {
                    STDT_Docrig docrig = new STDT_Docrig();
                    docrig.CodiceArticolo = riga.CodiceArticolo;
                    // Builds the filter as text. Single quotes are doubled, so a code like L'AB
                    // becomes CODICE='L''AB', and a null code searches for an empty code.
                    MAGART articolo = _magartManager.GetMagartDeferredColumns("CODICE,Descrizione", "CODICE='" + (riga.CodiceArticolo ?? "").Replace("'", "''") + "'", "").FirstOrDefault();
                    if (articolo != null)
                    {
                        // Removes the exact "(Variante1.Variante2)" text from the description.
                        // Example: "MAGLIA (R.42)" with variants R and 42 becomes "MAGLIA ", and
                        // the trailing space is kept.
                        docrig.Descrizione = articolo.Descrizione.Replace("(" + articolo.Variante1 + "." + articolo.Variante2 + ")", "");
                    }
                    else
                    {
                        docrig.Descrizione = "";
                    }
                    docrig.GruppoMagazzino = riga.GruppoMagazzino;
                    // Zero or positive quantities become causale V. Negative ones are stored as
                    // positive with causale R; for example, -3 becomes 3 with R.
                    if (riga.Quantita >= 0)
                    {
                        docrig.Quantita = riga.Quantita;
                        docrig.Causale = "V";
                    }
                    else
                    {
                        docrig.Quantita = (riga.Quantita * -1);
                        docrig.Causale = "R";
                    }
                    // Only the net price is carried over; no discounts are copied from the history
                    // row.
                    docrig.PrezzoUnitario = riga.PrezzoNetto;
                    docrig.Variante1 = riga.Variante1;
                    docrig.Variante2 = riga.Variante2;
                    documento.STDT_Docrig.Add(docrig);
                }
                documentiRitorno.Add(documento);
            }
            return documentiRitorno;
        }

        /// <summary>
        /// Returns one entry per ';'-separated code in DocumentoAbituale. A null DocumentoAbituale
        /// throws. An empty string, or a trailing ';', yields an entry with an empty KEY.
        /// </summary>
        public static List<STDO_Lista4Elenco> GetDocumentiAbituali(ANAGRAFE anagrafe, List<STDT_Docana> List_Docana)
        {
            List<STDO_Lista4Elenco> listaDocumenti = new List<STDO_Lista4Elenco>();
            foreach (var item in anagrafe.DocumentoAbituale.Split(';').ToList())
            {
                STDT_Docana di = List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == item);
                // When a code is missing from List_Docana, Descrizione is empty and campo1
                // becomes, for example, "XX - ".
                listaDocumenti.Add(new STDO_Lista4Elenco() { KEY = item, Descrizione = di != null ? di.Descrizione : "", campo1 = item + " - " + (di != null ? di.Descrizione : "") });
            }
            return listaDocumenti;
        }

        /// <summary>
        /// Appends to Documento one row for each row of DocumentoDaCopiare, in order.
        /// InizializzaRiga creates each row, and the code after it treats the last row of
        /// Documento.STDT_Docrig as that new row. Causale, variants, quantity, lot, price and
        /// discounts are then overwritten from the source. If initialization fails, the method
        /// throws, and rows added before that point stay in Documento.
        /// </summary>
        public static void CopiaRigheDaDocumento(ref STDT_Doctes Documento, STDT_Doctes DocumentoDaCopiare, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_Config> List_Config, List<STDT_Cessionari> List_Cessionari, STDT_Utenti Utente, List<STDT_Pagament> List_Pagament, List<STDT_Prodalt> List_Prodalt, List<STDT_SchedaArticolo> List_SchedaArticolo, bool ListaArticoliEstasaVarianti, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, bool ScontoListinoBase, bool ScontoAssegnaScontoListinoZeroOVuoto, int ListinoBasePrezzo0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati, bool InizializzaRigaZero)
        {

            foreach (STDT_Docrig RigaDaCopiare in DocumentoDaCopiare.STDT_Docrig)
            {
                STDT_Docrig docrig = new STDT_Docrig();

                string V1 = "";
                string V2 = "";
                // The variants reach the initialization only when ListaArticoliEstasaVarianti is
                // true. They are copied onto the row below in every case.
                if (ListaArticoliEstasaVarianti)
                {
                    V1 = RigaDaCopiare.Variante1;
                    V2 = RigaDaCopiare.Variante2;
                }
                // Each row starts from fresh empty lookup lists. Initialization therefore sees no
                // frequent, offer, price list or article sheet data here; only List_Config,
                // List_Prodalt, List_Docana and List_ModuliConfig carry content.
                List<STDT_Scadenze> ListaScadenzeEFFTemp = new List<STDT_Scadenze>();
                List<STDT_Frequenti> ListaArticoliFrequenti = new List<STDT_Frequenti>();
                List<STDT_Disponibile> ListaArticoliUltima = new List<STDT_Disponibile>();
                List<STDT_BlackList> ListaArticoliBlackList = new List<STDT_BlackList>();
                List<STDT_Referenze> ReferenzaArticoliCliente = new List<STDT_Referenze>();
                List<STDT_Offerte> ListaArticoliOfferte = new List<STDT_Offerte>();
                List<STDT_Listini> ListaArticoliListini = new List<STDT_Listini>();
                List<STDT_ListConf> ListaArticoliListiniConfig = new List<STDT_ListConf>();
                List<STDT_ListEvol> ListaArticoliListiniEvoluzione = new List<STDT_ListEvol>();
                List<STDT_Sconti> ListaArticoliSconti = new List<STDT_Sconti>();
                List<STDT_PagXArt> ListaArticoliPagamento = new List<STDT_PagXArt>();
                List<STDT_IvaSc> ListaArticoliIvaSconti = new List<STDT_IvaSc>();
                List<STDT_IvaRidotta> ListaArticoliIvaRidotta = new List<STDT_IvaRidotta>();
                List<STDT_SchedaArticolo> ListaArticoliSchedaArticolo = new List<STDT_SchedaArticolo>();
                List<STDT_PagSpese> List_PagSpese = new List<STDT_PagSpese>();
                // Discount summing is fixed to SommaScontiClientiArticoli.MAI for every copied
                // row.
                if (!docrig.InizializzaRiga(ref Documento, ListaArticoliFrequenti, ListaArticoliUltima, ListaArticoliBlackList, ReferenzaArticoliCliente, ListaArticoliOfferte, ListaArticoliListini, List_Config, ListaArticoliListiniConfig, ListaArticoliListiniEvoluzione, ListaArticoliSconti, List_Prodalt, ListaArticoliPagamento, List_Docana, List_ModuliConfig, ListaArticoliIvaSconti, ListaArticoliIvaRidotta, ListaArticoliSchedaArticolo, List_PagSpese, RigaDaCopiare.CodiceArticolo, NumeroDecimaliPrezzi, NumeroDecimaliSconti, NumeroDecimaliQta, V1, V2, Configurazioni.SommaScontiClientiArticoli.MAI, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, InizializzaRigaZero, false))
                {
                    throw new Exception("Errore nell'inizializzazione della riga del documento per scaricare l'articolo " + RigaDaCopiare.CodiceArticolo + " " + RigaDaCopiare.Variante1 + " " + RigaDaCopiare.Variante2);
                }
                Documento.STDT_Docrig.Last().Causale = RigaDaCopiare.Causale;
                Documento.STDT_Docrig.Last().Variante1 = RigaDaCopiare.Variante1;
                Documento.STDT_Docrig.Last().Variante2 = RigaDaCopiare.Variante2;
                Documento.STDT_Docrig.Last().Quantita = RigaDaCopiare.Quantita;
                Documento.STDT_Docrig.Last().Lotto = RigaDaCopiare.Lotto;
                Documento.STDT_Docrig.Last().PrezzoUnitario = RigaDaCopiare.PrezzoUnitario;
                Documento.STDT_Docrig.Last().Sconti = RigaDaCopiare.Sconti;
                // Quantity is normalized only after the copied Quantita has been set on the row.
                Documento.STDT_Docrig.Last().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
                STDT_Docrig rigaAggiunta = Documento.STDT_Docrig.Last();
                // AssegnaGiacenza receives rigaAggiunta by ref, so afterwards the local variable
                // may refer to a different object than the one in the list.
                rigaAggiunta.AssegnaGiacenza(ref Documento, ref rigaAggiunta);
                rigaAggiunta.AssegnaIvaOO();
                rigaAggiunta.AssegnaDescOmaggio(Documento);
                rigaAggiunta.verificaLottoValido();
                // The article sheet comes from List_SchedaArticolo, which was not given to
                // InizializzaRiga.
                rigaAggiunta.SchedaArticolo = rigaAggiunta.AssegnaSchedaArticolo(List_SchedaArticolo, rigaAggiunta.CodiceArticolo, rigaAggiunta.Variante1, rigaAggiunta.Variante2);
                // Replacing the last element puts whatever object rigaAggiunta now refers to into
                // the list, at the same last position.
                Documento.STDT_Docrig.RemoveAt(Documento.STDT_Docrig.Count - 1);
                Documento.STDT_Docrig.Add(rigaAggiunta);
            }


        }

        /// <summary>
        /// Copies the predocument rows for Documento's client and the given class. If the first
        /// matching row is a picking row, the rows are attached to the document for picking and
        /// nothing is copied. Otherwise each row is initialized and then overwritten with the
        /// predocument values. If any predocument row of this client comes from a device, the whole
        /// list is saved back to FilePathPreDocumento.
        /// </summary>
        public static void CopiaRigheDaPredocumento(ref STDT_Doctes Documento, ref List<STDT_Predocumento> List_Predocumento, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_Config> List_Config, List<STDT_Cessionari> List_Cessionari, STDT_Utenti Utente, List<STDT_Pagament> List_Pagament, List<STDT_Prodalt> List_Prodalt, List<STDT_SchedaArticolo> List_SchedaArticolo, List<STDT_Listini> List_Listini, bool ListaArticoliEstasaVarianti, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, bool ScontoListinoBase, bool ScontoAssegnaScontoListinoZeroOVuoto, int ListinoBasePrezzo0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati, bool RiapplicaPrezziSistema, bool RiapplicaPrezziGestionale, bool InizializzaRigaZero, string FilePathPreDocumento, string ClasseRaggruppamento = "")
        {
            string COD_CLI = Documento.CodiceCliente;
            string COD_IVA_OO = Configurazioni.getCodIvaOo(ref List_Config, "");
            // Class matching is exact. With the default "", rows whose ClasseRaggruppamento is
            // null do not match.
            List<STDT_Predocumento> predoc = List_Predocumento.FindAll(a => a.CodiceCliente == COD_CLI && a.ClasseRaggruppamento == ClasseRaggruppamento);
            if (predoc.Count > 0)
            {
                // Only the first matching row decides picking for the whole set. In that case the
                // method returns before any row is added or the file is written.
                if (predoc[0].picking)
                {
                    Documento.predocumento_picking = true;
                    Documento.List_RighePickingPredocumento = predoc;
                    return;
                }
            }
            if (predoc.Count > 0 && predoc[0].dispositivo)
            {
                // Header notes come only from the first row, and only when that row comes from a
                // device. A separating space is added only if notes already exist; for example,
                // "A" plus " B " gives "A B".
                if (Documento.NoteTesta.Trim().Length > 0)
                {
                    Documento.NoteTesta += " ";
                }
                Documento.NoteTesta += predoc[0].NoteTesta != null ? predoc[0].NoteTesta.Trim() : "";
            }

            foreach (STDT_Predocumento RigaDaCopiare in predoc)
            {
                STDT_Docrig docrig = new STDT_Docrig();

                string V1 = "";
                string V2 = "";
                if (ListaArticoliEstasaVarianti)
                {
                    V1 = RigaDaCopiare.Variante1;
                    V2 = RigaDaCopiare.Variante2;
                }
                List<STDT_Scadenze> ListaScadenzeEFFTemp = new List<STDT_Scadenze>();
                List<STDT_Frequenti> ListaArticoliFrequenti = new List<STDT_Frequenti>();
                List<STDT_Disponibile> ListaArticoliUltima = new List<STDT_Disponibile>();
                List<STDT_BlackList> ListaArticoliBlackList = new List<STDT_BlackList>();
                List<STDT_Referenze> ReferenzaArticoliCliente = new List<STDT_Referenze>();
                List<STDT_Offerte> ListaArticoliOfferte = new List<STDT_Offerte>();
                List<STDT_ListConf> ListaArticoliListiniConfig = new List<STDT_ListConf>();
                List<STDT_ListEvol> ListaArticoliListiniEvoluzione = new List<STDT_ListEvol>();
                List<STDT_Sconti> ListaArticoliSconti = new List<STDT_Sconti>();
                List<STDT_Notecli> ListaNoteCliente = new List<STDT_Notecli>();
                List<STDT_NoteAgente> ListaNoteAgente = new List<STDT_NoteAgente>();
                List<STDT_PagXArt> ListaArticoliPagamento = new List<STDT_PagXArt>();
                List<STDT_IvaSc> ListaArticoliIvaSconti = new List<STDT_IvaSc>();
                List<STDT_IvaRidotta> ListaArticoliIvaRidotta = new List<STDT_IvaRidotta>();
                List<STDT_PagSpese> List_PagSpese = new List<STDT_PagSpese>();
                // Unlike the copy from a document, List_Listini and List_SchedaArticolo are passed
                // to the initialization here.
                if (!docrig.InizializzaRiga(ref Documento, ListaArticoliFrequenti, ListaArticoliUltima, ListaArticoliBlackList, ReferenzaArticoliCliente, ListaArticoliOfferte, List_Listini, List_Config, ListaArticoliListiniConfig, ListaArticoliListiniEvoluzione, ListaArticoliSconti, List_Prodalt, ListaArticoliPagamento, List_Docana, List_ModuliConfig, ListaArticoliIvaSconti, ListaArticoliIvaRidotta, List_SchedaArticolo, List_PagSpese, RigaDaCopiare.CodiceArticolo, NumeroDecimaliPrezzi, NumeroDecimaliSconti, NumeroDecimaliQta, V1, V2, Configurazioni.SommaScontiClientiArticoli.MAI, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, InizializzaRigaZero, false))
                {
                    throw new Exception("Errore nell'inizializzazione della riga del documento per scaricare l'articolo " + RigaDaCopiare.CodiceArticolo + " " + RigaDaCopiare.Variante1 + " " + RigaDaCopiare.Variante2);
                }
                Documento.STDT_Docrig.Last().Variante1 = RigaDaCopiare.Variante1;
                Documento.STDT_Docrig.Last().Variante2 = RigaDaCopiare.Variante2;
                Documento.STDT_Docrig.Last().Quantita = RigaDaCopiare.Quantita;
                // A blank lot in the predocument keeps the lot chosen by initialization.
                if (RigaDaCopiare.Lotto.Trim().Length > 0)
                {
                    Documento.STDT_Docrig.Last().Lotto = RigaDaCopiare.Lotto;
                }
                Documento.STDT_Docrig.Last().Barcode = RigaDaCopiare.Barcode;
                // At this point docrigModificato and rigaAggiunta refer to the same last row.
                STDT_Docrig docrigModificato = Documento.STDT_Docrig.Last();
                // The predocument price and discounts are kept unless re-application is requested
                // for that origin. Device rows check RiapplicaPrezziSistema and other rows check
                // RiapplicaPrezziGestionale. Example: a device row with RiapplicaPrezziSistema
                // false keeps its own price and turns off the custom price list flags.
                if(((RigaDaCopiare.dispositivo && !RiapplicaPrezziSistema) || (!RigaDaCopiare.dispositivo && !RiapplicaPrezziGestionale)))
                {
                    Documento.STDT_Docrig.Last().PrezzoUnitario = RigaDaCopiare.PrezzoUnitario;
                    Documento.STDT_Docrig.Last().Sconti = RigaDaCopiare.Sconti;
                    Documento.STDT_Docrig.Last().ListinoPersonalizzato = false;
                    Documento.STDT_Docrig.Last().ListinoPersonalizzatoGenerato = false;
                    Documento.STDT_Docrig.Last().ListinoPersonalizzatoSconto = false;
                }                
                Documento.STDT_Docrig.Last().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
                STDT_Docrig rigaAggiunta = Documento.STDT_Docrig.Last();
                // The PREDOCUMENTO flag is set only for rows that came from a device.
                if (RigaDaCopiare.dispositivo)
                {
                    rigaAggiunta.PREDOCUMENTO = true;
                }
                docrigModificato.predocumento_evasione_riga = true;
                docrigModificato.predocumento_disabilita_modifica = RigaDaCopiare.disabilita_modifica;
                // predocumento_causale is trimmed, while Causale on the next lines is copied as it
                // is.
                docrigModificato.predocumento_causale = RigaDaCopiare.Causale.Trim();
                docrigModificato.predocumento_materiale_promopubblicitario = RigaDaCopiare.materiale_promo_pubblicitario;
                docrigModificato.predocumento_sconto_natura = RigaDaCopiare.sconto_natura;
                docrigModificato.predocumento_classe = RigaDaCopiare.ClasseRaggruppamento;
                docrigModificato.NoteRiga = RigaDaCopiare.NoteRiga;
                docrigModificato.Causale = RigaDaCopiare.Causale;
                // Only O or Oo rows get adjusted. An Oo row at zero price that is not promotional
                // material becomes O. An Oo row with a positive price keeps CodIvaOo = COD_IVA_OO
                // only when it is a sconto natura; otherwise CodIvaOo is cleared. That second rule
                // applies only when a code is configured.
                if (docrigModificato.predocumento_causale == "O" || docrigModificato.predocumento_causale == "Oo")
                {
                    if (docrigModificato.Causale == "Oo" && docrigModificato.PrezzoUnitario == 0 && !docrigModificato.predocumento_materiale_promopubblicitario)
                    {
                        docrigModificato.Causale = "O";
                    }
                    if (docrigModificato.Causale == "Oo" && docrigModificato.PrezzoUnitario > 0 && COD_IVA_OO.Trim().Length > 0)
                    {
                        docrigModificato.CodIvaOo = "";
                        if (docrigModificato.predocumento_sconto_natura)
                        {
                            docrigModificato.CodIvaOo = COD_IVA_OO;
                        }
                    }
                }
                // Follows the same post-processing order as CopiaRigheDaDocumento, but no article
                // sheet is assigned.
                rigaAggiunta.AssegnaGiacenza(ref Documento, ref rigaAggiunta);
                rigaAggiunta.AssegnaIvaOO();
                rigaAggiunta.AssegnaDescOmaggio(Documento);
                rigaAggiunta.verificaLottoValido();
                // Stores back whichever object rigaAggiunta refers to after AssegnaGiacenza,
                // keeping it last in the list.
                Documento.STDT_Docrig.RemoveAt(Documento.STDT_Docrig.Count - 1);
                Documento.STDT_Docrig.Add(rigaAggiunta);
            }
            // This check looks at the whole List_Predocumento, not just the selected class. When
            // it passes, the entire list, including other clients' rows, is written to the file.
            if (List_Predocumento.Exists(a => a.CodiceCliente == COD_CLI && a.dispositivo))
            {
                string result1 = Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, FilePathPreDocumento);
                if (result1.Trim().Length > 0)
                {
                    // Rows already added to Documento stay there when the save fails.
                    throw new Exception("Errore durante l'aggiornamento dell'archivio predocumento: " + result1);
                }
            }
        }
    }
}
