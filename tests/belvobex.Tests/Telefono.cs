using System;
using System.IO;
using System.Reflection;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The phone for the screen tests: a new device folder with a company made by the app's first setup
    /// (ac_Inizializza, admin/segreta), and a login that begins behind the licence check, as ../shared/try does
    /// (the check taken as passed for the test alone, then the company list and the login field wired as
    /// ac_Login does after it).
    /// </summary>
    static class Telefono
    {
        public const string Ditta = "ACME";

        public static string Resources()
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
            // A new start of the app: the statics that other tests leave set are as a new process has them.
            SOLLETIX.ApplicationStatic.NomeDittaLogon = null;
            PublicData.utente = new MeldaVia.STDT_Utenti();
            Device.Start(typeof(belvobex.Resource), Resources(), device);
            Device.Launch(Device.MainLauncher(typeof(belvobex.Resource).Assembly));
            Device.RunUntilIdle();
        }

        /// <summary>A new device folder holding company ACME, made by the first setup.</summary>
        public static string NuovaDitta(string nome)
        {
            string device = Path.Combine(Path.GetTempPath(), nome + "-" + Guid.NewGuid().ToString("N"));
            Avvia(device);
            Assert.True(Device.WaitFor(() => Device.Current is ac_Inizializza), Device.Screen());
            Device.Do("type InizializzaDitta " + Ditta);
            Device.Do("type InizializzaUtenteAmm admin");
            Device.Do("type InizializzaPasswordUtenteAmm segreta");
            string esito = Device.Do("menu mnInizializzaDitta");
            Assert.True(esito.Contains("Inizializzazione ditta avvenuta con successo"), esito);
            Device.Do("button positive");
            Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());
            return device;
        }

        /// <summary>The folder of company ACME on the device, where its data files go.</summary>
        public static string CartellaDitta(string device) => Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "4DITTA", Ditta);

        /// <summary>Sets a setting of the role AMM (admin) in its configuration file, as the role settings screen saves it.</summary>
        public static void Configura(string device, string chiave, string valore)
        {
            string ruolo = Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "4RUOLO", "CONFIG_AMM.XML");
            var xml = System.Xml.Linq.XDocument.Load(ruolo);
            foreach (var c in xml.Root.Elements("STDT_Config"))
                if ((string)c.Element("CHIAVE") == chiave) c.Element("Valore").Value = valore;
            xml.Save(ruolo);
        }

        /// <summary>Starts the app on the device and logs in behind the licence check; returns on the main screen.</summary>
        public static void Entra(string device, string login = "admin", string password = "segreta")
        {
            Accedi(device, login, password);
            Assert.True(Device.WaitFor(() => Device.Current is ac_Menu), Device.Screen());
            Device.RunUntilIdle();
        }

        /// <summary>Starts the app on the device and presses Entra behind the licence check with the login and password typed.</summary>
        public static void Accedi(string device, string login, string password)
        {
            Avvia(device);
            Assert.True(Device.WaitFor(() => Device.Current is ac_Login), Device.Screen());
            var l = (ac_Login)Device.Current;
            Device.Do("back");
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            PublicData.LICENZA_FALLITA = false;
            Device.Post(() =>
            {
                typeof(ac_Login).GetMethod("CaricaDitte", flags).Invoke(l, null);
                var txt = l.FindViewById<Android.Widget.EditText>(belvobex.Resource.Id.txtLogin);
                var handler = typeof(ac_Login).GetMethod("txtLogin_TextChanged", flags);
                txt.TextChanged += (s, e) => handler.Invoke(l, new object[] { s, e });
            });
            Device.RunUntilIdle();
            if (login != "") Device.Do("type txtLogin " + login);
            if (password != "") Device.Do("type txtPassword " + password);
            Device.Do("menu action_settings");
        }

        public static void Elimina(string device)
        {
            try { Directory.Delete(device, true); } catch (IOException) { }
        }
    }
}
