using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The canvas (a set of articles sold together) in "CANVAS", opened from the canvas search
    /// and the document rows to add it ("MODALITA_CANVAS" NUOVO) or to work on the rows it already
    /// put in the document (MODIFICA, COPIA, with the linked rows in "LEGAMICANVAS_UPDATE"). It
    /// shows the canvas with its price, discount and validity; the callers refresh their lists on
    /// return.
    /// </summary>
    [Activity(Label = "Canvas", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_CanvasOrdineInput : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.CanvasInput);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string codice = Intent.GetStringExtra("CANVAS") ?? "";
            string modalita = Intent.GetStringExtra("MODALITA_CANVAS") ?? "NUOVO";
            STDT_Canvas canvas = PublicData.List_Canvas.FirstOrDefault(c => c.CODICE == codice);

            Title = codice + " - " + modalita;
            if (canvas != null)
            {
                ActionBar.Subtitle = canvas.Descrizione;
                TextView prezzo = FindViewById<TextView>(Resource.Id.prezzo_unitario_canvas);
                if (prezzo != null)
                    prezzo.Text = String.Format("{0:#,0.00}", canvas.Prezzo) + " (" + canvas.DataInizio.ToString("d") + " - " + canvas.DataFine.ToString("d") + ")";
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }
}
