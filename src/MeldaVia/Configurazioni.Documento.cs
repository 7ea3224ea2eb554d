/*
 * Reads and writes program settings held as STDT_Config entries in an in-memory list, each found
 * by its GRUPPO and CHIAVE pair through FindIndex, which returns the first match or -1. Flag
 * getters turn the stored Valore text into an integer and then a Boolean, so any nonzero number
 * means true. One getter parses an enum name, and three return the text as stored. Some getters
 * only fall back to a hard-coded default when the key is absent. The others append a default entry
 * and save the whole list through Func_Serializer.ListToXML to the file named by FileXmlConfig.
 * The two setters at the end update amounts in the grpControlli group and save the list on every
 * call.
 */
using System;
using System.Collections.Generic;

namespace MeldaVia
{
    public partial class Configurazioni
    {

        /// <summary>
        /// Returns false when no entry has grpDocumento and this key, and creates nothing.
        /// Otherwise Valore goes through Convert.ToInt32 and Convert.ToBoolean: "0" gives false,
        /// while "1" or "7" give true. FileXmlConfig is accepted but not read.
        /// </summary>
        public static bool getDocumentoInputArticoloVariante2(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            // If two entries share this group and key, only the earlier one in the list is ever
            // read.
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputVariante2);
            // A null Valore converts to 0 and so to false. An empty or non-numeric Valore such as
            // "si" makes Convert.ToInt32 throw FormatException, which is not caught here.
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Same read-only lookup with a different key: absent means false, and a stored "2" means
        /// true.
        /// </summary>
        public static bool getDocumentoInputMagaArticoloVariante1(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputMagaVariante1);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Read-only flag. A missing key is not added to the list, so nothing is saved to
        /// FileXmlConfig.
        /// </summary>
        public static bool getDocumentoInputMagaArticoloVariante2(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kInputMagaVariante2);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Read-only flag under grpDocumento that defaults to false when the key is absent.
        /// </summary>
        public static bool getTotaliVisibiliRighe(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTotaliVisibiliRighe);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Read-only flag. As in the others, a value like "1.0" is not an integer and makes the
        /// conversion throw.
        /// </summary>
        public static bool getTotaliVisibiliArticoli(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTotaliVisibiliArticoli);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Read-only flag defaulting to false, looked up under grpDocumento.
        /// </summary>
        public static bool getTotaliVisibiliCanvas(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTotaliVisibiliCanvas);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Looks in grpRicerche rather than grpDocumento, so an entry with this key under another
        /// group is not found.
        /// </summary>
        public static bool getRicercaAvanzataVisibile(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataVisibile);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Read-only grpRicerche flag: absent gives false, "0" gives false, "1" gives true.
        /// </summary>
        public static bool getRicercaAvanzataImpostaVisibile(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataImpostaVisibile);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Read-only grpRicerche flag using the key kRicercaColaraRigheDiverse as named.
        /// </summary>
        public static Boolean getRicercaAvanzataColoraRigheDiverse(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaColaraRigheDiverse);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// The only read-only flag here that defaults to true when its key is missing.
        /// FileXmlConfig is optional, defaults to "", and is not read.
        /// </summary>
        public static Boolean getRicercaArticoliVisualizzaCaratteristiche(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {

            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaArticoliVisualizzaCaratteristiche);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Returns a Boolean, not a count. A stored "4" therefore yields true and "0" yields false.
        /// </summary>
        public static Boolean getRicercaFrequentiNumberWeeks(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaFrequentiNumberWeeks);
            if (I >= 0) ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }


