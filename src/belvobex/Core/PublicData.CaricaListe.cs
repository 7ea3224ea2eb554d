/*
 * Loads reference data from company files into the static lists of PublicData and, for some
 * archives, into the local database through Maganer.DB.AddItems. CaricaListe switches on
 * TipoCaricamento: UTENTI reads role-independent files, CONFIG_UTENTI reads the role's
 * configuration and CONFIG.XML, ARCHIVI runs one block per archive number, and SCADENZE and
 * CONFIGURAZIONI reload one file each. Each step sets a header in res, gets a status in pStato
 * from a serializer, a parser or a caught exception, and appends both to resTot when the status is
 * not blank. Some ARCHIVI blocks read lists or List_Config values set by earlier steps or calls,
 * so order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeldaVia;
using PELLEDEX.Models;
using System.IO;
using SOLLETIX;
using RENRIRIA.BL.Managers;
using System.Net.Http;
using Android.Content;
using static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML;

namespace belvobex.Core
{
    partial class PublicData
    {   
        /// <summary>
        /// Loads the archives of the group selected by tipoCaricamento into the static lists and
        /// the local database. For ARCHIVI, NumeroArchivio -1 loads every archive in increasing
        /// order; 0 to 72 loads one, and 16 has no block. Problems are gathered into the returned
        /// text as a "Caricamento ..." header followed by the message, and an empty string means no
        /// error. Any uncaught exception is rethrown with the class, method and load type in its
        /// message.
        /// </summary>
        public static string CaricaListe(PublicData.TipoCaricamento tipoCaricamento, string codiceRuolo, Context _context, int NumeroArchivio = -1)
        {
            // res is the header of the step being run, and resTot is the report that is returned.
            // res is reassigned at every step and never reaches the caller on its own. A header
            // appears in resTot only when a status that passed the blank check is appended right
            // after it, so a step that succeeds leaves no trace in the returned text.
            string res = "";
            // pStato starts empty, so a step that neither reads a file nor catches an exception
            // reports nothing, unless an earlier step of the same call left text in it.
            string pStato = "";
            // InsertMassivo is read from List_Config as it stands on entry, so user configuration
            // loaded by an earlier CONFIG_UTENTI call affects every AddItems below.
            bool InsertMassivo = MeldaVia.Configurazioni.getInsertMassivoImport(ref List_Config);
            // Every report entry is header + status + NewLine, and the header already ends in
            // NewLine. For example, a status "X" after the UTENTI.XML header adds "Caricamento
            // UTENTI.XML", NewLine, "X", NewLine. A call in which every status is blank returns
            // the empty string, and the caller reads that as success.
            string resTot = "";
            // One try covers the whole switch. An exception that no step catches in its own try
            // skips every later step. Because the catch rethrows, the entries already gathered in
            // resTot are lost and not returned.
            try
            {
                // Only the five listed TipoCaricamento values have a case. Any other value runs
                // nothing and returns the empty string, which reads the same as a load with no
                // errors.
                switch (tipoCaricamento)
                {
                    // UTENTI loads these files in order: DITTE, UTENTI, UTENTI_RUOLI, CONFIG,
                    // CONFIG_DISTINTA_VERSAMENTO, GRIDDOCUMENTI, GRIDEC, LISTEDETTAGLIO,
                    // LIST_STAMPE, STAMPANTE_DEF, STAMPANTI, and then the client query view. None
                    // of these paths uses codiceRuolo or replaces @ditta. Each comes from
                    // FilePathXML plus a resource name, so the same files are shared by every role
                    // and company.
                    case PublicData.TipoCaricamento.UTENTI:
                        // The header is a literal and does not come from the resource, so the
                        // report says DITTE.XML whatever file name FileXMLCodiciDitte holds.
                        res = "Caricamento DITTE.XML" + System.Environment.NewLine;
                        // Each path here is FilePathXML and the resource value joined by plain
                        // concatenation, with no separator added, so FilePathXML is expected to
                        // end with one. Path.Combine is used only for the import-folder files of
                        // the ARCHIVI case.
                        string pPathCodd = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCodiciDitte);
                        if (File.Exists(pPathCodd))
                        {
                            // ListFromXML fills List_CodiciDitte through ref and returns a string.
                            // This method treats an empty or blank string as success and any other
                            // text as a message to report under the current header.
                            pStato = Func_Serializer.ListFromXML<STDT_CodiciDitte>(ref List_CodiciDitte, pPathCodd);
                        }
                        else
                        {
                            // When the file is missing, the current list is written out, so the
                            // file exists for the next load.
                            pStato = Func_Serializer.ListToXML<STDT_CodiciDitte>(ref List_CodiciDitte, pPathCodd);
                        }
                        // pStato is not cleared between steps, so a step that leaves it unset
                        // reports the previous message again under its own header.
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }

                        // The remaining UTENTI steps share one shape: header, path, read when the
                        // file exists, otherwise create, then report. The steps differ on a
                        // missing file. DITTE, UTENTI and both grid files save the current list.
                        // UTENTI_RUOLI, CONFIG, CONFIG_DISTINTA_VERSAMENTO and LISTEDETTAGLIO call
                        // an initialiser that returns a new list. LIST_STAMPE starts an empty
                        // list, and STAMPANTE_DEF and STAMPANTI do nothing.
                        res = "Caricamento UTENTI.XML" + System.Environment.NewLine;
                        string pPathUser = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLUtenti);
                        if (File.Exists(pPathUser))
                        {
                            // An existing UTENTI.XML replaces List_Utenti. When the file is
                            // missing, the list as it stands is written out instead, so the first
                            // run creates UTENTI.XML from whatever List_Utenti already held,
                            // possibly nothing.
                            pStato = Func_Serializer.ListFromXML<STDT_Utenti>(ref List_Utenti, pPathUser);
                        }
                        else
                        {
                            pStato = Func_Serializer.ListToXML<STDT_Utenti>(ref List_Utenti, pPathUser);
                        }                            
                        if (pStato.Trim().Length>0)
                        {   
                            resTot += res + pStato + System.Environment.NewLine;
                        }                            
                        // UTENTI_RUOLI has no fallback that saves the current list. A missing file
                        // is handled by InizializzaUtentiRuoli, which gets the file path and
                        // returns the list that replaces List_Utenti_Ruoli. Its exception is
                        // caught locally, so the rest of UTENTI still loads when role
                        // initialisation fails.
                        res = "Caricamento UTENTI_RUOLI.XML" + System.Environment.NewLine;
                        string pPathUserR = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLUtentiRuoli);
                        if (File.Exists(pPathUserR))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Utenti_Ruoli>(ref List_Utenti_Ruoli, pPathUserR);
                        }
                        else
                        {
                            try
                            {
                                // When the roles file is missing, default roles are built from the
                                // path. Any exception text becomes the status for this step.
                                List_Utenti_Ruoli = UtentiFunzioniModuli.InizializzaUtentiRuoli(pPathUserR);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }                            
                        if (pStato.Trim().Length>0)
                        {   
                            resTot += res + pStato + System.Environment.NewLine;
                        }   
                        
                        // This is a second initialisation for the case where the roles file
                        // existed but held no rows. Its error message is stored in pStato and is
                        // not added to resTot.
                        if (List_Utenti_Ruoli.Count == 0)
                        {
                            //inizializza gli utenti ruoli
                            try
                            {
                                List_Utenti_Ruoli = UtentiFunzioniModuli.InizializzaUtentiRuoli(pPathUserR);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }

                        // CONFIG.XML fills List_ConfigDefault, not List_Config; the role's
                        // List_Config is filled only by CONFIG_UTENTI. The same file is read again
                        // in that case, so either load type refreshes the defaults.
                        res = "Caricamento CONFIG.XML" + System.Environment.NewLine;
                        string pPathConfig = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfig);
                        if (File.Exists(pPathConfig))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Config>(ref List_ConfigDefault, pPathConfig);
                        }
                        else
                        {
                            try
                            {
                                // InizializzaConfig is the initialiser CONFIG_UTENTI also uses for
                                // a missing per-role file. Only the path differs, so one routine
                                // builds both the default CONFIG.XML and a new role file.
                                List_ConfigDefault = Configurazioni.InizializzaConfig(pPathConfig);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }
                        if (pStato.Trim().Length>0)
                        {   
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        // This step fills List_ConfigDistintaVersamento. A missing file is built
                        // by InizializzaConfigurazioneDistintaVersamento in UtentiFunzioniModuli,
                        // the same class that initialises roles and list details. Its exception
                        // text becomes the status, so the grids and the later files still load.
                        res = "Caricamento CONFIG_DISTINTA_VERSAMENTO.XML" + System.Environment.NewLine;
                        string pPathConfigDocanaQta = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfigDistintaVersamento);
                        if (File.Exists(pPathConfigDocanaQta))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_CONFIG_DISTINTA_VERSAMENTO>(ref List_ConfigDistintaVersamento, pPathConfigDocanaQta);
                        }
                        else
                        {
                            try
                            {
                                List_ConfigDistintaVersamento = UtentiFunzioniModuli.InizializzaConfigurazioneDistintaVersamento(pPathConfigDocanaQta);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        // GRIDDOCUMENTI and GRIDEC share the STDT_Grid type and the
                        // pPathGridDocumenti variable but fill different lists. The variable is
                        // given the GRIDEC path in the next step, so it no longer holds the
                        // GRIDDOCUMENTI path after that.
                        res = "Caricamento GRIDDOCUMENTI.XML" + System.Environment.NewLine;
                        string pPathGridDocumenti = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGridDocumenti);
                        if (File.Exists(pPathGridDocumenti))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Grid>(ref List_GridDocumenti, pPathGridDocumenti);
                        }
                        else
                        {
                            pStato = Func_Serializer.ListToXML<STDT_Grid>(ref List_GridDocumenti, pPathGridDocumenti);
                        }                            
                        if (pStato.Trim().Length>0)
                        {   
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        res = "Caricamento GRIDEC.XML" + System.Environment.NewLine;
                        pPathGridDocumenti = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGridEC);
                        if (File.Exists(pPathGridDocumenti))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Grid>(ref List_GridEC, pPathGridDocumenti);
                        }
                        else
                        {
                            pStato = Func_Serializer.ListToXML<STDT_Grid>(ref List_GridEC, pPathGridDocumenti);
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }

                        // LISTEDETTAGLIO is loaded or initialised first and only then checked for
                        // empty Decimali values. The check therefore sees either the file's rows
                        // or the defaults the initialiser returned, whichever filled
                        // List_ListeDettaglio.
                        res = "Caricamento LISTEDETTAGLIO.XML" + System.Environment.NewLine;
                        string pPathListeDett = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListeDettaglio);
                        if (File.Exists(pPathListeDett))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_ListeDettaglio>(ref List_ListeDettaglio, pPathListeDett);
                        }
                        else
                        {
                            try
                            {
                                List_ListeDettaglio = UtentiFunzioniModuli.InizializzaListeDettaglio(pPathListeDett);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }                            
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        // Decimals are rewritten only when every row has an empty Decimali. An
                        // empty list also satisfies this, because 0 equals 0.
                        if (List_ListeDettaglio.FindAll(fa => fa.Decimali.Trim().Length == 0).Count() == List_ListeDettaglio.Count())
                        {
                            // ListDettaglioUpdDecimali works on the list just loaded, and
                            // ListToXML then writes the whole list back to the LISTEDETTAGLIO path
                            // it came from. Both calls sit in one try, so an exception in the
                            // update skips the save and leaves the file unchanged.
                            try
                            {
                                //Modifica le decimali
                                ListDettaglioUpdDecimali();
                                pStato = Func_Serializer.ListToXML<STDT_ListeDettaglio>(ref List_ListeDettaglio, pPathListeDett);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }
                        res = "Caricamento LIST_STAMPE.XML" + System.Environment.NewLine;
                        // getPathStampe is called before the stampe path is built.
                        getPathStampe();
                        string pPathStampe = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLStampe);
                        // LIST_STAMPE is the only UTENTI file whose absence resets its list to
                        // empty instead of saving it or building defaults. A missing file
                        // therefore also clears print definitions loaded earlier in the session.
                        if (File.Exists(pPathStampe))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Stampe>(ref List_Stampe, pPathStampe);
                        }
                        else
                        {
                            // Print definitions start empty when their file is missing; no file is
                            // written.
                            List_Stampe = new List<STDT_Stampe>();
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }

                        // STAMPANTE_DEF and STAMPANTI have no else branch. When the file is
                        // missing, the list keeps its current content and nothing is written or
                        // created at that path.
                        res = "Caricamento STAMPANTE_DEF.XML" + System.Environment.NewLine;
                        string pPathStampDef = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLStampanteDefault);
                        if (File.Exists(pPathStampDef))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_StampanteDefault>(ref List_StampanteDefault, pPathStampDef);
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }

                        res = "Caricamento STAMPANTI.XML" + System.Environment.NewLine;
                        string pPathStamp = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLStampanti);
                        if (File.Exists(pPathStamp))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Stampanti>(ref List_Stampanti, pPathStamp);
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }

                        // This step sets a header but never assigns pStato. deserializeViewGruppi
                        // and InizializzaQuery report nothing back here, and an exception from
                        // either one reaches the outer catch and ends the whole call.
                        res = "Caricamento QUERY_CLIENTI.XML" + System.Environment.NewLine;
                        // The view path comes from getPathFileViewClienti, not from FilePathXML
                        // and a resource name. The same path goes both to deserializeViewGruppi
                        // and to InizializzaQuery, so the initialiser works on the file that was
                        // just found to have no groups.
                        string pPath_View = getPathFileViewClienti();
                        // The client query view is initialised only when the view file yields no
                        // groups.
                        if (ZE_View.deserializeViewGruppi(pPath_View).Count == 0)
                        {
                            ViewAnagrafe.InizializzaQuery(pPath_View);
                        }

                        break;
                    // CONFIG_UTENTI is the only case that uses codiceRuolo. With role "AG", the
                    // header becomes "Caricamento CONFIG_AG.XML", and the path is the
                    // FileXMLConfigUtenti template with @codiceruolo replaced by "AG". Each role
                    // therefore reads and creates its own file.
                    case PublicData.TipoCaricamento.CONFIG_UTENTI:
                        res = "Caricamento CONFIG_" + codiceRuolo + ".XML" + System.Environment.NewLine;
                        // The file name comes from a resource template where @codiceruolo is
                        // replaced by the role code, so each role has its own CONFIG file.
                        string pPathUsrCfg = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfigUtenti).ToString().Replace("@codiceruolo", codiceRuolo);
                        // An existing role file replaces List_Config. The ARCHIVI case reads
                        // List_Config for InsertMassivo, the lot setting, the scadenze option and
                        // other flags, so this case should run before an archive load that depends
                        // on them. A missing file is built by InizializzaConfig at the role path.
                        if (File.Exists(pPathUsrCfg))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Config>(ref List_Config, pPathUsrCfg);
                        }
                        else
                        {
                            try
                            {
                                // Missing user config is built by InizializzaConfig at the
                                // role-specific path.
                                List_Config = Configurazioni.InizializzaConfig(pPathUsrCfg);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }

                        // Because CONFIG.XML is read after the role file, both List_Config and
                        // List_ConfigDefault are current when this case returns, whichever of them
                        // had to be initialised.
                        res = "Caricamento CONFIG.XML" + System.Environment.NewLine;
                        string pPathConfigDefUsr = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfig);
                        if (File.Exists(pPathConfigDefUsr))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Config>(ref List_ConfigDefault, pPathConfigDefUsr);
                        }
                        else
                        {
                            try
                            {
                                List_ConfigDefault = Configurazioni.InizializzaConfig(pPathConfigDefUsr);
                            }
                            catch (Exception ex)
                            {
                                pStato = ex.Message;
                            }
                        }
                        if (pStato.Trim().Length > 0)
                        {
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        break;
                    // ARCHIVI works on the logged-on company: every path built from a resource
                    // replaces @ditta with ApplicationStatic.NomeDittaLogon, so the company must
                    // be set before the call. Blocks are tested in increasing number order. A
                    // single number runs one block, and -1 runs them all in one pass, so later
                    // blocks can see lists and tables written by earlier ones.
                    case PublicData.TipoCaricamento.ARCHIVI:
                        // The backup folder is per company, below FilePathXML, and is created
                        // before any parser receives a backup path inside it.
                        string pImportBackup = FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/IMPORT/BACKUP/";
                        // Directory.CreateDirectory also creates any missing parent folders, so
                        // DATI, 4DITTA and the company folder are created here on a first import.
                        if (!System.IO.Directory.Exists(pImportBackup))
                        {
                            System.IO.Directory.CreateDirectory(pImportBackup);
                        }

                        // Archive selection: each block runs when NumeroArchivio equals its own
                        // number or -1.
                        if (NumeroArchivio == 0 || NumeroArchivio == -1)
                        {
                            // StringaCaricamentoArchivi gets NumeroArchivio as it was passed, not
                            // this block's own number. In a full load, every block therefore asks
                            // for the header of -1, and the text that produces depends on that
                            // method. The second argument is the format flag, which the fallback
                            // branches later force to true.
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            // CaricamentoArchiviXML chooses between the XML and TXT file names. In
                            // this block and others that write to the database, nothing is loaded
                            // when the XML variant is selected.
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoli).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                // When the XML variant is chosen, the table keeps the rows stored
                                // by earlier text imports. The XML file found here is neither read
                                // nor changed, and pStato is not assigned in this block.
                                if (!CaricamentoArchiviXML)
                                {
                                    // The backup path is the backup folder plus the file name
                                    // after the last '/'; the source path is assumed to use '/'
                                    // separators.
                                    string filebk0 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ALIAS> _alias = new List<ALIAS>();
                                    // Alias parses the text file into the local _alias list and is
                                    // given filebk0 as the backup path. Like the serializers, it
                                    // returns a status string, which this code reads as blank when
                                    // there is nothing to report.
                                    pStato = Func_TXT_TO_List.Alias(ref _alias, nomeFile, filebk0);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        // The parse error has already been reported here, so
                                        // pStato is cleared to stop the check after the block from
                                        // reporting it a second time.
                                        pStato = "";
                                    }
                                    // The parsed rows replace or extend the table through
                                    // AddItems; its non-empty return is an error message.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_alias, true, false, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 1 follows archive 0's pattern for ALIQUOTE rows. The AddItems
                        // call is not guarded by the parse status, so after a parse message the
                        // rows the parser did produce are still written, and a write error can
                        // follow the parse error under the same header.
                        if (NumeroArchivio == 1 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAliquote).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAliquoteTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    // The backup path keeps only the part of nomeFile after the
                                    // last '/'. For a nomeFile ending in "/X.TXT", filebk1 is
                                    // pImportBackup + "X.TXT", inside the per-company BACKUP
                                    // folder created at the start of the case.
                                    string filebk1 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ALIQUOTE> _alique = new List<ALIQUOTE>();
                                    pStato = Func_TXT_TO_List.Aliquote(ref _alique, nomeFile, filebk1);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_alique, true, false, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 2 loads ANAGRAFE rows. After the import,
                        // AggiornaAnagraficheSplitPaymentNull runs whatever the format and whether
                        // or not a file was found, so selecting archive 2 alone also runs it
                        // against the customers already in the database.
                        if (NumeroArchivio == 2 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAnagrafica).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAnagraficaTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk2 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ANAGRAFE> _anag = new List<ANAGRAFE>();
                                    pStato = Func_TXT_TO_List.Anagrafe(ref _anag, nomeFile, filebk2);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    // The parsed customers go to the three-flag AddItems form used
                                    // by archive 0. Only a blank status from this write leads to
                                    // the removal of ANAGRAFE_CAMPI_PERSONALIZZATI in the else
                                    // branch.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_anag, true, false, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    } else {
                                        // ANAGRAFE_CAMPI_PERSONALIZZATI is cleared only after the
                                        // customer import succeeded, so custom fields from archive
                                        // 72 must be reloaded after every customer import.
                                        RENRIRIA.BL.Managers.Maganer.DB.Remove<PELLEDEX.Models.ANAGRAFE_CAMPI_PERSONALIZZATI>(false);
                                    }
                                }
                            }
                            try
                            {
                                AnagrafeManager anagManager = new AnagrafeManager();
                                // This runs even when no customer file exists. An exception here
                                // is appended to pStato and reported, and does not abort the other
                                // archives.
                                anagManager.AggiornaAnagraficheSplitPaymentNull();
                            }
                            catch (Exception ex)
                            {
                                // After a text import, pStato is empty here, because the parser
                                // either returned nothing or its message was already reported and
                                // cleared. The entry then shows only the exception text under the
                                // archive header.
                                pStato += ex.Message;
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 3 writes ANAGRAFE_ARCHIVIO rows through the AddItems form with
                        // the extra flag. Otherwise it follows archive 0's pattern, including the
                        // rule that nothing is loaded in XML mode.
                        if (NumeroArchivio == 3 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAnagraficaArchivio).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAnagraficaArchivioTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk3 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ANAGRAFE_ARCHIVIO> _archivi = new List<ANAGRAFE_ARCHIVIO>();
                                    pStato = Func_TXT_TO_List.AnagrafeArchivio(ref _archivi, nomeFile, filebk3);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    // This AddItems overload takes an extra true flag, used the
                                    // same way for ANAGRAFE_ARCHIVIO, MAGAZZINO, MAGART and the
                                    // other bulk tables.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_archivi, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 4 is the first block that fills a static list,
                        // List_ArticoliSbloccati, instead of a database table. XML mode reads the
                        // file with ListFromXML, and text mode parses it with a backup path.
                        // Unlike the database blocks, both formats load data here, and no AddItems
                        // call follows.
                        if (NumeroArchivio == 4 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliSbloccati).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliSbloccatiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_ArticoliSbloccati>(ref List_ArticoliSbloccati, nomeFile);
                                }
                                else
                                {
                                    string filebk4 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.ArticoliSbloccati(ref List_ArticoliSbloccati, nomeFile, filebk4);
                                }
                            }
                            else
                            {
                                // Fallback when the selected file is missing: the XML name is
                                // tried, and when the TXT variant was selected the header is
                                // rewritten to name the XML file.
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliSbloccati).Replace("@ditta", ApplicationStatic.NomeDittaLogon);    //per compatibilità con la versione precedente
                                // Trace with text selected: the TXT file is missing but the XML
                                // exists, so the XML is read and the header is rebuilt in its XML
                                // form. With XML selected, this name equals the one already
                                // tested, File.Exists fails again, and the current list is saved
                                // to that path.
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_ArticoliSbloccati>(ref List_ArticoliSbloccati, nomeFile);
                                }
                                else
                                {
                                    // When neither file exists, the current list is saved to the
                                    // XML path so it exists next time.
                                    pStato = Func_Serializer.ListToXML<STDT_ArticoliSbloccati>(ref List_ArticoliSbloccati, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length>0)
                            {   
                                resTot += res + pStato + System.Environment.NewLine;
                            }   
                        }
                        
                        // Archive 5 fills List_BlackList with the same read, parse or fallback
                        // branches as archive 4. When neither form exists, the list keeps its
                        // content and is saved to the FileXMLLstBlocked path.
                        if (NumeroArchivio == 5 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLLstBlocked).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLLstBlockedTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_BlackList>(ref List_BlackList, nomeFile);
                                }
                                else
                                {
                                    string filebk5 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.BlackList(ref List_BlackList, nomeFile, filebk5);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLLstBlocked).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_BlackList>(ref List_BlackList, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_BlackList>(ref List_BlackList, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 6 fills List_CauCliGru. Text mode fills the list through the
                        // parser, and XML mode through ListFromXML. This block makes no AddItems
                        // call.
                        if (NumeroArchivio == 6 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCauCliGru).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCauCliGruTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_CauCliGru>(ref List_CauCliGru, nomeFile);
                                }
                                else
                                {
                                    string filebk6 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.CauCliGru(ref List_CauCliGru, nomeFile, filebk6);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCauCliGru).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_CauCliGru>(ref List_CauCliGru, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_CauCliGru>(ref List_CauCliGru, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 7 fills List_Cessionari through the same branches. The fallback
                        // reads or writes the XML name built from FileXMLCessionari with @ditta
                        // replaced.
                        if (NumeroArchivio == 7 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCessionari).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCessionariTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Cessionari>(ref List_Cessionari, nomeFile);
                                }
                                else
                                {
                                    string filebk7 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Cessionari(ref List_Cessionari, nomeFile, filebk7);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCessionari).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Cessionari>(ref List_Cessionari, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_Cessionari>(ref List_Cessionari, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 8 fills List_DescOmaggi. When both the TXT and the XML file are
                        // missing, the current list is written, possibly empty on a first run, so
                        // later loads find an XML file to read.
                        if (NumeroArchivio == 8 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDescOmaggi).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDescOmaggiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_DescOmaggi>(ref List_DescOmaggi, nomeFile);
                                }
                                else
                                {
                                    string filebk8 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.DescOmaggi(ref List_DescOmaggi, nomeFile, filebk8);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDescOmaggi).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_DescOmaggi>(ref List_DescOmaggi, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_DescOmaggi>(ref List_DescOmaggi, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 9 fills List_Docana and then makes sure at least one document
                        // type exists. The count check runs after every branch, including a file
                        // that exists but yields no rows.
                        if (NumeroArchivio == 9 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocana).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocanaTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Docana>(ref List_Docana, nomeFile);
                                }
                                else
                                {
                                    string filebk9 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Docana(ref List_Docana, nomeFile, filebk9);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocana).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Docana>(ref List_Docana, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Docana>(ref List_Docana, nomeFile);
                                }
                            }
                            // When no document type was loaded, a single default order type "OC"
                            // is added and saved, so later code always finds at least one document
                            // type.
                            if (List_Docana.Count == 0)
                            {
                                //AGGIUNGI IL DOCUMENTO DI TIPO ORDINI
                                List_Docana.Add(new STDT_Docana() { CODICE_DOCUMENTO = "OC", Descrizione = "Ordine", TipoDocumento = "O", Contatore = 0, NumeroCopie = 1, GeneraScadenze = 0 });
                                // The default OC row is written to the XML path even in text mode,
                                // so the fallback or a later XML load finds it. The status of this
                                // save replaces pStato and is reported in the same block, under
                                // whatever header res holds then.
                                string pPathDocana = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocana).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                                pStato = Func_Serializer.ListToXML<STDT_Docana>(ref List_Docana, pPathDocana);
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 10 fills List_DocArt from the FileXMLDocArt or FileXMLDocArtTXT
                        // file, with the same fallback as archive 9, and then applies the OC
                        // default check to List_Docana.
                        if (NumeroArchivio == 10 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocArt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocArtTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_DocArt>(ref List_DocArt, nomeFile);
                                }
                                else
                                {
                                    string filebk10 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.DocArt(ref List_DocArt, nomeFile, filebk10);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocArt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_DocArt>(ref List_DocArt, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_DocArt>(ref List_DocArt, nomeFile);
                                }
                            }
                            // Archive 10 repeats the default order-type check, so loading document
                            // articles alone also guarantees List_Docana is not empty.
                            if (List_Docana.Count == 0)
                            {
                                //AGGIUNGI IL DOCUMENTO DI TIPO ORDINI
                                List_Docana.Add(new STDT_Docana() { CODICE_DOCUMENTO = "OC", Descrizione = "Ordine", TipoDocumento = "O", Contatore = 0, NumeroCopie = 1, GeneraScadenze = 0 });
                                string pPathDocana = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDocana).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                                pStato = Func_Serializer.ListToXML<STDT_Docana>(ref List_Docana, pPathDocana);
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 11 fills List_Disponibile through the same read, parse and
                        // fallback branches. In text mode the parser receives filebk11 as the
                        // backup path.
                        if (NumeroArchivio == 11 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDisponibile).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDisponibileTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Disponibile>(ref List_Disponibile, nomeFile);
                                }
                                else
                                {
                                    string filebk11 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Disponibile(ref List_Disponibile, nomeFile, filebk11);
                                }
                            }
                            else
                            {
                                // Unlike the other fallbacks, the header is not changed to the XML
                                // name here.
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDisponibile).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Disponibile>(ref List_Disponibile, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Disponibile>(ref List_Disponibile, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 12 fills List_DistintaVersamento. It is a separate list from
                        // List_ConfigDistintaVersamento, which only the UTENTI case loads.
                        if (NumeroArchivio == 12 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDistintaVersamento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDistintaVersamentoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_DistintaVersamento>(ref List_DistintaVersamento, nomeFile);
                                }
                                else
                                {
                                    string filebk12 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.DistintaVersamento(ref List_DistintaVersamento, nomeFile, filebk12);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDistintaVersamento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_DistintaVersamento>(ref List_DistintaVersamento, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_DistintaVersamento>(ref List_DistintaVersamento, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 13 fills List_Frequenti with the branches of the list blocks. A
                        // read or parse status is reported by the common check at the end of the
                        // block, not right after the call.
                        if (NumeroArchivio == 13 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFrequenti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFrequentiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Frequenti>(ref List_Frequenti, nomeFile);
                                }
                                else
                                {
                                    string filebk13 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Frequenti(ref List_Frequenti, nomeFile, filebk13);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFrequenti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Frequenti>(ref List_Frequenti, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Frequenti>(ref List_Frequenti, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 14 writes GRUPPO rows to the database and, in text mode, sets
                        // CaricaListaEstesaMagart. The flag is static and is consumed at the end
                        // of the archive 72 block, so with a single archive number the rebuild
                        // waits for a later call that runs archive 72.
                        if (NumeroArchivio == 14 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGruppo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGruppoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk14 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<GRUPPO> _gr = new List<GRUPPO>();
                                    pStato = Func_TXT_TO_List.Gruppo(ref _gr, nomeFile, filebk14);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    // The flag below is set after AddItems whatever it returned,
                                    // so a write that reports an error still marks the extended
                                    // article list for rebuilding.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_gr, true, false, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                    //imposto per la lista estesa
                                    CaricaListaEstesaMagart = true;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 15 writes GRUPPOVARIANTI rows with the AddItems form that has
                        // the extra flag. It sets the same rebuild flag as archives 14, 23, 35 and
                        // 41.
                        if (NumeroArchivio == 15 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGruppoVarianti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGruppoVariantiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk15 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<GRUPPOVARIANTI> _gruppoVarianti = new List<GRUPPOVARIANTI>();
                                    pStato = Func_TXT_TO_List.GruppoVarianti(ref _gruppoVarianti, nomeFile, filebk15);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_gruppoVarianti, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                    //imposto per la lista estesa
                                    CaricaListaEstesaMagart = true;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }       
                        
                        // Archive 17 fills List_IvaRidotta with archive 4's branches: an XML read,
                        // a text parse with backup, or the XML-name fallback when the chosen file
                        // is missing.
                        if (NumeroArchivio == 17 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLIvaRidotta).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLIvaRidottaTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_IvaRidotta>(ref List_IvaRidotta, nomeFile);
                                }
                                else
                                {
                                    string filebk17 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.IvaRidotta(ref List_IvaRidotta, nomeFile, filebk17);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLIvaRidotta).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_IvaRidotta>(ref List_IvaRidotta, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_IvaRidotta>(ref List_IvaRidotta, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 18 fills List_IvaSc. When neither file is present, the current
                        // list is saved to the FileXMLIvaSc path.
                        if (NumeroArchivio == 18 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLIvaSc).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLIvaScTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_IvaSc>(ref List_IvaSc, nomeFile);
                                }
                                else
                                {
                                    string filebk18 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.IvaSc(ref List_IvaSc, nomeFile, filebk18);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLIvaSc).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_IvaSc>(ref List_IvaSc, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_IvaSc>(ref List_IvaSc, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 19 fills List_ListConf. The CAMPAGNA step of archive 72 later
                        // passes this list to CampagnaToCanvas by value.
                        if (NumeroArchivio == 19 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListConf).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListConfTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_ListConf>(ref List_ListConf, nomeFile);
                                }
                                else
                                {
                                    string filebk19 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.ListConf(ref List_ListConf, nomeFile, filebk19);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListConf).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_ListConf>(ref List_ListConf, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_ListConf>(ref List_ListConf, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 20 fills List_ListEvol, another list passed to CampagnaToCanvas
                        // in archive 72.
                        if (NumeroArchivio == 20 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListEvol).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListEvolTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_ListEvol>(ref List_ListEvol, nomeFile);
                                }
                                else
                                {
                                    string filebk20 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.ListEvol(ref List_ListEvol, nomeFile, filebk20);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListEvol).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_ListEvol>(ref List_ListEvol, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_ListEvol>(ref List_ListEvol, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 21 fills List_Listini. The CodiceDocumento normalisation below
                        // runs after every branch, including a failed read, on whatever rows the
                        // list then holds.
                        if (NumeroArchivio == 21 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListini).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListiniTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Listini>(ref List_Listini, nomeFile);
                                }
                                else
                                {
                                    string filebk21 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Listini(ref List_Listini, nomeFile, filebk21);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListini).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Listini>(ref List_Listini, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Listini>(ref List_Listini, nomeFile);
                                }
                            }
                            // A null CodiceDocumento becomes "", so later comparisons and Trim
                            // calls on this field do not meet null.
                            List_Listini = List_Listini.Select(x => { x.CodiceDocumento = x.CodiceDocumento ?? ""; return x; }).ToList();
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        if (NumeroArchivio == 22 || NumeroArchivio == -1)
                        {
                            // The header for archive 22 always names the XML variant, whichever
                            // format is selected.
                            res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMacchinario).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMacchinarioTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            // Whatever the header says, the file tried first still follows
                            // CaricamentoArchiviXML; only the report text is fixed to the XML
                            // form.
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Macchinario>(ref List_Macchinario, nomeFile);
                                }
                                else
                                {
                                    string filebk22 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Macchinario(ref List_Macchinario, nomeFile, filebk22);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMacchinario).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Macchinario>(ref List_Macchinario, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Macchinario>(ref List_Macchinario, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }   
                        
                        // Archive 23 writes VARIANTI rows with the three-flag AddItems form, as
                        // for GRUPPO, and also sets the rebuild flag for the extended article
                        // list.
                        if (NumeroArchivio == 23 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLVarianti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLVariantiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk23 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<VARIANTI> _varianti = new List<VARIANTI>();
                                    pStato = Func_TXT_TO_List.Varianti(ref _varianti, nomeFile, filebk23);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_varianti, true, false, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                    //imposto per la lista estesa
                                    CaricaListaEstesaMagart = true;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 24 writes MAGAZZINO rows. In a full load this table is written
                        // here, and archive 72 later reads it back with GetMovimentiMagazzino to
                        // merge INTEGRAZIONE, INTEGRAZIONEBOX, GIACSEDE and MAG_SEDE into it.
                        if (NumeroArchivio == 24 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMagazzino).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMagazzinoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk24 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    // The lot setting from the user configuration is passed to the
                                    // warehouse parser.
                                    bool caricoLottoNonVendibile = Configurazioni.getCaricoLottoNonVendibile(ref List_Config);
                                    List<MAGAZZINO> _magaz = new List<MAGAZZINO>();
                                    pStato = Func_TXT_TO_List.Magazzino(ref _magaz, nomeFile, filebk24, caricoLottoNonVendibile);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    // The parsed movements go to the AddItems form with the extra
                                    // flag. Unlike the article-related archives, this block does
                                    // not set the extended-list flag.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magaz, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 25 fills List_Maggrp with archive 4's branches. When the
                        // selected file is missing, the fallback reads or creates the
                        // FileXMLMaggrp XML.
                        if (NumeroArchivio == 25 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMaggrp).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMaggrpTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Maggrp>(ref List_Maggrp, nomeFile);
                                }
                                else
                                {
                                    string filebk25 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Maggrp(ref List_Maggrp, nomeFile, filebk25);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMaggrp).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Maggrp>(ref List_Maggrp, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Maggrp>(ref List_Maggrp, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 26 fills List_MaxQtaVendibile. Its first header is a literal
                        // chosen by format, but its fallback rebuilds the header with
                        // StringaCaricamentoArchivi, so a fallback read reports that method's text
                        // instead of MAXQTAVENDIBILE.XML.
                        if (NumeroArchivio == 26 || NumeroArchivio == -1)
                        {
                            if (CaricamentoArchiviXML)
                            {
                                // The header text is fixed here instead of coming from
                                // StringaCaricamentoArchivi.
                                res = "Caricamento MAXQTAVENDIBILE.XML" + System.Environment.NewLine;
                            }
                            else
                            {
                                res = "Caricamento MAXQTAVENDIBILE.TXT" + System.Environment.NewLine;
                            }
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMaxQtaVendibile).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMaxQtaVendibileTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_MaxQtaVendibile>(ref List_MaxQtaVendibile, nomeFile);
                                }
                                else
                                {
                                    string filebk26 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.MaxQtavendibile(ref List_MaxQtaVendibile, nomeFile, filebk26);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMaxQtaVendibile).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_MaxQtaVendibile>(ref List_MaxQtaVendibile, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_MaxQtaVendibile>(ref List_MaxQtaVendibile, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 27 fills List_NoteAgente from the FileXMLNoteAgente and
                        // FileXMLNoteAgenteTXT resources.
                        if (NumeroArchivio == 27 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteAgente).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteAgenteTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_NoteAgente>(ref List_NoteAgente, nomeFile);
                                }
                                else
                                {
                                    string filebk27 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.NoteAgente(ref List_NoteAgente, nomeFile, filebk27);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteAgente).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_NoteAgente>(ref List_NoteAgente, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_NoteAgente>(ref List_NoteAgente, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 28 fills List_Notecli. Its XML resource is FileXMLNotecli and
                        // its text resource is FileXMLNoteCliTXT; the fallback uses the XML one.
                        if (NumeroArchivio == 28 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNotecli).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteCliTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Notecli>(ref List_Notecli, nomeFile);
                                }
                                else
                                {
                                    string filebk28 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Notecli(ref List_Notecli, nomeFile, filebk28);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNotecli).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Notecli>(ref List_Notecli, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Notecli>(ref List_Notecli, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 29 fills List_Notecon with the same read, parse or fallback
                        // branches.
                        if (NumeroArchivio == 29 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteCon).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteConTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Notecon>(ref List_Notecon, nomeFile);
                                }
                                else
                                {
                                    string filebk29 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Notecon(ref List_Notecon, nomeFile, filebk29);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteCon).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Notecon>(ref List_Notecon, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_Notecon>(ref List_Notecon, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 30 fills List_NotecliArt from the FileXMLNoteCliArt files.
                        if (NumeroArchivio == 30 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteCliArt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteCliArtTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_NotecliArt>(ref List_NotecliArt, nomeFile);
                                }
                                else
                                {
                                    string filebk30 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.NotecliArt(ref List_NotecliArt, nomeFile, filebk30);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLNoteCliArt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_NotecliArt>(ref List_NotecliArt, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_NotecliArt>(ref List_NotecliArt, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 31 fills List_Offerte. In text mode the parser receives filebk31
                        // as the backup path.
                        if (NumeroArchivio == 31 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLOfferte).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLOfferteTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Offerte>(ref List_Offerte, nomeFile);
                                }
                                else
                                {
                                    string filebk31 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Offerte(ref List_Offerte, nomeFile, filebk31);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLOfferte).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Offerte>(ref List_Offerte, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Offerte>(ref List_Offerte, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 32 fills List_Pagament. It is a different list from
                        // List_TipiPagamento, which archive 58 fills and gives defaults.
                        if (NumeroArchivio == 32 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagament).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagamentTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Pagament>(ref List_Pagament, nomeFile);
                                }
                                else
                                {
                                    string filebk32 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Pagament(ref List_Pagament, nomeFile, filebk32);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagament).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Pagament>(ref List_Pagament, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Pagament>(ref List_Pagament, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 33 fills List_Predocumento with archive 4's branches.
                        if (NumeroArchivio == 33 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPredocumento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPredocumentoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Predocumento>(ref List_Predocumento, nomeFile);
                                }
                                else
                                {
                                    string filebk33 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Predocumento(ref List_Predocumento, nomeFile, filebk33);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPredocumento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Predocumento>(ref List_Predocumento, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 34 fills List_Prodalt. A read or parse status is reported under
                        // the header current at the end of the block, which the fallback may have
                        // switched to the XML form.
                        if (NumeroArchivio == 34 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLProdalt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLProdaltTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Prodalt>(ref List_Prodalt, nomeFile);
                                }
                                else
                                {
                                    string filebk34 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Prodalt(ref List_Prodalt, nomeFile, filebk34);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLProdalt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Prodalt>(ref List_Prodalt, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Prodalt>(ref List_Prodalt, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 35 writes PROGRU1GRU2 rows and sets the extended-list flag. The
                        // same type is also produced by INTEGRAZIONEMAGART in archive 72, which
                        // passes it to MagartToIntegrazione instead of AddItems.
                        if (NumeroArchivio == 35 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLProGru1Gru2).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLProGru1Gru2TXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk35 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<PROGRU1GRU2> _pro = new List<PROGRU1GRU2>();
                                    pStato = Func_TXT_TO_List.ProGru1Gru2(ref _pro, nomeFile, filebk35);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_pro, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                    CaricaListaEstesaMagart = true;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 36 fills List_Referenze. In a full load, PRODBLOCC in archive 72
                        // changes this list again through ref after this block has filled it.
                        if (NumeroArchivio == 36 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLReferenze).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLReferenzeTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Referenze>(ref List_Referenze, nomeFile);
                                }
                                else
                                {
                                    string filebk36 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Referenze(ref List_Referenze, nomeFile, filebk36);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLReferenze).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Referenze>(ref List_Referenze, nomeFile);
                                }
                                else
                                {
                                    pStato = Func_Serializer.ListToXML<STDT_Referenze>(ref List_Referenze, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 37 fills List_Scadenze. In text mode it may append scadenze of
                        // sent documents from the saved XML, and in every mode it then fills unset
                        // DataScadenzaUp values.
                        if (NumeroArchivio == 37 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScadenze).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScadenzeTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Scadenze>(ref List_Scadenze, nomeFile);
                                }
                                else
                                {
                                    string filebk37 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    // The scadenze text file is parsed into List_Scadenze first,
                                    // so the scadenze of sent documents read below are appended
                                    // after the imported ones and are never overwritten by them.
                                    pStato = Func_TXT_TO_List.Scadenze(ref List_Scadenze, nomeFile, filebk37);
                                    //se il parametro in configurazione è true allora si aggiungono le scadenze dei documenti inviati
                                    //che non erano rientrate nel file della scadenze
                                    if (Configurazioni.getSCADENZEDOCUMENTIINVIATI(ref List_Config, ""))
                                    {
                                        // docInviati is a separate list, so reading the saved XML
                                        // does not overwrite the rows just parsed into
                                        // List_Scadenze. The status of this read is not checked,
                                        // so a failure here adds no report entry.
                                        List<STDT_Scadenze> docInviati = new List<STDT_Scadenze>();
                                        string pPathScadenze = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScadenze).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                                        Func_Serializer.ListFromXML<STDT_Scadenze>(ref docInviati, pPathScadenze);
                                        // Only entries with a negative ID are kept from the saved
                                        // SCADENZE XML; this code treats a negative ID as the
                                        // marker of a scadenza tied to a sent document.
                                        docInviati = docInviati.FindAll(fa => fa.ID < 0);
                                        if (docInviati.Count > 0)
                                        {
                                            // getDocumentiAttivi is called once, before the loop,
                                            // and every negative-ID scadenza is checked against
                                            // that one list.
                                            List<STDO_Lista4Elenco> lstDocAttivi = getDocumentiAttivi();
                                            List<STDT_Scadenze> newScadenze = new List<STDT_Scadenze>();
                                            foreach (STDT_Scadenze elem in docInviati)
                                            {
                                                // The document number is the ID with its sign
                                                // flipped, e.g. ID -1234 gives "1234", which is
                                                // matched against campo4 of the active documents.
                                                string numeroDocumento = (elem.ID * -1).ToString();
                                                //se all'interno dei documenti lo trova allora riattiva la scadenza corrispondene
                                                if (lstDocAttivi.Exists(exi => exi.campo4.Trim() == numeroDocumento.Trim()))
                                                {
                                                    newScadenze.Add(elem);
                                                }
                                            }
                                            // AddRange is called only when at least one sent
                                            // document is still among the active ones, so an empty
                                            // match leaves List_Scadenze exactly as the text
                                            // import built it.
                                            if (newScadenze.Count > 0)
                                            {
                                                List_Scadenze.AddRange(newScadenze);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScadenze).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Scadenze>(ref List_Scadenze, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Scadenze>(ref List_Scadenze, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                            // A DataScadenzaUp left at DateTime.MinValue takes the value of
                            // DataScadenza. This runs for every branch of archive 37, including
                            // the XML and fallback paths, so later code can read DataScadenzaUp
                            // without checking for the unset value.
                            List_Scadenze = List_Scadenze.Select(x => { x.DataScadenzaUp = x.DataScadenzaUp == DateTime.MinValue ? x.DataScadenza : x.DataScadenzaUp; return x; }).ToList();
                        }

                        // Archive 38 fills List_Sconti, another list passed to CampagnaToCanvas in
                        // archive 72. The null CodiceDocumento normalisation follows every branch.
                        if (NumeroArchivio == 38 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLSconti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScontiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Sconti>(ref List_Sconti, nomeFile);
                                }
                                else
                                {
                                    string filebk38 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Sconti(ref List_Sconti, nomeFile, filebk38);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLSconti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Sconti>(ref List_Sconti, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Sconti>(ref List_Sconti, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                            // Same normalisation as for List_Listini: a null CodiceDocumento
                            // becomes "".
                            List_Sconti = List_Sconti.Select(x => { x.CodiceDocumento = x.CodiceDocumento ?? ""; return x; }).ToList();
                        }

                        // Archive 39 fills List_SchedaArticolo with archive 4's branches.
                        if (NumeroArchivio == 39 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLSchedaArticolo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLSchedaArticoloTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_SchedaArticolo>(ref List_SchedaArticolo, nomeFile);
                                }
                                else
                                {
                                    string filebk39 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.SchedaArticolo(ref List_SchedaArticolo, nomeFile, filebk39);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLSchedaArticolo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_SchedaArticolo>(ref List_SchedaArticolo, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_SchedaArticolo>(ref List_SchedaArticolo, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 40 fills List_Storico from the FileXMLStorico or
                        // FileXMLStoricoTXT file.
                        if (NumeroArchivio == 40 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLStorico).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                             else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLStoricoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Storico>(ref List_Storico, nomeFile);
                                }
                                else
                                {
                                    string filebk40 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Storico(ref List_Storico, nomeFile, filebk40);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLStorico).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Storico>(ref List_Storico, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Storico>(ref List_Storico, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 41 writes MAGART rows stamped with DateTime.Now and sets the
                        // extended-list flag. ART3060 in archive 72 later reads these rows back
                        // with GetMagarts and writes them again without restamping them.
                        if (NumeroArchivio == 41 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMagart).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMagartTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk41 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<MAGART> _magart = new List<MAGART>();
                                    pStato = Func_TXT_TO_List.Magart(ref _magart, nomeFile, filebk41);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    //aggiorno il timestamp con la data del caricamento del file da parte dell'utente
                                    _magart = _magart.Select(x => { x.timestamp = DateTime.Now; return x; }).ToList();
                                    // The stamped list goes to the AddItems form with the extra
                                    // flag. The rebuild flag below is set even when this write
                                    // reports an error.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magart, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                    CaricaListaEstesaMagart = true;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        if (NumeroArchivio == 42 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            // A MODULI_CONFIG.XML found in the import folder is copied into the
                            // company folder, then to the backup folder, and then deleted. The
                            // load that follows reads the copy in the company folder.
                            string filepath = System.IO.Path.Combine(ApplicationStatic.PathFileImport,"MODULI_CONFIG.XML");
                            if (System.IO.File.Exists(filepath))
                            {
                                res = "Caricamento MODULI_CONFIG.XML" + System.Environment.NewLine;
                                string filepathbk = System.IO.Path.Combine(ApplicationStatic.PathFileImportBackup,"MODULI_CONFIG.XML");
                                string dest = System.IO.Path.Combine(ApplicationStatic.PathDitta,"MODULI_CONFIG.XML");
                                // Copy overwrites an existing company file and backup. The two
                                // copies and the delete are outside any local try, so a failure in
                                // any of them reaches the outer catch and stops every later
                                // archive.
                                System.IO.File.Copy(filepath, dest,true);
                                System.IO.File.Copy(filepath, filepathbk, true);
                                System.IO.File.Delete(filepath);
                            }
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliConfig).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliConfigTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_ModuliConfig>(ref List_ModuliConfig, nomeFile);
                                }
                                else
                                {
                                    string filebk42 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_ModuliConfig(ref List_ModuliConfig, nomeFile, filebk42);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliConfig).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_ModuliConfig>(ref List_ModuliConfig, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_ModuliConfig>(ref List_ModuliConfig, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                            // nomeFile is reset to the XML path before the initialiser, so
                            // defaults are written to the XML file even in text mode.
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliConfig).Replace("@ditta", ApplicationStatic.NomeDittaLogon);  
                            // When the list is empty, InizializzaModuliConfig builds the defaults
                            // at the XML path. Otherwise UpdateModuliConfig is applied to the
                            // loaded list. Either error is reported but does not stop the other
                            // archives.
                            if (List_ModuliConfig.Count == 0)
                            {
                                try
                                {
                                    List_ModuliConfig = List_ModuliConfig = UtentiFunzioniModuli.InizializzaModuliConfig(nomeFile);
                                }
                                catch (Exception ex)
                                {
                                    pStato = ex.Message;
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    // UpdateModuliConfig receives only the context and runs only
                                    // when the list already has rows. An exception from it is
                                    // reported under this block's header.
                                    UpdateModuliConfig(_context);
                                }
                                catch (Exception ex)
                                {
                                    pStato = ex.Message;
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                    }
                                }
                            }
                            // The list is kept sorted by Descrizione whichever path filled it.
                            List_ModuliConfig = List_ModuliConfig.OrderBy(ob=> ob.Descrizione).ToList();
                        }

                        // Archive 43 takes FUNZIONI_MODULI_STAMPE.XML through the same
                        // import-folder copy as archive 42 before it loads
                        // List_FunzioniModuliStampe.
                        if (NumeroArchivio == 43 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string filepath = System.IO.Path.Combine(ApplicationStatic.PathFileImport, "FUNZIONI_MODULI_STAMPE.XML");
                            if (System.IO.File.Exists(filepath))
                            {
                                res = "Caricamento FUNZIONI_MODULI_STAMPE.XML" + System.Environment.NewLine;
                                string filepathbk = System.IO.Path.Combine(ApplicationStatic.PathFileImportBackup, "FUNZIONI_MODULI_STAMPE.XML");
                                string dest = System.IO.Path.Combine(ApplicationStatic.PathDitta, "FUNZIONI_MODULI_STAMPE.XML");
                                System.IO.File.Copy(filepath, dest, true);
                                System.IO.File.Copy(filepath, filepathbk, true);
                                System.IO.File.Delete(filepath);
                            }
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliFunzioniStampe).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliFunzioniStampeTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_FunzioniModuliStampe>(ref List_FunzioniModuliStampe, nomeFile);
                                }
                                else
                                {
                                    string filebk43 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_FunzioniModuliStampe(ref List_FunzioniModuliStampe, nomeFile, filebk43);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliFunzioniStampe).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_FunzioniModuliStampe>(ref List_FunzioniModuliStampe, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_FunzioniModuliStampe>(ref List_FunzioniModuliStampe, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLModuliFunzioniStampe).Replace("@ditta", ApplicationStatic.NomeDittaLogon);  
                            // Same rule as the modules: initialise when the list is empty,
                            // otherwise update. The result is sorted by FUNZIONE.
                            if (List_FunzioniModuliStampe.Count == 0)
                            {
                                try
                                {
                                    // InizializzaFunzioniModuliStampe gets the XML path reset just
                                    // above, so in text mode too the defaults go to the XML file.
                                    List_FunzioniModuliStampe = UtentiFunzioniModuli.InizializzaFunzioniModuliStampe(nomeFile);
                                }
                                catch (Exception ex)
                                {
                                    pStato = ex.Message;
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    UpdateFunzioniModuliStampe(_context);
                                }
                                catch (Exception ex)
                                {
                                    pStato = ex.Message;
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                    }
                                }
                            }
                            List_FunzioniModuliStampe = List_FunzioniModuliStampe.OrderBy(ob => ob.FUNZIONE).ToList();
                        }

                        if (NumeroArchivio == 44 || NumeroArchivio == -1)   
                        {
                            // Archives 44 to 46 and 64 exist only as XML, so their header always
                            // names the XML file.
                            res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                            // REPORT_PREFERITI.XML takes the import-folder copy route of archive
                            // 42. When that file is found, the header switches to its literal
                            // name.
                            string filepath = System.IO.Path.Combine(ApplicationStatic.PathFileImport, "REPORT_PREFERITI.XML");
                            if (System.IO.File.Exists(filepath))
                            {
                                res = "Caricamento REPORT_PREFERITI.XML" + System.Environment.NewLine;
                                string filepathbk = System.IO.Path.Combine(ApplicationStatic.PathFileImportBackup, "REPORT_PREFERITI.XML");
                                string dest = System.IO.Path.Combine(ApplicationStatic.PathDitta, "REPORT_PREFERITI.XML");
                                System.IO.File.Copy(filepath, dest, true);
                                System.IO.File.Copy(filepath, filepathbk, true);
                                System.IO.File.Delete(filepath);
                            }
                            string nomeFile = "";
                            /* non ci sono file xml e file txt senz'altro xml */
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLReportPreferiti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                pStato = Func_Serializer.ListFromXML<STDT_ReportPreferiti>(ref List_ReportPreferiti, nomeFile);
                            }
                            else
                            {
                                // When the file is missing, the list is reset and an empty XML is
                                // written, so later loads find the file.
                                List_ReportPreferiti = new List<STDT_ReportPreferiti>();
                                pStato = Func_Serializer.ListToXML<STDT_ReportPreferiti>(ref List_ReportPreferiti, nomeFile);
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 45 loads List_ReportFineGiornata exactly as archive 44 loads its
                        // list, including the reset to an empty list and the save when the file is
                        // missing.
                        if (NumeroArchivio == 45 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                            string filepath = System.IO.Path.Combine(ApplicationStatic.PathFileImport, "REPORT_FINEGIORNATA.XML");
                            if (System.IO.File.Exists(filepath))
                            {
                                res = "Caricamento REPORT_FINEGIORNATA.XML" + System.Environment.NewLine;
                                string filepathbk = System.IO.Path.Combine(ApplicationStatic.PathFileImportBackup, "REPORT_FINEGIORNATA.XML");
                                string dest = System.IO.Path.Combine(ApplicationStatic.PathDitta, "REPORT_FINEGIORNATA.XML");
                                System.IO.File.Copy(filepath, dest, true);
                                System.IO.File.Copy(filepath, filepathbk, true);
                                System.IO.File.Delete(filepath);
                            }
                            string nomeFile = "";
                            /* non ci sono file xml e file txt senz'altro xml */
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLReportFineGiornata).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                pStato = Func_Serializer.ListFromXML<STDT_ReportFineGiornata>(ref List_ReportFineGiornata, nomeFile);
                            }
                            else
                            {
                                List_ReportFineGiornata = new List<STDT_ReportFineGiornata>();
                                pStato = Func_Serializer.ListToXML<STDT_ReportFineGiornata>(ref List_ReportFineGiornata, nomeFile);
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 46 loads List_ConfigurazioneMenu from CONF_MENU.XML after the
                        // same import-folder copy. Unlike 44 and 45, a missing file neither resets
                        // the list nor writes a file.
                        if (NumeroArchivio == 46 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                            string filepath = System.IO.Path.Combine(ApplicationStatic.PathFileImport, "CONF_MENU.XML");
                            if (System.IO.File.Exists(filepath))
                            {
                                res = "Caricamento CONF_MENU.XML" + System.Environment.NewLine;
                                string filepathbk = System.IO.Path.Combine(ApplicationStatic.PathFileImportBackup, "CONF_MENU.XML");
                                string dest = System.IO.Path.Combine(ApplicationStatic.PathDitta, "CONF_MENU.XML");
                                System.IO.File.Copy(filepath, dest, true);
                                System.IO.File.Copy(filepath, filepathbk, true);
                                System.IO.File.Delete(filepath);
                            }
                            string nomeFile = "";
                            /* non ci sono file xml e file txt senz'altro xml */
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfMenu).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                // The extra argument names the XML root element,
                                // CONFIGURAZIONE_MENU. No empty list is created when the file is
                                // missing.
                                pStato = Func_Serializer.ListFromXML<STDT_CONF_MENU>(ref List_ConfigurazioneMenu, nomeFile,"CONFIGURAZIONE_MENU");
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 47 fills List_PagXArt with archive 4's branches.
                        if (NumeroArchivio == 47 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagXArt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagXArtTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_PagXArt>(ref List_PagXArt, nomeFile);
                                }
                                else
                                {
                                    string filebk47 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.PagXArt(ref List_PagXArt, nomeFile, filebk47);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagXArt).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_PagXArt>(ref List_PagXArt, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_PagXArt>(ref List_PagXArt, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 48 fills List_Canvas. In a full load, CAMPAGNA and QTRSCAMP in
                        // archive 72 change this list again through ref after this block.
                        if (NumeroArchivio == 48 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvas).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_Canvas>(ref List_Canvas, nomeFile);
                                }
                                else
                                {
                                    string filebk48 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.Canvas(ref List_Canvas, nomeFile, filebk48);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvas).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_Canvas>(ref List_Canvas, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_Canvas>(ref List_Canvas, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 49 fills List_CanvasGruppo, which is also passed by ref to
                        // CampagnaToCanvas in archive 72.
                        if (NumeroArchivio == 49 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasGruppo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasGruppoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_CanvasGruppo>(ref List_CanvasGruppo, nomeFile);
                                }
                                else
                                {
                                    string filebk49 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.CanvasGruppo(ref List_CanvasGruppo, nomeFile, filebk49);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasGruppo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_CanvasGruppo>(ref List_CanvasGruppo, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_CanvasGruppo>(ref List_CanvasGruppo, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 50 fills List_CanvasElemento, the third canvas list handed to
                        // CampagnaToCanvas.
                        if (NumeroArchivio == 50 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasElemento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasElementoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_CanvasElemento>(ref List_CanvasElemento, nomeFile);
                                }
                                else
                                {
                                    string filebk50 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.CanvasElemento(ref List_CanvasElemento, nomeFile, filebk50);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCanvasElemento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_CanvasElemento>(ref List_CanvasElemento, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_CanvasElemento>(ref List_CanvasElemento, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 51 writes CARATTERISTICHE rows with the three-flag AddItems
                        // form. In XML mode the block sets only its header.
                        if (NumeroArchivio == 51 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            // Archives 51, 52 and 67 to 71 exist only as text. With XML loading
                            // selected, nomeFile stays empty and nothing is loaded.
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCaratteristicheTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            // The format is tested twice, once for the name and once here, so this
                            // branch needs both text mode and an existing file.
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk51 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<CARATTERISTICHE> _carat = new List<CARATTERISTICHE>();
                                pStato = Func_TXT_TO_List.Caratteristiche(ref _carat, nomeFile, filebk51);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_carat, true, false, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 52 writes CARATTERISTICHE_ARTICOLI rows with the AddItems form
                        // that has the extra flag, where archive 51 uses the three-flag form.
                        if (NumeroArchivio == 52 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCaratteristicheArticoliTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk52 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<CARATTERISTICHE_ARTICOLI> _caratart = new List<CARATTERISTICHE_ARTICOLI>();
                                pStato = Func_TXT_TO_List.CaratteristicheArticoli(ref _caratart, nomeFile, filebk52);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_caratart, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 53 fills List_CucinaPrevalente, the first of five STDT_GENERICO
                        // lists loaded by archives 53 to 57.
                        if (NumeroArchivio == 53 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCucinaPrevalente).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCucinaPrevalenteTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    // Several lookup tables share STDT_GENERICO and the generic
                                    // text parser; only the target list and the file differ.
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_CucinaPrevalente, nomeFile);
                                }
                                else
                                {
                                    string filebk53 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_Generico(ref List_CucinaPrevalente, nomeFile, filebk53);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCucinaPrevalente).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_CucinaPrevalente, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_GENERICO>(ref List_CucinaPrevalente, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 54 fills List_FasciaPrezzo with STDT_GENERICO and List_Generico,
                        // as archive 53 does.
                        if (NumeroArchivio == 54 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFasciaPrezzo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFasciaPrezzoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_FasciaPrezzo, nomeFile);
                                }
                                else
                                {
                                    string filebk54 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_Generico(ref List_FasciaPrezzo, nomeFile, filebk54);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFasciaPrezzo).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_FasciaPrezzo, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_GENERICO>(ref List_FasciaPrezzo, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 55 fills List_TipologiaLocale, again through the generic type
                        // and parser.
                        if (NumeroArchivio == 55 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipologiaLocale).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipologiaLocaleTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_TipologiaLocale, nomeFile);
                                }
                                else
                                {
                                    string filebk55 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_Generico(ref List_TipologiaLocale, nomeFile, filebk55);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipologiaLocale).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_TipologiaLocale, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_GENERICO>(ref List_TipologiaLocale, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 56 fills List_TipoSegnalazioneLogistica with the generic
                        // branches.
                        if (NumeroArchivio == 56 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipoSegnalazioneLogistica).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipoSegnalazioneLogisticaTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_TipoSegnalazioneLogistica, nomeFile);
                                }
                                else
                                {
                                    string filebk56 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_Generico(ref List_TipoSegnalazioneLogistica, nomeFile, filebk56);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipoSegnalazioneLogistica).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_TipoSegnalazioneLogistica, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_GENERICO>(ref List_TipoSegnalazioneLogistica, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 57 fills List_TipoSegnalazioneProdotto, the last of the
                        // STDT_GENERICO lists.
                        if (NumeroArchivio == 57 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipoSegnalazioneProdotto).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipoSegnalazioneProdottoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_TipoSegnalazioneProdotto, nomeFile);
                                }
                                else
                                {
                                    string filebk57 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.List_Generico(ref List_TipoSegnalazioneProdotto, nomeFile, filebk57);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipoSegnalazioneProdotto).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_GENERICO>(ref List_TipoSegnalazioneProdotto, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_GENERICO>(ref List_TipoSegnalazioneProdotto, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 58 fills List_TipiPagamento. It adds defaults when nothing was
                        // loaded and always sorts by Ordinamento before the report check.
                        if (NumeroArchivio == 58 || NumeroArchivio == -1)
                        {
                            
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipiPagamento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipiPagamentoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_TipiPagamento>(ref List_TipiPagamento, nomeFile);
                                }
                                else
                                {
                                    string filebk58 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.TipiPagamento(ref List_TipiPagamento, nomeFile, filebk58);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipiPagamento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_TipiPagamento>(ref List_TipiPagamento, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_TipiPagamento>(ref List_TipiPagamento, nomeFile);
                                }
                            }
                            // When no payment type was loaded, five defaults are created and
                            // saved: C, A, B, T, P with Ordinamento 0 to 4. Only A (Assegno)
                            // requires references, and only P (POS) pays commissions.
                            if (List_TipiPagamento.Count == 0)
                            {
                                //creo la struttura predefinita
                                List_TipiPagamento.Add(new STDT_TipiPagamento() { TipoPagamento = "C", Descrizione = "Contanti", Ordinamento = 0, RiferimentiObbligatori = false, PagamentoCommissioni = false });
                                List_TipiPagamento.Add(new STDT_TipiPagamento() { TipoPagamento = "A", Descrizione = "Assegno", Ordinamento = 1, RiferimentiObbligatori = true, PagamentoCommissioni = false });
                                List_TipiPagamento.Add(new STDT_TipiPagamento() { TipoPagamento = "B", Descrizione = "Bancomat", Ordinamento = 2, RiferimentiObbligatori = false, PagamentoCommissioni = false });
                                List_TipiPagamento.Add(new STDT_TipiPagamento() { TipoPagamento = "T", Descrizione = "Carta di Credito", Ordinamento = 3, RiferimentiObbligatori = false, PagamentoCommissioni = false });
                                List_TipiPagamento.Add(new STDT_TipiPagamento() { TipoPagamento = "P", Descrizione = "POS", Ordinamento = 4, RiferimentiObbligatori = false, PagamentoCommissioni = true });
                                // The defaults are saved to the XML path whatever format was
                                // chosen, so the next XML load, or the text-mode fallback, finds
                                // five rows and the defaults are not added again.
                                string pPath = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipiPagamento).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                                pStato = Func_Serializer.ListToXML<STDT_TipiPagamento>(ref List_TipiPagamento, pPath);
                            }

                            // The list is sorted by Ordinamento for both loaded and default
                            // entries.
                            List_TipiPagamento = List_TipiPagamento.OrderBy(ob => ob.Ordinamento).ToList();

                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 59 fills List_RiassegnaSconti with archive 4's branches.
                        if (NumeroArchivio == 59 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRiassegnaSconti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRiassegnaScontiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_RiassegnaSconti>(ref List_RiassegnaSconti, nomeFile);
                                }
                                else
                                {
                                    string filebk59 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1); 
                                    pStato = Func_TXT_TO_List.RiassegnaSconti(ref List_RiassegnaSconti, nomeFile, filebk59);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRiassegnaSconti).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_RiassegnaSconti>(ref List_RiassegnaSconti, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_RiassegnaSconti>(ref List_RiassegnaSconti, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 60 fills List_ConfigRepBC, and archive 61 right after it fills
                        // List_RepBC. The two are loaded by separate blocks with separate
                        // fallbacks.
                        if (NumeroArchivio == 60 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfigRepBC).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfigRepBCTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_ConfigRepBC>(ref List_ConfigRepBC, nomeFile);
                                }
                                else
                                {
                                    string filebk60 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.ConfigRepBC(ref List_ConfigRepBC, nomeFile, filebk60);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLConfigRepBC).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_ConfigRepBC>(ref List_ConfigRepBC, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_ConfigRepBC>(ref List_ConfigRepBC, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        if (NumeroArchivio == 61 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRepBC).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRepBCTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_RepBC>(ref List_RepBC, nomeFile);
                                }
                                else
                                {
                                    string filebk61 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.RepBC(ref List_RepBC, nomeFile, filebk61);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRepBC).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_RepBC>(ref List_RepBC, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_RepBC>(ref List_RepBC, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 62 fills List_PagUltimaFat from the FileXMLPagUltimaFat files.
                        if (NumeroArchivio == 62 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagUltimaFat).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagUltimaFatTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_PagUltimaFat>(ref List_PagUltimaFat, nomeFile);
                                }
                                else
                                {
                                    string filebk62 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.PagUltimaFat(ref List_PagUltimaFat, nomeFile, filebk62);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagUltimaFat).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_PagUltimaFat>(ref List_PagUltimaFat, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_PagUltimaFat>(ref List_PagUltimaFat, nomeFile);
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 63 fills List_PagSpese with archive 4's branches.
                        if(NumeroArchivio == 63 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagSpese).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagSpeseTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (CaricamentoArchiviXML)
                                {
                                    pStato = Func_Serializer.ListFromXML<STDT_PagSpese>(ref List_PagSpese, nomeFile);
                                }
                                else
                                {
                                    string filebk63 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    pStato = Func_TXT_TO_List.PagSpese(ref List_PagSpese, nomeFile, filebk63);
                                }
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPagSpese).Replace("@ditta", ApplicationStatic.NomeDittaLogon);     //per compatibilità con la versione precedente
                                if (File.Exists(nomeFile))
                                {
                                    res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                                    pStato = Func_Serializer.ListFromXML<STDT_PagSpese>(ref List_PagSpese, nomeFile);
                                }
                                else
                                {

                                    pStato = Func_Serializer.ListToXML<STDT_PagSpese>(ref List_PagSpese, nomeFile);
                                }
                            } 
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 64 does not depend on CaricamentoArchiviXML at all: the same XML
                        // path is read or created in both modes.
                        if(NumeroArchivio == 64 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, true) + System.Environment.NewLine;
                            // The end-of-day header file has no TXT variant; a missing file is
                            // created from the current list.
                            string nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFinegiornataTestata).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                pStato = Func_Serializer.ListFromXML<STDT_FinegiornataTestata>(ref List_FinegiornataTestata, nomeFile);
                            }
                            else
                            {

                                pStato = Func_Serializer.ListToXML<STDT_FinegiornataTestata>(ref List_FinegiornataTestata, nomeFile);
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 65 writes ARTICOLI_SCONTONATURA_BLOCCATI rows with the
                        // three-flag AddItems form. XML mode loads nothing.
                        if (NumeroArchivio == 65 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliScontoNaturaBloccati).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliScontoNaturaBloccatiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk65 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ARTICOLI_SCONTONATURA_BLOCCATI> _articoliScontoNaturaBloccati = new List<ARTICOLI_SCONTONATURA_BLOCCATI>();
                                    pStato = Func_TXT_TO_List.ArticoliScontoNaturaBloccati(ref _articoliScontoNaturaBloccati, nomeFile, filebk65);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_articoliScontoNaturaBloccati, true, false, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 66 writes ARTICOLI_NON_VENDIBILI rows with the AddItems form
                        // that has the extra flag. XML mode loads nothing.
                        if (NumeroArchivio == 66 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliNonVendibili).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            else
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLArticoliNonVendibiliTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile))
                            {
                                if (!CaricamentoArchiviXML)
                                {
                                    string filebk66 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ARTICOLI_NON_VENDIBILI> _articoliNonVendibili = new List<ARTICOLI_NON_VENDIBILI>();
                                    pStato = Func_TXT_TO_List.ArticoliNonVendibili(ref _articoliNonVendibili, nomeFile, filebk66);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_articoliNonVendibili, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }

                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 67 writes LISTINI_BASE_A_VALIDITA rows with the AddItems form
                        // that has the extra flag.
                        if (NumeroArchivio == 67 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLListiniBaseAValiditaTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk67 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<LISTINI_BASE_A_VALIDITA> _ListiniBaseAValidita = new List<LISTINI_BASE_A_VALIDITA>();
                                pStato = Func_TXT_TO_List.ListiniBaseAValidita(ref _ListiniBaseAValidita, nomeFile, filebk67);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_ListiniBaseAValidita, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 68 writes TIPI_CONSEGNA rows with the three-flag AddItems form.
                        if (NumeroArchivio == 68 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLTipiConsegnaTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk68 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<TIPI_CONSEGNA> _tipiConsegna = new List<TIPI_CONSEGNA>();
                                pStato = Func_TXT_TO_List.TipiConsegna(ref _tipiConsegna, nomeFile, filebk68);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_tipiConsegna, true, false, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 69 writes SCONTO_PER_LOTTO rows with the three-flag AddItems
                        // form.
                        if (NumeroArchivio == 69 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScontoPerLottoTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk69 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<SCONTO_PER_LOTTO> _scontoPerLotto = new List<SCONTO_PER_LOTTO>();
                                pStato = Func_TXT_TO_List.ScontoPerLotto(ref _scontoPerLotto, nomeFile, filebk69);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_scontoPerLotto, true, false, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 70 writes RISERVATI rows with the AddItems form that has the
                        // extra flag.
                        if (NumeroArchivio == 70 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLRiservatiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk70 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<RISERVATI> _Riservati = new List<RISERVATI>();
                                pStato = Func_TXT_TO_List.Riservati(ref _Riservati, nomeFile, filebk70);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_Riservati, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }

                        // Archive 71 writes UMULTEXDO rows with the AddItems form that has the
                        // extra flag.
                        if (NumeroArchivio == 71 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;
                            string nomeFile = "";
                            if (!CaricamentoArchiviXML)
                            {
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLUMULTEXDOTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            }
                            if (File.Exists(nomeFile) && !CaricamentoArchiviXML)
                            {
                                string filebk71 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                List<UMULTEXDO> _Umultexdo = new List<UMULTEXDO>();
                                pStato = Func_TXT_TO_List.Umultexdo(ref _Umultexdo, nomeFile, filebk71);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                    pStato = "";
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_Umultexdo, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                        }
                        
                        // Archive 72 loads the custom customer fields and then runs a fixed
                        // sequence of patch files. First come the customer patches, written back
                        // together, then the counter reset, then the warehouse, document, article
                        // and configuration files, each applied when present. The extended article
                        // list is rebuilt last.
                        if (NumeroArchivio == 72 || NumeroArchivio == -1)
                        {
                            res = StringaCaricamentoArchivi(NumeroArchivio, CaricamentoArchiviXML) + System.Environment.NewLine;

                            string nomeFile = "";
                            // The custom customer fields exist only as a text file and are skipped
                            // when XML loading is selected.
                            if (!CaricamentoArchiviXML)
                            {
                                //Dati personalizzabili in Anagrafe
                                nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLAnagrafePersonalizzatiTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                                if (File.Exists(nomeFile))
                                {
                                    string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                    List<ANAGRAFE_CAMPI_PERSONALIZZATI> _AnagrafePersonalizzati = new List<ANAGRAFE_CAMPI_PERSONALIZZATI>();
                                    pStato = Func_TXT_TO_List.AnagrafePersonalizzati(ref _AnagrafePersonalizzati, nomeFile, filebk72);
                                    if (pStato.Trim().Length > 0)
                                    {
                                        resTot += res + pStato + System.Environment.NewLine;
                                        pStato = "";
                                    }

                                    // In a full load, archive 2 runs first and may clear
                                    // ANAGRAFE_CAMPI_PERSONALIZZATI. This write then refills that
                                    // table from the text file in the same call.
                                    string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_AnagrafePersonalizzati, true, false, true, InsertMassivo);
                                    if (stato.Trim().Length > 0)
                                    {
                                        resTot += res + stato + System.Environment.NewLine;
                                    }
                                }
                            }

                            if (pStato.Trim().Length > 0)
                            {
                                resTot += res + pStato + System.Environment.NewLine;
                            }
                            //Modifiche all'anagrafe vengono fatte in questo intorno 
                            bool NotificaAnagrafica = false;
                            // The customer list is read from the database once and shared by all
                            // seven customer patch parsers that follow. Each receives it by ref,
                            // so each sees the changes made by the ones before it.
                            AnagrafeManager anagrafeManager = new AnagrafeManager();
                            // The database is read here, after archive 2 may already have
                            // rewritten ANAGRAFE in this same call when NumeroArchivio is -1, so
                            // the patches apply to the freshly imported customers.
                            List<ANAGRAFE> _lstAnagrafe = anagrafeManager.GetAnagrafe();
                            //File Fido
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLFido).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                // Each patch file here sets its own literal header before parsing,
                                // replacing the archive 72 header, so its report names the patch
                                // file.
                                res = "Caricamento FIDO.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // estrattoContoDestinazione is read from List_Config with an empty
                                // second argument and passed to FidoToAnagrafe. Of the parsers
                                // here, only this one receives it.
                                bool estrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
                                pStato = Func_TXT_TO_List.FidoToAnagrafe(ref _lstAnagrafe, nomeFile, filebk72, estrattoContoDestinazione);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    // A FIDO parse with a blank status sets NotificaAnagrafica,
                                    // which later causes the whole customer list to be written. An
                                    // error status is reported and leaves the flag as it was, so a
                                    // later patch with a blank status can still trigger the write.
                                    NotificaAnagrafica = true;
                                }
                            }
                            //File MonteOmaggio
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMONTEOMAGGIOTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento MONTEOMAGGIO.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // MONTEOMAGGIO, singular, is a customer patch applied to
                                // _lstAnagrafe. The plural MONTEOMAGGI file read further down goes
                                // to List_Config instead.
                                pStato = Func_TXT_TO_List.MonteOmaggioToAnagrafe(ref _lstAnagrafe, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    NotificaAnagrafica = true;
                                }
                            }
                            //CANVASGRUPPOCLIENTE
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCANVASGRUPPOCLIENTETXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento CANVASGRUPPOCLIENTE.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // CanvasGruppoClienteToAnagrafe patches the same in-memory
                                // customer list. Like every patch here, it builds its backup path
                                // in a block-local filebk72.
                                pStato = Func_TXT_TO_List.CanvasGruppoClienteToAnagrafe(ref _lstAnagrafe, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    NotificaAnagrafica = true;
                                }
                            }
                            //GGRITPAG
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGGRITPAGTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento GGRITPAG.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // GGRITPAG is applied to the customer list after
                                // CANVASGRUPPOCLIENTE, in the fixed order of this block.
                                pStato = Func_TXT_TO_List.GGRitPagToAnagrafe(ref _lstAnagrafe, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    NotificaAnagrafica = true;
                                }
                            }

                            //OBIETTIVO
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLOBIETTIVOTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento OBIETTIVO.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // OBIETTIVO follows GGRITPAG on the shared customer list. A blank
                                // status from it is enough on its own to trigger the final write.
                                pStato = Func_TXT_TO_List.ObiettivoToAnagrafe(ref _lstAnagrafe, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    NotificaAnagrafica = true;
                                }
                            }

                            //PRODBLOCC
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLPRODBLOCCTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento PRODBLOCC.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // PRODBLOCC updates both List_Referenze and the customer list.
                                // Only the customer side is saved through the write-back below.
                                pStato = Func_TXT_TO_List.ProdbloccToRefernezeAnagrafe(ref List_Referenze,ref _lstAnagrafe, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    NotificaAnagrafica = true;
                                }
                            }

                            //Controlla esistenza file campagna
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCAMPAGNATXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento CAMPAGNA.TXT" + System.Environment.NewLine; 
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);

                                // The Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO
                                // value read from List_Config is passed unchanged to
                                // CampagnaToCanvas along with the list data.
                                Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO verificaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref List_Config, "");

                                // CAMPAGNA reads List_Listini, List_ListConf, List_ListEvol and
                                // List_Sconti. With NumeroArchivio -1 these were filled by
                                // archives 21, 19, 20 and 38 earlier in this call. With a single
                                // archive number they hold whatever was loaded before.
                                pStato = Func_TXT_TO_List.CampagnaToCanvas(ref List_Canvas,ref List_CanvasGruppo,ref List_CanvasElemento, ref _lstAnagrafe, List_Listini, List_ListConf, List_ListEvol, List_Sconti, nomeFile, filebk72, verificaListiniPersonalizzati);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                else
                                {
                                    // CAMPAGNA changes the three canvas lists and the customer
                                    // list. Only the customer list is saved by the write-back
                                    // below; the canvas lists stay in memory.
                                    NotificaAnagrafica = true;
                                }
                            }

                            // The patched customer list is written back in a single AddItems call,
                            // and only when at least one patch file returned an empty status. If
                            // every patch file is missing or reports an error, nothing is written.
                            if(NotificaAnagrafica)
                            {
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_lstAnagrafe, true, false, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }

                            // This runs after the customer write-back and before the remaining
                            // integration files, whether or not any customer patch file was
                            // present.
                            GestioneAzzeramentoAutomatizzataContatori();

                            //controlla esistenza file scontocampagna
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLQTRSCAMPTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento QTRSCAMP.TXT" + System.Environment.NewLine; 
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // QTRSCAMP runs after CAMPAGNA, so it works on List_Canvas as
                                // CAMPAGNA left it. Its result stays in memory, with no AddItems
                                // call or XML save here.
                                pStato = Func_TXT_TO_List.ScontoCampagnaToCanvas(ref List_Canvas, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                            }
                            //controlla esistenza file integrazione
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLINTEGRAZIONETXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento INTEGRAZIONE.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);

                                MagazzinoManager magazzinoManager = new MagazzinoManager();
                                // Existing warehouse movements are read from the database so the
                                // integration file is merged into them; AddItems then writes back
                                // the whole merged list.
                                List<MAGAZZINO> _magaz_integrazione = magazzinoManager.GetMovimentiMagazzino();

                                pStato = Func_TXT_TO_List.IntegrazioneToMagazzino(ref _magaz_integrazione, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                // The merged list is written even when the parser returned a
                                // status, because AddItems is outside the status check. Both
                                // messages can then appear under this header.
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magaz_integrazione, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            //Integrazione Box
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLINTEGRAZIONEBOXTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento INTEGRAZIONEBOX.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);

                                MagazzinoManager magazzinoManager = new MagazzinoManager();
                                // Each integration file re-reads the movements, so INTEGRAZIONEBOX
                                // works on the state already saved by INTEGRAZIONE above.
                                List<MAGAZZINO> _magaz_integrazioneBox = magazzinoManager.GetMovimentiMagazzino();

                                pStato = Func_TXT_TO_List.IntegrazioneBoxToMagazzino(ref _magaz_integrazioneBox, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                // As with INTEGRAZIONE, this write does not depend on the parse
                                // status above it.
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magaz_integrazioneBox, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            //Integrazione Documenti
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLINTEGRAZIONEDOCANATXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento INTEGRAZIONEDOCANA.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // IntegrazioneDocanaToDocana updates List_Docana in memory. This
                                // method calls no save for that list afterwards.
                                pStato = Func_TXT_TO_List.IntegrazioneDocanaToDocana(ref List_Docana, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                            }
                            //Integrazione Articoli
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLINTEGRAZIONEMAGARTTXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento INTEGRAZIONEMAGART.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);

                                List<MAGART> _magart_integrazione = new List<MAGART>();
                                List<PROGRU1GRU2> _progru_integrazione = new List<PROGRU1GRU2>();

                                // One parse fills two local lists, MAGART and PROGRU1GRU2 rows,
                                // which are passed together to MagartToIntegrazione instead of
                                // AddItems.
                                pStato = Func_TXT_TO_List.IntegrazioneToMagart(ref _magart_integrazione, ref _progru_integrazione, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }

                                // The MagartToIntegrazione exception is caught locally so the
                                // remaining integration files still run.
                                string stato = "";
                                try
                                {
                                    MagartManager magartManager = new MagartManager();
                                    // MagartToIntegrazione runs even when the parse returned a
                                    // status. Its own failure is reported with the "[INTEGRAZIONE
                                    // MAGART] -->" prefix.
                                    magartManager.MagartToIntegrazione(_magart_integrazione, _progru_integrazione);
                                }
                                catch (Exception ex)
                                {
                                    stato = "[INTEGRAZIONE MAGART] -->" + ex.Message;
                                }
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                            //Doc Copie
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLDOCCOPIETXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento DOCCOPIE.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // DOCCOPIE also updates List_Docana in memory, after
                                // INTEGRAZIONEDOCANA when both files are present.
                                pStato = Func_TXT_TO_List.DoccopieToDocana(ref List_Docana, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                            }

                            //file GIACSEDE
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLGIACSEDETXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento GIACSEDE.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                MagazzinoManager magazzinoManager = new MagazzinoManager();
                                // GIACSEDE also merges into a fresh read of the movements; the
                                // azzera flag from configuration is passed through to the parser.
                                List<MAGAZZINO> _magaz_giacsede = magazzinoManager.GetMovimentiMagazzino();
                                bool azzeraDXMagsede = Configurazioni.getImportGIACSEDEAzzera(ref List_Config);
                                pStato = Func_TXT_TO_List.GiacsedeToMagazzino(ref _magaz_giacsede, nomeFile, filebk72, azzeraDXMagsede);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                // The merged movements are saved whatever the GIACSEDE parse
                                // returned.
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magaz_giacsede, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }

                            //file ART3060
                            nomeFile= PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLART3060TXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                MagartManager magartManager = new MagartManager();
                                // ART3060 is applied to the full article list read from the
                                // database, and the whole list is written back.
                                List<MAGART> _magart = magartManager.GetMagarts();

                                res = "Caricamento ART3060.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                // Art3060ToMagart changes the list read from the database. Unlike
                                // archive 41, the rows are not restamped with DateTime.Now before
                                // the write.
                                pStato = Func_TXT_TO_List.Art3060ToMagart(ref _magart, nomeFile, filebk72);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }

                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magart, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }


                            //file MONTEOMAGGI
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMONTEOMAGGITXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            // MONTEOMAGGI is read directly with no backup path, unlike the other
                            // files of this block. Its values go into List_Config rather than a
                            // table.
                            if (File.Exists(nomeFile))
                            {
                                //creo lo stream reader per la lettura del file da importare
                                bool trovaLinea = false;
                                // Lines are read one at a time until ReadLine returns null, and
                                // each line is split on commas again for every field access.
                                using (StreamReader sr = File.OpenText(nomeFile))
                                {
                                    string line;
                                    // Each line is split on commas; field 0 is a quoted key and
                                    // field 1 a quoted value. A line with no comma throws
                                    // IndexOutOfRange on index 1 only when field 0 equals
                                    // "'MONTEOMAGGI'", because && stops the IsDecimal check
                                    // otherwise.
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        if (line.Split(',')[0] == "'MONTEOMAGGI'" && Func_Generiche.IsDecimal(line.Split(',')[1].Replace("'", "")))
                                        {
                                            // The value is unquoted and read with the invariant
                                            // culture before Convert.ToDecimal. For example,
                                            // "'12.50'" is read as 12.50 whatever the device
                                            // culture.
                                            Configurazioni.setImportoMonteOmaggioAgente(ref List_Config, getFileXmlConfigUtente(_context), Convert.ToDecimal(line.Split(',')[1].Replace("'", ""), System.Globalization.CultureInfo.InvariantCulture), true);
                                            // When several MONTEOMAGGI lines appear, each one is
                                            // applied in file order. Each setter call gets the
                                            // user config path from its own getFileXmlConfigUtente
                                            // call.
                                            Configurazioni.setImportoMonteOmaggioAgenteConfigurazione(ref List_Config, getFileXmlConfigUtente(_context), Convert.ToDecimal(line.Split(',')[1].Replace("'", ""), System.Globalization.CultureInfo.InvariantCulture));
                                            trovaLinea = true;
                                        }
                                        // MAGARTPIEDE is tested on every line, separately from
                                        // MONTEOMAGGI. Its value is field 1 with quotes removed
                                        // and no type check, so a value containing a comma keeps
                                        // only the part before the comma.
                                        if (line.Split(',')[0] == "'MAGARTPIEDE'")
                                        {
                                            Configurazioni.setMagartPiede(ref List_Config, getFileXmlConfigUtente(_context), line.Split(',')[1].Replace("'", ""));
                                            trovaLinea = true;
                                        }
                                    }
                                    sr.Close();
                                }
                                // The file is deleted only when at least one recognised key was
                                // applied. A file with no MONTEOMAGGI or MAGARTPIEDE line stays in
                                // place and is read again on the next load.
                                if (trovaLinea)
                                {
                                    File.Delete(nomeFile);
                                }
                            }
                            //file MAG_SEDE
                            nomeFile = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLMAGSEDETXT).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                            if (File.Exists(nomeFile))
                            {
                                res = "Caricamento MAG_SEDE.TXT" + System.Environment.NewLine;
                                string filebk72 = pImportBackup + nomeFile.Substring(nomeFile.LastIndexOf("/") + 1);
                                MagazzinoManager magazzinoManager = new MagazzinoManager();
                                List<MAGAZZINO> _magaz_magsede = magazzinoManager.GetMovimentiMagazzino();
                                // MAG_SEDE reads getImportMAGSEDEAzzera, a flag separate from the
                                // one GIACSEDE uses, so each file's behaviour is configured on its
                                // own.
                                bool azzeraDXMagsede = Configurazioni.getImportMAGSEDEAzzera(ref List_Config);
                                pStato = Func_TXT_TO_List.Mag_sedeToMagazzino(ref _magaz_magsede, nomeFile, filebk72, azzeraDXMagsede);
                                if (pStato.Trim().Length > 0)
                                {
                                    resTot += res + pStato + System.Environment.NewLine;
                                }
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magaz_magsede, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }

                            //file CONF_ANAGRAFE
                            nomeFile = System.IO.Path.Combine(ApplicationStatic.PathFileImport, "CONF_ANAGRAFE.XML");
                            // The copied CONF_ANAGRAFE.XML is not read here; the CONFIGURAZIONI
                            // load type is the one that deserialises CONF_ANAGRAFE. This step sets
                            // a header but never a status.
                            if (System.IO.File.Exists(nomeFile))
                            {
                                res = "Caricamento CONF_ANAGRAFE.XML" + System.Environment.NewLine;
                                string filepathbk = System.IO.Path.Combine(ApplicationStatic.PathFileImportBackup, "CONF_ANAGRAFE.XML");
                                string dest = System.IO.Path.Combine(ApplicationStatic.PathDitta, "CONF_ANAGRAFE.XML");
                                System.IO.File.Copy(nomeFile, dest, true);
                                System.IO.File.Copy(nomeFile, filepathbk, true);
                                System.IO.File.Delete(nomeFile);
                            }

                            //aggiorno la lista estesa degli articoli
                            if (CaricaListaEstesaMagart)
                            {
                                // The flag is cleared before the rebuild. An exception from
                                // GetListMagartVarianti or AddItems, which reaches the outer
                                // catch, therefore does not leave the flag set for the next call.
                                CaricaListaEstesaMagart = false;
                                MagartManager magartManager = new MagartManager();
                                List<MAGART> _magartVarianti = magartManager.GetListMagartVarianti();
                                // Rebuilt article-variant rows get the current time as timestamp,
                                // the same rule applied to articles in archive 41.
                                _magartVarianti = _magartVarianti.Select(x => { x.timestamp = DateTime.Now; return x; }).ToList();
                                // This write has no header of its own, so an error is reported
                                // under whatever header res last held, for example
                                // CONF_ANAGRAFE.XML when that file was just copied.
                                string stato = RENRIRIA.BL.Managers.Maganer.DB.AddItems(_magartVarianti, true, false, true, InsertMassivo);
                                if (stato.Trim().Length > 0)
                                {
                                    resTot += res + stato + System.Environment.NewLine;
                                }
                            }
                        }
                        break;
                    // SCADENZE reloads List_Scadenze from the saved XML only. It has no text
                    // parse, no merge of negative-ID entries and no DataScadenzaUp fill-in as
                    // archive 37 does.
                    case PublicData.TipoCaricamento.SCADENZE:
                        res = "Caricamento SCADENZE.XML" + System.Environment.NewLine;   
                        string pFileXmlScadenzeAtt = "";
                        // Reloads only the scadenze XML. If the file is missing, List_Scadenze
                        // keeps its previous content.
                        pFileXmlScadenzeAtt = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLScadenze).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                        if (File.Exists(pFileXmlScadenzeAtt))
                        {
                            pStato = Func_Serializer.ListFromXML<STDT_Scadenze>(ref List_Scadenze, pFileXmlScadenzeAtt);
                        }                           
                        if (pStato.Trim().Length>0)
                        {   
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        break;
                    // CONFIGURAZIONI reads CONF_ANAGRAFE from the company path under FilePathXML,
                    // replacing @ditta as the archive paths do.
                    case PublicData.TipoCaricamento.CONFIGURAZIONI:
                        res = "Caricamento CONF_ANAGRAFE.XML" + System.Environment.NewLine;   
                        // CONF_ANAGRAFE is reset before reading, so a missing file leaves an empty
                        // configuration instead of the previous one.
                        CONF_ANAGRAFE = new STDT_CONFIG_ANAGRAFE();
                        string pFileXmlConfAnag = "";
                        pFileXmlConfAnag = PublicData.FilePathXML + _context.GetString(Resource.String.FileXMLCONF_ANAGRAFE).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                        if (File.Exists(pFileXmlConfAnag))
                        {
                            // GetConfAnagrafeXML fills the new object through ref and returns a
                            // status that is checked like the others.
                            pStato = Func_Serializer.GetConfAnagrafeXML(ref CONF_ANAGRAFE, pFileXmlConfAnag);
                        }
                        if (pStato.Trim().Length>0)
                        {   
                            resTot += res + pStato + System.Environment.NewLine;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only the message of the original. Its type and
                // stack trace are not carried over.
                string errore = "Classe: PublicData" + System.Environment.NewLine;
                // The enum is formatted by its name. For ARCHIVI and an inner message "M", the
                // text reads "Classe: PublicData", "Funzione: CaricaListe (ARCHIVI)", "Messaggio:"
                // and then "M", with NewLine after each of the first three.
                errore += "Funzione: CaricaListe (" + tipoCaricamento + ")" + System.Environment.NewLine;
                errore += "Messaggio:" + System.Environment.NewLine;
                errore += ex.Message;
                // Entries already gathered in resTot are not part of the message, so the caller
                // gets either the full report or this exception, never both.
                throw new Exception(errore);
            }
            // This is reached only when no exception escaped. An empty string means every step
            // that reports returned a blank status.
            return resTot;
        }
    }
}
