/*
 * Shows an image from a URL in an Android ImageView, with a short-lived in-memory cache and a
 * guard against out-of-order results. Every overload sets the default image and then calls Carica.
 * Carica records the URL as the view's latest request and uses a fresh cache entry if one exists;
 * otherwise it downloads and decodes on a pool thread, stores the result with its time, and posts
 * back to the view. Three static lock-guarded maps hold the shared state: drawables by URL,
 * download times by URL, and the latest URL per view.
 */
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Media;
using Android.Graphics;
using Android.Content;


namespace UrlImageViewHelper
{
    /// <summary>
    /// Each overload forwards unchanged to the UrlImageViewHelper method with the same parameters.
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
    /// Loads an image from a url into an ImageView: the default image is shown at once, the
    /// download runs in the background and the image is set on the UI thread. Downloaded images
    /// are kept in memory for cacheDurationMs (three days unless given); the callback hears of
    /// every load.
    /// </summary>
    public static class UrlImageViewHelper
    {
        /// <summary>
        /// 3 × 24 × 60 × 60 × 1000 = 259,200,000 milliseconds.
        /// </summary>
        public const long CACHE_DURATION_THREE_DAYS = 3L * 24 * 60 * 60 * 1000;

        /// <summary>
        /// cache and scaricati are keyed by URL and written one after the other after a successful
        /// download. richieste holds the last URL asked for each view.
        /// </summary>
        private static HashTable<string, Drawable> cache = new HashTable<string, Drawable>();
        private static HashTable<string, System.DateTime> scaricati = new HashTable<string, System.DateTime>();
        private static HashTable<ImageView, string> richieste = new HashTable<ImageView, string>();

        public static void SetUrlDrawable(ImageView imageView, string url, int defaultResource)
        {
            // Overloads without a duration use three days, and those without a callback pass null.
            SetUrlDrawable(imageView, url, defaultResource, CACHE_DURATION_THREE_DAYS, null);
        }

        public static void SetUrlDrawable(ImageView imageView, string url)
        {
            // The null literal can only bind to the Drawable overload, because int cannot be null.
            // SetImageDrawable(null) clears the view until a load succeeds.
            SetUrlDrawable(imageView, url, null, CACHE_DURATION_THREE_DAYS, null);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, Drawable defaultDrawable)
        {
            SetUrlDrawable(imageView, url, defaultDrawable, CACHE_DURATION_THREE_DAYS, null);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, int defaultResource, long cacheDurationMs)
        {
            SetUrlDrawable(imageView, url, defaultResource, cacheDurationMs, null);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, Drawable defaultDrawable, long cacheDurationMs)
        {
            SetUrlDrawable(imageView, url, defaultDrawable, cacheDurationMs, null);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, IUrlImageViewCallback callback)
        {
            SetUrlDrawable(imageView, url, null, CACHE_DURATION_THREE_DAYS, callback);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, Drawable defaultDrawable, IUrlImageViewCallback callback)
        {
            SetUrlDrawable(imageView, url, defaultDrawable, CACHE_DURATION_THREE_DAYS, callback);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, int defaultResource, long cacheDurationMs, IUrlImageViewCallback callback)
        {
            // The default is set before Carica, so a cache hit inside Carica replaces it at once.
            imageView.SetImageResource(defaultResource);
            Carica(imageView, url, cacheDurationMs, callback);
        }

        public static void SetUrlDrawable(ImageView imageView, string url, Drawable defaultDrawable, long cacheDurationMs, IUrlImageViewCallback callback)
        {
            imageView.SetImageDrawable(defaultDrawable);
            Carica(imageView, url, cacheDurationMs, callback);
        }

        private static void Carica(ImageView imageView, string url, long cacheDurationMs, IUrlImageViewCallback callback)
        {
            // Null or empty URL: the default stays, richieste is not updated and no callback runs.
            // A download still pending for this view can therefore still land on it.
            if (string.IsNullOrEmpty(url))
                return;
            // Recorded before the cache check, so even a cache hit overrides any download still
            // pending for this view.
            richieste.Put(imageView, url);

            Drawable inCache = cache.Get(url);
            // An entry is fresh if it is younger than cacheDurationMs. With the three-day default,
            // an image fetched 80 hours ago (288,000,000 ms) is stale and is fetched again.
            // Because the duration is given per call, the same entry can be fresh for one caller
            // and stale for another. Stale entries stay in the map until a later download
            // overwrites them.
            if (inCache != null && (System.DateTime.Now - scaricati.Get(url)).TotalMilliseconds < cacheDurationMs)
            {
                imageView.SetImageDrawable(inCache);
                // The true argument tells the callback the drawable came from the cache.
                if (callback != null)
                    callback.OnLoaded(imageView, inCache, url, true);
                return;
            }

            // The download runs on a pool thread, where .Result blocks that thread and not the UI
            // thread.
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                Drawable scaricato = null;
                try
                {
                    // A new HttpClient is used for each download. Any exception in fetching or
                    // decoding is caught and leaves scaricato null.
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        byte[] dati = client.GetByteArrayAsync(url).Result;
                        // DecodeByteArray returns null for bytes it cannot decode, which also
                        // leaves scaricato null.
                        Bitmap bitmap = BitmapFactory.DecodeByteArray(dati, 0, dati.Length);
                        if (bitmap != null)
                            scaricato = new BitmapDrawable(bitmap);
                    }
                }
                catch (System.Exception)
                {
                }
                // Only successful loads are cached, so a URL that failed is tried again on the
                // next call.
                if (scaricato != null)
                {
                    cache.Put(url, scaricato);
                    scaricati.Put(url, System.DateTime.Now);
                }
                // Post runs the block on the view's UI thread, where views may be changed.
                imageView.Post(() =>
                {
                    // A later request for the same view wins over this one.
                    if (richieste.Get(imageView) != url)
                        return;
                    // After a failure the view keeps the default, but the callback still runs with
                    // a null drawable and false.
                    if (scaricato != null)
                        imageView.SetImageDrawable(scaricato);
                    if (callback != null)
                        callback.OnLoaded(imageView, scaricato, url, false);
                });
            });
        }
    }

    /// <summary>
    /// Dictionary guarded by a per-instance lock. Get returns default(TValue) for a missing key
    /// (null for drawables and strings, DateTime.MinValue for times) instead of throwing.
    /// </summary>
    public class HashTable<TKey, TValue>
    {
        public void Put(TKey key, TValue value)
        {
            lock (lockObj)
            {
                // The check and the write happen under one lock, so two concurrent Puts of the
                // same key cannot both reach Add and throw.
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
                // A missing key is ignored, because Dictionary.Remove returns false rather than
                // throwing.
                hashset.Remove(key);
            }
        }

        private object lockObj = new object();
        private Dictionary<TKey, TValue> hashset = new Dictionary<TKey, TValue>();
    }
}
