/*
 * Builds a two-level list over the document in PublicData.Documento. The first group holds the
 * ordinary rows (LegameCanvas <= 0), sorted by row number in the configured direction. One group
 * follows for each selected canvas returned for each canvas code in the document. Group and child
 * views are inflated fresh on every call: article rows show quantities, totals, margin, prices and
 * discounts, while canvas elements recompute list price and discounts for comparison. Tapping a
 * canvas group's icon opens the canvas input activity in edit mode, and InModifica blocks further
 * taps until a handler clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MeldaVia;
using RENRIRIA;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    public class RigheDocumentosExpandableListAdapter : BaseExpandableListAdapter
    {
        /// <summary>
        /// Decimal counts handed to Func_Generiche format helpers: NumeroDecimali for totals, VAT
        /// and margin, the others for quantities, unit prices and discounts respectively.
        /// </summary>
        private int NumeroDecimali = 0;
        private int NumeroDecimaliQta = 0;
        private int NumeroDecimaliPrezzi = 0;
        private int NumeroDecimaliSconti = 0;
        /// <summary>
        /// Together with PublicData.GestioneVarianti it decides whether the "(V1.V2)" suffix stays
        /// in the description; when false, variants are shown on their own line instead.
        /// </summary>
        private bool ListaArticoliEstesaVarianti = false;
        /// <summary>
        /// These pricing settings are only forwarded to GetPrezzoSconto when a canvas element's
        /// list price is recomputed.
        /// </summary>
        private Configurazioni.SommaScontiClientiArticoli SommaScontiCliente;
        private bool ScontoListinoBase;
        private bool ScontoAssegnaScontoListinoZeroOVuoto;
        private int ListinoBasePrezzo0;
        private Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;
        /// <summary>
        /// Decides both the sort direction of the article rows and how their displayed sequence
        /// number is computed.
        /// </summary>
        private Configurazioni.TipoOrdinamentoRigheDocumento OrdinamentoRigheDocumento;
        /// <summary>
        /// When true, the frequent-price lookup also accepts customers with the same header, not
        /// only the document's customer.
        /// </summary>
        private bool VisualizzaFrequentiIntestazione = false;
        /// <summary>
        /// These two flags show or hide the discount-amount and reassigned-discount lines of each
        /// article row.
        /// </summary>
        private bool GestioneScontoImporto;
        private bool GestioneRiassegnaSconti;

        /// <summary>
        /// Prefix of the margin line, read from configuration in the constructor.
        /// </summary>
        private string EtichettaMarginalita = "";
        private Activity context;
        private ac_DocumentoRighe righe_ordine_activity;
        /// <summary>
        /// Public so code outside the adapter can clear it. It is set by modifica_Click and cleared
        /// by EliminaCanvas and NonEliminaCanvas.
        /// </summary>
        public bool InModifica = false;
        /// <summary>
        /// Overwritten once per canvas code in the constructor, so afterwards it holds the legami
        /// of the last code processed.
        /// </summary>
        public List<int> LegamiCanvas = new List<int>();

        /// <summary>
        /// Index 0 is always the ARTICOLI group, added even when it has no rows. Canvas groups
        /// follow in the order the canvas codes are returned.
        /// </summary>
        private List<STDO_ArticoliCanvasSelezionati> List_RigheDocumento = new List<STDO_ArticoliCanvasSelezionati>();

        private AnagrafeManager anagrafe_manager = new AnagrafeManager();
        private MagartManager manager_magart = new MagartManager();

        /// <summary>
        /// Filled by modifica_Click with the legami of all canvases identical to the tapped one.
        /// EliminaCanvas removes rows by this list.
        /// </summary>
        private List<int> LegamiCanvasUpdate = new List<int>();

        /// <summary>
        /// Reads the settings, then snapshots the document into groups. The row lists are copied
        /// with ToList, so rows added to or removed from PublicData.Documento later only appear in
        /// a new adapter.
        /// </summary>
        public RigheDocumentosExpandableListAdapter(Activity context, ac_DocumentoRighe righe_ordine_activity, int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, bool ListaArticoliEstesaVarianti, Configurazioni.SommaScontiClientiArticoli SommaScontiCliente, bool VisualizzaFrequentiIntestazione)
        {
            this.context = context;
            this.righe_ordine_activity = righe_ordine_activity;
            this.NumeroDecimali = NumeroDecimali;
            this.NumeroDecimaliQta = NumeroDecimaliQta;
            this.NumeroDecimaliPrezzi = NumeroDecimaliPrezzi;
            this.NumeroDecimaliSconti = NumeroDecimaliSconti;
            this.ListaArticoliEstesaVarianti = ListaArticoliEstesaVarianti;
            this.SommaScontiCliente = SommaScontiCliente;
            this.VisualizzaFrequentiIntestazione = VisualizzaFrequentiIntestazione;

            // Each setting is looked up through the shared config list and the user's XML config
            // file for this context.
            EtichettaMarginalita = Configurazioni.getEtichettaRicaricoMargine(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            GestioneScontoImporto = Configurazioni.getGestioneScontoImporto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            this.GestioneRiassegnaSconti = Configurazioni.getChkRiassegnaSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            this.OrdinamentoRigheDocumento = Configurazioni.getOrdinamentoRigheDocumento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            this.ScontoListinoBase = Configurazioni.getScontoListinoBase(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            this.ScontoAssegnaScontoListinoZeroOVuoto = Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            this.ListinoBasePrezzo0 = Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            this.VerificaValiditaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

            List_RigheDocumento = new List<STDO_ArticoliCanvasSelezionati>();

            List<STDT_Docrig> List_Righe = new List<STDT_Docrig>();
            if (this.OrdinamentoRigheDocumento == Configurazioni.TipoOrdinamentoRigheDocumento.ASC)
            {
                // Canvas rows carry a positive LegameCanvas and are left out here, because they
                // are shown under their canvas groups.
                List_Righe = (from fa in PublicData.Documento.STDT_Docrig.FindAll(fa => fa.LegameCanvas <= 0) orderby fa.NumeroRiga select fa).ToList();
            }
            else
            {
                // Any setting other than ASC falls into this branch and sorts by row number
                // descending.
                List_Righe = (from fa in PublicData.Documento.STDT_Docrig.FindAll(fa => fa.LegameCanvas <= 0) orderby fa.NumeroRiga descending select fa).ToList();
            }

            STDO_ArticoliCanvasSelezionati ARTICOLI = new STDO_ArticoliCanvasSelezionati();
            ARTICOLI.tipo_gruppo = TipoGruppo.ARTICOLI;
            ARTICOLI.gruppo_titolo = "ARTICOLI";
            ARTICOLI.List_RigheDocumentoArticoli = List_Righe.ToList();
            List_RigheDocumento.Add(ARTICOLI);

            // For each canvas code the document's legami are fetched, then GetCanvasSelezionati
            // yields one entry per selected canvas. Each entry becomes a separate CANVAS group
            // that keeps its first legame, ordered quantity and element list.
            foreach (string CAIND in Func_Generiche.GetCanvasDocumento(PublicData.Documento))
            {
                LegamiCanvas = Func_Generiche.GetLegamicanvasDocumento(PublicData.Documento, CAIND);

                List<STDO_ArticoliCanvasSelezionati> List_ArticoliCanvas = (from item in Func_Generiche.GetCanvasSelezionati(PublicData.Documento, CAIND, LegamiCanvas, PublicData.List_Canvas, PublicData.List_CanvasElemento) 
                                                          select new STDO_ArticoliCanvasSelezionati()
                                                          {
                                                              tipo_gruppo = TipoGruppo.CANVAS,
                                                              gruppo_titolo = "CANVAS",
                                                              primo_legame = item.primo_legame,
                                                              qta_ordinata = item.qta_ordinata,
                                                              canvas = item.canvas,
                                                              List_CanvasSelezionato = item.List_CanvasSelezionato.ToList()
                                                          }
                                                        ).ToList();

                List_RigheDocumento.AddRange(List_ArticoliCanvas);
            }
        }

        /// <summary>
        /// Returns the position itself rather than the row. Callers use GetRigaDocumento or
        /// GetCanvasSelezionato to get the data.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // Ids equal positions. With HasStableIds true, an id therefore marks a slot, not a
            // particular row.
            return childPosition;
        }

        public STDO_CanvasSelezionato GetCanvasSelezionato(int groupPosition, int childPosition)
        {
            // Valid only for CANVAS groups; in the ARTICOLI group List_CanvasSelezionato is not
            // filled by the constructor.
            return List_RigheDocumento[groupPosition].List_CanvasSelezionato[childPosition];
        }

        public STDT_Docrig GetRigaDocumento(int groupPosition, int childPosition)
        {
            // Valid only for the ARTICOLI group, the only group whose List_RigheDocumentoArticoli
            // the constructor fills.
            return List_RigheDocumento[groupPosition].List_RigheDocumentoArticoli[childPosition];
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // The group type chooses the layout and data source: document rows for ARTICOLI,
            // selected canvas elements otherwise.
            if (GetGruppo(groupPosition).tipo_gruppo == TipoGruppo.ARTICOLI)
            {
                STDT_Docrig item = GetRigaDocumento(groupPosition, childPosition);

                // A new view is inflated on every call and convertView is not reused.
                View view = context.LayoutInflater.Inflate(Resource.Layout.riga_documento, parent, false);

                TextView itemDooribart = view.FindViewById<TextView>(Resource.Id.itemDooribart);
                TextView itemTipdeb = view.FindViewById<TextView>(Resource.Id.itemTipdeb);
                TextView itemArdesart = view.FindViewById<TextView>(Resource.Id.itemArdesart);
                TextView itemArcodart = view.FindViewById<TextView>(Resource.Id.itemArcodart);
                TextView itemImptot = view.FindViewById<TextView>(Resource.Id.itemImptot);
                TextView itemMargine = view.FindViewById<TextView>(Resource.Id.itemMargine);
                TextView itemDesDesda = view.FindViewById<TextView>(Resource.Id.itemDesDesda);
                TextView itemDoQtaart = view.FindViewById<TextView>(Resource.Id.itemDoQtaart);
                TextView itemDesListino = view.FindViewById<TextView>(Resource.Id.itemDesListino);
                TextView itemAimp = view.FindViewById<TextView>(Resource.Id.itemAimp);
                TextView itemDoPrzstd = view.FindViewById<TextView>(Resource.Id.itemDoPrzstd);
                TextView itemDesListino1 = view.FindViewById<TextView>(Resource.Id.itemDesListino1);
                TextView itemDesListino2 = view.FindViewById<TextView>(Resource.Id.itemDesListino2);
                TextView itemNote = view.FindViewById<TextView>(Resource.Id.itemNote);
                TextView itemVariante = view.FindViewById<TextView>(Resource.Id.itemVariante);
                TextView itemDoSeqart = view.FindViewById<TextView>(Resource.Id.itemDoSeqart);

                // Shown numbers always count up from the oldest row. With 5 rows in descending
                // order, position 0 shows 5 (5 - 0) and position 4 shows 1, while in ascending
                // order position 0 shows 1.
                if (OrdinamentoRigheDocumento == Configurazioni.TipoOrdinamentoRigheDocumento.ASC)
                {
                    itemDooribart.SetText((childPosition + 1).ToString(), TextView.BufferType.Normal);
                }
                else
                {
                    itemDooribart.SetText((List_RigheDocumento[groupPosition].List_RigheDocumentoArticoli.Count - childPosition).ToString(), TextView.BufferType.Normal);
                }
                string oCaucor = "";
                // Matches the row's causale code against the sales causali, ignoring case and
                // surrounding spaces. The description is shown only when the match has a code,
                // otherwise the field stays blank.
                STDT_Causali causale_sel = MeldaVia.Func_Generiche.getCausaliVendita().FirstOrDefault(fi => fi.Codice.Trim().ToUpper() == item.Causale.Trim().ToUpper());
                if (causale_sel.Codice != null)
                {
                    oCaucor = causale_sel.Descrizione;
                }
                itemTipdeb.SetText(oCaucor, TextView.BufferType.Normal);

                string Articolo = "";
                itemVariante.Text = "";
                itemVariante.Visibility = ViewStates.Gone;
                // The suffix is kept only when variant management and the extended variant list
                // are both on.
                bool RemoveVariantiSelezionate = true;
                if (PublicData.GestioneVarianti == true && ListaArticoliEstesaVarianti == true)
                {
                    RemoveVariantiSelezionate = false;
                }
                Articolo = item.Descrizione;
                if (RemoveVariantiSelezionate == true)
                {
                    // With Variante1 "RED" and Variante2 "XL", a description "SHIRT(RED.XL)"
                    // becomes "SHIRT". A suffix written differently is left untouched.
                    Articolo = Articolo.Replace("(" + item.Variante1 + "." + item.Variante2 + ")", "");
                }
                // When the list is not extended, variants go on a separate line such as "VAR1: RED
                // VAR2: XL". The line stays hidden when both are blank.
                if (ListaArticoliEstesaVarianti == false)
                {
                    if (item.Variante1.Trim().Length > 0 || item.Variante2.Trim().Length > 0)
                    {
                        itemVariante.Visibility = ViewStates.Visible;
                        if (item.Variante1.Trim().Length > 0)
                        {
                            itemVariante.Text = itemVariante.Text + "VAR1: " + item.Variante1.Trim() + " ";
                        }
                        if (item.Variante2.Trim().Length > 0)
                        {
                            itemVariante.Text = itemVariante.Text + "VAR2: " + item.Variante2.Trim();
                        }
                    }
                }
                itemArdesart.SetText(Articolo, TextView.BufferType.Normal);
                itemArcodart.SetText(item.CodiceArticolo, TextView.BufferType.Normal);
                itemDoQtaart.Text = "Qta (" + item.UnitaMisura + ") " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), item.Quantita);
                itemDesDesda.Text = "Qta.Ulte (" + item.UnitaMisura_1 + ") " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), item.QuantitaUlteriore);
                itemImptot.Text = "Totale Riga " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimali), item.TotaleRiga);

                // The VAT rate is appended in brackets to the row total, using the zero-variant
                // format helper.
                itemImptot.Text = itemImptot.Text + " (IVA " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), item.Aliquota) + ")";

                // Shows margin amount and margin percentage, prefixed by the configured label.
                itemMargine.Text = EtichettaMarginalita + " Riga " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), item.Marginalita) + "(" + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), item.PercentualeMarginalita) + "%)";
                itemAimp.Text = "Prezzo. " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), item.PrezzoUnitario);
                itemDoPrzstd.Text = "Prezzo Sc. " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), item.PrezzoUnitarioNettoSconti);
                itemDesListino.Text = "Sconto. " + item.Sconti;

                // The discount-amount line is visible only when amount discounts are enabled in
                // configuration.
                if (GestioneScontoImporto == true)
                {
                    itemDesListino1.Visibility = ViewStates.Visible;
                    itemDesListino1.Text = "Sc.Importo. " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliSconti), item.ScontoImporto);
                }
                else
                {
                    itemDesListino1.Visibility = ViewStates.Gone;
                }
                // The same toggle applies to the reassigned-discount line, driven by
                // GestioneRiassegnaSconti.
                if (GestioneRiassegnaSconti == true)
                {
                    itemDesListino2.Visibility = ViewStates.Visible;
                    itemDesListino2.Text = "Sc.Assegnato. " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliSconti), item.ScontiAssegnati);
                }
                else
                {
                    itemDesListino2.Visibility = ViewStates.Gone;
                }
                itemDoSeqart.Text = "Lotto. " + item.Lotto;
                itemNote.SetText(item.NoteRiga, TextView.BufferType.Normal);
                return view;
            }
            else
            {
                // For canvas elements, the child shows a title plus one detail line that compares
                // the applied price with a freshly computed list price.
                STDO_CanvasSelezionato item = GetCanvasSelezionato(groupPosition, childPosition);

                View view = context.LayoutInflater.Inflate(Resource.Layout.lista_canvas_articoli_singoli, parent, false);

                TextView itemTitolo = view.FindViewById<TextView>(Resource.Id.itemTitolo);
                TextView itemDettaglio = view.FindViewById<TextView>(Resource.Id.itemDettaglio);

                string descrizione_articolo = "";
                // When the article is not in the master, the description stays empty and
                // GetPrezzoSconto receives null.
                MAGART articolo_magart = manager_magart.GetMagart(item.CodiceArticolo);
                if (articolo_magart != null)
                {
                    // The master's own variant suffix is removed, and the element's variants are
                    // appended only when both are non-blank.
                    descrizione_articolo = articolo_magart.Descrizione.Replace("(" + articolo_magart.Variante1 + "." + articolo_magart.Variante2 + ")", "");
                    if (item.Variante1.Trim().Length > 0 && item.Variante2.Trim().Length > 0)
                    {
                        descrizione_articolo = descrizione_articolo + "(" + item.Variante1 + "." + item.Variante2 + ")";
                    }
                }
                itemTitolo.Text = item.CodiceArticolo + " - " + descrizione_articolo;


                // These locals are the ref outputs filled by GetPrezzoSconto.
                decimal prezzo_listino = 0;
                string conf_da_sconti = "";
                decimal sconto = 0;
                bool prezzo_scorporato = false;

                ANAGRAFE anagrafica_conto = anagrafe_manager.GetAnagrafica(PublicData.Documento.CodiceCliente);

                bool PREZZO_DA_REGOLA_PREZZO_FISSO = false;
                bool SCONTO_SOSTITUITO_CON_REGOLA_SC_FISSO = false;
                bool SCONTO_AGGIUNGI_REGOLA_SC_FISSO = false;
                LISTINI_BASE_A_VALIDITA INFO_ListiniConScadenza = null;
                // Computes the list price and discount string for this article, customer and
                // delivery date under the configured discount rules.
                MeldaVia.STDT_Docrig.GetPrezzoSconto(PublicData.Documento.CodiceDocumento, articolo_magart, anagrafica_conto, PublicData.List_Listini, PublicData.List_ListConf, PublicData.List_ListEvol, PublicData.List_Sconti, ref prezzo_listino, ref conf_da_sconti, ref sconto, ref prezzo_scorporato, NumeroDecimaliPrezzi, NumeroDecimaliSconti, SommaScontiCliente, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, ref PREZZO_DA_REGOLA_PREZZO_FISSO, ref SCONTO_SOSTITUITO_CON_REGOLA_SC_FISSO, ref SCONTO_AGGIUNGI_REGOLA_SC_FISSO, PublicData.Documento.DataConsegna, VerificaValiditaListiniPersonalizzati, ref INFO_ListiniConScadenza);

                // A frequent-article price replaces the list price when found. With the header
                // setting on, the match also takes any customer whose first six code characters
                // are the same, when both codes have at least six characters.
                if (VisualizzaFrequentiIntestazione == true)
                {
                    STDT_Frequenti frequente = PublicData.List_Frequenti.FirstOrDefault(exi => exi.CODICE_ARTICOLO == item.CodiceArticolo && (exi.CODICE_CLIENTE == PublicData.Documento.CodiceCliente || Func_Generiche.StessaIntestazione(exi.CODICE_CLIENTE, PublicData.Documento.CodiceCliente)));
                    if (frequente != null && frequente.CODICE_ARTICOLO != null)
                    {
                        prezzo_listino = frequente.Prezzo;
                    }
                }
                else
                {
                    // Without the header setting, only the document's exact customer code matches.
                    STDT_Frequenti frequente = PublicData.List_Frequenti.FirstOrDefault(exi => exi.CODICE_ARTICOLO == item.CodiceArticolo && (exi.CODICE_CLIENTE == PublicData.Documento.CodiceCliente));
                    if (frequente != null && frequente.CODICE_ARTICOLO != null)
                    {
                        prezzo_listino = frequente.Prezzo;
                    }
                }

                // Starts the detail as quantity, " x ", unit of measure and element quantity. The
                // unit is blank when the article is not in the master.
                string pDettaglio = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), item.Quantita) + " x " + (articolo_magart != null ? articolo_magart.UnitaMisura : "") + " " + String.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), item.QuantitaElemento);
                // Causali "O" and "Oo" are shown as gifts with no price or discount, but the
                // list-price comparison below is still appended.
                if (item.Causale == "O" || item.Causale == "Oo")
                {
                    pDettaglio = pDettaglio + " in OMAGGIO ";
                }
                else
                {
                    pDettaglio = pDettaglio + " a €" + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), item.PrezzoUnitario);
                    // The applied discount is appended only when positive.
                    if (item.Sconto > 000)
                    {
                        pDettaglio = pDettaglio + "(SC " + String.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(NumeroDecimaliSconti), item.Sconto) + "%)";
                    }
                }
                pDettaglio = pDettaglio + " (Listino €" + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), prezzo_listino);
                // The discount string from the price lookup is combined by CalcolaSconti into one
                // percentage, shown only when above zero.
                decimal CONFRONTO_SCONTO = Func_Generiche.CalcolaSconti(conf_da_sconti, false);
                if (CONFRONTO_SCONTO > 0)
                {
                    pDettaglio = pDettaglio + " SC " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliSconti), CONFRONTO_SCONTO) + "%";
                }
                pDettaglio = pDettaglio + ")";
                itemDettaglio.Text = pDettaglio;

                return view;
            }
        }

        /// <summary>
        /// The count comes from whichever list matches the group type.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            if (List_RigheDocumento[groupPosition].tipo_gruppo == TipoGruppo.ARTICOLI)
            {
                return List_RigheDocumento[groupPosition].List_RigheDocumentoArticoli.Count;
            }
            else
            {
                return List_RigheDocumento[groupPosition].List_CanvasSelezionato.Count;
            }
        }

        /// <summary>
        /// Returns the position itself, like GetChild.
        /// </summary>
        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return groupPosition;
        }

        public override int GroupCount
        {
            get { return List_RigheDocumento.Count; }
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Used by both view methods and by callers that need a group's data.
        /// </summary>
        public STDO_ArticoliCanvasSelezionati GetGruppo(int groupPosition)
        {
            return List_RigheDocumento[groupPosition];
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            STDO_ArticoliCanvasSelezionati item = GetGruppo(groupPosition);

            // The ARTICOLI group header shows only its title.
            if (item.tipo_gruppo == TipoGruppo.ARTICOLI)
            {
                
                View view = context.LayoutInflater.Inflate(Resource.Layout.expandiale_list_view_titolo, parent, false);

                TextView itemTitolo = view.FindViewById<TextView>(Resource.Id.itemTitolo);
                itemTitolo.Text = item.gruppo_titolo;
                return view;
            }
            else
            {

                View view = context.LayoutInflater.Inflate(Resource.Layout.lista_canvas_articoli, parent, false);

                TextView itemTitolo = view.FindViewById<TextView>(Resource.Id.itemTitolo);
                TextView itemDettaglio = view.FindViewById<TextView>(Resource.Id.itemDettaglio);

                ImageView itemIconeListaCanvas = view.FindViewById<ImageView>(Resource.Id.itemIconeListaCanvas);

                // Only elements with causale "V" count toward the canvas price. Two "V" elements
                // at 10 and 5 plus a gift give 15; with qta_ordinata 3 the total is 45.
                var Total_riga = item.List_CanvasSelezionato.FindAll(fa => fa.Causale == "V").Sum(su => su.TotaleRiga);

                decimal TOTALE_CANVAS = Total_riga * item.qta_ordinata;

                itemTitolo.Text = "N. " + item.qta_ordinata.ToString() + " di " + item.canvas.CODICE + " - " + item.canvas.Descrizione;
                itemDettaglio.Text = "al prezzo di €" + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimali), Total_riga) + " per un totale di €" + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimali), TOTALE_CANVAS);

                // The first legame is stored as text in the icon's Tag, and modifica_Click reads
                // it back to find the canvas.
                itemIconeListaCanvas.Tag = item.primo_legame.ToString();
                // Each call inflates a new view, so the handler is attached once per icon
                // instance.
                itemIconeListaCanvas.Click += modifica_Click;

                return view;
            }
        }

        /// <summary>
        /// Opens the canvas editor for the tapped group. InModifica is set before launching, so
        /// further taps return early until it is cleared.
        /// </summary>
        void modifica_Click(object sender, EventArgs e)
        {
            if (InModifica == true) { return; }

            ImageView item = (ImageView)sender;
            if (item != null && item.Tag.ToString().Trim().Length > 0)
            {
                InModifica = true;

                int legame_primo_update = Convert.ToInt32(item.Tag.ToString());

                // The first document row with the tapped legame supplies the canvas code sent to
                // the editor.
                STDT_Docrig riga_documento = PublicData.Documento.STDT_Docrig.FirstOrDefault(fi => fi.LegameCanvas == legame_primo_update);

                string CURRENT_CANVAS = riga_documento.CodiceCanvas;

                // Collects the legami of every canvas in the document equal to the tapped one,
                // serialized for the intent extra.
                LegamiCanvasUpdate = Func_Generiche.GetLegamicanvasDocumentoUguali(PublicData.Documento, legame_primo_update, PublicData.List_Canvas, PublicData.List_CanvasElemento);
                string LEGAMI_CANVAS_UPDATE = PublicData.getLegamiCanvasUpdate(LegamiCanvasUpdate);

                Intent intent = new Intent(context, typeof(ac_CanvasOrdineInput));
                intent.PutExtra("CANVAS", CURRENT_CANVAS);
                intent.PutExtra("MODALITA_CANVAS", "MODIFICA");
                intent.PutExtra("LEGAMICANVAS_UPDATE", LEGAMI_CANVAS_UPDATE);

                // The result comes back to the hosting activity with request code 0.
                context.StartActivityForResult(intent, 0);
            }
        }

        /// <summary>
        /// Shows a confirmation dialog whose confirm action runs EliminaCanvas.
        /// </summary>
        private void RichiestaConfermaEliminaCanvas()
        {
            FragmentTransaction transaction = context.FragmentManager.BeginTransaction();
            Core.AlertMessage.ShowDialog("Sei sicuro di voler eliminare dall'ordine il canvas selezionato?", transaction, Core.AlertMessage.TipoAlert.Conferma, new EventHandler<DialogClickEventArgs>(EliminaCanvas));
        }

        /// <summary>
        /// Clears InModifica, removes every document row whose LegameCanvas is in
        /// LegamiCanvasUpdate, then saves the temporary document. Rows removed before a failed save
        /// stay removed in memory, and the error is shown in a dialog.
        /// </summary>
        private void EliminaCanvas(object s, DialogClickEventArgs e)
        {
            InModifica = false;
            try
            {
                foreach (int legame in LegamiCanvasUpdate)
                {
                    PublicData.Documento.STDT_Docrig.RemoveAll(ra => ra.LegameCanvas == legame);
                }

                SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(context);
            }
            catch (Exception ex)
            {
                FragmentTransaction transaction = context.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("Errore durante l'eliminazione del canvas selezionato: " + ex.Message, transaction, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Only clears the edit flag, leaving the document as it was.
        /// </summary>
        private void NonEliminaCanvas(object s, DialogClickEventArgs e)
        {
            InModifica = false;
        }

        /// <summary>
        /// Declared stable although ids are positions.
        /// </summary>
        public override bool HasStableIds
        {
            get { return true; }
        }

        /// <summary>
        /// Every child row, article or canvas element, can be selected.
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
