/*
 * Loads fixed-layout, comma-separated text files into caller-supplied lists of records, with one
 * importer per record type and every importer built on the same loop. An importer clears the list
 * only when the file exists. It splits each accepted line on commas and lets
 * Func_Generiche.ConcatenaSeVirgola decide when split pieces must be rejoined into one field. Each
 * completed field is then assigned by its 1-based position through the ConvertiA* helpers. A
 * conversion failure is caught for that field alone and appended to the returned text with the
 * file name, record ordinal and field position, and the record is still kept. After the last line,
 * the source file is moved to the backup path; the methods share no state and can run in any
 * order.
 */
using System;
using System.Collections.Generic;

namespace MeldaVia
{
    public partial class Func_TXT_TO_List
    {
        #region TXT_TO_LIST
        /// <summary>
        /// Reads one comma-separated file into L, one STDT_Canvas per non-empty line, and returns
        /// the accumulated error text. The return is "" when nothing failed or the file does not
        /// exist. The list is cleared only when the file exists, so a missing file leaves the
        /// previous content of L untouched.
        /// </summary>
        public static string Canvas(ref List<STDT_Canvas> L, string FilePath, string FilePathBackup)
        {

            // ret only ever grows by whole message lines ending in CRLF. An empty result therefore
            // means no message was produced, whether the import succeeded, the file was absent or
            // a NullReferenceException ended it.
            string ret = "";
            // Because L is cleared first and exactly one record is added per accepted line, the
            // message "Riga 3" refers to the record at L[2]. The counter is used only in messages
            // and never to index the list.
            Int16 numReg = 0;
            // FileName is used only to label error messages. It never affects which file is read
            // or which file is moved to the backup path.
            string FileName;
            // FileInfo throws on a null or malformed path, so a fixed label stands in as the file
            // name used in error messages.
            try
            {
                // For a valid path the label is just the last path component. For example, a
                // FilePath ending in "\in\canvas.txt" gives "canvas.txt" in every message.
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // An empty FilePath also ends up here, because FileInfo rejects an empty string.
                // File.Exists then returns false below, so nothing is read and ret stays empty.
                FileName = "FILE CANVAS";
            }


            try
            {
                // The file is moved to the backup location only after every line has been read. If
                // a non-null-reference exception escapes this block, the file stays in place and L
                // may hold only the records added before the failure.
                if (System.IO.File.Exists(FilePath))
                {
                    // Clearing happens before parsing, so after a failure part-way through, L
                    // holds a partial import, not the old data.
                    L.Clear();
                    // Each element returned by FileToArray is one candidate record. Col and numCol
                    // are declared inside the loop, so a field can never continue from one element
                    // into the next.
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped here. A line of spaces still
                        // produces a record, and numReg counts only the lines that were not
                        // skipped.
                        if (line != "")
                        {

                            // numReg is the ordinal of the non-empty line, not the physical line
                            // in the file, so "Riga" in messages can differ from the text-editor
                            // line number when blank lines are present.
                            numReg += 1;
                            // Col collects split pieces until ConcatenaSeVirgola reports a
                            // complete field. If a line ends while a join is still open, the
                            // collected text is never assigned to any property and is silently
                            // dropped.
                            string Col = "";
                            // numCol starts at 0 and reaches 1 on the first completed field, which
                            // matches the case labels below.
                            Int16 numCol = 0;
                            // A new record per line means values from one line can never leak into
                            // the next. Properties whose fields are missing or fail keep whatever
                            // the new instance starts with.
                            STDT_Canvas R = new STDT_Canvas();

                            // The fields are positional. A piece from Split is appended to Col,
                            // and while ConcatenaSeVirgola returns true the loop keeps joining the
                            // following pieces into the same field. numCol therefore counts
                            // completed fields, not split pieces.
                            foreach (string s in line.Split(','))
                            {
                                // The try surrounds a single field, so a bad value only loses that
                                // field. The record is still added below with whatever fields
                                // converted successfully.
                                try
                                {
                                    // The piece is appended exactly as Split returned it. Whether
                                    // the comma removed by Split reappears inside a joined field
                                    // depends only on what ConcatenaSeVirgola writes back into Col
                                    // through its ref parameter.
                                    Col += s;
                                    // If this call throws, numCol has not yet advanced. The
                                    // message then names the previous position, for example "Campo
                                    // 0" when the very first piece of a line fails here.
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    // numCol is incremented before conversion, so a failing field
                                    // is reported with its own 1-based position.
                                    numCol += 1;
                                    // Positions decide everything. A price written with a decimal
                                    // comma, such as 12,50, splits into two pieces and moves every
                                    // later field one place to the right unless ConcatenaSeVirgola
                                    // joins the pieces back together.
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Field 1 is the record code. No uniqueness check is
                                            // made, so two lines with the same code both end up in
                                            // L.
                                            R.CODICE = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.GruppoClienteCanvas = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            R.Descrizione = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 4:
                                            // A value that ConvertiADecimal cannot handle leaves
                                            // Prezzo unset and adds a "Campo 4" message. The
                                            // remaining fields of the line are still read.
                                            R.Prezzo = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 5:
                                            // Sconto is stored as converted, with no range check,
                                            // so a value such as 150 or a negative number is
                                            // accepted here.
                                            R.Sconto = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 6:
                                            // The start and end dates are converted independently.
                                            // Nothing here requires DataInizio to come before
                                            // DataFine, or requires either one to be present.
                                            R.DataInizio = Func_Generiche.ConvertiAData(Col);
                                            break;
                                        case 7:
                                            R.DataFine = Func_Generiche.ConvertiAData(Col);
                                            break;
                                        // Fields after the seventh are ignored.
                                        default:
                                            break;
                                    }
                                    // Resetting Col after a completed field is what separates one
                                    // field from the next. Without it, the next field would begin
                                    // with this field's text and be misassigned.
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Example message: "[canvas.txt |  Riga 3 | Campo 4 ]
                                    // <exception text>", one per failing field, each ending in
                                    // CRLF.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    // The reset here stops the failing text from prefixing the
                                    // next field. The foreach then carries on with the next piece
                                    // of the same line.
                                    Col = "";
                                }


                            }

                            // The record is added even when some of its fields failed to convert.
                            // Those properties keep their default values.
                            L.Add(R);

                        }

                    }

                    // This is reached even when many fields failed, because those failures never
                    // leave the inner handler. Field errors therefore never block the move to
                    // FilePathBackup.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                // This path adds nothing to ret and still moves the file to the backup path, as
                // after a completed import. L keeps whatever records were added before the
                // exception.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // Any other exception from outside the per-field handler, such as one from
                // FileToArray or MuoviFile, gives a single line with no row or field, for example
                // "[canvas.txt ] <exception text>".
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            // The result can hold any number of messages, one per failed field plus at most one
            // file-level line. Callers can split it on CRLF to list them.
            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_CanvasGruppo records: five positional fields,
        /// extras ignored, one error line per failing field.
        /// </summary>
        public static string CanvasGruppo(ref List<STDT_CanvasGruppo> L, string FilePath, string FilePathBackup)
        {

            // Error text for CanvasGruppo builds up exactly as in Canvas, but the messages carry
            // this file's own name or fallback label.
            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used only when FileInfo rejects FilePath.
                FileName = "FILE CANVASGRUPPO";
            }


            try
            {
                // When the file is absent, the caller's list keeps its earlier CanvasGruppo
                // records and the method returns an empty string.
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped. A line of spaces still becomes a
                        // record here, unlike in Caratteristiche and CaratteristicheArticoli.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // Each line produces one group record, whose fields are assigned by
                            // position.
                            STDT_CanvasGruppo R = new STDT_CanvasGruppo();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Field 1 is the code read as text. Nothing in this
                                            // method checks it against records loaded by Canvas.
                                            R.CodiceCanvas = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.Gruppo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            // NumeroElementi goes through the integer helper. If
                                            // that helper throws on text such as "abc", the count
                                            // keeps its initial value and the message reports
                                            // "Campo 3".
                                            R.NumeroElementi = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 4:
                                            // ImportoMinimo and ImportoMassimo are converted
                                            // independently. A line whose minimum is greater than
                                            // its maximum is accepted unchanged.
                                            R.ImportoMinimo = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 5:
                                            R.ImportoMassimo = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        default:
                                            // Fields from the sixth onward are read and then
                                            // discarded, so extra trailing columns cause no error.
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The group record is kept even if its amounts failed to convert.
                            L.Add(R);

                        }

                    }

