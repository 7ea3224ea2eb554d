/*
 * Builds the lists of files and collections that can be sent to the management system, and saves
 * the document being edited as XML files in the company's data folders under FilePathXML. The
 * shared consultaarchivi instance gets its static archive lists in SetArchiviConsultaArchivi, and
 * getDati1Livello then reads through it. The send lists are made by listing folders, parsing each
 * document XML and keeping only documents that parse cleanly and pass the consolidation filter.
 * SalvaNuovoDocumento writes the shared Documento and advances the document and receipt counters.
 * It copies the saved document's key values into the static _salva_documento_* fields before
 * resetting Documento, because the success dialog and its callbacks read them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using MeldaVia;
using SOLLETIX;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using static MeldaVia.Configurazioni;
using Android.Content;
using Android.Net;
using System.Resources;
using Android.Locations;
using Android.Widget;

namespace belvobex.Core
{
    partial class PublicData
    {

        /// <summary>
        /// Returns the full path of footer.png in the company's IMMAGINI folder, or an empty string
        /// when that file does not exist. It creates the folder first as a side effect, so later
        /// code can write images there.
        /// </summary>
        public static String getFooter()
        {
            // Company folder layout: FilePathXML/DATI/4DITTA/<logged-in company>/IMMAGINI/, with a
            // trailing slash so the file name can be appended directly.
            String DirStampe = FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/IMMAGINI/";
            if (!Directory.Exists(DirStampe))
            {
                Directory.CreateDirectory(DirStampe);
            }
            String completeFileName = "";
            string pathFotoFooter = DirStampe + "footer.png";
            if (System.IO.File.Exists(pathFotoFooter))
            {
                completeFileName = pathFotoFooter;
            }
            return completeFileName;
        }

        /// <summary>
        /// Appends MODULI/ to the given print folder and creates that subfolder if needed.
        /// DirStampe must end with a separator, because the two parts are joined without one.
        /// </summary>
        public static string getPathStampeModuli(string DirStampe)
        {
            String PATH_STAMPE_MODULI = DirStampe + "MODULI/";
            if (!Directory.Exists(PATH_STAMPE_MODULI))
                Directory.CreateDirectory(PATH_STAMPE_MODULI);
            return PATH_STAMPE_MODULI;
        }
        /// <summary>
        /// Same as getPathStampeModuli but for the REPORT/ subfolder; the returned path ends with a
        /// slash.
        /// </summary>
        public static string getPathStampeReport(string DirStampe)
        {
            String PATH_STAMPE_REPORT = DirStampe + "REPORT/";
            if (!Directory.Exists(PATH_STAMPE_REPORT))
                Directory.CreateDirectory(PATH_STAMPE_REPORT);
            return PATH_STAMPE_REPORT;
        }

        /// <summary>
        /// Replaces the shared consultaarchivi with a new instance and hands it the current static
        /// archive lists. getDati1Livello uses this instance, so this must run after the lists are
        /// loaded and before any first-level query; lists reloaded later are not seen until it runs
        /// again.
        /// </summary>
        public static void SetArchiviConsultaArchivi()
        {
            consultaarchivi = new MeldaVia.ConsultaArchivi();
            consultaarchivi.List_ArticoliSbloccati = List_ArticoliSbloccati;
            consultaarchivi.List_RiassegnaSconti = List_RiassegnaSconti;
            consultaarchivi.List_BlackList = List_BlackList;
            consultaarchivi.List_Canvas = List_Canvas;
            consultaarchivi.List_CanvasGruppo = List_CanvasGruppo;
            consultaarchivi.List_CanvasElemento = List_CanvasElemento;
            consultaarchivi.List_Cessionari = List_Cessionari;
            consultaarchivi.List_DescOmaggi = List_DescOmaggi;
            consultaarchivi.List_Disponibile = List_Disponibile;
            consultaarchivi.List_DistintaVersamento = List_DistintaVersamento;
            consultaarchivi.List_Frequenti = List_Frequenti;
            consultaarchivi.List_IvaRidotta = List_IvaRidotta;
            consultaarchivi.List_IvaSc = List_IvaSc;
            consultaarchivi.List_ListConf = List_ListConf;
            consultaarchivi.List_ListEvol = List_ListEvol;
            consultaarchivi.List_Listini = List_Listini;
            consultaarchivi.List_Macchinario = List_Macchinario;
            consultaarchivi.List_Maggrp = List_Maggrp;
            consultaarchivi.List_NoteAgente = List_NoteAgente;
            consultaarchivi.List_Notecli = List_Notecli;
            consultaarchivi.List_NotecliArt = List_NotecliArt;
            consultaarchivi.List_Notecon = List_Notecon;
            consultaarchivi.List_Offerte = List_Offerte;
            consultaarchivi.List_Pagament = List_Pagament;
            consultaarchivi.List_Predocumento = List_Predocumento;
            consultaarchivi.List_Prodalt = List_Prodalt;
            consultaarchivi.List_Referenze = List_Referenze;
            consultaarchivi.List_Scadenze = List_Scadenze;
            consultaarchivi.List_Sconti = List_Sconti;
            consultaarchivi.List_SchedaArticolo = List_SchedaArticolo;
            consultaarchivi.List_Storico = List_Storico;
            consultaarchivi.List_Docana = List_Docana;
            consultaarchivi.List_TipiPagamento = List_TipiPagamento;
            consultaarchivi.List_FinegiornataTestata = List_FinegiornataTestata;
            consultaarchivi.List_ConfigRepBC = List_ConfigRepBC;
            consultaarchivi.List_RepBC = List_RepBC;
        }


        /// <summary>
        /// Queries the first level of the selected archive through the shared consultaarchivi
        /// instance.
        /// </summary>
        public static List<STDL_Dati1Archivio> getDati1Livello(STDL_StructArchivio archivioSelect, List<STDL_StructArchivio> List_structArchivio)
        {

            List<STDL_Dati1Archivio> lsDatiArchivio = new List<STDL_Dati1Archivio>();

            try
            {
                lsDatiArchivio = consultaarchivi.getDati1Livello(archivioSelect, List_structArchivio);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message is prefixed with the
                // method name. Only the original message is kept; the inner exception and its
                // stack are not attached.
                throw new Exception("Errore in getDati1Livello:\r\n" + ex.Message);
            }

            return lsDatiArchivio;
        }

        /// <summary>
        /// Unlike getDati1Livello, this uses a fresh ConsultaArchivi that has none of the static
        /// archive lists assigned by SetArchiviConsultaArchivi. position selects the first-level
        /// row whose details are requested.
        /// </summary>
        public static List<STDO_Lista4Struttura> getDati2Livello(STDL_StructArchivio archivioSelect, int position)
        {

            List<STDO_Lista4Struttura> lsDati2Livello = new List<STDO_Lista4Struttura>();
            try
            {
                MeldaVia.ConsultaArchivi cnsArchivi = new MeldaVia.ConsultaArchivi();

                lsDati2Livello = cnsArchivi.getDati2Livello(archivioSelect, position);

            }
            catch (Exception ex)
            {
                throw new Exception("Errore in getDati2Livello:\r\n" + ex.Message);
            }

            return lsDati2Livello;

        }

        /// <summary>
        /// Looks up whether a feature is switched off in the loaded List_Config.
        /// </summary>
        public static bool getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE funzione)
        {
            return Configurazioni.getFunzioneDisabilitata(List_Config, funzione);
        }

        public static List<STDO_ListaElencoTrasmissioni> getTrasmissioniListaFile(Context _context, string TipoInvioDati, bool InvioDocumentiEliminati, bool GestioneVersamenti, bool ExportIncassiNonVersati)
        {
            List<STDO_ListaElencoTrasmissioni> ltrasmissioni = new List<STDO_ListaElencoTrasmissioni>();
            String DirDocumenti = ApplicationStatic.PathDocumenti;
            String DirDocumentiEliminati = ApplicationStatic.PathDocumentiEliminati;
            String PathDocumentiAnagrafe = getDocumentiPathExportAnagrafe();

            List<string> lfiledoc = new List<string>();
            List<string> lfileDelete = new List<string>();
            List<string> lfileAnagrafe = new List<string>();
            List<string> lincassi = new List<string>();


            // Mode O and mode D/C both fill lfiledoc, so only one of them applies for a given
            // mode.
            if (TipoInvioDati.Trim().ToUpper() == "O")
            {
                lfiledoc = Func_Generiche.ElencoFile(DirDocumenti, "DO*.*");
            }

            if (TipoInvioDati.Trim().ToUpper() == "D" || TipoInvioDati.Trim().ToUpper() == "C")
            {
                lfiledoc = Func_Generiche.ElencoFile(DirDocumenti, "*.*");
                if (InvioDocumentiEliminati)
                {
                    lfileDelete = Func_Generiche.ElencoFile(DirDocumentiEliminati, "*.*");
                }
            }
            // Errors while listing the registry export folder are swallowed, so a missing or
            // unreadable folder just yields no registry entries.
            try
            {
                if (TipoInvioDati.Trim().ToUpper() == "A" || TipoInvioDati.Trim().ToUpper() == "C")
                {
                    lfileAnagrafe = Func_Generiche.ElencoFile(PathDocumentiAnagrafe, "*.XML");
                }
            }
            catch (Exception) { }

            // The INCASSI entry is added only when the receipt count is above zero. The flag
            // passed is true only when versamenti handling is on and export of non-deposited
            // receipts is off.
            IncassiManager cIncassiManager = new IncassiManager();
            if (cIncassiManager.GetIncassiCount(GestioneVersamenti && !ExportIncassiNonVersati) > 0)
            {
                if (TipoInvioDati.Trim().ToUpper() == "I" || TipoInvioDati.Trim().ToUpper() == "C")
                {
                    lincassi.Add("INCASSI");
                }
            }

            // When print results are part of the send, every .pdf and .txt file in the results
            // folder is zipped, except end-of-day reports (names containing
            // "report-fine-giornata-"). The zip is named with the current time down to hundredths
            // of a second, e.g. 20240101_09301525.zip. Its .zip extension keeps it out of the next
            // zip.
            bool StampeInResult = getTrasmissioneStampeResult(ref List_Config);
            String zipinresult = "";
            if (StampeInResult)
            {
                string pathbuildstampe = getPathStampeResult();
                DirectoryInfo folderResult = new DirectoryInfo(pathbuildstampe);
                List<string> filesToCompress = folderResult.GetFiles()
                .Where(w => !w.Name.Contains("report-fine-giornata-") && (w.Extension.ToLower() == ".pdf" || w.Extension.ToLower() == ".txt"))
                .Select(s => s.FullName).ToArray().ToList<string>();

                // No zip is created when there is nothing to compress, and zipinresult stays empty
                // so no STAMPE_RESULT entry is added at the end.
                if (filesToCompress.Count > 0)
                {
                    zipinresult = Path.Combine(pathbuildstampe, DateTime.Now.ToString("yyyyMMdd_HHmmssff")) + ".zip";
                    Compress.CompressFiles(filesToCompress.ToArray(), zipinresult);
                }
            }

            // Each source list is mapped to entries whose description is the file name after the
            // last '/'. The flags mark what kind of entry each one is: document, deleted document,
            // receipts or registry. The parts are combined in that order.
            ltrasmissioni = lfiledoc.Select(item => new STDO_ListaElencoTrasmissioni
            {
                nomeTXT = "",
                nomeXML = item,
                descrizione = item.Substring(item.LastIndexOf("/") + 1),
                documento_eliminato = false,
                incasso = false,
                anagrafe = false,
                trasmesso = false,
                errori = false,
                stampe_result = false
            })
                .Union(lfileDelete.Select(item => new STDO_ListaElencoTrasmissioni
                {
                    nomeTXT = "",
                    nomeXML = item,
                    descrizione = item.Substring(item.LastIndexOf("/") + 1),
                    documento_eliminato = true,
                    incasso = false,
                    anagrafe = false,
                    trasmesso = false,
                    errori = false,
                    stampe_result = false
                }))
            .Union(lincassi.Select(item => new STDO_ListaElencoTrasmissioni
            {
            nomeTXT = "",
            nomeXML = item,
            descrizione = item.Substring(item.LastIndexOf("/") + 1),
            documento_eliminato = false,
            incasso = true,
            anagrafe = false,
            trasmesso = false,
            errori = false,
            stampe_result = false
            }))
            .Union(lfileAnagrafe.Select(item => new STDO_ListaElencoTrasmissioni
            {
                nomeTXT = "",
                nomeXML = item,
                descrizione = item.Substring(item.LastIndexOf("/") + 1),
                documento_eliminato = false,
                incasso = false,
                anagrafe = true,
                trasmesso = false,
                errori = false,
                stampe_result = false
            })).ToList();

            // Second pass: receipt and registry entries pass through unchanged. Every document
            // entry is parsed with DoctesFromXML and kept only if parsing returned no error text.
            // It must also be consolidated (Consolidato == 1), unless it comes from the
            // deleted-documents folder, which is kept whatever its Consolidato value. Files that
            // fail to parse are silently left out.
            var ltrasmissioniToReturn = new List<STDO_ListaElencoTrasmissioni>();
            for (int i = 0; i < ltrasmissioni.Count; i++)
            {
                // Fresh containers each time round, so values read from one XML file never carry
                // over into the next.
                STDT_Doctes docToUpd = new STDT_Doctes();
                List<STDT_Config> docConfigToUpd = new List<STDT_Config>();
                List<STDT_Canvas> docCanvasToUpd = new List<STDT_Canvas>();
                List<STDT_Scadenze> docScaddocScadenzeToUpd = new List<STDT_Scadenze>();
                if (!ltrasmissioni[i].incasso && !ltrasmissioni[i].anagrafe)
                {
                    string checkXML = Func_Serializer.DoctesFromXML(ref docToUpd, ltrasmissioni[i].nomeXML, "", false, ref docConfigToUpd, ref docCanvasToUpd, "", "", ref docScaddocScadenzeToUpd, "");
                    if (checkXML.Trim().Length == 0 && (docToUpd.Consolidato == 1 || (docToUpd.Consolidato != 1 && ltrasmissioni[i].documento_eliminato)))
                    {
                        var trasmissione = ltrasmissioni[i];
                        // On F4SP devices the description keeps only the file name before the
                        // first underscore, prefixed with '-' for deleted documents. For a saved
                        // name like DF12_FT_ddMMyy.XML this gives "DF12". Other devices get the
                        // full name plus document type, code, number and date.
                        if (tipoDispositivo != TipoDispositivo.F4SP)
                            trasmissione.descrizione = trasmissione.descrizione + " (" + (!ltrasmissioni[i].documento_eliminato ? "DOCUMENTO " : "ELIMINATO ") + docToUpd.CodiceDocumento + " " + docToUpd.NumeroDocumento + " del " + docToUpd.DataDocumento + ")";
                        else
                            trasmissione.descrizione = (ltrasmissioni[i].documento_eliminato ? "-" : "") + trasmissione.descrizione.Substring(0, trasmissione.descrizione.IndexOf("_"));

                        ltrasmissioniToReturn.Add(trasmissione);
                    }
                }
                else
                {
                    ltrasmissioniToReturn.Add(ltrasmissioni[i]);
                }
            }
            // The zip of print results is always the last entry, with descrizione STAMPE_RESULT
            // and stampe_result set, so callers can tell it apart.
            if (StampeInResult && zipinresult != "")
            {
                ltrasmissioniToReturn.Add(new STDO_ListaElencoTrasmissioni
                {
                    nomeTXT = "",
                    nomeXML = zipinresult,
                    descrizione = "STAMPE_RESULT",
                    documento_eliminato = false,
                    incasso = false,
                    anagrafe = false,
                    trasmesso = false,
                    errori = false,
                    img_stampe = false,
                    stampe_result = true
                });
            }
            return ltrasmissioniToReturn;
        }

        /// <summary>
        /// Lists the entries for conversion to text, using the same mode letters as
        /// getTrasmissioniListaFile but without deleted documents or registry files. Both the
        /// company folder and its DOCUMENTI subfolder are created if missing.
        /// </summary>
        public static List<STDO_Lista4Elenco> getConvertToXMLListaFile(Context _context, string TipoInvioDati)
        {
            List<STDO_Lista4Elenco> ltrasmissioni = new List<STDO_Lista4Elenco>();
            string PathDocumenti = FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";

            if (!Directory.Exists(PathDocumenti))
                Directory.CreateDirectory(PathDocumenti);

            string PathDitta = FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/";

            if (!Directory.Exists(PathDitta))
                Directory.CreateDirectory(PathDitta);

            List<string> lfiledoc = new List<string>();
            List<string> lDocumentiPrec = new List<string>();
            List<string> lincassi = new List<string>();
            if (TipoInvioDati.Trim().ToUpper() == "O")
            {
                lfiledoc = Func_Generiche.ElencoFile(PathDocumenti, "DO*.*");
            }

            if (TipoInvioDati.Trim().ToUpper() == "D" || TipoInvioDati.Trim().ToUpper() == "C")
            {
                lDocumentiPrec = Func_Generiche.ElencoFile(PathDocumenti, "*.*");
            }

            // The INCASSI entry is added for I/C without checking whether any receipts exist; here
            // the check flag is what marks it as the receipts entry.
            if (TipoInvioDati.Trim().ToUpper() == "I" || TipoInvioDati.Trim().ToUpper() == "C")
            {
                lincassi.Add("INCASSI");
            }

            // Descriptions are built in Italian for display, e.g. "Conversione a txt del file
            // DF12_FT_ddMMyy.XML"; document descriptions are later extended with code, number and
            // date.
            ltrasmissioni = lfiledoc.Select(item => new STDO_Lista4Elenco { KEY = item, Descrizione = "Conversione a txt del file " + item.Substring(item.LastIndexOf("/") + 1), check = false })
                .Union(lDocumentiPrec.Select(item => new STDO_Lista4Elenco { KEY = item, Descrizione = "Conversione a txt del file " + item.Substring(item.LastIndexOf("/") + 1), check = false }))
                .Union(lincassi.Select(item => new STDO_Lista4Elenco { KEY = item, Descrizione = "Conversione a txt della lista INCASSI", check = true })).ToList();

            var ltrasmissioniToReturn = new List<STDO_Lista4Elenco>();
            for (int i = 0; i < ltrasmissioni.Count; i++)
            {
                STDT_Doctes docToUpd = new STDT_Doctes();
                List<STDT_Config> docConfigToUpd = new List<STDT_Config>();
                List<STDT_Canvas> docCanvasToUpd = new List<STDT_Canvas>();
                List<STDT_Scadenze> docScaddocScadenzeToUpd = new List<STDT_Scadenze>();
                // Entries with check false are document files: each is parsed and kept only when
                // parsing succeeds and the document is consolidated. Unlike the send list, no
                // deleted-document exception applies here.
                if (!ltrasmissioni[i].check)
                {
                    string checkXML = Func_Serializer.DoctesFromXML(ref docToUpd, ltrasmissioni[i].KEY, "", false, ref docConfigToUpd, ref docCanvasToUpd, "", "", ref docScaddocScadenzeToUpd, "");
                    if (checkXML.Trim().Length == 0 && docToUpd.Consolidato == 1)
                    {
                        var trasmissione = ltrasmissioni[i];
                        trasmissione.Descrizione = trasmissione.Descrizione + " (DOCUMENTO " + docToUpd.CodiceDocumento + " " + docToUpd.NumeroDocumento + " del " + docToUpd.DataDocumento + ")";
                        ltrasmissioniToReturn.Add(trasmissione);
                    }
                }
                else
                {
                    ltrasmissioniToReturn.Add(ltrasmissioni[i]);
                }
            }
            return ltrasmissioniToReturn;
        }

        /// <summary>
        /// Lists every file in the company's EXPORT folder as a transfer entry, keyed by full path,
        /// with the file name after the last '/' in the description.
        /// </summary>
        public static List<STDO_Lista4Elenco> getTrasmissioniListaFileTXT(Context _context)
        {
            List<STDO_Lista4Elenco> ltxt = new List<STDO_Lista4Elenco>();
            string PathTXT = FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/EXPORT/";
            //altrimenti se non ho creato nessun docuemnto non crea la directory e mi dice che non esistono alcuni file
            if (!Directory.Exists(PathTXT))
                Directory.CreateDirectory(PathTXT);

            // The index from this Select overload is not used; entries follow the order returned
            // by ElencoFile.
            ltxt = Func_Generiche.ElencoFile(PathTXT, "*.*").Select((item, index) => new STDO_Lista4Elenco { KEY = item, Descrizione = "Trasferimento file " + item.Substring(item.LastIndexOf("/") + 1) }).ToList();
            return ltxt;
        }

        /// <summary>
        /// Returns an empty string when a new document may be issued, or an Italian error message
        /// when unsent active documents are too old. The first check, if enabled, blocks on any
        /// active document dated before today (campo3 holds its date). The second check blocks on
        /// documents dated before the most recent configured weekly send day.
        /// </summary>
        public static string GetControlloInvioDocumentiPrecedenti()
        {
            string messaggioErrore = "";
            if (Configurazioni.getBloccoEmissioneDocGGPrec(ref List_Config))
            {
                List<STDO_Lista4Elenco> lsdocumenti = getDocumentiAttivi();
                DateTime DataCorrente = DateTime.Now;
                List<STDO_Lista4Elenco> numDocInviarePrec = lsdocumenti.FindAll(fa => Convert.ToDateTime(fa.campo3).Date < DataCorrente.Date);
                if (numDocInviarePrec.Count > 0)
                {
                    messaggioErrore = "Ci sono documenti non inviati emessi nei giorni precedenti rispetto alla data corrente.\r\nInviare i documenti al gestionale per poter emettere un nuovo documento.";
                    return messaggioErrore;
                }
            }

            // giornoInvio is compared with a weekday numbered Monday = 1 to Sunday = 7; 0 or less
            // disables this check.
            int giornoInvio = Configurazioni.getBloccoEmissioneDocInvioSettimanale(ref List_Config);
            if (giornoInvio > 0)
            {
                DateTime dateInvio = DateTime.Now;
                // DayOfWeek gives Sunday as 0, so it is mapped to 7 to match that 1-7 numbering.
                int deltaDay = (int)dateInvio.DayOfWeek;
                if (deltaDay == 0)
                    deltaDay = 7;
                // Days back to the latest send day, counting today. Example: today Wednesday (3),
                // send day Friday (5): 3 - 5 = -2, so 7 - (5 - 3) = 5 days back, last Friday. If
                // today is Friday the difference is 0 and the limit is today.
                int daysToSubstract = deltaDay - giornoInvio;
                if (daysToSubstract < 0)
                    daysToSubstract = 7 - (giornoInvio - deltaDay);
                DateTime data_controllo = DateTime.Now.AddDays(-daysToSubstract);
                List<STDO_Lista4Elenco> lsdocumenti = getDocumentiAttivi();
                // campo3 must hold a value Convert.ToDateTime can parse; only the date part is
                // compared.
                List<STDO_Lista4Elenco> numDocInviarePrec = lsdocumenti.FindAll(fa => Convert.ToDateTime(fa.campo3).Date < data_controllo.Date);
                if (numDocInviarePrec.Count > 0)
                {
                    messaggioErrore = "Ci sono documenti non inviati emessi nei giorni precedenti rispetto alla data di invio settimanale.\r\nInviare i documenti al gestionale per poter emettere un nuovo documento.";
                    return messaggioErrore;
                }
            }
            return messaggioErrore;
        }

        /// <summary>
        /// Overload that always shows the success dialog after a successful save.
        /// </summary>
        public static string SalvaNuovoDocumento(bool creaCessionari, Android.App.Activity activity, bool DocumentoMagazzino)
        {
            return SalvaNuovoDocumento(creaCessionari, activity, DocumentoMagazzino, true);
        }

        /// <summary>
        /// Saves the shared Documento and returns an empty string on success or the serializer's
        /// error text on failure. On failure SalvaDocumentoFinish is set to true and Documento is
        /// left as it was so it can be corrected. On success Documento is replaced by a new empty
        /// one and the temporary copy is deleted. DataDocumento must have a value, since it is cast
        /// to DateTime for the file name.
        /// </summary>
        public static string SalvaNuovoDocumento(bool creaCessionari, Android.App.Activity activity, bool DocumentoMagazzino, bool VisualizzaMessaggioSuccesso)
        {
            SalvaDocumentoFinish = false;
            // Without cessionari handling any assignee code on the document is cleared before
            // saving.
            if (!creaCessionari)
            {
                Documento.CodiceCessionario = "";
            }
            // ghId is the next free document id; DoctesToXMLSplit receives it by reference and
            // moves it forward.
            int ghId = GetIdDocumento();

            string existingFile = FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            if (!Directory.Exists(existingFile))
                Directory.CreateDirectory(existingFile);

            string PathConfigCanvasScadenze = FilePathXML + "DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/";
            bool EstrattoContoDest = Configurazioni.getEstrattoContoDestinazione(ref List_Config, "");
            bool RigheSpeseInInizializza = Configurazioni.getRigheSpeseInInizializza(ref List_Config, "");
            bool SplitDocumentiQuadraIncasso = Configurazioni.getSplitDocumentiQuadraIncasso(ref List_Config);


            // File name template: D + document type + IDDOCUMENTO placeholder + _ + document code
            // + _ + date as ddMMyy + .XML. The placeholder is replaced with the real id further
            // down.
            string nomeFile = existingFile + "D" + Documento.TipoDocumento + "IDDOCUMENTO_" + Documento.CodiceDocumento + "_" + ((DateTime)Documento.DataDocumento).ToString("ddMMyy") + ".XML";

            SystemContatoriManager cSystemContatoriManager = new SystemContatoriManager();


            int nIDDocumentoFrom = ghId;
            // The current SYSTEMINCASSI counter is passed to the serializer; bIncassiImpostati
            // reports whether receipts were written with it, which decides whether the counter is
            // advanced.
            int idincassi = cSystemContatoriManager.GetActualContatore("SYSTEMINCASSI");
            bool bIncassiImpostati = false;
            // The receipt fields on the document are reset before serializing, so receipts from an
            // earlier attempt are not carried into this save.
            Documento.List_STDT_Incassi = new List<INCASSI>();
            Documento.idRagguppamentoIncassi = "";
            Documento.IncassoSuDocumento = Decimal.Zero;
            Documento.TotaleIncassato = Decimal.Zero;

            string latitudine;
            string longitudine;
            Documento.Latitudine = "";
            Documento.Longitudine = "";
            // Coordinates are stored only when GetLocation succeeds; otherwise they stay empty
            // strings.
            if (GetLocation(activity, activity, out latitudine, out longitudine))
            {
                Documento.Latitudine = latitudine;
                Documento.Longitudine = longitudine;
            }


            string checkXML = "";
            // Writes the document, possibly split into several files, together with user config,
            // CANVAS.XML, SCADENZE.XML and DOCANA.XML in the company folder. It passes the flags
            // read above for account statements, expense rows in initialization and split
            // documents that balance a receipt.
            checkXML = Func_Serializer.DoctesToXMLSplit(ref Documento, nomeFile, ref ghId, ref List_Config, ref List_Canvas, getFileXmlConfigUtente(activity), PathConfigCanvasScadenze + "/CANVAS.XML", ref List_Scadenze, PathConfigCanvasScadenze + "/SCADENZE.XML", ref List_Docana, List_ModuliConfig, PathConfigCanvasScadenze + "/DOCANA.XML", List_Pagament, List_PagUltimaFat, List_PagSpese, List_TipiPagamento, creaCessionari, false, idincassi, ref bIncassiImpostati, EstrattoContoDest, RigheSpeseInInizializza, SplitDocumentiQuadraIncasso);

            if (checkXML.Trim().Length == 0)
            {

                // The counter is moved past the value just used. A failed update is swallowed, so
                // the save still counts as successful.
                if (bIncassiImpostati)
                {
                    try
                    {
                        int olidincassi = idincassi + 1;
                        cSystemContatoriManager.UpdateContatore("SYSTEMINCASSI", olidincassi);

                    }
                    catch (Exception)
                    {

                    }

                }


                // Stores the advanced id so the next document starts after the ones just written.
                SetIdDocumento(ghId);


                try
                {

                    //aggiornamento data ultima visita cliente
                    AnagrafeManager anaClienteX = new AnagrafeManager();
                    // Updates the customer's last-visit date to now; any error here is ignored and
                    // does not affect the save result.
                    ANAGRAFE anaX = anaClienteX.GetAnagrafe(Documento.CodiceCliente).FirstOrDefault();
                    if (anaX != null)
                    {
                        anaX.DataUltimaVisita = DateTime.Now;
                        anaClienteX.AggiornaAnagrafica(anaX);
                    }

                }
                catch (Exception)
                {

                }


                //DOCUMENTI
                int nIDDocumentoTo = ghId - 1;
                // Ids used run from nIDDocumentoFrom to ghId - 1. Example: start 12, ghId after
                // saving 14, so files for ids 12 and 13. The "########" format prints the id with
                // no padding, and the result replaces the IDDOCUMENTO placeholder in the name.
                List<string> lDocumenti = new List<string>();

                if ((nIDDocumentoTo - nIDDocumentoFrom) == 0)
                {
                    lDocumenti.Add(nomeFile.Replace("IDDOCUMENTO", nIDDocumentoTo.ToString("########")));
                }
                else
                {
                    for (int index = nIDDocumentoFrom; index < nIDDocumentoTo + 1; index++)
                    {
                        lDocumenti.Add(nomeFile.Replace("IDDOCUMENTO", index.ToString("########")));
                    }
                }

                // Key values are copied to static fields before Documento is reset below, because
                // the success dialog and its handlers run later and read them there.
                _salva_documento_IDDocumento = Documento.ID;
                _salva_documento_TipoDocumento = Documento.TipoDocumento;
                _salva_documento_CodiceDocumento = Documento.CodiceDocumento;
                _salva_documento_NumeroDocumento = Documento.NumeroDocumento;
                _salva_documento_ForzatoNonConsolidato = Documento.ForzatoNonConsolidato;

                // Consolidated is 1 only when the document is consolidated and was not forced to
                // non-consolidated, for example by a missing unlock password; otherwise 0.
                _salva_documento_consolidato = Convert.ToInt32((Documento.Consolidato == 1 && _salva_documento_ForzatoNonConsolidato != 1));

                _salva_documento_DataDocumento = (DateTime)Documento.DataDocumento;
                _salva_documento_GestioneCessionario = false;
                if (Documento.STDT_Cessionario != null)
                {
                    _salva_documento_GestioneCessionario = true;
                }

                _salva_documento_activity = activity;
                _salva_documento_lDocumenti = lDocumenti;

                _salva_documento_CodiceCliente = Documento.CodiceCliente;

                // The resource path contains an @ditta token that is replaced with the logged-in
                // company name.
                String path_RightListDataCopy = FilePathXML + @activity.GetString(Resource.String.pathRightListDataCopy).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                Func_Generiche.SalvaDataCopiaRighePredocumento(Documento, ref List_Predocumento, path_RightListDataCopy);

                // Resetting Documento and deleting the temporary copy must come after every read
                // of the saved document above.
                Documento = new STDT_Doctes();
                DocumentoTemporaneo.DeleteDocumentoTemp();

                _salva_documento_DocumentoMagazzino = DocumentoMagazzino;
                if (VisualizzaMessaggioSuccesso)
                    SalvataggioAvvenutoSuccesso();
            }
            else
            {
                SalvaDocumentoFinish = true;
            }

            return checkXML;
        }

       

        /// <summary>
        /// Saves the current Documento as a pre-document through SalvaPreDocumento, which returns
        /// the message for the user (empty on success). On success it shows the success dialog,
        /// deletes the temporary copy and returns "", leaving SalvaDocumentoFinish false. On
        /// failure or exception it sets SalvaDocumentoFinish to true and returns the message.
        /// </summary>
        public static string SalvaNuovoDocumentoPre(Android.App.Activity activity)
        {

            SalvaDocumentoFinish = false;
            string MsgToUser = "";

            try
            {
                // The activity is stored first because the success dialog reads it from the static
                // field.
                _salva_documento_activity = activity;
                String path_RightListDataCopy = FilePathXML + @activity.GetString(Resource.String.pathRightListDataCopy).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                MsgToUser = Func_Generiche.SalvaPreDocumento(ref List_Predocumento, Documento, path_RightListDataCopy);
                if (MsgToUser.Trim().Length == 0)
                {
                    SalvataggioPreDocumentoAvvenutoSuccesso();
                    DocumentoTemporaneo.DeleteDocumentoTemp();
                    return "";
                }
            }
            catch (Exception ex)
            {
                MsgToUser = "errore durante il salvataggio del predocumento " + ex.Message;
            }

            SalvaDocumentoFinish = true;

            return MsgToUser;
        }

        /// <summary>
        /// Shows the pre-document success dialog on the UI thread of the stored activity; both
        /// dialog buttons call the same confirmation handler.
        /// </summary>
        private  static void SalvataggioPreDocumentoAvvenutoSuccesso()
        {
            _salva_documento_activity.RunOnUiThread(() =>
            {
                var ft = _salva_documento_activity.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Salvataggio PRE Documento avvenuto con successo!", ft, AlertMessage.TipoAlert.Successo, ConfermaSalvataggioDocumentoPRE, ConfermaSalvataggioDocumentoPRE);
            });
        }

        /// <summary>
        /// Reads the coordinates kept in LocationListener and formats them with a dot as decimal
        /// separator, whatever the current culture. If either coordinate is exactly 0, both outputs
        /// stay empty and the method still returns true. It returns false only if reading them
        /// throws.
        /// </summary>
        public static bool GetLocation(Context context, Android.App.Activity activity, out string latitudine, out string longitudine)
        {
            latitudine = "";
            longitudine = "";

            try
            {
                if (LocationListener.lat != 0 && LocationListener.lon != 0)
                {
                    latitudine = LocationListener.lat.ToString().Replace(",", ".");
                    longitudine = LocationListener.lon.ToString().Replace(",", ".");
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
            
        }

        /// <summary>
        /// Picks the most accurate last known fix among the enabled providers, where a lower
        /// Accuracy value is better. Providers with no fix are skipped, and the result is null when
        /// none has one.
        /// </summary>
        private static Android.Locations.Location getLastKnownLocation(Context context)
        {
            var locationManager = context.GetSystemService(Context.LocationService) as LocationManager;
            IList<string> providers = locationManager.GetProviders(true);
            Android.Locations.Location bestLocation = null;
            foreach (var provider in providers)
            {
                var location = locationManager.GetLastKnownLocation(provider);
                if (location == null)
                {
                    continue;
                }
                if (bestLocation == null || location.Accuracy < bestLocation.Accuracy)
                {
                    bestLocation = location;
                }
            }
            return bestLocation;
        }



        /// <summary>
        /// Shows the save confirmation on the UI thread using the values stored by
        /// SalvaNuovoDocumento. When the document was forced to non-consolidated, the message adds
        /// instructions for consolidating it later with the unlock password. Both buttons lead to
        /// ConfermaSalvataggioDocumento.
        /// </summary>
        private static void SalvataggioAvvenutoSuccesso()
        {

            _salva_documento_activity.RunOnUiThread(() =>
            {
                var ft = _salva_documento_activity.FragmentManager.BeginTransaction();

                string msg = "Salvataggio documento N." + _salva_documento_NumeroDocumento + " avvenuto con successo!";
                if (_salva_documento_ForzatoNonConsolidato == 1)
                {
                    msg = msg + "\r\nIl documento è stato salvato come NON CONSOLIDATO in quanto non è stata fornita la corretta password di sblocco";
                    msg = msg + "\r\nPer CONSOLIDARE il documento vai in \r\n- Gestione Documento\r\n- NON CONSOLIDATI\r\n- seleziona il documento e inserisci la password di sblocco corretta!";
                }

                AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Successo, ConfermaSalvataggioDocumento, ConfermaSalvataggioDocumento);
            });


        }


        /// <summary>
        /// Shows the serializer's error text in an error dialog on the given activity's UI thread;
        /// both buttons call ConfermaSalvataggioDocumentoConErrori.
        /// </summary>
        public static void SalvataggioAvvenutoErrori(Android.App.Activity activity, string errori)
        {
            activity.RunOnUiThread(() =>
            {
                var ft = activity.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento:\r\n" + errori, ft, AlertMessage.TipoAlert.Errore, ConfermaSalvataggioDocumentoConErrori, ConfermaSalvataggioDocumentoConErrori);
            });

        }


  

    }
}
