/*
 * Reads and writes entries in a shared list of configuration records, each found by its group and
 * key pair, and hands the whole list to Func_Serializer.ListToXML with a file path after every
 * change. Each setter looks up the first record matching its group and key. If there is none, it
 * appends a new record holding group, key, description, an allowed-values string and an app tag;
 * if there is one, it overwrites only Valore. Booleans are stored as "1" or "0", strings are
 * trimmed, and the one date is stored as year-month-day text. The getters add a default record and
 * persist it the first time their key is missing, so every later call takes the read branch
 * instead. All methods work on the caller's list passed by ref, so one list and one path are
 * shared across calls.
 */
using System;
using System.Collections.Generic;

namespace MeldaVia
{
    public partial class Configurazioni
    {
        #region DataResetAutomaticoMonteOmaggioAgente

            /// <summary>
            /// Stores a date in the controls group under its own key. A first call creates the
            /// record and later calls overwrite only its Valore. The serializer runs on both paths,
            /// so each call ends with the whole list passed to ListToXML.
            /// </summary>
            public static void setDataResetAutomaticoMonteOmaggioAgente(ref List<STDT_Config> List_Config, String FileXmlConfig, DateTime value)
            {
                // FindIndex returns the index of the first record whose group and key both match,
                // or -1. If the list holds duplicate records for this pair, only the first one is
                // ever updated.
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kDataResetAutomaticoMonteOmaggioAgente);

                if (idxConfig == -1)
                {
                    // GRUPPO, CHIAVE, Descrizione and App are filled in only on this creation
                    // path. Later calls keep whatever those fields already hold, including values
                    // that came from the file.
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpControlli;
                    CurrentConfig.CHIAVE = kDataResetAutomaticoMonteOmaggioAgente;
                    CurrentConfig.Descrizione = "Data ultimo aggiornamento automatico reset monte omaggio agente (viene gestito per reset automatico)";
                    // Taking value.Date zeroes the time of day before formatting. Two calls on the
                    // same day at different hours therefore store identical text: a four-digit
                    // year, a two-digit month and a two-digit day joined by hyphens.
                    CurrentConfig.Valore = value.Date.ToString("yyyy-MM-dd");
                    CurrentConfig.App = "ALL";

                    // The new record is appended at the end of the list, so the next call's
                    // FindIndex finds it and takes the update path.
                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    // Reading the element, changing it and writing it back makes the update hold
                    // even if STDT_Config is a value type, where the indexer returns a copy. For a
                    // reference type the write-back just stores the same object again.
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = value.Date.ToString("yyyy-MM-dd");

                    List_Config[idxConfig] = CurrentConfig;
                }
                // Serialization comes after the list change on both paths. Because the list goes
                // by ref, anything ListToXML does to the reference also reaches the caller's
                // variable.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region RicercaAvanzataVisibile

            /// <summary>
            /// Stores the advanced search panel flag in the search group. Unlike the date setter,
            /// the record is created with Vincolo "0|1" and the app tag "ANDROID".
            /// </summary>
            public static void setRicercaAvanzataVisibile(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataVisibile);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpRicerche;
                    CurrentConfig.CHIAVE = kRicercaAvanzataVisibile;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione panello ricerca avanzata";
                    // Convert.ToInt32(bool) gives 1 for true and 0 for false, so Valore is always
                    // "1" or "0", one of the two options in Vincolo.
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ANDROID";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    // An existing record gets only its Valore replaced. Vincolo, Descrizione and
                    // App stay as they were when the record was created or loaded.
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region RicercaAvanzataImpostaVisibile

            /// <summary>
            /// Same flow as the panel flag above, under a different key in the same search group.
            /// Passing the wrong key constant here would overwrite the other flag's record without
            /// any error.
            /// </summary>
            public static void setRicercaAvanzataImpostaVisibile(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataImpostaVisibile);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpRicerche;
                    CurrentConfig.CHIAVE = kRicercaAvanzataImpostaVisibile;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione panello impostazioni ricerca avanzata";
                    // For example, a call with false on a list without this key appends a record
                    // with Valore "0". A later call with true finds that record and turns its
                    // Valore into "1".
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ANDROID";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region RicercaAvanzataColoraRigheDiverse

