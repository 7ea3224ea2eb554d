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
    public class ac_Contatori : ListHostActivity<fgContatoriformContatori>
    {
        public static bool mDualFragments = false;

        protected override int LayoutId => Resource.Layout.Contatori;
        protected override int FormId => Resource.Id.frag_contatori_form_contatori;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The form beside the list is there only on a large screen.
            mDualFragments = FragmentManager.FindFragmentById(FormId) != null;

            fgContatoriListaContatori lista = (fgContatoriListaContatori)FragmentManager.FindFragmentById(Resource.Id.frag_contatori_lista_contatori);
            if (lista != null)
            {
                lista.mDualFragments = mDualFragments;
                lista.CaricaListaContatori(this);
                if (mDualFragments)
                    lista.SelectPosition(0);
            }
        }

        protected override bool Salva(fgContatoriformContatori form)
        {
            return form.SalvaContatore();
        }
    }
}
