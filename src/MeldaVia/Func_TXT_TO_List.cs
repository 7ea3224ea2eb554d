/*
 * Turns comma-separated text files into lists of model records, with one public static reader per
 * record type, and every reader follows the same steps. When File.Exists finds the file, a reader
 * clears the caller's list and reads the lines through Func_Generiche.FileToArray. It builds one
 * record per non-empty line by assigning the comma-separated fields, by position, to properties
 * through the Func_Generiche converters. It adds the record even when some fields failed, and
 * after the last line it passes the file and the backup path to Func_Generiche.MuoviFile.
 * Conversion failures do not stop the read; each becomes one CRLF-terminated line in the returned
 * string, so an empty result means no message was recorded.
 */
using System;
using System.Collections.Generic;

using System.IO;

using PELLEDEX.Models;

namespace MeldaVia
{
    public partial class Func_TXT_TO_List
    {
      
        /// <summary>
        /// Fills L with ARTICOLI_NON_VENDIBILI records, taking field 1 as CODICE_CLIENTE and field
        /// 2 as CODICE_ARTICOLO, and returns the collected error text. If the file does not exist,
        /// L is left exactly as the caller passed it, the file is not moved and the result is an
        /// empty string.
        /// </summary>
        public static string ArticoliNonVendibili(ref List<ARTICOLI_NON_VENDIBILI> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            // Counts only non-empty lines. If the file has blank lines, the Riga number in a
            // message can be lower than the physical line number: a blank first line makes the
            // third physical line Riga 2.
            short NumeroRiga = 0;
            // NomeFile only labels error messages and has no effect on which file is read or
            // moved.
            string NomeFile = "";
            // ------------------------------

            try
            {
                // If building FileInfo throws, for example on a null or malformed path, the catch
                // below puts the fixed label in its place and the method goes on to the existence
                // check.
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ARTICOLI NON VENDIBILI";
                }
            }
            catch
            {
                NomeFile = "FILE ARTICOLI NON VENDIBILI";

            }

