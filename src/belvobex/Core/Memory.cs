/*
 * Saves chosen static application state into SharedPreferences and restores it after the process
 * has lost it. SaveData writes the values together with an AppOnStop marker. LoadData restores
 * them only when that marker is set and PublicData.FilePathXML is still null. It then reloads the
 * users and, when asked, starts CaricaArchiviDialog, whose end event
 * archivi_dialog_CaricaArchiviDialogEnd handles.
 */
using System;
using SOLLETIX;

using Android.Content;
using Android.App;
using MeldaVia;
using System.Linq;
using RENRIRIA.BL.Managers;

namespace belvobex.Core
{
    class Memory
    {

        /// <summary>
        /// Any exception is ignored, so a failed save leaves the preferences as the last successful
        /// Commit left them.
        /// </summary>
        public static void SaveData(ISharedPreferences settings, bool SaveDocumento, Context _context)
        {
            try
            {
                ISharedPreferencesEditor editor = settings.Edit();

                // The marker tells LoadData that a saved state is there to restore.
                editor.PutBoolean("AppOnStop", true);

                editor.PutInt("mThemeId", PublicData.mThemeId);
                editor.PutInt("mLabelIndex", PublicData.mLabelIndex);

                editor.PutBoolean("LICENZA_FALLITA", PublicData.LICENZA_FALLITA);
                editor.PutBoolean("LicenzaDemo", PublicData.LicenzaDemo);
                if (PublicData.LicenzaDataScadenza != null)
                {
                    // The expiry date is written only when it has a value. It is stored as
                    // culture-dependent text and read back with Convert.ToDateTime, so both ends
                    // must use the same culture.
                    editor.PutString("LicenzaDataScadenza", ((DateTime)PublicData.LicenzaDataScadenza).ToString());
                }
                editor.PutString("LicenzaImei", PublicData.LicenzaImei);
                editor.PutString("LicenzaRivenditore", PublicData.LicenzaRivenditore);
                editor.PutString("LicenzaCliente", PublicData.LicenzaCliente);
                editor.PutString("LicenzaPartitaIva", PublicData.LicenzaPartitaIva);
                editor.PutString("Licenza", PublicData.Licenza);

                editor.PutString("Orientazione", SOLLETIX.ApplicationStatic.Orientazione.ToString());
                editor.PutString("FilePathXML", PublicData.FilePathXML);

                editor.PutString("FilePathApplicationInfo", SOLLETIX.ApplicationStatic.FilePathApplicationInfo);
                editor.PutString("FilePathTempFile", PublicData.FilePathTempFile);
                editor.PutString("tipoDispositivo", PublicData.tipoDispositivo.ToString());
                editor.PutString("Ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                editor.PutString("Login", PublicData.utente.LOGIN);

                editor.PutString("DataGiroVisita", PublicData.DataGiroVisita.ToString());
                // Commit writes synchronously. It runs before the temporary document is saved.
                editor.Commit();

                if (SaveDocumento)
                {
                    DocumentoTemporaneo.SaveDocumentoTemp(_context);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns false when nothing is restored. Returns true after a restore attempt, including
        /// one that stopped on a caught exception.
        /// </summary>
        public static bool LoadData(ISharedPreferences settings, Context context, bool CaricaArchiviDitta = true, bool LoadDocumento = false)
        {
            ProgressDialog p_dialog = null;
            try
            {
                ISharedPreferencesEditor editor = settings.Edit();
                // With no marker, the marker is written as false and nothing is restored.
                if (!settings.GetBoolean("AppOnStop", false))
                {
                    editor.PutBoolean("AppOnStop", false);
                    editor.Commit();
                    return false;
                }
                // A non-null FilePathXML shows the static state is still in memory, so the saved
                // copy is not applied.
                if (PublicData.FilePathXML != null)
                {
                    editor.PutBoolean("AppOnStop", false);
                    editor.Commit();
                    return false;
                }
                // The marker is cleared before restoring, so a given save is applied at most once.
                editor.PutBoolean("AppOnStop", false);
                editor.Commit();
                // The indeterminate wait dialog keeps the screen on until it is dismissed on every
                // path below.
                p_dialog = ProgressDialog.Show(context, "", "Attendere...", true);
                p_dialog.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

                // Each read uses the current in-memory value as its default, so a missing key
                // leaves that value as it is.
                PublicData.mThemeId = settings.GetInt("mThemeId", PublicData.mThemeId);
                PublicData.mLabelIndex = settings.GetInt("mLabelIndex", PublicData.mLabelIndex);

                PublicData.LICENZA_FALLITA = settings.GetBoolean("LICENZA_FALLITA", PublicData.LICENZA_FALLITA);
                PublicData.LicenzaDemo = settings.GetBoolean("LicenzaDemo", PublicData.LicenzaDemo);
                String data_scadenza = settings.GetString("LicenzaDataScadenza", "");
                if (data_scadenza.Trim().Length > 0)
                {
                    PublicData.LicenzaDataScadenza = Convert.ToDateTime(data_scadenza);
                }
                PublicData.LicenzaImei = settings.GetString("LicenzaImei", PublicData.LicenzaImei);
                PublicData.LicenzaRivenditore = settings.GetString("LicenzaRivenditore", PublicData.LicenzaRivenditore);
                PublicData.LicenzaCliente = settings.GetString("LicenzaCliente", PublicData.LicenzaCliente);
                PublicData.LicenzaPartitaIva = settings.GetString("LicenzaPartitaIva", PublicData.LicenzaPartitaIva);
                PublicData.Licenza = settings.GetString("Licenza", PublicData.Licenza);

                // Once set, FilePathXML also blocks later LoadData calls from restoring again.
                PublicData.FilePathXML = settings.GetString("FilePathXML", PublicData.FilePathXML);

                SOLLETIX.ApplicationStatic.FilePathApplicationInfo = settings.GetString("FilePathApplicationInfo", SOLLETIX.ApplicationStatic.FilePathApplicationInfo);
                PublicData.FilePathTempFile = settings.GetString("FilePathTempFile", PublicData.FilePathTempFile);

                // Enum.Parse requires the stored text to match a member name. The orientation
                // falls back to Landscape when no value is stored.
                PublicData.tipoDispositivo = (PublicData.TipoDispositivo)Enum.Parse(typeof(PublicData.TipoDispositivo),
                                        settings.GetString("tipoDispositivo", PublicData.tipoDispositivo.ToString()));
                SOLLETIX.ApplicationStatic.Orientazione = (Android.Content.Res.Orientation)Enum.Parse(typeof(Android.Content.Res.Orientation),
                                        settings.GetString("Orientazione", Android.Content.Res.Orientation.Landscape.ToString()));
                PublicData.DataGiroVisita = Convert.ToDateTime(settings.GetString("DataGiroVisita", PublicData.DataGiroVisita.ToString()));

                // The users must be loaded before the saved login can be matched below.
                PublicData.CaricaListe(PublicData.TipoCaricamento.UTENTI, "", context, -1);
                SOLLETIX.ApplicationStatic.NomeDittaLogon = settings.GetString("Ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);


                String login = settings.GetString("Login", "");
                if (login.Trim().Length > 0)
                {
                    // FirstOrDefault leaves utente null when no user has the saved login.
                    PublicData.utente = (from fi in PublicData.List_Utenti where (fi.LOGIN == login) select fi).FirstOrDefault<STDT_Utenti>();
                    
                }

                // A new database object replaces Maganer.DB before the archive loading uses it.
                Maganer.DB = new PELLEDEX.ZEDatabase();

                // Loads the configuration for the user's role, closes the wait dialog, and then
                // shows the archive loading dialog. The rest of the restore continues in the end
                // event handler.
                if (CaricaArchiviDitta)
                {
                    PublicData.OnLoadDati = true;
                    String CodiceRuolo = PublicData.utente.CodiceRuolo;
                    PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIG_UTENTI, CodiceRuolo, context, -1);
                    p_dialog.Dismiss();

                    CaricaArchiviDialog archivi_dialog = new CaricaArchiviDialog();
                    archivi_dialog.CaricaArchiviDialogEnd += new EventHandler(archivi_dialog_CaricaArchiviDialogEnd);
                    archivi_dialog.ShowDialog(context);
                }
                else
                {
                    p_dialog.Dismiss();
                }
            }

            catch (Exception)
            {
                // On failure the wait dialog is closed, if it was opened, and the exception is not
                // passed on.
                if (p_dialog != null)
                {
                    p_dialog.Dismiss();
                }
            }
            return true;
        }

        /// <summary>
        /// Runs when CaricaArchiviDialog finishes loading. Location setup comes first, and then the
        /// temporary document check.
        /// </summary>
        internal static void archivi_dialog_CaricaArchiviDialogEnd(object sender, EventArgs e)
        {
            try
            {
                // The location provider is read from the freshly loaded configuration. Any failure
                // here is ignored.
                PublicData.location_listener = new LocationListener(MeldaVia.Configurazioni.getProviderGeolocalizzazione(ref PublicData.List_Config, ""));
                PublicData.location_listener.UpdateLocation();
            }
            catch (System.Exception)
            { }

            if(SOLLETIX.DocumentoTemporaneo.DocumentoTempExist())
            {
                Intent newActivity = new Intent(Android.App.Application.Context, typeof(ac_Menu));
                // NewTask is needed because the activity is started from the application context
                // rather than from an Activity. ClearTop brings an existing menu instance to the
                // top.
                newActivity.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                newActivity.PutExtra("RESET", "1");
                Android.App.Application.Context.StartActivity(newActivity);
            }
        }
    }
}
