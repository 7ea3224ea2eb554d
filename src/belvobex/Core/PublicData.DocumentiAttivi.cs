/*
 * Moves document, collection and registry XML files between each company's pending and sent
 * folders, loads documents into the shared static Documento for editing or viewing, and builds new
 * warehouse documents. Most paths are built by joining FilePathXML, "/DATI/4DITTA/" and the
 * logged-on company name, and the folders are created on demand before use. The load, undo,
 * creation and row-copy methods all read or replace the shared Documento together with the static
 * List_Config, List_Canvas, List_Scadenze and related lists, so they act on whatever document is
 * current. annullaDocumentoModificato needs a Documento whose NomeFileModificato is already set.
 * CopiaRigheDocumento reads the choice made in the dialog that OpenOptionRigheDocumento opens, so
 * that dialog must run first. The rest are helpers for decimal text fields, the default printer,
 * product images and a ";" list of canvas links.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using RENRIRIA.BL.Managers;
using MeldaVia;
using static MeldaVia.Configurazioni;

namespace belvobex.Core
{
    partial class PublicData
    {




        /// <summary>
        /// Moves a document into the sent folder, renaming it on the way. The source is the
        /// deleted-documents folder when DocumentoEliminato is true, otherwise the active documents
        /// folder, and it is looked up by the name as passed in. The name must contain ".xml" in
        /// any case; if it does not, IndexOf returns -1 and Substring throws. File.Move is called
        /// without first deleting an existing target, unlike the collection and registry moves
        /// below.
        /// </summary>
        public static void DocumentoSpostainInviato(string documento, bool TrasmissioneCloudOk, bool DocumentoEliminato)
        {
            bool InviaDocumentoCloud = MeldaVia.Configurazioni.getInviaDocumentoAlCloud(ref List_Config, ""); ;

            string pathInviati = SOLLETIX.ApplicationStatic.PathDocumentiInviati;
            string pathNoInviati = Path.Combine(DocumentoEliminato ? SOLLETIX.ApplicationStatic.PathDocumentiEliminati : SOLLETIX.ApplicationStatic.PathDocumenti, documento);
            string pathnewInviati = "";
            string sigla_trasm_cloud = "";
            // The cloud marker is added only when sending to the cloud is configured. With the
            // setting off, the suffix stays empty and the file keeps its name.
            if (InviaDocumentoCloud)
            {
                if (TrasmissioneCloudOk)
                    sigla_trasm_cloud = "_COK";
                else
                    sigla_trasm_cloud = "_CKO";
            }

            // The suffix goes in front of the first ".XML" match, in any case. For example,
            // "ORD1.xml" with cloud on and a failed transmission becomes "ORD1" + "_CKO" + ".xml"
            // = "ORD1_CKO.xml".
            documento = documento.Substring(0, documento.ToUpper().IndexOf(".XML")) + sigla_trasm_cloud + documento.Substring(documento.ToUpper().IndexOf(".XML"));


            string nomFile = documento;
            // Deleted documents get a leading "-" in the sent folder, so "ORD1_CKO.xml" is stored
            // as "-ORD1_CKO.xml".
            if (DocumentoEliminato)
                nomFile = "-" + nomFile;

            pathnewInviati = Path.Combine(pathInviati, nomFile);
            File.Move(pathNoInviati, pathnewInviati);
        }

        /// <summary>
        /// Moves a sent document from DOCUMENTI/INVIATI back to DOCUMENTI so that it can be sent
        /// again. The name passed in must be the name as stored in INVIATI, cloud marker included.
        /// </summary>
        public static void DocumentoInviatoSpostainDaInviare(string documento)
        {
            string pathInviati = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/INVIATI/";
            if (!Directory.Exists(pathInviati))
                Directory.CreateDirectory(pathInviati);


            string pathNoInviati = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            if (!Directory.Exists(pathNoInviati))
                Directory.CreateDirectory(pathNoInviati);


            // Replace runs on the whole target path and removes every "_CKO" and "_COK" in it.
            // "ORD1_COK.xml" is restored as "ORD1.xml". A leading "-" added for deleted documents
            // is not removed.
            string nomFileNew = (pathNoInviati + documento).Replace("_CKO", "").Replace("_COK", "");

            File.Move(pathInviati + documento, nomFileNew);
        }

        /// <summary>
        /// Moves a collection file from the company root folder, not from DOCUMENTI, into
        /// DOCUMENTI/INVIATI.
        /// </summary>
        public static void IncassiSpostainInviato(string incasso)
        {
            string pathInviati = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/INVIATI/";
            if (!Directory.Exists(pathInviati))
                Directory.CreateDirectory(pathInviati);

            string pathNoInviati = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/";
            if (!Directory.Exists(pathNoInviati))
                Directory.CreateDirectory(pathNoInviati);

            string pathnewInviati = pathInviati + incasso;
            string pathdainviare = pathNoInviati + incasso;

            // Deleting an existing copy first makes the move replace it. Sending the same file
            // name twice keeps only the latest version.
            if (File.Exists(pathnewInviati))
                File.Delete(pathnewInviati);

            File.Move(pathdainviare, pathnewInviati);
        }

        /// <summary>
        /// Moves an exported registry file into an INVIATI subfolder of the registry export folder.
        /// "INVIATI/" and the file name are appended directly, so the folder returned by
        /// getDocumentiPathExportAnagrafe must end with a separator. An existing sent copy is
        /// deleted first, so the move overwrites it.
        /// </summary>
        public static void AnagrafeSpostainInviato(string anagrafe)
        {
            string pathdocumento = getDocumentiPathExportAnagrafe();
            string pathInviati = pathdocumento + "INVIATI/";
            if (!Directory.Exists(pathInviati))
                Directory.CreateDirectory(pathInviati);

            string pathnewfile_da_spostare = pathdocumento + anagrafe;
            string pathFileInviato = pathInviati + anagrafe;

            if (File.Exists(pathFileInviato))
                File.Delete(pathFileInviato);

            File.Move(pathnewfile_da_spostare, pathFileInviato);
        }



        /// <summary>
        /// Returns the path a document would have in DOCUMENTI/INMODIFICA, creating only the
        /// folder. It does not check that the file exists.
        /// </summary>
        public static string getFileDocumentoInModifica(string documento)
        {
            string path = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/INMODIFICA/";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);


            return path + documento;
        }

        /// <summary>
        /// Loads a document from the active documents folder and passes it to ConsolidaDocumento
        /// with false. Both calls report failure as non-blank error text, which is turned into an
        /// exception. The catch rethrows every exception as a plain Exception that carries only the
        /// message.
        /// </summary>
        public static void ConsolidaEliminaDocumentoAttivo(string documento)
        {
            try
            {
                string path = System.IO.Path.Combine(SOLLETIX.ApplicationStatic.PathDocumenti, documento);
                STDT_Doctes DocumentoModificare = new STDT_Doctes();

                if (Func_Generiche.GetDocumentoDeserialize(path, ref DocumentoModificare).Trim().Length > 0)
                    throw new Exception("Errore durante il deserialize del documento " + path);



                if (Func_Generiche.ConsolidaDocumento(path, DocumentoModificare, false).Trim().Length > 0)
                    throw new Exception("Errore durante la eliminazione di consolidato del documento " + path);




            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// Loads a document from DOCUMENTI into a new object and returns it, without touching the
        /// shared Documento. The error text returned by DoctesFromXML is not checked here, so
        /// callers get the object in whatever state the call left it.
        /// </summary>
        public static STDT_Doctes getDocumentoAttivoModificare(string documento)
        {
            string path = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);


            string pathmodifica = path + documento;
            STDT_Doctes DocumentoModificare = new STDT_Doctes();

            // These locals hide the static lists of the same names. Passing them by ref with empty
            // config paths leaves the shared configuration, canvas and due-date lists untouched.
            List<STDT_Config> List_Config = new List<STDT_Config>();
            List<STDT_Canvas> list_canvas = new List<STDT_Canvas>();
            List<STDT_Scadenze> List_Scadenze = new List<STDT_Scadenze>();
            Func_Serializer.DoctesFromXML(ref DocumentoModificare, pathmodifica, "", false, ref List_Config, ref list_canvas, "", "", ref List_Scadenze, "");
            return DocumentoModificare;
        }




        /// <summary>
        /// Opens an active document for editing. The file must exist in DOCUMENTI, or the method
        /// throws before anything changes. The document is loaded into the shared Documento with
        /// true and the INMODIFICA path. The shared List_Config, List_Canvas and List_Scadenze are
        /// passed by ref, with the user config file, CANVAS.XML and SCADENZE.XML from the company
        /// folder.
        /// </summary>
        public static void modDocumentoAttivo(string documento, Context _context)
        {
            string path = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            string pathmodifica = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/INMODIFICA/";
            if (!Directory.Exists(pathmodifica))
                Directory.CreateDirectory(pathmodifica);

            string nomefile_da_ricavare_nella_scrittura_di_nomemodifica = pathmodifica + documento; // Il nomefile_da_ricavare_nella_scrittura_di_nomemodifica scrivi/ridefinisce il NomeFileModificato

            string nomefile = path + documento;
            if (!File.Exists(nomefile))
                throw new Exception("modDocumentoAttivo -->Il file " + nomefile + " non esiste.");


            // The shared Documento is replaced before the load. If DoctesFromXML fails, the
            // previous document is already gone and Documento holds a partly or never filled
            // object.
            Documento = new STDT_Doctes();
            var pathSchedeArticolo = PublicData.FilePathXML + "DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/";


            try
            {
                string ret = Func_Serializer.DoctesFromXML(ref Documento, nomefile, nomefile_da_ricavare_nella_scrittura_di_nomemodifica, true, ref List_Config, ref List_Canvas, getFileXmlConfigUtente(_context), pathSchedeArticolo + "/CANVAS.XML", ref List_Scadenze, pathSchedeArticolo + "/SCADENZE.XML");
                // Non-blank text from DoctesFromXML counts as failure. It is thrown here and then
                // wrapped by the catch with the method name prefix.
                if (ret.Trim().Length > 0)
                    throw new Exception(ret);
            }
            catch (Exception ex)
            {
                throw new Exception("modDocumentoAttivo -->Errore durante il ricalcolo del magazzino,incassi,scadenze:" + ex.Message);
            }
        }



        /// <summary>
        /// Loads a document into the shared Documento for viewing. Here documento is passed
        /// straight to DoctesFromXML as a file path, not joined to a folder. The local lists hide
        /// the static ones, so the shared configuration stays unchanged. Error text becomes an
        /// exception prefixed with the method name.
        /// </summary>
        public static void consultaDocumentoAttivo(string documento)
        {
            Documento = new STDT_Doctes();
            try
            {
                List<STDT_Config> List_Config = new List<STDT_Config>();
                List<STDT_Canvas> list_canvas = new List<STDT_Canvas>();
                List<STDT_Scadenze> List_Scadenze = new List<STDT_Scadenze>();
                string ret = Func_Serializer.DoctesFromXML(ref Documento, documento, "", false, ref List_Config, ref list_canvas, "", "", ref List_Scadenze, "");
                if (ret.Trim().Length > 0)
                    throw new Exception(ret);
            }
            catch (Exception ex)
            {
                throw new Exception("consultaDocumentoAttivo -->Errore durante il caricamento del documento:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Undoes an edit begun by modDocumentoAttivo. The shared Documento must already be loaded
        /// with NomeFileModificato set. Its "/INMODIFICA" part is removed to get the original
        /// file's path, for example ".../DOCUMENTI/INMODIFICA/ORD1.xml" becomes
        /// ".../DOCUMENTI/ORD1.xml".
        /// </summary>
        public static void annullaDocumentoModificato(Context _context)
        {
            string path = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            var pathSchedeArticolo = PublicData.FilePathXML + "DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/";
            string nomefilemodificato_aggiornato_da_xml_in_modifica = Documento.NomeFileModificato.Replace("/INMODIFICA", ""); // forzo la cancellazione e il ripristino ad aggiornerare il documento originale verso il nomefile sopra.

            int IdRaggruppamento = 0;
            // A blank grouping id means 0. A non-numeric value makes Convert.ToInt32 throw a
            // FormatException here, outside the try, so it reaches the caller without the method's
            // error prefix.
            if (Documento.idRagguppamentoIncassi.Trim().Length > 0)
                IdRaggruppamento = Convert.ToInt32(Documento.idRagguppamentoIncassi);


            bool VerificaEstrattoContoMode = false;
            try
            {
                bool EstrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref List_Config, PublicData.getFileXmlConfigUtente(_context));
                // Both the edited file name and the original file name are passed. The shared
                // lists go by ref, so whatever RipristinaDaAnnullaModifica changes in them stays
                // in the shared state.
                Func_4List.RipristinaDaAnnullaModifica(Documento.NomeFileModificato, nomefilemodificato_aggiornato_da_xml_in_modifica, ref List_Config, ref List_Canvas, PublicData.getFileXmlConfigUtente(_context), pathSchedeArticolo + "/CANVAS.XML", ref List_Scadenze, pathSchedeArticolo + "/SCADENZE.XML", List_Docana, List_ModuliConfig, IdRaggruppamento, ref VerificaEstrattoContoMode, EstrattoContoDestinazione, List_TipiPagamento);

            }
            catch (Exception ex)
            {
                throw new Exception("annullaDocumentoModificato -->Errore durante il ricalcolo del magazzino,incassi,scadenze:" + ex.Message);
            }
        }



        /// <summary>
        /// Builds a new warehouse document in the shared Documento for the given document code. The
        /// generic customer record "C0000000" is deleted if present and created again, and only
        /// then is the document header initialised with that customer. CodiceDocumento must exist
        /// in List_Docana, or the FirstOrDefault check below dereferences null and throws.
        /// </summary>
        public static void CreaNuovoDocumentoMagazzino(string CodiceDocumento, List<string> GruppiMagazzinoReso)
        {
            string codiceCliente = "C0000000";
            AnagrafeManager anagramanager = new AnagrafeManager();
            if (anagramanager.GetAnagrafica(codiceCliente) != null)
                anagramanager.EliminaAnagrafica(codiceCliente);

            try
            {
                anagramanager.CreaClienteGenerico(CodiceDocumento, PublicData.List_Pagament);
            }
            catch (Exception ex)
            {
                throw new Exception("Errore durante la creazione del cliente generico per il documento di magazzino: " + ex.Message);
            }


            // Decimal places for amounts, quantities, prices and discounts, and the
            // variant-expansion flag, are read once here. They are used both by the header setup
            // and by the return generation below.
            int ndecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, "");
            int ndecimaliqta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, "");
            int ndecimalipre = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, "");
            int ndecimalisco = Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, "");
            bool espandiArticoliConVarianti = Configurazioni.getEspandiArticoliConVarianti(ref PublicData.List_Config, "");

            Documento = new STDT_Doctes();

            try
            {
                Documento.InizializzaTesta(PublicData.List_Docana, PublicData.List_Scadenze, PublicData.List_Notecli, PublicData.List_NoteAgente, PublicData.List_Config, PublicData.List_Cessionari, PublicData.List_DescOmaggi, PublicData.utente, codiceCliente, ndecimali, "", false, SOLLETIX.ApplicationStatic.NomeDittaLogon);
                // The code is set on the header before ImpostaNumero runs.
                Documento.CodiceDocumento = CodiceDocumento;
                Documento.ImpostaNumero(PublicData.List_Docana, PublicData.List_Config);
            }
            catch (Exception ex)
            {
                throw new Exception("Errore durante l'inizializzazione della testa del documento di magazzino: " + ex.Message);
            }


            // For a document type "R", a whole return document is generated from the given
            // warehouse groups. A non-null result replaces the document just initialised, header
            // included; a null result keeps the initialised one.
            if (PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == CodiceDocumento).TipoDocumento == "R")
            {
                STDT_Doctes Temp_Documento = MeldaVia.Func_Generiche.GeneraResoGlobale(PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_Config, PublicData.List_Cessionari, PublicData.utente, CodiceDocumento, PublicData.List_Pagament, PublicData.List_Prodalt, GruppiMagazzinoReso, espandiArticoliConVarianti, ndecimaliqta, ndecimalipre, ndecimalisco, ndecimali, "");
                if (Temp_Documento != null)
                    Documento = Temp_Documento;
            }
        }


        #region Esegue delle query ed operazioni sui dati....

        /// <summary>
        /// Opens a choice dialog listing the descrizione of each STCopiaRighe entry, in list order.
        /// The chosen position ends up in AlertMessage.OptionSelect, and CopiaRigheDocumento uses
        /// it as an index into the same list, so both calls depend on getList returning entries in
        /// the same order.
        /// </summary>
        public static void OpenOptionRigheDocumento(Activity activity, EventHandler<DialogClickEventArgs> conferma)
        {
            FragmentTransaction t = activity.FragmentManager.BeginTransaction();
            string[] lista = PublicData.STCopiaRighe.getList().Select(se => se.descrizione).ToArray();
            AlertMessage.ShowDialog("Seleziona operazione", t, AlertMessage.TipoAlert.Option, conferma, null, lista);
        }

        /// <summary>
        /// Applies the row-copy option chosen in the dialog to the shared Documento. A negative
        /// selection does nothing and returns false. Errors are shown in an error dialog and also
        /// give false instead of being thrown.
        /// </summary>
        public static bool CopiaRigheDocumento(Activity activity)
        {
            bool isOk = false;
            try
            {
                int indexSelect = AlertMessage.OptionSelect;
                if (indexSelect >= 0)
                {
                    PublicData.STCopiaRighe Option = PublicData.STCopiaRighe.getList()[indexSelect];
                    bool espandiArticoliConVarianti = Configurazioni.getEspandiArticoliConVarianti(ref List_Config, getFileXmlConfigUtente(activity));
                    int ndecimaliqta = Configurazioni.getNumeroDecimaliQta(ref List_Config, getFileXmlConfigUtente(activity));
                    int ndecimalipre = Configurazioni.getNumeroDecimaliPrezzi(ref List_Config, getFileXmlConfigUtente(activity));
                    int ndecimalisco = Configurazioni.getNumeroDecimaliSconti(ref List_Config, getFileXmlConfigUtente(activity));
                    bool getScontoListinoBase = Configurazioni.getScontoListinoBase(ref List_Config, getFileXmlConfigUtente(activity));
                    bool getScontoAssegnaScontoListinoZeroOVuoto = Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref List_Config, getFileXmlConfigUtente(activity));
                    int listinoBasePrezzo0 = Configurazioni.getListinoBasePrezzo0(ref List_Config, getFileXmlConfigUtente(activity));
                    VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO verificaValiditaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref List_Config, getFileXmlConfigUtente(activity));

                    bool riapplicaPrezzoPreDocumento = Configurazioni.getRiapplicaPrezzoPreDocumento(ref List_Config, getFileXmlConfigUtente(activity));
                    bool riapplicaPrezzoPreDocumentoGestionale = Configurazioni.getRiapplicaPrezzoPreDocumentoGestionale(ref List_Config, getFileXmlConfigUtente(activity));

                    bool getInizializzaRigaZero = Configurazioni.getInizializzaRigaZero(ref List_Config, getFileXmlConfigUtente(activity));

                    // QTA_VENDUTA and QTA_RESA copy rows from warehouse data with the chosen type,
                    // and PredDocumento copies from the shared pre-document list. The Documento
                    // option only starts the selection activity, so in that case true means the
                    // activity was launched, not that rows were copied. A type with no case also
                    // returns true.
                    switch (Option.tipo)
                    {
                        case Func_Generiche.CopiaRigheTipologie.QTA_VENDUTA:
                        case Func_Generiche.CopiaRigheTipologie.QTA_RESA:
                            Func_Generiche.CopiaRigheDaMagazzino(Option.tipo, ref PublicData.Documento,
                                PublicData.List_Docana,
                                PublicData.List_ModuliConfig,
                                PublicData.List_Config,
                                PublicData.List_Cessionari,
                                PublicData.utente,
                                PublicData.List_Pagament,
                                PublicData.List_Prodalt,
                                PublicData.List_SchedaArticolo,
                                espandiArticoliConVarianti,
                                ndecimaliqta,
                                ndecimalipre,
                                ndecimalisco,
                                getScontoListinoBase,
                                getScontoAssegnaScontoListinoZeroOVuoto, listinoBasePrezzo0, verificaValiditaListiniPersonalizzati, getInizializzaRigaZero);
                            break;
                        case Func_Generiche.CopiaRigheTipologie.PredDocumento:
                            // The schedule path comes from a string resource whose "@ditta"
                            // placeholder is replaced with the logged-on company name.
                            var pathSchedeArticolo = PublicData.FilePathXML + activity.GetString(Resource.String.path_schedaarticolo).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                            Func_Generiche.CopiaRigheDaPredocumento(ref PublicData.Documento,
                                ref PublicData.List_Predocumento,
                                PublicData.List_Docana,
                                PublicData.List_ModuliConfig,
                                PublicData.List_Config,
                                PublicData.List_Cessionari,
                                PublicData.utente,
                                PublicData.List_Pagament,
                                PublicData.List_Prodalt,
                                PublicData.List_SchedaArticolo,
                                PublicData.List_Listini,
                                espandiArticoliConVarianti,
                                ndecimaliqta,
                                ndecimalipre,
                                ndecimalisco,
                                getScontoListinoBase,
                                getScontoAssegnaScontoListinoZeroOVuoto, listinoBasePrezzo0, verificaValiditaListiniPersonalizzati, riapplicaPrezzoPreDocumento, riapplicaPrezzoPreDocumentoGestionale, getInizializzaRigaZero, pathSchedeArticolo, "");
                            break;
                        case Func_Generiche.CopiaRigheTipologie.Documento:
                            Intent intent = new Intent(activity, typeof(ac_DocumentoGestione));
                            intent.PutExtra("CHIAMANTE", "SELEZIONA");
                            // Request code 100 identifies this selection when the result comes
                            // back to the calling activity, and the extra CHIAMANTE=SELEZIONA is
                            // set on the intent.
                            activity.StartActivityForResult(intent, 100);
                            break;

                    }
                    isOk = true;
                }

            }
            catch (Exception ex)
            {
                FragmentTransaction t = activity.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la copia delle righe documento:\r\n" + ex.Message, t, AlertMessage.TipoAlert.Errore);
            }

            return isOk;
        }

        /// <summary>
        /// Copies rows from the document saved at FilePathDocumento into the shared Documento. The
        /// source is loaded into a local object with throwaway lists, so only Documento changes.
        /// Non-blank load text makes the method return false without a message. Exceptions show an
        /// error dialog and also return false.
        /// </summary>
        public static bool CopiaRigheDocumentoSelezionato(Activity activity, string FilePathDocumento)
        {
            bool isOk = false;
            try
            {
                bool espandiArticoliConVarianti = Configurazioni.getEspandiArticoliConVarianti(ref List_Config, getFileXmlConfigUtente(activity));
                int ndecimaliqta = Configurazioni.getNumeroDecimaliQta(ref List_Config, getFileXmlConfigUtente(activity));
                int ndecimalipre = Configurazioni.getNumeroDecimaliPrezzi(ref List_Config, getFileXmlConfigUtente(activity));
                int ndecimalisco = Configurazioni.getNumeroDecimaliSconti(ref List_Config, getFileXmlConfigUtente(activity));
                bool getScontoListinoBase = Configurazioni.getScontoListinoBase(ref List_Config, getFileXmlConfigUtente(activity));
                bool getScontoAssegnaScontoListinoZeroOVuoto = Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref List_Config, getFileXmlConfigUtente(activity));
                int listinoBasePrezzo0 = Configurazioni.getListinoBasePrezzo0(ref List_Config, getFileXmlConfigUtente(activity));
                VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO verificaValiditaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref List_Config, getFileXmlConfigUtente(activity));
                bool getInizializzaRigaZero = Configurazioni.getInizializzaRigaZero(ref List_Config, getFileXmlConfigUtente(activity));

                STDT_Doctes DocumentoCopiaDaGestire = new STDT_Doctes();
                List<STDT_Config> l1 = new List<STDT_Config>();
                List<STDT_Canvas> l2 = new List<STDT_Canvas>();
                List<STDT_Scadenze> l3 = new List<STDT_Scadenze>();
                if (Func_Serializer.DoctesFromXML(ref DocumentoCopiaDaGestire, FilePathDocumento, "", false, ref l1, ref l2, "", "", ref l3, "").Trim().Length == 0)
                {
                    MeldaVia.Func_Generiche.CopiaRigheDaDocumento(ref PublicData.Documento, DocumentoCopiaDaGestire,
                        PublicData.List_Docana,
                        PublicData.List_ModuliConfig,
                        PublicData.List_Config,
                        PublicData.List_Cessionari,
                        PublicData.utente,
                        PublicData.List_Pagament,
                        PublicData.List_Prodalt,
                        PublicData.List_SchedaArticolo,
                        espandiArticoliConVarianti,
                        ndecimaliqta,
                        ndecimalipre,
                        ndecimalisco,
                        getScontoListinoBase,
                        getScontoAssegnaScontoListinoZeroOVuoto,
                        listinoBasePrezzo0,
                        verificaValiditaListiniPersonalizzati,
                        getInizializzaRigaZero);
                    isOk = true;
                }
            }
            catch (Exception ex)
            {
                FragmentTransaction t = activity.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la copia delle righe documento:\r\n" + ex.Message, t, AlertMessage.TipoAlert.Errore);
            }

            return isOk;
        }
        #endregion

        /// <summary>
        /// Lists the company folder names under DATI/4DITTA, creating DATI and 4DITTA first if
        /// needed. On a fresh install the result is an empty list, not an error. Any exception is
        /// replaced by one that gives only the base path, and its original message is dropped.
        /// </summary>
        public static List<string> Ditte
        {
            get
            {
                List<string> list = new List<string>();

                try
                {
                    list = new List<string>();
                    string documenti4ditta = FilePathXML + "/DATI/";

                    if (!Directory.Exists(documenti4ditta))
                        Directory.CreateDirectory(documenti4ditta);

                    documenti4ditta = documenti4ditta + "4DITTA/";
                    if (!Directory.Exists(documenti4ditta))
                        Directory.CreateDirectory(documenti4ditta);

                    if (Directory.Exists(documenti4ditta))
                    {
                        foreach (string f in Directory.GetDirectories(documenti4ditta))
                        {
                            // Keeps the text after the last "/". For example,
                            // "/base/DATI/4DITTA/D1" gives "D1".
                            string nomedomgn = f.Substring(f.LastIndexOf("/") + 1, f.Length - f.LastIndexOf("/") - 1);

                            list.Add(nomedomgn);
                        }
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Errore durante la ricerca delle ditte:" + FilePathXML + " ");
                }

                return list;
            }
        }



        /// <summary>
        /// Finds the company code for the logged-on company by comparing trimmed names. It returns
        /// an empty string when no entry matches or the entry's code is null.
        /// </summary>
        public static string getCodiceDitta()
        {
            string codiceDitta = "";
            STDT_CodiciDitte itmDitta = List_CodiciDitte.FirstOrDefault(fi => fi.DITTA.Trim() == SOLLETIX.ApplicationStatic.NomeDittaLogon.Trim());
            if (itmDitta != null && itmDitta.CODICE_DITTA != null)
                codiceDitta = itmDitta.CODICE_DITTA;
            return codiceDitta;
        }


        /// <summary>
        /// Normalises a decimal field in place. Dots become commas, and if more than one comma
        /// remains, only the last stays as the decimal separator. For example, "1.234,5" becomes
        /// "1,234,5", then "1234" + ",5" = "1234,5", and the caret moves back one place.
        /// Exceptions, including SetSelection with an out-of-range position, are swallowed and the
        /// field keeps any text already assigned.
        /// </summary>
        public static void ValidateDecimalNumber(ref EditText txt)
        {
            try
            {
                string txtValue = txt.Text;
                txtValue = txtValue.Replace(".", ",");
                int selectPosition = txt.SelectionStart;
                if (txtValue.Count(fi => fi == ',') > 1)
                {
                    string parteintera = txtValue.Substring(0, txtValue.LastIndexOf(",")).Replace(",", "");
                    string decimale = txtValue.Substring(txtValue.LastIndexOf(","));
                    txtValue = parteintera + decimale;
                    selectPosition = selectPosition - 1;
                }
                txt.Text = txtValue;
                if (selectPosition >= 0)
                    txt.SetSelection(selectPosition);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does the same separator merge, then parses the value and rewrites it with two decimals
        /// and a thousands separator. Convert.ToDecimal uses the current culture, so the comma form
        /// parses as a decimal only where the comma is that culture's separator. Empty or
        /// unparsable text throws before the field is assigned, and the catch leaves it unchanged.
        /// </summary>
        public static void ValidateDecimalMigliaia(ref EditText txt)
        {
            try
            {
                int selectPosition = txt.SelectionStart;
                string txtValue = txt.Text;
                txtValue = txtValue.Replace(".", ",");

                if (txtValue.Count(fi => fi == ',') > 1)
                {
                    string parteintera = txtValue.Substring(0, txtValue.LastIndexOf(",")).Replace(",", "");
                    string decimale = txtValue.Substring(txtValue.LastIndexOf(","));
                    txtValue = parteintera + decimale;
                    selectPosition = selectPosition - 1;
                }

                decimal val = Convert.ToDecimal(txtValue);
                txtValue = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), val);
                txt.Text = txtValue;
                if (selectPosition >= 0)
                    txt.SetSelection(selectPosition);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Text-only form of the same merge: "1.234,5" returns "1234,5". A null value throws in the
        /// try, and the catch calls Replace on it again, so the NullReferenceException reaches the
        /// caller.
        /// </summary>
        public static string ValidateDecimalNumber(string valore)
        {
            string valoreVal;
            try
            {

                valore = valore.Replace(".", ",");
                if (valore.Count(fi => fi == ',') > 1)
                {
                    string parteintera = valore.Substring(0, valore.LastIndexOf(",")).Replace(",", "");
                    string decimale = valore.Substring(valore.LastIndexOf(","));
                    valore = parteintera + decimale;
                }
                valoreVal = valore;
            }
            catch (Exception)
            {
                valoreVal = valore.Replace(".", "");
            }

            return valoreVal;
        }


        /// <summary>
        /// Saves one printer as the default. The shared list is replaced with a single entry and
        /// the whole list is written to the XML file named by a string resource, so any earlier
        /// default is overwritten. Non-blank serializer text is thrown, and the catch rethrows it
        /// with only the message kept.
        /// </summary>
        public static void SaveStampanteDefault(Context _context, string name, string address, TipoStampante tipo, int Speed, string CodiceStampante, int ShiftChar, int RigheVuoteTesta, int RigheVuotePiede, int PausaCopia)
        {
            try
            {
                PublicData.List_StampanteDefault = new List<STDT_StampanteDefault>();
                STDT_StampanteDefault itm = new STDT_StampanteDefault();
                itm.NAME = name;
                itm.ADDRESS = address;
                itm.tipo = tipo;
                itm.Speed = Speed;
                itm.ShiftChar = ShiftChar;
                itm.RigheVuoteTesta = RigheVuoteTesta;
                itm.RigheVuotePiede = RigheVuotePiede;
                itm.CodiceStampante = CodiceStampante;
                itm.PausaCopia = PausaCopia;


                PublicData.List_StampanteDefault.Add(itm);
                string filexml = PublicData.FilePathXML + _context.GetString(Resource.String.PathStampantiDefault);
                string rt = Func_Serializer.ListToXML<STDT_StampanteDefault>(ref List_StampanteDefault, filexml);
                if (rt.Trim().Length > 0)
                    throw new Exception(rt);
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// Like the two getters below, this reads the first saved default printer and returns 0
        /// when none has been saved.
        /// </summary>
        public static int getShiftCaratteriStampanteDefaultBluetooth()
        {
            int retvalue = 0;
            if (PublicData.List_StampanteDefault.Count > 0)
                retvalue = PublicData.List_StampanteDefault[0].ShiftChar;
            return retvalue;
        }



        public static int getRigheVuoteTestaStampanteDefaultBluetooth()
        {
            int retvalue = 0;
            if (PublicData.List_StampanteDefault.Count > 0)
                retvalue = PublicData.List_StampanteDefault[0].RigheVuoteTesta;
            return retvalue;
        }
        public static int getRigheVuotePiedeStampanteDefaultBluetooth()
        {
            int retvalue = 0;
            if (PublicData.List_StampanteDefault.Count > 0)
                retvalue = PublicData.List_StampanteDefault[0].RigheVuotePiede;
            return retvalue;
        }


        /// <summary>
        /// Gathers the image settings and passes them with the target view to
        /// BitmapUtilsProdotti.FetchImage. These are the local image folder, base URL, image
        /// format, whether to download from the URL, and the extension name. The extension name
        /// comes from Enum.GetName, which yields null if the configured value is not a defined
        /// member of EstensioniImmagini. The string returned is FetchImage's result.
        /// </summary>
        public static string VisualizzazioneImmaginiProdotti(Activity activity, object iMview, string codice, string variante1, string variante2)
        {
            string PathImmagini = getPathImmagini();
            string Urlimmagini = Configurazioni.getUrlImmaggini(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            Configurazioni.FormatoImmagineArticolo formatoImmagineArticolo = Configurazioni.getFormatoImmagineArticolo(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));

            bool getDownloadImageFromUrl = Configurazioni.getDownloadImageFromUrl(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            var enumerationValues = Configurazioni.getEstensioneImmagineArticolo(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            string extensioneImmagineArticolo = System.Enum.GetName(typeof(MeldaVia.Configurazioni.EstensioniImmagini), enumerationValues);

            return BitmapUtilsProdotti.FetchImage(activity, PathImmagini, Urlimmagini, formatoImmagineArticolo, iMview, codice, variante1, variante2, getDownloadImageFromUrl, extensioneImmagineArticolo);
        }

        /// <summary>
        /// Uses the same settings as the method above but calls GetImageUrl without a view. It
        /// returns the name it reports and passes its image file name out through
        /// nome_file_immagine.
        /// </summary>
        public static string CercaImmagineProdotto(Activity activity, string codice, string variante1, string variante2, out string nome_file_immagine)
        {
            string PathImmagini = getPathImmagini();
            string Urlimmagini = Configurazioni.getUrlImmaggini(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            Configurazioni.FormatoImmagineArticolo formatoImmagineArticolo = Configurazioni.getFormatoImmagineArticolo(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            bool getDownloadImageFromUrl = Configurazioni.getDownloadImageFromUrl(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            var enumerationValues = Configurazioni.getEstensioneImmagineArticolo(ref PublicData.List_Config, getFileXmlConfigUtente(activity.ApplicationContext));
            string extensioneImmagineArticolo = System.Enum.GetName(typeof(MeldaVia.Configurazioni.EstensioniImmagini), enumerationValues);


            string nome_file_loaded = BitmapUtilsProdotti.GetImageUrl(activity, PathImmagini, Urlimmagini, formatoImmagineArticolo, codice, variante1, variante2, getDownloadImageFromUrl, extensioneImmagineArticolo, out nome_file_immagine);
            return nome_file_loaded;
        }

        /// <summary>
        /// Treats any ImageView, subclasses included, as an ImageView and any other view as an
        /// ImageSwitcher.
        /// </summary>
        private static void SetTagObject(object iMview, string nome_file_immagine)
        {
            if (iMview is ImageView)
                ((ImageView)iMview).Tag = nome_file_immagine;
            else
                ((ImageSwitcher)iMview).Tag = nome_file_immagine;
        }

        /// <summary>
        /// Joins the link ids with ";", for example [3, 7, 12] gives "3;7;12", and an empty list
        /// gives "". The separator check works because an int never renders as blank text, so only
        /// the first item gets no leading ";".
        /// </summary>
        public static string getLegamiCanvasUpdate(List<int> LegamiCanvasUpdate)
        {
            string ret = "";
            foreach (int itm in LegamiCanvasUpdate)
            {
                if (ret.Trim().Length > 0)
                    ret += ";";
                ret += itm;
            }
            return ret;
        }




    }


}
