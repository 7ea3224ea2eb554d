using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MeldaVia
{
    /// <summary>
    /// Conversions used by the readers of the comma-separated data files, number formats and
    /// file moves. A field of a data file may be enclosed in double quotes and then may hold
    /// commas; numbers use the point as decimal separator.
    /// </summary>
    public static partial class Func_Generiche
    {
        static readonly string[] FormatiData = { "yyyyMMdd", "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "dd-MM-yyyy", "yyyyMMddHHmmss", "dd/MM/yy" };

        /// <summary>
        /// Lines of the file; the default encoding is ISO-8859-1, as the data files are written.
        /// </summary>
        public static List<string> FileToArray(string FilePath)
        {
            return FileToArray(FilePath, Encoding.GetEncoding("iso-8859-1"));
        }

        public static List<string> FileToArray(string FilePath, Encoding encoding)
        {
            return File.ReadAllLines(FilePath, encoding).ToList();
        }

        /// <summary>
        /// True while the field in Campo opens a quote that is not closed yet: the comma that
        /// Split took away is put back and the caller joins the next piece.
        /// </summary>
        public static bool ConcatenaSeVirgola(ref string Campo)
        {
            string c = Campo.TrimStart();
            if (c.StartsWith("\"") && (c.Length == 1 || !c.TrimEnd().EndsWith("\"")))
            {
                Campo += ",";
                return true;
            }
            return false;
        }

        static string TogliVirgolette(string Campo)
        {
            if (Campo == null) return "";
            string c = Campo.Trim();
            if (c.Length >= 2 && c.StartsWith("\"") && c.EndsWith("\""))
                return c.Substring(1, c.Length - 2).Replace("\"\"", "\"");
            return Campo;
        }

        public static string ConvertiAStringa(string Campo)
        {
            return ConvertiAStringa(Campo, true);
        }

        public static string ConvertiAStringa(string Campo, bool Trim)
        {
            string s = TogliVirgolette(Campo);
            return Trim ? s.Trim() : s;
        }

        public static decimal ConvertiADecimal(string Campo)
        {
            string s = TogliVirgolette(Campo).Trim();
            if (s.Length == 0) return 0;
            return decimal.Parse(s, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number typed on the device, with a comma or a dot as its decimal separator, whatever
        /// the device culture: "12,5" and "12.5" both give 12.5. Text that is not a number throws.
        /// </summary>
        public static decimal ConvertiADecimalDigitato(string Valore)
        {
            return Convert.ToDecimal(Valore.Replace(",", "."), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when two customer codes belong to the same head customer: both have at least six
        /// characters and their first six agree (the last two tell its destinations apart).
        /// </summary>
        public static bool StessaIntestazione(string CodiceCliente1, string CodiceCliente2)
        {
            return CodiceCliente1.Length >= 6 && CodiceCliente2.Length >= 6 && CodiceCliente1.Substring(0, 6) == CodiceCliente2.Substring(0, 6);
        }

        public static int ConvertiAIntegr(string Campo)
        {
            string s = TogliVirgolette(Campo).Trim();
            if (s.Length == 0) return 0;
            return Convert.ToInt32(decimal.Parse(s, NumberStyles.Number, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// An empty field gives DateTime.MinValue.
        /// </summary>
        public static DateTime ConvertiAData(string Campo)
        {
            string s = TogliVirgolette(Campo).Trim();
            if (s.Length == 0) return DateTime.MinValue;
            DateTime d;
            if (DateTime.TryParseExact(s, FormatiData, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.Parse(s, new CultureInfo("it-IT"));
        }

        /// <summary>
        /// A discount field as text, "10+5" for a cascade; empty stays empty.
        /// </summary>
        public static string ConvertiASconto(string Campo)
        {
            return ConvertiAStringa(Campo).Replace(" ", "");
        }

        /// <summary>
        /// A discount given as separate values split by ';' or '|' becomes the cascade "a+b+c";
        /// zero steps are dropped.
        /// </summary>
        public static string ConvertiAScontoSplit(string Campo)
        {
            string s = ConvertiASconto(Campo);
            string[] parti = s.Split(new char[] { ';', '|', '+' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join("+", parti.Where(p => ConvertiADecimal(p) != 0));
        }

        /// <summary>
        /// The single discount that equals the cascade in Sconti ("10+5" gives 14.5), in percent.
        /// With Arrotonda the result is rounded to two decimals.
        /// </summary>
        public static decimal CalcolaSconti(string Sconti, bool Arrotonda)
        {
            if (Sconti == null || Sconti.Trim().Length == 0) return 0;
            decimal netto = 1;
            foreach (string s in Sconti.Replace(" ", "").Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries))
                netto = netto * (1 - ConvertiADecimal(s.Replace(',', '.')) / 100);
            decimal sconto = (1 - netto) * 100;
            return Arrotonda ? Math.Round(sconto, 2, MidpointRounding.AwayFromZero) : sconto;
        }

        /// <summary>
        /// Splits "a+b+c" into three discounts; tipo1 and tipo2 receive the separators between them.
        /// </summary>
        public static void SplitSconti(string Sconti, ref string sconto1, ref string sconto2, ref string sconto3, ref string tipo1, ref string tipo2)
        {
            string[] parti = DeNullStr(Sconti, "").Split('+');
            sconto1 = parti.Length > 0 && parti[0].Trim() != "" ? parti[0].Trim() : "0";
            sconto2 = parti.Length > 1 && parti[1].Trim() != "" ? parti[1].Trim() : "0";
            sconto3 = parti.Length > 2 && parti[2].Trim() != "" ? parti[2].Trim() : "0";
            tipo1 = parti.Length > 1 ? "+" : "";
            tipo2 = parti.Length > 2 ? "+" : "";
        }

        public static string DeNullStr(string Valore, string Default)
        {
            return Valore ?? Default;
        }

        public static bool IsDecimal(string Valore)
        {
            decimal d;
            return Valore != null && decimal.TryParse(Valore.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d);
        }

        public static bool IsNumeric(string Valore)
        {
            return Valore != null && Valore.Trim().Length > 0 && Valore.Trim().All(char.IsDigit);
        }

        /// <summary>
        /// Composite format with the given number of decimals, e.g. 2 gives "{0:0.00}".
        /// </summary>
        public static string GetFormatoDecimali(int NumeroDecimali)
        {
            return "{0:0" + (NumeroDecimali > 0 ? "." + new string('0', NumeroDecimali) : "") + "}";
        }

        /// <summary>
        /// As GetFormatoDecimali, but trailing zero decimals are not shown: 2 gives "{0:0.##}".
        /// </summary>
        public static string GetFormatoDecimaliZero(int NumeroDecimali)
        {
            return "{0:0" + (NumeroDecimali > 0 ? "." + new string('#', NumeroDecimali) : "") + "}";
        }

        public static string GetFormatoDecimaliSeparatoreMigliaia(int NumeroDecimali)
        {
            return "{0:#,##0" + (NumeroDecimali > 0 ? "." + new string('0', NumeroDecimali) : "") + "}";
        }

        public static string GetFormatoDecimaliZeroSeparatoreMigliaia(int NumeroDecimali)
        {
            return "{0:#,##0" + (NumeroDecimali > 0 ? "." + new string('#', NumeroDecimali) : "") + "}";
        }

        /// <summary>
        /// Moves a read data file to its backup path, replacing an older backup.
        /// </summary>
        public static void MuoviFile(string Origine, string Destinazione)
        {
            if (!File.Exists(Origine)) return;
            if (File.Exists(Destinazione)) File.Delete(Destinazione);
            File.Move(Origine, Destinazione);
        }

        /// <summary>
        /// Full paths of the files in Dir matching Filtro, in name order.
        /// </summary>
        public static List<string> ElencoFile(string Dir, string Filtro)
        {
            return ElencoFile(Dir, Filtro, false);
        }

        public static List<string> ElencoFile(string Dir, string Filtro, bool Sottocartelle)
        {
            if (!Directory.Exists(Dir)) return new List<string>();
            return Directory.GetFiles(Dir, Filtro, new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive, RecurseSubdirectories = Sottocartelle }).OrderBy(f => f).ToList();
        }

        public static byte[] ByteFromString(string Valore)
        {
            return Encoding.UTF8.GetBytes(Valore ?? "");
        }

        public static string StringFromByte(byte[] Valore)
        {
            return Valore == null ? "" : Encoding.UTF8.GetString(Valore);
        }
    }
}
