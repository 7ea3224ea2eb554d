using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The main screen after login: it loads the company's archives, a login that finds no user
    /// does not reach it, and a document left open comes back.
    /// </summary>
    [Collection("Database")]
    public class MenuTests
    {
        static string Dati([CallerFilePath] string sorgente = "") => Path.Combine(Path.GetDirectoryName(sorgente), "Data", "Documenti");

        [Fact]
        public void MainScreenLoadsTheCompanyArchivesOnOpen()
        {
            string device = Telefono.NuovaDitta("menu");
            try
            {
                File.WriteAllText(Path.Combine(Telefono.CartellaDitta(device), "DOCANA.XML"),
                    "<ArrayOfSTDT_Docana><STDT_Docana><CODICE_DOCUMENTO>CM</CODICE_DOCUMENTO><Descrizione>Carico magazzino</Descrizione>" +
                    "<TipoDocumento>C</TipoDocumento><Contatore>2</Contatore></STDT_Docana></ArrayOfSTDT_Docana>");
                Telefono.Entra(device);

                Assert.True(Device.WaitFor(() => !PublicData.OnLoadDati && PublicData.List_Docana.Any(d => d.CODICE_DOCUMENTO == "CM")), Device.Screen());
                Assert.Contains("CM Carico magazzino", Device.Do("menu #3"));
                Device.Do("item 0");
                Device.Do("button positive");
                Assert.True(Device.WaitFor(() => Device.Current is ac_Magazzino), Device.Screen());
                Assert.Equal("CM", PublicData.Documento.CodiceDocumento);
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }

        // A warehouse document left open when the app stopped: the next login reads it back from its
        // temporary file onto the warehouse screen, with its lines; dropped, it comes back no more.
        [Fact]
        public void DocumentLeftOpenComesBackAtTheNextLogin()
        {
            string device = Telefono.NuovaDitta("menu-recupero");
            try
            {
                foreach (string file in new[] { "DOCANA.XML", "MAGART.XML", "MAGAZZINO.XML" })
                    File.Copy(Path.Combine(Dati(), file), Path.Combine(Telefono.CartellaDitta(device), file));
                Telefono.Accedi(device, "admin", "segreta");
                Device.Do("button positive");  // the XML archives go into the database
                Device.Do("button positive");
                Device.Do("back");
                Assert.True(Device.WaitFor(() => Device.Current is ac_Menu && !PublicData.OnLoadDati), Device.Screen());
                Device.Do("menu #3");
                Device.Do("item 0");
                Device.Do("button positive");
                Device.Do("pick myListArticoli 0");
                Device.Do("type edit_qta_um 20");
                Device.Do("tap btnConferma");
                Device.Do("pick myListArticoli 1");
                Device.Do("type edit_qta_um 5");
                Assert.Contains("Magazzino CM N. 1 (righe 2)", Device.Do("tap btnConferma"));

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

        [Fact]
        public void EmptyLoginIsRefused()
        {
            string device = Telefono.NuovaDitta("menu-vuoto");
            try
            {
                Telefono.Accedi(device, "", "");
                Assert.Contains("Utente non valido", Device.Screen());
                Assert.IsType<ac_Login>(Device.Current);
            }
            finally { Telefono.Elimina(device); }
        }
    }
}
