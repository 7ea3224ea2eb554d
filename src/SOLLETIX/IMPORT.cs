using System;
using System.Collections.Generic;
using System.IO;
using PELLEDEX;

namespace SOLLETIX
{
    /// <summary>
    /// Imports one XML file, whose rows have the same shape as the table's model, into its table.
    /// </summary>
    class IMPORT
    {
        /// <summary>
        /// Reads NomeFile.XML from PathFile (a list of T under the root ArrayOfT), replaces the rows
        /// of T's table with it, then moves the file to PathBackup as NomeBackup.
        /// </summary>
        /// <returns>the errors, one a line; an empty string when all went well</returns>
        public string ImportFile<T>(string NomeFile, string PathFile, string PathBackup, string NomeBackup) where T : class, new()
        {
            string strErr = "";
            string pathXmlFile = Path.Combine(PathFile, NomeFile + ".XML");

            List<T> recordList;
            try
            {
                recordList = pathXmlFile.Deserialize<List<T>>();
            }
            catch (Exception ex)
            {
                // The table is left as it is when the file cannot be read.
                strErr += "Errore durante la deserializzazione del file " + NomeFile + ": " + ex.Message + "\r\n";
                return strErr;
            }

            ZEDatabase ZEDB = new ZEDatabase();
            try
            {
                ZEDB.Remove<T>(false);
            }
            catch (Exception ex)
            {
                strErr += "Errore durante la cancellazione del contenuto della tabella " + NomeFile + ": " + ex.Message + "\r\n";
                return strErr;
            }

            // Rows that fail are skipped and reported; the others are kept.
            var strErrImport = ZEDB.AddItems<T>(recordList, false, false, false);
            ZEDB.context.Close();
            if (strErrImport.Trim().Length > 0)
            {
                strErr += "Errore durante l'importazione di " + NomeFile + ":\r\n" + strErrImport;
                return strErr;
            }

            try
            {
                File.Copy(pathXmlFile, Path.Combine(PathBackup, NomeBackup));
                File.Delete(pathXmlFile);
            }
            catch (Exception ex)
            {
                strErr += "Errore durante la copia di backup di " + NomeFile + ": " + ex.Message + "\r\n";
            }
            return strErr;
        }
    }
}
