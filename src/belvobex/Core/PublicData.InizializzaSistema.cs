/*
 * Builds the app's local state from XML files on the device. The module loaders turn enabled print
 * records plus any custom master files into the shared List_Moduli. InizializzaSistema creates the
 * XML folder tree and empty config files, and UpdateConfig hands the common and per-role config
 * paths to the shared configuration updater. TrasferimentoFunzioniDisabilitate copies each role's
 * disabled functions into that role's config file, then moves the source files into a backup
 * folder. The remaining methods refresh shared lists for the logged-on company, or unpack a
 * downloaded zip of archives into the archive folder.
 */
using Android.Content;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using SOLLETIX;
using System.IO.Compression;

namespace belvobex.Core
{
    partial class PublicData
    {
        /// <summary>
        /// Popola l'archivio generato in base alla filtro delle stampe abilitate e dei moduli personalizzati
        /// </summary>
        public static void CaricaModuliDocumenti()
        {
            // Only print records of type "M" are used, sorted by description. Each custom entry is
            // added right after its base entry, so every custom entry sits next to the print it
            // belongs to.
            List<MeldaVia.STDT_Stampe> lista_stampe = List_Stampe.FindAll(fa => fa.TIPO == "M").OrderBy(ob => ob.DESCRIZIONE).ToList();
            // A new list replaces List_Moduli on every call. CaricaModuliGenerici also replaces
            // it, so the list holds the result of whichever loader ran last.
            List_Moduli = new List<MeldaVia.STDO_Moduli>();

            // This result is joined to file names with plain concatenation, so it must already end
            // with a path separator.
            string PathXmlStampePersonalizzate = getPathStampeModuli(getPathStampePersonalizzate());

            for (int i = 0; i < lista_stampe.Count; i++)
            {
                MeldaVia.STDO_Moduli mod = new MeldaVia.STDO_Moduli();
                mod.CODICE = lista_stampe[i].CODICE;
                mod.Descrizione = lista_stampe[i].DESCRIZIONE;
                // All flags start false. They are then set from the EST letters: for example, EST
                // "TP" turns on both TXT and PDF, and EST "" leaves both off.
                mod.personalizzato = false;
                mod.PDF = false;
                mod.TXT = false;
                if (lista_stampe[i].EST.Contains("T"))
                    mod.TXT = true;
                if (lista_stampe[i].EST.Contains("P"))
                    mod.PDF = true;
                List_Moduli.Add(mod);

                //Modulo Personalizzato

                String filePdf = mod.CODICE + "Master.pdf";
                // For example, CODICE "F01" gives "F01Master.pdf" appended to the custom folder
                // path.
                filePdf = PathXmlStampePersonalizzate + filePdf;

                // The PDF master is checked first. If both a PDF and a TXT master exist, only the
                // PDF custom entry is added.
                if (File.Exists(filePdf))
                {
                    // A new instance is needed because the previous one is already in the list;
                    // changing it would alter the base entry.
                    mod = new MeldaVia.STDO_Moduli();
                    mod.CODICE = lista_stampe[i].CODICE;
                    mod.Descrizione = lista_stampe[i].DESCRIZIONE + " Personalizzato";
                    mod.personalizzato = true;
                    mod.PDF = true;
                    List_Moduli.Add(mod);
                }
                else
                {
                    // The TXT master is looked for only when no PDF master exists. The name uses
                    // the exact suffix "Master.TXT", which matters on case-sensitive storage.
                    String fileTxt = mod.CODICE + "Master.TXT";
                    fileTxt = PathXmlStampePersonalizzate + fileTxt;
                    if (File.Exists(fileTxt))
                    {
                        mod = new MeldaVia.STDO_Moduli();
                        mod.CODICE = lista_stampe[i].CODICE;
                        mod.Descrizione = lista_stampe[i].DESCRIZIONE + " Personalizzato";
                        mod.personalizzato = true;
                        mod.TXT = true;
                        List_Moduli.Add(mod);
                    }

                }

            }
        }

