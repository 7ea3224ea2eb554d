/*
 * Creates a new company on the device together with its first administrator user, or fills in the
 * demo company's code. Menu choices drive everything. InizializzaDitta checks the typed code and
 * login and refuses a code whose folder already exists. It then initialises the system, saves a
 * one-user list as XML, creates the company folder and finally its database. Any failing step
 * shows an error dialog and stops. On success, confirming the dialog loads users and opens
 * ac_Login, flagged for a demo data download when the demo company was created.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using belvobex.Core;
using SOLLETIX;
using MeldaVia;
using FragmentTransaction = Android.App.FragmentTransaction;

namespace belvobex
{
    /// <summary>
    /// NoHistory keeps this screen out of the back stack once another activity starts. Rotation and
    /// size changes do not recreate it.
    /// </summary>
    [Activity(Label = "@string/ac_inizializza_label", NoHistory = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Inizializza : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The theme is taken from saved state only when there is one; otherwise the id already
            // held in PublicData is applied.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            this.SetTheme(PublicData.mThemeId);
            SetContentView(Resource.Layout.inizializza);
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    RequestedOrientation = ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                    RequestedOrientation = ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = ScreenOrientation.Landscape;
                }
            }
            ActionBar actionBar = this.ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.UseLogo;
            actionBar.SetDisplayShowHomeEnabled(true);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        //***********************************************************************

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.login, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home and any unlisted item both finish the activity and kill the app's own process,
            // so leaving this screen ends the whole app rather than going back.
            switch (item.ItemId)
            {
                case Resource.Id.mnInizializzaDitta:
                    this.InizializzaDitta();
                    return true;
                case Android.Resource.Id.Home:
                    this.Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    return true;
                case Resource.Id.mnDittaDemo:
                    this.ImpostaDittaDemo();
                    return true;
                default:
                    this.Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    return true;
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        //*****************************************************************************************************
        private void ImpostaDittaDemo()
        {
            // Only fills the company code field with ApplicationStatic.NomeDittaDemo, and nothing
            // is created until InizializzaDitta runs. If the demo folder under
            // FilePathXML/DATI/4DITTA/ already exists, an error dialog appears and the field is
            // left unchanged.
            FragmentTransaction mFragmentTransaction = null;
            try
            {
                EditText txtCodiceDitta = FindViewById<EditText>(Resource.Id.InizializzaDitta);
                if (System.IO.Directory.Exists(PublicData.FilePathXML + "/DATI/4DITTA/" + ApplicationStatic.PathDittaDemo))
                {
                    throw new Exception("Ditta " + ApplicationStatic.PathDittaDemo + " già presente.");
                }
                txtCodiceDitta.Text = ApplicationStatic.NomeDittaDemo;
            }
            catch (Exception Ex)
            {
                mFragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(Ex.Message, mFragmentTransaction, AlertMessage.TipoAlert.Errore);
            }
        }

        private void InizializzaDitta()
        {
            EditText txtCodiceDitta = null;
            EditText txtUtenteAmministratore = null;
            EditText txtPasswordUtenteAmministratore = null;
            FragmentTransaction mFragmentTransaction = null;
            string pathditta = "";
            // Validation and the existence check run before anything is written. Only the code and
            // the login are required, so the password may be empty.
            try
            {
                txtCodiceDitta = FindViewById<EditText>(Resource.Id.InizializzaDitta);
                txtUtenteAmministratore = FindViewById<EditText>(Resource.Id.InizializzaUtenteAmm);
                txtPasswordUtenteAmministratore = FindViewById<EditText>(Resource.Id.InizializzaPasswordUtenteAmm);
                if (txtCodiceDitta.Text.Trim().Length == 0)
                {
                    throw new Exception("Ditta obbligatoria");
                }
                if (txtUtenteAmministratore.Text.Trim().Length == 0)
                {
                    throw new Exception("Login obbligatoria");
                }
                pathditta = PublicData.FilePathXML + "/DATI/4DITTA/";
                // The company folder is FilePathXML/DATI/4DITTA/<trimmed code>/, and its presence
                // is what marks a company as already created.
                pathditta = pathditta + txtCodiceDitta.Text.Trim() + "/";
                if (System.IO.Directory.Exists(pathditta))
                {
                    throw new Exception("Ditta " + txtCodiceDitta.Text.Trim() + " già presente.");
                }
            }
            catch (Exception Ex)
            {
                mFragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(Ex.Message, mFragmentTransaction, AlertMessage.TipoAlert.Errore);
                return;
            }
            try
            {
                PublicData.InizializzaSistema(this);
                STDT_Utenti miotutente = new STDT_Utenti();
                // Spaces are removed everywhere, not only at the ends, so a login typed as "ma
                // rio" is saved as "mario". The password is treated the same way.
                miotutente.LOGIN = txtUtenteAmministratore.Text.Trim().Replace(" ", "");
                miotutente.Password = txtPasswordUtenteAmministratore.Text.Trim().Replace(" ", "");
                miotutente.CodiceRuolo = "AMM";
                miotutente.Nome = "utente";
                miotutente.Cognome = "amministratore";
                miotutente.Targa = "";
                miotutente.Email = "";
                // The user list is replaced by a new one holding only this administrator and then
                // serialised to the users XML file.
                PublicData.List_Utenti = new System.Collections.Generic.List<STDT_Utenti>();
                PublicData.List_Utenti.Add(miotutente);
                //salvo anche il primo utente Amministratore
                Func_Serializer.ListToXML<STDT_Utenti>(ref PublicData.List_Utenti, PublicData.FilePathXML + this.GetString(Resource.String.xml_utenti));
                //creo le directory
                System.IO.Directory.CreateDirectory(pathditta);
            }
            catch (Exception Ex)
            {
                string Errore = "Errore durante l'inizializzazione della ditta:\r\n" + Ex.Message;
                mFragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(Errore, mFragmentTransaction, AlertMessage.TipoAlert.Errore);
                return;
            }
            try
            {
                // The database is created after the folder exists. If this step fails the folder
                // remains, so a second attempt with the same code stops at the existence check
                // above.
                Inizialize.CreaDataBase(txtCodiceDitta.Text.Trim());
            }
            catch (Exception Ex)
            {
                mFragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la creazione del database!!!\r\n" +
                                        "Contattare l'assistenza e risolvere il problema:\r\n" +
                                         Ex.Message, mFragmentTransaction, AlertMessage.TipoAlert.Errore);
                return;
            }
            string Messaggio1 = "Inizializzazione ditta avvenuta con successo.\r\n";
            Messaggio1 += "Dal menù di amministrazione sarà possibile completare i dati dell'utente creato ";
            Messaggio1 += " e creare nuovi utenti e ditte.\r\n";
            // The typed code is upper-cased before it is compared with
            // ApplicationStatic.PathDittaDemo, so the match ignores case.
            if (txtCodiceDitta.Text.Trim().ToUpper() == ApplicationStatic.PathDittaDemo)
            {
                Messaggio1 += "Poichè si è creata la ditta demo sarà avviata la procedura di download dati demo";
            }
            mFragmentTransaction = FragmentManager.BeginTransaction();
            // InizializzaDittaSuccess runs only when the user confirms this dialog.
            AlertMessage.ShowDialog(Messaggio1, mFragmentTransaction, AlertMessage.TipoAlert.Successo, InizializzaDittaSuccess);
        }

        /// <summary>
        /// Does nothing when PublicData.Ditte is empty. Otherwise it loads the users and passes the
        /// string returned by CaricaListe to ac_Login as the "messaggio" extra. It adds
        /// DOWNLOADDATIDEMO "1" when the upper-cased typed code equals the demo path name.
        /// </summary>
        void InizializzaDittaSuccess(object s, DialogClickEventArgs e)
        {
            EditText txtCodiceDitta = null;
            txtCodiceDitta = FindViewById<EditText>(Resource.Id.InizializzaDitta);
            if (PublicData.Ditte.Count > 0)
            {
                string Errore = PublicData.CaricaListe(PublicData.TipoCaricamento.UTENTI, "", this);
                Intent activityLogin = new Intent(this, typeof(ac_Login));
                activityLogin.PutExtra("messaggio", Errore);

                //***** downlod demo
                if (txtCodiceDitta.Text.Trim().ToUpper() == ApplicationStatic.PathDittaDemo)
                {
                    activityLogin.PutExtra("DOWNLOADDATIDEMO", "1");
                }//fine downlodemo
                StartActivity(activityLogin);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
