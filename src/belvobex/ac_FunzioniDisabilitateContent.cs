/*
 * Plugs the role form into FormHostActivity. ExtraName names the intent extra that holds the role,
 * Carica loads that role's disabled functions into the form, and Salva returns what the form's
 * save reports.
 */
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
    public class ac_FunzioniDisabilitateContent : FormHostActivity<fgFunzioniDisabilitate>
    {
        protected override int LayoutId => Resource.Layout.FunzioniDisabilitateContent;
        protected override int FormId => Resource.Id.fm_FunzioniDisabilitate;
        /// <summary>
        /// This has to match the extra name the opener puts on the intent, or the form gets the
        /// wrong value.
        /// </summary>
        protected override string ExtraName => "ruolo";

        protected override void Carica(fgFunzioniDisabilitate form, string valore)
        {
            form.CaricaFunzioniRuolo(valore);
        }

        protected override bool Salva(fgFunzioniDisabilitate form)
        {
            return form.SalvaFunzioniRuolo();
        }
    }
}
