using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Single-pane host of the counter form: fgContatoriListaContatori (in ac_Contatori) opens it with the document code in "contatore". Saving returns Ok, so the list reloads.
    /// </summary>
    [Activity(Label = "Contatori", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Contatore : FormHostActivity<fgContatoriformContatori>
    {
        protected override int LayoutId => Resource.Layout.ContatoriContent;
        protected override int FormId => Resource.Id.frag_contatori_form_contatori;
        protected override string ExtraName => "contatore";

        protected override void Carica(fgContatoriformContatori form, string valore)
        {
            form.CaricaContatori(valore);
        }

        protected override bool Salva(fgContatoriformContatori form)
        {
            return form.SalvaContatore();
        }
    }
}
