/*
 * Puts three FTP client libraries behind one set of operations, choosing the library by tipoFTP.
 * The constructor only stores the settings; Connect creates and opens the connection object for
 * the chosen type. Every later method switches on tipoFTP again and uses that same field. Calling
 * anything other than Connect or Close before Connect finds the field null, and all methods except
 * Close report errors by rethrowing a plain Exception that carries only the message.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using ElnoVio.Net;
using FTPClient;
using WeldeTra.FTPS.Client;
using WeldeTra.FTPS.Common;
using System.IO;
using MeldaVia;
using static MeldaVia.Configurazioni;

namespace belvobex.Core
{
    class ftp
    {
        /// <summary>
        /// Selects passive or active data connection mode in all three libraries.
        /// </summary>
        private bool FtpPassivo = false;
        private string Host = "";
        private string UserName = "";
        private string Password = "";
        /// <summary>
        /// Passed to the Socket and FTPS connections only; the Nativo connection is opened without
        /// it.
        /// </summary>
        private int timeout = -1;
        /// <summary>
        /// Public, yet every method switches on it, so changing it after Connect makes later calls
        /// use a different connection field that was never opened.
        /// </summary>
        public TipoFtp tipoFTP;
        //tipi di FTP
        private ElnoVio.Net.FtpClient connSocket;
        private FTPClient.FTPConnection connNativo;
        private WeldeTra.FTPS.Client.FTPSClient connFTPS;
        private int PortaFTP = 21;

        public ftp(string _Host, string _UserName, string _Password, int _PortaFTP, bool _FtpPassivo, TipoFtp _tipoFTP, int _timeout)
        {
            Host = _Host;
            UserName = _UserName;
            Password = _Password;
            PortaFTP = _PortaFTP;
            FtpPassivo = _FtpPassivo;
            tipoFTP = _tipoFTP;
            timeout = _timeout;
        }

        public void Connect()
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        NetworkCredential netCredential = new NetworkCredential();
                        netCredential.Domain = Host;
                        netCredential.UserName = UserName;
                        netCredential.Password = Password;
                        // Only the first address returned by DNS is used; a host name that
                        // resolves to no address throws an index error, which reaches the caller
                        // as a plain Exception.
                        IPEndPoint ipEndPoint = new IPEndPoint(Dns.GetHostAddresses(Host)[0], PortaFTP);
                        if (FtpPassivo)
                            connSocket = new ElnoVio.Net.FtpClient(ipEndPoint, netCredential, "/", ActivePassiveState.Passive, timeout);
                        else
                            connSocket = new ElnoVio.Net.FtpClient(ipEndPoint, netCredential, "/", ActivePassiveState.Active, timeout);
                        connSocket.Connect();
                        break;

                    case TipoFtp.Nativo:
                        connNativo = new FTPConnection();
                        if (FtpPassivo)
                            connNativo.Open(Host, PortaFTP, UserName, Password, FTPMode.Passive);
                        else
                            connNativo.Open(Host, PortaFTP, UserName, Password, FTPMode.Active);
                        break;

                    case TipoFtp.FTPS:
                        connFTPS = new FTPSClient();
                        EDataConnectionMode modalita;
                        if (FtpPassivo)
                            modalita = EDataConnectionMode.Passive;
                        else
                            modalita = EDataConnectionMode.Active;
                        connFTPS.Connect(Host, PortaFTP, new NetworkCredential(UserName, Password), modalita, timeout);
                        break;

                }
            }
            catch (Exception ex)
            {
                // Rethrowing with only the message drops the original exception type, inner
                // exception and stack trace; callers can only read Message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Errors are ignored at both levels, so Close never throws, even when called before
        /// Connect while the field is still null.
        /// </summary>
        public void Close()
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        connSocket.Close();
                        break;

                    case TipoFtp.Nativo:
                        connNativo.Close();
                        break;

                    case TipoFtp.FTPS:
                        try
                        {
                            connFTPS.Close();
                        }
                        catch { }
                        break;

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only the Socket type asks its library for the state. Nativo and FTPS report true
        /// whenever Connect has created their object, and Close does not reset the fields, so they
        /// still report true after Close. Before Connect, the Socket case throws because connSocket
        /// is null.
        /// </summary>
        public bool IsConnect()
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        return connSocket.Connected;

                    case TipoFtp.Nativo:
                        if (connNativo != null)
                            return true;
                        else
                            return false;

                    case TipoFtp.FTPS:
                        if (connFTPS != null)
                            return true;
                        else
                            return false;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The path is passed unchanged to the chosen library, so its syntax, relative or absolute,
        /// is whatever the server accepts.
        /// </summary>
        public void ChangeDirectory(string path)
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        connSocket.ChangeWorkingDirectory(path);
                        break;

                    case TipoFtp.Nativo:
                        connNativo.SetCurrentDirectory(path);
                        break;

                    case TipoFtp.FTPS:
                        connFTPS.SetCurrentDirectory(path);
                        break;

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void Upload(string FileLocale, string FileServer)
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        connSocket.Upload(FileLocale, FileServer);
                        break;

                    case TipoFtp.Nativo:
                        connNativo.SendFile(FileLocale, FileServer, FTPFileTransferType.Binary);
                        break;

                    case TipoFtp.FTPS:
                        connFTPS.PutFile(FileLocale, FileServer);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Nativo and FTPS receive the bytes wrapped in a MemoryStream, while Socket takes the
        /// array directly.
        /// </summary>
        public void Upload(byte[] byteArray, string FileServer)
        {
            try
            {
                Stream strm = new MemoryStream(byteArray);

                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        connSocket.Upload(byteArray, FileServer);
                        break;

                    case TipoFtp.Nativo:
                        connNativo.SendStream(strm, FileServer, FTPFileTransferType.Binary);
                        break;

                    case TipoFtp.FTPS:
                        connFTPS.PutFile(strm, FileServer);
                        break;

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Nativo and any unmatched type return 0, so a result of 0 does not mean the file is
        /// empty. For FTPS the library's value is converted to long.
        /// </summary>
        public long GetFileTransferSize(string FileServer)
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        return connSocket.GetFileSize(FileServer);
                    case TipoFtp.Nativo:
                        return 0;
                    case TipoFtp.FTPS:
                        return Convert.ToInt64(connFTPS.GetFileTransferSize(FileServer));
                }
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// The argument order is server path first, then local path, the reverse of Upload.
        /// </summary>
        public void Download(string FileServer, string FileLocale)
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        connSocket.Download(FileServer, FileLocale);
                        break;

                    case TipoFtp.Nativo:
                        connNativo.GetFile(FileServer, FileLocale, FTPFileTransferType.Binary);
                        break;

                    case TipoFtp.FTPS:
                        connFTPS.GetFile(FileServer, FileLocale);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Socket returns its library's list as is, Nativo turns each Dir entry into a string with
        /// ToString, and FTPS keeps only each item's Name. If tipoFTP matches no case, the result
        /// is null.
        /// </summary>
        public string[] ListFile()
        {
            string[] list = null;

            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        list = connSocket.GetFileSystemList();
                        break;

                    case TipoFtp.Nativo:
                        ArrayList listNat = connNativo.Dir();
                        list = new string[listNat.Count];
                        for (int x = 0; x < listNat.Count; x++)
                        {
                            list[x] = listNat[x].ToString();
                        }
                        break;

                    case TipoFtp.FTPS:
                        IList<DirectoryListItem> files = connFTPS.GetDirectoryList();
                        list = new string[files.Count];
                        for (int x = 0; x < files.Count; x++)
                        {
                            list[x] = files[x].Name;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return list;
        }

        public void DeleteFile(string FileServer)
        {
            try
            {
                switch (tipoFTP)
                {
                    case TipoFtp.Socket:
                        // The Socket library is told explicitly that the target is a file.
                        connSocket.Remove(RemoveTargetType.File, FileServer);
                        break;

                    case TipoFtp.Nativo:
                        connNativo.DeleteFile(FileServer);
                        break;

                    case TipoFtp.FTPS:
                        connFTPS.DeleteFile(FileServer);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
