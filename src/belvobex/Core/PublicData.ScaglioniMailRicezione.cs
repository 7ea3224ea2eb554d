/*
 * Holds process-wide static state for the PublicData partial class, plus a few helpers that use
 * it. The helpers render discount brackets into an Android TableLayout, show agent notes in a
 * dialog, send email with attachments, and check an FTP import folder for incoming files. The
 * table builder creates each of its cells through makeTableRowWithText. FtpFilesDaRicevere reads
 * its settings through Configurazioni, passing List_Config by reference together with
 * getFileXmlConfigUtente(context). It then picks a host from the current network, lists the remote
 * folder and saves a trace through WriteLogFileDaRicevere. Because every field is static, any code
 * that replaces or clears a list changes it for every reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Android.Content;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Provider;
using System.Net.NetworkInformation;
using Android.Net;
using iTextSharp.text.pdf;
using static MeldaVia.Configurazioni;
using MeldaVia;
using Object = Java.Lang.Object;
using Android.Runtime;

using static MeldaVia.Func_Generiche;

using Android.Content.PM;

using Android.Support.V4.Content;
using Java.IO;


namespace belvobex.Core
{
    partial class PublicData
    {

        public static bool OnLoadDati = false;
        public static LocationListener location_listener = null;
        public static STDT_Utenti utente = new STDT_Utenti();
        public static int mThemeId = -1;
        /// <summary>
        /// Exactly two theme labels, reachable at indexes 0 and 1.
        /// </summary>
        public static string[] mSwitchTheme = new string[]
        {
            "Day",
            "Night"
        };
        public static int mLabelIndex = 1;
        public static bool CaricamentoArchiviXML = false;
        public static bool CaricamentoArchiviDaImport = false;
        /// <summary>
        /// Every list starts empty rather than null, so readers can call Count or iterate before
        /// any load has run. DisplayAlertNoteAgente, for example, reads List_NoteAgente.Count
        /// directly.
        /// </summary>
        public static List<STDL_StructArchivio> List_StructArchivi = new List<STDL_StructArchivio>();
        public static List<string> Archivi = new List<string>();
        public static List<STDT_ArticoliSbloccati> List_ArticoliSbloccati = new List<STDT_ArticoliSbloccati>();
        public static List<STDT_RiassegnaSconti> List_RiassegnaSconti = new List<STDT_RiassegnaSconti>();
        public static List<STDT_BlackList> List_BlackList = new List<STDT_BlackList>();
        public static List<STDT_Canvas> List_Canvas = new List<STDT_Canvas>();
        public static List<STDT_CanvasGruppo> List_CanvasGruppo = new List<STDT_CanvasGruppo>();
        public static List<STDT_CanvasElemento> List_CanvasElemento = new List<STDT_CanvasElemento>();
        public static List<STDT_CauCliGru> List_CauCliGru = new List<STDT_CauCliGru>();
        public static List<STDT_Cessionari> List_Cessionari = new List<STDT_Cessionari>();
        public static List<STDT_Config> List_Config = new List<STDT_Config>();
        public static List<STDT_DescOmaggi> List_DescOmaggi = new List<STDT_DescOmaggi>();
        public static List<STDT_Docana> List_Docana = new List<STDT_Docana>();

        public static List<STDT_DocArt> List_DocArt = new List<STDT_DocArt>();
        public static List<STDT_Disponibile> List_Disponibile = new List<STDT_Disponibile>();
        public static List<STDT_DistintaVersamento> List_DistintaVersamento = new List<STDT_DistintaVersamento>();
        public static List<STDT_FinegiornataTestata> List_FinegiornataTestata = new List<STDT_FinegiornataTestata>();
        public static List<STDT_Frequenti> List_Frequenti = new List<STDT_Frequenti>();
        /// <summary>
        /// List_GridDocumenti and List_GridEC share the STDT_Grid type but are separate lists, so
        /// filling one leaves the other unchanged.
        /// </summary>
        public static List<STDT_Grid> List_GridDocumenti = new List<STDT_Grid>();
        public static List<STDT_Grid> List_GridEC = new List<STDT_Grid>();
        public static List<STDT_Sconti> List_Sconti = new List<STDT_Sconti>();
        public static List<STDT_IvaRidotta> List_IvaRidotta = new List<STDT_IvaRidotta>();
        public static List<STDT_IvaSc> List_IvaSc = new List<STDT_IvaSc>();
        public static List<STDT_ListConf> List_ListConf = new List<STDT_ListConf>();
        public static List<STDT_ListEvol> List_ListEvol = new List<STDT_ListEvol>();
        public static List<STDT_Listini> List_Listini = new List<STDT_Listini>();
        public static List<STDT_Macchinario> List_Macchinario = new List<STDT_Macchinario>();
        public static bool GestioneVarianti = false;
        public static List<STDT_Maggrp> List_Maggrp = new List<STDT_Maggrp>();
        public static List<STDT_MaxQtaVendibile> List_MaxQtaVendibile = new List<STDT_MaxQtaVendibile>();
        public static List<STDT_NoteAgente> List_NoteAgente = new List<STDT_NoteAgente>();
        public static List<STDT_Notecli> List_Notecli = new List<STDT_Notecli>();
        public static List<STDT_NotecliArt> List_NotecliArt = new List<STDT_NotecliArt>();
        public static List<STDT_Notecon> List_Notecon = new List<STDT_Notecon>();
        public static List<STDT_Offerte> List_Offerte = new List<STDT_Offerte>();
        public static List<STDT_Pagament> List_Pagament = new List<STDT_Pagament>();
        public static List<STDT_Predocumento> List_Predocumento = new List<STDT_Predocumento>();

        public static List<STDT_Prodalt> List_Prodalt = new List<STDT_Prodalt>();
        public static List<STDT_PagXArt> List_PagXArt = new List<STDT_PagXArt>();
        public static List<STDT_PagUltimaFat> List_PagUltimaFat = new List<STDT_PagUltimaFat>();
        public static List<STDT_PagSpese> List_PagSpese = new List<STDT_PagSpese>();
        public static List<STDT_Referenze> List_Referenze = new List<STDT_Referenze>();
        public static List<STDT_Scadenze> List_Scadenze = new List<STDT_Scadenze>();
        public static List<STDT_SchedaArticolo> List_SchedaArticolo = new List<STDT_SchedaArticolo>();
        public static List<STDT_Storico> List_Storico = new List<STDT_Storico>();
        public static List<STDT_ConfigRepBC> List_ConfigRepBC = new List<STDT_ConfigRepBC>();
        public static List<STDT_RepBC> List_RepBC = new List<STDT_RepBC>();
        public static List<STDT_CodiciDitte> List_CodiciDitte = new List<STDT_CodiciDitte>();
        public static List<STDT_Utenti> List_Utenti = new List<STDT_Utenti>();
        public static List<STDT_Utenti_Ruoli> List_Utenti_Ruoli = new List<STDT_Utenti_Ruoli>();

        public static List<STDT_Utenti_Funzioni> List_Utenti_Funzioni = new List<STDT_Utenti_Funzioni>();
        public static List<STDT_Utenti_FunzioniDisabilitate> List_Utenti_FunzioniDisabilitate = new List<STDT_Utenti_FunzioniDisabilitate>();
        public static List<STDT_ListeDettaglio> List_ListeDettaglio = new List<STDT_ListeDettaglio>();

        /// <summary>
        /// List_Stampe and List_StampeServer hold the same record type in two independent lists.
        /// </summary>
        public static List<STDT_Stampe> List_Stampe = new List<STDT_Stampe>();
        public static List<STDT_Stampe> List_StampeServer = new List<STDT_Stampe>();
        public static List<STDT_Stampanti> List_Stampanti = new List<STDT_Stampanti>();

        public static List<STDT_TipiPagamento> List_TipiPagamento = new List<STDT_TipiPagamento>();

        public static List<STDT_ModuliConfig> List_ModuliConfig = new List<STDT_ModuliConfig>();

        public static List<STDT_FunzioniModuliStampe> List_FunzioniModuliStampe = new List<STDT_FunzioniModuliStampe>();
        public static List<STDT_StampanteDefault> List_StampanteDefault = new List<STDT_StampanteDefault>();

        public static List<STDT_ReportPreferiti> List_ReportPreferiti = new List<STDT_ReportPreferiti>();
        public static List<STDT_ReportFineGiornata> List_ReportFineGiornata = new List<STDT_ReportFineGiornata>();

        public static List<STDT_CONF_MENU> List_ConfigurazioneMenu = new List<STDT_CONF_MENU>();




        public static List<STDO_Lista4Elenco> List4Elenco = new List<STDO_Lista4Elenco>();
        /// <summary>
        /// Same element type as List_Config, but a distinct list. Code that fills one does not fill
        /// the other.
        /// </summary>
        public static List<STDT_Config> List_ConfigDefault = new List<STDT_Config>();


        public static List<STDO_Moduli> List_Moduli = new List<STDO_Moduli>();

        /// <summary>
        /// These five lists all use STDT_GENERICO and differ only by which list a loader puts the
        /// rows into.
        /// </summary>
        public static List<STDT_GENERICO> List_CucinaPrevalente = new List<STDT_GENERICO>();
        public static List<STDT_GENERICO> List_FasciaPrezzo = new List<STDT_GENERICO>();
        public static List<STDT_GENERICO> List_TipologiaLocale = new List<STDT_GENERICO>();
        public static List<STDT_GENERICO> List_TipoSegnalazioneLogistica = new List<STDT_GENERICO>();
        public static List<STDT_GENERICO> List_TipoSegnalazioneProdotto = new List<STDT_GENERICO>();



        public static List<STDT_CONFIG_DISTINTA_VERSAMENTO> List_ConfigDistintaVersamento = new List<STDT_CONFIG_DISTINTA_VERSAMENTO>();
        public static List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamentoTagli = new List<STDT_DISTINTA_VERSAMENTO>();
        public static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STDT_CONFIG_ANAGRAFE CONF_ANAGRAFE = new PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STDT_CONFIG_ANAGRAFE();


        public static bool CaricaListaEstesaMagart = false;
        /// <summary>
        /// A single private instance, created when PublicData is first initialised and shared by
        /// all members of the partial class.
        /// </summary>
        static ConsultaArchivi consultaarchivi = new ConsultaArchivi();
        public static bool SalvaDocumentoFinish = false;

        public static bool _AccodaStampaReport = false;

    

        #region COPIA RIGHE

        /// <summary>
        /// Pairs a CopiaRigheTipologie value with the label shown for it.
        /// </summary>
        public class STCopiaRighe
        {
            public Func_Generiche.CopiaRigheTipologie tipo { get; set; }
            public string descrizione { get; set; }

            /// <summary>
            /// Builds a new four-entry list on every call, in the order QTA_VENDUTA, QTA_RESA,
            /// PredDocumento, Documento. A caller can reorder or remove entries without affecting
            /// other callers.
            /// </summary>
            public static List<STCopiaRighe> getList()
            {
                return new List<STCopiaRighe>()
                {
                    new STCopiaRighe(){tipo= Func_Generiche.CopiaRigheTipologie.QTA_VENDUTA,descrizione= "Quantità Venduta"},
                    new STCopiaRighe(){tipo=Func_Generiche.CopiaRigheTipologie.QTA_RESA, descrizione= "Quantità Resa"},
                    new STCopiaRighe(){tipo=Func_Generiche.CopiaRigheTipologie.PredDocumento, descrizione= "Predocumento"},
                    new STCopiaRighe(){tipo=Func_Generiche.CopiaRigheTipologie.Documento, descrizione= "Documenti"}
                };
            }
        }

        #endregion




        #region TABELLE DI COMODO


        /// <summary>
        /// Builds a grid with a four-column header (blank, REFERENZE, QUANTITA, FATTURATO) and one
        /// row per bracket, with rows sorted by CLASSE. Each data cell shows "threshold =
        /// discount%" and, when an upper threshold exists, appends " ( &gt;upper =
        /// upperdiscount%)". A bracket with no discount data for a column shows "-" in that cell.
        /// </summary>
        public static TableLayout SetTabellaScaglioniSconti(List<ReturnScontiScaglione> ListScaglioni, Context context)
        {
            TableLayout tl1 = new TableLayout(context);
            tl1.RemoveAllViews();
            // Padding is 20 pixels on every side, around the whole table.
            tl1.SetPadding(20, 20, 20, 20);


            var tr1 = new TableRow(context);
            // The first header cell is left blank because that column holds each row's CLASSE.
            var txt10 = makeTableRowWithText(context, "", "", 0, 0, Resource.Drawable.cell_top_style_columns, GravityFlags.Center);
            tr1.AddView(txt10);

            txt10 = makeTableRowWithText(context, "", "REFERENZE", 0, 0, Resource.Drawable.cell_top_style_columns, GravityFlags.Center);
            tr1.AddView(txt10);

            txt10 = makeTableRowWithText(context, "", "QUANTITA", 0, 0, Resource.Drawable.cell_top_style_columns, GravityFlags.Center);
            tr1.AddView(txt10);                 

            txt10 = makeTableRowWithText(context, "", "FATTURATO", 0, 0, Resource.Drawable.cell_top_style_columns, GravityFlags.Center);
            tr1.AddView(txt10);


            tl1.AddView(tr1);

            // OrderBy sorts a copy, so the caller's list keeps its own order.
            foreach (var ob in ListScaglioni.OrderBy(o=>o.CLASSE).ToList())
            {
                tr1 = new TableRow(context);

                // The CLASSE cell uses the header background so the first column reads as a row
                // label.
                txt10 = makeTableRowWithText(context, "", ob.CLASSE, 0, 0, Resource.Drawable.cell_top_style_columns, GravityFlags.Center);
                tr1.AddView(txt10);


                string text = "";
            
                // The cell gets text when any of the three values is non-zero, but each part needs
                // its own threshold above zero. Example: Referenze 10, ScontoReferenze 5,
                // ReferenzeUP 20, ScontoReferenzeUP 8 gives "10 = 5% ( >20 = 8%)", formatted by
                // GetFormatoDecimaliZeroSeparatoreMigliaia(2). If ScontoReferenze is non-zero
                // while both Referenze and ReferenzeUP are 0, the cell stays empty instead of
                // showing "-".
                if (ob.ScontoReferenze != 0 || ob.ReferenzeUP != 0 || ob.ScontoReferenzeUP != 0)
                {
                    if (ob.Referenze>0)
                        text = string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.Referenze) + " = " + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ScontoReferenze) + "%";
                    // Uses += so the upper part is appended after the base part. When Referenze is
                    // 0, the cell starts directly with " ( >".
                    if (ob.ReferenzeUP>0)
                        text += " ( >" + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ReferenzeUP) + " = " + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ScontoReferenzeUP) + "%)";
                }
                else
                {
                    text = "-";
                }

                txt10 = makeTableRowWithText(context, "", text, 0, 0, Resource.Drawable.cell_style_columns, GravityFlags.Center);
                tr1.AddView(txt10);


                // Must be reset before the next column because the upper-threshold branch appends
                // to text. Without this reset, the REFERENZE text would carry over into QUANTITA.
                text = "";
                // Same rule as the REFERENZE column, applied to Quantita, QuantitaUP and their
                // discounts.
                if (ob.ScontoQuantita != 0 || ob.QuantitaUP!=0 || ob.ScontoQuantitaUP!=0)
                {
                    if(ob.Quantita>0)
                        text = string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.Quantita) + " = "  + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ScontoQuantita) + "%";
                    if (ob.QuantitaUP > 0)
                        text += " ( >" + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.QuantitaUP) + " = " + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ScontoQuantitaUP) + "%)";
                }
                else
                {
                    text = "-";
                }

                txt10 = makeTableRowWithText(context, "", text, 0, 0, Resource.Drawable.cell_style_columns, GravityFlags.Center);
                tr1.AddView(txt10);

                text = "";
                // Same rule again, applied to Fatturato and FatturatoUP.
                if (ob.ScontoFatturato != 0 || ob.FatturatoUP!=0 || ob.ScontoFatturatoUP!=0)
                {
                    if (ob.Fatturato > 0)
                        text = string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.Fatturato) + " = " + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ScontoFatturato) + "%";
                    if (ob.FatturatoUP > 0)
                        text += " ( >" + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.FatturatoUP) + " = " + string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), ob.ScontoFatturatoUP) + "%)";
                }
                else
                {
                    text = "-";
                }

                txt10 = makeTableRowWithText(context, "", text, 0, 0, Resource.Drawable.cell_style_columns, GravityFlags.Center);
                tr1.AddView(txt10);

                // The row is added only after all four cells exist, so every data row has the same
                // column count as the header.
                tl1.AddView(tr1);

            }

            return tl1;
        }

        /// <summary>
        /// Creates one cell as a TextView with black 20-dip text, 5-pixel padding, the given
        /// background drawable and the given gravity. A width or height of 0 or less is not
        /// applied, so that dimension is left to the TableLayout. Every call in this file passes 0
        /// for both.
        /// </summary>
        public static TextView makeTableRowWithText(Context context, string tag, string text, int width, int fixedHeightInPixels, int BackgroundCell, GravityFlags align)
        {
            int w = context.Resources.DisplayMetrics.WidthPixels;
            TextView txt1 = new TextView(context);
            txt1.Tag = tag;
            txt1.Text = text;
            txt1.SetTextColor(Android.Graphics.Color.Black);
            txt1.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);
            if (width > 0)
                txt1.SetWidth(width);
            if (fixedHeightInPixels > 0)
                txt1.SetHeight(fixedHeightInPixels);
            txt1.SetPadding(5, 5, 5, 5);
            txt1.SetBackgroundResource(BackgroundCell);
            txt1.Gravity = align;
            return txt1;
        }

        #endregion



        #region ALERT DI MESSAGGIO
        /// <summary>
        /// Shows a dialog only when the configuration enables agent notes in the menu and at least
        /// one note is loaded. Otherwise it does nothing.
        /// </summary>
        public static void DisplayAlertNoteAgente(Context _context)
        {
            if(Configurazioni.getDisplayNoteAgenteMenu(ref List_Config, PublicData.getFileXmlConfigUtente(_context)))
            {

                if (PublicData.List_NoteAgente.Count > 0)
                {
                    string msg = "";
                    // Notes are joined in RIGA order, one description per line.
                    foreach (var ob in PublicData.List_NoteAgente.OrderBy(ob => ob.RIGA).ToList())
                    {
                        // A newline is added only once msg already holds visible text.
                        // Descriptions "", "A", "B" give "A" followed by "B" on the next line,
                        // with no leading blank line.
                        if (msg.Trim().Length > 0)
                            msg += System.Environment.NewLine;
                        msg += ob.Descrizione;
                    }

                    // The context is cast to Activity to reach its FragmentManager, so the caller
                    // must pass an Activity.
                    var transaction = ((Activity)_context).FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(
                    msg, transaction,
                    AlertMessage.TipoAlert.Avviso,
                    null,
                    null,
                    null,
                    null, null, AlertMessage.TextType.NONE,
                    AlertMessage.FontType.MONOSPACE

);
                }
            }


        }
        #endregion





        #region SENDMAIL

        /// <summary>
        /// Attaches nothing when List_FilesAllegare is null. With more than one file, it zips them
        /// all into getPathStampeResult() + nome_file_compress + ".zip" and attaches that archive.
        /// With exactly one file, it attaches that file directly. destinatari is passed as the only
        /// element of the recipients array, so it is sent as a single string.
        /// </summary>
        public static void SendMail(Activity _activity,string destinatari,List<string> List_FilesAllegare,string nome_file_compress,string oggetto_mail,string corpo_mail, bool GmailDefault)
        {
            string pathFile = "";
            if (List_FilesAllegare != null) {
                if (List_FilesAllegare.Count > 1)
                {

                    var Files = List_FilesAllegare.ToArray();

                    pathFile = getPathStampeResult() + nome_file_compress + ".zip";
                    // The archive must be written before the FileProvider URI is built below,
                    // because the URI points at this path.
                    Compress.CompressFiles(Files, pathFile);

                }
                else
                {
                    pathFile = List_FilesAllegare[0];
                }
            }



            // The File object is created even when pathFile is empty. It is only used when a list
            // was supplied.
            Java.IO.File filetoAttach = new Java.IO.File(pathFile);


            Intent emailIntent = new Intent(Intent.ActionSend);
            emailIntent.PutExtra(Intent.ExtraEmail, new string[] { destinatari });
            emailIntent.PutExtra(Intent.ExtraSubject, oggetto_mail);
            emailIntent.PutExtra(Intent.ExtraText, corpo_mail);
            if (List_FilesAllegare != null)
            {
                // A content URI from FileProvider lets the receiving mail app read a file in this
                // app's storage.
                Android.Net.Uri uri = FileProvider.GetUriForFile(_activity, "norbeno.android.fileprovider", filetoAttach);

                // SetFlags replaces any earlier flags and grants the receiving app read access to
                // the attached URI.
                emailIntent.SetFlags(ActivityFlags.GrantReadUriPermission);

                emailIntent.PutExtra(Intent.ExtraStream, uri);
            }
            // The message/rfc822 type limits matching activities to those that accept email
            // messages.
            emailIntent.SetType("message/rfc822");

            if (GmailDefault)
            {
                // Among the activities that can handle this intent, it takes the first whose
                // package name ends in "gm" or whose activity name contains "gmail" in any case.
                // If none matches, the intent stays unpinned and the system picks the handler.
                ResolveInfo info = _activity.PackageManager.QueryIntentActivities(emailIntent, 0).FirstOrDefault(fi => fi.ActivityInfo.PackageName.EndsWith("gm") || fi.ActivityInfo.Name.ToLower().Contains("gmail"));
                if (info != null)
                    emailIntent.SetClassName(info.ActivityInfo.PackageName, info.ActivityInfo.Name);
            }
            _activity.StartActivity(emailIntent);
        }



        #endregion

        #region FTP A: FILES DA RICEVERE


        /// <summary>
        /// Returns true when the remote import folder contains at least one name ending in .XML or
        /// .TXT. It throws when there is no connection or when any FTP step fails. A step-by-step
        /// trace is saved after a successful listing and also when an FTP step fails.
        /// </summary>
        public static bool FtpFilesDaRicevere(Context context)
        {

            string msgtraccia = "";
            msgtraccia = "";


            msgtraccia += "-- I N I Z I O   C E R C A  F I L E S   D A  R I C E V E R E - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ff") + " --\r\n";
            msgtraccia += "\r\n";

            string remotePathDir_FTP_IMPORT = Configurazioni.getFTPDirImport(ref List_Config, getFileXmlConfigUtente(context));
            string username_FTP = Configurazioni.getFTPUserName(ref List_Config, getFileXmlConfigUtente(context));
            string password_FTP = Configurazioni.getFTPPassword(ref List_Config, getFileXmlConfigUtente(context));
            string porta_FTP = Configurazioni.getFTPPorta(ref List_Config, getFileXmlConfigUtente(context));
            int porta = 21;
            // Port 21 is used whenever the setting is not a valid integer. Example: "" gives 21,
            // "2121" gives 2121.
            try { porta = Convert.ToInt32(porta_FTP); } catch { porta = 21; }
            // The passive-mode flag is read for the PUBBLICO host type and then used for whichever
            // host is selected below.
            bool is_passivo = Configurazioni.getFTPPassivo(Configurazioni.TipoHostFTP.PUBBLICO, ref List_Config, getFileXmlConfigUtente(context));
            Configurazioni.TipoFtp type_FTP = Configurazioni.getTIPOFTP(ref List_Config, getFileXmlConfigUtente(context));
            int timeout_ftp_ms = Configurazioni.getFTPTimeout(ref List_Config, getFileXmlConfigUtente(context));
            List<STDO_Lista4Elenco> ListHost = Configurazioni.getHostLista(ref List_Config, getFileXmlConfigUtente(context));
            string serverIP = "";
            bool hasNetworkConnection = false;
            bool IsMobileNetwork = false;
            string wifiName = "";
            try
            {
                msgtraccia += "ricerca tipologia connessione...\r\n";
                // In the trace, hasNetworkConnection means Wi-Fi and IsMobileNetwork means a
                // mobile connection. The trace can report both.
                ISConnectType(out hasNetworkConnection, out IsMobileNetwork, out wifiName);
                if (!hasNetworkConnection && !IsMobileNetwork)
                    msgtraccia += "non è connesso a internet.\r\n";
                if (IsMobileNetwork)
                    msgtraccia += "connessione internet tramite MOBILE.\r\n";
                if (hasNetworkConnection)
                    msgtraccia += "connessione internet tramite WIFI e nome WIFI |" + wifiName + "|.\r\n";
            }
            catch (Exception ex)
            {
                // A failure here is rethrown before any trace is written, so the log file is not
                // updated for this case.
                throw new Exception("errore durante la verifica del tipo di connessione: " + ex.Message);
            }

            if (!hasNetworkConnection && !IsMobileNetwork)
                throw new Exception("Errore durante la verifica dei files da ricevere: non c'è più una connessione valida!");

            string nomeWifiControlloPrivato = Configurazioni.getNomeWIFIControlloArchivi(ref List_Config, getFileXmlConfigUtente(context));
            // Both names are trimmed and uppercased before comparing. Example: a configured name
            // "Ufficio" matches Wi-Fi " ufficio ", so the host whose Descrizione contains
            // "Privato" is used. Mobile data, or any other Wi-Fi name, selects the "Pubblico"
            // host.
            if (hasNetworkConnection && nomeWifiControlloPrivato.Trim().ToUpper() == wifiName.Trim().ToUpper())
            {
                serverIP = ListHost.FirstOrDefault(fi => fi.Descrizione.Contains("Privato")).KEY;
                msgtraccia += "host impostato a privato |" + serverIP + "|.\r\n";
            }
            else
            {
                serverIP = ListHost.FirstOrDefault(fi => fi.Descrizione.Contains("Pubblico")).KEY;
                msgtraccia += "host impostato a pubblico |" + serverIP + "|.\r\n";
            }
        
            bool IsFilesDaRicevere = false;
            try
            {
                msgtraccia += "inizio connessione a ftp...\r\n";
                ftp ftp_ = new ftp(serverIP, username_FTP, password_FTP, porta, is_passivo, type_FTP, timeout_ftp_ms);
                // Connect must come before ChangeDirectory and ListFile, which act on the open
                // session.
                ftp_.Connect();
                msgtraccia += "fine connessione ftp.\r\n";

                ftp_.ChangeDirectory(remotePathDir_FTP_IMPORT);
                msgtraccia += "cambiata directory ftp |" + remotePathDir_FTP_IMPORT + "|\r\n";
                // Names are trimmed and uppercased before the extension check. "ordini.xml "
                // counts as a file to receive, while "dati.zip" does not.
                if (ftp_.ListFile().ToList().FindAll(fa => fa.Trim().ToUpper().EndsWith(".XML") || fa.Trim().ToUpper().EndsWith(".TXT")).Count > 0)
                {
                    msgtraccia += "ci sono files da ricevere\r\n";
                    IsFilesDaRicevere = true;
                }
                else
                {
                    msgtraccia += "non ci sono files da ricevere\r\n";
                    IsFilesDaRicevere = false;
                }

            }
            catch (Exception ex)
            {
                msgtraccia += "errore connessione ftp |" + ex.Message + "|\r\n";
                // The trace is saved before rethrowing so the log still records which step failed.
                // The new exception keeps only the original message.
                WriteLogFileDaRicevere(msgtraccia);
                throw new Exception("Errore durante la verifica dei files da ricevere: " + ex.Message);
            }
            WriteLogFileDaRicevere(msgtraccia);

            return IsFilesDaRicevere;
           
        }


        #endregion
        #region TRACCIA FILES ONLINE

        /// <summary>
        /// Deletes any earlier log so the file always holds only the latest trace. Any I/O error is
        /// swallowed, so logging can never make the FTP check fail.
        /// </summary>
        private static void WriteLogFileDaRicevere(string LogFtpFilesDaRicevere)
        {
            try
            {
                string nomeFile = "LogFtpFileDaRicevere.txt";
                
                string logFile = PublicData.GetPathLogTrasmissioni() + nomeFile;

                if (System.IO.File.Exists(logFile))
                    System.IO.File.Delete(logFile);
                // AppendText creates the file again after the delete above, so the write starts
                // from an empty file.
                StreamWriter trace_file = System.IO.File.AppendText(logFile);
                trace_file.Write(LogFtpFilesDaRicevere);
                trace_file.Flush();
                trace_file.Close();
            }
            catch { }
        }



        #endregion


    }

}
