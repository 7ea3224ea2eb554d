namespace ElnoVio.Net
{
    /// <summary>
    /// The TransferEncoding enumeration is used to control the 
    /// transfer encoding when transferring data over a data 
    /// connection.
    /// </summary>
    public enum TransferEncoding
    {
        /// <summary>
        /// Equivalent to the FTP type code 0x49.  If an attempt 
        /// is made to transmit text using Binary format there are no 
        /// translations made.
        /// </summary>
        Binary = 0x49,

        /// <summary>
        /// Equivalent to the FTP type code 0x41.  Transferring data using the
        /// ASCII format will cause the client and the server to perform data 
        /// translations (end of line translations, unicode/ascii conversions, and 
        /// the like) in the transferring the data across the wire.
        /// </summary>
        ASCII = 0x41,
    }
}