            /// <summary>
            /// Stores the row-colouring flag for article search in the search group, created with
            /// the "ANDROID" tag, as "1" or "0".
            /// </summary>
            public static void setRicercaAvanzataColoraRigheDiverse(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                // The lookup and the new record both use kRicercaColaraRigheDiverse, so reads of
                // this setting must look up that same constant.
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaColaraRigheDiverse);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpRicerche;
                    CurrentConfig.CHIAVE = kRicercaColaraRigheDiverse;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "In ricerca articoli colora righe diverse per Frequenti e Offerte";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ANDROID";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region RicercaAvanzataTipoOrdinamento

            /// <summary>
            /// Stores the sort type for article search as text. value.Trim() throws
            /// NullReferenceException on null, so callers must pass a non-null string.
            /// </summary>
            public static void setRicercaAvanzataTipoOrdinamento(ref List<STDT_Config> List_Config, String FileXmlConfig, String value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaTipoOrdinamento);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpRicerche;
                    CurrentConfig.CHIAVE = kRicercaTipoOrdinamento;
                    // Vincolo holds five pipe-separated options. The setter writes the trimmed
                    // text as given and does not compare it against this list, so callers must
                    // pass one of those options.
                    CurrentConfig.Vincolo = "DEFAULT|DESCRIZIONE|CODICE|GRUPPO_SOTTOGRUPPO_DESCRIZIONE|GRUPPO_SOTTOGRUPPO_CODICE";
                    CurrentConfig.Descrizione = "Tipo ordinamento ricerca articoli";
                    // Trimming removes surrounding whitespace, so " CODICE " is stored as
                    // "CODICE", which keeps the stored text equal to the option spelling.
                    CurrentConfig.Valore = value.Trim();
                    CurrentConfig.App = "ANDROID";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = value.Trim();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region RicercaAvanzataTipoFiltroCodice

            /// <summary>
            /// Stores the default filter type for the code field in the search group as trimmed
            /// text. A null value throws at Trim before the list or the file is touched.
            /// </summary>
            public static void setRicercaAvanzataTipoFiltroCodice(ref List<STDT_Config> List_Config, String FileXmlConfig, String value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataTipoFiltroCodice);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpRicerche;
                    CurrentConfig.CHIAVE = kRicercaAvanzataTipoFiltroCodice;
                    // Vincolo lists four pipe-separated options. This setter and the
                    // description-filter setter below share the same option string.
                    CurrentConfig.Vincolo = "$|_$|$_|=";
                    CurrentConfig.Descrizione = "In ricerca avanzata tipo filtro di default per codice";
                    CurrentConfig.Valore = value.Trim();
                    CurrentConfig.App = "ANDROID";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    // Only Valore changes on an existing record, and it gets the same trimming as
                    // on creation, so both paths store identical text for the same input.
                    CurrentConfig.Valore = value.Trim();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region RicercaAvanzataTipoFiltroDescrizione

            /// <summary>
            /// Stores the default filter type for the description field. Apart from the key and the
            /// description text, it follows the same steps and null rule as the code-filter setter.
            /// </summary>
            public static void setRicercaAvanzataTipoFiltroDescrizione(ref List<STDT_Config> List_Config, String FileXmlConfig, String value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataTipoFiltroDescrizione);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpRicerche;
                    CurrentConfig.CHIAVE = kRicercaAvanzataTipoFiltroDescrizione;
                    CurrentConfig.Vincolo = "$|_$|$_|=";
                    CurrentConfig.Descrizione = "In ricerca avanzata tipo filtro di default per descrizione";
                    CurrentConfig.Valore = value.Trim();
                    CurrentConfig.App = "ANDROID";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = value.Trim();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion

