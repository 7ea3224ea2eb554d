using System;

namespace WeldeTra.FTPS.Client
{
    /// <summary>
    /// Defines the Data connection mode (Active or Passive).
    /// </summary>
    public enum EDataConnectionMode
    {
        /// <summary>
        /// Active is 0, so an unset field means Active.
        /// </summary>
        Active,
        Passive
    }

    /// <summary>
    /// FileTransferCallback delegate.
    /// </summary>
    /// <param name="sender">FTPSClient</param>
    /// <param name="action">ETransferActions</param>
    /// <param name="localObjectName">Object name (source or destination for uploads or downloads respectively</param>
    /// <param name="remoteObjectName">Object name (source or destination for downlads or uploads respectively</param>
    /// <param name="fileTransmittedBytes">Only for *FileTransferStatus actions. Amount of bytes trasferred.</param>
    /// <param name="fileTransferSize">Only for *FileTransferStatus actions. File size in bytes.</param>
    /// <param name="cancel">When set to true interrupts the transfer.</param>
    public delegate void FileTransferCallback(FTPSClient sender, ETransferActions action, string localObjectName, string remoteObjectName, ulong fileTransmittedBytes, ulong? fileTransferSize, ref bool cancel);

    /// <summary>
    /// Defines the type of actions for which the FileTransferCallback delegate and the FileTransferProgress event is called.
    /// </summary>
    public enum ETransferActions
    {
        /// <summary>
        /// Local directory created.
        /// </summary>
        LocalDirectoryCreated,
        /// <summary>
        /// Remote directory created.
        /// </summary>
        RemoteDirectoryCreated,
        /// <summary>
        /// Start or completion of a file upload.
        /// </summary>
        FileUploaded,
        /// <summary>
        /// Upload status.
        /// </summary>
        FileUploadingStatus,
        /// <summary>
        /// Start or completion of a file download.
        /// </summary>
        FileDownloaded,
        /// <summary>
        /// Download status.
        /// </summary>
        FileDownloadingStatus,
    }

    /// <summary>
    /// Defines the FTP over SSL/TLS Support Mode (SM) to use.
    /// </summary>
    [Flags]
    public enum ESSLSupportMode
    {
        /// <summary>
        /// ClearText is 0, so a HasFlag(ClearText) test is always true.
        /// </summary>
        ClearText,
        CredentialsRequested = 1,
        /// <summary>
        /// Each Required value adds bit 2 to its Requested value. For example,
        /// ControlChannelRequired is 5 + 2 = 7.
        /// </summary>
        CredentialsRequired = 1 + 2,
        ControlChannelRequested = 1 + 4,
        ControlChannelRequired = 1 + 2 + 4,
        DataChannelRequested = 1 + 8,
        /// <summary>
        /// This also sets bit 16, so the value is 27 rather than 9 + 2 = 11.
        /// </summary>
        DataChannelRequired = 1 + 2 + 8 + 16,
        ControlAndDataChannelsRequested = 1 + 4 + 8,
        /// <summary>
        /// This has the same value as All, 31, so ToString on 31 may return either name.
        /// </summary>
        ControlAndDataChannelsRequired = 1 + 2 + 4 + 8 + 16,
        All = 1 + 2 + 4 + 8 + 16,
        /// <summary>
        ///  Implicit FTP over SSL/TLS. The secure handshake is the first communication with the server. It's the original and deprecated protocol that will be obsolete in the near future.
        /// </summary>
        Implicit = All + 32
    }
}
