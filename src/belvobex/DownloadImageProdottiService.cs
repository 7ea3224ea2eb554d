using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using MeldaVia;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Downloads the product images from the configured images address into the images folder,
    /// in the background, then stops. With ac_DownloadImage.DownloadImageAll every image is
    /// downloaded again; otherwise only the ones the device does not have yet.
    /// </summary>
    [Service]
    public class DownloadImageProdottiService : Service
    {
        public override IBinder OnBind(Intent intent)
        {
            return new DownloadImageProdottiServiceBinder(this);
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                ScaricaImmagini();
                StopSelf();
            });
            return StartCommandResult.NotSticky;
        }

        void ScaricaImmagini()
        {
            string PathImmagini = PublicData.getPathImmagini();
            string UrlImmagini = Configurazioni.getUrlImmaggini(ref PublicData.List_Config, "");
            Configurazioni.FormatoImmagineArticolo formato = Configurazioni.getFormatoImmagineArticolo(ref PublicData.List_Config, "");
            string estensione = Enum.GetName(typeof(Configurazioni.EstensioniImmagini), Configurazioni.getEstensioneImmagineArticolo(ref PublicData.List_Config, ""));

            foreach (MAGART articolo in new RENRIRIA.BL.Managers.MagartManager().GetMagartDeferredColumns("CODICE,Variante1,Variante2", "", "CODICE"))
            {
                string nome = BitmapUtilsProdotti.GetNomeFile(formato, articolo.CODICE, articolo.Variante1, articolo.Variante2) + "." + estensione;
                if (ac_DownloadImage.DownloadImageAll || !File.Exists(PathImmagini + nome))
                    BitmapUtilsProdotti.DownloadImage(UrlImmagini + nome, PathImmagini + nome);
            }
        }
    }

    /// <summary>
    /// The binder ac_DownloadImage gets when it binds to the download service.
    /// </summary>
    public class DownloadImageProdottiServiceBinder : Binder
    {
        public DownloadImageProdottiService Service { get; private set; }

        public DownloadImageProdottiServiceBinder(DownloadImageProdottiService service)
        {
            Service = service;
        }
    }

    /// <summary>
    /// The service behind LocationServiceBinder: it keeps the geolocation listener going while
    /// bound.
    /// </summary>
    [Service]
    public class LocationService : Service
    {
        public override IBinder OnBind(Intent intent)
        {
            return new LocationServiceBinder(this);
        }
    }
}
