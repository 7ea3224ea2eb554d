/*
 * Shows one image full screen in an ImageSwitcher. The intent extras NomeFileImmagine and Note
 * give the file name and title, and the local path is PublicData.getPathImmagini plus the name
 * plus the configured extension. An existing local file is displayed directly. If the file is
 * missing and the configuration allows downloads, the image is fetched from the configured base
 * URL into that same path and shown if the file then exists.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using System.IO;
using Android.Graphics;
using Android.Content.Res;
using Android.Preferences;
using Android.Runtime;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using Android.Text;
using Android.Views.InputMethods;
using Android.Media;
using MeldaVia;
using SOLLETIX;
using belvobex.Core;
using Android.Graphics.Drawables;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;

namespace belvobex {
	[Activity (Label = "Anteprima Immagini", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]			
	public class ac_ImageViewBase : Activity, ViewSwitcher.IViewFactory, View.IOnTouchListener
	{
		/// <summary>
		/// Its ImageView children come from MakeView through SetFactory.
		/// </summary>
		private ImageSwitcher imageSwitcher;
		private Animation AnimIn;
		private Animation AnimOut;
		private string NomeFileImmagine="";
		private string Note="";
		private string URI="";
		private string PathImmagini;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// The theme is read back from the bundle only on recreation, before SetTheme and
			// SetContentView apply it.
			if (bundle != null) {
				PublicData.SetTheme (bundle, this);
			}
			SetTheme (PublicData.mThemeId);
			SetContentView (Resource.Layout.ImageViewBase);
			// Locks the orientation to the one stored in ApplicationStatic, with the reverse
			// variants for Rotation180 in portrait and Rotation270 in landscape.
			if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait) {
				if (ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180) {
					this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
				} else {
					this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
				}

			} else {
				if (ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270) {
					this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
				} else {
					this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
				}

			}


			var actionBar = this.ActionBar;
			actionBar.DisplayOptions = ActionBarDisplayOptions.ShowTitle |
			ActionBarDisplayOptions.HomeAsUp |
			ActionBarDisplayOptions.UseLogo |
			ActionBarDisplayOptions.ShowHome |
			ActionBarDisplayOptions.ShowCustom;
			actionBar.SetDisplayShowHomeEnabled (true);

			PathImmagini = PublicData.getPathImmagini ();

			AnimIn = AnimationUtils.LoadAnimation (this, Android.Resource.Animation.SlideInLeft);
			AnimOut = AnimationUtils.LoadAnimation (this, Android.Resource.Animation.SlideOutRight);

			imageSwitcher = FindViewById<ImageSwitcher> (Resource.Id.imageSwitcher);
			// The factory must be set before any image is displayed, because the switcher builds
			// its views through MakeView.
			imageSwitcher.SetFactory (this);

			imageSwitcher.InAnimation = AnimIn;
			imageSwitcher.OutAnimation = AnimOut;

			// Missing extras leave the "" defaults; for example, Note "Vite" with name "A12" gives
			// the title "Vite(A12)".
			if (this.Intent.GetStringExtra("NomeFileImmagine") != null) {
				NomeFileImmagine = this.Intent.GetStringExtra("NomeFileImmagine");
			}
			if (this.Intent.GetStringExtra ("Note") != null) {
				Note = this.Intent.GetStringExtra ("Note");
			}
			// Enum.GetName turns the configured extension value into its enum member name, which
			// becomes the file suffix.
			String Estensione = Enum.GetName (typeof(Configurazioni.EstensioniImmagini), Configurazioni.getEstensioneImmagineArticolo (ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)));
			string percorso = PathImmagini + NomeFileImmagine + "." + Estensione;
			Boolean IsDownload = Configurazioni.getDownloadImageFromUrl (ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
			Title = Note + "(" + NomeFileImmagine + ")";
			if (System.IO.File.Exists (percorso)) {
				// The subtitle shows where the image comes from: the local path here, or the URL
				// when it is downloaded.
				actionBar.Subtitle = percorso;
				BitmapUtilsProdotti.DisplayImage (this, imageSwitcher, percorso);
			} else {
				if (IsDownload) {
					URI = Configurazioni.getUrlImmaggini (ref PublicData.List_Config, PublicData.getFileXmlConfigUtente (this)) + NomeFileImmagine + "." + Configurazioni.getEstensioneImmagineArticolo (ref PublicData.List_Config, PublicData.getFileXmlConfigUtente (this));
					actionBar.Subtitle = URI;
					try {
						if (URI != "") {
							// The download goes to the local path, so a later opening finds the
							// file and skips the download.
							BitmapUtilsProdotti.DownloadImage (URI, percorso);
							if (System.IO.File.Exists (percorso)) {
								BitmapUtilsProdotti.DisplayImage (this, imageSwitcher, percorso);
							} 
						}
					} catch (Exception) {
					}


				}
			}

		}
			


		public override void OnConfigurationChanged (Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged (newConfig);
		}

		public bool OnTouch (Android.Views.View v, MotionEvent e)
		{
			// Returning true consumes every touch on the image views.
			return true;
		}

		public View MakeView ()
		{
			ImageView imageView = new ImageView (this);
			// Each view fills the switcher and scales the image to fit centred while keeping its
			// proportions.
			imageView.SetScaleType (ImageView.ScaleType.FitCenter);
			imageView.LayoutParameters = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			imageView.SetOnTouchListener (this);
			return imageView;
	
		}



    
	}
}
