/*
 * Handles edits to one document row in the article input dialog: changes of the sale causale, the
 * gift and in-kind-discount prompts they trigger, the article image, info and sheet buttons,
 * config-driven field visibility and the quantity step buttons. Most methods write to
 * PublicData.RigaDocumento and the holder views. After any change they run AggiornaRigaDocumento,
 * ImpostaSegnalazioni and AggiornaViewSegnalazione in that order, so the row and its warnings stay
 * in step. The disable_causale_index_change flag links each prompt to the next causale change. The
 * inTextChange flag is raised only around the code's own writes to the price and discount fields.
 */
using System;
using Environment = System.Environment;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using MeldaVia;
using PELLEDEX.Models;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using belvobex.Core;

namespace belvobex
{
    public partial class InputArticolo : DialogFragment
    {
        /// <summary>
        /// Runs after the causale changes. It refreshes the row, recomputes the margin text when
        /// enabled and redraws the warnings. It then may ask one of two questions, or apply or undo
        /// the blocked in-kind settings, depending on the new causale and the current unit price.
        /// </summary>
        void CausaleVenditaChange()
        {
            AggiornaRigaDocumento();
            if (CalcMarginalitaRigaEnable)
            {
                this.SetTextMarginalitaRiga();
            }
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
            // One-shot guard. A prompt sets the flag before it shows, so the next causale change
            // only refreshes the row and returns without asking again; the flag is cleared here so
            // the change after that behaves normally.
            if (disable_causale_index_change)
            {
                disable_causale_index_change = false;
                return;
            }

            #region OMAGGI SCONTO NATURA BLOCCATI
            // All the gift handling below, including both prompts, runs only when the document has
            // at least one gift description; with an empty list a causale change does nothing
            // beyond the refresh above.
            if (PublicData.Documento.List_DescOmaggi.Count > 0)
            {
                // The blocked-article list is loaded on every causale change that reaches this
                // point.
                List<ARTICOLI_SCONTONATURA_BLOCCATI> List_ArticoliScontoNaturaBloccati = manager_magart.GetArticoliScontoNaturaBloccati();

                if (PublicData.RigaDocumento.Causale == "Oo")
                {
                    if (List_ArticoliScontoNaturaBloccati.Count() > 0)
                    {//Transazione OMAGGIO merce PROMO-PUBBLICITARIO
                        // Returning here skips both prompts below. For a blocked article the price
                        // and VAT code are set directly, without asking the user.
                        ApplicaOmaggiScontoNaturaBloccati(List_ArticoliScontoNaturaBloccati);
                        return;
                    }
                }
                else if (PublicData.RigaDocumento.PrezzoUnitarioSaveArticoliScontoNatura > 0 && List_ArticoliScontoNaturaBloccati.Count() > 0)
                {
                    //Reset codice descrizione omaggi se la Causale è cambiata nuovamente
                    PublicData.RigaDocumento.Descomaggi_Codice = "";

                    //Restore di Prezzo unitario e Sconti
                    PublicData.RigaDocumento.PrezzoUnitario = PublicData.RigaDocumento.PrezzoUnitarioSaveArticoliScontoNatura;
                    // Restores the price and discounts saved when the blocked in-kind gift was
                    // applied, once the causale moves away from "Oo".
                    PublicData.RigaDocumento.Sconti = PublicData.RigaDocumento.ScontiSaveArticoliScontoNatura;
                    // Resetting the saved values to 0 and empty makes the restore run only once; a
                    // later change finds the saved price at 0 and leaves the row alone.
                    PublicData.RigaDocumento.PrezzoUnitarioSaveArticoliScontoNatura = 0;
                    PublicData.RigaDocumento.ScontiSaveArticoliScontoNatura = "";

                    // Marks the next field writes as made by code rather than typed by the user,
                    // and is lowered straight after them.
                    inTextChange = true;

                    holder.sconto.Text = PublicData.RigaDocumento.Sconti;
                    holder.prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario);
                    holder.lblPrezzoScontato.Text = "Prezzo Scontato " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitarioNettoSconti);

                    inTextChange = false;

                    // The restored price and discounts change the row totals, so the row and its
                    // warnings are recomputed.
                    AggiornaRigaDocumento();
                    ImpostaSegnalazioni();
                    AggiornaViewSegnalazione();
                }
                #endregion OMAGGI SCONTO NATURA BLOCCATI

