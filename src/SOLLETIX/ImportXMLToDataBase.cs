using Android.App;
using belvobex;
using belvobex.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PELLEDEX;
using PELLEDEX.Models;
using MeldaVia;

namespace SOLLETIX
{
    /// <summary>
    /// Moves exported data files from the company folder into the local database, one table per
    /// file, and keeps a timestamped backup copy of each file it imports.
    /// </summary>
    class ImportXMLToDataBase
    {
        /// <summary>
        /// Determina se sono presenti i file xml richiesti per l'importazione
        /// </summary>
        /// <returns></returns>
        public static bool ExecImportXml()
        {
            // True if at least one of the eleven import files is present. The names must stay in
            // step with the list in ImportXml, or a file would be imported without ever triggering
            // the import.
            bool ret = false;

            //-1---------ANAGRAFICA
            if (System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_INCASSI_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_MAGAZZINO_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_ANAGRAFE_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_ANAGRAFE_ARCHIVIO_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_ALIAS_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_ALIQUOTE_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_MAGART_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_GRUPPO_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_GRUPPOVARIANTI_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_PROGRU1GRU2_XML).Replace("/DATI/4DITTA/@ditta/", "")))
                || System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, global::Android.App.Application.Context.GetString(Resource.String.FILE_VARIANTI_XML).Replace("/DATI/4DITTA/@ditta/", ""))))
            {
                    ret = true;
            }

            return ret;
        }

        #region IMPORTAZIONE FILE XML INCASSI IN DATA BASE
        /// <summary>
        /// Imposta le variabili di lavoro del sistema e gestisce l'importazione dei file Xml sul database
        /// </summary>
        /// <returns>percorso del file di log dell'importazione</returns>
        public static string ImportXml()
        {
            // Each ImportXmlFile call returns its own text, and that text is appended here under a
            // header. Nothing here stops early, so one failed file never blocks the files after
            // it.
            string log_import = "";
            //get data e ora di lavoro
            string data_backup = DateTime.Now.ToString("yyyyMMddHHmmss");

            // The log file and every backup share the same timestamp, so the log and the backups
            // from one run can be matched by name.
            string PathFile = Path.Combine(ApplicationStatic.PathBackupXml, "log-" + data_backup + ".txt");

            string xml_filename = "";
            //imposta il nome del file xml da importare per gli incassi
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_INCASSI_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE INCASSI" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            // Files are imported in a fixed order. Reordering the calls changes only the order of
            // the log sections, because each table is cleared and refilled on its own.
            log_import += ImportXmlFile<INCASSI>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per il magazzino
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_MAGAZZINO_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE MAGAZZINO" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<MAGAZZINO>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per l'anagrafe
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_ANAGRAFE_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE ANAGRAFE" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<ANAGRAFE>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per l'anagrafe archivio
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_ANAGRAFE_ARCHIVIO_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE ANAGRAFE_ARCHIVIO" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<ANAGRAFE_ARCHIVIO>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per gli alias
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_ALIAS_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE ALIAS" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<ALIAS>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per le aliquote
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_ALIQUOTE_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE ALIQUOTE" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<ALIQUOTE>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per gli articoli
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_MAGART_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE MAGART" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<MAGART>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per i gruppi
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_GRUPPO_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE GRUPPO" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<GRUPPO>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per i gruppi varianti
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_GRUPPOVARIANTI_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE GRUPPOVARIANTI" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<GRUPPOVARIANTI>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per PROGRU1GRU2
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_PROGRU1GRU2_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE PROGRU1GRU2" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<PROGRU1GRU2>(xml_filename, data_backup);

            //imposta il nome del file xml da importare per le varianti
            xml_filename = Android.App.Application.Context.GetString(Resource.String.FILE_VARIANTI_XML).Replace(
                "/DATI/4DITTA/@ditta/", "");

            log_import += "-----------------------------------------------" + "\r\n";
            log_import += "IMPORTAZIONE VARIANTI" + "\r\n";
            log_import += "-----------------------------------------------" + "\r\n";
            log_import += ImportXmlFile<VARIANTI>(xml_filename, data_backup);

            //scrivi il log di importazione
            try
            {
                // The header uses a 24-hour clock with hundredths, like the file-name stamp above.
                var value = "";
                value += "-- L O G    I M P O R T A Z I O N E   X M L    S U    D A T A   B A S E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --" + "\r\n";
                value += "\r\n";

                // An existing log with this name is removed first, so the append below writes a
                // fresh file instead of adding to an older one.
                if (System.IO.File.Exists(PathFile)) System.IO.File.Delete(PathFile);

                StreamWriter f1 = System.IO.File.AppendText(PathFile);

                f1.Write(value);
                f1.Write(log_import);
                f1.Flush();
                f1.Close();
            }
            catch
            { }

            // The path is returned even when writing the log failed, because the catch swallows
            // the error. Callers cannot assume the file exists.
            return PathFile;

        }

        /// <summary>
        /// Esegue l'importazione di un file xml in per poi inserirlo in database
        /// </summary>
        /// <typeparam name="T">model database</typeparam>
        /// <param name="NameFileImport">Nome del file senza estensione</param>
        /// <param name="data_backup">data del backup per nome file</param>
        /// <returns></returns>
        private static string ImportXmlFile<T>(string NameFileImport, string data_backup) where T : class, new()
        {
            // Backup name example: "MAGART.XML" with stamp "20240105093000" becomes
            // "MAGART-20240105093000.XML". Only the uppercase ".XML" extension is stripped.
            var import = new IMPORT();

            //imposta il nome del backup
            string backup_filename = NameFileImport.Replace(".XML", "") + "-" + data_backup + ".XML";

            //verifica se il file esiste altrimenti ritorna
            if (!System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, NameFileImport))) return "file non presente \r\n";

            //esegue l'import del file xml in database ritorna il valore di errore
            return import.ImportFile<T>(NameFileImport.Replace(".XML", ""), ApplicationStatic.PathDitta, ApplicationStatic.PathBackupXml, backup_filename);
        }

        /// <summary>
        /// Esegue l'importazione di un file xml del quale differisce la struttura dell'xml a quella prevista dal database
        /// </summary>
        /// <typeparam name="T_STDT"></typeparam>
        /// <typeparam name="T_Model"></typeparam>
        /// <param name="NameFileImport"></param>
        /// <param name="data_backup"></param>
        /// <returns></returns>
        private static string ImportXmlFile<T_STDT, T_Model>(string NameFileImport, string data_backup) where T_Model : class, new()
        {
            // An empty string means success. Each failure appends a message and returns at once,
            // so later steps are skipped.
            string strErr = "";

            //imposta il nome del file xml da importare
            string pathXmlFile = System.IO.Path.Combine(ApplicationStatic.PathDitta, NameFileImport);

            //imposta il nome del file xml da importare e il percorso di backup del file se non trovato ritorna errore
            string pathXmlFileToBackup = System.IO.Path.Combine(ApplicationStatic.PathBackupXml, NameFileImport.Replace(".XML", "") + "-" + data_backup + ".XML");

            // A missing file returns an empty string, which reads as success and adds nothing to
            // the log.
            if (!System.IO.File.Exists(pathXmlFile))
                return strErr;

            ZEDatabase ZEDB = new ZEDatabase(); //inizializzo database

            var recordListSTD = new List<T_STDT>();
            // Any non-blank error text from the deserializer stops the import before the table is
            // touched, so the current data stays as it is.
            var errFromXML = MeldaVia.Func_Serializer.ListFromXML<T_STDT>(ref recordListSTD, pathXmlFile);

            if (errFromXML.Trim().Length > 0)
            {
                strErr += "Errore durante la deserializzazione del file " + NameFileImport + ": " + errFromXML;
                return strErr;
            }

            #region Copia in struttura
            //inizializzo la mia lista
            var recordList = new List<T_Model>();
            // Values are copied between the two types by matching property names. Every property
            // of T_Model must exist on T_STDT with an assignable type, or the call throws and is
            // reported below.
            Type tModelDB = typeof(T_Model);  //imposto il tipo della mia classe

            try
            {
                foreach (var r in recordListSTD)
                {
                    var instance = (T_Model)Activator.CreateInstance(typeof(T_Model));
                    foreach (PropertyInfo prp in tModelDB.GetProperties())
                    {
                        //imposta il tipo della proprietà
                        var value = r.GetType().GetProperty(prp.Name).GetValue(r);
                        instance.GetType().GetProperty(prp.Name).SetValue(instance, value);
                    }

                    recordList.Add(instance);

                }

            }
            catch (Exception ex)
            {
                strErr += "Errore durante l'impostazione dei dati da importare di " + NameFileImport + ": " + ex.Message;
                return strErr;
            }
            #endregion

            #region cancella i dati dalla tabella
            // Runs only after all rows are built, so a mapping error cannot leave the table empty.
            try
            {
                ZEDB.Remove<T_Model>(false);
            }
            catch (Exception ex)
            {
                strErr += "Errore durante la cancellazione del contenuto della tabella " + NameFileImport + ": " + ex.Message;
                return strErr;
            }
            #endregion

            #region scrube in tabella
            // The table has already been emptied at this point. If the bulk insert fails, the
            // table stays empty or partly filled until the next successful import.
            var strErrImport = ZEDB.AddItems<T_Model>(recordList, false, false, false);
            if (strErrImport.Trim().Length > 0)
            {
                strErr += "Errore durante l'importazione massiva di " + NameFileImport + ": " + strErrImport;
                return strErr;
            }
            #endregion

            #region sposto il file xml dopo l'importazione
            try
            {
                // Copy, then delete, so the source file is kept if the copy fails. File.Copy
                // throws if a backup with the same name already exists, which leaves the source in
                // place.
                System.IO.File.Copy(pathXmlFile, pathXmlFileToBackup);
            }
            catch (Exception ex)
            {
                strErr += "Errore durante la copia di backup di " + NameFileImport + ": " + ex.Message;
                return strErr;
            }

            try
            {
                // Removing the source prevents the same file from being imported again on the next
                // run. If the delete fails, the data is already in the database but the file stays
                // and will be imported again.
                System.IO.File.Delete(pathXmlFile);
            }
            catch (Exception ex)
            {
                strErr += "Errore durante la copia di backup di " + NameFileImport + ": " + ex.Message;
                return strErr;
            }
            #endregion

            return strErr;
        }
        #endregion IMPORTA XML IN SQLITE
    }
}
