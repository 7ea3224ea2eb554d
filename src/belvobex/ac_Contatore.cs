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
    public class ac_Contatore : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ContatoriContent);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string valore = Intent.GetStringExtra("contatore") ?? "";
            fgContatoriformContatori form = (fgContatoriformContatori)FragmentManager.FindFragmentById(Resource.Id.frag_contatori_form_contatori);
            if (form != null)
                form.CaricaContatori(valore);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            fgContatoriformContatori form = (fgContatoriformContatori)FragmentManager.FindFragmentById(Resource.Id.frag_contatori_form_contatori);
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:
                    if (form != null && form.SalvaContatore())
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                    break;
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }
    }
}
