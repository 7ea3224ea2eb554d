/*
 * Binds the entries of the owning activity's listEstrattoConto to list rows built from the
 * itemscazdeze layout. Count, GetView and GetItemAtPosition all read that list straight from the
 * activity, and GetView also reads its selected index mpositionCiclo. Each row shows a 1-based
 * number, document and due-date details and four amounts. It then gets one background chosen by
 * priority: grey for the selected entry, green or blue for a nonzero Incasso, red for an overdue
 * date, otherwise transparent.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Provider;

namespace belvobex
{
	public class ScadenzeItemListAdapter : BaseAdapter
	{
		Activity context;
		ac_EstrattoContoNew activity;
		String CodiceCliente;

		public ScadenzeItemListAdapter (ac_EstrattoContoNew activity, Activity context, String CodiceCliente)
			: base()
		{
			this.context = context;
			this.CodiceCliente = CodiceCliente;
			this.activity = activity;
		}

		/// <summary>
		/// A null list yields zero rows instead of throwing.
		/// </summary>
		public override int Count {
			get { 
				if (activity.listEstrattoConto != null)
					return activity.listEstrattoConto.Count;
				else
					return 0;
			}
		}


		/// <summary>
		/// Returns the position itself, converted to a Java object, not the entry; use
		/// GetItemAtPosition to get the entry.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
        }


        public override View GetView (int position, View convertView, ViewGroup parent)
		{
            MeldaVia.STDO_EstrattoConto item = activity.listEstrattoConto[position];

            // A recycled row is reused as is; a new one is inflated with attachToRoot false so the
            // parent's layout params apply without adding it twice.
            var view = convertView ?? context.LayoutInflater.Inflate (Resource.Layout.itemscazdeze, parent, false) as LinearLayout;

            TextView textViewNriga = view.FindViewById<TextView> (Resource.Id.textViewNriga);
            TextView textViewDataDocVend = view.FindViewById<TextView> (Resource.Id.textViewDataDocVend);
            TextView textViewNrDocVend = view.FindViewById<TextView> (Resource.Id.textViewNrDocVend);
            TextView textViewTipoDocVend = view.FindViewById<TextView> (Resource.Id.textViewTipoDocVend);

            TextView textViewDataScadevin = view.FindViewById<TextView> (Resource.Id.textViewDataScadevin);

            TextView textViewDatiResiduoScadenza = (TextView)view.FindViewById (Resource.Id.textViewDatiRS);
            TextView textViewDatiImportoScadenza = (TextView)view.FindViewById (Resource.Id.textViewDatiIS);
            TextView textViewDatiImportoFattura = (TextView)view.FindViewById (Resource.Id.textViewDatiIF);
            TextView textViewIncasso = (TextView)view.FindViewById (Resource.Id.textViewDatiInc);

            // Position 0 is shown as "1".
            textViewNriga.Text = String.Format ("{0}", (position + 1));
            // Entries with a negative ID get a red row number.
            if (item.ID < 0)
                textViewNriga.SetTextColor (context.Resources.GetColor (Resource.Color.Red));
            else
                textViewNriga.SetTextColor (Android.Graphics.Color.Black);

            // "d" is the current culture's short date pattern.
            textViewDataDocVend.Text = "Data " + item.DataDocumento.ToString ("d");
            textViewNrDocVend.Text = "Numero " + item.NumeroDocumenteo;
            textViewTipoDocVend.Text = "Tipo " + item.CodiceDocumento;

            textViewDataScadevin.Text = "Scadenza " + item.DataScadenza.ToString ("d");

            // Two decimals with group separators, and an explicit minus for negatives; in an en
            // culture 1234.5 gives "1,234.50" and -3 gives "-3.00".
            textViewIncasso.Text = "Incasso " + String.Format ("{0:#,0.00;-#,0.00}", item.Incasso);
            textViewDatiImportoScadenza.Text = "Importo Scadenza " + String.Format ("{0:#,0.00;-#,0.00}", item.ImportoScadenza);
            textViewDatiResiduoScadenza.Text = "Residuo Scadenza " + String.Format ("{0:#,0.00;-#,0.00}", item.ResiduoScadenza);
            textViewDatiImportoFattura.Text = "Importo Fattura " + String.Format ("{0:#,0.00;-#,0.00}", item.ImportoFattura);

            // Transparent marks "no background chosen yet", so each later check runs only if no
            // earlier one picked a colour.
            int cselectItem = global::Android.Resource.Color.Transparent;
            if (activity.mpositionCiclo >= 0)
            {
                MeldaVia.STDO_EstrattoConto itemPos = activity.listEstrattoConto[activity.mpositionCiclo];
                // Matching is by ID, not by position.
                if (item.ID == itemPos.ID)
                {
                    cselectItem = Resource.Drawable.GreyButton;
                }
            }

            if (cselectItem == global::Android.Resource.Color.Transparent)
            {
                if (item.Incasso > 0 || item.Incasso < 0)
                {
                    // For example, Incasso 100 with ResiduoScadenza 100 gives green, while 40 with
                    // 100 gives blue.
                    if (item.Incasso == item.ResiduoScadenza)
                        cselectItem = Resource.Drawable.GreenButton;
                    else
                        cselectItem = Resource.Drawable.BlueButton;
                }
            }
            if (cselectItem == global::Android.Resource.Color.Transparent)
            {
                // Only dates are compared, so an entry due today is not red.
                if (item.DataScadenza.Date < System.DateTime.Now.Date)
                {
                    cselectItem = Resource.Drawable.RedButton;
                }
            }

            // The background is always set, even to transparent, so a recycled view never keeps
            // the previous row's colour.
            view.SetBackgroundResource (cselectItem);

            return view;
        }

		public MeldaVia.STDO_EstrattoConto GetItemAtPosition (int position)
		{
            return activity.listEstrattoConto[position];
		}

	}
}
