using System;
using System.Security.Cryptography;
using System.Text;

namespace belvobex.Core
{
    /// <summary>
    /// Encrypts the lines of the licence and system-date files: AES-CBC with a key derived from
    /// the application code and a fresh IV per value, written as one Base64 line (IV + cipher).
    /// Blocks are padded with zeros, which is why callers strip "\0" from what DecryptString returns.
    /// </summary>
    internal static class GestSecurity
    {
        private static readonly byte[] Sale = Encoding.UTF8.GetBytes("belvobex.Core.GestSecurity");

        private static Aes CreaAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.Zeros;
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(PublicData.LicenzaCodiceApplicativo, Sale, 10000, HashAlgorithmName.SHA256, 32);
            return aes;
        }

        public static string EncryptString(string testo)
        {
            using (Aes aes = CreaAes())
            {
                aes.GenerateIV();
                byte[] dati = Encoding.UTF8.GetBytes(testo);
                byte[] cifrato = aes.EncryptCbc(dati, aes.IV, PaddingMode.Zeros);
                byte[] riga = new byte[aes.IV.Length + cifrato.Length];
                aes.IV.CopyTo(riga, 0);
                cifrato.CopyTo(riga, aes.IV.Length);
                return Convert.ToBase64String(riga);
            }
        }

        public static string DecryptString(string testo)
        {
            using (Aes aes = CreaAes())
            {
                byte[] riga = Convert.FromBase64String(testo.Trim());
                int lunghezzaIV = aes.BlockSize / 8;
                byte[] dati = aes.DecryptCbc(riga.AsSpan(lunghezzaIV), riga.AsSpan(0, lunghezzaIV), PaddingMode.Zeros);
                return Encoding.UTF8.GetString(dati);
            }
        }
    }
}
