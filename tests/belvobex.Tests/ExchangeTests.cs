/*
 * Drives the app end to end through StandIn's Device, one company folder per test:
 * Telefono.NuovaDitta creates it, files are written into it before Telefono.Entra starts the app,
 * Device.Do sends taps, picks and typing, and the checks read the screen text, the shared
 * PublicData state and the files the app writes. The finally blocks call Telefono.Elimina so each
 * test removes its folder even when a check fails. Tests in the "Database" collection never run in
 * parallel with one another, which matters because PublicData is static and shared.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// Prints, Bluetooth printer and the working day, from the main screen as a person reaches them: the prints
    /// downloaded from a local FTPS server, the deposit slip printed on a printer paired from a discovery, the
    /// end-of-day reports chosen, asked for by Trasmissioni and printed once, the km and plate of the day.
    /// </summary>
    [Collection("Database")]
    public class ExchangeTests
    {
        /// <summary>
        /// One print list with a single report, code DV. The tests pair each code with a module
        /// file named code plus "Master.TXT" (DV with DVMaster.TXT).
        /// </summary>
        const string ListaStampe = "<ArrayOfSTDT_Stampe><STDT_Stampe><CODICE>DV</CODICE><DESCRIZIONE>Distinta versamento</DESCRIZIONE>" +
            "<TIPO>R</TIPO><EST>T</EST><PARAMETRI></PARAMETRI><ARCHIVIO>STDR_DistintaVersamentoTagli</ARCHIVIO><RAGGRUPPAMENTO>Incassi</RAGGRUPPAMENTO></STDT_Stampe></ArrayOfSTDT_Stampe>";

        /// <summary>
        /// Common data folder inside the device's sdcard. LIST_STAMPE.XML, UTENTI.XML and the
        /// STAMPE module folders are read from here.
        /// </summary>
        static string Comuni(string device) => Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "COMUNI");
        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so Data/Clienti is
        /// found next to the test sources whatever the working directory is.
        /// </summary>
        static string Clienti([CallerFilePath] string sorgente = "") => Path.Combine(Path.GetDirectoryName(sorgente), "Data", "Clienti");

        [Fact]
        public void TextArchiveReceivedIsLoadedWithTheArchives()
        {
            string device = Telefono.NuovaDitta("ricevuti");
            try
            {
                // IMPORT exists before Entra, so the received files are already there when loading
                // starts.
                string import = Directory.CreateDirectory(Path.Combine(Telefono.CartellaDitta(device), "IMPORT")).FullName;
                // One comma-separated line, so the check below expects exactly one price-list
                // entry.
                File.WriteAllText(Path.Combine(import, "LISTINI.TXT"), "1,\"ART1\",\"C001\",\"\",\"\",9.5,\"10;5\",20240101,20991231,1,\"\"\r\n");
                // Two lines, for articles A1 and A2, which become the two stock movements counted
                // below.
                File.WriteAllText(Path.Combine(import, "MAGAZZINO.TXT"), "\"A1\",20,2,0,0,0,0,0,\"\"\r\n\"A2\",7,0,0,0,0,0,0,\"\"\r\n");
                Telefono.Entra(device);

                // The price list goes to its list, the van stock to the database.
                Assert.True(Device.WaitFor(() => !PublicData.OnLoadDati && PublicData.List_Listini.Count == 1), Device.Screen());
                Assert.Equal(2, new RENRIRIA.BL.Managers.MagazzinoManager().GetMovimentiMagazzino().Count);
                // A loaded file ends up under IMPORT/BACKUP.
                Assert.True(File.Exists(Path.Combine(import, "BACKUP", "LISTINI.TXT")));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void PrintsAreDownloadedFromTheServerAndUnpackedAfterARetry()
        {
            // True asks for TLS, so the download goes over FTPS.
            using var server = new FtpTestServer(true, user: "<FTP_USER>", password: "<FTP_PASSWORD>");
            string remoto = Directory.CreateDirectory(Path.Combine(server.Root, "STAMPE", "COMUNI")).FullName;
            // Only MODULI.ZIP exists at first, so the download of REPORT.ZIP fails.
            using (var zip = ZipFile.Open(Path.Combine(remoto, "MODULI.ZIP"), ZipArchiveMode.Create))
                zip.CreateEntry("ORDMaster.TXT");
            string device = Telefono.NuovaDitta("stampe");
            try
            {
                // Points the print download at the local server. Entries in this file have the
                // form key=s:value.
                File.AppendAllLines(Path.Combine(device, "data", "shared_prefs", "belvobex_preferences.txt"),
                    new[] { "HostFtpStampe=s:127.0.0.1", "PortaFtpStampe=s:" + server.Port });
                Telefono.Entra(device);

                // REPORT.ZIP is not on the server yet: the error is shown and a retry asked for.
                Device.Do("menu #10");
                Assert.True(Device.WaitFor(() => Device.Screen().Contains("Vuoi riprovare?")), Device.Screen());
                Assert.Contains("Errore durante la ricezione del file REPORT.ZIP", Device.Screen());
                // REPORT.ZIP is created only after the error is on screen, so only the retry can
                // find it.
                using (var zip = ZipFile.Open(Path.Combine(remoto, "REPORT.ZIP"), ZipArchiveMode.Create))
                    zip.CreateEntry("DVMaster.TXT");
                // Accepts "Vuoi riprovare?", which downloads again.
                Device.Do("button positive");

                Assert.True(Device.WaitFor(() => Device.Screen().Contains("Ricezione dati avvenuto")), Device.Screen());
                string stampe = Path.Combine(Comuni(device), "STAMPE");
                Assert.True(File.Exists(Path.Combine(stampe, "MODULI", "ORDMaster.TXT")));
                Assert.True(File.Exists(Path.Combine(stampe, "REPORT", "DVMaster.TXT")));
                // Each archive is unpacked into a folder named after it, and the zip itself is not
                // kept.
                Assert.False(File.Exists(Path.Combine(stampe, "REPORT.ZIP")));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void DepositSlipIsPrintedOnThePrinterPairedFromADiscovery()
        {
            string device = Telefono.NuovaDitta("distinta");
            try
            {
                // Makes one device visible to a discovery, written as name@address.
                File.AppendAllLines(Path.Combine(device, "settings.txt"), new[] { "bluetooth_in_range=Zebra QL@AA:BB:CC:DD:EE:FF" });
                File.WriteAllText(Path.Combine(Comuni(device), "LIST_STAMPE.XML"), ListaStampe);
                // Module file for DV. The title field is 19 wide and the total field 10 wide.
                // "DISTINTA VERSAMENTO" fills exactly 19 characters, and 100 printed as "
                // 100,00" fills 10, which gives the ending checked below.
                File.WriteAllLines(Path.Combine(Directory.CreateDirectory(Path.Combine(Comuni(device), "STAMPE", "REPORT")).FullName, "DVMaster.TXT"),
                    new[] { "5", "<@Report.Titolo,19,S@>", "Totale<@Piede.TotaleDistinta,10,D@>" });
                // Binds the function DistintaVersamentoTagli to module DV, as TXT, with one copy.
                File.WriteAllText(Path.Combine(Telefono.CartellaDitta(device), "FUNZIONI_MODULI_STAMPE.XML"),
                    "<ArrayOfSTDT_FunzioniModuliStampe><STDT_FunzioniModuliStampe><FUNZIONE>DistintaVersamentoTagli</FUNZIONE><Modulo>DV</Modulo>" +
                    "<TipoModulo>TXT</TipoModulo><NumeroCopie>1</NumeroCopie></STDT_FunzioniModuliStampe></ArrayOfSTDT_FunzioniModuliStampe>");
                Telefono.Configura(device, "ReportTxtApriStampa", "Stampa sempre");
                Telefono.Entra(device);
                // Menus are used only after the archives have loaded.
                Assert.True(Device.WaitFor(() => !PublicData.OnLoadDati), Device.Screen());

                // The printer found by the discovery is paired, then chosen in the paired list as the default.
                Device.Do("menu #13");
                Device.Do("tap btnCercaDispositivi");
                // Picking the first device found pairs it.
                Device.Do("pick new_devices 0");
                Device.Do("back");
                Device.Do("menu #13");
                // On reopening, the newly paired device sits at index 1. Index 0 is the entry the
                // end-of-day test picks.
                Assert.Contains("1: Zebra QL AA:BB:CC:DD:EE:FF", Device.Screen());
                Device.Do("pick devices_associati 1");
                Assert.Contains("ddlTipoStampante (Spinner): nothing", Device.Screen());
                // The default printer shown under menu #1 is the one just chosen.
                Assert.Contains("Zebra QL\\nAA:BB:CC:DD:EE:FF", Device.Do("menu #1"));
                Device.Do("back");

                Device.Do("menu #6");
                // Quantity 2 on row 3 produces the difference of -100 that the print button
                // reports.
                Device.Do("pick list_righe_distinta_versamento 3");
                Device.Do("type Ed_DialogQta 2");
                Device.Do("enter Ed_DialogQta");
                Assert.Contains("C'è una differenza di -100", Device.Do("menu btnStampa"));
                // Confirms the print despite the difference.
                Device.Do("button positive");

                // Bluetooth output lands in a .prn file named after the printer, with its space
                // replaced by an underscore.
                string stampante = Path.Combine(device, "bluetooth", "Zebra_QL.prn");
                // Printing runs after the tap returns, so this waits until the total field has
                // been written.
                Assert.True(Device.WaitFor(() => File.Exists(stampante) && File.ReadAllText(stampante).EndsWith("Totale    100,00")), Device.Screen());
                Assert.StartsWith("DISTINTA VERSAMENTO", File.ReadAllText(stampante));
                // No unhandled exception occurred in the app during the flow.
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void EndOfDayReportChosenIsKeptAndAskedForByTrasmissioni()
        {
            string device = Telefono.NuovaDitta("finegiornata");
            try
            {
                File.WriteAllText(Path.Combine(Comuni(device), "LIST_STAMPE.XML"), ListaStampe);
                Telefono.Entra(device);
                Device.Do("menu #8");
                Device.Do("pick list 0");
                // Tapping the heart switches its icon to cuoricinoros and writes the choice to
                // REPORT_FINEGIORNATA.XML.
                Assert.Contains("cuoricinoros", Device.Do("tap list 0.0 cuoricino"));
                Assert.Contains("<CODICE>DV</CODICE>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "REPORT_FINEGIORNATA.XML")));

                // A new start of the app loads the choice back with the archives.
                Telefono.Entra(device);
                Assert.True(Device.WaitFor(() => !PublicData.OnLoadDati), Device.Screen());
                Device.Do("menu #8");
                // After a restart the heart is still set, so the choice is reloaded from that
                // file.
                Assert.Contains("cuoricinoros", Device.Do("pick list 0"));
                Device.Do("back");
                Device.Do("menu #9");
                Device.Do("button positive");
                // The end-of-day prompt appears because a report was chosen above.
                Assert.Contains("Vuoi generare le stampe obbligatorie di fine giornata?", Device.Do("pick spInvio 1"));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void EndOfDayReportsReachThePrinterOnceEach()
        {
            string device = Telefono.NuovaDitta("stampefinegiornata");
            try
            {
                // Due dates from the test data, which both reports print.
                File.Copy(Path.Combine(Clienti(), "SCADENZE.XML"), Path.Combine(Telefono.CartellaDitta(device), "SCADENZE.XML"));
                File.WriteAllText(Path.Combine(Comuni(device), "LIST_STAMPE.XML"), "<ArrayOfSTDT_Stampe>" +
                    "<STDT_Stampe><CODICE>SA</CODICE><DESCRIZIONE>Scadenze aperte</DESCRIZIONE><TIPO>R</TIPO><EST>T</EST><PARAMETRI></PARAMETRI><ARCHIVIO>STDR_ScadenzeSoloAperte</ARCHIVIO><RAGGRUPPAMENTO>Incassi</RAGGRUPPAMENTO></STDT_Stampe>" +
                    "<STDT_Stampe><CODICE>ST</CODICE><DESCRIZIONE>Scadenze</DESCRIZIONE><TIPO>R</TIPO><EST>T</EST><PARAMETRI></PARAMETRI><ARCHIVIO>STDR_ScadenzeTutte</ARCHIVIO><RAGGRUPPAMENTO>Incassi</RAGGRUPPAMENTO></STDT_Stampe></ArrayOfSTDT_Stampe>");
                string report = Directory.CreateDirectory(Path.Combine(Comuni(device), "STAMPE", "REPORT")).FullName;
                // The APERTE and TUTTE prefixes tell the two reports apart in the printer output.
                File.WriteAllLines(Path.Combine(report, "SAMaster.TXT"), new[] { "5", "APERTE<@Report.Titolo,19,S@>" });
                File.WriteAllLines(Path.Combine(report, "STMaster.TXT"), new[] { "5", "TUTTE<@Report.Titolo,19,S@>" });
                Telefono.Configura(device, "ReportTxtApriStampa", "Stampa sempre");
                Telefono.Entra(device);
                Device.Do("menu #13");
                // Entry 0 of the paired list prints to Stampante_BT.prn.
                Device.Do("pick devices_associati 0");
                Device.Do("menu #1");
                Device.Do("back");
                Device.Do("menu #8");
                Device.Do("pick list 0");
                Device.Do("tap list 0.0 cuoricino");
                Device.Do("tap list 0.1 cuoricino");
                Device.Do("back");

                // Trasmissioni makes the files of the two reports and prints them joined, once.
                Device.Do("menu #9");
                Device.Do("button positive");
                Device.Do("pick spInvio 1");
                Device.Do("button positive");
                string stampante = Path.Combine(device, "bluetooth", "Stampante_BT.prn");
                // Waits for the output and for the generation message to leave the screen.
                Assert.True(Device.WaitFor(() => File.Exists(stampante) && !Device.Screen().Contains("Generazione files delle stampe")), Device.Screen());
                // Lets any pending work finish, so a second print of either report would show up
                // in the file.
                Device.RunUntilIdle();
                // Exactly two lines, ST first and then SA. "Elenco Scadenze" is 15 characters
                // padded to the field width of 19.
                Assert.Equal(new[] { "TUTTEElenco Scadenze    ", "APERTEElenco Scadenze    " }, File.ReadAllLines(stampante));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void KmAndPlateOfTheDayAreStoredAndAnEmptyKmIsRefused()
        {
            string device = Telefono.NuovaDitta("km");
            try
            {
                // Turns on the setting under which the plate field is typed into and stored.
                Telefono.Configura(device, "ModificaTargaAutomezzo", "1");
                Telefono.Entra(device);
                Device.Do("pick vociMenu 27");
                // An empty km value is refused with the integer message, and nothing is stored.
                Device.Do("type txtKmInizioGiornata ");
                Assert.Contains("Il valore dei KM deve essere un valore numerico intero", Device.Do("tap btnOkKMIniziali"));
                Device.Do("button positive");
                Device.Do("type txtKmInizioGiornata 12500");
                Device.Do("type txtTargaInizioGiornata AB123CD");
                Device.Do("tap btnOkKMIniziali");

                // Km go to the company's FINEGIORNATA.XML, while the plate goes to the common
                // UTENTI.XML.
                Assert.Contains("<KM_Iniziali>12500</KM_Iniziali>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "FINEGIORNATA.XML")));
                Assert.Contains("<Targa>AB123CD</Targa>", File.ReadAllText(Path.Combine(Comuni(device), "UTENTI.XML")));
                // Reopening the screen shows the stored km.
                Assert.Contains("txtKmInizioGiornata (EditText): \"12500\"", Device.Do("pick vociMenu 27"));
            }
            finally { Telefono.Elimina(device); }
        }
    }
}
