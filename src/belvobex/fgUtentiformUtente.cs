/*
 * Runs an Android form fragment that shows, creates, edits and deletes user records kept in the
 * shared in-memory list PublicData.List_Utenti, and writes the whole list to an XML file after
 * each save or delete. OnCreateView inflates the layout and fills the role and company spinners.
 * The host then calls CaricaUtente to load an existing user (UPDATE mode) or NuovoUtente to clear
 * the form (INSERT mode), followed by SalvaUtente or EliminaUtente to commit. The static mMode
 * selects the save branch and the menu visibility. In dual-pane layouts the sibling list fragment
 * is reloaded and reselected after a change, and failures appear as AlertMessage error dialogs.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using MeldaVia;
using belvobex.Core;
using static belvobex.Core.AlertMessage;
using Android.Content;

namespace belvobex
{
    public class fgUtentiformUtente : Fragment
    {
        /// <summary>
        /// Root of the inflated layout, assigned only in OnCreateView; every other method looks up
        /// its controls here, so OnCreateView must have run before any of them is called.
        /// </summary>
        View mContentView;
        public enum Mode
        {
            INSERT = 0,
            UPDATE = 1,
        }

        /// <summary>
        /// Static, so it is shared by every instance of this fragment; CaricaUtente sets it to
        /// UPDATE and NuovoUtente to INSERT, and SalvaUtente and SetVisibleItemMenu branch on it.
        /// </summary>
        public static Mode mMode = Mode.UPDATE;
        /// <summary>
        /// LOGIN of the user loaded by CaricaUtente; the update branch of SalvaUtente and
        /// EliminaUtente locate the record by this key. It stays empty until CaricaUtente runs, and
        /// NuovoUtente leaves it unchanged.
        /// </summary>
        string utenteSelect = "";
        /// <summary>
        /// Filled only by an insert in single-pane mode, with the normalized login of the new user,
        /// so the caller can read it after SalvaUtente returns.
        /// </summary>
        public string nuovoutente = "";
        public fgUtentiformUtente()
        {

        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The role adapter is built from List_Utenti_Ruoli in list order, so a spinner
            // position equals the index in that list; CaricaUtente depends on this.
            mContentView = inflater.Inflate(Resource.Layout.Utenti_Utenti_form, container, false);

            //carico l'elenco dei ruoli
            List<string> lista = PublicData.List_Utenti_Ruoli.Select(se => se.CODICE_RUOLO).ToList();
            Spinner s = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteRuolo);
            ArrayAdapter<string> x = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, lista);
            x.SetDropDownViewResource(Resource.Layout.spinner_dropdownufficiale);
            s.Adapter = x;

            //carico l'elenco delle ditte
            List<string> listaDitte = new List<string>();
            // Position 0 is a blank entry meaning no default company, so each company sits at its
            // PublicData.Ditte index plus one; for example Ditte[2] appears at spinner position 3.
            listaDitte.Add("");
            listaDitte.AddRange(PublicData.Ditte);
            Spinner dt = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteDitte);
            ArrayAdapter<string> dtd = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerDropDownItem, listaDitte);
            dtd.SetDropDownViewResource(Resource.Layout.spinner_dropdownufficiale);
            dt.Adapter = dtd;

            return mContentView;
        }

        public void CaricaUtente(string utente)
        {
            utenteSelect = utente;
            // FirstOrDefault yields null for an unknown login, and the next lines would then
            // throw, so the caller must pass a login present in List_Utenti.
            STDT_Utenti Utente = PublicData.List_Utenti.Where(fi => fi.LOGIN == utenteSelect).FirstOrDefault();

            EditText UtenteLoginEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteLogin);
            // Login is locked while editing because the update branch of SalvaUtente never reads
            // this field; it finds the record through utenteSelect instead.
            UtenteLoginEdit.Enabled = false;
            UtenteLoginEdit.Text = Utente.LOGIN;
            Spinner s = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteRuolo);
            // The index found in List_Utenti_Ruoli is used directly as the spinner position,
            // because the adapter holds the roles in the same order.
            int index = PublicData.List_Utenti_Ruoli.FindIndex(fi => fi.CODICE_RUOLO == Utente.CodiceRuolo);
            s.SetSelection(index);

            Spinner dt = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteDitte);
            // DittaDefault must not be null because Trim is called on it, and a whitespace-only
            // value counts as no company. The +1 skips the blank entry. If the company is not in
            // Ditte, FindIndex gives -1 and the selection becomes 0, the blank entry.
            if (Utente.DittaDefault.Trim().Length > 0)
            {
                int indexditta = PublicData.Ditte.FindIndex(fi => fi == Utente.DittaDefault);
                dt.SetSelection(indexditta + 1);
            }
            else
            {
                dt.SetSelection(0);
            }
          
            EditText UtenteNomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteNome);
            UtenteNomeEdit.Text = Utente.Nome;
            EditText UtenteCognomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteCognome);
            UtenteCognomeEdit.Text = Utente.Cognome;
            EditText UtenteEmailEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteEmail);
            UtenteEmailEdit.Text = Utente.Email;
            EditText UtenteTelefonoEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteTelefono);
            UtenteTelefonoEdit.Text = Utente.Telefono;
            EditText UtenteVeicoloEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteVeicolo);
            UtenteVeicoloEdit.Text = Utente.Targa;

            // Switching to UPDATE here makes the next SalvaUtente modify the record found by
            // utenteSelect, and the menu refresh shows the item that INSERT mode hides.
            mMode = Mode.UPDATE;
            SetVisibleItemMenu();
        }

        /// <summary>
        /// Clears every field and unlocks the login so a new user can be typed; the next
        /// SalvaUtente then appends a record instead of updating one.
        /// </summary>
        public void NuovoUtente()
        {
            EditText UtenteLoginEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteLogin);
            UtenteLoginEdit.Enabled = true;
            UtenteLoginEdit.Text = "";
            Spinner s = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteRuolo);
            Spinner dt = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteDitte);
            // Role position 0 is the first role in List_Utenti_Ruoli, and company position 0 is
            // the blank "no company" entry.
            s.SetSelection(0);
            dt.SetSelection(0);
            EditText UtenteNomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteNome);
            UtenteNomeEdit.Text = "";
            EditText UtenteCognomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteCognome);
            UtenteCognomeEdit.Text = "";
            EditText UtenteEmailEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteEmail);
            UtenteEmailEdit.Text = "";
            EditText UtenteTelefonoEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteTelefono);
            UtenteTelefonoEdit.Text = "";
            EditText UtenteVeicoloEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteVeicolo);
            UtenteVeicoloEdit.Text = "";
            mMode = Mode.INSERT;
            SetVisibleItemMenu();
        }

        public bool SalvaUtente()
        {
            bool ret = false;
            FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
            try
            {
                EditText UtenteLoginEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteLogin);
                Spinner s = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteRuolo);
                Spinner dt = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteDitte);
                EditText UtenteNomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteNome);
                EditText UtenteCognomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteCognome);
                EditText UtenteEmailEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteEmail);
                EditText UtenteTelefonoEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteTelefono);
                EditText UtenteVeicoloEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteVeicolo);

                // INSERT adds a new record; any other mode updates the record whose LOGIN equals
                // utenteSelect.
                if (mMode == Mode.INSERT)
                {
                    // The duplicate test uses the same normalized login that is stored below, with
                    // outer whitespace trimmed and inner spaces removed; for example "mario rossi"
                    // is checked and saved as "mariorossi". The comparison is exact and
                    // case-sensitive.
                    if (PublicData.List_Utenti.FindIndex(fi => fi.LOGIN == UtenteLoginEdit.Text.Trim().Replace(" ", "")) != -1)
                        throw new Exception("Utente già esistente in archivio");

                    if (UtenteLoginEdit.Text.Trim().Length == 0)
                        throw new Exception("Inserire un login per l'utente da inserire");

                    STDT_Utenti ute = new STDT_Utenti();
                    ute.LOGIN = UtenteLoginEdit.Text.Trim().Replace(" ", "");
                    // The role is the text of the selected spinner item. Unlike the update branch,
                    // it is not trimmed here.
                    ute.CodiceRuolo = (s.GetItemAtPosition(s.SelectedItemPosition)).ToString();
                    // Position 0 is the blank company entry, stored as an empty string, which
                    // CaricaUtente reads back as no company.
                    if (dt.SelectedItemPosition == 0)
                    {
                        ute.DittaDefault = "";
                    }
                    else
                    {
                        ute.DittaDefault = (dt.GetItemAtPosition(dt.SelectedItemPosition)).ToString();
                    }
                    
                    ute.Nome = UtenteNomeEdit.Text.Trim();
                    ute.Cognome = UtenteCognomeEdit.Text.Trim();
                    ute.Email = UtenteEmailEdit.Text.Trim();
                    ute.Telefono = UtenteTelefonoEdit.Text.Trim();
                    ute.Targa = UtenteVeicoloEdit.Text.Trim();
                    // New users are created with an empty password.
                    ute.Password = "";
                    PublicData.List_Utenti.Add(ute);
                }
                else
                {
                    int index = PublicData.List_Utenti.FindIndex(fi => fi.LOGIN == utenteSelect);
                    if (index == -1)
                        throw new Exception("Impossibile trovate in archivio l'utente selezionato");

                    STDT_Utenti Utente = PublicData.List_Utenti[index];
                    string ruolo = (s.GetItemAtPosition(s.SelectedItemPosition)).ToString().Trim();
                    // Keeps at least one AMM user. Demoting an AMM user is allowed only if some
                    // other user is AMM: with AMM users A and B, demoting A counts B, so the count
                    // is 1 and the change goes through; with A alone the count is 0 and the save
                    // throws. This check runs before any field of the record is changed.
                    if (Utente.CodiceRuolo == "AMM" && ruolo != "AMM")
                    {
                        if (PublicData.List_Utenti.FindAll(fa => fa.CodiceRuolo == "AMM" && fa.LOGIN != Utente.LOGIN).Count() == 0)
                        {
                            throw new Exception("Non puoi variare il ruolo di questo utente da AMM a " + ruolo + " perchè non ci sono altri utenti AMMINISTRATORI");
                        }
                    }

                    if (dt.SelectedItemPosition == 0)
                    {
                        Utente.DittaDefault = "";
                    }
                    else
                    {
                        Utente.DittaDefault = (dt.GetItemAtPosition(dt.SelectedItemPosition)).ToString();
                    }
                    Utente.CodiceRuolo = ruolo;
                    
                    Utente.Nome = UtenteNomeEdit.Text.Trim();
                    Utente.Cognome = UtenteCognomeEdit.Text.Trim();
                    Utente.Email = UtenteEmailEdit.Text.Trim();
                    Utente.Telefono = UtenteTelefonoEdit.Text.Trim();
                    Utente.Targa = UtenteVeicoloEdit.Text.Trim();
                    PublicData.List_Utenti[index] = Utente;
                    // When the edited record is the logged-in user, PublicData.utente is replaced
                    // with it so the current session sees the new role and details.
                    if (PublicData.utente.LOGIN == Utente.LOGIN)
                    {
                        PublicData.utente = Utente;
                    }
                }

                // Serializes the whole list, not just the changed record, to the file named by the
                // XML_FILE_NAME_UTENTI resource under FilePathXML. The in-memory list has already
                // been changed at this point, and that change stays even if this write throws.
                Func_Serializer.ListToXML(ref PublicData.List_Utenti, PublicData.FilePathXML + GetString(Resource.String.XML_FILE_NAME_UTENTI));
                ret = true;
                if (mMode == Mode.INSERT)
                {
                    // In dual-pane mode the list fragment is reloaded and the new login is looked
                    // up in its items by the same normalized form and then selected; pos stays -1
                    // if it is not found. In single-pane mode the login is handed back through
                    // nuovoutente instead.
                    if (ac_Utenti.mDualFragments)
                    {
                        fgUtentiListaUtenti l = (fgUtentiListaUtenti)this.FragmentManager.FindFragmentById(Resource.Id.fgUtentiListaUtenti);
                        l.CaricaListaUtenti();
                        int pos = -1;
                        for (int n = 0; n < l.items.Length; n++)
                        {
                            if (l.items[n] == UtenteLoginEdit.Text.Trim().Replace(" ", ""))
                            {
                                pos = n;
                                break;
                            }
                        }
                        l.SelectPosition(pos);
                    }
                    else
                    {
                        this.nuovoutente = UtenteLoginEdit.Text.Trim().Replace(" ", "");
                    }
                }


            }
            catch (Exception ex)
            {
                // Validation failures from the throws above and any other exception all end here
                // as an error dialog. The method returns false if the failure came before the XML
                // write, and true if it came after, for example during the list refresh.
                string mes = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;
                transaction = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(mes, transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                return ret;
            }
            // The success dialog is shown only in dual-pane mode; in single-pane mode a successful
            // save shows no dialog.
            if (ac_Utenti.mDualFragments)
            {
                string mes = "Salvataggio utente avvenuto con successo.";
                transaction = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(mes, transaction, AlertMessage.TipoAlert.Successo, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
            }
            return ret;

        }

        /// <summary>
        /// Removes the user whose LOGIN equals utenteSelect, then rewrites the XML file. It returns
        /// true on success and false, after an error dialog, on failure.
        /// </summary>
        public bool EliminaUtente()
        {
            bool ret = false;
            FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
            try
            {
                EditText UtenteLoginEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteLogin);
                Spinner s = mContentView.FindViewById<Spinner>(Resource.Id.CmbUtenteRuolo);
                EditText UtenteNomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteNome);
                EditText UtenteCognomeEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteCognome);
                EditText UtenteEmailEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteEmail);
                EditText UtenteTelefonoEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteTelefono);
                EditText UtenteVeicoloEdit = mContentView.FindViewById<EditText>(Resource.Id.EdtUtenteVeicolo);

                int index = PublicData.List_Utenti.FindIndex(fi => fi.LOGIN == utenteSelect);
                if (index == -1)
                    throw new Exception("Impossibile trovate in archivio l'utente selezionato");

                STDT_Utenti Utente = PublicData.List_Utenti[index];
                // The logged-in user cannot be deleted; the comparison is on LOGIN.
                if (PublicData.utente.LOGIN == Utente.LOGIN)
                {
                    throw new Exception("Impossibile eliminare l'utente con il quale si è collegati.");
                }
                else
                {
                    // Same last-administrator rule as SalvaUtente, but this count includes the
                    // user being deleted, so at least two AMM users must exist. For example, with
                    // a single AMM user the count is 1, which is below 2, so the delete throws.
                    if (Utente.CodiceRuolo == "AMM")
                    {
                        if (PublicData.List_Utenti.FindAll(fa => fa.CodiceRuolo == "AMM").Count() < 2)
                        {
                            throw new Exception("Non puoi eliminare questo utente perchè non ci sono altri utenti AMMINISTRATORI");
                        }
                    }
                    PublicData.List_Utenti.RemoveAt(index);
                }

                Func_Serializer.ListToXML(ref PublicData.List_Utenti, PublicData.FilePathXML + GetString(Resource.String.XML_FILE_NAME_UTENTI));
                ret = true;
                if (ac_Utenti.mDualFragments)
                {
                    // After a delete in dual-pane mode the list is reloaded and its first row
                    // selected, since the removed user can no longer be shown.
                    fgUtentiListaUtenti l = (fgUtentiListaUtenti)this.FragmentManager.FindFragmentById(Resource.Id.fgUtentiListaUtenti);
                    l.CaricaListaUtenti();
                    l.SelectPosition(0);
                }
            }
            catch (Exception ex)
            {
                string mes = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;
                transaction = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(mes, transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                return ret;
            }
            // The success dialog appears only in dual-pane mode and uses the same message text as
            // a save.
            if (ac_Utenti.mDualFragments)
            {
                string mes = "Salvataggio utente avvenuto con successo.";
                transaction = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(mes, transaction, AlertMessage.TipoAlert.Successo, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
            }
            return ret;
        }

        /// <summary>
        /// Acts only when the activity's options menu exists and the layout is dual-pane. It hides
        /// the menu item at index 2 in INSERT mode and shows it otherwise; in single-pane mode the
        /// menu is left as it is.
        /// </summary>
        void SetVisibleItemMenu()
        {
            if (ac_Utenti.MyMenu == null)
                return;
            if (ac_Utenti.mDualFragments)
            {
                if (mMode == Mode.INSERT)
                {
                    ac_Utenti.MyMenu.GetItem(2).SetVisible(false);
                    return;
                }
                ac_Utenti.MyMenu.GetItem(2).SetVisible(true);
            }
        }
    }
}
