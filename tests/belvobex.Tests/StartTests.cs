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
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "src", "belvobex", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            throw new DirectoryNotFoundException("src/belvobex/Resources");
        }

        static void Avvia(string device)
        {
            Device.Start(typeof(belvobex.Resource), Resources(), device);
            Device.Launch(Device.MainLauncher(typeof(belvobex.Resource).Assembly));
            Device.RunUntilIdle();
        }

        [Fact]
        public void FirstRunCreatesTheCompanyAndTheNextStartStopsAtTheLicenceCheck()
        {
            string device = Path.Combine(Path.GetTempPath(), "core-start-" + Guid.NewGuid().ToString("N"));
            try
            {
                Avvia(device);
                Assert.True(Device.WaitFor(() => Device.Current is ac_Inizializza), Device.Screen());

                Device.Do("type InizializzaDitta ACME");
                Device.Do("type InizializzaUtenteAmm admin");
                Device.Do("type InizializzaPasswordUtenteAmm segreta");
                Assert.Contains("Inizializzazione ditta avvenuta con successo", Device.Do("menu mnInizializzaDitta"));
                Device.Do("button positive");
                Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());

                string dati = Path.Combine(device, "sdcard", "ZippyEvo", "DATI");
                Assert.True(File.Exists(Path.Combine(dati, "4DITTA", "ACME", "ZEDatabase.db3")));
                Assert.Contains("admin", File.ReadAllText(Path.Combine(dati, "COMUNI", "UTENTI.XML")));
                Assert.True(File.Exists(Path.Combine(dati, "COMUNI", "CONFIG.XML")));
                Assert.True(File.Exists(Path.Combine(dati, "4RUOLO", "CONFIG_AMM.XML")));

                Avvia(device);
                Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());
                Assert.Contains("File licenza non trovato", Device.Screen());
                Assert.Equal(new[] { "ACME" }, PublicData.Ditte);
                Assert.True(PublicData.LICENZA_FALLITA);
                Assert.Null(Device.CrashException);
            }
            finally
            {
                try { Directory.Delete(device, true); } catch (IOException) { }
            }
        }
    }
}
