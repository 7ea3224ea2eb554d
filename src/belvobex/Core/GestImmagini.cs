/*
 * Shows an image in an ImageView or ImageSwitcher, downloading it first when needed.
 * VisualizzaImmagineURI either starts an asynchronous WebClient download or goes straight to
 * VisualizzaImmagineFILE. The download handler decodes the bytes, saves them as PNG over the
 * destination file on the UI thread, and then shows that file, so the view is always fed from the
 * file on disk.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.IO;
using System.Net;
using belvobex.Core;
using Java.Lang;

namespace belvobex.Core
{
    class GestImmagini
    {
        /// <summary>
        /// iMview must be an ImageView or an ImageSwitcher. ConToastMessErr controls only the
        /// toasts for download and decode failures.
        /// </summary>
        public static void VisualizzaImmagineURI(Activity activity, string URI, string NomeFILEDestinazione, bool Sovrascrivi, object iMview, bool ConToastMessErr )
        {
            // Downloads when the file is missing, or when it exists and overwriting is allowed.
            // Otherwise the cached file is shown directly.
            if((System.IO.File.Exists(NomeFILEDestinazione) & Sovrascrivi) 
               || !System.IO.File.Exists(NomeFILEDestinazione) 
               )
            {
                WebClient wc = new WebClient();
                // The lambda captures the activity, the target path and the view, so the static
                // handler receives them along with the event arguments.
                wc.DownloadDataCompleted += (s, e) => wc_DownloadCompleted(s, e, activity, NomeFILEDestinazione, iMview, ConToastMessErr);

                wc.DownloadDataAsync(new System.Uri(URI));
            }
            else
            {
                GestImmagini.VisualizzaImmagineFILE(activity, NomeFILEDestinazione, iMview);
            }
        }

        static void wc_DownloadCompleted(object sender, DownloadDataCompletedEventArgs e, Activity activity, string imagePath, object iMview, bool ConToastMessErr)
        {
            // A failed download leaves any existing file untouched and shows nothing.
            if (e.Error != null)
            {
                if (ConToastMessErr)
                {
                    // The toast is posted to the UI thread because this handler is not guaranteed
                    // to run on it.
                    activity.RunOnUiThread(() => Android.Widget.Toast.MakeText(activity, "Immagine non disponibile " + e.Error.Message, Android.Widget.ToastLength.Short).Show());
                }

                return;
            }
            // Data that does not decode as an image produces a null Bitmap, and this case is also
            // reported only as a toast.
            Bitmap bm = BitmapFactory.DecodeByteArray(e.Result, 0, e.Result.Length);
            if (bm == null)
            {
                if (ConToastMessErr)
                {
                    activity.RunOnUiThread(() => Android.Widget.Toast.MakeText(activity, "Immagine non disponibile " + imagePath, Android.Widget.ToastLength.Short).Show());
                }

                return;
            }
            activity.RunOnUiThread(() =>
            {
                //SAVE IMAGE TO DISK

                Stream stream = null;
                stream = new System.IO.FileStream(imagePath, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None); 
                // Whatever format was downloaded, the file is stored as PNG. The quality value of
                // 100 has no effect on PNG's lossless output.
                bm.Compress(Bitmap.CompressFormat.Png, 100, stream);
                stream.Flush();
                stream.Close();

                //SHOW IMAGE FROM DISK
                VisualizzaImmagineFILE(activity, imagePath, iMview);
                
            }
            );

        }
        public static void VisualizzaImmagineFILE(Activity activity, string imagePath, object iMview)
        {
            // A missing file always shows a toast, whatever the caller's toast setting.
            if (System.IO.File.Exists(imagePath))
            {
                // Any ImageView, subclasses included, is shown as an ImageView. Any other view
                // type is cast to ImageSwitcher.
                if (iMview is ImageView)
                {
                    ((ImageView)iMview).Visibility = ViewStates.Visible;
                    Android.Net.Uri u = Android.Net.Uri.FromFile(new Java.IO.File(imagePath));
                    ((ImageView)iMview).SetImageURI(u);
                }
                else
                {
                    ((ImageSwitcher)iMview).Visibility = ViewStates.Visible;
                    Android.Net.Uri u = Android.Net.Uri.FromFile(new Java.IO.File(imagePath));
                    ((ImageSwitcher)iMview).SetImageURI(u);
                }
            }
            else
            {
                Android.Widget.Toast.MakeText(activity, "Immagine non disponibile " + imagePath, Android.Widget.ToastLength.Short).Show();
            }
        }
    }
}
