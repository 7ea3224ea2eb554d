using System;

namespace ElnoVio.Net
{
    /// <summary>
    /// Validation modes used to validate server certificate validity when using TLS connections.
    /// </summary>
    [Flags]
    public enum ServerCertificateValidationMode
    {
        /// <summary>
        /// Default behavior.  Accepts a certificate only when it has no validation errors.
        /// </summary>
        AllowAny = 0x00,

        /// <summary>
        /// Fires the ValidateServerCertificate event.  All validation in this mode is performed by the callback event.
        /// </summary>
        ManualValidationThroughValidationEvent = 0x01,

        /// <summary>
        /// The server certificate's domain must match the CN value of the server certificate.
        /// </summary>
        RequireMatchingNames = 0x02,

        /// <summary>
        /// Ensures the server certificate does not have any validation errors.  For more information see System.Security.Cryptography.X509Certificate.Verify().
        /// </summary>
        RequireNoChainErrors = 0x04,
    }
}
