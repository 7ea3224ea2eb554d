/*
 * Reads a path from the launching intent, titles the screen with the bare file name and fills one
 * text view with the whole file in OnCreate; the home button closes it.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Shows a text file, such as an import or transmission log, whose full path comes in
    /// "FILENAME". A missing file shows an empty page.
    /// </summary>
    [Activity(Label = "Anteprima", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_AnteprimaFileTesto : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            // The saved bundle restores the theme only on recreation, and the theme must be set
            // before SetContentView for the layout to inflate with it.
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.AnteprimaFileTesto);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // A null extra becomes an empty string, so the length check and Path.GetFileName never
            // see null.
            string nomeFile = Intent.GetStringExtra("FILENAME") ?? "";
            Title = Path.GetFileName(nomeFile);

            string testo = "";
            if (nomeFile.Length > 0 && File.Exists(nomeFile))
                testo = File.ReadAllText(nomeFile);

            FindViewById<TextView>(Resource.Id.content_file).Text = testo;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
