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
    public class ac_Ruolo : FormHostActivity<fgRuoliformRuolo>
    {
        protected override int LayoutId => Resource.Layout.RuoliContent;
        protected override int FormId => Resource.Id.fm_RuoliRecord;
        protected override string ExtraName => "ruolo";

        protected override void Carica(fgRuoliformRuolo form, string valore)
        {
            if (valore.Length == 0) form.NuovoRuolo(); else form.CaricaRuolo(valore);
        }

        protected override bool Salva(fgRuoliformRuolo form)
        {
            return form.SalvaRuolo();
        }
    }
}
