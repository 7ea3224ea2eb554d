/*
 * Handles the confirm buttons of three pick-list dialogs in the article input dialog: the discount
 * list, the batch list and the contract-note list. Each handler reads AlertMessage.OptionSelect
 * and, when it is not negative, uses it as an index into the list that was shown. It then writes
 * the chosen value into the matching field of holder. The batch handler also decides whether price
 * and discount stay editable, using the reserved entries of the current document line in
 * PublicData.RigaDocumento.
 */
using System;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Views.InputMethods;

using PELLEDEX.Models;
using Android.Content;
using belvobex.Core;
using MeldaVia;
using Android.Text;


namespace belvobex
{
    public partial class InputArticolo : Android.App.DialogFragment
    {
        private void ConfermaSelezioneScontoLista(object s, DialogClickEventArgs e)
        {
            // Without a current document line, an error is shown and the chosen discount is not
            // applied.
            if (PublicData.RigaDocumento == null)
            {
                string msg = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
                var transaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(msg, transaction, AlertMessage.TipoAlert.Errore);
                
                return;
            }

            // The index must refer to the same Lista_Sconti that filled the dialog. For example,
            // OptionSelect 2 puts the third discount string into the field.
            if (AlertMessage.OptionSelect >= 0)
            {
                string sconto_selected = Lista_Sconti[AlertMessage.OptionSelect];
                holder.sconto.Text = sconto_selected;
            }
        }
        private void ConfermaSelezioneLotto(object s, DialogClickEventArgs e)
        {
            if (AlertMessage.OptionSelect >= 0)
            {
                // lotti_articolo must keep the order shown in the dialog, since the index is taken
                // as it is.
                lotti lotto_selezionato = lotti_articolo[AlertMessage.OptionSelect];

                EditText editlotto = holder.lotto;

                // The field gets the batch code. Tag then gets "1" for a reserved batch and "0"
                // when lotto_riservato is false.
                editlotto.Text = lotto_selezionato.lotto;

                //mi serve nella fase di superamento dei controlli in chiusura ordini/doc quando setto i campi LOTTO e STATO_LOTTO nella tabella DOCUMENTO14_RIGHE
                editlotto.Tag = Convert.ToInt32(lotto_selezionato.lotto_riservato).ToString();

                EditText EditSconto = holder.sconto;
                EditText EditPrezzo = holder.prezzo;
                ImageButton BtnListiniView = holder.btn_apri_lista_listino;
                ImageButton BtnScontiView = holder.btn_apri_lista_sconti;

                // A reserved batch's price and discount come from the entry in the line's
                // reserved list that matches batch, customer and agent. If no entry matches,
                // riservato is null and the batch gets the same defaults as an unreserved one.
                RISERVATI riservato = lotto_selezionato.lotto_riservato == true
                    ? PublicData.RigaDocumento.ListRiservati.FirstOrDefault(f => f.LOTTO == lotto_selezionato.lotto &&
                                                                                                     f.CodiceCliente == lotto_selezionato.lotto_riservato_codice_cliente &&
                                                                                                     f.CodiceAgente == lotto_selezionato.lotto_riservato_codice_agente)
                    : null;

                if (riservato != null)
                {
                    EditSconto.Text = riservato.Sconto;
                    // The discount is copied as text. The price is formatted with
                    // NumeroDecimaliPrezzi decimals.
                    EditPrezzo.Text = string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), riservato.Prezzo);

                    //Se prezzo del riservato è valorizzato,
                    if (riservato.Prezzo > 0)
                    {
                        // A positive reserved price locks both fields and hides both list buttons,
                        // so the reserved values cannot be edited or replaced by a list pick.
                        EditSconto.Enabled = false;
                        EditPrezzo.Enabled = false;

                        BtnListiniView.Visibility = ViewStates.Gone;
                        BtnScontiView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        // A zero reserved price restores the dialog's normal editability. The
                        // buttons are only made visible here, never hidden, so if a flag is false
                        // a button hidden by an earlier selection stays Gone.
                        EditSconto.Enabled = EditScontoIsEnabled;
                        EditPrezzo.Enabled = EditPrezzoIsEnabled;

                        if (BtnListiniIsVisible)
                        {
                            BtnListiniView.Visibility = ViewStates.Visible;
                        }

                        if (BtnScontiIsVisible)
                        {
                            BtnScontiView.Visibility = ViewStates.Visible;
                        }
                    }

                }
                else
                {
                    // This is the same restore as for a zero reserved price. It applies to
                    // unreserved batches and to reserved ones with no matching entry.
                    EditSconto.Enabled = EditScontoIsEnabled;
                    EditPrezzo.Enabled = EditPrezzoIsEnabled;

                    if (BtnListiniIsVisible)
                    {
                        BtnListiniView.Visibility = ViewStates.Visible;
                    }

                    if (BtnScontiIsVisible)
                    {
                        BtnScontiView.Visibility = ViewStates.Visible;
                    }
                }
            }
        }
        private void ConfermaSelezioneNoteCon(object s, DialogClickEventArgs e)
        {
            if (AlertMessage.OptionSelect >= 0)
            {
                // Only the note's description is written into the notes field.
                STDO_NOTECON note_con = lista_note_con[AlertMessage.OptionSelect];
                holder.note.Text = note_con.DESCRIZIONE;
            }
        }
    }
}