        /// <summary>
        /// When the key is missing, adds a default entry and saves the list. When it exists,
        /// returns the converted Valore.
        /// </summary>
        public static bool getRichiestaConfermaSalvataggioDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kRichiestaConfermaSalvataggioDocumento);
            // A missing key means the setting has never been stored, so a default entry is built
            // instead of reading Valore.
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kRichiestaConfermaSalvataggioDocumento;
                // Vincolo holds the allowed values separated by "|". Here only "0" and "1" are
                // allowed.
                C.Vincolo = "0|1";
                C.Descrizione = "Richiedi sempre conferma salvataggio documento";
                C.Valore = "0";
                // App is set to "ALL" for every entry this file creates.
                C.App = "ALL";
                // Adding before saving puts the new entry in the file. Any later call with the
                // same list then finds it and reads Valore instead of creating a second copy.
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Starts from false and stores "0", so the call that creates the entry and every later
        /// call give the same answer.
        /// </summary>
        public static bool getChkRiassegnaSconti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kChkRiassegnaSconti);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kChkRiassegnaSconti;
                C.Vincolo = "0|1";
                C.Descrizione = "Inserisce sconti da tabella RIASSEGNASCONTI a fine documento";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                // This save runs with no check on FileXmlConfig, unlike the guarded saves further
                // down.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Starts from true and stores "1", so the creating call and later reads both return true
        /// until Valore is changed.
        /// </summary>
        public static bool getRichiestaConfermaSalvataggioDocumentoCessionari(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kRichiestaConfermaSalvataggioCessionari);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kRichiestaConfermaSalvataggioCessionari;
                C.Vincolo = "0|1";
                C.Descrizione = "Richiedi sempre conferma salvataggio documento con suddivisione cessionari";
                C.Valore = "1";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Returns one of five SommaScontiClientiArticoli members. A missing key yields MAI, and
        /// the entry is stored with Valore "MAI".
        /// </summary>
        public static SommaScontiClientiArticoli getSommaScontiCliente(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Configurazioni.SommaScontiClientiArticoli ret = Configurazioni.SommaScontiClientiArticoli.MAI;

            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kSommaScontiClienteArticoli);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kSommaScontiClienteArticoli;
                // Vincolo lists every member name of SommaScontiClientiArticoli, which is the text
                // the parse below accepts.
                C.Vincolo = "MAI|PRIMA|DOPO|PRIMA_SOLO_LISTINO_BASE|DOPO_SOLO_LISTINO_BASE";
                C.Descrizione = "Somma sconti cliente a sconti articolo";
                C.Valore = "MAI";
                C.App = "ALL";
                List_Config.Add(C);
                // If FileXmlConfig is empty or only spaces, the entry stays in memory and is not
                // written. A null file name throws NullReferenceException at Trim.
                if(FileXmlConfig.Trim().Length>0)
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                STDT_Config C = List_Config[I];
                // Trim and ToUpper let " dopo " parse as DOPO. Enum.Parse also accepts a numeric
                // string, so "2" gives DOPO. A name outside the enum throws ArgumentException, and
                // a null Valore throws at Trim.
                ret = (Configurazioni.SommaScontiClientiArticoli)System.Enum.Parse(typeof(Configurazioni.SommaScontiClientiArticoli), C.Valore.Trim().ToUpper());
                
            }

            return ret;

        }

        /// <summary>
        /// Same create-or-read pattern under grpDocumento. When present, any nonzero Valore returns
        /// true.
        /// </summary>
        public static Boolean getScontoAssegnaScontoListinoZeroOVuoto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kScontoAssegnaScontoListinoZeroOVuoto);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kScontoAssegnaScontoListinoZeroOVuoto;
                C.Vincolo = "0|1";
                C.Descrizione = "Assegna sconto listino personalizzato anche quando lo sconto è a 0 o vuoto";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag for kScontoListinoBase. The stored default text is "0".
        /// </summary>
        public static Boolean getScontoListinoBase(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kScontoListinoBase);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kScontoListinoBase;
                C.Vincolo = "0|1";
                C.Descrizione = "Assegna sconto articolo solo se non c'è il listino personalizzato";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// The first of several price and discount lock flags, each with its own key and the same
        /// create-or-read steps.
        /// </summary>
        public static Boolean getBloccoCambioPrezzo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioPrezzo);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioPrezzo;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio prezzo in inserimento articoli";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Lock flag for discount changes. Its stored default is "0".
        /// </summary>
        public static Boolean getBloccoCambioSconto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioSconto);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioSconto;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio sconto in inserimento articoli";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Separate key from getBloccoCambioSconto, so the two flags can be set independently.
        /// </summary>
        public static Boolean getBloccoCambioScontoManuale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioScontoManuale);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioScontoManuale;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio sconto in inserimento articoli ma selezione da lista sconti";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Lock flag keyed by kBloccoCambioScontoImporto, created with "0" when absent.
        /// </summary>
        public static Boolean getBloccoCambioScontoImporto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioScontoImporto);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioScontoImporto;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio sconto a importo in inserimento articoli";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Starts from false and stores "0", so the result is false both when the entry is created
        /// and afterwards, until Valore is changed to a nonzero number.
        /// </summary>
        public static Boolean getInviaDocumentoAlCloud(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kTrasmettiDocumentoAlCloud);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kTrasmettiDocumentoAlCloud;
                C.Vincolo = "0|1";
                C.Descrizione = "Dopo la trasmissione FTP del documento invia il documento al CLOUD ZippyInfinity";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Lock flag with its own key, distinct from getBloccoCambioPrezzo.
        /// </summary>
        public static Boolean getBloccoCambioPrezzoManuale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioPrezzoManuale);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioPrezzoManuale;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio prezzo manuale ma abilita selezione prezzo da listini";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag for kBloccoCambioPrezzoScontoPrezzo0.
        /// </summary>
        public static Boolean getBloccoCambioPrezzoScontoPrezzo0(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioPrezzoScontoPrezzo0);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioPrezzoScontoPrezzo0;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio prezzo e sconto se prezzo = 0";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag for kBloccoCambioPrezzoScontoListinoMinimo0, stored with "0" when
        /// absent.
        /// </summary>
        public static Boolean getBloccoCambioPrezzoScontoListinoMinimo0(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioPrezzoScontoListinoMinimo0);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioPrezzoScontoListinoMinimo0;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio prezzo e sconto se listino minimo = 0";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag whose save is skipped when FileXmlConfig is blank.
        /// </summary>
        public static Boolean getBloccoCambioPagamento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioPagamento);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioPagamento;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio pagamento in documento";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                // With a blank file name, the new entry exists only in this list, so another list
                // loaded from the file will not contain it.
                if(FileXmlConfig.Trim().Length>0)
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Starts from false and stores "0", so the creating call and later reads agree. The save
        /// is skipped for a blank file name.
        /// </summary>
        public static Boolean getBloccoCambioPagamentoCodiceSblocco(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = false;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioPagamentoCodiceSblocco);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioPagamentoCodiceSblocco;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio pagamento in documento con richiesta codice sblocco per abilitare la funzionalità";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                if (FileXmlConfig.Trim().Length > 0)
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag with the blank-file-name guard before saving.
        /// </summary>
        public static Boolean getBloccoCambioDocumentoSuDocumentiAbituali(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kBloccoCambioDocumentoSuDocumentiAbituali);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kBloccoCambioDocumentoSuDocumentiAbituali;
                C.Vincolo = "0|1";
                C.Descrizione = "Blocca cambio codice documento ai solo documenti abituali del cliente";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                if (FileXmlConfig.Trim().Length > 0)
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag. The entry is still added to the list when the save is skipped.
        /// </summary>
        public static Boolean getDisabilitaModificaPredocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kDisabilitaModificaPredocumento);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kDisabilitaModificaPredocumento;
                C.Vincolo = "0|1";
                C.Descrizione = "Disabilita modifica predocumento gestiti da dispositivo";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                if (FileXmlConfig.Trim().Length > 0)
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag that saves with no check on FileXmlConfig.
        /// </summary>
        public static Boolean getApriGrigliaVarianti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kApriGrigliaVarianti);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kApriGrigliaVarianti;
                C.Vincolo = "0|1";
                C.Descrizione = "In inserimento articoli apri direttamente griglia varianti";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Create-or-read flag for kQtaUlteNonFraz, saved unconditionally after the entry is added.
        /// </summary>
        public static Boolean getQtaUlteNonFraz(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean ret = true;
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpDocumento && fa.CHIAVE == kQtaUlteNonFraz);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpDocumento;
                C.CHIAVE = kQtaUlteNonFraz;
                C.Vincolo = "0|1";
                C.Descrizione = "Non permette di frazionare l'unità di vendita ulteriore";
                C.Valore = "0";
                C.App = "ALL";
                List_Config.Add(C);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
                ret = Convert.ToBoolean(Convert.ToInt32(List_Config[I].Valore));

            return ret;

        }

        /// <summary>
        /// Returns Valore exactly as stored, with no trimming or case change, so " ASC" and "ASC"
        /// reach the caller as different strings. It returns "DEFAULT" when the key is absent and
        /// adds no entry.
        /// </summary>
        public static String getRicercaAvanzataTipoOrdinamento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            String ret = "DEFAULT";
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaTipoOrdinamento);
            if (I >= 0) ret = List_Config[I].Valore;

            return ret;

        }

        public static String getRicercaAvanzataTipoFiltroCodice(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            // "$" is returned when no grpRicerche entry has this key. A stored value, even an
            // empty string, replaces it.
            String ret = "$";
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataTipoFiltroCodice);
            if (I >= 0) ret = List_Config[I].Valore;

            return ret;

        }

        public static String getRicercaAvanzataTipoFiltroDescrizione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {

            // Same "$" fallback as the code filter, but under a separate key, so each filter can
            // be set on its own.
            String ret = "$";
            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaAvanzataTipoFiltroDescrizione);
            if (I >= 0) ret = List_Config[I].Valore;

            return ret;

        }

        /// <summary>
        /// Adds value to the amount stored under grpControlli, or replaces it when reset is true.
        /// The list is saved on every call.
        /// </summary>
        public static void setImportoMonteOmaggioAgente(
            ref List<STDT_Config> List_Config, string FileXmlConfig,
            Decimal value,
            Boolean reset)
        {

            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kImportoMonteOmaggioAgente);
            // On first use the amount is just value. This entry gets no Vincolo, unlike the
            // getters' entries.
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpControlli;
                C.CHIAVE = kImportoMonteOmaggioAgente;
                C.Descrizione = "Importo monte omaggi per agente (non viene gestito se esiste quello per cliente)";
                C.Valore = value.ToString();
                C.App = "ALL";
                List_Config.Add(C);
            }
            else
            {
                STDT_Config C = List_Config[I];
                // Spaces are removed before parsing, so "1 000" reads as 1000. With "12.5" stored
                // under a culture whose decimal separator is ".", and value 3: reset false gives
                // "15.5", reset true gives "3". Both the parse and ToString use the current
                // culture, so the stored text round-trips only under the same culture.
                C.Valore = (((reset)? 0 : Convert.ToDecimal(C.Valore.Replace(" ",""))) + Convert.ToDecimal(value)).ToString();
                List_Config[I] = C;
            }
            // Runs after both branches, and with no check on FileXmlConfig.
            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);

        }

        /// <summary>
        /// Unlike setImportoMonteOmaggioAgente, this overwrites the stored amount with value and
        /// never adds to it. With "40" stored and value 25, the result is "25".
        /// </summary>
        public static void setImportoMonteOmaggioAgenteConfigurazione(
            ref List<STDT_Config> List_Config, string FileXmlConfig,
            Decimal value)
        {

            Int32 I = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kImportoMonteOmaggioAgenteConfigurazione);
            if (I == -1)
            {
                STDT_Config C = new STDT_Config();
                C = new STDT_Config();
                C.GRUPPO = grpControlli;
                C.CHIAVE = kImportoMonteOmaggioAgenteConfigurazione;
                C.Descrizione = "Importo monte omaggi per agente salvataggio (viene gestito per reset automatico)";
                C.Valore = value.ToString();
                C.App = "ALL";
                List_Config.Add(C);
            }
            else
            {
                STDT_Config C = List_Config[I];
                C.Valore = value.ToString();
                List_Config[I] = C;
            }
            // Saves after either branch, so a created entry and an overwritten one both reach the
            // file.
            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);

        }

    }
}