                #region MATERIALE PROMO-PUBBLICITARIO
                // A full gift at zero price prompts whether it is promotional material. Yes
                // reselects "Oo" and No switches to causale "O".
                if (PublicData.RigaDocumento.Causale == "Oo" && PublicData.RigaDocumento.PrezzoUnitario == 0)
                {
                    // Raised before the dialog so that the causale change the answer may cause
                    // does not prompt again.
                    disable_causale_index_change = true;
                    AlertMessage.ShowDialog("Trattasi di materiale PROMO-PUBBLICITARIO?", FragmentManager.BeginTransaction(),
                        AlertMessage.TipoAlert.Domanda, ApplicaMaterialePubblicitario, ApplicaNonMaterialePubblicitario);
                }
                #endregion MATERIALE PROMO-PUBBLICITARIO

                #region SCONTO NATURA
                // A full gift with a price above zero offers the in-kind discount only when the
                // configured gift VAT code is not blank after trimming. With a blank code no
                // question is asked.
                if (PublicData.RigaDocumento.Causale == "Oo" && PublicData.RigaDocumento.PrezzoUnitario > 0 && Configurazioni.getCodIvaOo(ref PublicData.List_Config, "").Trim().Length > 0)
                {
                    disable_causale_index_change = true;

                    AlertMessage.ShowDialog("Inserire lo SCONTO NATURA?", FragmentManager.BeginTransaction(),
                       AlertMessage.TipoAlert.Domanda, ApplicaScontoNatura, NonApplicaScontoNatura);
                }
                #endregion SCONTO NATURA
            }
        }

        /// <summary>
        /// Yes answer to the in-kind discount question: puts the configured gift VAT code on the
        /// row and recomputes it.
        /// </summary>
        void ApplicaScontoNatura(object s, DialogClickEventArgs e)
        {
            disable_causale_index_change = false;
            PublicData.RigaDocumento.CodIvaOo = Configurazioni.getCodIvaOo(ref PublicData.List_Config, "");
            AggiornaRigaDocumento();
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
        }

        /// <summary>
        /// No answer: clears the gift VAT code. Any error while recomputing is shown to the user
        /// rather than thrown out of the dialog callback.
        /// </summary>
        void NonApplicaScontoNatura(object s, DialogClickEventArgs e)
        {
            disable_causale_index_change = false;
            try
            {
                PublicData.RigaDocumento.CodIvaOo = "";
                AggiornaRigaDocumento();
                ImpostaSegnalazioni();
                AggiornaViewSegnalazione();
            }
            catch (Exception er)
            {
                AlertMessage.ShowDialog("Errore durante l'annullamento dello SCONTO NATURA: " + er.Message, FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Yes answer to the promotional-material question: selects the "Oo" entry in the causale
        /// spinner. If List_Causali has no "Oo", it shows an error asking for a manual choice.
        /// </summary>
        void ApplicaMaterialePubblicitario(object s, DialogClickEventArgs e)
        {
            Spinner ddlCausaleLocal = holder.ddlCausale;
            //Selezione Causale OMAGGIO TOTALE (Oo) 
            int index = List_Causali.FindIndex(fi => fi.Codice == "Oo");
            if (index >= 0)
            {
                // An Android Spinner does not raise a selection event when set to its current
                // position. No causale change would then consume the guard, so it is cleared here
                // by hand. When the position does move, the guard stays raised for the change that
                // follows.
                if (ddlCausaleLocal.SelectedItemPosition == index)
                    disable_causale_index_change = false;
                ddlCausaleLocal.SetSelection(index);
            }
            else
            {
                AlertMessage.ShowDialog("Attenzione!Non è stato possibile impostare la CAUSALE Omaggio Totale. Impostare manualmente Omaggio totale.", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// No answer: selects causale "O". If that code is missing from List_Causali, the user is
        /// told to pick it manually.
        /// </summary>
        void ApplicaNonMaterialePubblicitario(object s, DialogClickEventArgs e)
        {
            Spinner ddlCausaleLocal = holder.ddlCausale;
            //Selezione Causale OMAGGIO CON RIVALSA IVA (O) 
            int index = List_Causali.FindIndex(fi => fi.Codice == "O");
            if (index >= 0)
                ddlCausaleLocal.SetSelection(index);
            else
            {
                AlertMessage.ShowDialog("Attenzione!Non è stato possibile impostare la CAUSALE Omaggio con rivalsa iva. Impostare manualmente Omaggio merce.", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Applies a gift to an article on the blocked in-kind list. It saves the pre-gift price
        /// and discounts, sets flags, the VAT code and possibly a zero price from the article's
        /// entry, then shows the new values and recomputes the row.
        /// </summary>
        void ApplicaOmaggiScontoNaturaBloccati(List<ARTICOLI_SCONTONATURA_BLOCCATI> List_ArticoliScontoNaturaBloccati)
        {
            //Salvataggio di prezzo e sconti prima dell'omaggio
            if (modalitaRiga != Modalita.UPDATE || PublicData.RigaDocumento.PrezzoUnitarioSaveArticoliScontoNatura <= 0)
            {
                // The pre-gift values are saved unless an existing row (UPDATE mode) already holds
                // a saved price above zero. Re-editing such a row therefore keeps the first saved
                // price and does not save the possibly zeroed current one.
                PublicData.RigaDocumento.PrezzoUnitarioSaveArticoliScontoNatura = PublicData.RigaDocumento.PrezzoUnitario;
                PublicData.RigaDocumento.ScontiSaveArticoliScontoNatura = PublicData.RigaDocumento.Sconti;
            }

            // Article codes are compared after trimming both sides; the first matching entry is
            // used.
            ARTICOLI_SCONTONATURA_BLOCCATI RigaScontoNatura = List_ArticoliScontoNaturaBloccati.Where(f => f.CODICE_ARTICOLO.Trim() == PublicData.RigaDocumento.CodiceArticolo.Trim()).FirstOrDefault();
            if (RigaScontoNatura != null)
            {
                // An entry with PromoPubblicitario 1 is treated as promotional material: it has no
                // gift VAT code, and the price and discounts are zeroed only when ApplicaPrezzo0
                // is 1.
                if (RigaScontoNatura.PromoPubblicitario == 1)
                {
                    PublicData.RigaDocumento.Descomaggi_PromoPubblicitarioBloccati = true;
                    PublicData.RigaDocumento.CodIvaOo = "";
                    if (RigaScontoNatura.ApplicaPrezzo0 == 1)
                    {
                        PublicData.RigaDocumento.PrezzoUnitario = 0;
                        PublicData.RigaDocumento.Sconti = "";
                    }
                }
                else
                {
                    // Any other value marks an in-kind discount with the configured gift VAT code.
                    // Here too, price and discounts are zeroed only when ApplicaPrezzo0 is 1.
                    PublicData.RigaDocumento.Descomaggi_ScontoNaturaBloccati = true;
                    PublicData.RigaDocumento.CodIvaOo = Configurazioni.getCodIvaOo(ref PublicData.List_Config, "");
                    if (RigaScontoNatura.ApplicaPrezzo0 == 1)
                    {
                        PublicData.RigaDocumento.PrezzoUnitario = 0;
                        PublicData.RigaDocumento.Sconti = "";
                    }
                }
            }
            else
            {
                // With no matching entry, the row is always zeroed and flagged as a blocked
                // in-kind discount, with no gift VAT code.
                PublicData.RigaDocumento.CodIvaOo = "";
                PublicData.RigaDocumento.PrezzoUnitario = 0;
                PublicData.RigaDocumento.Sconti = "";
                PublicData.RigaDocumento.Descomaggi_ScontoNaturaBloccati = true;
            }

            // Marks the writes to the price, discount and discounted-price fields as made by code;
            // lowered again before the row is recomputed.
            inTextChange = true;

            holder.sconto.Text = PublicData.RigaDocumento.Sconti;
            holder.prezzo.Text = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario);
            holder.lblPrezzoScontato.Text = "Prezzo Scontato " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitarioNettoSconti);

            inTextChange = false;

            AggiornaRigaDocumento();
            ImpostaSegnalazioni();
            AggiornaViewSegnalazione();
        }

        /// <summary>
        /// Shows the row's article image in a separate activity.
        /// PublicData.VisualizzazioneImmaginiProdotti is given a temporary ImageView, and its Tag
        /// is read back as the image file name.
        /// </summary>
        void btnImageArticolo_Click(object sender, EventArgs e)
        {
            if (PublicData.RigaDocumento != null)
            {
                ImageView img = new ImageView(context);
                PublicData.VisualizzazioneImmaginiProdotti((Activity)context, img, PublicData.RigaDocumento.CodiceArticolo, PublicData.RigaDocumento.Variante1, PublicData.RigaDocumento.Variante2);
                // A null Tag means no image was found and shows a notice. A Tag that is set but
                // blank opens nothing and shows no message.
                if (img.Tag != null)
                {
                    string Nome_immagine = img.Tag.ToString();
                    if (Nome_immagine.Trim().Length > 0)
                    {
                        string Note = "";
                        Intent intent_new = new Intent(context, typeof(ac_ImageViewBase));
                        intent_new.PutExtra("NomeFileImmagine", Nome_immagine);
                        intent_new.PutExtra("Note", Note);
                        // Set before the activity starts so the dialog can tell this activity was
                        // opened on purpose.
                        OpenActivityEsterna = true;
                        context.StartActivity(intent_new);
                    }
                }
                else
                {
                    AlertMessage.ShowDialog("Immagine articolo non disponibile", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Avviso);
                }
            }
        }

        /// <summary>
        /// Opens the article detail screen with the article code, the customer code when there is
        /// one, and a price-list comparison date. Nothing happens when the code is null or blank.
        /// </summary>
        void btnInfoArticolo_Click(object sender, EventArgs e)
        {
            if (PublicData.RigaDocumento != null)
            {
                Intent intent_new = new Intent(context, typeof(ac_DettaglioArticolo));
                string codice_articolo = PublicData.RigaDocumento.CodiceArticolo;

                if (codice_articolo != null && codice_articolo.Trim().Length > 0)
                {
                    intent_new.PutExtra("codice_articolo", codice_articolo);

                    // The customer code is passed only when the document exists and its code is
                    // not blank after trimming.
                    if (PublicData.Documento != null && PublicData.Documento.CodiceCliente != null && PublicData.Documento.CodiceCliente.Trim().Length > 0)
                    {
                        intent_new.PutExtra("codice_cliente", PublicData.Documento.CodiceCliente);
                    }

                    string data_comparazione_listini = "";
                    // With the MAI setting the date stays empty. Otherwise it is today, or the
                    // document delivery date when the setting is DATA_CONSEGNA.
                    if (VerificaValiditaListiniPersonalizzati != Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI)
                    {
                        DateTime data_validita = DateTime.Now;
                        if (VerificaValiditaListiniPersonalizzati == Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.DATA_CONSEGNA)
                        {
                            data_validita = PublicData.Documento.DataConsegna;
                        }
                        // Formatted as yyyy-MM-dd, so the receiving screen gets a fixed,
                        // culture-independent date text.
                        data_comparazione_listini = data_validita.ToString("yyyy-MM-dd");
                    }
                    intent_new.PutExtra("data_comparazione_listini", data_comparazione_listini);

                    OpenActivityEsterna = true;
                    // Started with request code 1 from the fragment, so the result comes back to
                    // this fragment.
                    this.StartActivityForResult(intent_new, 1);
                }
            }
        }

        /// <summary>
        /// Shows the article's technical sheet as one monospaced message. No dialog appears when
        /// the sheet has no lines for the code.
        /// </summary>
        void btnSchedaArticolo_Click(object sender, EventArgs e)
        {
            if (PublicData.RigaDocumento != null)
            {
                string codice_articolo = PublicData.RigaDocumento.CodiceArticolo;
                // Lines are matched on the exact, untrimmed article code and sorted by their RIGA
                // number.
                List<STDT_SchedaArticolo> List_Elementi = PublicData.List_SchedaArticolo.FindAll(fa => fa.CODICE_ARTICOLO == codice_articolo).OrderBy(ob => ob.RIGA).ToList<STDT_SchedaArticolo>();

                if (List_Elementi.Count > 0)
                {
                    string descrizioni_formattate = "";
                    foreach (STDT_SchedaArticolo st in List_Elementi)
                    {
                        // A newline goes in only once the text so far is non-blank after trimming.
                        // For descriptions "", "A", "B" the result is "A", a newline, then "B",
                        // with no empty first line.
                        if (descrizioni_formattate.Trim().Length > 0)
                            descrizioni_formattate += Environment.NewLine;
                        descrizioni_formattate += st.Descrizione;
                    }

                    AlertMessage.ShowDialog(descrizioni_formattate, FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Avviso, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.MONOSPACE);
                }
            }
        }

        /// <summary>
        /// Shows or hides each optional input row, together with its divider line, from the user's
        /// configuration. The configuration file is resolved again for every check.
        /// </summary>
        void SetVisualizzazioneCampi()
        {
            // The second quantity also needs a second unit of measure that is not blank and
            // differs from both the main unit and the first unit. This stops a duplicate unit
            // getting its own input.
            if (MeldaVia.Configurazioni.getDocumentoInputQuantita2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)) && PublicData.RigaDocumento.UnitaMisura_2.Trim().Length > 0 && (PublicData.RigaDocumento.UnitaMisura_2 != PublicData.RigaDocumento.UnitaMisura && PublicData.RigaDocumento.UnitaMisura_2 != PublicData.RigaDocumento.UnitaMisura_1))
            {
                holder.Rowqta2.Visibility = Android.Views.ViewStates.Visible;
                holder.lineQta2.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowqta2.Visibility = Android.Views.ViewStates.Gone;
                holder.lineQta2.Visibility = Android.Views.ViewStates.Gone;
            }

            // The third quantity likewise needs a non-blank unit that differs from the main, first
            // and second units.
            if (MeldaVia.Configurazioni.getDocumentoInputQuantita3(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)) && PublicData.RigaDocumento.UnitaMisura_3.Trim().Length > 0 && (PublicData.RigaDocumento.UnitaMisura_3 != PublicData.RigaDocumento.UnitaMisura && PublicData.RigaDocumento.UnitaMisura_3 != PublicData.RigaDocumento.UnitaMisura_1 && PublicData.RigaDocumento.UnitaMisura_3 != PublicData.RigaDocumento.UnitaMisura_2))
            {
                holder.Rowqta3.Visibility = Android.Views.ViewStates.Visible;
                holder.lineQta3.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowqta3.Visibility = Android.Views.ViewStates.Gone;
                holder.lineQta3.Visibility = Android.Views.ViewStates.Gone;
            }

            // The remaining rows depend only on their configuration switch.
            if (MeldaVia.Configurazioni.getDocumentoInputArticoloPrezzo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowprezzo.Visibility = Android.Views.ViewStates.Visible;
                holder.lineQtaU.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowprezzo.Visibility = Android.Views.ViewStates.Gone;
                holder.lineQtaU.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getDocumentoInputArticoloPrezzoRichiesto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowprezzorichiesto.Visibility = Android.Views.ViewStates.Visible;
                holder.linePrezzo.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowprezzorichiesto.Visibility = Android.Views.ViewStates.Gone;
                holder.linePrezzo.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getDocumentoInputArticoloSconto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowsconto.Visibility = Android.Views.ViewStates.Visible;
                holder.linePrezzoRichiesto.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowsconto.Visibility = Android.Views.ViewStates.Gone;
                holder.linePrezzoRichiesto.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getGestioneScontoImporto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowscontoimporto.Visibility = Android.Views.ViewStates.Visible;
                holder.lineSconto.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowscontoimporto.Visibility = Android.Views.ViewStates.Gone;
                holder.lineSconto.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getDocumentoInputArticoloVariante1(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowvariante1.Visibility = Android.Views.ViewStates.Visible;
                holder.lineScontoImporto.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowvariante1.Visibility = Android.Views.ViewStates.Gone;
                holder.lineScontoImporto.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getDocumentoInputArticoloVariante2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowvariante2.Visibility = Android.Views.ViewStates.Visible;
                holder.lineVariante1.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowvariante2.Visibility = Android.Views.ViewStates.Gone;
                holder.lineVariante1.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getDocumentoInputArticoloNote(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rownote.Visibility = Android.Views.ViewStates.Visible;
                holder.lineVariante2.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rownote.Visibility = Android.Views.ViewStates.Gone;
                holder.lineVariante2.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getPermettiModificaDescrizioneArticolo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowmodificadescrizione.Visibility = Android.Views.ViewStates.Visible;
                holder.linemodificadescrizione.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowmodificadescrizione.Visibility = Android.Views.ViewStates.Gone;
                holder.linemodificadescrizione.Visibility = Android.Views.ViewStates.Gone;
            }

            if (MeldaVia.Configurazioni.getDocumentoInputArticoloLotto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)))
            {
                holder.Rowlotto.Visibility = Android.Views.ViewStates.Visible;
                holder.lineNote.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                holder.Rowlotto.Visibility = Android.Views.ViewStates.Gone;
                holder.lineNote.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        /// <summary>
        /// Opens a checkbox dialog listing the optional fields, each pre-checked with its current
        /// configuration value. ConfermaCheck receives the user's choice.
        /// </summary>
        void btnImposta_Click(object sender, EventArgs e)
        {
            string[] elements =
            {
                "Prezzo",
                "Sconto",
                "Note",
                "Lotto",
                "Variante1",
                "Variante2",
                "PrezzoRichiesto",
                "Quantita3",
                "Quantita4"};

            // The label and flag arrays are matched by position, so an entry added to one needs
            // its partner at the same index in the other.
            bool[] elements_checked =
            {
                MeldaVia.Configurazioni.getDocumentoInputArticoloPrezzo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputArticoloSconto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputArticoloNote(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputArticoloLotto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputArticoloVariante1(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputArticoloVariante2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputArticoloPrezzoRichiesto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputQuantita2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                MeldaVia.Configurazioni.getDocumentoInputQuantita3(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)),
                };

            // Only the confirm callback is supplied; cancelling passes no handler.
            AlertMessage.ShowDialog("Imposta i campi visibili", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.CheckBox,
                                            ConfermaCheck, null, elements, null, elements_checked);
        }

        void btnAggiungiQta_Click(object sender, EventArgs e)
        {
            TextView tvQta = (TextView)holder.qta;
            // The dot is replaced with a comma before parsing, so the parse expects a comma
            // decimal separator in the current culture. Text that doesn't parse counts as zero.
            double value;
            double.TryParse(tvQta.Text.Replace(".", ","), out value);
            // An empty or unreadable field counts as 0, so the first tap gives 1.
            value = value + 1;
            tvQta.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
        }
        /// <summary>
        /// Lowers the quantity by one, using the same parsing as the increment.
        /// </summary>
        void btnTogliQta_Click(object sender, EventArgs e)
        {
            EditText tvQta = holder.qta;
            double value;
            double.TryParse(tvQta.Text.Replace(".", ","), out value);
            // Decrements only values above 1, so whole quantities stop at 1 while 1, 0 and
            // unreadable text are left as they are. In a culture with a comma decimal separator,
            // 1,5 becomes 0,5.
            if (value > 1)
            {
                value = value - 1;
                tvQta.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
            }
        }

        /// <summary>
        /// Same step-up as the main quantity, applied to the qtaU field with the same decimal
        /// setting.
        /// </summary>
        void btnAggiungiQtaU_Click(object sender, EventArgs e)
        {
            TextView tvQtaU = (TextView)holder.qtaU;
            double value;
            double.TryParse(tvQtaU.Text.Replace(".", ","), out value);
            value = value + 1;
            tvQtaU.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
        }
        /// <summary>
        /// Same step-down rule as the main quantity: values of 1 or less are left unchanged.
        /// </summary>
        void btnTogliQtaU_Click(object sender, EventArgs e)
        {
            EditText tvQtaU = holder.qtaU;
            double value;
            double.TryParse(tvQtaU.Text.Replace(".", ","), out value);
            if (value > 1)
            {
                value = value - 1;
                tvQtaU.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
            }
        }

        /// <summary>
        /// Step-up for the second quantity field, formatted with the quantity decimal setting.
        /// </summary>
        void btnAggiungiQta2_Click(object sender, EventArgs e)
        {
            TextView tvQta2 = (TextView)holder.qta2;
            double value;
            double.TryParse(tvQta2.Text.Replace(".", ","), out value);
            value = value + 1;
            tvQta2.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
        }
        /// <summary>
        /// Step-down for the second quantity; only values above 1 are decremented.
        /// </summary>
        void btnTogliQta2_Click(object sender, EventArgs e)
        {
            EditText tvQta2 = holder.qta2;
            double value;
            double.TryParse(tvQta2.Text.Replace(".", ","), out value);
            if (value > 1)
            {
                value = value - 1;
                tvQta2.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
            }
        }

        /// <summary>
        /// Step-up for the third quantity field; an unreadable value starts from 0.
        /// </summary>
        void btnAggiungiQta3_Click(object sender, EventArgs e)
        {
            TextView tvQta3 = (TextView)holder.qta3;
            double value;
            double.TryParse(tvQta3.Text.Replace(".", ","), out value);
            value = value + 1;
            tvQta3.Text = String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), value);
        }
    }
}