        #region DocumentoInputQuantita2

            /// <summary>
            /// Stores a document-group flag under kInputQuantita2, created with the app tag "ALL".
            /// The value is persisted through the same insert-or-update-then-serialize sequence.
            /// </summary>
            public static void setDocumentoInputQuantita2(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                // The group here is grpDocumento, so a record with the same CHIAVE in another
                // group is not matched and would not be updated.
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputQuantita2);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputQuantita2;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo quantità unità misura 3 in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputQuantita3

            /// <summary>
            /// Stores the document-group flag under kInputQuantita3. It differs from the previous
            /// setter only in key and description.
            /// </summary>
            public static void setDocumentoInputQuantita3(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputQuantita3);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputQuantita3;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo quantità unità misura 4 in inserimento righe documento";
                    // The stored text comes from the bool parameter, so no other value than "1" or
                    // "0" can reach Valore through this method.
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloPrezzo

            /// <summary>
            /// Stores the document-group flag for the price field under kInputPrezzo, as "1" or
            /// "0".
            /// </summary>
            public static void setDocumentoInputArticoloPrezzo(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputPrezzo);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputPrezzo;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo prezzo in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    // The update path keeps the record's position in the list, so the serialized
                    // order does not change when a flag is toggled.
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloPrezzoRichiesto

            /// <summary>
            /// Stores the flag under kInputPrezzoRichiesto, a key separate from kInputPrezzo, so
            /// the two price-related flags are set independently.
            /// </summary>
            public static void setDocumentoInputArticoloPrezzoRichiesto(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputPrezzoRichiesto);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputPrezzoRichiesto;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo prezzo richiesto in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloSconto

            /// <summary>
            /// Stores the discount field flag in the document group. On a list without the key, the
            /// first call appends the record and writes the file; later calls only flip Valore and
            /// write again.
            /// </summary>
            public static void setDocumentoInputArticoloSconto(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputSconto);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputSconto;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo sconto in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloNote

            /// <summary>
            /// Stores the row notes field flag under kInputNote in the document group.
            /// </summary>
            public static void setDocumentoInputArticoloNote(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputNote);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputNote;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo note riga in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    // Each call rewrites the whole file even when the value is unchanged, for
                    // example true set twice in a row.
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloLotto

            /// <summary>
            /// Stores the lot field flag under kInputLotto in the document group.
            /// </summary>
            public static void setDocumentoInputArticoloLotto(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputLotto);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputLotto;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo lotto in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloVariante1

            /// <summary>
            /// Stores the first variant field flag under kInputVariante1. The second variant has
            /// its own key and setter below.
            /// </summary>
            public static void setDocumentoInputArticoloVariante1(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputVariante1);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputVariante1;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo variante 1 in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoInputArticoloVariante2

            /// <summary>
            /// Stores the second variant field flag under kInputVariante2, with the same "0|1"
            /// constraint and "ALL" tag as the other document input flags.
            /// </summary>
            public static void setDocumentoInputArticoloVariante2(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputVariante2);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kInputVariante2;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione campo variante 2 in inserimento righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }

        #endregion

        #region DocumentoTotaliVisibiliRighe

            /// <summary>
            /// Stores the flag for the totals panel on document rows, in the document group under
            /// kTotaliVisibiliRighe.
            /// </summary>
            public static void setTotaliVisibiliRighe(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTotaliVisibiliRighe);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kTotaliVisibiliRighe;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione panello totali in righe documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoTotaliVisibiliArticoli

            /// <summary>
            /// Stores the flag for the totals panel during article selection, under its own key, so
            /// it is independent of the row totals flag.
            /// </summary>
            public static void setTotaliVisibiliArticoli(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTotaliVisibiliArticoli);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kTotaliVisibiliArticoli;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione panello totali in selezione articoli per documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region DocumentoTotaliVisibiliCanvas

