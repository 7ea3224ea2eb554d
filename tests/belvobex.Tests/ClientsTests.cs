/*
 * Drives the customer screens on a phone seeded with Data/Clienti. Entra builds each test's phone:
 * it copies the files, writes an optional setting and any FTP settings, logs in, clears the import
 * dialogs and waits for the main menu to finish loading. Each test then moves through the menus
 * with Device.Do and checks three places: the screen text, the database through AnagrafeManager,
 * and the files written under the company folder. The FTP test also uploads to a local
 * FtpTestServer. Every test deletes its phone in finally.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Widget;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The customer screens on company ACME with the files of Data/Clienti in its folder: customers,
    /// destination and archive rows, collections (imported into the database on login), open items,
    /// payments, document types, the new-customer lists and CONF_ANAGRAFE (loaded by the main screen).
    /// </summary>
    [Collection("Database")]
    public class ClientsTests
    {
        /// <summary>A new phone with the company files, logged in: the login imports the XML archives (and shows its log), the main screen loads the lists.</summary>
        static string Entra(string nome, string impostazione = null, FtpTestServer ftp = null, [CallerFilePath] string sorgente = "")
        {
            // The sorgente parameter is filled in by the compiler through CallerFilePath, so
            // Data/Clienti is resolved next to this source file.
            string device = Telefono.NuovaDitta(nome);
            foreach (string file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(sorgente), "Data", "Clienti")))
                File.Copy(file, Path.Combine(Telefono.CartellaDitta(device), Path.GetFileName(file)));
            // Any setting passed in is written as "1" before the login, so the login reads it.
            if (impostazione != null)
                Telefono.Configura(device, impostazione, "1");
            // These settings point the phone at the local test server over a plain socket, with
            // the server's port and credentials.
            if (ftp != null)
                foreach (var (chiave, valore) in new[] { ("HostNamePubblico", "127.0.0.1"), ("Port", ftp.Port.ToString()), ("UserName", FtpTestServer.User),
                    ("Password", FtpTestServer.Password), ("TIPOFTP", "Socket") })
                    Telefono.Configura(device, chiave, valore);
            Telefono.Accedi(device, "admin", "segreta");
            // The prompt to import the XML files must be showing before it is confirmed.
            Assert.Contains("importazione dei file XML", Device.Screen());
            Device.Do("button positive");
            // A second confirmation follows, after which the import log is expected on screen.
            Device.Do("button positive");
            Assert.Contains("IMPORTAZIONE ANAGRAFE", Device.Screen());
            // Back leaves the import log.
            Device.Do("back");
            // The wait ends only once the menu is showing and OnLoadDati is false, so the main
            // screen's lists are loaded.
            Assert.True(Device.WaitFor(() => Device.Current is ac_Menu && !PublicData.OnLoadDati), Device.Screen());
            // Work still queued on the phone runs before the test starts acting.
            Device.RunUntilIdle();
            return device;
        }

        [Fact]
        public void StatementShowsTheOpenItemsLessTheCollections()
        {
            string device = Entra("estratto");
            try
            {
                Device.Do("menu #0");
                Device.Do("pick list 2");
                // Item 4 of the customer menu opens the statement for the customer in row 2.
                Assert.Contains("C0010100", Device.Do("item 4"));
                var estratto = Assert.IsType<ac_EstrattoContoNew>(Device.Current);
                // Each open item shows only what is left after collections; the two rows left are
                // 500 and 300.
                Assert.Equal(new[] { 500m, 300m }, estratto.listEstrattoConto.Select(s => s.ResiduoScadenza));
                // The balance is their sum, 500 + 300 = 800, printed with the Italian comma
                // decimal.
                Assert.Equal("800,00", estratto.FindViewById<TextView>(Resource.Id.SaldoCliente).Text);
                // No unhandled exception was recorded while the statement was built.
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void LongPressOnAnotherRowActsOnThatCustomer()
        {
            string device = Entra("lungo");
            try
            {
                Device.Do("menu #0");
                var lista = (fgClientiLista)Device.Current.FragmentManager.FindFragmentById(Resource.Id.frag_clienti_lista);
                string premuto = lista.AdapterClienti.GetItemAtPosition(1).CODICE;
                // The two rows must hold different customers, or the test could not tell which row
                // the long press acted on.
                Assert.NotEqual(premuto, lista.AdapterClienti.GetItemAtPosition(2).CODICE);
                Device.Do("pick list 2");
                Device.Do("back");
                // Row 2 is picked first, then row 1 is long pressed; the statement must belong to
                // the long-pressed row, not to the one picked earlier.
                Device.Do("longtap list 1");
                Assert.Contains("Estratto conto " + premuto, Device.Do("item 4"));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void NewCustomerWithDestinationIsSavedAndExported_ADuplicateVatIsRefused()
        {
            // The setting turns on the check that a VAT number is not already on file.
            string device = Entra("nuovo", "ClienteNuovoCheckPartitaIvaExist");
            try
            {
                Device.Do("menu #1");
                foreach (string touch in new[] { "pick tipofigura 1", "type intestazione_01 TRATTORIA DA GINO SRL", "type intestazione_03 01234567897", "type intestazione_04 11223344554",
                    "type intestazione_05 VIA GARIBALDI 10", "type intestazione_06 40121", "type intestazione_07 BOLOGNA", "type intestazione_08 BO",
                    "type intestazione_09 051 223344", "pick deperibili 1", "pick nondeperibili 2", "type fatturato 1500", "type intestazione_23 BANCA DI BOLOGNA",
                    "type destinazione_01 TRATTORIA DA GINO", "type destinazione_04 VIA GARIBALDI 10", "type destinazione_06 40121", "type destinazione_07 BOLOGNA",
                    "type destinazione_08 BO", "type destinazione_19 LUN-VEN", "type destinazione_09 8-12", "type destinazione_10 14-18",
                    "type destinazione_26 DOMENICA", "type destinazione_05 PIAZZA MAGGIORE", "type destinazione_27 40",
                    "pick tipologiagen1 2", "pick cucinagen1 1", "pick fasciagen1 2" })
                    Device.Do(touch);
                // The first save is refused because the VAT number matches an existing customer,
                // and the message names that customer.
                Assert.Contains("C0010100 - BAR CENTRALE DI ROSSI MARIO", Device.Do("menu bcf"));
                Device.Do("button positive");
                // A VAT number that no customer holds is typed, so the second save goes through.
                Device.Do("type intestazione_03 11223344554");
                Assert.Contains("Salvataggio nuovo cliente avvenuto con successo", Device.Do("menu bcf"));
                Device.Do("button positive");

                var anagrafe = new RENRIRIA.BL.Managers.AnagrafeManager();
                // The customer is stored as NEW00100 and its destination as NEW00101, each with
                // the values picked in the lists.
                Assert.Equal("RB30", anagrafe.GetAnagrafica("NEW00100").CondizioniPagamentoNonDeperibili);
                Assert.Equal("RIS", anagrafe.GetAnagrafica("NEW00101").TipoLocale);
                string export = Path.Combine(Telefono.CartellaDitta(device), "EXPORT", "ANAGRAFE");
                // One export file is written for each new code; the first 8 characters of each
                // file name are that code, sorted for the comparison.
                Assert.Equal(new[] { "NEW00100", "NEW00101" }, Directory.GetFiles(export).Select(f => Path.GetFileName(f).Substring(0, 8)).OrderBy(c => c));
                // The destination also shows in the customer list.
                Assert.Contains("NEW00101 | TRATTORIA DA GINO", Device.Do("menu #0"));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void NewCustomerWithoutTaxCodeIsSaved_AnExistingVatIsRefused()
        {
            string device = Entra("senzacf", "ClienteNuovoCheckPartitaIvaExist");
            try
            {
                Device.Do("menu #1");
                foreach (string touch in new[] { "pick tipofigura 1", "type intestazione_01 PIZZERIA NAPOLI SRL", "type intestazione_03 01234567897",
                    "type intestazione_05 VIA GARIBALDI 12", "type intestazione_06 40121", "type intestazione_07 BOLOGNA", "type intestazione_08 BO",
                    "type intestazione_09 051 223345", "pick deperibili 1", "pick nondeperibili 2", "type fatturato 1500", "type intestazione_23 BANCA DI BOLOGNA" })
                    Device.Do(touch);
                Assert.Contains("C0010100 - BAR CENTRALE DI ROSSI MARIO", Device.Do("menu bcf"));
                Device.Do("button positive");
                Device.Do("type intestazione_03 11111111115");
                Assert.Contains("Salvataggio nuovo cliente avvenuto con successo", Device.Do("menu bcf"));
                // The customer is saved with the second VAT number, although no tax code was
                // typed.
                Assert.Equal("11111111115", new RENRIRIA.BL.Managers.AnagrafeManager().GetAnagrafica("NEW00100").PartitaIVA);
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void CustomerReportIsSentByTheNextSendAndMovedToTheSentFiles()
        {
            using var server = new FtpTestServer(tls: false);
            // The EXPORT folder must already exist on the server for the upload to land there.
            Directory.CreateDirectory(Path.Combine(server.Root, "EXPORT"));
            string device = Entra("segnalazione", ftp: server);
            try
            {
                Device.Do("menu #0");
                Device.Do("pick list 2");
                Device.Do("item 6");
                // The report form takes a delivery date and a ticked logistics flag before it is
                // saved.
                Device.Do("type dataConsegna 2024-05-10");
                Device.Do("tap segnalazioneLogistica");
                Assert.Contains("Salvataggio segnalazione avvenuto con successo", Device.Do("menu salva"));
                Device.Do("button positive");
                Device.Do("back");

                // Menu #9 opens the send screen, and spInvio lists the report file that is
                // waiting.
                Device.Do("menu #9");
                Device.Do("button positive");
                Assert.Contains("SEGN_", Device.Do("pick spInvio 1"));
                Device.Do("menu mnuTrasmisisonEsegui");
                // The send is over when the prompt to open the send detail appears.
                Assert.True(Device.WaitFor(() => Device.Screen().Contains("Vuoi aprire il dettaglio della trasmissione")), Device.Screen());
                // Exactly one SEGN_ file must have reached the server.
                string inviato = Assert.Single(Directory.GetFiles(Path.Combine(server.Root, "EXPORT"), "SEGN_*.XML"));
                Assert.Contains("<CodCliente>C0010100</CodCliente>", File.ReadAllText(inviato));
                string anagrafe = Path.Combine(Telefono.CartellaDitta(device), "EXPORT", "ANAGRAFE");
                // After the send, the local ANAGRAFE export folder is empty and the file sits
                // under INVIATI with the same name.
                Assert.Empty(Directory.GetFiles(anagrafe));
                Assert.True(File.Exists(Path.Combine(anagrafe, "INVIATI", Path.GetFileName(inviato))));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void ChangeAClientDrawsCONF_ANAGRAFEAndSavesTheForm()
        {
            string device = Entra("modifica");
            try
            {
                Device.Do("menu #0");
                Device.Do("pick list 2");
                Assert.Contains("Ragione sociale (*)", Device.Do("item 5"));
                // Typing with no text empties the required name field.
                Device.Do("type txt_col_tipostringa");
                Assert.Contains("Ragione sociale è obbligatorio", Device.Do("menu saveMenu"));
                Device.Do("button positive");
                Device.Do("type txt_col_tipostringa BAR CENTRALE ROSSI MARIO SAS");
                Assert.Contains("Salvataggio cliente avvenuto con successo", Device.Do("menu saveMenu"));
                // After the save, the customer list shows the new name.
                Assert.Contains("C0010100 | BAR CENTRALE ROSSI MARIO SAS", Device.Do("button positive"));
                Assert.Equal("BAR CENTRALE ROSSI MARIO SAS", new RENRIRIA.BL.Managers.AnagrafeManager().GetAnagrafica("C0010100").Descrizione);
                // The change reaches both the database and the customer's export file.
                Assert.Contains("BAR CENTRALE ROSSI MARIO SAS", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "EXPORT", "ANAGRAFE", "C0010100.XML")));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void AccentedNameChangedTwiceStaysWholeInTheExportFile()
        {
            string device = Entra("accenti");
            try
            {
                foreach (string nome in new[] { "CAFFÈ CENTRALE", "CAFFÈ CENTRALE SAS" })
                {
                    Device.Do("menu #0");
                    var lista = (fgClientiLista)Device.Current.FragmentManager.FindFragmentById(Resource.Id.frag_clienti_lista);
                    // The customer's row is looked up by its code on every pass, not taken from a
                    // fixed position.
                    Device.Do("pick list " + lista.AdapterClienti.anagrafeFilter.FindIndex(a => a.CODICE == "C0010100"));
                    Device.Do("item 5");
                    Device.Do("type txt_col_tipostringa " + nome);
                    Assert.Contains("Salvataggio cliente avvenuto con successo", Device.Do("menu saveMenu"));
                    Device.Do("button positive");
                    Device.Do("back");
                }
                string export = File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "EXPORT", "ANAGRAFE", "C0010100.XML"));
                // Both names, each with the accented letter, must appear whole in the export file
                // after the two saves.
                Assert.Contains(">CAFFÈ CENTRALE<", export);
                Assert.Contains(">CAFFÈ CENTRALE SAS<", export);
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void CardShowsTheGroupsAndColumnsSavedByTheTabConfiguration()
        {
            string device = Entra("scheda");
            try
            {
                Device.Do("menu #18");
                Device.Do("tap btn_gruppo_expand_collapse_columns");
                var colonne = Device.Current.FindViewById<Spinner>(Resource.Id.sp_column_as_add);
                // The index of the "Descrizione" column is found by its text in the spinner.
                int descrizione = Enumerable.Range(0, colonne.Count).First(i => colonne.GetItemAtPosition(i).ToString() == "Descrizione");
                Device.Do("pick sp_column_as_add " + descrizione);
                Device.Do("type editTxt_column_as Ragione sociale");
                Device.Do("tap button_column_add");
                // A group name left empty is refused on save.
                Device.Do("type ll_gruppi 1 editTxt_Gruppo_Header_Name");
                Assert.Contains("Inserire una descrizione per i gruppo", Device.Do("menu action_save"));
                Device.Do("button positive");
                Device.Do("type ll_gruppi 1 editTxt_Gruppo_Header_Name Contabilità");
                // Moving the group up puts it first, so the card shows it at position 0.
                Device.Do("tap ll_gruppi 1 btn_ordine_up");
                Device.Do("menu action_save");
                Device.Do("back");

                Device.Do("menu #0");
                Device.Do("pick list 2");
                string scheda = Device.Do("item 0");
                Assert.Contains("0: Contabilità", scheda);
                Assert.Contains(": Informazioni Cliente", scheda);
                Assert.Contains("Ragione sociale: BAR CENTRALE DI ROSSI MARIO", scheda);
                Assert.Contains("Descrizione pagamento: RI.BA. 30 GG F.M.", scheda);
                Assert.Contains("Data Scadenza: 31/03/2024 | Importo Fattura: 1.000,00 | Importo Scadenza: 500,00 | Residuo: 300,00", scheda);
                // The card's menu opens the statement of the same customer.
                Assert.Contains("Estratto conto C0010100", Device.Do("menu estratto_conto"));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void ArchivesListTheDatabaseArchivesAndOpenARecord()
        {
            string device = Entra("archivi");
            try
            {
                string archivi = Device.Do("menu #5");
                // Each archive is listed with its record count from the database.
                Assert.Contains("Clienti (3)", archivi);
                Assert.Contains("Incassi (1)", archivi);
                // The group's position in the list comes from PublicData.List_StructArchivi.
                int gruppo = PublicData.List_StructArchivi.FindIndex(a => a.Nome == "ANAGRAFE_ARCHIVIO");
                Assert.Contains("ATTREZZATURE", Device.Do("pick list " + gruppo));
                // "gruppo.1" picks the child at position 1 inside that group, opening the record's
                // detail.
                Device.Do("pick list " + gruppo + ".1");
                Assert.IsType<ac_DettaglioArchivio>(Device.Current);
                // The opened record's fields are read from the static listDettaglio.
                Assert.Contains(ac_DettaglioArchivio.listDettaglio, d => d.Descrizione == "campo1" && d.Valore == "FRIGO VETRINA");
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }
    }
}