        /// <summary>
        /// Popola l'archivio generato in base alla filtro delle stampe abilitate e dei moduli personalizzati
        /// </summary>
        public static void CaricaModuliGenerici()
        {
            // Same steps as CaricaModuliDocumenti, but for print records of type "R", with custom
            // masters looked up in the report folder.
            List<MeldaVia.STDT_Stampe> lista_stampe = List_Stampe.FindAll(fa => fa.TIPO == "R").OrderBy(ob => ob.DESCRIZIONE).ToList();
            // Overwrites the same shared List_Moduli that the document loader fills.
            List_Moduli = new List<MeldaVia.STDO_Moduli>();

            // This path is concatenated with file names just as in the document loader, so it must
            // end with a separator.
            string PathXmlStampePersonalizzate = getPathStampeReport(getPathStampePersonalizzate());

            for (int i = 0; i < lista_stampe.Count; i++)
            {
                MeldaVia.STDO_Moduli mod = new MeldaVia.STDO_Moduli();
                mod.CODICE = lista_stampe[i].CODICE;
                mod.Descrizione = lista_stampe[i].DESCRIZIONE;
                mod.personalizzato = false;
                mod.PDF = false;
                mod.TXT = false;
                if (lista_stampe[i].EST.Contains("T"))
                    mod.TXT = true;
                if (lista_stampe[i].EST.Contains("P"))
                    mod.PDF = true;
                List_Moduli.Add(mod);

                //Modulo Personalizzato

                String filePdf = mod.CODICE + "Master.pdf";
                filePdf = PathXmlStampePersonalizzate + filePdf;

                // A PDF master takes precedence over a TXT master for the same code, so at most
                // one custom entry is added per print.
                if (File.Exists(filePdf))
                {
                    // A fresh object keeps the base entry already in the list from being changed.
                    mod = new MeldaVia.STDO_Moduli();
                    mod.CODICE = lista_stampe[i].CODICE;
                    mod.Descrizione = lista_stampe[i].DESCRIZIONE + " Personalizzato";
                    mod.personalizzato = true;
                    mod.PDF = true;
                    List_Moduli.Add(mod);
                }
                else
                {
                    // Checked only when the PDF master is absent.
                    String fileTxt = mod.CODICE + "Master.TXT";
                    fileTxt = PathXmlStampePersonalizzate + fileTxt;
                    if (File.Exists(fileTxt))
                    {
                        mod = new MeldaVia.STDO_Moduli();
                        mod.CODICE = lista_stampe[i].CODICE;
                        mod.Descrizione = lista_stampe[i].DESCRIZIONE + " Personalizzato";
                        mod.personalizzato = true;
                        mod.TXT = true;
                        List_Moduli.Add(mod);
                    }

                }

            }
        }

