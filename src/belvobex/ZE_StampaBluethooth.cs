using System;
using Android.Graphics;

namespace ZE_StampaBluethooth
{
    /// <summary>
    /// Image helpers of the Bluetooth printing.
    /// </summary>
    public static class ZE_StampaBluethooth
    {
        /// <summary>
        /// Turns an image into the black and white raster a thermal printer prints: gray levels
        /// are dithered (Floyd-Steinberg) and the dots are packed 8 to a byte, left to right,
        /// most significant bit first, each row padded to a whole byte; a set bit is a black dot.
        /// </summary>
        public static byte[] getDitheredImage(Bitmap bitmap, int width, int height)
        {
            float[,] grigio = new float[width, height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int c = bitmap.GetPixel(x, y);
                    grigio[x, y] = 0.299f * ((c >> 16) & 0xFF) + 0.587f * ((c >> 8) & 0xFF) + 0.114f * (c & 0xFF);
                }

            int bytesRiga = (width + 7) / 8;
            byte[] raster = new byte[bytesRiga * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    float vecchio = grigio[x, y];
                    float nuovo = vecchio < 128 ? 0 : 255;
                    float errore = vecchio - nuovo;
                    if (nuovo == 0)
                        raster[y * bytesRiga + x / 8] |= (byte)(0x80 >> (x % 8));
                    if (x + 1 < width) grigio[x + 1, y] += errore * 7 / 16;
                    if (y + 1 < height)
                    {
                        if (x > 0) grigio[x - 1, y + 1] += errore * 3 / 16;
                        grigio[x, y + 1] += errore * 5 / 16;
                        if (x + 1 < width) grigio[x + 1, y + 1] += errore * 1 / 16;
                    }
                }
            return raster;
        }
    }
}
