/*
 * Handles the variant, lot, price-list, discount, note and VAT choices made in the article line
 * dialog, and keeps the edited line and its on-screen fields in step. SetHolder builds the holder
 * once the layout is inflated, and every other method reads or writes the widgets through it. The
 * button handlers open AlertMessage option dialogs, and the Conferma* callbacks then read
 * AlertMessage.OptionSelect to apply the chosen entry. All methods share PublicData.RigaDocumento,
 * the line being edited, and PublicData.Documento, which holds the saved lines. The variant
 * spinner handlers recompute the line through AggiornaRiga and then refresh warnings, lots and the
 * detail text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using PELLEDEX.Models;
using MeldaVia;
using belvobex.Core;
using Android.Text;
using PELLEDEX;
using Android.Graphics;
using Android.Content.PM;
using Newtonsoft.Json;
using Microsoft.Win32.SafeHandles;
using static Android.Views.View;
using Android.Views.InputMethods;
using static belvobex.InputArticolo;
using Android.Runtime;
using static MeldaVia.Configurazioni;
using Android.Support.V4.Content;
using Android.Content.Res;

namespace belvobex
{
    public partial class InputArticolo : DialogFragment
    {
        /// <summary>
        /// Callback for the reserved-lot dialog. Option 0 is not a reserved lot: option 1 maps to
        /// ListRiservati[0], option 2 to ListRiservati[1], and so on. An index of 0 or below goes
        /// to the offer-price logic instead.
        /// </summary>
        void ConfermaSelezioneLottoRiservato(object s, DialogClickEventArgs e)
        {
            if (AlertMessage.OptionSelect > 0)
            {
                // The minus one lines the dialog index up with the list, so OptionSelect 3 reads
                // ListRiservati[2].
                RISERVATI riservato = PublicData.RigaDocumento.ListRiservati[AlertMessage.OptionSelect - 1];
                holder.lotto.Text = riservato.LOTTO;
                holder.lotto.Tag = "1";
                holder.sconto.Text = riservato.Sconto;
                holder.prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), riservato.Prezzo);
                // A reserved lot with its own positive price fixes that price. Price and discount
                // are locked, and the list and discount pickers are hidden so neither can be
                // changed. A zero price lets the normal rules apply again.
                if (riservato.Prezzo > 0)
                {
                    holder.sconto.Enabled = false;
                    holder.prezzo.Enabled = false;
                    holder.btn_apri_lista_listino.Visibility = ViewStates.Gone;
                    holder.btn_apri_lista_sconti.Visibility = ViewStates.Gone;
                }
                else
                {
                    // Enabled states and button visibility come back from the configuration flags,
                    // not from a plain true, so fields that are disabled by setup stay disabled.
                    holder.sconto.Enabled = EditScontoIsEnabled;
                    holder.prezzo.Enabled = EditPrezzoIsEnabled;
                    if (BtnListiniIsVisible)
                    {
                        holder.btn_apri_lista_listino.Visibility = ViewStates.Visible;
                    }
                    if (BtnScontiIsVisible)
                    {
                        holder.btn_apri_lista_sconti.Visibility = ViewStates.Visible;
                    }
                }
            }
            else
            {                    
                // No reserved lot was taken, so the code checks whether an offer price should be
                // proposed or applied.
                bool listinoPersonalizzatoGenerato = false;
                // The flag takes its name as it stands. It becomes true only when
                // DisablePrezzoFromListinoCustom is on and the line has a custom list that is not
                // yet generated, and in that case the offer is skipped.
                if (DisablePrezzoFromListinoCustom)
                {
                    if (PublicData.RigaDocumento.ListinoPersonalizzato && !PublicData.RigaDocumento.ListinoPersonalizzatoGenerato)
                    {
                        listinoPersonalizzatoGenerato = true;
                    }
                }
                // An offer is considered only when a new line is being inserted, the offer price
                // is above zero, the custom-list condition above does not block it, and the line
                // does not carry a reserved lot. Edited lines keep their price.
                if (modalitaRiga == Modalita.INSERT
                    && PublicData.RigaDocumento.PrezzoOfferta > 0
                && !listinoPersonalizzatoGenerato
                && !PublicData.RigaDocumento.LottoRiservato)
                {
                    // Unless the offer is set to apply always, the user is asked, and the answer
                    // is handled by ApplicaPrezzoOfferta.
                    if (!ApplicaSempreOfferta)
                    {
                        FragmentTransaction ft = FragmentManager.BeginTransaction();
                        // The question shows the unit price and the offer price, both formatted
                        // with NumeroDecimaliPrezzi decimals, so the user can compare them before
                        // choosing.
                        AlertMessage.ShowDialog("Prezzo articolo €" + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario) + "\r\n" +
                            "Prezzo offerta €" + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoOfferta) + "\r\n" +
                            "Applicare il prezzo in offerta?", ft, AlertMessage.TipoAlert.Domanda, new EventHandler<DialogClickEventArgs>(this.ApplicaPrezzoOfferta));
                    }
                    else
                    {
                        // When the offer always applies, the price is set at once and the discount
                        // is cleared. Both fields are then locked so a discount cannot be stacked
                        // on the offer.
                        holder.prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoOfferta);
                        holder.sconto.Text = "";
                        holder.prezzo.Enabled = false;
                        holder.sconto.Enabled = false;

                    }
                }
            }
        }
        /// <summary>
        /// Callback for the reduced-VAT dialog. Unlike the reserved-lot dialog, there is no leading
        /// entry, so OptionSelect indexes ListIvaRidottaSuArticolo directly, and any negative value
        /// changes nothing.
        /// </summary>
        void ConfermaSelezioneIvaRidotta(object s, DialogClickEventArgs e)
        {
            if (AlertMessage.OptionSelect >= 0)
            {
                STDT_IvaRidotta rigaSelezionata = PublicData.RigaDocumento.ListIvaRidottaSuArticolo[AlertMessage.OptionSelect];
                // CodiceIVA must be set before AssegnaRiferimentiIva, because the references are
                // derived for the new code, using the VAT table, the customer and the document
                // type.
                PublicData.RigaDocumento.CodiceIVA = rigaSelezionata.CodiceIVA;
                PublicData.RigaDocumento.AssegnaRiferimentiIva(PublicData.List_IvaSc, PublicData.Documento.CodiceCliente, PublicData.Documento.CodiceDocumento);
            }
           
        }

        /// <summary>
        /// Replaces holder with a new ViewHolder on each call, so any references to the old holder
        /// point at stale widgets afterwards. view_articolo must already be inflated, and an id
        /// missing from the layout leaves that field null. The completo flag is stored as given,
        /// for other code to read.
        /// </summary>
        void SetHolder(bool completo)
        {          
            holder = new ViewHolder();
            holder.completo = completo;
            holder.prezzo = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_prezzo);
            holder.lblPrezzoScontato = (TextView)view_articolo.FindViewById(Resource.Id.lblPrezzoScontato);
            holder.prezzorichiesto = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_prezzo_richiesto);
            holder.lotto = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_lotto);
            holder.note = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_note);
            holder.ddlCausale = view_articolo.FindViewById<Spinner>(Resource.Id.inserimento_articolo_causale);
            holder.note_offerta = (TextView)view_articolo.FindViewById(Resource.Id.inserimento_articolo_note_offerta);
            holder.note_cliente_articolo = (TextView)view_articolo.FindViewById(Resource.Id.inserimento_articolo_note_cliente_articolo);
            holder.frequente_testata = (TextView)view_articolo.FindViewById(Resource.Id.inserimento_articolo_frequente_testata);
            holder.marginalita_riga = (TextView)view_articolo.FindViewById(Resource.Id.inserimento_articolo_marginalita_riga);
            holder.lblQta = (TextView)view_articolo.FindViewById(Resource.Id.lblQta);
            holder.qta = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_qta);
            holder.lblQtaU = (TextView)view_articolo.FindViewById(Resource.Id.lblQtaU);
            holder.lblQta2 = (TextView)view_articolo.FindViewById(Resource.Id.lblQta2);
            holder.lblQta3 = (TextView)view_articolo.FindViewById(Resource.Id.lblQta3);
            holder.qtaU = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_qta_u);
            holder.qta2 = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_qta_2);
            holder.qta3 = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_qta_3);
            holder.lblGiacenzaRiservata = (TextView)view_articolo.FindViewById(Resource.Id.inserimento_articolo_giacenza_riservata);
            holder.btn_apri_lista_listino = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_apri_lista_listino);
            holder.btn_apri_lista_sconti = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_apri_lista_sconti);
            holder.modificadescrizione = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_modifica_descrizione);
            holder.sconto = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_sconto);
            holder.sconto_importo = (EditText)view_articolo.FindViewById(Resource.Id.inserimento_articolo_sconto_importo);
            holder.modalita_sconto_importo = (CheckBox)view_articolo.FindViewById(Resource.Id.inserimento_articolo_modalita_sconto_importo);
            holder.btn_apri_notecon = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_apri_note_con);
            holder.lotto_non_vendibile = (CheckBox)view_articolo.FindViewById(Resource.Id.inserimento_articolo_lotto_non_vendibile);
            holder.btn_apri_lista_lotti = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_apri_lista_lotti);
            holder.ddlVariante1 = view_articolo.FindViewById<Spinner>(Resource.Id.inserimento_articolo_variante1);
            holder.ddlVariante2 = view_articolo.FindViewById<Spinner>(Resource.Id.inserimento_articolo_variante2);
            holder.btn_apri_griglia_1 = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_apri_lista_griglia1);
            holder.btn_apri_griglia_2 = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_apri_lista_griglia2);
            holder.informazioni = (TextView)view_articolo.FindViewById(Resource.Id.inserimento_articolo_informazioni);
            holder.btnImageArticolo = (ImageButton)view_articolo.FindViewById(Resource.Id.image_ArticoloItem_articolo);
            holder.btnInfoArticolo = (ImageButton)view_articolo.FindViewById(Resource.Id.info_ArticoliItem_Footer);
            holder.btnSchedaArticolo = (ImageButton)view_articolo.FindViewById(Resource.Id.btnSchedaArticolo);
            holder.btnImpostaVisualizzazioni = (ImageButton)view_articolo.FindViewById(Resource.Id.btnScegliVisualizzazioni);
            holder.btn_piu_qta = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_piu_qta);
            holder.btn_meno_qta = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_meno_qta);
            holder.btn_piu_qta_u = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_piu_qta_u);
            holder.btn_meno_qta_u = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_meno_qta_u);
            holder.btn_piu_qta_2 = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_piu_qta_2);
            holder.btn_meno_qta_2 = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_meno_qta_2);
            holder.btn_piu_qta_3 = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_piu_qta_3);
            holder.btn_meno_qta_3 = (ImageButton)view_articolo.FindViewById(Resource.Id.inserimento_articolo_btn_meno_qta_3);
            holder.btnaggiungiarticolo = (ImageButton)view_articolo.FindViewById(Resource.Id.victoriabutton_inserimento_articolo_aggiungi);
            holder.btnannullaarticolo = (ImageButton)view_articolo.FindViewById(Resource.Id.victoriabutton_inserimento_articolo_annulla);
            holder.btneliminarigadocumento = (ImageButton)view_articolo.FindViewById(Resource.Id.victoriabutton_inserimento_articolo_elimina);
            // The warning strip is kept as a plain View because only its background or visibility
            // is changed, not any text.
            holder.segnalazione = view_articolo.FindViewById(Resource.Id.segnalazione);
            holder.Rowqta2 = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowqta2);
            holder.Rowqta3 = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowqta3);
            holder.RowqtaU = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_RowqtaU);
            holder.Rowprezzo = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowprezzo);
            holder.Rowprezzorichiesto = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowprezzorichiesto);
            holder.Rowsconto = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowsconto);
            holder.Rowscontoimporto = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowscontoimporto);
            holder.Rowvariante1 = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowvariante1);
            holder.Rowvariante2 = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowvariante2);
            holder.Rownote = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rownote);
            holder.Rowlotto = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowlotto);
            holder.Rowmodificadescrizione = (LinearLayout)view_articolo.FindViewById(Resource.Id.inserimento_articolo_Rowmodificadescrizione);
            // The line* entries are separator views that go with each optional row, so a row and
            // its divider can be shown or hidden together.
            holder.lineQta2 = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineQta2);
            holder.lineQta3 = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineQta3);
            holder.lineQtaU = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineQtaU);
            holder.linePrezzo = view_articolo.FindViewById(Resource.Id.inserimento_articolo_linePrezzo);
            holder.linePrezzoRichiesto = view_articolo.FindViewById(Resource.Id.inserimento_articolo_linePrezzorichiesto);
            holder.lineSconto = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineSconto);
            holder.lineScontoImporto = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineScontoimporto);
            holder.lineVariante1 = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineVariante1);
            holder.lineVariante2 = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineVariante2);
            holder.linemodificadescrizione = view_articolo.FindViewById(Resource.Id.inserimento_articolo_linemodificadescrizione);
            holder.lineNote = view_articolo.FindViewById(Resource.Id.inserimento_articolo_lineNote);
            // These are color resource ids, not resolved color values. They must be resolved
            // against the context before they can be painted on segnalazione.
            holder.segnalazione_ok = Resource.Color.verdenetto_deem;
            holder.segnalazione_avviso = Resource.Color.giallonetto_25;
            holder.segnalazione_blocco = Resource.Color.rossonetto_75;
        }

        /// <summary>
        /// Opens the grid entry activity for the article. It then drops the current line and closes
        /// this dialog, so the grid takes over the input.
        /// </summary>
        void btn_apri_griglia_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(context, typeof(ac_ArticoliOrdineInputGriglia));
            intent.PutExtra("ARTICOLO", PublicData.RigaDocumento.CodiceArticolo);
            String Descrizione = PublicData.RigaDocumento.Descrizione;
            // Strips the variant suffix from the description. For example, Descrizione "SHIRT
            // (RED.XL)" with Variante1 "RED" and Variante2 "XL" builds the pattern "(RED.XL)" and
            // passes "SHIRT " on, keeping the trailing space.
            Descrizione = Descrizione.Replace("(" + (PublicData.RigaDocumento.Variante1 == null ? "" : PublicData.RigaDocumento.Variante1) +  "." + (PublicData.RigaDocumento.Variante2 == null ? "" : PublicData.RigaDocumento.Variante2 + ")"), "");
            intent.PutExtra("DESCRIZIONE_ARTICOLO", Descrizione);
            
            this.StartActivity(intent);
            // RigaDocumento is cleared only after the intent has been built from it. Spinner
            // events that arrive later then stop at their null checks.
            PublicData.RigaDocumento = null;
            this.closeDialog(null, null);
            this.Dismiss();
        }

        /// <summary>
        /// Runs on every selection of variant 1, including the first one fired while the spinner is
        /// being filled. It writes the chosen text into the line and recomputes prices, warnings,
        /// lots and details.
        /// </summary>
        void spVariante1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (PublicData.RigaDocumento == null)
            {
                return;
            }
            Spinner spinner = (Spinner)sender;
            Java.Lang.Object v1 = spinner.GetItemAtPosition(e.Position);

            decimal prezzoRigaOriginale = 0;
            string scontiRigaOriginale = "";
            // On the first, load-time event, the line's saved price and discounts are taken before
            // AggiornaRiga can change them, so that opening an existing line does not reprice it.
            if (onLoadvariante1)
            {
                prezzoRigaOriginale = PublicData.RigaDocumento.PrezzoUnitario;
                scontiRigaOriginale = PublicData.RigaDocumento.Sconti;
            }
            PublicData.RigaDocumento.Variante1 = v1.ToString();
            // Recomputes the line from the frequent, stock, reference, offer, list, configuration
            // and discount tables, using the new variant pair and the current lot, with the
            // decimal counts and discount options of this dialog.
            PublicData.RigaDocumento.AggiornaRiga(ref PublicData.Documento, ref PublicData.RigaDocumento, PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf, PublicData.List_ListEvol, PublicData.List_Sconti, NumeroDecimaliPrezzi, NumeroDecimaliSconti, PublicData.RigaDocumento.Variante1, PublicData.RigaDocumento.Variante2, PublicData.RigaDocumento.Lotto, SommaScontiCliente, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati);

            // The flag is cleared here, so only the first event restores values. The line is
            // looked up in Documento by NumeroRiga, so it must already be there: FindIndex returns
            // -1 otherwise, and the indexer throws.
            if (onLoadvariante1)
            {
                onLoadvariante1 = false;
                int indice = PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.NumeroRiga == PublicData.RigaDocumento.NumeroRiga);
                STDT_Docrig rigaOriginale = PublicData.Documento.STDT_Docrig[indice];
                rigaOriginale.PrezzoUnitario = prezzoRigaOriginale;
                rigaOriginale.Sconti = scontiRigaOriginale;
                // The row is read, changed and assigned back. This keeps the restored price and
                // discounts whether the list element is a class or a struct.
                PublicData.Documento.STDT_Docrig[indice] = rigaOriginale;
            }
            
            // Warnings are set before the warning view is refreshed. Lots are reloaded because the
            // lots available depend on the chosen variants.
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
            
            CaricaLottiArticolo();
            AggiornaInformazioniDettaglio();
        }
        /// <summary>
        /// Works like the variant 1 handler, restoring the saved price and discounts on the
        /// load-time event. It also refreshes the last-price header.
        /// </summary>
        void spVariante2_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (PublicData.RigaDocumento == null)
            {
                return;
            }
            Spinner spinner = (Spinner)sender;
            decimal prezzoRigaOriginale = 0;
            string scontiRigaOriginale = "";
            if (onLoadvariante2)
            {
                prezzoRigaOriginale = PublicData.RigaDocumento.PrezzoUnitario;
                scontiRigaOriginale = PublicData.RigaDocumento.Sconti;
            }
            Java.Lang.Object v2 = spinner.GetItemAtPosition(e.Position);

            PublicData.RigaDocumento.Variante2 = v2.ToString();
            // If the line has no first variant yet, it is taken from the first spinner, so
            // AggiornaRiga never runs with a blank variant 1. This uses SelectedItemId as the
            // index into variante1.
            if (PublicData.RigaDocumento.Variante1.Trim().Length == 0 && variante1.Count > 0)
            {
                PublicData.RigaDocumento.Variante1 = variante1[Convert.ToInt32(holder.ddlVariante1.SelectedItemId)];
            }
            PublicData.RigaDocumento.AggiornaRiga(ref PublicData.Documento, ref PublicData.RigaDocumento, PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf, PublicData.List_ListEvol, PublicData.List_Sconti, NumeroDecimaliPrezzi, NumeroDecimaliSconti, PublicData.RigaDocumento.Variante1, PublicData.RigaDocumento.Variante2, PublicData.RigaDocumento.Lotto, SommaScontiCliente, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati);




            // Restores the price and discounts read before AggiornaRiga, but only on the first
            // event after load. The same NumeroRiga lookup rule applies as for variant 1.
            if (onLoadvariante2)
            {
                onLoadvariante2 = false;
                int indice = PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.NumeroRiga == PublicData.RigaDocumento.NumeroRiga);
                STDT_Docrig rigaOriginale = PublicData.Documento.STDT_Docrig[indice];
                rigaOriginale.PrezzoUnitario = prezzoRigaOriginale;
                rigaOriginale.Sconti = scontiRigaOriginale;
                PublicData.Documento.STDT_Docrig[indice] = rigaOriginale;
            }
            
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
            CaricaLottiArticolo();
            AggiornaInformazioniDettaglio();
            // The header is rebuilt after each recalculation because the last price can change
            // with the variant.
            TextView view = holder.frequente_testata;
            view.Text = "";
            // When enabled, the header shows the last price, formatted with NumeroDecimali, and
            // adds " (DATA :dd/MM/yyyy)" only if DataUltima has a value. A zero or negative last
            // price is shown as a formatted 0 with no date.
            if (DisplayFrequenteTestataInserimentoRiga)
            {
                if (PublicData.RigaDocumento.PrezzoUltimo > 0)
                {
                    view.Text = "PREZZO ULTIMO: " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), PublicData.RigaDocumento.PrezzoUltimo) + (PublicData.RigaDocumento.DataUltima.HasValue ? " (DATA :" + Convert.ToDateTime(PublicData.RigaDocumento.DataUltima).ToString("dd/MM/yyyy") + ")" : "");
                }
                else
                {
                    view.Text = "PREZZO ULTIMO: " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), 0);
                }

                view.Visibility = ViewStates.Visible;
                // Returning here keeps the header visible and skips the hide below.
                return;
            }
            // Reached only when the option is off. The header is cleared and removed from the
            // layout.
            view.Text = "";
            view.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Rebuilds the detail panel text. FromStrutturaToList turns the line into entries chosen
        /// by the List_ListeDettaglio setup for STDT_Docrig, using the dialog's decimal counts.
        /// Each Valore is then joined with a CRLF after it, so two entries give "A\r\nB\r\n" and
        /// none give an empty panel.
        /// </summary>
        private void AggiornaInformazioniDettaglio()
        {
            ValoriInformazioni = "";
            List<STDO_Lista4Struttura> test = Func_Generiche.FromStrutturaToList<STDT_Docrig>(PublicData.RigaDocumento, PublicData.List_ListeDettaglio, "STDT_Docrig", NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti).ToList();
            foreach (STDO_Lista4Struttura item in test)
            {
                ValoriInformazioni = ValoriInformazioni + item.Valore + "\r\n";
            }
            holder.informazioni.Text = ValoriInformazioni;
        }
        /// <summary>
        /// Offers the article's lots by their valore text, and ConfermaSelezioneLotto receives the
        /// chosen index. With no lots, only a warning is shown, so the callback never runs on an
        /// empty list.
        /// </summary>
        void btn_apri_lista_lotti_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            if (lotti_articolo.Count > 0)
            {
                string[] nomi = lotti_articolo.Select(se => se.valore).ToArray();
                AlertMessage.ShowDialog("Seleziona il lotto", ft, AlertMessage.TipoAlert.Option, new EventHandler<DialogClickEventArgs>(ConfermaSelezioneLotto), null, nomi, "");
            }
            else
            {
                AlertMessage.ShowDialog("Non sono disponibili lotti in giacenza per questo articolo", ft, AlertMessage.TipoAlert.Avviso);
            }
        }
        /// <summary>
        /// When the price is locked, the last-price and offer entries are left out, so only list
        /// prices can be picked. A price tagged "PROMO" always gets the full list.
        /// </summary>
        void btn_apri_lista_listino_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            var array_prezzi = (holder.prezzo.Enabled) ? prezzi_listino.Select(se => se.valore).ToArray() : prezzi_listino.FindAll(se => se.campo != "PrezzoUltimo" && se.campo != "PrezzoOfferta").Select(se => se.valore).ToArray();
            if (holder.prezzo.Tag != null && holder.prezzo.Tag.ToString() == "PROMO")
            {
                array_prezzi = prezzi_listino.Select(se => se.valore).ToArray();
            }
            AlertMessage.ShowDialog("Seleziona il prezzo dal listino", ft, AlertMessage.TipoAlert.Option, new EventHandler<DialogClickEventArgs>(ConfermaSelezionePrezzoListino), null, array_prezzi, "");
        }
        /// <summary>
        /// Lista_Sconti is shown as it is, and ConfermaSelezioneScontoLista receives the index of
        /// the chosen entry.
        /// </summary>
        void btn_apri_lista_sconti_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog("Seleziona lo sconto da applicare", ft, AlertMessage.TipoAlert.Option, new EventHandler<DialogClickEventArgs>(ConfermaSelezioneScontoLista), null, Lista_Sconti.ToArray(), "");
        }

        /// <summary>
        /// Each note is shown as "CODICE - DESCIZIONE_MINI", and ConfermaSelezioneNoteCon receives
        /// the chosen index.
        /// </summary>
        void btn_apri_notecon_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            string[] note_con = lista_note_con.Select(se => se.CODICE + " - " + se.DESCIZIONE_MINI).ToArray();
            AlertMessage.ShowDialog("Seleziona la nota", ft, AlertMessage.TipoAlert.Option, new EventHandler<DialogClickEventArgs>(ConfermaSelezioneNoteCon), null, note_con, "");
        }
        /// <summary>
        /// Applies the chosen price-list entry to the price field. If the line has already been
        /// released, for example after the grid was opened, the user is told to leave the screen
        /// and come back, and nothing changes.
        /// </summary>
        void ConfermaSelezionePrezzoListino(object s, DialogClickEventArgs e)
        {
            if (PublicData.RigaDocumento == null)
            {
                string Messaggio = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(Messaggio, ft, AlertMessage.TipoAlert.Errore);
                return;
            }
            // A negative option means no choice, and the price is left as it was. Otherwise the
            // entry's campo names the line property whose value is formatted into the price field.
            if (AlertMessage.OptionSelect >= 0)
            {
                prezziArticolo listino_scelto = prezzi_listino[AlertMessage.OptionSelect];
                EditText prezzo = holder.prezzo;
                // A campo that matches none of the cases leaves the price field unchanged.
                switch (listino_scelto.campo)
                {
                    case "Listino1":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino1);
                        break;
                    case "Listino2":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino2);
                        break;
                    case "Listino3":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino3);
                        break;
                    case "Listino4":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino4);
                        break;
                    case "Listino5":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino5);
                        break;
                    case "Listino6":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino6);
                        break;
                    case "Listino7":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino7);
                        break;
                    case "Listino8":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino8);
                        break;
                    case "Listino9":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.Listino9);
                        break;
                    case "PrezzoUltimo":
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUltimo);
                        break;
                    // With promotions treated as offers and a custom list already generated, the
                    // offer shown is PrezzoListino, not PrezzoOfferta.
                    case "PrezzoOfferta":
                        decimal Offerta = PublicData.RigaDocumento.PrezzoOfferta;
                        if (PromozioniListinoComeOfferte && PublicData.RigaDocumento.ListinoPersonalizzatoGenerato)
                        {
                            Offerta = PublicData.RigaDocumento.PrezzoListino;
                        }
                        prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), Offerta);
                        break;
                }
                // A disabled discount field is cleared, so a discount that can no longer be edited
                // is not left applied to the newly chosen price.
                EditText sconto = holder.sconto;
                if (!sconto.Enabled)
                {
                    sconto.Text = "";
                }
            }
        }
    }
}
