// Stand-in for the maker's cloud web service (ZI_Cross, a SOAP proxy in the original app).
// It does the work on this machine: each document sent is stored as an XML file in a folder,
// ZI_CROSS_DIR if that environment variable is set, else "zi_cross" in the temp folder, under
// the company code. The unlock-password request is refused.
using System;
using System.IO;
using System.Net;
using System.Xml;

namespace belvobex.ServizioZIWeb
{
    public class ZI_Cross
    {
        public string Url { get; set; }
        public int Timeout { get; set; }

        public static string Cartella
        {
            get
            {
                string cartella = Environment.GetEnvironmentVariable("ZI_CROSS_DIR");
                return string.IsNullOrEmpty(cartella) ? Path.Combine(Path.GetTempPath(), "zi_cross") : cartella;
            }
        }

        /// <summary>Stores the document; an empty answer means it was received.</summary>
        public string InserisciDocumento(XmlDocument documento, string codiceDitta, string provenienza, string identificativo)
        {
            if (codiceDitta == null || codiceDitta.Trim().Length == 0)
                return "Codice ditta mancante";
            string cartella = Path.Combine(Cartella, codiceDitta.Trim());
            Directory.CreateDirectory(cartella);
            string nome = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + provenienza + "_" + identificativo + ".xml";
            foreach (char c in Path.GetInvalidFileNameChars())
                nome = nome.Replace(c, '_');
            documento.Save(Path.Combine(cartella, nome));
            return "";
        }

        public string GetPwdSblocco(string codiceDitta, string provenienza, DateTime data, string agente, string funzione, bool automatica)
        {
            throw new WebException("Servizio cloud: richiesta della password di sblocco rifiutata", WebExceptionStatus.ConnectFailure);
        }
    }
}
