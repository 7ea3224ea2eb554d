/*
 * Keeps the shared document row in PublicData.RigaDocumento in step with what the user types into
 * the article-entry dialog, and handles the sale-reason spinner. The inTextChange flag marks every
 * stretch where the handler rewrites field text itself, so the TextChanged events those writes
 * raise return at once. Numeric fields are validated and values above 999999 are replaced by the
 * row's stored value. Lot changes switch price and discount between the row's saved initial values
 * and a matching reserved entry. After AggiornaRigaDocumento, a quantity edit is normalized into
 * the other quantities, then the discounted price, margin and warnings are refreshed.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using MeldaVia;
using PELLEDEX.Models;
using belvobex.Core;


namespace belvobex
{
    public partial class InputArticolo : DialogFragment
    {
        #region EventiClick

        /// <summary>
        /// Shared TextChanged handler for the dialog's EditText fields. The sender is cast to
        /// EditText without a check, so it should only be attached to EditText views.
        /// </summary>
        private void InputTextCambiato(Object sender, Android.Text.TextChangedEventArgs e)
        {
            // Each txt.Text assignment below raises TextChanged again. The flag makes those nested
            // calls stop here, so a programmatic rewrite is not validated again and cannot loop.
            if (inTextChange) return;

            // Every later step reads or writes PublicData.RigaDocumento. With no row the user gets
            // an error dialog, and no field or row is changed.
            if (PublicData.RigaDocumento == null)
            {
                string sMsg = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                return;
            }

            EditText txt = (EditText)sender;


            // This block is closed by the brace just before the method's own closing brace. When
            // InCloseDialog is true, everything after the cast is skipped: range checks, row
            // update, normalization, margin and warnings.
            if (InCloseDialog == false)
            {
                switch (txt.Id)
                {
                    case Resource.Id.inserimento_articolo_qta:
                    case Resource.Id.inserimento_articolo_qta_u:
                    case Resource.Id.inserimento_articolo_qta_2:
                    case Resource.Id.inserimento_articolo_qta_3:
                    case Resource.Id.inserimento_articolo_prezzo:
                    case Resource.Id.inserimento_articolo_sconto:
                    case Resource.Id.lblPrezzoScontato:
                        // Numeric fields pass through ValidateDecimalNumber unless formatting is
                        // disabled. It receives txt by ref with the guard raised, so any text it
                        // writes back does not re-enter this handler.
                        if (DisableFormatInputNumber == false)
                        {
                            inTextChange = true;
                            Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss:ff") + "] ZIPPY VALIDATE DECIMAL NUMBER");
                            PublicData.ValidateDecimalNumber(ref txt);
                            inTextChange = false;
                        }
                        break;                    
                    // The lot field's Tag is "1" while the row carries a reserved lot's price and
                    // "0" otherwise. It is parsed through Convert.ToInt32, so it must hold an
                    // integer string.
                    case Resource.Id.inserimento_articolo_lotto:
                        // Reserved pricing is applied, but the typed lot no longer matches any
                        // LOTTO in ListRiservati. The row's price and discount go back to their
                        // saved initial values, the fields and list buttons return to their
                        // configured state, and the tag is cleared.
                        if (Convert.ToBoolean(Convert.ToInt32(txt.Tag.ToString())) && PublicData.RigaDocumento.ListRiservati.FirstOrDefault(f => f.LOTTO == txt.Text) == null)
                        {
                            inTextChange = true;
                            EditText editSconto = this.holder.sconto;
                            EditText editPrezzo = this.holder.prezzo;
                            txt.Tag = "0";
                            PublicData.RigaDocumento.PrezzoUnitario = PublicData.RigaDocumento.PrezzoUnitarioSaveIniziale;
                            PublicData.RigaDocumento.Sconti = PublicData.RigaDocumento.ScontiSaveIniziale;

                            editPrezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario);
                            editSconto.Text = PublicData.RigaDocumento.Sconti;
                            editSconto.Enabled = this.EditScontoIsEnabled;
                            editPrezzo.Enabled = this.EditPrezzoIsEnabled;
                            if (BtnListiniIsVisible)
                                this.holder.btn_apri_lista_listino.Visibility = ViewStates.Visible;
                            if (BtnScontiIsVisible)
                                this.holder.btn_apri_lista_sconti.Visibility = ViewStates.Visible;
                            inTextChange = false;
                        }
                        // The tag is read again after the block above. A lot that has just lost
                        // its reserved pricing is therefore checked for a new match in the same
                        // call. Example: tag "0" and the user types "L1", which is in
                        // ListRiservati, so L1's price and discount are shown and the tag becomes
                        // "1". Typing "L12" then restores the initial values, and no match is
                        // found.
                        if (!Convert.ToBoolean(Convert.ToInt32(txt.Tag.ToString())))   //sulla riga era inserito un riservato e il cliente ha cambiato lotto
                        {
                            RISERVATI riservato = PublicData.RigaDocumento.ListRiservati.FirstOrDefault(f => f.LOTTO == txt.Text);
                            if (riservato != null)
                            {
                                inTextChange = true;
                                EditText editSconto = this.holder.sconto;
                                EditText editPrezzo = this.holder.prezzo;
                                ImageButton btnListini = this.holder.btn_apri_lista_listino;
                                ImageButton btnSconti = this.holder.btn_apri_lista_sconti;

                                editSconto.Text = riservato.Sconto;
                                editPrezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliPrezzi), riservato.Prezzo);

                                // A positive reserved price locks the price and discount fields
                                // and hides both list buttons, so the reserved price cannot be
                                // overridden. A zero price copies the reserved values but leaves
                                // the fields as configured.
                                if (riservato.Prezzo > Decimal.Zero)
                                {
                                    editSconto.Enabled = false;
                                    editPrezzo.Enabled = false;
                                    btnListini.Visibility = ViewStates.Gone;
                                    btnSconti.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    editSconto.Enabled = this.EditScontoIsEnabled;
                                    editPrezzo.Enabled = this.EditPrezzoIsEnabled;
                                    if (BtnListiniIsVisible)
                                        btnListini.Visibility = ViewStates.Visible;
                                    if (BtnScontiIsVisible)
                                        btnSconti.Visibility = ViewStates.Visible;
                                }
                                // Recording that reserved pricing is now applied lets the next lot
                                // change detect it and restore the initial values.
                                txt.Tag = "1";
                                inTextChange = false;
                            }
                        }
                        break;
                }




            // Range checks run only when the text has content other than a lone separator. Partial
            // input such as "." or "," never reaches Convert.ToDecimal.
            if (txt.Text.Trim().Length > 0 && txt.Text.Trim() != "." && txt.Text.Trim() != ",")
            {
                // Each of the following try blocks handles one field id. Only the block whose id
                // matches txt.Id does anything.
                try
                {

                    if (txt.Id == Resource.Id.inserimento_articolo_qta)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref txt);

                        // Dots become commas before Convert.ToDecimal, which parses with the
                        // current culture. Above 999999 (for example 1000000) the field reverts to
                        // the row's stored Quantita, fully selected so the next keystroke replaces
                        // it. The write happens under the guard, so it does not re-enter.
                        if (Convert.ToDecimal(txt.Text.Replace(".", ",")) > 999999)
                        {
                            txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                            txt.SetSelection(0, txt.Text.Length);
                            string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }

                }
                catch (Exception)
                {
                    // If parsing or validation throws, the field also reverts to the stored value.
                    // The guard is reset here because the try's own reset is skipped when an
                    // exception is thrown.
                    txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    txt.SetSelection(0, txt.Text.Length);
                    string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;
                }


                try
                {

                    // Same range check for the further quantity, which reverts to
                    // QuantitaUlteriore.
                    if (txt.Id == Resource.Id.inserimento_articolo_qta_u)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref txt);

                        if (Convert.ToDecimal(txt.Text.Replace(".", ",")) > 999999)
                        {
                            txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                            txt.SetSelection(0, txt.Text.Length);
                            string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }

                }
                catch (Exception)
                {
                    txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                    txt.SetSelection(0, txt.Text.Length);
                    string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;
                }

                try
                {

                    // Same range check for the second unit-of-measure quantity, which reverts to
                    // Quantita2.
                    if (txt.Id == Resource.Id.inserimento_articolo_qta_2)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref txt);

                        if (Convert.ToDecimal(txt.Text.Replace(".", ",")) > 999999)
                        {
                            txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita2);
                            txt.SetSelection(0, txt.Text.Length);
                            string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }

                }
                catch (Exception)
                {
                    txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita2);
                    txt.SetSelection(0, txt.Text.Length);
                    string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;
                }

                try
                {

                    // Same range check for the third unit-of-measure quantity, which reverts to
                    // Quantita3.
                    if (txt.Id == Resource.Id.inserimento_articolo_qta_3)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref txt);

                        if (Convert.ToDecimal(txt.Text.Replace(".", ",")) > 999999)
                        {
                            txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita3);
                            txt.SetSelection(0, txt.Text.Length);
                            string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }

                }
                catch (Exception)
                {
                    txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita3);
                    txt.SetSelection(0, txt.Text.Length);
                    string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;
                }

                try
                {

                    // The price gets the same 999999 limit but is formatted with the price
                    // decimals and reverts to PrezzoUnitario. The discount and discounted-price
                    // fields get no range check.
                    if (txt.Id == Resource.Id.inserimento_articolo_prezzo)
                    {
                        inTextChange = true;
                        PublicData.ValidateDecimalNumber(ref txt);

                        if (Convert.ToDecimal(txt.Text.Replace(".", ",")) > 999999)
                        {
                            txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario);
                            txt.SetSelection(0, txt.Text.Length);
                            string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                        }
                        inTextChange = false;
                    }

                }
                catch (Exception)
                {
                    txt.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario);
                    txt.SetSelection(0, txt.Text.Length);
                    string sMsg = "Attenzione!Non è possibile imputare questo valore!";

                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(sMsg, ft, AlertMessage.TipoAlert.Errore);
                    inTextChange = false;
                }

            }

            // Runs after the corrections above, so any field text it reads is already validated or
            // reverted. It is called for every field, including empty or separator-only text.
            AggiornaRigaDocumento();


            if (txt.Id == Resource.Id.inserimento_articolo_lotto)
            {
                // Detail information is refreshed only when the lot changed, after the row update
                // has taken the new lot.
                AggiornaInformazioniDettaglio();
            }

            // The not-sellable checkbox mirrors the row's Lotto_non_vendibile after the update.
            // The holder may not have this view, hence the null check.
            var chkLottoNonVendibile = this.holder.lotto_non_vendibile;
            if (chkLottoNonVendibile != null)
                chkLottoNonVendibile.Checked = Convert.ToBoolean(PublicData.RigaDocumento.Lotto_non_vendibile);

            // forza update ui se il registro è stato aggiorato
            try
            {
                // Normalization must follow AggiornaRigaDocumento so it works from the just-edited
                // value. NormalizzaQTA is told which quantity was the source and is given the
                // configured non-fractional further-quantity setting. The other three quantity
                // fields are then rewritten under the guard so their TextChanged does not
                // normalize again. The edited field itself is not rewritten, so its cursor is
                // undisturbed.
                if (txt.Id == Resource.Id.inserimento_articolo_qta)
                {
                    inTextChange = true;
                    PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)));
                    ((TextView)this.holder.qtaU).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                    ((TextView)this.holder.qta2).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita2);
                    ((TextView)this.holder.qta3).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita3);
                    inTextChange = false;
                }

                if (txt.Id == Resource.Id.inserimento_articolo_qta_u)
                {
                    inTextChange = true;
                    // The further quantity is the source here, and the main, second and third
                    // quantities are rewritten.
                    PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Alternativa, Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)));
                    ((TextView)this.holder.qta).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    ((TextView)this.holder.qta2).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita2);
                    ((TextView)this.holder.qta3).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita3);
                    inTextChange = false;
                }

                if (txt.Id == Resource.Id.inserimento_articolo_qta_2)
                {
                    inTextChange = true;
                    // The second unit quantity is the source here, and the main, further and third
                    // quantities are rewritten.
                    PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.UnitaMisura2, Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)));
                    ((TextView)this.holder.qta).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    ((TextView)this.holder.qta).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    ((TextView)this.holder.qtaU).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                    ((TextView)this.holder.qta3).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita3);
                    inTextChange = false;
                }

                if (txt.Id == Resource.Id.inserimento_articolo_qta_3)
                {
                    inTextChange = true;
                    // The third unit quantity is the source here, and the main, further and second
                    // quantities are rewritten.
                    PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.UnitaMisura3, Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)));
                    ((TextView)this.holder.qta).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    ((TextView)this.holder.qta).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
                    ((TextView)this.holder.qtaU).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
                    ((TextView)this.holder.qta2).Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimaliQta), PublicData.RigaDocumento.Quantita2);
                    inTextChange = false;
                }

            }
            catch { inTextChange = false; }

            // The discounted-price label is shown only in the complete input mode. It reads
            // PrezzoUnitarioNettoSconti from the row as it stands after the update and
            // normalization.
            if (tipoInput == TipoInput.COMPLETO)
            {
                this.holder.lblPrezzoScontato.Text = "Prezzo Scontato " + String.Format(Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitarioNettoSconti);
            }

            // Margin text is rebuilt only when margin calculation is enabled for this dialog.
            if (this.CalcMarginalitaRigaEnable)
            {
                SetTextMarginalitaRiga();
            }


            // Warnings are recomputed first and then shown, so the view reflects the row state
            // reached above.
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
            }
        }

        /// <summary>
        /// Builds the margin label from EtichettaMarginalita, the row's Marginalita and
        /// PercentualeMarginalita in parentheses with "%". Both values use the general
        /// NumeroDecimali, not the price or quantity decimals. With no row the label is left
        /// unchanged. On an exception the user sees the message and the label ends in "riga:
        /// error".
        /// </summary>
        private void SetTextMarginalitaRiga()
        {
            TextView textMarginalita = this.holder.marginalita_riga;
            try
            {
                if (PublicData.RigaDocumento != null)
                {
                    textMarginalita.Text = this.EtichettaMarginalita + " riga ";
                    textMarginalita.Text += String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimali), PublicData.RigaDocumento.Marginalita);
                    textMarginalita.Text += "(";
                    textMarginalita.Text += String.Format(Func_Generiche.GetFormatoDecimaliZero(this.NumeroDecimali), PublicData.RigaDocumento.PercentualeMarginalita);
                    textMarginalita.Text += "%)";
                }
            }
            catch (Exception ex)
            {
                string sMessaggio = "Errore durante il calcolo della marginalità: " + ex.Message;
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(sMessaggio, ft, AlertMessage.TipoAlert.Errore);
                textMarginalita.Text = EtichettaMarginalita + " riga: error";
            }
        }


        /// <summary>
        /// The change is applied at once when confirmation is off, when a revert has set
        /// disable_causale_index_change, or on the event raised during initialization. The
        /// initialization flag is cleared here so only that first event skips the question. In
        /// every other case the user is asked, and the answer goes to ApplicaCambioCausale or
        /// AnnullaCambioCausale.
        /// </summary>
        private void spCausali_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // il cambio causale richiede una conferma tramite messaggio
            if (!this.ConfermaCambioCausaleVendita || this.disable_causale_index_change || this.on_init_causale_index_change)
            {
                this.on_init_causale_index_change = false;
                this.CausaleVenditaChange();
            }
            else
            {
                Spinner ddlCausali = this.holder.ddlCausale;
                // The old code comes from the row and the new one from List_Causali at the
                // spinner's selected position. The list order must therefore match the spinner's
                // items.
                string sMessaggio = "Sei sicuro di voler cambiare la causale di vendita da " + PublicData.RigaDocumento.Causale + " a " + this.List_Causali[ddlCausali.SelectedItemPosition].Codice + " ?";
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(sMessaggio, ft, AlertMessage.TipoAlert.Domanda, ApplicaCambioCausale, AnnullaCambioCausale);
            }
        }

        /// <summary>
        /// The user confirmed, so the sale reason selected in the spinner is applied.
        /// </summary>
        private void ApplicaCambioCausale(object s, DialogClickEventArgs e)
        {
            this.CausaleVenditaChange();
        }

        /// <summary>
        /// The user declined. The flag is set before SetSelection so that the ItemSelected event
        /// raised by moving the spinner back applies without asking again. The position is found by
        /// matching the row's current Causale in List_Causali.
        /// </summary>
        private void AnnullaCambioCausale(object s, DialogClickEventArgs e)
        {
            this.disable_causale_index_change = true;
            Spinner ddlCausali = this.holder.ddlCausale;
            int itemIndex = this.List_Causali.FindIndex(fi => fi.Codice == PublicData.RigaDocumento.Causale);
            ddlCausali.SetSelection(itemIndex);
        }
        #endregion
    }
}
