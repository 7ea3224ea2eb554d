using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using MeldaVia;
using SOLLETIX;

namespace belvobex.Core
{
    /// <summary>
    /// Prints and mails what the app generates. After a document is saved,
    /// GeneraDocumentoStampeMails looks up its type (DOCANA): when printing or mailing is on, it
    /// opens ac_ConfermaStampeMails, which asks and then has the files made here from the module of
    /// the type (ZE_Pdf) and printed or mailed. Reports and other screens hand their ready files
    /// to StampaFile/StampaFileMetodo through _FileStampaResult (file, copies).
    /// A PDF is handed to the device's viewer; a TXT goes to the default Bluetooth printer.
    /// </summary>
    public class Stampe
    {
        public enum TipoGenerazione
        {
            ALL,
            STAMPA,
            MAIL
        }

        /// <summary>Signature points of documents queued for a signed print.</summary>
        public class PUNTI_FIRMA_DOCUMENTIACCODATI
        {
        }

        public static Dictionary<string, int> _FileStampaResult = new Dictionary<string, int>();
        public static List<PUNTI_FIRMA_DOCUMENTIACCODATI> _ListPuntiFirmaDocumentiAccodati = new List<PUNTI_FIRMA_DOCUMENTIACCODATI>();
        public static bool FlagMail;
        public static bool StampeGeneriche;
        public static BluetoothAdapter bluetoothAdapter;
        public static TipoGenerazioneStampa TipoStampa;

        // The documents just saved, kept for ac_ConfermaStampeMails.
        private static List<string> _Documenti = new List<string>();
        private static string _CodiceDocumento = "";
        private static TipoGenerazione _TipoGenerazione = TipoGenerazione.ALL;

        public Activity _activity;
        public ProgressDialog dialog;
        public bool AccodaReportFirmatoInDocumento;
        public bool GeneraCopiaStampaPerEmail;
        public bool SaltaStampaXE = true;

        /// <summary>
        /// A module name as the settings store it: "p_CODICE" is the customised module CODICE,
        /// anything else the standard module of that code.
        /// </summary>
        public static void GetNomeModulo(string Modulo, out bool personalizzato, out string NomeModulo)
        {
            personalizzato = Modulo.StartsWith("p_");
            NomeModulo = personalizzato ? Modulo.Substring(2) : Modulo;
        }

        public static void GeneraDocumentoStampeMails(Activity activity, List<string> lDocumenti, string TipoDocumento, string CodiceDocumento, string NumeroDocumento, DateTime DataDocumento, TipoGenerazione tipoGenerazione, bool RichiediStampaXE, bool GestioneCessionario, bool AccodaReportFirmatoInDocumento)
        {
            _Documenti = lDocumenti ?? new List<string>();
            _CodiceDocumento = CodiceDocumento;
            _TipoGenerazione = tipoGenerazione;
            StampeGeneriche = false;

            STDT_Docana docana = Docana();
            if (docana == null || _Documenti.Count == 0)
                return;

            Intent conferma = new Intent(activity, typeof(ac_ConfermaStampeMails));
            conferma.PutExtra("ACCODAREPORTFIRMATOINDOCUMENTO", AccodaReportFirmatoInDocumento ? "1" : "0");
            conferma.PutExtra("GENERACOPIASTAMPAPEREMAIL", "0");
            conferma.PutExtra("RICHIEDISTAMPAXE", RichiediStampaXE ? "1" : "0");
            if (docana.FlagStampa && tipoGenerazione != TipoGenerazione.MAIL)
            {
                conferma.PutExtra("CHIAMANTE", ac_ConfermaStampeMails.CHIAMANTE.STAMPA.ToString());
                conferma.PutExtra("CONFERMA", docana.RichiestaConfermaStampa ? "1" : "0");
                activity.StartActivity(conferma);
            }
            else if (docana.FlagMail && tipoGenerazione != TipoGenerazione.STAMPA)
            {
                conferma.PutExtra("CHIAMANTE", ac_ConfermaStampeMails.CHIAMANTE.MAIL.ToString());
                conferma.PutExtra("CONFERMA", docana.RichiestaConfermaMail ? "1" : "0");
                activity.StartActivity(conferma);
            }
        }

        private static STDT_Docana Docana()
        {
            return PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == _CodiceDocumento);
        }

