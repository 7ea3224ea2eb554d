/*
 * Builds the complete article-line input view for the dialog from the current document line held
 * in PublicData.RigaDocumento, using the controls kept in the shared holder. In order, it checks
 * that a line exists, inflates the layout, makes sure the holder is ready, and fills causal,
 * notes, prices, quantities, discounts, lot and variants. It then decides which price and discount
 * fields may be edited, wires the event handlers and sets the initial focus. Most values are
 * written before their TextChanged or CheckedChange handler is attached, so filling the form does
 * not run those handlers. The editability results are kept in class fields for use after the view
 * is shown.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using belvobex.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;
using MeldaVia;

namespace belvobex
{
    public partial class InputArticolo : DialogFragment
    {
        /// <summary>
        /// Reads its data from PublicData (Documento, RigaDocumento, offers, notes, unlocked
        /// articles, config) and from fields of this partial class (List_Causali, Lista_Sconti,
        /// variante1, variante2 and the configuration flags). It writes the result into
        /// view_articolo and the controls of holder.
        /// </summary>
        private void DesignInputCompleto(LayoutInflater factory)
        {
            // Without a current line there is nothing to show, so an error alert is raised and the
            // method returns before inflating anything or touching the holder.
            if (PublicData.RigaDocumento == null)
            {
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!", ft, AlertMessage.TipoAlert.Errore);
                return;
            }

            // The layout is inflated with no parent view, so it is not attached to any container
            // here.
            view_articolo = factory.Inflate(Resource.Layout.input_articolo, null);
            //Verifica presenza holder (ViewHolderInputArticoli)
            if (holder == null)
            {
                // Every later step reads its controls from holder, so SetHolder(true) must run
                // before them whenever there is no holder or the existing one is not marked
                // completo.
                SetHolder(true);
            }
            else if (!holder.completo)
            {
                SetHolder(true);
            }

            // When true, and the line's unit differs from the additional unit, the main quantity
            // is locked and input moves to the additional quantity. See the qta handler, the block
            // after the plus/minus buttons and the focus switch.
            bool QtaUlteNonFraz = Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

            Spinner ddlCausale = holder.ddlCausale;
            // The spinner shows descriptions in the same order as List_Causali, so a position in
            // the list is also a spinner position; the selection below relies on this.
            List<string> list_causali = List_Causali.Select(se => se.Descrizione).ToList();
            ArrayAdapter<string> dataAdapterCausali = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleDropDownItem1Line, list_causali);
            dataAdapterCausali.SetDropDownViewResource(Resource.Layout.ListCell_spinner_single_choice);
            ddlCausale.Adapter = dataAdapterCausali;
            // When inserting a return, the causal spinner is locked as long as a causal with code
            // "R" exists. The selection itself still comes from the line's Causale.
            if (modalitaRiga == Modalita.INSERT && InserisciReso)
            {
                if (List_Causali.Exists(e => e.Codice == "R"))
                {
                    ddlCausale.Enabled = false;
                }
            }
            // FindIndex returns -1 when no causal has the line's code.
            int index = List_Causali.FindIndex(fi => fi.Codice == PublicData.RigaDocumento.Causale);
            // Set just before the programmatic selection. An Android Spinner can raise
            // ItemSelected for its initial selection after a handler has been attached, and this
            // flag marks that the next change comes from initialisation.
            on_init_causale_index_change = true;
            ddlCausale.SetSelection(index);
            ddlCausale.ItemSelected += spCausali_ItemSelected;


            TextView note_offerta = holder.note_offerta;
            string OffertaNote = "";
            // The offer date defaults to today and switches to the document's delivery date only
            // when the personalised-price-validity setting says DATA_CONSEGNA.
            DateTime DataComparazioneOfferta = DateTime.Now;
            //Verifico se la configurazione di verifica prezzo offerte e customizzati deve comparare con la data consegna
            if (VerificaValiditaListiniPersonalizzati == Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CONSEGNA)
            {
                DataComparazioneOfferta = PublicData.Documento.DataConsegna;
            }
            // Takes the first offer for this article whose range includes the comparison day,
            // bounds included, comparing dates only. For example, an offer running 1–10 March
            // matches a comparison time of 10 March 18:00.
            int id_offerta = PublicData.List_Offerte.FindIndex(exi => exi.CodiceArticolo == PublicData.RigaDocumento.CodiceArticolo && (exi.DataInizio.Date <= DataComparazioneOfferta.Date) && (exi.DataFine.Date >= DataComparazioneOfferta.Date));
            if (id_offerta >= 0)
            {
                OffertaNote = PublicData.List_Offerte[id_offerta].Note;
            }
            // Notes made only of spaces count as empty. The label is then cleared and hidden with
            // Gone, so it takes no space.
            if (OffertaNote.Trim().Length > 0)
            {
                note_offerta.SetText(OffertaNote.Trim(), TextView.BufferType.Normal);
                note_offerta.Visibility = ViewStates.Visible;
            }
            else
            {
                note_offerta.SetText("", TextView.BufferType.Normal);
                note_offerta.Visibility = ViewStates.Gone;
            }


            TextView note_notecliarticolo = holder.note_cliente_articolo;
            string NoteClienteArticolo = "";
            // Customer-specific notes take priority. Notes with an empty customer code, which
            // apply to every customer, are used only when none exist for this customer; the two
            // sets are never merged.
            List<MeldaVia.STDT_NotecliArt> nca = PublicData.List_NotecliArt.FindAll(fa => fa.CodiceCliente == PublicData.Documento.CodiceCliente && fa.CodiceArticolo == PublicData.RigaDocumento.CodiceArticolo);
            //Se non ho note specifiche per il cliente, verifico se ho delle note specifiche per tutti i clienti
            if (nca.Count == 0)
            {
                nca = PublicData.List_NotecliArt.FindAll(fa => fa.CodiceCliente == "" && fa.CodiceArticolo == PublicData.RigaDocumento.CodiceArticolo);
            }
            if (nca.Count > 0)
            {
                // Rows are joined in Riga order with a newline between them. The separator is
                // added only once the text so far is non-blank, so rows "A","B" give "A⏎B", while
                // rows "","B" give just "B".
                foreach (MeldaVia.STDT_NotecliArt r in nca.OrderBy(ob => ob.Riga))
                {
                    if (NoteClienteArticolo.Trim().Length > 0)
                    {
                        NoteClienteArticolo += System.Environment.NewLine;
                    }
                    NoteClienteArticolo += r.Descrizione;
                }
                note_notecliarticolo.Text = NoteClienteArticolo;
                note_notecliarticolo.Visibility = ViewStates.Visible;
            }
            else
            {
                note_notecliarticolo.Text = "";
                note_notecliarticolo.Visibility = ViewStates.Gone;
            }

            #region Input Prezzi/Sconti
            TextView frequente_testata = holder.frequente_testata;
            frequente_testata.Text = "";
            // With the setting on, the label always appears. A last price not above zero is shown
            // as 0 and without a date; otherwise the date is added only when DataUltima is not
            // null.
            if (DisplayFrequenteTestataInserimentoRiga)
            {
                if (PublicData.RigaDocumento.PrezzoUltimo > 0)
                {
                    frequente_testata.Text = "PREZZO ULTIMO: " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), PublicData.RigaDocumento.PrezzoUltimo) + (PublicData.RigaDocumento.DataUltima != null ? (" (DATA :" + Convert.ToDateTime(PublicData.RigaDocumento.DataUltima).ToString("dd/MM/yyyy") + ")") : "");
                }
                else
                {
                    frequente_testata.Text = "PREZZO ULTIMO: " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), 0);
                }
                frequente_testata.Visibility = ViewStates.Visible;
            }
            else
            {
                frequente_testata.Text = "";
                frequente_testata.Visibility = ViewStates.Gone;
            }

            TextView marginalita_riga = holder.marginalita_riga;
            // The margin is shown only when both the display setting and CalcMarginalitaRigaEnable
            // are true. When only the calculation flag is off, the label is hidden but its text is
            // not cleared.
            if (DisplayMarginalitàInserimentoRiga)
            {
                if (CalcMarginalitaRigaEnable == true)
                {
                    marginalita_riga.Visibility = ViewStates.Visible;
                    marginalita_riga.Text =
                        EtichettaMarginalita +
                        " riga " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), PublicData.RigaDocumento.Marginalita) +
                        "(" + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), PublicData.RigaDocumento.PercentualeMarginalita) + "%)";
                }
                else
                {
                    marginalita_riga.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                marginalita_riga.Text = "";
                marginalita_riga.Visibility = ViewStates.Gone;
            }

            TextView lblQta = holder.lblQta;
            lblQta.Text = PublicData.RigaDocumento.UnitaMisura;
            EditText qta = holder.qta;
            // The main quantity is formatted with the quantity decimals, not the price decimals.
            qta.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita);
            // qta changes are tracked unless the line's unit differs from the additional unit and
            // the additional quantity must be non-fractional. In that case qta is disabled further
            // down and only qtaU is edited.
            if (Core.PublicData.RigaDocumento.UnitaMisura == Core.PublicData.RigaDocumento.UnitaMisura_1 || !QtaUlteNonFraz)
            {
                qta.TextChanged += InputTextCambiato;
            }

            TextView lblQtaU = holder.lblQtaU;
            lblQtaU.Text = PublicData.RigaDocumento.UnitaMisura_1;
            EditText qtaU = holder.qtaU;
            qtaU.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.QuantitaUlteriore);
            qtaU.TextChanged += InputTextCambiato;

            LinearLayout RowqtaU = holder.RowqtaU;
            // The decision compares the label texts just set, which are the two units. An
            // additional-quantity row with the same unit as the main one would only repeat it, so
            // it is hidden.
            if (lblQta.Text == lblQtaU.Text)
            {
                RowqtaU.Visibility = ViewStates.Gone;
            }
            else
            {
                RowqtaU.Visibility = ViewStates.Visible;
            }

            TextView lblQta2 = holder.lblQta2;
            lblQta2.Text = PublicData.RigaDocumento.UnitaMisura_2;
            EditText qta2 = holder.qta2;
            qta2.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita2);
            qta2.TextChanged += InputTextCambiato;

            TextView lblQta3 = holder.lblQta3;
            lblQta3.Text = PublicData.RigaDocumento.UnitaMisura_3;
            EditText qta3 = holder.qta3;
            qta3.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.Quantita3);
            qta3.TextChanged += InputTextCambiato;

            EditText prezzo = holder.prezzo;
            prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario);
            prezzo.TextChanged += InputTextCambiato;
            ImageButton btn_apri_lista_listino = holder.btn_apri_lista_listino;
            btn_apri_lista_listino.Click += btn_apri_lista_listino_Click;


            //Verifico se è abilitata ai prezzi manuali
            bool ModificaPrezzoAbilitata = PublicData.Documento.STDT_Intestazione.ModificaPrezziAbilitata.Trim().ToUpper() == "S" ? true : false;
            bool ConfigBloccoCambioPrezzo = Configurazioni.getBloccoCambioPrezzo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool ConfigBloccoCambioPrezzoManuale = Configurazioni.getBloccoCambioPrezzoManuale(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool ConfigBloccoCambioPrezzoScontoPrezzo0 = Configurazioni.getBloccoCambioPrezzoScontoPrezzo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool ConfigBloccoCambioPrezzoScontoListinoMinimo0 = Configurazioni.getBloccoCambioPrezzoScontoListinoMinimo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool AbilitaModificaPrezzo = false;
            if (ModificaPrezzoAbilitata == true && ConfigBloccoCambioPrezzo == false)
            {
                AbilitaModificaPrezzo = true;
            }

            //Se il prezzo deriva da un listino personalizzato non generato e la configurazione lo prevede, disabilito la modifica del prezzo
            if (AbilitaModificaPrezzo && DisablePrezzoFromListinoCustom && PublicData.RigaDocumento.ListinoPersonalizzato && PublicData.RigaDocumento.ListinoPersonalizzatoGenerato == false)
            {
                AbilitaModificaPrezzo = false;
            }

            //Se non abilitato, verifico se il documento è escluso dal blocco
            if (!AbilitaModificaPrezzo)
            {
                // Document codes are compared without case. Listed documents get price editing
                // even if the header flag or the config blocked it.
                if (DocumentiDaEscludereDocDaContrFidoGiacMarg.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()))
                {
                    AbilitaModificaPrezzo = true;
                }
            }

            //Verifico se l'articolo è stato sbloccato dal blocco prezzi
            STDT_ArticoliSbloccati Articolo_sbloccato = PublicData.List_ArticoliSbloccati.Where(fi => fi.CODICE_CLIENTE == PublicData.Documento.STDT_Destinazione.CODICE && fi.CODICE_ARTICOLO == PublicData.RigaDocumento.CodiceArticolo).FirstOrDefault();
            //Se l'articolo non è sbloccato per quel cliente, ricerco se è sbloccato per tutti i clienti
            if (Articolo_sbloccato == null)
            {
                Articolo_sbloccato = PublicData.List_ArticoliSbloccati.Where(fi => fi.CODICE_CLIENTE.Trim().Length == 0 && fi.CODICE_ARTICOLO == PublicData.RigaDocumento.CodiceArticolo).FirstOrDefault();
            }
            if (!AbilitaModificaPrezzo && PublicData.List_ArticoliSbloccati.Count > 0 && Articolo_sbloccato != null)
            {
                AbilitaModificaPrezzo = true;
            }

            //Verifico se sono nei documenti che bloccano prezzo e sconto
            if (AbilitaModificaPrezzo)
            {
                // This check runs after the exclusion and unlock rules, so a document in
                // DocumentiBloccoPrezzoSconto blocks the price even for excluded documents or
                // unlocked articles.
                if (DocumentiBloccoPrezzoSconto.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()))
                {
                    AbilitaModificaPrezzo = false;
                }
            }

            //Se il documento non è escluso e il prezzo è a 0, verifico se sono abilitato alla modifica
            if (AbilitaModificaPrezzo)
            {
                if (ConfigBloccoCambioPrezzoScontoPrezzo0 && PublicData.RigaDocumento.PrezzoUnitario == 0)
                {
                    AbilitaModificaPrezzo = false;
                }
            }

            //Se il documento non è escluso e il listino minimo è a 0, verifico se sono abilitato alla modifica
            if (AbilitaModificaPrezzo)
            {
                // The zero-minimum-list rule is skipped only when the document is in the exclusion
                // list and its type is "P"; either condition alone does not skip it. For example,
                // an excluded document of type "O" with ListinoMinimo 0 and the setting on still
                // loses price editing.
                if (!DocumentiDaEscludereDocDaContrFidoGiacMarg.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()) || PublicData.Documento.TipoDocumento != "P")
                {
                    if (ConfigBloccoCambioPrezzoScontoListinoMinimo0 && PublicData.RigaDocumento.ListinoMinimo == 0)
                    {
                        AbilitaModificaPrezzo = false;
                    }
                }
            }

            //Blocco/sblocco del cambio del prezzo manuale
            prezzo.Tag = null;
            if (!AbilitaModificaPrezzo)
            {
                prezzo.Enabled = false;
                // When price editing is denied, the price-list picker is hidden too, so no other
                // route can change the price.
                btn_apri_lista_listino.Visibility = ViewStates.Gone;
            }
            else
            {
                //Verifico se il prezzo del listino personalizzato è stato da promo generata, e se il gruppo presente nell'articolo è presente in quelli che devono bloccare la modifica del prezzo
                if (PublicData.RigaDocumento.ListinoPersonalizzato && PublicData.RigaDocumento.ListinoPersonalizzatoGenerato && GruppiBloccaSceltaPrezzoSuPromozioniGenerate.Exists(e => e == PublicData.RigaDocumento.GruppoMagazzino))
                {
                    prezzo.Tag = "PROMO";
                    prezzo.Enabled = false;
                }
                
                // The manual-change block disables typing only; the price-list button below still
                // becomes visible.
                if (ConfigBloccoCambioPrezzoManuale == true)
                {
                    prezzo.Enabled = false;
                }
                btn_apri_lista_listino.Visibility = ViewStates.Visible;
            }

            // The price decision is saved here for the PREZZO focus case, because the same
            // variable is reset and reused for the discount and discount-amount decisions.
            bool AbilitaModificaPrezzoOriginale = AbilitaModificaPrezzo;
            AbilitaModificaPrezzo = false;

            EditText prezzorichiesto = holder.prezzorichiesto;
            prezzorichiesto.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoRichiesto);
            prezzorichiesto.TextChanged += InputTextCambiato;

            EditText sconto = holder.sconto;
            sconto.Text = PublicData.RigaDocumento.Sconti;
            sconto.TextChanged += InputTextCambiato;
            ImageButton btn_apri_lista_sconti = holder.btn_apri_lista_sconti;
            btn_apri_lista_sconti.Click += btn_apri_lista_sconti_Click;

            //Verifico se è abilitata alla modifica degli sconti
            bool ModificaScontoAbilitata = PublicData.Documento.STDT_Intestazione.ModificaScontiAbilitata.Trim().ToUpper() == "S" ? true : false;
            bool ConfigBloccoCambioSconto = Configurazioni.getBloccoCambioSconto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool ConfigBloccoCambioScontoManuale = Configurazioni.getBloccoCambioScontoManuale(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            if (ModificaScontoAbilitata == true && ConfigBloccoCambioSconto == false)
            {
                AbilitaModificaPrezzo = true;
            }

            //Se non abilitato, verifico se il documento è escluso dal blocco
            if (!AbilitaModificaPrezzo)
            {
                if (DocumentiDaEscludereDocDaContrFidoGiacMarg.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()))
                {
                    AbilitaModificaPrezzo = true;
                }
            }

            //Se lo sconto deriva da un listino personalizzato non generato e la configurazione lo prevede, disabilito la modifica dello sconto
            if (DisablePrezzoFromListinoCustomSconto && PublicData.RigaDocumento.ListinoPersonalizzatoSconto && PublicData.RigaDocumento.ListinoPersonalizzatoGenerato == false)
            {
                AbilitaModificaPrezzo = false;
            }

            // Uses the same unlocked-article match found for the price.
            if (!AbilitaModificaPrezzo && PublicData.List_ArticoliSbloccati.Count > 0 && Articolo_sbloccato != null)
            {
                AbilitaModificaPrezzo = true;
            }


            //Verifico se sono nei documenti che bloccano prezzo e sconto
            if (AbilitaModificaPrezzo)
            {
                // As for the price, block-list documents override exclusions and unlocks.
                if (DocumentiBloccoPrezzoSconto.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()))
                {
                    AbilitaModificaPrezzo = false;
                }
            }

            //Se il documento non è escluso e il prezzo è a 0, verifico se sono abilitato alla modifica
            if (AbilitaModificaPrezzo)
            {
                // The zero-price and zero-minimum-list rules read the same price settings and line
                // values used for the price field.
                if (ConfigBloccoCambioPrezzoScontoPrezzo0 && PublicData.RigaDocumento.PrezzoUnitario == 0)
                {
                    AbilitaModificaPrezzo = false;
                }
            }

            //Se il documento non è escluso e il listino minimo è a 0, verifico se sono abilitato alla modifica
            if (AbilitaModificaPrezzo)
            {
                if (!DocumentiDaEscludereDocDaContrFidoGiacMarg.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()) || PublicData.Documento.TipoDocumento != "P")
                {
                    if (ConfigBloccoCambioPrezzoScontoListinoMinimo0 && PublicData.RigaDocumento.ListinoMinimo == 0)
                    {
                        AbilitaModificaPrezzo = false;
                    }
                }
            }

            //Blocco/sblocco del cambio dello sconto manuale
            if (!AbilitaModificaPrezzo)
            {
                sconto.Enabled = false;
            }
            if (AbilitaModificaPrezzo)
            {
                if (ConfigBloccoCambioScontoManuale == true)
                {
                    sconto.Enabled = false;
                }
            }
            // Documents in DocumentiSbloccoSconto get the discount field enabled again, whatever
            // rule disabled it above.
            if (!sconto.Enabled)
            {
                if (DocumentiSbloccoSconto.Exists(exi => exi.ToUpper() == PublicData.Documento.CodiceDocumento.ToUpper()))
                {
                    sconto.Enabled = true;
                }
            }

            //Verifica se ci sono sconti diversi da quello che si ha già
            if (Lista_Sconti.Count > 1)
            {
                btn_apri_lista_sconti.Visibility = ViewStates.Visible;
            }
            else
            {
                btn_apri_lista_sconti.Visibility = ViewStates.Gone;
            }

            // The final states are stored only after every rule has run, so these fields hold what
            // the user actually sees.
            EditScontoIsEnabled = sconto.Enabled;
            EditPrezzoIsEnabled = prezzo.Enabled;
            BtnListiniIsVisible = btn_apri_lista_listino.Visibility == ViewStates.Visible;
            BtnScontiIsVisible = btn_apri_lista_sconti.Visibility == ViewStates.Visible;


            TextView lblPrezzoScontato = holder.lblPrezzoScontato;
            // The discounted price label is formatted with the price decimals; the discount amount
            // below uses the discount decimals.
            lblPrezzoScontato.Text = "Prezzo Scontato " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitarioNettoSconti);

            EditText sconto_importo = holder.sconto_importo;
            sconto_importo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliSconti), PublicData.RigaDocumento.ScontoImporto);
            sconto_importo.TextChanged += InputTextCambiato;

            //Verifico se è abilitata alla modifica dello sconto in modalità importo
            bool ModificaScontoImportoAbilitata = PublicData.Documento.STDT_Intestazione.ModificaScontoImportoAbilitata.Trim().ToUpper() == "S" ? true : false;
            bool ConfigBloccoCambioScontoImporto = Configurazioni.getBloccoCambioScontoImporto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            AbilitaModificaPrezzo = false;
            if (ModificaScontoImportoAbilitata == true && ConfigBloccoCambioScontoImporto == false)
            {
                AbilitaModificaPrezzo = true;
            }
            //Blocco del cambio dello sconto in importo
            if (!AbilitaModificaPrezzo)
            {
                sconto_importo.Enabled = false;
            }


            CheckBox modalita_sconto_importo = holder.modalita_sconto_importo;
            // Checked is set before the CheckedChange handler is attached, so the initial value
            // does not raise the handler.
            modalita_sconto_importo.Checked = PublicData.RigaDocumento.ScontoImportoModalita;
            modalita_sconto_importo.CheckedChange += modalita_sconto_importo_CheckedChange;
            #endregion

            TextView note = holder.note;
            note.Text = PublicData.RigaDocumento.NoteRiga;
            note.TextChanged += InputTextCambiato;

            ImageButton btn_apri_notecon = holder.btn_apri_notecon;
            // The contract-notes button and its handler exist only when PublicData.List_Notecon
            // has entries.
            if (PublicData.List_Notecon.Count == 0)
            {
                btn_apri_notecon.Visibility = ViewStates.Gone;
            }
            else
            {
                btn_apri_notecon.Visibility = ViewStates.Visible;
                btn_apri_notecon.Click += btn_apri_notecon_Click;
            }

            EditText lotto = holder.lotto;
            lotto.Text = PublicData.RigaDocumento.Lotto;
            // The Tag stores LottoRiservato as an integer string next to the lot code.
            lotto.Tag = Convert.ToInt32(PublicData.RigaDocumento.LottoRiservato).ToString();
            lotto.TextChanged += InputTextCambiato;

            CheckBox lotto_non_vendibile = holder.lotto_non_vendibile;
            lotto_non_vendibile.Checked = Convert.ToBoolean(PublicData.RigaDocumento.Lotto_non_vendibile);

            EditText modificadescrizione = holder.modificadescrizione;
            modificadescrizione.Text = PublicData.RigaDocumento.Descrizione;
            // The description is always filled in, but its changes are tracked only when the
            // configuration allows editing the article description.
            if (Configurazioni.getPermettiModificaDescrizioneArticolo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context)))
            {
                modificadescrizione.TextChanged += InputTextCambiato;

            }

            TextView lblGiacenzaRiservata = holder.lblGiacenzaRiservata;
            lblGiacenzaRiservata.Text = "";
            // Sums QtaUlteDisponibile over all reserved entries. For example, entries of 3 and 4.5
            // show 7.5, formatted with the quantity decimals.
            if (PublicData.RigaDocumento.ListRiservati.Count>0)
            {
                lblGiacenzaRiservata.Text = "Disponibile qta riservata " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), PublicData.RigaDocumento.ListRiservati.Sum(s=>s.QtaUlteDisponibile));
                lblGiacenzaRiservata.Text += ". Seleziona un lotto per prelevare dalla riservata.";
                lblGiacenzaRiservata.Visibility = ViewStates.Visible;
            }
            else
            {
                lblGiacenzaRiservata.Visibility = ViewStates.Gone;
            }
            ImageButton btn_apri_lista_lotti = holder.btn_apri_lista_lotti;
            btn_apri_lista_lotti.Click += btn_apri_lista_lotti_Click;

            Spinner ddlVariante1 = holder.ddlVariante1;
            ArrayAdapter<string> dataAdapterVariante1 = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleDropDownItem1Line, variante1);
            dataAdapterVariante1.SetDropDownViewResource(Resource.Layout.ListCell_spinner_single_choice);
            ddlVariante1.Adapter = dataAdapterVariante1;
            // A blank variant selects the first entry when there is one. A non-blank variant that
            // is not in the list gives FindIndex -1.
            if (PublicData.RigaDocumento.Variante1.Trim().Length > 0)
            {
                int index_v1 = variante1.FindIndex(fi => fi == PublicData.RigaDocumento.Variante1);
                ddlVariante1.SetSelection(index_v1);
            }
            else if (variante1.Count > 0)
            {
                ddlVariante1.SetSelection(0);
            }
            ddlVariante1.ItemSelected += spVariante1_ItemSelected;
            ImageButton btn_apri_griglia_1 = holder.btn_apri_griglia_1;
            btn_apri_griglia_1.Click += btn_apri_griglia_Click;
            // Both variant grid buttons share btn_apri_griglia_Click, and each is hidden when its
            // variant list is empty.
            if (variante1.Count == 0)
            {
                btn_apri_griglia_1.Visibility = ViewStates.Gone;
            }
            else
            {
                btn_apri_griglia_1.Visibility = ViewStates.Visible;
            }

            Spinner ddlVariante2 = holder.ddlVariante2;
            ArrayAdapter<string> dataAdapterVariante2 = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleDropDownItem1Line, variante2);
            dataAdapterVariante2.SetDropDownViewResource(Resource.Layout.ListCell_spinner_single_choice);
            ddlVariante2.Adapter = dataAdapterVariante2;
            // Unlike variant 1, variant 2 has no fallback to the first entry when the line's value
            // is blank.
            if (PublicData.RigaDocumento.Variante2.Trim().Length > 0)
            {
                int index_v2 = variante2.FindIndex(fi => fi == PublicData.RigaDocumento.Variante2);
                ddlVariante2.SetSelection(index_v2);
            }
            ddlVariante2.ItemSelected += spVariante2_ItemSelected;
            ImageButton btn_apri_griglia_2 = holder.btn_apri_griglia_2;
            btn_apri_griglia_2.Click += btn_apri_griglia_Click;
            if (variante2.Count == 0)
            {
                btn_apri_griglia_2.Visibility = ViewStates.Gone;
            }
            else
            {
                btn_apri_griglia_2.Visibility = ViewStates.Visible;
            }

            // Runs after every field has its value and enabled state, just before the information
            // text and the article buttons are wired.
            SetVisualizzazioneCampi();
            holder.informazioni.Text = ValoriInformazioni;
            holder.btnImageArticolo.Click += btnImageArticolo_Click;
            holder.btnInfoArticolo.Click += btnInfoArticolo_Click;
            holder.btnSchedaArticolo.Click += btnSchedaArticolo_Click;
            holder.btnImpostaVisualizzazioni.Click += btnImposta_Click;

            ImageButton btn_piu_qta = holder.btn_piu_qta;
            btn_piu_qta.Click += btnAggiungiQta_Click;
            ImageButton btn_meno_qta = holder.btn_meno_qta;
            btn_meno_qta.Click += btnTogliQta_Click;
            // Units differ and the additional quantity must be non-fractional, so the main
            // quantity is locked. qtaU takes integer digits only and gets focus. The main +/-
            // buttons are made Invisible, keeping their space, although their click handlers were
            // attached just above.
            if (lblQta.Text != lblQtaU.Text)
            {
                if (QtaUlteNonFraz)
                {
                    qta.Enabled = false;
                    qtaU.InputType = InputTypes.ClassNumber;
                    qtaU.RequestFocus();
                    btn_piu_qta.Visibility = ViewStates.Invisible;
                    btn_meno_qta.Visibility = ViewStates.Invisible;
                }
            }
            ImageButton btn_piu_qta_u = holder.btn_piu_qta_u;
            btn_piu_qta_u.Click += btnAggiungiQtaU_Click;
            ImageButton btn_meno_qta_u = holder.btn_meno_qta_u;
            btn_meno_qta_u.Click += btnTogliQtaU_Click;
            ImageButton btn_piu_qta_2 = holder.btn_piu_qta_2;
            btn_piu_qta_2.Click += btnAggiungiQta2_Click;
            ImageButton btn_meno_qta_2 = holder.btn_meno_qta_2;
            btn_meno_qta_2.Click += btnTogliQta2_Click;
            ImageButton btn_piu_qta_3 = holder.btn_piu_qta_3;
            btn_piu_qta_3.Click += btnAggiungiQta3_Click;
            ImageButton btn_meno_qta_3 = holder.btn_meno_qta_3;
            btn_meno_qta_3.Click += btnTogliQta3_Click;

            ImageButton btnaggiungiarticolo = holder.btnaggiungiarticolo;
            // In consultation mode the add button is hidden with Invisible, so it keeps its place
            // in the layout, and no handler is attached.
            if (modalitaRiga == Modalita.CONSULTA)
            {
                btnaggiungiarticolo.Visibility = ViewStates.Invisible;
            }
            else
            {
                btnaggiungiarticolo.Click += AggiungiArticolo;
            }

            ImageButton btnannullaarticolo = holder.btnannullaarticolo;
            btnannullaarticolo.Click += AnnullaAggiungi;

            // ImpostaSegnalazioni runs before AggiornaViewSegnalazione, and the click handler is
            // attached only after both.
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
            holder.segnalazione.Click += VisualizzaSegnalazioni;

            ImageButton btneliminarigadocumento = holder.btneliminarigadocumento;
            // Deleting a line is offered only when an existing line is being updated; in other
            // modes the button is removed with Gone.
            if (modalitaRiga == Modalita.UPDATE)
            {
                btneliminarigadocumento.Click += EliminaRigaDocumento;
            }
            else
            {
                btneliminarigadocumento.Visibility = ViewStates.Gone;
            }

            switch (ItemFocusPopupArticoloInput)
            {
                case Configurazioni.ItemFocusPopupArticoloInput.QUANTITA:
                    // Focus goes to the main quantity unless it is locked by the non-fractional
                    // additional-quantity rule, in which case it goes to qtaU.
                    if ((lblQta.Text == lblQtaU.Text) || !QtaUlteNonFraz)
                    {
                        qta.RequestFocus();
                    }
                    else
                    {
                        qtaU.RequestFocus();
                    }
                    break;
                case Configurazioni.ItemFocusPopupArticoloInput.QUANTITA_ULTERIORE:
                    // Here the additional quantity gets focus whenever its unit differs from the
                    // main one, whatever the fraction setting.
                    if (lblQta.Text == lblQtaU.Text)
                    {
                        qta.RequestFocus();
                    }
                    else
                    {
                        qtaU.RequestFocus();
                    }
                    break;
                case Configurazioni.ItemFocusPopupArticoloInput.PREZZO:
                    // Uses the saved price decision, taken before the PROMO lock and the
                    // manual-change block turned off prezzo.Enabled, since the working variable
                    // now holds the discount-amount result.
                    if (AbilitaModificaPrezzoOriginale)
                        prezzo.RequestFocus();
                    else
                        qta.RequestFocus();
                    break;
                default:
                    break;
            }
        }
    }
}
