/*
 * A launcher splash activity records display orientation in ApplicationStatic, loads PublicData
 * from a file chosen by a device ID, and may swap the splash drawable. It then checks runtime
 * permissions before starting Run on a background task. The permission path is OnCreate, then
 * RichiediPermessi, then OnRequestPermissionsResult, which re-prompts, starts Run or finishes.
 * permission_list is shared between the request and its callback. Run opens ac_Login with any
 * collected warning text when PublicData.Ditte has entries, and ac_Inizializza otherwise.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Android.Locations;
using belvobex.Core;

using SOLLETIX;

namespace belvobex
{
    /// <summary>
    /// NoHistory removes this activity from the back stack once the next activity starts.
    /// Orientation and keyboard changes are listed as handled, so a rotation does not recreate the
    /// activity and rerun OnCreate.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/Theme.NoTitle", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class Main : Activity
    {
        protected bool _active = true;
        protected int _splashTime = 5000;

        /// <summary>
        /// These are written only by HandleLocationChanged, on the UI thread, and stay empty until
        /// the first location arrives.
        /// </summary>
        public static string Latitudine = "";
        public static string Longitudine = "";

        /// <summary>
        /// This is set in OnCreate and read later by Run. If GetApplicationInfo throws, it stays
        /// null.
        /// </summary>
        private Android.Content.PM.ApplicationInfo info;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.splash);
            ImageView splash_image = FindViewById<ImageView>(Resource.Id.splash_image);
            // Every exception in this block is swallowed, so the default splash image stays and
            // the permission check still runs.
            try
            {
                ApplicationStatic.Orientazione = Resources.Configuration.Orientation;
                ApplicationStatic.OrientazioneRotazione = GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay.Rotation;

                info = PackageManager.GetApplicationInfo(PackageName, 0);
                TelephonyManager mTelephonyMgr = (TelephonyManager)GetSystemService(Context.TelephonyService);
                // The device ID from the telephony manager is used to pick which file
                // PublicData.LicenzaDaFile loads.
                string LicenzaTelephonyId = PublicData.getUniqueID(this, mTelephonyMgr);
                PublicData.LicenzaDaFile(PublicData.getFileLicenza(info, LicenzaTelephonyId));

                // The drawable is looked up only when the name is not blank and the image view
                // exists.
                if (PublicData.LicenzaSplash_screen != null && PublicData.LicenzaSplash_screen.Trim().Length > 0 && splash_image != null)
                {
                    int resource_id = Resources.GetIdentifier(PublicData.LicenzaSplash_screen.Trim(), "drawable", PackageName);
                    splash_image.SetImageResource(resource_id);
                }
            }
            catch (Exception)
            {
            }

            // When a permission is missing, Run is not started here but from
            // OnRequestPermissionsResult after the user answers.
            if (RequestCheckPermission())
            {
                RichiediPermessi();
                return;
            }
            else
            {
                // Run executes off the UI thread, which is why its error dialog is posted through
                // RunOnUiThread.
                Task.Factory.StartNew(() => { Run(); });
            }
        }

        public void Run()
        {
            try
            {
                PublicData.SetPathXMLBase(info);

                if (PublicData.Ditte.Count > 0)
                {
                    // Each catch replaces avvisi, so if both calls fail only the second message
                    // survives. The CaricaListe result is then appended.
                    string avvisi = "";

                    try
                    {
                        PublicData.UpdateConfig(this);
                    }
                    catch (Exception ex)
                    {
                        avvisi = ex.Message;
                    }

                    try
                    {
                        PublicData.TrasferimentoFunzioniDisabilitateInConfigurazioni(this);
                    }
                    catch (Exception ex)
                    {
                        avvisi = ex.Message;
                    }

                    avvisi += PublicData.CaricaListe(PublicData.TipoCaricamento.UTENTI, "", this);

                    Intent mainIntent = new Intent(this, typeof(ac_Login));
                    mainIntent.PutExtra("messaggio", avvisi);
                    StartActivity(mainIntent);
                }
                else
                {
                    Intent mainIntent = new Intent(this, typeof(ac_Inizializza));
                    StartActivity(mainIntent);
                }
            }
            catch (Exception ex1)
            {
                // The dialog cannot be dismissed without pressing OK, and OK closes the activity.
                RunOnUiThread(() =>
                {

                    Android.App.AlertDialog.Builder d = new Android.App.AlertDialog.Builder(this);
                    d.SetTitle("Errore");
                    d.SetCancelable(false);
                    d.SetMessage(ex1.Message);
                    d.SetIcon(Resource.Drawable.alert);
                    d.SetPositiveButton("OK", (sender1, args) =>
                    {
                        Finish();
                    });
                    d.Show();
                });

            }
        }

        /// <summary>
        /// RichiediPermessi rebuilds this list on every call. OnRequestPermissionsResult compares
        /// its Count with the number of results.
        /// </summary>
        List<string> permission_list = new List<string>();

        /// <summary>
        /// Below API 23 permissions are granted at install time, so this returns false. Otherwise
        /// it returns true as soon as any of the three permissions is missing.
        /// </summary>
        private bool RequestCheckPermission()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                return false;
            }
            if (CheckSelfPermission(Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
            {
                return true;
            }
            if (CheckSelfPermission(Manifest.Permission.ReadPhoneState) != Android.Content.PM.Permission.Granted)
            {
                return true;
            }
            if (CheckSelfPermission(Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                return true;
            }
            return false;
        }

        private void RichiediPermessi()
        {
            permission_list = new List<string>();

            if (CheckSelfPermission(Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)// se non abbiamo i permessi  
            {
                permission_list.Add(Android.Manifest.Permission.AccessFineLocation);
            }
            if (CheckSelfPermission(Manifest.Permission.ReadPhoneState) != Android.Content.PM.Permission.Granted)// se non abbiamo i permessi  
            {
                permission_list.Add(Android.Manifest.Permission.ReadPhoneState);
            }
            if (CheckSelfPermission(Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)// se non abbiamo i permessi  
            {
                permission_list.Add(Android.Manifest.Permission.WriteExternalStorage);
            }
            if (permission_list.Count > 0)
            {
                // The request code equals the number of missing permissions. For example, it is 2
                // when phone state and storage are missing, and the callback uses it as its loop
                // bound.
                RequestPermissions(permission_list.ToArray(), permission_list.ToArray().Length);
            }
        }

        /// <summary>
        /// When the result count matches permission_list, the first requestCode results are
        /// scanned, and the first denial shows a dialog whose OK requests again. Otherwise the
        /// permissions are checked again, and Run starts only if all three are now granted. If any
        /// is still missing, for example after an interrupted request that returns no results, the
        /// activity finishes.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (grantResults.Length == permission_list.Count)
            {
                for (int i = 0; i < requestCode; i++)
                {
                    if (grantResults[i] != Android.Content.PM.Permission.Granted)
                    {
                        Android.App.AlertDialog.Builder d = new Android.App.AlertDialog.Builder(this);
                        d.SetTitle("Avviso!!!");
                        d.SetMessage("Per utilizzare l'app devi dare il permesso alle autorizzazioni richieste!!!");
                        d.SetIcon(Resource.Drawable.alert);
                        d.SetPositiveButton("OK", (sender1, args) =>
                        {
                            RichiediPermessi();
                        });
                        d.Show();
                        return;
                    }
                }
            }
            if (!RequestCheckPermission())
            {
                Task.Factory.StartNew(() => { Run(); });
            }
            else
            {
                this.Finish();
            }
        }

        /// <summary>
        /// The coordinates are converted with ToString under the current culture before being
        /// stored in the static fields.
        /// </summary>
        public void HandleLocationChanged(object sender, LocationChangedEventArgs e)
        {
            Android.Locations.Location location = e.Location;
            RunOnUiThread(() =>
            {
                Latitudine = location.Latitude.ToString();
                Longitudine = location.Longitude.ToString();
            });
        }

        public void HandleProviderDisabled(object sender, ProviderDisabledEventArgs e)
        {

        }
        public void HandleProviderEnabled(object sender, ProviderEnabledEventArgs e)
        {

        }

        public void HandleStatusChanged(object sender, StatusChangedEventArgs e)
        {

        }

    }
}
