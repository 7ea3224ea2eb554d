using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the company code form: fgAssegnaCodiciDittaListaDitte opens it with the company in "ditta". Saving returns Ok, so the list reloads.
    /// </summary>
    [Activity(Label = "Codici ditta", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_AssegnaCodiciDittaContent : FormHostActivity<fgformAssegnaCodiciDitta>
    {
        protected override int LayoutId => Resource.Layout.AssegnaCodiciDittaContent;
        protected override int FormId => Resource.Id.frag_form_assegnacodiciditta;
        protected override string ExtraName => "ditta";

        protected override void Carica(fgformAssegnaCodiciDitta form, string valore)
        {
            form.CaricaDitta(valore, this);
        }

        protected override bool Salva(fgformAssegnaCodiciDitta form)
        {
            return form.SalvaCodiceDitta();
        }
    }
}
