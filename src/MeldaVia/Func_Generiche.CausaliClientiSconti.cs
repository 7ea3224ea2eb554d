/*
 * Static helpers for the sales document flow. The first group picks which causes (V, R, S, O, Oo)
 * are allowed for a document, client, group and article. It searches exception records from the
 * most specific key down to a default, and falls back to configuration flags when none match.
 * Other methods narrow an article list by document, write a new client and its destinations to the
 * manager and to one XML file each, write a report XML, parse an unlock code, assign tiered
 * discounts per row class and build a check string. The day-record methods mutate a caller-owned
 * list passed by ref, and only the set and save methods write that list to XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SOLLETIX;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML;

namespace MeldaVia
{
    public static partial class Func_Generiche
    {
        /// <summary>
        /// Builds the cause list in the fixed order V, R, S, O, Oo. When an exception record
        /// matches, its five flags alone decide and configuration is ignored, so a record with
        /// every flag false yields an empty list. For example, a record with only VenditaAbilitata
        /// and ResoAbilitata true gives [V, R]. Without a matching record, each configuration check
        /// adds its cause.
        /// </summary>
        public static List<STDT_Causali> getCausaliVenditaAbilitati(List<STDT_Config> List_Config, List<STDT_CauCliGru> List_CauCliGru, string CodiceCliente, string GruppoArticolo, string CodiceDocumento, string CodiceArticolo)
        {
            List<STDT_Causali> List_Causali = new List<STDT_Causali>();
            STDT_CauCliGru objCauCliGru = null;

            // An empty exception list skips the search and goes straight to configuration; a null
            // list would throw here.
            if (List_CauCliGru.Count > 0)
            {
                // May still return null when no pattern matches, including the all-empty default,
                // which leads to the configuration branch.
                objCauCliGru = getCauCliGru(List_CauCliGru, CodiceCliente, GruppoArticolo, CodiceDocumento, CodiceArticolo);
            }

            // The branches assign the same codes and descriptions, so only the source of the flags
            // differs between them.
            if (objCauCliGru == null)
            {
                if (Configurazioni.getCausaleVenditaAbilitata(ref List_Config, ""))
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "V", Descrizione = "Vendita" });
                }

                if (Configurazioni.getCausaleResoAbilitata(ref List_Config, ""))
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "R", Descrizione = "Reso" });
                }

                if (Configurazioni.getCausaleSostitutoAbilitata(ref List_Config, ""))
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "S", Descrizione = "Sostituito" });
                }

                if (Configurazioni.getCausaleOmaggioMerceAbilitata(ref List_Config, ""))
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "O", Descrizione = "Omaggio Merce" });
                }

                if (Configurazioni.getCausaleOmaggioTotaleAbilitata(ref List_Config, ""))
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "Oo", Descrizione = "Omaggio Totale" });
                }
            }
            else
            {
                if (objCauCliGru.VenditaAbilitata)
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "V", Descrizione = "Vendita" });
                }

                if (objCauCliGru.ResoAbilitata)
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "R", Descrizione = "Reso" });
                }

                if (objCauCliGru.SostituitoAbilitata)
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "S", Descrizione = "Sostituito" });
                }

                if (objCauCliGru.OmaggioConRivalsaAbilitata)
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "O", Descrizione = "Omaggio Merce" });
                }

                if (objCauCliGru.OmaggioSenzaRivalsaAbilitata)
                {
                    List_Causali.Add(new STDT_Causali() { Codice = "Oo", Descrizione = "Omaggio Totale" });
                }
            }

            return List_Causali;
        }
        /// <summary>
        /// Tries nine key patterns from most to least specific: document+client+article,
        /// document+client+group, document+client, document+article, document+group, document,
        /// article, group, and finally a record with all four fields empty. In each pattern, an
        /// empty record field means that field is not used, and every other field must match
        /// exactly. Record fields are trimmed before comparing but the arguments are not, so
        /// callers must pass trimmed values. A null field in any record makes Trim throw.
        /// </summary>
        private static STDT_CauCliGru getCauCliGru(List<STDT_CauCliGru> List_CauCliGru, string CodiceCliente, string GruppoArticolo, string CodiceDocumento, string CodiceArticolo)
        {
            STDT_CauCliGru objCauCliGru;

            // trova eccezzione con tutti i parametri
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == CodiceDocumento &&
                fi.CodiceCliente.Trim() == CodiceCliente &&
                fi.CodiceArticolo.Trim() == CodiceArticolo &&
                fi.GruppoArticolo.Trim() == ""
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Documento, Cliente, Gruppo
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == CodiceDocumento &&
                fi.CodiceCliente.Trim() == CodiceCliente &&
                fi.CodiceArticolo.Trim() == "" &&
                fi.GruppoArticolo.Trim() == GruppoArticolo
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Documento, Cliente
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == CodiceDocumento &&
                fi.CodiceCliente.Trim() == CodiceCliente &&
                fi.CodiceArticolo.Trim() == "" &&
                fi.GruppoArticolo.Trim() == ""
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Documento, Articolo
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == CodiceDocumento &&
                fi.CodiceCliente.Trim() == "" &&
                fi.CodiceArticolo.Trim() == CodiceArticolo &&
                fi.GruppoArticolo.Trim() == ""
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Documento, Gruppo
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == CodiceDocumento &&
                fi.CodiceCliente.Trim() == "" &&
                fi.CodiceArticolo.Trim() == "" &&
                fi.GruppoArticolo.Trim() == GruppoArticolo
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Documento
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == CodiceDocumento &&
                fi.CodiceCliente.Trim() == "" &&
                fi.CodiceArticolo.Trim() == "" &&
                fi.GruppoArticolo.Trim() == ""
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Articolo
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == "" &&
                fi.CodiceCliente.Trim() == "" &&
                fi.CodiceArticolo.Trim() == CodiceArticolo &&
                fi.GruppoArticolo.Trim() == ""
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Gruppo
            objCauCliGru = List_CauCliGru.Find(fi =>
                fi.CodiceDocumento.Trim() == "" &&
                fi.CodiceCliente.Trim() == "" &&
                fi.CodiceArticolo.Trim() == "" &&
                fi.GruppoArticolo.Trim() == GruppoArticolo
            );
            if (objCauCliGru != null)
            {
                return objCauCliGru;
            }

            // trova eccezzione per Default
            objCauCliGru = List_CauCliGru.Find(fi =>
                 fi.CodiceDocumento.Trim() == "" &&
                fi.CodiceCliente.Trim() == "" &&
                fi.CodiceArticolo.Trim() == "" &&
                fi.GruppoArticolo.Trim() == ""
            );

            return objCauCliGru;
        }

        /// <summary>
        /// When at least one DocArt row names this document, only articles linked to it are
        /// returned, in List_Magart order. Otherwise the input list instance itself is returned
        /// unfiltered, so changes to the result then change the caller's list.
        /// </summary>
        public static List<MAGART> getArticoliPerDocumento(List<MAGART> List_Magart, List<STDT_DocArt> List_DocArt, string CodiceDocumento)
        {
            if (List_DocArt.Exists(ex => ex.CodiceDocumento == CodiceDocumento)){
                // The join pairs articles with every DocArt row by code before filtering by
                // document. Two DocArt rows for the same article and document therefore put that
                // article in the result twice. Codes and document are compared exactly, without
                // trimming.
                List<MAGART> List_MagartPerDoc = (from magart in List_Magart
                    join docart in List_DocArt on magart.CODICE equals docart.CodiceArticolo
                    select new
                    {
                        magart,
                        docart
                    } into a
                    where a.docart.CodiceDocumento == CodiceDocumento
                    select a.magart).ToList<MAGART>();
                return List_MagartPerDoc;
            }
            return List_Magart;
        }

        /// <summary>
        /// Saves the new client and up to three destinations, then writes one XML file per record.
        /// The files are named from the record CODICE plus the date and time of the main record,
        /// or of the first destination when there is no main record.
        /// </summary>
        public static void GeneraNuovoCliente(STDO_ANAGRAFE_NEW anagrafica_nuovo_cliente, string path_export_anagrafe)
        {
            // Every inner error, including the wrapped save error, is rethrown here with a further
            // prefix, so the caller sees the messages chained.
            try
            {
                // Order is main record, then destinations one to three; absent (null) entries are
                // skipped.
                List<ANAGRAFE> List_Anagrafe = new List<ANAGRAFE>();
                if (anagrafica_nuovo_cliente.anagrafe_principale != null)
                {
                    List_Anagrafe.Add(anagrafica_nuovo_cliente.anagrafe_principale);
                }

                if (anagrafica_nuovo_cliente.destinazione_1 != null)
                {
                    List_Anagrafe.Add(anagrafica_nuovo_cliente.destinazione_1);
                }

                if (anagrafica_nuovo_cliente.destinazione_2 != null)
                {
                    List_Anagrafe.Add(anagrafica_nuovo_cliente.destinazione_2);
                }

                if (anagrafica_nuovo_cliente.destinazione_3 != null)
                {
                    List_Anagrafe.Add(anagrafica_nuovo_cliente.destinazione_3);
                }

                string esito = "";

                AnagrafeManager objAnagrafe = new AnagrafeManager();
                try
                {
                    // All records are saved in one call before any file is written, so a later
                    // file error does not undo the save.
                    objAnagrafe.SalvaAnagrafiche(List_Anagrafe);
                }

                catch (Exception ex)
                {
                    // Only the message text of the original error is carried into the new
                    // exception.
                    throw new Exception("Errore durante il salvataggio delle anagrafiche: " + ex.Message);
                }

                // The timestamp comes from the main record, or from the first destination when
                // there is no main record, so every file in a batch shares the same suffix.
                ANAGRAFE anagrafe_data = anagrafica_nuovo_cliente.anagrafe_principale ?? List_Anagrafe.FirstOrDefault();
                // The suffix has the form ddMMyyyy_HHmmss: eight date digits, an underscore and
                // six time digits. It is empty only when all four records are null, in which case
                // no file is written.
                String data = anagrafe_data == null ? "" : anagrafe_data.Data.ToString("ddMMyyyy") + "_" + anagrafe_data.Data.ToString("HHmmss");
                if (anagrafica_nuovo_cliente.anagrafe_principale != null)
                {
                    LIST_Anagrafe anagrafica_principali = new LIST_Anagrafe();
                    anagrafica_principali.Lista = new List<ANAGRAFE>();
                    anagrafica_principali.Lista.Add(anagrafica_nuovo_cliente.anagrafe_principale);
                    // The export path is concatenated directly, so it needs its trailing
                    // separator. Two records in one batch with the same CODICE get the same path,
                    // and the later one replaces the earlier file.
                    String filepath_anagrafica_principali = path_export_anagrafe + anagrafica_nuovo_cliente.anagrafe_principale.CODICE + "_" + data + ".XML";
                    // Deleting first makes an existing file of the same name get replaced rather
                    // than written over in place.
                    if (File.Exists(filepath_anagrafica_principali))
                    {
                        File.Delete(filepath_anagrafica_principali);
                    }

                    esito = "";
                    // Serialization errors are turned into a text result and then into one
                    // exception naming the file, which stops any later destination files from
                    // being written.
                    try
                    {
                        // Each file holds a list of exactly one record under the root name
                        // ArrayOfSTDT_ANAGRAFE.
                        anagrafica_principali.SerializeTo(filepath_anagrafica_principali, "ArrayOfSTDT_ANAGRAFE");
                    }

                    catch (Exception e)
                    {
                        esito = e.Message;
                    }

                    if (esito != "")
                    {
                        throw new Exception("Errore durante la scrittura del file " + filepath_anagrafica_principali + ".XML");
                    }
                }

                // nuova destinazione 1
                if (anagrafica_nuovo_cliente.destinazione_1 != null)
                {
                    // Same steps as for the main record, with the file named from the
                    // destination's own CODICE and the shared timestamp suffix.
                    LIST_Anagrafe anagrafica_destinazione = new LIST_Anagrafe();
                    anagrafica_destinazione.Lista = new List<ANAGRAFE>();
                    anagrafica_destinazione.Lista.Add(anagrafica_nuovo_cliente.destinazione_1);
                    String filepath_anagrafica_destinazione = path_export_anagrafe + anagrafica_nuovo_cliente.destinazione_1.CODICE + "_" + data + ".XML";
                    if (File.Exists(filepath_anagrafica_destinazione))
                    {
                        File.Delete(filepath_anagrafica_destinazione);
                    }

                    esito = "";
                    try
                    {
                        anagrafica_destinazione.SerializeTo(filepath_anagrafica_destinazione, "ArrayOfSTDT_ANAGRAFE");
                    }

                    catch (Exception e)
                    {
                        esito = e.Message;
                    }

                    if (esito != "")
                    {
                        throw new Exception("Errore durante la scrittura del file " + filepath_anagrafica_destinazione + ".XML");
                    }
                }

                // nuova destinazione 2
                if (anagrafica_nuovo_cliente.destinazione_2 != null)
                {
                    // The second destination, handled like the first.
                    LIST_Anagrafe anagrafica_destinazione = new LIST_Anagrafe();
                    anagrafica_destinazione.Lista = new List<ANAGRAFE>();
                    anagrafica_destinazione.Lista.Add(anagrafica_nuovo_cliente.destinazione_2);
                    String filepath_anagrafica_destinazione = path_export_anagrafe + anagrafica_nuovo_cliente.destinazione_2.CODICE + "_" + data + ".XML";
                    if (File.Exists(filepath_anagrafica_destinazione))
                    {
                        File.Delete(filepath_anagrafica_destinazione);
                    }

                    esito = "";
                    try
                    {
                        anagrafica_destinazione.SerializeTo(filepath_anagrafica_destinazione, "ArrayOfSTDT_ANAGRAFE");
                    }

                    catch (Exception e)
                    {
                        esito = e.Message;
                    }

                    if (esito != "")
                    {
                        throw new Exception("Errore durante la scrittura del file " + filepath_anagrafica_destinazione + ".XML");
                    }
                }

                // nuova destinazione 3
                if (anagrafica_nuovo_cliente.destinazione_3 != null)
                {
                    // The third destination, handled like the first.
                    LIST_Anagrafe anagrafica_destinazione = new LIST_Anagrafe();
                    anagrafica_destinazione.Lista = new List<ANAGRAFE>();
                    anagrafica_destinazione.Lista.Add(anagrafica_nuovo_cliente.destinazione_3);
                    String filepath_anagrafica_destinazione = path_export_anagrafe + anagrafica_nuovo_cliente.destinazione_3.CODICE + "_" + data + ".XML";
                    if (File.Exists(filepath_anagrafica_destinazione))
                    {
                        File.Delete(filepath_anagrafica_destinazione);
                    }

                    esito = "";
                    try
                    {
                        anagrafica_destinazione.SerializeTo(filepath_anagrafica_destinazione, "ArrayOfSTDT_ANAGRAFE");
                    }

                    catch (Exception e)
                    {
                        esito = e.Message;
                    }

                    if (esito != "")
                    {
                        throw new Exception("Errore durante la scrittura del file " + filepath_anagrafica_destinazione + ".XML");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Errore durante il salvataggio del nuovo cliente (GeneraNuovoCliente):" + ex.Message);
            }
        }

        /// <summary>
        /// A null report does nothing and no file is written. The file name depends only on
        /// DataInserimento to the second, so two reports in the same second share a name and the
        /// later one replaces the earlier.
        /// </summary>
        public static void GeneraSegnalazioneCliente(STDT_Segnalazione segnalazione, string path_export_segnalazione)
        {
            try
            {
                if (segnalazione != null)
                {
                    List<STDT_Segnalazione> List_Segnalazione = new List<STDT_Segnalazione>();
                    List_Segnalazione.Add(segnalazione);

                    string Nomefile = "SEGN_" + segnalazione.DataInserimento.ToString("ddMMyyyy") + "_" + segnalazione.DataInserimento.ToString("HHmmss") + ".XML";

                    string filepath_anagrafica_destinazione = path_export_segnalazione + Nomefile;
                    if (File.Exists(filepath_anagrafica_destinazione))
                    {
                        File.Delete(filepath_anagrafica_destinazione);
                    }

                    // The serializer's text result is empty on success; any other text is treated
                    // as a failure and rethrown with the file path.
                    string esito = Func_Serializer.ListToXML<STDT_Segnalazione>(ref List_Segnalazione, filepath_anagrafica_destinazione);
                    if (esito != "")
                    {
                        throw new Exception("Errore durante la scrittura del file " + filepath_anagrafica_destinazione + ".XML");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Errore durante la creazione del file per la segnalazione cliente (GeneraSegnalazioneCliente):" + ex.Message);
            }
        }

        /// <summary>
        /// Produces one entry per configuration row, in the same order, copying TIPO and TAGLIO and
        /// starting qta at zero. An empty configuration gives an empty list.
        /// </summary>
        public static List<STDT_DISTINTA_VERSAMENTO> InizializzaDistintaVersamento(List<STDT_CONFIG_DISTINTA_VERSAMENTO> List_ConfigDistintaVersamento)
        {
            List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamento = new List<STDT_DISTINTA_VERSAMENTO>();
            List_DistintaVersamento = List_ConfigDistintaVersamento.Select(item => new STDT_DISTINTA_VERSAMENTO
                {
                    TIPO = item.TIPO,
                    TAGLIO = item.TAGLIO,
                    qta = 0
                }).ToList();
            return List_DistintaVersamento;
        }
        /// <summary>
        /// Splits a code of the form prefix[number]check. Returns the prefix, and sets ExtraFido
        /// only when number minus prefix length, multiplied by prefix length, equals the rounded
        /// check value. Example "ABCD[14]40": the prefix is ABCD (length 4), so ExtraFido = 14 - 4
        /// = 10 and 10 * 4 = 40 matches the check, giving 10. A check of 41 would reset ExtraFido
        /// to 0 while boExtraFido stays true.
        /// </summary>
        public static string CheckExtraFido(string codice_sblocco, out bool boExtraFido, out double ExtraFido)
        {
            boExtraFido = false;
            string testo_parentisi = "";
            string cifra_check = "";
            ExtraFido = 0;
            double dblCifraCheckSingola = 0;

            // A "[" at position 0 is ignored, as is a code with no bracket. In both cases the code
            // is returned unchanged with boExtraFido false and ExtraFido 0.
            if (codice_sblocco.IndexOf("[") > 0)
            {
                // When no "]" follows, nothing is split. The bracket text stays empty, parsing
                // fails, and the whole code including the bracket is returned.
                if (codice_sblocco.IndexOf("]") > 1 && codice_sblocco.Count() > codice_sblocco.IndexOf("]"))
                {
                    testo_parentisi = codice_sblocco.Substring(codice_sblocco.IndexOf("[") + 1, codice_sblocco.IndexOf("]") - codice_sblocco.IndexOf("[") - 1);
                    cifra_check = codice_sblocco.Substring(codice_sblocco.IndexOf("]") + 1);
                    codice_sblocco = codice_sblocco.Substring(0, codice_sblocco.IndexOf("["));
                }

                double n;
                bool isNumeric = double.TryParse(testo_parentisi, out n);

                if (isNumeric)
                {
                    // The bracket number is rounded before the prefix length is subtracted.
                    // Example: 14.6 rounds to 15, and with prefix length 4 the result is 11.
                    ExtraFido = Math.Round(Convert.ToDouble(testo_parentisi)) - codice_sblocco.Length;
                    boExtraFido = true;
                }

                if (isNumeric && double.TryParse(cifra_check, out n))
                {
                    dblCifraCheckSingola = Math.Round(n, 0);
                }

                // When parsing failed, ExtraFido is 0 and the check defaults to 0, so this
                // comparison leaves it at 0.
                if (ExtraFido * codice_sblocco.Length != dblCifraCheckSingola)
                {
                    ExtraFido = 0;
                }
            }

            return codice_sblocco;
        }

        /// <summary>
        /// Returns null and leaves the rows untouched when the configuration flag is off. Otherwise
        /// it clears every row's ScontiAssegnati and totals rows per Classe. Only rows with
        /// OmaggioMerce 0 and a non-blank Classe count: the row count, the summed Quantita and the
        /// summed TotaleRiga. Each total is then matched against the tiers of type R, Q and F for
        /// that class. The per-class summary list is returned.
        /// </summary>
        public static List<ReturnScontiScaglione> SetScontiFineDoc(ref STDT_Doctes DocTes, List<STDT_RiassegnaSconti> List_RiassegnaSconti, List<STDT_Config> List_Config)
        {
            // se attiva la nuova logica di sconti
            if (Configurazioni.getChkRiassegnaSconti(ref List_Config, ""))
            {
                // azzero gli sconti assegnati alle righe
                foreach (STDT_Docrig docrig in DocTes.STDT_Docrig)
                {
                    // Clearing first means a rerun rebuilds the discount strings instead of
                    // appending to old ones.
                    docrig.ScontiAssegnati = "";
                }

                // raggruppo le righe per CLASSE gestita sugli sconti, qualora ci siano delle righe valide
                List<ReturnScontiScaglione> List_ReturnScontiScaglione = (from p in DocTes.STDT_Docrig
                                                                          where p.OmaggioMerce == 0
                                                                            && (p.Classe != null && p.Classe.Trim().Length > 0)
                                                                          group p by p.Classe into g
                                                                          select new ReturnScontiScaglione { CLASSE = g.Key
                                                                          , Referenze = g.Count()
                                                                          , ScontoReferenze = 0
                                                                          , Quantita = g.Sum(p => p.Quantita)
                                                                          , ScontoQuantita = 0
                                                                          , Fatturato = g.Sum(p => p.TotaleRiga)
                                                                          , ScontoFatturato = 0
                                                                          , ReferenzeUP = 0
                                                                          , ScontoReferenzeUP = 0
                                                                          , QuantitaUP = 0
                                                                          , ScontoQuantitaUP = 0
                                                                          , FatturatoUP = 0
                                                                          , ScontoFatturatoUP = 0 }).ToList();

                foreach (var RagClasse in List_ReturnScontiScaglione.Select((value, i) => new { i, value }))
                {
                    // Candidate tiers are those whose FinoA is at least the class total, sorted
                    // ascending. The first candidate is the tier that applies. A total above every
                    // FinoA gives no candidate, and the discount stays 0.
                    var List_RiassegnaScontiSortRef = (from item in List_RiassegnaSconti
                                                       where item.CLASSE == RagClasse.value.CLASSE
                                                                                               && item.Tipo == "R"
                                                                                               && item.FinoA >= RagClasse.value.Referenze
                                                       orderby item.FinoA
                                                       select item).ToList();

                    // When a second candidate exists, the UP fields hold the current tier's
                    // ceiling and the next tier's discount. Example for type Q with tiers (10, 5),
                    // (20, 8), (50, 10) and quantity 12: the candidates are 20 and 50, so
                    // ScontoQuantita is 8, QuantitaUP is 20 and ScontoQuantitaUP is 10. A quantity
                    // of exactly 20 also lands in the 20 tier.
                    if (List_RiassegnaScontiSortRef.Count > 0) { RagClasse.value.ScontoReferenze = List_RiassegnaScontiSortRef[0].Sconto; }
                    if (List_RiassegnaScontiSortRef.Count > 1)
                    {
                        RagClasse.value.ReferenzeUP = List_RiassegnaScontiSortRef[0].FinoA;
                        RagClasse.value.ScontoReferenzeUP = List_RiassegnaScontiSortRef[1].Sconto;
                    }

                    // sorting sconti per quantita
                    var List_RiassegnaScontiSortQta = (from item in List_RiassegnaSconti
                                                       where item.CLASSE == RagClasse.value.CLASSE
                                                                                               && item.Tipo == "Q"
                                                                                               && item.FinoA >= RagClasse.value.Quantita
                                                       orderby item.FinoA
                                                       select item).ToList();

                    // Same rule as for references, applied to the summed Quantita.
                    if (List_RiassegnaScontiSortQta.Count > 0) { RagClasse.value.ScontoQuantita = List_RiassegnaScontiSortQta[0].Sconto; }
                    if (List_RiassegnaScontiSortQta.Count > 1)
                    {
                        RagClasse.value.QuantitaUP = List_RiassegnaScontiSortQta[0].FinoA;
                        RagClasse.value.ScontoQuantitaUP = List_RiassegnaScontiSortQta[1].Sconto;
                    }

                    // sorting sconti per imponibile
                    var List_RiassegnaScontiSortFatt = (from item in List_RiassegnaSconti
                                                        where item.CLASSE == RagClasse.value.CLASSE
                                                                                                && item.Tipo == "F"
                                                                                                && item.FinoA >= RagClasse.value.Fatturato
                                                        orderby item.FinoA
                                                        select item).ToList();

                    // Same rule, applied to the summed TotaleRiga, so FinoA for type F tiers is a
                    // money amount.
                    if (List_RiassegnaScontiSortFatt.Count > 0) { RagClasse.value.ScontoFatturato = List_RiassegnaScontiSortFatt[0].Sconto; }
                    if (List_RiassegnaScontiSortFatt.Count > 1)
                    {
                        RagClasse.value.FatturatoUP = List_RiassegnaScontiSortFatt[0].FinoA;
                        RagClasse.value.ScontoFatturatoUP = List_RiassegnaScontiSortFatt[1].Sconto;
                    }


                    List_ReturnScontiScaglione[RagClasse.i] = RagClasse.value;

                    // update sconti righe
                    if (RagClasse.value.ScontoReferenze != 0 || RagClasse.value.ScontoQuantita != 0 || RagClasse.value.ScontoFatturato != 0)
                    {
                        // The rows receiving the discounts use their own filter: same Classe, not
                        // on offer, and unit price equal to list price. This filter does not test
                        // OmaggioMerce and does not trim Classe, unlike the grouping above.
                        List<STDT_Docrig> DocRigScontoClasse = (from a in DocTes.STDT_Docrig
                                                                where a.Classe == RagClasse.value.CLASSE
                                                                  && a.ProdottoInOfferta == 0 
                                                                  && a.PrezzoListino == a.PrezzoUnitario
                                                                  select a).ToList();

                        foreach (STDT_Docrig item in DocRigScontoClasse)
                        {
                            // Locates the row by NumeroRiga, so numbers must be unique. With
                            // duplicates, the first row carrying that number is the one changed
                            // each time.
                            int RigaDoc = DocTes.STDT_Docrig.FindIndex(fi => fi.NumeroRiga == item.NumeroRiga);
                            STDT_Docrig Docrig_Riga_Mod = DocTes.STDT_Docrig[RigaDoc];

                            if (RagClasse.value.ScontoReferenze != 0)
                            {
                                // Discounts are joined with "+" in the order references, quantity,
                                // revenue. Example: 5 for references and 8 for quantity, with no
                                // revenue discount, gives "5+8".
                                Docrig_Riga_Mod.ScontiAssegnati += (Docrig_Riga_Mod.ScontiAssegnati == "" ? "" : "+") + RagClasse.value.ScontoReferenze.ToString();
                            }

                            if (RagClasse.value.ScontoQuantita != 0)
                            {
                                Docrig_Riga_Mod.ScontiAssegnati += (Docrig_Riga_Mod.ScontiAssegnati == "" ? "" : "+") + RagClasse.value.ScontoQuantita.ToString();
                            }

                            if (RagClasse.value.ScontoFatturato != 0)
                            {
                                Docrig_Riga_Mod.ScontiAssegnati += (Docrig_Riga_Mod.ScontiAssegnati == "" ? "" : "+") + RagClasse.value.ScontoFatturato.ToString();
                            }

                            DocTes.STDT_Docrig[RigaDoc] = Docrig_Riga_Mod;
                        }
                    }

                }

                return List_ReturnScontiScaglione;
            }

            return null;
        }

        /// <summary>
        /// Overwrites Sconti on every row with the same text; ScontiAssegnati is not touched.
        /// </summary>
        public static void RiapplicaScontoRigheDocumento(ref STDT_Doctes DocTes, string sconto)
        {
            // riapplico lo sconto ssu tutte le righe documento
            foreach (STDT_Docrig item in DocTes.STDT_Docrig)
            {
                item.Sconti = sconto;
            }
        }

        public static string CalcolaOCR(int NumDoc, int NumPag, string TipoDoc_OR_CodAGE)
        {
            // The string is built from NumDoc padded to six digits, then the type or agent code,
            // then the page as two digits taken from 100 + NumPag. Page 7 gives 107, so "07". Page
            // 123 gives 223, so "23".
            string OCR = NumDoc.ToString().PadLeft(6, '0') + TipoDoc_OR_CodAGE + (100 + NumPag).ToString().Substring(1, 2);

            // A NumDoc of zero or less gets no check digits, only the angle brackets.
            if (NumDoc > 0)
            {
                int temp = 0;
                // The check is the sum of each character code times its zero-based position,
                // modulo 93, appended as two digits. Example: NumDoc 1, code "A", page 1 gives
                // 000001A01. The weighted sum is 1843, and 1843 mod 93 = 76, so the result is
                // <000001A0176>.
                for (int i = 0; i < OCR.Trim().Length; ++i)
                    temp += OCR.Trim().Substring(i, 1)[0] * i;
                temp %= 93;
                if (temp > 9)
                {
                    OCR = OCR.Trim() + temp.ToString();
                }
                else
                {
                    OCR = OCR.Trim() + "0" + temp.ToString();
                }
            }

            return "<" + OCR + ">";
        }

        /// <summary>
        /// Ensures a record exists for the date's day (time ignored) and returns the first record
        /// for that day, which cannot be null afterwards. A newly added record lives only in the
        /// in-memory list; nothing is written to file here.
        /// </summary>
        public static STDT_FinegiornataTestata getFineGiornataRecordDay(ref List<STDT_FinegiornataTestata> List_FinegiornataTestata, DateTime data)
        {
            if (!existFineGiornataKMIniziali(List_FinegiornataTestata, data))
            {
                int id_last_id = -1;
                int km_last = 0;
                if (List_FinegiornataTestata.Count > 0)
                {
                    // The new record continues from the record with the highest ID, not the latest
                    // date. Example: IDs 3 (KM_Finali 1200) and 5 (KM_Finali 1350) give a new ID 6
                    // with both km values at 1350. An empty list gives ID 0 and km 0.
                    id_last_id = List_FinegiornataTestata.Max(m => m.ID);
                    km_last = List_FinegiornataTestata.Where(fi => fi.ID == id_last_id).FirstOrDefault().KM_Finali;
                }

                STDT_FinegiornataTestata RecordFineGiornata = new STDT_FinegiornataTestata();
                RecordFineGiornata.ID = id_last_id + 1;
                RecordFineGiornata.DataInsKMIniziali = data;
                RecordFineGiornata.DataInsKMFinali = DateTime.MinValue;
                RecordFineGiornata.KM_Iniziali = km_last;
                RecordFineGiornata.KM_Finali = km_last;

                List_FinegiornataTestata.Add(RecordFineGiornata);
            }

            return List_FinegiornataTestata.Where(fi => fi.DataInsKMIniziali.Date == data.Date).FirstOrDefault();
        }

        /// <summary>
        /// Matches on the calendar day only, so any time on the same date counts.
        /// </summary>
        public static bool existFineGiornataKMIniziali(List<STDT_FinegiornataTestata> List_FinegiornataTestata, DateTime data)
        {
            return List_FinegiornataTestata.Exists(fi => fi.DataInsKMIniziali.Date == data.Date);
        }

        /// <summary>
        /// Sets the starting km for the day's record, creating one if missing, then writes the
        /// whole list to the given file. An existing record keeps its KM_Finali. A new one gets ID
        /// max + 1 (1 for an empty list) and both km values set to KMIniziali.
        /// </summary>
        public static void setFineGiornataKMIniziali(ref List<STDT_FinegiornataTestata> List_FinegiornataTestata, DateTime data, int KMIniziali, string FilePathFineGiornata)
        {
            STDT_FinegiornataTestata RecordFineGiornata = new STDT_FinegiornataTestata();
            var index = List_FinegiornataTestata.FindIndex(fi => fi.DataInsKMIniziali.Date == data.Date);

            if (index >= 0)
            {
                RecordFineGiornata = List_FinegiornataTestata[index];
                RecordFineGiornata.KM_Iniziali = KMIniziali;
                List_FinegiornataTestata[index] = RecordFineGiornata;
            }
            else
            {
                RecordFineGiornata.ID = (List_FinegiornataTestata.Count == 0 ? 0 : List_FinegiornataTestata.Max(m => m.ID)) + 1;
                RecordFineGiornata.DataInsKMIniziali = data;
                RecordFineGiornata.DataInsKMFinali = DateTime.MinValue;
                RecordFineGiornata.KM_Iniziali = KMIniziali;
                RecordFineGiornata.KM_Finali = KMIniziali;

                List_FinegiornataTestata.Add(RecordFineGiornata);
            }

            // The list is already changed before writing, so after a serialization error the
            // in-memory list and the file differ.
            string Esito = Func_Serializer.ListToXML<STDT_FinegiornataTestata>(ref List_FinegiornataTestata, FilePathFineGiornata);
            if (Esito.Trim().Length > 0)
            {
                throw new Exception("Errore durante la serializzazione del File FINEGIORNATA.XML: " + Esito);
            }
        }

        /// <summary>
        /// Replaces the list entry with the same ID and writes the whole list to file. An unknown
        /// ID throws before anything is written, and a serialization error throws after the
        /// in-memory list has been updated.
        /// </summary>
        public static void saveFineGiornataRecord(ref List<STDT_FinegiornataTestata> List_FinegiornataTestata, STDT_FinegiornataTestata record, string FilePathFineGiornata)
        {
            // save il record
            var index = List_FinegiornataTestata.FindIndex(fi => fi.ID == record.ID);
            if (index >= 0)
            {
                List_FinegiornataTestata[index] = record;
            }
            else
            {
                throw new Exception("impossibile trovare il record da aggiornare");
            }

            string Esito = Func_Serializer.ListToXML<STDT_FinegiornataTestata>(ref List_FinegiornataTestata, FilePathFineGiornata);
            if (Esito.Trim().Length > 0)
            {
                throw new Exception("Errore durante la serializzazione del File FINEGIORNATA.XML: " + Esito);
            }
        }
    }
}