                    // The move happens only after the whole file has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                // Just as in Canvas, a null reference during the import moves the file without
                // producing a message.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                // A file-level failure adds a single message line with no row or field numbers.
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            // The result is empty unless at least one message was added.
            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_CanvasElemento records with twelve positional
        /// fields. The switch has no default, so any further field simply matches no case and is
        /// ignored.
        /// </summary>
        public static string CanvasElemento(ref List<STDT_CanvasElemento> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo cannot parse FilePath.
                FileName = "FILE CANVASELEMENTO";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    // Earlier CanvasElemento records are discarded only once the file is known to
                    // exist.
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Whitespace-only lines are not skipped here, so they become records with
                        // at most field 1 set.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // The element record starts fresh for each accepted line.
                            STDT_CanvasElemento R = new STDT_CanvasElemento();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    // There is no default branch, so a thirteenth or later field
                                    // matches no case and is dropped without any message.
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Fields 1 and 2 hold the canvas code and group as
                                            // text. No link to CanvasGruppo data is checked here.
                                            R.CodiceCanvas = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.Gruppo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            R.CodiceArticolo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 4:
                                            R.RigaCanvas = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 5:
                                            R.Causale = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 6:
                                            // Fields 6 to 8 are decimals. Each converts on its
                                            // own, so a bad Sconto does not stop Quantita from
                                            // being set.
                                            R.PrezzoUnitario = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 7:
                                            R.Sconto = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 8:
                                            R.Quantita = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        // Fisso and Univoco are read as integers, not booleans,
                                        // unlike the flags in CauCliGru.
                                        case 9:
                                            R.Fisso = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 10:
                                            R.Univoco = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 11:
                                            // Variante1 and Variante2 are the last two positions.
                                            // A line with only ten fields leaves both unset
                                            // without any error.
                                            R.Variante1 = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 12:
                                            R.Variante2 = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Field errors here can report positions 1 through 12. A
                                    // non-integer Fisso, for example, reports "Campo 9".
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The element is kept with whatever fields did convert.
                            L.Add(R);

                        }

                    }

