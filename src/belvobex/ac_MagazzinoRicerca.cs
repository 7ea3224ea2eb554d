using System;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_Magazzino
    {
        /// <summary>
        /// The search box filters the warehouse articles by the typed words.
        /// </summary>
        void SetupSearchView()
        {
            mSearchArticoli.SetIconifiedByDefault(true);
            mSearchArticoli.SetOnQueryTextListener(this);
            mSearchArticoli.SubmitButtonEnabled = false;
            mSearchArticoli.SetQueryHint("Cerca Articolo");
            mSearchArticoli.SetOnCloseListener(this);
        }

        /// <summary>
        /// The title, and the loaded and shown articles in the subtitle.
        /// </summary>
        void SetSubTitle()
        {
            Title = Titolo;
            ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count;
        }

        public bool OnClose()
        {
            return false;
        }

        public bool OnQueryTextChange(string newText)
        {
            listAdapterArticoli.FilterList(newText ?? "");
            listAdapterArticoli.NotifyDataSetChanged();
            SetSubTitle();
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

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            mBusy = scrollState != ScrollState.Idle;
            if (listAdapterArticoli != null)
                listAdapterArticoli.NotifyDataSetChanged();
        }
    }
}
