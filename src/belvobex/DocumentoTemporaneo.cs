using System;
using System.IO;
using Android.Content;
using Newtonsoft.Json;
using belvobex.Core;

namespace SOLLETIX
{
    /// <summary>
    /// The copy of the document being written (PublicData.Documento) kept on the device while it
    /// is open, so that a document left open when the app stopped can be taken up again (the
    /// menu opens it with "RESET"). The document screens save it after each change and delete it
    /// when the document is saved or abandoned.
    /// </summary>
    public static class DocumentoTemporaneo
    {
        static string FileDocumentoTemp
        {
            get { return Path.Combine(PublicData.FilePathTempFile ?? "", "DOCUMENTO_TEMP.json"); }
        }

        public static void SaveDocumentoTemp(Context context)
        {
            if (PublicData.Documento == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(FileDocumentoTemp));
            File.WriteAllText(FileDocumentoTemp, JsonConvert.SerializeObject(PublicData.Documento, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
        }

        public static void DeleteDocumentoTemp()
        {
            if (File.Exists(FileDocumentoTemp))
                File.Delete(FileDocumentoTemp);
        }

        public static bool DocumentoTempExist()
        {
            return File.Exists(FileDocumentoTemp);
        }
    }
}
