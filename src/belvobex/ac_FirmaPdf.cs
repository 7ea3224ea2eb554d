/*
 * Records touch strokes on the signature area as lists of points. On Conferma it draws them into
 * an in-memory 24-bit BMP and passes that image, the typed name and the JSON-decoded stamping
 * points to ZE_Pdf.Pdf.InserisciFirma. Only a stamping that succeeds sets the static flag and
 * closes with Ok. A failure shows an error dialog and keeps the screen open, so the user can try
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Signs a generated PDF ("FILEPDF"): the customer signs on the signature area and types the
    /// name, and "Conferma" stamps both onto the file at the points in "PUNTIFIRMA" and
    /// "PUNTINOMINATIVOFIRMA" (JSON lists of Pdf.PUNTI_IMMAGINI), then returns Ok. With
    /// "REPORTACCODAMENTO" the signed report is to be queued to the document, which the document
    /// screens read back from AcquisizioneFirmaReportAccodamento after the collection.
    /// </summary>
    [Activity(Label = "Firma", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_FirmaPdf : Activity
    {
        /// <summary>
        /// Static, so it outlives this activity; it is written only after a successful stamping and
        /// is never reset in this class.
        /// </summary>
        public static bool AcquisizioneFirmaReportAccodamento = false;

        const int CONFERMA = 1;
        const int CANCELLA = 2;

        // Strokes drawn on the signature area, each a list of points in view coordinates.
        readonly List<List<float[]>> tratti = new List<List<float[]>>();
        View areaFirma;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.FirmaPdf);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            Title = Path.GetFileName(Intent.GetStringExtra("FILEPDF") ?? "");

            areaFirma = FindViewById(Resource.Id.signatureView);
            areaFirma.Touch += (s, e) =>
            {
                // A Down event starts a new stroke, and later events append to the last stroke;
                // points arriving before any Down are dropped by the Count check.
                if (e.Event.Action == MotionEventActions.Down)
                    tratti.Add(new List<float[]>());
                if (tratti.Count > 0)
                    tratti[tratti.Count - 1].Add(new float[] { e.Event.GetX(), e.Event.GetY() });
                // Marking the event handled keeps the rest of the gesture coming to this view.
                e.Handled = true;
            };
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, CONFERMA, 0, "Conferma");
            menu.Add(0, CANCELLA, 1, "Cancella firma");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case CONFERMA:
                    Conferma();
                    break;
                case CANCELLA:
                    // Only the recorded points are cleared; the typed name is kept.
                    tratti.Clear();
                    break;
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }

        void Conferma()
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            // At least one stroke is required, and ImmagineFirma depends on this because Max over
            // an empty sequence throws.
            if (tratti.Count == 0)
            {
                AlertMessage.ShowDialog("Apporre la firma prima di confermare", ft, AlertMessage.TipoAlert.Avviso);
                return;
            }
            try
            {
                // Missing extras fall back to "[]", which gives empty point lists rather than
                // null.
                List<ZE_Pdf.Pdf.PUNTI_IMMAGINI> puntiFirma = JsonConvert.DeserializeObject<List<ZE_Pdf.Pdf.PUNTI_IMMAGINI>>(Intent.GetStringExtra("PUNTIFIRMA") ?? "[]");
                List<ZE_Pdf.Pdf.PUNTI_IMMAGINI> puntiNominativo = JsonConvert.DeserializeObject<List<ZE_Pdf.Pdf.PUNTI_IMMAGINI>>(Intent.GetStringExtra("PUNTINOMINATIVOFIRMA") ?? "[]");
                string nominativo = FindViewById<EditText>(Resource.Id.txt_nominativo_firma).Text;

                ZE_Pdf.Pdf.InserisciFirma(Intent.GetStringExtra("FILEPDF"), nominativo, ImmagineFirma(), Path.GetTempPath(), puntiFirma, puntiNominativo);

                // A value other than "1" clears a flag left over from an earlier signature.
                AcquisizioneFirmaReportAccodamento = Intent.GetStringExtra("REPORTACCODAMENTO") == "1";
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante l'inserimento della firma nel pdf: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// The strokes as a black on white image (24-bit BMP) of the size of the signature area.
        /// </summary>
        byte[] ImmagineFirma()
        {
            // The image is at least the size of the area and grows to cover any point outside it
            // plus a 2-pixel margin; for example, a 300-wide area with a point at x 310.4 gives w
            // 312.
            int w = Math.Max(areaFirma.Width, (int)tratti.SelectMany(t => t).Max(p => p[0]) + 2);
            int h = Math.Max(areaFirma.Height, (int)tratti.SelectMany(t => t).Max(p => p[1]) + 2);
            // BMP rows are padded to a multiple of 4 bytes; for example, w 301 gives 903 bytes,
            // and (903+3)/4*4 rounds that up to 904.
            int riga = (w * 3 + 3) / 4 * 4;
            byte[] pixel = Enumerable.Repeat((byte)255, riga * h).ToArray();

            Action<int, int> punto = (x, y) =>
            {
                if (x < 0 || y < 0 || x >= w || y >= h) return;
                // BMP rows are stored bottom-up, so y is flipped, and each pixel takes 3 bytes;
                // setting all three to 0 makes it black on the white background.
                int i = (h - 1 - y) * riga + x * 3;
                pixel[i] = pixel[i + 1] = pixel[i + 2] = 0;
            };
            foreach (List<float[]> tratto in tratti)
            {
                for (int i = 0; i < tratto.Count; i++)
                {
                    // Each point is joined to the one before it, and the first point is paired
                    // with itself, so a one-point stroke still leaves a dot.
                    float[] a = tratto[Math.Max(i - 1, 0)], b = tratto[i];
                    // There is one sample per pixel along the longer axis; for example, from
                    // (10,10) to (14,12) gives passi 5 and samples k 0 to 5.
                    int passi = (int)Math.Max(Math.Abs(b[0] - a[0]), Math.Abs(b[1] - a[1])) + 1;
                    for (int k = 0; k <= passi; k++)
                        punto((int)(a[0] + (b[0] - a[0]) * k / passi), (int)(a[1] + (b[1] - a[1]) * k / passi));
                }
            }

            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // File header: "BM", total size, reserved 0, and pixel data starting at 54, which
                // is the 14-byte file header plus the 40-byte info header.
                bw.Write((byte)'B'); bw.Write((byte)'M');
                bw.Write(54 + pixel.Length); bw.Write(0); bw.Write(54);
                // Info header: size 40, width, and a positive height (which marks bottom-up rows),
                // then 1 plane and 24 bits per pixel.
                bw.Write(40); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)24);
                // No compression, the pixel data size, 2835 pixels per metre (about 72 dpi) on
                // both axes, and no palette.
                bw.Write(0); bw.Write(pixel.Length); bw.Write(2835); bw.Write(2835); bw.Write(0); bw.Write(0);
                bw.Write(pixel);
                bw.Flush();
                return ms.ToArray();
            }
        }
    }
}
