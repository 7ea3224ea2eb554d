/*
 * Exercises the ftp client class against a local FtpTestServer: each TipoFtp client type in both
 * passive and active mode, a throttled download on the Socket client, and
 * PublicData.FtpFilesDaRicevere driven only by List_Config. Every test starts its own server on a
 * free port with a temporary root, and disposing it removes that root.
 */
using System.Runtime.CompilerServices;
using belvobex.Core;
using MeldaVia;
using Xunit;
using TipoFtp = MeldaVia.Configurazioni.TipoFtp;

namespace belvobex.Tests
{
    public class FtpTests
    {
        /// <summary>
        /// The round trip of a transmission through each client that TIPOFTP picks: send a
        /// document from a file and from memory, list it, read its size, fetch it back unchanged
        /// and delete it; then the errors the screens show.
        /// </summary>
        [Theory]
        [InlineData(TipoFtp.Socket, true)]
        [InlineData(TipoFtp.Socket, false)]
        [InlineData(TipoFtp.Nativo, true)]
        [InlineData(TipoFtp.Nativo, false)]
        [InlineData(TipoFtp.FTPS, true)]
        [InlineData(TipoFtp.FTPS, false)]
        public void EachClientSendsListsFetchesAndDeletesADocument(TipoFtp tipo, bool passivo)
        {
            // The server asks for TLS only when the client type is FTPS.
            using var server = new FtpTestServer(tipo == TipoFtp.FTPS);
            Directory.CreateDirectory(Path.Combine(server.Root, "IMPORT"));
            // Seed 6 makes the 70000 bytes the same on every run.
            var content = new byte[70000];
            new Random(6).NextBytes(content);
            // A leading CR LF means any transfer that rewrote line endings would make the byte
            // comparison after the download fail.
            content[0] = (byte)'\r';
            content[1] = (byte)'\n';
            // The local file sits beside the root, not inside it, so the server never lists it.
            string local = server.Root + ".out";
            File.WriteAllBytes(local, content);

            var ftp = new ftp("127.0.0.1", FtpTestServer.User, FtpTestServer.Password, server.Port, passivo, tipo, 20);
            ftp.Connect();
            try
            {
                ftp.ChangeDirectory("IMPORT");
                ftp.Upload(local, "DOC1.TXT");
                ftp.Upload(new byte[] { 1, 2, 3 }, "INCA.TXT");
                // Sorted, because the listing order is not fixed.
                Assert.Equal(new[] { "DOC1.TXT", "INCA.TXT" }, ftp.ListFile().OrderBy(n => n));
                // The Nativo client reports 0 here, while the others report the full 70000 bytes.
                Assert.Equal(tipo == TipoFtp.Nativo ? 0 : content.Length, ftp.GetFileTransferSize("DOC1.TXT"));

                ftp.Download("DOC1.TXT", local + ".in");
                Assert.Equal(content, File.ReadAllBytes(local + ".in"));
                // The in-memory upload is checked on the server's disk, not through the client.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(server.Root, "IMPORT", "INCA.TXT")));

                ftp.DeleteFile("DOC1.TXT");
                Assert.Equal(new[] { "INCA.TXT" }, ftp.ListFile());
                // Once deleted, fetching the file throws.
                Assert.ThrowsAny<Exception>(() => ftp.Download("DOC1.TXT", local + ".in"));
            }
            finally
            {
                ftp.Close();
                File.Delete(local);
                File.Delete(local + ".in");
            }

            // The wrong-password check runs once per client type, only on the passive rows.
            if (passivo)
            {
                // Uses the same server and account but a wrong password, and expects the login to
                // be refused.
                var wrong = new ftp("127.0.0.1", FtpTestServer.User, "sbagliata", server.Port, passivo, tipo, 20);
                var refused = Assert.ThrowsAny<Exception>(() => wrong.Connect());
                Assert.Contains("Authentication failed", refused.Message);
            }
        }

        /// <summary>
        /// A download that stalls on the Socket client says SOCKETERROR, which makes the
        /// transmission reconnect and retry the file.
        /// </summary>
        [Fact]
        public void AStalledDownloadOnTheSocketClientIsASocketError()
        {
            // At 1000 bytes/s, the 200000 bytes would take about 200 seconds, so the download
            // stalls.
            using var server = new FtpTestServer(false, writeLimit: 1000);
            File.WriteAllBytes(Path.Combine(server.Root, "DOC.TXT"), new byte[200000]);
            var ftp = new ftp("127.0.0.1", FtpTestServer.User, FtpTestServer.Password, server.Port, true, TipoFtp.Socket, 1);
            ftp.Connect();
            var stalled = Assert.ThrowsAny<Exception>(() => ftp.Download("DOC.TXT", server.Root + ".in"));
            Assert.Contains("SOCKETERROR", stalled.Message);
            ftp.Close();
            File.Delete(server.Root + ".in");
        }
    }

    /// <summary>
    /// The check for files to receive connects as the configuration says: host, port, user,
    /// password, import folder and client type.
    /// </summary>
    [Collection("Database")]
    public class FtpConfigTests
    {
        /// <summary>
        /// Walks up from this source file to src/belvobex/Resources, which Device.Start loads.
        /// </summary>
        static string Resources([CallerFilePath] string sorgente = "") =>
            Path.Combine(Path.GetDirectoryName(sorgente), "..", "..", "src", "belvobex", "Resources");

        [Fact]
        public void TheCheckForFilesToReceiveReadsTheConfiguredServer()
        {
            using var server = new FtpTestServer(false);
            Directory.CreateDirectory(Path.Combine(server.Root, "IMPORT"));
            string device = server.Root + ".device";
            // Starts the device on a folder beside the server root, and the finally block deletes
            // it.
            StandIn.Device.Start(typeof(Resource), Resources(), device);
            try
            {
                // PublicData is static and shared, which is why the class is in the Database
                // collection.
                PublicData.FilePathXML = device;
                Directory.CreateDirectory(device + "/DATI/4RUOLO");
                PublicData.utente = new STDT_Utenti { CodiceRuolo = "AG" };
                PublicData.List_Config = new List<STDT_Config>();
                // The host, port, account and client type all come from FTP-group config entries.
                foreach (var (chiave, valore) in new[] { (Configurazioni.kHostNamePubblico, "127.0.0.1"),
                    (Configurazioni.kPort, server.Port.ToString()), (Configurazioni.kUserName, FtpTestServer.User),
                    (Configurazioni.kPassword, FtpTestServer.Password), (Configurazioni.kTIPOFTP, "Socket") })
                    PublicData.List_Config.Add(new STDT_Config { GRUPPO = Configurazioni.grpFTP, CHIAVE = chiave, Valore = valore });

                // IMPORT is empty, so there is nothing to receive. A single file there turns the
                // result true.
                Assert.False(PublicData.FtpFilesDaRicevere(Android.App.Application.Context));
                File.WriteAllText(Path.Combine(server.Root, "IMPORT", "ORDINI.XML"), "<LIST/>");
                Assert.True(PublicData.FtpFilesDaRicevere(Android.App.Application.Context));
            }
            finally
            {
                Directory.Delete(device, true);
            }
        }
    }
}
