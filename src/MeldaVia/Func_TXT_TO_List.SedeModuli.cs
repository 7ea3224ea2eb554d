/*
 * Loads comma-separated text files into caller-owned lists, with one static method per file
 * layout. Each method reads lines through Func_Generiche.FileToArray, skips empty ones, splits on
 * commas and lets Func_Generiche.ConcatenaSeVirgola decide whether a piece joins the next one
 * before it counts as a field. Fields are taken by position, and a failed conversion adds a line
 * with file name, row and field number to the returned text while parsing continues. After the
 * file is processed, or a NullReferenceException stops it, the file is moved to the backup path.
 * An empty return means no error was recorded.
 */
using System;
using System.Collections.Generic;
using PELLEDEX.Models;
using System.IO;
using System.Linq;

namespace MeldaVia
{
    public partial class Func_TXT_TO_List
    {
        /// <summary>
        /// Applies box load and unload quantities from the file to the stock list L, matched by
        /// article code, lot and the two variants. With AzzeraMagSede true, every entry's CaricoBox
        /// and ScaricoBox is first reset to zero, so entries missing from the file end at zero;
        /// with false they keep their old values. Matching entries are overwritten, not summed, and
        /// unmatched rows become new entries. Returns the accumulated error text.
        /// </summary>
        public static string Mag_sedeToMagazzino(ref List<MAGAZZINO> L
                                        , string FilePath
                                        , string FilePathBackup
                                        , bool AzzeraMagSede
                                        )
        {
            // ret collects one line per error and stays empty when everything converts.
            string ret = "";
            // numrow counts only non-empty lines and is used just in error messages, so reported
            // rows skip blanks: with a blank second line, the third file line is reported as Riga
            // 2.
            short numrow = 0;
            string nomefile = "";

            try
            {
                // Constructing FileInfo throws on a null or malformed path; the catch then falls
                // back to a fixed label, so error messages still name a source.
                FileInfo mf = new FileInfo(FilePath);
                if (mf != null)
                {
                    nomefile = mf.Name;
                }
                else
                {
                    nomefile = "FILE MAGSEDETOMAGAZZINO";
                }
            }
            catch
            {
                nomefile = "FILE MAGSEDETOMAGAZZINO";
            }
            try
            {
                if (AzzeraMagSede)
                {
                    // ToList forces the lambda to run on every element; Select alone is deferred
                    // and would zero nothing. L is replaced by a new list holding the same
                    // objects, and through ref the caller's variable now refers to it.
                    L = L.Select(x => { x.CaricoBox = 0; x.ScaricoBox = 0; return x; }).ToList();
                }

                foreach (string stringa in Func_Generiche.FileToArray(FilePath))
                {
                    // Empty lines are skipped without advancing numrow or creating an entry.
                    if (stringa != "")
                    {
                        numrow = (short)(numrow + 1);

                        string a = "";
                        int numfield = 0;
                        string codarti = "";

                        // Quantities default to 0, so a row with a missing or unconvertible
                        // quantity still creates or overwrites an entry with zero.
                        decimal caricoBox = 0;
                        decimal scaricoBox = 0;

                        string lotto = "";
                        // The variant codes are not read from the file and stay empty, so the
                        // lookup below matches only entries whose VARIANTE1 and VARIANTE2 are null
                        // or empty.
                        string codiceVar1 = "";
                        string codiceVar2 = "";
                        foreach (string row in stringa.Split(','))
                        {
                            try
                            {
                                // a holds the field built so far; it is cleared after a field is
                                // consumed or fails conversion, so no failed text is carried into
                                // the next piece.
                                a = a + row;
                                // When ConcatenaSeVirgola returns true, the piece stays in a and
                                // the next comma piece is appended before the field is counted,
                                // which keeps one logical field together.
                                if (Func_Generiche.ConcatenaSeVirgola(ref a))
                                    continue;

                                // numfield is raised before conversion, so a failure reports the
                                // number of the failing field and the following field still gets
                                // its own position.
                                numfield = numfield + 1;

                                switch (numfield)
                                {
                                    case 1:
                                        codarti = Func_Generiche.ConvertiAStringa(a);
                                        break;
                                    case 2:
                                        caricoBox = Func_Generiche.ConvertiADecimal(a);
                                        break;
                                    case 3:
                                        scaricoBox = Func_Generiche.ConvertiADecimal(a);
                                        break;
                                    case 4:
                                        lotto = Func_Generiche.ConvertiAStringa(a);
                                        break;
                                    // Fields after the fourth are ignored.
                                    default:
                                        break;
                                }
                                a = "";
                            }
                            catch (Exception ex)
                            {
                                // The field's variable keeps its default, and the row is still
                                // applied below with that value.
                                ret = ret + "[" + nomefile + " |  Riga " + numrow.ToString() + " | Campo " + numfield.ToString() + " ] " + ex.Message + "\r\n";
                                a = "";
                            }
                        }

                        MAGAZZINO Mag = new MAGAZZINO();
                        // Null LOTTO or variants compare as empty text, so an entry with LOTTO
                        // null matches a row whose lot field is empty. With two rows for the same
                        // key, the first may create the entry and the second overwrites its
                        // quantities.
                        Mag = L.Find(m => m.CODICE_ARTICOLO == codarti
                                       && (m.LOTTO ?? "") == (lotto ?? "")
                                       && (m.VARIANTE1 ?? "") == (codiceVar1 ?? "")
                                       && (m.VARIANTE2 ?? "") == (codiceVar2 ?? ""));
                        if (Mag != null)
                        {
                            Mag.CaricoBox = caricoBox;
                            Mag.ScaricoBox = scaricoBox;
                        }
                        else
                        {
                            // A new entry starts with every movement counter and GiacenzaSede at
                            // zero and carries only the box quantities from the file.
                            Mag = new MAGAZZINO();
                            Mag.CODICE_ARTICOLO = codarti;
                            Mag.Carico = 0;
                            Mag.Vendita = 0;
                            Mag.Omaggio = 0;
                            Mag.Reso = 0;
                            Mag.RettificaPositiva = 0;
                            Mag.RettificaNegativa = 0;
                            Mag.Ordinato = 0;
                            Mag.LOTTO = lotto;
                            Mag.CaricoBox = caricoBox;
                            Mag.ScaricoBox = scaricoBox;
                            Mag.GiacenzaSede = 0;

                            Mag.VARIANTE1 = codiceVar1 ?? "";
                            Mag.VARIANTE2 = codiceVar2 ?? "";
                            L.Add(Mag);
                        }
                    }
                }
                // The file is moved only after all lines are applied; a general exception skips
                // this and leaves the file at FilePath.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException ends parsing without an error line, yet the file is
                // still moved, so rows after the failure are not read again from this path.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                // Other failures add a message without row or field, and the file stays where it
                // was.
                ret = ret + "[" + nomefile + " ] " + ex.Message + "\r\n";
            }
            return ret;
        }
        /// <summary>
        /// Rebuilds the reference list L from the file, where field 2 is codclifor and field 3 an
        /// article code. A reference is kept only when L1 holds an ANAGRAFE whose CODICE equals
        /// codclifor, and that ANAGRAFE's PtReferenze is then set to the same code. Returns the
        /// accumulated error text.
        /// </summary>
        public static string ProdbloccToRefernezeAnagrafe(ref List<STDT_Referenze> L
                                        , ref List<ANAGRAFE> L1
                                        , string FilePath
                                        , string FilePathBackup
                                        )
        {
            string ret = "";
            short numrow = 0;
            string nomefile = "";

            try
            {
                FileInfo mf = new FileInfo(FilePath);
                if (mf != null)
                {
                    nomefile = mf.Name;
                }
                else
                {
                    nomefile = "FILE PRODBLOCTOREFERENZEANAGRAFE";
                }
            }
            catch
            {
                nomefile = "FILE PRODBLOCTOREFERENZEANAGRAFE";
            }
            try
            {
                // L is cleared before reading, so if FileToArray or a later step throws, the
                // caller is left with an empty or partial list.
                L.Clear();

                foreach (string stringa in Func_Generiche.FileToArray(FilePath))
                {
                    if (stringa != "")
                    {
                        numrow = (short)(numrow + 1);

                        string a = "";
                        int numfield = 0;
                        string codclifor = "";
                        string codarticolo = "";
                        foreach (string row in stringa.Split(','))
                        {
                            try
                            {
                                a = a + row;
                                if (Func_Generiche.ConcatenaSeVirgola(ref a))
                                    continue;

                                numfield = numfield + 1;

                                switch (numfield)
                                {
                                    case 1:
                                        // Field 1 is converted and the result is not stored; its
                                        // only effect is an error line when the text does not
                                        // convert to an integer.
                                        Func_Generiche.ConvertiAIntegr(a);
                                        break;
                                    case 2:
                                        codclifor = Func_Generiche.ConvertiAStringa(a);
                                        break;
                                    case 3:
                                        codarticolo = Func_Generiche.ConvertiAStringa(a);
                                        break;
                                    default:
                                        break;
                                }
                                a = "";
                            }
                            catch (Exception ex)
                            {
                                ret = ret + "[" + nomefile + " |  Riga " + numrow.ToString() + " | Campo " + numfield.ToString() + " ] " + ex.Message + "\r\n";
                                a = "";
                            }
                        }

                        ANAGRAFE Anag = new ANAGRAFE();
                        // Rows whose codclifor has no ANAGRAFE in L1 add nothing and report
                        // nothing. Several rows with the same code add several references, all
                        // with that code in PtReferenze.
                        Anag = L1.Find(x => x.CODICE == codclifor);
                        if (Anag != null)
                        {
                            Anag.PtReferenze = codclifor;
                            STDT_Referenze referenza = new STDT_Referenze();
                            referenza.PtReferenze = codclifor;
                            referenza.CodiceArticolo = codarticolo;
                            L.Add(referenza); 
                        }

                    }
                }
                // The file moves only after every row is read; a general exception skips the move,
                // and L has already been cleared by then.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                ret = ret + "[" + nomefile + " ] " + ex.Message + "\r\n";
            }
            return ret;
        }

