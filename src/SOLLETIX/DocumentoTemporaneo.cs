using System.IO;
using System.Xml.Serialization;
using Android.Content;
using MeldaVia;

namespace SOLLETIX
{
    /// <summary>
    /// The document being written (PublicData.Documento) kept in a file of the logged-on company
    /// while it is open, so that after the app is stopped Memory can tell a document is pending
    /// and send the agent back to it, the main screen reading it back into PublicData.Documento.
    /// </summary>
    public static class DocumentoTemporaneo
    {
        private static string FileDocumentoTemp
        {
            get { return ApplicationStatic.PathDocumentiInModifica + "DOCUMENTO_TEMP.XML"; }
        }

        public static void SaveDocumentoTemp(Context context)
        {
            if (belvobex.Core.PublicData.Documento == null)
                return;
            XmlSerializer writer = new XmlSerializer(typeof(STDT_Doctes));
            using (StreamWriter file = new StreamWriter(FileDocumentoTemp, false))
            {
                writer.Serialize(file, belvobex.Core.PublicData.Documento);
            }
        }

        public static void LoadDocumentoTemp()
        {
            Func_Serializer.StructFromXML(ref belvobex.Core.PublicData.Documento, FileDocumentoTemp);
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
