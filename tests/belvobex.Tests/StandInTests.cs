using System;
using System.IO;
using StandIn;
using Xunit;

// The Android stand-in is one phone for the whole test run (StandIn.Device is process-wide), so tests that start it
// must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belvobex.Tests
{
    /// <summary>The app on the Android stand-in, started as the host starts it: a person types and taps, the app answers on the screen.</summary>
    public class StandInTests
    {
        static string ResourcesFolder()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "src", "belvobex", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            throw new DirectoryNotFoundException("src/belvobex/Resources");
        }

        [Fact]
        public void FirstStartSetsUpTheCompanyTypedIn()
        {
            string device = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Device.Start(typeof(Resource), ResourcesFolder(), device);
            Device.Launch(Device.MainLauncher(typeof(Resource).Assembly));
            Assert.True(Device.WaitFor(() => Device.Current is ac_Inizializza), Device.Screen());

            Device.Do("type InizializzaDitta DITTA1");
            Device.Do("type InizializzaUtenteAmm admin");
            Device.Do("type InizializzaPasswordUtenteAmm segreta");
            string screen = Device.Do("menu mnInizializzaDitta");

            Assert.Contains("Inizializzazione ditta avvenuta con successo", screen);
            Assert.True(Directory.Exists(Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "4DITTA", "DITTA1")));
        }
    }
}
