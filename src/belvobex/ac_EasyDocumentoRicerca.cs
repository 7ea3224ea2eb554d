using System;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_EasyDocumento
    {
        /// <summary>
        /// The search box filters the article list as the agent types, once at least
        /// RicercaArticoliNCharStartQuery characters are typed (or the box is emptied).
        /// </summary>
        void SetupSearchView()
        {
            mSearchArticoli.SetIconifiedByDefault(true);
            mSearchArticoli.SetOnQueryTextListener(this);
            mSearchArticoli.SubmitButtonEnabled = false;
            mSearchArticoli.SetQueryHint("Cerca Articolo");
            mSearchArticoli.SetOnCloseListener(this);
        }

        public bool OnClose()
        {
            return false;
        }

        public bool OnQueryTextChange(string newText)
        {
            string testo = newText ?? "";
            if (testo.Trim().Length == 0 || testo.Trim().Length >= RicercaArticoliNCharStartQuery)
            {
                listAdapterArticoli.FilterList(testo);
                listAdapterArticoli.NotifyDataSetChanged();
                ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count;
            }
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            OnQueryTextChange(query);
            return false;
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
        }

        /// <summary>
        /// While the list scrolls the rows skip their costly figures; when it stops they are drawn
        /// in full.
        /// </summary>
        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            mBusy = scrollState != ScrollState.Idle;
            ArticoliBaseItemListAdapter.mBusy = mBusy;
            if (listAdapterArticoli != null)
                listAdapterArticoli.NotifyDataSetChanged();
        }
    }
}
