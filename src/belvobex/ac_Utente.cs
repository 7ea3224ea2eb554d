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
    public class ac_Utente : FormHostActivity<fgUtentiformUtente>
    {
        protected override int LayoutId => Resource.Layout.UtentiContent;
        protected override int FormId => Resource.Id.fgUtentiformUtente;
        protected override string ExtraName => "utente";

        protected override void Carica(fgUtentiformUtente form, string valore)
        {
            if (valore.Length == 0) form.NuovoUtente(); else form.CaricaUtente(valore);
        }

        protected override bool Salva(fgUtentiformUtente form)
        {
            return form.SalvaUtente();
        }
    }
}
