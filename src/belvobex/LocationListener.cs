/*
 * Tracks the device's latest position in static fields that every instance shares. The
 * PROVIDERACCURACY string picks which providers UpdateLocation registers this listener with: the
 * best coarse one, the best fine one, both, or none. Android then calls OnLocationChanged, which
 * copies the coordinates, provider name and local time into the static fields. The constructor
 * clears those fields and unregisters before any new request, and RemoveUpdateLocation stops the
 * updates.
 */
using System;
using Android.Locations;
using Android.OS;

namespace belvobex
{
    class LocationListener : Java.Lang.Object, ILocationListener 
    {
        protected LocationManager locationManager;
        /// <summary>
        /// Shared by all instances: only OnLocationChanged writes them and the constructor zeroes
        /// them, so readers see the last fix from any registered instance.
        /// </summary>
        public static double lat = 0, lon = 0;
        public static string provider = "";
        bool FirstUpdate=true;
        /// <summary>
        /// DateTime.MinValue means no fix has arrived since the last construction; otherwise it
        /// holds the local time of the latest fix.
        /// </summary>
        public static DateTime dataupd = DateTime.MinValue;
        /// <summary>
        /// Expected values are "NONE" (no updates), "NETWORK", "GPS" or "GPS_NETWORK"; any other
        /// value still fetches the manager but registers nothing.
        /// </summary>
        public string PROVIDERACCURACY="";

        public LocationListener(string PROVIDERACCURACY)
        {
            this.PROVIDERACCURACY=PROVIDERACCURACY;
            FirstUpdate = true;
            dataupd = DateTime.MinValue;
            lat = 0;
            lon = 0;
            provider ="";
            // Runs before any manager has been obtained, which relies on RemoveUpdateLocation
            // swallowing its exceptions.
            RemoveUpdateLocation();
        }

        public void UpdateLocation()
        {
            // Returns early so that no LocationManager is fetched when location is turned off.
            if (PROVIDERACCURACY=="NESSUNO") return;

            locationManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.LocationService) as LocationManager;

            switch (PROVIDERACCURACY)
            {
                case "NESSUNO":
                    break;

                case "NETWORK":
                    UpdateLocationNetwork();
                    break;

                case "GPS":
                    UpdateLocationGps();
                    break;

                // Registers this listener with both the best fine and the best coarse provider;
                // both write the same static fields, so the most recent callback wins.
                case "GPS_NETWORK":
                    UpdateLocationGps();
                    UpdateLocationNetwork();
                    break;
            }
        }

        void UpdateLocationNetwork()
        {
            // imposto requisiti provider
            Criteria criteria = new Criteria();
            // devo coarse
            criteria.Accuracy = Accuracy.Coarse;
            criteria.PowerRequirement = Power.Medium;
            // ottengo miglior provider
            string provider = locationManager.GetBestProvider(criteria, true);
            // Asks for updates at most every 2000 ms and after 1 metre of movement; with no
            // enabled matching provider nothing is registered and the fields keep their values.
            if (provider != null && locationManager.IsProviderEnabled(provider))
            {
                // interrogo provider
                locationManager.RequestLocationUpdates(provider, 2000, 1, this);

                if (locationManager != null)
                {
                    locationManager.GetLastKnownLocation(provider);
                }
            }
        }
        void UpdateLocationGps()
        {
            // imposto requisiti provider
            Criteria criteria = new Criteria();
            // devo fine
            criteria.Accuracy = Accuracy.Fine;
            criteria.PowerRequirement = Power.Medium;
            // ottengo miglior provider
            string provider = locationManager.GetBestProvider(criteria, true);

            if (provider != null && locationManager.IsProviderEnabled(provider))
            {
                // interrogo provider
                locationManager.RequestLocationUpdates(provider, 2000, 1, this);

                if (locationManager != null)
                {
                    locationManager.GetLastKnownLocation(provider);
                }
            }
        }

        public void RemoveUpdateLocation()
        {
            try
            {
                // Any exception is swallowed, so calling this before UpdateLocation has set
                // locationManager does not throw.
                locationManager.RemoveUpdates(this);
            }
            catch (Exception err) { }
        }

        // EVENT METHODS
        public void OnLocationChanged(Android.Locations.Location location)
        {
            // A null location is ignored, keeping the previous fix and timestamp.
            if (location != null)
            {
                lat = location.Latitude;
                lon = location.Longitude;
                provider = location.Provider;

                dataupd = DateTime.Now;
            }
        }

        public void OnProviderDisabled(string provider) { }


        public void OnProviderEnabled(string provider) { }


        public void OnStatusChanged(string provider, Availability status, Bundle extras) { }
    }
}
