/*
 * Sends a fixed series of five control sequences to a printer over an already open Bluetooth
 * socket, pausing after each write. CharArray turns each dash-separated list of decimal codes into
 * characters, which DynamicCode then encodes and writes to the socket's output stream.
 */
using System;
using System.Threading;
using System.Text;
using Android.Bluetooth;

namespace belvobex.Core
{

    /// <summary>
    /// Classe creata per stampare elementi aggiuntivi all'Xml di Stampa, Code, eventuali segni strani che saltano fuori
    /// </summary>
    class StampeExecInitialCode
    {
        /// <summary>
        /// Parameters[0] must be a BluetoothSocket, or the cast throws InvalidCastException. The
        /// pauses add up to 7000 ms (four of 1000 and one of 3000), and they block the calling
        /// thread, so on the UI thread they freeze the screen that long.
        /// </summary>
        public void DynamicCode(params object[] Parameters)
        {
            BluetoothSocket sck = (BluetoothSocket)Parameters[0];

            string s = new string(CharArray("24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24-24"));
            // Encoding.GetEncoding(0) returns the platform's default encoding, and each character
            // becomes the bytes that encoding gives it.
            byte[] Buffer = Encoding.GetEncoding(0).GetBytes(s);
            sck.OutputStream.Write(Buffer, 0, Buffer.Length);
            Thread.Sleep(1000);

            s = new string(CharArray("27-64"));
            Buffer = Encoding.GetEncoding(0).GetBytes(s);
            sck.OutputStream.Write(Buffer, 0, Buffer.Length);
            Thread.Sleep(1000);

            s = new string(CharArray("27-17"));
            Buffer = Encoding.GetEncoding(0).GetBytes(s);
            sck.OutputStream.Write(Buffer, 0, Buffer.Length);
            Thread.Sleep(1000);

            s = new string(CharArray("27-15"));
            Buffer = Encoding.GetEncoding(0).GetBytes(s);
            sck.OutputStream.Write(Buffer, 0, Buffer.Length);
            Thread.Sleep(1000);

            s = new string(CharArray("27-106-4"));
            Buffer = Encoding.GetEncoding(0).GetBytes(s);
            sck.OutputStream.Write(Buffer, 0, Buffer.Length);
            Thread.Sleep(3000);
        }

        /// <summary>
        /// Example: "27-64" splits into "27" and "64" and yields the two chars (char)27 and
        /// (char)64. A trailing dash leaves an empty part, and that or any non-numeric part makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public static char[] CharArray(string Char)
        {
            string[] strArrayByte = Char.Split('-');
            char[] chars = new char[strArrayByte.Length];

            for (int i = 0; i < strArrayByte.Length; i++)
            {
                chars[i] = (char)Convert.ToInt32(strArrayByte[i]);
            }
            return chars;
        }
    }
}
