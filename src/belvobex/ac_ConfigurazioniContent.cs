using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the settings of the role in "ruolo", opened by fgRuoliListaRuoli. The
    /// fragment saves with its own button, so the screen only closes.
    /// </summary>
    [Activity(Label = "Configurazioni", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_ConfigurazioniContent : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ConfigurazioniContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            fgConfigurazioni form = (fgConfigurazioni)FragmentManager.FindFragmentById(Resource.Id.fm_Configurazioni);
            if (form != null)
                form.CaricaConfigurazioniGruppi(Intent.GetStringExtra("ruolo") ?? "");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
