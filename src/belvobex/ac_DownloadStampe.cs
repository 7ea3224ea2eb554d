/*
 * Downloads the print modules and reports for the app over FTPS and refreshes the locally stored
 * print list. On a fresh start, OnCreate queues two thread-pool work items. TrasmettiFiles
 * connects, has TrasmissioneRicezioneDati fetch and unzip MODULI.ZIP and REPORT.ZIP, then copies
 * the server print list into the local list and stampe.xml. AttesaTermineDownload waits for that
 * pass to end and, on errors, asks whether to retry through RifaiDownload, which queues the same
 * pair again. The two work items share InElaborazione and errori_download, and every progress line
 * is prepended to one TextView from the UI thread. The back key and the home button are ignored
 * while InElaborazione is true.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.Res;
using System.Collections.Generic;
using MeldaVia;
using System;
using System.Linq;
using System.Threading;
using System.IO;

namespace belvobex
{
	/// <summary>
	/// Declaring orientation and screen-size changes here means Android keeps this instance alive
	/// across a rotation and calls OnConfigurationChanged instead, so the running work items keep
	/// writing to the same activity and views.
	/// </summary>
	[Activity(Label = "@string/ac_downloadstampe_label", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class ac_DownloadStampe : Activity
	{
		/// <summary>
		/// The connection settings from here down are filled in by TrasmettiFiles just before the
		/// ftp object is built from them.
		/// </summary>
		MeldaVia.Configurazioni.TipoFtp TipoFTP;
		int FTPTimeout;
		belvobex.Core.ftp FTP;

		/// <summary>
		/// True while a download pass runs. It is written from pool threads and read by the waiter,
		/// OnKeyDown and OnOptionsItemSelected.
		/// </summary>
		bool InElaborazione;

		/// <summary>
		/// Set only from the PRIMAVOLTA extra. Here it picks the title, and in
		/// TrasmissioneRicezioneDati_old it selects every server item instead of only the changed
		/// ones.
		/// </summary>
		bool InizializzaStampe;
		/// <summary>
		/// Result of the last pass, written through the ref parameter of TrasmettiFiles and read by
		/// AttesaTermineDownload.
		/// </summary>
		bool errori_download;

		public string UserNameFTP;
		public string passwordFTP;
		public int PortaFTP;
		public string Host;
		public bool FtpPassivo;
		/// <summary>
		/// Start time of the receive phase, used for the elapsed-time line.
		/// </summary>
		DateTime dataStartTrasmissione;

		public ac_DownloadStampe() { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// mThemeId is applied after Core.PublicData.SetTheme and before SetContentView,
			// because a theme set after inflation does not restyle views that already exist.
			Core.PublicData.SetTheme(bundle,this);
			SetTheme(Core.PublicData.mThemeId);

			SetContentView(Resource.Layout.ac_downloadstampe);
			
			//forza orientamento iniziale
			if (SOLLETIX.ApplicationStatic.Orientazione == global::Android.Content.Res.Orientation.Portrait)
			{
				// The requested orientation is locked to the stored one. Portrait with Rotation180
				// gives ReversePortrait, any other portrait rotation gives Portrait, and landscape
				// with Rotation270 gives ReverseLandscape, otherwise Landscape.
				if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
				{ RequestedOrientation = ScreenOrientation.ReversePortrait; }
				else { RequestedOrientation = ScreenOrientation.Portrait; }
			}
			else
			{
				if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
				{ RequestedOrientation = ScreenOrientation.ReverseLandscape; }
				else { RequestedOrientation = ScreenOrientation.Landscape; }
			}

			// The null test comes before ToUpper, so a missing extra leaves the flag false. "si",
			// "Si" and "SI" all match, and any other value leaves the flag false.
			if (Intent.GetStringExtra("PRIMAVOLTA") != null && Intent.GetStringExtra("PRIMAVOLTA").ToString().ToUpper() == "SI") {
				InizializzaStampe = true;
			}

			ActionBar actionBar = this.ActionBar;
			actionBar.DisplayOptions = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowCustom | ActionBarDisplayOptions.UseLogo;
			actionBar.SetDisplayShowHomeEnabled(true);
			
			// A non-null bundle means the activity is being recreated from saved state, so no new
			// download is queued and the title is not set again.
			if (bundle == null) {
				actionBar.Subtitle= "FTPS";
				if (InizializzaStampe) {
					this.Title= "Inizializzazione STAMPE";
				} else {
					this.Title = "Aggiornamento STAMPE";
				}

				errori_download=false;
				// The download and the waiter run as separate pool work items; the waiter polls
				// InElaborazione and shows the retry question only after the download has cleared
				// the flag, so the flag is set before either starts.
				InElaborazione = true;
				// The field is passed by ref, so the value that TrasmettiFiles assigns to its
				// parameter lands in errori_download, where the waiter reads it.
				ThreadPool.QueueUserWorkItem(new WaitCallback((o) => this.TrasmettiFiles(ref errori_download))); 
				ThreadPool.QueueUserWorkItem(new WaitCallback((o) => this.AttesaTermineDownload())); 
			}
		}

		public override void OnConfigurationChanged(Configuration newConfig)
		{
			// The base handler runs for every change, as Android requires.
			base.OnConfigurationChanged(newConfig);
		}

		/// <summary>
		/// Spins on its pool thread until a pass clears InElaborazione, then shows the retry
		/// question only when that pass reported errors. With no errors it simply ends.
		/// </summary>
		public void AttesaTermineDownload()
		{
			while (InElaborazione)
			{ ;}
			
			if (errori_download)
			{
				FragmentTransaction fragTransaction = FragmentManager.BeginTransaction();
				// RifaiDownload is given as the handler for the question, so confirming starts a
				// new pass.
				belvobex.Core.AlertMessage.ShowDialog("Ci sono stati errori duranti il download delle stampe.\r\nVuoi riprovare?", fragTransaction, belvobex.Core.AlertMessage.TipoAlert.Domanda, this.RifaiDownload,null);
			}
		}

		/// <summary>
		/// Repeats the start sequence of OnCreate. InElaborazione is set before queueing so the new
		/// waiter cannot see a stale false and return before the new download begins.
		/// </summary>
		public void RifaiDownload(object s, DialogClickEventArgs e)
		{
			errori_download = false;
			InElaborazione = true;
			ThreadPool.QueueUserWorkItem(new WaitCallback((o) => this.TrasmettiFiles(ref errori_download)));
			ThreadPool.QueueUserWorkItem(new WaitCallback((o) => this.AttesaTermineDownload()));
		}

		public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Returning true consumes the back key, so the screen cannot be left in the middle of
			// a pass.
			if (keyCode == Keycode.Back && InElaborazione)
				{ return true; }
			else
			{ return base.OnKeyDown(keyCode, e); }
		}

		/// <summary>
		/// Runs one full pass on a pool thread: settings, connect, receive, close, then save the
		/// print list. Every exit path clears InElaborazione so the waiter can finish. Failures in
		/// the settings step return with errori still false, so no retry question follows them.
		/// </summary>
		private void TrasmettiFiles(ref bool errori)
		{
			errori = false;
			InElaborazione = true;
			
			// The view is looked up on the pool thread, but its Text is changed only inside
			// RunOnUiThread, since Android views may be touched only from the UI thread.
			TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.ac_downloadstampa_textView_trasmissioni);

			RunOnUiThread(() => { tvTrasmissioni.Text = ""; });

			//INIZIALIZZAZIONE PARAMETRI FTP
			try{
				// Each message is put in front of the existing text, so the newest line is always
				// at the top.
				RunOnUiThread(() => { tvTrasmissioni.Text = "I N I Z I O   D O W N L O A D   S T A M P E\r\n" + tvTrasmissioni.Text; });

				UserNameFTP = "<FTP_USER>";
				passwordFTP = "<FTP_PASSWORD>";
				// Address and port of the prints server come from the settings, with the maker's server as default.
				Android.Content.ISharedPreferences impostazioni = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
				// The port is read as a string with "21" as default. A value like "abc" or ""
				// makes Convert.ToInt32 throw, which is reported before the pass ends.
				string portaFTP = impostazioni.GetString("PortaFtpStampe", "21");
				try
				{ PortaFTP = Convert.ToInt32(portaFTP); }
				catch
				{
					RunOnUiThread(() => { tvTrasmissioni.Text = "La porta ftp configurata deve essere numerica\r\n" + tvTrasmissioni.Text; });
					InElaborazione = false;
					return;
				}
				Host = impostazioni.GetString("HostFtpStampe", "ftp.example");
				// Passive mode, FTPS and a timeout of 20 are fixed here and passed unchanged to
				// the ftp constructor.
				FtpPassivo = true;
				TipoFTP = global::MeldaVia.Configurazioni.TipoFtp.FTPS;
				FTPTimeout = 20;
				FTP = new belvobex.Core.ftp(Host, UserNameFTP, passwordFTP, PortaFTP, FtpPassivo, TipoFTP, FTPTimeout);
			}
			catch (System.Exception ex)
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante la preparazione dei dati da ricevere :" + ex.Message + "\r\n" + tvTrasmissioni.Text; });
				InElaborazione = false;
				return;
			}
			
			TextView tvTrasmissiont = FindViewById<TextView>(Resource.Id.ac_downloadstampa_textView_trasmissioni);
			try
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Connessione in corso...\r\n" + tvTrasmissioni.Text; });
				// If Connect throws, errori is set so the retry question appears, and a half-open
				// connection is closed before returning.
				FTP.Connect();
				RunOnUiThread(() => { tvTrasmissioni.Text = "Connessione stabilita.\r\n" + tvTrasmissioni.Text; });
			}
			catch (System.Exception ex)
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante la connessione al server host " + Host + ":" + ex.Message + "\r\n" + tvTrasmissioni.Text; });
				errori = true;
				InElaborazione = false;
				if (FTP.IsConnect())
				{ FTP.Close(); }
				return;
			}

			// From here the outcome of the pass is whatever TrasmissioneRicezioneDati returns.
			errori = TrasmissioneRicezioneDati();
			RunOnUiThread(() => { tvTrasmissioni.Text = "F I N E  D O W N L O A D\r\n" + tvTrasmissioni.Text; });

			//CHIUSURA FTP
			if (FTP.IsConnect())
			{
				FTP.Close();
			}

			// The local print list and stampe.xml are rewritten only after a fully successful
			// transfer, so a failed download leaves the previous list in place; as in
			// VerificaAggiornaStampeFile, a server list that was not received (empty) does not
			// overwrite the stored one.
			if (!errori && Core.PublicData.List_StampeServer.Count > 0)
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Aggiornamento file stampe.xml...\r\n" + tvTrasmissioni.Text; });
				try
				{
					// Builds a new list holding the same items, so List_Stampe and
					// List_StampeServer stay separate list objects.
					Core.PublicData.List_Stampe = Core.PublicData.List_StampeServer.Select(item => item).ToList();

					string fileXMLConfigurazioni = Core.PublicData.FilePathXML + GetString(Resource.String.stampe_xml);
					// ListToXML returns error text instead of throwing for its own failures.
					// Non-blank text is shown to the user, but the in-memory list has already been
					// replaced.
					string err = global::MeldaVia.Func_Serializer.ListToXML<STDT_Stampe>(ref Core.PublicData.List_Stampe, fileXMLConfigurazioni);
					if (err.Trim().Length > 0) { RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante l'aggiornamento del file stampe.xml:" + err + "\r\n" + tvTrasmissioni.Text; }); }
				}
				catch (System.Exception ex)
				{ RunOnUiThread(() => { tvTrasmissioni.Text = ex.Message + "\r\n" + tvTrasmissioni.Text; }); }
				// This closing line is shown whether or not the save step reported an error.
				RunOnUiThread(() => { tvTrasmissioni.Text = "Fine aggiornamento file stampe.xml...\r\n" + tvTrasmissioni.Text; });
			}

			// Cleared last, so when the waiter leaves its loop errori_download already holds this
			// pass's result.
			InElaborazione = false;
		}

		/// <summary>
		/// Returns true at the first failing step and false once everything has been received and
		/// unpacked. The order is fixed: resolve local folders, enter the remote folder, download
		/// both zips into the prints folder, extract each into its own folder, then delete the
		/// zips.
		/// </summary>
		private Boolean TrasmissioneRicezioneDati()
		{
			Boolean errori = false;
			TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.ac_downloadstampa_textView_trasmissioni);

			dataStartTrasmissione = DateTime.Now;
			RunOnUiThread(() => { tvTrasmissioni.Text = "-- RICEZIONE DATI --\r\n" + tvTrasmissioni.Text; });

			//PREPARAZIONE FILE DA RICEVERE
			string file_remoto = "";
			string filesPathStampe = "";
			string filesPathModuli = "";
			string filesPathReport = "";
			
			try
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Preparazione dei dati da ricevere in corso...\r\n" + tvTrasmissioni.Text; });

				filesPathStampe = Core.PublicData.getPathStampe();
				filesPathModuli = Core.PublicData.getPathStampeModuli(filesPathStampe);
				filesPathReport = Core.PublicData.getPathStampeReport(filesPathStampe);
				RunOnUiThread(() => { tvTrasmissioni.Text = "Fine preparazione dei dati da ricevere.\r\n" + tvTrasmissioni.Text; });
			}
			catch (System.Exception ex)
			{
				string Messaggio="Errore durante la preparazione dei dati da ricevere:\r\n" + ex.Message;
				RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; });
				return true;
			}


			//DOWNLOAD MODULI DA FTP		
			try{
				// An absolute remote path is used, so the relative zip names that follow resolve
				// the same way whatever folder the connection was in.
				file_remoto = "/STAMPE/COMUNI/";
				FTP.ChangeDirectory(file_remoto);
			} catch (System.Exception ex) {
				string Messaggio="Errore durante la connessione alla directory  /COMUNI/ :\r\n" + ex.Message;
				RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; });
				return true;
			}
			try{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Ricezione file MODULI.ZIP\r\n" + tvTrasmissioni.Text; });
				file_remoto = "MODULI.ZIP";
				// The local name is built by plain concatenation, so the path from getPathStampe
				// acts as a folder only if it ends with a separator.
				FTP.Download(file_remoto, filesPathStampe + file_remoto);
			} catch (System.Exception ex) {
				errori = true;
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante la ricezione del file MODULI.ZIP: " + ex.Message + "\r\n" + tvTrasmissioni.Text; });
				return true;
			}
			//DOWNLOAD REPORT DA FTP
			try{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Ricezione file REPORT.ZIP\r\n" + tvTrasmissioni.Text; });
				file_remoto = "REPORT.ZIP";
				FTP.Download(file_remoto, filesPathStampe + file_remoto);
			} catch (System.Exception ex) {
				errori = true;
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante la ricezione del file REPORT.ZIP: " + ex.Message + "\r\n" + tvTrasmissioni.Text; });
				return true;
			}

			//ESTRARRE ZIP DEI MODULI E DEI REPORT
			try{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Unzip file MODULI.ZIP\r\n" + tvTrasmissioni.Text; });
				// Extraction starts only after both downloads succeed. A failed REPORT.ZIP
				// download returns before MODULI.ZIP is extracted.
				Core.Compress.DecompressFile (filesPathStampe + "MODULI.ZIP", filesPathModuli);
			}
			catch (System.Exception ex) {
				errori = true;
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante Unzip del file MODULI.ZIP: " + ex.Message + "\r\n" + tvTrasmissioni.Text; });
				return true;
			}
			try{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Unzip file REPORT.ZIP\r\n" + tvTrasmissioni.Text; });
				Core.Compress.DecompressFile (filesPathStampe + "REPORT.ZIP", filesPathReport);
			}
			catch (System.Exception ex) {
				errori = true;
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante Unzip del file REPORT.ZIP: " + ex.Message + "\r\n" + tvTrasmissioni.Text; });
				return true;
			}
			//ELIMINARE FILE ZIP DEI MODULI E DEI REPORT
			try
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Elimina file MODULI.ZIP e REPORT.ZIP\r\n" + tvTrasmissioni.Text; });
				// File.Delete does not throw for a file that is absent. A failure here is only
				// logged and leaves errori false, because the prints are already extracted.
				File.Delete(filesPathStampe + "MODULI.ZIP");
				File.Delete(filesPathStampe + "REPORT.ZIP");
			}
			catch(System.Exception ex) {
				RunOnUiThread(() => { tvTrasmissioni.Text = "Errore durante eliminazione del file MODULI.ZIP e REPORT.ZIP ma le stampe sono state correttamente installate: " + ex.Message + "\r\n" + tvTrasmissioni.Text; });
			}
			
			RunOnUiThread(() => { 
				// Computed inside the UI callback, so the time includes the wait for the UI
				// thread. The "c" format prints like 00:01:05.1234567.
				TimeSpan durata = DateTime.Now - dataStartTrasmissione;
					tvTrasmissioni.Text = "Ricezione dati avvenuto in " + durata.ToString("c") + "\r\n" + tvTrasmissioni.Text;
			});
			
			return errori;
		}
		
		/// <summary>
		/// Builds per-file download lists from List_StampeServer and fetches each file separately
		/// from the MODULI and REPORT subfolders. A failed file sets errori and the loop moves on,
		/// while a failed preparation or folder change returns true at once.
		/// </summary>
		private Boolean TrasmissioneRicezioneDati_old()
		{
			Boolean errori = false;
			List<STRUCT_DOWNLOAD> List_FilesModuliDownload = new List<STRUCT_DOWNLOAD>();
			List<STRUCT_DOWNLOAD> List_FilesReportDownload = new List<STRUCT_DOWNLOAD>();
			TextView tvTrasmissioni = FindViewById<TextView>(Resource.Id.ac_downloadstampa_textView_trasmissioni);

			dataStartTrasmissione = DateTime.Now;
			RunOnUiThread(() => { tvTrasmissioni.Text = "-- RICEZIONE DATI --\r\n" + tvTrasmissioni.Text; });

			//PREPARAZIONE FILE DA RICEVERE
			string file_remoto = "";
			string filesPathModuli = "";
			string filesPathReport = "";

			try
			{
				RunOnUiThread(() => { tvTrasmissioni.Text = "Preparazione dei dati da ricevere in corso...\r\n" + tvTrasmissioni.Text; });

				if (InizializzaStampe)
				{
					for (int i = 0; i < Core.PublicData.List_StampeServer.Count; i++)
					{
						STDT_Stampe item_server = Core.PublicData.List_StampeServer[i];

						if (item_server.TIPO == "M")
						{
							// TIPO "M" sends files to the modules list and "R" to the reports
							// list. Each P or T in EST adds one file, so CODICE "F01" with EST
							// "PT" and TIPO "M" queues F01Master.pdf and F01Master.TXT.
							if (item_server.EST.Contains("P"))
							{ List_FilesModuliDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.pdf", parametri = item_server.PARAMETRI }); }
							if (item_server.EST.Contains("T"))
							{ List_FilesModuliDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.TXT", parametri = item_server.PARAMETRI }); }
						}
						if (item_server.TIPO == "R")
						{
							if (item_server.EST.Contains("P"))
							{ List_FilesReportDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.pdf", parametri = item_server.PARAMETRI }); }
							if (item_server.EST.Contains("T"))
							{ List_FilesReportDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.TXT", parametri = item_server.PARAMETRI }); }
						}
					}	
				}
				else
				{
					for (int i = 0; i < Core.PublicData.List_StampeServer.Count; i++)
					{
						bool da_ricevere_aggiornamento = false;
						STDT_Stampe item_server = Core.PublicData.List_StampeServer[i];
						// A local entry matches a server entry only when both CODICE and PARAMETRI
						// are equal.
						STDT_Stampe item_locale = Core.PublicData.List_Stampe.FirstOrDefault(fi => fi.CODICE == item_server.CODICE && fi.PARAMETRI == item_server.PARAMETRI);

						if (item_locale == null)
						{ da_ricevere_aggiornamento = true; }
						else
						{
							// A matched local entry with a null CODICE is treated as missing and
							// downloaded again.
							if (item_locale.CODICE == null)
							{ da_ricevere_aggiornamento = true; }
							else
							{
								// Any version difference triggers a download, including a lower
								// server version.
								if (item_server.VERSIONE != item_locale.VERSIONE)
								{ da_ricevere_aggiornamento = true; }
							}
						}

						if (da_ricevere_aggiornamento == true)
						{
							if (item_server.TIPO == "M")
							{
								if (item_server.EST.Contains("P"))
								{ List_FilesModuliDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.pdf", parametri = item_server.PARAMETRI }); }
								if (item_server.EST.Contains("T"))
								{ List_FilesModuliDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.TXT", parametri = item_server.PARAMETRI }); }
							}
							if (item_server.TIPO == "R")
							{
								if (item_server.EST.Contains("P"))
								{ List_FilesReportDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.pdf", parametri = item_server.PARAMETRI }); }
								if (item_server.EST.Contains("T"))
								{ List_FilesReportDownload.Add(new STRUCT_DOWNLOAD { nome_modulo = item_server.CODICE + "Master.TXT", parametri = item_server.PARAMETRI }); }
							}
						}
					}
				}

				string filesPathStampe = Core.PublicData.getPathStampe();
				filesPathModuli = Core.PublicData.getPathStampeModuli(filesPathStampe);
				filesPathReport = Core.PublicData.getPathStampeReport(filesPathStampe);
				RunOnUiThread(() => { tvTrasmissioni.Text = "Fine preparazione dei dati da ricevere.\r\n" + tvTrasmissioni.Text; });
			}
			catch (System.Exception ex)
			{
				string Messaggio = "Errore durante la preparazione dei dati da ricevere:\r\n" + ex.Message;
				RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; });
				return true;
			}

			//DOWNLOAD MODULI DA FTP		
			try
			{
				file_remoto = "/STAMPE/COMUNI/MODULI/";
				FTP.ChangeDirectory(file_remoto);
			}
			catch (System.Exception ex)
			{
				string Messaggio = "Errore durante la connessione alla directory  /COMUNI/MODULI/ :\r\n" + ex.Message;
				RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; });
				return true;
			}
			// The loop variable is copied into nome_modulo before the lambda, so the UI callback
			// shows the file of this iteration even if it runs later.
			for (int i = 0; i < List_FilesModuliDownload.Count; i++)
			{
				try
				{
					string nome_modulo = List_FilesModuliDownload[i].nome_modulo;
					RunOnUiThread(() => { tvTrasmissioni.Text = "Ricezione file " + nome_modulo + "\r\n" + tvTrasmissioni.Text; });
					file_remoto = List_FilesModuliDownload[i].nome_modulo;
					string file_locale = filesPathModuli + file_remoto;
					FTP.Download(file_remoto, file_locale);
				}
				catch (System.Exception ex)
				{
					errori = true;
					RunOnUiThread(() => { tvTrasmissioni.Text = ex.Message + "\r\n" + tvTrasmissioni.Text; });
				}
			}
			//DOWNLOAD REPORT DA FTP
			try
			{
				file_remoto = "/STAMPE/COMUNI/REPORT/";
				FTP.ChangeDirectory(file_remoto);
			}
			catch (System.Exception ex)
			{
				string Messaggio = "Errore durante la connessione alla directory  /COMUNI/REPORT/ :\r\n" + ex.Message;
				RunOnUiThread(() => { tvTrasmissioni.Text = Messaggio + tvTrasmissioni.Text; });
				return true;
			}
			for (int i = 0; i < List_FilesReportDownload.Count; i++)
			{
				try
				{
					string nome_modulo = List_FilesReportDownload[i].nome_modulo;
					RunOnUiThread(() => { tvTrasmissioni.Text = "Ricezione file " + nome_modulo + "\r\n" + tvTrasmissioni.Text; });
					file_remoto = List_FilesReportDownload[i].nome_modulo;
					string file_locale = filesPathReport + file_remoto;
					FTP.Download(file_remoto, file_locale);
				}
				catch (System.Exception ex)
				{
					errori = true;
					RunOnUiThread(() => { tvTrasmissioni.Text = ex.Message + "\r\n" + tvTrasmissioni.Text; });
				}
			}

			RunOnUiThread(() => {
				TimeSpan durata = DateTime.Now - dataStartTrasmissione;
				tvTrasmissioni.Text = "Ricezione dati avvenuto in " + durata.ToString("c") + "\r\n" + tvTrasmissioni.Text;
			});

			return errori;
		}
		
		/// <summary>
		/// One file to fetch: the remote and local file name plus the PARAMETRI of the server entry
		/// it came from.
		/// </summary>
		public class STRUCT_DOWNLOAD
		{
			public string nome_modulo { get; set; }
			public string parametri { get; set; }
			
		}

		List<STDO_Lista4Elenco> ListRicevi = new List<STDO_Lista4Elenco>();

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.ac_downloadbackup_action, menu);
			return true;
		}
		public override bool OnPrepareOptionsMenu(IMenu menu)
		{
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The action bar home button, shown via HomeAsUp, closes the screen only when no
			// download is running.
			Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					if (InElaborazione==false) {
						Finish();
					}
					break;
				default:
					break;
			}
			// Returning true for every item, including unhandled ones, keeps the event from
			// reaching the base handler.
			return true;
		}

		#region RipristinoStato
		/// <summary>
		/// Stores the current theme id and label index in the bundle that OnCreate later passes to
		/// Core.PublicData.SetTheme when the activity is recreated.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutInt("theme", Core.PublicData.mThemeId);
			outState.PutInt("labelTheme", Core.PublicData.mLabelIndex);
		}
		#endregion
	}
}
