/*
 * Shows a modal dialog that records a payment against the current document in
 * PublicData.Documento. Building the dialog inflates one layout and stores it in a static field.
 * It decides from the document's Docana and ModuliConfig settings whether a payment-type spinner
 * is shown, then prefills the fields from an existing payment or from the net amount due. Saving
 * validates the amount, the reference and, for types that need references, the date and the cash
 * limit. It then writes the payment fields into the document, invokes the caller's closeDialog
 * handler, dismisses and saves the temporary document. Deleting clears those fields and follows
 * the same close sequence. Static fields (frag, Dialog, view_riferimento_assegno, InCloseDialog)
 * are shared by every instance, so only the most recently built dialog's view is reachable.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;
using MeldaVia;
using Java.Util;
using System.IO;
using System.Xml.Serialization;
using Orientation = Android.Widget.Orientation;
using belvobex.Core;
using Android.Graphics;
using SOLLETIX;
using Android.Net;
using System.Diagnostics;
using System.Data.Common;

namespace belvobex
{
    public class InputDocumentoImpostaPagamento : Android.App.DialogFragment
    {
        /// <summary>
        /// True when the payment-type spinner is shown and its selection decides the stored
        /// TipoPagamento; when false, Save stores an empty type, no date and no reference.
        /// </summary>
        public bool seleziona_tipo_pagamento = false;
        /// <summary>
        /// Reset to false by the constructor and set to true just before closeDialog is invoked
        /// from Save, Delete or Cancel-button; OnCancel invokes closeDialog without setting it, so
        /// the handler can tell those paths apart.
        /// </summary>
        public static bool InCloseDialog = false;
        private Context context;
        public static AlertDialog.Builder Dialog;
        private EventHandler closeDialog;
        public static InputDocumentoImpostaPagamento frag;
        public static View view_riferimento_assegno;

        /// <summary>
        /// Only stores the caller's context and close callback; the view is built later in
        /// OnCreateDialog.
        /// </summary>
        public InputDocumentoImpostaPagamento(Context context, EventHandler closeDialog)
        {
            InputDocumentoImpostaPagamento.InCloseDialog = false;
            this.context = context;
            this.closeDialog = closeDialog;
        }
        /// <summary>
        /// RetainInstance keeps this fragment object across configuration changes, so the stored
        /// context and closeDialog survive an activity recreation.
        /// </summary>
        public static void ShowDialogInput(Context context, FragmentTransaction ft, EventHandler closeDialog)
        {
            InputDocumentoImpostaPagamento newFragment = NewInstance(context, closeDialog);
            newFragment.RetainInstance = true;
            newFragment.Show(ft, "Imposta Pagamento");
        }
        /// <summary>
        /// Also records the new instance in the static frag field, replacing any earlier one; the
        /// argument bundle is left empty.
        /// </summary>
        public static InputDocumentoImpostaPagamento NewInstance(Context context, EventHandler _closeDialog)
        {
            frag = new InputDocumentoImpostaPagamento(context, _closeDialog);
            Bundle args = new Bundle();
            frag.Arguments = args;
            return frag;
        }
        /// <summary>
        /// Re-entry guard for importo_pagamento_TextChanged.
        /// </summary>
        bool inTextChange = false;
        /// <summary>
        /// The view must be inflated here, before the builder gets it, because OnCreateView and
        /// every handler look up their widgets through the static view_riferimento_assegno.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            LayoutInflater factory = LayoutInflater.From(Activity);
            DesignInputCompleto(factory);

            Dialog = new Android.App.AlertDialog.Builder(base.Activity);

            Dialog.SetTitle("IMPOSTA DATI PAGAMENTO");
            Dialog.SetView(view_riferimento_assegno);
            Dialog.SetCancelable(false);
            return Dialog.Create();
        }
        /// <summary>
        /// Only gives focus to the already-built view and forces the soft keyboard open; the
        /// content itself comes from the AlertDialog built in OnCreateDialog.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (InputDocumentoImpostaPagamento.view_riferimento_assegno != null)
            {
                InputDocumentoImpostaPagamento.view_riferimento_assegno.RequestFocus();
                InputMethodManager inputMethodManager = InputDocumentoImpostaPagamento.view_riferimento_assegno.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputMethodManager.ShowSoftInput(InputDocumentoImpostaPagamento.view_riferimento_assegno, ShowFlags.Forced);
                inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }
        /// <summary>
        /// The payment type is selectable only when a Docana entry matches the document code and a
        /// ModuliConfig entry matches its document type, and one of the two has GeneraScadenze
        /// equal to 1; if either lookup fails, the flag stays false even when Docana alone has it
        /// set.
        /// </summary>
        private void DesignInputCompleto(LayoutInflater factory)
        {
            STDT_Docana Docana = PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == PublicData.Documento.CodiceDocumento);
            if (Docana != null && Docana.CODICE_DOCUMENTO != null)
            {
                STDT_ModuliConfig Config = PublicData.List_ModuliConfig.FirstOrDefault(fi => fi.TIPODOCUMENTO == Docana.TipoDocumento);
                if (Config != null && Config.TIPODOCUMENTO != null)
                {
                    if (Docana.GeneraScadenze == 1 || Config.GeneraScadenze == 1)
                    {
                        seleziona_tipo_pagamento = true;
                    }
                }
            }

            view_riferimento_assegno = factory.Inflate(Resource.Layout.InputDocumentoGestionePagamentoLayout, null);
            LinearLayout field_riferimento_assegno = view_riferimento_assegno.FindViewById<LinearLayout>(Resource.Id.field_riferimento_assegno);
            LinearLayout field_ddl_tipo_pagamento = view_riferimento_assegno.FindViewById<LinearLayout>(Resource.Id.field_ddl_tipo_pagamento);
            Spinner ddl_tipi_pagamento = view_riferimento_assegno.FindViewById<Spinner>(Resource.Id.ddl_tipi_pagamento);
            EditText importo_pagamento = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.importo_pagamento);
            TextView txttrattaassegno = (TextView)view_riferimento_assegno.FindViewById(Resource.Id.txttrattaassegno);
            EditText dataoperazione_assegno = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.dataoperazione_assegno);
            EditText riferimento_assegno = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.riferimento_assegno);
            ImageButton btneliminaimpostazionepagamento = (ImageButton)view_riferimento_assegno.FindViewById(Resource.Id.btneliminaimpostazionepagamento);

            // The spinner lists descriptions sorted by Ordinamento; item selection then shows or
            // hides the reference fields for the chosen type.
            if (seleziona_tipo_pagamento)
            {
                field_ddl_tipo_pagamento.Visibility = ViewStates.Visible;
                ddl_tipi_pagamento.Visibility = ViewStates.Visible;
                List<string> dataSource = PublicData.List_TipiPagamento.OrderBy(ob => ob.Ordinamento).Select(se => se.Descrizione).ToList<string>();
                ArrayAdapter<string> adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleSpinnerItem, dataSource);
                adapter.SetDropDownViewResource(Resource.Layout.SpinnerJustifyAllRight);
                ddl_tipi_pagamento.Adapter = adapter;
                ddl_tipi_pagamento.SetSelection(0);
                ddl_tipi_pagamento.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(ddl_tipi_pagamento_ItemSelected);
            }
            else
            {
                field_riferimento_assegno.Visibility = ViewStates.Gone;
                field_ddl_tipo_pagamento.Visibility = ViewStates.Gone;
                ddl_tipi_pagamento.Visibility = ViewStates.Gone;
                txttrattaassegno.Enabled = false;
                dataoperazione_assegno.Enabled = false;
                riferimento_assegno.Enabled = false;
            }
            // Cleared first so that only the branch below decides what is prefilled.
            dataoperazione_assegno.Text = "";
            riferimento_assegno.Text = "";
            importo_pagamento.Text = "";

            // A positive Acconto means a payment is already recorded: its date is shown only when
            // it isn't the MinValue placeholder, using the current culture's short-date pattern
            // that DateTime.TryParse reads back on Save. The spinner is moved to the stored type
            // if that code exists in List_TipiPagamento.
            if (PublicData.Documento.Acconto > 0)
            {
                if (PublicData.Documento.DataValutaAssegno != DateTime.MinValue) dataoperazione_assegno.Text = PublicData.Documento.DataValutaAssegno.ToString("d");
                riferimento_assegno.Text = PublicData.Documento.NumeroAssegno.Trim();
                importo_pagamento.Text = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), PublicData.Documento.ImportoAssegno);
                int index = PublicData.List_TipiPagamento.FindIndex(fi => fi.TipoPagamento == PublicData.Documento.TipoPagamento);
                if (index >= 0)
                {
                    ddl_tipi_pagamento.SetSelection(index);
                }
                btneliminaimpostazionepagamento.Visibility = ViewStates.Visible;
            }
            else
            {
                if (Configurazioni.getIncassoTotaleIncassareDocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)))
                {
                    importo_pagamento.Text = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), PublicData.Documento.NettoAPagare);
                }
                btneliminaimpostazionepagamento.Visibility = ViewStates.Gone;
            }
            // Subscribed after the prefill above, so setting the initial text doesn't run the
            // validation.
            importo_pagamento.TextChanged += new EventHandler<TextChangedEventArgs>(importo_pagamento_TextChanged);

            ImageButton btnannullaimpostazionepagamento = (ImageButton)view_riferimento_assegno.FindViewById(Resource.Id.btnannullaimpostazionepagamento);
            ImageButton btnsalvaimpostazionepagamento = (ImageButton)view_riferimento_assegno.FindViewById(Resource.Id.btnsalvaimpostazionepagamento);
            btnsalvaimpostazionepagamento.Click += new System.EventHandler(this.SalvaImpostazionePagamento);
            btnannullaimpostazionepagamento.Click += new System.EventHandler(this.AnnullaImpostazionePagamento);
            btneliminaimpostazionepagamento.Click += new System.EventHandler(this.btneliminaimpostazionepagamento_Click);
        }

        /// <summary>
        /// Looks up the selected entry by the spinner's position in List_TipiPagamento and uses its
        /// RiferimentiObbligatori flag to toggle the date and reference fields; when they are
        /// shown, focus moves to the date.
        /// </summary>
        private void ddl_tipi_pagamento_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner ddl_tipi_pagamento = view_riferimento_assegno.FindViewById<Spinner>(Resource.Id.ddl_tipi_pagamento);
            STDT_TipiPagamento tipi_pagamento_selected = PublicData.List_TipiPagamento[ddl_tipi_pagamento.SelectedItemPosition];
            LinearLayout field_riferimento_assegno = view_riferimento_assegno.FindViewById<LinearLayout>(Resource.Id.field_riferimento_assegno);
            EditText importo_pagamento = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.importo_pagamento);
            TextView txttrattaassegno = (TextView)view_riferimento_assegno.FindViewById(Resource.Id.txttrattaassegno);
            EditText dataoperazione_assegno = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.dataoperazione_assegno);
            EditText riferimento_assegno = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.riferimento_assegno);

            if (!tipi_pagamento_selected.RiferimentiObbligatori) // NON deve indicare il riferimento del pagamento => nascondo e disabilito i campi x inserimento riferimento assegno
            {
                field_riferimento_assegno.Visibility = ViewStates.Gone;
                riferimento_assegno.Visibility = ViewStates.Gone;
                dataoperazione_assegno.Visibility = ViewStates.Gone;
                txttrattaassegno.Visibility = ViewStates.Gone;
                txttrattaassegno.Enabled = false;
                dataoperazione_assegno.Enabled = false;
                riferimento_assegno.Enabled = false;
            }
            else // Deve indicare il riferimento del pagamento => mostro e abilito i campi x inserimento riferimento assegno
            {
                field_riferimento_assegno.Visibility = ViewStates.Visible;
                riferimento_assegno.Visibility = ViewStates.Visible;
                dataoperazione_assegno.Visibility = ViewStates.Visible;
                txttrattaassegno.Visibility = ViewStates.Visible;
                txttrattaassegno.Enabled = true;
                dataoperazione_assegno.Enabled = true;
                riferimento_assegno.Enabled = true;
                dataoperazione_assegno.RequestFocus();
            }
        }

        /// <summary>
        /// Clears every payment field the Save path writes, restoring Acconto to 0 so that
        /// reopening the dialog takes the no-payment branch. The caller is notified before the
        /// temporary document is saved.
        /// </summary>
        private void btneliminaimpostazionepagamento_Click(object sender, EventArgs e)
        {
            PublicData.Documento.Acconto = 0;
            PublicData.Documento.ImportoAssegno = 0;
            PublicData.Documento.DataValutaAssegno = DateTime.MinValue;
            PublicData.Documento.NumeroAssegno = "";
            PublicData.Documento.TipoPagamento = "";
            InCloseDialog = true;
            closeDialog.Invoke(null, null);
            Dismiss();
            DocumentoTemporaneo.SaveDocumentoTemp(context);
        }

        /// <summary>
        /// ValidateDecimalNumber can rewrite the field's text, which raises TextChanged again; the
        /// flag makes that nested call return at once instead of recursing.
        /// </summary>
        private void importo_pagamento_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (inTextChange == true) return;
            EditText ctrl = (EditText)sender;
            if (ctrl == null) return;
            inTextChange = true;
            PublicData.ValidateDecimalNumber(ref ctrl);
            inTextChange = false;
        }

        /// <summary>
        /// Notifies the caller without setting InCloseDialog, unlike the button paths.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            closeDialog.Invoke(null, null);
        }

        /// <summary>
        /// Every validation failure is thrown as an Exception and caught below, where its message
        /// is shown in an alert and the dialog stays open with nothing written to the document.
        /// </summary>
        private void SalvaImpostazionePagamento(object sender, EventArgs e)
        {
            try
            {
                this.FragmentManager.BeginTransaction();
                bool incassaLeggeAntiriciclaggio = Configurazioni.getIncassoLeggeAntiriciclaggio(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
                decimal importomaxincassocontanti = Configurazioni.getImportoMassimoIncassoContanti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

                EditText nettoapagare = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.importo_pagamento);
                Spinner ddl_tipi_pagamento = (Spinner)view_riferimento_assegno.FindViewById(Resource.Id.ddl_tipi_pagamento);

                EditText dataoperazione_assegno = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.dataoperazione_assegno);
                EditText riferimento_assegno = (EditText)view_riferimento_assegno.FindViewById(Resource.Id.riferimento_assegno);

                decimal importopagamento = 0;
                DateTime dataOperazioneAssegno = DateTime.MinValue;
                string riferimentoAssegno = "";
                string tipoPagamento = "";

                // Checks run in order: amount present, reference at most 20 characters after
                // trimming (checked even when references aren't required), amount parseable.
                // Decimal.TryParse uses the current culture, so the thousands separators in the
                // prefilled text are accepted.
                if (nettoapagare.Text.Trim().Length == 0)
                {
                    throw new Exception("Inserire l'importo del pagamento");
                }
                if (riferimento_assegno.Text.Trim().Length > 20)
                {
                    throw new Exception("Il riferimento dell'assegno deve essere al massimo di 20 caratteri");
                }
                if (!Decimal.TryParse(nettoapagare.Text, out importopagamento))
                {
                    throw new Exception("Importo pagamento non valido");
                }
                // Date and reference are read only for types with RiferimentiObbligatori;
                // otherwise they stay MinValue and "".
                if (this.seleziona_tipo_pagamento)
                {
                    STDT_TipiPagamento tipi_pagamento_selected = PublicData.List_TipiPagamento[ddl_tipi_pagamento.SelectedItemPosition];
                    tipoPagamento = tipi_pagamento_selected.TipoPagamento;
                    if (tipi_pagamento_selected.RiferimentiObbligatori)
                    {
                        if (dataoperazione_assegno.Text.Trim().Length == 0)
                        {
                            throw new Exception("Inserire la data del pagamento");
                        }
                        if (!DateTime.TryParse(dataoperazione_assegno.Text, out dataOperazioneAssegno))
                        {
                            throw new Exception("Data pagamento non valida");
                        }
                        else
                        {
                            // The date must first pass the configured excluded-days check, then
                            // must not fall after today plus the configured maximum delay. Only
                            // date parts are compared: with 30 days configured, a date 30 days
                            // ahead passes and one 31 days ahead is rejected. A setting of 0 or
                            // less disables the delay check.
                            if (!Func_Generiche.ControllaDataValutaPagamentoValidaConfigurazione(Configurazioni.getGiorniValutaEsclusiIncassoRiferimentiObbligatori(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)), dataOperazioneAssegno))
                            {
                                throw new Exception("La data del pagamento non è consentita");
                            }
                            int giorniMaxRitadroPagamenti = Configurazioni.getGiorniRitardoPagamentiDaDataCorrente(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
                            if (giorniMaxRitadroPagamenti > 0)
                            {
                                DateTime dataMaxRitadroPagamenti = DateTime.Now.AddDays(giorniMaxRitadroPagamenti);
                                if (dataOperazioneAssegno.Date > dataMaxRitadroPagamenti.Date)
                                {
                                    throw new Exception("La data del pagamento non è consentita per superamento max giorni consentiti di ritardo pagamenti");
                                }
                            }
                        }

                        if (riferimento_assegno.Text.Trim().Length > 0)
                        {
                            riferimentoAssegno = riferimento_assegno.Text.Trim();
                        }
                    }
                    // For type code "C" with the anti-money-laundering rule on, the limit is
                    // checked against the document's NettoAPagare, not the amount typed. With a
                    // limit of 1000, a net due of exactly 1000 is rejected because the test is >=.
                    if (tipi_pagamento_selected.TipoPagamento == "C")
                    {
                        if (incassaLeggeAntiriciclaggio && PublicData.Documento.NettoAPagare >= importomaxincassocontanti)
                        {
                            throw new Exception("Per incasso di fatture >= " + string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), importomaxincassocontanti) + "€ è necessario incassare con assegno!");
                        }
                    }
                }

                // Acconto and ImportoAssegno both receive the entered amount; a positive Acconto
                // is what makes the next opening prefill from these fields.
                PublicData.Documento.Acconto = importopagamento;
                PublicData.Documento.ImportoAssegno = importopagamento;
                PublicData.Documento.DataValutaAssegno = dataOperazioneAssegno;
                PublicData.Documento.NumeroAssegno = riferimentoAssegno;
                PublicData.Documento.TipoPagamento = tipoPagamento;
                // The flag is set before closeDialog runs, so the handler sees an explicit close,
                // and the temporary save happens after the caller has been notified.
                InCloseDialog = true;
                closeDialog.Invoke(null, null);
                Dismiss();
                DocumentoTemporaneo.SaveDocumentoTemp(context);
            }
            catch (Exception ex)
            {

                string msg = "Errore durante l'aggiornamento dei riferimenti del pagamento:\r\n" + ex.Message;
                FragmentTransaction prev = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, prev);
            }
        }

        /// <summary>
        /// Closes without touching the document or saving it; only InCloseDialog and the caller's
        /// handler are affected.
        /// </summary>
        private void AnnullaImpostazionePagamento(object sender, EventArgs e)
        {
            InCloseDialog = true;
            closeDialog.Invoke(null, null);
            Dismiss();
        }
    }
}
