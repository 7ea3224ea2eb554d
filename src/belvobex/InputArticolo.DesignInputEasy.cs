/*
 * Builds the simplified quantity-entry view of the item dialog for the current document row held
 * in PublicData.RigaDocumento. DesignInputEasy inflates the toolbar layout and gets its widgets
 * from holder, rebuilding holder in non-complete form when needed. It fills in row marginality,
 * the note of the offer valid on the reference date and the customer-article notes, then loads the
 * quantities in both units and attaches the button handlers according to modalitaRiga. The
 * checkbox handler writes the discount-amount mode back into the same row, and OnCancel clears
 * that row before closing.
 */
using System;
using Environment = System.Environment;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    public partial class InputArticolo : DialogFragment
    {
        /// <summary>
        /// A null sender is skipped; a sender that is not a CheckBox makes the cast throw instead
        /// of reaching the null check.
        /// </summary>
        void modalita_sconto_importo_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var cb = (CheckBox)sender;
            if (cb != null)
            {
                PublicData.RigaDocumento.ScontoImportoModalita = cb.Checked;
            }
        }

        /// <summary>
        /// Needs PublicData.RigaDocumento to be set: when it is null, only an error alert is shown
        /// and nothing is inflated or wired.
        /// </summary>
        private void DesignInputEasy(LayoutInflater factory)
        {
            if (PublicData.RigaDocumento == null)
            {
                string messaggio = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
                FragmentTransaction transactionErrore = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, transactionErrore, AlertMessage.TipoAlert.Errore);
                return;
            }

            view_articolo = factory.Inflate(Resource.Layout.wgt_toolbar_input_articolo, null);

            // An existing holder is reused only when it was built with completo false; a missing
            // holder or one built for the complete layout is replaced by a non-complete one.
            if (holder == null)
            {
                SetHolder(completo: false);
            }
            else if (holder.completo)
            {
                SetHolder(completo: false);
            }

            // recupero configurazione per quantità utente non frazionabili
            bool QtaUlteNonFraz = Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

            #region MARGINALITA
            //Gestisco la visualizzazione della marginalità
            TextView lblMarginalita = holder.marginalita_riga;
            if (CalcMarginalitaRigaEnable)
            {
                lblMarginalita.Visibility = ViewStates.Visible;
                // The label text is the marginality label, " riga ", the value, then the
                // percentage in brackets with "%". Both numbers use the NumeroDecimali format.
                lblMarginalita.Text = EtichettaMarginalita + " riga " +
                    String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), PublicData.RigaDocumento.Marginalita) +
                    "(" + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), PublicData.RigaDocumento.PercentualeMarginalita) + "%)";
            }
            else
            {
                lblMarginalita.Visibility = ViewStates.Gone;
            }

            #endregion

            #region OFFERTA-NOTE CLIENTE_ARTICOLO

            //Visualizzo se presente solo le note relative all'Offerta relativa alla data ordine//
            TextView notaOfferta = holder.note_offerta;
            String noteOfferta = "";
            // The offer reference date is now, or the document's delivery date when validity is
            // checked by DATA_CONSEGNA. Only the Date parts are compared, inclusive at both ends,
            // so an offer ending on the 31st still matches on the 31st. FindIndex returns the
            // first matching offer, so any later overlapping offer is ignored.
            DateTime DataComparazioneOfferta = DateTime.Now;
            if (VerificaValiditaListiniPersonalizzati == Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CONSEGNA)
                DataComparazioneOfferta = PublicData.Documento.DataConsegna;
            int idxOff = PublicData.List_Offerte.FindIndex(exi => (exi.CodiceArticolo == PublicData.RigaDocumento.CodiceArticolo &&
                exi.DataInizio.Date <= DataComparazioneOfferta.Date &&
                exi.DataFine.Date >= DataComparazioneOfferta.Date));

            if (idxOff >= 0)
                noteOfferta = PublicData.List_Offerte[idxOff].Note;

            // A note that is blank after trimming hides the label and clears its text, so nothing
            // from a previous row stays visible.
            if (noteOfferta.Trim().Length > 0)
            {
                notaOfferta.SetText(noteOfferta.Trim(), TextView.BufferType.Normal);
                notaOfferta.Visibility = ViewStates.Visible;
            }
            else
            {
                notaOfferta.SetText("", TextView.BufferType.Normal);
                notaOfferta.Visibility = ViewStates.Gone;
            }

            TextView notaClienteArt = holder.note_cliente_articolo;
            String testoNote = "";

            List<STDT_NotecliArt> liNoteCli;
            // Collects every note for this customer and article, sorts it by Riga and joins the
            // descriptions with newlines. A newline is added only after non-blank text, so blank
            // leading descriptions do not create empty first lines.
            liNoteCli = PublicData.List_NotecliArt.FindAll(fa => fa.CodiceCliente == PublicData.Documento.CodiceCliente &&
                fa.CodiceArticolo == PublicData.RigaDocumento.CodiceArticolo);
            if (liNoteCli.Count > 0)
            {
                foreach (STDT_NotecliArt nota in (from ob in liNoteCli orderby ob.Riga select ob))
                {
                    if (testoNote.Trim().Length > 0)
                        testoNote += Environment.NewLine;
                    testoNote += nota.Descrizione;
                }

                notaClienteArt.Text = testoNote;
                notaClienteArt.Visibility = ViewStates.Visible;
            }
            else
            {
                notaClienteArt.Text = "";
                notaClienteArt.Visibility = ViewStates.Gone;
            }

            #endregion

            TextView lblQta = holder.lblQta;
            lblQta.Text = PublicData.RigaDocumento.UnitaMisura;
            EditText qtae = holder.qta;
            qtae.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
            // The main quantity change handler is left off only when the two units differ and the
            // non-fractional setting is on. In that case the main field is also disabled below,
            // and the second-unit field is the one edited. The operands are bools, so & gives the
            // same result as &&.
            if (!(PublicData.RigaDocumento.UnitaMisura != PublicData.RigaDocumento.UnitaMisura_1 & QtaUlteNonFraz))
                qtae.TextChanged += InputTextCambiato;

            TextView lblQtaU = holder.lblQtaU;
            lblQtaU.Text = PublicData.RigaDocumento.UnitaMisura_1;
            EditText qtaU = holder.qtaU;
            qtaU.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
            qtaU.TextChanged += InputTextCambiato;

            LinearLayout rowQtaU = holder.RowqtaU;
            // The label texts were just set from UnitaMisura and UnitaMisura_1, so equal units
            // hide the second-unit row.
            if (lblQta.Text == lblQtaU.Text)
            {
                rowQtaU.Visibility = ViewStates.Gone;
            }
            else
            {
                rowQtaU.Visibility = ViewStates.Visible;
            }

            holder.btnImageArticolo.Click += btnImageArticolo_Click;
            holder.btnInfoArticolo.Click += btnInfoArticolo_Click;
            holder.btnSchedaArticolo.Click += btnSchedaArticolo_Click;

            ImageButton btnQtaAdd = holder.btn_piu_qta;
            btnQtaAdd.Click += btnAggiungiQta_Click;

            ImageButton btnQtaMinus = holder.btn_meno_qta;
            btnQtaMinus.Click += btnTogliQta_Click;

            if (lblQta.Text != lblQtaU.Text) //se due unità sono differenti
            {
                if (QtaUlteNonFraz)
                {
                    qtae.Enabled = false;
                    // ClassNumber without the decimal flag restricts the keyboard to whole
                    // numbers, which matches the non-fractional setting.
                    qtaU.InputType = InputTypes.ClassNumber;
                    btnQtaAdd.Visibility = ViewStates.Invisible;// inibisco il pulsante di aggiunta della quantità
                    btnQtaMinus.Visibility = ViewStates.Invisible;// inibisco il pulsante di sottrazione della quantità

                }
            }

            ImageButton btnQtaAddU = holder.btn_piu_qta_u;
            btnQtaAddU.Click += btnAggiungiQtaU_Click;

            ImageButton btnQtaMinusU = holder.btn_meno_qta_u;
            btnQtaMinusU.Click += btnTogliQtaU_Click;

            ImageButton okAdd = holder.btnaggiungiarticolo;
            // In CONSULTA mode the add button is hidden and gets no handler; in any other mode a
            // click runs AggiungiArticolo.
            if (modalitaRiga == Modalita.CONSULTA) //Se ho già aggiunto la riga non ha più senso aggiungerla di nuovo
                okAdd.Visibility = ViewStates.Invisible;
            else
                okAdd.Click += AggiungiArticolo;

            ImageButton annulla = holder.btnannullaarticolo;
            annulla.Click += AnnullaAggiungi;

            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();

            holder.segnalazione.Click += VisualizzaSegnalazioni;

            ImageButton elimina = holder.btneliminarigadocumento;
            // Only UPDATE mode shows the delete button and wires it; in any other mode it takes no
            // space.
            if (modalitaRiga == Modalita.UPDATE)
                elimina.Click += EliminaRigaDocumento;
            else
                elimina.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// The shared row is cleared before the base call and closeDialog, so a later
        /// DesignInputEasy with no new row shows the error alert instead of using stale data.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            PublicData.RigaDocumento = null;
            base.OnCancel(dialog);
            closeDialog(null, null);
        }
    }
}
