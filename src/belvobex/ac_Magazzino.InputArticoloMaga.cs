/*
 * Builds the article-entry dialog of the warehouse screen. The constructor prepares a draft
 * document row in PublicData.RigaDocumento: a newly initialized row for an insert, or a clone of
 * an existing row for an edit. It also precomputes the dialog's texts and lists: stock lines,
 * per-lot stock net of the document's other rows, article variants and shortened notes.
 * ShowDialogInput builds the fragment through NewInstance and shows it, after which Android calls
 * OnCreateDialog to build the view and title it from the article record. ImpostaSegnalazioni turns
 * the row's check flags into a severity and a message text.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using belvobex.Core;
using Newtonsoft.Json;
using System;
using Environment = System.Environment;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using MeldaVia;
using static Android.Widget.ExpandableListView;
using static MeldaVia.Configurazioni;
using SearchView = Android.Widget.SearchView;
using Spinner = Android.Widget.Spinner;

namespace belvobex
{
    public partial class ac_Magazzino : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        public partial class InputArticoloMaga : Android.App.DialogFragment
        {
            /// <summary>
            /// Article the dialog was opened for; the constructor replaces this default with the
            /// caller's instance.
            /// </summary>
            private MAGART articolo = new MAGART();
            /// <summary>
            /// Two text lines, general stock and box stock, each a 10-character right-aligned
            /// number followed by its label and a line break.
            /// </summary>
            private string ValoriInformazioni = "";
            /// <summary>
            /// Notes copied from PublicData.List_Notecon, ordered by CODICE, each with a
            /// description shortened to at most 20 characters plus "...".
            /// </summary>
            private List<MeldaVia.STDO_NOTECON> lista_note_con = new List<MeldaVia.STDO_NOTECON>();

            /// <summary>
            /// Variants of the row's article; stays empty unless PublicData.GestioneVarianti is
            /// set.
            /// </summary>
            private List<MAGART> List_MagartVarianti = new List<MAGART>();
            /// <summary>
            /// One entry per lot with the lot code and a display line of its remaining stock.
            /// </summary>
            private List<lotti> lotti_articolo = new List<lotti>();

            /// <summary>
            /// Used both to load the variants and to look up code and description for the dialog
            /// title.
            /// </summary>
            private MagartManager manager_magart = new MagartManager();

            /// <summary>
            /// All work that depends on the document happens here, so PublicData.Documento must
            /// already be loaded; the draft row it leaves in PublicData.RigaDocumento is what
            /// OnCreateDialog and ImpostaSegnalazioni read later.
            /// </summary>
            public InputArticoloMaga(Context context, ac_Magazzino activity_magazzino, MAGART articolo, TipoInput tipoInput, Modalita modalitaRiga, int indexRowUpdate, EventHandler closeDialog,
                                    int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, Boolean ListaArticoliEstesaVarianti, MeldaVia.Configurazioni.SommaScontiClientiArticoli SommaSconti,
                                    Boolean ScontoListinoBase, Boolean InizializzaRigaZero)
            {
                InCloseDialog = false;
                this.context = context;
                this.activity_magazzino = activity_magazzino;
                this.articolo = articolo;
                this.tipoInput = tipoInput;
                this.modalitaRiga = modalitaRiga;
                this.indexRowUpdate = indexRowUpdate;
                this.closeDialog = closeDialog;
                this.NumeroDecimali = NumeroDecimali;
                this.NumeroDecimaliQta = NumeroDecimaliQta;
                this.NumeroDecimaliPrezzi = NumeroDecimaliPrezzi;
                this.NumeroDecimaliSconti = NumeroDecimaliSconti;
                this.ListaArticoliEstesaVarianti = ListaArticoliEstesaVarianti;
                this.SommaScontiCliente = SommaSconti;
                this.ScontoListinoBase = ScontoListinoBase;
                this.InizializzaRigaZero = InizializzaRigaZero;


                // Passed empty to InizializzaRiga, which receives it together with the many
                // PublicData lists.
                List<STDT_SchedaArticolo> List_SchedaArticolo = new List<STDT_SchedaArticolo>();
                // Reset first so no draft from a previous dialog remains; both branches below then
                // assign their own row.
                PublicData.RigaDocumento = new STDT_Docrig();

                if (modalitaRiga == Modalita.INSERT)
                {
                    String variante1 = "";
                    String variante2 = "";
                    // Variants are handed to the row initialization only when the article list is
                    // extended by variant; otherwise both stay empty strings.
                    if (ListaArticoliEstesaVarianti)
                    {
                        variante1 = articolo.Variante1;
                        variante2 = articolo.Variante2;
                    }
                    List<STDT_PagSpese> List_PAgSpese = new List<STDT_PagSpese>();
                    PublicData.RigaDocumento.InizializzaRiga(ref PublicData.Documento, PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_BlackList, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf,
                                                            PublicData.List_ListEvol, PublicData.List_Sconti, PublicData.List_Prodalt, PublicData.List_PagXArt, PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_IvaSc, PublicData.List_IvaRidotta, List_SchedaArticolo,List_PAgSpese, articolo.CODICE, NumeroDecimaliPrezzi,
                                                             NumeroDecimaliSconti, NumeroDecimaliQta, variante1, variante2, SommaScontiCliente, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, InizializzaRigaZero, false);

                    // The code reads the freshly initialized row as the last element of
                    // STDT_Docrig and then takes it off the list, so during an insert the draft
                    // exists only in PublicData.RigaDocumento and not in the document's rows.
                    PublicData.RigaDocumento = PublicData.Documento.STDT_Docrig.Last();
                    PublicData.Documento.STDT_Docrig.Remove(PublicData.Documento.STDT_Docrig.Last());
                }
                else
                {

                    PublicData.RigaDocumento = new STDT_Docrig();
                    // Works on a Clone of the row at indexRowUpdate, so the draft is a separate
                    // instance from the one stored in the document; indexRowUpdate must be a valid
                    // index into STDT_Docrig.
                    PublicData.RigaDocumento = (STDT_Docrig)PublicData.Documento.STDT_Docrig[indexRowUpdate].Clone();
                }

                ValoriInformazioni = "";
                // PadLeft(10) followed by Substring(0, 10) fixes the width: a 7-character number
                // gets three leading spaces, while a 12-character one keeps only its first 10
                // characters.
                ValoriInformazioni = String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimali), PublicData.RigaDocumento.Giacenza).PadLeft(10,' ').Substring(0, 10) + "  GIACENZA";
                ValoriInformazioni = ValoriInformazioni + "\r\n";
                ValoriInformazioni = ValoriInformazioni + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimali), PublicData.RigaDocumento.GiacenzaBox).PadLeft(10, ' ').Substring(0, 10) + "  GIACENZA BOX";
                ValoriInformazioni = ValoriInformazioni + "\r\n";

                // Quantity format used for the per-lot lines below, as opposed to the general
                // NumeroDecimali format used for the stock lines above.
                String formato = Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta);

                // Box check setting from the user's XML configuration; when nonzero, the lot lines
                // gain "MAG " and "BOX " columns.
                ControlliEnum ConfigBloccoGiacenzeBox = getConfigBloccoGiacenzeBox(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
                AbilitaResoMagazzinoCarico = getAbilitaResoMagazzinoCarico(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
                DocumentoMagazzinoNote = getDocumentoMagazzinoNote(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
                //Leggo giacenze per lotto articolo inputato
                MagazzinoManager ma = new MagazzinoManager();
                lotti_articolo = new List<lotti>();


                int inversione_segno = 1; //Se documento carico devo sottrarre il prelevato
                if ((PublicData.Documento.TipoDocumento == "C") || (PublicData.Documento.TipoDocumento == "I") || (PublicData.Documento.TipoDocumento == "X"))
                {
                    inversione_segno = -1; //Se documento scarico devo sommare il prelevato
                }

                //Recupero il consumo a documento
                var RigheMagaGroupByLotto = ma.GetMovimentiMagazzino().Where(RigheMag => RigheMag.CODICE_ARTICOLO == PublicData.RigaDocumento.CodiceArticolo
                                                    && RigheMag.LOTTO.Trim().Length > 0).GroupBy(RigheMag => RigheMag.LOTTO).
                                                        Select(MagaGroup =>
                                                                new
                                                                {
                                                                    lotto = MagaGroup.First().LOTTO,
                                                                    giacenza = MagaGroup.Sum(s => s.Giacenza),
                                                                    giacenzabox = MagaGroup.Sum(s => s.GiacenzaBox),
                                                                    consumo_su_documento = PublicData.Documento.STDT_Docrig.Where(a => a.NumeroRiga != PublicData.RigaDocumento.NumeroRiga
                                                                                                           && a.CodiceArticolo == MagaGroup.First().CODICE_ARTICOLO
                                                                                                           && a.Lotto == MagaGroup.First().LOTTO
                                                                                                           && a.Variante1 == MagaGroup.First().VARIANTE1
                                                                                                           && a.Variante2 == MagaGroup.First().VARIANTE2).Sum(a => a.Quantita * a.SegnoRiga)
                                                                                                           * inversione_segno,
                                                                    consumo_su_documento_box = PublicData.Documento.STDT_Docrig.Where(a => a.NumeroRiga != PublicData.RigaDocumento.NumeroRiga
                                                                                                           && a.CodiceArticolo == MagaGroup.First().CODICE_ARTICOLO
                                                                                                           && a.Lotto == MagaGroup.First().LOTTO
                                                                                                           && a.Variante1 == MagaGroup.First().VARIANTE1
                                                                                                           && a.Variante2 == MagaGroup.First().VARIANTE2).Sum(a => a.Quantita * a.SegnoRiga)
                                                                                                           * inversione_segno
                                                                }).ToList();

                // Each line is a 10-wide stock column and two spaces, then, only when the box
                // check is active, a 10-wide box column and two spaces, and finally the lot code.
                // For example, "MAG 12" is padded to four spaces plus "MAG 12".
                lotti_articolo = RigheMagaGroupByLotto.Select(item => new lotti { lotto = item.lotto, 
                                                                                  valore = ((ConfigBloccoGiacenzeBox != 0 ? ("MAG ") : "") + String.Format(formato, item.giacenza - item.consumo_su_documento)).PadLeft(10, ' ').Substring(0, 10) + "  "
                                                                                            + (ConfigBloccoGiacenzeBox != 0 ? ("BOX " + String.Format(formato, item.giacenzabox - item.consumo_su_documento_box)).PadLeft(10, ' ').Substring(0, 10) + "  " : "")
                                                                                            + item.lotto
                                    }).ToList();

                List_MagartVarianti = new List<MAGART>();
                // Without variant management the list is left as the empty list created just
                // above.
                if (PublicData.GestioneVarianti)
                {
                    List_MagartVarianti = manager_magart.GetMagartVarianti(PublicData.RigaDocumento.CodiceArticolo);
                }

                // Descriptions over 20 characters are cut: a 25-character description becomes its
                // first 20 characters plus "...", 23 in total; shorter ones are kept whole.
                lista_note_con = PublicData.List_Notecon.OrderBy(item => item.CODICE).Select(item => new MeldaVia.STDO_NOTECON
                {
                    CODICE = item.CODICE,
                    DESCRIZIONE = item.Descrizione,
                    DESCIZIONE_MINI = (item.Descrizione.Length > 20) ? item.Descrizione.Substring(0, 20) + "..." : item.Descrizione
                }).ToList();
            }

            /// <summary>
            /// Derives Segnalazione and InfoSegnalazione from the draft row's check flags, so it
            /// must run after PublicData.RigaDocumento has been set or updated.
            /// </summary>
            private void ImpostaSegnalazioni()
            {
                Segnalazione = Segnalazioni.OK;
                if ((PublicData.RigaDocumento.BloccoGiacenze == ControlliEnum.AVVISA) || (PublicData.RigaDocumento.BloccoLottoObbligatorio == ControlliEnum.AVVISA)
                    || PublicData.RigaDocumento.BloccoGiacenzeBox == ControlliEnum.AVVISA)
                {
                    Segnalazione = Segnalazioni.AVVISO;
                }
                // Checked after the warning test so that any BLOCCA flag overrides AVVISO.
                // BloccoLottoNonVendibile takes part only in this blocking test, not in the
                // warning one.
                if ((PublicData.RigaDocumento.BloccoGiacenze == ControlliEnum.BLOCCA) || (PublicData.RigaDocumento.BloccoLottoObbligatorio == ControlliEnum.BLOCCA)
                    || (PublicData.RigaDocumento.BloccoLottoNonVendibile == ControlliEnum.BLOCCA) || PublicData.RigaDocumento.BloccoGiacenzeBox == ControlliEnum.BLOCCA)
                {
                    Segnalazione = Segnalazioni.BLOCCO;
                }

                // Each flag greater than zero appends its own message, and every message is
                // prefixed with a newline, so a non-empty text begins with a line break and lists
                // box stock, stock, lot required and lot not saleable in that order.
                InfoSegnalazione = "";
                if (PublicData.RigaDocumento.BloccoGiacenzeBox > 0)
                {
                    InfoSegnalazione = InfoSegnalazione + Environment.NewLine + "Giacenza BOX Non Sufficiente";
                }
                if (PublicData.RigaDocumento.BloccoGiacenze > 0)
                {
                    InfoSegnalazione = InfoSegnalazione + Environment.NewLine + "Giacenza Non Sufficiente";
                }
                if (PublicData.RigaDocumento.BloccoLottoObbligatorio > 0)
                {
                    InfoSegnalazione = InfoSegnalazione + Environment.NewLine + "Lotto Non Inserito";
                }
                if (PublicData.RigaDocumento.BloccoLottoNonVendibile > 0)
                {
                    InfoSegnalazione = InfoSegnalazione + Environment.NewLine + "Lotto già inserito con check non vendibile diverso";
                }
            }

            /// <summary>
            /// Entry point for callers: builds the fragment with all settings through NewInstance
            /// and shows it under the tag "Articolo" in the given transaction.
            /// </summary>
            public static void ShowDialogInput(Context context, ac_Magazzino activity_magazzino, FragmentTransaction ft, MAGART articolo, TipoInput _tipoInput, Modalita _modalitaRiga, int _indexRowUpdate, EventHandler closeDialog,
                                                int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, Boolean ListaArticoliEstesaVarianti, MeldaVia.Configurazioni.SommaScontiClientiArticoli SommaSconti,
                                                Boolean ScontoListinoBase, Boolean InizializzaRigaZero)
            {
                // Create and show the dialog.
                InputArticoloMaga newFragment = InputArticoloMaga.NewInstance(context, activity_magazzino, articolo, _tipoInput, _modalitaRiga, _indexRowUpdate, closeDialog, NumeroDecimali,
                                                                              NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaSconti,
                                                                              ScontoListinoBase, InizializzaRigaZero);
                // Keeps this fragment instance across activity recreation, so the fields set in
                // the constructor survive a configuration change instead of being lost.
                newFragment.RetainInstance = true;
                newFragment.Show(ft, "Articolo");
            }
            public static InputArticoloMaga NewInstance(Context context, ac_Magazzino activity_magazzino, MAGART articolo, TipoInput _tipoInput, Modalita _modalitaRiga, int _indexRowUpdate, EventHandler _closeDialog,
                                                        int NumeroDecimali, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, Boolean ListaArticoliEstesaVarianti,
                                                        MeldaVia.Configurazioni.SommaScontiClientiArticoli SommaSconti, Boolean ScontoListinoBase, Boolean InizializzaRigaZero)
            {
                // The new instance is also stored in frag before it is returned.
                frag = new InputArticoloMaga(context, activity_magazzino, articolo, _tipoInput, _modalitaRiga, _indexRowUpdate, _closeDialog, NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstesaVarianti, SommaSconti, ScontoListinoBase, InizializzaRigaZero);
                Bundle args = new Bundle();
                // The bundle stays empty because all data travels through the constructor rather
                // than through fragment arguments.
                frag.Arguments = args;
                return frag;
            }
            /// <summary>
            /// Builds the dialog: the content view first, then the title from the article record,
            /// then the window settings.
            /// </summary>
            public override Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                LayoutInflater inflater = LayoutInflater.From(Activity);


                // Must run before view_articolo is used below for the background colour and as the
                // dialog content.
                DesignInputCompleto(inflater);

                Dialog = new Android.App.AlertDialog.Builder(Activity);
                String dscr = "";
                String cod = "";
                // Single quotes in the code are doubled so they stay inside the string literal,
                // e.g. O'K becomes 'O''K'; the variant conditions below are escaped the same way.
                String filtro = "CODICE = '" + PublicData.RigaDocumento.CodiceArticolo.Trim().Replace("'", "''") + "'";
                if (ListaArticoliEstesaVarianti)
                {
                    filtro = filtro + " AND Variante1= '" + PublicData.RigaDocumento.Variante1.Trim().Replace("'", "''") + "'";
                    filtro = filtro + " AND Variante2 = '" + PublicData.RigaDocumento.Variante2.Trim().Replace("'", "''") + "'";
                }
                // Only CODICE and Descrizione are loaded. When nothing matches, cod and dscr stay
                // empty and the title shows just the mode and the separator.
                MAGART art = manager_magart.GetMagartDeferredColumns("CODICE,Descrizione", filtro, "").FirstOrDefault();
                if (art != null && art.CODICE != null)
                {
                    dscr = art.Descrizione;
                    cod = art.CODICE;
                }
                if (modalitaRiga == Modalita.INSERT)
                {
                    Dialog.SetTitle("NUOVO " + cod + " - " + dscr);
                }
                else
                {
                    Dialog.SetTitle("MODIFICA " + cod + " - " + dscr);
                    // The yellow background distinguishes editing an existing row from inserting a
                    // new one.
                    view_articolo.SetBackgroundColor(Android.Graphics.Color.Yellow);
                }

                Dialog.SetView(view_articolo);
                // The dialog cannot be dismissed with back or outside taps, so closing must go
                // through its own controls.
                Dialog.SetCancelable(false);
                AlertDialog editDialog = Dialog.Create();
                // Keeps the soft keyboard open while the dialog is shown, ready for typing
                // quantities.
                editDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

                return editDialog;
            }

        }
    }
}
