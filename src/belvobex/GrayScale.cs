/*
 * Shows one photo from external storage next to three grayscale versions of it. OnCreate loads the
 * photo into bitmap_Source and passes it to each converter, and each result goes into its own
 * ImageView. The two private methods draw the source through a color filter onto a new RGB565
 * bitmap. The third result comes from a dithering routine in ZE_StampaBluethooth, whose bytes are
 * decoded back into a bitmap.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZE_StampaBluethooth;

namespace belvobex
{
    [Activity(Label = "My Activity")]
    public class GrayScale : Activity
    {
        //https://stackoverflow.com/questions/12218975/convert-bitmap-image-to-pure-black-and-white-android


        //Views
        ImageView imageView_Source;
        /// <summary>
        /// Each of these views shows one of the three grayscale variants, in the order they are
        /// filled in OnCreate.
        /// </summary>
        ImageView imageView_Gray;
        ImageView imageView_Gray2;
        ImageView imageView_Gray3;

        //Bitmap
        Bitmap bitmap_Source;
        Bitmap bitmap_Dest;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.GrayScale);
            imageView_Source = FindViewById<ImageView>(Resource.Id.img_source);
            imageView_Gray = FindViewById<ImageView>(Resource.Id.img_gray);
            imageView_Gray2 = FindViewById<ImageView>(Resource.Id.img_gray2);
            imageView_Gray3 = FindViewById<ImageView>(Resource.Id.img_gray3);

            // DecodeFile returns null if the file is missing or cannot be decoded; in that
            // case nothing further is drawn.
            string inpath = Android.OS.Environment.ExternalStorageDirectory + "/Prova.jpg";
            //Set source ImageViewe
            bitmap_Source = BitmapFactory.DecodeFile(inpath);
            // All three conversions read bitmap_Source, so this check has to come before any of
            // them.
            if (bitmap_Source == null)
                return;
            imageView_Source.SetImageBitmap(bitmap_Source);

            //Use ColorMatrixColorFilter
            //https://stackoverflow.com/questions/4318732/how-to-convert-full-color-png-image-to-gray-scale-programmatically
            imageView_Gray.SetImageBitmap(getGrayscale_ColorMatrixColorFilter(bitmap_Source));


            //Use Custom Color Matrix
            //http://stackoverflow.com/questions/10189101/creating-an-alpha-bitmap-programmatically/10190059#10190059
            imageView_Gray2.SetImageBitmap(getGrayscale_custom_matrix(bitmap_Source));





            //Use Dither
            //https://stackoverflow.com/questions/16103974/equivalent-of-php-imagedither-function-in-java

            //See : ZE_StampaBluethooth.cs
            byte[] dithr = ZE_StampaBluethooth.ZE_StampaBluethooth.getDitheredImage(bitmap_Source, bitmap_Source.Width, bitmap_Source.Height);
            // The dithering routine returns encoded image bytes, not a Bitmap, so they are decoded
            // again before display.
            imageView_Gray3.SetImageBitmap(BitmapFactory.DecodeByteArray(dithr, 0, dithr.Length));

        }



        private Bitmap getGrayscale_ColorMatrixColorFilter(Bitmap src)
        {
            int width, height;
            height = src.Height;
            width = src.Width;

            // RGB565 stores no alpha channel, so any transparency in the source is lost in the
            // result.
            Bitmap bmpGrayscale = Bitmap.CreateBitmap(width, height, Bitmap.Config.Rgb565);
            Canvas c = new Canvas(bmpGrayscale);
            Paint paint = new Paint();
            ColorMatrix cm = new ColorMatrix();
            // Saturation 0 removes all color, so each pixel's red, green and blue channels end up
            // equal.
            cm.SetSaturation(0);
            ColorMatrixColorFilter f = new ColorMatrixColorFilter(cm);
            paint.SetColorFilter(f);
            // Drawing at 0,0 onto a bitmap of the same size copies the whole image through the
            // filter.
            c.DrawBitmap(src, 0, 0, paint);
            return bmpGrayscale;
        }

        private Bitmap getGrayscale_custom_matrix(Bitmap src)
        {

            //http://stackoverflow.com/questions/10189101/creating-an-alpha-bitmap-programmatically/10190059#10190059

            int width, height;
            height = src.Height;
            width = src.Width;

            // This is a 4x5 matrix with one row each for red, green, blue and alpha. The first
            // three rows are identical, so every color channel gets the same weighted sum. For
            // example, a pixel of 200,100,50 gives 0.3*200 + 0.59*100 + 0.11*50 = 124.5 in each
            // channel. The last row passes alpha through unchanged.
            float[] matrix = new float[]{ 
                                0.3f, 0.59f, 0.11f, 0, 0, 
                                0.3f, 0.59f, 0.11f, 0, 0, 
                                0.3f, 0.59f, 0.11f, 0, 0, 
                                0, 0, 0, 1, 0, 
                            };

            Bitmap bmpGrayscale = Bitmap.CreateBitmap(width, height, Bitmap.Config.Rgb565);
            Canvas c = new Canvas(bmpGrayscale);
            Paint paint = new Paint();
            ColorMatrixColorFilter f = new ColorMatrixColorFilter(matrix);
            paint.SetColorFilter(f);
            c.DrawBitmap(src, 0, 0, paint);



            return bmpGrayscale;
        }


    }

}
