using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;

namespace MeldaVia
{
    /// <summary>
    /// Classe di funzioni utilizzate per l'integrazione da Magazzino al Client
    /// </summary>
    public partial class Func_TXT_TO_List
    {
        #region From Magazzino To Client
        /// <summary>
        /// Prende la lista dei movimenti dal magazzino e aggiorna le relative giacenze con gli ultimi movimenti
        /// </summary>
        /// <returns> Restituisce un report di esito del processo, stringa vuota in caso di esito positivo</returns>
        public static string IntegrazioneToMagazzino(ref List<PELLEDEX.Models.MAGAZZINO> L, string FilePath, string FilePathBackup)
        {
            // Collects one line per problem, each ending in CRLF; an empty result means the whole
            // file was processed without errors.
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            // The file name only labels error messages; if it can't be read, a fixed label stands
            // in and processing still goes on.
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE INTEGRAZIONETOMAGAZZINO";
            }
            catch
            {
                NomeFile = "FILE INTEGRAZIONETOMAGAZZINO";
            }
            try
            {
                // All lines are loaded first; the file is moved to backup only after every line
                // has been applied to the list.
                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    // Blank lines are skipped without advancing the row counter.
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODICE_ARTICOLO = "";
                        string LOTTO = "";
                        decimal DOCGIAC_CONSISTENZA = 0;
                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        string CODICEVAR1 = "";
                        string CODICEVAR2 = "";
                        // Fields are positional: article code, quantity, lot, variant 1, variant
                        // 2. Fields past the fifth are ignored, and missing ones keep their
                        // default.
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                // Fragments pile up here until the helper says the field is
                                // complete, so a quoted value split by a comma still counts as one
                                // field.
                                TempRowVal += fld;
                                // While this returns true, the field index does not advance and
                                // the buffer is kept for the next fragment.
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                // The index names the field just completed; if a conversion
                                // throws, the buffer is cleared in the catch.
                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        DOCGIAC_CONSISTENZA = Func_Generiche.ConvertiADecimal(TempRowVal);
                                        break;
                                    case 3:
                                        LOTTO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 4:
                                        CODICEVAR1 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 5:
                                        CODICEVAR2 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                // A bad field is logged with its row and field number, and the row
                                // is still applied using the values read so far.
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }

                        // Aggiorno la lista delle giacenze riga per riga
                        MAGAZZINO MAG = new MAGAZZINO();
                        // The key is article, lot and both variants; a null variant and an empty
                        // one count as the same.
                        MAG = L.Find(p => p.CODICE_ARTICOLO == CODICE_ARTICOLO &&
                                p.LOTTO == LOTTO &&
                                (p.VARIANTE1 ?? "") == (CODICEVAR1 ?? "") && 
                                (p.VARIANTE2 ?? "") == (CODICEVAR2 ?? ""));

                        // A key not yet in the list gets a new row with empty variants instead of
                        // null, so later lookups with the same null-safe comparison find it.
                        if (MAG == null)
                        {
                            MAGAZZINO NewMAG = new MAGAZZINO();
                            NewMAG.CODICE_ARTICOLO = CODICE_ARTICOLO;
                            NewMAG.LOTTO = LOTTO;
                            NewMAG.VARIANTE1 = CODICEVAR1 ?? "";
                            NewMAG.VARIANTE2 = CODICEVAR2 ?? "";
                            L.Add(NewMAG);
                            // Aggiorno con il metodo concettualmente corretto
                            MAG = L.Find(p => p.CODICE_ARTICOLO == CODICE_ARTICOLO &&
                                p.LOTTO == LOTTO &&
                                (p.VARIANTE1 ?? "") == (CODICEVAR1 ?? "") && 
                                (p.VARIANTE2 ?? "") == (CODICEVAR2 ?? ""));
                        }

