/*
 * Static helpers of PublicData that support data loading: they keep a one-entry error log, refresh
 * a role's configuration from a licence web service, and adjust the in-memory lists the loader
 * uses. The methods share static state of the partial class, such as FilePathXML, the List_
 * collections, the licence fields and the CaricamentoArchivi flags, together with
 * ApplicationStatic.NomeDittaLogon. Company-specific file paths come from resource strings whose
 * "@ditta" or "@codiceruolo" placeholder is replaced at runtime. Four methods trap exceptions: two
 * silently discard them and two rethrow them as a new exception that carries only the original
 * message.
 */
using System;
using System.IO;
using System.Text;

using SOLLETIX;
using Java.Lang;
using System.Data;

using Android.App;
using RENRIRIA.BL.Managers;
using Android.Content;
using Newtonsoft.Json;
using belvobex.ServizioKey;
using belvobex.Core;
using Org.Json;
using Android.Locations;
using belvobex;
using Android.Graphics;
using Android.Views;

namespace belvobex.Core
{
    partial class PublicData
    {
        /// <summary>
        /// Builds the full path of the error log by joining the directory from
        /// GetPathLogCaricamentoDatiErrori with the fixed file name "log.txt".
        /// LogCaricamentoDatiErrori calls it, so changing the name here moves the file that method
        /// deletes and rewrites.
        /// </summary>
        public static string getFileCaricamentoDatiErrori()
        {

            string DirectoryCaricamentoDatiErrore = GetPathLogCaricamentoDatiErrori();

            string Log_LC = "log.txt";
            return System.IO.Path.Combine(DirectoryCaricamentoDatiErrore, Log_LC);
        }
        /// <summary>
        /// Replaces the error log with a single entry: a banner line stamped with the current time,
        /// then a blank line, then testo unchanged. Because any existing file is deleted first, the
        /// log only ever holds the text of the latest call, never a history.
        /// </summary>
        public static void LogCaricamentoDatiErrori(string testo)
        {
            try
            {
                string logCaricamentoDatiErrori = "";
                // The "ff" specifier gives hundredths of a second, so two calls in the same second
                // can still be told apart by their banner, e.g. "...12:30:05:47 --" followed by
                // CRLF.
                logCaricamentoDatiErrori += "-- L O G    C A R I C A M E N T O    D A T I   C O N    E R R O R I - " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                logCaricamentoDatiErrori += "\r\n";

                string logDir = getFileCaricamentoDatiErrori();

                // Deleting before AppendText is what turns an append call into an overwrite;
                // without it every call would add to the end of the old log.
                if (System.IO.File.Exists(logDir))
                {
                    System.IO.File.Delete(logDir);
                }

                // AppendText creates the file because it was just deleted, but it throws if the
                // directory does not exist. That failure, like any other here, is absorbed by the
                // empty catch, so logging never interrupts the caller.
                StreamWriter log_Caricamento_Dati_Errori = System.IO.File.AppendText(logDir);

                log_Caricamento_Dati_Errori.Write(logCaricamentoDatiErrori);
                log_Caricamento_Dati_Errori.Write(testo);

                log_Caricamento_Dati_Errori.Flush(); //-->  Metto tutto dentro il file
                log_Caricamento_Dati_Errori.Close(); //-->  Chiudo il file
            }
            catch { }
        }
        /// <summary>
        /// Downloads the centralised configuration for a company and user from the licence service
        /// and saves it as the XML config file for the given role. It then passes that file to
        /// MeldaVia.Configurazioni.UpdateConfig and reloads the role lists through CaricaListe.
        /// Every failure, including a null codice_ditta whose Trim throws, ends in the outer empty
        /// catch, so callers get no signal that the refresh did not happen.
        /// </summary>
        public static void DownloadConfigurazioniCentralizzate(Android.Content.Context context, string codice_ditta, string utente, string ruolo)
        {
            try
            {
                // A blank company code or a missing licence stops the method before any network
                // call or file access takes place.
                if (codice_ditta.Trim().Length == 0) { return; }
                if (Licenza == null || Licenza.Trim().Length == 0) { return; }
                ServizioKeyLc key = new ServizioKeyLc();
                key.Url = LicenzaUrlServizio;
                key.Timeout = 20000; // 20 Sec.
                Android.Telephony.TelephonyManager tm = (Android.Telephony.TelephonyManager)context.GetSystemService(Context.TelephonyService);
                // The device identifier sent to the service comes from getUniqueID, which receives
                // both the context and the TelephonyManager obtained on the line before.
                string deviceID = getUniqueID(context, tm);
                string errori = "";

                string file = key.getConfigurazioniCentralizzate(LicenzaCodiceApplicativo, deviceID, Licenza, codice_ditta, utente, out errori);

                // A non-blank error text or an empty payload both abort here, before anything on
                // disk is touched, so the current config file survives a failed download.
                if (errori.Trim().Length > 0) { return; }
                if (file.Trim().Length == 0) { return; }

                // The target path is FilePathXML followed by the it_FileConfig resource, with
                // "@codiceruolo" replaced by the role code; the same path serves as the backup
                // source and the write target.
                string Percorso_Generico = FilePathXML + context.GetString(Resource.String.it_FileConfig).ToString().Replace("@codiceruolo", ruolo);

                try
                {
                    // The backup name embeds the role and a 14-digit timestamp from year to
                    // second, e.g. role "R1" gives "CONFIG_R1-" plus those digits plus ".XML"
                    // under ApplicationStatic.PathRuoliBackup.
                    string FileConfigCopia = System.IO.Path.Combine(ApplicationStatic.PathRuoliBackup, "CONFIG_" + ruolo + "-" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML");

                    if (File.Exists(Percorso_Generico))
                    {
                        // File.Copy without an overwrite flag throws if a backup with the same
                        // second-precision name already exists. The inner catch absorbs that and
                        // any other copy error, so the new configuration is still written even
                        // when no backup was made.
                        File.Copy(Percorso_Generico, FileConfigCopia);
                    }
                }
                catch
                { } //--> Fare passare il processo lasciare qui il try senza intervenire su metodi.

                // WriteAllText replaces the whole file with the downloaded content, and the two
                // calls below depend on the file already being on disk.
                File.WriteAllText(Percorso_Generico, file);

                MeldaVia.Configurazioni.UpdateConfig(Percorso_Generico);
                // Reloads the user configuration lists for this role from the file just written;
                // the final argument -1 is passed as given.
                CaricaListe(TipoCaricamento.CONFIG_UTENTI, ruolo, context, -1); //--> Aggiunta Configurazioni Centralizzate
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Joins the Descrizione of every entry in List_NoteAgente with Environment.NewLine, giving
        /// a multi-line header. An empty list returns "", and entries "A" then "B" give "A", a
        /// newline, then "B".
        /// </summary>
        public static string getIntestazioneNoteAgente()
        {
            string Intestazione = "";
            foreach (MeldaVia.STDT_NoteAgente na in List_NoteAgente)
            {
                // The separator is added only once the accumulated text is non-empty, so leading
                // entries with an empty Descrizione add nothing: "" then "B" yields just "B", with
                // no blank first line.
                if (Intestazione == "")
                {
                    Intestazione = na.Descrizione;
                }
                else
                {
                    Intestazione = Intestazione + System.Environment.NewLine + na.Descrizione;
                }
            }
            return Intestazione;
        }
        /// <summary>
        /// Reads the automatic counter-reset setting from List_Config and passes it to
        /// AzzeramentoContatoriManager. The reset itself on List_Docana runs only when the setting
        /// is true, using the company's tool path.
        /// </summary>
        public static void GestioneAzzeramentoAutomatizzataContatori()
        {
            AzzeramentoContatoriManager azzeramentoManager = new AzzeramentoContatoriManager();
            bool Azzeramento = MeldaVia.Configurazioni.getAzzeramentoAutomaticoContatori(ref List_Config, "");
            // The flag is passed to the manager whether it is true or false, so a false setting is
            // recorded too, not just skipped.
            azzeramentoManager.SetUnsetAzzeramentoAutomatico(Azzeramento);
            if (Azzeramento == true)
            {
                string ditta = ApplicationStatic.NomeDittaLogon;
                // The path is FilePathXML plus the it_PathStrumentale resource with "@ditta"
                // replaced by the logged-on company name. It reads the resource through
                // Application.Context because this method receives no context parameter.
                string pathStrumentale = FilePathXML + Application.Context.GetString(Resource.String.it_PathStrumentale).ToString().Replace("@ditta", ditta);
                azzeramentoManager.AzzeramentoAutomaticoContatori(ref List_Docana, pathStrumentale);
            }
        }
        /// <summary>
        /// Sets the Decimali key of detail-list columns according to their structure and field
        /// code. Descriptive or count fields get "", amounts get "NumeroDecimali", and quantities
        /// and prices get their own keys. Fields that match no case keep whatever Decimali they
        /// already had.
        /// </summary>
        private static void ListDettaglioUpdDecimali()
        {
            try
            {
                for (int j = 0; j < List_ListeDettaglio.Count; j++)
                {
                    MeldaVia.STDT_ListeDettaglio ldt = List_ListeDettaglio[j];
                    // The structure and field names are compared after Trim but with exact case,
                    // so "stdt_doctes" or "descrizione" match no case and are left unchanged.
                    if (ldt.Struttura.Trim() == "STDT_Doctes")
                    {
                        switch (ldt.CodiceCampo.Trim())
                        {
                            case "Descrizione":
                            case "Localita":
                            case "Indirizzo":
                            case "NoteCliente":
                            case "N_ScadenzeAperte":
                            case "NumeroMassimoPartiteAperte":
                            case "N_GiorniRitardo":
                            case "NumeroMassimoGiorniScoperto":
                                // Text, location and count fields such as "N_ScadenzeAperte" get
                                // an empty key; the three exposure and credit-limit amounts below
                                // get "NumeroDecimali".
                                ldt.Decimali = "";
                                break;
                            case "Esposizione":
                            case "Disponibile":
                            case "ImportoFidoMassimo":
                                ldt.Decimali = "NumeroDecimali";
                                break;
                        }
                    }
                    // This is a separate if rather than an else, but since Struttura cannot equal
                    // both names, each entry is handled by at most one of the two switches.
                    if (ldt.Struttura.Trim() == "STDT_Docrig")
                    {
                        switch (ldt.CodiceCampo.Trim())
                        {
                            case "Descrizione":
                            case "DataArrivo":
                            case "DataUltima":
                                ldt.Decimali = "";
                                break;
                            case "Fattore_1":
                            case "Fattore_2":
                            case "Giacenza":
                            case "GiacenzaSede":
                            case "QuantitaInArrivo":
                                // The two factor fields, stock levels and incoming quantity share
                                // "NumeroDecimaliQta", while the price lists Listino1 to Listino9
                                // and the other price fields below use "NumeroDecimaliPrezzi".
                                ldt.Decimali = "NumeroDecimaliQta";
                                break;
                            case "Listino1":
                            case "Listino2":
                            case "Listino3":
                            case "Listino4":
                            case "Listino5":
                            case "Listino6":
                            case "Listino7":
                            case "Listino8":
                            case "Listino9":
                            case "PrezzoUltimo":
                            case "PrezzoListino":
                            case "ListinoMinimo":
                            case "PrezzoOfferta":
                                ldt.Decimali = "NumeroDecimaliPrezzi";
                                break;
                        }
                    }
                    // Writing ldt back into slot j keeps the change in the list even when the
                    // element type is a value type, in which case ldt is only a copy.
                    List_ListeDettaglio[j] = ldt;
                }
            }
            catch (System.Exception ex)
            {
                // The new exception carries only the original message, prefixed with the method
                // name; the original exception is not attached as the inner exception.
                throw new System.Exception("Erfrore in ListDettaglioUpdDecimali:\r\n" + ex.Message);
            }
        }
        /// <summary>
        /// Decides how archives are loaded by setting CaricamentoArchiviXML and
        /// CaricamentoArchiviDaImport, which are always opposite values after the call. Loading
        /// defaults to XML and switches to import only when the company's IMPORT directory exists
        /// and at least one file from the resource-defined list is present.
        /// </summary>
        public static void SetTipoCaricamento(Context _context)
        {
            // The defaults are set before the try, so when there is no import data, or an
            // exception is rethrown below, the flags already read XML true and import false.
            CaricamentoArchiviXML = true;
            CaricamentoArchiviDaImport = false;
            try
            {
                // For company "D01" this checks FilePathXML + "/DATI/4DITTA/D01/IMPORT/". If the
                // directory is missing, none of the file checks run.
                if (System.IO.Directory.Exists(FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/IMPORT/"))
                {
                    // Each candidate is FilePathXML plus a resource path with "@ditta" replaced by
                    // the company name. The || chain stops at the first file that exists, so
                    // adding a resource means adding one more term here.
                    if (System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA2).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA3).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA4).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA6).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCB).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA7).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA8).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA9).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAA).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAB).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAC).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAD).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAE).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAF).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAG).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAH).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAI).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAJ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAK).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAL).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAM).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAN).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAO).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAP).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAQ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAR).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAS).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAT).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAU).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAV).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAW).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAX).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAY).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVAZ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        //Listini Clienti
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCQ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCP).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBA).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBB).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBC).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBD).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBE).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBF).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBG).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBH).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBI).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBJ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBK).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBN).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBO).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBP).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBQ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBR).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBS).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBT).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBU).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBX).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCA).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCE).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCF).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCI).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCJ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCK).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCC).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCL).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCM).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCR).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCS).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCT).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCU).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCV).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCW).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBW).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBV).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBM).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBL).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCX).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA0).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA1).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVA5).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBY).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVBZ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCY).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_ArtVCZ).Replace("@ditta", ApplicationStatic.NomeDittaLogon)) ||
                        System.IO.File.Exists(FilePathXML + _context.GetString(Resource.String.it_codkey).Replace("@ditta", ApplicationStatic.NomeDittaLogon))
                        )
                    {
                        // A single matching file is enough to switch from XML loading to import
                        // loading.
                        CaricamentoArchiviXML = false;
                        CaricamentoArchiviDaImport = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions, such as a failing resource lookup, are rethrown with the class and
                // method name and the original message on separate lines.
                throw new System.Exception("Classe: PublicData" + Environment.NewLine +
                                "Funzione: SetTipoCaricamento" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }
        }
    }
}
