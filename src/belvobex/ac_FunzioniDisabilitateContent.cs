using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the disabled functions of the role in "ruolo", opened by fgRuoliListaRuoli.
    /// </summary>
    [Activity(Label = "Funzioni disabilitate", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_FunzioniDisabilitateContent : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.FunzioniDisabilitateContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string valore = Intent.GetStringExtra("ruolo") ?? "";
            fgFunzioniDisabilitate form = (fgFunzioniDisabilitate)FragmentManager.FindFragmentById(Resource.Id.fm_FunzioniDisabilitate);
            if (form != null)
                form.CaricaFunzioniRuolo(valore);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgFunzioniDisabilitate form = (fgFunzioniDisabilitate)FragmentManager.FindFragmentById(Resource.Id.fm_FunzioniDisabilitate);
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:
                    if (form != null && form.SalvaFunzioniRuolo())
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