        /// <summary>
        /// Makes the print files of the saved documents with the print module of their type and
        /// prints them; then, when ProseguiConMail is set, goes on to the mail.
        /// </summary>
        public void GeneraFilesStampa(bool ProseguiConMail)
        {
            STDT_Docana docana = Docana();
            dialog = ProgressDialog.Show(_activity, "", "Stampa documento in corso...", true);
            ThreadPool.QueueUserWorkItem(o =>
            {
                string errore = "";
                bool pdf = docana.TipoStampa == TipoGenerazioneStampa.PDF;
                try
                {
                    _FileStampaResult = GeneraFiles(docana.ModuloStampa, pdf, Math.Max(1, docana.NumeroCopie));
                    FlagMail = false;
                    TipoStampa = docana.TipoStampa;
                    bool esito;
                    StampaFileMetodo(out esito, pdf);
                }
                catch (Exception ex)
                {
                    errore = ex.Message;
                }
                _activity.RunOnUiThread(() =>
                {
                    dialog.Dismiss();
                    if (errore.Length > 0)
                    {
                        AlertMessage.ShowDialog("Errore durante la stampa del documento:\r\n" + errore, _activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore, Fine, Fine);
                        return;
                    }
                    if (ProseguiConMail)
                        VerificaGeneraMail();
                    else
                        _activity.Finish();
                });
            });
        }

        /// <summary>
        /// Goes on to the mail when the document type sends one, else closes the screen.
        /// </summary>
        public void VerificaGeneraMail()
        {
            STDT_Docana docana = Docana();
            if (docana == null || !docana.FlagMail || _TipoGenerazione == TipoGenerazione.STAMPA)
            {
                _activity.Finish();
                return;
            }
            Intent conferma = new Intent(_activity, typeof(ac_ConfermaStampeMails));
            conferma.PutExtra("CHIAMANTE", ac_ConfermaStampeMails.CHIAMANTE.MAIL.ToString());
            conferma.PutExtra("CONFERMA", docana.RichiestaConfermaMail ? "1" : "0");
            conferma.PutExtra("ACCODAREPORTFIRMATOINDOCUMENTO", AccodaReportFirmatoInDocumento ? "1" : "0");
            conferma.PutExtra("GENERACOPIASTAMPAPEREMAIL", GeneraCopiaStampaPerEmail ? "1" : "0");
            _activity.StartActivity(conferma);
            _activity.Finish();
        }

