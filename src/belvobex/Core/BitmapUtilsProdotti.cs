/*
 * Finds, downloads and shows product images for an article code and up to two variants. Each
 * lookup builds a file name from the code and variants, appends it to a local folder and to a
 * remote base URI with the same extension, and uses the local file if it exists. Otherwise
 * DownloadImage fetches the remote bytes, downsamples them and saves them as JPEG at the local
 * path. DisplayImage then decodes the file on the UI thread into an ImageView or ImageSwitcher,
 * and SetTagObject stores the chosen name in the view's Tag for later use. FetchImageOld and
 * FetchImage share the static result field, and FetchImageFromUrl raises IsBusy while it runs.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using RENRIRIA.BL.Managers;
using Android.Views;

namespace belvobex.Core
{
    class BitmapUtilsProdotti
    {
        /// <summary>
        /// FetchImageFromUrl sets this on entry and clears it on each of its normal exits. No other
        /// code in this class reads or writes it.
        /// </summary>
        public static bool IsBusy = false;

        /// <summary>
        /// Outcome of the latest lookup. FetchImageOld's worker and FetchImage write it, and
        /// FetchImageOld's continuation reads it. A single static field serves every caller and
        /// every call.
        /// </summary>
        static bool result = false;


        /// <summary>
        /// Tries candidate names from most to least specific and stops at the first that exists
        /// locally, either already or after a download. The outcome reaches the caller only through
        /// callback. The variants are never null-checked, because they are passed straight to Trim.
        /// </summary>
        public static void FetchImageOld(Activity activity, string PathImmagini, string PathURI, object iMview, string codicearticolo, string variante1, string variante2, string estensioneImage, Action<bool> callback)
        {
            // The lookup runs as a background task, so the blocking downloads stay off the
            // caller's thread. ContinueWith without options fires whether the task completed or
            // faulted, and passes the static result to callback.
            Task.Factory.StartNew(() =>
            {
                string nome_file_immagine = "";
                string pathImmagineLocale = "";
                string uriImmagineRemoto = "";

                // The branch depends on which variants are non-blank after trimming. The untrimmed
                // value is still what goes into the name. Example: code "A1", variants "R" and
                // "42", extension "jpg" try A1.R.42.jpg, A1.R.jpg, A1.42.jpg and then A1.jpg.
                if (variante1.Trim().Length > 0 && variante2.Trim().Length > 0)
                {
                    nome_file_immagine = codicearticolo + "." + variante1 + "." + variante2;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    // A download is attempted only when there is no local copy. The File.Exists
                    // check that follows decides success, because DownloadImage's return value is
                    // ignored here.
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }

                    // The full combination was not found, so this step retries with only the first
                    // variant.
                    nome_file_immagine = codicearticolo + "." + variante1;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }

                    // This step retries with only the second variant.
                    nome_file_immagine = codicearticolo + "." + variante2;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }

                    // The last fallback is the bare article code, which every branch ends on.
                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }
                }
                else
                    if (variante1.Trim().Length > 0 && variante2.Trim().Length == 0)
                {
                    // Only the first variant is set, so this branch tries code.variant1 and then
                    // the bare code.
                    nome_file_immagine = codicearticolo + "." + variante1;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }

                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }
                }
                else
                    if (variante1.Trim().Length == 0 && variante2.Trim().Length > 0)
                {
                    // Only the second variant is set, so this branch tries code.variant2 and then
                    // the bare code.
                    nome_file_immagine = codicearticolo + "." + variante2;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }

                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }
                }
                else
                {
                    // Neither variant has content, so the bare code is the only candidate.
                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (!System.IO.File.Exists(pathImmagineLocale))
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                    }
                    if (System.IO.File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                        result = true;
                        return;
                    }
                }

                // This is reached only when no candidate exists locally after its download
                // attempt.
                result = false;
                return;


            }).ContinueWith(task =>
            {
                // This continuation is the only point where the caller learns the outcome.
                callback((result));
            });
        }


        /// <summary>
        /// Looks for one file name, built by GetNomeFile from the configured format. A local hit is
        /// shown at once. Otherwise it either downloads and blocks the caller until the download
        /// ends, or falls back to the plain article code on disk, without downloading it.
        /// </summary>
        public static string FetchImage(Activity activity, string PathImmagini, string PathURI, MeldaVia.Configurazioni.FormatoImmagineArticolo formatoImmagineArticolo, object iMview, string codicearticolo, string variante1, string variante2, bool DownloadImageFromUrl, string estensioneImage)
        {
            string nome_file_immagine = "";
            string pathImmagineLocale = "";
            string uriImmagineRemoto = "";

            nome_file_immagine = GetNomeFile(formatoImmagineArticolo, codicearticolo, variante1, variante2);
            pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
            uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
            // When the local file exists it is used without any network access, whatever
            // DownloadImageFromUrl says.
            if (File.Exists(pathImmagineLocale))
            {
                DisplayImage(activity, iMview, pathImmagineLocale);
                SetTagObject(iMview, nome_file_immagine);
                result = true;
                // On this path the method returns the full local path.
                return pathImmagineLocale;
            }

            if (DownloadImageFromUrl)
            {
                // Wait() blocks the calling thread until FetchImageFromUrl, including its
                // downloads, has finished. Whether the image ends up shown can only be seen in the
                // view, because this branch returns an empty string.
                Task.Factory.StartNew(() =>
                {
                    FetchImageFromUrl(activity, PathImmagini, PathURI, formatoImmagineArticolo, iMview, codicearticolo, variante1, variante2, estensioneImage);
                }).Wait();
            }
            else
            {
                // The fallback to the bare code applies only when the format adds variants. For
                // CODICE the formatted name already is the code, so a retry would miss in the same
                // way.
                if (formatoImmagineArticolo != MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE)
                {
                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (File.Exists(pathImmagineLocale))
                    {
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, pathImmagineLocale);
                        result = true;
                        // On this path the method returns the bare file name, without folder or
                        // extension.
                        return nome_file_immagine;
                    }

                }
            }

            return "";
        }


        /// <summary>
        /// Runs the same local lookup as FetchImage but touches no view and never downloads, so
        /// when DownloadImageFromUrl is true a missing formatted file gives an empty string. The
        /// method returns a local file path or an empty string. nome_file_immagine holds the last
        /// name tried, which is the bare code once the fallback has run, even if that file is also
        /// missing.
        /// </summary>
        public static string GetImageUrl(Activity activity, string PathImmagini, string PathURI, MeldaVia.Configurazioni.FormatoImmagineArticolo formatoImmagineArticolo, string codicearticolo, string variante1, string variante2, bool DownloadImageFromUrl, string estensioneImage, out string nome_file_immagine)
        {
            nome_file_immagine = "";
            string pathImmagineLocale = "";
            string uriImmagineRemoto = "";

            nome_file_immagine = GetNomeFile(formatoImmagineArticolo, codicearticolo, variante1, variante2);
            pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
            uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
            if (File.Exists(pathImmagineLocale))
            {
                return pathImmagineLocale;
            }

            // The bare-code fallback is tried only when downloads are off, as in FetchImage.
            if (!DownloadImageFromUrl)
            {
                if (formatoImmagineArticolo != MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE)
                {
                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;
                    if (File.Exists(pathImmagineLocale))
                    {
                        return pathImmagineLocale;
                    }
                }
            }


            return "";
        }


        /// <summary>
        /// Downloads the formatted name first. If that leaves no file and the format uses variants,
        /// the method uses a local bare-code file or downloads one. It blocks for the duration of
        /// the downloads, so callers run it off the UI thread. FetchImage does this through a task.
        /// </summary>
        public static void FetchImageFromUrl(Activity activity, string PathImmagini, string PathURI, MeldaVia.Configurazioni.FormatoImmagineArticolo formatoImmagineArticolo, object iMview, string codicearticolo, string variante1, string variante2, string estensioneImage)
        {
            IsBusy = true;



            string nome_file_immagine = "";
            string pathImmagineLocale = "";
            string uriImmagineRemoto = "";

            nome_file_immagine = GetNomeFile(formatoImmagineArticolo, codicearticolo, variante1, variante2);
            pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
            uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;

            // The download runs unconditionally, so an existing local file at this path is
            // overwritten by the new copy.
            DownloadImage(uriImmagineRemoto, pathImmagineLocale);

            if (File.Exists(pathImmagineLocale))
            {
                // IsBusy is cleared before the display is posted, because the image is already on
                // disk at this point.
                IsBusy = false;
                DisplayImage(activity, iMview, pathImmagineLocale);
                SetTagObject(iMview, nome_file_immagine);
            }
            else
            {
                if (formatoImmagineArticolo != MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE)
                {
                    nome_file_immagine = codicearticolo;
                    pathImmagineLocale = PathImmagini + nome_file_immagine + "." + estensioneImage;
                    uriImmagineRemoto = PathURI + nome_file_immagine + "." + estensioneImage;

                    // A local bare-code image is used without a download. The remote copy is
                    // fetched only when it is missing.
                    if (File.Exists(pathImmagineLocale))
                    {
                        IsBusy = false;
                        DisplayImage(activity, iMview, pathImmagineLocale);
                        SetTagObject(iMview, nome_file_immagine);
                    }
                    else
                    {
                        DownloadImage(uriImmagineRemoto, pathImmagineLocale);
                        if (File.Exists(pathImmagineLocale))
                        {
                            IsBusy = false;
                            DisplayImage(activity, iMview, pathImmagineLocale);
                            SetTagObject(iMview, nome_file_immagine);
                        }
                    }

                }
                // Clears the flag on every path through the else branch, including when nothing
                // was found.
                IsBusy = false;
            }

        }


        /// <summary>
        /// Builds the file stem from the format, joining non-blank variants with dots. Example:
        /// code "A1", variant1 "R", variant2 "42" give "A1" for CODICE, "A1.R" for
        /// CODICE_VARIANTE1, "A1.42" for CODICE_VARIANTE2 and "A1.R.42" for both. With a blank
        /// variant1 the last format gives "A1.42". Unknown format values give the bare code.
        /// </summary>
        public static string GetNomeFile(MeldaVia.Configurazioni.FormatoImmagineArticolo formatoImmagineArticolo, string codicearticolo, string variante1, string variante2)
        {
            string nome_file_immagine = "";

            switch (formatoImmagineArticolo)
            {
                case MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE:
                    nome_file_immagine = codicearticolo;
                    break;
                case MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE_VARIANTE1:
                    nome_file_immagine = codicearticolo;
                    // Variants must be non-null, because Trim is called on them. Whitespace-only
                    // values count as missing.
                    if (variante1.Trim().Length > 0)
                    {
                        nome_file_immagine = nome_file_immagine + "." + variante1;
                    }
                    break;
                case MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE_VARIANTE2:
                    nome_file_immagine = codicearticolo;
                    if (variante2.Trim().Length > 0)
                    {
                        nome_file_immagine = nome_file_immagine + "." + variante2;
                    }
                    break;
                case MeldaVia.Configurazioni.FormatoImmagineArticolo.CODICE_VARIANTE1_VARIANTE2:
                    nome_file_immagine = codicearticolo;
                    if (variante1.Trim().Length > 0)
                    {
                        nome_file_immagine = nome_file_immagine + "." + variante1;
                    }
                    if (variante2.Trim().Length > 0)
                    {
                        nome_file_immagine = nome_file_immagine + "." + variante2;
                    }
                    break;
                default:
                    nome_file_immagine = codicearticolo;
                    break;
            }

            return nome_file_immagine;
        }


        /// <summary>
        /// Treats any ImageView, subclasses included, as an ImageView and any other view as an
        /// ImageSwitcher. Setting Tag from a worker thread
        /// touches the view off the UI thread.
        /// </summary>
        static void SetTagObject(object iMview, string nome_file_immagine)
        {
            if (iMview is ImageView)
            {
                ImageView view_immagine = (ImageView)iMview;
                view_immagine.Tag = nome_file_immagine;

            }
            else
            {
                // A view that is neither an ImageView nor an ImageSwitcher makes this cast throw
                // InvalidCastException.
                ImageSwitcher view_immagine = (ImageSwitcher)iMview;
                view_immagine.Tag = nome_file_immagine;
            }
        }

        /// <summary>
        /// Downloads the URI with HttpWebRequest and writes the raw bytes to the destination
        /// unchanged. Unlike DownloadImage, it neither decodes nor recompresses the data.
        /// </summary>
        static bool DownloadImageOld(string URI, string NomeFILEDestinazione)
        {
            try
            {
                byte[] bytes;
                byte[] bytes2;

                using (System.Net.HttpWebResponse httpwebres10 = (System.Net.HttpWebResponse)(System.Net.HttpWebRequest.Create(URI)).GetResponse())
                {
                    using (BinaryReader b = new BinaryReader(httpwebres10.GetResponseStream()))
                    {
                        using (MemoryStream m = new MemoryStream())
                        {
                            // Reads 1024 bytes at a time until ReadBytes returns an empty array at
                            // end of stream, buffering everything in memory.
                            bytes = b.ReadBytes(1024);
                            while (bytes.Length > 0)
                            {
                                m.Write(bytes, 0, bytes.Length);
                                bytes = b.ReadBytes(1024);
                            }
                            // The array is sized from the stream length cast to int, so the whole
                            // response must fit in one byte array.
                            bytes2 = new byte[(int)m.Length];
                            m.Position = 0;
                            m.Read(bytes2, 0, bytes2.Length);
                            m.Close();
                            b.Close();
                        }
                    }
                    httpwebres10.Close();
                }

                try
                {
                    // FileMode.Create truncates any existing file at the destination.
                    using (FileStream fs = new FileStream(NomeFILEDestinazione, FileMode.Create))
                    {
                        fs.Write(bytes2, 0, bytes2.Length);
                        fs.Close();
                    }


                }
                catch (System.IO.IOException ex)
                {
                    // Keeps only the low 16 bits of the exception's HRESULT and compares them with
                    // the constant named for a sharing violation. On a match it pauses for 500 ms.
                    int ERROR_SHARING_VIOLATION = 0x20;
                    if ((System.Runtime.InteropServices.Marshal.GetHRForException(ex) & 0xFFFF) == ERROR_SHARING_VIOLATION)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            catch (WebException myWebException)
            {


                if (myWebException.Status == WebExceptionStatus.ProtocolError)
                {

                    // An HTTP 404 is reported as false, meaning no image exists at that address.
                    if (((myWebException.Response) as HttpWebResponse).StatusCode == HttpStatusCode.NotFound)
                    {

                        return false;
                    }
                }
                else
                {
                    // Network failures other than HTTP protocol errors propagate as a plain
                    // Exception that carries only the original message.
                    throw new Exception(myWebException.Message);
                }
            }



            return true;
        }


        /// <summary>
        /// Fetches the URI synchronously, decodes the bytes as a bitmap at reduced size, and saves
        /// it at the destination as JPEG. Returns false when the request or the read fails, or when
        /// no bytes were read. The outer catch turns any other exception into false.
        /// </summary>
        public static bool DownloadImage(string URI, string NomeFILEDestinazione)
        {
            try
            {
                byte[] _objResponseImage = null;

                try
                {
                    // HttpClientHandler routes the request through the platform HTTP
                    // stack. The call is synchronous through Wait(), so it must not run on the UI
                    // thread.
                    using (var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler()))
                    {
                        var taskWeb = httpClient.GetAsync(URI);
                        taskWeb.Wait();

                        var responseMessage = taskWeb.Result;
                        // The HTTP status is not inspected. A body that does not decode as a
                        // bitmap leaves no file, and callers detect that through File.Exists.
                        var taskByte = responseMessage.Content.ReadAsByteArrayAsync();
                        taskByte.Wait();
                        _objResponseImage = taskByte.Result;
                    }
                }
                catch (WebException myWebException)
                {
                    if (myWebException.Status == WebExceptionStatus.ProtocolError)
                    {
                        if (((myWebException.Response) as HttpWebResponse).StatusCode == HttpStatusCode.NotFound)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        throw new Exception(myWebException.Message);
                    }
                }
                catch (Exception)
                {
                    // Any other failure of the request or the read ends the method here without
                    // writing a file.
                    return false;
                }

                if (_objResponseImage == null)
                {
                    return false;
                }



                try
                {


                    // Equal density values prevent density scaling. InSampleSize 2 halves each
                    // dimension. Example: a 6000×4000 source decodes as 3000×2000.
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    options.InDensity = 300;
                    options.InTargetDensity = 300;
                    options.InSampleSize = 2;
                    Bitmap bitmap = BitmapFactory.DecodeByteArray(_objResponseImage, 0, _objResponseImage.Length, options);

                    if (bitmap != null)
                    {
                        // If the halved image still exceeds 2048 in either dimension, the original
                        // bytes are decoded again at a quarter of each side. In the example above,
                        // the 3000 width triggers a redecode to 1500×1000.
                        if (bitmap.Width > 2048 || bitmap.Height > 2048)
                        {
                            options.InSampleSize = 4;
                            bitmap = BitmapFactory.DecodeByteArray(_objResponseImage, 0, _objResponseImage.Length, options);
                        }

                        if (bitmap != null)
                        {
                            int k1 = bitmap.RowBytes;

                            int k2 = bitmap.Height;


                            BitmapDrawable drawable = new BitmapDrawable(bitmap);

                            System.IO.Stream stream = null;
                            // FileMode.Create overwrites an earlier copy, and FileShare.None keeps
                            // other readers out while the file is being written.
                            stream = new FileStream(NomeFILEDestinazione, FileMode.Create, FileAccess.Write, FileShare.None);
                            // The data is always encoded as JPEG at quality 90, whatever extension
                            // the destination path carries.
                            bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                            stream.Flush();
                            stream.Close();

                        }
                    }
                }
                catch (System.IO.IOException ex)
                {
                    // This is the same sharing-violation check and 500 ms pause as in
                    // DownloadImageOld.
                    int ERROR_SHARING_VIOLATION = 0x20;
                    if ((System.Runtime.InteropServices.Marshal.GetHRForException(ex) & 0xFFFF) == ERROR_SHARING_VIOLATION)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
            }

            return false;

        }

        /// <summary>
        /// Checks that the file exists on the calling thread, then posts the decode and the view
        /// update to the UI thread. Calls for a missing file therefore do nothing. Any exception
        /// during decode or assignment is caught and ignored.
        /// </summary>
        public static void DisplayImage(Activity activity, object iMview, string NomeFILEDestinazione)
        {
            if (System.IO.File.Exists(NomeFILEDestinazione))
            {
                activity.RunOnUiThread(() =>
                {
                    Java.IO.File file = new Java.IO.File(NomeFILEDestinazione);
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    // Decodes at half width and height, on top of the reduction that DownloadImage
                    // already applied.
                    options.InSampleSize = 2;

                    if (iMview is ImageView)
                    {
                        try
                        {
                            ImageView view_immagine = (ImageView)iMview;
                            // The view is made visible before decoding, so it stays visible even
                            // if the decode then fails.
                            view_immagine.Visibility = ViewStates.Visible;

                            using (var mybitmap = BitmapFactory.DecodeFile(NomeFILEDestinazione, options))
                            {
                                if (mybitmap != null)
                                {
                                    if (!mybitmap.IsRecycled)
                                    {
                                        try
                                        {
                                            view_immagine.SetImageBitmap(mybitmap);
                                        }
                                        catch (System.OutOfMemoryException ex)
                                        {

                                            // Out-of-memory errors from SetImageBitmap are logged
                                            // under the "belvobex" tag instead of being silently
                                            // dropped.
                                            Android.Util.Log.Error("belvobex", "out of memory set image bitmap in imageview " + ex.Message);
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            ImageSwitcher view_immagine = (ImageSwitcher)iMview;
                            view_immagine.Visibility = ViewStates.Visible;

                            using (var mybitmap = BitmapFactory.DecodeFile(NomeFILEDestinazione, options))
                            {
                                if (mybitmap != null)
                                {
                                    if (!mybitmap.IsRecycled)
                                    {
                                        // The ImageSwitcher path wraps the bitmap in a drawable,
                                        // because the switcher takes drawables.
                                        Drawable drawable = new BitmapDrawable(mybitmap);
                                        view_immagine.SetImageDrawable(drawable);
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            }

        }


    }
}
