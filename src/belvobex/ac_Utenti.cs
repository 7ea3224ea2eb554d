/*
 * Hosts the user-management screen, made of a list fragment, fgUtentiListaUtenti in UTENTI mode,
 * and a user form fragment, fgUtentiformUtente, on layouts that include it. Memory.LoadData
 * decides the startup path: either OnCreate fills the list at once, or OnResume queues RefreshList
 * to do it once PublicData.OnLoadDati clears. OnStop saves state with Memory.SaveData. Menu items
 * for delete and save go to the form fragment, and the menu_nuovo item goes to the list. The
 * menu_esci item asks for confirmation before calling SelectPositionOld on the list.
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
    /// Maschera per la gestione dell'anagrafica degli utenti dell'app
    /// </summary>
    [Activity(Label = "@string/ac_utenti_label" , ConfigurationChanges =  Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Utenti : Activity
    {

        public static int UtenteSelect = -1;
        /// <summary>
        /// True when Memory.LoadData reloaded stored data; OnCreate then leaves list loading to
        /// RefreshList, which OnResume queues.
        /// </summary>
        private Boolean AppLoadMemory = false;

        /// <summary>
        /// True when the layout contains fgUtentiformUtente. OnPrepareOptionsMenu reads it to
        /// decide which items to hide, and it is static, so the latest instance to set it wins.
        /// </summary>
        public static Boolean mDualFragments = false;
        
        /// <summary>
        /// Most recently inflated activity_form_utenti menu, kept static so it can be reached
        /// without an activity instance.
        /// </summary>
        public static IMenu MyMenu = null;


        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);

            // Its result gates list loading: true defers it to RefreshList through OnResume, and
            // false lets OnCreate load the list below.
            AppLoadMemory = Memory.LoadData(prefs, this);

            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }

            // Applied before SetContentView so the inflated layout uses the restored theme.
            SetTheme(PublicData.mThemeId);

            try
            {

                // An inflation exception is caught and only its message is kept, so OnCreate
                // carries on after a failed inflation.
                SetContentView(Resource.Layout.ac_Utenti);

            } catch(Exception ex)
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
                mDualFragments = FragmentManager.FindFragmentById<fgUtentiformUtente>(Resource.Id.fgUtentiformUtente) != null;

                //configura il frammento che gestisce la lista degli utenti
                fgUtentiListaUtenti fragment = (fgUtentiListaUtenti)FragmentManager
                .FindFragmentById(Resource.Id.fgUtentiListaUtenti);


                // UTENTI mode and the dual flag are passed to the fragment before
                // CaricaListaUtenti. In the two-fragment layout, SelectPosition(0) is called after
                // the load.
                if (fragment != null && !AppLoadMemory)
                {

                    fragment.formGestione = fgUtentiListaUtenti.FormGestione.UTENTI;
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

            MenuInflater.Inflate(Resource.Menu.activity_form_utenti, menu);

            MyMenu = menu;

            return true;

        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {

            // Single-fragment layouts hide the items at indexes 1, 2 and 3 and keep the one at
            // index 0. These indexes follow the item order in activity_form_utenti, so reordering
            // that menu changes which items stay visible.
            if (!mDualFragments)
            {

                menu.GetItem(1).SetVisible(false);
                menu.GetItem(2).SetVisible(false);
                menu.GetItem(3).SetVisible(false);

            }

            fgUtentiformUtente fragment = (fgUtentiformUtente)FragmentManager.FindFragmentById(Resource.Id.fgUtentiformUtente);
            

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            // A null item is reported as handled without any action.
            if (item == null) return true;

            // Looked up before the switch; the delete and save cases call it directly.
            fgUtentiformUtente fragmentUtente = (fgUtentiformUtente)FragmentManager.FindFragmentById(Resource.Id.fgUtentiformUtente);
	

            // menu_esci only opens a confirmation dialog, and menu_nuovo goes to the list fragment
            // with position -1 rather than to the form.
            switch (item.ItemId)
            {

                case Resource.Id.menu_cancella:

                    fragmentUtente.EliminaUtente();

                    break;

                case Resource.Id.menu_esci:

                    RichiestaConfermaAnnullaOperazione();

                    break;

                case Resource.Id.menu_salva:

                    fragmentUtente.SalvaUtente();

                    break;
                    

                // Respond to the action bar's Up/Home button
                case Android.Resource.Id.Home:
                    Finish();
                    break;

                case Resource.Id.menu_nuovo:
                    
                    fgUtentiListaUtenti fragment = (fgUtentiListaUtenti)FragmentManager.FindFragmentById(Resource.Id.fgUtentiListaUtenti);
                    fragment.SelectPosition(-1);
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

        /// <summary>
        /// The prompt depends on the static mode of fgUtentiformUtente. In INSERT mode it ends
        /// "...salvataggio nuovo utente?"; in any other mode it ends "...salvataggio utente?".
        /// </summary>
        private void RichiestaConfermaAnnullaOperazione()
        {

            var transaction = FragmentManager.BeginTransaction();

            string sMessageConferma = "Sei sicuro di voler annullare l'operazione di salvataggio ";

            if(fgUtentiformUtente.mMode == fgUtentiformUtente.Mode.INSERT)
                sMessageConferma += "nuovo ";

            sMessageConferma += "utente?";

            AlertMessage.ShowDialog(sMessageConferma, transaction, AlertMessage.TipoAlert.Conferma, ConfermaAnnullaOperazione);

        }

        private void ConfermaUscita(object s, DialogClickEventArgs e)
        {
            Finish();
        }

        private void ConfermaAnnullaOperazione(object s, DialogClickEventArgs e)
        {

            fgUtentiListaUtenti fragment = (fgUtentiListaUtenti)FragmentManager.FindFragmentById(Resource.Id.fgUtentiListaUtenti);
            // On confirmation the list is asked to return to its earlier selection through
            // SelectPositionOld.
            fragment.SelectPositionOld();
            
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
            
            // Runs only when OnCreate skipped loading the list. The work is queued on the thread
            // pool because RefreshList loops while PublicData.OnLoadDati is true.
            if (AppLoadMemory)
            {
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
            

        }

        /// <summary>
        /// Runs on a thread-pool thread. It loops until PublicData.OnLoadDati turns false, then
        /// repeats on the UI thread the UTENTI-mode setup that OnCreate skipped.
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
                // get their own error dialog, while the outer catch only covers failures before
                // the call returns.
                RunOnUiThread(() =>
                {
                    try
                    {

                        //controlla se si ha il doppio frammento per caricare la form d'inserimento
                        mDualFragments = FragmentManager.FindFragmentById<fgUtentiformUtente>(Resource.Id.fgUtentiformUtente) != null;

                        //configura il frammento che gestisce la lista degli utenti
                        fgUtentiListaUtenti fragment = (fgUtentiListaUtenti)FragmentManager
                        .FindFragmentById(Resource.Id.fgUtentiListaUtenti);

                        // AppLoadMemory is not checked here, because this method is only queued
                        // when it is true.
                        if (fragment != null)
                        {

                            fragment.formGestione = fgUtentiListaUtenti.FormGestione.UTENTI;
                            fragment.mDualFragments = mDualFragments;
                            fragment.CaricaListaUtenti(this);

                            if (mDualFragments )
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
