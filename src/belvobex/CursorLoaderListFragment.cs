/*
 * A list fragment that, once its activity is created, removes any loader registered under id 0.
 */
using Android.App;
using Android.Database;
using Android.OS;

namespace belvobex
{
    public class CursorLoaderListFragment : ListFragment
    {
        public override void OnActivityCreated (Bundle savedInstanceState)
        {
            base.OnActivityCreated (savedInstanceState);

            // If no loader with id 0 exists, this call does nothing.
            LoaderManager.DestroyLoader (0);
        }

    }
}
