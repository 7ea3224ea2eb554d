/*
 * Builds print forms with iTextSharp as PDF files carrying named text fields. It fills them
 * through Pdf.GeneraDocumentoPDF, GeneraDocumentoTXT, GeneraReportPDF and Report.EseguiStampa, and
 * reads back the strings drawn into the output. Field names select values by path, and
 * STDT_Docrig.N or STDR_ElencoDocumentiD.N name row slots, so in a document form the number of
 * slots sets the rows per page. The fields capture the PublicData and ApplicationStatic values
 * when each test's instance is built, and Dispose puts them back after Ditta and the report tests
 * have overwritten them.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using MeldaVia;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using ZE_Pdf;
using belvobex.Core;
using SOLLETIX;
using System.Runtime.CompilerServices;

namespace belvobex.Tests
{
    /// <summary>
    /// Prints: the print forms the app downloads filled from documents and reports. The report
    /// test runs on the device and the app's statics, so these run alone.
    /// </summary>
    [Collection("Database")]
    public class PdfTests : IDisposable
    {
        readonly List<STDT_Config> config = PublicData.List_Config;
        readonly List<STDT_StampanteDefault> stampanti = PublicData.List_StampanteDefault;
        readonly List<STDT_Maggrp> gruppi = PublicData.List_Maggrp;
        readonly string ditta = ApplicationStatic.NomeDittaLogon;
        readonly string pathXml = PublicData.FilePathXML;
        readonly STDT_Utenti utente = PublicData.utente;

        public void Dispose()
        {
            ApplicationStatic.NomeDittaLogon = ditta;
            PublicData.FilePathXML = pathXml;
            PublicData.utente = utente;
            PublicData.List_Config = config;
            PublicData.List_StampanteDefault = stampanti;
            PublicData.List_Maggrp = gruppi;
        }

        static string NewDir()
        {
            // The trailing slash is kept because callers append file names by plain concatenation.
            string d = Path.Combine(Path.GetTempPath(), "pdftests-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(d);
            return d;
        }

        // A print form like those downloaded from the company server: one text field per value,
        // stacked down an A4 page. A field written "@RIGHEPAGINA=10" holds the value 10 in the form.
        static string MakeForm(string dir, string name, params string[] fields)
        {
            string file = dir + name;
            Document doc = new Document(PageSize.A4);
            PdfWriter w = PdfWriter.GetInstance(doc, new FileStream(file, FileMode.Create));
            doc.Open();
            // A blank paragraph gives the page content, so iText writes a page for the fields to
            // sit on.
            doc.Add(new Paragraph(" "));
            float y = 800;
            foreach (string f in fields)
            {
                // Each rectangle is 18 units high with its top at y, and each field sits 24 below
                // the last, so the fourth field's top is 800 - 3 x 24 = 728. The field name is the
                // text before the first '='.
                TextField tf = new TextField(w, new Rectangle(40, y - 18, 400, y), f.Split('=')[0]);
                if (f.Contains('='))
                    tf.Text = f.Split('=')[1];
                w.AddAnnotation(tf.GetTextField());
                y -= 24;
            }
            doc.Close();
            return file;
        }

        // The strings drawn in a written PDF: flattened fields end up as literal strings shown by Tj.
        static List<string> TextOf(string file)
        {
            PdfReader r = new PdfReader(file);
            StringBuilder sb = new StringBuilder();
            // Every stream object in the file is scanned in object number order, page contents and
            // field appearances alike. Latin1 maps each byte to one character, so no byte fails to
            // decode.
            for (int i = 1; i < r.XrefSize; i++)
                if (r.GetPdfObject(i) is PrStream s)
                    sb.Append(Encoding.Latin1.GetString(PdfReader.GetStreamBytes(s)));
            r.Close();
            // Each literal string shown by Tj is kept after trimming, and empty ones, such as an
            // empty field, are dropped.
            return Regex.Matches(sb.ToString(), @"\((.*?)\)\s*Tj").Select(m => m.Groups[1].Value.Trim()).Where(t => t.Length > 0).ToList();
        }

        static STDT_Docrig Riga(string articolo, decimal qta, decimal prezzo = 0)
        {
            return new STDT_Docrig() { CodiceArticolo = articolo, Descrizione = "Articolo " + articolo, Quantita = qta, PrezzoUnitario = prezzo, Causale = "V", Lotto = "", NoteRiga = "" };
        }

        static STDT_Doctes Documento(string numero, params STDT_Docrig[] righe)
        {
            // A DDT valued with TipoValorizzazioneDDT C, whose destination is the same record as
            // its header, with no gift descriptions.
            STDT_Doctes doc = new STDT_Doctes() { CodiceDocumento = "DDT", TipoDocumento = "B", NumeroDocumento = numero, TipoValorizzazioneDDT = "C", DataDocumento = new DateTime(2026, 12, 1) };
            doc.STDT_Intestazione = new PELLEDEX.Models.ANAGRAFE() { CODICE = "C01", Descrizione = "Rossi Srl" };
            doc.STDT_Destinazione = doc.STDT_Intestazione;
            doc.List_DescOmaggi = new List<STDT_DescOmaggi>();
            doc.STDT_Docrig = righe.ToList();
            return doc;
        }

        static string Sorgenti([CallerFilePath] string sorgente = "")
        {
            return Path.Combine(Path.GetDirectoryName(sorgente), "..", "..", "src", "belvobex", "Resources");
        }

        static string GeneraPdf(STDT_Doctes doc, string form, string dir, out bool firma, out List<Pdf.PUNTI_IMMAGINI> punti, out int pagine)
        {
            string file = dir + "Documento.pdf";
            List<Pdf.PUNTI_IMMAGINI> nominativo;
            // file is passed by ref, so the generator may change it. The signature points, page
            // count and flag come back as out values, and nominativo is not used.
            string ret = Pdf.GeneraDocumentoPDF(doc, form, ref file, "", dir, "", "", 2, 2, 2, false, false, new List<string>(), false,
                                                0, 0, 0, 0, false, false, false, false, false, false,
                                                out firma, out punti, out nominativo, out pagine);
            // An empty string is success, and anything else is the error text.
            Assert.Equal("", ret);
            return file;
        }

        [Fact]
        public void DocumentFormIsFilledPageByPageFromTheDocument()
        {
            string dir = NewDir();
            string form = MakeForm(dir, "DDTMaster.pdf", "NumeroDocumento", "STDT_Intestazione.Descrizione", "@PAGINA", "@FIRMA",
                                   "STDT_Docrig.0.CodiceArticolo", "STDT_Docrig.0.Descrizione",
                                   "STDT_Docrig.1.CodiceArticolo", "STDT_Docrig.1.Descrizione");
            STDT_Doctes doc = Documento("42", Riga("ART1", 3), Riga("ART2", 5), Riga("ART3", 7));

            string file = GeneraPdf(doc, form, dir, out bool firma, out var punti, out int pagine);

            // Two row slots per page: three rows make two pages, each a fresh fill of the form.
            Assert.Equal(2, pagine);
            Assert.Equal(2, new PdfReader(file).NumberOfPages);
            List<string> testo = TextOf(file);
            // Within each page the strings follow field creation order. @PAGINA prints as Pg.
            // n/total, TextOf drops the empty @FIRMA field, and page 2 leaves its second row slot
            // empty.
            Assert.Equal(new[] { "42", "Rossi Srl", "Pg. 1/2", "ART1", "Articolo ART1", "ART2", "Articolo ART2",
                                 "42", "Rossi Srl", "Pg. 2/2", "ART3", "Articolo ART3" }, testo);
            // The signature box is recorded once per page at the @FIRMA field.
            Assert.True(firma);
            Assert.Equal(new[] { 1, 2 }, punti.Select(p => p.PAGINA));
            // These are the @FIRMA rectangle's left 40, top 728 and width 400 - 40 = 360.
            Assert.All(punti, p => { Assert.Equal(40, p.LEFT); Assert.Equal(800 - 3 * 24, p.TOP); Assert.Equal(360, p.WIDTH); });
            // Temporary files made while filling are removed.
            Assert.False(Directory.GetFiles(dir, "TempFile*").Any());
        }

        [Fact]
        public void SignatureIsDrawnInTheSignatureBoxOfEveryPage()
        {
            string dir = NewDir();
            string form = MakeForm(dir, "DDTMaster.pdf", "@FIRMA", "STDT_Docrig.0.CodiceArticolo");
            // One row slot and two rows make two pages, so punti holds two signature points.
            string file = GeneraPdf(Documento("42", Riga("ART1", 1), Riga("ART2", 1)), form, dir, out bool firma, out var punti, out int pagine);
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgAB4iG8MwAAAABJRU5ErkJggg==");

            // The last list is empty, so there is no second set of points.
            Pdf.InserisciFirma(file, "", png, dir, punti, new List<Pdf.PUNTI_IMMAGINI>());

            // The signed copy replaces the file, with the image on each page the form was filled on.
            PdfReader r = new PdfReader(file);
            Assert.Equal(2, r.NumberOfPages);
            for (int pagina = 1; pagina <= 2; pagina++)
            {
                // Each page's resources must reference at least one image XObject.
                PdfDictionary xobject = r.GetPageN(pagina).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
                Assert.Contains(xobject.Keys, k => ((PrStream)PdfReader.GetPdfObject(xobject.Get(k))).GetAsName(PdfName.Subtype).Equals(PdfName.Image));
            }
            // The intermediate signed file is not left in the folder.
            Assert.False(File.Exists(dir + "DOCUMENTOFirma.PDF"));
        }

        [Fact]
        public void DocumentTextPrintHoldsItsRowsPageByPageAndTheTotalOnTheLast()
        {
            string dir = NewDir();
            STDT_Doctes doc = Documento("42", Riga("ART1", 3, 10), Riga("ART2", 2, 5), Riga("ART3", 1, 4));
            Func_Serializer.StructToXML(ref doc, dir + "DDT42.XML");
            // In <@name,width,type@>, S pads text on the right to the width, while D prints two
            // decimals with a comma, padded on the left. BODY_ROW lines are the row slots.
            File.WriteAllLines(dir + "DDTMaster.TXT", new[] {
                "DDT N.<@NumeroDocumento,4,S@>",
                "<@@BODY_ROW@><@STDT_Docrig.0.CodiceArticolo,6,S@><@STDT_Docrig.0.Quantita,6,D@><@STDT_Docrig.0.TotaleRiga,8,D@><@@BODY_ROW_END@>",
                "<@@BODY_ROW@><@STDT_Docrig.1.CodiceArticolo,6,S@><@STDT_Docrig.1.Quantita,6,D@><@STDT_Docrig.1.TotaleRiga,8,D@><@@BODY_ROW_END@>",
                "Totale<@TotaleDocumento,14,D@>" });
            string file = dir + "DDT42.txt";

            string ret = Pdf.GeneraDocumentoTXT(dir + "DDT42.XML", dir + "DDTMaster.TXT", ref file, "", 2, 2, 2, 0, 0, 0, false, false, new List<string>(),
                                                false, false, false, false, false, false, false);

            // Empty means success. ART1 prints 3 x 10 = 30,00, and the total 30 + 10 + 4 = 44,00
            // fills 14 columns. Page 1 prints Totale followed by 14 blanks, and page 2's unused
            // row slot is 20 blanks.
            Assert.Equal("", ret);
            // Two body rows a page: the third row goes to page 2, and the total only on the last page.
            Assert.Equal(new[] { "DDT N.42  ", "ART1    3,00   30,00", "ART2    2,00   10,00", "Totale              ",
                                 "DDT N.42  ", "ART3    1,00    4,00", "                    ", "Totale         44,00" },
                         File.ReadAllText(file).Split("\r\n"));
        }

        // The company and its report form R01 on the device, ready for Report.EseguiStampa.
        static void Ditta(params string[] campi)
        {
            // Each call starts the device on a new temporary folder, so tests share no company
            // files.
            StandIn.Device.Start(typeof(Resource), Sorgenti(), NewDir());
            ApplicationStatic.NomeDittaLogon = "DITTA";
            PublicData.FilePathXML = ApplicationStatic.ApplicationPath;
            PublicData.utente = new STDT_Utenti() { LOGIN = "AG1", CodiceRuolo = "R1" };
            // Fields follow MakeForm's syntax, so @RIGHEPAGINA=5 puts 5 into the form.
            MakeForm(PublicData.getPathStampeReport(PublicData.getPathStampe()), "R01Master.pdf", campi);
        }

        // The documents saved on the device, in its documents folder.
        static void Archivia(params STDT_Doctes[] documenti)
        {
            foreach (STDT_Doctes d in documenti)
            {
                // A local copy is needed because a foreach variable cannot be passed by ref.
                STDT_Doctes doc = d;
                Func_Serializer.StructToXML(ref doc, ApplicationStatic.PathDocumenti + "DDT" + doc.NumeroDocumento + ".XML");
            }
        }

        [Fact]
        public void ReportOfTheArchivedDocumentsHoldsTheirRowsAndTotal()
        {
            Ditta("@RIGHEPAGINA=5", "Report.Titolo", "STDR_ElencoDocumentiD.1.NumeroDocumento", "STDR_ElencoDocumentiD.1.TotaleDocumento",
                  "STDR_ElencoDocumentiD.2.NumeroDocumento", "STDR_ElencoDocumentiD.2.TotaleDocumento", "Piede.TotaleDocumenti");
            // Totals: document 41 is 3 x 10 = 30, document 42 is 2 x 5 + 1 x 4 = 14, together 44.
            Archivia(Documento("41", Riga("ART1", 3, 10)), Documento("42", Riga("ART2", 2, 5), Riga("ART3", 1, 4)));

            // As the end-of-day transmission prints its reports: the file only, no dialogs.
            Report.EseguiStampa(new Android.App.Activity(), new Report.STDO_Report() { CODICE = "R01", ARCHIVIO = "STDR_ElencoDocumenti", PARAMETRI = "", PDF = true }, false, false, true);

            Assert.True(Report.StampaFinish);
            Assert.False(Report.ErroreStampaReport, Report.MessaggioErroreStampaReport);
            // The 5 of @RIGHEPAGINA prints too, and document 42 fills the first detail slot.
            Assert.Equal(new[] { "5", "Elenco documenti agente", "42", "14,00", "41", "30,00", "44,00" }, TextOf(Report.FileStampaResult));
        }

        [Fact]
        public void ReportSignatureBoxIsRecordedOnEachPage()
        {
            string dir = NewDir();
            // Three detail rows at two a page make two pages, each with its signature point.
            string form = MakeForm(dir, "R01Master.pdf", new[] { "@RIGHEPAGINA=2", "@FIRMA", "STDR_ElencoDocumentiD.1.NumeroDocumento", "STDR_ElencoDocumentiD.2.NumeroDocumento" });
            STDR_ElencoDocumenti report = new STDR_ElencoDocumenti() { Report = new STDR_Report(), Piede = new STDR_ElencoDocumenti.STDR_ElencoDocumentiP() };
            report.Dettaglio = new[] { "1", "2", "3" }.Select(n => new STDR_ElencoDocumentiD() { NumeroDocumento = n }).ToList();

            Pdf.GeneraReportPDF<STDR_ElencoDocumenti>(report, form, dir + "R01.pdf", dir, "", 2, 2, 2, 0, 0,
                                                      out bool firma, out var punti, out var nominativo, out int pagine);

            Assert.Equal(2, pagine);
            Assert.True(firma);
            Assert.Equal(new[] { 1, 2 }, punti.Select(p => p.PAGINA));
        }

        [Fact]
        public void ReportWithBothFormatsIsMadeInTheFormatChosen()
        {
            Ditta("@RIGHEPAGINA=5", "Report.Titolo");
            Report.STDO_Report r = new Report.STDO_Report() { CODICE = "R01", ARCHIVIO = "", PARAMETRI = "", PDF = true, TXT = true };
            Report.EseguiStampa(new Android.App.Activity(), r, false, false, true);
            // The choice is asked for: nothing is made yet.
            Assert.False(Report.ErroreStampaReport, Report.MessaggioErroreStampaReport);
            Assert.False(Report.StampaFinish);

            // OptionSelect answers the next list dialog. Option 0 gives the PDF, as the file name
            // checked below shows.
            AlertMessage.OptionSelect = 0;
            // Calls the format dialog's confirm handler directly, as picking the option would.
            new Report().ConfermaFormatoStampa(null, null);

            Assert.True(Report.StampaFinish);
            Assert.False(Report.ErroreStampaReport, Report.MessaggioErroreStampaReport);
            Assert.EndsWith("R01Generato.pdf", Report.FileStampaResult);
        }

        [Fact]
        public void FirstWarehouseGroupOfTheListCanBeChosen()
        {
            Ditta("@RIGHEPAGINA=5");
            PublicData.List_Maggrp = new List<STDT_Maggrp>() { new STDT_Maggrp() { CODICE = "G2", Descrizione = "Frigo" }, new STDT_Maggrp() { CODICE = "G1", Descrizione = "Secco" } };
            Report.STDO_Report r = new Report.STDO_Report() { CODICE = "R01", ARCHIVIO = "", PARAMETRI = "@select_gruppomagazzino", PDF = true };
            Report.EseguiStampa(new Android.App.Activity(), r, true, false, true);

            // The list is shown sorted, "G1 - Secco" first.
            AlertMessage.OptionSelect = 0;
            Report.ConfermaParametroSelezioneGruppoMagazzino(null, null);

            Assert.Equal("G1", Report.GruppoMagazzino);
            Assert.True(Report.StampaFinish);
        }

        [Fact]
        public void TextReportSetToPrintGoesToTheBluetoothPrinterAndFinishes()
        {
            Ditta();
            // The title field is 23 wide, exactly the length of Elenco documenti agente, so that
            // line gets no padding. 41 in 3 columns and 30,00 in 8 columns give 41    30,00.
            File.WriteAllLines(PublicData.getPathStampeReport(PublicData.getPathStampe()) + "R02Master.TXT",
                               new[] { "5", "<@Report.Titolo,23,S@>", "<@STDR_ElencoDocumentiD.1.NumeroDocumento,3,S@><@STDR_ElencoDocumentiD.1.TotaleDocumento,8,D@>", "Tot<@Piede.TotaleDocumenti,8,D@>" });
            Archivia(Documento("41", Riga("ART1", 3, 10)));
            PublicData.List_StampanteDefault = new List<STDT_StampanteDefault>() { new STDT_StampanteDefault() { NAME = "Stampante BT", ADDRESS = "00:11:22:33:44:55" } };
            // A fresh config list: the getter adds the missing text-print setting as its only
            // entry, which is then set to print always.
            PublicData.List_Config = new List<STDT_Config>();
            Configurazioni.getReportTxtApriStampa(ref PublicData.List_Config, "");
            PublicData.List_Config[0].Valore = "Stampa sempre";

            Report.EseguiStampa(new Android.App.Activity(), new Report.STDO_Report() { CODICE = "R02", ARCHIVIO = "STDR_ElencoDocumenti", PARAMETRI = "", TXT = true }, false, false, false);

            // Callers wait on StampaFinish while the print runs in the background.
            Assert.True(StandIn.Device.WaitFor(() => Report.StampaFinish, 5000));
            // The printer file takes its name from NAME, with the space turned into an underscore.
            string stampante = Path.Combine(StandIn.Device.Folder("bluetooth"), "Stampante_BT.prn");
            // The wait also covers the final total line, so the file is read only after it has
            // been fully written.
            Assert.True(StandIn.Device.WaitFor(() => File.Exists(stampante) && File.ReadAllText(stampante).EndsWith("Tot   30,00"), 5000));
            Assert.Equal("Elenco documenti agente\r\n41    30,00\r\nTot   30,00", File.ReadAllText(stampante));
            // The progress dialog is closed on the UI thread once the printer has the file.
            StandIn.Device.RunUntilIdle();
        }
    }
}
