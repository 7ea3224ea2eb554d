/*
 * Wraps a FluentFTP client for FTP over explicit TLS: Connect builds and configures the client and
 * has to come first, and every other method works on that one client field until Close disconnects
 * and disposes it. Each call goes through Run, which turns whatever the library throws into this
 * namespace's FTPException family. Uploads and downloads also check the returned FtpStatus,
 * because a transfer can end without throwing and still not succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Authentication;
using FluentFTP;
using FluentFTP.Exceptions;
using WeldeTra.FTPS.Common;

namespace WeldeTra.FTPS.Client
{
    /// <summary>
    /// FTP over explicit TLS (AUTH TLS), with both the control and the data channels encrypted
    /// and the server certificate checked by the system; FluentFTP speaks the protocol. Failures
    /// come out as FTPException: FTPProtocolException for a refused command, with the server's
    /// reply, and FTPSslException for TLS.
    /// </summary>
    public class FTPSClient
    {
        /// <summary>
        /// A new client is created by each Connect and disposed by Close; the other methods use it
        /// without checking it.
        /// </summary>
        private FtpClient client;

        /// <param name="timeout">Seconds for connecting and for each read; -1 keeps the defaults.</param>
        public void Connect(string hostname, int port, NetworkCredential credential,
            EDataConnectionMode dataConnectionMode, int timeout)
        {
            client = new FtpClient(hostname, credential, port);
            client.Config.EncryptionMode = FtpEncryptionMode.Explicit;
            client.Config.DataConnectionEncryption = true;
            // Only Passive selects PASV; any other mode value gives active PORT connections.
            client.Config.DataConnectionType = dataConnectionMode == EDataConnectionMode.Passive
                ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            if (timeout != -1)
            {
                // The timeout is given in seconds but the config takes milliseconds, so 30 becomes
                // 30000, applied to the control and data connect and read limits alike.
                client.Config.ConnectTimeout = timeout * 1000;
                client.Config.ReadTimeout = timeout * 1000;
                client.Config.DataConnectionConnectTimeout = timeout * 1000;
                client.Config.DataConnectionReadTimeout = timeout * 1000;
            }
            Run(() => client.Connect());
        }

        public void Close()
        {
            try
            {
                Run(() => client.Disconnect());
            }
            finally
            {
                // Dispose runs even when the disconnect throws, so the connection is released
                // while the mapped exception still reaches the caller.
                client.Dispose();
            }
        }

        public void SetCurrentDirectory(string remotePath)
        {
            Run(() => client.SetWorkingDirectory(remotePath));
        }

        public void PutFile(string localFile, string remoteFile)
        {
            // The remote file is replaced if it exists; a status other than Success becomes an
            // FTPException naming the remote file.
            Check(Run(() => client.UploadFile(localFile, remoteFile, FtpRemoteExists.Overwrite)), remoteFile);
        }

        public void PutFile(Stream stream, string remoteFile)
        {
            Check(Run(() => client.UploadStream(stream, remoteFile, FtpRemoteExists.Overwrite)), remoteFile);
        }

        public void GetFile(string remoteFile, string localFile)
        {
            // DownloadFile takes the local path first, and an existing local file is overwritten.
            Check(Run(() => client.DownloadFile(localFile, remoteFile, FtpLocalExists.Overwrite)), remoteFile);
        }

        public ulong GetFileTransferSize(string remoteFile)
        {
            // -1 is the value asked back when the size cannot be read, so a negative result is
            // reported as an error instead of being cast to a huge ulong.
            long size = Run(() => client.GetFileSize(remoteFile, -1));
            if (size < 0)
                throw new FTPException("Unable to read the size of " + remoteFile);
            return (ulong)size;
        }

        /// <summary>
        /// The entries of the working directory.
        /// </summary>
        public IList<DirectoryListItem> GetDirectoryList()
        {
            var items = new List<DirectoryListItem>();
            foreach (var entry in Run(() => client.GetListing()))
                items.Add(new DirectoryListItem { Name = entry.Name });
            return items;
        }

        public void DeleteFile(string remoteFile)
        {
            Run(() => client.DeleteFile(remoteFile));
        }

        private static void Check(FtpStatus status, string remoteFile)
        {
            if (status != FtpStatus.Success)
                throw new FTPException("Transfer of " + remoteFile + " failed");
        }

        private void Run(Action action)
        {
            // Returning a dummy 0 lets void actions share the exception mapping of the generic
            // overload.
            Run(() => { action(); return 0; });
        }

        private T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                // The high-level transfers wrap the cause in a general FtpException.
                if (ex is FtpException && !(ex is FtpCommandException) && ex.InnerException != null)
                    ex = ex.InnerException;
                if (ex is FtpCommandException command)
                {
                    // A completion code that is not a number leaves code at 0; the reply text
                    // comes from the client's last reply, not from the exception.
                    int.TryParse(command.CompletionCode, out int code);
                    throw new FTPProtocolException(new FTPReply(code, client.LastReply.Message));
                }
                // Certificate, TLS-availability and authentication failures all surface as
                // FTPSslException, keeping the original as inner exception.
                if (ex is FtpInvalidCertificateException || ex is FtpSecurityNotAvailableException
                    || ex is AuthenticationException)
                    throw new FTPSslException(ex.Message, ex);
                throw new FTPException(ex.Message, ex);
            }
        }
    }
}
