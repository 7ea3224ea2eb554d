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
    public class ac_FunzioniDisabilitate : Activity
    {
        public static bool mDualFragments = false;
        public static IMenu MyMenu = null;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.FunzioniDisabilitate);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(Resource.Id.fm_FunzioniDisabilitate) != null;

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
            menu.Add(0, 1, 0, "Salva");
            MyMenu = menu;
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgFunzioniDisabilitate form = (fgFunzioniDisabilitate)FragmentManager.FindFragmentById(Resource.Id.fm_FunzioniDisabilitate);
            if (item.ItemId == 1 && form != null)
                form.SalvaFunzioniRuolo();
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