                        // Quantities are added, not assigned: two rows for the same key with 5 and
                        // 3 raise Carico by 8.
                        MAG.Carico += DOCGIAC_CONSISTENZA;

                    }
                }

                // The move happens only after a full pass, so a file that fails midway stays in
                // place and is read again next time.
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                // Any other failure stops the rest of the file, keeps the error and leaves the
                // file where it is.
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From Magazzino To Client Sede
        /// <summary>
        /// Prende la lista dei movimenti di SEDE dal magazzino e aggiorna le relative giacenze con gli ultimi movimenti
        /// </summary>
        /// <returns> Restituisce un report di esito del processo, stringa vuota in caso di esito positivo</returns>
        public static string IntegrazioneToMagart(ref List<PELLEDEX.Models.MAGART> ListMAGARTIntegrazione,
            ref List<PELLEDEX.Models.PROGRU1GRU2> ListPROGRU1GRU2Integrazione, string FilePath, string FilePathBackup)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            // The managers read data already stored on the device; the incoming rows go only into
            // the list passed in.
            MagartManager magartMng = new MagartManager();
            GruppoVariantiManager gVariantiMng = new GruppoVariantiManager();
            List<GRUPPOVARIANTI> ListaGruppiVarianti = new List<GRUPPOVARIANTI>();
            try
            {
                // If loading the variant groups fails, the list stays empty, so every row that has
                // both variants will be skipped.
                try
                {
                    ListaGruppiVarianti = gVariantiMng.GetGruppiVarianti();
                }
                catch (Exception ex)
                {
                    ERRORI = ERRORI + "[FILE INTEGRAZIONETOMAGART ] " + ex.Message + "\r\n";
                }
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE INTEGRAZIONETOMAGART";
            }
            catch
            {
                NomeFile = "FILE INTEGRAZIONETOMAGART";
            }
            try
            {
                if (File.Exists(FilePath))
                {
                    // This file is decoded as Windows-1252, unlike the others, which use the
                    // helper's default encoding.
                    foreach (string RowFile in Func_Generiche.FileToArray(FilePath, Encoding.GetEncoding(1252)))
                    {
                        if (!RowFile.Equals(""))
                        {
                            RIGA++;
                            // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                            string TempRowVal = "";
                            // Variabile temporanea per aggiornare l'indice dei campi
                            int IndiceCampi = 0;
                            // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                            // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                            MAGART Magart = new MAGART();
                            string[] campi = RowFile.Split(',');
                            // Lot handling defaults to 1 and changes only if the row has field 41.
                            Magart.GestioneLotti = 1;
                            // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                            foreach (string fld in campi)
                            {
                                try
                                {
                                    TempRowVal += fld;
                                    if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        IndiceCampi++;
                                    }

                                    // The field order is fixed by position; inserting a field
                                    // means renumbering every case after it.
                                    switch (IndiceCampi)
                                    {
                                        case 1:
                                            Magart.CODICE = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 2:
                                            Magart.Variante1 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 3:
                                            Magart.Variante2 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 4:
                                            Magart.Descrizione = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 5:
                                            Magart.UnitaMisura = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 6:
                                            Magart.GruppoMagazzino = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 7:
                                            Magart.Listino1 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 8:
                                            Magart.Listino2 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 9:
                                            Magart.Listino3 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 10:
                                            Magart.Listino4 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 11:
                                            Magart.Listino5 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 12:
                                            Magart.Listino6 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 13:
                                            Magart.Listino7 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 14:
                                            Magart.Listino8 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 15:
                                            Magart.Listino9 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 16:
                                            Magart.CodiceIVA = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 17:
                                            Magart.Sconto1 = Func_Generiche.ConvertiASconto(TempRowVal);
                                            break;
                                        case 18:
                                            Magart.Sconto2 = Func_Generiche.ConvertiASconto(TempRowVal);
                                            break;
                                        case 19:
                                            Magart.Sconto3 = Func_Generiche.ConvertiASconto(TempRowVal);
                                            break;
                                        case 20:
                                            Magart.Barcode = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 21:
                                            Magart.UnitaMisura1 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 22:
                                            Magart.UnitaMisura2 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 23:
                                            Magart.UnitaMisura3 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 24:
                                            Magart.Fattore1 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 25:
                                            Magart.Fattore2 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 26:
                                            Magart.Fattore3 = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 27:
                                            Magart.CodiceCessionario = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 28:
                                            Magart.Pt1AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 29:
                                            Magart.Pt2AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 30:
                                            Magart.Pt3AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 31:
                                            Magart.Pt4AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 32:
                                            Magart.Pt5AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 33:
                                            Magart.Pt6AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 34:
                                            Magart.Pt7AR_LIST = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 35:
                                            Magart.FlagOmagiabile = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 36:
                                            Magart.TipoOmaggio = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 37:
                                            Magart.Quadratura = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 38:
                                            Magart.NoPezzoZero = Func_Generiche.ConvertiAIntegr(TempRowVal);
                                            break;
                                        case 39:
                                            Magart.Classe = Func_Generiche.ConvertiAStringa(TempRowVal);
                                            break;
                                        case 40:
                                            Magart.Peso = Func_Generiche.ConvertiADecimal(TempRowVal);
                                            break;
                                        case 41:
                                            Magart.GestioneLotti = Func_Generiche.ConvertiAIntegr(TempRowVal);
                                            break;
                                        case 42:
                                            Magart.StampaNotePiede = Func_Generiche.ConvertiAIntegr(TempRowVal);
                                            break;
                                        case 43:
                                            // Field 43 is stored as bytes converted from the
                                            // string by the helper.
                                            Magart.BLinkSchedaTecnica = Func_Generiche.ByteFromString(Func_Generiche.ConvertiAStringa(TempRowVal));
                                            break;
                                    }
                                    TempRowVal = "";
                                }
                                catch (Exception ex)
                                {
                                    ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                    TempRowVal = "";
                                }
                            }

                            // A row is added only if its code and variant pair is not already
                            // stored; rows already added from this same file are not checked.
                            if (!magartMng.GetMagartVarianti(Magart.CODICE).Exists(e => (e.Variante1 == Magart.Variante1 && e.Variante2 == Magart.Variante2)))
                            {
                                //Controllo se il gruppo varianti in arrivo è tra quelli configurati
                                if (Magart.Variante1 != "" && Magart.Variante2 != "")
                                {
                                    GRUPPOVARIANTI gruppo1 = ListaGruppiVarianti.FirstOrDefault(f => f.CodiceVar == Magart.Variante1);
                                    // An unknown variant code skips the whole row without adding
                                    // an error, so the article is not added.
                                    if (gruppo1 == null) continue;
                                    GRUPPOVARIANTI gruppo2 = ListaGruppiVarianti.FirstOrDefault(f => f.CodiceVar == Magart.Variante2);
                                    if (gruppo2 == null) continue;
                                    // Each article and group pair is recorded only once per list,
                                    // however many variant rows share it.
                                    if (!ListPROGRU1GRU2Integrazione.Exists(e => (e.CodiceArticolo == Magart.CODICE
                                    && e.CodiceGruppo1 == gruppo1.CODICE 
                                    && e.CodiceGruppo2 == gruppo2.CODICE)))
                                    {
                                        ListPROGRU1GRU2Integrazione.Add(new PROGRU1GRU2()
                                        {
                                            CodiceArticolo = Magart.CODICE,
                                            CodiceGruppo1 = gruppo1.CODICE,
                                            CodiceGruppo2 = gruppo2.CODICE
                                        });
                                    }
                                    // The variants are appended to the description, e.g. article
                                    // with variants RED and XL becomes "Description (RED.XL)".
                                    Magart.Descrizione += " (" + Magart.Variante1 + "." + Magart.Variante2 + ")";
                                }
                                // Rows with no variants, or only one, are added with their
                                // description unchanged.
                                ListMAGARTIntegrazione.Add(Magart);
                            }

                        }
                    }
                    // Here the move is inside the existence check, so a missing file is neither
                    // read nor moved and no error comes back.
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                // A null-reference failure moves the file without checking that it exists.
                Func_Generiche.MuoviFile(FilePath, FilePathBackup);
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From Magazzino To Client DOCANA
        /// <summary>
        /// Aggiorna il contatore sui documenti di DOCANA confrontando la lista e aggiornando quindi riconciliando tutto
        /// </summary>
        /// <returns> Restituisce un report di esito del processo, stringa vuota in caso di esito positivo</returns>
        public static string IntegrazioneDocanaToDocana(ref List<STDT_Docana> L, string FilePath, string FilePathBackup)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE INTEGRAZIONEDOCANATODOCANA";
            }
            catch
            {
                NomeFile = "FILE INTEGRAZIONEDOCANATODOCANA";
            }
            try
            {
                // Each row carries a document code and a counter.
                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODICE_DOCUMENTO = "";
                        int CONTATORE = 0;
                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                TempRowVal += fld;
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODICE_DOCUMENTO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        CONTATORE = Func_Generiche.ConvertiAIntegr(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }

                        // Aggiorno il contatore del documento
                        foreach (STDT_Docana doc in L.FindAll(a => a.CODICE_DOCUMENTO == CODICE_DOCUMENTO.Trim()))
                        {
                            // The counter is overwritten, not added: the last row for a code wins.
                            doc.Contatore = CONTATORE;
                        }

                    }
                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From BOX To Magazzino
        /// <summary>
        /// Prende la lista dei movimenti dal magazzino e aggiorna le relative giacenze con gli ultimi movimenti
        /// </summary>
        /// <returns> Restituisce un report di esito del processo, stringa vuota in caso di esito positivo</returns>
        public static string IntegrazioneBoxToMagazzino(ref List<PELLEDEX.Models.MAGAZZINO> L, string FilePath, string FilePathBackup)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE INTEGRAZIONEBOXTOMAGAZZINO";
            }
            catch
            {
                NomeFile = "FILE INTEGRAZIONEBOXTOMAGAZZINO";
            }
            try
            {
                // Each row carries article code, quantity and lot; this file has no variant
                // fields.
                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODICE_ARTICOLO = "";
                        string LOTTO = "";
                        decimal DOCGIAC_CONSISTENZA = 0;

                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                TempRowVal += fld;
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        DOCGIAC_CONSISTENZA = Func_Generiche.ConvertiADecimal(TempRowVal);
                                        break;
                                    case 3:
                                        LOTTO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }

                        // Aggiorno la lista delle giacenze riga per riga
                        MAGAZZINO MAG = new MAGAZZINO();
                        // Matching uses only article and lot, so the first row found is taken
                        // whatever its variants are.
                        MAG = L.Find(p => p.CODICE_ARTICOLO == CODICE_ARTICOLO &&
                                p.LOTTO == LOTTO);

                        if (MAG == null)
                        {
                            // New rows from this file always get empty variants.
                            MAGAZZINO NewMAG = new MAGAZZINO();
                            NewMAG.CODICE_ARTICOLO = CODICE_ARTICOLO;
                            NewMAG.LOTTO = LOTTO;
                            NewMAG.VARIANTE1 = "";
                            NewMAG.VARIANTE2 = "";
                            L.Add(NewMAG);
                            // Aggiorno con il metodo concettualmente corretto
                            MAG = L.Find(p => p.CODICE_ARTICOLO == CODICE_ARTICOLO &&
                                p.LOTTO == LOTTO);
                        }

                        // Box loads are added to CaricoBox, kept apart from Carico; repeated rows
                        // for the same key add up.
                        MAG.CaricoBox += DOCGIAC_CONSISTENZA;

                    }
                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From Raffronto Monte Volontario To Anagrafe Clienti
        /// <summary>
        /// Sets each customer's gift allowance from rows of customer code and amount; the value is
        /// replaced, not added.
        /// </summary>
        public static string MonteOmaggioToAnagrafe(ref List<PELLEDEX.Models.ANAGRAFE> L, string FilePath, string FilePathBackup)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE MONTEOMAGGIOTOANAGRAFE";
            }
            catch
            {
                NomeFile = "FILE MONTEOMAGGIOTOANAGRAFE";
            }
            try
            {
                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODCLICF = "";
                        decimal MONTE = 0;
                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                TempRowVal += fld;
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODCLICF = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        MONTE = Func_Generiche.ConvertiADecimal(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }

                        // Aggiorno il monte omaggio del cliente
                        ANAGRAFE ANAG = L.Find(a => a.CODICE == CODCLICF);
                        // Codes not found among the customers are ignored without an error.
                        if (ANAG != null)
                            ANAG.MonteOmaggio = MONTE;
                    }
                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From Anagrafe Gruppo Cliente to Anagrafe
        /// <summary>
        /// Aggiunge all'anagrafe cliente, il gruppoClienteCanvas. Questo servirà per la gestione delle promo e delle campagne
        /// </summary>
        /// <returns>stringa vuota se l'integrazione va a buon fine</returns>
        public static string CanvasGruppoClienteToAnagrafe(ref List<PELLEDEX.Models.ANAGRAFE> L, string FilePath, string FilePathBackup)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE CANVASGRUPPOCLIENTETOANAGRAFE";
            }
            catch
            {
                NomeFile = "FILE CANVASGRUPPOCLIENTETOANAGRAFE";
            }
            try
            {
                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODCLICF = "";
                        string GruppoCliente = "";
                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                TempRowVal += fld;
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODCLICF = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        GruppoCliente = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }
                        // Aggiorno il gruppo cliente
                        ANAGRAFE ANAG;
                        {
                            // Unknown customers are skipped without an error; the next line runs
                            // only when a match exists.
                            if (!L.Exists(a => a.CODICE == CODCLICF))
                                continue;
                            ANAG = L.Find(a => a.CODICE == CODCLICF);
                        }
                        // The group is overwritten, so the last row for a customer wins.
                        ANAG.GruppoClienteCanvas = GruppoCliente;
                    }
                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From Campo Doccopie to Docana
        /// <summary>
        /// Aggiorna dopo l'integrazione il campo delle doccopie attraverso il docana
        /// </summary>
        /// <returns> Restituisce un report di esito del processo, stringa vuota in caso di esito positivo</returns>
        public static string DoccopieToDocana(ref List<STDT_Docana> L, string FilePath, string FilePathBackup)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE DOCCOPIETODOCANA";
            }
            catch
            {
                NomeFile = "FILE DOCCOPIETODOCANA";
            }
            try
            {
                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODICEDOC = "";
                        int NUMERO_COPIE = 0;
                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                TempRowVal += fld;
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODICEDOC = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        NUMERO_COPIE = Func_Generiche.ConvertiAIntegr(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }

                        // Aggiorno il numero copie del documento
                        STDT_Docana DOC = L.Find(a => a.CODICE_DOCUMENTO == CODICEDOC);
                        // Unknown document codes are ignored without an error.
                        if (DOC != null)
                            DOC.NumeroCopie = NUMERO_COPIE;
                    }
                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion

        #region From Giacsede To Magazzino
        /// <summary>
        /// Prende la lista dei movimenti dal magazzino e aggiorna le relative giacenze con gli ultimi movimenti
        /// </summary>
        /// <returns> Restituisce un report di esito del processo, stringa vuota in caso di esito positivo</returns>
        public static string GiacsedeToMagazzino(ref List<MAGAZZINO> L, string FilePath, string FilePathBackup, bool AzzeraGiacSede)
        {
            string ERRORI = "";
            // Mi salvo il riferimento alla riga del documento
            short RIGA = 0;
            // Carico le righe del file in un array
            string NomeFile = "";
            try
            {
                FileInfo fi1 = new FileInfo(FilePath);
                NomeFile = fi1?.Name ?? "FILE GIACSEDETOMAGAZZINO";
            }
            catch
            {
                NomeFile = "FILE GIACSEDETOMAGAZZINO";
            }
            try
            {
                // Zeroing runs before the file is read, so any article missing from the file ends
                // with head-office stock at zero.
                if (AzzeraGiacSede)
                {
                    // The same objects are changed in place; because the list is passed by ref,
                    // the caller's variable is set to the new list.
                    L = L.Select(x =>
                    {
                        x.GiacenzaSede = decimal.Zero;
                        return x;
                    }).ToList();
                }

                foreach (string RowFile in Func_Generiche.FileToArray(FilePath))
                {
                    if (!RowFile.Equals(""))
                    {
                        RIGA++;
                        // Variabile temporanea in cui salvare il contenuto sottoforma di stringa del singolo campo
                        string TempRowVal = "";
                        // Variabile temporanea per aggiornare l'indice dei campi
                        int IndiceCampi = 0;
                        // Dichiaro il nuovo documento riga e gli associo i campi corretti,
                        // ad ogni giro del ciclo successivo il documento sarà aggiornato coi campi della singola riga
                        string CODICE_ARTICOLO = "";
                        string LOTTO = "";
                        decimal GIACENZA = 0;
                        string CODICE_VAR1 = "";
                        string CODICE_VAR2 = "";
                        // Dalla stringa delle righe eseque lo split sulla virgola e analizza i campi
                        foreach (string fld in RowFile.Split(','))
                        {
                            try
                            {
                                TempRowVal += fld;
                                if (Func_Generiche.ConcatenaSeVirgola(ref TempRowVal))
                                {
                                    continue;
                                }
                                else
                                {
                                    IndiceCampi++;
                                }

                                switch (IndiceCampi)
                                {
                                    case 1:
                                        CODICE_ARTICOLO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 2:
                                        GIACENZA = Func_Generiche.ConvertiADecimal(TempRowVal);
                                        break;
                                    case 3:
                                        CODICE_VAR1 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 4:
                                        CODICE_VAR2 = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                    case 5:
                                        LOTTO = Func_Generiche.ConvertiAStringa(TempRowVal);
                                        break;
                                }
                                TempRowVal = "";
                            }
                            catch (Exception ex)
                            {
                                ERRORI = ERRORI + "[" + NomeFile + " |  Riga " + RIGA.ToString() + " | Campo " + IndiceCampi.ToString() + " ] " + ex.Message + "\r\n";
                                TempRowVal = "";
                            }
                        }

                        // Aggiorno la lista delle giacenze riga per riga
                        PELLEDEX.Models.MAGAZZINO MAG = new PELLEDEX.Models.MAGAZZINO();
                        {
                            // Every part of the key is compared null-safe except the article code.
                            MAG = L.Find(a => 
                            {
                                if (a.CODICE_ARTICOLO == CODICE_ARTICOLO)
                                {
                                    if ((a.LOTTO ?? "") == (LOTTO ?? ""))
                                    {
                                        if ((a.VARIANTE1 ?? "") == (CODICE_VAR1 ?? ""))
                                        {
                                            if ((a.VARIANTE2 ?? "") == (CODICE_VAR2 ?? ""))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                                return false;
                            });
                        }
                        if (MAG != null)
                        {
                            // Head-office stock is assigned, not added: the last row for a key
                            // wins.
                            MAG.GiacenzaSede = GIACENZA;
                        }
                        else
                        {
                            // A key not yet in the list gets a row with every movement set to
                            // zero, so only head-office stock carries a value.
                            MAG = new PELLEDEX.Models.MAGAZZINO();
                            MAG.CODICE_ARTICOLO = CODICE_ARTICOLO;
                            MAG.Carico = decimal.Zero;
                            MAG.Vendita = decimal.Zero;
                            MAG.Omaggio = decimal.Zero;
                            MAG.Reso = decimal.Zero;
                            MAG.RettificaPositiva = decimal.Zero;
                            MAG.RettificaNegativa = decimal.Zero;
                            MAG.Ordinato = decimal.Zero;
                            // The lot is stored as read, which can be null, while the variants
                            // always get an empty string in place of null.
                            MAG.LOTTO = LOTTO;
                            MAG.CaricoBox = decimal.Zero;
                            MAG.ScaricoBox = decimal.Zero;
                            MAG.GiacenzaSede = GIACENZA;
                            MAG.VARIANTE1 = CODICE_VAR1 ?? "";
                            MAG.VARIANTE2 = CODICE_VAR2 ?? "";
                            L.Add(MAG);
                        };
                    }
                }

                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // Nel caso in cui il file sia vuoto non faccio nulla
            catch (NullReferenceException)
            {
                if (File.Exists(FilePath))
                {
                    Func_Generiche.MuoviFile(FilePath, FilePathBackup);
                }
            }
            // In qualsiasi altro caso salvo il valore dell'errore ma non interrompo il processo
            catch (Exception ex)
            {
                ERRORI = ERRORI + "[" + NomeFile + " ] " + ex.Message + "\r\n";
            }

            return ERRORI;
        }
        #endregion
    }
}
