/*
 * Builds the working state for the order-line input dialog. The constructor reads pricing and
 * display settings from the user's configuration file and replaces PublicData.RigaDocumento. In
 * insert mode it gets a new line from InizializzaRiga; in any other mode it clones the line at
 * indexRowUpdate. It then fills the lists the pickers show: enabled sale reasons, the article's
 * variant values and the sorted notes. The selection handlers read these lists by
 * AlertMessage.OptionSelect, so a list must not change between building a picker and confirming
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using MeldaVia;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The state of the line input dialog of an order and its constructor: the line being edited
    /// (PublicData.RigaDocumento, a new line of the article or a copy of the line at
    /// indexRowUpdate), the choices the dialog offers (reasons, variants, lots, notes) and the
    /// settings it follows. Built like the warehouse's InputArticoloMaga.
    /// </summary>
    public partial class InputArticolo
    {
        // The open dialog: a second one is not opened while this is set (see NewInstance).
        public static InputArticolo frag;
        public static AlertDialog.Builder Dialog;
        public static View view_articolo;
        /// <summary>
        /// Reset to false by every constructor call.
        /// </summary>
        public static bool InCloseDialog;
        // Set while another screen (grid, article card) is open over the dialog.
        public static bool OpenActivityEsterna;

        Context context;
        MAGART articolo;
        TipoInput tipoInput;
        Modalita modalitaRiga;
        /// <summary>
        /// Used only outside insert mode, as the position in PublicData.Documento.STDT_Docrig of
        /// the line to clone.
        /// </summary>
        int indexRowUpdate;
        EventHandler closeDialog;
        bool InserisciReso;

        ViewHolder holder;
        bool inTextChange;
        bool onLoadvariante1;
        bool onLoadvariante2;
        bool disable_causale_index_change;
        bool on_init_causale_index_change;

        /// <summary>
        /// Starts at OK for each new dialog instance.
        /// </summary>
        public Segnalazioni Segnalazione = Segnalazioni.OK;
        string InfoSegnalazione = "";
        string ValoriInformazioni = "";

        // What the fields allowed before a price list or an offer was applied.
        bool EditPrezzoIsEnabled;
        bool EditScontoIsEnabled;
        /// <summary>
        /// ConfermaSelezioneLotto shows the list and discount buttons again only when these are
        /// true; when they are false it leaves the buttons' visibility as it is.
        /// </summary>
        bool BtnListiniIsVisible;
        bool BtnScontiIsVisible;

        List<STDT_Causali> List_Causali = new List<STDT_Causali>();
        List<string> variante1 = new List<string>();
        List<string> variante2 = new List<string>();
        /// <summary>
        /// ConfermaSelezioneLotto reads this list by the picker's selected index and copies the
        /// chosen lot's code and reserved flag into the lot field.
        /// </summary>
        List<lotti> lotti_articolo = new List<lotti>();
        List<prezziArticolo> prezzi_listino = new List<prezziArticolo>();
        /// <summary>
        /// ConfermaSelezioneScontoLista copies the entry at the selected index into the discount
        /// field as it is.
        /// </summary>
        List<string> Lista_Sconti = new List<string>();
        /// <summary>
        /// Filled in the constructor. ConfermaSelezioneNoteCon writes the full DESCRIZIONE into the
        /// note field, not the shortened text.
        /// </summary>
        List<STDO_NOTECON> lista_note_con = new List<STDO_NOTECON>();

        int NumeroDecimali;
        int NumeroDecimaliQta;
        /// <summary>
        /// Also used to format a reserved lot's price, so the price is shown with this many
        /// decimals.
        /// </summary>
        int NumeroDecimaliPrezzi;
        int NumeroDecimaliSconti;
        bool ListaArticoliEstesaVarianti;
        Configurazioni.SommaScontiClientiArticoli SommaScontiCliente;
        bool ScontoListinoBase;
        bool ScontoAssegnaScontoListinoZeroOVuoto;
        int ListinoBasePrezzo0;
        Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati;
        string EtichettaMarginalita = "";
        bool ApplicaSempreOfferta;
        bool DisabilitaPrezzoScontoInApplicaOfferta;
        bool DisablePrezzoFromListinoCustom;
        bool DisablePrezzoFromListinoCustomSconto;
        bool PromozioniListinoComeOfferte;
        bool ConfermaCambioCausaleVendita;
        Configurazioni.ItemFocusPopupArticoloInput ItemFocusPopupArticoloInput;
        List<string> DocumentiDaEscludereDocDaContrFidoGiacMarg = new List<string>();

        // Settings the configuration does not hold: they keep these values.
        bool DisableFormatInputNumber = false;
        bool CalcMarginalitaRigaEnable = false;
        bool DisplayFrequenteTestataInserimentoRiga = false;
        bool DisplayMarginalitàInserimentoRiga = false;
        List<string> DocumentiBloccoPrezzoSconto = new List<string>();
        List<string> DocumentiSbloccoSconto = new List<string>();
        List<string> GruppiBloccaSceltaPrezzoSuPromozioniGenerate = new List<string>();

        MagartManager manager_magart = new MagartManager();

        /// <summary>
        /// PublicData.Documento must be loaded before the dialog is built, because both branches
        /// and the reason lookup read it. Outside insert mode, indexRowUpdate must be a valid index
        /// into its lines, or the indexer throws.
        /// </summary>
        public InputArticolo(Context context, MAGART articolo, TipoInput tipoInput, Modalita modalitaRiga, int indexRowUpdate, EventHandler closeDialog, bool InserisciReso)
        {
            InCloseDialog = false;
            this.context = context;
            this.articolo = articolo;
            this.tipoInput = tipoInput;
            this.modalitaRiga = modalitaRiga;
            this.indexRowUpdate = indexRowUpdate;
            this.closeDialog = closeDialog;
            this.InserisciReso = InserisciReso;

            // Each getter gets the shared PublicData.List_Config by reference together with the
            // user's configuration file name.
            string fileConfig = PublicData.getFileXmlConfigUtente(context);
            NumeroDecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config, fileConfig);
            NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, fileConfig);
            NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, fileConfig);
            NumeroDecimaliSconti = Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, fileConfig);
            ListaArticoliEstesaVarianti = Configurazioni.getEspandiArticoliConVarianti(ref PublicData.List_Config, fileConfig);
            SommaScontiCliente = Configurazioni.getSommaScontiCliente(ref PublicData.List_Config, fileConfig);
            ScontoListinoBase = Configurazioni.getScontoListinoBase(ref PublicData.List_Config, fileConfig);
            ScontoAssegnaScontoListinoZeroOVuoto = Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, fileConfig);
            ListinoBasePrezzo0 = Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, fileConfig);
            VerificaValiditaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, fileConfig);
            EtichettaMarginalita = Configurazioni.getEtichettaRicaricoMargine(ref PublicData.List_Config, fileConfig);
            ApplicaSempreOfferta = Configurazioni.getApplicaSempreOfferta(ref PublicData.List_Config, fileConfig);
            DisabilitaPrezzoScontoInApplicaOfferta = Configurazioni.getDisabilitaPrezzoScontoInApplicaOfferta(ref PublicData.List_Config, fileConfig);
            DisablePrezzoFromListinoCustom = Configurazioni.getDisablePrezzoFromListinoCustom(ref PublicData.List_Config, fileConfig);
            DisablePrezzoFromListinoCustomSconto = Configurazioni.getDisablePrezzoFromListinoCustomSconto(ref PublicData.List_Config, fileConfig);
            PromozioniListinoComeOfferte = Configurazioni.getPromozioniListinoComeOfferte(ref PublicData.List_Config, fileConfig);
            ConfermaCambioCausaleVendita = Configurazioni.getConfermaCambioCausaleVendita(ref PublicData.List_Config, fileConfig);
            ItemFocusPopupArticoloInput = Configurazioni.getDocumentoCompletoPopupArticoloInput(ref PublicData.List_Config, fileConfig);
            DocumentiDaEscludereDocDaContrFidoGiacMarg = Configurazioni.getEscludiDocDaContrFidoGiacMarg(ref PublicData.List_Config, fileConfig);
            // Read as a local because only InizializzaRiga needs it.
            bool InizializzaRigaZero = Configurazioni.getInizializzaRigaZero(ref PublicData.List_Config, fileConfig);

            // The shared working row is replaced on every dialog creation.
            PublicData.RigaDocumento = new STDT_Docrig();
            // Insert mode creates a fresh line for the article; any other mode edits an existing
            // line of the document.
            if (modalitaRiga == Modalita.INSERT)
            {
                string v1 = "";
                string v2 = "";
                // When the extended variant list is on, the passed article's variant values become
                // the line's starting variants. Otherwise InizializzaRiga gets empty strings for
                // both.
                if (ListaArticoliEstesaVarianti)
                {
                    v1 = articolo.Variante1;
                    v2 = articolo.Variante2;
                }
                // Empty lists are passed to InizializzaRiga, and nothing in this constructor reads
                // them afterwards.
                List<STDT_SchedaArticolo> List_SchedaArticolo = new List<STDT_SchedaArticolo>();
                List<STDT_PagSpese> List_PagSpese = new List<STDT_PagSpese>();
                PublicData.RigaDocumento.InizializzaRiga(ref PublicData.Documento, PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_BlackList, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf,
                                                         PublicData.List_ListEvol, PublicData.List_Sconti, PublicData.List_Prodalt, PublicData.List_PagXArt, PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_IvaSc, PublicData.List_IvaRidotta, List_SchedaArticolo, List_PagSpese, articolo.CODICE, NumeroDecimaliPrezzi,
                                                         NumeroDecimaliSconti, NumeroDecimaliQta, v1, v2, SommaScontiCliente, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, InizializzaRigaZero, InserisciReso);

                // InizializzaRiga appends the new line to the document: it is taken off again
                // until the dialog confirms it.
                PublicData.RigaDocumento = PublicData.Documento.STDT_Docrig.Last();
                // RigaDocumento still refers to the removed line, so the dialog goes on editing it
                // while the document's line count is back to what it was before InizializzaRiga.
                PublicData.Documento.STDT_Docrig.Remove(PublicData.Documento.STDT_Docrig.Last());
            }
            else
            {
                // The dialog works on a copy, so cancelling leaves the document unchanged.
                PublicData.RigaDocumento = (STDT_Docrig)PublicData.Documento.STDT_Docrig[indexRowUpdate].Clone();
            }

            // The sale reasons enabled for the destination, the document and the article.
            List_Causali = Func_Generiche.getCausaliVenditaAbilitati(PublicData.List_Config, PublicData.List_CauCliGru, PublicData.Documento.STDT_Destinazione.CODICE, PublicData.RigaDocumento.GruppoMagazzino, PublicData.Documento.CodiceDocumento, PublicData.RigaDocumento.CodiceArticolo);

            // The variants of the article, for the two variant spinners.
            List<MAGART> varianti = manager_magart.GetMagartVarianti(PublicData.RigaDocumento.CodiceArticolo);
            // Empty and null values are dropped, and each value is kept once in order of first
            // appearance. For example, variant pairs (A,X), (A,Y), (B,X) give variante1 [A, B] and
            // variante2 [X, Y].
            variante1 = varianti.Select(v => v.Variante1).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToList();
            variante2 = varianti.Select(v => v.Variante2).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToList();

            // Notes sorted by code; the short text keeps 20 characters and "...".
            lista_note_con = PublicData.List_Notecon.OrderBy(item => item.CODICE).Select(item => new STDO_NOTECON
            {
                CODICE = item.CODICE,
                DESCRIZIONE = item.Descrizione,
                DESCIZIONE_MINI = (item.Descrizione.Length > 20) ? item.Descrizione.Substring(0, 20) + "..." : item.Descrizione
            }).ToList();
        }
    }
}
