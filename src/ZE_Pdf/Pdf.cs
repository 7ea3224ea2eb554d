/*
 * Fills PDF form templates and fixed-column text templates with data from a sales document
 * (STDT_Doctes) or a generic report object, and writes the result files. For documents, the rows
 * are first regrouped and reordered through Func_Generiche. Each page is then filled by
 * reflection-driven routines that match property names to field names; the PDF routines all end in
 * SostituisciPdfForm and the text routines in SostituisciTXT. PDF pages are written as flattened
 * temporary files in TempDirectory, merged by ConcatPdfFile and then deleted. Text templates are
 * parsed once into Struct_FileTXT tokens, filled per page, written by ScriviFile and then cleared.
 * Signature positions gathered while filling PDFs are returned to the caller and later consumed by
 * InserisciFirma.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using MeldaVia;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using PELLEDEX.Models;
using System.Collections.Generic;
using Android.App;

namespace ZE_Pdf
{
    /// <summary>
    /// Holds no fields of its own: every member is static, and state moves between steps only
    /// through parameters, ref and out values, and the temporary files in TempDirectory.
    /// </summary>
    public class Pdf
    {

        #region Pdf Documento

        #region Genera file Pdf Documento

        #region Routine Generazione Documento

        /// <summary>
        /// Loads the document from XML with Func_Serializer.DoctesFromXML and hands it to the
        /// overload that takes an STDT_Doctes. Any non-empty text from the deserializer is returned
        /// as the error message, and in that case no PDF is produced.
        /// </summary>
        public static string GeneraDocumentoPDF(string FileXMLDocumento,
                                                string FilePdfForm,
                                                ref string FilePdf,
                                                string FormatNomeFile,
                                                string TempDirectory,
                                                string FileImmagineLogoPNG,
                                                string FileImmagineFooterPNG,
                                                int NumeroDecimali,
                                                int NumeroDecimaliQta,
                                                int NumeroDecimaliPrezzi,
                                                bool StampeCanvasRaggruppati,
                                                bool StampeArticoliRaggruppati,
                                                List<string> CodiciDocumentoStampaLottoRaggruppati,
                                                bool StampaNonValorizzaRigaQtaPrezzo0,
                                                float logo_width,
                                                float logo_height,
                                                float footer_width,
                                                float footer_height,
                                                bool ConcatenaDescrizioneNote,
                                                bool QtaNonFrazionabile,
                                                bool StampaNoteClienteInCorpo,
                                                bool StampeSaldoPrecedenteAttuale,
                                                bool RigheSpeseInFondo,
                                                bool StampaOrdineRighePerClasse,
                                                out bool firma_pdf,
                                                out List<PUNTI_IMMAGINI> PuntiFirmaPdf,
                                                out List<PUNTI_IMMAGINI> PuntiNominativoFirmaPdf,
                                                out int pagine_totali)
        {
            // The out parameters get their defaults before anything else, so the caller receives
            // false, empty lists and 0 pages when loading fails and the overload is never reached.
            firma_pdf = false;
            PuntiFirmaPdf = new List<PUNTI_IMMAGINI>();
            PuntiNominativoFirmaPdf = new List<PUNTI_IMMAGINI>();
            pagine_totali = 0;
            string ret = "";
            STDT_Doctes Documento = new STDT_Doctes();
            List<STDT_Config> ListaConfig = new List<STDT_Config>();
            List<STDT_Canvas> ListaCanvas = new List<STDT_Canvas>();
            List<STDT_Scadenze> ListaScadenze = new List<STDT_Scadenze>();
            // The configuration, canvas and due-date lists are required by the deserializer's
            // signature; the result string is appended to ret, so an empty ret after this call
            // means the load succeeded.
            ret += Func_Serializer.DoctesFromXML(ref Documento, FileXMLDocumento, "", false, ref ListaConfig, ref ListaCanvas, "", "", ref ListaScadenze, "");
            if (ret == "")
                ret = GeneraDocumentoPDF(Documento,
                                         FilePdfForm,
                                         ref FilePdf,
                                         FormatNomeFile,
                                         TempDirectory,
                                         FileImmagineLogoPNG,
                                         FileImmagineFooterPNG,
                                         NumeroDecimali,
                                         NumeroDecimaliQta,
                                         NumeroDecimaliPrezzi,
                                         StampeCanvasRaggruppati,
                                         StampeArticoliRaggruppati,
                                         CodiciDocumentoStampaLottoRaggruppati,
                                         StampaNonValorizzaRigaQtaPrezzo0,
                                         logo_width,
                                         logo_height,
                                         footer_width,
                                         footer_height,
                                         ConcatenaDescrizioneNote,
                                         QtaNonFrazionabile,
                                         StampaNoteClienteInCorpo,
                                         StampeSaldoPrecedenteAttuale,
                                         RigheSpeseInFondo,
                                         StampaOrdineRighePerClasse,
                                         out firma_pdf,
                                         out PuntiFirmaPdf,
                                         out PuntiNominativoFirmaPdf,
                                         out pagine_totali);
            return ret;
        }

        /// <summary>
        /// Renders the document one page per pass. Each pass reopens the form template, fills it
        /// for the current page, flattens it and writes it to TempDirectory + "TempFileN.pdf";
        /// after the loop the pages are merged into FilePdf. FilePdf is passed by ref because
        /// FormatNomeFile can replace its file name. The number of pages is recomputed in every
        /// pass from how many row slots the template offers, and the loop condition reads the
        /// latest value. This overload itself returns an empty string; problems surface as
        /// exceptions or as fields left unfilled.
        /// </summary>
        public static string GeneraDocumentoPDF(STDT_Doctes Documento,
                                                string FilePdfForm,
                                                ref string FilePdf,
                                                string FormatNomeFile,
                                                string TempDirectory,
                                                string FileImmagineLogoPNG,
                                                string FileImmagineFooterPNG,
                                                int NumeroDecimali,
                                                int NumeroDecimaliQta,
                                                int NumeroDecimaliPrezzi,
                                                bool StampeCanvasRaggruppati,
                                                bool StampeArticoliRaggruppati,
                                                List<string> CodiciDocumentoStampaLottoRaggruppati,
                                                bool StampaNonValorizzaRigaQtaPrezzo0,
                                                float logo_width,
                                                float logo_height,
                                                float footer_width,
                                                float footer_height,
                                                bool ConcatenaDescrizioneNote,
                                                bool QtaNonFrazionabile,
                                                bool StampaNoteClienteInCorpo,
                                                bool StampeSaldoPrecedenteAttuale,
                                                bool RigheSpeseInFondo,
                                                bool StampaOrdineRighePerClasse,
                                                out bool firma_pdf,
                                                out List<PUNTI_IMMAGINI> PuntiFirmaPdf,
                                                out List<PUNTI_IMMAGINI> PuntiNominativoFirmaPdf,
                                                out int pagine_totali)
        {

            // Modifica il nome del PDF con la formattazione desiderata
            if (FormatNomeFile.Trim().Length > 0)
            {
                // Only the file name is rebuilt; the directory of the FilePdf passed in is kept.
                FileInfo FileInfo = new FileInfo(FilePdf);
                // Placeholders are replaced case-sensitively and the date is written as
                // dd-MM-yyyy. Example: FormatNomeFile "@tipodocumento_@numerodocumento" with
                // TipoDocumento "F" and NumeroDocumento "12" becomes "F_12", and then "F_12.PDF".
                string nomefile = FormatNomeFile.Replace("@codiceagente", Documento.CodiceAgente).
                                                 Replace("@codicecliente", Documento.CodiceCliente).
                                                 Replace("@codicedocumento", Documento.CodiceDocumento).
                                                 Replace("@tipodocumento", Documento.TipoDocumento).
                                                 Replace("@numerodocumento", Documento.NumeroDocumento).
                                                 Replace("@datadocumento", Documento.DataDocumento.ToString("dd-MM-yyyy")).
                                                 Replace("@annocorrente", DateTime.Now.Year.ToString());
                // The extension is appended in upper case whatever the extension of the original
                // FilePdf was.
                nomefile += ".PDF";
                FilePdf = System.IO.Path.Combine(FileInfo.DirectoryName, nomefile);
            }

            string ret = "";
            // Collects the temporary page paths in page order; ConcatPdfFile reads them in this
            // order, and they are deleted after the merge.
            ArrayList pdfs = new ArrayList();
            firma_pdf = false;
            PuntiFirmaPdf = new List<PUNTI_IMMAGINI>();
            PuntiNominativoFirmaPdf = new List<PUNTI_IMMAGINI>();
            pagine_totali = 0;

            if (ret == "")
            {

                // When cost rows are to be printed at the bottom, their lot is cleared before any
                // grouping, so no lot text is produced for them (for example the "Lotto" follow-up
                // line that GeneraRigheElastiche adds for a non-empty lot).
                if (RigheSpeseInFondo)
                {
                    List<STDT_Docrig> righe_spese = Documento.STDT_Docrig.FindAll(fa => fa.RigaSpesa == true);
                    foreach (STDT_Docrig riga_spesa in righe_spese)
                        riga_spesa.Lotto = "";
                }

                // Preparation order: shelf life first, then at most one grouping. Canvas grouping
                // takes precedence; otherwise lot grouping applies when the document code is
                // listed in CodiciDocumentoStampaLottoRaggruppati; otherwise article grouping
                // applies if requested. Ordering by class comes last, on the already grouped rows.
                Func_Generiche.GetDocumentoShelfLifeStampa(ref Documento);
                if (StampeCanvasRaggruppati)
                    Func_Generiche.GetDocumentoCanvasStampa(ref Documento);
                else
                {
                    // Matching is an exact string comparison on CodiceDocumento. The list must not
                    // be null, because Exists is called on it directly.
                    if (CodiciDocumentoStampaLottoRaggruppati.Exists(e => e == Documento.CodiceDocumento))
                        Func_Generiche.GetDocumentoRaggruppaLotto(ref Documento, QtaNonFrazionabile);
                    else
                    {
                        if (StampeArticoliRaggruppati)
                            Func_Generiche.GetDocumentoRaggruppaArticoliStampa(ref Documento, QtaNonFrazionabile);
                    }
                }

                if (StampaOrdineRighePerClasse)
                    Func_Generiche.GetDocumentoOrdineRigheClasse(ref Documento);

                // Elastic layout is recognised only from the template file name containing
                // "Elastico" (case-sensitive), not from anything inside the template.
                bool elastica = false;
                if (new FileInfo(FilePdfForm).Name.ToString().Contains("Elastico"))
                    elastica = true;

                // In elastic mode, the extra text of each row becomes rows of its own, so the row
                // counts computed below already include those follow-up lines.
                if (elastica)
                    GeneraRigheElastiche(ref Documento, StampaNoteClienteInCorpo);

                // These are provisional values: the first pass replaces both with numbers derived
                // from the opened template.
                decimal NumeroPagine = 1;
                int NumeroRighePagina = 1;
                decimal NumeroRigheTotali = 0;
                // With canvas grouping, rows with a non-negative NumeroRiga that are linked to a
                // canvas (LegameCanvas > 0) are not counted, matching the rows that
                // SostituisciDocRighe leaves blank; rows with a negative NumeroRiga are counted
                // whatever their LegameCanvas.
                if (StampeCanvasRaggruppati)
                    NumeroRigheTotali = Documento.STDT_Docrig.FindAll(fa => fa.NumeroRiga < 0 || (fa.NumeroRiga >= 0 && fa.LegameCanvas <= 0)).Count();
                else
                    NumeroRigheTotali = Documento.STDT_Docrig.Count();

                // Number of VAT summary rows, used as the loop bound in SostituisciDocIVA.
                decimal NumeroRigheTotaliIVA = Documento.STDT_DocIVA.Count(); ;

                // One entry per STDT_Docrig property, shared by every page. SostituisciDocRighe
                // switches an entry off once no field for it is found, so later rows and pages
                // skip that property without searching the field list again.
                List<PropertyNameUsage> PropertyNameInRighe = new List<PropertyNameUsage>();
                foreach (PropertyInfo prop in typeof(STDT_Docrig).GetProperties())
                {
                    PropertyNameInRighe.Add(new PropertyNameUsage() { Name = prop.Name, usage = true });
                }

                int pagina = 1;
                do
                {
                    // TempDirectory is concatenated without a separator, so it must already end
                    // with one; for example "/tmp/" gives "/tmp/TempFile2.pdf".
                    string MergedPdf = TempDirectory + "TempFile" + pagina.ToString() + ".pdf";
                    pdfs.Add(MergedPdf);

                    // The template is reopened in every pass because closing the stamper flattens
                    // and finalises the previous copy; FileMode.Open throws if the template does
                    // not exist.
                    FileStream fsPdfForm = new FileStream(FilePdfForm, FileMode.Open);
                    FileStream fsMergedPdf = new FileStream(MergedPdf, FileMode.Create);
                    PdfReader pdfReader = new PdfReader(fsPdfForm);
                    PdfStamper stamper = new PdfStamper(pdfReader, fsMergedPdf);

                    AcroFields form = stamper.AcroFields;

                    try
                    {
                        // Every field whose name contains "@LOGO" receives the logo at the
                        // lower-left corner of its first widget. Any failure, such as a missing
                        // image file, is swallowed by the catch below, and the page is produced
                        // without logo or footer.
                        List<string> LogoField = form.Fields.Keys.ToList().Where(a => a.Contains("@LOGO")).ToList();
                        foreach (string a in LogoField)
                        {
                            FieldPosition fp = form.GetFieldPositionList(a).First();
                            InserisciImmagine(FileImmagineLogoPNG, stamper, fp.position.Left, fp.position.Bottom, logo_width, logo_height);
                        }

                        // Footer images follow the same rule as the logo, using fields whose names
                        // contain "@FOOTER" and the footer size parameters.
                        List<string> FooterField = form.Fields.Keys.ToList().Where(a => a.Contains("@FOOTER")).ToList();
                        foreach (string a in FooterField)
                        {
                            FieldPosition fp = form.GetFieldPositionList(a).First();
                            InserisciImmagine(FileImmagineFooterPNG, stamper, fp.position.Left, fp.position.Bottom, footer_width, footer_height);
                        }
                    }
                    catch { }

                    try
                    {
                        // firma_pdf mirrors the most recently processed page: a later page without
                        // "@FIRMA" sets it back to false, while positions already collected stay
                        // in PuntiFirmaPdf. PAGINA holds the pass number, which equals the page
                        // number in the merged file when the template has a single page.
                        if (form.GetField("@FIRMA") != null)
                        {
                            firma_pdf = true;

                            //Memorizzo le posizioni delle immagini di firma
                            List<FieldPosition> posFirma = form.GetFieldPositionList("@FIRMA").ToList();
                            foreach (FieldPosition p in posFirma)
                            {
                                // TOP keeps the top edge of the field, because InserisciFirma
                                // hangs the image down from this value.
                                PuntiFirmaPdf.Add(new PUNTI_IMMAGINI()
                                {
                                    PAGINA = pagina,
                                    LEFT = p.position.Left,
                                    TOP = p.position.Top,
                                    WIDTH = p.position.Width,
                                    HEIGHT = p.position.Height,
                                });
                            }
                        }
                        else
                            firma_pdf = false;
                    }
                    catch
                    {
                    }

                    try
                    {
                        // For the signer's name, the field's bottom edge is stored in TOP, because
                        // InserisciFirma draws the text baseline 2 points above this value.
                        if (form.GetField("@NOMINATIVO_FIRMA") != null)
                        {
                            List<FieldPosition> posFirma = form.GetFieldPositionList("@NOMINATIVO_FIRMA").ToList();
                            foreach (FieldPosition p in posFirma)
                            {
                                PuntiNominativoFirmaPdf.Add(new PUNTI_IMMAGINI()
                                {
                                    PAGINA = pagina,
                                    LEFT = p.position.Left,
                                    TOP = p.position.Bottom,
                                    WIDTH = p.position.Width,
                                    HEIGHT = p.position.Height,
                                });
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Rows per page equals the number of distinct names cut just after
                        // ".CodiceArticolo" (15 characters long). Example:
                        // "STDT_Docrig.0.CodiceArticolo" and
                        // "STDT_Docrig.0.CodiceArticolo,STR#S#x" collapse into one prefix, and
                        // adding "STDT_Docrig.1.CodiceArticolo" gives 2 rows per page.
                        NumeroRighePagina = form.Fields.Keys.ToList().
                                                       Where(a => a.Contains(".CodiceArticolo")).ToList().
                                                       Select(se => se.ToString().Substring(0, se.ToString().IndexOf(".CodiceArticolo") + 15)).
                                                       GroupBy(gb => gb.ToString()).Count();
                        // At least one row per page keeps the division below valid; if the count
                        // throws, the value from the previous pass (1 on the first pass) is kept.
                        if (NumeroRighePagina < 1)
                            NumeroRighePagina = 1;
                    }
                    catch { }

                    //Calcolo pagine del documento
                    NumeroPagine = Math.Ceiling((decimal)NumeroRigheTotali / NumeroRighePagina);

                    bool UltimaPagina = (pagina == (int)NumeroPagine ? true : false);

                    // "@RIGHEDOCUMENTO" receives the number of real rows; follow-up rows created
                    // by GeneraRigheElastiche carry the literal Descrizione "null" and are not
                    // counted.
                    List<string> FieldRighe = form.Fields.Keys.ToList().Where(a => a == "@RIGHEDOCUMENTO").ToList();
                    int righe_doc = Documento.STDT_Docrig.FindAll(fa => fa.Descrizione != "null").Count();

                    SostituisciPdfForm(FieldRighe,
                                       righe_doc.ToString(),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       Documento.TipoValorizzazioneDDT);
                    // The page label reads, for example, "Pg. 2/3".
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == "@PAGINA").ToList(),
                                                    "Pg. " + pagina.ToString() + "/" + NumeroPagine.ToString(),
                                                    form,
                                                    NumeroDecimali,
                                                    NumeroDecimaliQta,
                                                    NumeroDecimaliPrezzi,
                                                    Documento.TipoValorizzazioneDDT);
                    // The OCR code is built by Func_Generiche.CalcolaOCR from the document number,
                    // the page and the document code. Convert.ToInt32 throws on a non-numeric
                    // NumeroDocumento, and nothing here catches that exception.
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == "@OCR_DOC").ToList(),
                                                    Func_Generiche.CalcolaOCR(Convert.ToInt32(Documento.NumeroDocumento), pagina, Documento.CodiceDocumento),
                                                    form,
                                                    NumeroDecimali,
                                                    NumeroDecimaliQta,
                                                    NumeroDecimaliPrezzi,
                                                    Documento.TipoValorizzazioneDDT);
                    // Same OCR computation, keyed on the agent code instead of the document code.
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == "@OCR_AGE").ToList(),
                                                    Func_Generiche.CalcolaOCR(Convert.ToInt32(Documento.NumeroDocumento), pagina, Documento.CodiceAgente),
                                                    form,
                                                    NumeroDecimali,
                                                    NumeroDecimaliQta,
                                                    NumeroDecimaliPrezzi,
                                                    Documento.TipoValorizzazioneDDT);

                    // Fill order: header properties, the three registry blocks (each with its own
                    // prefix), rows, then the VAT summary. Each call touches only the fields whose
                    // names match its own prefix.
                    SostituisciDoc(Documento,
                                   NumeroPagine,
                                   pagina,
                                   form,
                                   NumeroDecimali,
                                   NumeroDecimaliQta,
                                   NumeroDecimaliPrezzi,
                                   StampeSaldoPrecedenteAttuale);

                    SostituisciDocAnagrafe(Documento.STDT_Intestazione,
                                           "STDT_Intestazione.",
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi);
                    SostituisciDocAnagrafe(Documento.STDT_Destinazione,
                                           "STDT_Destinazione.",
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi);
                    SostituisciDocAnagrafe(Documento.STDT_Cessionario,
                                           "STDT_Cessionario.",
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi);

                    SostituisciDocRighe(ref PropertyNameInRighe,
                                        Documento,
                                        "STDT_Docrig.",
                                        NumeroRighePagina,
                                        NumeroRigheTotali,
                                        pagina,
                                        form,
                                        NumeroDecimali,
                                        NumeroDecimaliQta,
                                        NumeroDecimaliPrezzi,
                                        StampeCanvasRaggruppati,
                                        StampaNonValorizzaRigaQtaPrezzo0,
                                        ConcatenaDescrizioneNote,
                                        elastica,
                                        RigheSpeseInFondo,
                                        UltimaPagina);

                    SostituisciDocIVA(Documento,
                                      "STDT_DocIVA.",
                                      NumeroPagine,
                                      NumeroRigheTotaliIVA,
                                      pagina,
                                      form,
                                      NumeroDecimali,
                                      NumeroDecimaliQta,
                                      NumeroDecimaliPrezzi);

                    // Flattening turns the filled fields into fixed page content. The stamper must
                    // be closed before the reader and the streams, or the temporary file is left
                    // incomplete.
                    stamper.FormFlattening = true;
                    stamper.Close();
                    pdfReader.Close();
                    fsPdfForm.Close();
                    fsMergedPdf.Close();

                    // The condition uses NumeroPagine as recomputed during the pass that just
                    // ended.
                    pagina++;
                } while (pagina <= NumeroPagine);

                // Merging happens only after every temporary file has been closed by its own pass.
                ConcatPdfFile(pdfs, FilePdf);
                pagine_totali = Convert.ToInt32(NumeroPagine);

                // Temporary files are removed only after a successful merge; an exception earlier
                // leaves them in TempDirectory.
                foreach (string file in pdfs)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds the row list for elastic layouts. Each original row keeps its place, with
        /// CodiceArticolo rewritten as "code description". It is followed by new rows, each holding
        /// one line of text in CodiceArticolo (indented by two spaces) and the literal Descrizione
        /// "null": article sheet lines, note lines, lot, then variants. Example: code "A1",
        /// description "Mela", NoteRiga "x\ny" and lot "L5" yield "A1 Mela", "  x", "  y", "  Lotto
        /// L5". Customer body notes, when requested, are appended after all rows without
        /// indentation.
        /// </summary>
        private static void GeneraRigheElastiche(ref STDT_Doctes Documento, bool StampaNoteClienteInCorpo)
        {
            List<STDT_Docrig> ListRiga = new List<STDT_Docrig>();
            // Indentation width, in spaces, of the follow-up lines.
            int spazi = 2;
            foreach (STDT_Docrig riga in Documento.STDT_Docrig)
            {
                ListRiga.Add(riga);
                string codice_articolo = riga.CodiceArticolo;
                string descrizione = riga.Descrizione;

                // The alternative code replaces the main code when it is non-blank; the
                // alternative description is used only together with a non-blank alternative code.
                if (riga.CodiceArticoloAlternativo != null && riga.CodiceArticoloAlternativo.Trim().Length > 0)
                {
                    codice_articolo = riga.CodiceArticoloAlternativo;
                    if (riga.DescrizioneArticoloAlternativo != null && riga.DescrizioneArticoloAlternativo.Trim().Length > 0)
                        descrizione = riga.DescrizioneArticoloAlternativo;
                }

                // The list holds the same object as riga, so the original CodiceArticolo is
                // overwritten in place. This is why SostituisciDocRighe does not substitute the
                // alternative code again when StampaElastica is set.
                ListRiga[ListRiga.Count() - 1].CodiceArticolo = codice_articolo + " " + descrizione;

                if (riga.SchedaArticolo.Trim().Length > 0)
                {
                    // Each line becomes one row; a trailing newline or a blank line inside the
                    // text also yields a row, containing only the indentation.
                    List<string> ListNewSchedaArticolo = Regex.Split(riga.SchedaArticolo, "\n").ToList();
                    foreach (string sg in ListNewSchedaArticolo)
                    {
                        STDT_Docrig rigaNew = new STDT_Docrig();
                        rigaNew.Descrizione = "null";
                        rigaNew.CodiceArticolo = String.Empty.PadLeft(spazi);
                        rigaNew.CodiceArticolo += sg;
                        ListRiga.Add(rigaNew);
                    }
                }

                if (riga.NoteRiga.Trim().Length > 0)
                {
                    List<string> ListNewNoteRiga = Regex.Split(riga.NoteRiga, "\n").ToList();
                    foreach (string sg in ListNewNoteRiga)
                    {
                        STDT_Docrig rigaNew = new STDT_Docrig();
                        rigaNew.Descrizione = "null";
                        rigaNew.CodiceArticolo = String.Empty.PadLeft(spazi);
                        rigaNew.CodiceArticolo += sg;
                        ListRiga.Add(rigaNew);
                    }
                }

                // The lot becomes a single extra line, prefixed "Lotto ".
                if (riga.Lotto.Trim().Length > 0)
                {
                    STDT_Docrig rigaNew = new STDT_Docrig();
                    rigaNew.Descrizione = "null";
                    rigaNew.CodiceArticolo = String.Empty.PadLeft(spazi) + "Lotto " + riga.Lotto;
                    ListRiga.Add(rigaNew);
                }

                // Variante2 follows after a dot even when empty, so Variante1 "R" with an empty
                // Variante2 prints "  Variante R.".
                if (riga.Variante1.Trim().Length > 0)
                {
                    STDT_Docrig rigaNew = new STDT_Docrig();
                    rigaNew.Descrizione = "null";
                    rigaNew.CodiceArticolo = String.Empty.PadLeft(spazi) + "Variante " + riga.Variante1 + "." + riga.Variante2;
                    ListRiga.Add(rigaNew);
                }
            }

            // Body notes are appended after every document row, unindented, and with the same
            // "null" Descrizione marker.
            if (StampaNoteClienteInCorpo && Documento.NoteCorpoStampa.Trim().Length > 0)
            {
                List<string> ListNewNoteCorpoStampa = Regex.Split(Documento.NoteCorpoStampa, "\n").ToList();
                foreach (string sg in ListNewNoteCorpoStampa)
                {
                    STDT_Docrig rigaNew = new STDT_Docrig();
                    rigaNew.Descrizione = "null";
                    rigaNew.CodiceArticolo = sg;
                    ListRiga.Add(rigaNew);
                }
            }

            // The rebuilt list replaces the original, and the caller sees the change through the
            // ref parameter.
            Documento.STDT_Docrig = ListRiga;
        }

        /// <summary>
        /// Fills header fields from every STDT_Doctes property, using fields named exactly like the
        /// property or the property followed by ",STR#", ",FDATE#" or ",FUNCCUST#". The totals and
        /// balances listed in the condition are written only on the last page and only when
        /// TipoValorizzazioneDDT is "C", "E" or "F"; in every other case those fields keep their
        /// template content. SaldoAttuale and Esposizione additionally require
        /// StampeSaldoPrecedenteAttuale, and for "F" TotaleImponibile is left blank.
        /// </summary>
        private static void SostituisciDoc(STDT_Doctes Documento,
                                           decimal NumeroPagine,
                                           int pagina,
                                           AcroFields form,
                                           int NumeroDecimali,
                                           int NumeroDecimaliQta,
                                           int NumeroDecimaliPrezzi,
                                           bool StampeSaldoPrecedenteAttuale)
        {
            if (Documento != null)
            {
                PropertyInfo[] properties = typeof(STDT_Doctes).GetProperties();
                foreach (PropertyInfo prop in properties)
                {
                    // && binds tighter than ||, so this reads: (last page AND type C, E or F) OR
                    // (property is not in the list). Example: TotaleDocumento on page 1 of 2 with
                    // type "C" is skipped, and on page 2 of 2 it is written. The page number is
                    // compared with the decimal page count.
                    if (!(pagina != NumeroPagine) &&
                        (Documento.TipoValorizzazioneDDT == "C" ||
                        Documento.TipoValorizzazioneDDT == "E" ||
                        Documento.TipoValorizzazioneDDT == "F") ||
                        prop.Name != "TotaleImponibile" &&
                        prop.Name != "TotaleImposta" &&
                        prop.Name != "TotaleOmaggioImponibile" &&
                        prop.Name != "TotaleOmaggioImposta" &&
                        prop.Name != "TotaleOmaggi" &&
                        prop.Name != "TotaleDocumentoNettoOmaggi" &&
                        prop.Name != "TotaleMarginalita" &&
                        prop.Name != "PercentualeMarginalita" &&
                        prop.Name != "TotaleDocumento" &&
                        prop.Name != "NettoAPagare" &&
                        prop.Name != "Disponibile" &&
                        prop.Name != "SaldoAttuale" &&
                        prop.Name != "Esposizione" &&
                        prop.Name != "Acconto" &&
                        prop.Name != "RecuperoCrediti" &&
                        prop.Name != "Incasso")
                    {
                        // Again && before ||: any property other than SaldoAttuale and Esposizione
                        // passes, and those two pass only when the flag is set.
                        if (prop.Name != "SaldoAttuale" && prop.Name != "Esposizione" || StampeSaldoPrecedenteAttuale)
                        {
                            // For type "F" the taxable total is left out even when all the earlier
                            // checks let it through.
                            if (Documento.TipoValorizzazioneDDT != "F" || prop.Name != "TotaleImponibile")
                            {
                                // The value is read once and passed to the four lookups, each of
                                // which finds differently suffixed field names for the same
                                // property.
                                object obj = prop.GetValue(Documento, null);
                                SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == prop.Name).ToList(),
                                                   obj,
                                                   form,
                                                   NumeroDecimali,
                                                   NumeroDecimaliQta,
                                                   NumeroDecimaliPrezzi,
                                                   Documento.TipoValorizzazioneDDT);
                                // The suffixed variants carry their formatting options in the
                                // field name itself; SostituisciPdfForm parses them from there.
                                SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(prop.Name + ",STR#")).ToList(),
                                                   obj,
                                                   form,
                                                   NumeroDecimali,
                                                   NumeroDecimaliQta,
                                                   NumeroDecimaliPrezzi,
                                                   Documento.TipoValorizzazioneDDT);
                                SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(prop.Name + ",FDATE#")).ToList(),
                                                   obj,
                                                   form,
                                                   NumeroDecimali,
                                                   NumeroDecimaliQta,
                                                   NumeroDecimaliPrezzi,
                                                   Documento.TipoValorizzazioneDDT);
                                SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(prop.Name + ",FUNCCUST#")).ToList(),
                                                   obj,
                                                   form,
                                                   NumeroDecimali,
                                                   NumeroDecimaliQta,
                                                   NumeroDecimaliPrezzi,
                                                   Documento.TipoValorizzazioneDDT);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the fields named Prefisso + property for one registry block; a null block leaves
        /// its fields untouched. "C" is passed as the valuation type, so none of the
        /// PrezzoUnitario, Sconti or TotaleRiga suppressions in SostituisciPdfForm apply to
        /// registry data.
        /// </summary>
        private static void SostituisciDocAnagrafe(ANAGRAFE Anagrafe,
                                                   string Prefisso,
                                                   AcroFields form,
                                                   int NumeroDecimali,
                                                   int NumeroDecimaliQta,
                                                   int NumeroDecimaliPrezzi)
        {
            if (Anagrafe != null)
            {
                PropertyInfo[] properties = typeof(ANAGRAFE).GetProperties();

                foreach (PropertyInfo prop in properties)
                {
                    PropertyInfo prop_to_replace = prop;
                    string nome_prop = Prefisso + prop.Name;

                    // When the VAT number is null or empty, the value of the fiscal code property
                    // is written into the VAT number field instead. The emptiness check reads
                    // Anagrafe.PartitaIVA directly, whichever property name ending in "PartitaIVA"
                    // triggered it.
                    if (prop.Name.EndsWith("PartitaIVA"))
                    {
                        if (Anagrafe.PartitaIVA == null || Anagrafe.PartitaIVA.Count() == 0)
                        {
                            // The first property in reflection order whose name ends in
                            // "CodiceFiscale" is used; if none exists, the empty VAT number is
                            // printed.
                            PropertyInfo prop_codicefiscale = properties.FirstOrDefault(fi => fi.Name.EndsWith("CodiceFiscale"));
                            if (prop_codicefiscale != null)
                                prop_to_replace = prop_codicefiscale;
                        }
                    }

                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == nome_prop).ToList(),
                                       prop_to_replace.GetValue(Anagrafe, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(nome_prop + ",STR#")).ToList(),
                                       prop_to_replace.GetValue(Anagrafe, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(nome_prop + ",FDATE#")).ToList(),
                                       prop_to_replace.GetValue(Anagrafe, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(nome_prop + ",FUNCCUST#")).ToList(),
                                       prop_to_replace.GetValue(Anagrafe, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");
                }
            }
        }

        /// <summary>
        /// Fills the row slots of one page. Slot nRiga (1-based) shows document row (pagina - 1) *
        /// NumeroRighePagina + nRiga - 1, in fields named
        /// "STDT_Docrig.&lt;slot-1&gt;.&lt;Property&gt;", with optional suffixes. Example: page 2
        /// with 10 slots and nRiga 3 shows row index 12 in the fields "STDT_Docrig.2.*".
        /// </summary>
        private static void SostituisciDocRighe(ref List<PropertyNameUsage> PropertyNameInRighe,
                                                STDT_Doctes Documento,
                                                string Prefisso,
                                                int NumeroRighePagina,
                                                decimal NumeroRigheTotali,
                                                int pagina,
                                                AcroFields form,
                                                int NumeroDecimali,
                                                int NumeroDecimaliQta,
                                                int NumeroDecimaliPrezzi,
                                                bool StampeCanvasRaggruppati,
                                                bool StampaNonValorizzaRigaQtaPrezzo0,
                                                bool ConcatenaDescrizioneNote,
                                                bool StampaElastica,
                                                bool RigheSpeseInFondo,
                                                bool UltimaPagina)
        {

            // Appending NoteRiga to Descrizione changes the rows in place, so it runs only on page
            // 1; later pages already see the joined text. Placeholder rows with Descrizione "null"
            // are excluded so that they keep their marker.
            if (ConcatenaDescrizioneNote && pagina == 1)
            {
                for (int i = 0; i < Documento.STDT_Docrig.Count; i++)
                {
                    STDT_Docrig rigadoc = Documento.STDT_Docrig[i];
                    if (rigadoc.Descrizione != "null")
                        Documento.STDT_Docrig[i].Descrizione = rigadoc.Descrizione + " " + rigadoc.NoteRiga;
                }
            }

            Type docRigType = typeof(STDT_Docrig);
            PropertyInfo[] properties = docRigType.GetProperties();

            //Calcolo se RigaSpese Presente
            int RigaSpeseTrovata = Documento.STDT_Docrig.FindAll(fa => fa.RigaSpesa == true).Count();
            // First slot reserved for cost rows. Example: 10 slots and 2 cost rows reserve slots 9
            // and 10.
            int NumeroRigaSpeseInizio = NumeroRighePagina - RigaSpeseTrovata + 1;
            // Starts at -1 so that the first increment selects index 0 in the list of cost rows.
            int NumeroRigaSpeseCorrente = -1;

            for (int nRiga = 1; nRiga <= NumeroRighePagina; nRiga++)
            {
                bool rigaspese = false;
                // A slot becomes a cost-row slot only on the last page, beyond the last document
                // row (strictly greater index), and within the reserved tail. Example: 7 rows, 10
                // slots and 2 cost rows give slot indexes 8 and 9, both above 7, so they receive
                // cost rows 0 and 1.
                if ((NumeroRigheTotali < ((pagina - 1) * NumeroRighePagina) + (nRiga - 1)) &&
                    UltimaPagina && RigheSpeseInFondo &&
                    RigaSpeseTrovata > 0 &&
                    nRiga >= NumeroRigaSpeseInizio &&
                    NumeroRigaSpeseCorrente < RigaSpeseTrovata)
                {
                    rigaspese = true;
                    NumeroRigaSpeseCorrente++;
                }

                // A slot is filled when it maps to an existing row or has been chosen as a
                // cost-row slot; otherwise its fields keep their template content.
                if (NumeroRigheTotali > ((pagina - 1) * NumeroRighePagina) + (nRiga - 1) || rigaspese)
                {
                    foreach (PropertyNameUsage prop_name in PropertyNameInRighe.Where(wh => wh.usage == true))
                    {
                        if (prop_name.usage)
                        {
                            STDT_Docrig docrig = null;
                            if (!rigaspese)
                            {
                                docrig = Documento.STDT_Docrig[((pagina - 1) * NumeroRighePagina) + (nRiga - 1)];
                                // A cost row at its natural position is skipped property by
                                // property, which leaves its whole slot blank on this page.
                                if (docrig.RigaSpesa == true && RigheSpeseInFondo == true)
                                    continue;
                            }
                            else
                                docrig = Documento.STDT_Docrig.FindAll(fa => fa.RigaSpesa == true)[NumeroRigaSpeseCorrente];

                            // Rows with a non-negative NumeroRiga that are linked to a canvas are
                            // left blank when canvas grouping is on; the empty branch skips them.
                            if (StampeCanvasRaggruppati && docrig.NumeroRiga >= 0 && (docrig.NumeroRiga >= 0 && docrig.LegameCanvas > 0)) { }
                            else
                            {
                                PropertyInfo prop = docRigType.GetProperty(prop_name.Name);
                                object obj = prop.GetValue(docrig, null);
                                // A row with zero quantity and zero price shows only its code and
                                // description. `continue` leaves the usage flag on, so the
                                // property is still tried on later rows.
                                if (StampaNonValorizzaRigaQtaPrezzo0 &&
                                    docrig.Quantita == 0 &&
                                    docrig.PrezzoUnitario == 0 &&
                                    !prop.Name.EndsWith("CodiceArticolo") &&
                                    !prop.Name.EndsWith("Descrizione"))
                                    continue;

                                // Because of the check above, this is reached only by rows with a
                                // negative NumeroRiga and LegameCanvas > 0. Their total becomes
                                // the sum of TotaleRiga over rows with a non-negative NumeroRiga
                                // that have the same causale, canvas, canvas row, article and
                                // variants.
                                if (StampeCanvasRaggruppati && prop.Name == "TotaleRiga" && docrig.LegameCanvas > 0)
                                    obj = Documento.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0 &&
                                                                                          fa.Causale == docrig.Causale &&
                                                                                          fa.CodiceCanvas == docrig.CodiceCanvas &&
                                                                                          fa.RigaCanvas == docrig.RigaCanvas &&
                                                                                          fa.CodiceArticolo == docrig.CodiceArticolo &&
                                                                                          fa.Variante1 == docrig.Variante1 &&
                                                                                          fa.Variante2 == docrig.Variante2).Sum(su => su.TotaleRiga);

                                // The discount field shows ScontiTotali instead of the Sconti
                                // property's own value.
                                if (prop.Name == "Sconti")
                                    obj = docrig.ScontiTotali;

                                // The alternative code and description are substituted only
                                // outside elastic mode, because GeneraRigheElastiche has already
                                // merged them into CodiceArticolo.
                                if (!StampaElastica && prop.Name == "CodiceArticolo" &&
                                    docrig.CodiceArticoloAlternativo != null && docrig.CodiceArticoloAlternativo.Trim().Length > 0)
                                    obj = docrig.CodiceArticoloAlternativo.Trim();

                                if (!StampaElastica && prop.Name == "Descrizione" &&
                                    docrig.CodiceArticoloAlternativo != null && docrig.CodiceArticoloAlternativo.Trim().Length > 0 &&
                                    docrig.DescrizioneArticoloAlternativo != null && docrig.DescrizioneArticoloAlternativo.Trim().Length > 0)
                                    obj = docrig.DescrizioneArticoloAlternativo.Trim();

                                // Combined with the checks in SostituisciPdfForm, the valuation
                                // types behave as follows. "A": no price, discounts or total. "C":
                                // gross price, discounts and total. "D": net price, blank
                                // discounts, no total. "E": net price, blank discounts, total.
                                // "F": blank price, discounts and total.
                                if (prop.Name.EndsWith("PrezzoUnitario"))
                                {
                                    if (Documento.TipoValorizzazioneDDT == "D" || Documento.TipoValorizzazioneDDT == "E")
                                        obj = docrig.PrezzoUnitarioNettoSconti;
                                }

                                if (prop.Name.EndsWith("PrezzoUnitario") && Documento.TipoValorizzazioneDDT == "F")
                                    obj = "";

                                if (prop.Name.EndsWith("Sconti"))
                                {
                                    if (Documento.TipoValorizzazioneDDT == "D" ||
                                        Documento.TipoValorizzazioneDDT == "E" ||
                                        Documento.TipoValorizzazioneDDT == "F")
                                        obj = "";
                                }

                                if (prop.Name.EndsWith("TotaleRiga") && Documento.TipoValorizzazioneDDT == "F")
                                    obj = "";

                                // Placeholder rows show text only in CodiceArticolo; every other
                                // property prints blank.
                                if (docrig.Descrizione == "null" && !prop.Name.EndsWith("CodiceArticolo"))
                                    obj = "";

                                // Records whether the template has any field for this slot and
                                // property, in any of the four name forms.
                                bool Replaced = false;
                                List<string> List_Field_To_Replace = new List<string>();

                                List<string> field = form.Fields.Keys.ToList().Where(a => a == Prefisso + (nRiga - 1).ToString() + "." + prop.Name).ToList();
                                if (field.Count > 0)
                                {
                                    Replaced = true;
                                    SostituisciPdfForm(field,
                                                       obj,
                                                       form,
                                                       NumeroDecimali,
                                                       NumeroDecimaliQta,
                                                       NumeroDecimaliPrezzi,
                                                       Documento.TipoValorizzazioneDDT);
                                }

                                field = form.Fields.Keys.ToList().Where(a => a.StartsWith(Prefisso + (nRiga - 1).ToString() + "." + prop.Name + ",STR#")).ToList();
                                if (field.Count > 0)
                                {
                                    Replaced = true;
                                    SostituisciPdfForm(field,
                                                       obj,
                                                       form,
                                                       NumeroDecimali,
                                                       NumeroDecimaliQta,
                                                       NumeroDecimaliPrezzi,
                                                       Documento.TipoValorizzazioneDDT);
                                }

                                field = form.Fields.Keys.ToList().Where(a => a.StartsWith(Prefisso + (nRiga - 1).ToString() + "." + prop.Name + ",FDATE#")).ToList();
                                if (field.Count > 0)
                                {
                                    Replaced = true;
                                    SostituisciPdfForm(field,
                                                       obj,
                                                       form,
                                                       NumeroDecimali,
                                                       NumeroDecimaliQta,
                                                       NumeroDecimaliPrezzi,
                                                       Documento.TipoValorizzazioneDDT);
                                }

                                field = form.Fields.Keys.ToList().Where(a => a.StartsWith(Prefisso + (nRiga - 1).ToString() + "." + prop.Name + ",FUNCCUST#")).ToList();
                                if (field.Count > 0)
                                {
                                    Replaced = true;
                                    SostituisciPdfForm(field,
                                                       obj,
                                                       form,
                                                       NumeroDecimali,
                                                       NumeroDecimaliQta,
                                                       NumeroDecimaliPrezzi,
                                                       Documento.TipoValorizzazioneDDT);
                                }

                                // When no field matches, the property is switched off for the
                                // remaining slots and pages. A property therefore has to have a
                                // field on the first slot processed, or it is not filled on any
                                // slot.
                                if (!Replaced)
                                    prop_name.usage = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the VAT summary, but only on the last page and only for TipoDocumento "F". VAT row
        /// n goes into the fields "STDT_DocIVA.&lt;n-1&gt;.&lt;Property&gt;"; for example 2 VAT
        /// rows fill slots 0 and 1.
        /// </summary>
        private static void SostituisciDocIVA(STDT_Doctes Documento,
                                              string Prefisso,
                                              decimal NumeroPagine,
                                              decimal NumeroRigheTotaliIVA,
                                              int pagina,
                                              AcroFields form,
                                              int NumeroDecimali,
                                              int NumeroDecimaliQta,
                                              int NumeroDecimaliPrezzi)
        {
            PropertyInfo[] properties = typeof(STDT_DocIVA).GetProperties();
            for (int nRigaIva = 1; nRigaIva <= NumeroRigheTotaliIVA; nRigaIva++)
            {
                if (Documento.TipoDocumento == "F" && pagina == NumeroPagine)
                {
                    foreach (PropertyInfo prop in properties)
                    {
                        object obj = prop.GetValue(Documento.STDT_DocIVA[nRigaIva - 1], null);
                        // The VAT code gets a trailing "*" when OmaggioMerce is 1, whether
                        // OmaggioIva is 0 or 1; for example code "A" becomes "A*". A missing
                        // OmaggioIva or OmaggioMerce property counts as 0.
                        if (prop.Name == "CodiceIVA")
                        {
                            PropertyInfo propOggaggioIVA = properties.FirstOrDefault(fi => fi.Name == "OmaggioIva");
                            PropertyInfo propOggaggioMerce = properties.FirstOrDefault(fi => fi.Name == "OmaggioMerce");

                            object ObjOggaggioIva = propOggaggioIVA == null ? "" : propOggaggioIVA.GetValue(Documento.STDT_DocIVA[nRigaIva - 1], null);
                            object ObjOggaggioMerce = propOggaggioMerce == null ? "" : propOggaggioMerce.GetValue(Documento.STDT_DocIVA[nRigaIva - 1], null);

                            // Non-null values are converted with Convert.ToInt32; a null value
                            // counts as 0.
                            int OmagioIva = ObjOggaggioIva != null && ObjOggaggioIva != "" ? Convert.ToInt32(ObjOggaggioIva) : 0;
                            int OmagioMerce = ObjOggaggioMerce != null && ObjOggaggioMerce != "" ? Convert.ToInt32(ObjOggaggioMerce) : 0;

                            if (obj == null) obj = "";

                            if ((OmagioMerce == 1 && OmagioIva == 0) || (OmagioMerce == 1 && OmagioIva == 1))
                                obj = obj + "*";
                        }
                        SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == Prefisso + (nRigaIva - 1).ToString() + "." + prop.Name).ToList(),
                                           obj,
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi,
                                           Documento.TipoValorizzazioneDDT);
                        SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(Prefisso + (nRigaIva - 1).ToString() + "." + prop.Name + ",STR#")).ToList(),
                                           obj,
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi,
                                           Documento.TipoValorizzazioneDDT);
                        SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(Prefisso + (nRigaIva - 1).ToString() + "." + prop.Name + ",FDATE#")).ToList(),
                                           obj,
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi,
                                           Documento.TipoValorizzazioneDDT);
                        SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(Prefisso + (nRigaIva - 1).ToString() + "." + prop.Name + ",FUNCCUST#")).ToList(),
                                           obj,
                                           form,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi,
                                           Documento.TipoValorizzazioneDDT);
                    }
                }
            }
        }

        #endregion

        #region Metodi Ausiliari Documento

        /// <summary>
        /// Writes one value into each named field, after applying the options encoded in the field
        /// name. ",STR#S#text" or ",STR#D#text" adds a constant before or after the value.
        /// ",FDATE#fmt" formats dates. ",FUNCCUST#SUBSTR(len;n)" keeps one chunk of the result.
        /// Decimals use the precision chosen by the property name. Any exception for a field is
        /// swallowed, and that field keeps its template content.
        /// </summary>
        private static void SostituisciPdfForm(List<string> fieldKeys,
                                               object Valore,
                                               AcroFields form,
                                               int NumeroDecimali,
                                               int NumeroDecimaliQta,
                                               int NumeroDecimaliPrezzi,
                                               string TipoValorizzazione)
        {
            foreach (string name in fieldKeys)
            {
                try
                {
                    // A null Valore throws here, and the catch below then leaves the field
                    // unchanged.
                    TypeCode tipo = Type.GetTypeCode(Valore.GetType());
                    string costante = "";
                    string nome_proprieta = name;
                    string costante_str = "";
                    string allineato = "";
                    string format_date = "";

                    // Example: "TotaleDocumento,STR#S#Tot: " gives the property name
                    // "TotaleDocumento" and the constant "Tot: " on the left. Anything from the
                    // first underscore onwards is ignored, so ",STR#D#kg_2" adds "kg" on the
                    // right.
                    if (nome_proprieta.Contains(",STR#"))
                    {
                        nome_proprieta = nome_proprieta.Substring(0, nome_proprieta.IndexOf(",STR#"));
                        string tmp_field = name.Substring(name.IndexOf(",STR#"));
                        if (tmp_field.Contains("_"))
                            tmp_field = tmp_field.Substring(0, tmp_field.IndexOf("_"));

                        // After ",STR#" the text must start with "S#" or "D#"; otherwise
                        // costante_str stays empty and no constant is added.
                        if (tmp_field.StartsWith(",STR#"))
                        {
                            tmp_field = tmp_field.Replace(",STR#", "");
                            if (tmp_field.StartsWith("S#"))
                            { allineato = "S"; costante_str = tmp_field.Replace("S#", ""); }
                            else
                            {
                                if (tmp_field.StartsWith("D#"))
                                {
                                    allineato = "D";
                                    costante_str = tmp_field.Replace("D#", "");
                                }
                            }

                        }
                    }
                    // The date format is the rest of the name after ",FDATE#". Example:
                    // "DataDocumento,FDATE#dd/MM/yy" yields "dd/MM/yy".
                    if (nome_proprieta.Contains(",FDATE#"))
                    {
                        format_date = nome_proprieta.Substring(nome_proprieta.IndexOf(",FDATE#"));
                        format_date = format_date.Replace(",FDATE#", "");
                    }
                    // A left-aligned constant goes in before the value is formatted; a
                    // right-aligned one is appended further below.
                    if (costante_str.Trim().Length > 0)
                    {
                        if (allineato.Trim().Length == 0 && allineato.Trim() != "S" && allineato.Trim() != "D")  //Default
                            allineato = "S";
                        if (allineato.Trim() == "S")    //se posizione a sinistra
                            costante += costante_str;
                    }

                    // Quantity fields use NumeroDecimaliQta, unit prices use NumeroDecimaliPrezzi,
                    // and every other decimal uses NumeroDecimali. The format string comes from
                    // Func_Generiche.GetFormatoDecimali and is applied with string.Format.
                    if (tipo == TypeCode.Decimal)
                    {
                        string format = Func_Generiche.GetFormatoDecimali(NumeroDecimali);
                        if (nome_proprieta.EndsWith("Quantita"))
                            format = Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta);

                        if (nome_proprieta.EndsWith("PrezzoUnitario"))
                            format = Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi);

                        costante += string.Format(format, Valore);
                    }
                    else
                    {
                        if (tipo == TypeCode.DateTime)
                        {
                            DateTime d = (DateTime)(Valore);
                            // DateTime.MinValue is treated as "no date": the field receives only
                            // the left constant, or an empty string.
                            if (d == DateTime.MinValue)
                                costante = costante ?? "";
                            else
                            {
                                // Without an FDATE# option, DateTime.ToString() is used with the
                                // current culture's default format.
                                if (format_date.Trim().Length == 0)
                                    costante += Valore.ToString();
                                else
                                    costante += d.ToString(format_date);
                            }
                        }
                        else
                            costante += Valore.ToString();
                    }

                    if (costante_str.Trim().Length > 0 && allineato.Trim() == "D")  //Default se posizione a destra
                        costante += costante_str;

                    // SUBSTR(len;n) keeps the n-th block of len characters, counting from 1, of
                    // the complete text including any constants. Example with "ABCDEFGHIJ" and len
                    // 4: n = 2 gives "EFGH"; n = 3 starts at 8 and is shortened to "IJ"; n = 4
                    // starts at 12, Substring throws, and the result is "".
                    if (nome_proprieta.Contains(",FUNCCUST#"))
                    {
                        string nome_func = nome_proprieta.Substring(nome_proprieta.IndexOf(",FUNCCUST#"));
                        nome_func = nome_func.Replace(",FUNCCUST#", "");
                        if (nome_func.StartsWith("SUBSTR"))
                        {
                            string[] valori = nome_func.Replace("SUBSTR(", "").Replace(")", "").Split(';');
                            int lunghezza = Convert.ToInt32(valori[0].ToString());
                            int index_gruppo = Convert.ToInt32(valori[1].ToString());
                            int start_index = lunghezza * index_gruppo - lunghezza;
                            int subLenght = lunghezza;
                            // Shortens the last block so that it ends at the end of the text.
                            if ((start_index + subLenght) > costante.Length)
                                subLenght = costante.Length - start_index;
                            try
                            {
                                costante = costante.Substring(start_index, subLenght);
                            }
                            catch { costante = ""; };
                        }
                    }

                    // Applied whatever the caller has already filtered. Type "A" leaves unit price
                    // and discount fields untouched, and a TotaleRiga field is written only for
                    // types "C" and "E". The checks look at the name ending once the options have
                    // been removed.
                    bool ReplaceField = true;
                    if (nome_proprieta.EndsWith("PrezzoUnitario") && TipoValorizzazione == "A")
                        ReplaceField = false;

                    if (nome_proprieta.EndsWith("Sconti") && TipoValorizzazione == "A")
                        ReplaceField = false;

                    if (nome_proprieta.EndsWith("TotaleRiga") && TipoValorizzazione != "C" && TipoValorizzazione != "E")
                        ReplaceField = false;

                    if (ReplaceField)
                        form.SetField(name, costante);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stamps a signature image and the signer's name onto an existing PDF, at the positions
        /// collected while it was generated. The output goes to TempDirectory as
        /// "&lt;NAME&gt;Firma.PDF", after which the original is deleted and the copy is moved to
        /// the original path.
        /// </summary>
        public static void InserisciFirma(string FilePdf, 
                                            string nominativo_firma,
                                            byte[] firma_img,
                                            string TempDirectory,
                                            List<PUNTI_IMMAGINI> PuntiFirma,
                                            List<PUNTI_IMMAGINI> PuntiNominativoFirma)
        {

            // Example: FilePdf ".../f_12.pdf" gives the name "F_12Firma", and the full path
            // TempDirectory + "F_12Firma.PDF".
            string MergedPdf = new System.IO.FileInfo(FilePdf).Name.ToUpper().Replace(".PDF", "") + "Firma";
            MergedPdf = TempDirectory + MergedPdf + ".PDF";

            // Both streams are closed by the using blocks before the file swap below, so the
            // delete and move act on closed files.
            using (Stream input = new FileStream(FilePdf, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream output = new FileStream(MergedPdf, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Create the PdfStamper by passing it the output stream of the original document
                var stamper = new PdfStamper(new PdfReader(input), output);

                foreach (PUNTI_IMMAGINI p in PuntiFirma)
                {
                    // PAGINA is 1-based and is used directly as the page index in this file.
                    PdfContentByte cb = stamper.GetOverContent(p.PAGINA);
                    // The image is rebuilt from the bytes for every position; ScaleToFit keeps its
                    // aspect ratio inside the field's width and height.
                    Image jpg = Image.GetInstance(firma_img);
                    jpg.ScaleToFit(p.WIDTH, p.HEIGHT);
                    // PDF coordinates grow upwards from the bottom-left corner, so subtracting the
                    // scaled height places the image's top edge at TOP.
                    jpg.SetAbsolutePosition(p.LEFT, p.TOP - jpg.ScaledHeight);
                    cb.AddImage(jpg);
                }

                foreach (PUNTI_IMMAGINI p in PuntiNominativoFirma)
                {
                    PdfContentByte over = stamper.GetOverContent(p.PAGINA);
                    over.BeginText();

                    // The font is read from the Android application assets and embedded with the
                    // CP1252 encoding.
                    Stream ifstr = Android.App.Application.Context.Assets.Open("verdana.ttf");
                    byte[] bf;
                    using (var ms = new MemoryStream())
                    {
                        ifstr.CopyTo(ms);
                        bf = ms.ToArray();
                    }
                    BaseFont arial = BaseFont.CreateFont("verdana.ttf", BaseFont.CP1252, true, false, bf, null);

                    // 6-point text, with its baseline 2 points above the stored bottom edge of the
                    // field.
                    over.SetFontAndSize(arial, 6);
                    over.SetTextMatrix(p.LEFT, p.TOP + 2);
                    over.ShowText(nominativo_firma);
                    over.EndText();
                }

                // Closing the stamper writes the output; the streams are closed afterwards by the
                // using blocks.
                stamper.Close();
            }

            //Elimino il file originale e rinomino quello nuovo con la firma
            File.Delete(FilePdf);
            // After the original has been deleted, the signed copy takes over its path.
            File.Move(MergedPdf, FilePdf);
            File.Delete(MergedPdf);
        }

        /// <summary>
        /// Draws an image on page 1 of the stamper's document, with its lower-left corner at the
        /// given point and stretched to exactly width × height, so the aspect ratio is not
        /// preserved. A zero size falls back per dimension: width 0 and height 80 give 500 × 80.
        /// </summary>
        private static void InserisciImmagine(string FileImmaginePNG,
                                              PdfStamper stamper,
                                              float PosizioneX,
                                              float PosizioneY,
                                              float width,
                                              float height)
        {

            Image gif = Image.GetInstance(FileImmaginePNG);
            if (width == 0)
                width = 500;

            if (height == 0)
                height = 50;

            gif.ScaleAbsolute(width, height);
            gif.SetAbsolutePosition(PosizioneX, PosizioneY);
            // Page 1 is fixed here; GeneraDocumentoPDF and GeneraReportPDF call this on a fresh
            // copy of the template for each page they produce.
            PdfContentByte over = stamper.GetOverContent(1);
            over.AddImage(gif);
        }

        /// <summary>
        /// Builds a new PDF from the listed files in order, importing every page of every file at
        /// that page's own size. Each source is read fully into memory first. An exception is
        /// rethrown as a plain Exception carrying only its message, and the finally block closes
        /// the document together with its output file.
        /// </summary>
        public static void ConcatPdfFile(ArrayList pdfs, string filename)
        {
            Document document = new Document();
            // The writer keeps the FileStream; document.Close in the finally block closes it.
            PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(filename, FileMode.Create));
            document.Open();
            try
            {
                PdfContentByte cb = writer.DirectContent;
                int count = pdfs.Count; int i = 0;
                while (i < count)
                {
                    // open the reader
                    PdfReader READER = new PdfReader(File.ReadAllBytes((string)pdfs[i]));
                    int rotation = READER.GetPageRotation(1);
                    int num = READER.NumberOfPages, p = 0;

                    while (p < num)
                    {
                        // Page size
                        document.SetPageSize(READER.GetPageSizeWithRotation(p + 1));
                        // new page
                        document.NewPage();
                        // import the page from source pdf
                        PdfImportedPage page = writer.GetImportedPage(READER, p + 1);
                        // add the page to the destination pdf
                        cb.AddTemplate(page, 0, 0);
                        p++;
                    }
                    i++;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                document.Close();
            }
        }

        #region Struct Interne

        /// <summary>
        /// Pairs a row property name with a flag that the row fillers switch off once the template
        /// is found to have no field for it.
        /// </summary>
        private class PropertyNameUsage
        {
            public string Name { get; set; }
            public bool usage { get; set; }
        }

        /// <summary>
        /// Page number (1-based) and rectangle, in PDF points, of a signature field. TOP holds the
        /// field's top edge for signature images and its bottom edge for name positions.
        /// </summary>
        public class PUNTI_IMMAGINI
        {
            public int PAGINA { get; set; }
            public float LEFT { get; set; }
            public float TOP { get; set; }
            public float WIDTH { get; set; }
            public float HEIGHT { get; set; }
        }

        #endregion

        #endregion

        #endregion

        #region Genera file Txt Documento

        #region Routine Generazione Documento

        public static string GeneraDocumentoTXT(string FileXMLDocumento,
                                                string FileTXTForm,
                                                ref string FileTXT,
                                                string FormatNomeFile,
                                                int NumeroDecimali,
                                                int NumeroDecimaliQta,
                                                int NumeroDecimaliPrezzi,
                                                int ShiftCaratteri,
                                                int RigheVuoteTesta,
                                                int RigheVuotePiede,
                                                bool StampeCanvasRaggruppati,
                                                bool StampeArticoliRaggruppati,
                                                List<string> CodiciDocumentoStampaLottoRaggruppati,
                                                bool StampaNonValorizzaRigaQtaPrezzo0,
                                                bool ConcatenaDescrizioneNote,
                                                bool QtaNonFrazionabile,
                                                bool StampaNoteClienteInCorpo,
                                                bool StampeSaldoPrecedenteAttuale,
                                                bool RigheSpeseInFondo,
                                                bool StampaOrdineRighePerClasse)
        {
            string ret = "";
            // FileToArray returning null leaves FileRows null through the ?. operator, and a
            // message is returned without reading the XML.
            string[] FileRows = Func_Generiche.FileToArray(FileTXTForm)?.ToArray();
            if (FileRows == null)
                return "Il modulo di stampa " + FileTXTForm + " non esiste. Impossibile procedere con la stampa del documento.";

            STDT_Doctes Documento = new STDT_Doctes();
            List<STDT_Config> ListaConfig = new List<STDT_Config>();
            List<STDT_Canvas> ListaCanvas = new List<STDT_Canvas>();
            List<STDT_Scadenze> ListaScadenze = new List<STDT_Scadenze>();
            ret += Func_Serializer.DoctesFromXML(ref Documento, FileXMLDocumento, "", false, ref ListaConfig, ref ListaCanvas, "", "", ref ListaScadenze, "");
            List<Struct_FileTXT> List_FileTXT = new List<Struct_FileTXT>();

            // The output name is rebuilt only after a successful load, because it uses document
            // values.
            if (ret == "")
            {

                // Modifica il nome del file TXT con la formattazione desiderata
                if (FormatNomeFile.Trim().Length > 0)
                {
                    FileInfo FileInfo = new FileInfo(FileTXT);
                    string nomefile = FormatNomeFile.Replace("@codiceagente", Documento.CodiceAgente).
                                                     Replace("@codicecliente", Documento.CodiceCliente).
                                                     Replace("@codicedocumento", Documento.CodiceDocumento).
                                                     Replace("@tipodocumento", Documento.TipoDocumento).
                                                     Replace("@numerodocumento", Documento.NumeroDocumento).
                                                     Replace("@datadocumento", Documento.DataDocumento.ToString("dd-MM-yyyy")).
                                                     Replace("@annocorrente", DateTime.Now.Year.ToString());
                    nomefile += ".TXT";
                    FileTXT = System.IO.Path.Combine(FileInfo.DirectoryName, nomefile);
                }


                // Same row preparation as the PDF path: cost-row lots are cleared, shelf life is
                // applied, one grouping is chosen, and ordering by class is optional.
                if (RigheSpeseInFondo)
                {
                    List<STDT_Docrig> righe_spese = Documento.STDT_Docrig.FindAll(fa => fa.RigaSpesa == true);
                    foreach (STDT_Docrig riga_spesa in righe_spese)
                        riga_spesa.Lotto = "";
                }

                Func_Generiche.GetDocumentoShelfLifeStampa(ref Documento);

                if (StampeCanvasRaggruppati)
                    Func_Generiche.GetDocumentoCanvasStampa(ref Documento);
                else
                {
                    if (CodiciDocumentoStampaLottoRaggruppati.Exists(e => e == Documento.CodiceDocumento))
                        Func_Generiche.GetDocumentoRaggruppaLotto(ref Documento, QtaNonFrazionabile);
                    else
                    {
                        if (StampeArticoliRaggruppati)
                            Func_Generiche.GetDocumentoRaggruppaArticoliStampa(ref Documento, QtaNonFrazionabile);
                    }
                }

                if (StampaOrdineRighePerClasse)
                    Func_Generiche.GetDocumentoOrdineRigheClasse(ref Documento);

                bool elastica = false;
                if (new FileInfo(FileTXTForm).Name.ToString().Contains("Elastico"))
                    elastica = true;

                if (elastica)
                {
                    GeneraRigheElastiche(ref Documento, StampaNoteClienteInCorpo);
                    // In elastic mode with body notes, the header notes are also copied into
                    // NoteAgente, so a template field for NoteAgente prints them.
                    if (StampaNoteClienteInCorpo)
                        Documento.NoteAgente = Documento.NoteTestaStampa;
                }

                decimal NumeroPagine = 1;
                int NumeroRighePagina = 1;
                // Counts the "@BODY_ROW_S" markers; a positive count switches the rows-per-page
                // computation to the formula further below.
                int NumeroRighePaginaTestata = 0;
                // Reused for the number of extra lines taken by the header notes beyond their
                // first line.
                int NumeroRighePaginaTotali = 0;
                decimal NumeroRigheTotali = 0;
                if (StampeCanvasRaggruppati)
                    NumeroRigheTotali = Documento.STDT_Docrig.FindAll(fa => fa.NumeroRiga < 0 || (fa.NumeroRiga >= 0 && fa.LegameCanvas <= 0)).Count();
                else
                    NumeroRigheTotali = Documento.STDT_Docrig.Count();

                decimal NumeroRigheTotaliIVA = Documento.STDT_DocIVA.Count(); ;
                // Body slots left over by the integer division below; ScriviFile prints them as
                // blank lines.
                int NumeroRigheVuoteResidue = 0;

                int pagina = 1;
                // Tokens are created once and reused for every page; the loop clears their
                // contents after writing each page.
                CreaListFileTXT(FileRows, ref List_FileTXT);

                List<PropertyNameUsage> PropertyNameInRighe = new List<PropertyNameUsage>();
                foreach (PropertyInfo prop in typeof(STDT_Docrig).GetProperties())
                {
                    PropertyNameInRighe.Add(new PropertyNameUsage() { Name = prop.Name, usage = true });
                }

                do
                {
                    // The legend is wrapped again on every page from the same text, so every page
                    // gets the same result.
                    string LegendaCausali = "";
                    int NumeroRigheLegendaCausali = 0;

                    #region Split Str Legende Causali

                    try
                    {
                        // Only legends longer than 60 characters are wrapped, and only when some
                        // token refers to LegendaCausali. Any exception in the wrapping leaves the
                        // legend unwrapped and counts no extra lines.
                        if (Documento.LegendaCausali.Length > 60)
                        {
                            if (List_FileTXT.Exists(a => a.Valore.Contains("LegendaCausali")))
                            {
                                string[] MyString;

                                //Separa la stringa a blocchi di 60 caratteri senza separare le parole a meta
                                MyString = System.Text.RegularExpressions.Regex.Split(Documento.LegendaCausali, "(?<=\\G.{60})");
                                if (MyString.Count() > 1)
                                {
                                    //Analizza ogni blocco
                                    bool ControlBlocks = true;
                                    int ControlBlocksInt = 0;
                                    while (ControlBlocks)
                                    {
                                        ControlBlocksInt++;
                                        // When the next block does not start with a space, the
                                        // current block loses its text from the last space
                                        // onwards, which is prepended to the next block. Example:
                                        // "... red ap" + "ple ..." becomes "... red" and " apple
                                        // ...". A block without any space makes Substring throw,
                                        // and the outer catch abandons the wrapping.
                                        for (int ii = 0; ii < MyString.Count(); ii++)
                                        {
                                            if (ii + 1 < MyString.Count())
                                            {
                                                string NextString = MyString[ii + 1];
                                                if (!NextString.StartsWith(" "))
                                                {
                                                    //Se il nuovo blocco non inizia con uno spazio la stringa e stata separata a meta, quindi l'ultima parola scritta la sposto al nuovo blocco
                                                    string PrimaPartRow = MyString[ii].Substring(0, MyString[ii].LastIndexOf(' '));
                                                    string UltimaPartRow = MyString[ii].Substring(MyString[ii].LastIndexOf(' '));

                                                    MyString[ii] = PrimaPartRow;
                                                    MyString[ii + 1] = UltimaPartRow + MyString[ii + 1];
                                                }
                                            }
                                        }

                                        //ricontrollo se ci sono ancora blocchi maggiori di 60
                                        if (MyString.ToList().Exists(e => e.Length > 60))
                                        {
                                            string LastStr = "";
                                            for (int ii = 0; ii < MyString.Count(); ii++)
                                            {
                                                if (MyString[ii].Length > 60)
                                                {
                                                    //inserisco il blocco maggiore di 60
                                                    string PrimaPartRow = MyString[ii].Substring(0, 59);
                                                    string UltimaPartRow = MyString[ii].Substring(59);

                                                    MyString[ii] = PrimaPartRow;
                                                    if (ii + 1 < MyString.Count())
                                                        MyString[ii + 1] = UltimaPartRow + " " + MyString[ii + 1];
                                                    else
                                                        LastStr = UltimaPartRow;
                                                }
                                            }

                                            if (LastStr != "")
                                                MyString = MyString.Concat(new string[] { LastStr }).ToArray();
                                        }
                                        else
                                            ControlBlocks = false;

                                        // Caps the repair loop at 11 passes, even if some block is
                                        // still longer than 60 characters.
                                        if (ControlBlocks && ControlBlocksInt > 10)
                                            ControlBlocks = false;
                                    }

                                    // Blocks are trimmed and joined with "\n"; ScriviFile later
                                    // prints each part on its own line.
                                    foreach (string s in MyString)
                                    {
                                        if (LegendaCausali.Trim().Length > 0)
                                            LegendaCausali += "\n";
                                        LegendaCausali += s.Trim();
                                    }

                                    // Extra lines beyond the first: 3 blocks take 2 extra lines.
                                    NumeroRigheLegendaCausali = MyString.Count() - 1;
                                }
                            }
                        }
                    }
                    catch { }

                    #endregion

                    try
                    {
                        // Each "@BODY_ROW" marker in the template stands for one printable body
                        // row.
                        NumeroRighePagina = List_FileTXT.Where(a => a.Valore == "@BODY_ROW" && a.Variabile == true).Count();
                        NumeroRighePaginaTestata = List_FileTXT.Where(a => a.Valore == "@BODY_ROW_S" && a.Variabile == true).Count();

                        string NoteTesta = "";
                        // NoteAgente takes precedence over NoteTestaStampa. When the chosen notes
                        // contain newlines, the count becomes their line count minus one, after a
                        // leading newline is dropped: "a\nb\nc" gives 2. Notes without a newline
                        // take no extra lines.
                        NumeroRighePaginaTotali = List_FileTXT.Where(a => a.Valore.Contains("NoteAgente") && a.Variabile == true).Count();
                        if (NumeroRighePaginaTotali > 0)
                            NoteTesta = Documento.NoteAgente.Trim();
                        else
                        {
                            NumeroRighePaginaTotali = List_FileTXT.Where(a => a.Valore.Contains("NoteTestaStampa") && a.Variabile == true).Count();
                            if (NumeroRighePaginaTotali > 0)
                                NoteTesta = Documento.NoteTestaStampa.Trim();
                        }
                        if (NumeroRighePaginaTotali > 0)
                        {
                            if (NoteTesta.Trim().Length > 0)
                            {
                                if (NoteTesta.Contains("\n"))
                                {
                                    string tmp = "";
                                    if (!NoteTesta.StartsWith("\n"))
                                        tmp = NoteTesta;
                                    else
                                        tmp = NoteTesta.Substring(1);
                                    NumeroRighePaginaTotali = Regex.Split(tmp, "\n").Count() - 1;
                                }
                                else
                                    NumeroRighePaginaTotali = 0;
                            }
                            else
                                NumeroRighePaginaTotali = 0;
                        }

                        // Example without "@BODY_ROW_S": 30 body markers, 2 note lines, 1 legend
                        // line, 2 head and 1 foot blank lines leave 24 data rows per page.
                        if (NumeroRighePaginaTestata <= 0)
                            NumeroRighePagina = NumeroRighePagina - NumeroRighePaginaTotali - NumeroRigheLegendaCausali - RigheVuoteTesta - RigheVuotePiede;
                        //Devo Rigenerare le Righe Documento non essendo a default
                        else
                        {
                            //Numero di righe totali
                            int NumeroTotaleRighe = NumeroRighePagina + NumeroRighePaginaTestata;

                            //Calcolo il nuovo numero di righe ed eventualmente guardo il resto
                            int NumeroPagineTestata = NumeroTotaleRighe / NumeroRighePagina;
                            int NumeroPaginaTotali = NumeroTotaleRighe - NumeroRighePaginaTotali - NumeroRigheLegendaCausali - RigheVuoteTesta - RigheVuotePiede;
                            decimal RigheDocumento = (decimal)(NumeroPaginaTotali / NumeroPagineTestata);

                            NumeroRigheVuoteResidue = NumeroPaginaTotali % NumeroPagineTestata;
                            NumeroRighePagina = Convert.ToInt32(Math.Ceiling(RigheDocumento));
                        }

                        // Fallback when the computation yields less than one row: the count of
                        // ".CodiceArticolo" tokens minus the legend and head lines, with a minimum
                        // of 1.
                        if (NumeroRighePagina < 1)
                        {
                            NumeroRighePagina = List_FileTXT.Where(a => a.Valore.Contains(".CodiceArticolo") && a.Variabile == true).Count() - NumeroRigheLegendaCausali - RigheVuoteTesta;
                            if (NumeroRighePagina < 1)
                                NumeroRighePagina = 1;
                        }
                    }
                    catch
                    { }

                    //Calcolo pagine del documento
                    NumeroPagine = Math.Ceiling((decimal)NumeroRigheTotali / NumeroRighePagina);

                    string FieldRighe = "@RIGHEDOCUMENTO";
                    // Placeholder rows from GeneraRigheElastiche (Descrizione "null") are excluded
                    // from the row count shown.
                    int righe_doc = Documento.STDT_Docrig.FindAll(fa => fa.Descrizione != "null").Count();

                    SostituisciTXT(FieldRighe,
                                           righe_doc.ToString(),
                                           ref List_FileTXT,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi);
                    SostituisciTXT("@PAGINA",
                                   "Pg. " + pagina.ToString() + "/" + NumeroPagine.ToString(),
                                   ref List_FileTXT,
                                   NumeroDecimali,
                                   NumeroDecimaliQta,
                                   NumeroDecimaliPrezzi);
                    // As in the PDF path, a non-numeric NumeroDocumento makes Convert.ToInt32
                    // throw, and nothing here catches it.
                    SostituisciTXT("@OCR_DOC",
                                                    Func_Generiche.CalcolaOCR(Convert.ToInt32(Documento.NumeroDocumento), pagina, Documento.CodiceDocumento),
                                                    ref List_FileTXT,
                                                    NumeroDecimali,
                                                    NumeroDecimaliQta,
                                                    NumeroDecimaliPrezzi);
                    SostituisciTXT("@OCR_AGE",
                                                    Func_Generiche.CalcolaOCR(Convert.ToInt32(Documento.NumeroDocumento), pagina, Documento.CodiceAgente),
                                                    ref List_FileTXT,
                                                    NumeroDecimali,
                                                    NumeroDecimaliQta,
                                                    NumeroDecimaliPrezzi);

                    bool UltimaPagina = (pagina == (int)NumeroPagine ? true : false);

                    List_FileTXT = SostituisciTxtDocAnagrafe(Documento.STDT_Intestazione,
                                           "STDT_Intestazione.",
                                           List_FileTXT,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi);
                    // The wrapped legend is passed in so that it replaces the LegendaCausali
                    // property when non-empty.
                    List_FileTXT = SostituisciTxtDoc(Documento,
                                   NumeroPagine,
                                   pagina,
                                   List_FileTXT,
                                   NumeroDecimali,
                                   NumeroDecimaliQta,
                                   NumeroDecimaliPrezzi,
                                   LegendaCausali,
                                   StampeSaldoPrecedenteAttuale);

                    List_FileTXT = SostituisciTxtDocAnagrafe(Documento.STDT_Intestazione,
                                                               "STDT_Intestazione.",
                                                               List_FileTXT,
                                                               NumeroDecimali,
                                                               NumeroDecimaliQta,
                                                               NumeroDecimaliPrezzi);

                    List_FileTXT = SostituisciTxtDocAnagrafe(Documento.STDT_Destinazione,
                           "STDT_Destinazione.",
                           List_FileTXT,
                           NumeroDecimali,
                           NumeroDecimaliQta,
                           NumeroDecimaliPrezzi);

                    List_FileTXT = SostituisciTxtDocAnagrafe(Documento.STDT_Cessionario,
                                           "STDT_Cessionario.",
                                           List_FileTXT,
                                           NumeroDecimali,
                                           NumeroDecimaliQta,
                                           NumeroDecimaliPrezzi);

                    List_FileTXT = SostituisciTxtDocRighe(ref PropertyNameInRighe,
                                                          Documento,
                                                          "STDT_Docrig.",
                                                          NumeroRighePagina,
                                                          NumeroRigheTotali,
                                                          pagina,
                                                          List_FileTXT,
                                                          NumeroDecimali,
                                                          NumeroDecimaliQta,
                                                          NumeroDecimaliPrezzi,
                                                          StampeCanvasRaggruppati,
                                                          StampaNonValorizzaRigaQtaPrezzo0,
                                                          ConcatenaDescrizioneNote,
                                                          elastica,
                                                          RigheSpeseInFondo,
                                                          UltimaPagina);

                    List_FileTXT = SostituisciTxtDocIVA(Documento,
                                      "STDT_DocIVA.",
                                      NumeroPagine,
                                      NumeroRigheTotaliIVA,
                                      pagina,
                                      List_FileTXT,
                                      NumeroDecimali,
                                      NumeroDecimaliQta,
                                      NumeroDecimaliPrezzi);

                    // Body markers in template order: the first NumeroRighePagina get "PRINT", the
                    // next NumeroRigheVuoteResidue get "VUOTA_PRINT", and the rest get "NO_PRINT".
                    // Example: 12 markers, 8 rows and a residue of 2 give 8 PRINT, 2 VUOTA_PRINT
                    // and 2 NO_PRINT.
                    int ContaRigheBody = 0;
                    int NRigaStampa = 0;
                    for (int nB = 0; nB < List_FileTXT.Count; nB++)
                    {
                        Struct_FileTXT d = List_FileTXT[nB];
                        if (d.Valore == "@BODY_ROW")
                        {
                            ContaRigheBody += 1;
                            if (ContaRigheBody <= NumeroRighePagina)
                                d.Contenuto = "PRINT";
                            else
                                if (NumeroRigheVuoteResidue > 0 && NumeroRigheVuoteResidue > NRigaStampa)
                            {
                                NRigaStampa += 1;
                                d.Contenuto = "VUOTA_PRINT";
                            }
                            else
                                d.Contenuto = "NO_PRINT";
                        }
                    }

                    // Page 1 creates or overwrites the file and later pages append to it.
                    // ScriviFile applies its blank-row handling only when the fifth argument is
                    // larger than the row count, that is, when the header notes take extra lines.
                    if (pagina == 1)
                        ScriviFile(FileTXT, List_FileTXT, true, NumeroRighePagina, NumeroRighePagina + NumeroRighePaginaTotali, ShiftCaratteri, RigheVuoteTesta, RigheVuotePiede);
                    else
                        ScriviFile(FileTXT, List_FileTXT, false, NumeroRighePagina, NumeroRighePagina + NumeroRighePaginaTotali, ShiftCaratteri, RigheVuoteTesta, RigheVuotePiede);

                    // Clearing the variable contents keeps values from this page out of slots that
                    // the next page does not fill, such as unused rows on the last page.
                    foreach (Struct_FileTXT d in List_FileTXT.FindAll(a => a.Variabile == true))
                    {
                        d.Contenuto = "";
                    }

                    pagina++;
                } while (pagina <= NumeroPagine);
            }

            return ret;
        }

        /// <summary>
        /// Scrive il file TXT
        /// </summary>
        private static void ScriviFile(string FileTXT,
            List<Struct_FileTXT> List_FileTXT,
            bool Create,
            int NumeroRighePagina,
            int NumeroRighePaginaTotali,
            int ShiftCaratteri,
            int RigheVuoteTesta,
            int RigheVuotePiede)

        {
            // Stays true until something has been written, so the first output line is not
            // preceded by a line break; a token at Posizione 0 starts a new output line.
            bool scriviRigaA_Capo = true;
            StreamWriter sw;
            // When appending, a line break comes first so that the new page starts on its own
            // line.
            if (Create)
                sw = File.CreateText(FileTXT);
            else
            {
                sw = File.AppendText(FileTXT);
                sw.Write("\r\n");
            }

            int NumeroRigaBody = 0;
            bool VUOTA_PRINT_CONTROL = false;
            bool NO_PRINT_CONTROL = false;

            // Each blank head line is a single space followed by the shift padding.
            for (int i = 0; i < RigheVuoteTesta; i++)
            {
                sw.Write((!scriviRigaA_Capo ? "\r\n" : "") + " " + string.Empty.PadLeft(ShiftCaratteri));
                scriviRigaA_Capo = false;
            }

            // Body rows are laid out as an "@BODY_ROW" marker, the row's tokens, then
            // "@BODY_ROW_END". A NO_PRINT marker hides its tokens up to the end marker. In the
            // blank-row mode, a row whose mark is not PRINT is suppressed the same way, and a
            // VUOTA_PRINT marker still emits one empty line. The marker tokens themselves produce
            // no text.
            foreach (Struct_FileTXT d in List_FileTXT)
            {
                if (d.Valore == "@BODY_ROW" && d.Contenuto == "NO_PRINT")
                    NO_PRINT_CONTROL = true;
                else
                    if (NO_PRINT_CONTROL)
                {
                    if (d.Valore == "@BODY_ROW_END")
                        NO_PRINT_CONTROL = false;
                }
                else
                    if (d.Valore == "@BODY_ROW_END")
                    VUOTA_PRINT_CONTROL = false;
                else
                {
                    if (VUOTA_PRINT_CONTROL)
                    {
                        if (d.Valore == "@BODY_ROW" && NumeroRighePaginaTotali > NumeroRighePagina)
                        {
                            if (d.Contenuto == "VUOTA_PRINT")
                                sw.Write("\r\n" + string.Empty.PadLeft(ShiftCaratteri));
                        }
                    }
                    else
                    {
                        // Template line starts are padded with ShiftCaratteri spaces and, after
                        // the first output line, preceded by CRLF. Example: with a shift of 3,
                        // every template line begins with three spaces.
                        if (d.Posizione == 0 && scriviRigaA_Capo && d.Valore != "@BODY_ROW" && d.Valore != "@BODY_ROW_S" && d.Valore != "@BODY_ROW_END" && d.Contenuto != "VUOTA_PRINT")
                            sw.Write(string.Empty.PadLeft(ShiftCaratteri));
                        if (d.Posizione == 0 && !scriviRigaA_Capo && d.Valore != "@BODY_ROW" && d.Valore != "@BODY_ROW_S" && d.Valore != "@BODY_ROW_END" && d.Contenuto != "VUOTA_PRINT")
                            sw.Write("\r\n" + string.Empty.PadLeft(ShiftCaratteri));

                        if (d.Valore == "@BODY_ROW")
                        {
                            NumeroRigaBody += 1;
                            // Blank-row handling applies only when the fifth argument exceeds the
                            // row count; otherwise the marker falls through to ordinary token
                            // output.
                            if (NumeroRighePaginaTotali > NumeroRighePagina)
                            {
                                if (d.Contenuto == "VUOTA_PRINT")
                                {
                                    sw.Write("\r\n" + string.Empty.PadLeft(ShiftCaratteri));
                                    VUOTA_PRINT_CONTROL = true;
                                    continue;
                                }
                                else
                                    if (d.Contenuto != "PRINT")
                                {
                                    VUOTA_PRINT_CONTROL = true;
                                    continue;
                                }
                            }
                        }

                        if (d.Variabile)
                        {
                            string val = "";

                            // 'D' right-aligns and 'S' left-aligns, both cutting the text to
                            // Dimensione from the left: "ABCDEFGH" at width 5 gives "ABCDE". 'C'
                            // centres the text, putting the odd extra space on the left: "abc" at
                            // width 6 gives "  abc ". Contents with "\n" print on further lines,
                            // each starting with NewLine plus the shift, after one leading newline
                            // has been dropped.
                            switch (d.Allineamento)
                            {
                                //aggiungere a destra
                                case 'D':
                                    if (d.Contenuto.Trim().Length > 0)
                                    {
                                        string NewVal = "";
                                        if (!d.Contenuto.StartsWith("\n"))
                                            NewVal = d.Contenuto;
                                        else
                                            NewVal = d.Contenuto.Substring(1);

                                        string[] MyString = Regex.Split(NewVal, "\n");
                                        foreach (string s in MyString)
                                        {
                                            // A new line is started only once val contains visible
                                            // text, so a first part that is blank runs straight
                                            // into the next one.
                                            if (val.Trim().Length > 0)
                                                val += System.Environment.NewLine + string.Empty.PadLeft(ShiftCaratteri);
                                            val += s.PadLeft(d.Dimensione, ' ').Substring(0, d.Dimensione);
                                        }
                                    }
                                    else
                                        val += d.Contenuto.PadLeft(d.Dimensione, ' ').Substring(0, d.Dimensione);

                                    // Example for 'D': "12.50" at width 6 gives " 12.50"; empty
                                    // contents are padded to the full width with spaces.
                                    sw.Write(val);
                                    break;

                                //aggiungere a sinistra
                                case 'S':
                                    if (d.Contenuto.Trim().Length > 0)
                                    {
                                        string NewVal = "";
                                        if (!d.Contenuto.StartsWith("\n"))
                                            NewVal = d.Contenuto;
                                        else
                                            NewVal = d.Contenuto.Substring(1);
                                        string[] MyString = Regex.Split(NewVal, "\n");
                                        foreach (string s in MyString)
                                        {
                                            if (val.Trim().Length > 0)
                                                val += Environment.NewLine + string.Empty.PadLeft(ShiftCaratteri);
                                            val += s.PadRight(d.Dimensione, ' ').Substring(0, d.Dimensione);
                                        }
                                    }
                                    else
                                        val += d.Contenuto.PadRight(d.Dimensione, ' ').Substring(0, d.Dimensione);

                                    sw.Write(val);
                                    break;

                                //AL CENTRO
                                case 'C':
                                    if (d.Contenuto.Trim().Length > 0)
                                    {
                                        string NewVal = "";
                                        if (!d.Contenuto.StartsWith("\n"))
                                            NewVal = d.Contenuto;
                                        else
                                            NewVal = d.Contenuto.Substring(1);
                                        string[] MyString = Regex.Split(NewVal, "\n");
                                        for (int nR = 0; nR < MyString.Length; nR++)
                                        {
                                            string MyRow = "";
                                            int NumberString = d.Dimensione;
                                            if (MyString[nR].Trim().Length > NumberString)
                                            {
                                                MyRow = MyString[nR].Trim().Substring(0, NumberString);
                                            }
                                            else
                                            {
                                                MyRow = MyString[nR].Trim();
                                            }

                                            if (MyRow.Length != NumberString)
                                            {
                                                int NumDif = NumberString - MyRow.Length;
                                                int resto = NumDif % 2;
                                                int Numleft = (NumDif / 2);
                                                int Numrigth = (NumDif / 2);
                                                if (resto > 0)
                                                    Numleft = Numleft + 1;

                                                string ValoreLeft = MyRow.PadLeft(Numleft + MyRow.Length, ' ');
                                                ValoreLeft = ValoreLeft.PadRight(Numrigth + ValoreLeft.Length, ' ');
                                                if (val.Trim().Length > 0)
                                                    val += System.Environment.NewLine + string.Empty.PadLeft(ShiftCaratteri);
                                                val += ValoreLeft;
                                            }
                                            else
                                            {
                                                if (val.Trim().Length > 0)
                                                    val += System.Environment.NewLine + string.Empty.PadLeft(ShiftCaratteri);
                                                val += MyRow;
                                            }
                                        }
                                    }
                                    // Unlike 'D' and 'S', centred tokens with blank contents write
                                    // nothing at all, not even padding.
                                    sw.Write(val);
                                    break;

                                // An unknown alignment, including an unset one, writes nothing for
                                // the token.
                                default: break;
                            }
                        }
                        else
                            sw.Write(d.Contenuto);

                        scriviRigaA_Capo = false;
                    }
                }
            }

            // Each blank foot line is CRLF, a space, then the shift padding.
            for (int i = 0; i < RigheVuotePiede; i++)
            {
                sw.Write("\r\n" + " " + string.Empty.PadLeft(ShiftCaratteri));
            }

            sw.Close();
        }

        /// <summary>
        /// Text version of SostituisciDoc, with the same rules for totals, balances and
        /// TotaleImponibile. When a wrapped legend was produced, it replaces the LegendaCausali
        /// value. The same list instance that was passed in is returned.
        /// </summary>
        private static List<Struct_FileTXT> SostituisciTxtDoc(STDT_Doctes Documento,
                                           decimal NumeroPagine,
                                           int pagina,
                                           List<Struct_FileTXT> List_FileTXT,
                                           int NumeroDecimali,
                                           int NumeroDecimaliQta,
                                           int NumeroDecimaliPrezzi,
                                           string NewLegendaCausali,
                                           bool StampeSaldoPrecedenteAttuale)
        {
            if (Documento != null)
            {
                PropertyInfo[] properties = typeof(STDT_Doctes).GetProperties();
                foreach (PropertyInfo prop in properties)
                {
                    if (!(pagina != NumeroPagine) &&
                        (Documento.TipoValorizzazioneDDT == "C" ||
                        Documento.TipoValorizzazioneDDT == "E" ||
                        Documento.TipoValorizzazioneDDT == "F") ||
                        prop.Name != "TotaleImponibile" &&
                        prop.Name != "TotaleImposta" &&
                        prop.Name != "TotaleOmaggioImponibile" &&
                        prop.Name != "TotaleOmaggioImposta" &&
                        prop.Name != "TotaleOmaggi" &&
                        prop.Name != "TotaleMarginalita" &&
                        prop.Name != "PercentualeMarginalita" &&
                        prop.Name != "TotaleDocumento" &&
                        prop.Name != "TotaleDocumentoNettoOmaggi" &&
                        prop.Name != "NettoAPagare" &&
                        prop.Name != "Disponibile" &&
                        prop.Name != "SaldoAttuale" &&
                        prop.Name != "Esposizione" &&
                        prop.Name != "Acconto" &&
                        prop.Name != "RecuperoCrediti" &&
                        prop.Name != "Incasso")
                    {
                        if (prop.Name != "SaldoAttuale" && prop.Name != "Esposizione" || StampeSaldoPrecedenteAttuale)
                        {
                            if (Documento.TipoValorizzazioneDDT != "F" || prop.Name != "TotaleImponibile")
                            {
                                object obj = prop.GetValue(Documento, null);
                                if (prop.Name == "LegendaCausali" && NewLegendaCausali.Trim().Length > 0)
                                    obj = NewLegendaCausali;

                                SostituisciTXT(prop.Name,
                                                obj,
                                                ref List_FileTXT,
                                                NumeroDecimali,
                                                NumeroDecimaliQta,
                                                NumeroDecimaliPrezzi);
                            }
                        }
                    }
                }
            }
            return List_FileTXT;
        }

        /// <summary>
        /// Text version of SostituisciDocAnagrafe, including the fallback from the VAT number to
        /// the fiscal code; tokens are matched on the full name Prefisso + property.
        /// </summary>
        private static List<Struct_FileTXT> SostituisciTxtDocAnagrafe(ANAGRAFE Anagrafe,
                                                                      string Prefisso,
                                                                      List<Struct_FileTXT> List_FileTXT,
                                                                      int NumeroDecimali,
                                                                      int NumeroDecimaliQta,
                                                                      int NumeroDecimaliPrezzi)
        {
            if (Anagrafe != null)
            {
                PropertyInfo[] properties = typeof(ANAGRAFE).GetProperties();
                foreach (PropertyInfo prop in properties)
                {
                    PropertyInfo prop_to_replace = prop;
                    string nome_prop = Prefisso + prop.Name;

                    if (prop.Name.EndsWith("PartitaIVA"))
                    {
                        if (Anagrafe.PartitaIVA == null || Anagrafe.PartitaIVA.Count() == 0)
                        {
                            PropertyInfo prop_codicefiscale = properties.FirstOrDefault(fi => fi.Name.EndsWith("CodiceFiscale"));
                            if (prop_codicefiscale != null)
                                prop_to_replace = prop_codicefiscale;
                        }
                    }

                    SostituisciTXT(nome_prop,
                                    prop_to_replace.GetValue(Anagrafe, null),
                                    ref List_FileTXT,
                                    NumeroDecimali,
                                    NumeroDecimaliQta,
                                    NumeroDecimaliPrezzi);
                }
            }
            return List_FileTXT;
        }

        /// <summary>
        /// Text version of SostituisciDocRighe, using the same slot mapping and the same handling
        /// of cost rows and canvas rows. Valuation is decided here, not in SostituisciTXT, and row
        /// fields are matched only by exact token name, because the options live inside the tokens.
        /// Any exception is rethrown as a plain Exception that carries only the message.
        /// </summary>
        private static List<Struct_FileTXT> SostituisciTxtDocRighe(ref List<PropertyNameUsage> PropertyNameInRighe,
                                                                   STDT_Doctes Documento,
                                                                   string Prefisso,
                                                                   int NumeroRighePagina,
                                                                   decimal NumeroRigheTotali,
                                                                   int pagina,
                                                                   List<Struct_FileTXT> List_FileTXT,
                                                                   int NumeroDecimali,
                                                                   int NumeroDecimaliQta,
                                                                   int NumeroDecimaliPrezzi,
                                                                   bool StampeCanvasRaggruppati,
                                                                   bool StampaNonValorizzaRigaQtaPrezzo0,
                                                                   bool ConcatenaDescrizioneNote,
                                                                   bool StampaElastica,
                                                                   bool RigheSpeseInFondo,
                                                                   bool UltimaPagina)
        {

            Type docRigType = typeof(STDT_Docrig);
            PropertyInfo[] properties = docRigType.GetProperties();

            //Calcolo se RigaSpese Presente
            int RigaSpeseTrovata = Documento.STDT_Docrig.FindAll(fa => fa.RigaSpesa == true).Count();
            int NumeroRigaSpeseInizio = NumeroRighePagina - RigaSpeseTrovata + 1;
            int NumeroRigaSpeseCorrente = -1;

            for (int nRiga = 1; nRiga <= NumeroRighePagina; nRiga++)
            {
                bool rigaspese = false;
                // A slot gets a cost row only on the last page, beyond the last document row and
                // within the reserved tail slots, exactly as in the PDF version.
                if ((NumeroRigheTotali < ((pagina - 1) * NumeroRighePagina) + (nRiga - 1)) &&
                    UltimaPagina && RigheSpeseInFondo &&
                    RigaSpeseTrovata > 0 &&
                    nRiga >= NumeroRigaSpeseInizio &&
                    NumeroRigaSpeseCorrente < RigaSpeseTrovata)
                {
                    rigaspese = true;
                    NumeroRigaSpeseCorrente++;
                }

                if (NumeroRigheTotali > ((pagina - 1) * NumeroRighePagina) + (nRiga - 1) || rigaspese)
                {
                    foreach (PropertyNameUsage prop_name in PropertyNameInRighe.Where(wh => wh.usage == true))
                    {
                        if (prop_name.usage)
                        {
                            try
                            {
                                STDT_Docrig docrig = null;
                                if (!rigaspese)
                                {
                                    docrig = Documento.STDT_Docrig[((pagina - 1) * NumeroRighePagina) + (nRiga - 1)];
                                    if (docrig.RigaSpesa == true && RigheSpeseInFondo == true)
                                        continue;
                                }
                                else
                                    docrig = Documento.STDT_Docrig.FindAll(fa => fa.RigaSpesa == true)[NumeroRigaSpeseCorrente];

                                // The whole property is skipped for canvas-linked rows with a
                                // non-negative NumeroRiga, so their slot stays empty.
                                if (StampeCanvasRaggruppati && docrig.NumeroRiga >= 0 && (docrig.NumeroRiga >= 0 && docrig.LegameCanvas > 0))
                                    continue;

                                PropertyInfo prop = docRigType.GetProperty(prop_name.Name);
                                object obj = prop.GetValue(docrig, null);

                                if (!StampaElastica && prop.Name.EndsWith("CodiceArticolo"))
                                {
                                    if (docrig.CodiceArticoloAlternativo != null &&
                                        docrig.CodiceArticoloAlternativo.Trim().Length > 0)
                                        obj = docrig.CodiceArticoloAlternativo;
                                }

                                if (!StampaElastica && prop.Name.EndsWith("Descrizione")) 
                                {
                                    if (docrig.CodiceArticoloAlternativo != null &&
                                        docrig.CodiceArticoloAlternativo.Trim().Length > 0 &&
                                        docrig.DescrizioneArticoloAlternativo != null &&
                                        docrig.DescrizioneArticoloAlternativo.Trim().Length > 0)
                                        obj = docrig.DescrizioneArticoloAlternativo;
                                }

                                // Zero-quantity, zero-price rows keep only their code and
                                // description; the usage flag stays on for the other rows.
                                if (StampaNonValorizzaRigaQtaPrezzo0 &&
                                    docrig.Quantita == 0 &&
                                    docrig.PrezzoUnitario == 0 &&
                                    !prop.Name.EndsWith("CodiceArticolo") &&
                                    !prop.Name.EndsWith("Descrizione"))
                                    continue;

                                if (prop.Name.EndsWith("Sconti"))
                                    obj = docrig.ScontiTotali;

                                // Resulting behaviour by valuation type: "A" and "F" leave price,
                                // discounts and total unwritten. "C" writes gross price, discounts
                                // and total. "D" writes the net price and a blank discount but no
                                // total. "E" writes the net price, a blank discount and the total.
                                // Any other type writes price and discounts but no total.
                                bool ReplaceField = true;
                                if (prop.Name.EndsWith("PrezzoUnitario"))
                                {
                                    if (Documento.TipoValorizzazioneDDT == "A" || Documento.TipoValorizzazioneDDT == "F")
                                        ReplaceField = false;
                                }

                                if (prop.Name.EndsWith("PrezzoUnitario"))
                                {
                                    if (Documento.TipoValorizzazioneDDT == "D" || Documento.TipoValorizzazioneDDT == "E")
                                        obj = docrig.PrezzoUnitarioNettoSconti;
                                }

                                if (prop.Name.EndsWith("Sconti"))
                                {
                                    if (Documento.TipoValorizzazioneDDT == "D" || Documento.TipoValorizzazioneDDT == "E")
                                        obj = "";
                                }

                                if (prop.Name.EndsWith("Sconti"))
                                {
                                    if (Documento.TipoValorizzazioneDDT == "A" || Documento.TipoValorizzazioneDDT == "F")
                                        ReplaceField = false;
                                }

                                if (prop.Name.EndsWith("TotaleRiga") && Documento.TipoValorizzazioneDDT != "C" && Documento.TipoValorizzazioneDDT != "E")
                                    ReplaceField = false;

                                // Placeholder rows print text only in CodiceArticolo.
                                if (docrig.Descrizione == "null" && !prop.Name.EndsWith("CodiceArticolo"))
                                    obj = "";

                                if (ReplaceField)
                                {
                                    // Because of the skip above, the canvas sum reaches only rows
                                    // with a negative NumeroRiga, which receive the total of the
                                    // matching rows that have a non-negative NumeroRiga.
                                    if (StampeCanvasRaggruppati && prop.Name == "TotaleRiga" && docrig.LegameCanvas > 0)
                                        obj = Documento.STDT_Docrig.FindAll(fa => fa.NumeroRiga >= 0 &&
                                                                                              fa.Causale == docrig.Causale &&
                                                                                              fa.CodiceCanvas == docrig.CodiceCanvas &&
                                                                                              fa.RigaCanvas == docrig.RigaCanvas &&
                                                                                              fa.CodiceArticolo == docrig.CodiceArticolo &&
                                                                                              fa.Variante1 == docrig.Variante1 &&
                                                                                              fa.Variante2 == docrig.Variante2).Sum(su => su.TotaleRiga);

                                    // Example token name: "STDT_Docrig.0.Quantita". If the
                                    // template has no such token, the property is switched off for
                                    // the remaining slots and pages.
                                    string nome_campo = Prefisso + (nRiga - 1).ToString() + "." + prop.Name;
                                    if (Convert.ToInt32(List_FileTXT.FindAll(a => a.Valore == nome_campo).Count()) > 0)
                                        SostituisciTXT(nome_campo,
                                                       obj,
                                                       ref List_FileTXT,
                                                       NumeroDecimali,
                                                       NumeroDecimaliQta,
                                                       NumeroDecimaliPrezzi);
                                    else
                                        prop_name.usage = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception(ex.Message);
                            }
                        }
                    }
                }
            }

            return List_FileTXT;
        }

        /// <summary>
        /// Text version of SostituisciDocIVA: only the last page of a TipoDocumento "F" document,
        /// with the same "*" mark on the VAT code.
        /// </summary>
        private static List<Struct_FileTXT> SostituisciTxtDocIVA(STDT_Doctes Documento,
                                              string Prefisso,
                                              decimal NumeroPagine,
                                              decimal NumeroRigheTotaliIVA,
                                              int pagina,
                                              List<Struct_FileTXT> List_FileTXT,
                                              int NumeroDecimali,
                                              int NumeroDecimaliQta,
                                              int NumeroDecimaliPrezzi)
        {
            PropertyInfo[] properties = typeof(STDT_DocIVA).GetProperties();
            for (int nRigaIva = 1; nRigaIva <= NumeroRigheTotaliIVA; nRigaIva++)
            {
                if (Documento.TipoDocumento == "F" && pagina == NumeroPagine)
                {
                    foreach (PropertyInfo prop in properties)
                    {
                        object obj = prop.GetValue(Documento.STDT_DocIVA[nRigaIva - 1], null);
                        if (prop.Name == "CodiceIVA")
                        {
                            PropertyInfo propOggaggioIVA = properties.FirstOrDefault(fi => fi.Name == "OmaggioIva");
                            PropertyInfo propOggaggioMerce = properties.FirstOrDefault(fi => fi.Name == "OmaggioMerce");

                            object ObjOggaggioIva = propOggaggioIVA == null ? "" : propOggaggioIVA.GetValue(Documento.STDT_DocIVA[nRigaIva - 1], null);
                            object ObjOggaggioMerce = propOggaggioMerce == null ? "" : propOggaggioMerce.GetValue(Documento.STDT_DocIVA[nRigaIva - 1], null);

                            int OmagioIva = ObjOggaggioIva != null && ObjOggaggioIva != "" ? Convert.ToInt32(ObjOggaggioIva) : 0;
                            int OmagioMerce = ObjOggaggioMerce != null && ObjOggaggioMerce != "" ? Convert.ToInt32(ObjOggaggioMerce) : 0;

                            if (obj == null) obj = "";

                            if ((OmagioMerce == 1 && OmagioIva == 0) || (OmagioMerce == 1 && OmagioIva == 1))
                                obj = obj + "*";
                        }
                        SostituisciTXT(Prefisso + (nRigaIva - 1).ToString() + "." + prop.Name,
                                                       obj,
                                                       ref List_FileTXT,
                                                       NumeroDecimali,
                                                       NumeroDecimaliQta,
                                                       NumeroDecimaliPrezzi);
                    }
                }
            }
            return List_FileTXT;
        }

        /// <summary>
        /// Writes a formatted value into the contents of every token whose Valore equals p. The
        /// constant, its side, the date format and SUBSTR all come from the token, as parsed by
        /// CreaListFileTXT. A failure on one token is swallowed and that token keeps its previous
        /// contents; for example, a null Valore throws at GetType.
        /// </summary>
        private static void SostituisciTXT(string p,
                                           object Valore,
                                           ref List<Struct_FileTXT> List_FileTXT,
                                           int NumeroDecimali,
                                           int NumeroDecimaliQta,
                                           int NumeroDecimaliPrezzi)
        {
            try
            {
                foreach (Struct_FileTXT d in (List_FileTXT.FindAll(a => a.Valore == p)))
                {
                    try
                    {
                        string costante = "";

                        if (d.Costante.Trim().Length > 0)
                        {
                            // An empty alignment defaults to left, and the default is stored back
                            // into the token.
                            if (d.CostanteAllineamento.Trim().Length == 0 && d.CostanteAllineamento.Trim() != "S")  //Default
                                d.CostanteAllineamento = "S";
                            if (d.CostanteAllineamento.Trim() == "S")    //se posizione a sinistra
                                costante += d.Costante;
                        }

                        TypeCode tipo = Type.GetTypeCode(Valore.GetType());
                        switch (tipo)
                        {
                            case TypeCode.Decimal:
                                string format = Func_Generiche.GetFormatoDecimali(NumeroDecimali);
                                // p is the full token name, so "STDT_Docrig.0.Quantita" selects
                                // the quantity precision.
                                if (p.EndsWith("Quantita"))
                                    format = Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta);
                                if (p.EndsWith("PrezzoUnitario"))
                                    format = Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi);

                                costante += string.Format(format, Valore);
                                break;

                            case TypeCode.DateTime:
                                DateTime d2 = (DateTime)(Valore);
                                // DateTime.MinValue prints only the left constant, if there is
                                // one.
                                if (d2 == DateTime.MinValue)
                                    costante = costante ?? "";
                                else
                                {
                                    string format_date = "";
                                    if (d.FormatDate != null)
                                        format_date = d.FormatDate;
                                    if (format_date.Trim().Length == 0)
                                        costante += Valore.ToString();
                                    else
                                        costante += d2.ToString(format_date);
                                }
                                break;

                            default:
                                costante += Valore.ToString();
                                break;
                        }

                        if (d.Costante.Trim().Length > 0 && d.CostanteAllineamento.Trim() == "D")  //Default se posizione a destra
                            costante += d.Costante;

                        //Funzioni Custom eventuali di modifica
                        if (d.FunzioneCustom != FUNZIONI_CUSTOM.NONE)
                        {
                            FUNZIONI_CUSTOM fc = d.FunzioneCustom;
                            if (fc == FUNZIONI_CUSTOM.SUBSTR)
                            {
                                if (d.FunzioneCustomSubstr != null)
                                {
                                    // Same block arithmetic as in SostituisciPdfForm: length 3 and
                                    // block 2 start at 3 and keep characters 3–5; a start beyond
                                    // the text makes Substring throw and yields "".
                                    int start_index = d.FunzioneCustomSubstr.lunghezza * d.FunzioneCustomSubstr.index_gruppo - d.FunzioneCustomSubstr.lunghezza;
                                    int subLenght = d.FunzioneCustomSubstr.lunghezza;
                                    if ((start_index + subLenght) > costante.Length)
                                        subLenght = costante.Length - start_index;
                                    try
                                    {
                                        costante = costante.Substring(start_index, subLenght);
                                    }
                                    catch { costante = ""; };
                                }
                            }
                        }

                        d.Contenuto = costante;
                    }
                    catch
                    { }
                }
            }
            catch { }
        }

        #endregion

        #region Metodi Ausiliari Documento

        private static void CreaListFileTXT(string[] FileRows,
                                            ref List<Struct_FileTXT> List_FileTXT)
        {
            int nRiga = 0;
            int posizione = 0;
            foreach (string sRow in FileRows)
            {
                nRiga += 1;
                posizione = 0;

                // "§" serves as the split character, so a template that contains "§" is split
                // there as well.
                string[] SepString = sRow.Replace("<@", "§@").Split('§');
                foreach (string tmp in SepString)
                {
                    string[] SepString1 = tmp.Replace("@>", "§").Split('§');
                    foreach (string tmp4 in SepString1)
                    {
                        Struct_FileTXT d = new Struct_FileTXT();
                        d.Riga = nRiga;
                        d.Posizione = posizione;
                        d.FunzioneCustom = FUNZIONI_CUSTOM.NONE;
                        d.FunzioneCustomSubstr = null;

                        // Empty pieces are dropped and take no column, so an empty template line
                        // produces no token and therefore no line break.
                        if (tmp4.Length != 0)
                        {
                            if (tmp4.Substring(0, 1) == "@")
                            {
                                try
                                {
                                    string[] tmp5 = tmp4.Substring(1).Split(',');
                                    d.Variabile = true;
                                    d.Contenuto = "";
                                    d.Costante = "";
                                    d.CostanteAllineamento = "";
                                    // Spec parts: 0 is the name, 1 the width (Int16), 2 a single
                                    // alignment character, and 3 and 4 are options. Commas
                                    // separate the parts, so an option cannot contain a comma;
                                    // parts after the fifth are ignored.
                                    for (int z = 0; z < tmp5.Length; z++)
                                    {
                                        string propertyValue = tmp5[z];
                                        switch (z)
                                        {
                                            case 0: d.Valore = propertyValue; break;
                                            case 1: d.Dimensione = Convert.ToInt16(propertyValue); break;
                                            case 2: d.Allineamento = Convert.ToChar(propertyValue); break;
                                            case 3:
                                            // Options 3 and 4 are handled alike, so one token can
                                            // carry, for example, both STR# and FDATE#.
                                            case 4:
                                                if (propertyValue.StartsWith("STR#"))
                                                {
                                                    string costante_str = propertyValue.Replace("STR#", "");
                                                    // STR# without "S#" or "D#" keeps the whole text as
                                                    // the constant and leaves the alignment empty, which
                                                    // SostituisciTXT then defaults to left.
                                                    if (costante_str.StartsWith("S#"))
                                                    { d.CostanteAllineamento = "S"; costante_str = costante_str.Replace("S#", ""); }
                                                    else
                                                    {
                                                        if (costante_str.StartsWith("D#"))
                                                        {
                                                            d.CostanteAllineamento = "D";
                                                            costante_str = costante_str.Replace("D#", "");
                                                        }
                                                    }

                                                    d.Costante = costante_str;
                                                }
                                                if (propertyValue.StartsWith("FDATE#"))
                                                {
                                                    d.FormatDate = propertyValue.Replace("FDATE#", "");
                                                }
                                                if (propertyValue.StartsWith("FUNCCUST#"))
                                                {
                                                    string nome_func = propertyValue.Replace("FUNCCUST#", "");
                                                    if (nome_func.StartsWith("SUBSTR"))
                                                    {
                                                        d.FunzioneCustom = FUNZIONI_CUSTOM.SUBSTR;
                                                        // Example: "FUNCCUST#SUBSTR(3;2)" gives lunghezza 3
                                                        // and index_gruppo 2.
                                                        string[] valori = nome_func.Replace("SUBSTR(", "").Replace(")", "").Split(';');
                                                        d.FunzioneCustomSubstr = new FUNC_CUST_SUBSTR();
                                                        d.FunzioneCustomSubstr.lunghezza = Convert.ToInt32(valori[0].ToString());
                                                        d.FunzioneCustomSubstr.index_gruppo = Convert.ToInt32(valori[1].ToString());
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                                catch
                                {
                                    // A spec that fails to parse, such as a non-numeric width or
                                    // an alignment longer than one character, becomes a literal
                                    // token whose text "ERRORE" is printed as is.
                                    d.Dimensione = tmp4.Length;
                                    d.Valore = tmp4;
                                    d.Variabile = false;
                                    d.Allineamento = 'S';
                                    d.Contenuto = "ERRORE";
                                    d.Costante = "";
                                    d.CostanteAllineamento = "";
                                }
                            }
                            else
                            {
                                d.Dimensione = tmp4.Length;
                                d.Valore = tmp4;
                                d.Variabile = false;
                                d.Allineamento = 'S';
                                d.Contenuto = tmp4;
                                d.Costante = "";
                                d.CostanteAllineamento = "";
                            }
                            // The column advances by the token width for literal and field tokens
                            // alike.
                            posizione += d.Dimensione;
                            List_FileTXT.Add(d);
                        }
                    }
                }
            }
        }


        #region Struct Interne Pdf

        /// <summary>
        /// One template token. Riga is the 1-based template line and Posizione its column, with 0
        /// starting a line. Dimensione is the width, and Valore is the field name or the literal
        /// text. Contenuto holds the filled text or, for body markers, the PRINT, VUOTA_PRINT or
        /// NO_PRINT mark. The Costante, FormatDate and FunzioneCustom members hold the options
        /// parsed from the spec.
        /// </summary>
        public class Struct_FileTXT
        {
            public int Riga { get; set; }
            public int Posizione { get; set; }
            public int Dimensione { get; set; }
            public string Valore { get; set; }
            public bool Variabile { get; set; }
            public char Allineamento { get; set; }
            public string Contenuto { get; set; }
            public string Costante { get; set; }
            public string CostanteAllineamento { get; set; }
            public string FormatDate { get; set; }
            public FUNZIONI_CUSTOM FunzioneCustom { get; set; }
            public FUNC_CUST_SUBSTR FunzioneCustomSubstr { get; set; }
        }
        /// <summary>
        /// Block length and 1-based block number for the SUBSTR option.
        /// </summary>
        public class FUNC_CUST_SUBSTR
        {
            public int lunghezza { get; set; }
            public int index_gruppo { get; set; }
        }

        public enum FUNZIONI_CUSTOM { NONE, SUBSTR }


        #endregion

        #endregion

        #endregion

        #endregion

        #region Report

        #region Genera file Pdf Report

        #region Routine Generazione Report

        public static string GeneraReportPDF<T>(object ReportStruct,
                                                string FilePdfForm,
                                                string FilePdf,
                                                string TempDirectory,
                                                string FileImmaginePNG,
                                                int NumeroDecimali,
                                                int NumeroDecimaliQta,
                                                int NumeroDecimaliPrezzi,
                                                float logo_width,
                                                float logo_height,
                                                out bool firma_pdf,
                                                out List<PUNTI_IMMAGINI> PuntiFirmaPdf,
                                                out List<PUNTI_IMMAGINI> PuntiNominativoFirmaPdf,
                                                out int NumeroPagineTotali)
        {
            firma_pdf = false;
            PuntiFirmaPdf = new List<PUNTI_IMMAGINI>();
            PuntiNominativoFirmaPdf = new List<PUNTI_IMMAGINI>();
            NumeroPagineTotali = 0;

            string ret = "";
            ArrayList pdfs = new ArrayList();
            decimal NumeroPagine = 1;
            int NumeroRighePagina = 1;
            decimal NumeroRigheTotali = 0;
            System.Type type = typeof(T);
            PropertyInfo propInfoObj = type.GetProperty("Righe");
            if (propInfoObj != null)
            {
                // A missing "Righe" property leaves the total at 0.
                NumeroRigheTotali = Convert.ToInt32(propInfoObj.GetValue(ReportStruct, null));
            }

            int pagina = 1;
            // The first pass writes an empty, flattened TempFile1 so that the stream variables are
            // assigned before the loop; page 1 then recreates the same file.
            FileStream fsPdfForm = new FileStream(FilePdfForm, FileMode.Open);
            FileStream fsMergedPdf = new FileStream(TempDirectory + "TempFile" + pagina.ToString() + ".pdf", FileMode.Create);
            PdfReader pdfReader = new PdfReader(fsPdfForm);
            PdfStamper stamper = new PdfStamper(pdfReader, fsMergedPdf);
            AcroFields form = stamper.AcroFields;
            stamper.FormFlattening = true;
            stamper.Close();
            pdfReader.Close();
            fsPdfForm.Close();
            fsMergedPdf.Close();

            foreach (PropertyInfo info in type.GetProperties())
            {
                System.Type infoType = info.PropertyType;
                // Any List<> property counts; its item type name becomes the field prefix, for
                // example "X.1.Prop" for items of a type named X.
                if (infoType.Name == "List`1")
                {
                    System.Type infoType1 = infoType.GetGenericArguments()[0];
                    int prog = 0;
                    int NumeroRigaPerPagina = 1;
                    if (ReportStruct != null)
                    {
                        IList list = (IList)info.GetValue(ReportStruct, null);
                        // An empty list whose name starts with "Dettaglio" is skipped entirely,
                        // including the merge; an empty list with any other name still reaches
                        // ConcatPdfFile.
                        if (info.Name.StartsWith("Dettaglio") && list.Count == 0) { }
                        else
                        {
                            foreach (object s in list)
                            {
                                // A new page begins whenever the slot counter is back at 1.
                                if (NumeroRigaPerPagina == 1)
                                {
                                    string MergedPdf = TempDirectory + "TempFile" + pagina.ToString() + ".pdf";
                                    pdfs.Add(MergedPdf);

                                    // Releases the previous page's streams before reopening;
                                    // closing a FileStream that is already closed has no effect.
                                    fsPdfForm.Close();
                                    fsMergedPdf.Close();

                                    fsPdfForm = new FileStream(FilePdfForm, FileMode.Open);
                                    fsMergedPdf = new FileStream(MergedPdf, FileMode.Create);
                                    pdfReader = new PdfReader(fsPdfForm);
                                    stamper = new PdfStamper(pdfReader, fsMergedPdf);
                                    form = stamper.AcroFields;

                                    try
                                    {
                                        // Logos are placed only when a field named exactly "@LOGO"
                                        // exists; then every field containing "@LOGO" receives the
                                        // image.
                                        if (form.GetField("@LOGO") != null)
                                        {
                                            List<string> LogoField = form.Fields.Keys.ToList().Where(a => a.Contains("@LOGO")).ToList();
                                            foreach (string a in LogoField)
                                            {
                                                FieldPosition fp = form.GetFieldPositionList(a).First();
                                                InserisciImmagine(FileImmaginePNG, stamper, fp.position.Left, fp.position.Bottom, logo_width, logo_height);
                                            }
                                        }
                                    }
                                    catch { }

                                    try
                                    {
                                        if (form.GetField("@FIRMA") != null)
                                        {
                                            firma_pdf = true;

                                            //Memorizzo le posizioni delle immagini di firma
                                            List<FieldPosition> posFirma = form.GetFieldPositionList("@FIRMA").ToList();
                                            foreach (FieldPosition p in posFirma)
                                            {
                                                PuntiFirmaPdf.Add(new PUNTI_IMMAGINI()
                                                {
                                                    PAGINA = pagina,
                                                    LEFT = p.position.Left,
                                                    TOP = p.position.Top,
                                                    WIDTH = p.position.Width,
                                                    HEIGHT = p.position.Height,
                                                });
                                            }
                                        }
                                        else
                                            firma_pdf = false;


                                        if (form.GetField("@NOMINATIVO_FIRMA") != null)
                                        {
                                            List<FieldPosition> posFirma = form.GetFieldPositionList("@NOMINATIVO_FIRMA").ToList();
                                            foreach (FieldPosition p in posFirma)
                                            {
                                                PuntiNominativoFirmaPdf.Add(new PUNTI_IMMAGINI()
                                                {
                                                    PAGINA = pagina,
                                                    LEFT = p.position.Left,
                                                    TOP = p.position.Bottom,
                                                    WIDTH = p.position.Width,
                                                    HEIGHT = p.position.Height,
                                                });
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // The template field holds the rows per page as text. A
                                    // missing field gives null, which converts to 0 and then falls
                                    // back to 1.
                                    NumeroRighePagina = Convert.ToInt16(form.GetField("@RIGHEPAGINA"));
                                    if (NumeroRighePagina == 0)
                                        NumeroRighePagina = 1;
                                    //Calcolo pagine del documento
                                    NumeroPagine = Math.Ceiling((decimal)NumeroRigheTotali / NumeroRighePagina);
                                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == "@PAGINA").ToList(),
                                                                    "Pg. " + pagina.ToString() + "/" + NumeroPagine.ToString(),
                                                                    form,
                                                                    NumeroDecimali,
                                                                    NumeroDecimaliQta,
                                                                    NumeroDecimaliPrezzi,
                                                                    "C");

                                    propInfoObj = type.GetProperty("Report");
                                    if (propInfoObj != null)
                                    {
                                        SostituisciReportPDF(propInfoObj.Name,
                                                             propInfoObj.GetValue(ReportStruct, null),
                                                             form,
                                                             NumeroDecimali,
                                                             NumeroDecimaliQta,
                                                             NumeroDecimaliPrezzi);
                                    }
                                }

                                // Piede values are written for every row that falls on the last
                                // page; the values are the same each time.
                                if (pagina == NumeroPagine)
                                {
                                    propInfoObj = type.GetProperty("Piede");
                                    if (propInfoObj != null)
                                    {
                                        SostituisciReportPDF(propInfoObj.Name,
                                                             propInfoObj.GetValue(ReportStruct, null),
                                                             form,
                                                             NumeroDecimali,
                                                             NumeroDecimaliQta,
                                                             NumeroDecimaliPrezzi);
                                    }
                                }

                                SostituisciReportPDF(infoType1.Name + "." + NumeroRigaPerPagina.ToString(),
                                                     list[prog],
                                                     form,
                                                     NumeroDecimali,
                                                     NumeroDecimaliQta,
                                                     NumeroDecimaliPrezzi);
                                prog++;
                                NumeroRigaPerPagina++;
                                // A page is closed when its slots are full or when the running row
                                // count reaches Righe. pagina keeps counting across lists, while
                                // prog restarts for each list.
                                if (NumeroRigaPerPagina > NumeroRighePagina || prog == NumeroRigheTotali)
                                {
                                    stamper.FormFlattening = true;
                                    stamper.Close();

                                    pdfReader.Close();
                                    fsPdfForm.Close();
                                    fsMergedPdf.Close();
                                    NumeroRigaPerPagina = 1;
                                    pagina++;
                                }
                            }

                            // The merge runs after each list, and every time it rewrites FilePdf
                            // with all pages produced so far.
                            ConcatPdfFile(pdfs, FilePdf);
                        }
                    }
                }
            }
            // The temporary pages are deleted only after the last list, since each list's merge
            // also reads the pages of the lists before it.
            foreach (string file in pdfs)
            {
                if (File.Exists(file))
                    File.Delete(file);
            }
            // The reported page count is the last computed NumeroPagine, not the number of
            // temporary files.
            NumeroPagineTotali = Convert.ToInt32(NumeroPagine);

            return ret;
        }

        /// <summary>
        /// Resolves the object's type from its ToString() text, which works when that text is the
        /// full type name, as the default object.ToString returns. Type.GetType resolves such a
        /// name only in the calling assembly or the core library, and because throwOnError is true
        /// it throws otherwise.
        /// </summary>
        private static void SostituisciReportPDF(string NomeStruttura,
                                                 object ReportStruct,
                                                 AcroFields form,
                                                 int NumeroDecimali,
                                                 int NumeroDecimaliQta,
                                                 int NumeroDecimaliPrezzi)
        {
            if (ReportStruct != null)
            {
                System.Type MyType = System.Type.GetType(ReportStruct.ToString(), true);
                PropertyInfo[] properties = MyType.GetProperties();
                SostituisciReportPDFProperty(NomeStruttura,
                                             ReportStruct,
                                             form,
                                             NumeroDecimali,
                                             NumeroDecimaliQta,
                                             NumeroDecimaliPrezzi,
                                             properties);
            }
        }

        /// <summary>
        /// Walks the properties recursively: a class type outside the System namespace is entered,
        /// with its name added to the prefix, for example "Report.Cliente.Nome". A string is a
        /// System type and is printed as a value. A null nested object makes GetValue throw for its
        /// properties, and the catch skips them.
        /// </summary>
        private static void SostituisciReportPDFProperty(string NomeStruttura,
                                                         object ReportStruct,
                                                         AcroFields form,
                                                         int NumeroDecimali,
                                                         int NumeroDecimaliQta,
                                                         int NumeroDecimaliPrezzi,
                                                         PropertyInfo[] pi)
        {
            foreach (PropertyInfo prop in pi)
            {
                try
                {
                    if (prop.PropertyType.IsClass && !prop.PropertyType.FullName.StartsWith("System."))
                    {
                        PropertyInfo[] properties = prop.PropertyType.GetProperties();
                        SostituisciReportPDFProperty(NomeStruttura + "." + prop.Name,
                                                     prop.GetValue(ReportStruct, null),
                                                     form,
                                                     NumeroDecimali,
                                                     NumeroDecimaliQta,
                                                     NumeroDecimaliPrezzi,
                                                     properties);
                        continue;
                    }
                    // "C" is passed so that none of the valuation-based suppressions apply to
                    // report fields.
                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a == NomeStruttura + "." + prop.Name).ToList(),
                                       prop.GetValue(ReportStruct, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");

                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(NomeStruttura + "." + prop.Name + ",STR#")).ToList(),
                                       prop.GetValue(ReportStruct, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");

                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(NomeStruttura + "." + prop.Name + ",FDATE#")).ToList(),
                                       prop.GetValue(ReportStruct, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");

                    SostituisciPdfForm(form.Fields.Keys.ToList().Where(a => a.StartsWith(NomeStruttura + "." + prop.Name + ",FUNCCUST#")).ToList(),
                                       prop.GetValue(ReportStruct, null),
                                       form,
                                       NumeroDecimali,
                                       NumeroDecimaliQta,
                                       NumeroDecimaliPrezzi,
                                       "C");
                }
                catch (System.Exception)
                {

                }
            }
        }

        #endregion

        #endregion

        #region Genera file Txt Report

        #region Routine Generazione Report

        /// <summary>
        /// Text version of GeneraReportPDF. The first template token must be the number of lines
        /// per page, and it is removed before any other use. Lines taken by a multi-line
        /// Report.Intestazione and the blank head and foot lines are subtracted. Pages are written
        /// through ScriviFile as in the document path. A missing template makes CreaListFileTXT
        /// throw, since FileRows is not checked.
        /// </summary>
        public static string GeneraReportTXT<T>(object ReportStruct,
                                                string FileTXTForm,
                                                string FileTXT,
                                                int NumeroDecimali,
                                                int NumeroDecimaliQta,
                                                int NumeroDecimaliPrezzi,
                                                int ShiftCaratteri,
                                                int RigheVuoteTesta,
                                                int RigheVuotePiede)
        {
            string ret = "";
            string[] FileRows = Func_Generiche.FileToArray(FileTXTForm)?.ToArray();
            List<Struct_FileTXT> List_FileTXT = new List<Struct_FileTXT>();
            CreaListFileTXT(FileRows, ref List_FileTXT);

            decimal NumeroPagine = 1;
            // The header note counts only when the template has a variable token named
            // Report.Intestazione.
            bool StampaNota = List_FileTXT.Exists(ex => ex.Valore == "Report.Intestazione" && ex.Variabile == true);
            // The first token is the first piece of the first template line, so that line must
            // contain only the number; anything else makes Convert.ToInt32 throw.
            int NumeroRighePagina = Convert.ToInt32(List_FileTXT.First().Valore);     //Prima riga = Numero di righe per pagina
            int NumeroRighePaginaNota = 0;
            List_FileTXT.RemoveAt(0);
            decimal NumeroRigheTotali = 0;

            System.Type type = typeof(T);
            PropertyInfo propInfoObj = type.GetProperty("Righe");
            if (propInfoObj != null)
            {
                NumeroRigheTotali = Convert.ToInt32(propInfoObj.GetValue(ReportStruct, null));
            }
            if (StampaNota)
            {
                PropertyInfo info1 = type.GetProperty("Report");
                if (info1 != null)
                {
                    object ReportStructObj = info1.GetValue(ReportStruct, null);
                    if (ReportStructObj != null)
                    {

                        // Same type resolution as SostituisciReportPDF: ToString() must yield a
                        // type name that Type.GetType can find.
                        System.Type MyType = System.Type.GetType(ReportStructObj.ToString(), true);

                        PropertyInfo info = MyType.GetProperty("Intestazione");
                        if (info != null)
                        {

                            object value = info.GetValue(ReportStructObj, null);
                            if (value != null)
                            {
                                if (value.ToString().Trim().Length > 0)
                                {
                                    if (value.ToString().Contains("\n"))
                                    {
                                        // Extra lines beyond the first: "a\nb" takes 1.
                                        NumeroRighePaginaNota = Regex.Split(value.ToString(), "\n").Count() - 1;
                                    }
                                    else
                                        NumeroRighePaginaNota = 0;
                                }
                                else
                                    NumeroRighePaginaNota = 0;
                            }
                        }
                    }
                }
            }

            // With "@BODY_ROW" markers, the body rows are marked before each page is written, and
            // the extra header-note lines are subtracted from the rows.
            bool PaginazioneFiledaBody = List_FileTXT.Exists(ex => ex.Valore == "@BODY_ROW" && ex.Variabile == true);
            if (PaginazioneFiledaBody)
            {
                StampaNota = true;
                NumeroRighePagina = NumeroRighePagina - NumeroRighePaginaNota;
            }

            //sottraggo le righe vuote di testa e di piede
            NumeroRighePagina = NumeroRighePagina - RigheVuoteTesta - RigheVuotePiede;
            NumeroPagine = Math.Ceiling((decimal)NumeroRigheTotali / NumeroRighePagina);

            int pagina = 1;
            foreach (PropertyInfo info in type.GetProperties())
            {
                System.Type infoType = info.PropertyType;
                if (infoType.Name == "List`1")
                {
                    System.Type infoType1 = infoType.GetGenericArguments()[0];
                    int prog = 0;
                    int NumeroRigaPerPagina = 1;
                    if (ReportStruct != null)
                    {
                        IList list = (IList)info.GetValue(ReportStruct, null);
                        foreach (object s in list)
                        {
                            if (NumeroRigaPerPagina == 1)
                            {
                                SostituisciTXT("@PAGINA",
                                               "Pg. " + pagina.ToString() + "/" + NumeroPagine.ToString(),
                                               ref List_FileTXT,
                                               NumeroDecimali,
                                               NumeroDecimaliQta,
                                               NumeroDecimaliPrezzi);

                                propInfoObj = type.GetProperty("Report");
                                if (propInfoObj != null)
                                {
                                    SostituisciReportTXT(propInfoObj.Name,
                                                         propInfoObj.GetValue(ReportStruct, null),
                                                         ref List_FileTXT,
                                                         NumeroDecimali,
                                                         NumeroDecimaliQta,
                                                         NumeroDecimaliPrezzi);
                                }
                            }

                            if (pagina == NumeroPagine)
                            {
                                propInfoObj = type.GetProperty("Piede");
                                if (propInfoObj != null)
                                {
                                    SostituisciReportTXT(propInfoObj.Name,
                                                        propInfoObj.GetValue(ReportStruct, null),
                                                        ref List_FileTXT,
                                                        NumeroDecimali,
                                                        NumeroDecimaliQta,
                                                        NumeroDecimaliPrezzi);
                                }
                            }

                            SostituisciReportTXT(infoType1.Name + "." + NumeroRigaPerPagina.ToString(),
                                                 list[prog],
                                                 ref List_FileTXT,
                                                 NumeroDecimali,
                                                 NumeroDecimaliQta,
                                                 NumeroDecimaliPrezzi);
                            prog++;
                            NumeroRigaPerPagina++;
                            // At the end of a page, "@BODY_ROW" and "@BODY_ROW_S" tokens are
                            // marked PRINT while the "@BODY_ROW" count stays within the rows per
                            // page. Later ones get an empty mark, which ScriviFile suppresses only
                            // in its blank-row mode.
                            if (NumeroRigaPerPagina > NumeroRighePagina || prog == NumeroRigheTotali)
                            {
                                NumeroRigaPerPagina = 1;
                                if (StampaNota)
                                {
                                    int NumeroRigaBody = 0;
                                    for (int i = 0; i < List_FileTXT.Count; i++)
                                    {
                                        Struct_FileTXT d = List_FileTXT[i];
                                        if (d.Valore == "@BODY_ROW" || d.Valore == "@BODY_ROW_S")
                                        {
                                            if (d.Valore == "@BODY_ROW")
                                                NumeroRigaBody += 1;

                                            if (NumeroRigaBody <= NumeroRighePagina)
                                                d.Contenuto = "PRINT";
                                            else
                                                d.Contenuto = "";
                                        }
                                    }
                                }

                                // The fifth argument exceeds the row count whenever note, head or
                                // foot lines exist, and this switches on ScriviFile's blank-row
                                // handling.
                                if (pagina == 1)
                                    ScriviFile(FileTXT, List_FileTXT, true, NumeroRighePagina, NumeroRighePagina + NumeroRighePaginaNota + RigheVuoteTesta + RigheVuotePiede, ShiftCaratteri, RigheVuoteTesta, RigheVuotePiede);
                                else
                                    ScriviFile(FileTXT, List_FileTXT, false, NumeroRighePagina, NumeroRighePagina + NumeroRighePaginaNota + RigheVuoteTesta + RigheVuotePiede, ShiftCaratteri, RigheVuoteTesta, RigheVuotePiede);

                                // Contents are cleared so that values from this page do not
                                // reappear in slots left unfilled on the next one.
                                foreach (Struct_FileTXT d in List_FileTXT.FindAll(a => a.Variabile == true))
                                {
                                    d.Contenuto = "";
                                }
                                pagina++;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Flat text counterpart of SostituisciReportPDF: it does not descend into nested objects,
        /// and it matches tokens named NomeStruttura + "." + property.
        /// </summary>
        private static void SostituisciReportTXT(string NomeStruttura,
                                                 object ReportStruct,
                                                 ref List<Struct_FileTXT> List_FileTXT,
                                                 int NumeroDecimali,
                                                 int NumeroDecimaliQta,
                                                 int NumeroDecimaliPrezzi)
        {
            if (ReportStruct != null)
            {
                System.Type MyType = System.Type.GetType(ReportStruct.ToString(), true);
                PropertyInfo[] properties = MyType.GetProperties();
                foreach (PropertyInfo prop in properties)
                {
                    SostituisciTXT(NomeStruttura + "." + prop.Name,
                                     prop.GetValue(ReportStruct, null),
                                     ref List_FileTXT,
                                     NumeroDecimali,
                                     NumeroDecimaliQta,
                                     NumeroDecimaliPrezzi);
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
