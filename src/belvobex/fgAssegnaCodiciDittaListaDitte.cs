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
	/// Lists company names from PublicData.Ditte. In dual-pane mode a selection loads
	/// fgformAssegnaCodiciDitta beside the list; otherwise it opens ac_AssegnaCodiciDittaContent.
	/// </summary>
	public class fgAssegnaCodiciDittaListaDitte : Android.App.ListFragment 
	{
		int mCurPosition = 0;
		public string[] items = null;
		public bool mDualFragments = false;
		Context _context = null;

		public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			// _context is set only by an earlier call to CaricaListaDitte with a non-null context,
			// and passing null keeps the stored one.
			CaricaListaDitte (_context);
						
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
			// In single-pane mode the list is rebuilt on return from the content screen so it
			// shows current data.
			if (mDualFragments == false)
			{
				//Si no estan todos los paneles en pantalla, al volver a esta pantalla se refresca tambien esta lista para que se muestren los datos correctos en ella.
				CaricaListaDitte (null);
			}

			base.OnActivityResult (requestCode, resultCode, data);
		}

		public override void OnListItemClick(Android.Widget.ListView l, Android.Views.View v, int position, long id)
		{
			SelectPosition(position);
		}
			
		public void CaricaListaDitte(Android.Content.Context _context)
		{
			if (_context != null)
				this._context = _context;

			// The names are sorted with default string ordering, so row indexes follow items and
			// not PublicData.Ditte. Selection must read items[position]. Duplicates are kept.
			items = (from ob in PublicData.Ditte
					select ob
					).OrderBy(ob => ob).ToArray();

			ListAdapter = new ArrayAdapter <String>(Activity, Resource.Layout.lista_ditte_item, items);
		}	

		public void SelectPosition(int position)
		{
			var listView = this.ListView;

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
			    UpdateDitta(position);
			}
			else
			{
				Intent intent = new Intent (_context, typeof(ac_AssegnaCodiciDittaContent));

				// The company name itself goes to the content screen; it is empty when position is
				// -1.
				var ditta = "";
				if (position != -1)
					ditta = items[position];

				intent.PutExtra ("ditta", ditta);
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
				UpdateDitta(mCurPosition);
			} 
			else 
			{
				Intent intent = new Intent (_context, typeof(ac_AssegnaCodiciDittaContent));

				var ditta = "";
				if (mCurPosition != -1)
					ditta = items[mCurPosition];

				intent.PutExtra ("ditta", ditta);
				this.StartActivityForResult (intent, 0); // Request code 0
			}
		}

		public int GetPosition()
		{
			return mCurPosition;
		}

		void UpdateDitta(int position)
		{
			fgformAssegnaCodiciDitta fmDitta = (fgformAssegnaCodiciDitta)FragmentManager.FindFragmentById(Resource.Id.frag_form_assegnacodiciditta);
            // The form fragment must be present in frag_form_assegnacodiciditta whenever
            // position is a row of the list. With -1, or a position past the end (an empty
            // list), nothing is loaded and mCurPosition keeps its old value.
            if (position >= 0 && position < items.Length)
            {
                fmDitta.CaricaDitta(items[position],this._context);
                mCurPosition = position;
            }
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
