/*
 * Turns the current document's state into screen content for the article search activity and
 * routes taps on article rows. It fills the totals panel, gates the payment dialog, and opens an
 * insert dialog, an update dialog, the variant grid or a context menu for a tapped row. The choice
 * depends on how many lines of the shared PublicData.Documento already hold that article.
 * mCurPosition, mChiamante and ftArticoli are set by a tap and read again by the context-menu
 * handlers, so the menu always acts on the row that was last tapped or long-pressed. Dialog close
 * callbacks and returning activities feed back into CaricaTotaliDocumento or CloseDialog so the
 * screen follows the edited document.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using MeldaVia;
using static MeldaVia.Configurazioni;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_ArticoliRicerca : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        /// <summary>
        /// Copies every total of PublicData.Documento into the calculator panel. The whole body
        /// sits in one try, so an exception from any field stops the remaining fields and shows an
        /// error alert instead of propagating. Called again after the payment dialog closes and
        /// after the account statement activity returns.
        /// </summary>
        private void CaricaTotaliDocumento()
        {
            try
            {
                // Runs before any field is written, so the payment button state is refreshed even
                // when a later field fails.
                ImpostaEnableDisableImpostaPagamento();

                FindViewById<TextView>(Resource.Id.lblCalcolatriceTipo).Text = EtichettaMarginalita;
                // One format string, built from NumeroDecimali with a thousands separator, is
                // reused for every amount and quantity field below; only the two counts use their
                // own integer pattern.
                string GetFormatoDecimaliSeparatoreMigliaia = Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(NumeroDecimali);
                FindViewById<EditText>(Resource.Id.txtCalcolaEsposizione).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.Esposizione);
                FindViewById<EditText>(Resource.Id.txtTotDocumento).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleDocumento);
                FindViewById<EditText>(Resource.Id.txtCalcolaAccontoNetto).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.Acconto);
                EditText txtCalcolaAffidoDisponibile = FindViewById<EditText>(Resource.Id.txtCalcolaAffidoDisponibile);
                txtCalcolaAffidoDisponibile.Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.Disponibile);
                // Negative available credit turns red and zero or above turns white. Both branches
                // set a color because the view keeps the color from the previous load.
                if (PublicData.Documento.Disponibile < 0)
                {
                    txtCalcolaAffidoDisponibile.SetTextColor(Color.Red);
                }
                else
                {
                    txtCalcolaAffidoDisponibile.SetTextColor(Color.White);
                }
                EditText txtCalcolaAffido = FindViewById<EditText>(Resource.Id.txtCalcolaAffido);
                // The credit ceiling comes from the header party, or from the destination when the
                // account statement is kept per destination.
                Decimal FidoMassimo = PublicData.Documento.STDT_Intestazione.ImportoFidoMassimo;
                if (PublicData.Documento.EstrattoContoPerDestinazione)
                {
                    FidoMassimo = PublicData.Documento.STDT_Destinazione.ImportoFidoMassimo;
                }
                txtCalcolaAffido.Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, FidoMassimo);

                EditText txtCalcolaMarginalita = FindViewById<EditText>(Resource.Id.txtCalcolaMarginalita);

                // The margin mode is read from the configuration list and the user's configuration
                // file on every load. TOTALE shows the amount, PERCENTUALE the percentage, and
                // ENTRAMBI both, e.g. 120.50(15.00%) with two decimals. Any other value leaves the
                // field with its previous text.
                switch (getTotaliCalcolatriceTipoMargine(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
                {
                    case CalcolatriceTipoMargine.TOTALE:
                        txtCalcolaMarginalita.Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleMarginalita);
                        break;
                    case CalcolatriceTipoMargine.PERCENTUALE:
                        txtCalcolaMarginalita.Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.PercentualeMarginalita);
                        break;
                    case CalcolatriceTipoMargine.ENTRAMBI:
                        txtCalcolaMarginalita.Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleMarginalita) + "(" + String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.PercentualeMarginalita) + "%)";
                        break;
                    default:
                        break;
                }
                // The gift total shown is the taxable amount plus the tax of the gift lines.
                FindViewById<EditText>(Resource.Id.txtCalcolaTotaleOmaggi).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleOmaggioImponibile + PublicData.Documento.TotaleOmaggioImposta);
                FindViewById<EditText>(Resource.Id.txtCalcolaImponibileNetto).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.NettoAPagare);
                FindViewById<EditText>(Resource.Id.txtCalcolaImponibile).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleImponibile);
                FindViewById<EditText>(Resource.Id.txtCalcolaImponibileOmaggioEsculo).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleImponibileEclusoOmaggi);
                FindViewById<EditText>(Resource.Id.txtCalcolaImposta).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleImposta);
                FindViewById<EditText>(Resource.Id.txtCalcoladocumentoQuantita).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleQuantita);
                FindViewById<EditText>(Resource.Id.txtTotScaricoQuantita).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleQuantitaScaricate);
                FindViewById<EditText>(Resource.Id.txtTotCaricoQuantita).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleQuantitaCaricate);

                // Row and reference counts use "{0:0,0}", grouping thousands with no decimal part,
                // instead of the configured decimal format.
                FindViewById<EditText>(Resource.Id.txtCalcolaNumeroRighe).Text = String.Format("{0:0,0}", PublicData.Documento.NumeroRigheDocumento);
                FindViewById<EditText>(Resource.Id.txtPesoValore).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleValorePeso);
                FindViewById<EditText>(Resource.Id.txtPesoVolume).Text = String.Format(GetFormatoDecimaliSeparatoreMigliaia, PublicData.Documento.TotaleVolumePeso);
                FindViewById<EditText>(Resource.Id.txtCalcolaNumeroReferenze).Text = String.Format("{0:0,0}", PublicData.Documento.NumeroReferenzeDocumento);
            }
            catch (Exception ex)
            {
                // The exception message goes on a new line after the fixed Italian heading.
                string message = "Errore durante il caricamento dei totali del documento:" + "\r\n" + ex.Message;
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(message, fragmentTransaction, AlertMessage.TipoAlert.Errore);
            }
        }
        /// <summary>
        /// Opens the payment dialog for the document unless incasso is disabled, or the document's
        /// payment code or document code is configured for automatic collection. Each blocking case
        /// returns silently with no message. A null or empty list skips its own check.
        /// </summary>
        private void btnImpostaPagamenti_Click(Object sender, EventArgs e)
        {
            if (DisableIncassoSuDocumento)
            {
                return;
            }
            if (PublicData.Documento != null && PublicData.Documento.PagamentiIncassoAutomatico != null && PublicData.Documento.PagamentiIncassoAutomatico.Count > 0)
            {
                // E.g. with PagamentiIncassoAutomatico holding the current CodicePagamento, the
                // tap does nothing.
                if (PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodicePagamento))
                {
                    return;
                }
            }
            if (PublicData.Documento != null && PublicData.Documento.DocumentiIncassoAutomatico != null && PublicData.Documento.DocumentiIncassoAutomatico.Count > 0)
            {
                if (PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == PublicData.Documento.CodiceDocumento))
                {
                    return;
                }
            }
            // CloseDialogImpostaPagamento is passed as the close callback, so the totals reload
            // once payments are set.
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            InputDocumentoImpostaPagamento.ShowDialogInput(this, fragmentTransaction, CloseDialogImpostaPagamento);

        }
        /// <summary>
        /// Callback for the payment dialog; it only reloads the totals panel, which picks up any
        /// payment change made in the dialog.
        /// </summary>
        private void CloseDialogImpostaPagamento(Object sender, EventArgs e)
        {
            CaricaTotaliDocumento();
        }
        /// <summary>
        /// Handles a tap on an article row. In DOCUMENTO mode it counts the document lines for the
        /// article and opens the insert dialog, the update dialog, the variant grid or the
        /// line-picking context menu. In ALTRO mode it always opens the information context menu.
        /// Any exception ends in an error alert.
        /// </summary>
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // A position of -1 clears the check on the first row instead of checking a row.
                if (e.Position != -1)
                {
                    mListViewArticoli.SetItemChecked(e.Position, true);
                }
                else
                {
                    mListViewArticoli.SetItemChecked(0, false);
                }

                // Stored so that OnCreateContextMenu and OnContextItemSelected later act on the
                // same row.
                mCurPosition = e.Position;

                if (mCurPosition >= 0 && mChiamante == CHIAMANTE.DOCUMENTO)
                {
                    MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);

                    // The new transaction is kept in the field because the dialogs opened here and
                    // ContextItemSelectedForDocumento both use it.
                    ftArticoli = null;
                    ftArticoli = FragmentManager.BeginTransaction();
                    // Enabled causals for the destination, document code and article, with an
                    // empty warehouse group. With none enabled, no dialog or menu can open, so the
                    // code shows an error and stops.
                    List<STDT_Causali> ListDisponibilitaCaucalli = Func_Generiche.getCausaliVenditaAbilitati(PublicData.List_Config, PublicData.List_CauCliGru, PublicData.Documento.STDT_Destinazione.CODICE, "", PublicData.Documento.CodiceDocumento, articolo.CODICE);
                    if (ListDisponibilitaCaucalli.Count == 0)
                    {
                        AlertMessage.ShowDialog("Hai disabilitato tutte le causali." + "Abilita almeno una causale.", ftArticoli, AlertMessage.TipoAlert.Errore);
                        return;
                    }
                    // Lines above zero in LegameCanvas are left out everywhere here. When variants
                    // are listed separately, only lines with the same two variants count.
                    // Otherwise every line of the article code counts.
                    List<STDT_Docrig> ListStdtDocrig = new List<STDT_Docrig>();
                    if (ListaArticoliEstasaVarianti)
                    {
                        ListStdtDocrig = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.Variante1 == articolo.Variante1 && fa.Variante2 == articolo.Variante2 && fa.LegameCanvas <= 0);
                    }
                    else
                    {
                        ListStdtDocrig = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.LegameCanvas <= 0);
                    }
                    Int32 ContArticoli0 = ListStdtDocrig.Count;
                    Boolean ExistArticoloVariante = false;
                    // Variant existence is queried only when variant management is on; otherwise
                    // the grid is never chosen.
                    if (PublicData.GestioneVarianti)
                    {
                        ExistArticoloVariante = manager_magart.GetMagartExistVarianti(articolo.CODICE);
                    }
                    // No existing line: a new one is inserted, either through the grid or through
                    // the insert dialog.
                    if (ContArticoli0 == 0)
                    {
                        if (ApriGrigliaVarianti && ExistArticoloVariante)
                        {
                            ApriFormGriglia(articolo);
                        }
                        else
                        {
                            try
                            {
                                // Insert mode takes the article and index -1, and is the only call
                                // that also passes InserisciResiOn.
                                InputArticolo.ShowDialogInput(this, ftArticoli, articolo, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.INSERT, -1, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, EtichettaMarginalita, InserisciResiOn);
                            }
                            catch (Exception ex0)
                            {
                                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                                AlertMessage.ShowDialog("Errore in visualizzazione inserimento articolo:" + "\r\n" + ex0.Message, fragmentTransaction, AlertMessage.TipoAlert.Errore);
                            }
                        }
                        return;
                    }
                    // Exactly one existing line: its index is looked up and edited in place.
                    if (ContArticoli0 == 1)
                    {
                        // Tries an exact variant match first. It falls back to the code alone
                        // because, with variants not listed separately, the single line may carry
                        // variants the row lacks, e.g. a line with Variante1 "R" against a row
                        // without variants.
                        Int32 Index1 = PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.CodiceArticolo == articolo.CODICE && fi.Variante1 == articolo.Variante1 && fi.Variante2 == articolo.Variante2 && fi.LegameCanvas <= 0);
                        if (Index1 == -1)
                        {
                            Index1 = PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.CodiceArticolo == articolo.CODICE && fi.LegameCanvas <= 0);
                        }
                        if (ApriGrigliaVarianti && ExistArticoloVariante)
                        {
                            ApriFormGriglia(articolo);
                        }
                        else
                        {
                            // Update mode passes a null article and the line index, so the dialog
                            // works from the existing line.
                            InputArticolo.ShowDialogInput(this, ftArticoli, null, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.UPDATE, Index1, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, EtichettaMarginalita);
                        }
                        return;
                    }
                    // Two or more lines: the grid opens only when all the article's lines share
                    // one causal, unit price and discount. E.g. two lines differing only in
                    // quantity form one group and open the grid, while different prices form two
                    // groups and show the menu to pick a line. The grouping matches on article
                    // code only, whatever the variant setting.
                    if (ApriGrigliaVarianti && ExistArticoloVariante)
                    {
                        Int32 ContgrigliaIdentiche = PublicData.Documento.STDT_Docrig.Where(item => item.CodiceArticolo == articolo.CODICE && item.LegameCanvas <= 0).
                                                                                        GroupBy(item => new
                                                                                        {
                                                                                            O2 = item.Causale,
                                                                                            O3 = item.PrezzoUnitario,
                                                                                            O4 = item.Sconti
                                                                                        }).
                                                                                        Select(g => g).Count();
                        if (ContgrigliaIdentiche > 1)
                        {
                            mListViewArticoli.ShowContextMenu();
                        }
                        else
                        {
                            ApriFormGriglia(articolo);
                        }
                    }
                    else
                    {
                        mListViewArticoli.ShowContextMenu();
                    }
                    return;
                }
                // In ALTRO mode a tap goes straight to the information menu built by
                // CreateContextMenuForGenerico.
                if (mChiamante == CHIAMANTE.ALTRO)
                {
                    mListViewArticoli.ShowContextMenu();
                }
            }
            catch (Exception ex1)
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore in visualizzazione inserimento articolo al click:" + "\r\n" + ex1.Message, fragmentTransaction, AlertMessage.TipoAlert.Errore);
            }
        }
        /// <summary>
        /// Starts the variant grid for the article and waits for the GRIGLIA result. The
        /// description has its variant suffix removed, e.g. Variante1 "R" and Variante2 "42" turn
        /// "Shirt (R.42)" into "Shirt ".
        /// </summary>
        private void ApriFormGriglia(MAGART articolo)
        {
            Intent SchedaArticoloIntent = new Intent(this, typeof(ac_ArticoliOrdineInputGriglia));
            SchedaArticoloIntent.PutExtra("ARTICOLO", articolo.CODICE);
            String descrizione = articolo.Descrizione;
            descrizione = descrizione.Replace("(" + (articolo.Variante1 == null ? "" : articolo.Variante1) + "." + (articolo.Variante2 == null ? "" : articolo.Variante2 + ")"), "");
            SchedaArticoloIntent.PutExtra("DESCRIZIONE_ARTICOLO", descrizione);
            this.StartActivityForResult(SchedaArticoloIntent, GRIGLIA);
        }
        /// <summary>
        /// Dispatches on requestCode only. resultCode is not checked, so each branch runs however
        /// the started activity finished. Request codes not listed, such as DETTAGLIO_ARTICOLI,
        /// reach the default branch and do nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            switch (requestCode)
            {
                case GRIGLIA:
                    // Back from the variant grid, the same callback as the article dialogs runs
                    // with null arguments.
                    CloseDialog(null, null);
                    break;
                case SELEZIONA_CANVAS:
                    // Back from canvas selection, the adapter leaves its canvas search state.
                    this.listAdapterArticoli.InCanvasRicerca = false;
                    break;
                case OPZIONI_CONFIGURA:
                    // Back from the options screen, every search setting is read again from the
                    // configuration list and the user's file, so a change takes effect without
                    // restarting the activity.
                    RicercaArticoliNCharStartQuery = getRicercaArticoliNCharStartQuery(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    RicercaArticoliSubmitStartQuery = getRicercaArticoliSubmitStartQuery(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    RicercaArticoliSoloCodice = getRicercaArticoliSoloCodice(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    RicercaAvanzataColoraRigheDiverse = getRicercaAvanzataColoraRigheDiverse(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    RicercafrequentiNumeroWeeks = getRicercaFrequentiNumberWeeks(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    this.listAdapterArticoli.ColoraRigheDiverse = RicercaAvanzataColoraRigheDiverse;
                    ListeImmagini = getListeImmagini(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    ClearFilterArticoli = getClearFilterArticoli(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    FindViewById<CheckBox>(Resource.Id.ChkRicercaAvanzataColoraRigheDiverse).Checked = RicercaAvanzataColoraRigheDiverse;
                    // Row coloring and image settings are used when rows are drawn, so the list is
                    // asked to redraw after the new values are in place.
                    this.listAdapterArticoli.NotifyDataSetChanged();
                    break;
                case ESTRATTO_CONTO:
                    Boolean EstrattoContoConDestinazione = getEstrattoContoDestinazione(ref PublicData.List_Config, "");
                    // Exposure is recomputed from the deadlines for the document's destination
                    // before the totals reload, so the panel shows the new exposure and available
                    // credit.
                    PublicData.Documento.ImpostaEsposizioneDodumento(PublicData.List_Scadenze, PublicData.List_Config, PublicData.Documento.STDT_Destinazione.CODICE, EstrattoContoConDestinazione);
                    this.CaricaTotaliDocumento();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Builds the context menu for the current row. DOCUMENTO mode gets one item per existing
        /// document line, and ALTRO mode gets the information items. A negative position adds no
        /// items.
        /// </summary>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // A long-press names its row in the menu info; a tap has set mCurPosition already.
            if (menuInfo is AdapterView.AdapterContextMenuInfo info)
                mCurPosition = info.Position;
            if (mCurPosition >= 0 && mChiamante == CHIAMANTE.DOCUMENTO)
            {
                // The two checks are independent ifs, but mChiamante holds one value, so at most
                // one builder runs.
                CreateContextMenuForDocumento(menu);
            }
            if (mCurPosition >= 0 && mChiamante == CHIAMANTE.ALTRO)
            {
                CreateContextMenuForGenerico(menu);
            }
        }

        /// <summary>
        /// Adds one item for each document line of the tapped article, using the same line filter
        /// as listView_ItemClick. The item id is the line's NumeroRiga, which
        /// ContextItemSelectedForDocumento uses to find the line again. Example text: "V01 Qt 2.00
        /// Pr 10.50 Sc 5.00 Lt L12 vendibile".
        /// </summary>
        private void CreateContextMenuForDocumento(IContextMenu menu)
        {
            MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
            menu.SetHeaderTitle(articolo.Descrizione);
            List<STDT_Docrig> ListStdtDocrig = new List<STDT_Docrig>();
            if (ListaArticoliEstasaVarianti)
            {
                ListStdtDocrig = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.Variante1 == articolo.Variante1 && fa.Variante2 == articolo.Variante2 && fa.LegameCanvas <= 0).ToList();
            }
            else
            {
                ListStdtDocrig = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == articolo.CODICE && fa.LegameCanvas <= 0).ToList();
            }
            foreach (var rig0 in ListStdtDocrig)
            {
                String descrizione = "";
                // Quantity, price and discount each use their own decimal count, without thousands
                // separators.
                descrizione = rig0.Causale + " Qt " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), rig0.Quantita) + " Pr " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), rig0.PrezzoUnitario) + " Sc " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliSconti), rig0.Sconti);
                // Lot, note and variants are appended only when non-blank after trimming.
                if (rig0.Lotto.Trim().Length > 0)
                {
                    descrizione += " Lt " + rig0.Lotto;
                    // Lotto_non_vendibile equal to 1 reads "non vendibile"; any other value reads
                    // "vendibile".
                    descrizione += (rig0.Lotto_non_vendibile == 1 ? " non vendibile " : " vendibile ");
                }
                if (rig0.NoteRiga.Trim().Length > 0)
                {
                    descrizione += " Nt " + rig0.NoteRiga;
                }
                if (rig0.Variante1.Trim().Length > 0)
                {
                    descrizione += " Var1 " + rig0.Variante1;
                }
                if (rig0.Variante2.Trim().Length > 0)
                {
                    descrizione += " Var2 " + rig0.Variante2;
                }
                menu.Add(0, rig0.NumeroRiga, 0, descrizione);
            }
        }
        /// <summary>
        /// Four information items are always added. The characteristics item is added only when
        /// ListCaratteristiche has entries. The item ids are the constants switched on in
        /// ContextItemSelectedForGenerico.
        /// </summary>
        private void CreateContextMenuForGenerico(IContextMenu menu)
        {
            MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
            menu.SetHeaderTitle(articolo.Descrizione);
            menu.Add(0, INFO_IMMAGINE, 0, "IMMAGINE");
            menu.Add(0, INFO_SCHEDA_ARTICOLO, 0, "SCHEDA ARTICOLO");
            menu.Add(0, INFO_SCHEDA_TECNICA, 0, "SCHEDA TECNICA");
            menu.Add(0, INFO_INFORMAZIONI_COMPLETE, 0, "INFORMAZIONI COMPLETE");
            if (ListCaratteristiche.Count > 0)
            {
                menu.Add(0, INFO_CARATTERISTICHE, 0, "CARATTERISTICHE ARTICOLO");
            }
        }
        /// <summary>
        /// Routes the chosen item by the same position and mode checks as OnCreateContextMenu. It
        /// always returns true, so the selection counts as handled.
        /// </summary>
        public override Boolean OnContextItemSelected(IMenuItem menuItem)
        {
            if (mCurPosition >= 0 && mChiamante == CHIAMANTE.DOCUMENTO)
            {
                ContextItemSelectedForDocumento(menuItem);
            }
            if (mCurPosition >= 0 && mChiamante == CHIAMANTE.ALTRO)
            {
                ContextItemSelectedForGenerico(menuItem);
            }
            return true;
        }
        /// <summary>
        /// Finds the document line whose NumeroRiga equals the item id and checks the enabled
        /// causals again, this time with the line's own warehouse group. It then opens the update
        /// dialog on ftArticoli as last set by a tap, or shows the same error as the tap path.
        /// </summary>
        private void ContextItemSelectedForDocumento(IMenuItem menuItem)
        {
            Int32 IndexDocrig = PublicData.Documento.STDT_Docrig.FindIndex(fi => fi.NumeroRiga == menuItem.ItemId);
            STDT_Docrig rigaCorrente = PublicData.Documento.STDT_Docrig[IndexDocrig];
            List<STDT_Causali> ListDisponibilitaCaucalli = Func_Generiche.getCausaliVenditaAbilitati(PublicData.List_Config, PublicData.List_CauCliGru, PublicData.Documento.STDT_Destinazione.CODICE, rigaCorrente.GruppoMagazzino, PublicData.Documento.CodiceDocumento, rigaCorrente.CodiceArticolo);
            if (ListDisponibilitaCaucalli.Count > 0)
            {
                InputArticolo.ShowDialogInput(this, ftArticoli, null, InputArticolo.TipoInput.COMPLETO, InputArticolo.Modalita.UPDATE, IndexDocrig, CloseDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, EtichettaMarginalita);
            }
            else
            {
                AlertMessage.ShowDialog("Hai disabilitato tutte le causali." + "Abilita almeno una causale.", ftArticoli, AlertMessage.TipoAlert.Errore);
            }
        }
        /// <summary>
        /// Maps the chosen item id to its viewer for the article at mCurPosition. A null article or
        /// an unknown id does nothing.
        /// </summary>
        private void ContextItemSelectedForGenerico(IMenuItem menuItem)
        {
            MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
            if (articolo != null)
            {
                switch (menuItem.ItemId)
                {
                    case INFO_IMMAGINE:
                        ShowImmagineArticolo(articolo);
                        break;
                    case INFO_SCHEDA_ARTICOLO:
                        ShowSchedaArticolo(articolo);
                        break;
                    case INFO_SCHEDA_TECNICA:
                        ShowSchedaTecnica(articolo);
                        break;
                    case INFO_INFORMAZIONI_COMPLETE:
                        ShowInfoComplete(articolo);
                        break;
                    case INFO_CARATTERISTICHE:
                        ShowInfoCaratteristiche(articolo);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Loads the image into an ImageView that is never shown and reads the file name from its
        /// Tag. A null Tag brings a "not available" notice, a blank name does nothing, and any
        /// other name opens the full-screen viewer with empty notes.
        /// </summary>
        private void ShowImmagineArticolo(MAGART articolo)
        {
            var imageView = new ImageView(this);
            PublicData.VisualizzazioneImmaginiProdotti(this, imageView, articolo.CODICE, articolo.Variante1, articolo.Variante2);
            if (imageView.Tag != null)
            {
                String nomeFile = imageView.Tag.ToString();
                if (nomeFile.Trim().Length > 0)
                {
                    var notes = "";
                    Intent intent = new Intent(this, typeof(ac_ImageViewBase));
                    intent.PutExtra("NomeFileImmagine", nomeFile);
                    intent.PutExtra("Note", notes);
                    this.StartActivity(intent);
                }
            }
            else
            {
                String message = "Immagine articolo non disponibile";
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(message, fragmentTransaction);
            }
        }
        /// <summary>
        /// Joins the article's sheet lines, sorted by RIGA, with newlines and shows them in a
        /// monospace notice; with no lines nothing is shown. The separator is added only once text
        /// has built up, so leading blank lines add nothing, e.g. "", "A", "B" gives "A" newline
        /// "B".
        /// </summary>
        private void ShowSchedaArticolo(MAGART articolo)
        {
            List<STDT_SchedaArticolo> listStdtSchedaArticolo = PublicData.List_SchedaArticolo.FindAll(fa => fa.CODICE_ARTICOLO == articolo.CODICE).OrderBy(ob => ob.RIGA).ToList();
            if (listStdtSchedaArticolo.Count > 0)
            {
                String schedaArticolo = "";
                foreach (var item in listStdtSchedaArticolo)
                {
                    if (schedaArticolo.Trim().Length > 0)
                    {
                        schedaArticolo = schedaArticolo + System.Environment.NewLine;
                    }
                    schedaArticolo = schedaArticolo + item.Descrizione;
                }
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(schedaArticolo, fragmentTransaction, AlertMessage.TipoAlert.Avviso, fontType: AlertMessage.FontType.MONOSPACE);
            }
        }
        /// <summary>
        /// Loads only the technical-sheet link column for the article code, with single quotes
        /// doubled inside the quoted filter. A non-blank link opens in the app registered for
        /// ACTION_VIEW, a blank one brings a notice, and no matching record does nothing.
        /// </summary>
        private void ShowSchedaTecnica(MAGART articolo)
        {
            List<MAGART> ListMagart = manager_magart.GetMagartDeferredColumns("BLinkSchedaTecnica", "CODICE='" + (articolo.CODICE ?? "").Replace("'", "''") + "'", "");
            if (ListMagart.Count > 0)
            {
                String SchedaTecnicaArticolo = ListMagart[0].LinkSchedaTecnica;
                if (SchedaTecnicaArticolo.Trim().Length > 0)
                {
                    Intent i = new Intent(Intent.ActionView);
                    i.SetData(global::Android.Net.Uri.Parse(SchedaTecnicaArticolo.Trim()));
                    this.StartActivity(i);
                }
                else
                {
                    FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("L'articolo non ha una scheda tecnica collegata", fragmentTransaction, AlertMessage.TipoAlert.Avviso, fontType: AlertMessage.FontType.MONOSPACE);
                }
            }
        }
        /// <summary>
        /// Opens the full article detail with the code and a comparison date for the price lists.
        /// The date is today as yyyy-MM-dd, or an empty string when
        /// VerificaValiditaListiniPersonalizzati is MAI. The result comes back as
        /// DETTAGLIO_ARTICOLI.
        /// </summary>
        private void ShowInfoComplete(MAGART articolo)
        {
            Intent SchedaArticoloIntent = new Intent(this, typeof(ac_DettaglioArticolo));
            if (articolo != null || articolo.CODICE.Trim().Length > 0)
            {
                SchedaArticoloIntent.PutExtra("codice_articolo", articolo.CODICE);
                String data = "";
                if (VerificaValiditaListiniPersonalizzati != VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI)
                {
                    data = DateTime.Now.ToString("yyyy-MM-dd");
                }
                SchedaArticoloIntent.PutExtra("data_comparazione_listini", data);
                this.StartActivityForResult(SchedaArticoloIntent, DETTAGLIO_ARTICOLI);
            }
        }
    }
}
