// Stand-in for the maker's licence web service (ServizioKeyLc, a SOAP proxy in the original app).
// It always refuses: calls that carry an error message answer with it and an empty result, a
// device lookup finds no licence, and the remaining calls fail as a refused request. Nothing here
// grants a licence, a demo period or a date.
using System;
using System.Net;

namespace belvobex.ServizioKey
{
    public class ServizioKeyLc
    {
        public const string Rifiuto = "Servizio licenze: richiesta rifiutata, nessuna licenza per questo dispositivo";

        public string Url { get; set; }
        public int Timeout { get; set; }

        private static WebException Rifiutata()
        {
            return new WebException(Rifiuto, WebExceptionStatus.ConnectFailure);
        }

        public string[] KeyVersNote(string codiceApplicativo, string licenza, string uniqueId, string versione, string datiDitteUtenti, out string descrErrore)
        {
            descrErrore = Rifiuto;
            return new string[0];
        }

        public string FindLicenzaFromUniqueId(string codiceApplicativo, string uniqueId)
        {
            return "";
        }

        public void UpdateImeiForAndroid(string codiceApplicativo, string licenza, string uniqueId, string versione)
        {
            throw Rifiutata();
        }

        public string getSystemDate()
        {
            throw Rifiutata();
        }

        public string getVersioneApp(string codiceApplicativo, string idDispositivo, out string messaggioErrore)
        {
            throw Rifiutata();
        }

        public STDT_Stampe[] getFileStampe(string codiceApplicativo, string idDispositivo, out string messaggioErrore)
        {
            messaggioErrore = Rifiuto;
            return new STDT_Stampe[0];
        }

        public STDT_Stampanti[] getStampanti(out string messaggioErrore)
        {
            messaggioErrore = Rifiuto;
            return new STDT_Stampanti[0];
        }

        public void getExistKeyCliente(string codiceApplicativo, string idDispositivo, string licenza, string codiceDitta, out bool esisteCliente, out bool esisteClienteSmtpEmail, out string messaggioErrore)
        {
            esisteCliente = false;
            esisteClienteSmtpEmail = false;
            messaggioErrore = Rifiuto;
        }

        public string getConfigurazioniCentralizzate(string codiceApplicativo, string idDispositivo, string licenza, string codiceDitta, string utente, out string errori)
        {
            errori = Rifiuto;
            return "";
        }
    }

    /// <summary>A print template as the licence service lists it.</summary>
    public class STDT_Stampe
    {
        public string CODICE { get; set; }
        public string DESCRIZIONE { get; set; }
        public string VERSIONE { get; set; }
        public string RAGGRUPPAMENTO { get; set; }
        public string ARCHIVIO { get; set; }
        public string PARAMETRI { get; set; }
        public string TIPO { get; set; }
        public string EST { get; set; }
        public string LOGO_INGOMBRO { get; set; }
        public string FOOTER_INGOMBRO { get; set; }
    }

    /// <summary>A printer model as the licence service lists it.</summary>
    public class STDT_Stampanti
    {
        public string CODICE { get; set; }
        public string descrizione { get; set; }
        public string init_code { get; set; }
        public string final_code { get; set; }
    }
}