        /// <summary>
        /// Sets Pag3060 on every MAGART whose CODICE equals the row's first field. The list is not
        /// cleared, so articles absent from the file keep their current value, and a code matching
        /// no article changes nothing.
        /// </summary>
        public static string Art3060ToMagart(ref List<MAGART> L
                                        , string FilePath
                                        , string FilePathBackup
                                        )
        {
            string ret = "";
            short numrow = 0;
            string nomefile = "";

            try
            {
                FileInfo mf = new FileInfo(FilePath);
                if (mf != null)
                {
                    nomefile = mf.Name;
                }
                else
                {
                    nomefile = "FILE ART300TOMAGART";
                }
            }
            catch
            {
                nomefile = "FILE ART300TOMAGART";
            }
            try
            {
                foreach (string stringa in Func_Generiche.FileToArray(FilePath))
                {
                    if (stringa != "")
                    {
                        numrow = (short)(numrow + 1);

                        string a = "";
                        int numfield = 0;
                        string CodiceArticolo = "";
                        // Pag3060 defaults to 0, so a row whose second field fails to convert
                        // still writes 0 to the matching articles; for example, ABC,x records an
                        // error and sets Pag3060 of every ABC article to 0.
                        int Pag3060 = 0;
                        foreach (string row in stringa.Split(','))
                        {
                            try
                            {
                                a = a + row;
                                if (Func_Generiche.ConcatenaSeVirgola(ref a))
                                    continue;

                                numfield = numfield + 1;

                                switch (numfield)
                                {
                                    case 1:
                                        CodiceArticolo = Func_Generiche.ConvertiAStringa(a);
                                        break;
                                    case 2:
                                        Pag3060 = Func_Generiche.ConvertiAIntegr(a);
                                        break;
                                    default:
                                        break;
                                }
                                a = "";
                            }
                            catch (Exception ex)
                            {
                                ret = ret + "[" + nomefile + " |  Riga " + numrow.ToString() + " | Campo " + numfield.ToString() + " ] " + ex.Message + "\r\n";
                                a = "";
                            }
                        }
                        // FindAll also covers duplicate codes in L; when the file has several rows
                        // for a code, the last row read wins because each row overwrites.
                        foreach (MAGART Art in L.FindAll(x => x.CODICE == CodiceArticolo))
                        {
                            Art.Pag3060 = Pag3060;
                        }
                    }
                }
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (Exception ex)
            {
                ret = ret + "[" + nomefile + " ] " + ex.Message + "\r\n";
            }
            return ret;
        }
        /// <summary>
        /// Replaces L with one STDT_ModuliConfig per non-empty line, mapping 21 positional fields.
        /// The existence check comes first, so a missing file leaves L untouched and returns empty
        /// text. A record is added even when some fields failed, and those fields keep their
        /// default values.
        /// </summary>
        public static string List_ModuliConfig(ref List<STDT_ModuliConfig> L
                                                    , string FilePath
                                                    , string FilePathBackup
                                                    )
        {
            string ret = "";
            short numrow = 0;
            string nomefile = "";

            try
            {
                FileInfo mf = new FileInfo(FilePath);
                if (mf != null)
                {
                    nomefile = mf.Name;
                }
                else
                {
                    nomefile = "FILE MODULICONFIG";
                }
            }
            catch
            {
                nomefile = "FILE MODULICONFIG";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string stringa in Func_Generiche.FileToArray(FilePath))
                    {
                        if (stringa != "")
                        {
                            numrow = (short)(numrow + 1);

                            string a = "";
                            int numfield = 0;
                            STDT_ModuliConfig ModuliConfig = new STDT_ModuliConfig();
                            foreach (string row in stringa.Split(','))
                            {
                                try
                                {
                                    a = a + row;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref a))
                                        continue;

                                    numfield = numfield + 1;

                                    switch (numfield)
                                    {
                                        case 1:
                                            ModuliConfig.TIPODOCUMENTO = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 2:
                                            ModuliConfig.Descrizione = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 3:
                                            ModuliConfig.ModuloMail = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 4:
                                            ModuliConfig.ModuloStampa = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 5:
                                            ModuliConfig.NumeroCopie = Func_Generiche.ConvertiAIntegr(a);
                                            break;
                                        case 6:
                                            ModuliConfig.NumeroCopieContoCessione = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 7:
                                            // Convert.ToBoolean on an integer gives false only for
                                            // 0, so 2 or -1 also turns the flag on.
                                            ModuliConfig.FlagMail = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 8:
                                            ModuliConfig.MandaMailAzienda = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 9:
                                            ModuliConfig.MandaMailAnagrafica = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 10:
                                            // Enum.Parse here is case-sensitive against member
                                            // names, so after trimming and upper-casing only
                                            // upper-case member names can match; numeric text is
                                            // also accepted by Enum.Parse as a value. Unknown text
                                            // throws and is recorded as a field error.
                                            ModuliConfig.TipoMail = (TipoGenerazioneStampa)System.Enum.Parse(typeof(TipoGenerazioneStampa), Func_Generiche.ConvertiAStringa(a).Trim().ToUpper());
                                            break;
                                        case 11:
                                            ModuliConfig.FlagStampa = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 12:
                                            ModuliConfig.TipoStampa = (TipoGenerazioneStampa)System.Enum.Parse(typeof(TipoGenerazioneStampa), Func_Generiche.ConvertiAStringa(a).Trim().ToUpper());
                                            break;
                                        case 13:
                                            ModuliConfig.RichiestaConfermaMail = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 14:
                                            ModuliConfig.RichiestaConfermaStampa = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 15:
                                            ModuliConfig.oggetto_mail = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 16:
                                            // The two characters backslash and n in the file text
                                            // become a real newline, so Saluti\nGrazie becomes two
                                            // lines in the mail body.
                                            ModuliConfig.corpo_mail = Func_Generiche.ConvertiAStringa(a).Replace(@"\n", "\n");
                                            break;
                                        case 17:
                                            ModuliConfig.GeneraScadenze = Func_Generiche.ConvertiAIntegr(a);
                                            break;
                                        case 18:
                                            ModuliConfig.BloccoEmissione = Func_Generiche.ConvertiAIntegr(a);
                                            break;
                                        case 19:
                                            ModuliConfig.BloccoModifica = Func_Generiche.ConvertiAIntegr(a);
                                            break;
                                        case 20:
                                            // Uses the same upper-case parse as the other enum
                                            // fields, here against TipoLotto.
                                            ModuliConfig.TipologiaVisualizzazioneLotti = (TipoLotto)System.Enum.Parse(typeof(TipoLotto), Func_Generiche.ConvertiAStringa(a).Trim().ToUpper());
                                            break;
                                        case 21:
                                            ModuliConfig.FormatNomeFileStampaEmail = Func_Generiche.ConvertiAStringa(a);
                                            break;

                                        default:
                                            break;
                                    }
                                    a = "";
                                }
                                catch (Exception ex)
                                {
                                    ret = ret + "[" + nomefile + " |  Riga " + numrow.ToString() + " | Campo " + numfield.ToString() + " ] " + ex.Message + "\r\n";
                                    a = "";
                                }
                            }

                            // The record is added after the field loop, so a line with fewer than
                            // 21 fields gives a record whose missing members keep their defaults.
                            L.Add(ModuliConfig);
                        }
                    }

