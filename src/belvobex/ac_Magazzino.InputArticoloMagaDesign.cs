/*
 * Builds the full input form of the warehouse document line dialog nested in ac_Magazzino and
 * handles its events. DesignInputCompleto inflates the layout into view_articolo, fills each field
 * from the shared PublicData.RigaDocumento, shows or hides rows from flags and user configuration,
 * and attaches the handlers. The handlers write the edited values back to
 * PublicData.RigaDocumento, then call AggiornaRigaDocumento or AggiornaRiga, and finish with
 * ImpostaSegnalazioni followed by AggiornaViewSegnalazione to refresh the warnings.
 * InputTextCambiato uses the inTextChange flag to ignore the TextChanged events raised by its own
 * writes, and most handlers do nothing while InCloseDialog is set. Cancelling the dialog or
 * opening the variant grid clears PublicData.RigaDocumento.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;
using Java.Lang;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Media;

using MeldaVia;
using belvobex.Core;
using PELLEDEX;
using PELLEDEX.Models;
using Android.Text;


namespace belvobex
{
    public partial class ac_Magazzino : Activity, 
                                SearchView.IOnQueryTextListener,  
                                IJavaObject, IDisposable,
		                        AbsListView.IOnScrollListener,
		                        SearchView.IOnCloseListener
    {
        public partial class InputArticoloMaga : Android.App.DialogFragment
        {
            /// <summary>
            /// Must run before any handler below, because they all find their widgets through the
            /// view_articolo field assigned here. PublicData.RigaDocumento is dereferenced without
            /// a null check, so the row must already be set. For most fields the value is loaded
            /// before the handler is attached, so filling the form does not count as an edit.
            /// </summary>
            private void DesignInputCompleto(LayoutInflater factory)
            {
                view_articolo = factory.Inflate(Resource.Layout.view_input_articolo, null);
                LinearLayout lyRigaReso = (LinearLayout)view_articolo.FindViewById(Resource.Id.ly_Reso);
                lyRigaReso.Visibility = ViewStates.Gone;

                // The return row appears only when returns are enabled for warehouse loads and the
                // current document is a warehouse load document. In every other case it stays
                // hidden.
                if (AbilitaResoMagazzinoCarico == true && PublicData.Documento.IsDocumentoCaricoMagazzino == true)
                {
                    lyRigaReso.Visibility = ViewStates.Visible;
                }
                else
                {
                    lyRigaReso.Visibility = ViewStates.Gone;
                    
                }

                LinearLayout lyRigaNote = (LinearLayout)view_articolo.FindViewById(Resource.Id.ly_note);
                View vNote = (View)view_articolo.FindViewById(Resource.Id.view_note);
                // The notes row and its separator view are shown or hidden together, based only on
                // DocumentoMagazzinoNote.
                if (DocumentoMagazzinoNote == false)
                {
                    lyRigaNote.Visibility = ViewStates.Gone;
                    vNote.Visibility = ViewStates.Gone;
                }
                else
                {
                    lyRigaNote.Visibility = ViewStates.Visible;
                    vNote.Visibility = ViewStates.Visible;
                }



                TextView edit_txt_note = (TextView)view_articolo.FindViewById(Resource.Id.edit_txt_note);



                //note
                STDT_Docrig rigaDocumento = PublicData.RigaDocumento;


                // The note is filled before TextChanged is attached, so loading an existing note
                // does not run InputTextCambiato or update the row.
                edit_txt_note.Text = PublicData.RigaDocumento.NoteRiga;
                edit_txt_note.TextChanged += InputTextCambiato;

                ImageButton btn_apri_notecon = (ImageButton)view_articolo.FindViewById(Resource.Id.btn_apri_notecon);
                // The predefined notes button is shown only when PublicData.List_Notecon has
                // entries. Its Click handler is attached only in that branch, so a hidden button
                // never has one.
                if (PublicData.List_Notecon.Count == 0)
                {
                    //nascondo il  bottone
                    btn_apri_notecon.Visibility = ViewStates.Gone;
                }
                else
                {
                    // mostro il bottone
                    btn_apri_notecon.Visibility = ViewStates.Visible;
                    btn_apri_notecon.Click += btn_apri_notecon_Click;
                }

                CheckBox check_giacenza = (CheckBox)view_articolo.FindViewById(Resource.Id.check_reso);
                // The return checkbox starts checked when Causale is "R". Check_reso_CheckedChange
                // writes "R" or "V" back. Subscribing after setting Checked keeps the initial
                // state from rewriting Causale.
                check_giacenza.Checked = (PublicData.RigaDocumento.Causale == "R");
                check_giacenza.CheckedChange += Check_reso_CheckedChange;
                TextView txtUMPrincipale = (TextView)view_articolo.FindViewById(Resource.Id.txt_um);
				string un_misura = PublicData.RigaDocumento.UnitaMisura;
                txtUMPrincipale.Text = PublicData.RigaDocumento.UnitaMisura;
                EditText edit_qta_um = (EditText)view_articolo.FindViewById(Resource.Id.edit_qta_um);
                // The quantity is shown with the number of decimals given by NumeroDecimaliQta,
                // through the format string that Func_Generiche.GetFormatoDecimali builds.
                edit_qta_um.Text = string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                edit_qta_um.TextChanged += InputTextCambiato;

                TextView edit_um_pri = (TextView)view_articolo.FindViewById(Resource.Id.edit_um_prim);
                edit_um_pri.Text = PublicData.RigaDocumento.UnitaMisura_1;
                TextView edit_qta_um_pri = (TextView)view_articolo.FindViewById(Resource.Id.edit_qta_um_prim);
                // The second quantity holds QuantitaUlteriore, expressed in UnitaMisura_1. When
                // one quantity is edited, InputTextCambiato recomputes the other through
                // NormalizzaQTA.
                edit_qta_um_pri.Text = string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                edit_qta_um_pri.TextChanged += InputTextCambiato;

                LinearLayout lineUMPri = (LinearLayout)view_articolo.FindViewById(Resource.Id.linearUMPrimaria);
                // The secondary unit row is hidden when both units have the same text, for example
                // "PZ" and "PZ", because the two quantities would then match. For "CF" against
                // "PZ" the row is shown.
                if (txtUMPrincipale.Text == edit_um_pri.Text)
                {
                    lineUMPri.Visibility = ViewStates.Gone;
                }
                else
                {
                    lineUMPri.Visibility = ViewStates.Visible;
                }

                TextView edit_txt_lotto = (TextView)view_articolo.FindViewById(Resource.Id.edit_txt_lotto);
                // Here the handler is attached before the lot text is assigned. The assignment on
                // the next line therefore already passes through InputTextCambiato and reaches
                // AggiornaRigaDocumento, unless the inTextChange or InCloseDialog guard is set.
                edit_txt_lotto.TextChanged += InputTextCambiato;
                edit_txt_lotto.Text = PublicData.RigaDocumento.Lotto;

                ImageButton btn_apri_lista_lotti = (ImageButton)view_articolo.FindViewById(Resource.Id.btn_apri_lista_lotti);
                btn_apri_lista_lotti.Click += btn_apri_lista_lotti_Click;

                CheckBox check_lotto_nonvendibile = (CheckBox)view_articolo.FindViewById(Resource.Id.check_lotto_non_vendibile);
                // Lotto_non_vendibile is stored as a number. Zero gives an unchecked box and any
                // other value a checked one. lotto_non_vendibile_CheckedChange writes 1 or 0 back.
                check_lotto_nonvendibile.Checked = Convert.ToBoolean(PublicData.RigaDocumento.Lotto_non_vendibile);
                check_lotto_nonvendibile.CheckedChange += lotto_non_vendibile_CheckedChange;

                TextView txt_informazioni = view_articolo.FindViewById<TextView>(Resource.Id.txt_info);

                // ValoriInformazioni is shown exactly as it was prepared by the dialog.
                txt_informazioni.Text = ValoriInformazioni;

                ImageButton btnInfoArticolo = (ImageButton)view_articolo.FindViewById(Resource.Id.btnInfoArticolo);
                btnInfoArticolo.Click += btnInfoArticolo_Click;

                ImageButton btnAggiungiQta = (ImageButton)view_articolo.FindViewById(Resource.Id.btn_add_qta);
                btnAggiungiQta.Click += (btnAggiungiQta_Click);
                ImageButton btnTogliqta = (ImageButton)view_articolo.FindViewById(Resource.Id.btn_minus_qta);
                btnTogliqta.Click += (btnTogliQta_Click);

                ImageButton btnAggiungiQtaU = (ImageButton)view_articolo.FindViewById(Resource.Id.btn_add_qta_prim);
                btnAggiungiQtaU.Click += (btnAggiungiQtaU_Click);
                ImageButton btnTogliqtaU = (ImageButton)view_articolo.FindViewById(Resource.Id.btn_minus_qta_prim);
                btnTogliqtaU.Click += (btnTogliQtaU_Click);



                ImageButton btnConfermaAggiungi = (ImageButton)view_articolo.FindViewById(Resource.Id.btnConferma);

                // In CONSULTA mode the confirm button becomes Invisible, so it keeps its space in
                // the layout, and no AggiungiArticolo handler is attached. This leaves the dialog
                // read only for saving.
                if (modalitaRiga == InputArticoloMaga.Modalita.CONSULTA)
                {
                    btnConfermaAggiungi.Visibility = ViewStates.Invisible;
                }
                else
                {
                    btnConfermaAggiungi.Click += AggiungiArticolo;
                }

                ImageButton btnAnnullaAggiungi = (ImageButton)view_articolo.FindViewById(Resource.Id.btnAnnulla);
                btnAnnullaAggiungi.Click += AnnullaAggiungi;

                var spVariante1 = view_articolo.FindViewById<Spinner>(Resource.Id.spVariante1);
                List<string> lFiltrate = new List<string>();
                if (PublicData.GestioneVarianti == true)
                {
                    // Collects the distinct, non-blank Variante1 values. GroupBy followed by First
                    // keeps them in order of first appearance: "S", "M", "S", " " gives "S", "M".
                    // When GestioneVarianti is off the list stays empty, so the spinner has no
                    // items.
                    lFiltrate = List_MagartVarianti.Where(item => item.Variante1.Trim().Length > 0).Select(item => item.Variante1).GroupBy(g => g).Select(g => g.First()).ToList<string>();
                }
                ArrayAdapter<string> adapterVariante1 = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleSpinnerItem, lFiltrate);

                // The same drop-down item layout is used by both variant spinners.
                const int itemLayout2 = Resource.Layout.MyTextView;
                adapterVariante1.SetDropDownViewResource(itemLayout2);
                spVariante1.Adapter = adapterVariante1;

                // When the row already has a variant, the spinner is pointed at its position in
                // the filtered list. Matching is an exact string comparison against the stored
                // value.
                if (PublicData.RigaDocumento.Variante1.Trim().Length > 0)
                {
                    int idx2 = lFiltrate.FindIndex(fi => fi == PublicData.RigaDocumento.Variante1);
                    spVariante1.SetSelection(idx2);
                }

                // The selection handler is attached only after the preselection above. Each later
                // selection calls AggiornaRiga and refreshes the warnings.
                spVariante1.ItemSelected += spVariante1_ItemSelected;

                ImageButton btnAperturaGrigliaVariante1 = (ImageButton)view_articolo.FindViewById(Resource.Id.btnAperturaGrigliaVariante1);
                btnAperturaGrigliaVariante1.Click += btn_apri_griglia_Click;

                // The grid button is hidden when there are no Variante1 values, including every
                // case where GestioneVarianti is off.
                if (lFiltrate.Count == 0)
                {
                    //nascondo il  bottone
                    btnAperturaGrigliaVariante1.Visibility = ViewStates.Gone;
                }
                else
                {
                    // mostro il bottone
                    btnAperturaGrigliaVariante1.Visibility = ViewStates.Visible;
                }


                var spVariante2 = view_articolo.FindViewById<Spinner>(Resource.Id.spVariante2);
                List<string> lFiltrate2 = new List<string>();
                if (PublicData.GestioneVarianti == true)
                {
                    // Same rule as for Variante1: distinct, non-blank values in order of first
                    // appearance, and an empty list when variants are not managed.
                    lFiltrate2 = List_MagartVarianti.Where(item => item.Variante2.Trim().Length > 0).Select(item => item.Variante2).GroupBy(g => g).Select(g => g.First()).ToList<string>();
                }
                ArrayAdapter<string> adapterVariante2 = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleSpinnerItem, lFiltrate2);
                adapterVariante2.SetDropDownViewResource(itemLayout2);
                spVariante2.Adapter = adapterVariante2;

                // Preselects the row's current Variante2 with an exact string match, as for the
                // first spinner.
                if (PublicData.RigaDocumento.Variante2.Trim().Length > 0)
                {
                    int idx3 = lFiltrate2.FindIndex(fi => fi == PublicData.RigaDocumento.Variante2);
                    spVariante2.SetSelection(idx3);
                }

                spVariante2.ItemSelected += spVariante2_ItemSelected;

                ImageButton btnAperturaGrigliaVariante2 = (ImageButton)view_articolo.FindViewById(Resource.Id.btnAperturaGrigliaVariante2);
                btnAperturaGrigliaVariante2.Click += btn_apri_griglia_Click;

                // The grid button for the second variant follows the same rule, hidden when
                // lFiltrate2 is empty.
                if (lFiltrate2.Count == 0)
                {
                    //nascondo il  bottone
                    btnAperturaGrigliaVariante2.Visibility = ViewStates.Gone;
                }
                else
                {
                    // mostro il bottone
                    btnAperturaGrigliaVariante2.Visibility = ViewStates.Visible;
                }




                // Runs after the spinners are filled. Configuration can hide the whole variant
                // rows, whatever their lists contain.
                SetVisualizzazioneCampi();

                // The warnings are computed before the view showing them is refreshed. Every
                // handler in this class keeps the same two-step order.
                ImpostaSegnalazioni();
                AggiornaViewSegnalazione();

                View btnSegnalazioni = view_articolo.FindViewById(Resource.Id.btn_segnalazioni);
                btnSegnalazioni.Click += VisualizzaSegnalazioni;

                ImageButton btnCancellaRiga = (ImageButton)view_articolo.FindViewById(Resource.Id.btnCancella);
                // The delete button is wired only in UPDATE mode and removed with Gone otherwise,
                // so new lines and CONSULTA lines cannot be deleted from here.
                if (modalitaRiga == InputArticoloMaga.Modalita.UPDATE)
                {
                    btnCancellaRiga.Click += EliminaRigaDocumento;
                }
                else
                {
                    btnCancellaRiga.Visibility = ViewStates.Gone;
                }

                // Focus goes to the main quantity, the field most often edited.
                edit_qta_um.RequestFocus();
            }


            /// <summary>
            /// Reads two per-user flags through Configurazioni, passing PublicData.List_Config by
            /// reference along with the user's XML configuration file path. This decides whether
            /// each variant row is displayed. The check does not depend on GestioneVarianti, so a
            /// row may be visible with an empty spinner.
            /// </summary>
            private void SetVisualizzazioneCampi()
            {
                LinearLayout llVariante1 = (LinearLayout)view_articolo.FindViewById(Resource.Id.lyRigaVariante1);
                if (!Configurazioni.getDocumentoInputMagaArticoloVariante1(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)))
                {
                    llVariante1.Visibility = ViewStates.Gone;
                }
                else
                {
                    llVariante1.Visibility = ViewStates.Visible;
                }
                LinearLayout llVariante2 = (LinearLayout)view_articolo.FindViewById(Resource.Id.lyRigaVariante2);
                if (!Configurazioni.getDocumentoInputMagaArticoloVariante2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)))
                {
                    llVariante2.Visibility = ViewStates.Gone;
                }
                else
                {
                    llVariante2.Visibility = ViewStates.Visible;
                }



            }

            /// <summary>
            /// Builds one "CODICE - DESCIZIONE_MINI" line per entry of lista_note_con and shows
            /// them in an option dialog. The choice is handled by ConfermaSelezioneNoteCon.
            /// </summary>
            private void btn_apri_notecon_Click(object sender, EventArgs e)
            {
                Android.App.FragmentTransaction Dialogo_fidelity = FragmentManager.BeginTransaction();
                string[] eleco = lista_note_con.Select(se => se.CODICE + " - " + se.DESCIZIONE_MINI).ToArray();
                AlertMessage.ShowDialog("Seleziona la nota", Dialogo_fidelity, AlertMessage.TipoAlert.Option, ConfermaSelezioneNoteCon, null, eleco, "");

            }


            /// <summary>
            /// AlertMessage.OptionSelect is the chosen index, and a negative value means no choice.
            /// The index is used directly on lista_note_con because the option array was built from
            /// that list in the same order.
            /// </summary>
            private void ConfermaSelezioneNoteCon(object s, Android.Content.DialogClickEventArgs e)
            {
                if (AlertMessage.OptionSelect >= 0)
                {
                    STDO_NOTECON notecon = lista_note_con[AlertMessage.OptionSelect];
                    TextView edit_txt_note = (TextView)view_articolo.FindViewById(Resource.Id.edit_txt_note);
                    

                    // The full DESCRIZIONE replaces any existing note, rather than the short text
                    // shown in the list. Because TextChanged is attached to this field, the
                    // assignment runs InputTextCambiato and updates the row.
                    edit_txt_note.Text = notecon.DESCRIZIONE;

                    


                }

            }


            private void Check_reso_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
            {

                // Ignored while the dialog is closing, so resetting widgets during close does not
                // change the row.
                if (!InCloseDialog)
                {
                    CheckBox check = (CheckBox)sender;

                    // Checked maps to causale "R" and unchecked to "V". The row is then
                    // recalculated, and its warnings are rebuilt and redrawn.
                    PublicData.RigaDocumento.Causale = check.Checked ? "R" : "V";
                    AggiornaRigaDocumento();
                    ImpostaSegnalazioni();
                    AggiornaViewSegnalazione();
                }

            }

            /// <summary>
            /// Hands the line over to the variant grid activity with the article code and a cleaned
            /// description. The dialog row is then abandoned: the shared row is cleared,
            /// closeDialog runs, and the fragment is dismissed.
            /// </summary>
            private void btn_apri_griglia_Click(object sender, EventArgs e)
            {

                Intent dettaglio_griglia = new Intent(context, typeof(ac_ArticoliOrdineInputGriglia));

                dettaglio_griglia.PutExtra("ARTICOLO", PublicData.RigaDocumento.CodiceArticolo);
                string desc = PublicData.RigaDocumento.Descrizione;
                // Removes the variant suffix from the description. For Descrizione "Maglia
                // (ROSSO.XL)" with variants ROSSO and XL, the text "(ROSSO.XL)" is removed,
                // leaving "Maglia ". The closing parenthesis is part of the Variante2 branch, so
                // when Variante2 is null the searched text is "(ROSSO." alone.
                desc = desc.Replace("(" + (PublicData.RigaDocumento.Variante1 == null ? "" : PublicData.RigaDocumento.Variante1) + "." +
                                            (PublicData.RigaDocumento.Variante2 == null ? "" : PublicData.RigaDocumento.Variante2 + ")"), "");
                dettaglio_griglia.PutExtra("DESCRIZIONE_ARTICOLO", desc);
                
                StartActivity(dettaglio_griglia);
                
                // The shared row is cleared before closing, so later code that reads
                // PublicData.RigaDocumento finds no pending line.
                Core.PublicData.RigaDocumento = null;
                closeDialog(null, null);
                Dismiss();
                
            }

            /// <summary>
            /// The selected item's text becomes Variante1, and AggiornaRiga recalculates the whole
            /// row from the document, the shared lists and the discount and price list settings.
            /// Unlike the checkbox handlers, it does not check InCloseDialog.
            /// </summary>
            private void spVariante1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
            {
                Spinner spinner = (Spinner)sender;
                var v = spinner.GetItemAtPosition(e.Position);
                PublicData.RigaDocumento.Variante1 = v.ToString();
                PublicData.RigaDocumento.AggiornaRiga(ref PublicData.Documento, ref PublicData.RigaDocumento, 
                                                     PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_Referenze, 
                                                     PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf, 
                                                     PublicData.List_ListEvol, PublicData.List_Sconti, 2, 2,
                                                     PublicData.RigaDocumento.Variante1, PublicData.RigaDocumento.Variante2, PublicData.RigaDocumento.Lotto,
                                                     SommaScontiCliente,
                                                     ScontoListinoBase , ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati
                                                     );

                // The unsellable lot warning depends on the article, variants and lot, so it is
                // recomputed after AggiornaRiga and before the general warnings are rebuilt.
                PublicData.RigaDocumento.AggiornaSegnalazioneLottoNonVendibileMagazzino(PublicData.Documento);
                ImpostaSegnalazioni();
                AggiornaViewSegnalazione();
                    
                
            }

            /// <summary>
            /// Mirror of spVariante1_ItemSelected for the second variant. It passes both current
            /// variants and the lot to AggiornaRiga.
            /// </summary>
            private void spVariante2_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
            {
                Spinner spinner = (Spinner)sender;
                var v = spinner.GetItemAtPosition(e.Position);

                PublicData.RigaDocumento.Variante2 = v.ToString();
                PublicData.RigaDocumento.AggiornaRiga(ref PublicData.Documento, ref PublicData.RigaDocumento,
                                                     PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_Referenze,
                                                     PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf,
                                                     PublicData.List_ListEvol, PublicData.List_Sconti, 2, 2,
                                                     PublicData.RigaDocumento.Variante1, PublicData.RigaDocumento.Variante2, PublicData.RigaDocumento.Lotto,
                                                     SommaScontiCliente,
                                                     ScontoListinoBase , ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati
                                                     );

                PublicData.RigaDocumento.AggiornaSegnalazioneLottoNonVendibileMagazzino(PublicData.Documento);
                ImpostaSegnalazioni();
                AggiornaViewSegnalazione();
                    
                
            }



            public override void OnCancel(IDialogInterface dialog)
            {
                // The shared row is cleared before the base cancel and closeDialog, so code run by
                // them sees no pending line.
                PublicData.RigaDocumento = null;
                base.OnCancel(dialog);
                closeDialog(null, null);
            }

            /// <summary>
            /// Handles every text field of the form. It validates the two quantity fields and caps
            /// them at 999999999, restoring the stored value on overflow or a parse error. It then
            /// updates the row, recomputes the paired quantity, and refreshes the warnings. Its own
            /// writes to fields are made with inTextChange set, so the events they raise return
            /// immediately.
            /// </summary>
            private void InputTextCambiato(object sender, TextChangedEventArgs e)
            {

                if (inTextChange)
                    return;

                if (InCloseDialog)
                {
                    return;
                }


                EditText edit = (EditText)sender;
                int view_id = edit.Id;
                switch (view_id)
                {
                    // Only the two quantity fields go through ValidateDecimalNumber. Notes and lot
                    // text pass through unchanged.
                    case Resource.Id.edit_qta_um:
                    case Resource.Id.edit_qta_um_prim:

                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref edit);
                        inTextChange = false;
                        break;
                }

                try
                {
                    //
                    // VERIFICO I QUANTITATIVI INSERITI NON SUPERINO 999999999
                    //
                    if (edit.Id == Resource.Id.edit_qta_um)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref edit);
                        // A dot is turned into a comma before conversion, so "12.5" becomes "12,5"
                        // and is then parsed with the current culture. On overflow the field goes
                        // back to the stored Quantita with all the text selected, so the next
                        // keystroke replaces it.
                        if (Convert.ToDecimal(edit.Text.Replace(".", ",")) > 999999999)
                        {
                            //per limite validazione per SQL        

                            edit.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                            edit.SetSelection(0, edit.Text.Length);
                            string chtesto = "Attenzione!Non è possibile imputare questo valore!";
                            var transaction = this.FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(chtesto, transaction, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }
                }
                catch (System.Exception)
                {
                    // A text that cannot be converted, such as an empty field, ends here. The
                    // field is restored to the stored Quantita, an error is shown, and the guard
                    // is released, because the exception skips the reset inside the try.
                    edit.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    edit.SetSelection(0, edit.Text.Length);
                    string chtesto = "Attenzione!Non è possibile imputare questo valore!";
                    var transaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(chtesto, transaction, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;

                }


                try
                {
                    //
                    // VERIFICO I QUANTITATIVI INSERITI NON SUPERINO 999999999
                    //
                    if (edit.Id == Resource.Id.edit_qta_um_prim)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref edit);

                        // Same cap for the secondary quantity. For example, typing 1000000000
                        // restores the formatted QuantitaUlteriore and shows the error.
                        if (Convert.ToDecimal(edit.Text.Replace(".", ",")) > 999999999)
                        {
                            edit.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                            edit.SetSelection(0, edit.Text.Length);
                            string chtesto = "Attenzione!Non è possibile imputare questo valore!";
                            var transaction = this.FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(chtesto, transaction, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }


                }
                catch (System.Exception)
                {

                    // On a conversion error for the secondary field, the stored QuantitaUlteriore
                    // is restored and the guard is released.
                    edit.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                    edit.SetSelection(0, edit.Text.Length);
                    string chtesto = "Attenzione!Non è possibile imputare questo valore!";
                    var transaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(chtesto, transaction, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;

                }

                

                // Reached for every field after the checks above, including notes and lot, so the
                // row is updated even when a quantity was just restored.
                AggiornaRigaDocumento();

                try
                {

                    if (edit.Id == Resource.Id.edit_qta_um)
                    {
                        inTextChange = true;
                        // The principal quantity drives the secondary one, using the
                        // non-fractional setting from configuration. The recomputed
                        // QuantitaUlteriore is written to the other field while inTextChange is
                        // true, so that write does not start another pass.
                        PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale,
                                                              Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)));

                        TextView edit_qta_um_pri = (TextView)view_articolo.FindViewById(Resource.Id.edit_qta_um_prim);
                        edit_qta_um_pri.Text = string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                        inTextChange = false;

                    }
                    if (edit.Id == Resource.Id.edit_qta_um_prim)
                    {
                        inTextChange = true;
                        // In the other direction, editing the secondary quantity recomputes
                        // Quantita, which is written to the main field under the same guard.
                        PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Alternativa,
                                                              Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)));

                        TextView edit_qta_um = (TextView)view_articolo.FindViewById(Resource.Id.edit_qta_um);
                        edit_qta_um.Text = string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                        inTextChange = false;

                    }

                }
                catch (System.Exception)
                {
                    // A failure during normalization only releases the guard. The fields keep
                    // their current text, and the warnings are still refreshed below.
                    inTextChange = false;
                }

                ImpostaSegnalazioni();
                AggiornaViewSegnalazione();


                
            }

            private void lotto_non_vendibile_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
            {

                if (!InCloseDialog)
                {
                    CheckBox check = (CheckBox)sender;
                    // Writes 1 when the box is checked and 0 when it is not, then recalculates the
                    // row and its warnings. Nothing happens while the dialog is closing.
                    PublicData.RigaDocumento.Lotto_non_vendibile = Convert.ToInt32(check.Checked);
                    AggiornaRigaDocumento();
                    ImpostaSegnalazioni();
                    AggiornaViewSegnalazione();
                }

            }
            
            /// <summary>
            /// Opens the article detail activity only when a row exists and its article code is not
            /// blank. The client code is added only when the document has a non-blank one.
            /// </summary>
            private void btnInfoArticolo_Click(object sender, EventArgs e)
            {
                if (PublicData.RigaDocumento != null)
                {
                    Intent dettaglio_intent = new Intent(context, typeof(ac_DettaglioArticolo));
                    string articolo = PublicData.RigaDocumento.CodiceArticolo;
                    if (articolo != null && articolo.Trim().Length > 0)
                    {
                        dettaglio_intent.PutExtra("codice_articolo", articolo);
                        if (PublicData.Documento != null && PublicData.Documento.CodiceCliente != null && PublicData.Documento.CodiceCliente.Trim().Length > 0)
                        {
                            dettaglio_intent.PutExtra("codice_cliente", PublicData.Documento.CodiceCliente);
                        }
                        string data_scelta_scheda_listette_prezzi = "";
                        // The comparison date is today in "yyyy-MM-dd" form unless personalised
                        // price list validity is set to MAI. In that case an empty string is sent.
                        if(VerificaValiditaListiniPersonalizzati != Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI)
                        {
                            data_scelta_scheda_listette_prezzi = DateTime.Now.ToString("yyyy-MM-dd");
                        }
                        dettaglio_intent.PutExtra("data_comparazione_listini", data_scelta_scheda_listette_prezzi);
                            
                        // The detail activity is started for a result with request code 0.
                        this.StartActivityForResult(dettaglio_intent, 0);

                        
                    }
                }


               
            }

            private void btnImposta_Click(object sender, EventArgs e)
            {
                // The labels and the values array are parallel: position 0 is price, 1 discount, 2
                // notes and 3 lot, each read from the user configuration. ConfermaCheck receives
                // the choices.
                string[] elenco = { "Prezzo", "Sconto", "Note", "Lotto" };
                bool[] valori = { Configurazioni.getDocumentoInputArticoloPrezzo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)),
                                  Configurazioni.getDocumentoInputArticoloSconto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)),
                                  Configurazioni.getDocumentoInputArticoloNote(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)),
                                  Configurazioni.getDocumentoInputArticoloLotto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context))
                                 };
                Android.App.FragmentTransaction Dialogo_Sconto = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Imposta i campi visibili", Dialogo_Sconto, AlertMessage.TipoAlert.CheckBox, ConfermaCheck, null, 
                                        elenco, null, valori);
            }





        }

    }
}
