/*
 * Wraps a LocationService in a Binder so a bound client can reach the service through it.
 * ServiceConnectedEventArgs carries the IBinder in event arguments.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;

namespace belvobex
{
    public class LocationServiceBinder : Binder
    {
        protected LocationService service;
        public LocationService Service { get { return service; } }
        public bool IsBound { get; set; }

        public LocationServiceBinder(LocationService service)
        {
            this.service = service;
        }

    }


    public class ServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }


}