                    // The import file is moved to the backup path only after the loop has
                    // finished.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for CARATTERISTICHE records with two fields.
        /// </summary>
        public static string Caratteristiche(ref List<PELLEDEX.Models.CARATTERISTICHE> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This label names the file in messages when FileInfo rejects FilePath.
                FileName = "FILE CARATTERISTICHE";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    // Clearing happens only when the file exists, so a missing file leaves earlier
                    // CARATTERISTICHE entries in the list.
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Unlike most importers here, lines made only of whitespace are skipped
                        // too, and they do not advance numReg.
                        if (line.Trim() != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // A record is created only for lines that pass the trimmed-emptiness
                            // test.
                            PELLEDEX.Models.CARATTERISTICHE R = new PELLEDEX.Models.CARATTERISTICHE();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    // With no default branch, every field after the second is read
                                    // and then ignored.
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Only the emptiness test uses Trim. The field text
                                            // passed to ConvertiAStringa keeps any leading or
                                            // trailing spaces it had in the file.
                                            R.CODICE = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            // For example, "C01,Colore" sets CODICE from "C01" and
                                            // Descrizione from "Colore". A line reading just "C01"
                                            // leaves Descrizione unset and reports no error.
                                            R.Descrizione = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Because blank and space-only lines do not advance numReg,
                                    // "Riga" here counts only lines that contain visible text.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The record is added even if neither field converted.
                            L.Add(R);

                        }

                    }

