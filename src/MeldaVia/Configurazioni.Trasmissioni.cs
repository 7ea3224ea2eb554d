/*
 * Reads the FTP and transmission settings from a shared list of STDT_Config records, where each
 * record is found by GRUPPO equal to grpFTP and a CHIAVE constant. Every getter looks the key up
 * with FindIndex. If the key is missing, it appends a record with a default Valore, Vincolo and
 * Descrizione, then writes the whole list back to FileXmlConfig through Func_Serializer.ListToXML.
 * If the key is present, it converts the stored Valore to the return type. Flags are stored as
 * "0"/"1" text, and numbers and the enum are parsed from text. Because the list is passed by ref
 * and changed in place, a default added by one getter is seen by every later caller, and later
 * calls find it and stop rewriting the file. getHostLista is the one composite reader: it combines
 * four keys into a display list of public and private hosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.IO;

namespace MeldaVia
{
    public partial class Configurazioni
    {


        /// <summary>
        /// Builds the host choices in a fixed order: the primary public host, the extra public
        /// hosts, the primary private host, then the extra private hosts. Each item's KEY is the
        /// address and Descrizione is a label followed by the address in parentheses. The check
        /// flag is true for public entries and false for private ones. Up to four missing keys can
        /// be inserted on a single call, and each insertion writes the file again.
        /// </summary>
        public static List<STDO_Lista4Elenco> getHostLista(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            List<STDO_Lista4Elenco> list = new List<STDO_Lista4Elenco>();

            // idx_pus and idx_pri number the hosts that are listed without a label. The primary
            // host advances each counter to 1, so the first unlabelled extra host is numbered 1.
            int idx_pus = 0;
            int idx_pri = 0;

            // Looks up the single primary public address. This entry is always added to the
            // result, even when it still holds the placeholder default.
            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kHostNamePubblico));
            string valore = "";
            string descr = "";
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kHostNamePubblico;
                _c.Vincolo = "";
                _c.Descrizione = "Indirizzo FTP pubblico";
                _c.Valore = "0.0.0.0";
                _c.App = "ALL";
                List_Config.Add(_c);
                valore = _c.Valore;

                // Saves right after adding the record, so the new key is on disk before the list
                // is built. Each missing key found in this method causes its own separate write.
                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                valore = List_Config[_ci].Valore;
            }

            idx_pus++;
            descr = "Host Pubblico (" + valore + ")";
            // The primary public item is labelled only "Host Pubblico" and does not consume a
            // number that a labelled item could collide with.
            list.Add(new STDO_Lista4Elenco() { KEY = valore, Descrizione = descr, check = true });

            _ci = -1;

            // The extra public hosts are kept in one value, separated by semicolons. Each part is
            // either a bare address or a label in parentheses followed by the address.
            _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kHostNamePubblico1));
            valore = "";
            descr = "";
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kHostNamePubblico1;
                _c.Vincolo = "";
                _c.Descrizione = "Indirizzo FTP pubblico 1";
                // The default extra value is empty, so a fresh configuration yields no extra
                // public items; the non-blank check below skips the parsing.
                _c.Valore = "";
                _c.App = "ALL";
                List_Config.Add(_c);
                valore = _c.Valore;

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                valore = List_Config[_ci].Valore;
            }
            // A blank or whitespace-only value adds nothing. A non-blank value is split on every
            // ';', so a trailing ';' produces an empty last part, which is still added as an item
            // with an empty KEY.
            if (valore.Trim().Length > 0)
            {
                string[] pars;
                pars = valore.Split(';');

                foreach (string par in pars)
                {
                    string desc = "";
                    string val = "";
                    // A part counts as labelled only when it contains both '(' and ')'. A part
                    // containing only one of the two falls through to the numbered, unlabelled
                    // branch.
                    if (par.Contains("(") && par.Contains(")"))
                    {
                        desc = par.Substring(0, par.IndexOf(")") + 1).Replace("(", "").Replace(")", "").Trim();
                        val = par.Substring(par.IndexOf(")") + 1).Trim();
                    }
                    else
                    {
                        desc = "Host Pubblico " + idx_pus.ToString();
                        val = par;
                    }

                    idx_pus++;
                    descr = desc + " (" + val + ")";
                    list.Add(new STDO_Lista4Elenco() { KEY = val, Descrizione = descr, check = true });

                }
            }


            // The private half repeats the public steps with separate keys and its own counter, so
            // private numbering restarts at 1 whatever the public count.
            _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kHostNamePrivato));
            valore = "";
            descr = "";
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kHostNamePrivato;
                _c.Vincolo = "";
                _c.Descrizione = "Indirizzo FTP privato";
                _c.Valore = "0.0.0.0";
                _c.App = "ALL";
                List_Config.Add(_c);
                valore = _c.Valore;

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                valore = List_Config[_ci].Valore;
            }
            idx_pri++;
            descr = "Host Privato (" + valore + ")";
            // check false is the only field that tells a private item apart from a public one with
            // the same address.
            list.Add(new STDO_Lista4Elenco() { KEY = valore, Descrizione = descr, check = false });

            _ci = -1;
            // Extra private hosts use the same semicolon and parenthesis format as the extra
            // public ones.
            _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kHostNamePrivato1));
            valore = "";
            descr = "";
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kHostNamePrivato1;
                _c.Vincolo = "";
                _c.Descrizione = "Indirizzo FTP privato 1";
                _c.Valore = "";
                _c.App = "ALL";
                List_Config.Add(_c);
                valore = _c.Valore;

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                valore = List_Config[_ci].Valore;
            }
            // As with the public extras, nothing is added when this value is blank.
            if (valore.Trim().Length > 0)
            {
                string[] pars;
                pars = valore.Split(';');

                foreach (string par in pars)
                {
                    string desc = "";
                    string val = "";
                    if (par.Contains("(") && par.Contains(")"))
                    {
                        // The label and address are taken exactly as in the public case: the text
                        // up to the first ')' with parentheses removed, and the trimmed rest.
                        desc = par.Substring(0, par.IndexOf(")") + 1).Replace("(", "").Replace(")", "").Trim();
                        val = par.Substring(par.IndexOf(")") + 1).Trim();
                    }
                    else
                    {
                        desc = "Host Privato " + idx_pri.ToString();
                        val = par;
                    }

                    idx_pri++;
                    descr = desc + " (" + val + ")";
                    list.Add(new STDO_Lista4Elenco() { KEY = val, Descrizione = descr, check = false });

                }
            }

            // The result always holds at least two items, the two primary hosts, at positions 0
            // and 1 + (number of extra public parts).
            return list;
        }

        /// <summary>
        /// Returns the flag that limits transfers to the combined send and receive operation.
        /// </summary>
        public static bool getFTPInviaRicevi(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kINVIARICEVI));
            // When the key was missing, the method returns the initial false and does not parse.
            // This matches the "0" it just saved.
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kINVIARICEVI;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Abilita solamente l'Invia / Ricevi contestuale";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                // The text is parsed to an integer, and any nonzero integer becomes true, so "1"
                // and "2" both give true and "0" gives false. Non-numeric text such as "true"
                // throws a FormatException, which is not caught here.
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// Returns the remote folder name for uploads as stored. A blank value is not replaced or
        /// validated here.
        /// </summary>
        public static string getFTPDirExport(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _svalore = "";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kDirExport));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kDirExport;
                _c.Vincolo = "";
                _c.Descrizione = "Cartella remota di posizionamento dove depositare i documenti (Spazio per posizionarsi nella radice dell'utente FTP)";
                // The default folder name reuses the grpEXPORT constant, so it matches that group
                // name.
                _c.Valore = grpEXPORT;
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                _svalore = _c.Valore;
            }
            else
            {
                _svalore = List_Config[_ci].Valore;
            }


            return _svalore;
        }

        /// <summary>
        /// Returns the remote folder for downloads, with "IMPORT" written as the default when the
        /// key is missing.
        /// </summary>
        public static string getFTPDirImport(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _svalore = "";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kDirImport));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kDirImport;
                _c.Vincolo = "";
                _c.Descrizione = "Cartella remota di posizionamento dove acquisire i file (Spazio per posizionarsi nella radice dell'utente FTP)";
                _c.Valore = "IMPORT";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                _svalore = _c.Valore;
            }
            else
            {
                _svalore = List_Config[_ci].Valore;
            }


            return _svalore;
        }

        /// <summary>
        /// Returns the FTP user name. The default is an empty string, which is returned until the
        /// file is edited.
        /// </summary>
        public static string getFTPUserName(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _svalore = "";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kUserName));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kUserName;
                _c.Vincolo = "";
                _c.Descrizione = "Utente FTP";
                _c.Valore = "";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                _svalore = _c.Valore;
            }
            else
            {
                _svalore = List_Config[_ci].Valore;
            }


            return _svalore;
        }

        /// <summary>
        /// Returns the stored Valore unchanged, with no decoding or trimming; a missing key yields
        /// an empty string.
        /// </summary>
        public static string getFTPPassword(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _svalore = "";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kPassword));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kPassword;
                _c.Vincolo = "";
                _c.Descrizione = "Password FTP";
                _c.Valore = "";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                _svalore = _c.Valore;
            }
            else
            {
                _svalore = List_Config[_ci].Valore;
            }


            return _svalore;
        }

        /// <summary>
        /// Returns the WiFi network name tied, per the description, to choosing the private FTP
        /// connection. The default is empty.
        /// </summary>
        public static string getNomeWIFIControlloArchivi(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _svalore = "";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kNomeWIFIControlloArchivi));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kNomeWIFIControlloArchivi;
                _c.Vincolo = "";
                _c.Descrizione = "Nome WiFi per impostare FTP connessione privata in controllo archivi da ricevere per emettere documenti";
                _c.Valore = "";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                _svalore = _c.Valore;
            }
            else
            {
                _svalore = List_Config[_ci].Valore;
            }


            return _svalore;
        }

        /// <summary>
        /// The port is returned as text, not as a number, so callers must convert it. "21" is
        /// written when the key is missing.
        /// </summary>
        public static string getFTPPorta(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _svalore = "";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kPort));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kPort;
                _c.Vincolo = "";
                _c.Descrizione = "Porta FTP";
                _c.Valore = "21";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                _svalore = _c.Valore;
            }
            else
            {
                _svalore = List_Config[_ci].Valore;
            }


            return _svalore;
        }





        /// <summary>
        /// Converts the stored text to TipoFtp with Enum.Parse. A missing key is created with
        /// "FTPS", which is parsed just like a stored value.
        /// </summary>
        public static TipoFtp getTIPOFTP(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            TipoFtp _tipoFtp;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kTIPOFTP));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kTIPOFTP;
                // Vincolo lists the three names the stored value is expected to hold.
                _c.Vincolo = "Nativo|Socket|FTPS";
                _c.Descrizione = "Tipo ftp da utilizzare";
                _c.Valore = "FTPS";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                // Enum.Parse here is case-sensitive and trims only spaces. Text that matches no
                // TipoFtp name throws an ArgumentException, and numeric text is accepted as the
                // underlying value.
                _tipoFtp = (TipoFtp)Enum.Parse(typeof(TipoFtp), _c.Valore.Trim());
            }
            else
            {

                STDT_Config _config = List_Config[_ci];
                // The stored value is parsed the same way as the default, so a mistyped entry in
                // the file makes every call throw until it is corrected.
                _tipoFtp = (TipoFtp)Enum.Parse(typeof(TipoFtp), _config.Valore.Trim());
            }


            return _tipoFtp;
        }


        /// <summary>
        /// Returns the FTP timeout as an integer. The description saved with the key says -1
        /// disables the timeout; this method passes -1 through unchanged.
        /// </summary>
        public static int getFTPTimeout(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            // 20 is also the fallback: if the stored text does not parse, the empty catch leaves
            // this value in place.
            int _ctimeout = 20;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFTPTimeout));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFTPTimeout;
                _c.Descrizione = "Timeout FTP. Se -1 non viene impostato timeout.";
                _c.Valore = "20";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                try
                {
                    _ctimeout = Convert.ToInt32(_c.Valore);
                }
                catch { }
            }
            else
            {

                STDT_Config _config = List_Config[_ci];
                // Any conversion failure, such as "abc" or a number too big for an Int32, is
                // swallowed, and the method returns 20 instead of throwing.
                try
                {
                    _ctimeout = Convert.ToInt32(_config.Valore);
                }
                catch { }
            }


            return _ctimeout;
        }

        /// <summary>
        /// Returns the maximum number of FTP reconnections. As with the timeout, unparsable text is
        /// silently replaced by the initial 10.
        /// </summary>
        public static int getNMaxRiconnessioneFTP(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            int _cN = 10; //valori di default

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kNMaxRiconnessioneFTP));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kNMaxRiconnessioneFTP;
                _c.Descrizione = "Numero massimo di riconnessioni FTP nello stesso contesto per blocco o caduta connessione";
                _c.Valore = "10";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                try
                {
                    _cN = Convert.ToInt32(_c.Valore);
                }
                catch { }
            }
            else
            {

                STDT_Config _config = List_Config[_ci];
                try
                {
                    _cN = Convert.ToInt32(_config.Valore);
                }
                catch { }
            }


            return _cN;
        }

        /// <summary>
        /// Returns whether FTP logging is on, using the same "0"/"1" convention and the same
        /// uncaught FormatException on non-numeric text as the other flags.
        /// </summary>
        public static bool getFTPLog(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFTPLOG));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFTPLOG;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Scrive il file di log (ftp.log)";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }
        /// <summary>
        /// Returns whether a semaphore file is sent. A missing key is saved as "0" and the method
        /// returns false.
        /// </summary>
        public static bool getInviaSemaforo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kInviaSemaforo));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kInviaSemaforo;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Invio file semaforo";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }
        /// <summary>
        /// Returns whether the TRASMISSIONEOK.TXT file is sent, following the same lookup, insert
        /// and save pattern as the other flags.
        /// </summary>
        public static bool getFileTrasmissioniOk(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILETRASMISSIONEOK));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILETRASMISSIONEOK;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Invio file TRASMISSIONEOK.TXT";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// Returns whether local files are deleted after sending. The default saved and returned is
        /// off.
        /// </summary>
        public static bool getTrasmissioniCancellaFileInvio(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kCancellaFileInvio));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kCancellaFileInvio;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Cancella File Dopo Trasmissione";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// Returns whether received files are deleted after the archives are received. The default
        /// saved and returned is off.
        /// </summary>
        public static bool getTrasmissioniCancellaFileRicezione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kCancellaFileRicezione));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kCancellaFileRicezione;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Cancella File Dopo Ricezione Archivi";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// This flag is on by default, unlike the other flags in this file.
        /// </summary>
        public static bool getTrasmissioniFileXML(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            // The initial value is true so that the missing-key path, which does not parse,
            // matches the "1" it saves.
            bool _bvalore = true;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILEXML));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILEXML;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Interfaccia con gestionale utilizzando file XML";
                _c.Valore = "1";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// Chooses between two separate passive-mode keys according to the host kind. Public and
        /// private hosts can therefore have different settings.
        /// </summary>
        public static bool getFTPPassivo(TipoHostFTP tipoHostFtp, ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = -1;
            // Only PUBBLICO and PRIVATO are handled. Any other TipoHostFTP value does no lookup,
            // changes no configuration and returns false.
            switch (tipoHostFtp)
            {
                case TipoHostFTP.PUBBLICO:
                    _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kPassivePubblico));
                    if (_ci == -1)
                    {
                        //effettuo inserimento config mancante
                        STDT_Config _c = new STDT_Config();
                        _c = new STDT_Config();
                        _c.GRUPPO = grpFTP;
                        _c.CHIAVE = kPassivePubblico;
                        _c.Vincolo = "0|1";
                        _c.Descrizione = "FTP passivo per indirizzo pubblico";
                        _c.Valore = "0";
                        _c.App = "ALL";
                        List_Config.Add(_c);

                        Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

                    }
                    else
                    {
                        _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
                    }
                    break;

                case TipoHostFTP.PRIVATO:
                    // The private branch saves its own default "0" independently, so a first call
                    // with PRIVATO does not create the public key.
                    _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kPassivePrivato));
                    if (_ci == -1)
                    {
                        //effettuo inserimento config mancante
                        STDT_Config _c = new STDT_Config();
                        _c = new STDT_Config();
                        _c.GRUPPO = grpFTP;
                        _c.CHIAVE = kPassivePrivato;
                        _c.Vincolo = "0|1";
                        _c.Descrizione = "FTP passivo per indirizzo privato";
                        _c.Valore = "0";
                        _c.App = "ALL";
                        List_Config.Add(_c);

                        Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

                    }
                    else
                    {
                        _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
                    }
                    break;


            }


            return _bvalore;
        }

        /// <summary>
        /// Returns whether the new customer's details are written as the first line of TXT output
        /// when a document uses a new customer.
        /// </summary>
        public static bool getFILETXTCLIENTENUOVO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILETXTCLIENTENUOVO));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILETXTCLIENTENUOVO;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Se l'interfaccia con gestionale utilizza file TXT e nel documento viene utilizzato un nuovo cliente" +
                    " aggiungi in prima riga l'anagrafica del nuovo cliente.";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// Returns whether TXT output collects all documents to send into one file. A missing key
        /// defaults to off.
        /// </summary>
        public static bool getFILEUNICODOCUMENTI(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILEUNICODOCUMENTI));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILEUNICODOCUMENTI;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Se l'interfaccia con gestionale utilizza file TXT genera un file unico per i documenti da inviare.";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// FileXmlConfig is optional here only. When it is omitted and the key is missing, an empty
        /// path is passed to ListToXML.
        /// </summary>
        public static bool getSCADENZEDOCUMENTIINVIATI(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kSCADENZEDOCUMENTIINVIATI));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kSCADENZEDOCUMENTIINVIATI;
                _c.Vincolo = "0|1";
                _c.Descrizione = "In ricezione scadenze non cancellare scadenze generate da documenti non inviati al gestionale.";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }


        /// <summary>
        /// Returns whether deleted documents are sent. The saved description says such documents
        /// are marked by a negative file id.
        /// </summary>
        public static bool getINVIODOCUMENTIELIMINATI(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kINVIODOCUMENTIELIMINATI));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kINVIODOCUMENTIELIMINATI;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Invio dei documenti eliminati (id del file negativo).";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }

        /// <summary>
        /// Returns the raw character text for deleted-document file names with no conversion. "-"
        /// is the initial value and also the default saved for a missing key.
        /// </summary>
        public static string getINVIODOCUMENTIELIMINATICARATTERE(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string _bvalore = "-";

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kINVIODOCUMENTIELIMINATICARATTERE));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kINVIODOCUMENTIELIMINATICARATTERE;
                _c.Descrizione = "In invio documenti eliminati identifica il nome del file con il carattere";
                _c.Valore = "-";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);
                try
                {
                    _bvalore = _c.Valore;
                }
                catch { }
            }
            else
            {

                STDT_Config _config = List_Config[_ci];
                try
                {
                    // The stored text is returned as is, so an empty or multi-character value
                    // reaches the caller unchanged.
                    _bvalore = _config.Valore;
                }
                catch { }
            }


            return _bvalore;
        }

        /// <summary>
        /// Returns whether TXT output adds the deducted free-goods pool type at the end of the
        /// header line.
        /// </summary>
        public static bool getFTPFILETXTTIPOMONTEOMAGGIO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILETXTTIPOMONTEOMAGGIO));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILETXTTIPOMONTEOMAGGIO;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alla testa il tipo di monte omaggio decurtato";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }
        /// <summary>
        /// Returns whether TXT output adds the variants at the end of the detail lines.
        /// </summary>
        public static bool getFTPFILETXTVARIANTI(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILETXTVARIANTI));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILETXTVARIANTI;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alle righe le varianti";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }
        /// <summary>
        /// Returns whether TXT output adds the document total at the end of the header line. The
        /// default is off, and non-numeric text throws on conversion.
        /// </summary>
        public static bool getFTPFILETXTQUADRATURA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool _bvalore = false;

            int _ci = List_Config.FindIndex(fa => (fa.GRUPPO == grpFTP && fa.CHIAVE == kFILETXTQUADRATURA));
            if (_ci == -1)
            {
                //effettuo inserimento config mancante
                STDT_Config _c = new STDT_Config();
                _c = new STDT_Config();
                _c.GRUPPO = grpFTP;
                _c.CHIAVE = kFILETXTQUADRATURA;
                _c.Vincolo = "0|1";
                _c.Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alla testa il totale documento";
                _c.Valore = "0";
                _c.App = "ALL";
                List_Config.Add(_c);

                Func_Serializer.ListToXML(ref List_Config, FileXmlConfig);

            }
            else
            {
                _bvalore = Convert.ToBoolean(Convert.ToInt32(List_Config[_ci].Valore));
            }


            return _bvalore;
        }
    }
}
