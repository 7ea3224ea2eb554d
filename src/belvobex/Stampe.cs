using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Java.Util;
using MeldaVia;
using ZE_Pdf;

namespace belvobex.Core
{
    /// <summary>
    /// Prints and mails. A saved document is printed and/or mailed as its module configuration
    /// (PublicData.List_ModuliConfig, by document code) says: GeneraDocumentoStampeMails asks
    /// through ac_ConfermaStampeMails when a confirmation is configured, GeneraFilesStampa and
    /// GeneraFilesEmail make the files from the module templates (PDF or TXT). A file ready to
    /// print (_FileStampaResult: file and copies) goes to the default Bluetooth printer (TXT) or
    /// to the PDF viewer (PDF) with StampaFileMetodo.
    /// </summary>
    public class Stampe
    {
        public enum TipoGenerazione { ALL, STAMPA, MAIL }

        /// <summary>
        /// A signed report queued to the document. Nothing reads its content yet.
        /// </summary>
        public class PUNTI_FIRMA_DOCUMENTIACCODATI
        {
        }

        // The files to print, each with its number of copies, and what kind they are.
        public static Dictionary<string, int> _FileStampaResult = new Dictionary<string, int>();
        public static List<PUNTI_FIRMA_DOCUMENTIACCODATI> _ListPuntiFirmaDocumentiAccodati = new List<PUNTI_FIRMA_DOCUMENTIACCODATI>();
        public static bool FlagMail;
        public static bool StampeGeneriche;
        public static TipoGenerazioneStampa TipoStampa = TipoGenerazioneStampa.PDF;
        public static BluetoothAdapter bluetoothAdapter;

        // The documents saved last (their XML files) and what they are.
        static List<string> _lDocumenti = new List<string>();
        static string _CodiceDocumento = "";

        // Serial port profile of the Bluetooth printers.
        static readonly UUID SPP = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        public Activity _activity;
        public ProgressDialog dialog;
        public bool GeneraCopiaStampaPerEmail;
        public bool AccodaReportFirmatoInDocumento;
        public bool SaltaStampaXE;

        /// <summary>
        /// A module name starting with "p_" is a custom module: the prefix is cut from the name.
        /// </summary>
        public static void GetNomeModulo(string Modulo, out bool personalizzato, out string NomeModulo)
        {
            NomeModulo = Modulo ?? "";
            personalizzato = NomeModulo.StartsWith("p_");
            if (personalizzato)
                NomeModulo = NomeModulo.Substring(2);
        }

        static STDT_ModuliConfig ModuloConfig(string CodiceDocumento)
        {
            return PublicData.List_ModuliConfig.FirstOrDefault(m => m.TIPODOCUMENTO == CodiceDocumento);
        }

        /// <summary>
        /// After a document is saved: its print and its mail, as its module configuration says,
        /// asking first when a confirmation is configured.
        /// </summary>
        public static void GeneraDocumentoStampeMails(Activity activity, List<string> lDocumenti, string TipoDocumento, string CodiceDocumento, string NumeroDocumento, DateTime DataDocumento, TipoGenerazione tipo, bool RichiediStampaXE, bool GestioneCessionario, bool AccodaStampaReport)
        {
            _lDocumenti = lDocumenti ?? new List<string>();
            _CodiceDocumento = CodiceDocumento;
            STDT_ModuliConfig modulo = ModuloConfig(CodiceDocumento);
            if (modulo == null || _lDocumenti.Count == 0)
                return;

            string chiamante = null;
            bool conferma = false;
            if (tipo != TipoGenerazione.MAIL && modulo.FlagStampa && !string.IsNullOrEmpty(modulo.ModuloStampa))
            {
                chiamante = RichiediStampaXE ? "STAMPA_XE" : "STAMPA";
                conferma = modulo.RichiestaConfermaStampa;
            }
            else if (tipo != TipoGenerazione.STAMPA && modulo.FlagMail && !string.IsNullOrEmpty(modulo.ModuloMail))
            {
                chiamante = "MAIL";
                conferma = modulo.RichiestaConfermaMail;
            }
            if (chiamante == null)
                return;

            Intent intent = new Intent(activity, typeof(ac_ConfermaStampeMails));
            intent.PutExtra("CHIAMANTE", chiamante);
            intent.PutExtra("CONFERMA", conferma ? "1" : "0");
            intent.PutExtra("RICHIEDISTAMPAXE", RichiediStampaXE ? "1" : "0");
            intent.PutExtra("ACCODAREPORTFIRMATOINDOCUMENTO", AccodaStampaReport ? "1" : "0");
            activity.StartActivity(intent);
        }

