/*
 * Checks a per-device licence by combining a remote key service with two encrypted files in the
 * app's data directory. VerificaLicenza drives the flow. It derives the device ID from the Android
 * ID and, when online, moves server records keyed by IMEI or serial over to that ID. It then asks
 * the service for fresh licence data and rewrites the licence file and the server-date file,
 * reloads the licence file through LicenzaDaFile, and checks the stored device ID, the reference
 * date and the device clock. Results go into static fields shared across the app, so they are only
 * meaningful after VerificaLicenza has run.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Telephony;
using belvobex.ServizioKey;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MeldaVia;
using static Android.Provider.Settings;

namespace belvobex.Core
{
	internal partial class PublicData
	{
        #region Variabili
		public static PublicData.TipoDispositivo tipoDispositivo;
		public const string CloudPassword = "<CLOUD_PASSWORD>";
		public const string CloudUrlService = "http://services.example/zi/Servizi/ZI_Cross.asmx";
		public const string LicenzaCodiceApplicativo = "<APP_CODE>";
		/// <summary>
		/// Service used both for licence lookups and for the server date; callers in this class set
		/// a 20-second timeout on each client they create.
		/// </summary>
		public const string LicenzaUrlServizio = "http://services.example/keys-services/ServizioKeyLc.svc";
		public const string ZippyUrlServizio = "http://home-server.example/ServZippy.asmx";
		/// <summary>
		/// Set to true at the start of each VerificaLicenza run and back to false only when every
		/// check passes, so a run that stops early or throws leaves it true.
		/// </summary>
		public static bool LICENZA_FALLITA;
		/// <summary>
		/// Reset to true on each verification; it becomes false when the stored file has more than
		/// two lines or the service returns the full seven-field record.
		/// </summary>
		public static bool LicenzaDemo;
		/// <summary>
		/// Reference date the 30-day window is counted from; null makes VerificaLicenza stop.
		/// </summary>
		public static DateTime? LicenzaDataScadenza;
		/// <summary>
		/// Device ID stored in the licence file; it must equal the current getUniqueID result after
		/// trimming, or verification stops.
		/// </summary>
		public static string LicenzaImei;
		public static string LicenzaRivenditore;
		public static string LicenzaCliente;
		public static string LicenzaPartitaIva;
		/// <summary>
		/// Licence string from position 5 of the licence file; it is read before the service call
		/// so that it can be sent back to the service.
		/// </summary>
		public static string Licenza;
		public static string LicenzaSplash_screen;
		public static string FilePathXML;
		public static string FilePathTempFile;
		public static DateTime DataGiroVisita;
		public const string DITTA_DEMO = "ZE_DEMO";
		public static STDT_Doctes Documento;
		public static STDT_Docrig RigaDocumento;
		private static Activity _salva_documento_activity;
		public static List<string> _salva_documento_lDocumenti;
		private static int _salva_documento_IDDocumento;
		private static string _salva_documento_TipoDocumento;
		private static string _salva_documento_CodiceDocumento;
		private static string _salva_documento_NumeroDocumento;
		private static int _salva_documento_ForzatoNonConsolidato;
		private static int _salva_documento_consolidato;
		private static string _salva_documento_CodiceCliente;
		private static DateTime _salva_documento_DataDocumento;
		private static bool _salva_documento_GestioneCessionario;
		private static bool _salva_documento_DocumentoMagazzino;
		public static ProgressDialog dialogInvioAutomatico;

		public string text { get; set; }
        #endregion
        #region Metodi
        /// <summary>
        /// Builds an identifier of the form ID plus Android ID, followed by the first Google
        /// account name in parentheses; the parentheses are empty when the device has no Google
        /// account.
        /// </summary>
        public static string CloudIdenfificativoDispositivo()
		{
			Context applicationContext = Application.Context;
			TelephonyManager telephonyManager = (TelephonyManager)applicationContext.GetSystemService("phone");
			string uniqueIDCompleto = getUniqueID(applicationContext, telephonyManager);
			string accountGmail = GetAccountGmail();
			return uniqueIDCompleto + "(" + accountGmail + ")";
		}

		/// <summary>
		/// Licence file path: the app data directory, with a separator added only when DataDir has
		/// no trailing slash, followed by the device ID as file name. Any failure is rethrown as a
		/// plain Exception carrying only the original message.
		/// </summary>
		public static string getFileLicenza(ApplicationInfo info, string uniqueID)
		{
			string path = "";
			try
			{
				string text = info.DataDir;
				if (!text.EndsWith("/"))
				{
					text += "/";
				}
				path = text + uniqueID;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return path;
		}

		/// <summary>
		/// Same path rule as getFileLicenza with the suffix dd appended, so the server-date file
		/// sits beside the licence file (an ID of IDab12 gives IDab12dd).
		/// </summary>
		public static string getFileSystemDate(ApplicationInfo info, string uniqueID)
		{
			string path = "";
			try
			{
				string text = info.DataDir;
				if (!text.EndsWith("/"))
				{
					text += "/";
				}
				path = text + uniqueID + "dd";
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return path;
		}

		/// <summary>
		/// Fetches the current date string from the key service and stores it encrypted as the only
		/// line of the server-date file, replacing any earlier file. ReadFileSystemDate later reads
		/// it back as the lower bound for the device clock. A service failure is rethrown before
		/// the old file is deleted, so that file stays in place. VerificaLicenza calls this inside
		/// a catch-all.
		/// </summary>
		private static void UpdateSystemDate(Context _context, ApplicationInfo info, TelephonyManager tm)
		{
			try
			{
				string systemDate;
				try
				{
					ServizioKeyLc servizioKeyLc = new ServizioKeyLc();
					servizioKeyLc.Url = LicenzaUrlServizio;
					servizioKeyLc.Timeout = 20000;
					// The string is stored as returned. The reader parses it with
					// Convert.ToDateTime, so it must be in a format the current culture accepts;
					// otherwise the reader yields MinValue and verification stops.
					systemDate = servizioKeyLc.getSystemDate();
				}
				catch (Exception ex)
				{
					throw new Exception(ex.Message);
				}
				string uniqueID = getUniqueID(_context, tm);

				string fileSystemDate = getFileSystemDate(info, uniqueID);
				bool flag = File.Exists(fileSystemDate);
				if (flag)
				{
					File.Delete(fileSystemDate);
				}
				StreamWriter streamWriter = new StreamWriter(fileSystemDate);
				// The CRLF terminator makes ReadLine return the date as the first line.
				streamWriter.Write(GestSecurity.EncryptString(systemDate) + "\r\n");
				streamWriter.Flush();
				streamWriter.Close();
			}
			catch (Exception ex2)
			{
				throw new Exception("Errore durante la scrittura di system date: " + ex2.Message);
			}
		}
		/// <summary>
		/// Returns the date on the first line of the server-date file. A blank first line, an empty
		/// file, or a line that fails to decrypt or parse gives DateTime.MinValue, which
		/// VerificaLicenza treats as an error. A missing or unreadable file instead throws with a
		/// prefixed message.
		/// </summary>
		private static DateTime ReadFileSystemDate(Context _context, ApplicationInfo info, TelephonyManager tm)
		{
			DateTime result = DateTime.MinValue;
			try
			{
				string uniqueID = getUniqueID(_context, tm);
				using (StreamReader file = new StreamReader(getFileSystemDate(info, uniqueID)))
				{
					string text;
					int num = -1;
					// Lines after the first are read but ignored.
					while ((text = file.ReadLine()) != null)
					{
						num++;
						bool flag = num == 0;
						if (flag)
						{
							try
							{
								bool flag2 = text.Trim().Length > 0;
								if (flag2)
								{
									// Null characters are stripped after decryption and before
									// parsing; every encrypted value in this class is handled the
									// same way.
									result = Convert.ToDateTime(GestSecurity.DecryptString(text).Replace("\0", ""));
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Errore durante la lettura file di system date: " + ex.Message);
			}
			return result;
		}
		/// <summary>
		/// Returns the name of the first account of type com.google, or an empty string when there
		/// is none.
		/// </summary>
		public static string GetAccountGmail()
		{
			string result = "";
			Android.Accounts.Account[] accountsByType = Android.Accounts.AccountManager.Get(Android.App.Application.Context).GetAccountsByType("com.google");
			bool flag = accountsByType.Length != 0;
			if (flag)
			{
				result = accountsByType[0].Name;
			}
			return result;
		}
		/// <summary>
		/// Device ID used for the file names, the service calls and the final match: the prefix ID
		/// followed by the Android ID. Any exception yields an empty string, which VerificaLicenza
		/// treats as a fatal stop. The telephony manager argument is not read.
		/// </summary>
		public static string getUniqueID(Context _context, TelephonyManager tm)
		{
			string text = "";
			try
			{
				text = "ID" + Secure.GetString(_context.ContentResolver, Secure.AndroidId);
			}
			catch
			{
			}
			return text;
		}
		/// <summary>
		/// Hardware identifier used only to find older server records. Below Android O it is the
		/// device ID; from O on it is the IMEI when non-blank, otherwise the MEID. A null telephony
		/// manager or any exception gives an empty string; the MEID branch can return null, which
		/// the caller checks.
		/// </summary>
		public static string getUniqueIDIMEI(Context _context, TelephonyManager tm)
		{
			string text = "";
			bool flag = tm != null;
			if (flag)
			{
				bool flag2 = Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O;
				if (flag2)
				{
					try
					{
						text = ((tm.DeviceId != null) ? tm.DeviceId : "");
					}
					catch
					{
					}
				}
				else
				{
					try
					{
						text = ((tm.Imei != null && tm.Imei.Trim().Length > 0) ? tm.Imei : tm.Meid);
					}
					catch
					{
					}
				}
			}
			return text;
		}
		/// <summary>
		/// Serial-based identifier with the prefix SN, also used only for the record lookup; it is
		/// empty on any exception.
		/// </summary>
		public static string getUniqueIDSN(Context _context, TelephonyManager tm)
		{
			string text = "";
			try
			{
				text = "SN" + Android.OS.Build.GetSerial();
			}
			catch
			{
			}
			return text;
		}


		/// <summary>
		/// Picks the first usable identifier in this order: the device ID or IMEI/MEID (from O on,
		/// a value of 0 is rejected), then SN plus the serial unless the serial reads unknown, then
		/// ID plus the Android ID. Each step swallows its own exceptions and falls through to the
		/// next source; the result is still empty if every source fails.
		/// </summary>
		public static string getUniqueIDComplete(Context _context, TelephonyManager tm)
		{
			string text = "";
			bool flag = false;
			bool flag2 = tm != null;
			if (flag2)
			{
				bool flag3 = Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O;
				if (flag3)
				{
					try
					{
						text = ((tm.DeviceId != null) ? tm.DeviceId : "");
						bool flag4 = text != null && text.Trim().Length > 0;
						if (flag4)
						{
							flag = true;
						}
					}
					catch
					{
					}
				}
				else
				{
					try
					{
						text = ((tm.Imei != null && tm.Imei.Trim().Length > 0) ? tm.Imei : tm.Meid);
						bool flag5 = text != null && text.Trim().Length > 0 && text.Trim() != "0";
						if (flag5)
						{
							flag = true;
						}
					}
					catch
					{
					}
				}
			}
			bool flag6 = !flag;
			if (flag6)
			{
				try
				{
					// If this first serial read throws, the outer catch falls back to the Android
					// ID.
					bool flag7 = Android.OS.Build.GetSerial() != "unknown";
					if (flag7)
					{
						try
						{
							text = "SN" + Android.OS.Build.GetSerial();
						}
						catch
						{
							text = "ID" + Secure.GetString(_context.ContentResolver, Secure.AndroidId);
						}
					}
					else
					{
						text = "ID" + Secure.GetString(_context.ContentResolver, Secure.AndroidId);
					}
				}
				catch
				{
					try
					{
						text = "ID" + Secure.GetString(_context.ContentResolver, Secure.AndroidId);
					}
					catch
					{
					}
				}
			}
			return text;
		}
		/// <summary>
		/// Returns the app's version name, which is sent to the service with each licence request;
		/// the result is empty only when no package info comes back.
		/// </summary>
		public static string getVersioneApp()
		{
			PackageInfo packageInfo = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0);
			bool flag = packageInfo != null;
			string result;
			if (flag)
			{
				result = packageInfo.VersionName.ToString();
			}
			else
			{
				result = "";
			}
			return result;
		}
		/// <summary>
		/// Deletes and recreates the log file in the common path, so it holds only the latest
		/// verification trace. Errors are swallowed, so logging cannot stop verification.
		/// </summary>
		private static void WriteLogFileVerificaLicenza(string testo)
		{
			try
			{
				string fileName = "log-last-verificalic.txt";
				string path = System.IO.Path.Combine(SOLLETIX.ApplicationStatic.PathComuni, fileName);
				var exists = File.Exists(path);
				if (exists)
				{
					File.Delete(path);
				}
				StreamWriter sW = System.IO.File.AppendText(path);
				sW.Write(testo);
				sW.Flush();
				sW.Close();
			}
			catch
			{
				//nothing
			}
		}
		/// <summary>
		/// Summarises companies and user logins for the service. For example, companies A and B
		/// with the single login u1 give DITTE=A, B | UTENTI=u1.
		/// </summary>
		public static string GetDatiAccessoForLicenza()
		{
			var ditte = Ditte;
			var utenti = List_Utenti.Select(item => item.LOGIN).ToList();
			return "DITTE=" + string.Join(", ", ditte.ToArray()) + " | UTENTI=" + string.Join(", ", utenti.ToArray());
		}
		/// <summary>
		/// Returns true when the app must stop and false when the licence is accepted. Each early
		/// exit shows an error dialog unless NonVisualizzaMessaggi is set, and writes the trace.
		/// The online refresh must run before the reload because it rewrites the licence and
		/// server-date files that the later checks read.
		/// </summary>
		public static bool VerificaLicenza(Context _context, ApplicationInfo info, ConnectivityManager connectMaganer, Android.App.FragmentTransaction ft, bool NonVisualizzaMessaggi)
		{
			string logVerifica = "VERIFICA LICENZA DEL " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "\r\n";
			string datiDitteUtenti = null;
			try
			{
				// The summary is built only when companies are loaded; otherwise null is sent to
				// the service. Errors while building it are ignored.
				if (Ditte.Count > 0)
					datiDitteUtenti = GetDatiAccessoForLicenza();
			}
			catch
			{
				//nothing
			}
			// Fail by default: any return before the end leaves this flag true.
			LICENZA_FALLITA = true;
			TelephonyManager telephonyManager = (TelephonyManager)_context.GetSystemService("phone");
			bool internetConnessione = ISConnect(connectMaganer);
			if (internetConnessione)
			{
				logVerifica += ">l'utente risulta collegato a internet\r\n";
			}
			else
			{
				logVerifica += ">l'utente NON risulta collegato a internet\r\n";
			}
			string uniqueIDCompleto = getUniqueID(_context, telephonyManager);
			//Se in rete prima di proseguire controllo se sul server esiste quell uniqueid associato all'UUID
			if (internetConnessione)
			{
				//cerco prima mediante il campo imei
				bool versioneModificataCorrettamente = false;
				// Looks for a server record under the IMEI-based ID and, failing that, the
				// serial-based ID. The first match is re-keyed to the Android-ID-based ID and
				// tagged with the current version. A result with length greater than one counts as
				// a match.
				ServizioKeyLc ws = new ServizioKeyLc();
				ws.Url = PublicData.LicenzaUrlServizio;
				ws.Timeout = 20000;
				string versione = PublicData.getVersioneApp();
				// Errors in the IMEI lookup are ignored and fall through to the serial lookup.
				try
				{
					var IDIMEI = getUniqueIDIMEI(_context, telephonyManager);
					if (IDIMEI != null && IDIMEI.Trim().Length > 0)
					{
						var LastID = ws.FindLicenzaFromUniqueId(PublicData.LicenzaCodiceApplicativo,
							   IDIMEI);

						if (LastID.Length > 1)
						{
							ws.UpdateImeiForAndroid(PublicData.LicenzaCodiceApplicativo, LastID,
								uniqueIDCompleto, versione);
							versioneModificataCorrettamente = true;
						}
					}
				}
				catch
				{
					//nothing
				}
				if (!versioneModificataCorrettamente)
				{
					// This lookup has no surrounding try, so a service failure here propagates to
					// the caller of VerificaLicenza.
					var IDSN = getUniqueIDSN(_context, telephonyManager);
					if (IDSN != null && IDSN.Trim().Length > 0)
					{
						var LastID = ws.FindLicenzaFromUniqueId(PublicData.LicenzaCodiceApplicativo,
							IDSN);

						if (LastID.Length > 1)
						{
							ws.UpdateImeiForAndroid(PublicData.LicenzaCodiceApplicativo, LastID,
								uniqueIDCompleto, versione);
							versioneModificataCorrettamente = true;
						}
					}

				}
			}
			logVerifica += ">uniqueid rilevato |" + uniqueIDCompleto + "|\r\n";
			// Without an ID there is no file name and no server match, so verification stops.
			if (uniqueIDCompleto.Trim().Length == 0)
			{
				var msg = "Non posso accedere al tuo IMEI.\r\n";
				msg += "Impossibile accedere all'app.\r\n";
				msg += "Contatta il produttore Example Software s.r.l.:\r\n";
				msg += "Telefono 000.0000000:\r\n";
				msg += "Fax 000.0000001:\r\n";
				msg += "o manda una e-mail di richiesta a info@vendor.example.\r\n";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">non è possibile accedere all'uniqueid\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			string fileLicenza = getFileLicenza(info, uniqueIDCompleto);
			logVerifica += ">file licenza |" + fileLicenza + "|\r\n";
			// A first run needs the service to create the file, so being offline with no file
			// stops here.
			if (!File.Exists(fileLicenza) && !internetConnessione)
			{
				var msg = "File licenza non trovato e non sei connesso a internet.\r\n";
				msg += "Se è la prima volta che si utilizza l'app è necessario disporre di una connessione per poter abilitare la versione demo (30 giorni) o la licenza.\r\n";
				msg += "Collegare il dispositivo e rientrare nell'app.";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">file licenza non trovato e non connesso a internet\r\nSTOP!";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}

			// Reset to demo defaults so that values from an earlier run cannot carry over.
			Licenza = "";
			LicenzaDemo = true;
			LicenzaDataScadenza = null;
			LicenzaImei = "";
			LicenzaRivenditore = "";
			LicenzaCliente = "";
			LicenzaPartitaIva = "";
			LicenzaSplash_screen = "";
			if (File.Exists(fileLicenza))
			{
				logVerifica += ">il file licenza è stato trovato\r\n";
				// Only the licence string at position 5 is taken here, for the service call;
				// LicenzaDaFile loads the other fields later. More than two lines means a full
				// record, since a demo file holds only the date and the ID.
				using (StreamReader fileLic = new StreamReader(fileLicenza))
				{
					string line;
					int i = -1;
					while ((line = fileLic.ReadLine()) != null)
					{
						i++;
						if (i == 5)
						{
							Licenza = GestSecurity.DecryptString(line).Replace("\0", "");
						}
					}
					if (i > 1)
					{
						LicenzaDemo = false;
					}
				}
				if (LicenzaDemo)
					logVerifica += ">nel file licenza store la licenza è demo\r\n";
				else
				{
					logVerifica += ">nel file licenza store la licenza NON è demo\r\n";
					if (LicenzaDataScadenza.HasValue)
						logVerifica += ">nel file licenza store la data di scadenza è |" + LicenzaDataScadenza.Value.ToString("dd/MM/yyyy") + "|\r\n";
				}
			}
			if (internetConnessione)
			{
				logVerifica += ">sono connesso a internet e richiedo verifica licenza\r\n";
				// Any exception in this block, including service and decryption errors, is
				// swallowed. Verification then continues with whatever licence file is on disk.
				ServizioKeyLc ws = new ServizioKeyLc();
				ws.Url = PublicData.LicenzaUrlServizio;
				ws.Timeout = 20000;
				try
				{
					var versione = PublicData.getVersioneApp();
					string[] licInfo = null;
					string msgErrore = "";
					string descrErrore = "";
					try
					{
						// descrErrore carries an error text from the service; a non-empty value
						// aborts the refresh just like a transport error.
						licInfo = ws.KeyVersNote(LicenzaCodiceApplicativo, Licenza, uniqueIDCompleto, versione, datiDitteUtenti, out descrErrore);
					}
					catch (System.Net.WebException webEx)
					{
						msgErrore = webEx.Message;
						// For HTTP error responses, the status code and description are appended
						// to the message.
						if (webEx.Status.Equals(System.Net.WebExceptionStatus.ProtocolError))
						{
							msgErrore += ".Status Code : " + ((System.Net.HttpWebResponse)webEx.Response).StatusCode;
							msgErrore += " - Status Description : " + ((System.Net.HttpWebResponse)webEx.Response).StatusDescription;
						}
					}
					if (msgErrore.Trim().Length > 0) throw new Exception(msgErrore);
					if (descrErrore.Trim().Length > 0) throw new Exception("Errore durante la verifica della licenza: " + descrErrore);
					// An empty result leaves the existing licence file untouched.
					if (licInfo.Length > 0)
					{
						logVerifica += ">decripto i dati della licenza restituita dal servizio\r\n";
						var dataScad = "";
						var imei = "";
						var rivenditore = "";
						var cliente = "";
						var partitaIva = "";
						var lic = "";
						var splash = "";
						// One element is a demo record holding only the date. Otherwise seven
						// elements arrive in order: date, device ID, reseller, customer, VAT
						// number, licence, splash. If fewer than seven arrive, the index error is
						// caught after the earlier fields are set but before LicenzaDemo becomes
						// false.
						if (licInfo.Length == 1)//in questo caso è solo una data di scadenza
						{
							dataScad = licInfo[0];
							logVerifica += ">ho individuato solo la data di scadenza e quindi sono in demo |" + dataScad + "|\r\n";
						}
						else
						{
							try
							{
								logVerifica += ">ho individuato tutti i dati e quindi non sono i demo\r\n";
								dataScad = licInfo[0];
								imei = licInfo[1];
								rivenditore = licInfo[2];
								cliente = licInfo[3];
								partitaIva = licInfo[4];
								lic = licInfo[5];
								splash = licInfo[6];
								LicenzaDemo = false;
							}
							catch { }
						}

						// Values arrive encrypted; blank ones stay empty and are skipped when
						// writing.
						if (dataScad.Trim().Length > 0)
							dataScad = GestSecurity.DecryptString(dataScad).Replace("\0", "");
						if (imei.Trim().Length > 0)
							imei = GestSecurity.DecryptString(imei).Replace("\0", "");
						if (rivenditore.Trim().Length > 0)
							rivenditore = GestSecurity.DecryptString(rivenditore).Replace("\0", "");
						if (cliente.Trim().Length > 0)
							cliente = GestSecurity.DecryptString(cliente).Replace("\0", "");
						if (partitaIva.Trim().Length > 0)
							partitaIva = GestSecurity.DecryptString(partitaIva).Replace("\0", "");
						if (lic.Trim().Length > 0)
							lic = GestSecurity.DecryptString(lic).Replace("\0", "");
						if (splash.Trim().Length > 0)
							splash = GestSecurity.DecryptString(splash).Replace("\0", "");
						// The licence value is masked in the trace.
						logVerifica += ">ho individuato i seguenti valori |" + dataScad + "| - |" + imei + "| - |" + rivenditore + "| - |" + cliente + "| - |" + partitaIva + "| - |" + (lic.Trim().Length > 0 ? "***" : "") + "| - |" + splash + "|\r\n";
						try
						{
							// An unparseable date is ignored, which leaves LicenzaDataScadenza
							// null; the later null check then stops verification.
							if (dataScad.Trim().Length > 0)
							{
								var dataScadDate = Convert.ToDateTime(dataScad);
								LicenzaDataScadenza = dataScadDate;
							}
						}
						catch { }
						// A demo record carries no device ID, so the current one is stored;
						// otherwise the ID match after reload would fail.
						if (licInfo.Length == 1)
							imei = uniqueIDCompleto;
						LicenzaImei = imei;
						LicenzaRivenditore = rivenditore;
						LicenzaCliente = cliente;
						LicenzaPartitaIva = partitaIva;
						Licenza = lic;
						LicenzaSplash_screen = splash;
						// The file is rebuilt from scratch. Blank fields are not written, so the
						// positions LicenzaDaFile expects line up only when every earlier field is
						// present. A demo record writes two lines: date and ID.
						if (File.Exists(fileLicenza))
							File.Delete(fileLicenza);
						TextWriter tw = new StreamWriter(fileLicenza);
						if (dataScad.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(dataScad) + "\r\n");
						if (imei.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(imei) + "\r\n");
						if (rivenditore.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(rivenditore) + "\r\n");
						if (cliente.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(cliente) + "\r\n");
						if (partitaIva.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(partitaIva) + "\r\n");
						if (lic.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(lic) + "\r\n");
						if (splash.Trim().Length > 0)
							tw.Write(GestSecurity.EncryptString(splash) + "\r\n");
						tw.Flush();
						tw.Close();
						logVerifica += ">ho finito di scrivere il file della licenza\r\n";
						// The server date is refreshed only after a successful licence write, and
						// it becomes the lower bound for the clock check.
						UpdateSystemDate(_context, info, telephonyManager);
					}
				}
				catch (Exception) { }

			}
			logVerifica += ">ricarico il file della licenza e verifico la licenza\r\n";
			// Reached with no file when the device is online but the refresh did not create one.
			if (!File.Exists(fileLicenza))
			{
				var msg = "File licenza non trovato.\r\n";
				msg += "Se è la prima volta che si utilizza l'app è necessario disporre di una connessione per poter abilitare la versione demo (30 giorni) o la licenza.\r\n";
				msg += "Collegare il dispositivo e rientrare nell'app.";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">file licenza non trovato\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			logVerifica += ">carico file licenza\r\n";
			// Loads every field from disk on top of the values set by the refresh, so the checks
			// below use exactly what is stored.
			LicenzaDaFile(fileLicenza);
			if (LicenzaImei.Trim() != uniqueIDCompleto.Trim())
			{
				var msg = "File licenza corrotta.\r\n";
				msg += "L'imei del dispositivo non corrisponde alla licenza installata.\r\n";
				msg += "Collegare il dispositivo e rientrare nell'app.\r\n";
				msg += "Per supporto contatta il produttore Example Software s.r.l.:\r\n";
				msg += "Telefono 000.0000000:\r\n";
				msg += "Fax 000.0000001:\r\n";
				msg += "o manda una e-mail di richiesta a info@vendor.example.\r\n";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">licenza corrotta\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			if (!LicenzaDataScadenza.HasValue)
			{
				var msg = "File licenza non trovato o corrotto.\r\n";
				msg += "Se è la prima volta che si utilizza l'app è necessario disporre di una connessione per poter abilitare la versione demo (30 giorni) o la licenza.\r\n";
				msg += "Collegare il dispositivo e rientrare nell'app.";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">licenza corrotta per data scadenza null\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}

			//controllo il system date del dispositivo
			DateTime systemDateFile = DateTime.MinValue;
			try
			{
				logVerifica += ">leggo data di sistema\r\n";
				// A missing server-date file throws and stops here; a blank or unreadable date
				// returns MinValue and stops at the next check.
				systemDateFile = ReadFileSystemDate(_context, info, telephonyManager);
				logVerifica += ">data di sistema |" + systemDateFile.ToString("d") + "|\r\n";
			}
			catch (Exception ex)
			{
				var msg = "Errore durante il recupero della data di sistema.\r\n";
				msg += "Per supporto contatta il produttore Example Software s.r.l.:\r\n";
				msg += "Telefono 000.0000000:\r\n";
				msg += "Fax 000.0000001:\r\n";
				msg += "o manda una e-mail di richiesta a info@vendor.example:\r\n" + ex.Message;
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">errore in lettura data sistema |" + ex.Message + "|\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			//controllo la data di scadenza
			var dataScadenza = LicenzaDataScadenza.Value;
			logVerifica += ">data di scadenza |" + dataScadenza.ToString("d") + "|\r\n";
			// Round-trips through a date string to drop the time of day, giving midnight today.
			var dataAttuale = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
			logVerifica += ">data corrente |" + dataAttuale.ToString("d") + "|\r\n";
			if (systemDateFile == DateTime.MinValue)
			{
				var msg = "Errore durante il recupero della data di sistema.\r\n";
				msg += "Per supporto contatta il produttore Example Software s.r.l.:\r\n";
				msg += "Telefono 000.0000000:\r\n";
				msg += "Fax 000.0000001:\r\n";
				msg += "o manda una e-mail di richiesta a info@vendor.example.";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">data systema server minvalue\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			//controllo sysdte
			if (dataAttuale < systemDateFile)
			{
				// Stops when today is earlier than the stored server date, meaning the device
				// clock is behind the last date the service reported.
				var msg = "La data di sistema è stata manomessa.\r\n";
				msg += "La data corrente deve essere maggiore o uguale a " + systemDateFile.ToString("d") + "\r\n";
				msg += "Per supporto contatta il produttore Example Software s.r.l.:\r\n";
				msg += "Telefono 000.0000000:\r\n";
				msg += "Fax 000.0000001:\r\n";
				msg += "o manda una e-mail di richiesta a info@vendor.example.";
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(msg, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				logVerifica += ">data systema server maggiore di data corrente\r\nSTOP";
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			//controllo la data di scadenza
			TimeSpan timeSpan = dataAttuale.Subtract(dataScadenza);
			logVerifica += ">diff datascadenza datacorrente |" + timeSpan.TotalDays + "|\r\n";
			int giorniRimanentiLicenza = 30 - Convert.ToInt32(timeSpan.TotalDays);
			logVerifica += ">giorni rimanenti |" + giorniRimanentiLicenza.ToString() + "|\r\n";
			if (giorniRimanentiLicenza <= 0)
			{
				string messaggio = "";
				// Demo and full licences stop alike; only the wording of the message differs.
				if (LicenzaDemo)
				{
					logVerifica += ">demo scaduta\r\nSTOP";
					messaggio += "Il periodo di demo dell'app è scaduto.\r\n";
					messaggio += "Per poter continuare a utilizzare l'app è necessario acquistare la licenza definitiva.\r\n";
					messaggio += "Contatta il produttore Example Software s.r.l.:\r\n";
					messaggio += "Telefono 000.0000000:\r\n";
					messaggio += "Fax 000.0000001:\r\n";
					messaggio += "o manda una e-mail di richiesta a info@vendor.example.\r\n";
					messaggio += "Se hai già acquistato la licenza e si sono verificati dei problemi contattaci.\r\n";
				}
				else
				{
					logVerifica += ">verifica licenza passati più di 30 giorni\r\nSTOP";
					messaggio += "Sono passati 30 giorni dall'ultima verifica della licenza.\r\n";
					messaggio += "Per poter continuare a utilizzare l'app è necessario collegarsi a internet e riaprire l'app.\r\n";
					messaggio += "Se hai il collegamento e hai necessità di supporto contatta il produttore Example Software s.r.l.:\r\n";
					messaggio += "Telefono 000.0000000:\r\n";
					messaggio += "Fax 000.0000001:\r\n";
					messaggio += "o manda una e-mail di richiesta a info@vendor.example.\r\n";
					messaggio += "Se hai già acquistato la licenza e si sono verificati dei problemi contattaci.\r\n";
				}
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				WriteLogFileVerificaLicenza(logVerifica);
				return true;
			}
			else if (giorniRimanentiLicenza < 20)
			{
				// From 1 to 19 days left, a warning is shown but the licence is still accepted.
				string messaggio = "";
				if (LicenzaDemo)
				{
					messaggio += "Attenzione!!!\r\n";
					messaggio += "Il periodo di demo dell'app sta per scadere.\r\n";
					messaggio += "Sono rimasti " + giorniRimanentiLicenza.ToString() + " gg per utilizzare l'app.\r\n";
					messaggio += "Per poter continuare a utilizzare l'app sarà necessario acquistare la licenza definitiva.\r\n";
					messaggio += "Contatta il produttore Example Software s.r.l.:\r\n";
					messaggio += "Telefono 000.0000000:\r\n";
					messaggio += "Fax 000.0000001:\r\n";
					messaggio += "o manda una e-mail di richiesta a info@vendor.example.\r\n";
					messaggio += "Se hai già acquistato la licenza e si sono verificati dei problemi contattaci.\r\n";
				}
				else
				{
					messaggio += "Attenzione!!!\r\n";
					messaggio += "Sono rimasti " + giorniRimanentiLicenza.ToString() + " gg per verificare la licenza in uso.\r\n";
					messaggio += "Al termine non sarà possibile utilizzare l'app fino alla prossima verifica.\r\n";
					messaggio += "Collega il dispositivo a internet e riapri l'app per verificare la licenza.";
				}
				if (!NonVisualizzaMessaggi)
					AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Avviso, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
			}

			// Reached only when every check has passed.
			LICENZA_FALLITA = false;
			logVerifica += "STOP";
			WriteLogFileVerificaLicenza(logVerifica);
			return false;
		}
		/// <summary>
		/// Loads the licence fields from their line positions: 0 date, 1 device ID, 2 reseller, 3
		/// customer, 4 VAT number, 5 licence, 6 splash. Only the date line tolerates decryption or
		/// parse errors; failures on other lines propagate to the caller. Fields whose lines are
		/// absent keep their current values. LicenzaDemo is only ever set to false here, when the
		/// file has at least three lines. A missing file changes nothing.
		/// </summary>
		public static void LicenzaDaFile(string FileLicense)
		{
			if (File.Exists(FileLicense))
			{
				using (StreamReader fileLic = new StreamReader(FileLicense))
				{
					string line;
					int i = -1;
					while ((line = fileLic.ReadLine()) != null)
					{
						i++;
						if (i == 0)
						{
							try
							{
								if (line.Trim().Length > 0)
								{
									var dataScadenza = Convert.ToDateTime(GestSecurity.DecryptString(line).Replace("\0", ""));
									LicenzaDataScadenza = dataScadenza;
								}
							}
							catch { }
						}
						if (i == 1)
						{
							LicenzaImei = GestSecurity.DecryptString(line).Replace("\0", "");
						}
						if (i == 2)
						{
							LicenzaRivenditore = GestSecurity.DecryptString(line).Replace("\0", "");
						}
						if (i == 3)
						{
							LicenzaCliente = GestSecurity.DecryptString(line).Replace("\0", "");
						}
						if (i == 4)
						{
							LicenzaPartitaIva = GestSecurity.DecryptString(line).Replace("\0", "");
						}
						if (i == 5)
						{
							Licenza = GestSecurity.DecryptString(line).Replace("\0", "");
						}
						if (i == 6)
						{
							LicenzaSplash_screen = GestSecurity.DecryptString(line).Replace("\0", "");
						}
					}
					if (i > 1)
					{
						LicenzaDemo = false;
					}
				}
			}
		}
        #endregion
    }
}
