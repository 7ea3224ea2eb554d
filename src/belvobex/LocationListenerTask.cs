/*
 * Gets one location as a task by registering with the best enabled coarse provider and completing
 * a TaskCompletionSource from the first callback. getLocationAsync awaits that task and then
 * unregisters the listener. If no provider is enabled, the task completes with null straight away.
 */
using Android.Locations;
using Java.Lang;
using System.Threading.Tasks;
using Android.Runtime;

namespace belvobex
{
    class LocationListenerTask : Java.Lang.Object, ILocationListener
    {
        protected LocationManager locationManager;
        /// <summary>
        /// Replaced on each UpdateLocation call; OnLocationChanged completes whichever source is
        /// current.
        /// </summary>
        TaskCompletionSource<Android.Locations.Location> tcs;

        public LocationListenerTask()
        {

        }


        public Location getLocation()
        {
            getLocationAsync();
            return null;
        }

        public async Task<Location> getLocationAsync()
        {
            Location l = await UpdateLocation();
            // Runs once the first location or the null result arrives, so no further callbacks
            // reach the completed source.
            locationManager.RemoveUpdates(this);
            return l;
        }

        private Task<Location> UpdateLocation()
        {
            tcs = new TaskCompletionSource<Android.Locations.Location>();

            locationManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.LocationService) as LocationManager;

            // imposto requisiti provider
            Criteria criteria = new Criteria();
            // devo coarse
            criteria.Accuracy = Accuracy.Coarse;
            criteria.PowerRequirement = Power.Medium;

            // ottengo miglior provider
            string provider = locationManager.GetBestProvider(criteria, true);

            // Requests updates every 120000 ms or 100 metres, but only the first callback matters
            // here.
            if (provider != null && locationManager.IsProviderEnabled(provider))
            {
                // interrogo provider
                locationManager.RequestLocationUpdates(provider, 120000, 100, this);

                if (locationManager != null)
                {
                    locationManager.GetLastKnownLocation(provider);
                }
            }
            else
            {
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }

        // EVENT METHODS
        public void OnLocationChanged(Location location)
        {
            try
            {
                // SetResult throws once the task is already complete, so the catch turns later
                // callbacks into no-ops.
                tcs.SetResult(location);
            }
            catch (System.Exception) { }
        }

        public void OnProviderDisabled(string provider) { }


        public void OnProviderEnabled(string provider) { }


        public void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras) { }
    }
}
