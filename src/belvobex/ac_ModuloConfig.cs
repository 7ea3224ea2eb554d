/*
 * Single-pane host for the configuration form of one document type. The type code comes from the
 * preference "tipodocselect" that OnStop saves when memory state is restored, and an
 * "modulo_config" intent extra overrides it. The form is loaded in OnCreate when no memory state
 * was restored; otherwise RefreshList loads it once PublicData.OnLoadDati clears. The save menu
 * item sets Result.Ok and finishes only when SalvaModuloConfig returns true.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using belvobex.Core;
using SOLLETIX;
using MeldaVia;
using System.Threading;

namespace belvobex
{
	[Activity (Label = "@string/ac_moduliConfig_label", MainLauncher = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
	public class ac_ModuloConfig : Activity
	{
		public static IMenu MyMenu;
		private bool AppLoadMemory;
		/// <summary>
		/// Code of the document type being edited, saved to preferences in OnStop and reused after
		/// a memory restore.
		/// </summary>
		string tipodocselect="";


		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			ISharedPreferences pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (this);

			AppLoadMemory = Memory.LoadData (pref, this,true,false);
			if (AppLoadMemory) {
				// Read only after a restore, so a fresh start begins from the intent alone.
				tipodocselect = pref.GetString ("tipodocselect", "");
			}


			// The theme is read back from the bundle only on recreation, then applied before the
			// layout is set.
			if (bundle != null) {
				PublicData.SetTheme (bundle, this);
			}
			SetTheme (PublicData.mThemeId);
			try {
				SetContentView (Resource.Layout.ModuloConfig);
			} catch (Exception e) {
				string tmp = e.Message;
			}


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

			// The intent extra takes priority over the value restored from preferences.
			if (this.Intent.GetStringExtra("modulo_config") != null) {
				tipodocselect = this.Intent.GetStringExtra("modulo_config");
			}
			try {
				
				if (!AppLoadMemory) {
			
					fgModuliConfigformModuloConfig modello = (fgModuliConfigformModuloConfig)this.FragmentManager.FindFragmentById (Resource.Id.formModuloConfig);
					// A blank or whitespace-only code leaves the form unloaded.
					if ((modello != null)&&(tipodocselect.Trim().Length>0)) {
						modello.CaricaModuloConfig (tipodocselect);
					}
				}
			} catch (Exception e) {
				string tmp = e.Message;
			}

		}




		public override void OnConfigurationChanged (Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged (newConfig);
		}


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.menu_moduli_config, menu);
			MyMenu = menu;
			return true;
		}

		public override bool OnPrepareOptionsMenu (IMenu menu)
		{
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item == null)
				return true;
			fgModuliConfigformModuloConfig modello = (fgModuliConfigformModuloConfig)this.FragmentManager.FindFragmentById (Resource.Id.formModuloConfig);
			switch (item.ItemId) {
				case Android.Resource.Id.Home:							//home
					{					
						Finish ();
						return true;
					}
				case Resource.Id.SalvaFormModuloConfig:
					{					
						// Only a successful save returns Ok to the caller and closes the activity;
						// on failure the form stays open.
						if (modello.SalvaModuloConfig ()) {
							SetResult(Android.App.Result.Ok);
							Finish();
						}
						return true;
					}

				default:
					return true;
			}
		}
			

		public override bool OnKeyDown (Keycode keyCode, KeyEvent e)
		{
			return base.OnKeyDown (keyCode, e);
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// These keys match the ones read by OnRestoreInstanceState and PublicData.SetTheme.
			outState.PutInt("theme", PublicData.mThemeId);
			outState.PutInt("labelTheme", PublicData.mLabelIndex);
		}
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			base.OnRestoreInstanceState(savedInstanceState);
				PublicData.mThemeId = savedInstanceState.GetInt ("theme");
			PublicData.mLabelIndex = savedInstanceState.GetInt ("labelTheme");
		}

		protected override void OnPause()
		{
			base.OnPause();
		}
		protected override void OnStop()
		{
			base.OnStop();

			ISharedPreferences pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
			// Writes the shared state first, then the current type code, with Commit so the value
			// is stored before the method returns.
			Memory.SaveData(pref, false,this);
			ISharedPreferencesEditor obj_Editor = pref.Edit();
			obj_Editor.PutString ("tipodocselect", tipodocselect);
			obj_Editor.Commit ();
		}
		protected override void OnStart()
		{
			base.OnStart();
		}

		protected override void OnRestart()
		{
			base.OnRestart();
		}
		protected override void OnResume()
		{
			base.OnResume();
			// After a memory restore, OnCreate skipped loading the form, so it is loaded here.
			if (AppLoadMemory)
			{
				ThreadPool.QueueUserWorkItem(o => RefreshList());
			}
		}
		private void RefreshList()
		{

			// Spins on a thread-pool thread until PublicData.OnLoadDati is false, then loads the
			// form on the UI thread with the same blank-code check as OnCreate.
			while (PublicData.OnLoadDati)
			{
			}
			FragmentTransaction ftt = this.FragmentManager.BeginTransaction();
			try
			{
				RunOnUiThread(() =>
					{
						try
						{
							fgModuliConfigformModuloConfig modello = (fgModuliConfigformModuloConfig)this.FragmentManager.FindFragmentById(Resource.Id.formModuloConfig);
							if ((modello != null)&&(tipodocselect.Trim().Length>0))
							{
								modello.CaricaModuloConfig(tipodocselect);
							}
						}
						catch (Exception ex)
						{
							AlertMessage.ShowDialog("errore dopo caricamento dei dati:"+ex.Message, ftt, AlertMessage.TipoAlert.Errore);
						}
				});

			}
			catch (Exception e)
			{
				AlertMessage.ShowDialog("errore dopo caricamento dei dati:"+e.Message, ftt, AlertMessage.TipoAlert.Errore);
		}

	}


	}

}
