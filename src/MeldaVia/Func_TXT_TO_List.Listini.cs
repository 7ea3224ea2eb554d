/*
 * Reads comma-separated text files into lists of model records, with one public static method per
 * record type, and each method follows the same steps. It labels messages with the file name, or
 * with a fixed fallback when the path cannot be parsed. When the file exists it clears the
 * caller's list and reads the lines through Func_Generiche.FileToArray. Each non-empty line is
 * split on commas, and the pieces are rejoined until Func_Generiche.ConcatenaSeVirgola reports
 * that a field is complete. A 1-based field index then picks the property and converter in a
 * switch, and the record is added. After the last line the file is moved to the backup path, and
 * the caught errors come back as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace MeldaVia
{
    public partial class Func_TXT_TO_List
    {

        /// <summary>
        /// Loads DocArt rows from FilePath into L: the first field goes to CodiceArticolo and the
        /// second to CodiceDocumento. The return value is the accumulated error text. It is empty
        /// when nothing failed and also when the file does not exist.
        /// </summary>
        public static string DocArt(ref List<STDT_DocArt> L, string FilePath, string FilePathBackup)
        {
            // Msg collects one line per caught exception, and each line ends with "\r\n", so the
            // caller can log or show the string as it is.
            string Msg = "";
            // Contatore counts only non-empty lines, so the "Riga" number in messages is an
            // ordinal among non-empty lines, not the physical line: for lines "A", "", "B" the
            // line "B" is reported as Riga 2.
            Int16 Contatore = 0;
            // NomeFile is used only inside error messages, so every message can be traced to its
            // input file.
            string NomeFile = "";

            try
            {
                // The FileInfo constructor throws for a null, empty or malformed path. The catch
                // below then sets the fallback label, and later messages stay readable even though
                // File.Exists will return false for such a path.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE DOCART";
                }
            }
            catch
            {
                NomeFile = "FILE DOCART";
            }

            //Se il file non esiste esco
            try
            {
                // When the file is missing, the method returns an empty Msg, leaves L untouched
                // and moves nothing, so the caller's list keeps whatever it held before.
                if (System.IO.File.Exists(FilePath))
                {
                    // The clear happens only after the file is found to exist. L is the caller's
                    // list object, and records are appended to it in file order.
                    L.Clear();

                    // If FileToArray hands back null, the foreach below throws
                    // NullReferenceException. The empty-file handler then moves the file without
                    // adding any message.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // The comparison is exact, so a line holding only spaces is not skipped.
                        // It is counted in Contatore and still produces a record.
                        if (item == "")
                        {
                            continue;
                        }

                        // The counter is raised before any field is parsed, so every message from
                        // this line carries its number.
                        Contatore++;
                        // DatiPartenza accumulates comma pieces until one logical field is
                        // complete. It must start empty for each line so that text from the
                        // previous line never leaks into the first field.
                        string DatiPartenza = "";

                        // PKFil is the 1-based index of completed fields in this line and stays 0
                        // until the first field completes.
                        int PKFil = 0;

                        // A fresh record per line means a short line leaves its missing properties
                        // at the type's defaults instead of carrying values from the previous
                        // line.
                        STDT_DocArt DocArtTemp = new STDT_DocArt();

                        // The split cuts at every comma, including any comma inside a field. Such
                        // pieces are put back together through DatiPartenza and ConcatenaSeVirgola
                        // before the field is counted.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                // Appends the current piece to whatever ConcatenaSeVirgola left in
                                // the buffer on the previous piece.
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // The index advances only once a field is complete, so a field
                                // spread over two pieces counts once: pieces "X", "Y", "Z" where
                                // "X" and "Y" form one field give indexes 1 and 2, not 1, 2 and 3.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Only indexes 1 and 2 are mapped. Any further fields are counted
                                // but dropped by the default branch.
                                switch (PKFil)
                                {
                                    case 1:
                                        DocArtTemp.CodiceArticolo = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        DocArtTemp.CodiceDocumento = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Clearing the buffer after a completed field is required; without
                                // it the next field's text would be appended to this one and
                                // converted twice.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Messages take the form "[NomeFile |  Riga 4 | Campo 2 ] text".
                                // PKFil has already been raised, so Campo names the field whose
                                // conversion failed. An exception from ConcatenaSeVirgola itself
                                // is reported with the previous field's number.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                // Resetting here keeps a failed field's text out of the next
                                // field. The line is still added to L with only the properties set
                                // before the failure.
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(DocArtTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Any other exception ends the whole read. The file then stays at FilePath because
                // the move is skipped, and L keeps the records added before the failure. The
                // message carries no row or field number.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // An empty string means no exception was caught. A non-empty string can still come
            // with a partly filled L.
            return Msg;

        }


        /// <summary>
        /// Loads frequent-purchase rows into L. The record layout depends on how many comma pieces
        /// the raw line has: eight, six, or any other count. Field 1 is read but never stored in
        /// any layout.
        /// </summary>
        public static string Frequenti(ref List<STDT_Frequenti> L, string FilePath, string FilePathBackup)
        {
            // Error lines use the same bracketed format as the other loaders, so callers can
            // concatenate messages from several files.
            string Msg = "";
            // A short (Int16) counter of non-empty lines, used only as the "Riga" label in
            // messages.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // A bad path falls back to the fixed label "FILE FREQUENTI" through the catch
                // below.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE FREQUENTI";
                }
            }
            catch
            {
                NomeFile = "FILE FREQUENTI";
            }

            //Se il file non esiste esco
            try
            {
                // A missing file returns an empty message, and the list and the file system are
                // left unchanged.
                if (System.IO.File.Exists(FilePath))
                {
                    // The previous contents of L are discarded only once the file is known to
                    // exist.
                    L.Clear();

                    // A null result from FileToArray surfaces as NullReferenceException in the
                    // foreach and is handled as an empty file.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Lines equal to "" are skipped without being counted, so they never
                        // produce an empty record.
                        if (item == "")
                        {
                            continue;
                        }

                        // Counted before parsing, so every field error on this line reports this
                        // number.
                        Contatore++;
                        // DatiPartenza buffers pieces of one logical field and is cleared after
                        // each completed or failed field.
                        string DatiPartenza = "";

                        // PKFil counts completed fields in this line, starting at 1 for the first.
                        int PKFil = 0;
                        
                        // A new record per line; fields the chosen layout never reaches stay at
                        // their defaults.
                        STDT_Frequenti FreqTemp = new STDT_Frequenti();
                        // The split result is kept in Lista because its length, counted before any
                        // pieces are rejoined, selects the layout for the whole line.
                        string[] Lista = item.Split(',');
                        foreach (string FIL in Lista)
                        {
                            try
                            {

                                // The piece is appended so that a field cut by an inner comma can
                                // be rebuilt before it is converted.
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Raised only after a field completes, so the switch sees logical
                                // field numbers rather than raw piece numbers.
                                PKFil = PKFil + 1;

                                // Eight raw pieces pick the layout with CodiceGruppo, six pick the
                                // shorter one, and any other count picks the eleven-field layout.
                                // A line whose fields rejoin across a comma has more pieces than
                                // fields: eight logical fields with one spread over two pieces
                                // gives nine pieces and takes the eleven-field branch.
                                if (Lista.Count() != 8)
                                {

                                    //Da corressione a valle registro 6 x Macchinario 2.0 dove vengono approvate
                                    if (Lista.Count() == 6)
                                    {

                                        #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO (MACCHINARIO)"
                                        // Six-piece layout: 2 client code, 3 article code, 4 date,
                                        // 5 QuantitaSconti as text, 6 Prezzo as decimal.
                                        switch (PKFil)
                                        {
                                            // In every layout the first field is counted but not
                                            // stored, so it only shifts the numbering of the later
                                            // fields.
                                            case 1:
                                                //TIPO DOCUMENTO VALE 0, PERCHE E TUTTO 0
                                                break;
                                            case 2:
                                                FreqTemp.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 3:
                                                FreqTemp.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 4:
                                                // ConvertiAData turns the text into the Data value;
                                                // a conversion exception is caught per field and
                                                // reported with Campo 4.
                                                FreqTemp.Data = Func_Generiche.ConvertiAData(DatiPartenza);
                                                break;
                                            case 5:
                                                FreqTemp.QuantitaSconti = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 6:
                                                // In this layout Prezzo is the last field, whereas
                                                // in the eleven-field layout it is field 5.
                                                FreqTemp.Prezzo = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                                break;
                                            default:
                                                break;
                                        }
                                        #endregion

                                    }
                                    else
                                    {

                                        #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO (DOCUMENTI)"
                                        // Eleven-field layout: 2 client, 3 article, 4 date, 5
                                        // Prezzo, 6 and 7 the two variants, 8 and 9 sold and
                                        // substituted quantities, 10 QuantitaSconti, 11 Note.
                                        // Fields past 11 are ignored.
                                        switch (PKFil)
                                        {
                                            case 1:
                                                //TIPO DOCUMENTO VALE 0, PERCHE E TUTTO 0
                                                break;
                                            case 2:
                                                FreqTemp.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 3:
                                                FreqTemp.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 4:
                                                FreqTemp.Data = Func_Generiche.ConvertiAData(DatiPartenza);
                                                break;
                                            case 5:
                                                FreqTemp.Prezzo = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                                break;
                                            case 6:
                                                // VARIANTE1 and VARIANTE2 are filled only in this
                                                // layout and stay at their defaults in the other
                                                // two.
                                                FreqTemp.VARIANTE1 = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 7:
                                                FreqTemp.VARIANTE2 = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 8:
                                                // Quantities are parsed as decimals here, while
                                                // QuantitaSconti at field 10 stays text.
                                                FreqTemp.QuantitaVenduto = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                                break;
                                            case 9:
                                                FreqTemp.QuantitaSostituito = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                                break;
                                            case 10:
                                                FreqTemp.QuantitaSconti = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            case 11:
                                                // Note is filled only in this eleven-field layout.
                                                FreqTemp.Note = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                                break;
                                            default:
                                                break;
                                        }
                                        #endregion

                                    }
                                }
                                else
                                {

                                    //è valorizzato (Da alcuni Crm)
                                    #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"
                                    switch (PKFil)
                                    {
                                        // Eight-piece layout. Field 1 is again skipped, and
                                        // CodiceGruppo at field 4 pushes Data to 5 and the
                                        // quantities to 6, 7 and 8. This layout has no Prezzo.
                                        case 1:
                                            //TIPO DOCUMENTO VALE 0, PERCHE E TUTTO 0
                                            break;
                                        case 2:
                                            FreqTemp.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                            break;
                                        case 3:
                                            FreqTemp.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                            break;
                                        case 4:
                                            // CodiceGruppo is set only in this layout.
                                            FreqTemp.CodiceGruppo = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                            break;
                                        case 5:
                                            FreqTemp.Data = Func_Generiche.ConvertiAData(DatiPartenza);
                                            break;
                                        case 6:
                                            FreqTemp.QuantitaVenduto = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                            break;
                                        case 7:
                                            FreqTemp.QuantitaSostituito = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                            break;
                                        case 8:
                                            // QuantitaSconti is field 8 here, the last field; in
                                            // the six-piece layout it is field 5.
                                            FreqTemp.QuantitaSconti = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                            break;
                                        default:
                                            break;
                                    }
                                    #endregion

                                }

                                // The buffer is cleared after the field is assigned, whichever
                                // layout handled it.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // A failed conversion is recorded with the line and the 1-based
                                // field number. The loop moves on to the next piece, and the
                                // record is still added.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                // The failed field's text is dropped here so it does not merge
                                // into the next field.
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi

                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(FreqTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // An exception outside the per-field block stops processing, and the file stays at
                // FilePath because the move is skipped.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // The caller receives only the message text; the parsed records are already in L.
            return Msg;

        }

        /// <summary>
        /// Loads group rows into L, with CODICE from field 1 and Descrizione from field 2.
        /// </summary>
        public static string Gruppo(ref List<GRUPPO> L, string FilePath, string FilePathBackup)
        {
            // Accumulates one "\r\n"-terminated message per caught exception.
            string Msg = "";
            // Counts non-empty lines only, for the "Riga" label.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // Used only to get the bare file name for messages.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE GRUPPO";
                }
            }
            catch
            {
                // Fallback label when the path cannot be parsed.
                NomeFile = "FILE GRUPPO";
            }

            //Se il file non esiste esco
            try
            {
                // Nothing is read, cleared or moved when the file is absent.
                if (System.IO.File.Exists(FilePath))
                {
                    // The caller's list is emptied here, so after a successful call it holds only
                    // this file's groups.
                    L.Clear();

                    // The whole file is loaded as a list of lines before any parsing starts.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Skips exactly empty lines; lines with spaces are still parsed.
                        if (item == "")
                        {
                            continue;
                        }

                        // Incremented before parsing so messages name this line.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // Each line yields exactly one group record, even when every conversion on
                        // it failed.
                        GRUPPO TempGruppo = new GRUPPO();

                        // Rebuilds logical fields from the comma pieces through the DatiPartenza
                        // buffer.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                // Accumulation step; cleared again only once the field is
                                // complete.
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Logical field counter; a description containing a comma still
                                // lands in field 2 if ConcatenaSeVirgola joins its pieces.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Fields after the second are counted but ignored.
                                switch (PKFil)
                                {
                                    case 1:
                                        TempGruppo.CODICE = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        TempGruppo.Descrizione = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Resetting keeps the code text out of the description.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // The line and field numbers point to the failing conversion;
                                // processing continues with the next piece.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi

                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(TempGruppo);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // General failure: the error has no row context and the file is not moved.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the collected messages; an empty string means no error was caught.
            return Msg;

        }

        /// <summary>
        /// Loads group-variant pairs into L, with CODICE from field 1 and CodiceVar from field 2.
        /// </summary>
        public static string GruppoVarianti(ref List<GRUPPOVARIANTI> L, string FilePath, string FilePathBackup)
        {
            // Error text returned to the caller.
            string Msg = "";
            // Ordinal of non-empty lines, used in messages.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // A throwing constructor leads to the fallback label "FILE GRUPPOVARIANTI".
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE GRUPPOVARIANTI";
                }
            }
            catch
            {
                NomeFile = "FILE GRUPPOVARIANTI";
            }

            //Se il file non esiste esco
            try
            {
                // An absent file leaves L unchanged and returns "".
                if (System.IO.File.Exists(FilePath))
                {
                    // Old pairs are discarded only when a new file is actually present.
                    L.Clear();

                    // A null line list is caught below as NullReferenceException, and the file is
                    // then moved as empty.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Blank lines produce no record and are not counted.
                        if (item == "")
                        {
                            continue;
                        }

                        // Counted before its fields are parsed.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // The variable name TempGruppo notwithstanding, this holds a
                        // GRUPPOVARIANTI record.
                        GRUPPOVARIANTI TempGruppo = new GRUPPOVARIANTI();

                        // The comma split followed by rejoining yields the logical fields in
                        // order.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Advances only on completed fields.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Two mapped fields; any extras are ignored.
                                switch (PKFil)
                                {
                                    case 1:
                                        TempGruppo.CODICE = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        TempGruppo.CodiceVar = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Starts the next field from an empty buffer.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Records the failing line and field and keeps parsing the rest of
                                // the line.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi

                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(TempGruppo);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Outer failure: the message names only the file, and the file stays in place.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the accumulated messages.
            return Msg;

        }

        /// <summary>
        /// Loads reduced-VAT rows into L: article code, VAT code and Tipo, all as strings.
        /// </summary>
        public static string IvaRidotta(ref List<STDT_IvaRidotta> L, string FilePath, string FilePathBackup)
        {
            // Caught errors are appended here in the order they occur.
            string Msg = "";
            // Raised for each non-empty line.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // Only the name part of the path appears in messages.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE IVARIDOTTA";
                }
            }
            catch
            {
                NomeFile = "FILE IVARIDOTTA";
            }

            //Se il file non esiste esco
            try
            {
                // A missing file returns at once with "" and an unchanged list.
                if (System.IO.File.Exists(FilePath))
                {
                    // Cleared only after the file is confirmed present.
                    L.Clear();

                    // Lines are read in one call; parsing happens afterwards.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Exact-empty check; a whitespace line becomes a record with text fields
                        // taken from the spaces.
                        if (item == "")
                        {
                            continue;
                        }

                        // The line number used in this line's messages.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // One record per non-empty line.
                        STDT_IvaRidotta IvaRidottaTemp = new STDT_IvaRidotta();

                        // Pieces are rejoined into fields before conversion.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // 1-based logical field index.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Fields 1 to 3 map to CODICE_ARTICOLO, CodiceIVA and Tipo; later
                                // fields are dropped.
                                switch (PKFil)
                                {
                                    case 1:
                                        IvaRidottaTemp.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        IvaRidottaTemp.CodiceIVA = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        IvaRidottaTemp.Tipo = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Prevents the previous field's text from prefixing the next.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // The error is logged, and the record is still added with the
                                // fields set so far.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(IvaRidottaTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // A general exception stops reading and leaves the file unmoved.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // An empty return means every field converted without exception.
            return Msg;

        }

        /// <summary>
        /// Loads IvaSc rows into L: document code, client code and the Da and A bounds, all kept as
        /// strings.
        /// </summary>
        public static string IvaSc(ref List<STDT_IvaSc> L, string FilePath, string FilePathBackup)
        {
            // Error accumulator returned at the end.
            string Msg = "";
            // Counts the non-empty lines seen so far.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // A path that cannot be parsed switches the label to "FILE IVASC".
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE IVASC";
                }
            }
            catch
            {
                NomeFile = "FILE IVASC";
            }

            //Se il file non esiste esco
            try
            {
                // Absent file: empty result, no clearing, no move.
                if (System.IO.File.Exists(FilePath))
                {
                    // The caller's list is reset before this file's rows are appended.
                    L.Clear();

                    // A null list of lines is treated as an empty file by the
                    // NullReferenceException handler.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Empty lines are neither counted nor turned into records.
                        if (item == "")
                        {
                            continue;
                        }

                        // Counted before parsing begins.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // The variable is named IvaRidottaTemp but holds an STDT_IvaSc record.
                        STDT_IvaSc IvaRidottaTemp = new STDT_IvaSc();

                        // Splitting on commas and rejoining fields that ConcatenaSeVirgola marks
                        // as incomplete.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Counts logical fields, not raw pieces.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Da and A are kept as text, so no numeric or date check happens
                                // here.
                                switch (PKFil)
                                {
                                    case 1:
                                        IvaRidottaTemp.CodiceDocumento = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        IvaRidottaTemp.CodiceCliente = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        IvaRidottaTemp.Da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 4:
                                        IvaRidottaTemp.A = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Clears the buffer for the next field.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // The field number in the message is the one whose conversion
                                // threw.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(IvaRidottaTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Outer failure: no row info, and the file is not moved.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns every collected message.
            return Msg;

        }

        /// <summary>
        /// Loads configured price-list rows into L. There are 16 fields: an integer ID, six text
        /// parts, then a price priority and four pairs of discount priority and position, all
        /// integers.
        /// </summary>
        public static string ListConf(ref List<STDT_ListConf> L, string FilePath, string FilePathBackup)
        {
            // Messages from every failed conversion end up here.
            string Msg = "";
            // Non-empty line counter for messages.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // Name lookup for messages, with a fallback in the catch.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE LISTCONF";
                }
            }
            catch
            {
                NomeFile = "FILE LISTCONF";
            }

            //Se il file non esiste esco
            try
            {
                // If the file is missing, L keeps its old rows and "" is returned.
                if (System.IO.File.Exists(FilePath))
                {
                    // Old rows are removed only once a file is present.
                    L.Clear();

                    // The file's lines, read before parsing; a null result is treated as an empty
                    // file.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Only "" is skipped.
                        if (item == "")
                        {
                            continue;
                        }

                        // Line ordinal used in "Riga".
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // Integer fields that fail to convert keep their default value in this
                        // record.
                        STDT_ListConf ListinoConfiguratoCliArtTemp = new STDT_ListConf();

                        // Comma split with rejoining through the buffer.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                // Builds the current field.
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Logical field index that drives the switch.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // The ID and every priority or position go through
                                // ConvertiAIntegr, while pt1 to pt6 stay strings. Fields past 16
                                // are ignored.
                                switch (PKFil)
                                {
                                    case 1:
                                        // ID is field 1; a non-numeric ID is reported as Campo 1
                                        // and the rest of the line is still read.
                                        ListinoConfiguratoCliArtTemp.ID = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 2:
                                        ListinoConfiguratoCliArtTemp.pt1_CL_AR = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        ListinoConfiguratoCliArtTemp.pt2_CL_AR = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 4:
                                        ListinoConfiguratoCliArtTemp.pt3_CL_AR = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 5:
                                        ListinoConfiguratoCliArtTemp.pt4_CL_AR = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 6:
                                        ListinoConfiguratoCliArtTemp.pt5_CL_AR = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 7:
                                        ListinoConfiguratoCliArtTemp.pt6_CL_AR = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 8:
                                        // Field 8 starts the integer block: PrioritaPrezzi, then
                                        // alternating discount priority and position for discounts
                                        // 1 to 4 in fields 9 to 16.
                                        ListinoConfiguratoCliArtTemp.PrioritaPrezzi = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 9:
                                        ListinoConfiguratoCliArtTemp.Prioritasconti1 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 10:
                                        ListinoConfiguratoCliArtTemp.PosizioneSconto1 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 11:
                                        ListinoConfiguratoCliArtTemp.Prioritasconti2 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 12:
                                        ListinoConfiguratoCliArtTemp.PosizioneSconto2 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 13:
                                        ListinoConfiguratoCliArtTemp.Prioritasconti3 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 14:
                                        ListinoConfiguratoCliArtTemp.PosizioneSconto3 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 15:
                                        ListinoConfiguratoCliArtTemp.Prioritasconti4 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 16:
                                        ListinoConfiguratoCliArtTemp.PosizioneSconto4 = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Resets the buffer after each field.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Errors here do not stop the line; the partially filled record is
                                // still added.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(ListinoConfiguratoCliArtTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Outer failure: the file stays at FilePath.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the messages; check them together with the contents of L.
            return Msg;

        }

        /// <summary>
        /// Loads price-list evolution rows into L. There are 22 fields: a link id, six pairs of
        /// from/to bounds, price, discount, minimum, multiple and campaign quantities, a causal
        /// code, and start and end dates.
        /// </summary>
        public static string ListEvol(ref List<STDT_ListEvol> L, string FilePath, string FilePathBackup)
        {
            // The message text is built up across all lines.
            string Msg = "";
            // Non-empty line ordinal.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // A failure here only changes the label.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE LISTEVOL";
                }
            }
            catch
            {
                NomeFile = "FILE LISTEVOL";
            }

            //Se il file non esiste esco
            try
            {
                // No file means no change to L and an empty return.
                if (System.IO.File.Exists(FilePath))
                {
                    // Emptied before this file's rows are appended.
                    L.Clear();

                    // All lines are loaded first.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Exact-empty lines are skipped and not counted.
                        if (item == "")
                        {
                            continue;
                        }

                        // Marks the line for messages.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // Each line becomes one evolution record.
                        STDT_ListEvol ListinoEvoluzioneTemp = new STDT_ListEvol();

                        // Rebuilds fields whose text contains commas from the split pieces.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Counts fields once they are complete.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Fields 2 to 13 alternate between "da" and "a" bounds for parts 1
                                // to 6. Field 14 is Prezzo, 15 Sconto as text, 16 and 17 the
                                // quantities, 18 a text code, 19 a quantity, 20 Causale, and 21
                                // and 22 the dates.
                                switch (PKFil)
                                {
                                    case 1:
                                        // Id_listconf is converted as an integer, like the ID in
                                        // the configured list.
                                        ListinoEvoluzioneTemp.Id_listconf = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 2:
                                        ListinoEvoluzioneTemp.Pt1da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        ListinoEvoluzioneTemp.Pt1a = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 4:
                                        ListinoEvoluzioneTemp.Pt2da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 5:
                                        ListinoEvoluzioneTemp.Pt2a = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 6:
                                        ListinoEvoluzioneTemp.Pt3da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 7:
                                        ListinoEvoluzioneTemp.Pt3a = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 8:
                                        ListinoEvoluzioneTemp.Pt4da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 9:
                                        ListinoEvoluzioneTemp.Pt4a = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 10:
                                        ListinoEvoluzioneTemp.Pt5da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 11:
                                        ListinoEvoluzioneTemp.Pt5a = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 12:
                                        ListinoEvoluzioneTemp.Pt6da = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 13:
                                        ListinoEvoluzioneTemp.Pt6a = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 14:
                                        // Prezzo is decimal, but Sconto at field 15 stays a
                                        // string, so no discount-format check happens here.
                                        ListinoEvoluzioneTemp.Prezzo = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                        break;
                                    case 15:
                                        ListinoEvoluzioneTemp.Sconto = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 16:
                                        ListinoEvoluzioneTemp.QuantitaMinima = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                        break;
                                    case 17:
                                        ListinoEvoluzioneTemp.QuantitaMultipla = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                        break;
                                    case 18:
                                        ListinoEvoluzioneTemp.ptCanv_ProCanv = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 19:
                                        ListinoEvoluzioneTemp.QtuantitaCampagna = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                        break;
                                    case 20:
                                        ListinoEvoluzioneTemp.Causale = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 21:
                                        // A date that fails to convert is reported as Campo 21 or
                                        // 22, and the other fields remain.
                                        ListinoEvoluzioneTemp.DataInizio = Func_Generiche.ConvertiAData(DatiPartenza);
                                        break;
                                    case 22:
                                        ListinoEvoluzioneTemp.DataFine = Func_Generiche.ConvertiAData(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Empties the buffer for the next field.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Logs the failing field and continues with the next piece.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(ListinoEvoluzioneTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // General exception: no row context, and the file is not moved.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the accumulated messages.
            return Msg;

        }

        /// <summary>
        /// Loads sales price-list rows into L. Field 1 is counted but not stored; fields 2 to 11
        /// cover article, client, the two groups, price, discount, start and end dates, Generato
        /// and the document code.
        /// </summary>
        public static string Listini(ref List<STDT_Listini> L, string FilePath, string FilePathBackup)
        {
            // Error text for the caller.
            string Msg = "";
            // Non-empty line counter.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // Provides the name used in messages.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE LISTINI";
                }
            }
            catch
            {
                NomeFile = "FILE LISTINI";
            }

            //Se il file non esiste esco
            try
            {
                // A missing file leaves the list as it was and returns "".
                if (System.IO.File.Exists(FilePath))
                {
                    // Cleared only once the file exists.
                    L.Clear();

                    // The lines to parse; a null result is handled as an empty file.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Exact-empty lines are skipped.
                        if (item == "")
                        {
                            continue;
                        }

                        // Counted before parsing.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // A new record per line.
                        STDT_Listini ListinidiVenditaTemp = new STDT_Listini();
                        // A line with ten or fewer fields keeps this empty string instead of the
                        // type's default, because case 11 never runs for it.
                        ListinidiVenditaTemp.CodiceDocumento = "";//Perche da questa interfaccia arrivano listini, da filtrare a valle o a monte x Doc/Cli

                        // Pieces are rejoined into fields through the buffer.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // A 1-based field index.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // There is no case 1, so the first field only advances the index.
                                switch (PKFil)
                                {
                                    case 2:
                                        ListinidiVenditaTemp.CodiceArticolo = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        ListinidiVenditaTemp.CodiceCliente = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 4:
                                        ListinidiVenditaTemp.GruppoMagazzino = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 5:
                                        ListinidiVenditaTemp.GruppoCliente = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 6:
                                        ListinidiVenditaTemp.Prezzo = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                        break;
                                    case 7:
                                        // The discount goes through ConvertiAScontoSplit, unlike
                                        // the string discounts in the other loaders.
                                        ListinidiVenditaTemp.Sconto = Func_Generiche.ConvertiAScontoSplit(DatiPartenza);
                                        break;
                                    case 8:
                                        ListinidiVenditaTemp.DataInizio = Func_Generiche.ConvertiAData(DatiPartenza);
                                        break;
                                    case 9:
                                        ListinidiVenditaTemp.DataFine = Func_Generiche.ConvertiAData(DatiPartenza);
                                        break;
                                    case 10:
                                        // Generato is parsed as an integer.
                                        ListinidiVenditaTemp.Generato = Func_Generiche.ConvertiAIntegr(DatiPartenza);
                                        break;
                                    case 11:
                                        ListinidiVenditaTemp.CodiceDocumento = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // The buffer is cleared for the next field.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Logs the line and field, and the record is still added.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(ListinidiVenditaTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Outer failure: the file stays at FilePath.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the messages.
            return Msg;

        }

        /// <summary>
        /// Loads base price lists with validity dates into L: list code, article, start and end
        /// dates, price as decimal and discount as text.
        /// </summary>
        public static string ListiniBaseAValidita(ref List<PELLEDEX.Models.LISTINI_BASE_A_VALIDITA> L, string FilePath, string FilePathBackup)
        {
            // The error accumulator.
            string Msg = "";
            // Counts the lines that are not blank.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // Only the file name appears in messages.
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE LISTINI_BASE_A_VALIDITA";
                }
            }
            catch
            {
                NomeFile = "FILE LISTINI_BASE_A_VALIDITA";
            }

            //Se il file non esiste esco
            try
            {
                // An absent file returns "" with no list change.
                if (System.IO.File.Exists(FilePath))
                {
                    // The previous entries are dropped once the file exists.
                    L.Clear();

                    // All lines are read before parsing.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Unlike the other loaders, this trims first, so whitespace-only lines are
                        // skipped and not counted. A line holding just spaces neither produces a
                        // record nor shifts the "Riga" numbers.
                        if (item.Trim() == "")
                        {
                            continue;
                        }

                        // Counts only lines with visible content.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // The fully qualified model type, one per line.
                        PELLEDEX.Models.LISTINI_BASE_A_VALIDITA TempListinoAValidita = new PELLEDEX.Models.LISTINI_BASE_A_VALIDITA();                     

                        // Comma split, with rejoining through ConcatenaSeVirgola.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // The logical field number.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Fields 1 to 6 are mapped; extras are ignored.
                                switch (PKFil)
                                {
                                    case 1:
                                        TempListinoAValidita.CodiceListino = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        TempListinoAValidita.CodiceArticolo = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        // A date conversion failure is reported with Campo 3 or 4,
                                        // and the record is still added.
                                        TempListinoAValidita.DataInizio = Func_Generiche.ConvertiAData(DatiPartenza);
                                        break;
                                    case 4:
                                        TempListinoAValidita.DataFine = Func_Generiche.ConvertiAData(DatiPartenza);
                                        break;
                                    case 5:
                                        TempListinoAValidita.Prezzo = Func_Generiche.ConvertiADecimal(DatiPartenza);
                                        break;
                                    case 6:
                                        TempListinoAValidita.Sconto = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Resets the buffer.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Logs the error and continues with the next piece.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(TempListinoAValidita);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // General exception: no row info, and the file is not moved.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the collected messages.
            return Msg;

        }

        /// <summary>
        /// Loads machine rows into L: client code, machine code and description, all as strings.
        /// </summary>
        public static string Macchinario(ref List<STDT_Macchinario> L, string FilePath, string FilePathBackup)
        {
            // Messages accumulated across the file.
            string Msg = "";
            // Non-empty line ordinal.
            Int16 Contatore = 0;
            string NomeFile = "";

            try
            {
                // A bad path switches the label to "FILE MACCHINARIO".
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);

                if (fi != null)
                {
                    NomeFile = fi.Name;
                }
                else
                {
                    NomeFile = "FILE MACCHINARIO";
                }
            }
            catch
            {
                NomeFile = "FILE MACCHINARIO";
            }

            //Se il file non esiste esco
            try
            {
                // No file: "" is returned and the list is unchanged.
                if (System.IO.File.Exists(FilePath))
                {
                    // The old machines are cleared before this file's rows are appended.
                    L.Clear();

                    // The lines of the file; null is treated as an empty file.
                    List<string> ListaLetture = Func_Generiche.FileToArray(FilePath);

                    foreach (string item in ListaLetture)
                    {

                        // Exact-empty lines produce nothing.
                        if (item == "")
                        {
                            continue;
                        }

                        // The line number for messages.
                        Contatore++;
                        string DatiPartenza = "";

                        int PKFil = 0;

                        // One machine record per non-empty line.
                        STDT_Macchinario macchinarioTemp = new STDT_Macchinario();

                        // Pieces are joined back into fields, so a description containing commas
                        // can still be read as field 3.
                        foreach (string FIL in item.Split(','))
                        {
                            try
                            {
                                DatiPartenza += FIL;

                                //Salto la lettura della riga se il campo non ha concluso la preparazione
                                if (Func_Generiche.ConcatenaSeVirgola(ref DatiPartenza))
                                    continue;

                                // Advances once per completed field.
                                PKFil = PKFil + 1;

                                #region "PRENDO I DATI AL VOLO IN BASE AL CAMPO"

                                // Three mapped fields; later ones are ignored.
                                switch (PKFil)
                                {
                                    case 1:
                                        macchinarioTemp.CodiceCliente = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 2:
                                        macchinarioTemp.CodiceMacchinario = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    case 3:
                                        macchinarioTemp.Descrizione = Func_Generiche.ConvertiAStringa(DatiPartenza);
                                        break;
                                    default:
                                        break;
                                }

                                #endregion

                                // Clears the buffer for the next field.
                                DatiPartenza = "";

                            }
                            catch (Exception ex)
                            {
                                // Records the failure, and parsing goes on with the rest of the
                                // line.
                                Msg += "[" + NomeFile + " |  Riga " + Contatore.ToString() + " | Campo " + PKFil.ToString() + " ] " + ex.Message + "\r\n";
                                DatiPartenza = "";
                                continue;
                            }


                        }//end campi


                        //alla fine di ogni riga lo aggiungo alla lista
                        L.Add(macchinarioTemp);

                    }//foreach principALE

                    //dopo la lettura completa sposto il file
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }

            }
            catch (NullReferenceException)
            {
                //e un file vuoto
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // General failure: the file stays in place and the message has no row number.
                Msg += "[" + NomeFile + " ] " + ex.Message + "\r\n";

            }

            // Returns the messages; an empty string means no exception was caught.
            return Msg;

        }


    }

}
