/*
 * Hosts the module-configuration screen: a fragment listing document types and, in layouts that
 * include it, a form fragment. OnCreate treats the presence of the form fragment as dual-pane mode
 * and records it in static mDualFragments. When Memory.LoadData returned false, it loads the list
 * at once and, in dual-pane mode, selects the first entry. Otherwise OnResume queues RefreshList,
 * which does the same after PublicData.OnLoadDati clears. The save menu item calls the form's
 * SalvaModuloConfig, and the confirmation helpers finish the activity or restore the previous list
 * selection.
 */
using System;
using Android.Content;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content.Res;
using Android.Preferences;
using belvobex.Core;
using SOLLETIX;
using MeldaVia;
using System.Threading;
using Newtonsoft.Json;

namespace belvobex
{
	[Activity (Label = "@string/ac_moduliConfig_label", MainLauncher = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
	public class ac_ModuliConfig : Activity
	{
		public static int TipoDocumentoSelect = -1;
		/// <summary>
		/// Static, so it keeps its value across instances; OnCreate resets it before checking the
		/// layout.
		/// </summary>
		public  static Boolean mDualFragments = false;
		/// <summary>
		/// True when Memory.LoadData restored state; the fragment setup is then deferred to
		/// RefreshList.
		/// </summary>
		private bool AppLoadMemory;
		/// <summary>
		/// Holds the menu last inflated by OnCreateOptionsMenu.
		/// </summary>
		public static IMenu MyMenu = null;



		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			ISharedPreferences pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (this);
			AppLoadMemory = Memory.LoadData (pref, this,true,false);


			if (bundle != null) {
				PublicData.SetTheme (bundle, this);
			}
			SetTheme (PublicData.mThemeId);
			// An inflation error is caught and its message is only copied to a local variable.
			try {
				SetContentView (Resource.Layout.ModuliConfig);
			} catch (Exception e) {
				string tmp = e.Message;
			}


			// Same orientation lock as the other activities: reverse portrait for Rotation180,
			// reverse landscape for Rotation270.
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


			try {

				mDualFragments = false;
				// The form fragment is found only in the dual-pane layout, so its presence decides
				// the mode.
				if ((fgModuliConfigformModuloConfig)this.FragmentManager.FindFragmentById (Resource.Id.formModuloConfig) != null) {
					mDualFragments = true;
				}
				fgModuliConfigListaTipiDoc lt = (fgModuliConfigListaTipiDoc)this.FragmentManager.FindFragmentById (Resource.Id.ListaTipiDoc);
				// Skipped after a memory restore, because RefreshList loads the list once
				// PublicData.OnLoadDati clears.
				if (lt != null && (AppLoadMemory==false)) {
					lt.mDualFragments = mDualFragments;
					lt.CaricaListaTipiDoc (this);
					if (mDualFragments) {
						// In dual-pane mode the first entry is selected so that the form has a
						// document type to show.
						lt.SelectPosition (0);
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
			if (mDualFragments == false) {
				// In single-pane mode the first menu item is hidden; this expects the inflated
				// menu to have at least one item.
				menu.GetItem (0).SetVisible (false);
			}	
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item == null)
				return true;
			// Looked up on each selection; the save case calls it directly.
			fgModuliConfigformModuloConfig modello = (fgModuliConfigformModuloConfig)this.FragmentManager.FindFragmentById (Resource.Id.formModuloConfig);
			switch (item.ItemId) {
				case Android.Resource.Id.Home:							//home
				{					
						Finish ();
					return true;
				}
				case Resource.Id.SalvaFormModuloConfig:
				{					
					modello.SalvaModuloConfig();

					return true;
				}

				default:
					// Unhandled IDs are still reported as consumed.
					return true;
			}
		}


		public override bool OnKeyDown (Keycode keyCode, KeyEvent e)
		{
			return base.OnKeyDown (keyCode, e);
		}

		private void RichiestaConfermaUscita(){
			FragmentTransaction ft = this.FragmentManager.BeginTransaction ();
			// On confirmation, ConfermaUscita finishes the activity without saving.
			AlertMessage.ShowDialog ("Sei sicuro di voler uscire senza salvare i dati?", ft, AlertMessage.TipoAlert.Conferma,ConfermaUscita);
		}

		private void RichiestaConfermaAnnullaOperazione(){
			FragmentTransaction ft = this.FragmentManager.BeginTransaction ();
			// On confirmation, ConfermaAnnullaOperazione restores the previous selection in the
			// list.
			AlertMessage.ShowDialog ("Sei sicuro di voler annullare l'operazione di salvataggio "+
			"della configurazione del modulo?", ft, AlertMessage.TipoAlert.Conferma,ConfermaAnnullaOperazione);
		}

		private void ConfermaUscita(object s, DialogClickEventArgs e){
			Finish ();
		}

		private void ConfermaAnnullaOperazione(object s, DialogClickEventArgs e){
			fgModuliConfigListaTipiDoc lt = (fgModuliConfigListaTipiDoc)this.FragmentManager.FindFragmentById (Resource.Id.ListaTipiDoc);
			// Moves the list back to the entry that was selected before.
			lt.SelectPositionOld ();
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// The same keys are read by OnRestoreInstanceState and by PublicData.SetTheme in
			// OnCreate.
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
			// Saves the shared state on every stop for a later Memory.LoadData.
			Memory.SaveData(pref, false,this);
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
			if (AppLoadMemory)
			{
				// Only after a memory restore, because OnCreate skipped the list setup in that
				// case.
				ThreadPool.QueueUserWorkItem(o => RefreshList());
			}
		}
		/// <summary>
		/// Runs on the thread pool, waits while PublicData.OnLoadDati is true, then repeats the
		/// OnCreate fragment setup on the UI thread; here mDualFragments is only ever set to true,
		/// never reset.
		/// </summary>
		private void RefreshList()
		{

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
							if ((fgModuliConfigformModuloConfig)this.FragmentManager.FindFragmentById(Resource.Id.formModuloConfig) != null)
							{
								mDualFragments = true;
							}
							fgModuliConfigListaTipiDoc lt = (fgModuliConfigListaTipiDoc)this.FragmentManager.FindFragmentById(Resource.Id.ListaTipiDoc);
							if (lt != null)
							{
								lt.mDualFragments = mDualFragments;
								lt.CaricaListaTipiDoc(this);
								if (mDualFragments)
								{
									lt.SelectPosition(0);
								}
							}
						}
						catch (Exception ex)
						{
							// Errors during the fragment setup are caught inside the UI callback,
							// because they happen after the outer try has already returned.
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