                    // The source file is moved to the backup path only after the loop completes.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Caratteristiche, including skipping whitespace-only lines, for
        /// CARATTERISTICHE_ARTICOLI records with two fields.
        /// </summary>
        public static string CaratteristicheArticoli(ref List<PELLEDEX.Models.CARATTERISTICHE_ARTICOLI> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used only for messages from CaratteristicheArticoli.
                FileName = "FILE CARATTERISTICHE_ARTICOLI";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    // The list is emptied before parsing, so a failure part-way through leaves a
                    // partial set of links in it.
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Lines made only of spaces or tabs are skipped, as in Caratteristiche,
                        // and they do not advance numReg.
                        if (line.Trim() != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One link record is created per accepted line.
                            PELLEDEX.Models.CARATTERISTICHE_ARTICOLI R = new PELLEDEX.Models.CARATTERISTICHE_ARTICOLI();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    // Only two positions are used, and any further fields are
                                    // ignored because there is no default branch.
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Field 1 is the characteristic code and field 2 is
                                            // the article code. For example, "C01,ART9" links C01
                                            // to ART9. Repeated pairs are all added.
                                            R.CodiceCaratteristica = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.CodiceArticolo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Messages here can name only field 1 or field 2, or field 0
                                    // when the first join check throws.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // A link record is added even if one of its codes failed to convert.
                            L.Add(R);

                        }

                    }

