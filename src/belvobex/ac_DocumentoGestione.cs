using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using belvobex.Core;
using SOLLETIX;

namespace belvobex
{
    /// <summary>
    /// The saved documents of the company, the ones still to send and the sent ones, newest
    /// first. With "CHIAMANTE" SELEZIONA a tap returns Ok with the full path of the document file
    /// in "DocumentoPath", from which the caller copies the lines; Back and Up return Canceled
    /// with an empty Intent, since the callers read the data whatever the result.
    /// </summary>
    [Activity(Label = "Documenti", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_DocumentoGestione : Activity
    {
        List<string> files = new List<string>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.DocumentoGestione);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            SetResult(Result.Canceled, new Intent());

            string cartella = PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/";
            foreach (string dir in new[] { cartella, cartella + "INVIATI/" })
            {
                if (Directory.Exists(dir))
                    files.AddRange(Directory.GetFiles(dir, "*.XML"));
            }
            files = files.OrderByDescending(f => File.GetLastWriteTime(f)).ToList();

            ListView lista = FindViewById<ListView>(Resource.Id.lista_documenti);
            lista.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleDropDownItem1Line, files.Select(f => Path.GetFileNameWithoutExtension(f)).ToList());
            lista.ItemClick += (s, e) =>
            {
                if (Intent.GetStringExtra("CHIAMANTE") != "SELEZIONA")
                    return;
                Intent data = new Intent();
                data.PutExtra("DocumentoPath", files[e.Position]);
                SetResult(Result.Ok, data);
                Finish();
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
