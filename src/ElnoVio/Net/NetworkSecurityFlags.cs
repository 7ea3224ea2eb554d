namespace ElnoVio.Net
{
    /// <summary>
    /// Used with the NetworkSecurityOptions to control client level security options.
    /// </summary>
    public enum NetworkSecurityFlags
    {
        /// <summary>
        /// FTP w/o security if used to specify that the client will use traditional FTP with no security.
        /// </summary>
        StandardFtp = 0x01,

        /// <summary>
        /// ImpliedTls indicates that the client will automatically try to establish a secure connection by 
        /// negotiating security upon connecting (prior to authentication).  By default, the client will use 
        /// port 990 when connecting and a secure connection is established.  Additionally, if ImpliedTls is 
        /// specified all other security options are ignored.
        /// </summary>
        ImpliedTls = 0x02,

        /// <summary>
        /// AuthTls indicates that the client will attempt to authenticate connections in secure mode (via 
        /// the "AuthType" command).  If successfull the client will issue a "PROT C" command followed by 
        /// a "CCC" command in order to remaining in secure mode for all data transfer, yet be able to revert 
        /// to insecure mode upon termination of a secure data transfer.
        /// </summary>
        AuthTls = 0x04,
    }
}
