using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The functions disabled for each role: the list of roles and, on a large screen, the functions of the selected role beside it (fgFunzioniDisabilitate); on a small screen a tap opens ac_FunzioniDisabilitateContent.
    /// </summary>
    [Activity(Label = "Funzioni disabilitate", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_FunzioniDisabilitate : ListHostActivity<fgFunzioniDisabilitate>
    {
        public static bool mDualFragments = false;
        public static IMenu MyMenu = null;

        protected override int LayoutId => Resource.Layout.FunzioniDisabilitate;
        protected override int FormId => Resource.Id.fm_FunzioniDisabilitate;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(FormId) != null;

            fgRuoliListaRuoli lista = (fgRuoliListaRuoli)FragmentManager.FindFragmentById(Resource.Id.fm_ListaRuoli);
            if (lista != null)
            {
                lista.formGestione = fgRuoliListaRuoli.FormGestione.FUNZIONI;
                lista.mDualFragments = mDualFragments;
                lista.CaricaListaRuoli(this);
                if (mDualFragments)
                    lista.SelectPosition(0);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            MyMenu = menu;
            return true;
        }

        protected override bool Salva(fgFunzioniDisabilitate form)
        {
            return form.SalvaFunzioniRuolo();
        }
    }
}
