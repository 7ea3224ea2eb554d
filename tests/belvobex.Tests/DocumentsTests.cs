using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using belvobex.Core;
using MeldaVia;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The documents as a person writes them from the main screen, on a company whose data set
    /// (Data/Documenti: clients, articles with variants, VAT, stock, document types, payments,
    /// canvas, the order's print module) the app imports and loads after login.
    /// </summary>
    [Collection("Database")]
    public class DocumentsTests
    {
        static string Dati([CallerFilePath] string sorgente = "") => Path.Combine(Path.GetDirectoryName(sorgente), "Data", "Documenti");

        /// <summary>
        /// A new company holding the data set (and what prima adds to the device), logged in after
        /// the import, on the main screen.
        /// </summary>
        static string Ditta(string nome, Action<string> prima = null)
        {
            string device = Telefono.NuovaDitta(nome);
            prima?.Invoke(device);
            foreach (string file in Directory.GetFiles(Dati(), "*", SearchOption.AllDirectories).Where(f => !f.EndsWith("PICKING.XML")))
            {
                string copia = Path.Combine(Telefono.CartellaDitta(device), Path.GetRelativePath(Dati(), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copia));
                File.Copy(file, copia);
            }
            Telefono.Accedi(device, "admin", "segreta");
            Device.Do("button positive");
            Device.Do("button positive");
            Device.Do("back");
            Assert.True(Device.WaitFor(() => Device.Current is ac_Menu && !PublicData.OnLoadDati), Device.Screen());
            return device;
        }

        /// <summary>From the client list, the operation (1: new document) on the client at that row.</summary>
        static string Documento(int cliente, int voce = 1)
        {
            Device.Do("pick list " + cliente);
            Device.Do("longtap list " + cliente);
            return Device.Do("item " + voce);
        }

        /// <summary>"Magazzino" on a new load document (CM), with the lines ART001 20 and ART003 5 entered on the articles.</summary>
        static void CaricoMagazzino()
        {
            Device.Do("menu #3");
            Device.Do("item 0");
            Device.Do("button positive");
            Device.Do("pick myListArticoli 0");
            Device.Do("type edit_qta_um 20");
            Device.Do("tap btnConferma");
            Device.Do("pick myListArticoli 1");
            Device.Do("type edit_qta_um 5");
            Assert.Contains("Magazzino CM N. 1 (righe 2)", Device.Do("tap btnConferma"));
        }

        static STDT_Doctes Salvato(string device, string nome)
        {
            STDT_Doctes doc = new STDT_Doctes();
            Assert.Equal("", Func_Serializer.StructFromXML(ref doc, Path.Combine(Telefono.CartellaDitta(device), "DOCUMENTI", nome)));
            return doc;
        }

        // The order: a discounted line, a line of zero quantity, a variant from the grid, a
        // payment; saved with its rows, VAT totals and the next number, printed on the Bluetooth
        // printer with the company's module and mailed to the client, as the document type asks.
        [Fact]
        public void OrderIsSavedWithItsRowsAndTotalsAndPrinted()
        {
            string device = Ditta("ordine");
            try
            {
                Device.Do("menu #13");
                Device.Do("pick devices_associati 0");
                Device.Do("menu #1");
                Device.Do("back");
                Device.Do("menu #0");
                Assert.Contains("OC  N. 7", Documento(1));
                Device.Do("pick ls_menu_documento 3");
                Device.Do("pick listviewarticoli 0");
                Device.Do("type inserimento_articolo_qta 6");
                Device.Do("type inserimento_articolo_sconto 10");
                Device.Do("tap victoriabutton_inserimento_articolo_aggiungi");
                Device.Do("pick listviewarticoli 3");
                Device.Do("type inserimento_articolo_qta 0");
                Device.Do("tap victoriabutton_inserimento_articolo_aggiungi");
                Device.Do("pick listviewarticoli 2");
                Device.Do("tap inserimento_articolo_btn_apri_lista_griglia1");
                Device.Do("pick list_base 1");
                Device.Do("type EdValore 2");
                Assert.Contains("1: ROSSO - S   2,00", Device.Do("enter EdValore"));
                Device.Do("menu home");
                Device.Do("back");
                Device.Do("tap btnImpostaPagamenti");
                Device.Do("type importo_pagamento 5");
                Device.Do("tap btnsalvaimpostazionepagamento");
                Assert.Contains("Salvataggio documento N.7", Device.Do("menu menu_documento_righe_salva"));
                Device.Do("button positive");
                Device.Do("button positive");

                Assert.True(Device.WaitFor(() => Device.Current is ac_ClientiView), Device.Screen());
                string nome = "DO1_OC_" + DateTime.Today.ToString("ddMMyy") + ".XML";
                STDT_Doctes doc = Salvato(device, nome);
                Assert.Equal(new[] { "ART001 6 10", "ART002 0 ", "ART010 2 " }, doc.STDT_Docrig.Select(r => r.CodiceArticolo + " " + r.Quantita + " " + r.Sconti));
                Assert.Equal(5m, doc.Acconto);
                Assert.Contains("<Imponibile>18.70</Imponibile>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "DOCUMENTI", nome)));
                Assert.Contains("<Contatore>7</Contatore>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "DOCANA.XML")));
                string stampa = Path.Combine(device, "bluetooth", "Stampante_BT.prn");
                Assert.True(Device.WaitFor(() => File.Exists(stampa)), Device.Screen());
                Assert.Equal(new[] { "ORDINE OC N.7   BAR CENTRALE DI ROSSI MARIO", "ART001           6,00", "ART002           0,00", "ART010  ROSSO    2,00" },
                             File.ReadAllLines(stampa).Select(l => l.TrimEnd()).Where(l => l != ""));
                Assert.Contains("EMAIL=[bar@example.com]", File.ReadAllText(Path.Combine(device, "intents.log")));
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        // The quick document: its search narrows the articles, a quantity adds the line at the
        // client's price list, and the save writes the document; a client whose head client is
        // missing gets no document.
        [Fact]
        public void QuickDocumentFromTheSearchIsSaved()
        {
            string device = Ditta("veloce");
            try
            {
                Device.Do("menu #0");
                Documento(0, 2);
                Assert.Contains("lv_Source (ListView): 1 row", Device.Do("type search_articoli vino"));
                Device.Do("pick lv_Source 0");
                Device.Do("type Ed_DialogQta 3");
                Device.Do("enter Ed_DialogQta");
                Device.Do("menu menu_invia_conferma_ordine_agente");
                Device.Do("button positive");
                Device.Do("button negative");
                Assert.Contains("Intestazione cliente non trovata", Documento(2, 2));

                STDT_Doctes doc = Salvato(device, "DO1_OC_" + DateTime.Today.ToString("ddMMyy") + ".XML");
                Assert.Equal("C0010200", doc.CodiceCliente);
                Assert.Equal(new[] { "ART002 3 5,80 5" }, doc.STDT_Docrig.Select(r => r.CodiceArticolo + " " + r.Quantita + " " + r.PrezzoUnitario.ToString("0.00") + " " + r.Sconti));
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        // The pre-document is saved among the pre-documents, not as a document.
        [Fact]
        public void PreDocumentIsSavedAmongThePreDocuments()
        {
            string device = Ditta("pre");
            try
            {
                Device.Do("menu #0");
                Assert.Contains("PRE DOCUMENTO", Documento(0, 3));
                Device.Do("pick ls_menu_documento 3");
                Device.Do("pick listviewarticoli 1");
                Device.Do("type inserimento_articolo_qta 5");
                Device.Do("tap victoriabutton_inserimento_articolo_aggiungi");
                Device.Do("back");
                Assert.Contains("Salvataggio PRE Documento avvenuto con successo", Device.Do("menu menu_documento_righe_salva"));
                Device.Do("button positive");

                Assert.True(Device.WaitFor(() => Device.Current is ac_ClientiView), Device.Screen());
                Assert.Contains("<CodiceArticolo>ART003</CodiceArticolo>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "PREDOCUMENTO.XML")));
                Assert.Empty(Directory.GetFiles(Path.Combine(Telefono.CartellaDitta(device), "DOCUMENTI"), "*.XML"));
            }
            finally { Telefono.Elimina(device); }
        }

        // The picking check opened by the rows screen's save answers FirstUser (the rows screen
        // and the hub close), opened by the hub's save it answers Ok (the hub closes).
        [Fact]
        public void PickingCheckAnswersEachCallerWithTheResultItWaitsFor()
        {
            string device = Ditta("picking", d => File.Copy(Path.Combine(Dati(), "PREDOCUMENTO_PICKING.XML"), Path.Combine(Telefono.CartellaDitta(d), "PREDOCUMENTO.XML")));
            try
            {
                Device.Do("menu #0");
                foreach (string salva in new[] { "menu menu_documento_righe_salva", "back\npick ls_menu_documento 11" })
                {
                    Documento(0);
                    Device.Do("pick ls_menu_documento 2");
                    Device.Do("menu menu_righe_lista_articoli_copia_righe");
                    Device.Do("item 2");
                    Device.Do("button positive");
                    Device.Do("menu menu_righe_lista_articoli_generici");
                    Device.Do("pick listviewarticoli 0");
                    Device.Do("type inserimento_articolo_qta 10");
                    Device.Do("tap victoriabutton_inserimento_articolo_aggiungi");
                    Device.Do("back");
                    string schermo = "";
                    foreach (string tocco in salva.Split('\n'))
                        schermo = Device.Do(tocco);
                    Assert.Contains("RIGHE OK 1 | ANOMALIE 1", schermo);
                    Device.Do("menu #1");
                    Device.Do("button positive");
                    Device.Do("button positive");
                    Device.Do("button negative");
                    Assert.True(Device.WaitFor(() => Device.Current is ac_ClientiView), Device.Screen());
                }
                Assert.Equal(2, Directory.GetFiles(Path.Combine(Telefono.CartellaDitta(device), "DOCUMENTI"), "*.XML").Length);
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        // The rows screen's copy opens the saved documents to pick one, and its lines come in.
        [Fact]
        public void LinesOfAPickedDocumentAreCopiedIn()
        {
            string device = Ditta("copia");
            try
            {
                Device.Do("menu #0");
                Documento(0, 2);
                Device.Do("pick lv_Source 0");
                Device.Do("type Ed_DialogQta 4");
                Device.Do("enter Ed_DialogQta");
                Device.Do("menu menu_invia_conferma_ordine_agente");
                Device.Do("button positive");
                Device.Do("button negative");

                Documento(1);
                Device.Do("pick ls_menu_documento 2");
                Device.Do("menu menu_righe_lista_articoli_copia_righe");
                Device.Do("item 3");
                Assert.Contains("0: DO1_OC_", Device.Do("button positive"));
                string schermo = Device.Do("pick lista_documenti 0");

                Assert.IsType<ac_DocumentoRighe>(Device.Current);
                Assert.Contains("| ACQUA MINERALE 1L | ART001 |", schermo);
                Assert.Equal(4m, PublicData.Documento.STDT_Docrig.Single().Quantita);
            }
            finally { Telefono.Elimina(device); }
        }

        // The catalogue: a canvas of two copies goes into the order with its variant element
        // changed, and MODIFICA makes them three; a zero number of copies is refused. The client's
        // canvas group (G1) takes the canvas that has no group, as the catalogue and its price do.
        [Fact]
        public void CanvasCopiesGoIntoTheOrder()
        {
            string device = Ditta("canvas");
            try
            {
                Device.Do("menu #0");
                Documento(1);
                Device.Do("pick ls_menu_documento 9");
                Device.Do("pick listview_itembase_search_canvas 0");
                Device.Do("pick list_elementi_canvas 1");
                Device.Do("pick RowVariante1 1");
                Device.Do("pick RowVariante2 1");
                Device.Do("button positive");
                Assert.Contains("prezzo_totale_canvas (TextView): \"20,00\"", Device.Do("type quantita_canvas 2"));
                Device.Do("menu action_save");
                Device.Do("pick listview_itembase_search_canvas 0");
                Device.Do("item 1");
                Device.Do("type quantita_canvas 0");
                Assert.Contains("Inserire il numero di canvas", Device.Do("menu action_save"));
                Device.Do("button positive");
                Device.Do("type quantita_canvas 3");
                Device.Do("menu action_save");
                string righe = Device.Do("back");

                Assert.Contains("N. 3 di KIT1 - KIT APERITIVO | al prezzo di €10,00 per un totale di €30,00", righe);
                Assert.Equal(3, PublicData.Documento.STDT_Docrig.Select(r => r.LegameCanvas).Distinct().Count());
                Assert.All(PublicData.Documento.STDT_Docrig.FindAll(r => r.CodiceArticolo == "ART010"), r => Assert.Equal("ROSSO.S", r.Variante1 + "." + r.Variante2));
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        // A report form with @FIRMA and @NOMINATIVO_FIRMA, printed from the client list, is
        // signed with the name typed (in the app's font asset).
        [Fact]
        public void SignedFormHoldsTheSignersName()
        {
            string device = Ditta("firma", d =>
            {
                string comuni = Path.Combine(d, "sdcard", "ZippyEvo", "DATI", "COMUNI");
                File.WriteAllText(Path.Combine(comuni, "LIST_STAMPE.XML"), "<ArrayOfSTDT_Stampe><STDT_Stampe><CODICE>R02</CODICE><TIPO>R</TIPO><ARCHIVIO>STDR_CartaIntestata</ARCHIVIO></STDT_Stampe></ArrayOfSTDT_Stampe>");
                File.WriteAllText(Path.Combine(Telefono.CartellaDitta(d), "FUNZIONI_MODULI_STAMPE.XML"), "<ArrayOfSTDT_FunzioniModuliStampe><STDT_FunzioniModuliStampe><FUNZIONE>ClienteCartaIntestata</FUNZIONE><Modulo>R02</Modulo><TipoModulo>PDF</TipoModulo></STDT_FunzioniModuliStampe></ArrayOfSTDT_FunzioniModuliStampe>");
                Directory.CreateDirectory(Path.Combine(comuni, "STAMPE", "REPORT"));
                Modulo(Path.Combine(comuni, "STAMPE", "REPORT", "R02Master.pdf"), "@RIGHEPAGINA=1", "@FIRMA", "@NOMINATIVO_FIRMA");
            });
            try
            {
                Device.Do("menu #0");
                Documento(1, 7);
                Device.Do("tap signatureView");
                Device.Do("type txt_nominativo_firma Mario Rossi");
                Device.Do("menu #1");

                Assert.True(Device.WaitFor(() => Device.Current is ac_ClientiView), Device.Screen());
                string pdf = Path.Combine(Telefono.CartellaDitta(device), "STAMPERESULT", "R02Generato.pdf");
                var reader = new iTextSharp.text.pdf.PdfReader(pdf);
                Assert.Contains("(Mario Rossi)", System.Text.Encoding.Latin1.GetString(reader.GetPageContent(1)));
                reader.Close();
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        static void Modulo(string file, params string[] campi)
        {
            var doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
            var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(file, FileMode.Create));
            doc.Open();
            doc.Add(new iTextSharp.text.Paragraph(" "));
            for (int i = 0; i < campi.Length; i++)
            {
                var campo = new iTextSharp.text.pdf.TextField(writer, new iTextSharp.text.Rectangle(40, 780 - 24 * i, 400, 798 - 24 * i), campi[i].Split('=')[0]);
                campo.Text = campi[i].Contains('=') ? campi[i].Split('=')[1] : "";
                writer.AddAnnotation(campo.GetTextField());
            }
            doc.Close();
        }

        // The warehouse document: "Magazzino" on a new load document, lines entered on the
        // articles, saved in the company's documents as a load document that raises the stock.
        [Fact]
        public void WarehouseDocumentIsSavedWithItsLines()
        {
            string device = Ditta("magazzino");
            try
            {
                CaricoMagazzino();
                Device.Do("menu action_save");
                Device.Do("button positive");

                Assert.True(Device.WaitFor(() => Device.Current is ac_Menu), Device.Screen());
                STDT_Doctes doc = Salvato(device, "DC1_CM_" + DateTime.Today.ToString("ddMMyy") + ".XML");
                Assert.Equal("C", doc.TipoDocumento);
                Assert.Equal(new[] { "ART001 20", "ART003 5" }, doc.STDT_Docrig.Select(r => r.CodiceArticolo + " " + r.Quantita));
                Assert.Equal(new[] { "ART001 120", "ART003 55" }, new RENRIRIA.BL.Managers.MagazzinoManager().GetMovimentiMagazzino()
                    .Where(m => m.CODICE_ARTICOLO != "ART002").Select(m => m.CODICE_ARTICOLO + " " + m.Giacenza));
            }
            finally { Telefono.Elimina(device); }
        }

        // A warehouse document left open when the app stopped: the next login reads it back from its
        // temporary file onto the warehouse screen, with its lines; dropped, it comes back no more.
        [Fact]
        public void DocumentLeftOpenComesBackAtTheNextLogin()
        {
            string device = Ditta("recupero");
            try
            {
                CaricoMagazzino();

                PublicData.Documento = null;  // the app stopped: a new start holds no document
                Telefono.Accedi(device, "admin", "segreta");
                Assert.True(Device.WaitFor(() => Device.Current is ac_Magazzino), Device.Screen());
                Assert.Contains("Magazzino CM N. 1 (righe 2)", Device.Screen());
                Assert.Equal(new[] { "ART001 20", "ART003 5" }, PublicData.Documento.STDT_Docrig.Select(r => r.CodiceArticolo + " " + r.Quantita));

                Device.Do("back");
                PublicData.Documento = null;
                Telefono.Entra(device);
                Assert.True(Device.WaitFor(() => !PublicData.OnLoadDati), Device.Screen());
                Device.RunUntilIdle();
                Assert.IsType<ac_Menu>(Device.Current);
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }
    }
}
