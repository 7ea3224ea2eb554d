using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the user form: fgUtentiListaUtenti opens it with the login in "utente" (empty for a new user). Saving returns Ok, so the list reloads.
    /// </summary>
    [Activity(Label = "@string/ac_utenti_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Utente : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.UtentiContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string valore = Intent.GetStringExtra("utente") ?? "";
            fgUtentiformUtente form = (fgUtentiformUtente)FragmentManager.FindFragmentById(Resource.Id.fgUtentiformUtente);
            if (form != null)
                if (valore.Length == 0) form.NuovoUtente(); else form.CaricaUtente(valore);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgUtentiformUtente form = (fgUtentiformUtente)FragmentManager.FindFragmentById(Resource.Id.fgUtentiformUtente);
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:
                    if (form != null && form.SalvaUtente())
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