            // Failures while converting a single field are caught per field inside the loops, so
            // one bad value does not drop the rest of the line. Anything thrown outside that inner
            // try lands in the two catches at the end.
            try
            {
                // A path that does not exist, or a null path, makes this false, so nothing below
                // runs and the returned string stays as built so far.
                if (File.Exists(FilePath))
                {
                    // The list is cleared only after the existence check, so a call with a missing
                    // file keeps the caller's previous records.
                    L.Clear();


                    // FileToArray runs once before the loop. If it throws, L is already empty and
                    // nothing is added.
                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only a string exactly equal to "" is skipped here. A line made of spaces
                        // is still parsed into a record and advances NumeroRiga.
                        if (Line != "")
                        {
                            // Incremented before the fields are read, so every message for this
                            // line carries the same row number.
                            NumeroRiga++;
                            string Campo = "";
                            // NumeroCampo restarts at 0 on every line, so the first completed
                            // field becomes 1 and matches case 1.
                            int NumeroCampo = 0;
                            // A fresh record is made for each line. Fields missing from a short
                            // line keep whatever the ARTICOLI_NON_VENDIBILI constructor gives
                            // them.
                            ARTICOLI_NON_VENDIBILI N = new ARTICOLI_NON_VENDIBILI();
                            // Split cuts at every comma, including commas that belong inside a
                            // value. Accumulating in Campo with ConcatenaSeVirgola is what lets
                            // several pieces count as one field.
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    // Campo collects pieces across iterations. It is emptied after
                                    // a field is assigned or fails, and kept while
                                    // ConcatenaSeVirgola reports that the field goes on.
                                    Campo += Split_Line;
                                    // A true result leaves Campo pending (the helper gets it by
                                    // ref and may change it) and moves to the next piece without
                                    // advancing NumeroCampo. If the line ends while a field is
                                    // still pending, that text is never assigned.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    // Advanced before the switch, so a message from a failing
                                    // conversion reports the 1-based position of the field that
                                    // failed.
                                    NumeroCampo++;
                                    // Positions with no case, such as a third column, are counted
                                    // and then ignored, so extra trailing columns are dropped.
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            // If ConvertiAStringa throws, the property keeps its
                                            // constructed value and the message names Campo 1.
                                            N.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            N.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    // This reset is skipped when a conversion throws, so the catch
                                    // below resets the field text instead.
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    // Without this reset, the text of the failed field would be
                                    // prefixed to the next piece and merge two columns into one
                                    // value.
                                    Campo = "";
                                    // For example, a failure on the second field of the fourth
                                    // non-empty line of X.txt appends "[X.txt |  Riga 4 | Campo 2
                                    // ] " followed by the exception message and CRLF.
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // The record is added even when some conversions failed, carrying the
                            // values assigned so far.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved only after every line was read, and only on this path or
                    // the NullReferenceException path. Any other exception leaves the file where
                    // it was.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                // A NullReferenceException from outside the per-field try, such as a null L at
                // Clear or a null line at Split, ends the read without any message. The file is
                // still handed to MuoviFile, and L keeps the records added before the failure. If
                // MuoviFile itself threw it at the end of the try, MuoviFile is called a second
                // time here.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // File-level messages carry only the file name, as in "[X.txt ] " plus the
                // message, because the row and field are not known at this level.
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            // The messages are joined with CRLF, one per failure, and the caller gets them in the
            // order they happened.
            return StringaErr;
        }
        /// <summary>
        /// Reads ARTICOLI_SCONTONATURA_BLOCCATI records with the same steps as
        /// ArticoliNonVendibili. Field 1 becomes CODICE_ARTICOLO, and fields 2 and 3 become
        /// PromoPubblicitario and ApplicaPrezzo0 as integers through ConvertiAIntegr.
        /// </summary>
        public static string ArticoliScontoNaturaBloccati(ref List<ARTICOLI_SCONTONATURA_BLOCCATI> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                // If FileInfo cannot be built from the path, the fixed label below is used in
                // messages instead of the file name.
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ARTICOLI SCONTO NATURA BLOCCATI";
                }
            }
            catch
            {
                NomeFile = "FILE ARTICOLI SCONTO NATURA BLOCCATI";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    // As in the other readers, the old contents are discarded only when the file
                    // exists.
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // This is an exact-empty check, so a line holding only spaces becomes a
                        // record whose article code is those spaces, as converted.
                        if (Line != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            ARTICOLI_SCONTONATURA_BLOCCATI N = new ARTICOLI_SCONTONATURA_BLOCCATI();
                            // Defaults are set before parsing. A line holding only the article
                            // code yields PromoPubblicitario 0 and ApplicaPrezzo0 1. A flag whose
                            // conversion throws also keeps its default, because the assignment
                            // never happens.
                            N.PromoPubblicitario = 0;
                            N.ApplicaPrezzo0 = 1;
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // A value that ConvertiAIntegr rejects goes to the
                                            // catch below, so the default from before the loop
                                            // stays and a Campo 2 message is logged.
                                            N.PromoPubblicitario = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 3:
                                            // Field 3 is the last one mapped. A fourth column on
                                            // the line is counted and ignored.
                                            N.ApplicaPrezzo0 = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    // NumeroCampo here is 2 or 3 for the integer fields, which
                                    // tells which of the two flags failed.
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // The record is added whether or not its flags converted.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved only once all lines have been turned into records.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                // A null L or a null line ends here without a message, with the file still moved.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Any other failure outside the field loop, such as one from FileToArray or from
                // MuoviFile, is recorded here, and the file is not moved by this path.
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }
        /// <summary>
        /// Reads ALIAS records: field 1 becomes CODICE_ALIAS and field 2 becomes CodiceArticolo,
        /// both through ConvertiAStringa. The control flow and error handling are those of
        /// ArticoliNonVendibili.
        /// </summary>
        public static string Alias(ref List<ALIAS> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ALIAS";
                }
            }
            catch
            {
                // The fixed label replaces the file name only when FileInfo construction throws.
                NomeFile = "FILE ALIAS";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    // L is emptied here, so a failure later in the read leaves it holding only the
                    // records added before that failure.
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Exact-empty check: whitespace-only lines are not skipped in this reader.
                        if (Line != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            ALIAS N = new ALIAS();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    // This check must come before NumeroCampo++ so that
                                    // continuation pieces do not push the following fields to
                                    // later positions.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            // Duplicate alias codes are not detected. Each line
                                            // becomes its own record, in file order.
                                            N.CODICE_ALIAS =  Func_Generiche.ConvertiAStringa(Campo); 
                                            break;
                                        case 2:
                                            N.CodiceArticolo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // The record is added even if one or both codes failed to convert.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved once every line has been processed.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                // A NullReferenceException here produces no message, but the file is still moved.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }
        /// <summary>
        /// Reads ALIQUOTE records with four fields by position: CODICE and Descrizione as text,
        /// then Aliquota and AliquotaRSM as decimals through ConvertiADecimal.
        /// </summary>
        public static string Aliquote(ref List<ALIQUOTE> L, string FilePath, string FilePathBackup)
        {

            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ALIQUOTE";
                }
            }
            catch
            {
                NomeFile = "FILE ALIQUOTE";

            }

            try
            {
                // A missing file returns an empty string, so the caller cannot tell it apart from
                // a clean read by the result alone.
                if (File.Exists(FilePath))
                {
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped.
                        if (Line != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            ALIQUOTE N = new ALIQUOTE();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            N.Descrizione = Func_Generiche.ConvertiAStringa(Campo); ;
                                            break;
                                        case 3:
                                            // If the decimal fails to convert, Aliquota keeps its
                                            // constructed value and the record is still added. The
                                            // message names Campo 3.
                                            N.Aliquota = Func_Generiche.ConvertiADecimal(Campo); ;
                                            break;
                                        case 4:
                                            // A line with only three fields leaves AliquotaRSM at
                                            // the record's constructed value.
                                            N.AliquotaRSM = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // Each record is added once its line is done, whatever the conversion
                            // results.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is handed to MuoviFile after the whole file has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // File-level failures are recorded with the file name only.
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }
        /// <summary>
        /// FUNZIONE PER CREARE LA LISTA DI ANAGRAFE.
        /// </summary>
        /// <param name="L">LISTA DA CREARE</param>
        /// <param name="FilePath">CARTELLA PATH FILE TXT</param>
        /// <param name="FilePathBackup">CARTELLA PATH BACKUP</param>
        /// <returns>TESTO DELLE ECCEZIONE</returns>
        public static string Anagrafe(ref List<ANAGRAFE> L, string FilePath, string FilePathBackup)
        {

            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            // Unlike ArticoliNonVendibili, this reader also skips whitespace-only lines (see the
            // Trim check below), so they never advance this count.
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                // FileInfo gives only the name part of the path, which is what appears in
                // messages.
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ANAGRAFE";
                }
            }
            catch
            {
                NomeFile = "FILE ANAGRAFE";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    // The previous contents of L are discarded here, before any line is read.
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Trim makes lines of only spaces or tabs count as empty, unlike the exact
                        // comparison in ArticoliNonVendibili. A null line would throw here,
                        // outside the per-field try, and end in the NullReferenceException catch.
                        if (Line.Trim() != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            ANAGRAFE N = new ANAGRAFE();
                            // MonteOmaggio and NumeroMassimoGSNonIncasso are set to -1 and no
                            // field position below assigns them, so every ANAGRAFE built by this
                            // method carries -1 in both.
                            N.MonteOmaggio = -1;
                            N.NumeroMassimoGSNonIncasso = -1;

                            // DataUltimaVisita is never read from the file, so it stays
                            // DateTime.MinValue. SplitPayment is replaced only by field 44, so a
                            // shorter line keeps false.
                            N.DataUltimaVisita = DateTime.MinValue;
                            N.SplitPayment = false;
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    // Positions 1 to 46 map to properties, and columns past 46 are
                                    // counted and dropped. A line with fewer columns leaves the
                                    // later properties as set above or as constructed.
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // Fields 2 and 3 both build Descrizione. Field 2 sets
                                            // it, and field 3 appends a space and its own text, so
                                            // "ABC" and "SRL" give "ABC SRL" as converted by
                                            // ConvertiAStringa.
                                            N.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // If field 2 failed, this appends to whatever
                                            // Descrizione held before, so the result starts with a
                                            // space when that value was null or empty.
                                            N.Descrizione = N.Descrizione + " " + Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 4:
                                            N.PartitaIVA = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 5:
                                            N.CodiceFiscale = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 6:
                                            N.Indirizzo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 7:
                                            N.Cap = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 8:
                                            N.Localita = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 9:
                                            N.Provincia = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 10:
                                            N.Zona = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 11:
                                            N.Pagamento = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 12:
                                            // Fields 12 to 14 go through ConvertiASconto, not the
                                            // ConvertiADecimal used for fields 41 to 43.
                                            N.Sconto1 = Func_Generiche.ConvertiASconto(Campo);
                                            break;
                                        case 13:
                                            N.Sconto2 = Func_Generiche.ConvertiASconto(Campo);
                                            break;
                                        case 14:
                                            N.Sconto3 = Func_Generiche.ConvertiASconto(Campo);
                                            break;
                                        case 15:
                                            N.CodiceEsenzione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 16:
                                            N.CodiceListino = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 17:
                                            N.Valuta = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 18:
                                            N.GruppoListino = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 19:
                                            N.StatoCF = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 20:
                                            N.CodiceAgente = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 21:
                                            N.Telefono = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 22:
                                            N.Email = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 23:
                                            N.Giro = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 24:
                                            // Sequenza has its own try: a bad value becomes 0, and
                                            // because the exception is handled here, no message is
                                            // added for field 24.
                                            try
                                            {
                                                N.Sequenza = Func_Generiche.ConvertiAIntegr(Campo);
                                            }
                                            catch(Exception)
                                            {
                                                N.Sequenza = 0;
                                            }
                                            break;
                                        case 25:
                                            N.DocumentoAbituale = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 26:
                                            N.TipoValorizzazioneDDT = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 27:
                                            N.GestioneCessionario = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 28:
                                            N.ModificaPrezziAbilitata = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 29:
                                            N.ModificaScontiAbilitata = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 30:
                                            N.StampaPezzi = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 31:
                                            N.PtReferenze = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 32:
                                            N.Pt1CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 33:
                                            N.Pt2CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 34:
                                            N.Pt3CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 35:
                                            N.Pt4CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 36:
                                            N.Pt5CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 37:
                                            N.Pt6CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 38:
                                            N.Pt7CL_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 39:
                                            // TipoOmaggio, field 39, is read as an integer. A
                                            // failure logs Campo 39 and leaves the property as
                                            // constructed.
                                            N.TipoOmaggio = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 40:
                                            N.CodiceAlias = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 41:
                                            N.SaldoPunti = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 42:
                                            N.PercentualeCommissioniPOS = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 43:
                                            N.ImportoFissoCommissioniPOS = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 44:
                                            // Convert.ToBoolean turns the integer into a bool,
                                            // with zero giving false and any other value true: 1
                                            // and 2 both give true. A failed conversion keeps the
                                            // false set before the loop.
                                            N.SplitPayment = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Campo));
                                            break;
                                        case 45:
                                            N.CodiceDestinatarioSDI = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 46:
                                            N.PecSDI = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    // The message still names the failing field, except for field
                                    // 24, whose errors are handled above.
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // After all fields, both permission flags fall back to "S" when
                            // missing or blank. The null test must come first, because Trim on
                            // null would throw outside the per-field try and abort the whole file
                            // through the NullReferenceException catch.
                            if (N.ModificaPrezziAbilitata == null)
                                N.ModificaPrezziAbilitata = "S";

                            // For example, a line with only 27 fields leaves
                            // ModificaPrezziAbilitata null, so it becomes "S". A value of "  "
                            // also becomes "S", while "N" is kept.
                            if (N.ModificaPrezziAbilitata.Trim().Length == 0)
                                N.ModificaPrezziAbilitata = "S";

                            // ModificaScontiAbilitata, field 29, gets the same null-then-blank
                            // defaulting.
                            if (N.ModificaScontiAbilitata == null)
                                N.ModificaScontiAbilitata = "S";

                            if (N.ModificaScontiAbilitata.Trim().Length == 0)
                                N.ModificaScontiAbilitata = "S";

                            // Because the defaulting runs before Add, no record added on this path
                            // has a null or blank permission flag.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved only after the last line.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                // Parsing stops early without a message, for example on a null line from
                // FileToArray, but the file is still moved.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }
        /// <summary>
        /// Reads ANAGRAFE_ARCHIVIO records: field 1 becomes CODICE, field 2 TABELLA, and fields 3
        /// to 22 go into campo1 to campo20. Whitespace-only lines are skipped, as in Anagrafe.
        /// </summary>
        public static string AnagrafeArchivio(ref List<ANAGRAFE_ARCHIVIO> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ANAGRAFE ARCHIVIO";
                }
            }
            catch
            {
                NomeFile = "FILE ANAGRAFE ARCHIVIO";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Trim-based check, so lines of only blanks produce no record and do not
                        // advance NumeroRiga.
                        if (Line.Trim() != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            ANAGRAFE_ARCHIVIO N = new ANAGRAFE_ARCHIVIO();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // CODICE and TABELLA use the one-argument
                                            // ConvertiAStringa, while every campoN below passes
                                            // false as a second argument.
                                            N.TABELLA = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // Each campoN gets a space plus the converted text
                                            // appended to its current value, so on a fresh record
                                            // a null or empty campoN with input X ends as " X",
                                            // keeping the leading space.
                                            N.campo1 = N.campo1 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 4:
                                            N.campo2 = N.campo2 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 5:
                                            N.campo3 = N.campo3 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 6:
                                            N.campo4 = N.campo4 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 7:
                                            N.campo5 = N.campo5 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 8:
                                            N.campo6 = N.campo6 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 9:
                                            N.campo7 = N.campo7 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 10:
                                            N.campo8 = N.campo8 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 11:
                                            N.campo9 = N.campo9 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 12:
                                            N.campo10 = N.campo10 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 13:
                                            N.campo11 = N.campo11 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 14:
                                            N.campo12 = N.campo12 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 15:
                                            N.campo13 = N.campo13 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 16:
                                            N.campo14 = N.campo14 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 17:
                                            N.campo15 = N.campo15 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 18:
                                            N.campo16 = N.campo16 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 19:
                                            N.campo17 = N.campo17 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 20:
                                            N.campo18 = N.campo18 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 21:
                                            N.campo19 = N.campo19 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            break;
                                        case 22:
                                            N.campo20 = N.campo20 + " " + Func_Generiche.ConvertiAStringa(Campo, false);
                                            // Field 22 is the last one mapped; anything after it
                                            // on the line is ignored.
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // A short line adds a record whose unread campoN keep their
                            // constructed values, without the leading space.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved once every record is in L.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }
        /// <summary>
        /// Reads ANAGRAFE_CAMPI_PERSONALIZZATI records of three text fields: CODICE_CLIENTE, CODICE
        /// and DESCRIZIONE. Several lines can share a client code, and each becomes its own record,
        /// because nothing here checks for duplicates.
        /// </summary>
        public static string AnagrafePersonalizzati(ref List<ANAGRAFE_CAMPI_PERSONALIZZATI> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ANAGRAFE PERSONALIZZATI";
                }
            }
            catch
            {
                NomeFile = "FILE ANAGRAFE PERSONALIZZATI";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Whitespace-only lines are skipped, as in Anagrafe.
                        if (Line.Trim() != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            ANAGRAFE_CAMPI_PERSONALIZZATI N = new ANAGRAFE_CAMPI_PERSONALIZZATI();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            N.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // If DESCRIZIONE contains commas, it holds together
                                            // only when ConcatenaSeVirgola keeps the pieces
                                            // pending. Otherwise the later pieces become positions
                                            // 4 and up and are ignored.
                                            N.DESCRIZIONE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // The record is added even if a field failed to convert.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved only after every line has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }

        /// <summary>
        /// STRINGA SBLOCCATI.
        /// </summary>
        /// <param name="L">LISTA DA  RIEMPIRE</param>
        /// <param name="FilePath">PATH FILE DA TRASFORMARE IN LIST</param>
        /// <param name="FilePathBackup">PATH DOVE MANDARE IL FILE</param>
        /// <returns>TESTO DELLE ECCEZIONE</returns>
        public static string ArticoliSbloccati(ref List<STDT_ArticoliSbloccati> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            // Fills L with STDT_ArticoliSbloccati records from lines holding a client code and an
            // article code. ArticoliNonVendibili maps the same two positions, but this reader also
            // skips whitespace-only lines.
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE ARTICOLI SBLOCCATI";
                }
            }
            catch
            {
                NomeFile = "FILE ARTICOLI SBLOCCATI";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Trim-based check, so a line of only spaces produces no record.
                        if (Line.Trim() != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            STDT_ArticoliSbloccati N = new STDT_ArticoliSbloccati();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            // Field 1 is the client code and field 2 the article
                                            // code. A line with one field leaves CODICE_ARTICOLO
                                            // as constructed.
                                            N.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            N.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // Each record is added after its line, in file order.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The move happens only once all lines are parsed.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                // A NullReferenceException outside the field loop ends the read silently, with the
                // file still moved.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }

        /// <summary>
        /// STRINGA RIASSEGNA SCONTI.
        /// </summary>
        /// <param name="L">LISTA DA  RIEMPIRE</param>
        /// <param name="FilePath">PATH FILE DA TRASFORMARE IN LIST</param>
        /// <param name="FilePathBackup">PATH DOVE MANDARE IL FILE</param>
        /// <returns>TESTO DELLE ECCEZIONE</returns>
        public static string RiassegnaSconti(ref List<STDT_RiassegnaSconti> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            // Reads STDT_RiassegnaSconti records: CLASSE and Tipo as text, FinoA and Sconto as
            // decimals. A line must be exactly empty to be skipped.
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE RIASSEGNA SCONTI";
                }
            }
            catch
            {
                NomeFile = "FILE RIASSEGNA SCONTI";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Whitespace-only lines are parsed, unlike in Anagrafe.
                        if (Line != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            STDT_RiassegnaSconti N = new STDT_RiassegnaSconti();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CLASSE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            N.Tipo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // FinoA and Sconto are converted independently. If
                                            // FinoA fails, Sconto from field 4 is still assigned,
                                            // and the record is added with FinoA as constructed.
                                            N.FinoA = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 4:
                                            N.Sconto = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // Records keep file order; nothing here sorts them by CLASSE or FinoA.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved only after the whole read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Failures outside the per-field try are recorded with the file name only.
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            return StringaErr;
        }

        /// <summary>
        /// STRINGA BLACK LIST.
        /// </summary>
        /// <param name="L">LISTA DA  RIEMPIRE</param>
        /// <param name="FilePath">PATH FILE DA TRASFORMARE IN LIST</param>
        /// <param name="FilePathBackup">PATH DOVE MANDARE IL FILE</param>
        /// <returns>TESTO DELLE ECCEZIONE</returns>
        public static string BlackList(ref List<STDT_BlackList> L, string FilePath, string FilePathBackup)
        {
            // ------------------------------
            // | STRINGA ERRORI
            string StringaErr = "";
            // Reads STDT_BlackList records that pair CODICE_ARTICOLO with
            // CodiceArticoloSostitutivo. A line with one field leaves the substitute as
            // constructed.
            short NumeroRiga = 0;
            string NomeFile = "";
            // ------------------------------

            try
            {
                FileInfo fil = new FileInfo(FilePath);
                if (fil != null)
                {
                    NomeFile = fil.Name;
                }
                else
                {
                    NomeFile = "FILE BLACKLIST";
                }
            }
            catch
            {
                NomeFile = "FILE BLACKLIST";

            }

            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();


                    foreach (string Line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped.
                        if (Line != "")
                        {
                            NumeroRiga++;
                            string Campo = "";
                            int NumeroCampo = 0;
                            STDT_BlackList N = new STDT_BlackList();
                            foreach (string Split_Line in Line.Split(','))
                            {
                                try
                                {
                                    Campo += Split_Line;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                    {
                                        continue;
                                    }

                                    NumeroCampo++;
                                    switch (NumeroCampo)
                                    {
                                        case 1:
                                            N.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // A third column, if present, is counted and ignored.
                                            N.CodiceArticoloSostitutivo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                }
                                catch (Exception ex)
                                {
                                    Campo = "";
                                    StringaErr += "[" + NomeFile + " |  Riga " + NumeroRiga.ToString() + " | Campo " + NumeroCampo.ToString() + " ] " + ex.Message + "\r\n";
                                }//Fine CATCH
                            }//Fine FOREACH CAMPI

                            // The pair is added even if one of the codes failed to convert.
                            L.Add(N);
                        }//Fine IF RIGA NON VUOTA 

                    }//Fine FOREACH RIGHE

                    // The file is moved after the last line.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }//Fine TRY

            catch (System.NullReferenceException)
            {
                // A NullReferenceException here adds no message, and the file is still moved.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                StringaErr += "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }//Fine CATCH
            // An empty string means no failure was recorded, or that the file did not exist.
            return StringaErr;
        }
    }
}
