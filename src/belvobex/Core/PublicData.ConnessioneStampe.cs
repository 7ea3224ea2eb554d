/*
 * Static helpers on the shared PublicData state: they query the licence web service, check network
 * connectivity, build storage paths and reset the in-memory archive lists. Each remote call
 * creates a ServizioKeyLc pointed at LicenzaUrlServizio and sends LicenzaCodiceApplicativo plus
 * the device identifier from getUniqueID; a blank identifier stops the call before any network
 * traffic. getFileStampeServer fills List_StampeServer, which VerificaAggiornaStampe then compares
 * with List_Stampe and VerificaAggiornaStampeFile writes to XML. The XML file paths start from
 * FilePathXML, so SetPathXMLBase must run before getListaStampanti, VerificaAggiornaStampeFile or
 * getPathArchivi.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeldaVia;
using System.IO;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Telephony;
using Android.Net.Wifi;
using Android.Net;
using SOLLETIX;
using PELLEDEX;
using System.Reflection;
using Android.Graphics;
using belvobex.ServizioKey;
using PELLEDEX.ModelsXml;


namespace belvobex.Core
{
    partial class PublicData
    {

        #region METODI STATICI
        /// <summary>
        /// Returns true only when the server's version number is higher than VersioneAppAttuale;
        /// any other outcome returns false, and a blank device id or a WebException also shows an
        /// error dialog. Both versions are compared as integers after removing the dots, so "1.2.3"
        /// becomes 123 and "1.3.0" becomes 130, giving true. A version that is not numeric makes
        /// Convert.ToInt32 throw a FormatException, which is not caught here.
        /// </summary>
        public static Boolean VerificaVersioneApplicazione(Context _context, ApplicationInfo info, FragmentTransaction ft, String VersioneAppAttuale)
        {
            TelephonyManager phone = (TelephonyManager)_context.GetSystemService(Context.TelephonyService);
            string idDispositivo = getUniqueID(_context, phone);
            // A blank identifier is treated as fatal, because every service call below needs it to
            // identify the device.
            if (idDispositivo.Trim().Length == 0)
            {
                string Msg = "Non posso accedere al tuo IMEI.\r\n";
                Msg += "Impossibile accedere all'app.\r\n";
                Msg += "Contatta il produttore Beta Soluzioni:\r\n";
                Msg += "Telefono 000.0000000:\r\n";
                Msg += "Fax 000.0000001:\r\n";
                Msg += "o manda una e-mail di richiesta a info@produttore.example.\r\n";
                AlertMessage.ShowDialog(Msg, ft, AlertMessage.TipoAlert.Errore);
                return false;
            }
            ServizioKeyLc _ServizioRemoto = new ServizioKeyLc();
            _ServizioRemoto.Url = LicenzaUrlServizio;
            // The Timeout value is in milliseconds, so this allows 10 seconds.
            _ServizioRemoto.Timeout = 10000;
            string messaggio_errore = "";
            try
            {
                string sversioneApp = _ServizioRemoto.getVersioneApp(LicenzaCodiceApplicativo, idDispositivo, out messaggio_errore);
                int versioneApp = Convert.ToInt32(VersioneAppAttuale.Replace(".", ""));
                int versioneAppWS = Convert.ToInt32(sversioneApp.Replace(".", ""));
                if (versioneApp < versioneAppWS)
                    return true;
            }
            catch (System.Net.WebException Err)
            {
                AlertMessage.ShowDialog("Errore durante la verifica della versione app sul server:\r\n" + Err.Message, ft, AlertMessage.TipoAlert.Errore);
                return false;
            }
            return false;
        }

        /// <summary>
        /// The return value means "failed": true when the identifier is blank, the download throws
        /// a WebException or the server fills in its error message, with the text placed in
        /// messaggio_errore; false means success. On success the service entries are copied into
        /// MeldaVia.STDT_Stampe objects, sorted by TIPO and stored in the shared List_StampeServer.
        /// </summary>
        public static Boolean getFileStampeServer(Context _context, ApplicationInfo info, FragmentTransaction ft, out string messaggio_errore)
        {
            messaggio_errore = "";
            TelephonyManager phone = (TelephonyManager)_context.GetSystemService(Context.TelephonyService);
            string idDispositivo = getUniqueID(_context, phone);
            if (idDispositivo.Trim().Length == 0)
            {
                string Msg = "Non posso accedere al tuo IMEI.\r\n";
                Msg += "Impossibile accedere all'app.\r\n";
                Msg += "Contatta il produttore Beta Soluzioni:\r\n";
                Msg += "Telefono 000.0000000:\r\n";
                Msg += "Fax 000.0000001:\r\n";
                Msg += "o manda una e-mail di richiesta a info@produttore.example.\r\n";
                messaggio_errore = Msg;
                return true;
            }
            ServizioKeyLc _ServizioRemoto = new ServizioKeyLc();
            _ServizioRemoto.Url = LicenzaUrlServizio;
            _ServizioRemoto.Timeout = 10000;
            string messaggio_errore_server = "";
            try
            {
                // The list is assigned before the server's error message is checked, so when the
                // server reports an error, List_StampeServer still holds whatever the call
                // returned. A WebException leaves the previous list in place.
                List_StampeServer = _ServizioRemoto.getFileStampe(LicenzaCodiceApplicativo, idDispositivo, out messaggio_errore_server).Select(item => new MeldaVia.STDT_Stampe
                {
                    CODICE = item.CODICE,
                    DESCRIZIONE = item.DESCRIZIONE,
                    VERSIONE = item.VERSIONE,
                    RAGGRUPPAMENTO = item.RAGGRUPPAMENTO,
                    ARCHIVIO = item.ARCHIVIO,
                    PARAMETRI = item.PARAMETRI,
                    TIPO = item.TIPO,
                    EST = item.EST,
                    LOGO_INGOMBRO = item.LOGO_INGOMBRO,
                    FOOTER_INGOMBRO = item.FOOTER_INGOMBRO
                }).OrderBy(ob => ob.TIPO).ToList();
            }
            catch (System.Net.WebException Err)
            {
                string Msg = "Errore durante il download di LIST_STAMPE.XML dal server:\r\n";
                Msg += Err.Message;
                messaggio_errore = Msg;
                return true;
            }
            // The service can return without throwing and still report a problem through this out
            // parameter, so an empty message is the only case that counts as success.
            if (messaggio_errore_server.Trim().Length > 0)
            {
                messaggio_errore = messaggio_errore_server;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the server whether codice_ditta exists for the current licence. The outputs exclude
        /// each other: exist is set only when the server returns no error message, and error
        /// becomes true for a blank device id, a WebException or a server message, each shown in a
        /// dialog first.
        /// </summary>
        public static void getExistKeyCliente(Context _context, ApplicationInfo info, FragmentTransaction ft, string codice_ditta, out Boolean exist, out Boolean error)
        {
            exist = false;
            error = false;
            TelephonyManager phone = (TelephonyManager)_context.GetSystemService(Context.TelephonyService);
            string idDispositivo = getUniqueID(_context, phone);
            if (idDispositivo.Trim().Length == 0)
            {

                string Msg = "Non posso accedere al tuo IMEI.\r\n";
                Msg += "Impossibile accedere all'app.\r\n";
                Msg += "Contatta il produttore Beta Soluzioni:\r\n";
                Msg += "Telefono 000.0000000:\r\n";
                Msg += "Fax 000.0000001:\r\n";
                Msg += "o manda una e-mail di richiesta a info@produttore.example.\r\n";
                AlertMessage.ShowDialog(Msg, ft, AlertMessage.TipoAlert.Errore);
                error = true;
                return;
            }
            ServizioKeyLc _ServizioRemoto = new ServizioKeyLc();
            _ServizioRemoto.Url = LicenzaUrlServizio;
            _ServizioRemoto.Timeout = 10000;
            string messaggio_errore = "";
            try
            {
                bool esiste_il_cliente = false;
                bool esiste_il_cliente_stmp_email = false;
                _ServizioRemoto.getExistKeyCliente(
                    LicenzaCodiceApplicativo,
                    idDispositivo,
                    Licenza,
                    codice_ditta,
                    out esiste_il_cliente,
                    out esiste_il_cliente_stmp_email,
                    out messaggio_errore);
                // An empty message means the answer can be trusted, so it is copied and the method
                // returns here without reaching the check below.
                if (messaggio_errore.Trim().Length == 0)
                {
                    exist = esiste_il_cliente;
                    return;
                }
            }
            catch (System.Net.WebException Err)
            {
                AlertMessage.ShowDialog("Errore durante la verifica del codice ditta:\r\n" + Err.Message, ft, AlertMessage.TipoAlert.Errore);
                error = true;
                return;
            }
            // This point is reached only when the server answered with a non-empty error message.
            if (messaggio_errore.Trim().Length > 0)
            {
                {
                    AlertMessage.ShowDialog("Errore durante la verifica del codice ditta:\r\n" + messaggio_errore, ft, AlertMessage.TipoAlert.Errore);
                    error = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Reports whether an active network uses one of the accepted transports. API 23 and later
        /// use ActiveNetwork with NetworkCapabilities, and older levels use the deprecated
        /// NetworkInfo, which must also report IsConnected. Any exception is swallowed and gives
        /// false.
        /// </summary>
        public static bool ISConnect(ConnectivityManager connectMaganer)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                try
                {
                    if (connectMaganer.ActiveNetwork == null)
                    { return false; }

                    NetworkCapabilities capabilities = connectMaganer.GetNetworkCapabilities(connectMaganer.ActiveNetwork);
                    // Ethernet is accepted on this path but has no counterpart in the pre-23
                    // branch below.
                    if (capabilities.HasTransport(TransportType.Wifi) ||
                        capabilities.HasTransport(TransportType.Cellular) ||
                        capabilities.HasTransport(TransportType.Ethernet) ||
                        capabilities.HasTransport(TransportType.Vpn))
                    {
                        return true;
                    }
                }
                catch (Exception)
                { }
            }
            else
            {
                try
                {
                    NetworkInfo mNetworkInfo = connectMaganer.ActiveNetworkInfo;

                    if (mNetworkInfo == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (mNetworkInfo.IsConnected)
                        {
                            if (mNetworkInfo.Type == ConnectivityType.Wifi ||
                                mNetworkInfo.Type == ConnectivityType.Mobile ||
                                mNetworkInfo.Type == ConnectivityType.Vpn)
                            {
                                return true;
                            }
                        }
                    }

                }
                catch (Exception)
                { }
            }
            return false;
        }

        /// <summary>
        /// Dispatches by API level, M being level 23. Only one of ConnectWiFi and ConnectMobile can
        /// end up true, and WiFiName is filled only in the Wi-Fi case.
        /// </summary>
        public static void ISConnectType(out bool ConnectWiFi, out bool ConnectMobile, out string WiFiName)
        {
            ConnectWiFi = false;
            ConnectMobile = false;
            WiFiName = "";
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                IsConnectTypeAfterApiLever22(out ConnectWiFi, out ConnectMobile, out WiFiName);
            }
            else
            {
                IsConnectTypeBeforeApiLever23(out ConnectWiFi, out ConnectMobile, out WiFiName);
            }
            return;
        }

        /// <summary>
        /// Wi-Fi takes priority: if the active network has a Wi-Fi transport, the other transports
        /// are not examined. Cellular, Ethernet and VPN all set ConnectMobile. With no active
        /// network all outputs keep their defaults.
        /// </summary>
        private static void IsConnectTypeAfterApiLever22(out bool ConnectWiFi, out bool ConnectMobile, out string WiFiName)
        {
            ConnectWiFi = false;
            ConnectMobile = false;
            WiFiName = "";

            ConnectivityManager connectivity = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService);
            if (connectivity.ActiveNetwork == null)
            {
                return;
            }
            NetworkCapabilities capabilities = connectivity.GetNetworkCapabilities(connectivity.ActiveNetwork);
            if (capabilities.HasTransport(TransportType.Wifi))
            {
                WifiManager wifi = (WifiManager)Android.App.Application.Context.GetSystemService(Context.WifiService);
                if (wifi != null)
                {
                    // Android returns the SSID wrapped in double quotes, so a network named Rete
                    // arrives as "\"Rete\"" and is stored as Rete.
                    WiFiName = wifi.ConnectionInfo.SSID.Replace("\"", "");
                    ConnectWiFi = true;
                }
            }
            else
            {
                if (capabilities.HasTransport(TransportType.Cellular) ||
                    capabilities.HasTransport(TransportType.Ethernet) ||
                    capabilities.HasTransport(TransportType.Vpn))
                {
                    ConnectMobile = true;
                }
            }
        }

        /// <summary>
        /// Pre-23 variant built on NetworkInfo: Wi-Fi counts only when the network is connected,
        /// and only Mobile or VPN types set ConnectMobile.
        /// </summary>
        private static void IsConnectTypeBeforeApiLever23(out bool ConnectWiFi, out bool ConnectMobile, out string WiFiName)
        {
            ConnectWiFi = false;
            ConnectMobile = false;
            WiFiName = "";

            ConnectivityManager connectivity = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService);
            NetworkInfo mNetworkInfo = connectivity.ActiveNetworkInfo;
            if (mNetworkInfo == null)
            {
                return;
            }
            if ((mNetworkInfo.IsConnected) && mNetworkInfo.Type == ConnectivityType.Wifi)
            {
                WifiManager wifi = (WifiManager)Android.App.Application.Context.GetSystemService(Context.WifiService);
                if (wifi != null)
                {
                    WiFiName = wifi.ConnectionInfo.SSID.Replace("\"", "");
                    ConnectWiFi = true;
                }
            }
            else
            {
                if (mNetworkInfo.IsConnected)
                {
                    if (mNetworkInfo.Type == ConnectivityType.Mobile || mNetworkInfo.Type == ConnectivityType.Vpn)
                    {
                        ConnectMobile = true;
                    }
                }
            }
        }

        /// <summary>
        /// Downloads the printer list with a 20-second timeout. When the server reports no error,
        /// it replaces List_Stampanti with the converted entries sorted by CODICE and serializes
        /// them to the printer XML file under FilePathXML. A server error message leaves both the
        /// list and the file unchanged.
        /// </summary>
        public static bool getListaStampanti(Context context)
        {
            ServizioKeyLc _ServizioRemoto = new ServizioKeyLc();
            _ServizioRemoto.Url = LicenzaUrlServizio;
            _ServizioRemoto.Timeout = 20000;
            string messaggio_errore = "";
            try
            {
                belvobex.ServizioKey.STDT_Stampanti[] lista = _ServizioRemoto.getStampanti(out messaggio_errore);
                if (messaggio_errore.Trim().Length == 0)
                {
                    List_Stampanti = lista.Select(item => new MeldaVia.STDT_Stampanti
                    {
                        CODICE = item.CODICE,
                        descrizione = item.descrizione,
                        init_code = item.init_code,
                        final_code = item.final_code
                    }).OrderBy(ob => ob.CODICE).ToList();
                    // The file name comes from a string resource, so FilePathXML must already end
                    // with a slash, which SetPathXMLBase ensures.
                    string xml_file = FilePathXML + context.GetString(Resource.String.file_stampanti);
                    MeldaVia.Func_Serializer.ListToXML(ref List_Stampanti, xml_file);
                }
            }
            catch (System.Net.WebException)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as one server layout either has no local entry with the same CODICE
        /// or differs from it in VERSIONE, LOGO_INGOMBRO or FOOTER_INGOMBRO. An empty
        /// List_StampeServer gives false. Both lists must already be loaded, and any exception is
        /// rethrown with the method name prefixed.
        /// </summary>
        public static Boolean VerificaAggiornaStampe()
        {
            Boolean ok = false;
            try
            {
                for (int x = 0; x < List_StampeServer.Count; x++)
                {
                    MeldaVia.STDT_Stampe itemServer = List_StampeServer[x];
                    MeldaVia.STDT_Stampe item = List_Stampe.FirstOrDefault(fi => fi.CODICE == itemServer.CODICE);
                    if (item == null)
                    {
                        ok = true;
                        break;
                    }
                    else
                    {
                        // The match was found by equal CODICE, so this branch is reached only when
                        // the server entry's CODICE is null as well; such an entry always counts
                        // as needing an update.
                        if (item.CODICE == null)
                        {
                            ok = true;
                            break;
                        }
                        else
                        {
                            if (itemServer.VERSIONE != item.VERSIONE)
                            {
                                ok = true;
                                break;
                            }
                            if (itemServer.LOGO_INGOMBRO != item.LOGO_INGOMBRO)
                            {
                                ok = true;
                                break;
                            }
                            if (itemServer.FOOTER_INGOMBRO != item.FOOTER_INGOMBRO)
                            {
                                ok = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                throw new Exception("Errore in VerificaAggiornaStampe:" + Err.Message);
            }

            return ok;
        }

        /// <summary>
        /// Persists List_StampeServer as the local copy of the server layout list, after passing
        /// the path from getPathStampe to getPathStampeModuli and getPathStampeReport. With an
        /// empty server list nothing is written. A non-empty message from the serializer becomes an
        /// exception, and every exception is rethrown carrying only its message.
        /// </summary>
        public static void VerificaAggiornaStampeFile(Context _context)
        {
            try
            {
                if (List_StampeServer.Count == 0)
                {
                    return;
                }
                int cntMod = 1;
                string pathStampe = PublicData.getPathStampe();

                PublicData.getPathStampeModuli(pathStampe);
                PublicData.getPathStampeReport(pathStampe);

                //Salvo la lista stampe xml
                if (cntMod > 0)
                {
                    string filexml = FilePathXML + _context.GetString(Resource.String.file_stampeServer);
                    string messeggError = Func_Serializer.ListToXML<MeldaVia.STDT_Stampe>(ref List_StampeServer, filexml);
                    if (messeggError.Trim().Length > 0)
                    {
                        throw new Exception("Errore durante l'aggiornamento del file stampe.xml:" + messeggError);
                    }
                }
            }
            catch (Exception Err)
            {
                throw new Exception(Err.Message);
            }
        }

        /// <summary>
        /// Sets FilePathXML to the app folder under external storage, creating it if needed, and
        /// derives FilePathTempFile from it. It also stores the app's private data directory, with
        /// a trailing slash, in ApplicationStatic.FilePathApplicationInfo. Failures are rethrown
        /// with the class and function name.
        /// </summary>
        public static void SetPathXMLBase(ApplicationInfo info)
        {
            const string funzione = "SetPathXMLBase";
            try
            {
                FilePathXML = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                if (!FilePathXML.EndsWith("/"))
                    FilePathXML += "/";

                FilePathXML += "ZippyEvo/";
                if (!System.IO.Directory.Exists(FilePathXML))
                    System.IO.Directory.CreateDirectory(FilePathXML);

                // The temporary folder is deleted recursively and recreated on every call, so its
                // files never survive from one initialisation to the next.
                FilePathTempFile = FilePathXML + "TEMP_FILE/";
                if (!System.IO.Directory.Exists(FilePathTempFile))
                    System.IO.Directory.CreateDirectory(FilePathTempFile);
                else
                {
                    System.IO.Directory.Delete(FilePathTempFile, true);
                    System.IO.Directory.CreateDirectory(FilePathTempFile);
                }

                SOLLETIX.ApplicationStatic.FilePathApplicationInfo = info.DataDir;
                if (!SOLLETIX.ApplicationStatic.FilePathApplicationInfo.EndsWith("/"))
                    SOLLETIX.ApplicationStatic.FilePathApplicationInfo += "/";
            }
            catch (Exception Err)
            {
                throw new Exception("Classe: PublicData" + Environment.NewLine
                                  + "Funzione: " + funzione + Environment.NewLine
                                  + "Messaggio:" + Environment.NewLine
                                  + Err.Message);
            }
        }

        /// <summary>
        /// Builds the public Downloads folder path from the external storage root, always ending
        /// with a slash.
        /// </summary>
        public static string getPathDownload()
        {
            string pathDownload = "";
            string tmpDrive = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            if (!tmpDrive.EndsWith("/"))
                tmpDrive += "/";
            pathDownload = tmpDrive + Android.OS.Environment.DirectoryDownloads;
            if (!pathDownload.EndsWith("/"))
                pathDownload += "/";
            return pathDownload;
        }

        /// <summary>
        /// Depends on FilePathXML and on ApplicationStatic.NomeDittaLogon, so it must be called
        /// after SetPathXMLBase and after the company name is set.
        /// </summary>
        public static string getPathArchivi()
        {
            string archivi = FilePathXML;
            if (!archivi.EndsWith("/"))
                archivi += "/";
            archivi = archivi + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/";
            return archivi;
        }

        /// <summary>
        /// Reads the persisted document counter from the file systemDoc inside the app folder;
        /// SetIdDocumento writes it. The path is built directly from external storage rather than
        /// from FilePathXML, but the folder must already exist or a wrapped exception is thrown.
        /// </summary>
        public static int GetIdDocumento()
        {
            const string funzione = "GetIdDocumento";
            int val = 1;
            try
            {
                string pathMaster;
                pathMaster = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                if (pathMaster.EndsWith("/") == false)
                    pathMaster += "/";

                pathMaster += "ZippyEvo/";
                if (Directory.Exists(pathMaster) == false)
                {
                    string Msg = "Non esiste la directory " + pathMaster;
                    throw new Exception(Msg);
                }

                pathMaster += "systemDoc";
                // A missing file keeps the default of 1.
                if (File.Exists(pathMaster))
                {
                    TextReader w = new StreamReader(pathMaster);
                    try
                    {
                        // An empty file makes ReadLine return null, so Trim throws; that
                        // exception, like a non-numeric line, is swallowed and the value stays 1.
                        val = Convert.ToInt32(w.ReadLine().Trim());
                    }
                    catch (Exception)
                    {
                    }
                    w.Close();
                }
            }
            catch (Exception Err)
            {
                throw new Exception("Classe: PublicData" + Environment.NewLine
                                  + "Funzione: " + funzione + Environment.NewLine
                                  + "Messaggio:" + Environment.NewLine
                                  + Err.Message);
            }
            return val;
        }

        /// <summary>
        /// Writes numero as the only line of systemDoc, deleting any existing file first so the
        /// file always holds just the latest value. It requires the same app folder as
        /// GetIdDocumento.
        /// </summary>
        public static void SetIdDocumento(int numero)
        {
            const string funzione = "SetIdDocumento";
            try
            {
                string pathMaster;
                pathMaster = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                if (pathMaster.EndsWith("/") == false)
                    pathMaster += "/";

                pathMaster += "ZippyEvo/";
                if (Directory.Exists(pathMaster) == false)
                {
                    string Msg = "Non esiste la directory " + pathMaster;
                    throw new Exception(Msg);
                }

                pathMaster += "systemDoc";
                if (File.Exists(pathMaster))
                {
                    File.Delete(pathMaster);
                }
                TextWriter w = new System.IO.StreamWriter(pathMaster);
                w.WriteLine(numero.ToString());
                w.Flush();
                w.Close();
            }
            catch (Exception Err)
            {
                throw new Exception("Classe: PublicData" + Environment.NewLine
                                  + "Funzione: " + funzione + Environment.NewLine
                                  + "Messaggio:" + Environment.NewLine
                                  + Err.Message);
            }

        }
        #endregion
        #region VARIABILI GLOBALI

        #region Var

        /// <summary>
        /// Always selects AppTheme and label index 1 and returns false; the bundle and context are
        /// not read.
        /// </summary>
        public static Boolean SetTheme(Android.OS.Bundle bundle, Context _context)
        {
            mThemeId = Resource.Style.AppTheme;
            mLabelIndex = 1;
            return false;
        }

        /// <summary>
        /// Copies values from PublicData into a new ZE_View.Archivi by reflection, matching each
        /// property of Archivi to a public field of PublicData with the same name. A property
        /// without such a field makes GetField return null, and the resulting exception is rethrown
        /// with the property name.
        /// </summary>
        public static void setArchviZeView()
        {
            MeldaVia.ZE_View.Archivi ArchiviView = new MeldaVia.ZE_View.Archivi();
            System.Reflection.PropertyInfo[] proparticolari = ArchiviView.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo p in proparticolari)
            {
                try
                {
                    // CONFIG_ANAGRAFE is assigned directly from CONF_ANAGRAFE rather than through
                    // the name lookup used for the other properties.
                    if (p.Name == "CONFIG_ANAGRAFE")
                    {
                        MeldaVia.ZE_View.Archivi.CONFIG_ANAGRAFE = PublicData.CONF_ANAGRAFE;
                    }
                    else
                    {
                        Type ArchiviType = typeof(PublicData);
                        // For a static field the object passed to GetValue is ignored, so passing
                        // the Type here still reads the static value.
                        var ev = ArchiviType.GetField(p.Name).GetValue(ArchiviType);
                        p.SetValue(ArchiviView, ev, null);
                    }
                }
                catch (Exception Err)
                {
                    throw new Exception("Errore durante l'impostazione dell'archivio " + p.Name + ":" + Err.Message);
                }
            }
        }

        /// <summary>
        /// Sets DataGiroVisita to today at midnight and, when an editor is given, stores it as a
        /// string under the key DataGiroVisita. DateTime.ToString uses the current culture, so
        /// reading it back must parse with the same culture.
        /// </summary>
        public static void InizializzaDataGiroVisita(ISharedPreferencesEditor editor)
        {
            DataGiroVisita = System.DateTime.Now.Date;
            if (editor != null)
            {
                editor.PutString("DataGiroVisita", DataGiroVisita.ToString());
                editor.Commit();
            }
        }

        //se aggiungo un archivio devo cambiare anche il metodo List_Archvi qui in PublicData
        //sotto c'è un metodo che mi restituisce il nome della tabella da elaborare con numero
        public static List<string> List_Archvi
        {
            // A new list is built on every access. The position of each name is the number that
            // StringaCaricamentoArchivi accepts, so inserting a name in the middle shifts every
            // later number.
            get { return new List<string> {"ALIAS","ALIQUOTE", "ANAGRAFE", "ANAGRAFEARCHIVIO","ARTICOLISBLOCCATI", "BLACKLIST","CAUCLIGRU","CESSIONARI", "DESCOMAGGI", "DOCANA", "DOCART", "DISPONIBILE", "DISTINTAVERSAMENTO","FREQUENTI","GRUPPO","GRUPPOVARIANTI","INCASSI", "IVARIDOTTA","IVASC", "LISTCONF", "LISTEVOL", "LISTINI","MACCHINARIO", "VARIANTI", "MAGAZZINO", "MAGGRP", "MAXQTAVENDIBILE", "NOTEAGENTE","NOTECLI", "NOTECLIART","NOTECON","OFFERTE","PAGAMENT","PREDOCUMENTO", "PRODALT", "PROGRU1GRU2", "REFERENZE","SCADENZE", "SCONTI", "SCHEDAARTICOLO", "STORICO","MAGART", "MODULI_CONFIG", "FUNZIONI_MODULI_STAMPE", "REPORT_PREFERITI", "REPORT_FINEGIORNATA", "CONF_MENU", "PAGXART","CANVAS","CANVASGRUPPO","CANVASELEMENTO","CARATTERISTICHE", "CARATTERISTICHE_ARTICOLI", "CUCINAPREVALENTE", "FASCIAPREZZO", "TIPOLOGIALOCALE", "SEGNALAZIONELOGISTICA", "SEGNALAZIONEPRODOTTO", "TIPI_PAGAMENTO","RIASSEGNASCONTI","CONFIGREPBC","REPBC","PAGULTIMAFAT","PAGSPESE","FINEGIORNATA","ARTICOLI_SCONTO_NATURA_BLOCCATI","ARTICOLINONVENDIBILI","LISTINI_BASE_A_VALIDITA","TIPI_CONSEGNA","SCONTOPERLOTTO", "RISERVATI", "UMULTEXDO", "ANAGRAFE_PERS"}; }
        }

        /// <summary>
        /// Maps an archive index to its loading label, for example 0 with archivi_xml true gives
        /// "Caricamento ALIAS.XML", and with false gives "Caricamento ALIAS.TXT". A negative or too
        /// large index returns an empty string.
        /// </summary>
        public static string StringaCaricamentoArchivi( int NumeroArchivio, bool archivi_xml)
        {
            if (NumeroArchivio < 0 || NumeroArchivio > List_Archvi.Count - 1)
            {
                return "";
            }
            else
            {
                return "Caricamento " + List_Archvi[NumeroArchivio].ToUpper() + "." + (archivi_xml ? "XML" : "TXT");
            }
        }
        #endregion
        /// <summary>
        /// Decides whether a menu entry stays visible. With no menu configuration every entry is
        /// shown. Otherwise it returns false when an entry matches Codice after trimming and
        /// case-folding and has either a blank role or the logged user's role; for example, an
        /// entry with CODICE " vendite " and no role hides "VENDITE".
        /// </summary>
        public static bool AddVoceInMenuZippy(string Codice)
        {
            if (List_ConfigurazioneMenu.Count == 0)
            {
                return true;
            }
            else
            {
                // Because of short-circuit evaluation, utente.CodiceRuolo is read only for entries
                // with a non-blank RUOLO, so utente must be set whenever such entries exist.
                return List_ConfigurazioneMenu.Exists(e => e.CODICE.Trim().ToUpper() == Codice.Trim().ToUpper() && (e.RUOLO == null || e.RUOLO.Trim().Length == 0 || e.RUOLO.Trim().ToUpper() == utente.CodiceRuolo.Trim().ToUpper())) == false;
            }
        }

        /// <summary>
        /// Deletes sent-document files matching D*.XML whose name date is on or before the cutoff,
        /// which is a number of months back taken from the configuration. A value of zero or less
        /// turns the cleanup off. Any exception ends the whole pass silently, so the remaining
        /// files are left for the next run.
        /// </summary>
        public static void EliminaDocumentiInviatiAutomatico()
        {
            try
            {
                int mesiRitroso = Configurazioni.getEliminaDocumentiInviatiAutomatico(ref PublicData.List_Config, "");
                if (mesiRitroso > 0)
                {
                    DateTime da = DateTime.Now.AddMonths(mesiRitroso * -1);
                    string[] files = Directory.GetFiles(ApplicationStatic.PathDocumentiInviati, "D*.XML");
                    foreach (string file in files)
                    {
                        System.IO.FileInfo info = new FileInfo(file);
                        // The date is the text after the last underscore with the extension
                        // removed, read as six digits ddMMyy. Characters 0-1 are the day, 2-3 the
                        // month, and the rest is the year, prefixed with "20".
                        string _nome = info.Name.Substring(info.Name.LastIndexOf('_') + 1).Replace(info.Extension, "");
                        int yyyy = Convert.ToInt32("20" + _nome.Substring(4));
                        int mm = Convert.ToInt32(_nome.Substring(2, 2));
                        int dd = Convert.ToInt32(_nome.Substring(0, 2));
                        DateTime dataArchivio = new DateTime(yyyy, mm, dd);
                        // Only the dates are compared, so the time of day of the cutoff does not
                        // affect which files are deleted.
                        if (dataArchivio.Date <= da.Date)
                        {
                            File.Delete(file);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Resets the archive lists named here to new empty lists, clears CaricamentoArchiviXML and
        /// replaces CONF_ANAGRAFE with a new default configuration, so archives can be reloaded
        /// from scratch. Lists not named here, such as List_Stampe, keep their contents.
        /// </summary>
        public static void InizializzaArchivi()
        {
            CaricamentoArchiviXML = false;
            Archivi = new List<String>();
            List_ArticoliSbloccati = new List<STDT_ArticoliSbloccati>();
            List_RiassegnaSconti = new List<STDT_RiassegnaSconti>();
            List_BlackList = new List<STDT_BlackList>();
            List_Canvas = new List<STDT_Canvas>();
            List_CanvasGruppo = new List<STDT_CanvasGruppo>();
            List_CanvasElemento = new List<STDT_CanvasElemento>();
            List_CauCliGru = new List<STDT_CauCliGru>();
            List_Cessionari = new List<STDT_Cessionari>();
            List_Docana = new List<STDT_Docana>();
            List_DocArt = new List<STDT_DocArt>();
            List_Disponibile = new List<STDT_Disponibile>();
            List_DistintaVersamento = new List<STDT_DistintaVersamento>();
            List_FinegiornataTestata = new List<STDT_FinegiornataTestata>();
            List_Frequenti = new List<STDT_Frequenti>();
            List_IvaSc = new List<STDT_IvaSc>();
            List_ListConf = new List<STDT_ListConf>();
            List_ListEvol = new List<STDT_ListEvol>();
            List_Listini = new List<STDT_Listini>();
            List_Macchinario = new List<STDT_Macchinario>();
            List_Maggrp = new List<STDT_Maggrp>();
            List_MaxQtaVendibile = new List<STDT_MaxQtaVendibile>();
            List_NoteAgente = new List<STDT_NoteAgente>();
            List_Notecli = new List<STDT_Notecli>();
            List_NotecliArt = new List<STDT_NotecliArt>();
            List_Notecon = new List<STDT_Notecon>();
            List_Offerte = new List<STDT_Offerte>();
            List_Pagament = new List<STDT_Pagament>();
            List_Predocumento = new List<STDT_Predocumento>();
            List_Prodalt = new List<STDT_Prodalt>();
            List_PagUltimaFat = new List<STDT_PagUltimaFat>();
            List_PagSpese = new List<STDT_PagSpese>();
            List_PagXArt = new List<STDT_PagXArt>();
            List_Referenze = new List<STDT_Referenze>();
            List_Scadenze = new List<STDT_Scadenze>();
            List_SchedaArticolo = new List<STDT_SchedaArticolo>();
            List_Storico = new List<STDT_Storico>();
            List_ConfigRepBC = new List<STDT_ConfigRepBC>();
            List_RepBC = new List<STDT_RepBC>();
            List_TipiPagamento = new List<STDT_TipiPagamento>();
            List_CucinaPrevalente = new List<STDT_GENERICO>();
            List_FasciaPrezzo = new List<STDT_GENERICO>();
            List_TipologiaLocale = new List<STDT_GENERICO>();
            List_TipoSegnalazioneLogistica = new List<STDT_GENERICO>();
            List_TipoSegnalazioneProdotto = new List<STDT_GENERICO>();
            CONF_ANAGRAFE = new ANAGRAFE_TO_XML.STDT_CONFIG_ANAGRAFE();
        }
    }
}
