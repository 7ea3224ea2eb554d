/*
 * Turns a file name into one the local file system accepts by replacing each character the
 * platform forbids in file names with '_'.
 */
using System;
using System.IO;
using System.Text;

namespace WeldeTra.FTPS.Client
{
    public static class PathCheck
    {
        static char replacementChar = '_';

        public static string GetValidLocalFileName(string fileName)
        {
            return ReplaceAllChars(fileName, Path.GetInvalidFileNameChars(), replacementChar);
        }

        /// <summary>
        /// Replaces every occurrence of each listed character. On Windows, "a:b?.txt" becomes
        /// "a_b_.txt".
        /// </summary>
        static string ReplaceAllChars(string str, char[] oldChars, char newChar)
        {
            StringBuilder sb = new StringBuilder(str);
            foreach (char c in oldChars)
            {
                sb.Replace(c, newChar);
            }

            return sb.ToString();
        }
    }
}
