using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The document counters: the list of document codes and, on a large screen, the counter
    /// form beside it (fgContatoriformContatori); on a small screen a tap opens ac_Contatore.
    /// </summary>
    [Activity(Label = "Contatori", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Contatori : Activity
    {
        public static bool mDualFragments = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.Contatori);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(Resource.Id.frag_contatori_form_contatori) != null;

            fgContatoriListaContatori lista = (fgContatoriListaContatori)FragmentManager.FindFragmentById(Resource.Id.frag_contatori_lista_contatori);
            if (lista != null)
            {
                lista.mDualFragments = mDualFragments;
                lista.CaricaListaContatori(this);
                if (mDualFragments)
                    lista.SelectPosition(0);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, 1, 0, "Salva");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgContatoriformContatori form = (fgContatoriformContatori)FragmentManager.FindFragmentById(Resource.Id.frag_contatori_form_contatori);
            if (item.ItemId == 1 && form != null)
                form.SalvaContatore();
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
