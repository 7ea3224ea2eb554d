using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using MeldaVia;
using ZE_Pdf;

namespace belvobex.Core
{
    /// <summary>
    /// Prints and mails. A saved document is printed or mailed with the print module its document
    /// code names (STDT_Docana: a PDF form or a TXT template, "p_" before the name for the
    /// company's own module), and every generated file is sent on: a TXT file to the default
    /// Bluetooth printer, a PDF file to the PDF viewer, each as many times as its copies.
    /// </summary>
    public class Stampe
    {
        public enum TipoGenerazione { ALL, STAMPA, MAIL }

        public class PUNTI_FIRMA_DOCUMENTIACCODATI { }

        /// <summary>Files to send to the printer, each with its number of copies.</summary>
        public static Dictionary<string, int> _FileStampaResult = new Dictionary<string, int>();
        public static List<PUNTI_FIRMA_DOCUMENTIACCODATI> _ListPuntiFirmaDocumentiAccodati = new List<PUNTI_FIRMA_DOCUMENTIACCODATI>();
        /// <summary>True while the files in _FileStampaResult are a mail's attachments rather than prints.</summary>
        public static bool FlagMail;
        /// <summary>True for report prints, false for the prints of a saved document.</summary>
        public static bool StampeGeneriche;
        public static TipoGenerazioneStampa TipoStampa;
        public static BluetoothAdapter bluetoothAdapter;

        // The saved document whose prints and mails are made: its XML files and its code.
        static List<string> _Documenti = new List<string>();
        static string _CodiceDocumento = "";
        static bool _GestioneCessionario;

        public Activity _activity;
        public ProgressDialog dialog;
        public bool GeneraCopiaStampaPerEmail;
        public bool AccodaReportFirmatoInDocumento;
        public bool SaltaStampaXE;

        /// <summary>
        /// "p_NAME" is the company's own module NAME, any other string a standard module.
        /// </summary>
        public static void GetNomeModulo(string Modulo, out bool personalizzato, out string nomeModulo)
        {
            personalizzato = Modulo != null && Modulo.StartsWith("p_");
            nomeModulo = personalizzato ? Modulo.Substring(2) : (Modulo ?? "");
        }

        /// <summary>
        /// After a document is saved: asks for (or starts) its print, then its mail, as its document
        /// code is set up. Nothing happens for a code with neither.
        /// </summary>
        public static void GeneraDocumentoStampeMails(Activity activity, List<string> lDocumenti, string TipoDocumento, string CodiceDocumento, string NumeroDocumento, DateTime DataDocumento, TipoGenerazione tipo, bool RichiediStampaXE, bool GestioneCessionario, bool AccodaStampaReport)
        {
            _Documenti = lDocumenti ?? new List<string>();
            _CodiceDocumento = CodiceDocumento;
            _GestioneCessionario = GestioneCessionario;
            STDT_Docana docana = PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == CodiceDocumento);
            if (docana == null)
                return;
            string chiamante = null;
            bool conferma = false;
            if (tipo != TipoGenerazione.MAIL && docana.FlagStampa)
            {
                chiamante = "STAMPA";
                conferma = docana.RichiestaConfermaStampa;
            }
            else if (tipo != TipoGenerazione.STAMPA && docana.FlagMail)
            {
                chiamante = "MAIL";
                conferma = docana.RichiestaConfermaMail;
            }
            if (chiamante != null)
                AvviaConferma(activity, chiamante, conferma, RichiediStampaXE, AccodaStampaReport);
        }

        static void AvviaConferma(Activity activity, string chiamante, bool conferma, bool RichiediStampaXE, bool AccodaReport)
        {
            Intent intent = new Intent(activity, typeof(ac_ConfermaStampeMails));
            intent.PutExtra("CHIAMANTE", chiamante);
            intent.PutExtra("CONFERMA", conferma ? "1" : "0");
            intent.PutExtra("RICHIEDISTAMPAXE", RichiediStampaXE ? "1" : "0");
            intent.PutExtra("ACCODAREPORTFIRMATOINDOCUMENTO", AccodaReport ? "1" : "0");
            activity.StartActivity(intent);
        }

