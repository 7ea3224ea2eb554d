/*
 * Drives the app through StandIn's Device. Each test creates its own company with
 * Telefono.NuovaDitta, acts through text commands and screen checks, and removes the company in
 * finally even when an assertion fails. The Database collection keeps these tests from running
 * alongside the other classes that share the app's statics.
 */
using System.IO;
using System.Linq;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The main screen after login: it loads the company's archives, and a login that finds no
    /// user does not reach it.
    /// </summary>
    [Collection("Database")]
    public class MenuTests
    {
        [Fact]
        public void MainScreenLoadsTheCompanyArchivesOnOpen()
        {
            string device = Telefono.NuovaDitta("menu");
            try
            {
                // DOCANA.XML is written into the company folder before Entra, so the load that
                // runs on opening already finds the CM document type.
                File.WriteAllText(Path.Combine(Telefono.CartellaDitta(device), "DOCANA.XML"),
                    "<ArrayOfSTDT_Docana><STDT_Docana><CODICE_DOCUMENTO>CM</CODICE_DOCUMENTO><Descrizione>Carico magazzino</Descrizione>" +
                    "<TipoDocumento>C</TipoDocumento><Contatore>2</Contatore></STDT_Docana></ArrayOfSTDT_Docana>");
                Telefono.Entra(device);

                // Loading runs in the background, so the test waits until OnLoadDati is off and CM
                // is in the list. The screen dump is the failure message.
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
