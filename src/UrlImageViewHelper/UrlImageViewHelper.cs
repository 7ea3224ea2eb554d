using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Media;
using Android.Graphics;
using Android.Content;


namespace UrlImageViewHelper
{
    /// <summary>
    /// Extension forms of the UrlImageViewHelper.SetUrlDrawable overloads. Each passes every
    /// argument unchanged, so defaults and caching are decided there.
    /// </summary>
    public static class ExtensionMethods
    {
        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultResource);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, Drawable defaultDrawable)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultDrawable);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource, long cacheDurationMs)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultResource, cacheDurationMs);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, Drawable defaultDrawable, long cacheDurationMs)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultDrawable, cacheDurationMs);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, IUrlImageViewCallback callback)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, callback);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, Drawable defaultDrawable, IUrlImageViewCallback callback)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultDrawable, callback);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource, long cacheDurationMs, IUrlImageViewCallback callback)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultResource, cacheDurationMs, callback);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, Drawable defaultDrawable, long cacheDurationMs, IUrlImageViewCallback callback)
        {
            UrlImageViewHelper.SetUrlDrawable(imageView, url, defaultDrawable, cacheDurationMs, callback);
        }
    }

    /// <summary>
    /// Dictionary behind one private lock. Every operation holds the lock for its whole body, so
    /// concurrent Put, Get and Remove are serialized.
    /// </summary>
    public class HashTable<TKey, TValue>
    {
        /// <summary>
        /// Inserts or overwrites, so the last Put for a key wins. A null key makes the Dictionary
        /// throw.
        /// </summary>
        public void Put(TKey key, TValue value)
        {
            lock (lockObj)
            {
                if (hashset.ContainsKey(key))
                {
                    hashset[key] = value;
                }
                else
                {
                    hashset.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Returns default(TValue) for a missing key, so a missing entry looks the same as a stored
        /// default.
        /// </summary>
        public TValue Get(TKey key)
        {
            TValue r = default(TValue);
            lock (lockObj)
            {
                if (hashset.ContainsKey(key))
                {
                    r = hashset[key];
                }
            }
            return r;
        }

        public void Remove(TKey key)
        {
            lock (lockObj)
            {
                // Removing a key that is absent does nothing.
                hashset.Remove(key);
            }
        }

        private object lockObj = new object();
        private Dictionary<TKey, TValue> hashset = new Dictionary<TKey, TValue>();
    }
}
