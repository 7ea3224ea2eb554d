using System;
using Android.App;
using Android.Content;
using Android.OS;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The settings of each role: the list of roles (fgRuoliListaRuoli in FormGestione.CONFIGURAZIONI); a tap opens
    /// ac_ConfigurazioniContent with the role's settings. Closing the screen reloads the settings of the user logged in,
    /// which the role settings opened here replaced.
    /// </summary>
    [Activity(Label = "Configurazioni", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Configurazioni : FragmentHostActivity
    {
        protected override int LayoutId => Resource.Layout.Configurazioni;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            fgRuoliListaRuoli lista = (fgRuoliListaRuoli)FragmentManager.FindFragmentById(Resource.Id.fm_ListaRuoli);
            lista.formGestione = fgRuoliListaRuoli.FormGestione.CONFIGURAZIONI;
            lista.CaricaListaRuoli(this);
        }

        public override void Finish()
        {
            PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIG_UTENTI, PublicData.utente.CodiceRuolo, this);
            base.Finish();
        }
    }
}
