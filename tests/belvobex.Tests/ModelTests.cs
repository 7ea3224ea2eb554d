/*
 * Checks the model layer: settings files, XML round trips of documents, text data files, row and
 * VAT totals, and price and discount lookup. ModelTests gives each test a fresh temporary folder,
 * which Dispose deletes, and reads fixture files from the Data/Model folder beside this source
 * file. ModelDatabaseTests starts StandIn's Device and builds the company database in its
 * constructor. It therefore sits in the Database collection, apart from the other tests that use
 * the same statics.
 */
using System.Runtime.CompilerServices;
using MeldaVia;
using PELLEDEX;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using SOLLETIX;
using Xunit;

namespace belvobex.Tests
{
    public class ModelTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "model-tests-" + Guid.NewGuid().ToString("N"));

        public ModelTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// CallerFilePath fills in the path of this source file, so fixtures are found beside the
        /// source whatever the working folder of the test run.
        /// </summary>
        static string DataFile(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), "Data", "Model", name);
        }

        /// <summary>
        /// Builds a row whose description and VAT label are derived from the codes. Causale
        /// defaults to "V" and sconti to no discount.
        /// </summary>
        static STDT_Docrig Riga(int numero, string articolo, decimal qta, decimal prezzo, string iva, decimal aliquota, string causale = "V", string sconti = "")
        {
            return new STDT_Docrig { NumeroRiga = numero, CodiceArticolo = articolo, Descrizione = "Articolo " + articolo, Quantita = qta, PrezzoUnitario = prezzo,
                CodiceIVA = iva, DescrizioneIVA = "IVA " + iva, Aliquota = aliquota, Causale = causale, Sconti = sconti };
        }

        /// <summary>
        /// The settings file: InizializzaConfig writes the defaults, a value changed in the file
        /// is what the getter returns, and a setting missing from the file is added back with its
        /// default and saved.
        /// </summary>
        [Fact]
        public void ConfigurationValueIsWrittenAndReadBack()
        {
            string file = Path.Combine(dir, "CONFIG.XML");
            Configurazioni.InizializzaConfig(file);
            var config = new List<STDT_Config>();
            // An empty string is the success result of the serializer calls.
            Assert.Equal("", Func_Serializer.ListFromXML(ref config, file));
            config.First(c => c.CHIAVE == Configurazioni.kNumeroDecimaliQta).Valore = "3";
            // Removing the key makes the getter below take the path where a missing setting is
            // restored.
            config.RemoveAll(c => c.CHIAVE == Configurazioni.kReportTxtApriStampa);
            Func_Serializer.ListToXML(ref config, file);

            var letta = new List<STDT_Config>();
            Func_Serializer.ListFromXML(ref letta, file);
            // The file path is passed so the getter can write a restored setting back. The 3 comes
            // from the value edited above.
            Assert.Equal(3, Configurazioni.getNumeroDecimaliQta(ref letta, file));
            // The default is "Richiedi se stampare o aprire il file", the fourth label of Vincolo.
            Assert.Equal(Configurazioni.ReportTxtApriStampa.RICHIESTA, Configurazioni.getReportTxtApriStampa(ref letta, file));
            // Re-reading the file instead of letta shows that the restored setting was saved to
            // disk.
            var salvata = new List<STDT_Config>();
            Func_Serializer.ListFromXML(ref salvata, file);
            Assert.Contains(salvata, c => c.CHIAVE == Configurazioni.kReportTxtApriStampa);
        }

        /// <summary>
        /// UpdateConfig over two settings files: the value of an obsolete key in the first file
        /// moves onto its new key there, and the second file gets that new key with the default.
        /// </summary>
        [Fact]
        public void RenamedKeyValueStaysInItsOwnFile()
        {
            string primo = Path.Combine(dir, "CONFIG.XML"), secondo = Path.Combine(dir, "CONFIG_AMM.XML");
            // Both files start from the defaults without the new key. Only the first also gets a
            // value under the old key EtichettaMarginalita.
            foreach (string file in new[] { primo, secondo })
            {
                Configurazioni.InizializzaConfig(file);
                var config = new List<STDT_Config>();
                Func_Serializer.ListFromXML(ref config, file);
                config.RemoveAll(c => c.CHIAVE == Configurazioni.kEtichettaRicaricoMargine);
                if (file == primo)
                    config.Add(new STDT_Config { GRUPPO = Configurazioni.grpGenerale, CHIAVE = "EtichettaMarginalita", Descrizione = "", Vincolo = "", Valore = "Margine", App = "ALL" });
                Func_Serializer.ListToXML(ref config, file);
            }

            Configurazioni.UpdateConfig(primo, secondo, "", "", "");

            // Single fails on zero entries or on several, so each file must end with exactly one
            // copy of the new key.
            string Etichetta(string file)
            {
                var letta = new List<STDT_Config>();
                Func_Serializer.ListFromXML(ref letta, file);
                return letta.Single(c => c.CHIAVE == Configurazioni.kEtichettaRicaricoMargine).Valore;
            }
            Assert.Equal("Margine", Etichetta(primo));
            Assert.Equal("Ricarico", Etichetta(secondo));
        }

        /// <summary>
        /// A fixed-price package: the rounding gap goes to the last sold line per unit of that
        /// line, so the sold lines add up to the package price whatever the free line's quantity.
        /// </summary>
        [Fact]
        public void PackagePriceIsSplitToTheCent()
        {
            // One sold row of 3 units at 1 and one free row (causale O), both in package 1 of KIT.
            // The canvas price of 10 is the total the sold rows must reach.
            var doc = new STDT_Doctes { STDT_Docrig = new List<STDT_Docrig> {
                new STDT_Docrig { LegameCanvas = 1, CodiceCanvas = "KIT", Causale = "V", CodiceArticolo = "A1", Quantita = 3, PrezzoUnitario = 1 },
                new STDT_Docrig { LegameCanvas = 1, CodiceCanvas = "KIT", Causale = "O", CodiceArticolo = "A2", Quantita = 1 } } };
            var canvas = new List<STDT_Canvas> { new STDT_Canvas { CODICE = "KIT", Prezzo = 10 } };

            Func_Generiche.RicalcoloPrezziElementiCanvas(1, "KIT", ref doc, canvas);

            // 10 over 3 units has no exact unit price in cents, so the check rounds the row amount
            // rather than the unit price.
            Assert.Equal(10m, Math.Round(doc.STDT_Docrig[0].PrezzoUnitario * doc.STDT_Docrig[0].Quantita, 2));
        }

        /// <summary>
        /// Writing the text file of a document with rows taken from a pre-order leaves the
        /// customer's pre-orders alone unless the setting to drop them is on.
        /// </summary>
        [Fact]
        public void ExportKeepsPreOrdersUnlessAskedToDropThem()
        {
            var doc = new STDT_Doctes { CodiceDocumento = "OC", TipoDocumento = "O", NumeroDocumento = "1", CodiceCliente = "C001", ID = 1,
                STDT_Docrig = new List<STDT_Docrig> { Riga(1, "A1", 2, 3m, "22", 22) } };
            // PREDOCUMENTO marks the row as taken from a pre-order. Its article A1 and customer
            // C001 match the pre-order built in the loop.
            doc.STDT_Docrig[0].PREDOCUMENTO = true;
            string file = Path.Combine(dir, "DOC.XML");
            // The XML file is written once and read by both export runs.
            Func_Serializer.StructToXML(ref doc, file);
            foreach (bool elimina in new[] { false, true })
            {
                // The list is rebuilt on each pass, so both runs start with one matching
                // pre-order.
                var predocumenti = new List<STDT_Predocumento> { new STDT_Predocumento { CodiceCliente = "C001", CodiceArticolo = "A1", Quantita = 2, dispositivo = true } };
                Func_XML_TO_TXT.CreaFileDocumentoTXT(file, dir + "/", "ggmmaaaa", 2, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false,
                    false, false, false, false, "", "", false, false, elimina, predocumenti, "", false, "");
                // CreaFileDocumentoTXT changes the list passed in: the entry goes only when
                // elimina is true.
                Assert.Equal(elimina ? 0 : 1, predocumenti.Count);
            }
        }

        /// <summary>
        /// A document with rows saved by Func_Serializer and read back keeps its rows, accented
        /// text and totals.
        /// </summary>
        [Fact]
        public void DocumentWithRowsRoundTripsThroughXmlWithTheSameTotals()
        {
            // Rows: A1 is 3 x 10 less 10+5 = 25.65, the accented Caffè row is 4.99, and A3 is 2 x
            // 1.5 with causale Oo = 3. The sum 25.65 + 4.99 + 3 = 33.64 shows that the free row
            // counts in TotaleImponibile, and its 3 alone forms TotaleOmaggioImponibile.
            var doc = new STDT_Doctes { CodiceDocumento = "FT", TipoDocumento = "F", NumeroDocumento = "12", CodiceCliente = "C001",
                STDT_Docrig = new List<STDT_Docrig> { Riga(1, "A1", 3, 10m, "22", 22, sconti: "10+5"), Riga(2, "Caffè", 1, 4.99m, "10", 10), Riga(3, "A3", 2, 1.5m, "22", 22, "Oo") } };
            string file = Path.Combine(dir, "DOC.XML");
            Assert.Equal("", Func_Serializer.StructToXML(ref doc, file));

            var letto = new STDT_Doctes();
            var config = new List<STDT_Config>();
            var canvas = new List<STDT_Canvas>();
            var scadenze = new List<STDT_Scadenze>();
            Assert.Equal("", Func_Serializer.DoctesFromXML(ref letto, file, "", false, ref config, ref canvas, "", "", ref scadenze, ""));

            Assert.Equal(3, letto.STDT_Docrig.Count);
            Assert.Equal("10+5", letto.STDT_Docrig[0].Sconti);
            Assert.Equal("Articolo Caffè", letto.STDT_Docrig[1].Descrizione);
            Assert.Equal(doc.TotaleImponibile, letto.TotaleImponibile);
            Assert.Equal(doc.TotaleImposta, letto.TotaleImposta);
            Assert.Equal(33.64m, letto.TotaleImponibile);
            Assert.Equal(3m, letto.TotaleOmaggioImponibile);
        }

        [Fact]
        public void MandatoryGroupsBlockOnlyTheDocumentTheyAreSetFor()
        {
            // Both documents hold the same list of mandatory groups. The entry names only FT, so
            // the DDT is not blocked even though it carries the same list.
            var gruppi = new List<STDT_GRUPPI_OBBLIGATORI> { new STDT_GRUPPI_OBBLIGATORI { GRUPPO = "BEV", CODICE_DOCUMENTO = "FT" } };
            var fattura = new STDT_Doctes { CodiceDocumento = "FT", TipoDocumento = "F", STDT_Docrig = new List<STDT_Docrig>(), GruppiObbligatoriDocumento = gruppi };
            var bolla = new STDT_Doctes { CodiceDocumento = "DDT", TipoDocumento = "B", STDT_Docrig = new List<STDT_Docrig>(), GruppiObbligatoriDocumento = gruppi };

            Assert.True(fattura.BloccoGruppiObbligatori);
            Assert.False(bolla.BloccoGruppiObbligatori);
        }

        /// <summary>
        /// A price list data file is read into its list: quoted fields may hold commas, the
        /// discount steps become a cascade, blank lines are skipped and the file goes to backup.
        /// </summary>
        [Fact]
        public void TextDataFileIsReadIntoItsList()
        {
            string file = Path.Combine(dir, "LISTINI.TXT");
            File.Copy(DataFile("LISTINI.TXT"), file);
            var listini = new List<STDT_Listini>();
            // The third argument is the backup path that the source file is moved to once it has
            // been read.
            Assert.Equal("", Func_TXT_TO_List.Listini(ref listini, file, file + ".BAK"));

            Assert.Equal(4, listini.Count);
            Assert.Equal(("ART1", "C001", 9.5m, "10+5", 1), (listini[0].CodiceArticolo, listini[0].CodiceCliente, listini[0].Prezzo, listini[0].Sconto, listini[0].Generato));
            Assert.Equal(new DateTime(2099, 12, 31), listini[0].DataFine);
            Assert.Equal("FT", listini[2].CodiceDocumento);
            // The comma inside the quotes stays part of the article code instead of splitting the
            // field.
            Assert.Equal("ART3, LUNGO", listini[3].CodiceArticolo);
            Assert.False(File.Exists(file));
            Assert.True(File.Exists(file + ".BAK"));
        }

        /// <summary>
        /// A price list line whose start date does not convert is reported, and the fields after
        /// it are still read as they stand.
        /// </summary>
        [Fact]
        public void FieldThatFailsConversionLeavesTheNextFieldsIntact()
        {
            string file = Path.Combine(dir, "LISTINI.TXT");
            // Fields in order: 5, ART5, C001, two empty fields, 7.5, an empty field, a start date
            // that does not convert, the end date, 1 and OC.
            File.WriteAllText(file, "5,\"ART5\",\"C001\",\"\",\"\",7.5,\"\",00000000,20991231,1,\"OC\"\r\n");
            var listini = new List<STDT_Listini>();
            // The error names the field by its 1-based position, and the start date is the eighth
            // field.
            Assert.Contains("Campo 8 ]", Func_TXT_TO_List.Listini(ref listini, file, file + ".BAK"));

            // A failed field does not shift the rest: the ninth to eleventh fields land in
            // DataFine, Generato and CodiceDocumento.
            Assert.Equal((new DateTime(2099, 12, 31), 1, "OC"), (listini[0].DataFine, listini[0].Generato, listini[0].CodiceDocumento));
        }

        /// <summary>
        /// VAT summary: rows grouped by code and gift kind, tax rounded per group away from zero,
        /// rows with a negative number left out.
        /// </summary>
        [Fact]
        public void VatIsSummedPerCodeAndRoundedPerGroup()
        {
            // Group 22 sold: 10.05 + 10.05 = 20.10, taxed at 4.422, which gives 4.42. Group 22
            // gift (row C, causale O): 2.5, taxed at 0.55. Group 10: 0.05, taxed at 0.005, which
            // gives 0.01 away from zero where rounding to even would give 0.00. That makes three
            // groups, and row D adds to none of them.
            var doc = new STDT_Doctes { STDT_Docrig = new List<STDT_Docrig> { Riga(1, "A", 1, 10.05m, "22", 22), Riga(2, "B", 1, 10.05m, "22", 22),
                Riga(3, "C", 1, 2.5m, "22", 22, "O"), Riga(-1, "D", 5, 100m, "22", 22), Riga(4, "E", 1, 0.05m, "10", 10) } };

            Assert.Equal(3, doc.STDT_DocIVA.Count);
            Assert.Equal(4.42m, doc.STDT_DocIVA.Single(i => i.CodiceIVA == "22" && i.OmaggioMerce == 0).Imposta);
            Assert.Equal(0.01m, doc.STDT_DocIVA.Single(i => i.CodiceIVA == "10").Imposta);
            // 22.65 = 20.10 + 2.5 + 0.05 includes the gift row, while 20.15 leaves it out.
            Assert.Equal(22.65m, doc.TotaleImponibile);
            Assert.Equal(20.15m, doc.TotaleImponibileEclusoOmaggi);
            Assert.Equal(4.42m + 0.55m + 0.01m, doc.TotaleImposta);
        }

        /// <summary>
        /// Row totals: cascade discounts, then the value discount per unit or on the whole row.
        /// </summary>
        [Fact]
        public void RowTotalAppliesCascadeAndValueDiscounts()
        {
            // The gross amount is 3 x 10 = 30.
            var riga = Riga(1, "A", 3, 10m, "22", 22, sconti: "10+5");
            // Cascade 10+5 leaves 0.9 x 0.95 = 85.5% of the price, an overall discount of 14.5%.
            Assert.Equal(14.5m, Func_Generiche.CalcolaSconti("10+5", false));
            // 30 x 0.855 = 25.65.
            Assert.Equal(25.65m, riga.TotaleRiga);
            riga.ScontiAssegnati = "10";
            // The assigned discount of 10 applies on top: 25.65 x 0.9 = 23.085, which gives 23.09.
            Assert.Equal(23.09m, riga.TotaleRiga);
            riga.ScontiAssegnati = "";
            riga.ScontoImporto = 0.5m;
            // Per unit: 0.5 x 3 units = 1.5 off 25.65, giving 24.15.
            Assert.Equal(24.15m, riga.TotaleRiga);
            riga.ScontoImportoModalita = true;
            // With ScontoImportoModalita the 0.5 comes once off the whole row: 25.65 - 0.5 =
            // 25.15. The discount total is then 30 - 25.15.
            Assert.Equal(25.15m, riga.TotaleRiga);
            Assert.Equal(30m - 25.15m, riga.TotaleRigaSconti);
            // 25.15 plus 22% VAT is 30.683, which gives 30.68.
            Assert.Equal(30.68m, riga.TotaleRigaIvata);
        }

        /// <summary>
        /// Prices and discounts: the customer's list, the fallback list when it is 0, the
        /// personalised price for the customer before its group, the discounts it brings, and the
        /// order of customer and article discounts.
        /// </summary>
        [Fact]
        public void PriceComesFromCustomerListThenPersonalisedListsAndDiscountsCombine()
        {
            // Listino2 is 0, so the customer's list 2 gives no price. The article's own discount
            // is 5.
            var art = new MAGART { CODICE = "ART1", GruppoMagazzino = "MAG", Listino1 = 11m, Listino2 = 0m, Listino3 = 8m, Sconto1 = "5" };
            // The customer uses list 2 and group GRP, with its own discount of 3.
            var cli = new ANAGRAFE { CODICE = "C001", CodiceListino = "2", GruppoListino = "GRP", Sconto1 = "3" };
            var listini = new List<STDT_Listini>();
            // A value discount of 0.2 for this customer and article, with Modalita true, comes
            // back beside the price in the tuples checked below.
            var sconti = new List<STDT_Sconti> { new STDT_Sconti { CODICE_CLIENTE = "C001", CODICE_ARTICOLO = "ART1", ScontoImporto = 0.2m, Modalita = true } };

            (decimal prezzo, string sconto, decimal importo, bool modalita, bool trovato) Prezzo(Configurazioni.SommaScontiClientiArticoli somma, bool scontoListinoBase = false, int base0 = 2)
            {
                // The ref outputs start from zero on each call. listini and sconti are captured,
                // so changes made to them between calls are seen by the next call.
                decimal p = 0, imp = 0; string s = ""; bool m = false, t = false, g = false, sl = false; LISTINI_BASE_A_VALIDITA v = null;
                STDT_Docrig.GetPrezzoSconto("FT", art, cli, listini, new List<STDT_ListConf>(), new List<STDT_ListEvol>(), sconti, ref p, ref s, ref imp, ref m, 2, 2, somma, scontoListinoBase, false, base0,
                    ref t, ref g, ref sl, DateTime.Today, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CONSEGNA, ref v);
                return (p, s, imp, m, t);
            }

            // List 2 is 0, so ListinoBasePrezzo0 = 2 (Listino3) gives the price; article discount first.
            Assert.Equal((8m, "5", 0.2m, true, false), Prezzo(Configurazioni.SommaScontiClientiArticoli.MAI));
            // PRIMA puts the customer's discount before the article's, and DOPO puts it after.
            Assert.Equal("3+5", Prezzo(Configurazioni.SommaScontiClientiArticoli.PRIMA).sconto);
            Assert.Equal("5+3", Prezzo(Configurazioni.SommaScontiClientiArticoli.DOPO).sconto);

            string file = Path.Combine(dir, "LISTINI.TXT");
            File.Copy(DataFile("LISTINI.TXT"), file);
            // Loading the fixture fills the same listini that the local function reads on its next
            // call.
            Func_TXT_TO_List.Listini(ref listini, file, file + ".BAK");
            // The personalised line for C001 and ART1 wins, with price 9.5, its own discount 10+5
            // and trovato true.
            Assert.Equal((9.5m, "10+5", 0.2m, true, true), Prezzo(Configurazioni.SommaScontiClientiArticoli.MAI));
            // Dropping the customer's line leaves the group line for GRP first in the list.
            listini.RemoveAt(0);
            // The group price has no discount: the article's stays unless ScontoListinoBase.
            Assert.Equal((9.9m, "5"), (Prezzo(Configurazioni.SommaScontiClientiArticoli.MAI).prezzo, Prezzo(Configurazioni.SommaScontiClientiArticoli.MAI).sconto));
            Assert.Equal("3", Prezzo(Configurazioni.SommaScontiClientiArticoli.MAI, true).sconto);
            // Expiring the group line, with validity checked against today and DATA_CONSEGNA,
            // sends the price back to the list 3 value of 8.
            listini[0].DataFine = DateTime.Today.AddDays(-1);
            Assert.Equal(8m, Prezzo(Configurazioni.SommaScontiClientiArticoli.MAI).prezzo);
        }
    }

    /// <summary>
    /// A row of an order set up from an article of the company database, as the document screens
    /// add it.
    /// </summary>
    [Collection("Database")]
    public class ModelDatabaseTests : IDisposable
    {
        /// <summary>
        /// A random folder per test instance. Dispose deletes it with everything the device wrote
        /// there.
        /// </summary>
        readonly string cartella = Path.Combine(Path.GetTempPath(), "model-db-" + Path.GetRandomFileName());

        static string Risorse([CallerFilePath] string sorgente = "")
        {
            // Climbs from this source file's folder to the app project's Resources folder.
            return Path.Combine(Path.GetDirectoryName(sorgente), "..", "..", "src", "belvobex", "Resources");
        }

        public ModelDatabaseTests()
        {
            StandIn.Device.Start(typeof(Resource), Risorse(), cartella);
            // The company name is set before PathDitta is used and CreaDataBase runs, and the
            // ZEDatabase is built only after the database exists.
            ApplicationStatic.NomeDittaLogon = "DITTA";
            Directory.CreateDirectory(ApplicationStatic.PathDitta);
            Inizialize.CreaDataBase();
            Maganer.DB = new ZEDatabase();
        }

        public void Dispose() { Directory.Delete(cartella, true); }

        [Fact]
        public void RowFromArticleTakesCustomerPriceVatAndStockCheck()
        {
            // List 2 (0.30) matches the customer's CodiceListino, and the package unit CF holds 6
            // pieces.
            Maganer.DB.context.Insert(new MAGART { CODICE = "ART1", Descrizione = "ACQUA", UnitaMisura = "PZ", UnitaMisura1 = "CF", Fattore1 = 6, Listino1 = 0.35m, Listino2 = 0.30m, Listino9 = 0.2m, CodiceIVA = "22", Sconto1 = "5" });
            Maganer.DB.context.Insert(new ALIQUOTE { CODICE = "22", Descrizione = "IVA 22%", Aliquota = 22 });
            var doc = new STDT_Doctes { CodiceDocumento = "OC", TipoDocumento = "O", DataConsegna = DateTime.Today, STDT_Docrig = new List<STDT_Docrig>(),
                STDT_Intestazione = new ANAGRAFE { CODICE = "C001", CodiceListino = "2" } };
            // Only the stock-block setting is given, set to BLOCCA.
            var config = new List<STDT_Config> { new STDT_Config { GRUPPO = Configurazioni.grpControlli, CHIAVE = Configurazioni.kConfigBloccoGiacenze, Valore = "BLOCCA" } };
            var riga = new STDT_Docrig();

            // InizializzaRiga returns true and adds the row to doc itself, as the check that
            // follows shows.
            Assert.True(riga.InizializzaRiga(ref doc, new List<STDT_Frequenti>(), new List<STDT_Disponibile>(), new List<STDT_BlackList>(), new List<STDT_Referenze>(), new List<STDT_Offerte>(),
                new List<STDT_Listini>(), config, new List<STDT_ListConf>(), new List<STDT_ListEvol>(), new List<STDT_Sconti>(), new List<STDT_Prodalt>(), new List<STDT_PagXArt>(),
                new List<STDT_Docana>(), new List<STDT_ModuliConfig>(), new List<STDT_IvaSc>(), new List<STDT_IvaRidotta>(), new List<STDT_SchedaArticolo>(), new List<STDT_PagSpese>(),
                "ART1", 2, 2, 2, "", "", Configurazioni.SommaScontiClientiArticoli.MAI, false, false, 0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI, false, false));

            Assert.Same(riga, doc.STDT_Docrig.Single());
            // Price 0.30 comes from list 2, discount 5 from the article, rate 22 from the ALIQUOTE
            // record and the margin list 0.2 from Listino9.
            Assert.Equal((0.30m, "5", 22m, 0.2m), (riga.PrezzoUnitario, riga.Sconti, riga.Aliquota, riga.ListinoMarginalita));
            riga.QuantitaUlteriore = 2;
            // Two CF of 6 pieces become 12 pieces.
            riga.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Alternativa, false);
            Assert.Equal(12m, riga.Quantita);
            // 12 x 0.30 = 3.60, less 5% = 3.42.
            Assert.Equal(3.42m, riga.TotaleRiga);
            riga.AssegnaGiacenza(ref doc, ref riga);
            Assert.Equal(Configurazioni.ControlliEnum.BLOCCA, riga.BloccoGiacenze);
            Assert.Equal(2, doc.BloccoRighe);
            // An article not in the database makes InizializzaRiga return false, here with null in
            // place of the empty lists.
            Assert.False(new STDT_Docrig().InizializzaRiga(ref doc, null, null, null, null, null, null, config, null, null, null, null, null, null, null, null, null, null, null,
                "NESSUNO", 2, 2, 2, "", "", Configurazioni.SommaScontiClientiArticoli.MAI, false, false, 0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI, false, false));
        }

        /// <summary>
        /// Cancelling the edit of an order whose type has no module settings puts the saved
        /// document back in its folder.
        /// </summary>
        [Fact]
        public void CancelledEditPutsTheDocumentBack()
        {
            Maganer.DB.context.Insert(new MAGART { CODICE = "ART1", Descrizione = "ACQUA", UnitaMisura = "PZ", CodiceIVA = "22" });
            var doc = new STDT_Doctes { CodiceDocumento = "OC", TipoDocumento = "O", NumeroDocumento = "1", CodiceCliente = "C001",
                STDT_Docrig = new List<STDT_Docrig> { new STDT_Docrig { NumeroRiga = 1, CodiceArticolo = "ART1", Quantita = 2, PrezzoUnitario = 1m, Causale = "V" } } };
            string salvato = Path.Combine(cartella, "SALVATO.XML"), documento = Path.Combine(cartella, "DOCUMENTO.XML");
            Func_Serializer.StructToXML(ref doc, salvato);
            var config = new List<STDT_Config>();
            var canvas = new List<STDT_Canvas>();
            var scadenze = new List<STDT_Scadenze>();
            bool genera = false;

            Func_4List.RipristinaDaAnnullaModifica(salvato, documento, ref config, ref canvas, Path.Combine(cartella, "CONFIG.XML"), Path.Combine(cartella, "CANVAS.XML"),
                ref scadenze, Path.Combine(cartella, "SCADENZE.XML"), new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "OC", TipoDocumento = "O" } },
                new List<STDT_ModuliConfig>(), 0, ref genera, false, new List<STDT_TipiPagamento>());

            // The saved copy is moved: DOCUMENTO.XML appears and SALVATO.XML is gone.
            Assert.True(File.Exists(documento));
            Assert.False(File.Exists(salvato));
        }
    }
}
