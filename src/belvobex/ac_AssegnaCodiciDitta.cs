using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The company codes: the list of companies and, on a large screen, the code form beside it (fgformAssegnaCodiciDitta); on a small screen a tap opens ac_AssegnaCodiciDittaContent.
    /// </summary>
    [Activity(Label = "Codici ditta", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_AssegnaCodiciDitta : ListHostActivity<fgformAssegnaCodiciDitta>
    {
        public static bool mDualFragments = false;
        public static IMenu MyMenu = null;

        protected override int LayoutId => Resource.Layout.AssegnaCodiciDitta;
        protected override int FormId => Resource.Id.frag_form_assegnacodiciditta;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(FormId) != null;

            fgAssegnaCodiciDittaListaDitte lista = (fgAssegnaCodiciDittaListaDitte)FragmentManager.FindFragmentById(Resource.Id.frag_assegnacodiciditta_lista_ditte);
            if (lista != null)
            {

                lista.mDualFragments = mDualFragments;
                lista.CaricaListaDitte(this);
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

        protected override bool Salva(fgformAssegnaCodiciDitta form)
        {
            return form.SalvaCodiceDitta();
        }
    }
}
