using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace belvobex.Tests
{
    /// <summary>
    /// A pyftpdlib server on a free loopback port with a fresh root folder; with tls it asks for
    /// AUTH TLS on control and data channels, using a certificate for 127.0.0.1 that is trusted
    /// for the current user while the tests run; writeLimit throttles downloads (bytes/s); user and
    /// password are the account it takes.
    /// </summary>
    sealed class FtpTestServer : IDisposable
    {
        public const string User = "agente";
        public const string Password = "segreta";

        const string Server = @"
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler, TLS_FTPHandler, ThrottledDTPHandler
from pyftpdlib.servers import FTPServer
port, user, password, root, cert, limit = sys.argv[1:]
authorizer = DummyAuthorizer()
authorizer.add_user(user, password, root, perm='elradfmwMT')
handler = TLS_FTPHandler if cert else FTPHandler
handler.authorizer = authorizer
if cert:
    handler.certfile = cert
    handler.tls_control_required = handler.tls_data_required = True
if int(limit):
    ThrottledDTPHandler.write_limit = int(limit)
    handler.dtp_handler = ThrottledDTPHandler
FTPServer(('127.0.0.1', int(port)), handler).serve_forever()
";

        static readonly Lazy<string> CertificateFile = new Lazy<string>(Trust);
        readonly Process process;

        public int Port { get; }
        public string Root { get; }

        public FtpTestServer(bool tls, int writeLimit = 0, string user = User, string password = Password)
        {
            Root = Directory.CreateTempSubdirectory("ftp-root-").FullName;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            var start = new ProcessStartInfo(python) { RedirectStandardError = true, RedirectStandardOutput = true };
            if (tls || writeLimit > 0)
            {
                foreach (var a in new[] { "-c", Server, Port.ToString(), user, password, Root,
                    tls ? CertificateFile.Value : "", writeLimit.ToString() })
                    start.ArgumentList.Add(a);
            }
            else
            {
                foreach (var a in new[] { "-m", "pyftpdlib", "-i", "127.0.0.1", "-p", Port.ToString(),
                    "-u", user, "-P", password, "-d", Root, "-w" })
                    start.ArgumentList.Add(a);
            }
            process = Process.Start(start);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            for (int i = 0; ; i++)
            {
                try
                {
                    using var probe = new TcpClient();
                    probe.Connect(IPAddress.Loopback, Port);
                    break;
                }
                catch (SocketException) when (i < 100 && !process.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        static FileStream storeLock;

        /// <summary>
        /// Writes a self-signed certificate and its key for 127.0.0.1 into a PEM file and trusts
        /// the certificate for the current user until the tests end. The system reads the user's
        /// trusted roots again only every few seconds, so this waits until it trusts it; and as a
        /// change to that store by another test run can leave it unread for a while, one test run
        /// at a time on this machine holds it.
        /// </summary>
        static string Trust()
        {
            while (storeLock == null)
            {
                try
                {
                    storeLock = new FileStream(Path.Combine(Path.GetTempPath(), "belvobex-ftps-tests.lock"),
                        FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    Thread.Sleep(200);
                }
            }
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            var cert = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            string pemFile = Path.Combine(Path.GetTempPath(), "ftp-cert-" + Guid.NewGuid().ToString("N") + ".pem");
            File.WriteAllText(pemFile, cert.ExportCertificatePem() + "\n" + key.ExportPkcs8PrivateKeyPem() + "\n");
            var publicCert = X509CertificateLoader.LoadCertificate(cert.Export(X509ContentType.Cert));
            using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                // A certificate of the same name left by a run that was killed would be taken as the issuer.
                store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, "CN=127.0.0.1", false));
                store.Add(publicCert);
            }
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(publicCert);
                File.Delete(pemFile);
            };
            using var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            for (int i = 0; i < 100 && !chain.Build(publicCert); i++)
                Thread.Sleep(200);
            return pemFile;
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            Directory.Delete(Root, true);
        }
    }
}
