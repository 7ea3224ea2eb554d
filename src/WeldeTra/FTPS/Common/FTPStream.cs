/*
 * Declares FTPStreamCallback, an internal delegate taking no arguments and returning nothing.
 */
using System.Net.Sockets;
using WeldeTra.FTPS.Common;

namespace WeldeTra.FTPS.Common
{
    internal delegate void FTPStreamCallback();
}
