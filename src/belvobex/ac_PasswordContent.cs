using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the password form: fgUtentiListaUtenti opens it with the user's login
    /// in "utente". Saving returns Ok, so the list reloads.
    /// </summary>
    [Activity(Label = "@string/ac_password_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_PasswordContent : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.PasswordContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            fgformPassword form = (fgformPassword)FragmentManager.FindFragmentById(Resource.Id.fgformPassword);
            if (form != null)
                form.CaricaPassword(Intent.GetStringExtra("utente") ?? "");
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgformPassword form = (fgformPassword)FragmentManager.FindFragmentById(Resource.Id.fgformPassword);
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:
                    if (form != null && form.SalvaPassword())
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
