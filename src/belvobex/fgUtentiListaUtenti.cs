/*
 * Shows the LOGIN of every user in PublicData.List_Utenti as a single-choice list and routes a
 * selection to an editor for that user. The host sets mDualFragments and formGestione before use.
 * In the dual layout a selection fills the user-edit or password fragment on the same screen;
 * otherwise it starts ac_Utente or ac_PasswordContent with the login as the "utente" extra. A list
 * position equals the index in List_Utenti because items is rebuilt from that list on every load,
 * and the list is reloaded when a launched activity returns.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Runtime;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using belvobex.Core;

namespace belvobex
{
    public class fgUtentiListaUtenti : ListFragment
    {
        /// <summary>
        /// -1 means nothing is selected; it is assigned only in UpdateUtente, so it changes only in
        /// the dual layout.
        /// </summary>
        int mCurPosition = -1;
        public String[] items;
        /// <summary>
        /// Set by the host: true when the list and the form share the screen, which decides whether
        /// a selection updates a fragment or starts an activity.
        /// </summary>
        public bool mDualFragments = false;
        /// <summary>
        /// Kept from the last non-null context passed to CaricaListaUtenti and used as the source
        /// of the launch intents.
        /// </summary>
        Context _context;
        public FormGestione formGestione;

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // At creation mCurPosition is still -1, so the dual layout begins with
            // SelectPosition(-1), which opens an empty new-user form when the user fragment is
            // present.
            CaricaListaUtenti(_context);

            ListView lv = ListView;
            lv.ChoiceMode = ChoiceMode.Single;
            lv.CacheColorHint = Color.Transparent;

            if (mDualFragments)
                SelectPosition(mCurPosition);
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {

            // Returning from a launched activity in user mode hides the menu item at index 3 of
            // ac_Utenti's menu.
            if (formGestione == FormGestione.UTENTI )
                ac_Utenti.MyMenu.GetItem(3).SetVisible(false);

            // Passing null keeps the stored context while the list is rebuilt, so changes made in
            // the launched activity appear in the list.
            if (!mDualFragments)
                CaricaListaUtenti(null);

            base.OnActivityResult(requestCode, resultCode, data);
        }

        public override void OnListItemClick(ListView l, View v, int position, long id)
        {
            SelectPosition(position);
        }



        /// <summary>
        /// Snapshots the logins into items and binds them through a new adapter on each call.
        /// </summary>
        public void CaricaListaUtenti(Context _context = null)
        {
            if (_context != null )
                this._context = _context;

            // Example: three users give three items, with items[i] holding the LOGIN of
            // List_Utenti[i].
            items = new string[PublicData.List_Utenti.Count];
            for (int i = 0; i < PublicData.List_Utenti.Count; i++)
            {
                items[i] = PublicData.List_Utenti[i].LOGIN;
            }

            ListAdapter = new ArrayAdapter<String>(Activity, Resource.Layout.VWlv_Listautenti, items);
        }

        public void SelectPosition(int position)
        {
            ListView lv = ListView;

            // -1 checks no row and clears the check on row 0.
            if (position != -1)
                lv.SetItemChecked(position, true); // Update the position in the list
            else
                lv.SetItemChecked(0, false); // Update the position in the list

            if (this.mDualFragments)
            {
                UpdateUtente(position);
            }
            else if (this.formGestione == FormGestione.UTENTI)
            {
                // Launch a new activity with the form
                Intent iListaFlussoForm = new Intent(this._context, typeof(ac_Utente));

                // With no position an empty login is sent, e.g. position -1 sends "".
                string cod_cliente = "";
                if (position != -1)
                    cod_cliente = items[position];

                iListaFlussoForm.PutExtra("utente", cod_cliente);
                // Request code 0; the result arrives in OnActivityResult, which reloads the list.
                StartActivityForResult(iListaFlussoForm, 0);
            }
            else if (this.formGestione == FormGestione.PASSWORD)
            {
                // Launch a new activity with the form
                Intent iListaFlussoForm = new Intent(this._context, typeof(ac_PasswordContent));

                string cod_cliente = "";
                if (position != -1)
                    cod_cliente = items[position];

                iListaFlussoForm.PutExtra("utente", cod_cliente);
                StartActivityForResult(iListaFlussoForm, 0);
            }
        }

        public int getPositionSelect()
        {
            return mCurPosition;
        }



        /// <summary>
        /// Same routing as SelectPosition but driven by the stored mCurPosition; the password check
        /// is a separate if, yet formGestione holds one value, so at most one activity starts.
        /// </summary>
        public void SelectPositionOld()
        {
            ListView lv = ListView;

            if (mCurPosition != -1)
                lv.SetItemChecked(mCurPosition, true); // Update the position in the list
            else
                lv.SetItemChecked(0, false); // Update the position in the list

            if (this.mDualFragments)
            {
                UpdateUtente(mCurPosition);
            }
            else if (this.formGestione == FormGestione.UTENTI)
            {
                // Launch a new activity with the form
                Intent iListaFlussoForm = new Intent(this._context, typeof(ac_Utente));

                string cod_cliente = "";
                if (mCurPosition != -1)
                    cod_cliente = items[mCurPosition];

                iListaFlussoForm.PutExtra("utente", cod_cliente);
                StartActivityForResult(iListaFlussoForm, 0);
            }

            if (this.formGestione == FormGestione.PASSWORD)
            {
                // Launch a new activity with the form
                Intent iListaFlussoForm = new Intent(this._context, typeof(ac_PasswordContent));

                string cod_cliente = "";
                if (mCurPosition != -1)
                    cod_cliente = items[mCurPosition];

                iListaFlussoForm.PutExtra("utente", cod_cliente);
                StartActivityForResult(iListaFlussoForm, 0);
            }
        }


        public int GetPosition()
        {
            return mCurPosition;
        }


        private void UpdateUtente(int position)
        {
            // Both editors are looked up by id; the user form takes precedence, and the password
            // form is used when the user form is not in the layout.
            fgUtentiformUtente form = (fgUtentiformUtente)FragmentManager.FindFragmentById(Resource.Id.fgUtentiformUtente);
            fgformPassword formP = (fgformPassword)FragmentManager.FindFragmentById(Resource.Id.fgformPassword);
            if (form != null)
            {
                // If form is available, we can update it
                if (position != -1)
                    form.CaricaUtente(items[position]);
                else
                    form.NuovoUtente();
            }
            else 
            {
                formP.CaricaPassword(items[position]);
            }

            // Stored only after the form is filled, so GetPosition and getPositionSelect report
            // the row now shown.
            mCurPosition = position; // Save the selected position
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }


		/// <summary>
		/// Drag shadow that paints a theme drawable behind the dragged view's own image.
		/// </summary>
		private class MyDragShadowBuilder : View.DragShadowBuilder
		{
			private Drawable mShadow;
			public MyDragShadowBuilder(View v) : base(v)
			{
				TypedArray a = v.Context.ObtainStyledAttributes(Resource.Styleable.AppTheme);
				// Reads the drawable at index 1 of the AppTheme styled attributes and sizes it to
				// the view's width and height.
				mShadow = a.GetDrawable(1);
				mShadow.Callback = v;

				mShadow.SetBounds(0, 0, v.Width, v.Height);
				// The attribute array is recycled only after the drawable has been taken from it.
				a.Recycle();
			}

			public override void OnDrawShadow(Canvas canvas)
			{
				base.OnDrawShadow(canvas);
				mShadow.Draw(canvas);

				// The view is drawn after the drawable, so it appears on top of it.
				View.Draw(canvas);
			}

		}


		/// <summary>
		/// Chooses which editor a selection opens: the user form or the password form.
		/// </summary>
		public enum FormGestione
        {
            UTENTI = 0,
            PASSWORD = 1,
        }
    }
}
