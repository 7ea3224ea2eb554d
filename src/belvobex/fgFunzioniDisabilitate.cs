/*
 * Shows, for one role, a checkable list of every function in PublicData.List_Utenti_Funzioni,
 * where a checked row means that role has a matching record in
 * PublicData.List_Utenti_FunzioniDisabilitate. OnCreateView must run first, because
 * CaricaFunzioniRuolo and SalvaFunzioniRuolo both look up the list view inside the inflated
 * layout. CaricaFunzioniRuolo remembers the role and builds a FunzioniItemListAdapter that
 * computes each row's Check from the shared list. SalvaFunzioniRuolo rebuilds that role's records
 * from the adapter's rows and writes the whole shared list to XML.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MeldaVia;
using belvobex.Core;
using System.Linq;

namespace belvobex
{
	public partial class fgFunzioniDisabilitate : Fragment
	{
		View mContentView;
		FunzioniItemListAdapter listAdapterFunzioni;

		/// <summary>
		/// Role code passed to the last CaricaFunzioniRuolo call; SalvaFunzioniRuolo saves under
		/// this code.
		/// </summary>
		string ruoloSelect = "";

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			mContentView = inflater.Inflate (Resource.Layout.layout_funzioni_disabilitare_content, container, false);
			return mContentView;
		}

		/// <summary>
		/// Call this after the view exists; each call builds a new adapter, so any checkbox changes
		/// not yet saved are lost.
		/// </summary>
		public void CaricaFunzioniRuolo(string ruolo)
		{
			ruoloSelect = ruolo;

			STDT_Utenti_Ruoli task2 = (from fi in PublicData.List_Utenti_Ruoli where fi.CODICE_RUOLO == ruolo select fi).FirstOrDefault();

			var vw_funzioni = mContentView.FindViewById<ListView>(Resource.Id.vw_funzioni);
			listAdapterFunzioni = new FunzioniItemListAdapter(Activity,ruolo);
			vw_funzioni.Adapter = listAdapterFunzioni;
		}

		/// <summary>
		/// Returns true only when the XML write succeeds; any exception is shown in an error dialog
		/// and gives false.
		/// </summary>
		public bool SalvaFunzioniRuolo()
		{
			bool rit = false;

			FragmentTransaction ft = FragmentManager.BeginTransaction ();

			try
			{

				var vw_funzioni = mContentView.FindViewById<ListView>(Resource.Id.vw_funzioni);

				// Clearing every record for the role before re-adding checked rows drops unchecked
				// functions and avoids duplicates. Example: role R has F1 and F2; the user
				// unchecks F2 and checks F3, so the list ends with R/F1 and R/F3.
				PublicData.List_Utenti_FunzioniDisabilitate.RemoveAll (ra => ra.CODICE_RUOLO == ruoloSelect);

				for(int i = 0 ; i < vw_funzioni.Adapter.Count ; i++)
				{
					STDT_Utenti_FunzioniDisabilitate item = new STDT_Utenti_FunzioniDisabilitate();

					// Check is read from the adapter's items, not from the on-screen checkboxes,
					// so items must already hold the user's choices.
					var viewfunzione = listAdapterFunzioni.GetItemAtPosition (i);

					if (viewfunzione.Check)
					{
						item.CODICE_RUOLO = ruoloSelect;
						item.CODICE_FUNZIONE = viewfunzione.Codice;

						PublicData.List_Utenti_FunzioniDisabilitate.Add (item);
					}
				}

				// The whole list, covering all roles, is written to the file, not just this role's
				// records.
				Func_Serializer.ListToXML<STDT_Utenti_FunzioniDisabilitate> (ref PublicData.List_Utenti_FunzioniDisabilitate,PublicData.FilePathXML + GetString(Resource.String.STDT_Utenti_FunzioniDisabilitate_file));

				rit = true;
			}
			catch (Exception ex) {
				string messaggio = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;
				ft = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog (messaggio,ft,AlertMessage.TipoAlert.Errore);
				return rit;
			}

			// The success dialog appears only in the dual-fragment layout; in the single layout a
			// true result is the only signal.
			if (ac_FunzioniDisabilitate.mDualFragments) 
			{
				string messaggio = "Salvataggio funzioni disabilitate avvenuto con successo.";
				ft = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog (messaggio,ft,AlertMessage.TipoAlert.Successo);
			}

			return rit;
		}

		public partial class FunzioniItemListAdapter : BaseAdapter, Android.Widget.CompoundButton.IOnCheckedChangeListener
		{
			Activity context;
			public List<Funzioni> items;
			string CodiceRuolo;

			public FunzioniItemListAdapter (Activity context,string CodiceRuolo)
			{
				this.context = context;
				this.CodiceRuolo = CodiceRuolo;

				// Query della list
				var resultSet = from f in PublicData.List_Utenti_Funzioni join fd in PublicData.List_Utenti_FunzioniDisabilitate.FindAll(f => f.CODICE_RUOLO == CodiceRuolo)
					on f.CODICE_FUNZIONE equals fd.CODICE_FUNZIONE into funzioni_ruoli
					from u in funzioni_ruoli.DefaultIfEmpty()
					select new {f, u};

				// This is a left outer join, so every function gives at least one row, and Check
				// is true when a disabled record exists for this role. Two disabled records for
				// the same role and function would give two rows.
				items = resultSet.Select(a => new Funzioni() { Descrizione = a.f.Descrizione, Codice = a.f.CODICE_FUNZIONE, Check = a.u != null ? true: false }).ToList();
			}



			public override int Count {
				get {
					if (items == null) {
						return 0;
					}
					return items.Count;
				}
			}

			/// <summary>
			/// Returns the position wrapped as a Java object, not the Funzioni; use
			/// GetItemAtPosition to get the row data.
			/// </summary>
			public override Java.Lang.Object GetItem(int position)
			{
				return position;
			}

			public override long GetItemId(int position)
			{
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				var item = items [position];
				// Reuses convertView when Android passes one and inflates the row layout
				// otherwise; the root is expected to be a LinearLayout.
				var view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ruoli_item_funzioni_disabilitare, parent, false)) as LinearLayout;
				var cbFunzioniDisabilitare = (CheckBox)view.FindViewById(Resource.Id.cb_func_disabilita);
				var txt_funzione = view.FindViewById(Resource.Id.txt_funzione) as TextView;

				txt_funzione.SetText(item.Descrizione, TextView.BufferType.Normal);
				cbFunzioniDisabilitare.Checked = item.Check;
				// The Tag stores the row position, and the adapter itself is registered as the
				// checkbox's change listener.
				cbFunzioniDisabilitare.Tag = position;

				cbFunzioniDisabilitare.SetOnCheckedChangeListener (this);

				return view;
			}

			public Funzioni GetItemAtPosition(int position)
			{
				return items [position];
			}

			public Funzioni GetItemAtPositionUpdate(int position)
			{
				Funzioni f = new Funzioni ();

				var vw_funzioni = context.FindViewById (Resource.Layout.FunzioniDisabilitate);

				return f;
			}




		}

		/// <summary>
		/// Row model: Codice and Descrizione come from the function, and Check means the function
		/// is disabled for the current role.
		/// </summary>
		public class Funzioni 
		{
			public String Codice { get; set; }
			public String Descrizione { get; set; }
			public Boolean Check { get; set; }
		}
	}
}
