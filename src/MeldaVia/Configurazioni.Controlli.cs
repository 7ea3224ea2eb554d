using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaVia
{
    public partial class Configurazioni
    {
        /// <summary>
        /// Every getter in this class follows one pattern: find the first entry whose GRUPPO and
        /// CHIAVE match, and read its Valore. If no entry exists, a new one is built with its
        /// default, appended to the caller's list (which is why the list is passed by ref), and the
        /// file is saved. Later duplicates of the same group and key are never read.
        /// </summary>
        public static ClientiVieOpenFormLink getRicercaClientiSchedeSmallDisplay(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ClientiVieOpenFormLink Valore = ClientiVieOpenFormLink.SCHEDA_CLIENTE;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpRicerche && fa.CHIAVE == kRicercaClientiSchedeSmallDisplay);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpRicerche;
                fa.CHIAVE = kRicercaClientiSchedeSmallDisplay;
                // Vincolo lists the allowed values, separated by "|". Each one must match a
                // ClientiVieOpenFormLink member name, or the parse in the else branch will throw.
                fa.Vincolo = "MENU_OPZIONI|SCHEDA_CLIENTE|DOCUMENTO_NUOVO|DOCUMENTO_FAST";
                fa.Descrizione = "In ricerca clienti (solo per clienti con schede e tablet10 verticale,tablet7 e smartphone) alla selezione del cliente apri";
                fa.Valore = "MENU_OPZIONI";
                fa.App = "ANDROID";
                List_Config.Add(fa);
                // The list is written back only when a file path is given. With a blank path the
                // new entry lives in memory only for the rest of the session.
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                // Enum.Parse throws ArgumentException for any text that is not a member name, so a
                // hand-edited value outside Vincolo fails here rather than falling back.
                // Upper-casing lets "scheda_cliente" match SCHEDA_CLIENTE.
                Valore = (ClientiVieOpenFormLink)Enum.Parse(typeof(ClientiVieOpenFormLink), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Reads the credit-limit check mode as NO, AVVISA or BLOCCA. The stored text must be one
        /// of the ControlliEnum names, ignoring case and surrounding spaces.
        /// </summary>
        public static ControlliEnum getControlloFido(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kControlloFido);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kControlloFido;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla se il fido concesso > dell'esposizione";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                // Enum.Parse throws on an unknown name. Unlike the decimal getters, there is no
                // catch here, so a bad stored value reaches the caller.
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        public static ControlliEnum getConfigLottoObbligatorio(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigLottoObbligatorio);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigLottoObbligatorio;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controllo inserimento lotto";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        public static ControlliEnum getConfigLottoValido(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigLottoValido);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigLottoValido;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla validità lotto";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        public static ControlliEnum getConfigListinoMinimo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.AVVISA;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigListinoMinimo);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigListinoMinimo;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla se il prezzo è minore del listino minimo";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Chooses which price list the minimum-price check compares against. Both the default and
        /// the Vincolo values are Listino1 to Listino9.
        /// </summary>
        public static NumeroListino getConfigListinoMinimoNumero(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            NumeroListino Valore = NumeroListino.Listino9;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigListinoMinimoNumero);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigListinoMinimoNumero;
                fa.Vincolo = "Listino1|Listino2|Listino3|Listino4|Listino5|Listino6|Listino7|Listino8|Listino9";
                fa.Descrizione = "Numero listino sul quale effettuare il controllo del listino minimo";
                fa.Valore = "Listino9";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                // The text is deliberately not upper-cased, because the member names are mixed
                // case. "LISTINO9" would not parse, while "Listino9" does.
                Valore = (NumeroListino)Enum.Parse(typeof(NumeroListino), (fa.Valore.Trim()));
            }
            return Valore;
        }

        public static ControlliEnum getConfigPrz0(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.AVVISA;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigPrz0);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigPrz0;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla che il prezzo sia diverso da 0";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Checks the ordered quantity against local stock, using the NO, AVVISA or BLOCCA levels.
        /// </summary>
        public static ControlliEnum getConfigBloccoGiacenze(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigBloccoGiacenze);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigBloccoGiacenze;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla che la quantità sia minore o uguale alla giacenza";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Same check as the local stock one, but against head-office stock.
        /// </summary>
        public static ControlliEnum getConfigBloccoGiacenzeSede(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigBloccoGiacenzeSede);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigBloccoGiacenzeSede;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla che la quantità sia minore o uguale alla giacenza sede";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Controls editing a price below the customer-specific list price, using the NO, AVVISA or
        /// BLOCCA levels.
        /// </summary>
        public static ControlliEnum getBloccaModificaPrezzoMinoreListinoPersonalizzato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kBloccaModificaPrezzoMinoreListinoPersonalizzato);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kBloccaModificaPrezzoMinoreListinoPersonalizzato;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Blocca modifica prezzo listino personalizzato se il prezzo applicato è minore del prezzo di listino personalizzato";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Same check as the local stock one, but against BOX stock.
        /// </summary>
        public static ControlliEnum getConfigBloccoGiacenzeBox(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigBloccoGiacenzeBox);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigBloccoGiacenzeBox;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla che la quantità sia minore o uguale alla giacenza BOX";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Checks that the delivery date is later than today, using the NO, AVVISA or BLOCCA
        /// levels.
        /// </summary>
        public static ControlliEnum getConfigBloccoDataConsegna(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kConfigBloccoDataConsegna);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kConfigBloccoDataConsegna;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Controlla che la data di consegna sia maggiore della data odierna";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Selects the free-goods allowance check mode. The amounts come from the decimal getters
        /// below.
        /// </summary>
        public static ControlliEnum getControlloMonteOmaggio(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            ControlliEnum Valore = ControlliEnum.NO;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kControlloMonteOmaggio);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kControlloMonteOmaggio;
                fa.Vincolo = "NO|AVVISA|BLOCCA";
                fa.Descrizione = "Contollo Monte Omaggi su agente o su cliente";
                fa.Valore = "NO";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                Valore = (ControlliEnum)Enum.Parse(typeof(ControlliEnum), (fa.Valore.Trim().ToUpper()));
            }
            return Valore;
        }

        /// <summary>
        /// Returns the free-goods amount per agent. Any text that Convert.ToDecimal rejects is
        /// swallowed, and the result becomes 0.
        /// </summary>
        public static decimal getImportoMonteOmaggioAgente(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal Valore = default(decimal);
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kImportoMonteOmaggioAgente);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kImportoMonteOmaggioAgente;
                fa.Descrizione = "Importo monte omaggi per agente (non viene gestito se esiste quello per cliente)";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                try
                {
                    // The default "0" always converts, so a newly added entry returns 0.
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                try
                {
                    // Convert.ToDecimal uses the current culture. For example, "1.5" and "1,5" can
                    // give different results, or fail and leave 0, depending on the device locale.
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            return Valore;
        }

        /// <summary>
        /// This getter never creates the entry. When the key is absent or its text does not
        /// convert, it returns 0 and leaves the list and the file untouched.
        /// </summary>
        public static decimal getImportoMonteOmaggioAgenteConfigurazione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal Valore = default(decimal);
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kImportoMonteOmaggioAgenteConfigurazione);
            if (indice != -1)
            {
                STDT_Config fa = List_Config[indice];
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            return Valore;
        }

        /// <summary>
        /// Returns the stored date text trimmed, exactly as stored, with no date parsing. A new
        /// entry returns an empty string.
        /// </summary>
        public static string getDataResetAutomaticoMonteOmaggioAgente(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            String Valore = "";
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kDataResetAutomaticoMonteOmaggioAgente);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kDataResetAutomaticoMonteOmaggioAgente;
                fa.Descrizione = "Data ultimo aggiornamento automatico reset monte omaggio agente (viene gestito per reset automatico)";
                fa.Valore = "";
                fa.App = "ALL";
                List_Config.Add(fa);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                Valore = fa.Valore.Trim();
            }
            else
            {
                Valore = List_Config[indice].Valore.Trim();
            }
            return Valore;
        }

        /// <summary>
        /// The value is stored as an integer flag. "0" gives false and any other integer gives
        /// true, while non-numeric text throws FormatException because nothing catches it.
        /// </summary>
        public static Boolean getResetAutomaticoMonteOmaggioAgente(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean Valore = false;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kResetAutomaticoMonteOmaggioAgente);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kResetAutomaticoMonteOmaggioAgente;
                fa.Descrizione = "Gestione reset mensile importo monte omaggi per agente";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                // A new entry stores "0", and the method returns false to match it.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Convert.ToInt32 followed by Convert.ToBoolean maps, for example, "2" to true and
                // "0" to false.
                Valore = Convert.ToBoolean(Convert.ToInt32(List_Config[indice].Valore.Trim()));
            }
            return Valore;
        }

        /// <summary>
        /// Minimum margin percentage for a document. The default 0 is returned when the entry is
        /// new or its text does not convert.
        /// </summary>
        public static decimal getMarginalitaMin(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal Valore = default(decimal);
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kMarginalitaMin);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kMarginalitaMin;
                fa.Descrizione = "Controlla se la percentuale di margine del documento è minore di questo valore";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            return Valore;
        }

        /// <summary>
        /// A value of -1, which is also the default, turns the check off. Otherwise the sale price
        /// may exceed the list-1 price by at most this percentage. For example, 10 allows a list
        /// price of 100 to go up to 110.
        /// </summary>
        public static decimal getPercentualeSuperamentoListino(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal Valore = default(decimal);
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kPercentualeSuperamentoListino);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kPercentualeSuperamentoListino;
                fa.Descrizione = "Controlla che il prezzo di vendita non sia superiore al prezzo del listino 1 + % impostata in questa configurazione. Per non far fare il controllo impostare -1 questa configurazione.";
                fa.Valore = "-1";
                fa.App = "ALL";
                List_Config.Add(fa);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            return Valore;
        }

        /// <summary>
        /// Stored as "0" or "1" per Vincolo. Any non-zero integer reads as true, and non-numeric
        /// text throws.
        /// </summary>
        public static Boolean getNoListinoMinimoConListinoPersonalizzato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean Valore = false;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kNoListinoMinimoConListinoPersonalizzato);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kNoListinoMinimoConListinoPersonalizzato;
                fa.Vincolo = "0|1";
                fa.Descrizione = "Non controllare il prezzo di listino minimo quando il prezzo applicato è = al prezzo di listino personalizzato";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                // No catch wraps this line. Empty or non-numeric Valore raises FormatException to
                // the caller.
                Valore = Convert.ToBoolean(Convert.ToInt32(List_Config[indice].Valore));
            }
            return Valore;
        }

        /// <summary>
        /// When true, stock is checked per batch for batch-managed articles whose batch is
        /// mandatory.
        /// </summary>
        public static Boolean getControlloGiacenzaPerLotto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean Valore = false;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kControlloGiacenzaPerLotto);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kControlloGiacenzaPerLotto;
                fa.Vincolo = "0|1";
                fa.Descrizione = "Controlla giacenza per lotto quando il lotto è obbligatorio su articoli gestiti a lotto";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                Valore = Convert.ToBoolean(Convert.ToInt32(List_Config[indice].Valore));
            }
            return Valore;
        }

        /// <summary>
        /// When true, the margin is not calculated for lines whose minimum list price is 0.
        /// </summary>
        public static Boolean getNoMarginalitaListinoMinimo0(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean Valore = false;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kNoMarginalitaListinoMinimo0);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kNoMarginalitaListinoMinimo0;
                fa.Vincolo = "0|1";
                fa.Descrizione = "Non calcolare la marginalità se listino minimo = 0";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                Valore = Convert.ToBoolean(Convert.ToInt32(List_Config[indice].Valore));
            }
            return Valore;
        }

        /// <summary>
        /// When true, the minimum-margin check is skipped for documents with a zero taxable total.
        /// </summary>
        public static Boolean getNoMarginalitaControlloImponibile0(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Boolean Valore = false;
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kNoMarginalitaControlloImponibile0);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kNoMarginalitaControlloImponibile0;
                fa.Vincolo = "0|1";
                fa.Descrizione = "Non controllare la marginalità minima se il totale dell'imponibile è = 0";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                Valore = Convert.ToBoolean(Convert.ToInt32(List_Config[indice].Valore));
            }
            return Valore;
        }

        /// <summary>
        /// Minimum document total. The default 0 is returned for a new entry or for text that does
        /// not convert.
        /// </summary>
        public static decimal getImportoMinDoc(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal Valore = default(decimal);
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kImportoMinDoc);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kImportoMinDoc;
                fa.Descrizione = "Controlla se il totale del documento  è minore di questo valore";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            return Valore;
        }

        /// <summary>
        /// Maximum document total. A value of 0, which is the default, means no upper limit is
        /// checked.
        /// </summary>
        public static decimal getImportoMaxDoc(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal Valore = default(decimal);
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kImportoMaxDoc);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kImportoMaxDoc;
                fa.Descrizione = "Controlla se il totale del documento è maggiore di questo valore. Se 0 non viene controllato.";
                fa.Valore = "0";
                fa.App = "ALL";
                List_Config.Add(fa);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                try
                {
                    Valore = Convert.ToDecimal(fa.Valore);
                }
                catch { }
            }
            return Valore;
        }

        /// <summary>
        /// Returns the document codes that the maximum-amount check applies to. An empty or blank
        /// value gives an empty list, never null.
        /// </summary>
        public static List<String> getCodiciDocumentoImportoMaxDoc(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            List<String> Valore = new List<String>();
            String strCodici = "";
            Int32 indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kCodiciDocumentoImportoMaxDoc);
            if (indice == -1)
            {
                STDT_Config fa = new STDT_Config();
                fa = new STDT_Config();
                fa.GRUPPO = grpControlli;
                fa.CHIAVE = kCodiciDocumentoImportoMaxDoc;
                fa.Descrizione = "Codici documento separati da; che bloccano il salvataggio del documento se impostata la configurazione Importo massimo Documento";
                fa.Valore = "";
                fa.App = "ALL";
                List_Config.Add(fa);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[indice];
                strCodici = fa.Valore.Trim();
            }
            // A new entry leaves strCodici empty, so the first call always returns an empty list.
            if (strCodici.Trim().Length>0)
            {
                // The codes are split on ";" only and the pieces are not trimmed. For example,
                // "OC; DDT" yields "OC" and " DDT", and "OC;;DDT" yields an empty middle entry.
                Valore = strCodici.Split(';').ToList();
            }
            return Valore;
        }
    }

}
