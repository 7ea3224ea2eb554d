/*
 * Shows four orientation labels and, on a tap, writes the matching orientation and rotation pair
 * into the static ApplicationStatic fields, then returns Ok and closes. Nothing is applied here; a
 * screen such as ac_ClientiNuovoConf turns the pair into its RequestedOrientation.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SOLLETIX;

namespace belvobex
{
    /// <summary>
    /// Lets the user pick the screen orientation the app keeps; the screens read it from
    /// ApplicationStatic when they open, and ac_Login applies it on return.
    /// </summary>
    [Activity(Label = "Orientamento schermo", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ac_CambiaOrientamentoSchermo : Activity
    {
        /// <summary>
        /// The order of these labels must match the case positions in the tap handler: index 2 is
        /// portrait at 180 degrees, index 3 landscape at 270.
        /// </summary>
        private static readonly string[] Orientamenti = { "Verticale", "Orizzontale", "Verticale capovolto", "Orizzontale capovolto" };

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTheme(Core.PublicData.mThemeId);
            SetContentView(Resource.Layout.CambiaOrientamentoSchermo);

            ListView lista = FindViewById<ListView>(Resource.Id.cambia_orientamento_schermo);
            lista.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, Orientamenti);
            lista.ItemClick += (s, e) =>
            {
                switch (e.Position)
                {
                    case 0:
                        ApplicationStatic.Orientazione = Android.Content.Res.Orientation.Portrait;
                        ApplicationStatic.OrientazioneRotazione = SurfaceOrientation.Rotation0;
                        break;
                    case 1:
                        ApplicationStatic.Orientazione = Android.Content.Res.Orientation.Landscape;
                        ApplicationStatic.OrientazioneRotazione = SurfaceOrientation.Rotation90;
                        break;
                    case 2:
                        // Portrait with Rotation180 is the pair that ac_ClientiNuovoConf turns
                        // into ReversePortrait; any other rotation in portrait gives plain
                        // Portrait.
                        ApplicationStatic.Orientazione = Android.Content.Res.Orientation.Portrait;
                        ApplicationStatic.OrientazioneRotazione = SurfaceOrientation.Rotation180;
                        break;
                    // Only position 3 reaches here, since the list has four items.
                    default:
                        ApplicationStatic.Orientazione = Android.Content.Res.Orientation.Landscape;
                        ApplicationStatic.OrientazioneRotazione = SurfaceOrientation.Rotation270;
                        break;
                }
                SetResult(Result.Ok);
                Finish();
            };
        }
    }
}