                    // The move happens only when the file existed and only after every line has
                    // been read.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret = ret + "[" + nomefile + " ] " + ex.Message + "\r\n";
            }
            return ret;
        }

        /// <summary>
        /// Follows the same pattern as List_ModuliConfig for STDT_FunzioniModuliStampe records with
        /// ten positional fields; L is cleared only when the file exists.
        /// </summary>
        public static string List_FunzioniModuliStampe(ref List<STDT_FunzioniModuliStampe> L
                                                    , string FilePath
                                                    , string FilePathBackup
                                                    )
        {
            string ret = "";
            short numrow = 0;
            string nomefile = "";

            try
            {
                FileInfo mf = new FileInfo(FilePath);
                if (mf != null)
                {
                    nomefile = mf.Name;
                }
                else
                {
                    nomefile = "FILE FUNZIONIMODULISTAMPE";
                }
            }
            catch
            {
                nomefile = "FILE FUNZIONIMODULISTAMPE";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string stringa in Func_Generiche.FileToArray(FilePath))
                    {
                        if (stringa != "")
                        {
                            numrow = (short)(numrow + 1);

                            string a = "";
                            int numfield = 0;
                            STDT_FunzioniModuliStampe FunzioniModuliStampe = new STDT_FunzioniModuliStampe();
                            // NameFileStampa starts as empty text, so a line with fewer than ten
                            // fields, or a failed tenth field, leaves it empty rather than unset.
                            FunzioniModuliStampe.NameFileStampa = "";
                            foreach (string row in stringa.Split(','))
                            {
                                try
                                {
                                    a = a + row;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref a))
                                        continue;

                                    numfield = numfield + 1;

                                    switch (numfield)
                                    {
                                        case 1:
                                            FunzioniModuliStampe.FUNZIONE = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 2:
                                            FunzioniModuliStampe.Modulo = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 3:
                                            // The trimmed, upper-cased text is parsed against
                                            // TipoGenerazioneStampa; a failure leaves TipoModulo
                                            // at its default and adds an error line.
                                            FunzioniModuliStampe.TipoModulo = (TipoGenerazioneStampa)System.Enum.Parse(typeof(TipoGenerazioneStampa), Func_Generiche.ConvertiAStringa(a).Trim().ToUpper());
                                            break;
                                        case 4:
                                            FunzioniModuliStampe.NumeroCopie = Func_Generiche.ConvertiAIntegr(a);
                                            break;
                                        case 5:
                                            // Any non-zero integer means true.
                                            FunzioniModuliStampe.RichiestaConfermaStampa = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 6:
                                            FunzioniModuliStampe.FlagMail = System.Convert.ToBoolean(Func_Generiche.ConvertiAIntegr(a));
                                            break;
                                        case 7:
                                            FunzioniModuliStampe.oggetto_mail = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 8:
                                            // Backslash-n sequences become newlines, as for
                                            // corpo_mail in List_ModuliConfig.
                                            FunzioniModuliStampe.corpo_mail = Func_Generiche.ConvertiAStringa(a).Replace(@"\n", "\n");
                                            break;
                                        case 9:
                                            FunzioniModuliStampe.destinatari = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 10:
                                            FunzioniModuliStampe.NameFileStampa = Func_Generiche.ConvertiAStringa(a);
                                            break;

                                        default:
                                            break;
                                    }
                                    a = "";
                                }
                                catch (Exception ex)
                                {
                                    ret = ret + "[" + nomefile + " |  Riga " + numrow.ToString() + " | Campo " + numfield.ToString() + " ] " + ex.Message + "\r\n";
                                    a = "";
                                }
                            }

                            L.Add(FunzioniModuliStampe);
                        }
                    }

                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret = ret + "[" + nomefile + " ] " + ex.Message + "\r\n";
            }
            return ret;
        }
        /// <summary>
        /// Replaces L with code and description pairs from the file, one STDT_GENERICO per
        /// non-empty line. Fields after the second are ignored, and a missing file leaves L
        /// unchanged.
        /// </summary>
        public static string List_Generico(ref List<STDT_GENERICO> L
                                                    , string FilePath
                                                    , string FilePathBackup
                                                    )
        {
            string ret = "";
            short numrow = 0;
            string nomefile = "";

            try
            {
                FileInfo mf = new FileInfo(FilePath);
                if (mf != null)
                {
                    nomefile = mf.Name;
                }
                else
                {
                    nomefile = "FILE LISTGENERICO";
                }
            }
            catch
            {
                nomefile = "FILE LISTGENERICO";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    L.Clear();

                    foreach (string stringa in Func_Generiche.FileToArray(FilePath))
                    {
                        if (stringa != "")
                        {
                            numrow = (short)(numrow + 1);

                            string a = "";
                            int numfield = 0;
                            STDT_GENERICO gen = new STDT_GENERICO();
                            foreach (string row in stringa.Split(','))
                            {
                                try
                                {
                                    a = a + row;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref a))
                                        continue;

                                    numfield = numfield + 1;

                                    switch (numfield)
                                    {
                                        case 1:
                                            gen.CODICE = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        case 2:
                                            gen.DESCRIZIONE = Func_Generiche.ConvertiAStringa(a);
                                            break;
                                        default:
                                            break;
                                    }
                                    a = "";
                                }
                                catch (Exception ex)
                                {
                                    ret = ret + "[" + nomefile + " |  Riga " + numrow.ToString() + " | Campo " + numfield.ToString() + " ] " + ex.Message + "\r\n";
                                    a = "";
                                }
                            }

                            // The entry is added even when a field failed, so a bad row still
                            // yields an entry with the failed member at its default.
                            L.Add(gen);
                        }
                    }

                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            catch (NullReferenceException)
            {
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            catch (Exception ex)
            {
                ret = ret + "[" + nomefile + " ] " + ex.Message + "\r\n";
            }
            return ret;
        }
    }
}
