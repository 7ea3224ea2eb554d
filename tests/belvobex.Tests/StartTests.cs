/*
 * Drives the app's start and one print path through the StandIn Device, each test on its own
 * device folder under the temp path. The resource folder is found by walking up from the test
 * binaries. The first test runs the setup on an empty device, checks the files it writes under
 * sdcard/ZippyEvo/DATI, then starts again on the same folder. PublicData and Stampe statics are
 * shared between tests, and the xUnit "Database" collection keeps its tests from running in
 * parallel.
 */
using System;
using System.IO;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The app's start through the Android stand-in: on an empty device Main opens the first
    /// setup, the company typed in is created, and the next start opens ac_Login, which stops at
    /// the licence check (the licence service's stand-in refuses).
    /// </summary>
    [Collection("Database")]
    public class StartTests
    {
        static string Resources()
        {
            // Walks from the test output folder up towards the root, and the first ancestor
            // holding src/belvobex/Resources wins, so any build output depth works.
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "src", "belvobex", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            // Reached only when no ancestor has the folder.
            throw new DirectoryNotFoundException("src/belvobex/Resources");
        }

        /// <summary>
        /// The device must be started before the main launcher runs, and RunUntilIdle lets posted
        /// work finish before any assertion. Unlike Telefono.Avvia, it leaves the login statics as
        /// they are.
        /// </summary>
        static void Avvia(string device)
        {
            Device.Start(typeof(belvobex.Resource), Resources(), device);
            Device.Launch(Device.MainLauncher(typeof(belvobex.Resource).Assembly));
            Device.RunUntilIdle();
        }

        [Fact]
        public void FirstRunCreatesTheCompanyAndTheNextStartStopsAtTheLicenceCheck()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each run starts on an empty
            // folder.
            string device = Path.Combine(Path.GetTempPath(), "core-start-" + Guid.NewGuid().ToString("N"));
            try
            {
                Avvia(device);
                // Device.Screen() is the failure message, so a timed-out wait shows what was on
                // screen.
                Assert.True(Device.WaitFor(() => Device.Current is ac_Inizializza), Device.Screen());

                Device.Do("type InizializzaDitta ACME");
                Device.Do("type InizializzaUtenteAmm admin");
                Device.Do("type InizializzaPasswordUtenteAmm segreta");
                Assert.Contains("Inizializzazione ditta avvenuta con successo", Device.Do("menu mnInizializzaDitta"));
                // The dialog's positive button is what moves the app on to ac_Login.
                Device.Do("button positive");
                Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());

                string dati = Path.Combine(device, "sdcard", "ZippyEvo", "DATI");
                Assert.True(File.Exists(Path.Combine(dati, "4DITTA", "ACME", "ZEDatabase.db3")));
                Assert.Contains("admin", File.ReadAllText(Path.Combine(dati, "COMUNI", "UTENTI.XML")));
                Assert.True(File.Exists(Path.Combine(dati, "COMUNI", "CONFIG.XML")));
                Assert.True(File.Exists(Path.Combine(dati, "4RUOLO", "CONFIG_AMM.XML")));

                // A second start on the same folder, which now holds ACME, so it must skip setup.
                Avvia(device);
                Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());
                Assert.Contains("File licenza non trovato", Device.Screen());
                // Exactly one company is listed after the restart.
                Assert.Equal(new[] { "ACME" }, PublicData.Ditte);
                Assert.True(PublicData.LICENZA_FALLITA);
                Assert.Null(Device.CrashException);
            }
            finally
            {
                // Only IOException is swallowed, so a file still held open doesn't fail the test,
                // while other errors still surface.
                try { Directory.Delete(device, true); } catch (IOException) { }
            }
        }
        // At the start the users load reads the documents grid and, GRIDEC.XML missing, writes the account-statement
        // grid there, not the documents grid.
        [Fact]
        public void StartKeepsTheDocumentsGridOutOfTheAccountStatementGrid()
        {
            string device = Telefono.NuovaDitta("core-grid");
            try
            {
                string comuni = Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "COMUNI");
                // Two entries are written so that a count of 2 can only come from this file.
                var griglia = new System.Collections.Generic.List<MeldaVia.STDT_Grid> { new MeldaVia.STDT_Grid(), new MeldaVia.STDT_Grid() };
                MeldaVia.Func_Serializer.ListToXML(ref griglia, Path.Combine(comuni, "GRIDDOCUMENTI.XML"));
                File.Delete(Path.Combine(comuni, "GRIDEC.XML"));

                Avvia(device);
                Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());
                Assert.Equal(2, PublicData.List_GridDocumenti.Count);
                // ReadAllText throws if GRIDEC.XML was not written again, so this also checks that
                // the file exists.
                Assert.DoesNotContain("<STDT_Grid", File.ReadAllText(Path.Combine(comuni, "GRIDEC.XML")));
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void TextPrintGoesToTheDefaultBluetoothPrinterOnceACopy()
        {
            // Only Start is called, with no Launch, so Stampe runs with no activity on screen.
            string device = Path.Combine(Path.GetTempPath(), "core-bt-" + Guid.NewGuid().ToString("N"));
            try
            {
                Device.Start(typeof(belvobex.Resource), Resources(), device);
                PublicData.List_StampanteDefault = new System.Collections.Generic.List<MeldaVia.STDT_StampanteDefault>
                {
                    new MeldaVia.STDT_StampanteDefault { NAME = "Stampante BT", ADDRESS = "00:11:22:33:44:55" }
                };
                string txt = Path.Combine(device, "doc.txt");
                File.WriteAllText(txt, "ORDINE 1\r\n");
                // Maps the file to its copy count, so 2 copies put the text twice in the output.
                Stampe._FileStampaResult = new System.Collections.Generic.Dictionary<string, int> { { txt, 2 } };
                new Stampe().StampaFileMetodo(out bool esito, false);

                Assert.True(esito);
                // The expected file name has the space of "Stampante BT" written as an underscore.
                Assert.Equal("ORDINE 1\r\nORDINE 1\r\n", File.ReadAllText(Path.Combine(device, "bluetooth", "Stampante_BT.prn")));
            }
            finally
            {
                // Resets the static list so that later tests see no default printer.
                PublicData.List_StampanteDefault = new System.Collections.Generic.List<MeldaVia.STDT_StampanteDefault>();
                try { Directory.Delete(device, true); } catch (IOException) { }
            }
        }
    }
}
