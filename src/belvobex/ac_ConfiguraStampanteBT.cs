/*
 * Fills a printer-type spinner and five numeric text fields from the incoming extras, then sends
 * them all back as extras when "Salva" is tapped. OnCreate lists the printer codes in the spinner
 * and selects the incoming type when it is among them. Each field is matched to its extra through
 * two parallel arrays, and a missing extra shows as "0". On save the fields are read back through
 * the same arrays and normalised to whole numbers before the screen closes with Ok.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The settings of the Bluetooth printer being paired: its type (one of PublicData.List_Stampanti),
    /// transmission speed, character shift, blank lines at head and foot and the pause between
    /// copies. They come in and go back as string extras with the same names; "Salva" returns them
    /// with Ok.
    /// </summary>
    [Activity(Label = "Configura stampante", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_ConfiguraStampanteBT : Activity
    {
        /// <summary>
        /// Campi and IdCampi are parallel by index: entry i names both the extra and the EditText
        /// of one setting, so the two arrays must keep the same length and order.
        /// </summary>
        static readonly string[] Campi = { "VELOCITA_TRASMISSIONE", "SHIFT_CARATTERI", "RIGHE_VUOTE_TESTA", "RIGHE_VUOTE_PIEDE", "PAUSA_COPIA" };
        static readonly int[] IdCampi = { Resource.Id.velocita_trasmissione, Resource.Id.shift_caratteri, Resource.Id.righe_vuote_testa, Resource.Id.righe_vuote_piede, Resource.Id.pausa_copia };
        const int SALVA = 1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ConfiguraStampanteBT);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string[] tipi = PublicData.List_Stampanti.Select(s => s.CODICE).ToArray();
            Spinner tipo = FindViewById<Spinner>(Resource.Id.ddlTipoStampante);
            tipo.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, tipi);
            // A missing extra becomes "" so IndexOf still runs; a type not in the list gives -1,
            // and the spinner then keeps its first entry.
            int posizione = Array.IndexOf(tipi, Intent.GetStringExtra("TIPO_STAMPANTE") ?? "");
            if (posizione >= 0)
                tipo.SetSelection(posizione);

            for (int i = 0; i < Campi.Length; i++)
                FindViewById<EditText>(IdCampi[i]).Text = Intent.GetStringExtra(Campi[i]) ?? "0";
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, SALVA, 0, "Salva");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case SALVA:
                    Intent data = new Intent();
                    Spinner tipo = FindViewById<Spinner>(Resource.Id.ddlTipoStampante);
                    data.PutExtra("TIPO_STAMPANTE", tipo.SelectedItem == null ? "" : tipo.SelectedItem.ToString());
                    for (int i = 0; i < Campi.Length; i++)
                    {
                        int valore;
                        string testo = FindViewById<EditText>(IdCampi[i]).Text.Trim();
                        // Text that is not a whole number, such as "" or "2.5", is returned as
                        // "0"; " 12 " is trimmed first and returned as "12".
                        data.PutExtra(Campi[i], (int.TryParse(testo, out valore) ? valore : 0).ToString());
                    }
                    SetResult(Result.Ok, data);
                    Finish();
                    break;
                // Up closes without calling SetResult, so the caller receives Canceled and no
                // data.
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }
    }
}
