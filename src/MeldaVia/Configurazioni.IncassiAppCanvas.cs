/*
 * Reads typed settings from a flat list of STDT_Config entries, each found by its GRUPPO and
 * CHIAVE. Every getter except getDisabilitaRicezioneConfCentralizzate also seeds a missing entry:
 * it appends one with a default Valore, an allowed-values string in Vincolo where one is set, a
 * description and an App tag. Some getters then write the whole list to XML through
 * Func_Serializer.ListToXML. When the entry already exists, its Valore text is turned into a bool,
 * a decimal or an enum. The caller's list is changed in place, so later calls find the seeded
 * entry and read it instead of adding another.
 */
using System;
using System.Collections.Generic;

namespace MeldaVia
{
    public partial class Configurazioni
    {
    
        /// <summary>
        /// Returns the ESTRATTOCONTO flag under kIncassoLeggeAntiriciclaggio. If the entry is
        /// missing, it is added with Valore "0" and the method returns false. If the entry exists,
        /// its Valore is read as an integer and then as a bool. The decimal limit in
        /// getImportoMassimoIncassoContanti is described as applying only when this flag is on.
        /// </summary>
        public static bool getIncassoLeggeAntiriciclaggio(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            // FindIndex stops at the first entry matching both group and key, so any later
            // duplicates are ignored. It returns -1 when nothing matches, and that value selects
            // the seeding branch.
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kIncassoLeggeAntiriciclaggio));
            // Seeding branch: the new entry is appended to the caller's list, so the next call
            // takes the else branch and reads it.
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kIncassoLeggeAntiriciclaggio;
                // Vincolo only records the allowed values as text. Nothing in this method checks
                // Valore against it; the Convert calls in the else branch decide what is accepted.
                ele.Vincolo = "0|1";
                ele.Descrizione = "Blocco legge antiriciclaggio";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                // The list is saved only when a path is given. An empty or blank path leaves the
                // new entry in memory only. Trim is called on the argument, so a null path raises
                // NullReferenceException here, after the entry has already been added.
                if (FileXmlConfig.Trim().Length > 0)
                {
                    // The whole list is passed, not only the new entry, so the file is rewritten
                    // with every setting currently in memory.
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                // Valore is parsed as an integer, and any non-zero number counts as true.
                // Examples: "0" gives false, "1" or "2" gives true, and " 1 " also gives true
                // because surrounding spaces are allowed. "true" or "1.0" throws FormatException,
                // which is not caught here.
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the cash-collection limit. Unlike the bool getters, it returns a parsed value on
        /// both paths: a freshly seeded entry yields 1000, and an existing one yields its parsed
        /// Valore. Any parse failure is swallowed, and the method then returns 0.
        /// </summary>
        public static decimal getImportoMassimoIncassoContanti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            // new decimal() is 0m. It stays the result whenever Convert.ToDecimal throws, so 0 can
            // mean either "limit 0" or "unparsable value".
            decimal retValue = new decimal();

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kImportoMassimoIncassoContanti));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kImportoMassimoIncassoContanti;
                ele.Descrizione = "Importo massimo incassi contanti (solo se abilitato Incasso legge antiriciclaggio)";
                ele.Valore = "1000";
                ele.App = "ALL";
                List_Config.Add(ele);

                // This getter saves without checking the path, so an empty or null FileXmlConfig
                // goes straight to ListToXML.
                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati

                // Parses the default just stored, so the first call returns 1000 rather than 0.
                try
                {
                    retValue = Convert.ToDecimal(ele.Valore);
                }
                catch
                {

                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                try
                {
                    // Convert.ToDecimal uses the current culture. "1000" gives 1000 everywhere,
                    // but in a culture with a comma decimal separator "1000.50" parses differently
                    // or fails. On failure the catch leaves 0.
                    retValue = Convert.ToDecimal(ele.Valore);
                }
                catch
                {

                }
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// FileXmlConfig defaults to "", so a caller can omit it. The entry is then added in memory
        /// and the save step is skipped.
        /// </summary>
        public static bool getScadenzeZippyTop(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kScadenzeZippyTop));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kScadenzeZippyTop;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In estratto conto posiziona in alto alla lista le scadenze generate da documenti emessi con Zippy";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                // With the default "" argument this test is false, and nothing is written to disk.
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                // Same integer-then-bool conversion as the other flags: "0" gives false, any other
                // integer gives true, and non-numeric text throws.
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the ESTRATTOCONTO flag under kBloccoIncassoCiclicoPartitaVecchia. It seeds "0"
        /// and saves only when a path is given, like the other flag getters in this group.
        /// </summary>
        public static bool getBloccoIncassoCiclicoPartitaVecchia(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kBloccoIncassoCiclicoPartitaVecchia));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kBloccoIncassoCiclicoPartitaVecchia;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Blocca incasso da estratto conto con incasso ciclico e a partire dalla scadenza più vecchia";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                // A stored "1" returns true; a missing entry returns false on the call that
                // creates it.
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the ESTRATTOCONTO flag under kGestioneVersamentoIncassi.
        /// getExportVersamentoIncassiNonIncassati and getBloccaVersamentoIncassiRiferimentiData are
        /// described as depending on it, but this method reads only its own key.
        /// </summary>
        public static bool getGestioneVersamentoIncassi(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kGestioneVersamentoIncassi));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kGestioneVersamentoIncassi;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Gestione versamento incassi. Se selezionata dopo aver incassato si deve gestire l'incasso versato e non per poter inviare al gestionale la lista.";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the ESTRATTOCONTO flag under kExportVersamentoIncassiNonIncassati. It uses the
        /// same seed-or-read pattern with default "0".
        /// </summary>
        public static bool getExportVersamentoIncassiNonIncassati(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kExportVersamentoIncassiNonIncassati));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kExportVersamentoIncassiNonIncassati;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Se gestione versamento incassi in fase di trasmissione esporta nel file incassi anche quelli non versati marcando la riga con N";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the ESTRATTOCONTO flag under kBloccaVersamentoIncassiRiferimentiData. It uses
        /// the same seed-or-read pattern with default "0" and a conditional save.
        /// </summary>
        public static bool getBloccaVersamentoIncassiRiferimentiData(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kBloccaVersamentoIncassiRiferimentiData));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kBloccaVersamentoIncassiRiferimentiData;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Se gestione versamento incassi in fase di versamento ricevuta mezzo banca con riferimento data > alla data odierna blocca.";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the statement row ordering as a TipoOrdinamentoRigheDocumento value. The seed
        /// stores ASC.ToString(), so the text written and the default returned are the same enum
        /// member.
        /// </summary>
        public static TipoOrdinamentoRigheDocumento getTipoOrdinamentoEC(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            TipoOrdinamentoRigheDocumento retValue = TipoOrdinamentoRigheDocumento.ASC;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpESTRATTOCONTO && fa.CHIAVE == kTipoOrdinamentoEC));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpESTRATTOCONTO;
                ele.CHIAVE = kTipoOrdinamentoEC;
                ele.Vincolo = "ASC|DESC";
                ele.Descrizione = "Ordinamento righe estratto conto";
                // The default is taken from the enum name, so the stored text matches exactly what
                // Enum.Parse expects on a later read.
                ele.Valore = TipoOrdinamentoRigheDocumento.ASC.ToString();
                ele.App = "ALL";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // The text is trimmed and upper-cased before a case-sensitive Enum.Parse. For
                // example, " desc " becomes "DESC". Text that matches no member name or number
                // throws ArgumentException, which is not caught.
                retValue = (TipoOrdinamentoRigheDocumento)Enum.Parse(typeof(TipoOrdinamentoRigheDocumento), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// First of the APP-group getters; it seeds with App tag "ANDROID" instead of "ALL". This
        /// one saves with no path check, so FileXmlConfig must be usable by ListToXML.
        /// </summary>
        public static bool getDisplayKeyboardRigheDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDisplayKeyboardRigheDocumento));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kDisplayKeyboardRigheDocumento;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Visualizza tastiera in automatico in Righe Documento";
                ele.Valore = "0";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                // Unconditional save: every seeding call rewrites the file, whatever the path
                // argument holds.
                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the APP flag under kClearFilterArticoli, seeding "0" and saving without a path
        /// check.
        /// </summary>
        public static bool getClearFilterArticoli(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kClearFilterArticoli));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kClearFilterArticoli;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Pulisci filtro generico ricerca articoli dopo conferma inserimento prodotto";
                ele.Valore = "0";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                // Non-zero integers give true; text that is not an integer throws FormatException
                // to the caller.
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the APP flag under kDisplayRowRicercaScanDocumentoRighe. Its seeded Valore is
        /// "1", while retValue on the seeding path is the initial false.
        /// </summary>
        public static bool getDisplayRowRicercaScanDocumentoRighe(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDisplayRowRicercaScanDocumentoRighe));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kDisplayRowRicercaScanDocumentoRighe;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In righe documento visualizza riga di ricerca e SCAN con fotocamera device";
                ele.Valore = "1";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }


        /// <summary>
        /// Returns the APP flag under kDisplayBottoneResoOnOff. Its seeded Valore is "1" and it
        /// saves without a path check.
        /// </summary>
        public static bool getDisplayBottoneResoOnOff(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDisplayBottoneResoOnOff));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kDisplayBottoneResoOnOff;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In inserimento articoli in documento visualizza il bottone per abilitare l'inserimento dei Resi veloce (bottone RESI/OFF)";
                ele.Valore = "1";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Read-only lookup: a missing entry is not created, nothing is saved, and the result is
        /// false. FileXmlConfig is never read here.
        /// </summary>
        public static bool getDisabilitaRicezioneConfCentralizzate(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDisabilitaRicezioneConfCentralizzate));
            if (index >= 0)//trovato
            {
                // Only an existing entry can turn this on, for example Valore "1" gives true.
                // Non-numeric text throws.
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the margin display mode as a CalcolatriceTipoMargine value. It seeds "ENTRAMBI",
        /// matching the initial retValue, and saves only when a path is given.
        /// </summary>
        public static CalcolatriceTipoMargine getTotaliCalcolatriceTipoMargine(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            CalcolatriceTipoMargine retValue = CalcolatriceTipoMargine.ENTRAMBI;
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kTotaliCalcolatriceTipoMargine));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kTotaliCalcolatriceTipoMargine;
                ele.Vincolo = "TOTALE|PERCENTUALE|ENTRAMBI";
                ele.Descrizione = "In visualizzazione totali documento tipo visualizzazione margine documento";
                ele.Valore = "ENTRAMBI";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // Stored text is trimmed and upper-cased, so "percentuale" parses as PERCENTUALE.
                // Unknown text throws ArgumentException.
                retValue = (CalcolatriceTipoMargine)Enum.Parse(typeof(CalcolatriceTipoMargine), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the date filter for document management as a TipoFiltroGestioneDocumenti value.
        /// The seed and the initial retValue are both ULTIMI_7_GIORNI.
        /// </summary>
        public static TipoFiltroGestioneDocumenti getFiltroGestioneDocumenti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            TipoFiltroGestioneDocumenti retValue = TipoFiltroGestioneDocumenti.ULTIMI_7_GIORNI;
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kFiltroGestioneDocumenti));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kFiltroGestioneDocumenti;
                ele.Vincolo = "ULTIMI_7_GIORNI|INIZIO_MESE|NON_SELEZIONATO";
                ele.Descrizione = "Filtro data in gestione documenti";
                ele.Valore = "ULTIMI_7_GIORNI";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // Upper-casing lets "inizio_mese" match INIZIO_MESE. The underscore must still be
                // present, or parsing fails.
                retValue = (TipoFiltroGestioneDocumenti)Enum.Parse(typeof(TipoFiltroGestioneDocumenti), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the font style for customer-note messages as an AlertNoteCliFont value. The seed
        /// and the fallback are both DEFAULT.
        /// </summary>
        public static AlertNoteCliFont getAlertNoteCliFontStyle(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            AlertNoteCliFont retValue = AlertNoteCliFont.DEFAULT;
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kAlertNoteCliFontStyle));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kAlertNoteCliFontStyle;
                ele.Vincolo = "DEFAULT|MONOSPACE";
                ele.Descrizione = "In visualizzazione messaggio note cliente stile font";
                ele.Valore = "DEFAULT";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // " monospace" becomes "MONOSPACE" and parses. An empty Valore throws, because
                // Enum.Parse rejects empty text.
                retValue = (AlertNoteCliFont)Enum.Parse(typeof(AlertNoteCliFont), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns which field receives focus in the article popup, as an
        /// ItemFocusPopupArticoloInput value. It seeds "QUANTITA", matching the initial retValue.
        /// </summary>
        public static ItemFocusPopupArticoloInput getDocumentoCompletoPopupArticoloInput(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ItemFocusPopupArticoloInput retValue = ItemFocusPopupArticoloInput.QUANTITA;
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDocumentoCompletoPopupArticoloInput));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kDocumentoCompletoPopupArticoloInput;
                ele.Vincolo = "QUANTITA|QUANTITA_ULTERIORE|PREZZO";
                ele.Descrizione = "In inserimento documento di vendita con modalità completa nel popup di gestione associa il focus a";
                ele.Valore = "QUANTITA";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // Parsed with the same trim and upper-case step. "prezzo" becomes PREZZO; any name
                // outside the enum throws.
                retValue = (ItemFocusPopupArticoloInput)Enum.Parse(typeof(ItemFocusPopupArticoloInput), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns which screen opens first for a complete document, as a
        /// MascheraOpenDocumentoCompleto value. It seeds "NESSUNA", matching the initial retValue.
        /// </summary>
        public static MascheraOpenDocumentoCompleto getDocumentoCompletoApriMascheraDiretta(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            MascheraOpenDocumentoCompleto retValue = MascheraOpenDocumentoCompleto.NESSUNA;
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDocumentoCompletoApriMascheraDiretta));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kDocumentoCompletoApriMascheraDiretta;
                // The pipe-separated Vincolo is stored as plain text for the entry. Each name is
                // accepted only if MascheraOpenDocumentoCompleto defines a member of that exact
                // upper-case name.
                ele.Vincolo = "NESSUNA|SCHEDA_CLIENTE|TESTATA_DOCUMENTO|RIGHE_DOCUMENTO|SELEZIONE_ARTICOLI|SELEZIONE_ARTICOLI_DA_FREQUENTI|SELEZIONE_ARTICOLI_DA_OFFERTE|SELEZIONE_ARTICOLI_DA_LISTINI|SELEZIONE_ARTICOLI_DA_REFERENZE|SELEZIONE_ARTICOLI_DA_DISPONIBILI|SELEZIONE_CANVAS|ESTRATTO_CONTO";
                ele.Descrizione = "In emissione documento completo apri direttamente maschera (NESSUNA=Menù documento):";
                ele.Valore = "NESSUNA";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // "estratto_conto" is upper-cased to "ESTRATTO_CONTO" before parsing. A mis-spelt
                // name throws instead of falling back to NESSUNA.
                retValue = (MascheraOpenDocumentoCompleto)Enum.Parse(typeof(MascheraOpenDocumentoCompleto), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the default article-list filter for fast documents, as a
        /// DocumentoFastDefaultFiltro value. It seeds "TUTTI" and saves only with a non-empty path.
        /// </summary>
        public static DocumentoFastDefaultFiltro getDocumentoFastDefaultFiltro(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            DocumentoFastDefaultFiltro retValue = DocumentoFastDefaultFiltro.TUTTI;
            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpAPP && fa.CHIAVE == kDocumentoFastDefaultFiltro));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpAPP;
                ele.CHIAVE = kDocumentoFastDefaultFiltro;
                ele.Vincolo = "TUTTI|DISPONIBILI|FREQUENTI|OFFERTE|REFERENZE|INDOCUMENTO";
                ele.Descrizione = "In documento fast filtro di default per lista articoli";
                ele.Valore = "TUTTI";
                ele.App = "ANDROID";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];
                // Trim and upper-case, then Enum.Parse: " offerte " becomes OFFERTE. Unmatched
                // text throws ArgumentException.
                retValue = (DocumentoFastDefaultFiltro)Enum.Parse(typeof(DocumentoFastDefaultFiltro), ele.Valore.Trim().ToUpper());
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// First of the CANVAS-group flags. Each seeds "0" with App "ALL" and saves without
        /// checking FileXmlConfig.
        /// </summary>
        public static bool getDisplayIconaArticoliInCanvas(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpCANVAS && fa.CHIAVE == kDisplayIconaArticoliInCanvas));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpCANVAS;
                ele.CHIAVE = kDisplayIconaArticoliInCanvas;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Nella lista degli articoli visualizza icona se articoli in canvas o no";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                // This save runs even for an empty path, unlike the ESTRATTOCONTO getters that
                // check it first.
                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the CANVAS flag under kListaArticoliSommaQtaArticoliCanvasOrdinati, using the
        /// same seed-or-read pattern and unconditional save.
        /// </summary>
        public static bool getListaArticoliSommaQtaArticoliCanvasOrdinati(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpCANVAS && fa.CHIAVE == kListaArticoliSommaQtaArticoliCanvasOrdinati));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpCANVAS;
                ele.CHIAVE = kListaArticoliSommaQtaArticoliCanvasOrdinati;
                ele.Vincolo = "0|1";
                ele.Descrizione = "Nella lista degli articoli somma quantità degli articoli che sono stati inseriti in canvas";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the CANVAS flag under kDisplayIconaArticoliInCanvasDocumentoEasy, a separate key
        /// from kDisplayIconaArticoliInCanvas, so the two flags are read and seeded independently.
        /// </summary>
        public static bool getDisplayIconaArticoliInCanvasDocumentoEasy(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpCANVAS && fa.CHIAVE == kDisplayIconaArticoliInCanvasDocumentoEasy));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpCANVAS;
                ele.CHIAVE = kDisplayIconaArticoliInCanvasDocumentoEasy;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In documento fast visualizza icona se articoli in canvas o no";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the CANVAS flag under kCanvasDisplayGiacenzaArticoli; it defaults to "0" and
        /// reads back as a bool.
        /// </summary>
        public static bool getCanvasDisplayGiacenzaArticoli(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpCANVAS && fa.CHIAVE == kCanvasDisplayGiacenzaArticoli));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpCANVAS;
                ele.CHIAVE = kCanvasDisplayGiacenzaArticoli;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In ordine canvas visualizza giacenza articoli";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }


        /// <summary>
        /// Returns the CANVAS flag under kListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy,
        /// independent of the non-Easy key above.
        /// </summary>
        public static bool getListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpCANVAS && fa.CHIAVE == kListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpCANVAS;
                ele.CHIAVE = kListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In documento fast somma quantità degli articoli che sono stati inseriti in canvas";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the CANVAS flag under kCanvasScontoTesta, seeded as "0" and converted through
        /// Int32 on read.
        /// </summary>
        public static bool getCanvasScontoTesta(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool retValue = false;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpCANVAS && fa.CHIAVE == kCanvasScontoTesta));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpCANVAS;
                ele.CHIAVE = kCanvasScontoTesta;
                ele.Vincolo = "0|1";
                ele.Descrizione = "In canvas aggiungi sconto testa ad elementi";
                ele.Valore = "0";
                ele.App = "ALL";
                List_Config.Add(ele);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
            }
            else//trovato
            {
                retValue = Convert.ToBoolean(Convert.ToInt32(List_Config[index].Valore));
            }
            //-------------------

            return retValue;
        }

        /// <summary>
        /// Returns the price list used for barcode conversion, as a NumeroListino value. It seeds
        /// "Listino4", matching the initial retValue, and saves only when a path is given.
        /// </summary>
        public static NumeroListino getBarcodeListinoConversione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            NumeroListino retValue = NumeroListino.Listino4;

            int index = List_Config.FindIndex(fa => (fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeListinoConversione));
            if (index == -1)//non trovato lo creo
            {
                STDT_Config ele = new STDT_Config();
                ele = new STDT_Config();
                ele.GRUPPO = grpBARCODE;
                ele.CHIAVE = kBarcodeListinoConversione;
                ele.Vincolo = "Listino1|Listino2|Listino3|Listino4|Listino5|Listino6|Listino7|Listino8|Listino9";
                ele.Descrizione = "Listino Conversione";
                ele.Valore = "Listino4";
                ele.App = "ALL";
                List_Config.Add(ele);

                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);//salvataggio in XML dei dati
                }
            }
            else//trovato
            {
                STDT_Config ele = List_Config[index];

                // Only Trim is applied, not ToUpper, because the names are mixed case. "Listino7"
                // parses, but "LISTINO7" or "listino7" throws ArgumentException.
                retValue = (NumeroListino)Enum.Parse(typeof(NumeroListino), ele.Valore.Trim());

            }
            //-------------------

            return retValue;
        }

    }

}
