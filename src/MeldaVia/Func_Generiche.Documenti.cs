using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace MeldaVia
{
    /// <summary>
    /// Saved documents, checks of Italian VAT numbers and tax codes, payment dates and the detail
    /// lists of a structure.
    /// </summary>
    public static partial class Func_Generiche
    {
        /// <summary>
        /// Reads the document saved in FilePath; "" on success, else the error and the file name,
        /// as Func_Serializer does.
        /// </summary>
        public static string GetDocumentoDeserialize(string FilePath, ref STDT_Doctes Documento)
        {
            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(STDT_Doctes));
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(FilePath)))
                    Documento = (STDT_Doctes)reader.Deserialize(stream);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message + "\n\r" + Path.GetFileName(FilePath) + "\n\r";
            }
        }

        /// <summary>
        /// Marks the document consolidated (or not) and writes it back to FilePath.
        /// </summary>
        public static string ConsolidaDocumento(string FilePath, STDT_Doctes Documento, bool Consolida)
        {
            Documento.Consolidato = Consolida ? 1 : 0;
            return Func_Serializer.StructToXML<STDT_Doctes>(ref Documento, FilePath);
        }

        /// <summary>
        /// Italian VAT number: 11 digits, the last a check digit (odd places summed, even places
        /// doubled with 9 taken off above 9).
        /// </summary>
        public static bool ControllaPartitaIva(string PartitaIva)
        {
            string p = (PartitaIva ?? "").Trim();
            if (p.Length != 11 || !p.All(char.IsDigit)) return false;
            int somma = 0;
            for (int i = 0; i < 10; i++)
            {
                int c = p[i] - '0';
                if (i % 2 == 1) { c *= 2; if (c > 9) c -= 9; }
                somma += c;
            }
            return (10 - somma % 10) % 10 == p[10] - '0';
        }

        /// <summary>
        /// Italian tax code: 16 characters whose last is the check letter, or, for companies, a
        /// VAT number.
        /// </summary>
        public static bool ControlloCodiceFiscale(string CodiceFiscale)
        {
            string cf = (CodiceFiscale ?? "").Trim().ToUpper();
            if (cf.Length == 11) return ControllaPartitaIva(cf);
            if (cf.Length != 16 || !cf.All(char.IsLetterOrDigit)) return false;
            int[] dispari = { 1, 0, 5, 7, 9, 13, 15, 17, 19, 21, 2, 4, 18, 20, 11, 3, 6, 8, 12, 14, 16, 10, 22, 25, 24, 23 };
            int somma = 0;
            for (int i = 0; i < 15; i++)
            {
                char ch = cf[i];
                int v = char.IsDigit(ch) ? ch - '0' : ch - 'A';
                somma += i % 2 == 0 ? dispari[v] : v;
            }
            return cf[15] == (char)('A' + somma % 26);
        }

        /// <summary>
        /// False when the payment date falls on an excluded day: NORETROATTIVA before today,
        /// SOLOFERIALI on Saturday or Sunday, NOFESTIVI on Sunday or an Italian public holiday,
        /// or a "ddmm" day of the list.
        /// </summary>
        public static bool ControllaDataValutaPagamentoValidaConfigurazione(List<string> GiorniEsclusi, DateTime Data)
        {
            foreach (string g in GiorniEsclusi.Select(s => s.Trim().ToUpper()).Where(s => s != ""))
            {
                if (g == "NORETROATTIVA" && Data.Date < DateTime.Now.Date) return false;
                if (g == "SOLOFERIALI" && (Data.DayOfWeek == DayOfWeek.Saturday || Data.DayOfWeek == DayOfWeek.Sunday)) return false;
                if (g == "NOFESTIVI" && (Data.DayOfWeek == DayOfWeek.Sunday || Festivo(Data))) return false;
                if (g == Data.ToString("ddMM")) return false;
            }
            return true;
        }

        static bool Festivo(DateTime Data)
        {
            string[] fissi = { "0101", "0601", "2504", "0105", "0206", "1508", "0111", "0812", "2512", "2612" };
            if (fissi.Contains(Data.ToString("ddMM"))) return true;
            // Easter Monday (Gregorian computus).
            int y = Data.Year, a = y % 19, b = y / 100, c = y % 100, d = b / 4, e = b % 4, f = (b + 8) / 25, g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30, i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
            int mese = (h + l - 7 * m + 114) / 31, giorno = (h + l - 7 * m + 114) % 31 + 1;
            return Data.Date == new DateTime(y, mese, giorno).AddDays(1);
        }

        /// <summary>
        /// The enabled fields of the detail list of Struttura, in Posizione order, as label and
        /// value; numbers take the decimals named by the field's Decimali (NumeroDecimali,
        /// NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti). Fields that T lacks are
        /// left out. With an empty Struttura every property is listed by name, as
        /// Func_GenericList does.
        /// </summary>
        public static IEnumerable<STDO_Lista4Struttura> FromStrutturaToList<T>(T Oggetto, List<STDT_ListeDettaglio> List_ListeDettaglio, string Struttura, int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti)
        {
            if (Struttura == null || Struttura.Trim() == "")
            {
                foreach (STDO_Lista4Struttura riga in new Func_GenericList<T>().FromStrutturaToList(Oggetto, List_ListeDettaglio, ""))
                    yield return riga;
                yield break;
            }
            string nome = Struttura.Trim();
            foreach (STDT_ListeDettaglio campo in List_ListeDettaglio.Where(l => l.Struttura.Trim() == nome && l.Abilitato).OrderBy(l => l.Posizione))
            {
                System.Reflection.PropertyInfo prop = typeof(T).GetProperty(campo.CodiceCampo.Trim());
                if (prop == null) continue;
                object valore = prop.GetValue(Oggetto, null);
                string testo;
                if (valore is decimal)
                {
                    int dec = NumeroDecimali;
                    switch ((campo.Decimali ?? "").Trim())
                    {
                        case "NumeroDecimaliQta": dec = NumeroDecimaliQta; break;
                        case "NumeroDecimaliPrezzi": dec = NumeroDecimaliPrezzi; break;
                        case "NumeroDecimaliSconti": dec = NumeroDecimaliSconti; break;
                    }
                    testo = string.Format(GetFormatoDecimaliSeparatoreMigliaia(dec), valore);
                }
                else if (valore is DateTime)
                    testo = ((DateTime)valore).ToString("dd/MM/yyyy");
                else
                    testo = valore == null ? "" : valore.ToString();
                yield return new STDO_Lista4Struttura { Descrizione = campo.DescrizioneCampo, Valore = testo };
            }
        }
    }
}
