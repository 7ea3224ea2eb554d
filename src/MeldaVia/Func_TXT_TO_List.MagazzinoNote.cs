/*
 * Parses comma-separated text exports into lists of model objects, with one public static method
 * per kind of file, all built on the same loop. Each method reads the file's lines through
 * Func_Generiche.FileToArray and skips empty lines. It splits each line on commas, rebuilds
 * logical fields with Func_Generiche.ConcatenaSeVirgola, and maps each field by its 1-based
 * position onto a property using a ConvertiA... helper. A failed conversion is logged with file
 * name, row and field number, and the row is still added with whatever was filled. After all lines
 * are read the source file is moved to the backup path with Func_Generiche.MuoviFile, and the
 * returned string holds the collected error lines, empty when nothing failed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MeldaVia {

    public partial class Func_TXT_TO_List {

        /// <summary>
        /// Fills L with one MAGART per non-empty line of FilePath, then moves the file to
        /// FilePathBackup. L is only cleared and added to, never replaced. If FilePath does not
        /// exist, nothing happens: L keeps its old contents and an empty string is returned.
        /// </summary>
        public static String Magart(ref List<PELLEDEX.Models.MAGART> L, String FilePath, String FilePathBackup) {
            // RigaF counts only non-empty lines, so the row number in an error message is the
            // position among non-blank lines. NomeFile is the label that prefixes every message.
            string strRet = ""; short RigaF = 0; string NomeFile = "";
            try {
                // The FileInfo constructor throws for a null or malformed path. The catch below
                // then supplies a fixed label, so a bad path never stops the import at this step.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE MAGART";
            } catch {
                NomeFile = "FILE MAGART";
            }
            // Everything from the existence check to the file move sits in this try. Its two
            // catches decide whether the file is still moved when something escapes the per-field
            // handling.
            try {
                /*
                 * 1 - CODICE ARTICOLO
                    2 - DESCRIZIONE
                    3 - UNITA' DI MISURA
                    4 - GRUPPO MERCEOLOGICO
                    5 - LISTINO1
                    6 - LISTINO2
                    7 - LISTINO3
                    8 - LISTINO4
                    9 - LISTINO5
                    10 - LISTINO6
                    11 - LISTINO7
                    12 - LISTINO8
                    13 - LISTINO9
                    14 - CODICE IVA
                    15 - SCONTO1
                    16 - SCONTO2
                    17 - SCONTO3
                    18 - CODICE A BARRE RIGA 1
                    19 - UNITA' DI MISURA ALTERNATIVA 1
                    20 - UNITA' DI MISURA ALTERNATIVA 2
                    21 - UNITA' DI MISURA ALTERNATIVA 3
                    22 - FATTORE DI CONVERSIONE UM 1
                    23 - FATTORE DI CONVERSIONE UM 2
                    24 - FATTORE DI CONVERSIONE UM 3
                    25 - CESSIONARIO
                    26 - PT1AR_LIST
                    27 - PT2AR_LIST
                    28 - PT3AR_LIST
                    29 - PT4AR_LIST
                    30 - PT5AR_LIST
                    31 - PT6AR_LIST
                    32 - PT7AR_LIST
                    33 - FLAG OMAGGIABILE TLX
                    34 - TIPO OMAGGIO TLX
                    35 - QUADRATURA DOCUMENTO
                    36 - NO PEZZO ZERO
                    37 - CLASSE
                    38 - PESO
                    39 - GESTIONE LOTTI
                    40 - STAMPA NOTE PIEDE
                    41 - LINK SCHEDA TECNICA
                    42 - SHELF LIFE

                */
                if (System.IO.File.Exists(FilePath)) {
                    // Clearing happens only after the existence check, so a missing file never
                    // empties a list the caller already holds.
                    L.Clear();
                    // This file is decoded with code page 1252. Notecli uses ISO-8859-1, and the
                    // other readers here use FileToArray's overload without an encoding.
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath, Encoding.GetEncoding(1252))) {
                        // Empty lines create no object and do not advance RigaF.
                        if (S1 != "") {
                            RigaF++;
                            // Campo buffers comma-split pieces until they make one field. Nc is
                            // the 1-based position of the last completed field and selects the
                            // switch case.
                            String Campo = ""; int Nc = 0; PELLEDEX.Models.MAGART M = new PELLEDEX.Models.MAGART();
                            // A plain split also cuts inside fields that contain commas; the loop
                            // below joins such pieces back into one field.
                            String[] campi = S1.Split(',');
                            // Preset so that GestioneLotti is 1 when a line has fewer than 39
                            // fields. Field 39, when present, overwrites it.
                            M.GestioneLotti = 1;
                            foreach (String Campi in campi) {
                                try {
                                    // The new piece is appended to any text still buffered from
                                    // earlier pieces of the same field.
                                    Campo += Campi;
                                    // While ConcatenaSeVirgola returns true the field is not
                                    // finished: Nc does not move and the next piece is appended.
                                    // If the line ends in this state, the buffered text is never
                                    // assigned to any property.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    // Nc is raised before the conversion, so a field whose
                                    // conversion throws still uses up its position and later
                                    // fields keep their numbers.
                                    Nc++;
                                    // The cases follow the column list above. Positions beyond 42
                                    // match no case and are dropped, and missing trailing
                                    // positions leave their properties at the model defaults.
                                    switch (Nc) {
                                        case 1:
                                            M.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            M.UnitaMisura = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 4:
                                            M.GruppoMagazzino = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 5:
                                            // Positions 5 to 13 are the nine price lists, all
                                            // parsed as decimals by ConvertiADecimal.
                                            M.Listino1 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 6:
                                            M.Listino2 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 7:
                                            M.Listino3 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 8:
                                            M.Listino4 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 9:
                                            M.Listino5 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 10:
                                            M.Listino6 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 11:
                                            M.Listino7 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 12:
                                            M.Listino8 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 13:
                                            M.Listino9 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 14:
                                            M.CodiceIVA = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 15:
                                            // The three discounts at positions 15 to 17 go through
                                            // ConvertiASconto rather than ConvertiADecimal.
                                            M.Sconto1 = Func_Generiche.ConvertiASconto(Campo);
                                            break;
                                        case 16:
                                            M.Sconto2 = Func_Generiche.ConvertiASconto(Campo);
                                            break;
                                        case 17:
                                            M.Sconto3 = Func_Generiche.ConvertiASconto(Campo);
                                            break;
                                        case 18:
                                            M.Barcode = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 19:
                                            M.UnitaMisura1 = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 20:
                                            M.UnitaMisura2 = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 21:
                                            M.UnitaMisura3 = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 22:
                                            // The conversion factors at positions 22 to 24 pair
                                            // with the alternative units at positions 19 to 21 in
                                            // the same order.
                                            M.Fattore1 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 23:
                                            M.Fattore2 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 24:
                                            M.Fattore3 = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 25:
                                            M.CodiceCessionario = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 26:
                                            M.Pt1AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 27:
                                            M.Pt2AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 28:
                                            M.Pt3AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 29:
                                            M.Pt4AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 30:
                                            M.Pt5AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 31:
                                            M.Pt6AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 32:
                                            M.Pt7AR_LIST = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 33:
                                            M.FlagOmagiabile = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 34:
                                            M.TipoOmaggio = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 35:
                                            M.Quadratura = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 36:
                                            // NoPezzoZero, GestioneLotti, StampaNotePiede and
                                            // ShelfLife are the integer columns here, all read
                                            // with ConvertiAIntegr.
                                            M.NoPezzoZero = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 37:
                                            M.Classe = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 38:
                                            M.Peso = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 39:
                                            M.GestioneLotti = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 40:
                                            M.StampaNotePiede = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 41:
                                            // Field 41 is first converted to a string, then turned
                                            // into bytes by ByteFromString before it is stored.
                                            M.BLinkSchedaTecnica = Func_Generiche.ByteFromString(Func_Generiche.ConvertiAStringa(Campo));
                                            break;
                                        case 42:
                                            M.ShelfLife = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;

                                    }
                                    // Campo is reset after each conversion, successful or not, so
                                    // each logical field starts from an empty buffer.
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The message reads "[name |  Riga 4 | Campo 7 ] text"
                                    // followed by CRLF, for example. Nc already points at the
                                    // failed field, and parsing goes on with the next piece of the
                                    // same line.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    // Dropping the failed text keeps it from being glued onto the
                                    // front of the next field.
                                    Campo = "";
                                }

                            }
                            // Variants are always blank for articles loaded from this file,
                            // however many fields the line had.
                            M.Variante1 = "";
                            M.Variante2 = "";
                            // The row is added even when some fields failed or were missing.
                            L.Add(M);
                        }
                    }
                    // The move runs only after every line was read. If a
                    // non-NullReferenceException escapes earlier, the file stays at FilePath and
                    // is read again on the next call.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException that escapes the loop still moves the file and adds no
                // message, so the caller sees no error for it. Rows added before it remain in L.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Any other escaping exception adds one message without row or field, and this
                // branch does not move the file.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }

        /// <summary>
        /// Loads stock movements into MAGAZZINO objects. When CaricoLottoNonVendibile is true, a
        /// lot whose code equals the article code is marked non-sellable. The file handling and
        /// return value match Magart.
        /// </summary>
        public static String Magazzino(ref List<PELLEDEX.Models.MAGAZZINO> L, String FilePath, String FilePathBackup, Boolean CaricoLottoNonVendibile) {
            // RigaF counts non-empty lines only and is the row number in error messages.
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // A bad path makes the constructor throw, and the fixed label below is used
                // instead.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE MAGAZZINO";
            } catch {
                NomeFile = "FILE MAGAZZINO";
            }

            // The column comment states that no field is required; the null checks after the field
            // loop cover short lines.
            try {
                /*
                 * 1 - CODICE ARTICOLO
                    2 - CARICO
                    3 - VENDITA
                    4 - OMAGGIO
                    5 - RESO
                    6 - RETTIFICA POSITIVA
                    7 - RETTIFICA NEGATIVA
                    8 - ORDINATO
                    9 - CODICE LOTTO
                    10 - LOTTO NON VENDIBILE
                    11 - VARIANTE 1
                    12 - VARIANTE 2

                    Nessun campo è obbligatorio
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // Reached only when the file exists, so a missing file leaves the caller's
                    // list as it was.
                    L.Clear();
                    // Uses FileToArray's overload without an explicit encoding, unlike Magart.
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            // Campo, Nc and M are fresh for each line, so nothing carries over
                            // between rows.
                            String Campo = ""; int Nc = 0; PELLEDEX.Models.MAGAZZINO M = new PELLEDEX.Models.MAGAZZINO();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // A true result keeps the piece buffered and defers the field
                                    // to the next split piece.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    // Incremented before converting, so a failed field still
                                    // occupies its column number.
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // Positions 2 to 8 are the movement quantities, each a
                                            // decimal from ConvertiADecimal.
                                            M.Carico = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 3:
                                            M.Vendita = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 4:
                                            M.Omaggio = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 5:
                                            M.Reso = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 6:
                                            M.RettificaPositiva = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 7:
                                            M.RettificaNegativa = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 8:
                                            M.Ordinato = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 9:
                                            M.LOTTO = Func_Generiche.ConvertiAStringa(Campo);
                                            // With the option on, a lot whose trimmed code equals
                                            // the trimmed article code is marked non-sellable. For
                                            // example, article " A12" and lot "A12 " both trim to
                                            // "A12". This relies on field 1 having been read
                                            // earlier on the same line. If field 1 was missing or
                                            // failed, the comparison can throw; the catch below
                                            // logs it as field 9, and the LOTTO value already
                                            // assigned is kept.
                                            if (CaricoLottoNonVendibile)
                                                if (M.LOTTO.Trim() == M.CODICE_ARTICOLO.Trim()) {
                                                    M.LOTTO_NON_VENDIBILE = true;
                                                }
                                            break;
                                        case 10:
                                            // Field 10 comes after field 9 and overwrites the flag
                                            // set there. With article "A12", lot "A12" and field
                                            // 10 "0", the final value is false. Convert.ToBoolean
                                            // treats any nonzero number as true.
                                            M.LOTTO_NON_VENDIBILE = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Campo));
                                            break;
                                        case 11:
                                            M.VARIANTE1 = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 12:
                                            M.VARIANTE2 = Func_Generiche.ConvertiAStringa(Campo);
                                            break;

                                    }
                                    // Reset only after a successful conversion; the catch resets
                                    // it on failure.
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The row and field numbers locate the failed value, and the
                                    // remaining pieces of the line are still parsed.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Lines shorter than 9, 11 or 12 fields leave these properties unset.
                            // They are set to empty strings so that later code sees "" and never
                            // null.
                            if (M.LOTTO == null)
                                M.LOTTO = "";
                            if (M.VARIANTE1 == null)
                                M.VARIANTE1 = "";
                            if (M.VARIANTE2 == null)
                                M.VARIANTE2 = "";

                            // Stored even with failed fields, so L has one entry per non-empty
                            // line.
                            L.Add(M);
                        }
                    }
                    // The file is moved only after the whole read succeeds.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException outside the per-field try moves the file without
                // reporting anything.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Other failures are reported by file name only, and the file stays in place.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }
        /// <summary>
        /// Reads a two-column table of code and description into STDT_Maggrp objects. Any field
        /// after the second is ignored. The clear, error-reporting and move steps are the same as
        /// in Magart.
        /// </summary>
        public static String Maggrp(ref List<STDT_Maggrp> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // Throws on an unusable path; the catch supplies "FILE MAGGRP".
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE MAGGRP";
            } catch {
                NomeFile = "FILE MAGGRP";
            }
            try {
                /*
                 * 1 - CODICE
                 * 2 - DESCRIZIONE
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // The list is emptied only once the file is known to exist.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            // The object starts empty, so a line with only a code leaves
                            // Descrizione at its default.
                            String Campo = ""; int Nc = 0; STDT_Maggrp M = new STDT_Maggrp();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // Pieces are joined while ConcatenaSeVirgola returns true, so
                                    // a description with commas is still one field.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    // Only positions 1 and 2 have cases; later positions still
                                    // advance Nc but set nothing.
                                    switch (Nc) {
                                        case 1:
                                            M.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The row and field are reported, and Campo is cleared on the
                                    // next line so parsing continues.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Each non-empty line gives exactly one entry, whether or not its
                            // conversions succeeded.
                            L.Add(M);
                        }
                    }
                    // Moving the file after parsing means the same file is not loaded twice on
                    // later calls.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException still leads to the move, with no message added.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // The message for other errors carries no row or field, and the file is left where
                // it was.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }

        /// <summary>
        /// Loads per-document, per-customer and per-article quantity limits into
        /// STDT_MaxQtaVendibile. Position 4 is the maximum and position 5 the initial quantity,
        /// both decimals.
        /// </summary>
        public static String MaxQtavendibile(ref List<STDT_MaxQtaVendibile> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // Invalid paths fall through to the fixed "FILE MAXQTAVENDIBILE" label.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE MAXQTAVENDIBILE";
            } catch {
                NomeFile = "FILE MAXQTAVENDIBILE";
            }
            try {
                /*
                     1 - CODICE DOCUMENTO
                    2 - CODICE CLIENTE
                    3 - CODICE ARTICOLO
                    4 - QTA MASSIMA
                    5 - QTA INIZIALE
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // The previous contents of L are discarded only after the file has been found.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            // A new object for each line, so values never leak from one row into
                            // the next.
                            String Campo = ""; int Nc = 0; STDT_MaxQtaVendibile M = new STDT_MaxQtaVendibile();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // While this returns true the field continues into the next
                                    // split piece.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    // The three key columns are strings; the two quantities use
                                    // ConvertiADecimal.
                                    switch (Nc) {
                                        case 1:
                                            M.CodiceDocumento = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.CodiceCliente = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            M.CodiceArticolo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 4:
                                            M.QtaMax = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 5:
                                            M.QtaIniziale = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // A bad quantity is reported with its row and column, and the
                                    // row is still kept with that quantity unset.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Added whether or not any conversion failed.
                            L.Add(M);
                        }
                    }
                    // Reached only if no exception escaped the loop.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException moves the file with no message.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Other exceptions produce one file-level message and leave the file unmoved.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }
        /// <summary>
        /// Loads agent notes into STDT_NoteAgente. Only the first field of each line is read, and
        /// each note is numbered by its order of arrival. There is no column list for this file.
        /// </summary>
        public static String NoteAgente(ref List<STDT_NoteAgente> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // The fixed "FILE NOTEAGENTE" label is used when the path cannot be parsed.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE NOTEAGENTE";
            } catch {
                NomeFile = "FILE NOTEAGENTE";
            }
            try {
                if (System.IO.File.Exists(FilePath)) {
                    // Clearing L here is also what makes the numbering below start from 1.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            // Nc tracks completed fields, but only the first one is stored.
                            String Campo = ""; int Nc = 0; STDT_NoteAgente M = new STDT_NoteAgente();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // Commas inside the note are joined back while
                                    // ConcatenaSeVirgola returns true, so a note is not cut at its
                                    // first comma.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    // Fields after the first are counted but ignored.
                                    if (Nc == 1) {
                                        M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                        // L.Count is taken before this note is added, so with
                                        // three non-empty lines the notes get RIGA 1, 2 and 3, and
                                        // blank lines consume no number. If the conversion above
                                        // throws, RIGA is never set for that note.
                                        M.RIGA = L.Count + 1;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // A failed first field is reported with Campo 1.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Every non-empty line is added, even one whose description failed.
                            L.Add(M);
                        }
                    }
                    // The source file is moved only after the full read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException still moves the file, and no message is produced.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Other exceptions are reported without a row number, and the file stays in place.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }
        /// <summary>
        /// Loads customer notes into STDT_Notecli. The line number for each note (position 3) comes
        /// from the file as an integer rather than being computed as in NoteAgente.
        /// </summary>
        public static String Notecli(ref List<STDT_Notecli> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // Invalid paths get the "FILE NOTECLI" label.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE NOTECLI";
            } catch {
                NomeFile = "FILE NOTECLI";
            }
            try {
                /*
                 * 1 - CODICE CLIENTE
                    2 - TIPO
                    3 - RIGA 
                    4 - DESCRIZIONE
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // The list is emptied only when the file exists.
                    L.Clear();
                    // This reader decodes the file as ISO-8859-1, unlike the other readers in this
                    // group.
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath, Encoding.GetEncoding("iso-8859-1"))) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_Notecli M = new STDT_Notecli();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // A true return keeps the piece buffered so that a description
                                    // with commas stays whole.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CodiceCliente = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.Tipo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // Riga is read with ConvertiAIntegr; a value it cannot
                                            // convert is reported with Campo 3.
                                            M.Riga = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 4:
                                            M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // Failed conversions are listed with row and column, and the
                                    // rest of the line is still read.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // One entry is stored for each non-empty line, even when some of its
                            // fields failed.
                            L.Add(M);
                        }
                    }
                    // Moved after parsing, so the file is not processed again.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException moves the file without reporting anything.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // The generic failure message names only the file, which is then left unmoved.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }
        /// <summary>
        /// Loads customer-and-article notes into STDT_NotecliArt. Positions are customer code,
        /// article code, integer line number and description, and the file is read with the default
        /// overload.
        /// </summary>
        public static String NotecliArt(ref List<STDT_NotecliArt> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // The fixed "FILE NOTECLIART" label replaces the name when the path is unusable.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE NOTECLIART";
            } catch {
                NomeFile = "FILE NOTECLIART";
            }

            try {

                /*
                 * Nota
1 - codice cliente
2 - codice articolo
3 - riga 
4 - descrizione
               */

                if (System.IO.File.Exists(FilePath)) {
                    // The clear comes after the existence check, so a missing file keeps the old
                    // entries.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_NotecliArt M = new STDT_NotecliArt();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // Pieces are joined while ConcatenaSeVirgola returns true, so
                                    // only completed fields reach the switch.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CodiceCliente = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.CodiceArticolo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // The line number is integer-converted like in
                                            // Notecli; a failure leaves Riga at its default.
                                            M.Riga = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 4:
                                            M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                      
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The message identifies the failing row and column; parsing
                                    // resumes with the next piece.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Added even if some fields are missing.
                            L.Add(M);
                        }
                    }
                    // The move follows a complete read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // This branch moves the file and reports nothing.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // This branch reports the file and does not move it.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }

        /// <summary>
        /// Loads a code and description table into STDT_Notecon. Its parsing is the same as in
        /// Maggrp, and any field after the second is ignored.
        /// </summary>
        public static String Notecon(ref List<STDT_Notecon> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // An unusable path falls back to the "FILE NOTECON" label.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE NOTECON";
            } catch {
                NomeFile = "FILE NOTECON";
            }
            try {
                /*
                 * 1 - CODICE
                    2 - DESCRIZIONE
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // Clearing is skipped entirely when the file is absent.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_Notecon M = new STDT_Notecon();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // Only a completed field reaches the switch below.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;

                                    switch (Nc) {
                                        case 1:
                                            M.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }

                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The row and column of the failing value are written to the
                                    // error text.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Each non-empty line gives one entry.
                            L.Add(M);
                        }
                    }
                    // The file is moved only after the loop finishes.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException still moves the file, silently.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Other exceptions leave the file at FilePath and add a file-level message.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }
        /// <summary>
        /// Loads article offers into STDT_Offerte: a price, a validity range from ConvertiAData and
        /// a note. Nothing checks here that the start date precedes the end date.
        /// </summary>
        public static String Offerte(ref List<STDT_Offerte> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // The constructor throws on bad paths, and the catch uses "FILE OFFERTE".
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE OFFERTE";
            } catch {
                NomeFile = "FILE OFFERTE";
            }
            try {

                /*
                 * 1 - CODICE ARTICOLO
                    2 - PREZZO 
                    3 - INIZIO_VALIDITA'
                    4 - FINE_VALIDITA
                    5 - NOTE
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // Done after the existence check, so a missing file does not empty L.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_Offerte M = new STDT_Offerte();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // A note with commas is rebuilt from several pieces before it
                                    // is converted.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CodiceArticolo = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // The price is a decimal from ConvertiADecimal.
                                            M.Prezzo = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                        case 3:
                                            // Both dates go through ConvertiAData; a value it
                                            // rejects is reported with Campo 3 or Campo 4, and
                                            // that date stays at its default.
                                            M.DataInizio = Func_Generiche.ConvertiAData(Campo);
                                            break;
                                        case 4:
                                            M.DataFine = Func_Generiche.ConvertiAData(Campo);
                                            break;
                                        case 5:
                                            M.Note = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The error line pinpoints the row and column, and the
                                    // remaining fields are still read.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // The offer is kept even if a date or price failed.
                            L.Add(M);
                        }
                    }
                    // The file is moved once every line is parsed.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // This branch moves the file without reporting.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // This branch reports the file name and leaves the file in place.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }

        /// <summary>
        /// Loads payment terms into STDT_Pagament: code, description and a bank charge (position 3)
        /// parsed as a decimal.
        /// </summary>
        public static String Pagament(ref List<STDT_Pagament> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // Unparseable paths are labeled "FILE PAGAMENT".
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE PAGAMENT";
            } catch {
                NomeFile = "FILE PAGAMENT";
            }
            try {

                /*
                 * 1 - CODICE PAGAMENTO
                    2 - DESCRIZIONE
                    3 - SPESA BANCARIA
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // Cleared only when there is a file to replace the contents.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_Pagament M = new STDT_Pagament();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // A true return means the field continues in the next piece.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CODICE = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            M.Descrizione = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 3:
                                            // A charge that ConvertiADecimal cannot parse is
                                            // reported with Campo 3, and Spesa keeps its default.
                                            M.Spesa = Func_Generiche.ConvertiADecimal(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // Each failure adds one line with row and column.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // One entry is stored per non-empty line.
                            L.Add(M);
                        }
                    }
                    // Moved after a complete read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException moves the file with no error text.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Any other escaping error is reported without row details, and the file is not
                // moved.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }

            return strRet;
        }

        /// <summary>
        /// Loads per-customer payment options into STDT_PagXArt. Position 2 is an integer stored in
        /// Pag3060 and position 3 another payment code.
        /// </summary>
        public static String PagXArt(ref List<STDT_PagXArt> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // A bad path yields the "FILE PAGXART" label.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE PAGXART";
            } catch {
                NomeFile = "FILE PAGXART";
            }
            try {

                /*
                 * 1 - CODICE CLIENTE
                    2 - SOLO 30/60
                    3 - ALTRO PAGAMENTO
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // The clear runs only after the file is confirmed to exist.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_PagXArt M = new STDT_PagXArt();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // Fields that contain commas are rejoined here before
                                    // conversion.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CodiceCliente = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // ConvertiAIntegr supplies the value; a failure is
                                            // reported as Campo 2 and leaves Pag3060 at its
                                            // default.
                                            M.Pag3060 = Func_Generiche.ConvertiAIntegr(Campo);
                                            break;
                                        case 3:
                                            M.CodicePagamento = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // Failures are logged and parsing goes on with the next piece
                                    // of the line.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Each non-empty line adds one entry.
                            L.Add(M);
                        }
                    }
                    // The file moves only after all lines are read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // This branch moves the file and adds no message.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // This branch adds a file-level message and does not move the file.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }

        /// <summary>
        /// Loads each customer's last invoice date into STDT_PagUltimaFat, with the date parsed by
        /// ConvertiAData.
        /// </summary>
        public static String PagUltimaFat(ref List<STDT_PagUltimaFat> L, String FilePath, String FilePathBackup) {
            string strRet = ""; short RigaF = 0;
            string NomeFile = "";
            try {
                // Falls back to "FILE PAGULTIMAFAT" when the path is invalid.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                if (fileInfo != null)
                    NomeFile = fileInfo.Name;
                else
                    NomeFile = "FILE PAGULTIMAFAT";
            } catch {
                NomeFile = "FILE PAGULTIMAFAT";
            }
            try {

                /*
                 * 1 - CODICE CLIENTE
                    2 - DATA ULTIMA FATTURA
                 */

                if (System.IO.File.Exists(FilePath)) {
                    // Only emptied once the file is found.
                    L.Clear();
                    foreach (String S1 in Func_Generiche.FileToArray(FilePath)) {
                        if (S1 != "") {
                            RigaF++;
                            String Campo = ""; int Nc = 0; STDT_PagUltimaFat M = new STDT_PagUltimaFat();
                            String[] campi = S1.Split(',');
                            foreach (String Campi in campi) {
                                try {
                                    Campo += Campi;
                                    // Pieces are buffered until ConcatenaSeVirgola reports the
                                    // field complete.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Campo))
                                        continue;
                                    Nc++;
                                    switch (Nc) {
                                        case 1:
                                            M.CodiceCliente = Func_Generiche.ConvertiAStringa(Campo);
                                            break;
                                        case 2:
                                            // A date ConvertiAData cannot parse is reported as
                                            // Campo 2, and dataultima keeps its default.
                                            M.dataultima = Func_Generiche.ConvertiAData(Campo);
                                            break;
                                    }
                                    Campo = "";
                                    continue;
                                }
                                catch (Exception EX) {
                                    // The error line names the row and column, and the loop
                                    // continues.
                                    strRet += "[" + NomeFile + " |  Riga " + RigaF.ToString() + " | Campo " + Nc.ToString() + " ] " + EX.Message + "\r\n"; ;
                                    Campo = "";
                                }
                            }
                            // Stored even when the date failed.
                            L.Add(M);
                        }
                    }
                    // The move is the final step after a full read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }

            }
            catch (NullReferenceException) {
                // A NullReferenceException moves the file and reports nothing.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            } catch (Exception EX) {
                // Other exceptions are reported by file name, and the file is left in place.
                strRet += "[" + NomeFile + " ] " + EX.Message + "\r\n"; ;
            }
            return strRet;
        }
    }
}
