/*
 * Builds and drives the dialog fragment used to insert, edit or view one document row for an
 * article, working on the shared row and document held in PublicData. A static call,
 * ShowDialogInput, creates the fragment through NewInstance. A static reference keeps a second
 * dialog from opening until OnDismiss clears it. OnCreateDialog inflates the easy or complete
 * layout, stops with an error for rows that cannot be edited, and titles the dialog from the
 * article record. It then raises follow-up prompts for reserved lots, offer prices or reduced VAT
 * codes. CaricaLottiArticolo fills lotti_articolo with the lots still available for the row, and
 * ImpostaSegnalazioni maps the row's block level to a warning state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using belvobex;
using belvobex.Core;
using Newtonsoft.Json;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using MeldaVia;

namespace belvobex
{
    public partial class InputArticolo : DialogFragment
    {
        /// <summary>
        /// Rebuilds lotti_articolo from stock movements, adding the row's reserved lots at the end.
        /// Each entry's valore is the display text "available/stock lot", with " NON VEND." added
        /// for lots marked not saleable. A lot appears only while its stock, less what other rows
        /// of the same document already take, stays above zero.
        /// </summary>
        private void CaricaLottiArticolo()
        {
            // The same decimal format from NumeroDecimaliPrezzi is used for every quantity in the
            // list, reserved lots included.
            string formato = MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi);
            string varian1 = "";
            string varian2 = "";

            // Variant choice: a non-blank variant already on the row wins, otherwise the first
            // entry of the variante1 list, otherwise an empty string. For example, a row with
            // Variante1 "  " and a list starting with "RED" queries stock for "RED".
            if (PublicData.RigaDocumento.Variante1.Trim().Length > 0)
            {
                varian1 = PublicData.RigaDocumento.Variante1;
            }
            else if (variante1.Count > 0)
            {
                varian1 = variante1[0];
            }
            if (PublicData.RigaDocumento.Variante2.Trim().Length > 0)
            {
                varian2 = PublicData.RigaDocumento.Variante2;
            }
            else if (variante2.Count > 0)
            {
                varian2 = variante2[0];
            }

            // The display type for lots is worked out from the document type, document code and
            // module configuration lists. It only decides which variant values are passed to the
            // stock query below.
            var tipoLotto = PublicData.RigaDocumento.getTipologiaVisualizzazioneLotto(PublicData.Documento.TipoDocumento, PublicData.Documento.CodiceDocumento, PublicData.List_Docana, PublicData.List_ModuliConfig);
            var Manager_Magazzino = new MagazzinoManager();

            // Reset first so that any tipoLotto value not matched by the switch leaves an empty
            // list, not lots from an earlier call.
            lotti_articolo = new List<lotti>();

            switch (tipoLotto)
            {
                case MeldaVia.TipoLotto.NON_CONFIGURATO:
                case MeldaVia.TipoLotto.TUTTI:
                    {
                        // These two cases query stock with the variants chosen above, so an empty
                        // row variant can fall back to the first list entry.
                        var righeMag = Manager_Magazzino.GetMovimentiMagazzino(PublicData.RigaDocumento.CodiceArticolo, varian1, varian2);
                        // Movement rows with a blank lot are dropped; the rest are grouped by lot
                        // code. Article, variants and the not-saleable flag are read from the
                        // first row of each group.
                        var g = (from RigheMag in righeMag
                                 where RigheMag.LOTTO.Trim().Length > 0
                                 orderby RigheMag.LOTTO
                                 group RigheMag by RigheMag.LOTTO into MagaGroup
                                 select new
                                 {
                                     lotto = MagaGroup.First().LOTTO, //chiave di raggruppamento
                                     giacenza = MagaGroup.Sum(s => s.Giacenza),
                                     lotto_non_vendibile = MagaGroup.First().LOTTO_NON_VENDIBILE,
                                     consumo_su_documento = PublicData.Documento.STDT_Docrig
                                        .Where(a => a.NumeroRiga != PublicData.RigaDocumento.NumeroRiga
                                                  && a.CodiceArticolo == MagaGroup.First().CODICE_ARTICOLO
                                                  && a.Lotto == MagaGroup.First().LOTTO
                                                  && a.Variante1 == MagaGroup.First().VARIANTE1
                                                  && a.Variante2 == MagaGroup.First().VARIANTE2)
                                        .Sum(a => a.Quantita * a.SegnoRiga)

                                 }).ToList();

                        // Worked case: stock 10, with other rows taking 3 (Quantita 3 times
                        // SegnoRiga 1) leaves 7, so the lot shows. Another 7 taken leaves 0, and
                        // the lot is dropped. The "available/stock" text is right-aligned to 11
                        // characters; longer text is not cut.
                        lotti_articolo = g.Where(wh => wh.giacenza - wh.consumo_su_documento > 0).Select(b => new lotti()
                        {
                            lotto = b.lotto,
                            valore = ((b.giacenza - b.consumo_su_documento).ToString(formato) + "/" + b.giacenza.ToString(formato)).PadLeft(11, ' ') + "  " + b.lotto + (b.lotto_non_vendibile ? " NON VEND." : ""),
                            lotto_riservato = false,
                            lotto_riservato_codice_agente = "",
                            lotto_riservato_codice_cliente = ""
                        }).ToList();

                        break;
                    }
                case MeldaVia.TipoLotto.VENDIBILE:
                case MeldaVia.TipoLotto.NON_VENDIBILE:
                    {
                        // Unlike the cases above, these cases pass the row's own variants as they
                        // are, with null turned into an empty string, and never fall back to the
                        // variant lists.
                        var righeMag = Manager_Magazzino.GetMovimentiMagazzino(PublicData.RigaDocumento.CodiceArticolo, PublicData.RigaDocumento.Variante1 ?? "", PublicData.RigaDocumento.Variante2 ?? "");
                        var g = (from RigheMag in righeMag
                                 where RigheMag.LOTTO.Trim().Length > 0
                                 orderby RigheMag.LOTTO
                                 group RigheMag by RigheMag.LOTTO into MagaGroup
                                 select new
                                 {
                                     lotto = MagaGroup.First().LOTTO, //chiave di raggruppamento
                                     giacenza = MagaGroup.Sum(s => s.Giacenza),
                                     lotto_non_vendibile = MagaGroup.First().LOTTO_NON_VENDIBILE,
                                     consumo_su_documento = PublicData.Documento.STDT_Docrig
                                       .Where(a => a.NumeroRiga != PublicData.RigaDocumento.NumeroRiga
                                                 && a.CodiceArticolo == MagaGroup.First().CODICE_ARTICOLO
                                                 && a.Lotto == MagaGroup.First().LOTTO
                                                 && a.Variante1 == MagaGroup.First().VARIANTE1
                                                 && a.Variante2 == MagaGroup.First().VARIANTE2)
                                       .Sum(a => a.Quantita * a.SegnoRiga)

                                 }).ToList();

                        lotti_articolo = g.Where(wh => wh.giacenza - wh.consumo_su_documento > 0).Select(b => new lotti()
                        {
                            lotto = b.lotto,
                            valore = ((b.giacenza - b.consumo_su_documento).ToString(formato) + "/" + b.giacenza.ToString(formato)).PadLeft(11, ' ') + "  " + b.lotto + (b.lotto_non_vendibile ? " NON VEND." : ""),
                            lotto_riservato = false,
                            lotto_riservato_codice_agente = "",
                            lotto_riservato_codice_cliente = ""
                        }).ToList();

                        break;
                    }
            }

            // Reserved lots are added whatever tipoLotto is, even when no stock row exists. They
            // carry the reserving customer and agent codes, and their text is padded to 15
            // characters, not 11.
            if (PublicData.RigaDocumento.ListRiservati.Count > 0)
            {
                lotti_articolo.AddRange(PublicData.RigaDocumento.ListRiservati.Select(item => new lotti()
                {
                    lotto = item.LOTTO,
                    valore = (string.Format(formato, item.QtaUlteDisponibile) + "/" + string.Format(formato, item.QtaDisponibile)).PadLeft(15, ' ') + "  " + item.LOTTO + " RISERVATO",
                    lotto_riservato = true,
                    lotto_riservato_codice_cliente = item.CodiceCliente,
                    lotto_riservato_codice_agente = item.CodiceAgente
                }).ToList());
            }
        }
       
        /// <summary>
        /// Click handler for the question asked in OnCreateDialog. It puts the offer price into the
        /// price field and clears the discount field. When DisabilitaPrezzoScontoInApplicaOfferta
        /// is set, it also locks both fields.
        /// </summary>
        private void ApplicaPrezzoOfferta(object s, Android.Content.DialogClickEventArgs e)
        {
            try
            {
                // The row can be gone while the question is open. In that case only an error alert
                // is shown and the fields are left alone.
                if (PublicData.RigaDocumento == null)
                {
                    var messaggio = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
                    var ft = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Errore);
                    return;
                }

                var prezzo = holder.prezzo;
                prezzo.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoOfferta);
                var sconto = holder.sconto;
                sconto.Text = "";

                if (DisabilitaPrezzoScontoInApplicaOfferta)
                {
                    prezzo.Enabled = false;
                    sconto.Enabled = false;
                }
            }
            catch (Exception d)
            {
                Android.Util.Log.Error("belvobex", "errore in applica offerta " + d.Message);
            }
        }
        /// <summary>
        /// Sets Segnalazione from the row's BloccoRiga value: 1 gives AVVISO, 2 gives BLOCCO, and
        /// any other value leaves OK. With no current row, the state stays OK and InfoSegnalazione
        /// keeps its previous value.
        /// </summary>
        private void ImpostaSegnalazioni()
        {

            try
            {
                Segnalazione = Segnalazioni.OK;
                if (PublicData.RigaDocumento != null)
                {
                    if (PublicData.RigaDocumento.BloccoRiga == 1)
                    {
                        Segnalazione = Segnalazioni.AVVISO;
                    }
                    if (PublicData.RigaDocumento.BloccoRiga == 2)
                    {
                        Segnalazione = Segnalazioni.BLOCCO;
                    }
                    InfoSegnalazione = PublicData.RigaDocumento.DescrizioneBlocco;
                }
            }
            catch (Exception)
            {
                // Any exception while reading the row is treated as the strictest state, a block.
                Segnalazione = Segnalazioni.BLOCCO;
            }

        }
        /// <summary>
        /// Entry point for callers. Nothing is shown when NewInstance returns null because another
        /// instance is still open. RetainInstance keeps the fragment across configuration changes,
        /// and it is shown under the tag "Ordina Articolo".
        /// </summary>
        public static void ShowDialogInput(Context context, Android.App.FragmentTransaction ft, MAGART articolo, TipoInput _tipoInput, Modalita _modalitaRiga, int _indexRowUpdate, EventHandler closeDialog, int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, bool ListaArticoliEstesaVarianti, MeldaVia.Configurazioni.SommaScontiClientiArticoli SommaSconti, string EtichettaMarginalita, bool InserisciReso = false)
        {
            var newFragment = NewInstance(context, articolo, _tipoInput, _modalitaRiga, _indexRowUpdate, closeDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaSconti, EtichettaMarginalita, InserisciReso);
            if (newFragment != null)
            {
                newFragment.RetainInstance = true;
                newFragment.Show(ft, "Ordina Articolo");
            }
        }

        /// <summary>
        /// Returns null while frag still references an open dialog. This stops a double tap from
        /// opening two dialogs and inserting the row twice. The new instance is stored in frag and
        /// gets an empty Bundle as its arguments.
        /// </summary>
        public static InputArticolo NewInstance(Context context, MAGART articolo, TipoInput _tipoInput, Modalita _modalitaRiga, int _indexRowUpdate, EventHandler _closeDialog, int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, bool ListaArticoliEstesaVarianti, MeldaVia.Configurazioni.SommaScontiClientiArticoli SommaSconti, string EtichettaMarginalita, bool InserisciReso)
        {

            //variabile di tipo statico utilizzata per evitare il doppio inserimento di una riga
            if (frag != null)
                return null;

            frag = new InputArticolo(context, articolo, _tipoInput, _modalitaRiga, _indexRowUpdate, _closeDialog, InserisciReso);

            Bundle args = new Bundle();
            frag.Arguments = args;
            return frag;
        }

        /// <summary>
        /// Guard order matters: a missing row, an automatic expense row and a row from a locked
        /// predocument each show an error alert. Each then returns a dialog built without the
        /// article view, so no input is possible. The layout is inflated before these checks, so
        /// holder fields are ready for the offer logic below.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            LayoutInflater inflater = LayoutInflater.From(Activity);
            //create alert dialog
            if (tipoInput == TipoInput.COMPLETO)
                DesignInputCompleto(inflater);

            if (tipoInput == TipoInput.EASY)
                DesignInputEasy(inflater);

            Dialog = new AlertDialog.Builder(Activity);
            if (PublicData.RigaDocumento == null)
            {
                var messaggio = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
                var ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Errore);
                return Dialog.Create();
            }
            if (PublicData.RigaDocumento.RigaSpesa)
            {
                var messaggio = "La riga selezionata è una voce si spesa inserita in automatico e non può essere gestita manualmente.";
                var ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Errore);
                return Dialog.Create();
            }
            if (PublicData.RigaDocumento.predocumento_disabilita_modifica)
            {
                var messaggio = "La riga selezionata è stata inserita da un predocumento e la modifica è stata disabilitatata.";
                var ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Errore);
                return Dialog.Create();
            }
            var codArt = "";
            var descArt = "";
            // Filter text for the article lookup. Single quotes in the codes are doubled so they
            // stay inside the quoted SQL-style literals. The variants are added only when the
            // article list is extended by variant.
            var wh = "CODICE = '" + PublicData.RigaDocumento.CodiceArticolo.Trim().Replace("'", "''") + "'";
            if (ListaArticoliEstesaVarianti)
            {
                wh += " AND Variante1= '" + PublicData.RigaDocumento.Variante1.Trim().Replace("'", "''") + "'";
                wh += " AND Variante2 = '" + PublicData.RigaDocumento.Variante2.Trim().Replace("'", "''") + "'";
            }

            // Only code and description are loaded. When nothing matches, the title shows just " -
            // " after the mode word.
            var articolo = manager_magart.GetMagartDeferredColumns("CODICE,Descrizione", wh, "").FirstOrDefault();
            if (articolo != null && articolo.CODICE != null)
            {
                descArt = articolo.Descrizione;
                codArt = articolo.CODICE;
            }
            switch (modalitaRiga)
            {
                case Modalita.INSERT:
                    {
                        Dialog.SetTitle("NUOVO " + codArt + " - " + descArt);
                        break;
                    }
                case Modalita.UPDATE:
                    {
                        Dialog.SetTitle("MODIFICA " + codArt + " - " + descArt);
                        // In update mode both variant load flags are raised before the view is
                        // used.
                        onLoadvariante1 = true;
                        onLoadvariante2 = true;
                        break;
                    }
                case Modalita.CONSULTA:
                    {
                        Dialog.SetTitle("CONSULTA " + codArt + " - " + descArt);
                        break;
                    }
            }

            Dialog.SetView(view_articolo);
            // The dialog cannot be closed by back or an outside tap, so it is closed only through
            // its own buttons.
            Dialog.SetCancelable(false);

            bool PrezzoListinoPersonalizzato = false;
            // The price counts as coming from a custom list only when the option is on and the
            // row's custom list was not generated. In that case no offer price is proposed.
            if (DisablePrezzoFromListinoCustom && PublicData.RigaDocumento.ListinoPersonalizzato && !PublicData.RigaDocumento.ListinoPersonalizzatoGenerato)
            {
                PrezzoListinoPersonalizzato = true;
            }

            // On insert, a row with reserved lots first asks for a lot. The list opens with a
            // "NESSUNO" entry whose lot is empty, followed by each reserved lot with
            // "available/total" quantities. Because of the else branch, the offer price and
            // reduced VAT prompts are skipped here.
            if (modalitaRiga == Modalita.INSERT && PublicData.RigaDocumento.ListRiservati.Count > 0)
            {
                var ft = this.FragmentManager.BeginTransaction();
                var mylotti = new List<lotti>
                    {
                        new lotti()
                        {
                            lotto = "",
                            valore = "NESSUNO",
                            lotto_riservato = false,
                            lotto_riservato_codice_agente="",
                            lotto_riservato_codice_cliente=""
                        }
                    };
                mylotti.AddRange(PublicData.RigaDocumento.ListRiservati.Select(item => new lotti()
                {
                    lotto = item.LOTTO,
                    valore = (string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), item.QtaUlteDisponibile) + "/" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), item.QtaDisponibile)).PadLeft(15, ' ') + "  " + item.LOTTO + " RISERVATO",
                    lotto_riservato = true,
                    lotto_riservato_codice_cliente = item.CodiceCliente,
                    lotto_riservato_codice_agente = item.CodiceAgente
                })
                );
                string[] dropItems = mylotti.Select(se => se.valore).ToArray();
                AlertMessage.ShowDialog("Seleziona un lotto riservato", ft, AlertMessage.TipoAlert.Option, new EventHandler<Android.Content.DialogClickEventArgs>(ConfermaSelezioneLottoRiservato), dropItems: dropItems, dropSelectIdItem: PublicData.RigaDocumento.CodiceIVA);
            }
            else
            {
                // The offer is proposed only for a new row with a positive offer price that is not
                // priced from a custom list and not on a reserved lot. With ApplicaSempreOfferta
                // the offer is applied at once and the price and discount fields are locked;
                // otherwise the user is asked first.
                if (modalitaRiga == Modalita.INSERT && PublicData.RigaDocumento.PrezzoOfferta > 0 && !PrezzoListinoPersonalizzato && !PublicData.RigaDocumento.LottoRiservato)
                {
                    if (!ApplicaSempreOfferta)
                    {
                        var ft = this.FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Prezzo articolo €" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoUnitario) + "\r\n" +
                                                "Prezzo offerta €" + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoOfferta) + "\r\n" +
                                                "Applicare il prezzo in offerta?", ft, AlertMessage.TipoAlert.Domanda, new EventHandler<Android.Content.DialogClickEventArgs>(ApplicaPrezzoOfferta));
                    }
                    else
                    {
                        var prezzo = holder.prezzo;
                        prezzo.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PublicData.RigaDocumento.PrezzoOfferta);
                        var sconto = holder.sconto;
                        sconto.Text = "";
                        prezzo.Enabled = false;
                        sconto.Enabled = false;
                    }
                }
                // When editing, price and discount stay locked if the saved unit price equals the
                // offer price and either offer option is active. The row then keeps its offer
                // price.
                if (modalitaRiga == Modalita.UPDATE && !PublicData.RigaDocumento.LottoRiservato)
                {
                    if (ApplicaSempreOfferta && PublicData.RigaDocumento.PrezzoOfferta == PublicData.RigaDocumento.PrezzoUnitario)
                    {
                        var prezzo = holder.prezzo;
                        var sconto = holder.sconto;
                        prezzo.Enabled = false;
                        sconto.Enabled = false;
                    }

                    if (DisabilitaPrezzoScontoInApplicaOfferta && PublicData.RigaDocumento.PrezzoOfferta == PublicData.RigaDocumento.PrezzoUnitario)
                    {
                        var prezzo = holder.prezzo;
                        var sconto = holder.sconto;
                        prezzo.Enabled = false;
                        sconto.Enabled = false;
                    }
                }

                // The choice is asked only when more than one reduced VAT code exists. With one
                // code or none, the row's own CodiceIVA is kept.
                if (modalitaRiga == Modalita.INSERT && PublicData.RigaDocumento.ListIvaRidottaSuArticolo.Count > 1)
                {
                    var ft = this.FragmentManager.BeginTransaction();
                    string[] dropItems = PublicData.RigaDocumento.ListIvaRidottaSuArticolo.Select(se => se.CodiceIVA).ToArray();
                    AlertMessage.ShowDialog("Seleziona l'iva ridotta da applicare sull'articolo", ft, AlertMessage.TipoAlert.Option, new EventHandler<Android.Content.DialogClickEventArgs>(ConfermaSelezioneIvaRidotta), dropItems: dropItems, dropSelectIdItem: PublicData.RigaDocumento.CodiceIVA);
                }
            }

            var dialog = Dialog.Create();
            // The soft keyboard is kept visible so quantities can be typed as soon as the dialog
            // opens.
            dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            return dialog;
        }

        /// <summary>
        /// Clearing frag before the base call lets the next ShowDialogInput build a new dialog.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            frag = null;
            base.OnDismiss(dialog);
        }
    }
}
