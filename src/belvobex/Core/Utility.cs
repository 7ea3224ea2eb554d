/*
 * Sets a ListView's height to the sum of its measured item heights plus dividers, then requests
 * relayout.
 */
using System;
using Android.Widget;
using Android.Views;

namespace belvobex.Core
{
    public class Utility
    {
        public static void setListViewHeightBasedOnChildren(ListView listView)
        {
            IListAdapter listAdapter = listView.Adapter;

            if (listAdapter == null)
            {
                return;
            }

            int totalHeight = 0;
            int listWidth = listView.Width;
            int listviewWidth2 = View.MeasureSpec.MakeMeasureSpec(listWidth, MeasureSpecMode.AtMost);

            for (int i = 0; i < listAdapter.Count; i++)
            {
                View listItem = listAdapter.GetView(i, null, listView);
                // Height spec 0 is unspecified mode, so each item reports its natural height
                // within the list's width.
                listItem.Measure(listviewWidth2, 0);
                totalHeight += listItem.MeasuredHeight;
            }

            ViewGroup.LayoutParams paramsListview = listView.LayoutParameters;
            // n items have n-1 dividers: 4 items with 2px dividers add 6px; an empty adapter adds
            // 0.
            int totalDividerHeight = listView.DividerHeight * Math.Max(0, listAdapter.Count - 1);
            paramsListview.Height = totalHeight + totalDividerHeight;
            listView.LayoutParameters = paramsListview;
            listView.RequestLayout();
        }
    }
}
