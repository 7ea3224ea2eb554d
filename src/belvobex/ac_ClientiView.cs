/*
 * Shows the customer list for one caller, feeds it search text and carries out the operation
 * picked on a customer. OnCreate reads the caller from the intent, applies the theme and prepares
 * the list fragment: it passes the caller, notes whether the form fragment shares the layout,
 * loads customers and configuration, and runs the first search. Typing in the action-bar search
 * box and returning from another screen both re-run the adapter's search. OpenActivity gets a
 * customer code and an operation. It either returns the code with Ok or starts a screen, and
 * document operations first need NuovoDocumento to place a head in PublicData.Documento.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The customer list. It hosts fgClientiLista (and, on a large screen, fgClientiForm beside
    /// it). "CHIAMANTE" tells who opened it: the menu (CLIENTI), a document that needs its customer
    /// (DOCUMENTO_NUOVO, DOCUMENTO_FAST, DOCUMENTO_PRE), the frequent articles or a print that
    /// needs a customer code (FREQUENTI, STAMPE). The list offers the operations that fit the
    /// caller; OpenActivity carries them out.
    /// </summary>
    [Activity(Label = "Clienti", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_ClientiView : Activity, SearchView.IOnQueryTextListener
    {
        public enum CHIAMANTE { CLIENTI, DOCUMENTO_NUOVO, DOCUMENTO_FAST, DOCUMENTO_PRE, FREQUENTI, STAMPE }

        /// <summary>
        /// Stays CLIENTI when the intent carries no "CHIAMANTE" extra.
        /// </summary>
        CHIAMANTE mChiamante = CHIAMANTE.CLIENTI;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A saved state restores the theme recorded in it; SetTheme must run before
            // SetContentView so the inflated views use it.
            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            // ToUpper lets "documento_fast" match DOCUMENTO_FAST; a value naming no member makes
            // Enum.Parse throw, and nothing here catches it.
            if (Intent.GetStringExtra("CHIAMANTE") != null)
                mChiamante = (CHIAMANTE)Enum.Parse(typeof(CHIAMANTE), Intent.GetStringExtra("CHIAMANTE").ToUpper());

            SetContentView(Resource.Layout.ClientiViewMain);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // Both fragments come from the layout, so a null here means the layout lacks the list
            // and nothing is prepared.
            fgClientiLista lista = (fgClientiLista)FragmentManager.FindFragmentById(Resource.Id.frag_clienti_lista);
            if (lista != null)
            {
                lista.mChiamante = mChiamante;
                // The form fragment exists only in the layout variant that shows it beside the
                // list, which is how the list learns it is in two-pane mode.
                lista.mDualFragments = FragmentManager.FindFragmentById(Resource.Id.frag_clienti_form) != null;
                // Customers must be loaded before SearchList filters them, and
                // NotifyDataSetChanged then redraws the filtered rows.
                lista.CaricaListaClienti(this);
                lista.getConfigurazioni();
                lista.AdapterClienti.SearchList();
                lista.AdapterClienti.NotifyDataSetChanged();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The SearchView reports to this activity as its listener, so every keystroke reaches
            // OnQueryTextChange.
            IMenuItem cerca = menu.Add(0, Resource.Id.menu_search, 0, "Cerca");
            SearchView searchView = new SearchView(this);
            searchView.SetOnQueryTextListener(this);
            cerca.SetActionView(searchView);
            menu.Add(0, Resource.Id.nuovo_cliente, 1, "Nuovo cliente");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up just finishes without SetResult, so a caller waiting for a result gets Canceled
            // and no "CodiceCliente".
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            else if (item.ItemId == Resource.Id.nuovo_cliente)
                StartActivity(new Intent(this, typeof(ac_ClientiNuovoConf)));
            // Every item, known or not, is reported as handled.
            return true;
        }

        /// <summary>
        /// Back from a new or changed customer, the list is searched again.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            // The adapter is checked as well because it is created only by CaricaListaClienti.
            fgClientiLista lista = (fgClientiLista)FragmentManager.FindFragmentById(Resource.Id.frag_clienti_lista);
            if (lista != null && lista.AdapterClienti != null)
            {
                lista.AdapterClienti.SearchList();
                lista.AdapterClienti.NotifyDataSetChanged();
            }
        }

        public bool OnQueryTextChange(string newText)
        {
            fgClientiLista lista = (fgClientiLista)FragmentManager.FindFragmentById(Resource.Id.frag_clienti_lista);
            if (lista != null && lista.AdapterClienti != null)
            {
                // The text is stored on the fragment before searching, so a later OnRestart search
                // keeps the same filter.
                lista.searchText = newText;
                lista.AdapterClienti.SearchList();
                lista.AdapterClienti.NotifyDataSetChanged();
            }
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Submitting filters exactly like typing; no separate action runs.
            return OnQueryTextChange(query);
        }

        /// <summary>
        /// Carries out an operation picked on a customer of the list: it hands the customer back
        /// to the caller (SELEZIONA) or opens the screen of the operation.
        /// </summary>
        public class OpenActivity
        {
            public enum ACTIVITY_LINK { SELEZIONA, DOCUMENTO_NUOVO, DOCUMENTO_NUOVO_PRELEVAPREDOCUMENTO, DOCUMENTO_FAST, DOCUMENTO_PRE, ESTRATTO_CONTO, MODIFICA_CLIENTE, SEGNALAZIONE_CLIENTE }

            /// <summary>
            /// Show casts this to Activity before its try block, so a non-Activity context throws
            /// to the caller instead of showing the dialog.
            /// </summary>
            readonly Context context;
            readonly ACTIVITY_LINK link;
            readonly string codiceCliente;
            readonly CHIAMANTE chiamante;

            public OpenActivity(Context context, ACTIVITY_LINK link, string codiceCliente, CHIAMANTE chiamante)
            {
                this.context = context;
                this.link = link;
                this.codiceCliente = codiceCliente;
                this.chiamante = chiamante;
            }

            public void Show()
            {
                Activity activity = (Activity)context;
                // The transaction exists only to hand to AlertMessage if a case throws.
                FragmentTransaction ft = activity.FragmentManager.BeginTransaction();
                try
                {
                    switch (link)
                    {
                        case ACTIVITY_LINK.SELEZIONA:
                            // A document caller gets its head set up for the customer; every
                            // caller gets the code back in "CodiceCliente".
                            if (chiamante == CHIAMANTE.DOCUMENTO_NUOVO || chiamante == CHIAMANTE.DOCUMENTO_FAST || chiamante == CHIAMANTE.DOCUMENTO_PRE)
                            {
                                // A DOCUMENTO_PRE caller gets a predocument head. On refusal the
                                // method returns with no result set and the list stays open.
                                if (!NuovoDocumento(activity, chiamante == CHIAMANTE.DOCUMENTO_PRE))
                                    return;
                            }
                            Intent data = new Intent();
                            data.PutExtra("CodiceCliente", codiceCliente);
                            activity.SetResult(Result.Ok, data);
                            activity.Finish();
                            break;
                        case ACTIVITY_LINK.DOCUMENTO_NUOVO:
                        case ACTIVITY_LINK.DOCUMENTO_NUOVO_PRELEVAPREDOCUMENTO:
                        case ACTIVITY_LINK.DOCUMENTO_PRE:
                            // Only the DOCUMENTO_PRE link builds a predocument head.
                            // DOCUMENTO_NUOVO_PRELEVAPREDOCUMENTO builds a normal head and differs
                            // only by the "PRELEVAPREDOCUMENTO" extra.
                            if (!NuovoDocumento(activity, link == ACTIVITY_LINK.DOCUMENTO_PRE))
                                return;
                            // The document screen reads its head from PublicData.Documento, not
                            // from the intent, so NuovoDocumento must succeed first.
                            Intent documento = new Intent(context, ac_Menu.Schermata("ac_DocumentoMenu"));
                            documento.PutExtra("OPERAZIONE_DOCUMENTO", "NUOVO");
                            if (link == ACTIVITY_LINK.DOCUMENTO_NUOVO_PRELEVAPREDOCUMENTO)
                                documento.PutExtra("PRELEVAPREDOCUMENTO", "SI");
                            activity.StartActivity(documento);
                            break;
                        // The fast document always uses a normal, non-predocument head.
                        case ACTIVITY_LINK.DOCUMENTO_FAST:
                            if (!NuovoDocumento(activity, false))
                                return;
                            activity.StartActivity(new Intent(context, ac_Menu.Schermata("ac_EasyDocumento")));
                            break;
                        // Statement, edit and report need no document head and leave the list
                        // open. Note the edit screen's key is "codice_anagrafica", while the
                        // others use "codice_cliente".
                        case ACTIVITY_LINK.ESTRATTO_CONTO:
                            Intent estratto = new Intent(context, typeof(ac_EstrattoContoNew));
                            estratto.PutExtra("codice_cliente", codiceCliente);
                            activity.StartActivity(estratto);
                            break;
                        case ACTIVITY_LINK.MODIFICA_CLIENTE:
                            Intent modifica = new Intent(context, ac_Menu.Schermata("ac_ClientiModificaConf"));
                            modifica.PutExtra("codice_anagrafica", codiceCliente);
                            activity.StartActivity(modifica);
                            break;
                        case ACTIVITY_LINK.SEGNALAZIONE_CLIENTE:
                            Intent segnalazione = new Intent(context, typeof(ac_SegnalazioneCliente));
                            segnalazione.PutExtra("codice_cliente", codiceCliente);
                            activity.StartActivity(segnalazione);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the cases, including from NuovoDocumento, ends here as an
                    // error dialog, and the list stays open.
                    AlertMessage.ShowDialog("Errore durante l'apertura dell'operazione sul cliente: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
                }
            }

            /// <summary>
            /// Sets up the shared document for the customer. A customer blocked at the head is
            /// refused with the reason, and false is returned.
            /// </summary>
            bool NuovoDocumento(Activity activity, bool predocumento)
            {
                // The decimal count and the markup/margin label both come from the user's
                // configuration file and are passed into the head.
                int ndecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(activity));
                string etichetta = Configurazioni.getEtichettaRicaricoMargine(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(activity));

                // A fresh head is built so a refused attempt never replaces the document already
                // in PublicData.
                STDT_Doctes documento = new STDT_Doctes();
                bool ok = documento.InizializzaTesta(PublicData.List_Docana, PublicData.List_Scadenze, PublicData.List_Notecli, PublicData.List_NoteAgente, PublicData.List_Config, PublicData.List_Cessionari, PublicData.List_DescOmaggi, PublicData.utente, codiceCliente, ndecimali, etichetta, predocumento, SOLLETIX.ApplicationStatic.NomeDittaLogon);

                // A failed initialisation and a BloccoTestaIniziale of 2 both refuse; any other
                // block value lets the document go ahead.
                if (!ok || documento.BloccoTestaIniziale == 2)
                {
                    // The flag is on only while DescrizioneBlocco is read and is reset at once, so
                    // the head is left with it off. When initialisation failed, a fixed message is
                    // used instead.
                    documento.DescrizioneBloccoIniziale = true;
                    string motivo = ok ? documento.DescrizioneBlocco : "Errore in inizializzazione della testata!";
                    documento.DescrizioneBloccoIniziale = false;
                    AlertMessage.ShowDialog(motivo, activity.FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
                    return false;
                }

                // Published only on success, for the document screen or caller that follows to
                // read.
                PublicData.Documento = documento;
                return true;
            }
        }
    }
}
