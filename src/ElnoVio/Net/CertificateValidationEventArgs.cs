using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ElnoVio.Net
{
    /// <summary>
    /// Passed to the ValidateServerCertificate event in ManualValidationThroughValidationEvent
    /// mode; the handler sets Allow to accept the server certificate.
    /// </summary>
    public class CertificateValidationEventArgs : EventArgs
    {
        public X509Certificate Certificate { get; }

        public X509Chain Chain { get; }

        public SslPolicyErrors PolicyErrors { get; }

        public bool Allow { get; set; }

        public CertificateValidationEventArgs(X509Certificate certificate, X509Chain chain,
            SslPolicyErrors policyErrors)
        {
            Certificate = certificate;
            Chain = chain;
            PolicyErrors = policyErrors;
        }
    }
}
