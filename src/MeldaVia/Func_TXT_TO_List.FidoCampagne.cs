/*
 * Reads comma-separated text files line by line and either builds fresh lists of model objects
 * (measure-unit factors, delivery types, payment types, variants) or writes values into existing
 * customer registry entries and campaign canvas lists passed in by the caller. Every method
 * follows the same pipeline: derive a label for error messages, read the lines with
 * Func_Generiche.FileToArray, skip empty lines, and rebuild logical fields from the comma-split
 * pieces. Each field is mapped by its position and converted with the Func_Generiche converters.
 * When processing finishes, or when a NullReferenceException escapes, the file is moved to the
 * backup path with MuoviFile. Problems are not thrown to the caller but collected into a returned
 * string, one line per problem, and an empty string means no problem was recorded.
 * ScontoCampagnaToCanvas looks up canvas codes in the same article-client form that
 * CampagnaToCanvas builds, so it only changes canvases already in the list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using PELLEDEX.Models;
using static MeldaVia.Configurazioni;

namespace MeldaVia
{
    public partial class Func_TXT_TO_List
    {

        /// <summary>
        /// Fills L with one UMULTEXDO per non-empty line, taking document code, article code, unit
        /// of measure and factor from fields 1 to 4. The caller's list is reused, and it is cleared
        /// only when the file exists. When FilePath is missing, L is left unchanged, the file is
        /// not moved and an empty string comes back.
        /// </summary>
        public static String Umultexdo(ref List<UMULTEXDO> L, string FilePath, string FilePathBackup)
        {

            // Collects every field-level and file-level error as "[...] message" lines ending in
            // CRLF, and is returned as the method's only status.
            String error_string = "";
            // Counts only non-empty lines, so in the error messages the row numbers skip blank
            // lines. For example, the third non-empty line is reported as Riga 3 even if blank
            // lines come before it.
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                // Only the file name, not the full path, is used to label errors. The FileInfo
                // constructor throws on a null, empty or malformed path, and the catch below then
                // supplies a fixed label.
                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE UMULTEXDO";
                }

            }
            catch
            {
                // Fallback label used when FileInfo cannot be built from FilePath.
                error_file = "FILE UMULTEXDO";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    // Clearing happens only after the existence check, so a missing file never
                    // empties a list the caller already holds.
                    L.Clear();

                    foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                    {

                        // Empty lines produce no object and do not advance the row counter. A line
                        // made only of spaces is not empty and does produce an object.
                        if (Riga != "")
                        {
                            Nr_Riga = (short)(Nr_Riga + 1);
                            string total = "";
                            Int32 Nr_Campo = 0;

                            // A new object per row, so fields missing from a short line keep the
                            // model's default values.
                            UMULTEXDO Range = new UMULTEXDO();

                            foreach (string Campo in Riga.Split(','))
                            {

                                try
                                {
                                    // Split removes the commas, and pieces are added to total
                                    // until ConcatenaSeVirgola returns false. While it returns
                                    // true, the loop continues with the next piece without
                                    // counting a field, so one logical field can span several
                                    // comma-split pieces. The helper gets total by ref and may
                                    // change it before the next piece is added.
                                    total = total + Campo;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                    {
                                        continue;
                                    }
                                    // Counted only once a logical field is complete, so field
                                    // numbers follow the rebuilt fields and not the raw pieces.
                                    Nr_Campo++;

                                    // Fields past the fourth still advance Nr_Campo but match no
                                    // case, so extra columns are ignored.
                                    switch (Nr_Campo)
                                    {
                                        case 1:
                                            Range.CodiceDocumento = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 2:
                                            Range.CodiceArticolo = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 3:
                                            Range.UnitaMisura = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 4:
                                            Range.Fattore = Func_Generiche.ConvertiADecimal(total);
                                            break;
                                    }

                                    // Reset so the next logical field starts from an empty buffer.
                                    total = "";

                                }
                                catch (Exception ex)
                                {
                                    // Example message: "[u.txt |  Riga 3 | Campo 4 ] <exception
                                    // text>". Nr_Campo already includes the failing field when a
                                    // converter throws. If ConcatenaSeVirgola itself throws, the
                                    // number shown is that of the last completed field. The buffer
                                    // is cleared so that parsing continues with the next piece,
                                    // and that field's value is lost.
                                    error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                    total = "";
                                }

                            }

                            // The object is added even when some of its fields failed, carrying
                            // whatever values were set before and after the failure.
                            L.Add(Range);

                        }

                    }

                    // Reached only when the whole file was read without an escaping exception. The
                    // processed file then leaves the input location, so a later call finds nothing
                    // to read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException eu)
            {
                // A NullReferenceException from anywhere in the read still moves the file but adds
                // no line to the result, so only the field errors gathered before it are returned.
                // L keeps the rows added up to that point.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Any other escaping exception is reported with the file label only, and the file
                // stays where it is, so it can be read again on a later call.
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            // Empty when nothing failed or when the file did not exist, so an empty result does
            // not tell the caller whether a file was read.
            return error_string;
        }

        /// <summary>
        /// Same pipeline as Umultexdo, producing TIPI_CONSEGNA objects with a code in field 1 and a
        /// description in field 2. Any further columns are ignored.
        /// </summary>
        public static String TipiConsegna(ref List<TIPI_CONSEGNA> L, string FilePath, string FilePathBackup)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE TIPI_CONSEGNA";
                }

            }
            catch
            {
                error_file = "FILE TIPI_CONSEGNA";
            }
            try
            {
                // As in Umultexdo, a missing file leaves L untouched and returns an empty string.
                if (File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                    {

                        if (Riga != "")
                        {
                            Nr_Riga = (short)(Nr_Riga + 1);
                            string total = "";
                            Int32 Nr_Campo = 0;

                            TIPI_CONSEGNA Range = new TIPI_CONSEGNA();

                            foreach (string Campo in Riga.Split(','))
                            {

                                try
                                {
                                    total = total + Campo;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                    {
                                        continue;
                                    }
                                    Nr_Campo++;

                                    // Only two positions are mapped. For a line such as
                                    // "A,Descr,X", the third piece is counted as field 3 and then
                                    // dropped.
                                    switch (Nr_Campo)
                                    {
                                        case 1:
                                            Range.CODICE = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 2:
                                            Range.Descrizione = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        
                                    }

                                    total = "";

                                }
                                catch (Exception ex)
                                {
                                    error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                    total = "";
                                }

                            }

                            // Added even if the line held only a code, in which case Descrizione
                            // keeps its default value.
                            L.Add(Range);

                        }

                    }

                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException eu)
            {
                // Moves the file without recording any message, as in the other methods.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Same pipeline producing STDT_TipiPagamento: code, description, sort order and two flags
        /// taken from integer columns.
        /// </summary>
        public static String TipiPagamento(ref List<STDT_TipiPagamento> L, string FilePath, string FilePathBackup)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE TIPIPAGAMENTO";
                }

            }
            catch
            {
                error_file = "FILE TIPIPAGAMENTO";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                    {

                        if (Riga != "")
                        {
                            Nr_Riga = (short)(Nr_Riga + 1);
                            string total = "";
                            Int32 Nr_Campo = 0;

                            STDT_TipiPagamento Range = new STDT_TipiPagamento();

                            foreach (string Campo in Riga.Split(','))
                            {

                                try
                                {
                                    total = total + Campo;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                    {
                                        continue;
                                    }
                                    Nr_Campo++;

                                    switch (Nr_Campo)
                                    {
                                        case 1:
                                            Range.TipoPagamento = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 2:
                                            Range.Descrizione = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 3:
                                            // Field 3 goes through the integer converter and sets
                                            // the sort position.
                                            Range.Ordinamento = Func_Generiche.ConvertiAIntegr(total);
                                            break;
                                        case 4:
                                            // Convert.ToBoolean on an Int32 gives true for any
                                            // nonzero value, so "1" or "2" set the flag and "0"
                                            // clears it, assuming the integer converter parses
                                            // them that way. A value the converter rejects is
                                            // reported through the catch and leaves the flag at
                                            // its default.
                                            Range.RiferimentiObbligatori = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(total));
                                            break;
                                        case 5:
                                            // Same integer-to-boolean rule as field 4.
                                            Range.PagamentoCommissioni = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(total));
                                            break;
                                    }

                                    total = "";

                                }
                                catch (Exception ex)
                                {
                                    error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                    total = "";
                                }

                            }

                            L.Add(Range);

                        }

                    }

                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException eu)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Same pipeline producing VARIANTI objects, with a code in field 1 and a description in
        /// field 2.
        /// </summary>
        public static String Varianti(ref List<VARIANTI> L, string FilePath, string FilePathBackup)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE VARIANTI";
                }

            }
            catch
            {
                error_file = "FILE VARIANTI";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                    {

                        if (Riga != "")
                        {
                            Nr_Riga = (short)(Nr_Riga + 1);
                            string total = "";
                            Int32 Nr_Campo = 0;

                            VARIANTI Range = new VARIANTI();

                            foreach (string Campo in Riga.Split(','))
                            {

                                try
                                {
                                    total = total + Campo;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                    {
                                        continue;
                                    }
                                    Nr_Campo++;

                                    switch (Nr_Campo)
                                    {
                                        case 1:
                                            Range.CODICE = Func_Generiche.ConvertiAStringa(total);
                                            break;
                                        case 2:
                                            Range.Descrizione = Func_Generiche.ConvertiAStringa(total);
                                            break;

                                    }

                                    total = "";

                                }
                                catch (Exception ex)
                                {
                                    error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                    total = "";
                                }

                            }

                            L.Add(Range);

                        }

                    }

                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException eu)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Creates no objects. Each line carries a customer code and credit limits, and these
        /// values are written onto every ANAGRAFE in L whose CODICE starts with that code. Entries
        /// that match no line keep their values. When several lines match the same entry, the later
        /// line wins. EstrattoContoPerDestinazione decides whether 8-character codes are shortened
        /// before matching.
        /// </summary>
        public static String FidoToAnagrafe(ref List<ANAGRAFE> L, string FilePath, string FilePathBackup, bool EstrattoContoPerDestinazione)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE FIDOTOANAGRAFE";
                }

            }
            catch
            {
                error_file = "FILE FIDOTOANAGRAFE";
            }
            try
            {


                // There is no existence check here, so a missing file is handled by whatever
                // FileToArray does. If that throws, the general catch reports it.
                foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                {
                    if (Riga != "")
                    {
                        Nr_Riga = (short)(Nr_Riga + 1);
                        string total = "";
                        Int32 Nr_Campo = 0;

                        // Per-line defaults are used when a line is short. gg_NonSollecitare
                        // starts at -1 while the other values start at 0, so a line with only five
                        // fields writes -1 into NumeroMassimoGSNonIncasso.
                        string codclicf = "";
                        decimal fido = 0;
                        Int32 maxnumpartiteap = 0;
                        Int32 maxgiornirientro = 0;
                        Int32 nocntrfidobonific = 0;
                        Int32 gg_NonSollecitare = -1;

                        foreach (string Campo in Riga.Split(','))
                        {

                            try
                            {
                                total = total + Campo;
                                if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                {
                                    continue;
                                }
                                Nr_Campo++;

                                switch (Nr_Campo)
                                {
                                    case 1:
                                        codclicf = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 2:
                                        fido = Func_Generiche.ConvertiADecimal(total);
                                        break;
                                    case 3:
                                        maxnumpartiteap = Func_Generiche.ConvertiAIntegr(total);
                                        break;
                                    case 4:
                                        maxgiornirientro = Func_Generiche.ConvertiAIntegr(total);
                                        break;
                                    case 5:
                                        nocntrfidobonific = Func_Generiche.ConvertiAIntegr(total);
                                        break;
                                    case 6:
                                        gg_NonSollecitare = Func_Generiche.ConvertiAIntegr(total);
                                        break;
                                }

                                total = "";

                            }
                            catch (Exception ex)
                            {
                                error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                total = "";
                            }

                        }

                        // With EstrattoContoPerDestinazione false, an 8-character code is cut to
                        // its first 6 characters. For example, "12345601" becomes "123456", which
                        // then matches "12345601", "12345602" and any other code starting with
                        // "123456". With the flag true, the full code is used. Codes of any other
                        // length are used as read.
                        if (!EstrattoContoPerDestinazione && codclicf.Length == 8)
                        {
                            codclicf = codclicf.Substring(0, 6);
                        }

                        // StartsWith with an empty string is true for every CODICE. So a line
                        // whose first field is empty, or failed to convert, applies its values to
                        // every entry in L.
                        foreach (ANAGRAFE ana in L.FindAll(a => a.CODICE.StartsWith(codclicf)))
                        {
                            ana.ImportoFidoMassimo = fido;
                            ana.NumeroMassimoPartiteAperte = maxnumpartiteap;
                            ana.NumeroMassimoGiorniScoperto = maxgiornirientro;
                            // The file order (field 5, then field 6) differs from the assignment
                            // order here. Field 6 goes to NumeroMassimoGSNonIncasso and field 5
                            // goes to NonControllaFidoSeIncasso.
                            ana.NumeroMassimoGSNonIncasso = gg_NonSollecitare;
                            ana.NonControllaFidoSeIncasso = nocntrfidobonific;
                        }

                    }

                }

                // Checked again before moving because the read above does not guarantee the file
                // exists.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException eu)
            {
                // Same conditional move as in the normal path. No message is added, and entries
                // already updated in L stay updated.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                // Reported with the file label only. Updates already applied to L are not rolled
                // back.
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Writes the days of payment delay from field 2 onto the matching ANAGRAFE entries. It
        /// follows the same prefix matching as FidoToAnagrafe but has no option to keep 8-character
        /// codes whole.
        /// </summary>
        public static String GGRitPagToAnagrafe(ref List<ANAGRAFE> L, string FilePath, string FilePathBackup)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE GGRITPAGTOANAGRAFE";
                }

            }
            catch
            {
                error_file = "FILE GGRITPAGTOANAGRAFE";
            }
            try
            {

                foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                {
                    if (Riga != "")
                    {
                        Nr_Riga = (short)(Nr_Riga + 1);
                        string total = "";
                        Int32 Nr_Campo = 0;

                        string codclicf = "";
                        Int32 gg_ritpag = 0;

                        foreach (string Campo in Riga.Split(','))
                        {

                            try
                            {
                                total = total + Campo;
                                if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                {
                                    continue;
                                }
                                Nr_Campo++;

                                switch (Nr_Campo)
                                {
                                    case 1:
                                        codclicf = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 2:
                                        gg_ritpag = Func_Generiche.ConvertiAIntegr(total);
                                        break;
                                    
                                }

                                total = "";

                            }
                            catch (Exception ex)
                            {
                                error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                total = "";
                            }

                        }

                        // Always shortened here. For example, "AB123401" matches every code
                        // beginning with "AB1234".
                        if (codclicf.Length == 8)
                        {
                            codclicf = codclicf.Substring(0, 6);
                        }

                        // As in FidoToAnagrafe, an empty customer code matches every entry.
                        foreach (ANAGRAFE ana in L.FindAll(a => a.CODICE.StartsWith(codclicf)))
                        {
                            // Only this property is changed. A line with a code and no second
                            // field writes 0.
                            ana.GGRitardoPagamenti = gg_ritpag;
                        }

                    }

                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException eu)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Writes a minimum margin onto the matching ANAGRAFE entries, using the same code
        /// shortening and prefix matching as GGRitPagToAnagrafe.
        /// </summary>
        public static String ObiettivoToAnagrafe(ref List<ANAGRAFE> L, string FilePath, string FilePathBackup)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE OBIETTIVOTOANAGRAFE";
                }

            }
            catch
            {
                error_file = "FILE OBIETTIVOTOANAGRAFE";
            }
            try
            {


                foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                {
                    if (Riga != "")
                    {
                        Nr_Riga = (short)(Nr_Riga + 1);
                        string total = "";
                        Int32 Nr_Campo = 0;

                        string codclicf = "";
                        decimal marginalita_minima = 0;
                      

                        foreach (string Campo in Riga.Split(','))
                        {

                            try
                            {
                                total = total + Campo;
                                if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                {
                                    continue;
                                }
                                Nr_Campo++;

                                // Only fields 1 and 5 are used. Fields 2 to 4 are still counted,
                                // so they must be present for the margin to land in position 5.
                                // With fewer than five fields, the margin written is 0.
                                switch (Nr_Campo)
                                {
                                    case 1:
                                        codclicf = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 5:
                                        marginalita_minima = Func_Generiche.ConvertiADecimal(total);
                                        break;

                                }

                                total = "";

                            }
                            catch (Exception ex)
                            {
                                error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                total = "";
                            }

                        }

                        // Unconditional 6-character shortening of 8-character codes, as in
                        // GGRitPagToAnagrafe.
                        if (codclicf.Length == 8)
                        {
                            codclicf = codclicf.Substring(0, 6);
                        }

                        foreach (ANAGRAFE ana in L.FindAll(a => a.CODICE.StartsWith(codclicf)))
                        {
                            ana.MarginalitaMinima = marginalita_minima;
                        }

                    }

                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException eu)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Turns each campaign line (customer, main article, two quantities, gift article, gift
        /// quantity, reason code, two variants) into a canvas header, one group and two elements.
        /// Prices come from the pricing routine STDT_Docrig.GetPrezzoSconto, using the price-list
        /// and discount lists passed in. The customer's canvas group is also marked. The three
        /// canvas lists are rebuilt from nothing on each call, while ListAnagrafe is changed in
        /// place.
        /// </summary>
        public static String CampagnaToCanvas(ref List<STDT_Canvas> ListCanvas, ref List<STDT_CanvasGruppo> ListCanvasGruppo, ref List<STDT_CanvasElemento> ListCanvasElemento, ref List<ANAGRAFE> ListAnagrafe, List<STDT_Listini> List_Listini, List<STDT_ListConf> List_ListConf, List<STDT_ListEvol> List_ListEvol, List<STDT_Sconti> List_Sconti, string FilePath, string FilePathBackup, VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati)
        {

          
            // A single manager instance serves every article lookup for the whole file.
            RENRIRIA.BL.Managers.MagartManager Man_Magart = new RENRIRIA.BL.Managers.MagartManager();
            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE CAMPAGNATOCANVAS";
                }

            }
            catch
            {
                error_file = "FILE CAMPAGNATOCANVAS";
            }
            try
            {
                // Cleared before the file is read, so the canvas lists end up empty even when the
                // file yields no usable line, or when the read fails before the first line.
                ListCanvas.Clear();
                ListCanvasGruppo.Clear();
                ListCanvasElemento.Clear();

                foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                {
                    if (Riga != "")
                    {
                        Nr_Riga = (short)(Nr_Riga + 1);
                        string total = "";
                        Int32 Nr_Campo = 0;

                        string CodiceCliente = "";
                        string CodiceArticolo = "";
                        decimal Quanitita2 = 0;
                        decimal Quanitita1 = 0;
                        string RigaCanvas = "";
                        decimal Quantita = 0;
                        string Causale = "";
                        string Variante1 = "";
                        string Variante2 = "";
                 
                     
                        // Nine positional fields. For this method, a missing trailing field keeps
                        // its default of empty string or 0.
                        foreach (string Campo in Riga.Split(','))
                        {

                            try
                            {
                                total = total + Campo;
                                if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                {
                                    continue;
                                }
                                Nr_Campo++;

                                switch (Nr_Campo)
                                {
                                    case 1:
                                        CodiceCliente = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 2:
                                        CodiceArticolo = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 3:
                                        Quanitita2 = Func_Generiche.ConvertiADecimal(total);
                                        break;
                                    case 4:
                                        Quanitita1 = Func_Generiche.ConvertiADecimal(total);
                                        break;
                                    case 5:
                                        RigaCanvas = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 6:
                                        Quantita = Func_Generiche.ConvertiADecimal(total);
                                        break;
                                    case 7:
                                        Causale = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 8:
                                        Variante1 = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 9:
                                        Variante2 = Func_Generiche.ConvertiAStringa(total);
                                        break;

                                }

                                total = "";

                            }
                            catch (Exception ex)
                            {
                                error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                total = "";
                            }

                        }

                        STDT_Canvas Canvas = new STDT_Canvas();
                        // The key has the form article-customer. For example, article "ART1" and
                        // customer "C001" give "ART1-C001". ScontoCampagnaToCanvas rebuilds the
                        // same form from its own fields to find this canvas.
                        string CODICE_CANVAS = CodiceArticolo + "-" + CodiceCliente;
                        // Looked up before any pricing. A second line with the same article and
                        // customer finds the earlier header, so no new header is created, but that
                        // line still adds another group and two more elements under the same key.
                        Canvas = ListCanvas.Find(a => a.CODICE == CODICE_CANVAS);
                        decimal Prezzo = 0;
                        decimal Sconto =0;
                        string P_Sconto = "";
                        bool trovato_il_listino = false;
                        bool scontostrutturato = false;
                        bool scontado = false;
                        bool SuccessPrezzoSconto = false;
                        decimal Prezzo1 = 0;
                        decimal Prezzo2 = 0;
                        decimal Sconto1 = 0;
                        decimal Sconto2 = 0;
                        // Lines whose main article or customer cannot be found are reported and
                        // skipped before anything is added, so they leave no partial canvas.
                        MAGART ART = Man_Magart.GetMagart(CodiceArticolo);
                        if (ART == null)
                        {
                            error_string = error_string + "[" + error_file + " ] " + "CAMPAGNA " + "Riga " + Nr_Riga.ToString() + " non è stato trovato l'articolo " + CodiceArticolo + " in anagrafica.Canvas non generato." + "\r\n";
                            continue;
                        }

                        // Exact code match here, unlike the prefix matching used by the ANAGRAFE
                        // update methods.
                        ANAGRAFE CLIENTE = ListAnagrafe.Find(a => a.CODICE == CodiceCliente);
                        if (CLIENTE == null)
                        {
                            error_string = error_string + "[" + error_file + " ] " + "CAMPAGNA " + "Riga " + Nr_Riga.ToString() + " non è stato trovato il cliente " + CodiceCliente + " in anagrafica.Canvas non generato." + "\r\n";
                            continue;
                        }

                        PELLEDEX.Models.LISTINI_BASE_A_VALIDITA listino_personalizzato = null;
                       
                        
                        // Prices the main article for this customer at the current moment. Results
                        // come back only through the ref arguments (price, discount string,
                        // discount value, success and price-list flags). The literal 2, 2, MAI,
                        // false, false, 0 arguments are passed to the routine as they stand.
                        STDT_Docrig.GetPrezzoSconto(
                                "",
                                ART,
                                CLIENTE,
                                List_Listini,
                                List_ListConf,
                                List_ListEvol,
                                List_Sconti,
                                ref Prezzo,
                                ref P_Sconto,
                                ref Sconto,
                                ref SuccessPrezzoSconto,
                                2,
                                2,
                                SommaScontiClientiArticoli.MAI,
                                false, false, 0,
                                 ref trovato_il_listino,
                                ref scontostrutturato,
                                ref scontado,
                                DateTime.Now,
                                VerificaValiditaListiniPersonalizzati,
                                ref listino_personalizzato);


                        // The element discount is computed from the P_Sconto string with
                        // CalcolaSconti, not taken from the Sconto ref value.
                        decimal Sconto1_1 = Func_Generiche.CalcolaSconti(P_Sconto, true);
                        Prezzo1 = Prezzo;
                        Sconto1 = Sconto1_1;
                        // By default, the gift row takes the main article's price and discount.
                        // This stays in effect when both rows name the same article.
                        Sconto2 = Sconto1;
                        Prezzo2 = Prezzo1;
                       
                        // Compared after trimming, so "ART1 " and "ART1" count as the same article
                        // and the second pricing call is not made.
                        if (CodiceArticolo.Trim() != RigaCanvas.Trim())
                        {
                            // As for ART above, a gift article missing from the registry is
                            // reported and the row is skipped.
                            MAGART AL = Man_Magart.GetMagart(RigaCanvas);
                            if (AL == null)
                            {
                                error_string = error_string + "[" + error_file + " ] " + "CAMPAGNA " + "Riga " + Nr_Riga.ToString() + " non è stato trovato l'articolo " + RigaCanvas + " in anagrafica.Canvas non generato." + "\r\n";
                                continue;
                            }

                            // The ref outputs are reset so that the second pricing call does not
                            // start from the main article's results.
                            P_Sconto = "";
                            Prezzo = 0;
                            Sconto = 0;
                            SuccessPrezzoSconto = false;
                            trovato_il_listino = false;
                            scontostrutturato = false;
                            scontado = false;


                            // The same call as above, made for the gift article AL. Its price and
                            // discount replace the defaults copied from the main article.
                            STDT_Docrig.GetPrezzoSconto(
                                "",
                                AL,
                                CLIENTE,
                                List_Listini,
                                List_ListConf,
                                List_ListEvol,
                                List_Sconti,
                                ref Prezzo,
                                ref P_Sconto,
                                ref Sconto,
                                ref SuccessPrezzoSconto,
                                2,
                                2,
                                SommaScontiClientiArticoli.MAI, false, false, 0,
                                ref trovato_il_listino,
                                ref scontostrutturato,
                                ref scontado,
                                DateTime.Now,
                                VerificaValiditaListiniPersonalizzati,
                                ref listino_personalizzato);

                          
                            Sconto2 = Func_Generiche.CalcolaSconti(P_Sconto, true);
                            Prezzo2 = Prezzo;
                        }
                        // A header is built only the first time an article-customer key appears.
                        // Its price and discount are zero and its dates cover a 100-day window
                        // from now, and ScontoCampagnaToCanvas may later replace those dates.
                        if (Canvas == null)
                        {
                            STDT_Canvas CA = new STDT_Canvas();

                            CA.CODICE = CODICE_CANVAS;
                            CA.GruppoClienteCanvas = CodiceCliente;
                            decimal Q1_Q2 = 0;
                            // The quantity rule is: equal quantities give that value, otherwise a
                            // positive Quanitita1 wins, otherwise the result is 1. For example,
                            // Q1=6 and Q2=6 give 6, Q1=6 and Q2=3 give 6, and Q1=0 and Q2=5 give
                            // 1. Q1=0 and Q2=0 are equal, so the result is 0, not 1.
                            if (Quanitita2 == Quanitita1 )
                            {
                                Q1_Q2 = Quanitita2;
                            }
                            else if (Quanitita1 > 0)
                            {
                                Q1_Q2 = Quanitita1;
                            }
                            else
                            {
                                Q1_Q2 = 1;
                            }

                            // Built as "Campagna (" + main quantity + "+" + gift quantity + ")" +
                            // article code + " - " + article description. Both numbers use the
                            // format string returned by GetFormatoDecimali(0).
                            CA.Descrizione = "Campagna (" + string.Format(Func_Generiche.GetFormatoDecimali(0), Q1_Q2) + "+" + string.Format(Func_Generiche.GetFormatoDecimali(0), Quantita) + ")" + CodiceArticolo + " - " + ART.Descrizione;

                            CA.Prezzo = 0;
                            CA.Sconto = 0;

                            // The dates use the local clock at import time, so two imports give
                            // different windows.
                            CA.DataInizio = DateTime.Now;
                            CA.DataFine = DateTime.Now.AddDays(100);

                            ListCanvas.Add(CA);

                        }

                        // One group per processed line, each declaring two elements. That count
                        // matches CE1 and CE2 added below.
                        STDT_CanvasGruppo CG = new STDT_CanvasGruppo();

                        CG.CodiceCanvas = CODICE_CANVAS;
                        CG.Gruppo = "CAMPAGNA";
                        CG.NumeroElementi = 2;

                        ListCanvasGruppo.Add(CG);

                        STDT_CanvasElemento CE1 = new STDT_CanvasElemento();
                        CE1.CodiceCanvas = CODICE_CANVAS;
                        CE1.RigaCanvas = "1";
                        CE1.Gruppo = "CAMPAGNA";
                        CE1.CodiceArticolo = CodiceArticolo;
                        // The main row always gets reason "V". The gift row's reason comes from
                        // the file.
                        CE1.Causale = "V";
                        CE1.PrezzoUnitario = Prezzo1;
                        CE1.Sconto = Sconto1;
                        // The same quantity rule as the header description, so the element
                        // quantity and the number shown in the description agree.
                        if (Quanitita2 == Quanitita1)
                        {
                            CE1.Quantita = Quanitita2;
                        }
                        else if (Quanitita1 > 0)
                        {
                            CE1.Quantita = Quanitita1;
                        }
                        else
                        {
                            CE1.Quantita = 1;
                        }
                        CE1.Fisso = 1;
                        CE1.Univoco = 1;
                        CE1.Variante1 = Variante1;
                        CE1.Variante2 = Variante2;

                        ListCanvasElemento.Add(CE1);


                        STDT_CanvasElemento CE2 = new STDT_CanvasElemento();
                        CE2.CodiceCanvas = CODICE_CANVAS;
                        CE2.RigaCanvas = "2";
                        CE2.Gruppo = "CAMPAGNA";
                        CE2.CodiceArticolo = RigaCanvas;
                        // Exact, case-sensitive comparison, so only "OO" is rewritten to "Oo". Any
                        // other value, including "oo", is stored as read.
                        if(Causale == "OO")
                        {
                            Causale = "Oo";
                        }
                        CE2.Causale = Causale;
                        CE2.PrezzoUnitario = Prezzo2;
                        CE2.Sconto = Sconto2;
                        // The gift quantity is taken straight from field 6, with no fallback to 1.
                        CE2.Quantita = Quantita;
                        CE2.Fisso = 1;
                        CE2.Univoco = 1;
                        CE2.Variante1 = Variante1;
                        CE2.Variante2 = Variante2;

                        ListCanvasElemento.Add(CE2);
                        ANAGRAFE ana = new ANAGRAFE();
                        // The same customer already found as CLIENTE. Its GruppoClienteCanvas is
                        // set to its own code, matching the GruppoClienteCanvas stored on the
                        // header.
                        ana = ListAnagrafe.Find(a => a.CODICE == CodiceCliente);
                        if (ana != null)
                        {
                            ana.GruppoClienteCanvas = CodiceCliente;
                        }

                    }

                }

                // The lists and the customer flags stay as built even if the move fails. A failed
                // move is reported by the general catch.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException eu)
            {
                // The file is moved without any message. The lists keep the canvases built before
                // the exception, including any line that was only partly added.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                // Reported with the file label only. The file is not moved, and the partly built
                // lists are still returned through the ref parameters.
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }

        /// <summary>
        /// Adds free-goods totals and validity dates to canvases that CampagnaToCanvas has already
        /// put in ListCanvas. Lines whose canvas is not in the list change nothing and add no
        /// message.
        /// </summary>
        public static String ScontoCampagnaToCanvas(ref List<STDT_Canvas> ListCanvas, string FilePath, string FilePathBackup)
        {

            String error_string = "";
            Int16 Nr_Riga = 0;
            String error_file = "";
            try
            {

                FileInfo Fi = new FileInfo(FilePath);
                if (Fi != null)
                {
                    error_file = Fi.Name;
                }
                else
                {
                    error_file = "FILE SCONTOCAMPAGNATOCANVAS";
                }

            }
            catch
            {
                error_file = "FILE SCONTOCAMPAGNATOCANVAS";
            }
            try
            {
               
                // Like the ANAGRAFE methods, this reads without checking first that the file
                // exists.
                foreach (string Riga in Func_Generiche.FileToArray(FilePath))
                {
                    if (Riga != "")
                    {
                        Nr_Riga = (short)(Nr_Riga + 1);
                        string total = "";
                        Int32 Nr_Campo = 0;

                        string CodiceCliente = "";
                        string Canvas = "";
                        // A line without date fields leaves these at DateTime.MinValue, and that
                        // value is then written onto the canvas, replacing the 100-day window.
                        DateTime DataInizio = DateTime.MinValue;
                        DateTime DataFine = DateTime.MinValue;
                        decimal MonteOmaggi = 0;


                        foreach (string Campo in Riga.Split(','))
                        {

                            try
                            {
                                total = total + Campo;
                                if (Func_Generiche.ConcatenaSeVirgola(ref total))
                                {
                                    continue;
                                }
                                Nr_Campo++;

                                switch (Nr_Campo)
                                {
                                    case 1:
                                        CodiceCliente = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 2:
                                        // Dates go through ConvertiAData. A value it rejects is
                                        // reported by the catch and leaves the MinValue default.
                                        DataInizio = Func_Generiche.ConvertiAData(total);
                                        break;
                                    case 3:
                                        DataFine = Func_Generiche.ConvertiAData(total);
                                        break;
                                    case 4:
                                        Canvas = Func_Generiche.ConvertiAStringa(total);
                                        break;
                                    case 5:
                                        MonteOmaggi = Func_Generiche.ConvertiADecimal(total);
                                        break;
                                    
                                }

                                total = "";

                            }
                            catch (Exception ex)
                            {
                                error_string = error_string + "[" + error_file + " |  Riga " + Nr_Riga.ToString() + " | Campo " + Nr_Campo.ToString() + " ] " + ex.Message + "\r\n";
                                total = "";
                            }

                        }

                        // Field 4 fills the article slot of the article-customer key. For example,
                        // canvas "ART1" and customer "C001" look up "ART1-C001", the key
                        // CampagnaToCanvas gives to article ART1 for customer C001.
                        string CODICE_CANVAS = Canvas + "-" + CodiceCliente;
                        // FindIndex returns the first match and -1 when there is none. Only the
                        // first canvas with this key is updated.
                        int index = ListCanvas.FindIndex(a => a.CODICE == CODICE_CANVAS);
                        if( index >= 0)
                        {
                            STDT_Canvas CA = ListCanvas[index];
                            CA.MonteOmaggi = MonteOmaggi;
                            // Set even when MonteOmaggi is 0 or its field failed to convert.
                            CA.FlagMonteOmaggi = true;
                            CA.DataInizio = DataInizio;
                            CA.DataFine = DataFine;
                            // Writing the item back keeps the list correct whether STDT_Canvas is
                            // a class or a struct. With a struct, the changes to the local copy
                            // would otherwise be lost.
                            ListCanvas[index] = CA;
                        }
                       

                    }

                }

                // A missing file is simply not moved. The canvases updated so far keep their new
                // values.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException eu)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                error_string = error_string + "[" + error_file + " ] " + ex.Message + "\r\n";
            }
            return error_string;
        }



    }
}
