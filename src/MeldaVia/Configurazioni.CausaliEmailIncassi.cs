/*
 * Reads typed settings from an in-memory list of STDT_Config entries, each found by a
 * GRUPPO/CHIAVE pair. When an entry is missing, the getter creates it with a default value, a
 * description and a value constraint. Each getter first calls FindIndex on the shared list. If
 * there is no match, it appends a new entry to the caller's list and may write the whole list to
 * FileXmlConfig through Func_Serializer.ListToXML. If there is a match, it converts the stored
 * Valore string to the return type. A getter call can grow the list, so later getters and the
 * written file also see the new entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaVia
{
    public partial class Configurazioni
    {

        /// <summary>
        /// Gestione campo descrizione alternativa in stampa
        /// </summary>
        public static Boolean getSTDocumentoConcatenaDescrizioneNote(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Fallback result when the key is absent. It matches the "0" seeded below, so the
            // first call and every later call on the same list return false until Valore is
            // edited.
            Boolean _stDocumentoConcatenaDescrizioneNote = false;

            // FindIndex returns the index of the first entry whose group and key both match, or
            // -1. A duplicate entry further down the list is never read. The key must sit under
            // grpDocumento; the same key under another group does not match.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kSTDocumentoConcatenaDescrizioneNote);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kSTDocumentoConcatenaDescrizioneNote;
                // Vincolo lists the accepted values separated by '|', here the two flag states.
                // This getter does not check it when reading.
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "In stampa documento concatena descrizione e note riga.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                // The new entry goes into the caller's list, so the next lookup on that list finds
                // it even when nothing is written. The write that follows is skipped when
                // FileXmlConfig is blank, and a null FileXmlConfig makes its Trim call throw.
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Valore is converted to an integer, and any nonzero number then counts as true.
                // "1" or "2" gives true and "0" gives false. Text such as "true" makes
                // Convert.ToInt32 throw FormatException, which reaches the caller.
                _stDocumentoConcatenaDescrizioneNote = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _stDocumentoConcatenaDescrizioneNote;
        }

        /// <summary>
        /// Document-group flag that allows changing the valuation type when issuing a sales
        /// document. It uses the same find-or-seed path as the printing flag above and returns
        /// false both when seeded and when Valore is "0".
        /// </summary>
        public static Boolean getModificaTipovalorizzazione(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            Boolean _ModificaTipovalorizzazione = false;

            // The lookup key is kModificaTipovalorizzazione under grpDocumento. Changing either
            // constant orphans entries already saved under the old pair and seeds a fresh default.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kModificaTipovalorizzazione);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kModificaTipovalorizzazione;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Permetti in emissione documento di vendita di modificare il tipo di valorizzazione.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Same integer-then-boolean conversion as the other 0/1 flags. A blank or
                // non-numeric Valore throws instead of falling back to false.
                _ModificaTipovalorizzazione = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _ModificaTipovalorizzazione;
        }

        /// <summary>
        /// Flag that allows overriding the customer's VAT exemption code on a sales document. It
        /// defaults to off and is seeded as "0" the first time it is asked for.
        /// </summary>
        public static Boolean getModificaEsenzioneIvaCliente(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            Boolean _ModificaEsenzioneIvaCliente = false;

            // A match requires the exact key under grpDocumento. Entries for other groups in the
            // same list are skipped.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kModificaEsenzioneIvaCliente);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kModificaEsenzioneIvaCliente;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Permetti in emissione documento di vendita di modificare il codice esenzione iva del cliente.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // A stored "0" returns false and "1" returns true. Any other integer text also
                // returns true, because only zero maps to false.
                _ModificaEsenzioneIvaCliente = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _ModificaEsenzioneIvaCliente;
        }
        /// <summary>
        /// Returns one of three modes of VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO instead of a
        /// flag. FileXmlConfig defaults to the empty string, so a caller that omits it only seeds
        /// the list in memory, since the write below is skipped for a blank path.
        /// </summary>
        public static VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO getVerificaValiditaListiniPersonalizzati(ref List<STDT_Config> List_Config, String FileXmlConfig = "")
        {
            // MAI is returned on the call that seeds the entry. It is the same value the seeded
            // text parses back to later, so the first and later calls agree.
            VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO _VerificaValiditaListiniPersonalizzati = VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI;

            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kVerificaValiditaListiniPersonalizzati);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kVerificaValiditaListiniPersonalizzati;
                // Builds the constraint from the enum member names joined by '|', giving
                // "MAI|DATA_CONSEGNA|DATA_CORRENTE". Renaming a member changes both this string
                // and the names the parse below accepts.
                stdt_config.Vincolo = VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI.ToString() + "|" + VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CONSEGNA.ToString() + "|" + VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CORRENTE.ToString();
                stdt_config.Descrizione = "Verifica validità listini personalizzati";
                // Stored as the enum name, not a number, so the read branch parses it back by
                // name.
                stdt_config.Valore = VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI.ToString();
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                STDT_Config stConfig = List_Config[pos_DT_Config];
                // Trim and ToUpper let a stored " data_consegna " parse as DATA_CONSEGNA. A name
                // outside the enum makes Enum.Parse throw ArgumentException, and a null Valore
                // throws before parsing. Enum.Parse also accepts numeric text, so "1" yields the
                // member whose value is 1.
                _VerificaValiditaListiniPersonalizzati = (VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO)Enum.Parse(typeof(VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO), stConfig.Valore.Trim().ToUpper());
            }

            return _VerificaValiditaListiniPersonalizzati;
        }

        /// <summary>
        /// Se ci sono delle righe nel documento disabilita modifica data consegna
        /// </summary>
        public static Boolean getDisabilitaDataConsegnaConRigheDocumento(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Default false, so editing the delivery date stays allowed unless the stored flag is
            // set to 1.
            Boolean _DisabilitaDataConsegnaConRigheDocumento = false;

            // Looked up under grpDocumento. The description seeded below is the text stored with
            // the setting.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kDisabilitaDataConsegnaConRigheDocumento);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kDisabilitaDataConsegnaConRigheDocumento;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Se ci sono delle righe nel documento disabilita modifica data consegna.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Converted like the other flags: zero is false and any other integer is true.
                // Non-numeric text throws.
                _DisabilitaDataConsegnaConRigheDocumento = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _DisabilitaDataConsegnaConRigheDocumento;
        }
        #region metodi per spese fisse in automatico

        /// <summary>
        /// Inserisci righe di spese fisse in fase iniziale di inserimento documento e non permettere l'inserimento di questi articoli manualmente
        /// </summary>
        public static Boolean getRigheSpeseInInizializza(ref List<STDT_Config> List_Config, String FileXmlConfig = "")
        {
            // Default false. FileXmlConfig is optional here, so calling without it seeds the entry
            // only in the caller's list.
            Boolean _RigheSpeseInInizializza = false;

            // The key kRigheSpeseInInizializza is looked up under grpDocumento. Per its seeded
            // description, one flag governs both the automatic fixed-cost rows and the skipping of
            // stock and lot checks.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kRigheSpeseInInizializza);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kRigheSpeseInInizializza;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Inserisci righe di spese fisse in fase iniziale di inserimento documento e non permettere l'inserimento di questi articoli manualmente ed esclude controlli di giacenza e lotto.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
               // Integer-then-boolean conversion. A value such as "1 " with trailing space still
               // parses, because Convert.ToInt32 allows surrounding whitespace.
               _RigheSpeseInInizializza = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _RigheSpeseInInizializza;
        }

        /// <summary>
        /// In inserimento articolo in documento al cambio causale di vendita richiedi conferma
        /// </summary>
        public static Boolean getConfermaCambioCausaleVendita(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Default false, so no confirmation is requested when the sales causale changes until
            // the flag is set to 1.
            Boolean _ConfermaCambioCausaleVendita = false;

            // First entry with this key under grpDocumento wins. Later duplicates are ignored.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kConfermaCambioCausaleVendita);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kConfermaCambioCausaleVendita;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "In inserimento articolo in documento al cambio causale di vendita richiedi conferma";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Same 0/1 conversion as the other document flags.
                _ConfermaCambioCausaleVendita = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _ConfermaCambioCausaleVendita;
        }

        /// <summary>
        /// In movimentazione monteomaggi non scaricare il monte omaggi nel caso di omaggio totale
        /// </summary>
        public static Boolean getOmaggioTotaleNoMonteOmaggi(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Default false, so by default the gift stock is still decremented for a total gift,
            // per the seeded description.
            Boolean _OmaggioTotaleNoMonteOmaggi = false;

            // The key kOmaggioTotaleNoMonteOmaggi is looked up in the document group, not in
            // grpCausaliDocumento.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpDocumento && fa.CHIAVE == kOmaggioTotaleNoMonteOmaggi);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpDocumento;
                stdt_config.CHIAVE = kOmaggioTotaleNoMonteOmaggi;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "In movimentazione monteomaggi non scaricare il monte omaggi nel caso di omaggio totale";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Zero gives false and any nonzero integer gives true. Non-numeric text throws
                // FormatException.
                _OmaggioTotaleNoMonteOmaggi = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _OmaggioTotaleNoMonteOmaggi;
        }


        /// <summary>
        /// Causale Vendita Abilitata: visualizza documenti con causale che utilizzano per il calcolo del fatturato valori positivi
        /// </summary>
        public static Boolean getCausaleVenditaAbilitata(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Unlike the document flags, the five causale flags default to true and are seeded
            // with "1". A list without the entry therefore shows documents with this causale.
            Boolean _CausaleVenditaAbilitata = true;

            // These flags live under grpCausaliDocumento. A key with the same name stored under
            // grpDocumento is not matched.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCausaliDocumento && fa.CHIAVE == kCausaleVenditaAbilitata);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpCausaliDocumento;
                stdt_config.CHIAVE = kCausaleVenditaAbilitata;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Causale Vendita Abilitata";
                // Seeded as "1" so that the value read on later calls matches the true returned on
                // this first call.
                stdt_config.Valore = "1";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // A stored "0" hides the causale and any other integer keeps it enabled.
                _CausaleVenditaAbilitata = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _CausaleVenditaAbilitata;
        }

        /// <summary>
        /// Causale Reso Abilitata: visualizza documenti con causale che utilizzano per il calcolo del fatturato valori negativi
        /// </summary>
        public static Boolean getCausaleResoAbilitata(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Defaults to true, like the sales causale above, so return documents are shown until
            // the flag is set to 0.
            Boolean _CausaleResoAbilitata = true;

            // Reads kCausaleResoAbilitata from the causale group.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCausaliDocumento && fa.CHIAVE == kCausaleResoAbilitata);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpCausaliDocumento;
                stdt_config.CHIAVE = kCausaleResoAbilitata;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Causale Reso Abilitata";
                // Seeded as enabled to match the default returned above.
                stdt_config.Valore = "1";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Non-numeric Valore throws FormatException rather than falling back to the true
                // default.
                _CausaleResoAbilitata = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _CausaleResoAbilitata;
        }

        /// <summary>
        /// Causale Sostituito Abilitata: visualizza documenti con causale che utilizzano per il calcolo del fatturato 0
        /// </summary>
        public static Boolean getCausaleSostitutoAbilitata(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Defaults to true and is seeded as "1", so first and later calls agree.
            Boolean _CausaleSostitutoAbilitata = true;

            // Causale-group lookup for the replacement causale flag.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCausaliDocumento && fa.CHIAVE == kCausaleSostitutoAbilitata);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpCausaliDocumento;
                stdt_config.CHIAVE = kCausaleSostitutoAbilitata;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Causale Sostituito Abilitata";
                stdt_config.Valore = "1";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Zero disables and any other integer enables.
                _CausaleSostitutoAbilitata = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _CausaleSostitutoAbilitata;
        }

        /// <summary>
        /// Causale Omaggio Merce Abilitata: visualizza documenti con causale che utilizzano per il calcolo del fatturato 0
        /// </summary>
        public static Boolean getCausaleOmaggioMerceAbilitata(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Despite its name, this local holds the goods-gift flag. The key used in the lookup
            // below decides which setting is read.
            Boolean _CausaleResoAbilitata = true;

            // Matches kCausaleOmaggioMerceAbilitata under grpCausaliDocumento.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCausaliDocumento && fa.CHIAVE == kCausaleOmaggioMerceAbilitata);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpCausaliDocumento;
                stdt_config.CHIAVE = kCausaleOmaggioMerceAbilitata;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Causale Omaggio Merce Abilitata";
                // Seeded as enabled, consistent with the true returned on this call.
                stdt_config.Valore = "1";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Same conversion as the other causale flags. "0" gives false.
                _CausaleResoAbilitata = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _CausaleResoAbilitata;
        }

        /// <summary>
        /// Causale Omaggio Totale Abilitata: visualizza documenti con causale che utilizzano per il calcolo del fatturato 0
        /// </summary>
        public static Boolean getCausaleOmaggioTotaleAbilitata(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Total-gift causale flag. It defaults to true and is seeded as "1".
            Boolean _CausaleOmaggioTotaleAbilitata = true;

            // Lookup for kCausaleOmaggioTotaleAbilitata in the causale group.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCausaliDocumento && fa.CHIAVE == kCausaleOmaggioTotaleAbilitata);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpCausaliDocumento;
                stdt_config.CHIAVE = kCausaleOmaggioTotaleAbilitata;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Causale Omaggio Totale Abilitata";
                stdt_config.Valore = "1";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Zero gives false, any other integer gives true, and text throws.
                _CausaleOmaggioTotaleAbilitata = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _CausaleOmaggioTotaleAbilitata;
        }
        #endregion metodi per spese fisse in automatico


        #region EMail

        /// <summary>
        /// Indirizzo e-mail della ditta per l'invio della fattura/bolla/ecc:
        /// </summary>
        public static String getEMailDitta(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // The company address is returned as stored, with no trimming or format check. A
            // missing entry yields the empty string.
            String _EMailDitta = "";

            // Looks under grpEMAIL. The email getters share this group, so their keys must differ
            // from each other.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpEMAIL && fa.CHIAVE == kEMailDitta);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = Configurazioni.grpEMAIL;
                stdt_config.CHIAVE = kEMailDitta;
                // An empty Vincolo means no list of accepted values, since the address is free
                // text.
                stdt_config.Vincolo = "";
                stdt_config.Descrizione = "Indirizzo e-mail ditta";
                stdt_config.Valore = "";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // This write runs without the blank-path check used by most document-group
                // getters, so FileXmlConfig is passed on even when it is empty.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);

                // Returns the seeded value, the empty string, so this call and later calls agree.
                _EMailDitta = stdt_config.Valore;
            }
            else
            {
                // Returned raw. Surrounding spaces in the stored address reach the caller
                // unchanged.
                _EMailDitta = List_Config[pos_DT_Config].Valore;
            }

            return _EMailDitta;
        }

        /// <summary>
        /// Returns true when the entry is missing but seeds "0". On a list that lacks the key, the
        /// first call yields true and every later call yields false unless Valore is edited.
        /// </summary>
        public static Boolean getSetGmailAppDefault(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            Boolean _SetGmailAppDefault = true;

            // Email-group lookup for kSetGmailAppDefault.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpEMAIL && fa.CHIAVE == kSetGmailAppDefault);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();
                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpEMAIL;
                stdt_config.CHIAVE = kSetGmailAppDefault;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Imposta GMail come app di default per inviare e-mail";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // Writes the list without checking FileXmlConfig first.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Stored "0" gives false and "1" gives true. Non-numeric text throws
                // FormatException.
                _SetGmailAppDefault = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _SetGmailAppDefault;
        }

        /// <summary>
        /// Prima di inviare il documento per e-mail aprire il file. 
        /// </summary>
        public static Boolean getEmailDocumentoApriFile(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // The missing-key result is true while the seeded value is "0", so the result flips
            // from true to false after the first call on a list without this entry.
            Boolean _EmailDocumentoApriFile = true;

            // Matches kEmailDocumentoApriFile under grpEMAIL.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpEMAIL && fa.CHIAVE == kEmailDocumentoApriFile);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();
                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpEMAIL;
                stdt_config.CHIAVE = kEmailDocumentoApriFile;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Prima di inviare il documento per e-mail aprire il file";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // Saved unconditionally, like the other email settings.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Zero gives false and any nonzero integer gives true.
                _EmailDocumentoApriFile = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _EmailDocumentoApriFile;
        }

        /// <summary>
        /// Oggetto invio e-mail documenti generico. I tag disponibili (@cliente, @datadocumento, @dataconsegna, @codicedocumento, @numerodocumento)
        /// </summary>
        public static String getOggettoMailInvioDocumenti(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Result when the key is missing. The template seeded below is stored but not returned
            // on that call, so the first call yields "" and later calls yield "Invio documento".
            String _OggettoMailInvioDocumento = "";

            // Subject template lookup under grpEMAIL.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpEMAIL && fa.CHIAVE == kOggettoMailInvioDocumenti);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = Configurazioni.grpEMAIL;
                stdt_config.CHIAVE = kOggettoMailInvioDocumenti;
                // The description lists the @ tags. This getter returns the text with the tags
                // untouched, and nothing here replaces them.
                stdt_config.Descrizione = "Oggetto invio e-mail documenti generico (tag formattazione: @cliente = codice e descrizione cliente | @datadocumento = data emissione documento (dd/MM/yyyy) | @dataconsegna = data consegna merce (dd/MM/yyyy) | @codicedocumento = codice documento | @numerodocumento = numero del documento)";
                stdt_config.Valore = "Invio documento";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // The stored template comes back exactly as written, including any @ tags and
                // surrounding spaces.
                _OggettoMailInvioDocumento = List_Config[pos_DT_Config].Valore;
            }

            return _OggettoMailInvioDocumento;
        }

        /// <summary>
        /// Corpo invio e-mail documenti generico I tag disponibili (@cliente, @datadocumento, @dataconsegna, @codicedocumento, @numerodocumento)
        /// </summary>
        public static String getCorpoMailInvioDocumenti(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // As with the subject, this empty value is what the seeding call returns. The body
            // text below only comes back on later calls.
            String _CorpoMailInvioDocumento = "";

            // Body template lookup under grpEMAIL, keyed by kCorpoMailInvioDocumenti.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpEMAIL && fa.CHIAVE == kCorpoMailInvioDocumenti);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = Configurazioni.grpEMAIL;
                stdt_config.CHIAVE = kCorpoMailInvioDocumenti;
                stdt_config.Descrizione = "Corpo invio e-mail documenti generico (tag formattazione: @cliente = codice e descrizione cliente | @datadocumento = data emissione documento (dd/MM/yyyy) | @dataconsegna = data consegna merce (dd/MM/yyyy) | @codicedocumento = codice documento | @numerodocumento = numero del documento)";
                // The default body contains no @ tags, so it reads the same whatever values a
                // caller would substitute.
                stdt_config.Valore = "Il documento è in allegato alla e-mail.";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Returned verbatim. Tag substitution is left to the caller.
                _CorpoMailInvioDocumento = List_Config[pos_DT_Config].Valore;
            }

            return _CorpoMailInvioDocumento;
        }
        #endregion

        #region CONFIGURAZIONI INCASSO PAGAMENTI

        /// <summary>
        /// Blocca selezione delle partite da chiudere in estratto conto
        /// </summary>
        public static Boolean getBloccoSelezionaPartiteEstrattoConto(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Defaults to false, so selecting entries in the account statement stays allowed until
            // the flag is 1.
            Boolean _BloccoSelezionaPartiteEstrattoConto = false;

            // Statement settings live under grpESTRATTOCONTO, separate from the document and email
            // groups.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kBloccoSelezionaPartiteEstrattoConto);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kBloccoSelezionaPartiteEstrattoConto;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Blocca la selezione delle partite da chiudere in estratto conto.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // The list is written without the blank-path guard that the next statement getters
                // use.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Integer-then-boolean conversion. "0" gives false and any other integer gives
                // true.
                _BloccoSelezionaPartiteEstrattoConto = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _BloccoSelezionaPartiteEstrattoConto;
        }

        /// <summary>
        /// Blocca incasso parziale.
        /// </summary>
        public static Boolean getBloccoIncassoParziale(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Partial collection is allowed by default.
            Boolean _BloccoIncassoParziale = false;

            // Lookup of kBloccoIncassoParziale in the statement group.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kBloccoIncassoParziale);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kBloccoIncassoParziale;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Blocca incasso parziale.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                // Appended first, so the entry is in the list whether or not the blank-path guard
                // skips the write.
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Non-numeric Valore throws FormatException.
                _BloccoIncassoParziale = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _BloccoIncassoParziale;
        }

        /// <summary>
        /// Selezione estratto conto per destinazione
        /// </summary>
        public static Boolean getEstrattoContoDestinazione(ref List<STDT_Config> List_Config, String FileXmlConfig = "")
        {
            // Defaults to false. FileXmlConfig is optional, and the default empty path skips the
            // write.
            Boolean _EstrattoContoDestinazione = false;

            // Statement-group lookup for selecting the statement by destination.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kEstrattoContoDestinazione);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kEstrattoContoDestinazione;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "Seleziona estratto conto per destinazione";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Zero gives false and any other integer gives true.
                _EstrattoContoDestinazione = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _EstrattoContoDestinazione;
        }

        /// <summary>
        /// Incasso proponi importo totale da incassare
        /// </summary>
        public static Boolean getIncassoTotaleIncassare(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Defaults to false, so the full amount to collect is not proposed unless the flag is
            // set.
            Boolean _IncassoTotaleIncassare = false;

            // Matches kIncassoTotaleIncassare under grpESTRATTOCONTO.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kIncassoTotaleIncassare);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kIncassoTotaleIncassare;
                stdt_config.Vincolo = "0|1";
                stdt_config.Descrizione = "In fase di incasso proponi importo totale da incassare";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                //Save Config ?
                if (FileXmlConfig.Trim().Length > 0) Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Same 0/1 conversion as the other statement flags.
                _IncassoTotaleIncassare = System.Convert.ToBoolean(System.Convert.ToInt32(List_Config[pos_DT_Config].Valore));
            }

            return _IncassoTotaleIncassare;
        }

        /// <summary>
        /// Giorni ritardo pagamenti con assegno (scegliere giorni sottraibili dalla data contabile del documento).
        /// </summary>
        public static Int32 getGiorniRitardoPagamenti(ref List<STDT_Config> List_Config, String FileXmlConfig = "")
        {            
            // Zero is both the missing-key result and, per the seeded description, the value
            // meaning the delay is not handled. The optional FileXmlConfig defaults to the empty
            // string.
            Int32 _GiorniRitardoPagamenti = 0;

            // Statement-group lookup for the delay in days applied to cheque payments.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kGiorniRitardoPagamenti);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kGiorniRitardoPagamenti;                
                // No Vincolo is set, so no accepted-value list is stored for this number.
                stdt_config.Descrizione = "Giorni ritardo pagamenti con assegno.Se 0 non è gestito.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // Written even when FileXmlConfig is left at its empty default, because this
                // getter has no blank-path check.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
				// TryParse never throws here. Unparsable text such as "dieci" falls back to 0. "
				// 5" parses to 5, and "-3" gives -3 because no range is enforced.
				if (Int32.TryParse(List_Config[pos_DT_Config].Valore, out _GiorniRitardoPagamenti) == false)
                {
                    _GiorniRitardoPagamenti = 0;
                }
            }
            
            return _GiorniRitardoPagamenti;
        }

        /// <summary>
        /// Giorni ritardo pagamenti con assegno a partire dalla data corrente, visualizzati in estratto conto.
        /// </summary>
        public static Int32 getGiorniRitardoPagamentiDaDataCorrente(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Zero is both the missing-key result and the stored default, meaning the feature is
            // off.
            Int32 _GiorniRitardoPagamentiDaDataCorrente = 0;

            // Looked up separately from the document-date delay above, so the two day counts can
            // differ.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kGiorniRitardoPagamentiDaDataCorrente);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kGiorniRitardoPagamentiDaDataCorrente;
                stdt_config.Descrizione = "Giorni ritardo pagamenti con assegno a partire dalla data corrente.Se 0 non è gestito.";
                stdt_config.Valore = "0";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // Saved unconditionally after seeding.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Text that is not an integer yields 0, the same value as "not handled", instead
                // of an exception.
                if (Int32.TryParse(List_Config[pos_DT_Config].Valore, out _GiorniRitardoPagamentiDaDataCorrente) == false)
                {
                    _GiorniRitardoPagamentiDaDataCorrente = 0;
                }
            }

            return _GiorniRitardoPagamentiDaDataCorrente;
        }
        
        /// <summary>
        /// Codici documento da escludere nell'incasso (da configurare se si utilizza il pingpong, il codice apparira nella sezione in Esclusi documenti a cui è stato applicato ping pong (separati da ;)
        /// </summary>
        public static List<String> getEscludiDocumentidaIncasso(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Starts as an empty list, so both a missing key and a blank Valore return an empty
            // list, never null.
            List<String> _Escludidocumentidaincasso = new List<string>();

            String _strEscludidocumentidaincasso = "";

            // Lookup for the document codes excluded from collection, under grpESTRATTOCONTO.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kEscludiDocumentidaIncasso);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kEscludiDocumentidaIncasso;
                stdt_config.Descrizione = "Codici documento da escludere nell'incasso separati da;";
                stdt_config.Valore = "";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // A new entry is seeded with an empty value, so the first call always returns an
                // empty list.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Trim removes only the outer whitespace of the whole string, not the spaces
                // around each code.
                _strEscludidocumentidaincasso = List_Config[pos_DT_Config].Valore.Trim();
            }

            // This guard makes a blank value give an empty list. Without it, "".Split(';') would
            // yield one empty string.
            if (_strEscludidocumentidaincasso.Trim().Length > 0)
            {
                // Entries are neither trimmed nor filtered. "FT;NC" gives [FT, NC], "FT; NC" gives
                // [FT, " NC"], and "FT;;NC;" gives [FT, "", NC, ""].
                _Escludidocumentidaincasso = _strEscludidocumentidaincasso.Split(';').ToList();
            }


            return _Escludidocumentidaincasso;
        }
        
        /// <summary>
        /// Codici documento da escludere nell'incasso con data documento mese precedente (separati da;)
        /// </summary>
        public static List<String> getEscludiDocumentidaIncassoMesePrecedente(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // An empty list is the result for a missing or blank setting.
            List<String> _EscludidocumentidaincassoMesePrecedente = new List<string>();

            String _strEscludidocumentidaincassoMesePrecedente = "";

            // Separate key from the plain exclusion list above, so each list is configured
            // independently.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kEscludiDocumentidaIncassoMesePrecedente);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kEscludiDocumentidaIncassoMesePrecedente;
                stdt_config.Descrizione = "Codici documento da escludere nell'incasso con data documento mese precedente separati da;";
                stdt_config.Valore = "";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // Seeds an empty value and writes the list.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Only the ends of the whole value are trimmed.
                _strEscludidocumentidaincassoMesePrecedente = List_Config[pos_DT_Config].Valore.Trim();
            }

            // Blank text skips the split and returns the empty list.
            if (_strEscludidocumentidaincassoMesePrecedente.Trim().Length > 0)
            {
                // Split on ';' keeps empty and space-padded items. "DDT;;FT" gives [DDT, "", FT].
                _EscludidocumentidaincassoMesePrecedente = _strEscludidocumentidaincassoMesePrecedente.Split(';').ToList();
            }


            return _EscludidocumentidaincassoMesePrecedente;
        }

        /// <summary>
        /// Giorni da escludere per incasso titoli con riferimenti obbligatori separati da ;. 
        /// Utilizzare NORETROATTIVA,SOLOFERIALI,NOFESTIVI, 
        /// o ggmm da escludere (Es. 0101, 0106, 2506)
        /// </summary>
        public static List<String> getGiorniValutaEsclusiIncassoRiferimentiObbligatori(ref List<STDT_Config> List_Config, String FileXmlConfig)
        {
            // Empty list when the setting is missing or blank.
            List<String> _GiorniValutaEsclusiIncassoRiferimentiObbligatori = new List<string>();

            String _strGiorniValutaEsclusiIncassoRiferimentiObbligatori = "";

            // Statement-group lookup for the excluded value days.
            Int32 pos_DT_Config = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpESTRATTOCONTO && fa.CHIAVE == kGiorniValutaEsclusiIncassoRiferimentiObbligatori);
            if (pos_DT_Config == -1)
            {
                STDT_Config stdt_config = new STDT_Config();

                stdt_config = new STDT_Config();
                stdt_config.GRUPPO = grpESTRATTOCONTO;
                stdt_config.CHIAVE = kGiorniValutaEsclusiIncassoRiferimentiObbligatori;
                stdt_config.Descrizione = "Giorni da escludere per incasso titoli con riferimenti obbligatori separati da ;. Utilizzare NORETROATTIVA,SOLOFERIALI,NOFESTIVI, o ggmm da escludere (Es. 0101, 0106, 2506)";
                stdt_config.Valore = "";
                stdt_config.App = "ALL";
                List_Config.Add(stdt_config);
                // The seeded value is empty, so nothing is excluded until codes are configured.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Keywords and day codes are kept exactly as typed apart from the outer trim. Case
                // is not normalized.
                _strGiorniValutaEsclusiIncassoRiferimentiObbligatori = List_Config[pos_DT_Config].Valore.Trim();
            }

            // Same blank guard as the other list settings, so an empty value does not produce a
            // single empty token.
            if (_strGiorniValutaEsclusiIncassoRiferimentiObbligatori.Trim().Length > 0)
            {
                // Tokens are returned as raw text. Nothing here checks that each one is one of the
                // listed keywords or a four-digit day-month such as 2506, and "0101, 0106" split
                // on ';' stays a single token.
                _GiorniValutaEsclusiIncassoRiferimentiObbligatori = _strGiorniValutaEsclusiIncassoRiferimentiObbligatori.Split(';').ToList();
            }


            return _GiorniValutaEsclusiIncassoRiferimentiObbligatori;
        }

        #endregion
    }
}
