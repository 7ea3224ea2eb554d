/*
 * Fills the text views of the licence screen from values held in PublicData. It reads no input and
 * writes nothing back.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Shows the licence read by the last check: code, expiry, device, holder and reseller. On
    /// return ac_Login runs the licence check again.
    /// </summary>
    [Activity(Label = "@string/ac_licenza_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Licenza : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The theme is applied before SetContentView so the layout uses it; this screen
            // restores no theme from a saved bundle.
            SetTheme(PublicData.mThemeId);
            SetContentView(Resource.Layout.Licenza);

            // A demo licence shows "DEMO" in place of the licence code.
            FindViewById<TextView>(Resource.Id.licenza).Text = PublicData.LicenzaDemo ? "DEMO" : PublicData.Licenza;
            // When there is no expiry the field stays blank; otherwise the date is written as
            // day/month/year.
            FindViewById<TextView>(Resource.Id.dataaggiornamento).Text = PublicData.LicenzaDataScadenza.HasValue ? PublicData.LicenzaDataScadenza.Value.ToString("dd/MM/yyyy") : "";
            FindViewById<TextView>(Resource.Id.versione).Text = PublicData.getVersioneApp();
            FindViewById<TextView>(Resource.Id.imei).Text = PublicData.LicenzaImei;
            FindViewById<TextView>(Resource.Id.intestatario).Text = PublicData.LicenzaCliente;
            FindViewById<TextView>(Resource.Id.partitaiva).Text = PublicData.LicenzaPartitaIva;
            FindViewById<TextView>(Resource.Id.rivenditore).Text = PublicData.LicenzaRivenditore;
        }
    }
}