        /// <summary>
        /// Makes the mail files of the saved documents with the mail module of their type and opens
        /// the mail with them attached; ChiudiAlTermine closes the screen afterwards.
        /// </summary>
        public void GeneraFilesEmail(bool ChiudiAlTermine)
        {
            STDT_Docana docana = Docana();
            try
            {
                Dictionary<string, int> files = GeneraFiles(docana.ModuloMail, docana.TipoMail == TipoGenerazioneStampa.PDF, 1);
                FlagMail = true;
                string destinatari = "";
                if (docana.MandaMailAnagrafica)
                {
                    // The client is the saved document's: the save has already cleared PublicData.Documento.
                    STDT_Doctes salvato = new STDT_Doctes();
                    Func_Serializer.StructFromXML(ref salvato, _Documenti[0]);
                    PELLEDEX.Models.ANAGRAFE anagrafica = new RENRIRIA.BL.Managers.AnagrafeManager().GetAnagrafica(salvato.CodiceCliente);
                    if (anagrafica != null)
                        destinatari = anagrafica.Email ?? "";
                }
                bool gmail = Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(_activity));
                PublicData.SendMail(_activity, destinatari, files.Keys.ToList(), _CodiceDocumento + DateTime.Now.ToString("yyyyMMddHHmmss"), docana.oggetto_mail ?? "", docana.corpo_mail ?? "", gmail);
                if (ChiudiAlTermine)
                    _activity.Finish();
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante la generazione della mail del documento:\r\n" + ex.Message, _activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore, Fine, Fine);
            }
        }

        private void Fine(object s, DialogClickEventArgs e)
        {
            _activity.Finish();
        }

        /// <summary>
        /// One file per saved document, made from the module (customised or standard) in the
        /// result folder; the value is the number of copies.
        /// </summary>
        private Dictionary<string, int> GeneraFiles(string Modulo, bool pdf, int copie)
        {
            if (Modulo == null || Modulo.Trim().Length == 0)
                throw new Exception("Nessun modulo di stampa impostato per il documento " + _CodiceDocumento);
            bool personalizzato;
            string nomeModulo;
            GetNomeModulo(Modulo, out personalizzato, out nomeModulo);
            string pathModuli = PublicData.getPathStampeModuli(personalizzato ? PublicData.getPathStampePersonalizzate() : PublicData.getPathStampe());
            string template = pathModuli + nomeModulo + "Master." + (pdf ? "pdf" : "TXT");
            if (!File.Exists(template))
                throw new Exception("Il file del modulo " + template + " non è presente.\r\nRiscaricare le stampe personalizzate o le stampe di default.");

            string fileConfig = PublicData.getFileXmlConfigUtente(_activity);
            int NumeroDecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, fileConfig);
            int NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, fileConfig);
            int NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, fileConfig);
            bool nonValorizza0 = Configurazioni.getStampaNonValorizzaRigaQtaPrezzo0(ref PublicData.List_Config, fileConfig);
            string formatNomeFile = Docana().FormatNomeFileStampaEmail ?? "";
            string pathResult = PublicData.getPathStampeResult();
            STDT_StampanteDefault stampante = PublicData.List_StampanteDefault.FirstOrDefault();

            Dictionary<string, int> files = new Dictionary<string, int>();
            foreach (string documento in _Documenti)
            {
                string ret;
                string file = Path.Combine(pathResult, Path.GetFileNameWithoutExtension(documento) + (pdf ? ".pdf" : ".txt"));
                if (pdf)
                {
                    bool firma;
                    List<ZE_Pdf.Pdf.PUNTI_IMMAGINI> puntiFirma, puntiNominativo;
                    int pagine;
                    ret = ZE_Pdf.Pdf.GeneraDocumentoPDF(documento, template, ref file, formatNomeFile, PublicData.getPathStampeResultTmp(pathResult), PublicData.getLogo(), "",
                        NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, false, false, new List<string>(), nonValorizza0, 0, 0, 0, 0,
                        false, false, false, false, false, false, out firma, out puntiFirma, out puntiNominativo, out pagine);
                }
                else
                {
                    ret = ZE_Pdf.Pdf.GeneraDocumentoTXT(documento, template, ref file, formatNomeFile, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi,
                        stampante != null ? stampante.ShiftChar : 0, stampante != null ? stampante.RigheVuoteTesta : 0, stampante != null ? stampante.RigheVuotePiede : 0,
                        false, false, new List<string>(), nonValorizza0, false, false, false, false, false, false);
                }
                if (ret.Trim().Length > 0)
                    throw new Exception(ret);
                files[file] = copie;
            }
            return files;
        }

        /// <summary>
        /// Prints _FileStampaResult in the background, closing the progress dialog at the end.
        /// </summary>
        public void StampaFile(bool pdf)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                string errore = "";
                try
                {
                    bool esito;
                    StampaFileMetodo(out esito, pdf);
                }
                catch (Exception ex)
                {
                    errore = ex.Message;
                }
                _activity.RunOnUiThread(() =>
                {
                    if (dialog != null)
                        dialog.Dismiss();
                    if (errore.Length > 0)
                        AlertMessage.ShowDialog("Errore durante la stampa:\r\n" + errore, _activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
                });
            });
        }

        /// <summary>
        /// Prints every file of _FileStampaResult: a PDF is opened in the device's viewer (which
        /// prints it), a TXT is sent as many times as its copies to the default Bluetooth printer.
        /// esito is true when everything was handed over.
        /// </summary>
        public void StampaFileMetodo(out bool esito, bool pdf)
        {
            esito = false;
            foreach (KeyValuePair<string, int> file in _FileStampaResult)
            {
                if (pdf)
                {
                    Java.IO.File filePdf = new Java.IO.File(file.Key);
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(Android.Net.Uri.FromFile(filePdf), "application/pdf");
                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                    _activity.StartActivity(intent);
                }
                else
                {
                    StampaBluetooth(File.ReadAllBytes(file.Key), Math.Max(1, file.Value));
                }
            }
            esito = true;
        }

        private static readonly Java.Util.UUID SPP = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        private static void StampaBluetooth(byte[] dati, int copie)
        {
            STDT_StampanteDefault stampante = PublicData.List_StampanteDefault.FirstOrDefault();
            if (stampante == null || stampante.ADDRESS == null || stampante.ADDRESS.Trim().Length == 0)
                throw new Exception("Nessuna stampante Bluetooth predefinita impostata.");
            BluetoothAdapter adapter = bluetoothAdapter ?? BluetoothAdapter.DefaultAdapter;
            if (adapter == null)
                throw new Exception("Bluetooth non disponibile sul dispositivo.");
            BluetoothDevice device = adapter.GetRemoteDevice(stampante.ADDRESS);
            BluetoothSocket socket = device.CreateRfcommSocketToServiceRecord(SPP);
            try
            {
                socket.Connect();
                for (int i = 0; i < copie; i++)
                {
                    socket.OutputStream.Write(dati, 0, dati.Length);
                    if (stampante.PausaCopia > 0 && i < copie - 1)
                        Thread.Sleep(stampante.PausaCopia);
                }
                socket.OutputStream.Flush();
            }
            finally
            {
                socket.Close();
            }
        }
    }
}
