using System.IO;

namespace SOLLETIX
{
    /// <summary>
    /// Names and folders the whole app shares. Every folder hangs off the app's folder on the
    /// device's external storage, the same root PublicData.SetPathXMLBase gives FilePathXML; the
    /// company folders are those of the company logged on, NomeDittaLogon.
    /// </summary>
    public static class ApplicationStatic
    {
        /// <summary>
        /// File name of the SQLite database, the same in every company folder.
        /// </summary>
        public const string NomeDataBase = "ZEDatabase.db3";

        /// <summary>
        /// The demo company: its name is also its folder name under DATI/4DITTA (PublicData.DITTA_DEMO).
        /// </summary>
        public const string NomeDittaDemo = "ZE_DEMO";
        public static string PathDittaDemo { get { return NomeDittaDemo; } }

        public static string NomeDittaLogon { get; set; }
        public static string FilePathApplicationInfo { get; set; }
        public static Android.Content.Res.Orientation Orientazione { get; set; }
        public static Android.Views.SurfaceOrientation OrientazioneRotazione { get; set; }

        /// <summary>
        /// The app's folder on external storage (the name Compress.cs also writes), ending with "/".
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                string path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                if (!path.EndsWith("/"))
                    path += "/";
                return path + "ZippyEvo/";
            }
        }

        /// <summary>
        /// The document counter file that PublicData.GetIdDocumento reads.
        /// </summary>
        public static string SystemDocPathFile { get { return ApplicationPath + "systemDoc"; } }
        public static string PathComuni { get { return Cartella(ApplicationPath + "DATI/COMUNI/"); } }
        public static string PathRuoliBackup { get { return Cartella(ApplicationPath + "DATI/4RUOLO/BACKUP/"); } }
        public static string PathBackupTrasferimentoFunzioniDisabilitate { get { return Cartella(ApplicationPath + "BACKUP/FUNZIONIDISABILITATE/"); } }

        /// <summary>
        /// The folder that holds one folder per company.
        /// </summary>
        public static string PathDitte { get { return ApplicationPath + "DATI/4DITTA/"; } }
        public static string PathDitta { get { return PathDitte + NomeDittaLogon + "/"; } }

        public static string PathDocumenti { get { return Cartella(PathDitta + "DOCUMENTI/"); } }
        public static string PathDocumentiInviati { get { return Cartella(PathDitta + "DOCUMENTI/INVIATI/"); } }
        public static string PathDocumentiEliminati { get { return Cartella(PathDitta + "DOCUMENTI/CANCELLATI/"); } }
        public static string PathDocumentiInModifica { get { return Cartella(PathDitta + "DOCUMENTI/INMODIFICA/"); } }
        public static string PathImmagini { get { return Cartella(PathDitta + "IMMAGINI/"); } }
        public static string PathFileImport { get { return Cartella(PathDitta + "IMPORT/"); } }
        public static string PathFileImportBackup { get { return Cartella(PathDitta + "IMPORT/BACKUP/"); } }

        /// <summary>
        /// Where ImportXMLToDataBase moves the XML files it has imported and writes its log.
        /// </summary>
        public static string PathBackupXml { get { return Cartella(PathDitta + "BACKUPXML/"); } }

        /// <summary>
        /// Folders are created the first time they are asked for, as PublicData's getPath* do.
        /// </summary>
        private static string Cartella(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