        /// <summary>
        /// Inizializza la cartella XML contenente le configurazioni locali e comuni ad ogni altra applicazione e copia i master degli archivi XML 
        /// </summary>
        public static void InizializzaSistema(Context _context)
        {
            // Every step is guarded by an existence check, so repeated calls create only what is
            // missing and never overwrite existing configs.
            try
            {
                //===========================================
                //CONFIGURAZIONE CARTELLE PRINCIPALI XML
                //==========================================

                //cartella master contenente gli archivi XML
                var XmlMasterFolder = FilePathXML + "DATI/";
                // The DATI folder is created first because the three subfolders below are built
                // from its path.
                if (!Directory.Exists(XmlMasterFolder))
                    Directory.CreateDirectory(XmlMasterFolder);

                //configurazioni per archivio
                var XmlDittaFolder = XmlMasterFolder + "4DITTA/";
                if (!Directory.Exists(XmlDittaFolder))
                    Directory.CreateDirectory(XmlDittaFolder);

                //configurazioni comuni a tutte le applicazioni
                var XmlRuoloFolder = XmlMasterFolder + "4RUOLO/";
                if (!Directory.Exists(XmlRuoloFolder))
                    Directory.CreateDirectory(XmlRuoloFolder);

                //cartella contenente le configurazioni comuni a tutte le applicazioni
                var XmlComuneFolder = XmlMasterFolder + "COMUNI/";
                if (!Directory.Exists(XmlComuneFolder))
                    Directory.CreateDirectory(XmlComuneFolder);

                //==========================================
                //INSERIMENTO XML CONFIG
                //==========================================

                //crea il file config.xml per le configurazioni comuni a tutte le applicazioni
                var xmlConfigComuneFile = XmlComuneFolder + "CONFIG.XML";
                // The common config is initialised only when the file is absent, which keeps
                // settings already saved there.
                if (!File.Exists(xmlConfigComuneFile))
                {
                    MeldaVia.Configurazioni.InizializzaConfig(xmlConfigComuneFile);
                }

                //crea il file config_age.xml per le configurazioni di un ruolo
                var xmlConfigComuneFileRuoloAge = XmlRuoloFolder + "CONFIG_AGE.XML";
                // Each of the four role files (AGE, AMM, CAP, SUP) is created independently. A
                // missing one is created even if the others exist.
                if (!File.Exists(xmlConfigComuneFileRuoloAge))
                {
                    MeldaVia.Configurazioni.InizializzaConfig(xmlConfigComuneFileRuoloAge);
                }

                //crea il file config_amm.xml per le configurazioni di un ruolo
                var xmlConfigComuneFileRuoloAmm = XmlRuoloFolder + "CONFIG_AMM.XML";
                if (!File.Exists(xmlConfigComuneFileRuoloAmm))
                {
                    MeldaVia.Configurazioni.InizializzaConfig(xmlConfigComuneFileRuoloAmm);
                }

                //crea il file config_cap.xml per le configurazioni di un ruolo
                var xmlConfigComuneFileRuoloCap = XmlRuoloFolder + "CONFIG_CAP.XML";
                if (!File.Exists(xmlConfigComuneFileRuoloCap))
                {
                    MeldaVia.Configurazioni.InizializzaConfig(xmlConfigComuneFileRuoloCap);
                }

                //crea il file config_sup.xml per le configurazioni di un ruolo
                var xmlConfigComuneFileRuoloSup = XmlRuoloFolder + "CONFIG_SUP.XML";
                if (!File.Exists(xmlConfigComuneFileRuoloSup))
                {
                    MeldaVia.Configurazioni.InizializzaConfig(xmlConfigComuneFileRuoloSup);
                }

            }
            catch (Exception ex)
            {
                // A new exception is thrown that carries the class, the function and the original
                // message text. The original exception object is not attached.
                throw new Exception("Classe: PublicData" + Environment.NewLine +
                                       "Funzione: InizializzaSistema" + Environment.NewLine +
                                       "Messaggio:" + Environment.NewLine + ex.Message
                                       );
            }
        }

        public static void UpdateConfig(Context _context)
        {
            string configFile, configFileAmm, configFileAge, configFileCap, configFileSup;
            configFile = FilePathXML + _context.GetString(Resource.String.PathXmlConfig);
            configFileAmm = FilePathXML + _context.GetString(Resource.String.PathXmlConfigRuolo).ToString().Replace("@codiceruolo", "AMM");
            configFileAge = FilePathXML + _context.GetString(Resource.String.PathXmlConfigRuolo).ToString().Replace("@codiceruolo", "AGE");
            configFileCap = FilePathXML + _context.GetString(Resource.String.PathXmlConfigRuolo).ToString().Replace("@codiceruolo", "CAP");
            configFileSup = FilePathXML + _context.GetString(Resource.String.PathXmlConfigRuolo).ToString().Replace("@codiceruolo", "SUP");
            // The arguments are passed in the fixed order common, AMM, AGE, CAP, SUP, and the
            // callee receives them by position.
            MeldaVia.Configurazioni.UpdateConfig(configFile, configFileAmm, configFileAge, configFileCap, configFileSup);
        }

