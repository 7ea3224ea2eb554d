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
    public class ac_PasswordContent : FormHostActivity<fgformPassword>
    {
        protected override int LayoutId => Resource.Layout.PasswordContent;
        protected override int FormId => Resource.Id.fgformPassword;
        protected override string ExtraName => "utente";

        protected override void Carica(fgformPassword form, string valore)
        {
            form.CaricaPassword(valore);
        }

        protected override bool Salva(fgformPassword form)
        {
            return form.SalvaPassword();
        }
    }
}
