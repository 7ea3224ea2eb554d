using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Checks the picked lines of the current document against its picking pre-document
    /// (RigheCheckPickingListAdapter), with a summary of lines OK and anomalies. Opened on save,
    /// "Salva" saves the document (asking first when some line is not OK) and returns Ok, so the
    /// document screen closes. With "CONSULTA" it only shows the check.
    /// </summary>
    [Activity(Label = "Verifica picking", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_DocumentoCheckPicking : Activity
    {
        const int SALVA = 1;

        RigheCheckPickingListAdapter adapter;
        bool consulta;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.DocumentoCheckPicking);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            consulta = Intent.GetStringExtra("CONSULTA") != null;

            adapter = new RigheCheckPickingListAdapter(this);
            FindViewById<ListView>(Resource.Id.check_picking_righe).Adapter = adapter;
            ActionBar.Subtitle = adapter.GetRiepilogo();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (!consulta)
                menu.Add(0, SALVA, 0, "Salva");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case SALVA:
                    if (adapter.GetCheckAllOK())
                        Salva(null, null);
                    else
                        AlertMessage.ShowDialog("Il picking presenta delle anomalie. Vuoi salvare comunque il documento?", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Conferma, Salva);
                    break;
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Saves as the document screens do: the save's own dialogs (success, print, mail) run,
        /// then the screen closes with the result its caller waits for: FirstUser for the lines
        /// screen ("CHIAMANTE" RIGHE), Ok for the document hub.
        /// </summary>
        void Salva(object s, DialogClickEventArgs e)
        {
            string errori = PublicData.SalvaNuovoDocumento(false, this, false);
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                do { } while (!PublicData.SalvaDocumentoFinish);
                if (errori.Trim().Length > 0)
                {
                    PublicData.SalvataggioAvvenutoErrori(this, errori);
                    return;
                }
                SetResult(Intent.GetStringExtra("CHIAMANTE") == "RIGHE" ? Result.FirstUser : Result.Ok);
                Finish();
            });
        }
    }
}
