using System;
using System.Collections;
using System.IO;
using System.Runtime.ExceptionServices;
using FluentFTP;
using FluentFTP.Exceptions;

namespace FTPClient
{
    public enum FTPMode
    {
        Active,
        Passive
    }

    public enum FTPFileTransferType
    {
        ASCII,
        Binary
    }

    /// <summary>
    /// Plain FTP connection; FluentFTP speaks the protocol with its own default timeouts.
    /// </summary>
    public class FTPConnection
    {
        private FtpClient client;

        public void Open(string remoteHost, int remotePort, string user, string password, FTPMode mode)
        {
            client = new FtpClient(remoteHost, user, password, remotePort);
            client.Config.DataConnectionType = mode == FTPMode.Passive
                ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            client.Connect();
        }

        public void Close()
        {
            try
            {
                client.Disconnect();
            }
            finally
            {
                client.Dispose();
            }
        }

        public void SetCurrentDirectory(string remotePath)
        {
            client.SetWorkingDirectory(remotePath);
        }

        public void SendFile(string localFileName, string remoteFileName, FTPFileTransferType type)
        {
            client.Config.UploadDataType = DataType(type);
            Check(Run(() => client.UploadFile(localFileName, remoteFileName, FtpRemoteExists.Overwrite)), remoteFileName);
        }

        public void SendStream(Stream stream, string remoteFileName, FTPFileTransferType type)
        {
            client.Config.UploadDataType = DataType(type);
            Check(Run(() => client.UploadStream(stream, remoteFileName, FtpRemoteExists.Overwrite)), remoteFileName);
        }

        public void GetFile(string remoteFileName, string localFileName, FTPFileTransferType type)
        {
            client.Config.DownloadDataType = DataType(type);
            Check(Run(() => client.DownloadFile(localFileName, remoteFileName, FtpLocalExists.Overwrite)), remoteFileName);
        }

        /// <summary>
        /// The names in the working directory (NLST).
        /// </summary>
        public ArrayList Dir()
        {
            return new ArrayList(client.GetNameListing());
        }

        public void DeleteFile(string remoteFileName)
        {
            client.DeleteFile(remoteFileName);
        }

        private static FtpDataType DataType(FTPFileTransferType type)
        {
            return type == FTPFileTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary;
        }

        /// <summary>
        /// The transfers wrap their cause in a general FtpException; the cause is what is thrown.
        /// </summary>
        private static FtpStatus Run(Func<FtpStatus> transfer)
        {
            try
            {
                return transfer();
            }
            catch (FtpException ex) when (!(ex is FtpCommandException) && ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static void Check(FtpStatus status, string remoteFileName)
        {
            if (status != FtpStatus.Success)
                throw new IOException("Transfer of " + remoteFileName + " failed");
        }
    }
}
