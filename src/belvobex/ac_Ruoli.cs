using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The roles of the users: the list of roles and, on a large screen, the role form beside it (fgRuoliformRuolo); on a small screen a tap opens ac_Ruolo. New, save and delete act on the form.
    /// </summary>
    [Activity(Label = "Ruoli", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Ruoli : ListHostActivity<fgRuoliformRuolo>
    {
        public static bool mDualFragments = false;
        public static IMenu MyMenu = null;

        protected override int LayoutId => Resource.Layout.Ruoli;
        protected override int FormId => Resource.Id.fm_RuoliRecord;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(FormId) != null;

            fgRuoliListaRuoli lista = (fgRuoliListaRuoli)FragmentManager.FindFragmentById(Resource.Id.fm_ListaRuoli);
            if (lista != null)
            {
                lista.formGestione = fgRuoliListaRuoli.FormGestione.RUOLI;
                lista.mDualFragments = mDualFragments;
                lista.CaricaListaRuoli(this);
                if (mDualFragments)
                    lista.SelectPosition(0);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Item 2 (Cancella) is shown or hidden by the role form as it changes mode.
            menu.Add(0, 0, 0, "Nuovo");
            menu.Add(0, 1, 1, "Salva");
            menu.Add(0, 2, 2, "Cancella");
            MyMenu = menu;
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Salva (item 1) and Up are handled by ListHostActivity.
            fgRuoliformRuolo form = (fgRuoliformRuolo)FragmentManager.FindFragmentById(FormId);
            fgRuoliListaRuoli lista = (fgRuoliListaRuoli)FragmentManager.FindFragmentById(Resource.Id.fm_ListaRuoli);
            switch (item.ItemId)
            {
                case 0:
                    if (form != null)
                        form.NuovoRuolo();
                    else if (lista != null)
                        lista.SelectPosition(-1);
                    break;
                case 2:
                    if (form != null)
                        form.EliminaRuolo();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override bool Salva(fgRuoliformRuolo form)
        {
            return form.SalvaRuolo();
        }
    }
}
