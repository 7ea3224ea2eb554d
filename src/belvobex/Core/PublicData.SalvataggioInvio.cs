/*
 * Runs the steps that follow saving a sales document, and moves or deletes stored document files.
 * After a save confirmation, it picks one contextual-collection mode from configuration and the
 * customer's open exposure. It can then open the account-statement screen, write the collected
 * amounts into the schedules and the first saved document, and optionally send the saved files to
 * head office over FTP on a thread-pool thread. Each branch that runs to completion generates
 * prints and mails, then resets the shared Documento. Every step reads the static
 * _salva_documento_* fields, so they must be set before ConfermaSalvataggioDocumento runs.
 */
using Android.Util;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using Android.Net.Wifi;
using System.Linq;
using Android.Database;
using MeldaVia;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using RENRIRIA.BL.Managers;
using SOLLETIX;
using Android.Content;
using PELLEDEX.Models;

namespace belvobex.Core
{
    partial class PublicData
    {
        /// <summary>
        /// Dialog handler that starts the post-save chain. It reads the contextual-collection mode,
        /// forces it to MAI when the document is a warehouse or cessionario document or the
        /// customer owes nothing, and then takes one of four branches. MAI goes straight to the
        /// send check without queuing report prints. CHIEDERE asks the user first. SEMPRE opens the
        /// collection screen at once. Any other value ends the save without sending, printing or
        /// mailing.
        /// </summary>
        public static void ConfermaSalvataggioDocumento(object s, DialogClickEventArgs e)
        {
            // The mode comes from the shared config list, with the user's own configuration XML
            // passed as an extra source.
            MeldaVia.Configurazioni.TipoIncassoContestuale TipoIncassoContestualeDocumento = MeldaVia.Configurazioni.getDocumentoIncassoContestuale(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
            // Warehouse and cessionario documents never trigger a collection, whatever the
            // configuration says.
            if (_salva_documento_DocumentoMagazzino || _salva_documento_GestioneCessionario)
            {
                TipoIncassoContestualeDocumento = MeldaVia.Configurazioni.TipoIncassoContestuale.MAI;
            }
            String codiceclidest = _salva_documento_CodiceCliente;
            Boolean estrattocontodestinazione = MeldaVia.Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
            // Without per-destination statements, exposure is computed on the main customer code:
            // the first six characters plus "00". For example, "12345678" becomes "12345600" and
            // "123456" also becomes "12345600". Codes shorter than six characters are used as they
            // are.
            if (codiceclidest.Length >= 6 && !estrattocontodestinazione)
            {
                codiceclidest = codiceclidest.Substring(0, 6) + "00";
            }
            var incassiManager = new IncassiManager();
            decimal esposizione;
            int IdPartitaInApertaMax;
            int IdPartitaInApertaMin;
            // Fills esposizione with the customer's open balance from List_Scadenze. The two
            // open-partita ids also come back as out values, but only esposizione is used below.
            incassiManager.ImpostaEsposizione(List_Scadenze, List_Config, codiceclidest, estrattocontodestinazione, out esposizione, out IdPartitaInApertaMax, out IdPartitaInApertaMin);
            // A zero or negative balance leaves nothing to collect, so the user is never asked in
            // that case.
            if (esposizione <= 0)
                TipoIncassoContestualeDocumento = MeldaVia.Configurazioni.TipoIncassoContestuale.MAI;


            switch (TipoIncassoContestualeDocumento)
            {
                case MeldaVia.Configurazioni.TipoIncassoContestuale.MAI:
                    {
                        VerificaInvioDocumentoDopoSalvataggio(false);
                        break;
                    }
                case MeldaVia.Configurazioni.TipoIncassoContestuale.CHIEDERE:
                    {
                        // Yes on this dialog opens the collection screen. No continues to the send
                        // check as if the mode were MAI.
                        FragmentTransaction fragmentTransaction = _salva_documento_activity.FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Vuoi effettuare l'incasso delle partite aperte?", fragmentTransaction, AlertMessage.TipoAlert.Conferma, IncassoContestuale, AnnullaIncassoContestuale);
                        break;
                    }
                case MeldaVia.Configurazioni.TipoIncassoContestuale.SEMPRE:
                    {
                        IncassoContestuale(null, null);
                        break;
                    }
                default:
                    {
                        // For a mode value outside the three cases, the document state is reset
                        // and no send, print or mail step runs.
                        SalvaDocumentoEnd();
                        break;
                    }
            }
        }
        /// <summary>
        /// Resets the working document and raises the finish flag, exactly like SalvaDocumentoEnd,
        /// but with a dialog-handler signature.
        /// </summary>
        public static void ConfermaSalvataggioDocumentoPRE(object s, DialogClickEventArgs e)
        {
            Documento = new STDT_Doctes();
            SalvaDocumentoFinish = true;

        }
        /// <summary>
        /// Closes the save chain. Documento gets an empty STDT_Doctes so the next document starts
        /// clean, and SalvaDocumentoFinish signals that the save is complete.
        /// </summary>
        public static void SalvaDocumentoEnd()
        {
            Documento = new STDT_Doctes();
            SalvaDocumentoFinish = true;
        }
        /// <summary>
        /// Drops the working document. If it was opened from an existing file (a non-blank
        /// NomeFileModificato), annullaDocumentoModificato runs first with the context, then the
        /// document is replaced by an empty one.
        /// </summary>
        public static void DocumentoRipristina(Context _context)
        {
            if (Documento != null)
            {
                if (Documento.NomeFileModificato.Trim().Length > 0)
                {
                    annullaDocumentoModificato(_context);
                }
            }
            Documento = new STDT_Doctes();
        }
        /// <summary>
        /// Only raises the finish flag. Unlike SalvaDocumentoEnd, it leaves Documento as it is.
        /// </summary>
        public static void ConfermaSalvataggioDocumentoConErrori(object s, DialogClickEventArgs e)
        {
            SalvaDocumentoFinish = true;
        }
        /// <summary>
        /// Opens ac_EstrattoContoNew in contextual-collection mode, passing the customer code and
        /// the saved document id. Android returns its result to the saving activity under request
        /// code 9999.
        /// </summary>
        public static void IncassoContestuale(object s, DialogClickEventArgs e)
        {
            var it = new Intent(_salva_documento_activity, typeof(ac_EstrattoContoNew));
            it.PutExtra("codice_cliente", _salva_documento_CodiceCliente);
            it.PutExtra("incasso_contestuale", "1");
            it.PutExtra("id_partita_generata", _salva_documento_IDDocumento.ToString());
            _salva_documento_activity.StartActivityForResult(it, 9999);
        }
        /// <summary>
        /// Declining the collection skips straight to the send check, without queuing report
        /// prints.
        /// </summary>
        public static void AnnullaIncassoContestuale(object s, DialogClickEventArgs e)
        {
            VerificaInvioDocumentoDopoSalvataggio(false);
        }
        /// <summary>
        /// LANCIATO DOPO AVER VIDIMATO LE PARTITE
        /// </summary>
        public static void SalvaIncassoContestuale(Intent data, bool AccodaStampaReport)
        {
            var incassiManager = new IncassiManager();
            decimal ImportoSelezionato = 0;
            decimal ImportoSuDocumento = 0;
            string IdRaggruppamentoIncassi = "";
            if (data != null)
            {
                if (data.GetStringExtra("ImportoIncassato") != null)
                    ImportoSelezionato = Convert.ToDecimal(Convert.ToDouble(data.GetStringExtra("ImportoIncassato")));

                if (data.GetStringExtra("IncassoSuDocumento") != null)
                    ImportoSuDocumento = Convert.ToDecimal(Convert.ToDouble(data.GetStringExtra("IncassoSuDocumento")));

                if (data.GetStringExtra("IdRaggruppamentoIncassi") != null)
                    IdRaggruppamentoIncassi = data.GetStringExtra("IdRaggruppamentoIncassi").ToString();
            }
            if (ImportoSelezionato > 0)
            {
                // Only the first entry of _salva_documento_lDocumenti receives the collection
                // data, and the list must hold at least one file here.
                string FilePath = _salva_documento_lDocumenti[0];
                STDT_Doctes Doc = new STDT_Doctes();
                List<STDT_Config> docConfig = new List<STDT_Config>();
                List<STDT_Canvas> docCanvas = new List<STDT_Canvas>();
                List<STDT_Scadenze> docScadenze = new List<STDT_Scadenze>();
                bool estrattocontodestinazione = MeldaVia.Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
                // The document is read into a fresh local object with empty extra paths and local
                // throwaway lists, so the shared Documento is not touched.
                MeldaVia.Func_Serializer.DoctesFromXML(ref Doc, FilePath, "", false, ref docConfig, ref docCanvas, "", "", ref docScadenze, "");
                Doc.idRagguppamentoIncassi = IdRaggruppamentoIncassi;
                Doc.TotaleIncassato = ImportoSelezionato;
                Doc.IncassoSuDocumento = ImportoSuDocumento;
                Doc.ImpostaEsposizioneDodumento(List_Scadenze, List_Config, Doc.STDT_Destinazione.CODICE, estrattocontodestinazione);
                Doc.Esposizione -= Doc.NettoAPagare;
                // List_Scadenze is updated by ref, then written to the per-company SCADENZE.XML
                // before the document itself is saved.
                incassiManager.AggiornaScadenzadaIncasso(ref List_Scadenze, Doc);
                String scad_path = PublicData.FilePathXML + "DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/SCADENZE.XML";
                MeldaVia.Func_Serializer.ListToXML<STDT_Scadenze>(ref List_Scadenze, scad_path);
                MeldaVia.Func_Serializer.StructToXML<STDT_Doctes>(ref Doc, FilePath);
            }

            VerificaInvioDocumentoDopoSalvataggio(AccodaStampaReport);
        }

        /// <summary>
        /// Decides between automatic sending and going straight to prints and mails. The
        /// report-queuing flag is kept in _AccodaStampaReport because the later dialog and thread
        /// callbacks receive no arguments of their own.
        /// </summary>
        public static void VerificaInvioDocumentoDopoSalvataggio(bool AccodaStampeReport)
        {
            if (VerificaInvioAutomaticoVersoSede(_salva_documento_activity, (_salva_documento_consolidato == 1)))
            {
                _AccodaStampaReport = AccodaStampeReport;
                MeldaVia.Configurazioni.TipoInvioAutomaticoDocumento autoInv = MeldaVia.Configurazioni.getInvioAutomaticoDocumentoVersoSede(ref List_Config, "");
                // Modes other than SEMPRE and CHIEDERE do nothing here.
                // VerificaInvioAutomaticoVersoSede already returns false for MAI, so this path is
                // only reached with a sending mode.
                switch (autoInv)
                {
                    case MeldaVia.Configurazioni.TipoInvioAutomaticoDocumento.SEMPRE:
                        {
                            InvioAutomaticoVersoSede();
                            break;
                        }
                    case MeldaVia.Configurazioni.TipoInvioAutomaticoDocumento.CHIEDERE:
                        {
                            FragmentTransaction fragmentTransaction = _salva_documento_activity.FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog("Vuoi inviare alla sede in automatico il documento salvato?", fragmentTransaction, AlertMessage.TipoAlert.Conferma, InvioAutomatico, AnnullaInvioAutomatico);
                            break;
                        }
                }
            }
            else
            {
                // If sending is not allowed or not possible, printing and mailing happen
                // immediately and the save ends.
                GeneraDocumentoStampeMailsDopoSalvataggio(AccodaStampeReport);
            }
        }

        /// <summary>
        /// Yes on the send prompt: starts the background upload.
        /// </summary>
        public static void InvioAutomatico(object s, DialogClickEventArgs e)
        {
            InvioAutomaticoVersoSede();
        }
        /// <summary>
        /// No on the send prompt: prints and mails are generated with the flag saved earlier.
        /// </summary>
        public static void AnnullaInvioAutomatico(object s, DialogClickEventArgs e)
        {
            GeneraDocumentoStampeMailsDopoSalvataggio(_AccodaStampaReport);
        }
        /// <summary>
        /// Generates all prints and mails for the saved files from the _salva_documento_* fields,
        /// then ends the save. Whichever branch calls it, this is the last step.
        /// </summary>
        public static void GeneraDocumentoStampeMailsDopoSalvataggio(bool AccodaStampaReport)
        {
            Stampe.GeneraDocumentoStampeMails(_salva_documento_activity, _salva_documento_lDocumenti, _salva_documento_TipoDocumento, _salva_documento_CodiceDocumento, _salva_documento_NumeroDocumento, _salva_documento_DataDocumento, Stampe.TipoGenerazione.ALL, false, _salva_documento_GestioneCessionario, AccodaStampaReport);
            SalvaDocumentoEnd();
        }

        /// <summary>
        /// Returns true only when all four checks pass. The mode must not be MAI and the document
        /// must be consolidated. The configured list of document codes must be empty or contain the
        /// current document's code. The device must report a connection. An empty code list means
        /// every document code qualifies.
        /// </summary>
        public static bool VerificaInvioAutomaticoVersoSede(Context context, bool documenti_consolidati)
        {
            var autTxt = MeldaVia.Configurazioni.getInvioAutomaticoDocumentoVersoSede(ref List_Config, "");

            if (autTxt == MeldaVia.Configurazioni.TipoInvioAutomaticoDocumento.MAI)
                return false;
            if (!documenti_consolidati)
            {
                return false;
            }
            List<string> documento_auto = MeldaVia.Configurazioni.getCodiciDocumentoInvioAutomaticoDocumentoVersoSede(ref List_Config, "");
            if (documento_auto.Count > 0)
            {
                if (!documento_auto.Exists(f => f == _salva_documento_CodiceDocumento))
                {
                    return false;
                }
            }
            if (!ISConnect((Android.Net.ConnectivityManager)context.GetSystemService(Context.ConnectivityService)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a non-cancelable progress dialog that keeps the screen on, then runs the FTP
        /// transfer on a thread-pool thread so the upload does not block the UI thread.
        /// </summary>
        public static void InvioAutomaticoVersoSede()
        {
            dialogInvioAutomatico = ProgressDialog.Show(_salva_documento_activity, "", "Invio documento in corso...", true);
            dialogInvioAutomatico.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

            ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
            {
                _InvioAutomaticoVersoSede();
            }));
        }

        /// <summary>
        /// Sends every saved document to head office. Each XML file is converted to a TXT file in
        /// the export folder, and each TXT is uploaded with an optional "S"-prefixed semaphore
        /// file. Each sent XML is moved to the sent folder, and its path in
        /// _salva_documento_lDocumenti is replaced. Any exception in the outer block stops the run,
        /// and what has happened so far is in logTrasmissione. Files left with trasmesso false lead
        /// to an error dialog showing the log. Both of its buttons still continue to prints and
        /// mails.
        /// </summary>
        static void _InvioAutomaticoVersoSede()
        {
            string logTrasmissione = "";
            List<STDO_ListaElencoTrasmissioni> listaFileSenderTrasmissioni = new List<STDO_ListaElencoTrasmissioni>();
            try
            {
                // Each file starts marked as not transmitted. Only a full upload flips the flag,
                // which decides the outcome shown at the end.
                foreach (string nomeXml in _salva_documento_lDocumenti)
                {
                    listaFileSenderTrasmissioni.Add(new STDO_ListaElencoTrasmissioni()
                    {
                        anagrafe = false,
                        descrizione = "",
                        documento_eliminato = false,
                        errori = false,
                        img_stampe = false,
                        incasso = false,
                        nomeTXT = "",
                        nomeXML = nomeXml,
                        stampe_result = false,
                        trasmesso = false
                    });
                }
                logTrasmissione = "-- I N I Z I O   T R A S M I S S I O N E   D O C U M E N T O   I N   A U T O M A T I C O - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
                logTrasmissione += "\r\n";
                bool inviasemaforo = MeldaVia.Configurazioni.getInviaSemaforo(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                string username = MeldaVia.Configurazioni.getFTPUserName(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                string password = MeldaVia.Configurazioni.getFTPPassword(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                string port = MeldaVia.Configurazioni.getFTPPorta(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                int iport = 21;

                // A port that does not parse falls back to 21. For example, "abc" gives 21 and
                // "2121" gives 2121.
                try { iport = Convert.ToInt32(port); } catch { iport = 21; }

                bool passive = MeldaVia.Configurazioni.getFTPPassivo(MeldaVia.Configurazioni.TipoHostFTP.PUBBLICO, ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                MeldaVia.Configurazioni.TipoFtp tipoFtp = MeldaVia.Configurazioni.getTIPOFTP(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));

                int timeout = MeldaVia.Configurazioni.getFTPTimeout(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                List<STDO_Lista4Elenco> hostsLista = MeldaVia.Configurazioni.getHostLista(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));

                var HostKey = "";
                string wifi_controller;
                bool N_EC;
                bool WIFI;
                ISConnectType(out N_EC, out WIFI, out wifi_controller);
                // With neither connection type reported, the run aborts and every file stays
                // untransmitted.
                if (!N_EC && !WIFI)
                {
                    throw new Exception("Errore durante la verifica dei files da ricevere: non c'è più una connessione valida!");
                }
                string wifi_archivi = MeldaVia.Configurazioni.getNomeWIFIControlloArchivi(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                // The private host is chosen only when N_EC is set and the current Wi-Fi name
                // equals the configured one, ignoring case and surrounding spaces. Otherwise the
                // host whose description contains "Pubblico" is used. If no host matches, reading
                // KEY throws and the outer catch logs it.
                if (N_EC && wifi_archivi.Trim().ToUpper() == wifi_controller.Trim().ToUpper())
                {
                    HostKey = hostsLista.FirstOrDefault(fi => fi.Descrizione.Contains("Privato")).KEY;
                }
                else
                {
                    HostKey = hostsLista.FirstOrDefault(fi => fi.Descrizione.Contains("Pubblico")).KEY;
                }
                ftp ftpClient = new ftp(HostKey, username, password, iport, passive, tipoFtp, timeout);
                if (ftpClient == null)
                {
                    throw new Exception("Impossibile inizializzare FTP");
                }
                logTrasmissione += "TIPOLOGIA CONNESSIONE FTP IMPOSTATA " + ftpClient.tipoFTP;
                logTrasmissione += "\r\n";
                logTrasmissione += "Connessione in corso...\r\n";
                try
                {
                    ftpClient.Connect();
                }
                catch (Exception e)
                {
                    throw new Exception("Errore durante la connessione al server FTP: " + e.Message);
                }
                logTrasmissione += "Connessione stabilita!\r\n";

                // The export folder is emptied first so only this run's TXT files are there.
                // Delete errors are ignored.
                string documenti_path = getDocumentiPathExport(_salva_documento_activity);
                DirectoryInfo directory = new DirectoryInfo(documenti_path);
                try
                {
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        file.Delete();
                    }
                }
                catch (Exception)
                {
                }
                // The export options are read once here and passed to every TXT conversion below.
                string format = MeldaVia.Configurazioni.getExportFormatoData(ref List_Config, "");
                int numeroDecimaliQta = MeldaVia.Configurazioni.getNumeroDecimaliQta(ref List_Config, "");
                bool msg_generaTXTvariante = MeldaVia.Configurazioni.getFTPFILETXTVARIANTI(ref List_Config, "");
                bool msg_generaTXTquadratura = MeldaVia.Configurazioni.getFTPFILETXTQUADRATURA(ref List_Config, "");
                bool msg_generaTXTTipomonteomaggio = MeldaVia.Configurazioni.getFTPFILETXTTIPOMONTEOMAGGIO(ref List_Config, "");
                bool msg_generaTXTquadratura_netto = MeldaVia.Configurazioni.getFILETXTQUADRATURANETTO(ref List_Config, "");
                bool msg_generaTXTsc3ca = MeldaVia.Configurazioni.getFTPFILETXTSC3CA(ref List_Config, "");
                bool msg_generaTXTlungfis = MeldaVia.Configurazioni.getFTPFILETXTLUNGFIS(ref List_Config, "");
                bool msg_generaTXTcanvas = MeldaVia.Configurazioni.getFILETXTCANVAS(ref List_Config, "");
                bool msg_generaTXTAS400 = MeldaVia.Configurazioni.getFILETXTAS400(ref List_Config, "");
                bool msg_generaTXToffree = MeldaVia.Configurazioni.getFILETXTOFFERTA(ref List_Config, "");
                bool msg_generaTXTListino = MeldaVia.Configurazioni.getFILETXTLISTINO(ref List_Config, "");
                bool msg_generaTXTCanvasOmaggio = MeldaVia.Configurazioni.getFILETXTCANVASOMAGGIO(ref List_Config, "");
                bool msg_generaTXTCanvasRiga = MeldaVia.Configurazioni.getFILETXTCANVASRIGA(ref List_Config, "");
                bool msg_gestioneScontoImporto = MeldaVia.Configurazioni.getGestioneScontoImporto(ref List_Config, "");
                bool msg_generaTXTFuoriFido = MeldaVia.Configurazioni.getFILETXTFUORIFIDO(ref List_Config, "");
                bool msg_documentoConsegnaPomeridiana = MeldaVia.Configurazioni.getDocumentoConsegnaPomeridiana(ref List_Config, "");
                bool msg_generaTXTDataDocumentoConOra = MeldaVia.Configurazioni.getFILETXTDATADOCUMENTOORA(ref List_Config, "");
                bool msg_generaTXTlocation = MeldaVia.Configurazioni.getFILETXTLOCATION(ref List_Config, "");
                bool msg_generaTXTPrezzoRichiesto = MeldaVia.Configurazioni.getFILETXTPREZZORICHIESTO(ref List_Config, "");
                bool msg_generaTXTCodeBarCodeLotto = MeldaVia.Configurazioni.getFILETXTACCODABARCODELOTTO(ref List_Config, "");
                bool msg_generaTXTAccodaPrelevaDaPredocumento = MeldaVia.Configurazioni.getFILETXTACCODAPRELEVADAPREDOCUMENTO(ref List_Config, "");
                bool msg_generaTXTAccodaKmIniziaFinaliTarga = MeldaVia.Configurazioni.getFILETXTACCODAKMINIZIALIFINALITARGA(ref List_Config, "");
                bool msg_generaTXTAccodaMacchinario = MeldaVia.Configurazioni.getFILETXTACCODAMACCHINARIO(ref List_Config, "");
                bool msg_generaTXTClienteNuovo = MeldaVia.Configurazioni.getFILETXTCLIENTENUOVO(ref List_Config, "");
                bool msg_documentoEvasoEliminaPredocumento = MeldaVia.Configurazioni.getDocumentoEvasoEliminaPredocumento(ref List_Config, "");

                bool msg_fileTrasmissioniOk = MeldaVia.Configurazioni.getFileTrasmissioniOk(ref List_Config, "");

                var msg_kmIniziali = "";
                var msg_kmFinali = "";
                // Kilometre values come from today's end-of-day record, and only when the option
                // to append them is on. Otherwise empty strings are passed.
                if (msg_generaTXTAccodaKmIniziaFinaliTarga)
                {
                    STDT_FinegiornataTestata finegiornataTestataNewDocument = MeldaVia.Func_Generiche.getFineGiornataRecordDay(ref List_FinegiornataTestata, DateTime.Now);
                    msg_kmIniziali = finegiornataTestataNewDocument.KM_Iniziali.ToString();
                    msg_kmFinali = finegiornataTestataNewDocument.KM_Finali.ToString();
                }

                string msg_kmTarga = "";

                foreach (STDO_ListaElencoTrasmissioni fileSender in listaFileSenderTrasmissioni)
                {
                    logTrasmissione += "conversione file " + fileSender.nomeXML + "\r\n";
                    // The converter returns the full path of the TXT file it wrote, which later
                    // becomes both the upload source and the remote name.
                    fileSender.nomeTXT = MeldaVia.Func_XML_TO_TXT.CreaFileDocumentoTXT(fileSender.nomeXML, documenti_path, format, numeroDecimaliQta, msg_generaTXTvariante, msg_generaTXTquadratura, msg_generaTXTTipomonteomaggio, msg_generaTXTquadratura_netto, msg_generaTXTsc3ca, msg_generaTXTlungfis, msg_generaTXTcanvas, msg_generaTXTAS400, msg_generaTXToffree,
                        msg_generaTXTListino, msg_generaTXTCanvasOmaggio, msg_generaTXTCanvasRiga, msg_gestioneScontoImporto, msg_documentoConsegnaPomeridiana, msg_generaTXTDataDocumentoConOra, msg_generaTXTlocation, msg_generaTXTPrezzoRichiesto, msg_generaTXTClienteNuovo, msg_generaTXTCodeBarCodeLotto, msg_generaTXTAccodaPrelevaDaPredocumento, msg_generaTXTAccodaKmIniziaFinaliTarga, msg_kmIniziali, msg_kmFinali, msg_generaTXTAccodaMacchinario, msg_generaTXTFuoriFido, msg_documentoEvasoEliminaPredocumento, List_Predocumento, msg_kmTarga,
                        false, "");
                    logTrasmissione += "conversione file " + fileSender.nomeXML + " avvenuta con successo\r\n";
                }
                logTrasmissione += "--INIZIO INVIO DATI--\r\n";
                string rem_path = MeldaVia.Configurazioni.getFTPDirExport(ref List_Config, getFileXmlConfigUtente(_salva_documento_activity));
                // If the directory change fails, the client reconnects once and retries. A second
                // failure aborts the whole run.
                try
                {
                    logTrasmissione += "Cambio directory in " + rem_path + "\r\n";
                    ftpClient.ChangeDirectory(rem_path);
                    logTrasmissione += "Cambio directory in " + rem_path + " avvenuta con successo.\r\n";
                }
                catch (Exception)
                {
                    try
                    {
                        logTrasmissione += "Ritento collegamento a directory in " + rem_path + "\r\n";
                        ftpClient.Connect();
                        ftpClient.ChangeDirectory(rem_path);
                        logTrasmissione += "Ritento collegamento a directory in " + rem_path + " avvenuta con successo.\r\n";
                    }
                    catch (Exception exp)
                    {
                        throw new Exception("Errore durante la connessione alla directory " + rem_path + ":\r\n" + exp.Message);
                    }
                }
                // Files are uploaded one by one. A failed upload, semaphore upload or move skips
                // to the next file, and a skipped upload or semaphore leaves that file marked as
                // not transmitted.
                foreach (STDO_ListaElencoTrasmissioni file in listaFileSenderTrasmissioni)
                {
                    string localpath = file.nomeTXT;
                    string nametosend = new FileInfo(localpath).Name;

                    // A TXT missing from disk aborts the whole run, not just this file.
                    if (!File.Exists(localpath))
                    {
                        throw new Exception("Il file " + localpath + " non è più presente sul dispositivo");
                    }

                    logTrasmissione += "->INVIO FILE " + localpath + "\r\n";
                    try
                    {
                        ftpClient.Upload(localpath, nametosend);
                    }
                    catch (Exception exp)
                    {
                        logTrasmissione += "errore in invio ftp: " + exp.Message + "\r\n";
                        continue;
                    }

                    logTrasmissione += "Invio file " + localpath + " avvenuto con successo.";
                    if (inviasemaforo)
                    {
                        logTrasmissione += "Invio file semaforo.\r\n";
                        Byte[] b_ = System.Text.Encoding.ASCII.GetBytes(" ");
                        MemoryStream s_ = new MemoryStream(b_, 0, b_.Length);
                        // The semaphore is a one-space file named after the data file with an "S"
                        // prefix. For example, DOC1.TXT gets SDOC1.TXT.
                        string remotePath_ = "S" + nametosend;
                        try
                        {
                            ftpClient.Upload(b_, remotePath_);
                        }
                        catch (Exception exp)
                        {
                            logTrasmissione += "errore in invio file: " + exp.Message + "\r\n";
                            continue;
                        }
                        logTrasmissione += "Invio file semaforo avvenuto con successo.\r\n";
                    }
                    // The flag is set before the XML is moved, so a later move failure does not
                    // change it.
                    file.trasmesso = true;

                    logTrasmissione += "Spostamento file documento " + file.nomeXML + ".\r\n";
                    try
                    {
                        FileInfo fileInfo = new FileInfo(file.nomeXML);
                        // After the move, the list entry is pointed at the sent folder so that the
                        // prints and mails generated later find the file.
                        DocumentoSpostainInviato(fileInfo.Name, false, false);
                        int Index = _salva_documento_lDocumenti.FindIndex(f => f.EndsWith(file.nomeXML));
                        if (Index >= 0)
                        {
                            _salva_documento_lDocumenti[Index] = Path.Combine(ApplicationStatic.PathDocumentiInviati, fileInfo.Name);
                        }
                    }
                    catch (Exception e)
                    {
                        logTrasmissione += "Spostamento file documento " + file.nomeXML + " non possibile: " + e.Message + "\r\n";
                        continue;
                    }
                    logTrasmissione += "Spostamento file documento " + file.nomeXML + " avvenuto con successo.\r\n";
                }
                try
                {
                    ftpClient.Close();
                }
                catch { }

                // Optionally reconnects after closing and uploads a one-character
                // TrasmissioneOK.txt. A connect failure here aborts the run. The per-file flags
                // already set stay as they are.
                if (msg_fileTrasmissioniOk)
                {
                    try
                    {
                        ftpClient.Connect();
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Errore durante la connessione al server FTP per l'invio del file TrasmissioneOK.txt: " + e.Message);
                    }
                    logTrasmissione += "Invio file TrasmissioneOK.txt.\r\n";
                    Byte[] b = System.Text.Encoding.ASCII.GetBytes(".");
                    MemoryStream s = new MemoryStream(b, 0, b.Length);
                    string remoteFileName = Path.GetFileName("TrasmissioneOK.txt");
                    try
                    {
                        ftpClient.Upload(b, remoteFileName);
                    }
                    catch (Exception exp)
                    {
                        logTrasmissione += "errore in invio ftp: " + exp.Message + "\r\n";
                    }
                    logTrasmissione += "Invio file TrasmissioneOK.txt avvenuto con successo.";
                }
            }
            catch (Exception e)
            {
                logTrasmissione += "Errore durante l'invio del documento: " + e.Message + "\r\n";
            }


            // The progress dialog is closed whether the run succeeded or not, before the outcome
            // is checked.
            dialogInvioAutomatico.Dismiss();

            if (listaFileSenderTrasmissioni.Exists(e => !e.trasmesso))
            {
                FragmentTransaction fragmentTransaction = _salva_documento_activity.FragmentManager.BeginTransaction();
                // Both dialog buttons call the same handler, so the flow always continues to
                // prints and mails after the user reads the log.
                AlertMessage.ShowDialog("La trasmissione del documento è avvenuta con errori pertanto sarà necessario l'invio manuale con le trasmissioni:\r\n" + logTrasmissione, fragmentTransaction, AlertMessage.TipoAlert.Errore, ConfermaInvioAutomaticoConErrori, ConfermaInvioAutomaticoConErrori);
                return;
            }


            GeneraDocumentoStampeMailsDopoSalvataggio(_AccodaStampaReport);
        }
        /// <summary>
        /// Continues after a failed transmission, using the report-queuing flag saved before
        /// sending started.
        /// </summary>
        public static void ConfermaInvioAutomaticoConErrori(object s, DialogClickEventArgs e)
        {
            GeneraDocumentoStampeMailsDopoSalvataggio(_AccodaStampaReport);
        }

        /// <summary>
        /// Cancels an active (unsent) document. The file must exist in DOCUMENTI or an exception is
        /// thrown. The document is read into the shared Documento with the INMODIFICA path, the
        /// shared config, canvas and schedule lists, and their XML paths passed by ref. Related
        /// predocuments are reset, and the customer's last-visit date is updated. The INMODIFICA
        /// copy is then moved to CANCELLATI, and the document counter may be rolled back.
        /// </summary>
        public static void delDocumentoAttivo(string documento, Context _context)
        {
            string sPath1 = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            if (!System.IO.Directory.Exists(sPath1))
                System.IO.Directory.CreateDirectory(sPath1);

            string sPath2 = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/CANCELLATI/";
            if (!System.IO.Directory.Exists(sPath2))
                System.IO.Directory.CreateDirectory(sPath2);

            string sPath3 = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/INMODIFICA/";
            if (!System.IO.Directory.Exists(sPath3))
                System.IO.Directory.CreateDirectory(sPath3);


            string sourceFileName = sPath3 + documento;
            string destFileName = sPath1 + documento;

            if (!System.IO.File.Exists(destFileName))
                throw new Exception("delDocumentoAttivo -->Il file " + destFileName + " non esiste.");

            string desFileNameCancellati = sPath2 + documento;

            PublicData.Documento = new STDT_Doctes();
            string localPath = FilePathXML + "DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/";


            int indexDocana = -1;
            int documentoNumero = 0;
            List<string> Predocumenti = new List<string>();
            string codice_destinazione = "";

            try
            {

                // The read returns an error text. A non-blank result is turned into an exception,
                // so none of the steps that follow run.
                string data_read = MeldaVia.Func_Serializer.DoctesFromXML(ref PublicData.Documento, destFileName, sourceFileName, true,
                    ref PublicData.List_Config,
                    ref PublicData.List_Canvas, getFileXmlConfigUtente(_context),
                    localPath + "/CANVAS.XML",
                    ref PublicData.List_Scadenze,
                    localPath + "/SCADENZE.XML"
                );

                if (data_read.Trim().Length > 0)
                    throw new Exception(data_read);

                // The document number is kept for the counter rollback below and must parse as an
                // integer, or the catch reports it.
                documentoNumero = Convert.ToInt32(PublicData.Documento.NumeroDocumento);


                indexDocana = PublicData.List_Docana.FindIndex(fi => fi.CODICE_DOCUMENTO == PublicData.Documento.CodiceDocumento && fi.TipoDocumento == PublicData.Documento.TipoDocumento);

                codice_destinazione = PublicData.Documento.STDT_Destinazione.CODICE;

                // Predocument classes are collected as distinct keys. Picking documents use the
                // picking rows' ClasseRaggruppamento. Other documents use predocumento_classe from
                // rows flagged PREDOCUMENTO.
                if (PublicData.Documento.predocumento_picking)
                {
                    Predocumenti = PublicData.Documento.List_RighePickingPredocumento.GroupBy(item => item.ClasseRaggruppamento)
                                                 .Select(g => g.Key).ToList();
                }
                else
                {
                    Predocumenti = PublicData.Documento.STDT_Docrig.Where(item => item.PREDOCUMENTO)
                                                 .GroupBy(item => item.predocumento_classe)
                                                 .Select(g => g.Key).ToList();
                }

                if (Predocumenti.Count > 0)
                {
                    string predocumento_path = FilePathXML + _context.GetString(Resource.String.path_XML4DITTA_PREDOCUMENTI).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                    MeldaVia.Func_Generiche.ResetEvasionePreDocumento(ref List_Predocumento, codice_destinazione, Predocumenti, predocumento_path);
                }

                var anagrafeManager = new AnagrafeManager();
                // The customer record gets the last-visit date stored in the document's
                // destination, and only if the record is found.
                var destinazione = anagrafeManager.GetAnagrafe(PublicData.Documento.CodiceCliente).FirstOrDefault();
                if (destinazione != null)
                {
                    destinazione.DataUltimaVisita = PublicData.Documento.STDT_Destinazione.DataUltimaVisita;
                    anagrafeManager.AggiornaAnagrafica(destinazione);
                }

            }
            catch (Exception ex)
            {
                // Any failure while reading or recalculating is rethrown with this prefix. The
                // finally block still clears Documento, and the file move below does not run.
                throw new Exception("delDocumentoAttivo -->Errore durante il ricalcolo del magazzino,incassi,scadenze:" + ex.Message);
            }
            finally
            {
                PublicData.Documento = new STDT_Doctes();
            }

            // File.Move throws if the INMODIFICA file is missing or a file with the same name is
            // already in CANCELLATI.
            System.IO.File.Move(sourceFileName, desFileNameCancellati);

            bool msg_ripristinanumerodocumento = MeldaVia.Configurazioni.getRecuperoNumeroDocumentoDocana(ref List_Config, "");
            if (indexDocana >= 0)
            {
                if (msg_ripristinanumerodocumento)
                {
                    STDT_Docana PublicDoccana = List_Docana[indexDocana];
                    // The counter goes back only when this document holds the latest number, so
                    // that number can be reused. With counter 42, deleting document 42 sets it to
                    // 41, and deleting document 40 changes nothing. The change is saved to the
                    // DOCANA file at once.
                    if (documentoNumero == PublicDoccana.Contatore)
                    {
                        PublicDoccana.Contatore = PublicDoccana.Contatore - 1;
                        List_Docana[indexDocana] = PublicDoccana;
                        string docana_path = FilePathXML + _context.GetString(Resource.String.path_DOCANA).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                        Func_Serializer.ListToXML<STDT_Docana>(ref List_Docana, docana_path);
                    }
                }
            }
        }
        /// <summary>
        /// Moves a sent document from INVIATI to CANCELLATI, creating both folders if needed.
        /// File.Move throws if the source is missing or the destination already exists.
        /// </summary>
        public static void delDocumentoInviato(string documento)
        {
            string sPath2 = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/INVIATI/";
            if (!System.IO.Directory.Exists(sPath2))
                System.IO.Directory.CreateDirectory(sPath2);

            string sourceFileName = sPath2 + documento;


            string cPath = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/CANCELLATI/";
            if (!System.IO.Directory.Exists(cPath))
                System.IO.Directory.CreateDirectory(cPath);

            string desFileNameCancellati = cPath + documento;
            System.IO.File.Move(sourceFileName, desFileNameCancellati);
        }

        /// <summary>
        /// Permanently removes a file from CANCELLATI. File.Delete does not throw when the file is
        /// already absent.
        /// </summary>
        public static void delDocumentoEliminato(string documento)
        {
            string cPath = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/CANCELLATI/";
            if (!System.IO.Directory.Exists(cPath))
                System.IO.Directory.CreateDirectory(cPath);
            string desFileNameCancellati = cPath + documento;

            System.IO.File.Delete(desFileNameCancellati);
        }
    }
}