        /// <summary>
        /// Makes the print files of the documents saved last from the print module and prints
        /// them; then the mail, when the module asks for one.
        /// </summary>
        public void GeneraFilesStampa(bool chiudi)
        {
            STDT_ModuliConfig modulo = ModuloConfig(_CodiceDocumento);
            if (modulo != null)
            {
                _FileStampaResult = new Dictionary<string, int>();
                TipoStampa = modulo.TipoStampa;
                foreach (string documento in _lDocumenti)
                {
                    string file = GeneraFile(documento, modulo.ModuloStampa, modulo.TipoStampa, modulo.FormatNomeFileStampaEmail);
                    if (file != null)
                        _FileStampaResult[file] = Math.Max(modulo.NumeroCopie, 1);
                }
                bool esito;
                StampaFileMetodo(out esito, modulo.TipoStampa == TipoGenerazioneStampa.PDF);
            }
            VerificaGeneraMail();
            if (chiudi && _activity != null)
                _activity.Finish();
        }

        /// <summary>
        /// When the module of the documents saved last asks for a mail, it is prepared (asking
        /// first if so configured).
        /// </summary>
        public void VerificaGeneraMail()
        {
            STDT_ModuliConfig modulo = ModuloConfig(_CodiceDocumento);
            if (modulo == null || !modulo.FlagMail || string.IsNullOrEmpty(modulo.ModuloMail) || _activity == null)
                return;
            if (modulo.RichiestaConfermaMail)
            {
                Intent intent = new Intent(_activity, typeof(ac_ConfermaStampeMails));
                intent.PutExtra("CHIAMANTE", "MAIL");
                intent.PutExtra("CONFERMA", "1");
                _activity.StartActivity(intent);
            }
            else
            {
                GeneraFilesEmail(false);
            }
        }

