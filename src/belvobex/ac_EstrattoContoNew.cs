/*
 * Loads the open instalments of one customer from PublicData.List_Scadenze into listEstrattoConto,
 * shows them through the adapter, and shows their summed residue as the balance. A tap stores the
 * row index, which the Incassa menu item needs before it can return a result. Incassa is added
 * only when the caller asks for contextual collection. Its Ok result carries the picked
 * instalment's residue as a string extra.
 */
using System;
using System.Collections.Generic;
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
    /// The account statement of the customer in "codice_cliente": its open instalments, shown by
    /// ScadenzeItemListAdapter. A tap picks an instalment (mpositionCiclo). Opened after a save
    /// with "incasso_contestuale", "Incassa" hands the residue of the picked instalment back as
    /// the amount collected, which PublicData.SalvaIncassoContestuale records.
    /// </summary>
    [Activity(Label = "Estratto conto", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_EstrattoContoNew : Activity
    {
        /// <summary>
        /// Menu item id, matched again in OnOptionsItemSelected.
        /// </summary>
        const int INCASSA = 1;

        public List<STDO_EstrattoConto> listEstrattoConto = new List<STDO_EstrattoConto>();
        /// <summary>
        /// -1 means nothing has been picked yet, and Incassa refuses to return in that state until
        /// a tap sets a row index.
        /// </summary>
        public int mpositionCiclo = -1;

        string codiceCliente = "";
        bool incassoContestuale;
        ScadenzeItemListAdapter adapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // SetTheme has to run before SetContentView for the layout to be inflated with the
            // theme.
            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.EstrattoContoNew);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // A missing extra becomes "", so the title and the statement query never receive null.
            codiceCliente = Intent.GetStringExtra("codice_cliente") ?? "";
            // Only the exact string "1" turns this on; a missing or different extra leaves the
            // Incassa item off the menu.
            incassoContestuale = Intent.GetStringExtra("incasso_contestuale") == "1";
            Title = "Estratto conto " + codiceCliente;

            bool EstrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref PublicData.List_Config, "");
            listEstrattoConto = new STDO_EstrattoConto().EstrattoConto(codiceCliente, PublicData.List_Scadenze, true, EstrattoContoDestinazione, false);

            adapter = new ScadenzeItemListAdapter(this, this, codiceCliente);
            ListView lista = FindViewById<ListView>(Resource.Id.righe_scadenze_aperte);
            lista.Adapter = adapter;
            lista.ItemClick += (s, e) =>
            {
                mpositionCiclo = e.Position;
                // Redraws the rows after the picked index changes.
                adapter.NotifyDataSetChanged();
            };

            TextView saldo = FindViewById<TextView>(Resource.Id.SaldoCliente);
            // With the two-section format, 1234.5 shows as "1,234.50" and -1234.5 as "-1,234.50",
            // using the separators of the current culture; an empty list sums to "0.00".
            if (saldo != null)
                saldo.Text = String.Format("{0:#,0.00;-#,0.00}", listEstrattoConto.Sum(s => s.ResiduoScadenza));
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (incassoContestuale)
                menu.Add(0, INCASSA, 0, "Incassa");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case INCASSA:
                    if (mpositionCiclo < 0)
                    {
                        Toast.MakeText(this, "Selezionare la scadenza da incassare", ToastLength.Short).Show();
                        break;
                    }
                    Intent data = new Intent();
                    data.PutExtra("ImportoIncassato", adapter.GetItemAtPosition(mpositionCiclo).ResiduoScadenza.ToString());
                    data.PutExtra("IncassoSuDocumento", "0");
                    SetResult(Result.Ok, data);
                    Finish();
                    break;
                // Finish without SetResult hands the caller a Canceled result, so going back up
                // never records a collection.
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }
    }
}