        /// <summary>
        /// Makes the prints of the saved document with its print module and sends them to the
        /// printer; then goes on to the mail.
        /// </summary>
        public void GeneraFilesStampa(bool EseguiStampa)
        {
            STDT_Docana docana = PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == _CodiceDocumento);
            try
            {
                if (docana != null)
                {
                    int copie = _GestioneCessionario ? docana.NumeroCopieContoCessione : docana.NumeroCopie;
                    _FileStampaResult = new Dictionary<string, int>();
                    foreach (string file in GeneraFiles(docana.ModuloStampa, docana.TipoStampa, docana.FormatNomeFileStampaEmail))
                        _FileStampaResult[file] = Math.Max(copie, 1);
                    FlagMail = false;
                    StampeGeneriche = false;
                    TipoStampa = docana.TipoStampa;
                    if (EseguiStampa)
                    {
                        bool esito;
                        StampaFileMetodo(out esito, docana.TipoStampa == TipoGenerazioneStampa.PDF);
                    }
                }
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante la stampa del documento:\r\n" + ex.Message, _activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
                return;
            }
            VerificaGeneraMail();
        }

        /// <summary>
        /// Goes on to the mail of the saved document when its code asks for one.
        /// </summary>
        public void VerificaGeneraMail()
        {
            STDT_Docana docana = PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == _CodiceDocumento);
            if (docana != null && docana.FlagMail)
                AvviaConferma(_activity, "MAIL", docana.RichiestaConfermaMail, false, AccodaReportFirmatoInDocumento);
        }

        /// <summary>
        /// Makes the document's mail attachments with its mail module (or reuses the print when
        /// GeneraCopiaStampaPerEmail) and hands them to the mail app, to the company and/or the
        /// customer as the document code says.
        /// </summary>
        public void GeneraFilesEmail(bool EseguiInvio)
        {
            STDT_Docana docana = PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == _CodiceDocumento);
            if (docana == null)
                return;
            try
            {
                List<string> allegati = GeneraCopiaStampaPerEmail && _FileStampaResult.Count > 0 ? _FileStampaResult.Keys.ToList()
                                        : GeneraFiles(docana.ModuloMail, docana.TipoMail, docana.FormatNomeFileStampaEmail);
                List<string> destinatari = new List<string>();
                if (docana.MandaMailAzienda)
                    destinatari.Add(Configurazioni.getEMailDitta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(_activity)));
                if (docana.MandaMailAnagrafica && PublicData.Documento != null && PublicData.Documento.STDT_Intestazione != null)
                    destinatari.Add(PublicData.Documento.STDT_Intestazione.Email);
                FlagMail = true;
                if (EseguiInvio)
                    PublicData.SendMail(_activity, string.Join(";", destinatari.Where(w => w != null && w.Trim().Length > 0)), allegati, "",
                                        docana.oggetto_mail, docana.corpo_mail,
                                        Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(_activity)));
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante la generazione della mail del documento:\r\n" + ex.Message, _activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// One file per saved document, filled from its XML with the module, in the result folder.
        /// </summary>
        List<string> GeneraFiles(string Modulo, TipoGenerazioneStampa tipo, string FormatNomeFile)
        {
            bool personalizzato;
            string nome;
            GetNomeModulo(Modulo, out personalizzato, out nome);
            string cartella = PublicData.getPathStampeModuli(personalizzato ? PublicData.getPathStampePersonalizzate() : PublicData.getPathStampe());
            bool pdf = tipo == TipoGenerazioneStampa.PDF;
            string modulo = cartella + nome + "Master." + (pdf ? "pdf" : "TXT");
            if (!File.Exists(modulo))
                throw new Exception("Il modulo di stampa " + modulo + " non è presente.\r\nRiscaricare le stampe personalizzate o le stampe di default.");
            string config = PublicData.getFileXmlConfigUtente(_activity);
            int dec = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, config);
            int decQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, config);
            int decPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, config);
            bool canvas = Configurazioni.getStampeCanvasRaggruppati(ref PublicData.List_Config, config);
            bool articoli = Configurazioni.getStampeArticoliRaggruppati(ref PublicData.List_Config, config);
            bool note = Configurazioni.getSTDocumentoConcatenaDescrizioneNote(ref PublicData.List_Config, config);
            bool noteCorpo = Configurazioni.getStampeNoteClienteInCorpo(ref PublicData.List_Config, config);
            bool saldo = Configurazioni.getStampeSaldoPrecedenteAttuale(ref PublicData.List_Config, config);
            string risultato = PublicData.getPathStampeResult();
            List<string> files = new List<string>();
            foreach (string xml in _Documenti)
            {
                string file = risultato + Path.GetFileNameWithoutExtension(xml) + (pdf ? ".pdf" : ".txt");
                string errore;
                if (pdf)
                {
                    bool firma;
                    List<Pdf.PUNTI_IMMAGINI> punti, puntiNominativo;
                    int pagine;
                    errore = Pdf.GeneraDocumentoPDF(xml, modulo, ref file, FormatNomeFile ?? "", PublicData.getPathStampeResultTmp(risultato), PublicData.getLogo(), "",
                                                    dec, decQta, decPrezzi, canvas, articoli, new List<string>(), false, 0, 0, 0, 0,
                                                    note, false, noteCorpo, saldo, false, false, out firma, out punti, out puntiNominativo, out pagine);
                }
                else
                    errore = Pdf.GeneraDocumentoTXT(xml, modulo, ref file, FormatNomeFile ?? "", dec, decQta, decPrezzi,
                                                    PublicData.getShiftCaratteriStampanteDefaultBluetooth(), PublicData.getRigheVuoteTestaStampanteDefaultBluetooth(), PublicData.getRigheVuotePiedeStampanteDefaultBluetooth(),
                                                    canvas, articoli, new List<string>(), false, note, false, noteCorpo, saldo, false, false);
                if (errore.Trim().Length > 0)
                    throw new Exception(errore);
                files.Add(file);
            }
            return files;
        }

        /// <summary>
        /// Sends every file of _FileStampaResult to the printer, as many times as its copies: PDF
        /// files to the PDF viewer, the others to the default Bluetooth printer. The progress dialog,
        /// if any, is closed at the end. esito is false when a file could not be sent.
        /// </summary>
        public void StampaFileMetodo(out bool esito, bool pdf)
        {
            esito = true;
            try
            {
                foreach (KeyValuePair<string, int> file in _FileStampaResult)
                {
                    if (pdf)
                    {
                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(file.Key)), "application/pdf");
                        _activity.StartActivity(intent);
                    }
                    else
                        for (int copia = 0; copia < Math.Max(file.Value, 1); copia++)
                            StampaBluetooth(File.ReadAllBytes(file.Key));
                }
            }
            catch (Exception ex)
            {
                esito = false;
                _activity.RunOnUiThread(() => AlertMessage.ShowDialog("Errore durante la stampa:\r\n" + ex.Message, _activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore));
            }
            if (dialog != null)
                dialog.Dismiss();
            Report.StampaFinish = true;
        }

        /// <summary>
        /// Prints the files of _FileStampaResult as TipoStampa says.
        /// </summary>
        public void StampaFile(bool AttendiFine)
        {
            bool esito;
            StampaFileMetodo(out esito, TipoStampa == TipoGenerazioneStampa.PDF);
        }

        static void StampaBluetooth(byte[] dati)
        {
            STDT_StampanteDefault stampante = PublicData.List_StampanteDefault.FirstOrDefault();
            if (stampante == null)
                throw new Exception("Nessuna stampante Bluetooth predefinita.");
            BluetoothAdapter adapter = bluetoothAdapter ?? BluetoothAdapter.DefaultAdapter;
            BluetoothSocket socket = adapter.GetRemoteDevice(stampante.ADDRESS).CreateRfcommSocketToServiceRecord(Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
            socket.Connect();
            socket.OutputStream.Write(dati, 0, dati.Length);
            socket.OutputStream.Flush();
            socket.Close();
        }
    }
}
