namespace ElnoVio.Net
{
    /// <summary>
    /// Used to control the client's certificate.
    /// </summary>
    public enum ClientCertificateMode
    {
        /// <summary>
        /// No client certificate is sent to the server.
        /// </summary>
        None,

        /// <summary>
        /// The client certificate is loaded from the local Windows system's certificate store 'User' 'Personal' certificates.
        /// </summary>
        UseLocalMYCert,

        /// <summary>
        /// The client certificate is read from the X509CertificateCollection located at the 'ClientCertificateCollection' property.
        /// </summary>
        UseLocalCertificateCollection,
    }
}
