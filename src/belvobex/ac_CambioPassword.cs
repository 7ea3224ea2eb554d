/*
 * Lets the logged-in user change their password. OnCreate applies the saved theme, fixes the
 * screen orientation and sets up the action bar. The save menu item runs CambioPassword, which
 * checks the three text fields against PublicData.utente, updates the matching entry of
 * PublicData.List_Utenti and rewrites the whole list to XML. Each outcome is reported through an
 * AlertMessage dialog. Only the success dialog closes the activity, through SalvataggioSuccess; an
 * error leaves the form open so the user can try again.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.OS;
using Android.Widget;
using SOLLETIX;
using System;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{

    /// <summary>
    /// Maschera modulo form password, dove si procede a inserire una nuova password con conferma
    /// </summary>
    [Activity(Label = "@string/ac_cambiopassword_label", NoHistory = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_CambioPassword : Activity
    {


        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            // On a first launch bundle is null and the current PublicData.mThemeId is used as is;
            // after a recreation the bundle holds the "theme" and "labelTheme" values written by
            // OnSaveInstanceState.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }

            // The theme has to be applied before SetContentView inflates the layout, or the views
            // are built with the default theme.
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ac_CambioPassword);

            // Portrait with Rotation90 gives ReversePortrait, and any other portrait case gives
            // Portrait; outside portrait, Rotation270 gives ReverseLandscape and anything else
            // gives Landscape.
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

        }

        //intercetta il cambiamento di orientamento per evitare che riparta l'activity
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);

            return true;

        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // menu_salva runs the password change and keeps the activity open; Home closes it, and
            // any other item also closes it through the Finish call after the switch.
            switch (item.ItemId)
            {
                case Resource.Id.menu_salva: //controllo di riconoscimento del pulsante premuto

                    CambioPassword();

                    return true;

                case Android.Resource.Id.Home:

                    Finish();
                    return true;

            }

            Finish();
            
            return true;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The saved values come back to OnCreate in its bundle and are handed to
            // PublicData.SetTheme.
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        private void CambioPassword()
        {

            // Declared outside the try so that the second try can read the new password field once
            // validation has passed.
            EditText oldpassword = null;
            EditText confirmpassword = null;
            Android.App.FragmentTransaction transaction = null;

            //controllo vecchia password
            try
            {

                EditText txtpassword = (EditText)FindViewById(Resource.Id.txtpassword);
                // Despite its name, oldpassword holds the txtnewpassword field; its trimmed text
                // is what gets stored as the new password.
                oldpassword = (EditText)FindViewById(Resource.Id.txtnewpassword);
                confirmpassword = (EditText)FindViewById(Resource.Id.txtconfirmpassword);

                // Both checks trim the input first, so " abc " matches a stored "abc". A failure
                // is thrown as an exception so that the single catch below shows it as an error
                // dialog and stops.
                if (txtpassword.Text.Trim() != PublicData.utente.Password)
                {

                    throw new Exception("Password corrente errata");

                }

                if (oldpassword.Text.Trim() != confirmpassword.Text.Trim())
                {

                    throw new Exception("La nuova password non coincide con la password di conferma");

                }

            }
            catch (Exception ex)
            {

                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
                return;

            }

            //procede al cambio password
            try
            {

                // Finds the current user's entry by LOGIN. A result of -1 means the user is not in
                // the list, and this is reported through the catch below.
                int nIndex = PublicData.List_Utenti.FindIndex((fi) =>
                {
                    return fi.LOGIN == PublicData.utente.LOGIN;
                });

                if(nIndex == -1 )
                {

                    throw new Exception("Utente non trovato in archivio");

                }

                STDT_Utenti utenteMemory = PublicData.List_Utenti[nIndex];
                utenteMemory.Password = oldpassword.Text.Trim(); //si passa il controllo assegna la password nuova
                // Writes the edited entry back into its slot and makes it the current user, so the
                // list and PublicData.utente agree.
                PublicData.List_Utenti[nIndex] = utenteMemory;
                // The whole list is then rewritten to the XML file named by the filesUtenti string
                // under PublicData.FilePathXML. If that write throws, the in-memory list and the
                // current user already hold the new password.
                PublicData.utente = utenteMemory;

                //Save List
                Func_Serializer.ListToXML(ref PublicData.List_Utenti, PublicData.FilePathXML + Resources.GetString(Resource.String.filesUtenti));

            }
            catch(Exception ex)
            {

                // A save error is shown as this prefix and a line break, followed by the exception
                // text.
                string sMessage = "Errore durante il salvataggio della nuova password:\r\n";
                sMessage += ex.Message;

                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(sMessage, transaction, AlertMessage.TipoAlert.Errore);
                return;
            }

            string message = "Salvataggio nuova password avvenuta con successo.";

            transaction = FragmentManager.BeginTransaction();
            // SalvataggioSuccess is passed as the click callback, so the activity closes only when
            // the user acknowledges the message.
            AlertMessage.ShowDialog(message, transaction, AlertMessage.TipoAlert.Successo, SalvataggioSuccess);

        }

        /// <summary>
        /// The activity is declared with NoHistory, so finishing here also means it is not kept in
        /// the back stack.
        /// </summary>
        private void SalvataggioSuccess(object s, DialogClickEventArgs e)
        {
            Finish();
        }

    }

}
