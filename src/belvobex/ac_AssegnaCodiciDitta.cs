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
    public class ac_AssegnaCodiciDitta : Activity
    {
        public static bool mDualFragments = false;
        public static IMenu MyMenu = null;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.AssegnaCodiciDitta);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(Resource.Id.frag_form_assegnacodiciditta) != null;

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
            menu.Add(0, 1, 0, "Salva");
            MyMenu = menu;
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgformAssegnaCodiciDitta form = (fgformAssegnaCodiciDitta)FragmentManager.FindFragmentById(Resource.Id.frag_form_assegnacodiciditta);
            if (item.ItemId == 1 && form != null)
                form.SalvaCodiceDitta();
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