            /// <summary>
            /// Stores the flag for the totals panel during canvas selection. It is the third of
            /// three separate totals flags, each with its own record.
            /// </summary>
            public static void setTotaliVisibiliCanvas(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTotaliVisibiliCanvas);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kTotaliVisibiliCanvas;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Visualizzazione panello totali in selezione canvas per documento";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region StampeVisualizzaReportPreferiti

            /// <summary>
            /// Stores, in the general group rather than the document group, whether the print
            /// function shows only favourite reports.
            /// </summary>
            public static void setStampeVisualizzaReportPreferiti(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                // Matching needs both grpGenerale and this key, so a record with the same key
                // under another group is left alone and a new one is appended.
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpGenerale && fa.CHIAVE == kStampeVisualizzaReportPreferiti);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpGenerale;
                    CurrentConfig.CHIAVE = kStampeVisualizzaReportPreferiti;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Nella funzione stampe visualizza solo stampe preferite";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region ReportFineGiornataVisualizzaSelezionati

            /// <summary>
            /// Stores, in the general group, whether the end-of-day report configuration shows only
            /// selected reports.
            /// </summary>
            public static void setReportFineGiornataVisualizzaSelezionati(ref List<STDT_Config> List_Config, String FileXmlConfig, bool value)
            {
                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpGenerale && fa.CHIAVE == kReportFineGiornataVisualizzaSelezionati);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpGenerale;
                    CurrentConfig.CHIAVE = kReportFineGiornataVisualizzaSelezionati;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Nella funzione configura report fine giornata visualizza solo stampe selezionate";
                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                }
                else
                {
                    STDT_Config CurrentConfig = List_Config[idxConfig];

                    CurrentConfig.Valore = Convert.ToInt32(value).ToString();

                    List_Config[idxConfig] = CurrentConfig;
                }
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
        #endregion
        #region IncassoTotaleIncassareDocumento

            /// <summary>
            /// Reads a document-group flag and returns false when its record is missing. In that
            /// case it first adds a record with Valore "0", so the stored default agrees with the
            /// returned value.
            /// </summary>
            public static bool getIncassoTotaleIncassareDocumento(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                // The default of false is what the method returns on the creation path, because
                // only the read path assigns returnValue.
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kIncassoTotaleIncassareDocumento);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kIncassoTotaleIncassareDocumento;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "In fase di incasso proponi importo totale da incassare su documento";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);

                    // The file is written only when a default record is added. Reading an existing
                    // record never serializes.
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    // Valore goes through Convert.ToInt32 then Convert.ToBoolean. "1" gives true,
                    // "0" gives false, and any non-zero integer such as "2" also gives true.
                    // Non-numeric text throws FormatException, and a null Valore converts to 0 and
                    // gives false.
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region DisablePrezzoFromListinoCustom

            /// <summary>
            /// Reads the flag for disabling the price when a custom price list applies. A missing
            /// record is added with "0" and saved, and the method returns false.
            /// </summary>
            public static bool getDisablePrezzoFromListinoCustom(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kDisablePrezzoFromListinoCustom);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kDisablePrezzoFromListinoCustom;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Disabilita prezzo quando c'è un listino personalizzato";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);

                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    // The caller's list is used as it stands; the file is not reread, so edits
                    // made to the file after the list was loaded are not seen here.
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region DisablePrezzoFromListinoCustomSconto

            /// <summary>
            /// Reads the discount counterpart of the previous flag under its own key. Missing-key
            /// handling and the conversion rules are the same.
            /// </summary>
            public static bool getDisablePrezzoFromListinoCustomSconto(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kDisablePrezzoFromListinoCustomSconto);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kDisablePrezzoFromListinoCustomSconto;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Disabilita sconto quando c'è un listino personalizzato per sconto";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);

                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region DisableIncassoSuDocumento

            /// <summary>
            /// Reads the flag for disabling collection on documents. On the first call with the key
            /// missing, the list grows by one record and the file is written before false is
            /// returned.
            /// </summary>
            public static bool getDisableIncassoSuDocumento(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kDisableIncassoSuDocumento);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kDisableIncassoSuDocumento;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Disabilita incasso su documento";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);

                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region ApplicaSempreOfferta

            /// <summary>
            /// Reads the flag for always applying an offer's price and discount. The default record
            /// stores "0", so it reads as false until someone changes it.
            /// </summary>
            public static bool getApplicaSempreOfferta(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kApplicaSempreOfferta);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kApplicaSempreOfferta;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Quando c'è un'offerta applica il prezzo e lo sconto dell'offerta e disabilita prezzo e sconto";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    // After this Add, a second call in the same session finds the record and
                    // returns Convert.ToBoolean(0), which is false, matching the first call's
                    // result.
                    List_Config.Add(CurrentConfig);

                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region PromozioniListinoComeOfferte

            /// <summary>
            /// Reads the flag for marking price list promotions as offers, with the same default of
            /// "0" and false.
            /// </summary>
            public static bool getPromozioniListinoComeOfferte(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kPromozioniListinoComeOfferte);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kPromozioniListinoComeOfferte;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Quando c'è una promozione in listino indicare come offerta";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);

                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region DisablePrezzoScontoInApplicaOfferta

            /// <summary>
            /// Reads the flag for always disabling price and discount when an offer is applied. The
            /// method name uses Disabilita while the region name uses Disable; the lookup depends
            /// only on the key constant.
            /// </summary>
            public static bool getDisabilitaPrezzoScontoInApplicaOfferta(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kDisabilitaPrezzoScontoInApplicaOfferta);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();
                    
                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kDisabilitaPrezzoScontoInApplicaOfferta;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Quando viene applicata un'offerta (con domanda) disabilita sempre campo prezzo e sconto";
                    CurrentConfig.Valore = "0";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);

                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                else
                {
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
        #region CalcMarginalitaEsclusoListiniPersOfferte

            /// <summary>
            /// Margin calculation that excludes custom price lists and offers. The entry is created
            /// with Valore "1", and that first call returns true to match it. Later reads return
            /// the stored value.
            /// </summary>
            public static bool getCalcMarginalitaEsclusoListiniPersOfferte(ref List<STDT_Config> List_Config, String FileXmlConfig)
            {
                // This initial false is overwritten on both paths: set to true when the record is
                // created, or set from Valore when it is found.
                bool returnValue = false;

                int idxConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kCalcMarginalitaEsclusoListiniPersOfferte);

                if (idxConfig == -1)
                {
                    STDT_Config CurrentConfig = new STDT_Config();

                    CurrentConfig = new STDT_Config();
                    CurrentConfig.GRUPPO = grpDocumento;
                    CurrentConfig.CHIAVE = kCalcMarginalitaEsclusoListiniPersOfferte;
                    CurrentConfig.Vincolo = "0|1";
                    CurrentConfig.Descrizione = "Calcola marginalità escludendo listini personalizzati e offerte";
                    CurrentConfig.Valore = "1";
                    CurrentConfig.App = "ALL";

                    List_Config.Add(CurrentConfig);
                    // Returning true here matches the "1" just stored, so the first call and later
                    // reads agree.
                    returnValue = true;

                    // An empty or whitespace-only path skips writing, but the record stays in the
                    // in-memory list, so the next call finds it and reads "1". A null path throws
                    // at Trim after the record has already been added.
                    if (FileXmlConfig.Trim().Length > 0)
                    {
                        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                    }
                }
                else
                {
                    // A stored "0" turns this off, and "1" or any other non-zero integer reads as
                    // true, by the same conversion as the other getters.
                    returnValue = Convert.ToBoolean(Convert.ToInt32(List_Config[idxConfig].Valore));
                }

                return returnValue;
            }
        #endregion
    }
}
