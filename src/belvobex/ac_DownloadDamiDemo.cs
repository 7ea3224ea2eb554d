/*
 * Downloads the demo archive on a thread-pool thread while a progress dialog blocks the screen.
 * The base URL comes from shared preferences and falls back to UrlDatiDemo. The file is written to
 * the download folder, the archive folder is created and the archives are loaded from the
 * download. For this work the logon company is switched to the demo one. Back on the UI thread, a
 * success or error alert is shown, and its buttons close the screen through Chiudi.
 */
using System;
using System.Net.Http;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using belvobex.Core;
using SOLLETIX;

namespace belvobex
{
    /// <summary>
    /// Downloads the archives of the demo company as DITTA.zip.txt into the download folder and
    /// loads them into the demo company's folder (PublicData.InizializzaArchiviFromDownload).
    /// </summary>
    [Activity(Label = "@string/ac_downloaddatidemo_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_DownloadDamiDemo : Activity
    {
        public const string UrlDatiDemo = "http://downloads.example/";

        private ProgressDialog dialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTheme(PublicData.mThemeId);

            dialog = ProgressDialog.Show(this, "", "Download dati demo in corso...", true);
            ThreadPool.QueueUserWorkItem(o => ScaricaDatiDemo());
        }

        private void ScaricaDatiDemo()
        {
            string errore = "";
            string dittaLogon = ApplicationStatic.NomeDittaLogon;
            string url = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this).GetString("UrlDatiDemo", UrlDatiDemo);
            try
            {
                // On success the logon company stays the demo one; only the catch block restores
                // the previous value.
                ApplicationStatic.NomeDittaLogon = ApplicationStatic.NomeDittaDemo;
                string nomeFile = ApplicationStatic.NomeDittaDemo + ".zip.txt";
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(60);
                    // .Result blocks this worker thread, and a failure arrives wrapped in an
                    // AggregateException, which is why the catch prefers InnerException.
                    byte[] dati = client.GetByteArrayAsync(url + nomeFile).Result;
                    System.IO.File.WriteAllBytes(PublicData.getPathDownload() + nomeFile, dati);
                }
                // The demo company's folder, as "Crea ditta demo" makes it, when it is not there yet.
                System.IO.Directory.CreateDirectory(PublicData.getPathArchivi());
                PublicData.InizializzaArchiviFromDownload();
            }
            catch (Exception ex)
            {
                errore = (ex.InnerException ?? ex).Message;
                ApplicationStatic.NomeDittaLogon = dittaLogon;
            }

            // Dismissing the dialog and showing the alert must happen on the UI thread, so the
            // outcome is handed over through the local errore.
            RunOnUiThread(() =>
            {
                dialog.Dismiss();
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                if (errore.Length > 0)
                    AlertMessage.ShowDialog("Errore durante il download dei dati demo:\r\n" + errore, transaction, AlertMessage.TipoAlert.Errore, Chiudi, Chiudi);
                else
                    AlertMessage.ShowDialog("Dati demo scaricati con successo.", transaction, AlertMessage.TipoAlert.Successo, Chiudi, Chiudi);
            });
        }

        /// <summary>
        /// The result is Ok whether the download worked or failed.
        /// </summary>
        private void Chiudi(object s, DialogClickEventArgs e)
        {
            SetResult(Result.Ok);
            Finish();
        }
    }
}
