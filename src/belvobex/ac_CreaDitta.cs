/*
 * Lets the user enter a name for a new ditta, then creates a folder and a database for it.
 * OnCreate loads stored memory and applies the theme before inflating the layout. It then locks
 * the screen to the orientation held in ApplicationStatic and sets up the action bar. The menu's
 * create item runs CreaDitta, which checks the name, creates the directory and calls
 * Inizialize.CreaDataBase, stopping at the first failure with an error dialog. A success dialog
 * closes the activity, and every other menu item asks for confirmation before leaving. The theme
 * id and label index travel through the saved Bundle, and OnStop writes memory back to
 * preferences.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.IO;
using System.Threading;
using SOLLETIX;

namespace belvobex
{
   [Activity(Label = "@string/ac_creaditta_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
   public class ac_CreaDitta : Activity
   {
	  /// <summary>
	  /// Holds the boolean returned by Core.Memory.LoadData in OnCreate; OnResume queues
	  /// RefreshList only when it is true.
	  /// </summary>
	  bool AppLoadMemory;

      protected override void OnCreate(Bundle bundle)
      {
         base.OnCreate(bundle);

         ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
		 // Loading runs before any theme or view work, and only its result is kept here for
		 // OnResume.
		 AppLoadMemory = Core.Memory.LoadData(prefs, this);

         // ***************
         //Tema
         // ***************
         if (bundle != null)
         {
            // On recreation the saved Bundle is handed over before mThemeId is read; on a first
            // launch bundle is null and the current static mThemeId is used unchanged.
            Core.PublicData.SetTheme(bundle, this);
         }
         // Must run before SetContentView, because Android applies an activity theme only to views
         // inflated after it is set.
         this.SetTheme(Core.PublicData.mThemeId);

         // ***************
         //Fine Tema 
         // ***************

         SetContentView(Resource.Layout.CreaDitta);

		 // ************************
		 // Gestione orientamento
		 // ************************
		 if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
		 {
			 // The screen is locked to the orientation recorded in ApplicationStatic: in portrait,
			 // Rotation180 gives ReversePortrait and any other rotation gives Portrait. Because
			 // the attribute lists Orientation in ConfigurationChanges, a rotation calls
			 // OnConfigurationChanged instead of recreating the activity.
			 if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
			 {
				 this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
			 }
			 else
			 {
				 this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
			 }
		 }
		 else
		 {
			 // In landscape, only Rotation270 maps to ReverseLandscape; Rotation90 or any other
			 // value gives Landscape.
			 if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
			 {
				 this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
			 }
			 else
			 {
				 this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
			 }
		 }
		 // ************************
		 // FINE Gestione orientamento
		 // ************************


         ActionBar ab = base.ActionBar;
         // HomeAsUp makes the logo send Android.Resource.Id.Home to OnOptionsItemSelected, where
         // it falls into the default branch and asks for exit confirmation.
         ab.DisplayOptions = ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowCustom;
         ab.SetDisplayShowHomeEnabled(true);
      }

      public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
      {
         // The base handler runs for every change, as Android requires.
         base.OnConfigurationChanged(newConfig);
      }

      public override bool OnCreateOptionsMenu(IMenu menu)
      {
         // The inflated menu provides creadittamenu_crea; returning true makes the menu visible.
         MenuInflater.Inflate(Resource.Menu.creadittamenu, menu);
         return true;
      }

      public override bool OnPrepareOptionsMenu(IMenu menu)
      {
         return true;
      }

      public override bool OnOptionsItemSelected(IMenuItem item)
      {
         // Only the create item does any saving; every other id, including the up button, goes
         // through the exit confirmation instead of finishing directly.
         switch (item.ItemId)
         {
           case Resource.Id.creadittamenu_crea:
              CreaDitta(); 
              return true;
           default:
              RichiestaConfermaUscita();
              return true;
        }
      }

      /// <summary>
      /// Back is left to the base class, which closes the activity without the confirmation dialog
      /// the menu path shows.
      /// </summary>
      public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
      {
         return base.OnKeyDown(keyCode, e);
      }

      private void RichiestaConfermaUscita()
      {
         FragmentTransaction fr_m = this.FragmentManager.BeginTransaction();
         // ConfermaUscita is passed as the dialog callback, so Finish runs only when the user
         // confirms through the dialog.
         Core.AlertMessage.ShowDialog("Sei sicuro di voler uscire senza salvare i dati?", fr_m, Core.AlertMessage.TipoAlert.Conferma, ConfermaUscita);
      }

      private void ConfermaUscita(Object s, DialogClickEventArgs e)
      {
         this.Finish();
      }

      //**************************************************************
      //**************************************************************
      //**************************************************************
      // IMPOSTAZIONE STATO TEMA E LISTA ID QUANDO CAMBIA LA SCHERMATA
      //**************************************************************
      //**************************************************************
      //**************************************************************
      protected override void OnSaveInstanceState(Bundle outState)
      {
         base.OnSaveInstanceState(outState);
         // The keys "theme" and "labelTheme" must match the ones read in OnRestoreInstanceState.
         outState.PutInt("theme", Core.PublicData.mThemeId);
         outState.PutInt("labelTheme", Core.PublicData.mLabelIndex); 
      }

      protected override void OnRestoreInstanceState(Bundle savedInstanceState)
      {
         base.OnRestoreInstanceState(savedInstanceState);
         // OnRestoreInstanceState runs after OnCreate, so it overwrites the shared static values;
         // GetInt returns 0 for a missing key.
         Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
         Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
      }

      //**************************************************************
      //**************************************************************
      //**************************************************************
      // FINE IMPOSTAZIONE STATO TEMA E LISTA ID QUANDO CAMBIA LA SCHERMATA
      //**************************************************************
      //**************************************************************
      //**************************************************************

      //**************************************************************
      //**************************************************************
      //**************************************************************
      // IMPOSTAZIONE CICLO DI VITA ATTIVITA'
      //**************************************************************
      //**************************************************************
      //**************************************************************

      protected override void OnPause()
      {
         base.OnPause();
      }

      protected override void OnStop()
      {
         base.OnStop();
		 // Memory is written on every stop with the false flag, the counterpart of the LoadData
		 // call in OnCreate.
		 Core.Memory.SaveData(PreferenceManager.GetDefaultSharedPreferences(this), false, this);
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
			  // RefreshList waits in a loop for Core.PublicData.OnLoadDati, so it runs on a pool
			  // thread to keep that wait off the UI thread.
			  ThreadPool.QueueUserWorkItem(o => RefreshList());
		  }
	  }

	  private void RefreshList()
	  {
		  //controllo se il reload sta avvenendo in un altra attività prima di andare avanti con la ricarica dei dati
		  while (Core.PublicData.OnLoadDati == true) { }

		  // The transaction is created before the try so the catch block can show its error dialog
		  // with it.
		  FragmentTransaction fr_m = this.FragmentManager.BeginTransaction();
		  try
		  {
			  // This method runs on a pool thread, so any view update after the load has to be
			  // posted to the UI thread here.
			  RunOnUiThread(() =>
			  {



			  });
		  }
		  catch (Exception ex)
		  {
			  Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, fr_m, Core.AlertMessage.TipoAlert.Errore);
		  }
	  }

      //**************************************************************
      //**************************************************************
      //**************************************************************
      // FINE IMPOSTAZIONE CICLO DI VITA ATTIVITA'
      //**************************************************************
      //**************************************************************
      //**************************************************************

      // *************************************
      // INIZIO CREA DITTA (USCIRE E RIENTRARE)
      // *************************************
      private void CreaDitta()
      {
         // A transaction is opened only at the point where a dialog is about to be shown.
         FragmentTransaction fr_m = null;
         EditText edNome = null;

         try
         {
            edNome = FindViewById<EditText>(Resource.Id.listini_nome);
            // The name is trimmed before the check, so a name of only spaces has length 0 and
            // throws; the catch shows "Ditta obbligatoria" and returns before anything is created.
            if (edNome.Text.Trim().Length == 0) throw new Exception("Ditta obbligatoria");
         }
         catch (Exception ex)
         {
            fr_m = this.FragmentManager.BeginTransaction();
            Core.AlertMessage.ShowDialog(ex.Message, fr_m, Core.AlertMessage.TipoAlert.Errore);
            return;
         }


         try
         {
            // The same trimmed text names both the folder and the database. For example, "  Alfa "
            // gives FilePathXML + "/DATI/4DITTA/Alfa/".
            string percorsoCreaDir = Core.PublicData.FilePathXML + @"/DATI/4DITTA/" + edNome.Text.Trim() + "/";

            // Directory.CreateDirectory creates missing parent folders and does nothing if the
            // folder already exists, so reusing a name does not fail at this step.
            System.IO.Directory.CreateDirectory(percorsoCreaDir);
         }
         catch (Exception ex)
         {
            string strError = "Errore durante l'inizializzazione della ditta:\r\n" + ex.Message;

            fr_m = this.FragmentManager.BeginTransaction();
            Core.AlertMessage.ShowDialog(strError, fr_m, Core.AlertMessage.TipoAlert.Errore);
            return;
         }

		 try
		 {
			 // Runs only after the folder exists; if it throws, the method returns and the folder
			 // created above stays on disk.
			 Inizialize.CreaDataBase(edNome.Text.Trim());
		 }
		 catch (Exception ex)
		 {
			 string strError = "Errore durante la creazione del database!!!\r\n" +
			 "Contattare l'assistenza e risolvere il problema:\r\n" +
			 ex.Message;

			 fr_m = this.FragmentManager.BeginTransaction();
			 Core.AlertMessage.ShowDialog(strError, fr_m, Core.AlertMessage.TipoAlert.Errore);
			 return;
		 }

		 String strMessage = "Creazione ditta avvenuta con successo.";

         fr_m = this.FragmentManager.BeginTransaction();
         // CrezioneDittaSuccess is the dialog callback, so the activity closes only after the user
         // acknowledges the success message.
         Core.AlertMessage.ShowDialog(strMessage, fr_m, Core.AlertMessage.TipoAlert.Successo, CrezioneDittaSuccess);
      }

	  private void CrezioneDittaSuccess(Object s, DialogClickEventArgs e)
	  {
		  this.Finish();
	  }
      // *************************************
      // FINE CREA DITTA (USCIRE E RIENTRARE)
      // *************************************
   }
   }