                    // The move to the backup path happens after the last link line has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_CauCliGru records. Fields 4 to 8 are enabled
        /// flags stored in the file as integers.
        /// </summary>
        public static string CauCliGru(ref List<STDT_CauCliGru> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo rejects FilePath.
                FileName = "FILE CAUCLIGRU";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped, so a line of spaces becomes a
                        // record with at most CodiceCliente set.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One customer, article-group and document rule is built per line.
                            STDT_CauCliGru R = new STDT_CauCliGru();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Fields 1 to 3 are text keys. Nothing here checks
                                            // that the combination is unique across lines.
                                            R.CodiceCliente = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.GruppoArticolo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            R.CodiceDocumento = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        // Convert.ToBoolean on a number gives false for 0 and true
                                        // for any other value. For example, "2" enables the flag
                                        // just like "1".
                                        case 4:
                                            R.VenditaAbilitata = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));                                            
                                            break;
                                        case 5:
                                            // Fields 5 to 8 follow the same integer-to-boolean
                                            // rule as field 4. If a flag fails to convert, that
                                            // flag keeps its initial value and the message names
                                            // its own position.
                                            R.ResoAbilitata = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 6:
                                            R.SostituitoAbilitata = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 7:
                                            R.OmaggioConRivalsaAbilitata = Convert.ToBoolean( Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 8:
                                            R.OmaggioSenzaRivalsaAbilitata = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 9:
                                            // CodiceArticolo comes after the five flags, at
                                            // position 9. A line with only eight fields leaves it
                                            // unset without any message.
                                            R.CodiceArticolo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        // Fields from the tenth onward are read and then ignored.
                                        default:
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The rule record is kept even when some flags failed, and those flags
                            // keep their initial values.
                            L.Add(R);

                        }

                    }

                    // The CauCliGru file is moved to the backup path only after the loop ends.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_Cessionari records.
        /// </summary>
        public static string Cessionari(ref List<STDT_Cessionari> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used in messages when FileInfo rejects FilePath.
                FileName = "FILE CESSIONARI";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped in this importer.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One assignee record is created per accepted line.
                            STDT_Cessionari R = new STDT_Cessionari();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    // For example, "X,C001,C900,K7" sets CODICE_CLIENTE to "C001",
                                    // CODICE_CESSIONARIO to "C900" and CodiceClientePerCessionario
                                    // to "K7". The "X" is counted as field 1 and discarded.
                                    switch (numCol)
                                    {
                                        // The first field is read but deliberately matched by no
                                        // case, so the data starts at the second field.
                                        case 2:
                                            R.CODICE_CLIENTE = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            R.CODICE_CESSIONARIO = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 4:
                                            R.CodiceClientePerCessionario = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        // The default branch absorbs both field 1 and any fields
                                        // after the fourth.
                                        default:
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Only fields 2 to 4 go through conversions, so a conversion
                                    // message here names position 2, 3 or 4.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The record is added even if every mapped field failed.
                            L.Add(R);

                        }

                    }

                    // The file is moved to the backup path once the whole file has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_DescOmaggi records, with the code normalized when
        /// it is numeric.
        /// </summary>
        public static string DescOmaggi(ref List<STDT_DescOmaggi> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo rejects FilePath.
                FileName = "FILE DESCOMAGGI";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped in this importer.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One description record is created per accepted line.
                            STDT_DescOmaggi R = new STDT_DescOmaggi();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    switch (numCol)
                                    {
                                        case 1:
                                            // g starts as a copy of the field text. Col itself is
                                            // cleared after the switch as usual.
                                            var g = Col;
                                            // A numeric code is round-tripped through Int32, which
                                            // drops leading zeros, so "007" becomes "7" and
                                            // matches a code written as "7". A value outside the
                                            // Int32 range makes Convert.ToInt32 throw; that is
                                            // reported as a field error and CODICE stays unset.
                                            if (Func_Generiche.IsNumeric(g))
                                            {
                                                g = Convert.ToInt32(g).ToString();

                                            }
                                            // The code is wrapped in single quotes before
                                            // conversion, unlike the raw Col passed for the other
                                            // fields.
                                            R.CODICE = Func_Generiche.ConvertiAStringa("'" + g + "'");
                                            break;
                                        case 2:
                                            // DESCRIZIONE is passed on raw, without the quote
                                            // wrapping or numeric normalization applied to CODICE.
                                            R.DESCRIZIONE = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        // Fields after the second are ignored.
                                        default:
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // A failure while normalizing the code reports "Campo 1", and
                                    // the description in field 2 is still read.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // Records are added even when CODICE could not be set.
                            L.Add(R);

                        }

                    }

                    // The move happens after every line has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_Config records, except that no line is skipped.
        /// </summary>
        public static string Config(ref List<STDT_Config> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo rejects FilePath.
                FileName = "FILE CONFIG";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    // Earlier settings in the list are replaced only when the file exists.
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Every line, including an empty one, counts toward numReg and adds a
                        // record. An empty line yields one field with the empty text in GRUPPO and
                        // leaves the other fields at their defaults.
                        numReg += 1;
                        // With no skip test, Col and numCol are reset for every element, including
                        // empty ones.
                        string Col = "";
                        Int16 numCol = 0;
                        // One setting record is created per element, so L.Count always equals
                        // numReg after a full read.
                        STDT_Config R = new STDT_Config();

                        foreach (string s in line.Split(','))
                        {
                            try
                            {
                                Col += s;
                                if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                    continue;
                                numCol += 1;
                                // All five fields are text, so messages can come only from
                                // ConvertiAStringa or ConcatenaSeVirgola.
                                switch (numCol)
                                {
                                    case 1:
                                        R.GRUPPO = Func_Generiche.ConvertiAStringa(Col);
                                        break;
                                    case 2:
                                        // GRUPPO and CHIAVE are stored as read. Lines that repeat
                                        // the same pair are all added, and no check here picks one
                                        // of them.
                                        R.CHIAVE = Func_Generiche.ConvertiAStringa(Col);
                                        break;
                                    case 3:
                                        R.Descrizione = Func_Generiche.ConvertiAStringa(Col);
                                        break;
                                    case 4:
                                        // Vincolo is only stored as text. Nothing here checks
                                        // Valore against it.
                                        R.Vincolo = Func_Generiche.ConvertiAStringa(Col);
                                        break;
                                    case 5:
                                        R.Valore = Func_Generiche.ConvertiAStringa(Col);
                                        break;
                                    default:
                                        break;
                                }
                                Col = "";
                            }
                            catch (Exception ex)
                            {
                                // With no lines skipped, "Riga" here matches the element's
                                // position in what FileToArray returned.
                                ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                Col = "";
                            }


                        }

                        // A record is added for every element, including blank ones.
                        L.Add(R);



                    }

                    // The file is moved to the backup path after the loop ends.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_Disponibile availability records with seven
        /// positional fields.
        /// </summary>
        public static string Disponibile(ref List<STDT_Disponibile> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo rejects FilePath.
                FileName = "FILE DISPONIBILE";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped in this importer.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One availability record is created per accepted line.
                            STDT_Disponibile R = new STDT_Disponibile();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    switch (numCol)
                                    {
                                        case 1:
                                            // Several lines with the same CodiceArticolo become
                                            // separate records. Quantities are not merged here.
                                            R.CodiceArticolo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.Tipo = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            // DataConsegna goes through the date helper. On
                                            // failure it keeps its initial value and "Campo 3" is
                                            // reported.
                                            R.DataConsegna = Func_Generiche.ConvertiAData(Col);
                                            break;
                                        case 4:
                                            // Quantita is a decimal with no sign or range check.
                                            R.Quantita = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 5:
                                            R.Variante1 = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 6:
                                            R.Variante2 = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 7:
                                            // Lotto is the seventh and last mapped field. Shorter
                                            // lines leave it unset.
                                            R.Lotto = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        default:
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Field errors here can report positions 1 to 7.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The availability record is kept even with failed fields.
                            L.Add(R);

                        }

                    }

                    // The move to the backup path happens after the last line has been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_DistintaVersamento records with thirteen
        /// positional fields.
        /// </summary>
        public static string DistintaVersamento(ref List<STDT_DistintaVersamento> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo rejects FilePath.
                FileName = "FILE DISTINATVERSAMENTO";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped in this importer.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One deposit line record is created per accepted line.
                            STDT_DistintaVersamento R = new STDT_DistintaVersamento();

                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    switch (numCol)
                                    {
                                        case 1:
                                            // NumeroDistinta is read as an integer, while
                                            // NumeroFattura in field 3 stays text.
                                            R.NumeroDistinta = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 2:
                                            // The four date fields, at positions 2, 4 and 13, are
                                            // converted independently, with no ordering check
                                            // between them.
                                            R.DataFattura = Func_Generiche.ConvertiAData(Col);
                                            break;
                                        case 3:
                                            R.NumeroFattura = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 4:
                                            R.DataIncasso = Func_Generiche.ConvertiAData(Col);
                                            break;
                                        case 5:
                                            R.Codicecf = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 6:
                                            // ImportoIncassato is a decimal. It is not compared
                                            // with ImportoAssegno in field 12.
                                            R.ImportoIncassato = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 7:
                                            R.TipoDocumento = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 8:
                                            R.Descrizione = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 9:
                                            // ProgressivoIncasso is converted as a decimal, not as
                                            // an integer.
                                            R.ProgressivoIncasso = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        // CheckAssegno is kept as an integer rather than converted
                                        // to a boolean.
                                        case 10:
                                            R.CheckAssegno = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 11:
                                            // The cheque number and amount are read whatever
                                            // CheckAssegno holds.
                                            R.NumeroAssegno = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 12:
                                            R.ImportoAssegno = Func_Generiche.ConvertiADecimal(Col);
                                            break;
                                        case 13:
                                            R.DataValuta = Func_Generiche.ConvertiAData(Col);
                                            break;
                                        default:
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    // Messages here can report any of the 13 positions.
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The record is kept with whatever fields converted.
                            L.Add(R);

                        }

                    }

                    // The file is moved to the backup path after the loop finishes.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            return ret;
        }
        /// <summary>
        /// Same import scheme as Canvas, for STDT_Docana document types with up to 22 positional
        /// fields.
        /// </summary>
        public static string Docana(ref List<STDT_Docana> L, string FilePath, string FilePathBackup)
        {

            string ret = "";
            Int16 numReg = 0;
            string FileName;
            try
            {
                FileName = new System.IO.FileInfo(FilePath).Name;
            }
            catch
            {
                // This fallback label is used when FileInfo rejects FilePath.
                FileName = "FILE DOCANA";
            }


            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    L.Clear();
                    foreach (String line in Func_Generiche.FileToArray(FilePath))
                    {
                        // Only exactly empty lines are skipped in this importer.
                        if (line != "")
                        {

                            numReg += 1;
                            string Col = "";
                            Int16 numCol = 0;
                            // One document type record is created per accepted line.
                            STDT_Docana R = new STDT_Docana();
                            // Preset so that lines ending before field 22 leave CodiceEsenzione as
                            // "" rather than null.
                            R.CodiceEsenzione = "";
                            foreach (string s in line.Split(','))
                            {
                                try
                                {
                                    Col += s;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref Col))
                                        continue;
                                    numCol += 1;
                                    switch (numCol)
                                    {
                                        case 1:
                                            // CODICE_DOCUMENTO keeps the case used in the file.
                                            // Only TipoDocumento is upper-cased.
                                            R.CODICE_DOCUMENTO = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 2:
                                            R.Descrizione = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 3:
                                            // The upper-casing below uses the current culture,
                                            // because ToUpper is called without arguments.
                                            R.TipoDocumento = Func_Generiche.ConvertiAStringa(Col);
                                            // ConvertiAStringa can yield null here, so ToUpper is
                                            // guarded. The type code is stored upper-cased
                                            // whatever case the file uses.
                                            if (R.TipoDocumento != null)
                                                R.TipoDocumento = R.TipoDocumento.ToUpper();
                                            break;
                                        case 4:
                                            // Contatore and GeneraScadenze are kept as integers,
                                            // while the flags from field 10 onward become
                                            // booleans.
                                            R.Contatore = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 5:
                                            R.GeneraScadenze = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 6:
                                            R.ModuloMail = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 7:
                                            R.ModuloStampa = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 8:
                                            // The two copy counts are integers with no range
                                            // check, so zero or negative values are accepted.
                                            R.NumeroCopie = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        case 9:
                                            R.NumeroCopieContoCessione = Func_Generiche.ConvertiAIntegr(Col);
                                            break;
                                        // The flags in fields 10, 11, 12, 14, 16 and 17 follow the
                                        // integer rule: 0 is false, and any other number is true.
                                        case 10:
                                            R.FlagMail = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 11:
                                            R.MandaMailAzienda = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 12:
                                            R.MandaMailAnagrafica = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 13:
                                            // Enum.Parse is case-sensitive by default, so the text
                                            // is trimmed and upper-cased before matching the
                                            // member names. An unknown or empty name, or a null
                                            // from ConvertiAStringa reaching Trim, throws inside
                                            // the field try. That is reported as a field error and
                                            // TipoMail keeps its default. Enum.Parse also accepts
                                            // a numeric string.
                                            R.TipoMail = (TipoGenerazioneStampa)Enum.Parse( typeof(TipoGenerazioneStampa), Func_Generiche.ConvertiAStringa(Col).Trim().ToUpper());
                                            break;
                                        case 14:
                                            // FlagStampa is the print counterpart of FlagMail in
                                            // field 10 and uses the same integer rule.
                                            R.FlagStampa = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 15:
                                            // Parsed the same way as TipoMail, against the same
                                            // enum.
                                            R.TipoStampa = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), Func_Generiche.ConvertiAStringa(Col).Trim().ToUpper());
                                            break;
                                        case 16:
                                            R.RichiestaConfermaMail = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 17:
                                            // Fields 16 and 17 set the confirmation flags, using
                                            // the same 0-false, non-zero-true rule.
                                            R.RichiestaConfermaStampa = Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(Col));
                                            break;
                                        case 18:
                                            // Only corpo_mail gets the escape handling. In
                                            // oggetto_mail a backslash followed by n stays as two
                                            // literal characters.
                                            R.oggetto_mail = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 19:
                                            // The file cannot contain line breaks inside a field,
                                            // so the two-character sequence backslash-n is turned
                                            // into a real newline. For example, "Hello\nThanks"
                                            // becomes two lines.
                                            R.corpo_mail = Func_Generiche.ConvertiAStringa(Col).Replace("\\n", "\n");
                                            break;
                                        case 20:
                                            // Parsed into TipoLotto with the same trim, upper-case
                                            // and error rules as TipoMail.
                                            R.TipologiaVisualizzazioneLotti = (TipoLotto)Enum.Parse(typeof(TipoLotto), Func_Generiche.ConvertiAStringa(Col).Trim().ToUpper());
                                            break;
                                        case 21:
                                            // The file name format is stored as plain text, with
                                            // no validation here.
                                            R.FormatNomeFileStampaEmail = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        case 22:
                                            // When field 22 is present, it overwrites the empty
                                            // value set before the loop.
                                            R.CodiceEsenzione = Func_Generiche.ConvertiAStringa(Col);
                                            break;
                                        default:
                                            // Fields from the 23rd onward are ignored.
                                            break;
                                    }
                                    Col = "";
                                }
                                catch (Exception ex)
                                {
                                    ret += "[" + FileName + " |  Riga " + numReg + " | Campo " + numCol + " ] " + ex.Message + "\r\n";
                                    Col = "";
                                }


                            }

                            // The record is added even when enum or flag fields failed, and those
                            // fields keep their initial values.
                            L.Add(R);

                        }

                    }

                    // The Docana file is moved to the backup path once the whole file has been
                    // read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);

                }


            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret += "[" + FileName + " ] " + ex.Message + "\r\n";

            }

            // The result holds every collected message, or is empty if none was produced.
            return ret;
        }
        #endregion
    }
}
