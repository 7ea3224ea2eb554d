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
    public class ac_ConfigurazioniContent : FragmentHostActivity
    {
        protected override int LayoutId => Resource.Layout.ConfigurazioniContent;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            fgConfigurazioni form = (fgConfigurazioni)FragmentManager.FindFragmentById(Resource.Id.fm_Configurazioni);
            if (form != null)
                form.CaricaConfigurazioniGruppi(Intent.GetStringExtra("ruolo") ?? "");
        }
    }
}
