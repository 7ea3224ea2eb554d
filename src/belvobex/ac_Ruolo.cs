using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the role form: fgRuoliListaRuoli opens it with the role in "ruolo" (empty for a new role). Saving returns Ok, so the list reloads.
    /// </summary>
    [Activity(Label = "Ruolo", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Ruolo : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.RuoliContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string valore = Intent.GetStringExtra("ruolo") ?? "";
            fgRuoliformRuolo form = (fgRuoliformRuolo)FragmentManager.FindFragmentById(Resource.Id.fm_RuoliRecord);
            if (form != null)
                if (valore.Length == 0) form.NuovoRuolo(); else form.CaricaRuolo(valore);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgRuoliformRuolo form = (fgRuoliformRuolo)FragmentManager.FindFragmentById(Resource.Id.fm_RuoliRecord);
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:
                    if (form != null && form.SalvaRuolo())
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
