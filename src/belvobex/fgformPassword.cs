/*
 * Shows the current password of a chosen user and saves a new one. CaricaPassword must run after
 * OnCreateView, since it reads the inflated view, and it records the login that SalvaPassword
 * later uses. SalvaPassword finds the user again by login and checks that the two trimmed
 * new-password fields match. It then replaces the list entry, updates PublicData.utente when the
 * login is the same, and writes the whole list to XML. Any failure shows an error dialog and
 * returns false; success shows a confirmation only in the dual layout.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using System.Linq;
using belvobex.Core;

namespace belvobex
{
    public class fgformPassword : Fragment
    {
        private View mContentView = null;
        /// <summary>
        /// Empty until CaricaPassword records the login that SalvaPassword will save.
        /// </summary>
        private string utenteSelect = "";

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate the layout for this fragment
            mContentView = inflater.Inflate(Resource.Layout.fgUtentiformPassword, container, false);

            return mContentView;
        }

        public void CaricaPassword(string utente)
        {
            utenteSelect = utente;

            // Takes the first user whose LOGIN equals the given one.
            STDT_Utenti user = PublicData.List_Utenti.Where(fi => fi.LOGIN == utente).FirstOrDefault();

            EditText vsPasswordAttuale = mContentView.FindViewById<EditText>(Resource.Id.tvPasswordAttuale);
            EditText vsnewPassword = mContentView.FindViewById<EditText>(Resource.Id.txtNewPassword);
            EditText vsconNewPassword = mContentView.FindViewById<EditText>(Resource.Id.txtConPassword);


            vsPasswordAttuale.Text = user.Password;
            // The current password is shown read-only, and both new-password fields are cleared
            // for entry.
            vsPasswordAttuale.Enabled = false;
            vsnewPassword.Text = "";
            vsconNewPassword.Text = "";
        }

        public bool SalvaPassword()
        {
            bool _return = false;

            // Each dialog, on failure or on success, begins a fresh transaction of its own.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();

            try
            {
                EditText vsPasswordAttuale = mContentView.FindViewById<EditText>(Resource.Id.tvPasswordAttuale);
                EditText vsnewPassword = mContentView.FindViewById<EditText>(Resource.Id.txtNewPassword);
                EditText vsconNewPassword = mContentView.FindViewById<EditText>(Resource.Id.txtConPassword);

                string utente = utenteSelect;

                // The index is looked up at save time by login, so it matches the list as it is
                // now.
                int pos = PublicData.List_Utenti.FindIndex(fi => fi.LOGIN == utente);

                if (pos == -1 )
                    throw new Exception("Impossibile trovate in archivio l'utente selezionato");

                STDT_Utenti user = PublicData.List_Utenti[pos];


                // Both fields are trimmed before comparing and saving, so "abc " and "abc" match
                // and "abc" is stored.
                if (vsnewPassword.Text.Trim() != vsconNewPassword.Text.Trim())
                    throw new Exception("La nuova password non coincide con la password di conferma");

                user.Password = vsnewPassword.Text.Trim();
                // Assigning back into the list makes the change hold whether STDT_Utenti is a
                // class or a struct.
                PublicData.List_Utenti[pos] = user;

                // Keeps the logged-in user in step when their own password changes.
                if (PublicData.utente.LOGIN == user.LOGIN)
                    PublicData.utente = user;

                // The whole list is rewritten to the path formed from FilePathXML and the
                // FileUtenti string resource.
                Func_Serializer.ListToXML<STDT_Utenti>(ref PublicData.List_Utenti, PublicData.FilePathXML + Resources.GetString(Resource.String.FileUtenti));

                _return = true;
            }
            catch (Exception exp)
            {
                string messaggio = "Errore durante il salvataggiodei dati:\r\n" + exp.Message;
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, transaction, AlertMessage.TipoAlert.Errore);

                // Returns false here, because _return is set to true only after the file is
                // written.
                return _return;
            }


            // In the single-pane layout no confirmation is shown here.
            if (ac_Password.mDualFragments)
            {
                string messaggio = "Salvataggio nuova password avvenuta con successo.";
                transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, transaction, AlertMessage.TipoAlert.Successo);
            }


            return _return;
        }
    }
}
