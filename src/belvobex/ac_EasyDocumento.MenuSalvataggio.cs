/*
 * Runs the options menu, the save workflow and the child-activity returns for the document-editing
 * screen; all of it reads and changes the shared PublicData.Documento and its configuration lists.
 * Menu entries start other activities with numeric request codes, and OnActivityResult dispatches
 * on those codes to refresh titles, lists or exposure. Saving is a chain: SalvaDocumento can
 * reapply end-of-document discounts and ask for confirmation, and SalvaDocumentoPre rejects empty
 * documents and branches on the block state, which may require an unlock code.
 * SalvaDocumentoFinale then picks cessionario splitting, and DocumentoSalva saves and waits on a
 * pool thread for PublicData.SalvaDocumentoFinish before leaving on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using SQLite;
using System.IO;
using MeldaVia;
using SOLLETIX;
using System.Net;
using System.Threading;
using MenuItem = Android.Views.IMenuItem;
using System.Threading.Tasks;
using Android.Content.PM;
using belvobex.Core;
using Android.Net;
using Java.IO;

namespace belvobex
{
    public partial class ac_EasyDocumento : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        /// <summary>
        /// Keeps the inflated menu in MyMenu so the search case of OnOptionsItemSelected can hide
        /// an item later.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_EasyDocumento, menu);
            MyMenu = menu;
            return true;
        }

        /// <summary>
        /// Activity-launching entries pass request codes 0, 1, 3, 4, 5 and 6; OnActivityResult
        /// tells the returns apart by these codes, so a code must not change on only one side.
        /// </summary>
        public override bool OnOptionsItemSelected(MenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.mnu_cerca:
                    // Opens the search view already expanded and hides the item at index 0, which
                    // relies on the search entry being first in menu_EasyDocumento.
                    mSearchArticoli.Visibility = Android.Views.ViewStates.Visible;
                    mSearchArticoli.Iconified = false;
                    MyMenu.GetItem(0).SetVisible(false);
                    ScrollView scrollView = (ScrollView)FindViewById(Resource.Id.scrollInfo);
                    return true;

                case Resource.Id.menu_header_esci:
                    Finish();
                    return true;

                case Resource.Id.menu_cliente:
                    Intent i = new Intent(this, typeof(ac_ClienteView));
                    i.PutExtra("codice_anagrafica", PublicData.Documento.STDT_Destinazione.CODICE);
                    StartActivityForResult(i, 0);
                    return true;
                case Resource.Id.menu_testata:
                    Intent ii = new Intent(this, typeof(ac_DocumentoTestata));
                    ii.PutExtra("CONSULTA", "0");
                    StartActivityForResult(ii, 1);
                    return true;
                case Resource.Id.menu_ricalcola_sconti:
                    RicalcolaSconti();
                    return true;
                case Resource.Id.menu_estratto_conto:
                    Intent i2 = new Intent(this, typeof(ac_EstrattoContoNew));
                    i2.PutExtra("codice_cliente", PublicData.Documento.STDT_Destinazione.CODICE);
                    StartActivityForResult(i2, 5);
                    return true;
                case Resource.Id.menu_righe:
                    Intent ii2 = new Intent(this, typeof(ac_DocumentoRighe));
                    ii2.PutExtra("CONSULTA", "0");
                    StartActivityForResult(ii2, 3);
                    return true;
                case Resource.Id.menu_new_articolo:
                    Intent ii3 = new Intent(this, typeof(ac_CanvasRicerca));
                    ii3.PutExtra("CHIAMANTE", "DOCUMENTO");
                    StartActivityForResult(ii3, 4);
                    return true;
                case Resource.Id.menu_imposta_pagamenti:
                    FragmentTransaction transactionIncasso = FragmentManager.BeginTransaction();
                    // The incasso setting is read from List_Config together with the user's XML
                    // configuration file; when it is disabled the user only gets a warning and no
                    // payment dialog opens.
                    if (!Configurazioni.getDisableIncassoSuDocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
                        ImpostaPagamenti();
                    else
                        AlertMessage.ShowDialog("Incasso su documento disabilitato", transactionIncasso, AlertMessage.TipoAlert.Avviso, null, null, null, null, null, AlertMessage.TextType.NUMBER, AlertMessage.FontType.DEFAULT);
                    return true;
                case Resource.Id.menu_articolo_image:
                    // Uses the row at mCurPosition in the article adapter; the article code is
                    // passed as the image file name and the description as the note.
                    String prodotto6 = listAdapterArticoli.GetItemAtPosition(mCurPosition).CODICE;
                    String descrizione2 = listAdapterArticoli.GetItemAtPosition(mCurPosition).Descrizione;
                    Intent i5 = new Intent(this, typeof(ac_ImageViewBase));
                    i5.PutExtra("NomeFileImmagine", prodotto6);
                    i5.PutExtra("Note", descrizione2);
                    StartActivity(i5);
                    return true;
                case Resource.Id.menu_invia_conferma_ordine_agente:
                    try
                    {
                        // Only exceptions raised before the first dialog is shown reach this
                        // catch; the later confirmation steps run in dialog callbacks and report
                        // their own errors.
                        this.SalvaDocumento();
                    }
                    catch (Exception ex)
                    {
                        FragmentTransaction transaction = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + ex.Message, transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                    }
                    return true;
                case Resource.Id.menu_copia_da_documento:
                    // ConfermaSelezioneCopiaRigheDocumento is passed as the confirm callback and
                    // runs only when the user confirms the option dialog.
                    PublicData.OpenOptionRigheDocumento(this, ConfermaSelezioneCopiaRigheDocumento);
                    return true;
                case Resource.Id.menu_cliente2:
                    Intent i2cliente = new Intent(this, typeof(ac_ClienteView));
                    i2cliente.PutExtra("cliente_select", PublicData.Documento.CodiceCliente);
                    i2cliente.PutExtra("CHIAMANTE", "INFO");
                    StartActivityForResult(i2cliente, 6);
                    return true;
                case Android.Resource.Id.Home:
                    // The action-bar Home button goes through the same exit confirmation as the
                    // hardware back key.
                    RichiestaConfermaUscita();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void RicalcolaSconti()
        {
            try
            {
                // SetScontiFineDoc changes PublicData.Documento in place through the ref parameter
                // and returns the discount tiers it applied.
                List<ReturnScontiScaglione> ListScaglioniScontiApplicati = Func_Generiche.SetScontiFineDoc(ref PublicData.Documento, PublicData.List_RiassegnaSconti, PublicData.List_Config);
                if (ListScaglioniScontiApplicati.Count > 0)
                {
                    TableLayout tabella_sconti = PublicData.SetTabellaScaglioniSconti(ListScaglioniScontiApplicati, this);
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", transaction, null, null, "OK", "", tabella_sconti);
                }
                else
                {
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Non sono stati trovati scaglioni di sconti da applicare!", transaction, AlertMessage.TipoAlert.Avviso, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                }
                // Refreshes after either dialog, so the list shows the document as the discount
                // recalculation left it, even when no tier applied.
                this.refresh();
            }
            catch (Exception ex)
            {
                FragmentTransaction transaction1 = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il ricalcolo degli scaglioni sconti :\r\n" + ex.Message, transaction1, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
            }
        }

        private void ConfermaSelezioneCopiaRigheDocumento(object s, DialogClickEventArgs e)
        {
            // The list is refreshed and the draft saved to temporary storage only when the copy
            // reports success.
            if (PublicData.CopiaRigheDocumento(this))
            {
                this.refresh();
                DocumentoTemporaneo.SaveDocumentoTemp(this);
            }
        }

        private void SalvaDocumento()
        {
            // Clears the forced non-consolidated flag that ConfermaCodiceSbloccoControllo may have
            // set on an earlier attempt, so it does not carry over into this one.
            PublicData.Documento.ForzatoNonConsolidato = 0;
            // With discount reassignment enabled, the discounts are applied first and the save
            // continues only through ConfermaSalvaDocumentoRiassegnaSconti; ANNULLA runs an empty
            // handler and leaves the applied discounts on the document.
            if (MeldaVia.Configurazioni.getChkRiassegnaSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
            {
                List<ReturnScontiScaglione> ListScaglioniScontiApplicati = Func_Generiche.SetScontiFineDoc(ref PublicData.Documento, PublicData.List_RiassegnaSconti, PublicData.List_Config);
                if (ListScaglioniScontiApplicati.Count > 0)
                {
                    TableLayout tabella_sconti = PublicData.SetTabellaScaglioniSconti(ListScaglioniScontiApplicati, this);
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", transaction, ConfermaSalvaDocumentoRiassegnaSconti, NonConfermaSalvaDocumentoRiassegnaSconti, "CONFERMA SALVATAGGIO DOCUMENTO", "ANNULLA", tabella_sconti);
                }
                else
                {
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Non sono stati trovati scaglioni di sconti da applicare!\r\nSi desidera continuare con il salvataggio del documento?", transaction, AlertMessage.TipoAlert.Domanda, ConfermaSalvaDocumentoRiassegnaSconti, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                }
                this.refresh();
            }
            else
                this.SalvaDocumentoPre();
        }

        public void ConfermaSalvaDocumentoRiassegnaSconti(object s, DialogClickEventArgs e)
        {
            this.SalvaDocumentoPre();
        }

        /// <summary>
        /// Cancelling the discount dialog stops the save chain here without undoing the discounts
        /// already applied.
        /// </summary>
        public void NonConfermaSalvaDocumentoRiassegnaSconti(object s, DialogClickEventArgs e)
        {

        }

        private void SalvaDocumentoPre()
        {
            try
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();

                // Applies the end-of-document discounts again even when SalvaDocumento has just
                // applied them, so every save path reaches the block check with discounts
                // recalculated.
                Func_Generiche.SetScontiFineDoc(ref PublicData.Documento, PublicData.List_RiassegnaSconti, PublicData.List_Config);

                bool chiedi_richiesta = MeldaVia.Configurazioni.getRichiestaConfermaSalvataggioDocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

                // A document with no rows is rejected here, before any block or unlock handling.
                if (PublicData.Documento.STDT_Docrig.Count == 0)
                {
                    AlertMessage.ShowDialog("Non hai inserito articoli nel documento", transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                    return;
                }

                string str_blocco = "";


                // Block states 0 and 1 save directly, and state 2 asks for an unlock code; any
                // other value leaves the switch without saving and without a message.
                switch (PublicData.Documento.BloccoTesta)
                {
                    case 0: //Nessun blocco
                        SalvaDocumentoFinale();
                        break;

                    case 1: //Blocco Non Modificabile
                        SalvaDocumentoFinale();
                        break;

                    case 2: //Blocco in Sblocco
                        // Copies the screen's decimal count and margin label onto the document
                        // before its block description is read for the dialog text.
                        PublicData.Documento.NumeroDecimali = NumeroDecimali;
                        PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                        str_blocco = PublicData.Documento.DescrizioneBlocco + "\r\n";
                        str_blocco += "Non puoi salvare il documento.";

                        // The third button requests an automatic password only when the unlock
                        // function is set up for automatic passwords and the device has a
                        // connection; otherwise it offers to email the block code.
                        bool PasswordAutomatiche = manager_richiesta_password.FunzioneInPasswordAutomatiche(PublicData.Documento, PublicData.List_Config);

                        ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
                        if (PasswordAutomatiche && PublicData.ISConnect(connectivityManager))
                        {
                            AlertMessage.ShowDialog(str_blocco, transaction, AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "PASSWORD AUTOMATICA", RichiestaPasswordAutomatica, null, "", null, AlertMessage.TextType.TEXT, AlertMessage.FontType.DEFAULT);
                        }
                        else
                        {
                            AlertMessage.ShowDialog(str_blocco, transaction, AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "MAIL CODICE BLOCCO", MailCodiceSblocco, null, "", null, AlertMessage.TextType.TEXT, AlertMessage.FontType.DEFAULT);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + ex.Message, transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
            }
        }

        private void MailCodiceSblocco(object s, DialogClickEventArgs e)
        {
            // Rebuilds the same unlock-code dialog as SalvaDocumentoPre and shows it again, then
            // composes the request email.
            PublicData.Documento.NumeroDecimali = NumeroDecimali;
            PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
            string str_blocco = PublicData.Documento.DescrizioneBlocco + "\r\n";
            str_blocco += "Non puoi salvare il documento.";

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog(str_blocco, transaction, AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "MAIL CODICE BLOCCO", MailCodiceSblocco, null, "", null, AlertMessage.TextType.TEXT, AlertMessage.FontType.DEFAULT);

            // The recipient is the company email from configuration, and the Gmail setting decides
            // which mail app SendMail prefers.
            string email_ditta = MeldaVia.Configurazioni.getEMailDitta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
            bool gmail_def = MeldaVia.Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // The message carries the agent login in the subject and the agent code plus the
            // document's unlock function in the body.
            PublicData.SendMail(this, email_ditta, null, "", "Richiesta codice sblocco cliente da agente " + PublicData.utente.LOGIN, "Richiesta codice sblocco cliente da agente " + PublicData.utente.LOGIN + ":\r\n\r\n" + PublicData.Documento.CodiceAgente + " " + PublicData.Documento.GetFunzioneSblocco, gmail_def);
        }

        public void RichiestaPasswordAutomatica(object s, DialogClickEventArgs e)
        {
            string codice_sblocco_utente = "";
            try
            {
                // Asks the password manager for the code that matches this document's unlock
                // function and agent; on failure the error is shown and no check is made.
                codice_sblocco_utente = manager_richiesta_password.RichiestaPasswordAutomatica(PublicData.Documento.GetFunzioneSblocco, PublicData.Documento.CodiceAgente);
            }
            catch (Exception ex)
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la richiesta della password automatica:\r\n" + ex.Message, transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                return;
            }
            // An automatically obtained code goes through the same check as a code typed by the
            // user.
            ConfermaCodiceSbloccoControllo(codice_sblocco_utente);
        }

        public void ConfermaCodiceSbloccoControllo(string codice_sblocco_utente)
        {
            // An unlock function containing "[" marks an automatic credit-control block, and only
            // user codes that also contain "[" are accepted for it.
            bool blocco_credit_control_automatico = PublicData.Documento.GetFunzioneSblocco.Contains("[");
            //Extra fido
            bool extra_fido;
            double extra_doc;
            // CheckExtraFido splits the user input into the code compared with PwdSblocco and an
            // optional extra-credit amount, reported through extra_fido and extra_doc.
            string codice_blocco = Func_Generiche.CheckExtraFido(codice_sblocco_utente, out extra_fido, out extra_doc);

            if (blocco_credit_control_automatico)
            {
                if (!codice_sblocco_utente.Trim().Contains("["))
                {
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Codice Sblocco non corretto!", transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                    return;
                }
            }


            bool BloccoOrdineSalvaNonConsolidato = MeldaVia.Configurazioni.getBloccoOrdineSalvaNonConsolidato(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // A wrong code on an order (TipoDocumento "O") still saves when the configuration
            // allows it, but the order is marked not consolidated and ForzatoNonConsolidato is set
            // to 1.
            if (PublicData.Documento.PwdSblocco != codice_blocco.Trim() && PublicData.Documento.TipoDocumento == "O" && BloccoOrdineSalvaNonConsolidato)
            {
                PublicData.Documento.Consolida(false);
                PublicData.Documento.ForzatoNonConsolidato = 1;
                this.SalvaDocumentoFinale();
            }
            else if (PublicData.Documento.PwdSblocco == codice_blocco.Trim())
            {
                if (!extra_fido)
                {
                    this.SalvaDocumentoFinale();
                }
                else
                {
                    // Disponibile is negative when credit is exceeded, so the save goes ahead when
                    // the overrun is within the granted extra; with extra_doc 500, Disponibile
                    // -300 passes and -700 is refused with "500 su 700".
                    if (PublicData.Documento.Disponibile >= -Convert.ToDecimal(extra_doc))
                    {
                        this.SalvaDocumentoFinale();
                    }
                    else
                    {
                        FragmentTransaction transaction = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Non è possibile salvare perchè importo concesso Extra Fido è di " + extra_doc.ToString() + " su " + (-(PublicData.Documento.Disponibile)).ToString(), transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                    }
                }
            }
            else
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Codice Sblocco non corretto!", transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
            }
        }

        public void ConfermaCodiceSblocco(object s, DialogClickEventArgs e)
        {
            // Reads the code from the EditText inside the static AlertMessage.text_entry_view; if
            // that view holds no such field, the confirm does nothing.
            EditText user_input = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
            if (user_input != null)
            {
                string codice_sblocco_utente = user_input.Text;
                this.ConfermaCodiceSbloccoControllo(codice_sblocco_utente);
            }
        }

        private void SalvaDocumentoFinale()
        {
            try
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();

                bool RichiestaDocumentoCessionari = MeldaVia.Configurazioni.getRichiestaConfermaSalvataggioDocumentoCessionari(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                // Cessionario handling applies only when the destination has GestioneCessionario
                // "S" and at least one row has a non-empty CodiceCessionario; every other case
                // saves as a single document.
                if (PublicData.Documento.STDT_Destinazione.GestioneCessionario == "S")
                {
                    if (PublicData.Documento.STDT_Docrig.Count(x => x.CodiceCessionario != "") > 0)
                    {
                        // When confirmation is configured, the user chooses whether to create
                        // per-cessionario documents; otherwise they are created without asking.
                        if (RichiestaDocumentoCessionari)
                            AlertMessage.ShowDialog("Vuoi creare i documenti per cessionario?", transaction, AlertMessage.TipoAlert.Domanda, DocumentoCreaCessionari, DocumentoNonCreaCessionari, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
                        else
                            this.DocumentoCreaCessionari(null, null);
                    }
                    else
                        this.DocumentoSalva(false);
                }
                else
                    this.DocumentoSalva(false);
            }
            catch (Exception ex)
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + ex.Message, transaction, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
            }
        }


        private void DocumentoSalva(bool CreaCessionari)
        {
            // The error text and the completion flag are reset before the save call, so the
            // waiting thread cannot act on a leftover true flag or on messages from a previous
            // save.
            errori = "";
            PublicData.SalvaDocumentoFinish = false;
            // SalvaNuovoDocumento returns the collected error text; an empty or whitespace-only
            // result counts as success in AttesaSalvaDocumento.
            this.errori = PublicData.SalvaNuovoDocumento(CreaCessionari,this,false);
            try
            {
                // The document is saved synchronously before this runs; the wait loop below runs
                // on a pool thread until PublicData.SalvaDocumentoFinish is set true elsewhere,
                // and the outcome is then handled on the UI thread.
                Task.Factory.StartNew(() => AttesaSalvaDocumento());
            }
            catch (Exception)
            {
                
            }
        }
        private void AttesaSalvaDocumento()
        {
            // Loops until PublicData.SalvaDocumentoFinish becomes true; nothing in this method
            // sets it, so it depends on the save code setting the flag.
            while (!PublicData.SalvaDocumentoFinish)
            {

            }
            // Success deletes the temporary draft and closes the screen through ConfermaUscita,
            // and any errors are shown instead with the screen left open.
            RunOnUiThread(() =>
            {
                if (errori.Trim().Length == 0)
                {
                    this.ConfermaUscita(null, null);

                }
                else
                    PublicData.SalvataggioAvvenutoErrori(this, errori);
            });
        }
        public void DocumentoCreaCessionari(object s, DialogClickEventArgs e)
        {
            this.DocumentoSalva(true);
        }
        public void DocumentoNonCreaCessionari(object s, DialogClickEventArgs e)
        {
            this.DocumentoSalva(false);
        }

        //Gestione download foto
        void web_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
           

            // Download failures show only a toast; the Toast has to be created on the UI thread,
            // so the completion callback posts it there.
            if (e.Error != null)
                RunOnUiThread(() => Android.Widget.Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show());
            else
                RunOnUiThread(() =>
                {
                    // Every download is written to the same Foto.jpg in the images folder, so each
                    // new photo overwrites the previous one.
                    string fileName = PublicData.getPathImmagini() + "Foto.jpg";

                    System.IO.File.WriteAllBytes(fileName, e.Result);

                    Java.IO.File file = new Java.IO.File(fileName);
                    // The file is exposed through the "belvobex.fileprovider" content URI, and the
                    // read-permission flag lets the external viewer open it.
                    Android.Net.Uri path = Android.Support.V4.Content.FileProvider.GetUriForFile(this, "belvobex.fileprovider", file);
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(path, "image/*");
                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                    intent.AddFlags(ActivityFlags.ClearTop);

                    StartActivity(intent);
                });
        }


        private void ImpostaPagamenti()
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            // The payment input dialog calls CloseDialogImpostaPagamento when it closes, which
            // refreshes the screen so the new payments show.
            InputDocumentoImpostaPagamento.ShowDialogInput(this, transaction, CloseDialogImpostaPagamento);
        }

        private void CloseDialogImpostaPagamento(object sender, System.EventArgs e)
        {
            refresh();
        }

        /* INSERISCI CLIENTE */
        private void CercaCliente()
        {
            // Request code 2 returns to OnActivityResult, which closes this screen if no
            // destination was chosen.
            Intent i21 = new Intent(this, typeof(ac_ClientiView));
            i21.PutExtra("CHIAMANTE", "DOCUMENTO_FAST");
            StartActivityForResult(i21, 2);
        }

        private void ConfermaUscita(object s, DialogClickEventArgs e)
        {
            // Deletes the temporary draft before finishing, so either a successful save or a
            // confirmed exit leaves no draft behind.
            DocumentoTemporaneo.DeleteDocumentoTemp();
            this.Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            ActionBar mActionBar = ActionBar;

            // Dispatches on the request code given when each child activity was started; only code
            // 3 also looks at the result code.
            switch (requestCode)
            {
                case 2:         //POST RICERCA DELLA DESTINAZIONE
                    // A destination still null after the client search means none was chosen, and
                    // the document screen closes.
                    if (PublicData.Documento.STDT_Destinazione != null)
                    {
                        FindViewById<TextView>(Resource.Id.text_cliente).SetText(PublicData.Documento.STDT_Destinazione.Descrizione, TextView.BufferType.Normal);
                        Title = PublicData.Documento.CodiceDocumento + "-" + PublicData.Documento.DescrizioneDocumento + " " + PublicData.Documento.NumeroDocumento;
                        // The subtitle shows the adapter's initial total beside its current
                        // filtered count.
                        mActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count;
                    }
                    else
                        this.Finish();
                    break;

                case 3:         //POST RICERCA

                    // The rows screen returning Result.FirstUser leaves the document the way a
                    // successful save does; any other result only refreshes.
                    if (resultCode == Result.FirstUser)
                    {
                        this.ConfermaUscita(null, null);
                    }
                    else
                    {
                        refresh();
                    }
                    break;
                case 1:         //POST TESTATA DOCUMENTO
                    Title = PublicData.Documento.CodiceDocumento + "-" + PublicData.Documento.DescrizioneDocumento + " " + PublicData.Documento.NumeroDocumento;
                    mActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count;
                    break;
                
                case 0:
                case 4:
                    // Returning from the client view or the article search turns off the adapter's
                    // canvas-search mode and closes the open dialog.
                    listAdapterArticoli.InCanvasRicerca = false;
                    this.CloseDialog(null, null);
                    break;

                case 5:
                    bool EstrattoContoDestinazione = MeldaVia.Configurazioni.getEstrattoContoDestinazione(ref PublicData.List_Config,"");
                    // Recomputes the customer's exposure from the due-date list for the
                    // destination code, per destination when the estratto-conto setting asks for
                    // it.
                    PublicData.Documento.ImpostaEsposizioneDodumento(PublicData.List_Scadenze, PublicData.List_Config, PublicData.Documento.STDT_Destinazione.CODICE, EstrattoContoDestinazione);

                    refresh();
                    break;

                case 9999:
                    PublicData.SalvaIncassoContestuale(data, ac_FirmaPdf.AcquisizioneFirmaReportAccodamento);
                    // The signature-queueing flag is static, so it is cleared right after use and
                    // does not affect the next signature capture.
                    ac_FirmaPdf.AcquisizioneFirmaReportAccodamento = false;
                    break;
                case 100: // da Copia Riga da Ultimo Documento Venduto.

                    string DocumentoPath = "";
                    
                    // DocumentoPath stays empty when the result has no "DocumentoPath" extra, and
                    // the copy is then attempted with the empty path.
                    if(data.GetStringExtra("DocumentoPath") != null)
                    {
                        DocumentoPath = data.GetStringExtra("DocumentoPath");
                    }                   


                    if (PublicData.CopiaRigheDocumentoSelezionato(this, DocumentoPath))
                    {
                        this.refresh();
                        DocumentoTemporaneo.SaveDocumentoTemp(this);
                    }
                    break;
            }
        }

        public override bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // The back key is consumed and sent through the exit confirmation, so leaving never
            // skips the warning about losing changes.
            if (keyCode == Keycode.Back)
            {
                RichiestaConfermaUscita();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        private void RichiestaConfermaUscita()
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            // Only the confirm button acts, through ConfermaUscita, which discards the temporary
            // draft and finishes.
            AlertMessage.ShowDialog("Uscendo dal menù perderai le modifiche al documento.\r\nSei sicuro di voler uscire?", transaction, AlertMessage.TipoAlert.Conferma, ConfermaUscita, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The theme and label indexes are static PublicData values; saving them in the bundle
            // restores them if the process is recreated.
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            PublicData.mThemeId = savedInstanceState.GetInt("theme");
            PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        public override void Finish()
        {
            base.Finish();
            try
            {
                // Drops the article adapter reference after the base Finish call.
                this.listAdapterArticoli = null;
            }
            catch (Exception)
            {
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            
            base.OnStop();
            // We need an Editor object to make preference changes.
            // All objects are from android.context.Context
            ISharedPreferences settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // Memory.SaveData writes the app state into the default preferences before the article
            // type is written.
            Memory.SaveData(settings, false, this);
            ISharedPreferencesEditor editor = settings.Edit();
            // mTipoArticoli is stored as its string form, and Commit writes the preference
            // synchronously.
            editor.PutString("mTipoArticoli", mTipoArticoli.ToString());
            editor.Commit();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            // Coming back from a stopped state reloads the screen, so changes made by other
            // activities show.
            refresh();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (AppLoadMemory == true)
            {
                // With AppLoadMemory set, the article list reloads on a thread-pool thread instead
                // of the UI thread.
                ThreadPool.QueueUserWorkItem(o => this.RefreshList());
            }
        }
    }
}
