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
	/// Lists counters, one row per CODICE_DOCUMENTO in PublicData.List_Docana. In dual-pane mode a
	/// selection loads fgContatoriformContatori beside the list; otherwise it opens ac_Contatore.
	/// </summary>
	public class fgContatoriListaContatori : Android.App.ListFragment
    {
		public int mCurPosition = 0;
		public string[] items = null;
		public bool mDualFragments = false;
		Context _context = null;

		public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			// _context is set only by an earlier call to CaricaListaContatori with a non-null
			// context, and passing null keeps the stored one.
			CaricaListaContatori (_context);
						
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
			// In single-pane mode the list is rebuilt on return from the counter screen so it
			// shows current data.
			if (mDualFragments == false)
			{
				//Si no estan todos los paneles en pantalla, al volver a esta pantalla se refresca tambien esta lista para que se muestren los datos correctos en ella.
				CaricaListaContatori (null);
			}

			base.OnActivityResult (requestCode, resultCode, data);
		}

		public override void OnListItemClick(Android.Widget.ListView l, Android.Views.View v, int position, long id)
		{
			SelectPosition(position);
		}
			
		public void CaricaListaContatori(Android.Content.Context _context)
		{
			if (_context != null)
				this._context = _context;
					
			// Row indexes match List_Docana, and items holds the codes that are passed on when a
			// row is selected.
			System.Collections.Generic.List<string> tempList = PublicData.List_Docana.Select(s => s.CODICE_DOCUMENTO).ToList();
				
			// now copy the data to our items
			items = new string[tempList.Count];
			for(int x=0; x < tempList.Count; x++)
				items[x] = tempList[x];

			ListAdapter = new ArrayAdapter <String>(Activity, Resource.Layout.list_item, items);
		}	

		public void SelectPosition(int position)
		{
			var listView = this.ListView;

			// -1 means no selection. Row 0 is unchecked instead, and in single-pane mode the
			// screen opens with an empty code.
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
			    UpdateContatore(position);
			}
			else
			{
				// The counter code itself goes under "contatore"; it is empty when position is -1.
				string contatore = "";
				if (position != -1)
					contatore = items[position];
									
				Intent intent = new Intent (_context, typeof(ac_Contatore));
				intent.PutExtra ("contatore", contatore);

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
				UpdateContatore(mCurPosition);
			} 
			else 
			{
				string contatore = "";
				if (mCurPosition != -1)
					contatore = items[mCurPosition];
				
				Intent intent = new Intent (_context, typeof(ac_Contatore));
				intent.PutExtra ("contatore", contatore);
				this.StartActivityForResult (intent, 0); // Request code 0
			}
		}

		public int GetPosition()
		{
			return mCurPosition;
		}

		void UpdateContatore(int position)
		{
			fgContatoriformContatori fmContatore = (fgContatoriformContatori)FragmentManager.FindFragmentById(Resource.Id.frag_contatori_form_contatori);
            // With no form fragment, with -1, or with a position past the end (no document
            // types), nothing is loaded, but mCurPosition still takes the position, -1 included.
            if (fmContatore != null && position != -1 && position < items.Length)
            {
                fmContatore.CaricaContatori(items[position]);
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
