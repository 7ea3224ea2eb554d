/*
 * Keeps lists of STDT_Config entries in line with the system defaults returned by getConfigSystem,
 * and reads and writes single settings in those lists. Each entry carries a group, key, value,
 * constraint, description, order and app. InizializzaConfig overwrites a file with the defaults.
 * The UpdateConfig overloads load each existing XML file, let VerificaUpdateConfig merge it with
 * the defaults, and write it back only when the merge reports a change. Most getters find an entry
 * by GRUPPO and CHIAVE; when it is missing they append a default entry to the caller's list
 * (passed by ref) and save the list, otherwise they convert its Valore, while the setters update
 * or append the entry and always save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace MeldaVia
{
    /// <summary>
    /// Classe per la gestione delle Configurazioni
    /// </summary>
    public partial class Configurazioni
    {
        /// <summary>
        /// Inizializza il file di configurazione con la configurazione di sistema.
        /// </summary>
        /// <returns></returns>
        public static List<STDT_Config> InizializzaConfig(string FileConfig)
        {
            List<STDT_Config> ls = new List<STDT_Config>();
            try
            {
                // The file's current content is never read: whatever it held is replaced by the
                // system defaults, and the same list is returned so the caller can use it without
                // loading the file again.
                ls = getConfigSystem();
                Func_Serializer.ListToXML<STDT_Config>(ref ls, FileConfig);
            }
            catch (Exception f)
            {
                // Only the message text of the caught exception is carried over, prefixed with the
                // function name, so the caller can tell which configuration step failed.
                throw new Exception("Funzione: InizializzaConfig" + System.Environment.NewLine + "Messaggio:" + System.Environment.NewLine + f.Message);
            }
            return ls;
        }
        /// <summary>
        /// Aggiorna i file di configurazione in base alla configurazione di sistema
        /// </summary>
        /// <returns></returns>
        public static void UpdateConfig(string FileConfigGenerico, string FileConfigAMM, string FileConfigAGE, string FileConfigCAP, string FileConfigSUP)
        {
            // A single try covers all five files, so an exception while handling one file stops
            // the files after it, while files already rewritten keep their new content.
            try
            {
                // The defaults are built once and shared by all five files. Entries added to a
                // file are copies of the objects in this list, so do not change ConfigSystem between
                // the regions.
                List<STDT_Config> ConfigSystem = getConfigSystem();

                #region Gestione File Config Generico
                // List_Config is rebuilt for every file so entries loaded for one profile cannot
                // carry into the next; ListFromXML fills it through ref.
                List<STDT_Config> List_Config = new List<STDT_Config>();
                string percorso_file = FileConfigGenerico;
                // A missing file is skipped, not created; only InizializzaConfig writes a
                // configuration file from scratch.
                if (System.IO.File.Exists(percorso_file))
                {
                    // The merge runs only when the text returned by ListFromXML is blank after
                    // trimming; any other returned text leaves this file as it is.
                    if (Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, percorso_file).Trim().Length == 0)
                    {
                        // VerificaUpdateConfig edits List_Config in place and returns true only
                        // when it added, changed or removed an entry, so a file already in line
                        // with the defaults is not rewritten.
                        if (VerificaUpdateConfig(ConfigSystem, ref List_Config))
                        {
                            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, percorso_file);
                        }
                    }
                }
                #endregion

                #region Gestione File Config Amministratore
                // Same load, merge and conditional save as the generic file, applied to the
                // FileConfigAMM path.
                List_Config = new List<STDT_Config>();
                percorso_file = FileConfigAMM;
                if (System.IO.File.Exists(percorso_file))
                {
                    if (Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, percorso_file).Trim().Length == 0)
                    {
                        if (VerificaUpdateConfig(ConfigSystem, ref List_Config))
                        {
                            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, percorso_file);
                        }
                    }
                }
                #endregion

                #region Gestione File Config Agente
                // Same steps again for the FileConfigAGE path, starting from an empty list.
                List_Config = new List<STDT_Config>();
                percorso_file = FileConfigAGE;
                if (System.IO.File.Exists(percorso_file))
                {
                    if (Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, percorso_file).Trim().Length == 0)
                    {
                        if (VerificaUpdateConfig(ConfigSystem, ref List_Config))
                        {
                            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, percorso_file);
                        }
                    }
                }
                #endregion

                #region Gestione File Config Capo area
                // Same steps for the FileConfigCAP path.
                List_Config = new List<STDT_Config>();
                percorso_file = FileConfigCAP;
                if (System.IO.File.Exists(percorso_file))
                {
                    if (Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, percorso_file).Trim().Length == 0)
                    {
                        if (VerificaUpdateConfig(ConfigSystem, ref List_Config))
                        {
                            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, percorso_file);
                        }
                    }
                }
                #endregion

                #region Gestione File Config Supervisior
                // Same steps for the FileConfigSUP path, the last of the five.
                List_Config = new List<STDT_Config>();
                percorso_file = FileConfigSUP;
                if (System.IO.File.Exists(percorso_file))
                {
                    if (Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, percorso_file).Trim().Length == 0)
                    {
                        if (VerificaUpdateConfig(ConfigSystem, ref List_Config))
                        {
                            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, percorso_file);
                        }
                    }
                }
                #endregion
            }
            catch (Exception f)
            {
                // The rethrown message names UpdateConfig but not which of the five files was
                // being handled when it failed.
                throw new Exception("Funzione: UpdateConfig" + System.Environment.NewLine + "Messaggio:" + System.Environment.NewLine + f.Message);
            }
        }
        /// <summary>
        /// Aggiorna un solo file di configurazione in base alla configurazione di sistema
        /// </summary>
        /// <returns></returns>
        public static void UpdateConfig(string FileConfigXml)
        {
            try
            {
                // Single-file variant of the five-file overload: the defaults are built here and
                // the same load, merge and conditional save steps run on one path.
                List<STDT_Config> ConfigSystem = getConfigSystem();

                #region Gestione File Config Generico
                List<STDT_Config> List_Config = new List<STDT_Config>();
                string percorso_file = FileConfigXml;
                if (System.IO.File.Exists(percorso_file))
                {
                    if (Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, percorso_file).Trim().Length == 0)
                    {
                        // The list is saved only when the merge reports a change, so calling this
                        // on an up-to-date file leaves it untouched.
                        if (VerificaUpdateConfig(ConfigSystem, ref List_Config))
                        {
                            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, percorso_file);
                        }
                    }
                }
                #endregion
            }
            catch (Exception f)
            {
                throw new Exception("Funzione: UpdateConfig" + System.Environment.NewLine + "Messaggio:" + System.Environment.NewLine + f.Message);
            }
        }
        /// <summary>
        /// Merges the defaults in listConfigSystem into List_Config in two passes and returns
        /// whether anything changed. Pass one walks the defaults: a key missing from the local list
        /// is added as a clone, and for a key already present App, Descrizione, Ordine and Vincolo
        /// are copied from the default, while Valore, the locally chosen value, is kept. Pass two
        /// walks the local list: an entry with no default counterpart may first pass its value to a
        /// replacement key, then is marked by nulling GRUPPO and CHIAVE, and all marked entries are
        /// removed at the end.
        /// </summary>
        private static bool VerificaUpdateConfig(List<STDT_Config> listConfigSystem, ref List<STDT_Config> List_Config)
        {
            bool ret = false;
            try
            {
                // Pass one must run before pass two: the conversions below copy old values into
                // replacement entries, and those entries exist only once this pass has added them
                // from the defaults.
                for (int i = 0; i < listConfigSystem.Count; i++)
                {
                    STDT_Config configSys = listConfigSystem[i];

                    // This lookup trims GRUPPO and CHIAVE on both sides but compares them
                    // case-sensitively; the reverse lookup in pass two also ignores case.
                    int indexConfig = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO.Trim() == configSys.GRUPPO.Trim() && fi.CHIAVE.Trim() == configSys.CHIAVE.Trim()); });
                    if (indexConfig < 0)
                    {
                        // Adding a missing default counts as a change, so ret turns true and the
                        // caller saves the file.
                        List_Config.Add((STDT_Config)configSys.Clone());
                        ret = true;
                    }
                    else
                    {
                        STDT_Config c = List_Config[indexConfig];
                        // Text fields are compared after trimming, so values that differ only in
                        // surrounding spaces are not treated as changed; when they do differ, the
                        // untrimmed default text is stored.
                        if (c.App.Trim() != configSys.App.Trim())
                        {
                            c.App = configSys.App;
                            List_Config[indexConfig] = c;
                            ret = true;
                        }
                        if (c.Descrizione.Trim() != configSys.Descrizione.Trim())
                        {
                            c.Descrizione = configSys.Descrizione;
                            List_Config[indexConfig] = c;
                            ret = true;
                        }
                        // Ordine is compared directly with !=, without any trimming or conversion.
                        if (c.Ordine != configSys.Ordine)
                        {
                            c.Ordine = configSys.Ordine;
                            List_Config[indexConfig] = c;
                            ret = true;
                        }
                        // Vincolo is compared exactly, without trimming. For six keys in the
                        // controls group a changed constraint also rewrites the stored Valore from
                        // a digit to a word.
                        if (c.Vincolo != configSys.Vincolo)
                        {
                            c.Vincolo = configSys.Vincolo;

                            // GRUPPO and CHIAVE are compared here without Trim, unlike the lookup
                            // at the top of the loop.
                            if (c.GRUPPO == Configurazioni.grpControlli)
                            {
                                if (c.CHIAVE == Configurazioni.kConfigLottoObbligatorio || 
                                    c.CHIAVE == Configurazioni.kConfigListinoMinimo || 
                                    c.CHIAVE == Configurazioni.kConfigPrz0 ||
                                    c.CHIAVE == Configurazioni.kConfigBloccoGiacenze ||
                                    c.CHIAVE == Configurazioni.kConfigBloccoGiacenzeSede ||
                                    c.CHIAVE == Configurazioni.kConfigBloccoGiacenzeBox)
                                {
                                    // Worked example: a stored Valore of "0" becomes "NO", "1"
                                    // becomes "AVVISA" and "2" becomes "BLOCCA"; any other value,
                                    // such as one already in word form, is left as it is.
                                    switch (c.Valore)
                                    {
                                        case "0":
                                            c.Valore = "NO";
                                            break;
                                        case "1":
                                            c.Valore = "AVVISA";
                                            break;
                                        case "2":
                                            c.Valore = "BLOCCA";
                                            break;
                                    }
                                }
                            }

                            // Even when Valore is not translated, the new Vincolo is kept and the
                            // change is reported.
                            List_Config[indexConfig] = c;
                            ret = true;
                        }
                    }
                }

                // Pass two also visits the entries pass one just appended; those were copied from
                // the defaults, so they find their counterpart and are kept.
                for (int i = 0; i < List_Config.Count; i++)
                {
                    STDT_Config configLocale = List_Config[i];

                    // The reverse lookup trims and upper-cases both sides, so a local entry whose
                    // group or key differs from the default only in case or spacing is not treated
                    // as obsolete.
                    int indexConfigSystem = listConfigSystem.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO.Trim().ToUpper() == configLocale.GRUPPO.Trim().ToUpper() && fi.CHIAVE.Trim().ToUpper() == configLocale.CHIAVE.Trim().ToUpper()); });
                    // Only a local entry with no default counterpart reaches this block: its value
                    // may first be carried over to a replacement entry, then the entry is marked
                    // for removal.
                    if (indexConfigSystem < 0)
                    {
                        #region CONVERSIONI
                        // Each conversion block looks up the replacement entry in the local list
                        // and copies the obsolete entry's Valore into it, so the user's setting
                        // survives when a key is renamed or moved to another group. If the
                        // replacement entry is absent, nothing is copied and the old value is lost
                        // when the entry is removed. The old key here is matched exactly, without
                        // Trim.
                        if (configLocale.CHIAVE == "EtichettaMarginalita")
                        {
                            int indexConfigEtichetta = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpGenerale && fi.CHIAVE.Trim() == Configurazioni.kEtichettaRicaricoMargine); });
                            if (indexConfigEtichetta >= 0)
                            {
                                STDT_Config c = List_Config[indexConfigEtichetta];
                                c.Valore =configLocale.Valore;
                                List_Config[indexConfigEtichetta] = c;
                            }
                        }
                        // This block and the next one match the old entry on its key alone, in any
                        // group, and copy its value to the entry with the same key under
                        // grpIMMAGINI.
                        if (configLocale.CHIAVE == Configurazioni.kListeImmagini)
                        {
                            int indexConfigBrand = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpIMMAGINI && fi.CHIAVE.Trim() == Configurazioni.kListeImmagini); });
                            if (indexConfigBrand >= 0)
                            {
                                STDT_Config c = List_Config[indexConfigBrand];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfigBrand] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kUrlImmaggini)
                        {
                            int indexConfigBrand = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpIMMAGINI && fi.CHIAVE.Trim() == Configurazioni.kUrlImmaggini); });
                            if (indexConfigBrand >= 0)
                            {
                                STDT_Config c = List_Config[indexConfigBrand];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfigBrand] = c;
                            }
                        }
                        // This block also checks the old group: a value stored under grpGenerale
                        // is moved to the entry with the same key under grpESTRATTOCONTO.
                        if (configLocale.CHIAVE == Configurazioni.kBloccoSelezionaPartiteEstrattoConto && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfigEstratto = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpESTRATTOCONTO && fi.CHIAVE.Trim() == Configurazioni.kBloccoSelezionaPartiteEstrattoConto); });
                            if (indexConfigEstratto >= 0)
                            {
                                STDT_Config c = List_Config[indexConfigEstratto];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfigEstratto] = c;
                            }
                        }                        
                        // Unlike the other blocks, this one maps the value instead of copying it:
                        // an old "0" becomes "MAI" and any other old value, such as "1", becomes
                        // "PRIMA" in the entry keyed kSommaScontiClienteArticoli.
                        if(configLocale.CHIAVE == "SommaScontiCliente" && configLocale.GRUPPO == Configurazioni.grpDocumento)
                        {
                            int indexSommaScontiCliente = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpDocumento && fi.CHIAVE.Trim() == Configurazioni.kSommaScontiClienteArticoli); });
                            if (indexSommaScontiCliente >= 0)
                            {
                                STDT_Config c = List_Config[indexSommaScontiCliente];
                                if (configLocale.Valore == "0")
                                {
                                    c.Valore = "MAI";
                                }
                                else
                                {
                                    c.Valore = "PRIMA";
                                }
                                List_Config[indexSommaScontiCliente] = c;
                            }
                        }
                        // The next seven blocks move a key from grpGenerale to the same key under
                        // grpClienti, and the block after them moves one from grpControlli to
                        // grpSTAMPE; each copies Valore unchanged.
                        if (configLocale.CHIAVE == Configurazioni.kClienteNuovoIntestazioneBloccato && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kClienteNuovoIntestazioneBloccato); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kClienteNuovoDestinazioneBloccato && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kClienteNuovoDestinazioneBloccato); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kTrattativaNuovoIntestazioneBloccato && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kTrattativaNuovoIntestazioneBloccato); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kTrattativaNuovoDestinazioneBloccato && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kTrattativaNuovoDestinazioneBloccato); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kClienteNuovoDocumentoAbituale && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kClienteNuovoDocumentoAbituale); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kClienteNuovoImportoFido && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kClienteNuovoImportoFido); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        if (configLocale.CHIAVE == Configurazioni.kDestinazioneObbligatoriaClienteNuovo && configLocale.GRUPPO == Configurazioni.grpGenerale)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpClienti && fi.CHIAVE.Trim() == Configurazioni.kDestinazioneObbligatoriaClienteNuovo); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        // The last conversion moves the value from the grpControlli entry to the
                        // entry with the same key under grpSTAMPE.
                        if (configLocale.CHIAVE == Configurazioni.kEscludiDocDaRapportoVisite && configLocale.GRUPPO == Configurazioni.grpControlli)
                        {
                            int indexConfg = List_Config.FindIndex(delegate (STDT_Config fi) { return (fi.GRUPPO == Configurazioni.grpSTAMPE && fi.CHIAVE.Trim() == Configurazioni.kEscludiDocDaRapportoVisite); });
                            if (indexConfg >= 0)
                            {
                                STDT_Config c = List_Config[indexConfg];
                                c.Valore = configLocale.Valore;
                                List_Config[indexConfg] = c;
                            }
                        }
                        #endregion

                        // Nulling both keys marks the entry instead of removing it at once,
                        // because removing it would shift the indexes the for loop is walking. An
                        // STDT_Config is compared with null elsewhere, so it is a reference type
                        // and this change reaches the entry held in List_Config.
                        configLocale.GRUPPO = null;
                        configLocale.CHIAVE = null;
                        // Removing an obsolete entry counts as a change, and because every
                        // conversion above ends in a removal, the values they copied are also
                        // saved by the caller.
                        ret = true;
                    }
                }

                // All marked entries are dropped in one call after the loop, so indexes stayed
                // valid during pass two.
                List_Config.RemoveAll(remove => remove.GRUPPO == null && remove.CHIAVE == null);

            }
            catch (Exception f)
            {
                // Only the message is rethrown here; the public UpdateConfig callers wrap it again
                // with their own function-name prefix.
                throw new Exception(f.Message);
            }
            return ret;
        }
        #region Funzioni disabilitate
        /// <summary>
        /// Metodo per verificare se una funzione è disabilitata
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="funzione"></param>
        /// <returns></returns>
        public static bool getFunzioneDisabilitata(List<STDT_Config> List_Config, FUNZIONI_DISABILITATE funzione)
        {
            bool ret = false;

            // The key is the enum member's name as produced by ToString, so renaming a
            // FUNZIONI_DISABILITATE member changes which entry is read. A missing entry gives
            // false, and unlike the getters below nothing is added or saved.
            STDT_Config s = List_Config.FirstOrDefault(fa => fa.GRUPPO == grpFunzioniDisabilitate && fa.CHIAVE == funzione.ToString());
            if (s != null)
            {
                // Valore goes through Convert.ToInt32 and then ToBoolean: "0" gives false, "1" or
                // any other non-zero number gives true, and non-numeric text throws
                // FormatException.
                ret = Convert.ToBoolean(Convert.ToInt32(s.Valore));
            }

            return ret;
        }
        #endregion
        #region idusertmp
        /// <summary>
        /// Metodo per recuperare l'ultimo username dell'utente loggato
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static string getLastAccessUtente(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string ret = "";

            // Lookups here and in the getters and setters below compare GRUPPO and CHIAVE exactly,
            // without the trimming or case folding used by VerificaUpdateConfig.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpLastAccess && fa.CHIAVE == kLogin);
            // On first use an entry with an empty Valore is appended to the caller's list, which
            // is why the list is passed by ref. The whole list is then saved so the file gains the
            // key, and the empty value is returned.
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpLastAccess;
                c.CHIAVE = kLogin;
                c.Vincolo = "";
                c.Descrizione = "Ultimo Accesso Utente";
                c.Valore = "";
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                ret = c.Valore;
            }
            else
            {
                ret = List_Config[index].Valore;
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare l'ultima descrizione dell'anagrafica Ditta loggata
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static string getLastAccessDitta(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string ret = "";

            // Same create-on-first-read steps as getLastAccessUtente, but for the kDitta key; a
            // missing entry is saved with an empty value and "" is returned.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpLastAccess && fa.CHIAVE == kDitta);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpLastAccess;
                c.CHIAVE = kDitta;
                c.Vincolo = "";
                c.Descrizione = "Ultimo Accesso Ditta";
                c.Valore = "";
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                ret = c.Valore;
            }
            else
            {
                ret = List_Config[index].Valore;
            }

            return ret;
        }
        /// <summary>
        /// Aggiorna l'ultimo username dell'utente loggato
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <param name="value"></param>
        public static void setLastAccessUtente(ref List<STDT_Config> List_Config, string FileXmlConfig, string value)
        {
            // Creates the entry when it is missing, otherwise overwrites only its Valore; either
            // way the whole list, not just this entry, is written to FileXmlConfig.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpLastAccess && fa.CHIAVE == kLogin);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpLastAccess;
                c.CHIAVE = kLogin;
                c.Descrizione = "Ultimo Accesso Utente";
                c.Valore = value;
                c.App = "ALL";
                List_Config.Add(c);
            }
            else
            {
                STDT_Config c = List_Config[index];
                c.Valore = value;
                List_Config[index] = c;
            }
            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        /// <summary>
        /// Aggiorna l'ultima descrizione dell'anagrafica Ditta loggata
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <param name="value"></param>
        public static void setLastAccessDitta(ref List<STDT_Config> List_Config, string FileXmlConfig, string value)
        {
            // Same update-or-append and save steps as setLastAccessUtente, for the kDitta key.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpLastAccess && fa.CHIAVE == kDitta);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpLastAccess;
                c.CHIAVE = kDitta;
                c.Descrizione = "Ultimo Accesso Ditta";
                c.Valore = value;
                c.App = "ALL";
                List_Config.Add(c);
            }
            else
            {
                STDT_Config c = List_Config[index];
                c.Valore = value;
                List_Config[index] = c;
            }
            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        #endregion
        #region RICERCA CLIENTI
        /// <summary>
        /// Metodo per recuperare la configurazione del toast ricerca cliente
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getToastCliente(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // When this entry is missing, the default entry with Valore "1" is appended and saved,
            // and the method returns ret's initial false. The stored value is read only on later
            // calls, once the entry exists.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kToastCliente);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kToastCliente;
                c.Vincolo = "0|1";
                c.Descrizione = "Visualizzazione info cliente a selezione riga";
                c.Valore = "1";
                c.App = "ANDROID";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Valore "1" gives true and "0" false; Vincolo "0|1" lists the accepted values but
                // is not checked here, and non-numeric text throws FormatException.
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro con cui effettuare la ricerca sulla vista di ricerca clienti
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiIndirizzo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // Same pattern as getToastCliente: a missing entry is added with Valore "1" and saved,
            // and that call returns false; later calls convert the stored value.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiIndirizzo);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiIndirizzo;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca clienti filtro per indirizzo";
                c.Valore = "1"; // Effettuo la ricerca sull'indirizzo del cliente
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro con cui effettuare la ricerca sulla vista di ricerca clienti
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiLocalita(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // Lookup, default creation and conversion work as in getRicercaClientiIndirizzo, for
            // the locality search filter key.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiLocalita);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiLocalita;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca clienti filtro per località";
                c.Valore = "1"; // Effettuo la ricerca sulla località del cliente
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro indirizzo da visualizzare nei risultati di ricerca clienti
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiVisualizzaIndirizzo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // A missing entry is created with Valore "1" and saved; the stored value is converted
            // only once the entry is found in the list.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiVisualizzaIndirizzo);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiVisualizzaIndirizzo;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca clienti visualizza l'indirizzo";
                c.Valore = "1"; // Visualizzo l'indirizzo del cliente nelle righe di ricerca
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro località da visualizzare nei risultati di ricerca clienti
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiVisualizzaLocalita(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // Same steps as the address display setting, for the locality display key, with
            // default Valore "1".
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiVisualizzaLocalita);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiVisualizzaLocalita;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca clienti visualizza la località";
                c.Valore = "1"; // Visualizzo la località del cliente nelle righe di ricerca
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro bloccato da visualizzare nei risultati di ricerca clienti
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiVisualizzaBloccato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // Same steps for the blocked-state display key; default Valore "1", while the creating
            // call returns false.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiVisualizzaBloccato);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiVisualizzaBloccato;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca clienti visualizza se il cliente è bloccato";
                c.Valore = "1"; // Visualizzo lo stato bloccato del cliente nelle righe di ricerca
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro stato pre-documento da visualizzare nei risultati di ricerca clienti
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiVisualizzaStatoPreDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // Here the default Valore "0" matches ret's initial false, so the call that creates
            // the entry and later calls with an unchanged value return the same result.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiVisualizzaStatoPreDocumento);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiVisualizzaStatoPreDocumento;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca clienti visualizza stato PREDOCUMENTO";
                c.Valore = "0"; // Non visualizzo lo stato pre-documento del cliente nelle righe di ricerca
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro stato pre-documento da visualizzare in base alla data da verificare
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaClientiVisualizzaStatoPreDocumentoDataOdierna(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // Default Valore is "1"; as in the other flag getters, the creating call returns false
            // and only later calls read the stored value.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiVisualizzaStatoPreDocumentoDataOdierna);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiVisualizzaStatoPreDocumentoDataOdierna;
                c.Vincolo = "0|1";
                c.Descrizione = "In visualizzazione stato PREDOCUMENTO da dispositivo controlla per data odierna";
                c.Valore = "1"; // La data da verificare sarà odierna
                c.App = "ALL";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro numero di caratteri minimi per far partire la query di ricerca cliente
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static int getRicercaClientiNCharStartQuery(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            // ret starts at 1, the same number stored in the default entry, so the call that
            // creates the entry returns the same value later calls will read.
            int ret = 1; // Default a 1 carattere

            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiNCharStartQuery);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiNCharStartQuery;
                c.Vincolo = "1|2|3|4|5";
                c.Descrizione = "In ricerca clienti numero minimo di caratteri per far partire la ricerca";
                c.Valore = "1"; // Imposto a 1 carattere il minimo per far partire la ricerca
                c.App = "ANDROID";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Valore is parsed as a whole number, for example "3" gives 3; Vincolo lists 1 to
                // 5, but the parsed number is not range-checked here, and non-numeric text throws
                // FormatException.
                ret = Convert.ToInt32(List_Config[index].Valore);
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro numero di caratteri minimi per far partire la query di ricerca articolo
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static int getRicercaArticoliNCharStartQuery(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            int ret = 1; // Default a 1 carattere

            // Same steps as the customer version, for the article search key; the default of 1 is
            // returned both on creation and when stored.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaArticoliNCharStartQuery);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaArticoliNCharStartQuery;
                c.Vincolo = "1|2|3|4|5";
                c.Descrizione = "In ricerca articoli numero minimo di caratteri per far partire la ricerca";
                c.Valore = "1"; // Imposto a 1 carattere il minimo per far partire la ricerca
                c.App = "ANDROID";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Parsed the same way as the customer value; for example a stored "5" gives 5.
                ret = Convert.ToInt32(List_Config[index].Valore);
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro se far partire la query di ricerca articolo con invio
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaArticoliSubmitStartQuery(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool ret = false;

            // The default Valore "0" matches ret's initial false, so the first call and later
            // unchanged calls agree.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaArticoliSubmitStartQuery);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaArticoliSubmitStartQuery;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca articoli far partire la ricerca con invio";
                c.Valore = "0"; // Non faccio partire la ricerca con invio
                c.App = "ANDROID";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro se cercare solo per codice articolo in ricerca articoli
        /// </summary>
        /// <param name="List_Config"></param>
        /// <param name="FileXmlConfig"></param>
        /// <returns></returns>
        public static bool getRicercaArticoliSoloCodice(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            bool ret = false;

            // FileXmlConfig is optional here; when the entry is missing, ListToXML is called with
            // whatever path was passed, including the empty default.
            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaArticoliSoloCodice);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaArticoliSoloCodice;
                c.Vincolo = "0|1";
                c.Descrizione = "In ricerca articoli cercare solo per codice articolo";
                c.Valore = "0"; // Non faccio la ricerca per codice solo
                c.App = "ANDROID";
                List_Config.Add(c);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // "1" enables searching by article code alone and "0" disables it; non-numeric
                // text throws FormatException.
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }

            return ret;
        }
        /// <summary>
        /// Metodo per recuperare il parametro tipo ordinamento clienti
        /// </summary>
        /// <returns></returns>
        public static TipoOrdinamentoClienti getRicercaClientiTipoOrdinamento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            // DEFAULT is both the starting return value and the default stored Valore, so the call
            // that creates the entry agrees with later calls.
            TipoOrdinamentoClienti ret = TipoOrdinamentoClienti.DEFAULT;

            int index = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiTipoOrdinamento);
            if (index == -1)
            {
                STDT_Config c = new STDT_Config();
                c = new STDT_Config();
                c.GRUPPO = grpRicerche;
                c.CHIAVE = kRicercaClientiTipoOrdinamento;
                c.Vincolo = "DEFAULT|CODICE|DESCRIZIONE|ZONA_CODICE|ZONA_DESCRIZIONE|LOCALITA_CODICE|LOCALITA_DESCRIZIONE|SEQUENZA";
                c.Descrizione = "Tipo ordinamento ricerca clienti (solo per clienti con schede)";
                c.Valore = "DEFAULT"; // Utilizzo il metodo di ordinamento di default
                c.App = "ANDROID";
                List_Config.Add(c);
                // Saving is skipped when the path is blank after trimming, so the default entry
                // can be added to the in-memory list alone.
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config c = List_Config[index];
                // Valore is trimmed and upper-cased before Enum.Parse, which in this overload is
                // case-sensitive, so " zona_codice" resolves to the member named ZONA_CODICE if
                // the enum has one. An unknown name throws ArgumentException, and Enum.Parse also
                // accepts a numeric string.
                ret = (Configurazioni.TipoOrdinamentoClienti)Enum.Parse(typeof(Configurazioni.TipoOrdinamentoClienti), (c.Valore.Trim().ToUpper()));
            }

            return ret;
        }
        #endregion
    }
}
