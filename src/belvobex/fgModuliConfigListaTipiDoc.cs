using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeldaVia;

namespace belvobex
{
	using belvobex.Core;

	/// <summary>
	/// Lists document types, one row per entry of PublicData.List_ModuliConfig. In dual-pane mode a
	/// selection loads the editor beside the list; otherwise it opens ac_ModuloConfig.
	/// </summary>
	public class fgModuliConfigListaTipiDoc : Android.App.ListFragment
    {
		public int mCurPosition = 0;
		public string[] items = null;
		public bool mDualFragments = false;
		Context _context = null;

		public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			// _context is set only by an earlier call to CaricaListaTipiDoc with a non-null
			// context, and passing null keeps the stored one. The list is filled before ChoiceMode
			// is set and before the first selection.
			CaricaListaTipiDoc (_context);
						
			// Ponemos que el comportamiento de la lista sea como un menú, es decir, que se muestre toda la lista y que resalte el elemento seleccionado.
			// En lugar de como una lista que muestre solo los nombres hasta que se pulse en uno de ellos y muestre los datos.
			var listView = this.ListView;
			listView.ChoiceMode = ChoiceMode.Single;
			listView.CacheColorHint = Android.Graphics.Color.Transparent;

			if (mDualFragments)
			{
				// In dual-pane mode, the list view highlights the selected item.
				SelectPosition(mCurPosition);
			}
		}

		public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// Only in single-pane mode does the editor run as its own activity, so the list is
			// rebuilt on return to show its changes.
			if (mDualFragments == false)
			{
				//Si no estan todos los paneles en pantalla, al volver a esta pantalla se refresca tambien esta lista para que se muestren los datos correctos en ella.
				CaricaListaTipiDoc (null);
			}

			base.OnActivityResult (requestCode, resultCode, data);
		}

		public override void OnListItemClick(Android.Widget.ListView l, Android.Views.View v, int position, long id)
		{
			SelectPosition(position);
		}
			
		public void CaricaListaTipiDoc(Android.Content.Context _context)
		{
			if (_context != null)
				this._context = _context;
			
			// Each row reads "TIPODOCUMENTO - Descrizione", for example "A1 - Ordini". The row
			// index equals the index in List_ModuliConfig, which SelectPosition relies on.
			System.Collections.Generic.List<string> tempList = PublicData.List_ModuliConfig.Select(s => s.TIPODOCUMENTO + 
				                                                    " - " + s.Descrizione).ToList();
				
			// now copy the data to our items
			items = tempList.ToArray ();

			ListAdapter = new ArrayAdapter <String>(Activity, Resource.Layout.list_item, items);
		}	

		public void SelectPosition(int position)
		{
			var listView = this.ListView;

			// -1 means no selection. Row 0 is unchecked instead, and in single-pane mode the
			// editor opens with an empty type.
			if (position != -1)
			{
				listView.SetItemChecked(position, true);
			}
			else
			{
				listView.SetItemChecked(0, false);
			}

			if (mDualFragments)
			{
				//If not single mode presenter the dialog inside
			    UpdateModuloConfig(position);
			}
			else
			{
				string modulo_config = "";
				if (position != -1)
					modulo_config = PublicData.List_ModuliConfig[position].TIPODOCUMENTO;
									
				Intent intent = new Intent (_context, typeof(ac_ModuloConfig));
				intent.PutExtra ("modulo_config", modulo_config);

				// OnActivityResult refreshes the list whatever the request code or result.
				this.StartActivityForResult (intent, 0); // Request code 0
			}
		}

		public void SelectPositionOld()
		{
			var listView = this.ListView;

			if (mCurPosition != -1)
				listView.SetItemChecked (mCurPosition, true);
			else
				listView.SetItemChecked (0, false);

			// Check what fragment is shown, replace if needed.
			if (mDualFragments) 
			{
				UpdateModuloConfig(mCurPosition);
			} 
			else 
			{
				string modulo_config = "";
				if (mCurPosition != -1)
					modulo_config = PublicData.List_ModuliConfig[mCurPosition].TIPODOCUMENTO;
				
				Intent intent = new Intent (_context, typeof(ac_ModuloConfig));
				intent.PutExtra ("modulo_config", modulo_config);
				this.StartActivityForResult (intent, 0); // Request code 0
			}
		}

		public int GetPosition()
		{
			return mCurPosition;
		}

		void UpdateModuloConfig(int position)
		{
			fgModuliConfigformModuloConfig fmModulo = (fgModuliConfigformModuloConfig)FragmentManager.FindFragmentById(Resource.Id.formModuloConfig);
            // With no editor fragment, with -1, or with a position past the end (no document
            // types), nothing is loaded, but mCurPosition still takes the position, -1 included.
            if (fmModulo != null && position != -1 && position < PublicData.List_ModuliConfig.Count)
            {
                fmModulo.CaricaModuloConfig(PublicData.List_ModuliConfig[position].TIPODOCUMENTO);
            }
            
			mCurPosition = position;
		}

        public override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
		}

		private class MyDragShadowBuilder : View.DragShadowBuilder
		{
			private Drawable mShadow;

			public MyDragShadowBuilder (View v) : base (v)
			{
				// The drawable is read and sized before Recycle, because the typed array must not
				// be used after it.
				var typedArray = v.Context.ObtainStyledAttributes (Resource.Styleable.AppTheme);
				mShadow = typedArray.GetDrawable (1);
				mShadow.Callback = v;  
				mShadow.SetBounds (0, 0, v.Width, v.Height);
				typedArray.Recycle();
			}

			public override void OnDrawShadow (Canvas canvas)
			{
				base.OnDrawShadow (canvas);
				mShadow.Draw (canvas);
				View.Draw (canvas);
			}
		}
	}
}
