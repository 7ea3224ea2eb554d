using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the company code form: fgAssegnaCodiciDittaListaDitte opens it with the company in "ditta". Saving returns Ok, so the list reloads.
    /// </summary>
    [Activity(Label = "Codici ditta", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_AssegnaCodiciDittaContent : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.AssegnaCodiciDittaContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string valore = Intent.GetStringExtra("ditta") ?? "";
            fgformAssegnaCodiciDitta form = (fgformAssegnaCodiciDitta)FragmentManager.FindFragmentById(Resource.Id.frag_form_assegnacodiciditta);
            if (form != null)
                form.CaricaDitta(valore, this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgformAssegnaCodiciDitta form = (fgformAssegnaCodiciDitta)FragmentManager.FindFragmentById(Resource.Id.frag_form_assegnacodiciditta);
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:
                    if (form != null && form.SalvaCodiceDitta())
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                    break;
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }
    }
}
