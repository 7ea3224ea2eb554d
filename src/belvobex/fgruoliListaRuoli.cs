/*
 * Lists every role code from PublicData.List_Utenti_Ruoli and responds to a choice. The host sets
 * mDualFragments, formGestione and mCurPosition, and these pick the response. In the dual layout,
 * UpdateRuolo loads the chosen code into whichever of the role form, disabled-functions and
 * configuration fragments the activity holds. In the single layout, SelectPosition starts the
 * activity chosen by formGestione with the code as the "ruolo" extra. When that activity returns,
 * OnActivityResult rebuilds the list, since it may have changed roles.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeldaVia;
using belvobex.Core;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;


namespace belvobex
{
	public class fgRuoliListaRuoli : ListFragment
	{
		public int              mCurPosition;
		public string[]         items; 
		public bool      		mDualFragments;
		/// <summary>
		/// Context used to build intents. It is replaced only when CaricaListaRuoli receives a
		/// non-null value.
		/// </summary>
		private Context 		_context;

		public FormGestione     formGestione;

		private class MyDragShadowBuilder : View.DragShadowBuilder
		{
			private Drawable mShadow;

			/// <summary>
			/// Uses drawable index 1 of the AppTheme styled attributes, sized to the view; the view
			/// itself is drawn over it in OnDrawShadow.
			/// </summary>
			public MyDragShadowBuilder (View v) : base(v)
			{
				// Create a draggable image that will fill the Canvas provided by the system.
				var ta = v.Context.ObtainStyledAttributes(Resource.Styleable.AppTheme);
				mShadow = ta.GetDrawable(1);
				mShadow.Callback = v;
				mShadow.SetBounds (0, 0, v.Width, v.Height);
				// The TypedArray is recycled only after the drawable has been taken from it.
				ta.Recycle();
			}

			// Defines a callback that draws the drag shadow in a Canvas that the system constructs 
			// from the dimensions passed to onProvideShadowMetrics(). 
			// Must be called after onProvideShadowMetrics() 
			public override void OnDrawShadow(Canvas canvas)
			{
				// Draw the draggable image on the provided canvas
				base.OnDrawShadow(canvas);

				mShadow.Draw(canvas);

				View.Draw (canvas);
			}
		}

		public enum FormGestione {RUOLI, FUNZIONI, CONFIGURAZIONI}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			CaricaListaRuoli (_context);

			ListView vw_ruoli = ListView;
			vw_ruoli.ChoiceMode = ChoiceMode.Single;
			vw_ruoli.CacheColorHint = Color.Transparent;
				
			// Only the dual layout restores a selection at startup; in the single layout a
			// selection would launch an activity.
			if (mDualFragments) 
			{
				SelectPosition (mCurPosition);
			}
		}

		public override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			// In the single layout the launched activity may have added or removed roles, so the
			// list is rebuilt before the result is handled.
			if (!mDualFragments) {
				CaricaListaRuoli (null);
			}

			base.OnActivityResult (requestCode, resultCode, data);
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			SelectPosition (position);
		}

		public void CaricaListaRuoli(Context _context)
		{
			if (_context != null) {
				this._context = _context;
			}

			List<string> list = (from s in PublicData.List_Utenti_Ruoli select s.CODICE_RUOLO).ToList<string>();

			// Carico la lista dei ruoli a sistema
			items = new string[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				items[i] = list[i];
			}

			// A new adapter is created on every call; the rows are the role codes in the shared
			// list's order.
			ListAdapter = new ArrayAdapter<string> (Activity, Resource.Layout.layout_ruoli_list, items);
		}

		/// <summary>
		/// A position of -1 means no role is selected: row 0 is unchecked, the dual form switches
		/// to insert mode, and the single layout sends an empty "ruolo" extra.
		/// </summary>
		public void SelectPosition(int position)
		{
			ListView vw_ruoli = ListView;

			if (position != -1) {
				vw_ruoli.SetItemChecked (position, true);
			} else {
				vw_ruoli.SetItemChecked (0, false);
			}

			if(mDualFragments)
			{
				UpdateRuolo (position);
			}
			else
			{
				string ruolo = "";
				if (position != -1)
				{
					ruolo = items [position];
				}
				try
				{
					switch (formGestione)
					{
					case FormGestione.RUOLI:
						var intent = new Intent (_context, typeof(ac_Ruolo));
						intent.PutExtra ("ruolo", ruolo);
						// Request code 0 is used for every form; all results lead to the same
						// reload in OnActivityResult.
						StartActivityForResult (intent, 0);
						break;
					case FormGestione.FUNZIONI:

						var intentFunz = new Intent (_context, typeof(ac_FunzioniDisabilitateContent));
						intentFunz.PutExtra ("ruolo", ruolo);
						StartActivityForResult (intentFunz, 0);
						break;

					case FormGestione.CONFIGURAZIONI:
						var intentConfig = new Intent (_context, typeof(ac_ConfigurazioniContent));
						intentConfig.PutExtra ("ruolo", ruolo);
						StartActivityForResult (intentConfig, 0);
						break;
					}
				}
				catch(Exception ex)
				{
					FragmentTransaction ft = FragmentManager.BeginTransaction ();
					AlertMessage.ShowDialog ("errore in caricamento dati (" + formGestione + ")" + ex.Message,ft,AlertMessage.TipoAlert.Errore);						
				}
			}
		}

		/// <summary>
		/// Same flow as SelectPosition, but it uses mCurPosition and has no error dialog, so an
		/// exception from starting the activity is passed to the caller.
		/// </summary>
		public void SelectPositionOld()
		{
			ListView vw_ruoli = ListView;

			if (mCurPosition != -1) {
				vw_ruoli.SetItemChecked (mCurPosition, true);
			} else {
				vw_ruoli.SetItemChecked (0, false);
			}

			if(mDualFragments)
			{
				UpdateRuolo (mCurPosition);
			}
			else
			{
				string ruolo = "";
				if (mCurPosition != -1)
				{
					ruolo = items [mCurPosition];
				}
				switch (formGestione)
				{
				case FormGestione.RUOLI:
					var intent = new Intent (_context, typeof(ac_Ruolo));
					intent.PutExtra ("ruolo", ruolo);
					StartActivityForResult (intent, 0);
					break;
				case FormGestione.FUNZIONI:
					
					var intentFunz = new Intent (_context, typeof(ac_FunzioniDisabilitateContent));
					intentFunz.PutExtra ("ruolo", ruolo);
					StartActivityForResult (intentFunz, 0);
					break;

				case FormGestione.CONFIGURAZIONI:
					var intentConfig = new Intent (_context, typeof(ac_ConfigurazioniContent));
					intentConfig.PutExtra ("ruolo", ruolo);
					StartActivityForResult (intentConfig, 0);
					break;
				}
			}
		}

		public int GetPosition()
		{
			return mCurPosition;
		}

		/// <summary>
		/// Fragments are looked up by id, and only the ones present in the current layout are
		/// loaded.
		/// </summary>
		private void UpdateRuolo(int position)
		{
			var fgruolosrec = (fgRuoliformRuolo)FragmentManager.FindFragmentById (Resource.Id.fm_RuoliRecord);
			var fgFuzionioniDisabilitate = (fgFunzioniDisabilitate)FragmentManager.FindFragmentById (Resource.Id.fm_FunzioniDisabilitate);
			var fgConfigurazioni = (fgConfigurazioni)FragmentManager.FindFragmentById (Resource.Id.fm_Configurazioni);

			// I fragments non possono essere null
			if(fgruolosrec != null)
			{
				if (position != -1)
				{
					fgruolosrec.CaricaRuolo (items [position]);
					if(ac_Ruoli.MyMenu != null)
					{
						if(items [position].Trim().ToUpper() == "AMM")
						{
							// Menu item 1 is hidden when the selected code is AMM after trimming
							// and upper-casing.
							ac_Ruoli.MyMenu.GetItem (1).SetVisible (false);
						}
						else
						{
							ac_Ruoli.MyMenu.GetItem (1).SetVisible (true);
						}
					}
				}
				else
				{
					fgruolosrec.NuovoRuolo ();
				}
			}
			if (fgFuzionioniDisabilitate != null)
			{
				fgFuzionioniDisabilitate.CaricaFunzioniRuolo (items [position]);
			}

			if (fgConfigurazioni != null)
			{
				fgConfigurazioni.CaricaConfigurazioniGruppi (items [position]);
			}

			// mCurPosition is updated only after the fragments are loaded, so GetPosition returns
			// the previous selection while they load.
			mCurPosition = position;
		}

		public override void OnSaveInstanceState (Bundle outState)
		{
			// Nothing is added to the bundle, so mCurPosition is not kept when the fragment is
			// recreated.
			base.OnSaveInstanceState (outState);
		}
	}
}