        /// <summary>
        /// Trasferisce archivio funzioni disabilitate per Ruolo nel file CONFIG.XML per Ruolo
        /// </summary>
        public static void TrasferimentoFunzioniDisabilitateInConfigurazioni(Context _context)
        {
            // If the disabled-functions file is missing, nothing is done at all. Because the file
            // is moved away at the end, a second call returns here.
            string PathFileUtentiFunzioniDisabilitate = FilePathXML + _context.GetString(Resource.String.PathXmlUtentiFunzioniDisabilitate);

            if (!File.Exists(PathFileUtentiFunzioniDisabilitate))
                return;

            // This file is not read here. It is only moved into the backup folder at the end.
            string PathFileUtentiFunzioniAbilitate = FilePathXML + _context.GetString(Resource.String.PathXmlUtentiFunzioni);
            string PathFileUtentiRuoli = FilePathXML + _context.GetString(Resource.String.PathXmlUtentiRuoli);

            List<MeldaVia.STDT_Utenti_Ruoli> listaRuoli = new List<MeldaVia.STDT_Utenti_Ruoli>();
            List<MeldaVia.STDT_Utenti_FunzioniDisabilitate> listaFunzioniDisabilitate = new List<MeldaVia.STDT_Utenti_FunzioniDisabilitate>();

            // With no roles file, listaRuoli stays empty. The loop then does nothing, but both
            // source files are still moved to backup.
            if (File.Exists(PathFileUtentiRuoli))
                MeldaVia.Func_Serializer.ListFromXML<MeldaVia.STDT_Utenti_Ruoli>(ref listaRuoli, PathFileUtentiRuoli);

            if (File.Exists(PathFileUtentiFunzioniDisabilitate))
                MeldaVia.Func_Serializer.ListFromXML<MeldaVia.STDT_Utenti_FunzioniDisabilitate>(ref listaFunzioniDisabilitate, PathFileUtentiFunzioniDisabilitate);
            
            //ciclo sui ruoli utilizzati dal portale
            foreach (MeldaVia.STDT_Utenti_Ruoli ruolo in listaRuoli)
            {
                // trova le funzioni disabilitate del ruolo corrente
                List<MeldaVia.STDT_Utenti_FunzioniDisabilitate> funzioniDisabilitate = listaFunzioniDisabilitate.FindAll(f => f.CODICE_RUOLO == ruolo.CODICE_RUOLO);

                // aggiorna le configurazioni del ruolo corrente
                if (funzioniDisabilitate.Count > 0)
                {
                    // Built from the same "@codiceruolo" template that UpdateConfig uses, with the
                    // role's code put in.
                    string PathFileConfigRuolo = FilePathXML + _context.GetString(Resource.String.PathXmlConfigRuolo).ToString().Replace("@codiceruolo", ruolo.CODICE_RUOLO);

                    List<MeldaVia.STDT_Config> configFileRuolo = new List<MeldaVia.STDT_Config>();
                    // The switch runs only when the string returned by ListFromXML trims to empty.
                    // Otherwise no key is changed and the role's config file is left as it is.
                    if (MeldaVia.Func_Serializer.ListFromXML(ref configFileRuolo, PathFileConfigRuolo).Trim().Length == 0)
                    {
                        //legge ogni riga del file delle funzioni disabilitate per Ruolo
                        foreach (MeldaVia.STDT_Utenti_FunzioniDisabilitate funzione in funzioniDisabilitate)
                        {
                            // Enum.Parse throws if CODICE_FUNZIONE is not a name in the enum, and
                            // nothing here catches it. Enum values with no case below leave the
                            // config unchanged.
                            switch ((MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate)Enum.Parse(typeof(MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate), funzione.CODICE_FUNZIONE))
                            {
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.MODIFICA_CONTATORI:
                                    // Each case maps one enum value to one config key. For
                                    // example, MODIFICA_CONTATORI sets key "FDModificaContatori"
                                    // to "1".
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDModificaContatori");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.ELIMINA_DOCUMENTI_MAGAZZINO:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDEliminaDocumentiMagazzino");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.ELIMINA_DOCUMENTI_VENDITA:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDEliminaDocumentiVendita");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.MODIFICA_DOCUMENTI_VENDITA:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDModificaDocumentiVendita");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.CONSOLIDA_DOCUMENTO:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDConsolidaDocumento");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.ELIMINA_CONSOLIDA_DOCUMENTO:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDEliminaConsolidaDocumento");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.ELIMINA_INCASSI:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDEliminaIncassi");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.RINVIO_DOCUMENTI:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDRinvioDocumenti");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.INIZIO_GIORNATA_RIMBORSI:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDInizioGiornataRimborsi");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.AZZERA_CONTATORI_INCASSI:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDAzzeraContatoriIncassi");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.RIPRISTINO_CONTATORI_INCASSI:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDRipristinoContatoriIncassi");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.AZZERA_CONTATORI_DOCUMENTI:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDAzzeraContatoriDocumenti");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.AZZERA_CONTATORI_DISTINTA:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDAzzeraContatoriDistinta");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.CLIENTE_NUOVO_STD_NUOVO:
                                    // The key names do not always follow the enum name.
                                    // CLIENTE_NUOVO_STD_NUOVO maps to "FDNuovoClienteStandard".
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDNuovoClienteStandard");
                                    break;
                                case MeldaVia.UtentiFunzioniModuli.FunzioniDisabilitate.CLIENTE_NUOVO_STD_TRATTATIVA:
                                    UpdateConfigForFunzioniDisabilitate(ref configFileRuolo, "FDNuovaTrattativaStandard");
                                    break;
                            }
                           
                        }

                        // Written back only after a good read, so an unreadable file is not
                        // overwritten by the empty list.
                        MeldaVia.Func_Serializer.ListToXML<MeldaVia.STDT_Config>(ref configFileRuolo, PathFileConfigRuolo);
                    }
                }


            }

            //rinomina e sposta i file delle funzioni disabilitate e abilitate allineate
            if (File.Exists(PathFileUtentiFunzioniAbilitate))
            {
                // Files are "moved" by copying and then deleting. The name gets a 14-digit
                // yyyyMMddHHmmss prefix plus an underscore.
                FileInfo fileInfo = new FileInfo(PathFileUtentiFunzioniAbilitate);
                string NewPathFileUtentiFunzioni = Path.Combine(ApplicationStatic.PathBackupTrasferimentoFunzioniDisabilitate, DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + fileInfo.Name);
                // File.Copy without overwrite throws if a backup with the same timestamped name
                // already exists. If that happens, the source is not deleted.
                File.Copy(PathFileUtentiFunzioniAbilitate, NewPathFileUtentiFunzioni);
                File.Delete(PathFileUtentiFunzioniAbilitate);
            }


            // This runs after all role configs are written, so the source is removed only once its
            // content has been applied.
            if (File.Exists(PathFileUtentiFunzioniDisabilitate))
            {
                FileInfo fileInfo = new FileInfo(PathFileUtentiFunzioniDisabilitate);
                // DateTime.Now is read again here, so the two backups can carry different
                // timestamps if the clock ticks in between.
                string NewPathFileUtentiFunzioniDisabilitate = Path.Combine(ApplicationStatic.PathBackupTrasferimentoFunzioniDisabilitate, DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + fileInfo.Name);
                File.Copy(PathFileUtentiFunzioniDisabilitate, NewPathFileUtentiFunzioniDisabilitate);
                File.Delete(PathFileUtentiFunzioniDisabilitate);
            }
        }

        private static void UpdateConfigForFunzioniDisabilitate(ref List<MeldaVia.STDT_Config> list_config, string chiave)
        {
            // Only the first entry whose CHIAVE matches is changed. Duplicates after it keep their
            // old value.
            int updateIndex = list_config.FindIndex(f => f.CHIAVE == chiave);
            // A key that is missing from the role's config is not added, so that disabled function
            // has no effect for the role.
            if (updateIndex >= 0)
            {
                MeldaVia.STDT_Config Config = list_config[updateIndex];
                Config.Valore = "1";
                // The changed element is stored back at its index. With a value type, changing the
                // local copy alone would not reach the list.
                list_config[updateIndex] = Config;
            }
        }

        public static void UpdateFunzioniModuliStampe(Context _context)
        {
            // "@ditta" in the resource path is replaced with the logged-on company name, so
            // NomeDittaLogon must be set before the call.
            string PathFileFunzioniModuliStampe = FilePathXML + _context.GetString(Resource.String.PathXmlFunzioniModuliStampe).Replace("@ditta", ApplicationStatic.NomeDittaLogon);

            //list_FunzioniModuliStampe
            MeldaVia.UtentiFunzioniModuli.UpdateFunzioniModuliStampe(PathFileFunzioniModuliStampe, ref List_FunzioniModuliStampe);

        }

        public static void UpdateModuliConfig(Context _context)
        {
            // Uses the same "@ditta" substitution as UpdateFunzioniModuliStampe, so it also
            // depends on the logged-on company name.
            string PathFileModuliConfig = FilePathXML + _context.GetString(Resource.String.PathXmlModuliConfig).Replace("@ditta", ApplicationStatic.NomeDittaLogon);

            //List_ModuliConfig
            MeldaVia.UtentiFunzioniModuli.UpdateModuliConfig(PathFileModuliConfig, ref List_ModuliConfig);

        }

        /// <summary>
        /// Nothing happens unless a file named after the logged-on company with the ".zip.txt"
        /// suffix is in the download folder.
        /// </summary>
        public static void InizializzaArchiviFromDownload()
        {

            try
            {
                string downloadPath = getPathDownload();

                // A trailing "/" is added so the file and folder names below can be joined with
                // plain concatenation.
                if (!downloadPath.EndsWith("/"))
                    downloadPath += "/";

                string downloadFileZipCriptato = downloadPath + ApplicationStatic.NomeDittaLogon + ".zip.txt";
                if (!File.Exists(downloadFileZipCriptato))
                    return;

                

                // Replace removes every ".txt" in the path. For example, "…/ACME.zip.txt" becomes
                // "…/ACME.zip".
                string downloadFileZip = downloadFileZipCriptato.Replace(".txt", "");

                // The downloaded file is copied rather than renamed, overwriting any earlier
                // ".zip" left behind. Both copies are deleted at the end.
                File.Copy(downloadFileZipCriptato, downloadFileZip, true);


                string downloadExtractFolder = downloadPath + ApplicationStatic.NomeDittaLogon;
                // The contents are extracted into a folder named after the company, inside the
                // download folder.
                Compress.DecompressFile(downloadFileZip, downloadExtractFolder);

                string destinationPath = getPathArchivi();

                // Only top-level files of the extracted folder are moved. Subfolders are not
                // walked.
                foreach (string file in Directory.GetFiles(downloadExtractFolder))
                {
                    // Substring from the last "/" keeps the slash. For example, "…/ACME/ART.XML"
                    // gives "/ART.XML", which is then appended to the archive path.
                    var FileName = file.Substring(file.LastIndexOf("/"));
                    var destinationFile = destinationPath + FileName;

                    // An existing archive with the same name is deleted first, because File.Copy
                    // without overwrite would throw.
                    if (File.Exists(destinationFile))
                    {
                        File.Delete(destinationFile);
                    }

                    File.Copy(file, destinationFile);
                    File.Delete(file);
                }

                
                // The downloaded file and its zip copy are removed only after every file has been
                // moved. A failure partway leaves them for the next attempt.
                File.Delete(downloadFileZipCriptato);
                File.Delete(downloadFileZip);
                
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new exception that keeps only the original message
                // text.
                throw new Exception("Errore nel caricamento degli archivi dal file zip contenente gli archivi XML:\r\n" + ex.Message);
            }

            
        }

    }
}
