/*
 * Hosts the password-management screen, made of a list fragment, fgUtentiListaUtenti in PASSWORD
 * mode, and a password form fragment, fgformPassword, on layouts that include it. OnCreate calls
 * Memory.LoadData. When that returns false, OnCreate fills the list itself. When it returns true,
 * OnResume queues RefreshList on a worker thread, which waits for PublicData.OnLoadDati to clear
 * and then sets up the list on the UI thread. The save menu item forwards to the form fragment,
 * and OnStop writes state back with Memory.SaveData.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.OS;
using Android.Preferences;
using SOLLETIX;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Maschera per la gestione della lista sitemi e codice attivatori (Passwword) gestiti dall'utente loggato.
    /// </summary>
    [Activity(Label = "@string/ac_password_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Password : Activity
    {

        public static int UtenteSelect = -1;
        /// <summary>
        /// Holds the result of Memory.LoadData and decides whether OnCreate loads the list or the
        /// background refresh started in OnResume does it.
        /// </summary>
        private Boolean AppLoadMemory = false;

        /// <summary>
        /// True when the layout contains fgformPassword, so list and form are shown together.
        /// Because it is static, the value set by the latest OnCreate or RefreshList is the one
        /// that holds.
        /// </summary>
        public static Boolean mDualFragments = false;
        
        /// <summary>
        /// The options menu inflated most recently, kept static so it can be reached without an
        /// activity instance.
        /// </summary>
        public static IMenu MyMenu = null;
        

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);

            // Called before the fragment setup below, because its result decides whether that
            // setup loads the list.
            AppLoadMemory = Memory.LoadData(prefs, this);

            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }

            SetTheme(PublicData.mThemeId);

            try
            {

                // An inflation exception is caught and only its message is kept, so OnCreate
                // carries on after a failed inflation.
                SetContentView(Resource.Layout.ac_Password);

            }
            catch (Exception ex)
            {

                string sCheck = ex.Message;

            }

            // Portrait with Rotation90 gives ReversePortrait; a non-portrait orientation with
            // Rotation270 gives ReverseLandscape; the other cases give plain Portrait or
            // Landscape.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation90)
                {
                    RequestedOrientation = ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }
            }
            else if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
            {
                RequestedOrientation = ScreenOrientation.ReverseLandscape;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            }

            ActionBar mActionBar = ActionBar;

            mActionBar.DisplayOptions
                    = ActionBarDisplayOptions.ShowCustom
                    | ActionBarDisplayOptions.ShowHome
                    | ActionBarDisplayOptions.ShowTitle
                    | ActionBarDisplayOptions.HomeAsUp;

            mActionBar.SetDisplayShowHomeEnabled(true);

            try
            {

                //controlla se si ha il doppio frammento per caricare la form d'inserimento
                mDualFragments = FragmentManager.FindFragmentById<fgformPassword>(Resource.Id.fgformPassword) != null;

                //configura il frammento che gestisce la lista degli utenti
                fgUtentiListaUtenti fragment = (fgUtentiListaUtenti)FragmentManager
                .FindFragmentById(Resource.Id.fgUtentiListaUtenti);


                // The list is loaded here only when no stored data was reloaded; otherwise
                // RefreshList repeats this setup once loading ends. The mode and the dual flag are
                // set before CaricaListaUtenti, and SelectPosition(0) follows only in the
                // two-fragment layout.
                if (fragment != null && !AppLoadMemory)
                {

                    fragment.formGestione = fgUtentiListaUtenti.FormGestione.PASSWORD;
                    fragment.mDualFragments = mDualFragments;
                    fragment.CaricaListaUtenti(this);

                    if (mDualFragments)
                    {
                        fragment.SelectPosition(0);
                    }


                }

            }
            catch (Exception ex)
            {
                string sCheck = ex.Message;
            }

        }

        //intercetta il cambiamento di orientamento per evitare che riparta l'activity
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }




        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);

            MyMenu = menu;

            return true;

        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // In single-fragment layouts the item at index 0 of menu_salva_esci is hidden, so the
            // item that stays hidden depends on the order of items in that menu.
            if (!mDualFragments)
            {
                menu.GetItem(0).SetVisible(false);
            }
            
            fgUtentiformUtente fragment = (fgUtentiformUtente)FragmentManager.FindFragmentById(Resource.Id.fgUtentiformUtente);
            
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            
            // The form fragment is looked up again on every selection, and menu_salva hands the
            // save to its SalvaPassword.
            fgformPassword fragmentPassword = (fgformPassword)FragmentManager.FindFragmentById(Resource.Id.fgformPassword);
	
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva:

                    fragmentPassword.SalvaPassword();
                    break;
                    

                // Respond to the action bar's Up/Home button
                case Android.Resource.Id.Home:
                    Finish();
                    break;

            }


            // Returns true for every item, including those the switch does not handle.
            return true;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }


        private void RichiestaConfermaUscita()
        {

            var transaction = FragmentManager.BeginTransaction();
            
            AlertMessage.ShowDialog("Sei sicuro di voler uscire senza salvare i dati?", transaction, AlertMessage.TipoAlert.Conferma, ConfermaUscita);

        }

        private void ConfermaUscita(object s, DialogClickEventArgs e)
        {
            Finish();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // Reads back the two values stored by OnSaveInstanceState; GetInt returns 0 for a
            // missing key.
            PublicData.mThemeId = savedInstanceState.GetInt("theme");
            PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        protected override void OnPause()
        {

            base.OnPause();

            
        }

        protected override void OnStop()
        {

            base.OnStop();

            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // State is saved on every stop, and this is what a later OnCreate may reload through
            // Memory.LoadData.
            Memory.SaveData(prefs, false, this);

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
            
            // Runs only when OnCreate skipped loading the list. The work goes to the thread pool
            // because RefreshList keeps looping while PublicData.OnLoadDati is true.
            if (AppLoadMemory)
            {
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }

        }

        /// <summary>
        /// Runs on a thread-pool thread. It loops until PublicData.OnLoadDati turns false, then
        /// repeats on the UI thread the fragment setup that OnCreate skipped.
        /// </summary>
        private void RefreshList()
        {

            // delay execution of thread if base activity Load Data is not done
            // wait untill its completed.
            do
            {
            } while (PublicData.OnLoadDati);

            // Created before the work is posted to the UI thread, and used by both error paths
            // below.
            var transaction = FragmentManager.BeginTransaction();

            try
            {

                // Fragment work is wrapped in RunOnUiThread. Exceptions raised inside the lambda
                // are caught there, while the outer catch only covers failures before the call
                // returns.
                RunOnUiThread(() =>
                {
                    try
                    {

                        //controlla se si ha il doppio frammento per caricare la form d'inserimento
                        mDualFragments = FragmentManager.FindFragmentById<fgformPassword>(Resource.Id.fgformPassword) != null;

                        //configura il frammento che gestisce la lista degli utenti
                        fgUtentiListaUtenti fragment = (fgUtentiListaUtenti)FragmentManager
                        .FindFragmentById(Resource.Id.fgUtentiListaUtenti);

                        // Unlike in OnCreate, AppLoadMemory is not checked here, because
                        // RefreshList is only queued when it is true.
                        if (fragment != null)
                        {

                            fragment.formGestione = fgUtentiListaUtenti.FormGestione.PASSWORD;
                            fragment.mDualFragments = mDualFragments;
                            fragment.CaricaListaUtenti(this);

                            if (mDualFragments)
                            {
                                fragment.SelectPosition(0);
                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, transaction, AlertMessage.TipoAlert.Errore);
                    }
                });


            }
            catch (Exception ex)
            {

                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, transaction, AlertMessage.TipoAlert.Errore);

            }



        }


    }

}
