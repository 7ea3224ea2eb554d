/*
 * Loads a family of comma-separated text exports into typed record lists. Each public static
 * method takes the caller's list, a source path and a backup path, fills the list with one record
 * per non-empty row, and returns the accumulated error text, which is empty when no exception was
 * recorded. Every method runs the same pipeline: it reads rows through Func_Generiche.FileToArray
 * and splits each row on commas. Func_Generiche.ConcatenaSeVirgola decides whether a piece must be
 * joined to the next, and each completed field is assigned by position through a switch and the
 * Func_Generiche conversion helpers. A bad field is reported and skipped without dropping its row,
 * and after the last row the source file is passed to Func_Generiche.MuoviFile with the backup
 * path. The methods share no state, so they can be called in any order; each clears only its own
 * list, and only when the source file exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using PELLEDEX.Models;

namespace MeldaVia
{
    public partial class Func_TXT_TO_List
    {
        /// <summary>
        /// PAGAMENTI SPESE
        /// </summary>

        public static string PagSpese(
            ref List<MeldaVia.STDT_PagSpese> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads PagSpese rows of up to four fields into CodicePagamento, CodiceArticolo,
            // Modalita and Rate. Errore collects one line per failure and is returned even when
            // records were loaded, so a non-empty result does not mean the list is empty.
            string Errore = "";
            // Counts non-empty rows only, because it is incremented after the blank-row check.
            // With a blank line between two records, the second record is reported as Riga 2 even
            // though it sits on the third line. As an Int16 it holds values up to 32767.
            Int16 Riga = 0;

            // File label used in every error message; it never contains the directory part.
            string myFile = "";

            #region "FileName"
            try
            {
                // FileInfo.Name strips the directory, so a path such as dir\pagspese.txt gives
                // pagspese.txt. The constructor throws for a null or empty path and, depending on
                // the runtime, for some malformed ones; the catch below then supplies the fixed
                // label.
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE PAGSPESE";
            }
            catch
            {
                // Keeps the label usable when the path cannot be turned into a FileInfo. The same
                // bad path then reaches File.Exists below, which returns false for it instead of
                // throwing, so the method ends with an empty result.
                myFile = "FILE PAGSPESE";
            }
            #endregion

            // Two outer handlers wrap the whole load. A NullReferenceException raised outside the
            // per-field try still moves the file to the backup path and adds no message; sources
            // include a null list, a null sequence from FileToArray or a null row. Any other
            // exception, including one thrown by the read or by the move, is appended with only
            // the file label, because no row or field position applies to it.
            try
            {
                // A missing file is not treated as an error: the method returns an empty string,
                // leaves L untouched and does not call MuoviFile.
                if (System.IO.File.Exists(FilePath))
                {
                    // The list is emptied before reading, so the caller's previous contents are
                    // lost even if the read then fails. On a failure part-way through, the list
                    // holds only the rows parsed so far. L is never reassigned, so the caller's
                    // own instance is filled in place.
                    L.Clear();

                    // FileToArray is called with only the path here, so the text encoding is
                    // whatever that helper uses by default.
                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty rows are skipped; a row made of spaces still produces
                        // a record with whatever its fields convert to.
                        if (Row != "")
                        {
                            Riga++;

                            // parziale accumulates the text of the field being built, and campo is
                            // the 1-based position of the last completed field; both restart for
                            // every row.
                            string parziale = "";
                            int campo = 0;

                            // A fresh record is created per row, so fields absent from a short row
                            // keep the default values of STDT_PagSpese.
                            STDT_PagSpese tmpRec = new STDT_PagSpese();

                            // String.Split removes the commas, so a value that itself contains a
                            // comma arrives as several pieces; they are put back together through
                            // parziale before a field is counted.
                            foreach (string Campo in Row.Split(','))
                            {
                                // The try sits inside the piece loop, so one bad field skips only
                                // that field: the row keeps going and its record is still added.
                                try
                                {
                                    parziale = parziale + Campo;

                                    // When the helper returns true, the current text is held back
                                    // without advancing campo, and the next piece is appended to
                                    // it on the following pass. Because parziale is passed by ref,
                                    // the helper may also adjust the text it keeps. For example,
                                    // pieces A and B joined this way form a single field instead
                                    // of filling positions 1 and 2.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    // campo is advanced before the switch, so a conversion failure
                                    // below is reported with the position of the field that
                                    // failed.
                                    campo++;

                                    // Fields are matched purely by position. A row with more than
                                    // four fields ignores the extras, because there is no default
                                    // case, and a row with fewer leaves the remaining properties
                                    // at their defaults.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //CODICE PAGAMENTO
                                        case 1:
                                            tmpRec.CodicePagamento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;

                                        //CODICE ARTICOLO
                                        case 2:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;

                                        //Modalità
                                        case 3:
                                            tmpRec.Modalita = Func_Generiche.ConvertiAStringa(parziale);
                                            break;

                                        //Rate
                                        case 4:
                                            // Rate is the only numeric field of this record; if
                                            // ConvertiAIntegr throws, Rate keeps its default and
                                            // the error line names Campo 4.
                                            tmpRec.Rate = Func_Generiche.ConvertiAIntegr(parziale);
                                            break;
                                            #endregion
                                    }
                                    // Reset only after a field was consumed, so text held back by
                                    // the join step above survives to the next piece.
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    // Dropping the partial text stops a failed value from being
                                    // glued onto the next piece.
                                    parziale = "";
                                    // Produces a line such as "[pagspese.txt |  Riga 3 | Campo 4
                                    // ]" followed by the exception message. If the failure came
                                    // from ConcatenaSeVirgola itself, campo has not been advanced
                                    // yet and shows the previous position.
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            // The record is added even when some of its fields failed, so the list
                            // gains one entry for each non-empty row read.
                            L.Add(tmpRec);
                        }
                    }
                    // Reached only after every row has been read. If the move throws, the outer
                    // handlers take over and the records already added stay in L.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            // An empty string here means no exception was recorded, which also covers a missing
            // source file.
            return Errore;
        }

        /// <summary>
        /// PREDOCUMENTO
        /// </summary>
        public static string Predocumento(
            ref List<MeldaVia.STDT_Predocumento> L, 
            string FilePath, 
            string FilePathBackup)
        {
            // Loads predocument rows of up to fourteen positional fields, from CodiceCliente
            // through picking. The four integer columns at positions 7, 10, 11 and 12, plus
            // picking at 14, are stored as booleans, and quantity and price are converted as
            // decimals.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE PREDOCUMENTO";
            }
            catch
            {
                myFile = "FILE PREDOCUMENTO";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_Predocumento tmpRec = new STDT_Predocumento();

                            // Set to false before parsing so that rows shorter than fourteen
                            // fields, which never reach case 14, still carry an explicit false.
                            tmpRec.picking = false;

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // Fourteen positions are mapped; a fifteenth field or beyond
                                    // is ignored, and each case comment names the column the
                                    // position is expected to hold.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //CODICE CLIENTE
                                        case 1:
                                            tmpRec.CodiceCliente = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //CODICE ARTICOLO
                                        case 2:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //QUANTITA RIGA
                                        case 3:
                                            // Quantita and PrezzoUnitario go through
                                            // ConvertiADecimal; a failure in one leaves only that
                                            // property at its default, and the other is still
                                            // read.
                                            tmpRec.Quantita = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        //SCONTO RIGA
                                        case 4:
                                            // Sconti at position 4 is taken with ConvertiAStringa,
                                            // not with a numeric helper, so it is not parsed as a
                                            // number in this loader.
                                            tmpRec.Sconti = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //PREZZO NETTO RIGA
                                        case 5:
                                            tmpRec.PrezzoUnitario = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        //LOTTO RIGA
                                        case 6:
                                            tmpRec.Lotto = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //DISPOSITIVO
                                        case 7:
                                            // The flag is derived through an integer:
                                            // Convert.ToBoolean maps 0 to false and any other
                                            // number to true, so a field of 2 also gives true. If
                                            // the conversion throws, the next line is skipped as
                                            // well.
                                            tmpRec.dispositivo = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(parziale));
                                            // data_ultima_copia_righe is set only when the row
                                            // reaches field 7 and its flag converted. For rows of
                                            // six fields or fewer, or when the conversion above
                                            // throws, it keeps the record's default.
                                            tmpRec.data_ultima_copia_righe = DateTime.MinValue;
                                            break;
                                        //CLASSE DI RAGGRUPPAMENTO
                                        case 8:
                                            tmpRec.ClasseRaggruppamento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //CAUSALE
                                        case 9:
                                            tmpRec.Causale = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //SCONTO A NATURA
                                        case 10:
                                            // Uses the same integer-to-flag rule as field 7; the
                                            // flags at positions 10, 11 and 12 are read
                                            // independently, so a failure in one does not affect
                                            // the others.
                                            tmpRec.sconto_natura = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(parziale));
                                            break;
                                        //MATERIALE PUBBLICITARIO/PROMO
                                        case 11:
                                            tmpRec.materiale_promo_pubblicitario = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(parziale));
                                            break;
                                        //DISABILITA MODIFICA
                                        case 12:
                                            tmpRec.disabilita_modifica = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(parziale));
                                            break;
                                        //NOTA RIGA
                                        case 13:
                                            tmpRec.NoteRiga = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //PICKING
                                        case 14:
                                            // Overrides the false set before the loop only when a
                                            // fourteenth field is present and converts.
                                            tmpRec.picking = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(parziale));
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch(Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// PRODALT
        /// </summary>
        public static string Prodalt(
            ref List<MeldaVia.STDT_Prodalt> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads Prodalt rows of six text fields into CodiceCliente, CodiceArticolo,
            // CodiceArticoloAlternativo, Omaggiabile, TipoOmaggio and DescrizioneArticolo. There
            // is no numeric conversion, so field errors can come only from ConcatenaSeVirgola or
            // ConvertiAStringa.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE PRODALT";
            }
            catch
            {
                myFile = "FILE PRODALT";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_Prodalt tmpRec = new STDT_Prodalt();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // A DescrizioneArticolo containing commas must be reassembled
                                    // by the join step. Otherwise only its first piece lands at
                                    // position 6, and the remaining pieces count as positions 7
                                    // and up and are ignored.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //CODICE CLIENTE
                                        case 1:
                                            tmpRec.CodiceCliente = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //CODICE ARTICOLO
                                        case 2:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //CODICE ARTICOLO ALTERNATIVO
                                        case 3:
                                            tmpRec.CodiceArticoloAlternativo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //OMAGGIABILE
                                        case 4:
                                            // Omaggiabile is kept as a string, not turned into a
                                            // boolean the way the flag columns of Predocumento
                                            // are.
                                            tmpRec.Omaggiabile = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
		                                //TIPO OMAGGIO
                                        case 5:
                                            tmpRec.TipoOmaggio = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
		                                //DESCRIZIONE ARTICOLO
                                        case 6:
                                            tmpRec.DescrizioneArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// PROGRU1GRU2
        /// </summary>

        public static string ProGru1Gru2(
            ref List<PELLEDEX.Models.PROGRU1GRU2> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads rows of three text fields into PELLEDEX.Models.PROGRU1GRU2 records:
            // CodiceArticolo, CodiceGruppo1 and CodiceGruppo2.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE PROGRU1GRU2";
            }
            catch
            {
                myFile = "FILE PROGRU1GRU2";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            // The record type comes from PELLEDEX.Models rather than MeldaVia, but
                            // it is filled the same way as the other loaders.
                            PELLEDEX.Models.PROGRU1GRU2 tmpRec = new PELLEDEX.Models.PROGRU1GRU2();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // A row holding only an article code yields a record with both
                                    // group codes at their defaults; it is still added.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //CODICE Articolo
                                        case 1:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //GRUPPO1
                                        case 2:
                                            tmpRec.CodiceGruppo1 = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //GRUPPO2
                                        case 3:
                                            tmpRec.CodiceGruppo2 = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// REFERENZE
        /// </summary>
        public static string Referenze(
            ref List<MeldaVia.STDT_Referenze> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads Referenze rows of three text fields: PtReferenze, CodiceArticolo and
            // GruppoMagazzino.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE REFERENZE";
            }
            catch
            {
                myFile = "FILE REFERENZE";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_Referenze tmpRec = new STDT_Referenze();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // Here the article code is the second field, not the first, so
                                    // a file must follow this exact column order or values land in
                                    // the wrong properties without any error.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //PT
                                        case 1:
                                            tmpRec.PtReferenze = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //CODICE ARTICOLO
                                        case 2:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //GRUPPO MAGAZZINO
                                        case 3:
                                            tmpRec.GruppoMagazzino = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// SCADENZE
        /// </summary>

        public static string Scadenze(
            ref List<MeldaVia.STDT_Scadenze> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads Scadenze rows of up to nine fields that mix decimal, date and text
            // conversions, and derives DataScadenzaUp once each row is complete.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE SCADENZE";
            }
            catch
            {
                myFile = "FILE SCADENZE";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_Scadenze tmpRec = new STDT_Scadenze();
                            // Declared per row so that a date from one row's ninth field cannot
                            // carry over to the next; it stays without a value unless field 9 is
                            // read and converted.
                            DateTime? tmpDataScad = null;

                            // The row is split into an array first; iteration is otherwise the
                            // same as in the other loaders.
                            string[] Campi = Row.Split(',');

                            foreach (string Campo in Campi)
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //ID
                                        case 1:
                                            // ID goes through ConvertiADecimal, so the record's
                                            // identifier is numeric rather than text.
                                            tmpRec.ID = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        //DATA DOCUMENTO
                                        case 2:
                                            // Dates at positions 2, 4 and 9 go through
                                            // ConvertiAData; a failure leaves the target at its
                                            // default and is reported with that position.
                                            tmpRec.DataDocumento = Func_Generiche.ConvertiAData(parziale);
                                            break;
                                        //NUMERO DOCUMENTO
                                        case 3:
                                            tmpRec.NumeroDocumento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //DATA SCADENZA
                                        case 4:
                                            tmpRec.DataScadenza = Func_Generiche.ConvertiAData(parziale);
                                            break;
                                        //CODICE CLIENTE
                                        case 5:
                                            tmpRec.CodiceCliente = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //IMPORTO SCADENZA
                                        case 6:
                                            tmpRec.ImportoScadenza = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        //IMPORTO FATTURA
                                        case 7:
                                            tmpRec.ImportoFattura = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        //CODICE DOCUMENTO
                                        case 8:
                                            tmpRec.CodiceDocumento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //DATA SCADENZA UP
                                        case 9:
                                            // Held aside instead of assigned directly, so the
                                            // fallback below can tell whether this column produced
                                            // a value.
                                            tmpDataScad = Func_Generiche.ConvertiAData(parziale);
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            // DataScadenzaUp takes the field 9 date when one was produced,
                            // otherwise DataScadenza from field 4. For example, a row of eight
                            // fields ends with DataScadenzaUp equal to its due date. A row whose
                            // ninth field fails to convert also falls back, and its error line is
                            // still recorded.
                            tmpRec.DataScadenzaUp = tmpDataScad.HasValue ? tmpDataScad.Value : tmpRec.DataScadenza;

                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// SCONTI
        /// </summary>

        public static string Sconti(
            ref List<MeldaVia.STDT_Sconti> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads Sconti rows of up to five fields: CODICE_CLIENTE, CODICE_ARTICOLO,
            // ScontoImporto, Modalita and CodiceDocumento.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE SCONTI";
            }
            catch
            {
                myFile = "FILE SCONTI";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_Sconti tmpRec = new STDT_Sconti();
                            // Set to an empty string before parsing, so rows of four fields, which
                            // never reach case 5, end with an empty CodiceDocumento rather than
                            // the type default.
                            tmpRec.CodiceDocumento = "";

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        case 1:
                                            tmpRec.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 2:
                                            tmpRec.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 3:
                                            // The amount is parsed as a decimal here, whereas the
                                            // Sconto columns of ScontoPerLotto and Riservati stay
                                            // text.
                                            tmpRec.ScontoImporto = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        case 4:
                                            // Modalita becomes a boolean from the integer at
                                            // position 4: 0 gives false and any other number gives
                                            // true.
                                            tmpRec.Modalita = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(parziale));
                                            break;
                                        case 5:
                                            tmpRec.CodiceDocumento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// SCONTO / LOTTO
        /// </summary>
        public static string ScontoPerLotto(
            ref List<PELLEDEX.Models.SCONTO_PER_LOTTO> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads rows of two text fields, CODICE and Sconto, into
            // PELLEDEX.Models.SCONTO_PER_LOTTO records.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE SCONTOXLOTTO";
            }
            catch
            {
                myFile = "FILE SCONTOXLOTTO";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            PELLEDEX.Models.SCONTO_PER_LOTTO tmpRec = new PELLEDEX.Models.SCONTO_PER_LOTTO();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // Only two positions are read; anything after the second field
                                    // is ignored, and a row with one field leaves Sconto at its
                                    // default.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        case 1:
                                            tmpRec.CODICE = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 2:
                                            // Sconto stays a string, so no numeric validation
                                            // happens in this loader.
                                            tmpRec.Sconto = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// SCHEDA ARTICOLO
        /// </summary>
        public static string SchedaArticolo(
            ref List<MeldaVia.STDT_SchedaArticolo> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads article sheet rows of three fields (CODICE_ARTICOLO, RIGA and Descrizione) and
            // is the only loader here that reads its file with an explicit encoding.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE SCHEDAARTICOLO";
            }
            catch
            {
                myFile = "FILE SCHEDAARTICOLO";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    // ISO-8859-1 maps every byte to one character, so accented letters in the text
                    // column are read as Latin-1 instead of through the helper's default encoding.
                    foreach (string Row in Func_Generiche.FileToArray(FilePath, Encoding.GetEncoding("iso-8859-1")))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_SchedaArticolo tmpRec = new STDT_SchedaArticolo();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //CODICE ARTICOLO
                                        case 1:
                                            tmpRec.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //RIGA
                                        case 2:
                                            // RIGA is read as an integer; records are added in
                                            // file order and are not sorted by it.
                                            tmpRec.RIGA = Func_Generiche.ConvertiAIntegr(parziale);
                                            break;
                                        //TESTO
                                        case 3:
                                            // If the text contains commas and the join step does
                                            // not reassemble it, only its first piece is kept and
                                            // the rest is ignored as extra positions.
                                            tmpRec.Descrizione = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// STORICO
        /// </summary>

        public static string Storico(
            ref List<MeldaVia.STDT_Storico> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads Storico rows of eight fields: CodiceDocumento, NumeroDocumento, DataDocumento,
            // CodiceCliente, GruppoMagazzino, CodiceArticolo, Quantita and PrezzoNetto.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE STORICO";
            }
            catch
            {
                myFile = "FILE STORICO";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_Storico tmpRec = new STDT_Storico();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // The column order differs from Scadenze, where the date comes
                                    // before the number. Swapping files between the two loaders
                                    // would put values into the wrong properties or raise
                                    // conversion errors.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        //CODiCE DOCUMENTO
                                        case 1:
                                            tmpRec.CodiceDocumento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //NUMERO DOCUMENTO
                                        case 2:
                                            tmpRec.NumeroDocumento = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //DATA DOCUMENTO
                                        case 3:
                                            // A date failure here does not stop quantity and price
                                            // from being read, since each field has its own try.
                                            tmpRec.DataDocumento = Func_Generiche.ConvertiAData(parziale);
                                            break;
                                        //CODICE CLIENTE
                                        case 4:
                                            tmpRec.CodiceCliente = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //GRUPPO MAGAZZINO
                                        case 5:
                                            tmpRec.GruppoMagazzino = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //CODICE ARTICOLO
                                        case 6:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        //Q.TA
                                        case 7:
                                            // Quantita and PrezzoNetto are converted separately,
                                            // so a row can add up to two error lines from these
                                            // two columns alone.
                                            tmpRec.Quantita = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        //PREZZO NETTO
                                        case 8:
                                            tmpRec.PrezzoNetto = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                            #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// CONFIG REPBC
        /// </summary>
        public static string ConfigRepBC(
            ref List<MeldaVia.STDT_ConfigRepBC> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads ConfigRepBC rows of three fields: KEY as text and Da and A as integers.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE CONFIGREPBC";
            }
            catch
            {
                myFile = "FILE CONFIGREPBC";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_ConfigRepBC tmpRec = new STDT_ConfigRepBC();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // If the second field fails to convert, the third is still
                                    // read into A and the record is added with Da at its default.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        case 1:
                                            tmpRec.KEY = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 2:
                                            tmpRec.Da = Func_Generiche.ConvertiAIntegr(parziale);
                                            break;
                                        case 3:
                                            tmpRec.A = Func_Generiche.ConvertiAIntegr(parziale);
                                            break;
                                        #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// REPBC
        /// </summary>
        public static string RepBC(
            ref List<MeldaVia.STDT_RepBC> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads RepBC rows of four text fields: KEY, Valore, DatoModificato and Classe.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE REPBC";
            }
            catch
            {
                myFile = "FILE REPBC";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            STDT_RepBC tmpRec = new STDT_RepBC();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    // With no numeric conversion, a row shorter than four fields
                                    // simply leaves the later properties at their defaults without
                                    // producing an error line.
                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        case 1:
                                            tmpRec.KEY = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 2:
                                            tmpRec.Valore = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 3:
                                            tmpRec.DatoModificato = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 4:
                                            tmpRec.Classe = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

        /// <summary>
        /// RISERVATI
        /// </summary>
        public static string Riservati(
            ref List<PELLEDEX.Models.RISERVATI> L,
            string FilePath,
            string FilePathBackup)
        {
            // Loads rows of ten fields into PELLEDEX.Models.RISERVATI records, with text codes at
            // positions 1 to 4 and 8 and decimals for the quantities and the price.
            string Errore = "";
            Int16 Riga = 0;

            string myFile = "";

            #region "FileName"
            try
            {
                FileInfo myFileInfo = new FileInfo(@FilePath);

                if (myFileInfo != null)
                    myFile = myFileInfo.Name;
                else
                    myFile = "FILE RISERVATI";
            }
            catch
            {
                myFile = "FILE RISERVATI";
            }
            #endregion

            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string Row in Func_Generiche.FileToArray(FilePath))
                    {
                        if (Row != "")
                        {
                            Riga++;

                            string parziale = "";
                            int campo = 0;

                            PELLEDEX.Models.RISERVATI tmpRec = new PELLEDEX.Models.RISERVATI();

                            foreach (string Campo in Row.Split(','))
                            {
                                try
                                {
                                    parziale = parziale + Campo;

                                    if (Func_Generiche.ConcatenaSeVirgola(ref parziale))
                                        continue;

                                    campo++;

                                    switch (campo)
                                    {
                                        #region Mapping Campi
                                        case 1:
                                            tmpRec.CodiceArticolo = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 2:
                                            tmpRec.LOTTO = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 3:
                                            tmpRec.CodiceCliente = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 4:
                                            tmpRec.CodiceAgente = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 5:
                                            // The reserved and consumed quantities come as
                                            // separate columns (positions 5 and 6, then 9 and 10
                                            // for the Ulte pair). Each value is stored as read; no
                                            // sum or difference is computed here.
                                            tmpRec.QtaRiservata = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        case 6:
                                            tmpRec.QtaConsumata = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        case 7:
                                            tmpRec.Prezzo = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        case 8:
                                            // Sconto is taken as text, so its content is not
                                            // validated in this loader.
                                            tmpRec.Sconto = Func_Generiche.ConvertiAStringa(parziale);
                                            break;
                                        case 9:
                                            tmpRec.QtaUlteRiservata = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        case 10:
                                            tmpRec.QtaUlteConsumata = Func_Generiche.ConvertiADecimal(parziale);
                                            break;
                                        #endregion
                                    }
                                    parziale = "";
                                }
                                catch (Exception e)
                                {
                                    parziale = "";
                                    Errore = Errore + "[" + myFile + " |  Riga " + Riga.ToString() + " | Campo " + campo.ToString()
                                            + " ] " + e.Message + "\r\n";
                                }
                            }
                            // The record is added whether or not any of its ten conversions
                            // failed; the failures appear only in the returned text.
                            L.Add(tmpRec);
                        }
                    }
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException ex) { Func_Generiche.MuoviFile(FilePath, FilePathBackup); }
            catch (Exception ex)
            {
                Errore = Errore + "[" + myFile + " ] " + ex.Message + "\r\n";
            }

            return Errore;
        }

    }
}
