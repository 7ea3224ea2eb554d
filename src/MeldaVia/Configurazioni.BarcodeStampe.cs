using System;
using System.Collections.Generic;

namespace MeldaVia {
  public partial class Configurazioni {
    /// <summary>
    /// Determina Qta numeri decimali nel caso primo carattere barcode è 1
    /// </summary>
    public static int getBarcodeDecimaliFirstChar1(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // The default of 3 only matters when the entry is missing. In that case the value is taken
      // again from the newly added entry's Valore, which is also "3".
      int toReturn = 3;
      // FindIndex returns the first entry whose group and key both match. If the list holds
      // duplicates, later ones are never read.
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeDecimaliFirstChar1);
      // Missing entry: add it with its default so the next call finds it in the caller's list,
      // which is passed by ref.
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeDecimaliFirstChar1;
        // Vincolo lists the allowed values separated by |. Here that is one digit, 0 to 9. Nothing
        // in this method checks Valore against it.
        toAdd.Vincolo = "0|1|2|3|4|5|6|7|8|9";
        toAdd.Descrizione = "Determina Qta numeri decimali nel caso primo carattere barcode è 1";
        toAdd.Valore = "3";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        // The list is written to XML only when a file name is given. With a blank or
        // whitespace-only name, the new entry lives only in memory for this session.
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        // Converting the stored default keeps the returned value in step with what was just saved,
        // instead of relying on the initial toReturn.
        toReturn = Convert.ToInt32(toAdd.Valore);
      } else {
        // Convert.ToInt32 throws FormatException if Valore is not an integer, for example "3.0" or
        // "tre". A null Valore gives 0.
        toReturn = Convert.ToInt32(List_Config[_IndexConfig].Valore);
      }
      return toReturn;
    }

    /// <summary>
    /// Determina Qta numeri decimali nel caso primo carattere barcode è 2
    /// </summary>
    public static int getBarcodeDecimaliFirstChar2(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // The default of 2 here differs from the first-character-1 setting, which defaults to 3.
      int toReturn = 2;
      // The lookup is by group plus key, the same pattern as the first-character-1 setting.
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeDecimaliFirstChar2);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeDecimaliFirstChar2;
        toAdd.Vincolo = "0|1|2|3|4|5|6|7|8|9";
        toAdd.Descrizione = "Determina Qta numeri decimali nel caso primo carattere barcode è 2";
        toAdd.Valore = "2";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        // The save is skipped for a blank file name, as in the other integer and string settings.
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        toReturn = Convert.ToInt32(toAdd.Valore);
      } else {
        // Non-numeric text in Valore throws here. There is no fallback to the default.
        toReturn = Convert.ToInt32(List_Config[_IndexConfig].Valore);
      }
      return toReturn;
    }

    /// <summary>
    /// Maschera di interpretazione barcode o più barcode separati da ;.
    /// Il numero di caratteri presenti nel mask impostato in questa configurazione deve essere uguale al numero di caratteri letti nel barcode
    /// altrimenti non viene considerata la formattazione.
    /// Utilizzare le lettere:
    /// A=Codice Articolo
    /// L=Lotto
    /// V=Variante1
    /// W=Variante2
    /// Z=Prezzo Interi
    /// z=Prezzo Decimali
    /// Q=Quantità Interi
    /// q=quantità decimali
    /// C=Costo interi
    /// c=Costo decimali
    /// D=Data
    /// Se il primo carattere di un MASK contiene il carattere # si vuole gestire lo scambio del costo con il prezzo di vendita
    /// quando lo sconto di testata è negativo e al relativo prezzo di vendita viene sottratto lo sconto sempre di testata.
    /// Se si vogliono gestire più mask anche con lunghezza uguale e far scegliere all'operatore il mack con il quale si andranno a leggere i barcode
    /// mettere prima di ogni mask tra parentesi [] la descrizione dell'etichetta da visualizzare
    /// </summary>
    public static string getBarcodeMask(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // An empty mask is the default. Callers get "" when no mask is configured.
      string toReturn = "";
      // The mask may hold several masks separated by ;. Each may be prefixed by a [label] and may
      // start with #. This method returns the raw string and leaves parsing to the caller.
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeMask);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeMask;
        toAdd.Descrizione = "Maschera di interpretazione barcode o più barcode separati da ;. " +
          "Il numero di caratteri presenti nel mask impostato in questa configurazione deve essere uguale al numero di caratteri letti nel barcode " +
          "altrimenti non viene considerata la formattazione. " +
          "Utilizzare le lettere: A=Codice Articolo - L=Lotto - V=Variante1 - W=Variante2 - Z=Prezzo Interi - z=Prezzo Decimali - Q=Quantità Interi - " +
          "q=quantità decimali - C=Costo interi - c=Costo decimali - D=Data." +
          "Se il primo carattere di un MASK contiene il carattere # si vuole gestire lo scambio del costo con il prezzo di vendita " +
          "quando lo sconto di testata è negativo e al relativo prezzo di vendita viene sottratto lo sconto sempre di testata. " +
          "Se si vogliono gestire più mask anche con lunghezza uguale e far scegliere all'operatore il mack con il quale si andranno a leggere i barcode " +
          "mettere prima di ogni mask tra parentesi [] la descrizione dell'etichetta da visualizzare";
        // Empty default: with no mask set, the value returned is "", not null.
        toAdd.Valore = "";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        // Returns the added entry's value, so the result equals the persisted default.
        toReturn = toAdd.Valore;
      } else {
        // The stored string is returned as is, with no Trim. Spaces around masks reach the caller,
        // which matters because mask length must equal barcode length.
        toReturn = List_Config[_IndexConfig].Valore;
      }
      return toReturn;
    }

    /// <summary>
    /// Maschera di interpretazione visualizzazione dati il lettura etichette spot.
    /// Utilizzare le lettere:
    /// A=Codice Articolo
    /// B=Descrizione Articolo
    /// L=Lotto
    /// V=Variante1
    /// W=Variante2
    /// Z=Prezzo
    /// Q=Quantità
    /// C=Costo
    /// D=Data
    /// Se il primo carattere di un MASK contiene il carattere # si vuole gestire lo scambio del costo con il prezzo di vendita
    /// quando lo sconto di testata è negativo e al relativo prezzo di vendita viene sottratto lo sconto sempre di testata.
    /// </summary>
    public static string getLetturaEtichetteSpotDatiDsisplay(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Empty means no display mask is configured.
      string toReturn = "";
      // Stored in the barcode group even though it concerns display of spot-label data.
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kLetturaEtichetteSpotDatiDsisplay);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kLetturaEtichetteSpotDatiDsisplay;
        toAdd.Descrizione = "Maschera di interpretazione visualizzazione dati il lettura etichette spot." +
          "Utilizzare le lettere: A=Codice Articolo - B=Descrizione Articolo - L=Lotto - V=Variante1 - W=Variante2 - Z=Prezzo - Q=Quantità - C=Costo - D=Data." +
          "Se il primo carattere di un MASK contiene il carattere # si vuole gestire lo scambio del costo con il prezzo di vendita " +
          "quando lo sconto di testata è negativo e al relativo prezzo di vendita viene sottratto lo sconto sempre di testata.";
        // Default "", consistent with getBarcodeMask.
        toAdd.Valore = "";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        toReturn = toAdd.Valore;
      } else {
        // Returned untrimmed, like the barcode mask.
        toReturn = List_Config[_IndexConfig].Valore;
      }
      return toReturn;
    }

    /// <summary>
    /// Comportamento in inserimento righe documento con lettura barcode se viene letto lo stesso articolo + lotto + variante1 + variante2
    /// </summary>
    public static BarcodeLetturaUguale getBarcodeLetturaUguale(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // SOMMA_QTA is the default and is also the Valore stored for a new entry. The missing-entry
      // branch returns it directly without parsing.
      BarcodeLetturaUguale toReturn = BarcodeLetturaUguale.SOMMA_QTA;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeLetturaUguale);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeLetturaUguale;
        // The Vincolo names must match BarcodeLetturaUguale member names exactly. Enum.Parse below
        // is case-sensitive.
        toAdd.Vincolo = "SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA";
        toAdd.Descrizione = "In inserimento righe documento con lettura barcode se viene letto lo stesso articolo + lotto + variante1 + variante2";
        toAdd.Valore = "SOMMA_QTA";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // Trim tolerates surrounding spaces. Enum.Parse throws ArgumentException for a name not in
        // the enum, and Trim throws on a null Valore.
        toReturn = (BarcodeLetturaUguale)Enum.Parse(typeof(BarcodeLetturaUguale), toAdd.Valore.Trim());
      }
      return toReturn;
    }

    /// <summary>
    /// Comportamento in inserimento righe documento con lettura barcode da mask se viene letto lo stesso articolo + lotto + variante1 + variante2
    /// </summary>
    public static BarcodeLetturaUguale getBarcodeLetturaUgualeMask(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // GENERICO is the default for mask reads. It is the one option allowed here and absent from
      // the plain barcode setting.
      BarcodeLetturaUguale toReturn = BarcodeLetturaUguale.GENERICO;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeLetturaUgualeMask);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeLetturaUgualeMask;
        // Allowed values are the plain barcode set plus GENERICO. They must all be names in
        // BarcodeLetturaUguale.
        toAdd.Vincolo = "GENERICO|SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA";
        toAdd.Descrizione = "In inserimento righe documento con lettura barcode da mask se viene letto lo stesso articolo + lotto + variante1 + variante2";
        toAdd.Valore = "GENERICO";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // An unknown or misspelled value throws. There is no fallback to GENERICO.
        toReturn = (BarcodeLetturaUguale)Enum.Parse(typeof(BarcodeLetturaUguale), toAdd.Valore.Trim());
      }
      return toReturn;
    }

    /// <summary>
    /// Comportamento in inserimento righe documento di magazzino con lettura barcode se viene letto lo stesso articolo + lotto + variante1 + variante2
    /// </summary>
    public static BarcodeLetturaUguale getBarcodeLetturaUgualeDocumentoMagazzino(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // UGUALE_VENDITA is the default for warehouse documents. Its name suggests it follows the
      // sales setting; that is resolved by the caller, not here.
      BarcodeLetturaUguale toReturn = BarcodeLetturaUguale.UGUALE_VENDITA;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeLetturaUgualeDocumentoMagazzino);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeLetturaUgualeDocumentoMagazzino;
        // UGUALE_VENDITA is an option only in the warehouse variants.
        toAdd.Vincolo = "UGUALE_VENDITA|SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA";
        toAdd.Descrizione = "In inserimento righe documento di magazzino con lettura barcode se viene letto lo stesso articolo + lotto + variante1 + variante2";
        toAdd.Valore = "UGUALE_VENDITA";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // Parsed case-sensitively after Trim. Invalid text throws ArgumentException.
        toReturn = (BarcodeLetturaUguale)Enum.Parse(typeof(BarcodeLetturaUguale), toAdd.Valore.Trim());
      }
      return toReturn;
    }

    /// <summary>
    /// Comportamento in inserimento righe documento di magazzino con lettura barcode da mask se viene letto lo stesso articolo + lotto + variante1 + variante2
    /// </summary>
    public static BarcodeLetturaUguale getBarcodeLetturaUgualeMaskDocumentoMagazzino(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Same UGUALE_VENDITA default as the non-mask warehouse setting.
      BarcodeLetturaUguale toReturn = BarcodeLetturaUguale.UGUALE_VENDITA;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeLetturaUgualeMaskDocumentoMagazzino);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeLetturaUgualeMaskDocumentoMagazzino;
        // This is the widest option set: UGUALE_VENDITA, GENERICO and the four common behaviours.
        toAdd.Vincolo = "UGUALE_VENDITA|GENERICO|SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA";
        toAdd.Descrizione = "In inserimento righe documento di magazzino con lettura barcode da mask se viene letto lo stesso articolo + lotto + variante1 + variante2";
        toAdd.Valore = "UGUALE_VENDITA";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // An invalid name throws, as in the other behaviour settings.
        toReturn = (BarcodeLetturaUguale)Enum.Parse(typeof(BarcodeLetturaUguale), toAdd.Valore.Trim());
      }
      return toReturn;
    }


    /// <summary>
    /// In inserimento documenti di magazzino con lettura barcode, alla lettura apri in automatico finestra per immissione quantità
    /// </summary>
    public static bool getBarcodeLetturaMagazzinoOpenModificaRiga(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // false matches the stored default "0". A missing entry returns false without converting.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeLetturaMagazzinoOpenModificaRiga);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeLetturaMagazzinoOpenModificaRiga;
        // Boolean settings are stored as "0" or "1", not as true or false.
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In inserimento documenti di magazzino con lettura barcode, alla lettura apri in automatico finestra per immissione quantità";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        // Unlike the integer and enum settings, this save has no check on the file name.
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Valore goes through an int first. "1" or any nonzero integer gives true, "0" gives
        // false. Text such as "true" throws FormatException.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In inserimento documenti di vendita con lettura barcode, alla lettura apri in automatico finestra per modifica riga
    /// </summary>
    public static bool getBarcodeLetturaVenditaOpenModificaRiga(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // false matches the stored default "0".
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeLetturaVenditaOpenModificaRiga);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeLetturaVenditaOpenModificaRiga;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In inserimento documenti di vendita con lettura barcode, alla lettura apri in automatico finestra per modifica riga";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        // Saved without the file name check used by the integer and enum settings.
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Any nonzero integer counts as enabled. Non-numeric text throws.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In inserimento documenti se la lettura va a buon fine riproduci un suono
    /// </summary>
    public static bool getBarcodeInserisciRigaSuonoOK(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // No sound by default. The stored "0" and the returned false agree.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kBarcodeInserisciRigaSuonoOK);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kBarcodeInserisciRigaSuonoOK;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In inserimento documenti se la lettura va a buon fine riproduci un suono";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // The int-then-bool conversion means "2" also enables the sound.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// Determina la possibilità di vendita al pezzo, sfuso e a peso per gli articoli gestiti a EAN13 a valorizzazione
    /// </summary>
    public static bool getAbilitaGestioneBarcodeEAN13Caratteristici(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // This is the only barcode boolean that defaults to true. The stored "1" matches it.
      bool toReturn = true;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpBARCODE && fa.CHIAVE == kAbilitaGestioneBarcodeEAN13Caratteristici);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpBARCODE;
        toAdd.CHIAVE = kAbilitaGestioneBarcodeEAN13Caratteristici;
        toAdd.Vincolo = "0|1";
        // The saved Descrizione wording differs from the summary above. Only the key identifies
        // the setting.
        toAdd.Descrizione = "In lettura barcode EAN13 abilita la gestione caratteristica per Vendita al pezzo, Vendita sfuso e Vendita al KG";
        toAdd.Valore = "1";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // "0" disables EAN13 characteristic handling. Any other integer enables it.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// Metodo di stampa files di testo
    /// </summary>
    public static MetodoStampa getStampeMetodo(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // BLUETOOTH_TXT is the default for text files.
      MetodoStampa toReturn = MetodoStampa.BLUETOOTH_TXT;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeMetodo);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeMetodo;
        // Names must match MetodoStampa members. The PDF setting uses the same enum with a
        // different subset.
        toAdd.Vincolo = "BLUETOOTH_TXT|BLUETOOTH_DACOM|PRINT_SHARE|PRINT_HAND|EPSON_IPRINT";
        toAdd.Descrizione = "Metodo di stampa files di testo";
        toAdd.Valore = "BLUETOOTH_TXT";
        // App is "ANDROID" for the print-method settings, where the other settings use "ALL".
        toAdd.App = "ANDROID";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // Enum.Parse accepts any MetodoStampa name, including ones outside this Vincolo such as
        // APRI_FILE.
        toReturn = (MetodoStampa)Enum.Parse(typeof(MetodoStampa), toAdd.Valore.Trim());
      }
      return toReturn;
    }

    /// <summary>
    /// Metodo di stampa files PDF
    /// </summary>
    public static MetodoStampa getStampeMetodoPDF(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // APRI_FILE is the default for PDF files and is not among the text-file options.
      MetodoStampa toReturn = MetodoStampa.APRI_FILE;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeMetodoPDF);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeMetodoPDF;
        toAdd.Vincolo = "APRI_FILE|PRINT_SHARE|PRINT_HAND|EPSON_IPRINT";
        toAdd.Descrizione = "Metodo di stampa files PDF";
        toAdd.Valore = "APRI_FILE";
        toAdd.App = "ANDROID";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // Unknown names throw ArgumentException. Names from the text-file list that are valid enum
        // members are accepted even though they are not in this Vincolo.
        toReturn = (MetodoStampa)Enum.Parse(typeof(MetodoStampa), toAdd.Valore.Trim());
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa del rapporto di visite ordina la lista degli articoli per codice o descrizione articolo
    /// </summary>
    public static RapportoVisiteOrdine getStampaRapportoVisiteOrdinaArticoli(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Articles are sorted by code by default.
      RapportoVisiteOrdine toReturn = RapportoVisiteOrdine.CODICE_ARTICOLO;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampaRapportoVisiteOrdinaArticoli);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampaRapportoVisiteOrdinaArticoli;
        toAdd.Vincolo = "CODICE_ARTICOLO|DESCRIZIONE_ARTICOLO";
        toAdd.Descrizione = "In stampa Rapporto Visite ordina articoli per";
        toAdd.Valore = "CODICE_ARTICOLO";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
      } else {
        STDT_Config toAdd = List_Config[_IndexConfig];
        // Values must be exact RapportoVisiteOrdine names. Anything else throws.
        toReturn = (RapportoVisiteOrdine)Enum.Parse(typeof(RapportoVisiteOrdine), toAdd.Valore.Trim());
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa giacenze valorizzate determina il listino da utilizzare per la valorizzazione dell'articolo.
    /// Assegnare Vincolo il listino da 1 a 9
    /// </summary>
    public static int getGiacenzeValorizzateListino(ref List<STDT_Config> List_Config, string FileXmlConfig = "") {
      // Price list 1 is the default and the fallback.
      int toReturn = 1;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kGiacenzeValorizzateListino);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kGiacenzeValorizzateListino;
        // Allowed price lists are 1 to 9. 0 is not an option, unlike the decimal-digit settings.
        toAdd.Vincolo = "1|2|3|4|5|6|7|8|9";
        toAdd.Descrizione = "Listino valorizzazione report giacenze valorizzato";
        toAdd.Valore = "1";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        if (FileXmlConfig.Trim().Length > 0) {
          Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        // Returns early with the default, so the parse below runs only for existing entries.
        return 1;
      }
      STDT_Config toAdd1 = List_Config[_IndexConfig];
      // This is the only setting whose parse is guarded. Bad or non-numeric text yields price list
      // 1 instead of an exception.
      try {
        // Trim allows values such as " 3 ". Out-of-range numbers such as "12" pass through
        // unchanged.
        toReturn = Convert.ToInt32(toAdd1.Valore.Trim());        
      }
      catch {
        // The catch also covers a null Valore, because Trim on null throws inside the try.
        toReturn = 1;
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa documento Canvas raggruppa righe articoli
    /// </summary>
    public static bool getStampeCanvasRaggruppati(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Canvas grouping is off by default.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeCanvasRaggruppati);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeCanvasRaggruppati;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa raggruppa articoli in canvas";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        // Saved regardless of the file name, like the other boolean settings.
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero means group. Non-numeric text throws.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa articoli raggruppa righe articoli per codice articolo + variante1 + variante2 + prezzo + sconto riga + causale
    /// </summary>
    public static bool getStampeArticoliRaggruppati(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Grouping key: code, variant1, variant2, price, row discount and reason. Off by default.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeArticoliRaggruppati);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeArticoliRaggruppati;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa raggruppa articoli per codice,variante1,variante2,prezzo,sconto,causale";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero enables grouping.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa documento ordina le righe del documento per classe articolo
    /// </summary>
    public static bool getStampeDocumentoOrdinaRighePerClasse(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Ordering by article class is off by default.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeDocumentoOrdinaRighePerClasse);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeDocumentoOrdinaRighePerClasse;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa documento ordina le righe del documento per classe articolo";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero enables ordering by class.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa documento le note cliente da stampare devono essere stampate nel corpo dopo le righe del documento
    /// </summary>
    public static bool getStampeNoteClienteInCorpo(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Off by default. The Descrizione limits the effect to elastic layouts.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeNoteClienteInCorpo);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeNoteClienteInCorpo;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa le note cliente da stampare devono essere stampate nel corpo dopo le righe del documento (solo per moduli elastici)";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero prints customer notes in the body after the rows.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa documento le righe di spesa devono essere stampate in fondo all'ultima pagina
    /// </summary>
    public static bool getStampaRigheSpesaInFondo(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Off by default. Expense rows are then printed in their normal position.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampaRigheSpesaInFondo);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampaRigheSpesaInFondo;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa le righe di spesa devono essere stampate in fondo all'ultima pagina";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero moves expense rows to the bottom of the last page.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa documento valorizzazione Saldo Precedente e Saldo Attuale
    /// </summary>
    public static bool getStampeSaldoPrecedenteAttuale(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Previous and current balance are not filled in by default.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeSaldoPrecedenteAttuale);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeSaldoPrecedenteAttuale;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa documento valorizzazione Saldo Precedente e Saldo Attuale";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero fills in both balances.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa documento stampa sconto extra
    /// </summary>
    public static bool getStampeDocumentoScontoExtra(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Extra discount printing is off by default.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampeDocumentoScontoExtra);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampeDocumentoScontoExtra;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa documento stampa sconto extra";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero prints the extra discount.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }


    /// <summary>
    /// In stampa ricevuta di pagamento valorizzazione Saldo Attuale
    /// </summary>
    public static bool getRicevutaPagamentoSaldoAttuale(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // This applies to the payment receipt, not the document. Off by default.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kRicevutaPagamentoSaldoAttuale);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kRicevutaPagamentoSaldoAttuale;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa ricevuta di pagamento valorizzazione Saldo Attuale";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero fills in the current balance on the receipt.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }

    /// <summary>
    /// In stampa per qta e prezzo 0 non valorizzare la riga stampata
    /// </summary>
    public static bool getStampaNonValorizzaRigaQtaPrezzo0(ref List<STDT_Config> List_Config, string FileXmlConfig) {
      // Off by default, so rows with zero quantity and price are printed with values.
      bool toReturn = false;
      int _IndexConfig = List_Config.FindIndex(fa => fa.GRUPPO == grpSTAMPE && fa.CHIAVE == kStampaNonValorizzaRigaQtaPrezzo0);
      if (_IndexConfig == -1) {
        STDT_Config toAdd = new STDT_Config();
        toAdd = new STDT_Config();
        toAdd.GRUPPO = grpSTAMPE;
        toAdd.CHIAVE = kStampaNonValorizzaRigaQtaPrezzo0;
        toAdd.Vincolo = "0|1";
        toAdd.Descrizione = "In stampa per qta e prezzo 0 non valorizzare la riga stampata";
        toAdd.Valore = "0";
        toAdd.App = "ALL";
        List_Config.Add(toAdd);
        Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
      } else {
        // Nonzero leaves rows with zero quantity and price unvalued.
        toReturn = Convert.ToBoolean(Convert.ToInt32(List_Config[_IndexConfig].Valore));
      }
      return toReturn;
    }
  }
}
