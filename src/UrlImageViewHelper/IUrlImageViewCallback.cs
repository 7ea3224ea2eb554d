/*
 * Callback receiving the ImageView, loaded Drawable, URL and a from-cache flag.
 */
using Android.Graphics.Drawables;
using Android.Widget;

namespace UrlImageViewHelper
{
    public interface IUrlImageViewCallback
    {
        void OnLoaded(ImageView imageView, Drawable loadedDrawable, string url, bool loadedFromCache);
    }
}