        /// <summary>
        /// Makes the mail files of the documents saved last from the mail module and hands them
        /// to the mail app, with the module's subject and text.
        /// </summary>
        public void GeneraFilesEmail(bool chiudi)
        {
            STDT_ModuliConfig modulo = ModuloConfig(_CodiceDocumento);
            if (modulo != null && _activity != null)
            {
                List<string> allegati = _lDocumenti.Select(d => GeneraFile(d, modulo.ModuloMail, modulo.TipoMail, modulo.FormatNomeFileStampaEmail)).Where(f => f != null).ToList();
                Intent email = new Intent(allegati.Count > 1 ? Intent.ActionSendMultiple : Intent.ActionSend);
                email.SetType("message/rfc822");
                email.PutExtra(Intent.ExtraSubject, modulo.oggetto_mail ?? "");
                email.PutExtra(Intent.ExtraText, modulo.corpo_mail ?? "");
                foreach (string allegato in allegati)
                    email.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(allegato)));
                _activity.StartActivity(email);
            }
            if (chiudi && _activity != null)
                _activity.Finish();
        }

        /// <summary>
        /// The print of one document (its XML file) from a module template, or null when the
        /// template is missing or the generation fails.
        /// </summary>
        static string GeneraFile(string FileXMLDocumento, string Modulo, TipoGenerazioneStampa tipo, string FormatNomeFile)
        {
            bool personalizzato;
            string nome;
            GetNomeModulo(Modulo, out personalizzato, out nome);
            string cartellaModuli = PublicData.getPathStampeModuli(personalizzato ? PublicData.getPathStampePersonalizzate() : PublicData.getPathStampe());
            int NumeroDecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, "");
            int NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, "");
            int NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, "");
            string risultato = Path.Combine(PublicData.getPathStampeResult(), Path.GetFileNameWithoutExtension(FileXMLDocumento));
            string errore;

            if (tipo == TipoGenerazioneStampa.TXT)
            {
                string modello = cartellaModuli + nome + ".txt";
                if (!File.Exists(modello))
                    return null;
                risultato += ".txt";
                errore = Pdf.GeneraDocumentoTXT(FileXMLDocumento, modello, ref risultato, FormatNomeFile ?? "", NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi,
                    PublicData.getShiftCaratteriStampanteDefaultBluetooth(), PublicData.getRigheVuoteTestaStampanteDefaultBluetooth(), PublicData.getRigheVuotePiedeStampanteDefaultBluetooth(),
                    false, false, new List<string>(), false, false, false, false, false, false, false);
            }
            else
            {
                string modello = cartellaModuli + nome + ".pdf";
                if (!File.Exists(modello))
                    return null;
                risultato += ".pdf";
                bool firma;
                List<Pdf.PUNTI_IMMAGINI> puntiFirma, puntiNominativo;
                int pagine;
                errore = Pdf.GeneraDocumentoPDF(FileXMLDocumento, modello, ref risultato, FormatNomeFile ?? "", PublicData.getPathStampeResultTmp(PublicData.getPathStampeResult()), "", "",
                    NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, false, false, new List<string>(), false, 0, 0, 0, 0, false, false, false, false, false, false,
                    out firma, out puntiFirma, out puntiNominativo, out pagine);
            }
            return string.IsNullOrEmpty(errore) && File.Exists(risultato) ? risultato : null;
        }

        /// <summary>
        /// Prints the files of _FileStampaResult, each as many times as its copies: a PDF opens in
        /// the PDF viewer, a text goes to the default Bluetooth printer with the blank lines at
        /// head and foot and the pause between copies of its settings. esito is false when a text
        /// could not be sent.
        /// </summary>
        public void StampaFileMetodo(out bool esito, bool pdf)
        {
            esito = true;
            foreach (KeyValuePair<string, int> file in _FileStampaResult.ToList())
            {
                if (pdf || file.Key.ToLower().EndsWith(".pdf"))
                {
                    if (_activity != null)
                    {
                        Intent visualizza = new Intent(Intent.ActionView);
                        visualizza.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(file.Key)), "application/pdf");
                        _activity.StartActivity(visualizza);
                    }
                }
                else if (!StampaBluetooth(file.Key, Math.Max(file.Value, 1)))
                {
                    esito = false;
                }
            }
            if (dialog != null)
                dialog.Dismiss();
        }

        /// <summary>
        /// Prints the files of _FileStampaResult as TipoStampa says.
        /// </summary>
        public void StampaFile(bool pdf)
        {
            bool esito;
            StampaFileMetodo(out esito, pdf || TipoStampa == TipoGenerazioneStampa.PDF);
        }

        static bool StampaBluetooth(string file, int copie)
        {
            if (PublicData.List_StampanteDefault.Count == 0)
                return false;
            BluetoothAdapter adapter = bluetoothAdapter ?? BluetoothAdapter.DefaultAdapter;
            if (adapter == null)
                return false;
            try
            {
                BluetoothDevice stampante = adapter.GetRemoteDevice(PublicData.List_StampanteDefault[0].ADDRESS);
                using (BluetoothSocket socket = stampante.CreateRfcommSocketToServiceRecord(SPP))
                {
                    socket.Connect();
                    byte[] testo = File.ReadAllBytes(file);
                    byte[] testa = System.Text.Encoding.ASCII.GetBytes(new string('\n', PublicData.getRigheVuoteTestaStampanteDefaultBluetooth()));
                    byte[] piede = System.Text.Encoding.ASCII.GetBytes(new string('\n', PublicData.getRigheVuotePiedeStampanteDefaultBluetooth()));
                    for (int i = 0; i < copie; i++)
                    {
                        if (i > 0)
                            Thread.Sleep(PublicData.List_StampanteDefault[0].PausaCopia * 1000);
                        socket.OutputStream.Write(testa, 0, testa.Length);
                        socket.OutputStream.Write(testo, 0, testo.Length);
                        socket.OutputStream.Write(piede, 0, piede.Length);
                    }
                    socket.OutputStream.Flush();
                    socket.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
