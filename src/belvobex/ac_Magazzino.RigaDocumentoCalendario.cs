/*
 * Drives an item-entry dialog for a warehouse document, and a separate date-picker dialog. The
 * entry dialog works on the shared row in PublicData.RigaDocumento through the static
 * view_articolo. AggiungiArticolo copies the fields into that row, works out a signal level and
 * colours the view to match. It then saves the row, asks for confirmation first, or refuses.
 * Saving either appends the row to PublicData.Documento or replaces the row at indexRowUpdate,
 * then writes the temporary document. Calendario keeps its picked date in the static dateSelect,
 * which the caller's closeDialog callback reads once the dialog closes.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Locations;
using Android.Views.InputMethods;

using System.Data;
using System.IO;

using belvobex.Core;

namespace belvobex
{
    public partial class ac_Magazzino : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        #region Enum
        /// <summary>
        /// Every member has an explicit integer value, so reordering the members does not change
        /// the numbers they stand for.
        /// </summary>
        public enum TipoDocumentoMagazzino { C = 0, I = 1, X = 2, R = 3, Y = 4 };
        public enum TipoArticoli { TUTTI = 0, INGIACENZA = 1, INGIACENZABOX = 2, VENDUTI = 3, RESI = 4, INDOCUMENTO = 5 };
        #endregion

        /// <summary>
        /// INPUT MAGAZZINO
        /// </summary>
        public partial class InputArticoloMaga : DialogFragment
        {
            #region ENUM/STRUCT
            /// <summary>
            /// Modalità di funzionamento della dialog
            /// </summary>
            public enum Modalita { INSERT = 0, UPDATE = 1, CONSULTA = 2 };
            /// <summary>
            /// Tipo di visualizzazione della dialog
            /// </summary>
            public enum TipoInput { COMPLETO = 0, EASY = 1, ADDROW = 2 };
            /// <summary>
            /// Stato segnalazione di controllo
            /// </summary>
            public enum Segnalazioni { OK = 0, AVVISO = 1, BLOCCO = 2, NON_CONFORME = 3 };
            /// <summary>
            /// Struct lotti
            /// </summary>
            struct lotti
            {
                /// <summary>
                /// The lot field receives lotto when an entry is picked in ConfermaSelezioneLotto,
                /// while the picker list shows valore; the two strings of one entry can differ.
                /// </summary>
                public string lotto;
                public string valore;
            }
            #endregion

            #region Controlli
            #region PULSANTI
            /// <summary>
            /// Aggiunge + 1 qta
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void btnAggiungiQta_Click(object sender, EventArgs e)
            {
                EditText tb = view_articolo.FindViewById<EditText>(Resource.Id.edit_qta_um);
                double qta = Convert.ToDouble(tb.Text);
                qta++;
                tb.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliQta), qta);
            }
            /// <summary>
            /// Toglie - 1 qta
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void btnTogliQta_Click(object sender, EventArgs e)
            {
                // Reads the same main quantity box as the add button; only the field text changes
                // here, and the row picks it up in AggiornaRigaDocumento.
                EditText tb = view_articolo.FindViewById<EditText>(Resource.Id.edit_qta_um);
                double qta = Convert.ToDouble(tb.Text);
                // Subtracts one only when the value is above 1, so a value of 1 stays at 1. A
                // fractional value such as 1.5 is still above 1 and becomes 0.5.
                if (qta > 1)
                {
                    qta--;
                    tb.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliQta), qta);
                }
            }
            /// <summary>
            /// Aggiunge +1 qta nella casella ulteriore
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void btnAggiungiQtaU_Click(object sender, EventArgs e)
            {
                // Same step as the main box, applied to the further quantity box, which
                // AggiornaRigaDocumento copies into QuantitaUlteriore.
                EditText tb = view_articolo.FindViewById<EditText>(Resource.Id.edit_qta_um_prim);
                double qta = Convert.ToDouble(tb.Text);
                qta++;
                tb.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliQta), qta);
            }
            /// <summary>
            /// Toglie -1 qta nella casella ulteriore
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void btnTogliQtaU_Click(object sender, EventArgs e)
            {
                EditText tb = view_articolo.FindViewById<EditText>(Resource.Id.edit_qta_um_prim);
                double qta = Convert.ToDouble(tb.Text);
                // Same guard as the main box: the value changes only when it is above 1.
                if (qta > 1)
                {
                    qta--;
                    tb.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(this.NumeroDecimaliQta), qta);
                }
            }
            #endregion
            #endregion

            #region Gestione ALert

            #region Check chkConfigurable
            /// <summary>
            /// Handles the confirm button of the checkbox alert and writes each checkbox state into
            /// the user's configuration file.
            /// </summary>
            private void ConfermaCheck(object s, DialogClickEventArgs e)
            {
                FragmentTransaction fragmentTransaction = null;
                try
                {
                    // prendo i valori dei checkbox
                    bool[] CheckBox = AlertMessage._CheckCheched;
                    // Indexes 0 to 3 of the array are taken as the price, discount, notes and lot
                    // settings, so the checkboxes must be shown in that same order.
                    MeldaVia.Configurazioni.setDocumentoInputArticoloPrezzo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), CheckBox[0]);
                    MeldaVia.Configurazioni.setDocumentoInputArticoloSconto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), CheckBox[1]);
                    MeldaVia.Configurazioni.setDocumentoInputArticoloNote(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), CheckBox[2]);
                    MeldaVia.Configurazioni.setDocumentoInputArticoloLotto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), CheckBox[3]);

                    // Asks the dialog view to redraw once the settings have been written.
                    view_articolo.Invalidate();
                }
                catch (Exception err)
                {
                    // Any failure while reading the array or writing the configuration is shown as
                    // an error alert, and the dialog stays open.
                    fragmentTransaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(err.Message, fragmentTransaction, AlertMessage.TipoAlert.Errore);
                }
            }
            #endregion

            #region Inserisci riga documento
            /// <summary>
            /// Conferma l'inserimento della riga documento
            /// </summary>
            private void ConfermaInserimentoRigaDocumento(object s, DialogClickEventArgs e)
            {
                try
                {
                    // The save runs first. If it throws, the catch shows the error, keeps the
                    // shared row and leaves the dialog open.
                    this.SalvaRigaDocumento();

                    // The shared row is cleared before the close callback runs, so the callback
                    // finds no row being edited.
                    PublicData.RigaDocumento = null;
                    this.closeDialog(null, null);
                    // The owning activity, when one is set, refreshes its header, which can depend
                    // on the changed rows.
                    if (this.activity_magazzino != null) { this.activity_magazzino.ImpostaDatiTestataMaschera(); }
                    this.Dismiss();
                }
                catch (Exception err)
                {
                    var msg = "Errore durante l'inserimento della riga documento:\r\n" + err.Message;
                    FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, fragmentTransaction, AlertMessage.TipoAlert.Errore);
                }
            }
            private void ConfermaEliminaRigaDocumento(object s, DialogClickEventArgs e)
            {
                try
                {
                    // Raises the static closing flag before the row is removed and the dialog is
                    // dismissed.
                    InputArticoloMaga.InCloseDialog = true;
                    // Removes the row being edited by its index. An index outside the list throws,
                    // and the catch below reports it with nothing else changed.
                    PublicData.Documento.STDT_Docrig.RemoveAt(this.indexRowUpdate);
                    PublicData.RigaDocumento = null;
                    this.closeDialog(null, null);
                    if (this.activity_magazzino != null) { this.activity_magazzino.ImpostaDatiTestataMaschera(); }
                    this.Dismiss();
                    // The temporary document is written only after the removal, so the file no
                    // longer holds the deleted row.
                    SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this.context);
                }
                catch (Exception err)
                {
                    var msg = "Errore durante l'eliminazione della riga documento:\r\n" + err.Message;
                    FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, fragmentTransaction, AlertMessage.TipoAlert.Errore);
                }
            }
            #endregion


            #endregion

            #region Gestione Dialog
            /// <summary>
            /// Aggiunge l'articolo a documento
            /// </summary>
            private void AggiungiArticolo(object sender, EventArgs e)
            {
                try
                {
                    // Order matters: the fields are copied into the row first, then the signal is
                    // computed from that row, then the view is coloured to match it.
                    this.AggiornaRigaDocumento();
                    this.ImpostaSegnalazioni();
                    this.AggiornaViewSegnalazione();

                    // The transaction is opened before the switch and is used only by the two
                    // alert cases.
                    FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                    switch (this.Segnalazione)
                    {
                        // With no signal the row is saved and the dialog closes, the same steps
                        // ConfermaInserimentoRigaDocumento takes.
                        case Segnalazioni.OK:
                            this.SalvaRigaDocumento();
                            PublicData.RigaDocumento = null;
                            this.closeDialog(null, null);
                            if (this.activity_magazzino != null) { this.activity_magazzino.ImpostaDatiTestataMaschera(); }
                            this.Dismiss();
                            break;
                        case Segnalazioni.AVVISO:
                            // With a warning nothing is saved yet; the save happens in
                            // ConfermaInserimentoRigaDocumento only if the user confirms.
                            AlertMessage.ShowDialog(
                                this.InfoSegnalazione + "\r\nSei sicuro di voler procedere con l'inserimento della riga documento?",
                                fragmentTransaction, AlertMessage.TipoAlert.Conferma, this.ConfermaInserimentoRigaDocumento);
                            break;
                        case Segnalazioni.BLOCCO:
                            // A blocking signal saves nothing and leaves the dialog open. Any
                            // other value also falls through with nothing saved.
                            AlertMessage.ShowDialog(
                                this.InfoSegnalazione + "\r\nNon puoi procedere con l'inserimento della riga documento",
                                fragmentTransaction, AlertMessage.TipoAlert.Errore);
                            break;
                    }
                }
                catch (Exception err)
                {
                    var msg = "Errore durante l'inserimento della riga documento:\r\n" + err.Message;
                    FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(msg, fragmentTransaction, AlertMessage.TipoAlert.Errore);
                }
            }
            /// <summary>
            /// Annulla l'aggiunta a documento di un articolo
            /// </summary>
            private void AnnullaAggiungi(object s, EventArgs e)
            {
                // Discards the edit: the shared row is cleared and the dialog closes, without
                // writing to the document or to the temporary file.
                InputArticoloMaga.InCloseDialog = true;

                PublicData.RigaDocumento = null;
                this.closeDialog(null, null);
                this.Dismiss();
            }
            /// <summary>
            /// Elimina dal documento un articolo
            /// </summary>
            private void EliminaRigaDocumento(object sender, EventArgs e)
            {
                // Deletion is never done here directly; it runs only from
                // ConfermaEliminaRigaDocumento once the user confirms.
                string Question = "Sei sicuro di voler eliminare la riga del documento?";
                FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(Question, fragmentTransaction, AlertMessage.TipoAlert.Conferma, this.ConfermaEliminaRigaDocumento);
            }
            #endregion

            #region View
            /// <summary>
            /// Aggiorno la view con il colore relativo alla segnalazione
            /// </summary>
            private void AggiornaViewSegnalazione()
            {
                // The background view takes the colour of the current signal. Values without a
                // case, such as NON_CONFORME, leave the previous colour.
                View frameID = InputArticoloMaga.view_articolo.FindViewById<View>(Resource.Id.View_BackgroundSegna);

                switch (this.Segnalazione)
                {
                    case Segnalazioni.OK:
                        frameID.SetBackgroundResource(Resource.Color.Ok);
                        break;
                    case Segnalazioni.AVVISO:
                        frameID.SetBackgroundResource(Resource.Color.Avviso);
                        break;
                    case Segnalazioni.BLOCCO:
                        frameID.SetBackgroundResource(Resource.Color.Blocco);
                        break;
                }
                InputArticoloMaga.view_articolo.Invalidate();
            }
            #endregion

            #region RigaDocumento
            /// <summary>
            /// Aggiorno la riga del documento
            /// </summary>
            private void AggiornaRigaDocumento()
            {
                EditText TXT_Lotto = InputArticoloMaga.view_articolo.FindViewById<EditText>(Resource.Id.edit_txt_lotto);
                // Line breaks are stripped from the lot text, so "AB12\n" is stored as "AB12".
                PublicData.RigaDocumento.Lotto = TXT_Lotto.Text.Replace("\n", "");

                EditText TXT_Qta = InputArticoloMaga.view_articolo.FindViewById<EditText>(Resource.Id.edit_qta_um);
                // The quantity is overwritten only when the text is a valid decimal. Otherwise the
                // row keeps its previous quantity and no error is raised.
                if (MeldaVia.Func_Generiche.IsDecimal(TXT_Qta.Text))
                {
                    PublicData.RigaDocumento.Quantita = MeldaVia.Func_Generiche.ConvertiADecimalDigitato(TXT_Qta.Text);
                }

                EditText TXT_QtaU = InputArticoloMaga.view_articolo.FindViewById<EditText>(Resource.Id.edit_qta_um_prim);
                // Same rule for the further quantity: text that is not a valid decimal leaves
                // QuantitaUlteriore unchanged.
                if (MeldaVia.Func_Generiche.IsDecimal(TXT_QtaU.Text))
                {
                    PublicData.RigaDocumento.QuantitaUlteriore = MeldaVia.Func_Generiche.ConvertiADecimalDigitato(TXT_QtaU.Text);
                }
                // These three calls run after the lot and quantities are copied in, so the
                // saleability check, the stock assignment and the lot check all use the edited
                // values.
                PublicData.RigaDocumento.AggiornaSegnalazioneLottoNonVendibileMagazzino(PublicData.Documento);
                PublicData.RigaDocumento.AssegnaGiacenza(ref PublicData.Documento, ref PublicData.RigaDocumento);
                PublicData.RigaDocumento.verificaLottoValido();

                // The notes are copied as typed, line breaks included, unlike the lot.
                EditText TXT_Note = InputArticoloMaga.view_articolo.FindViewById<EditText>(Resource.Id.edit_txt_note);
                PublicData.RigaDocumento.NoteRiga = TXT_Note.Text;

            }
            #endregion

            #region Lotti
            private void btn_apri_lista_lotti_Click(object sender, EventArgs e)
            {
                FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                // The list shows the valore strings in the same order as lotti_articolo, so the
                // chosen position maps straight back to the matching entry.
                string[] lotti = this.lotti_articolo.Select(se => se.valore).ToArray();
                AlertMessage.ShowDialog("Seleziona il lotto", fragmentTransaction, AlertMessage.TipoAlert.Option, this.ConfermaSelezioneLotto, null, lotti, "");
            }

            private void ConfermaSelezioneLotto(object s, DialogClickEventArgs e)
            {
                // A negative OptionSelect means nothing was chosen, and the lot field is left as
                // it was.
                if (AlertMessage.OptionSelect >= 0)
                {
                    lotti lotto = this.lotti_articolo[AlertMessage.OptionSelect];
                    EditText TXT_Lotto = InputArticoloMaga.view_articolo.FindViewById<EditText>(Resource.Id.edit_txt_lotto);
                    // Only the field text changes here; the row receives the lot the next time
                    // AggiornaRigaDocumento runs.
                    TXT_Lotto.Text = lotto.lotto;
                }
            }
            #endregion

            #region Segnalazioni di controllo
            private void VisualizzaSegnalazioni(object sender, System.EventArgs e)
            {
                // Shows the stored signal text as a notice, and only when there is something to
                // report.
                if (this.Segnalazione != Segnalazioni.OK)
                {
                    FragmentTransaction fragmentTransaction = this.FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(this.InfoSegnalazione, fragmentTransaction, AlertMessage.TipoAlert.Avviso);
                }
            }
            #endregion

            #region Generali
            /// <summary>
            /// Salva la riga documento nel documento temporaneo
            /// </summary>
            public void SalvaRigaDocumento()
            {
                // INSERT appends the row through DocumentoAddRiga, passing the configuration value
                // read by getQtaUlteNonFraz. UPDATE replaces the entry at indexRowUpdate. CONSULTA
                // changes no row.
                switch (this.modalitaRiga)
                {
                    case Modalita.INSERT:
                        MeldaVia.Func_Generiche.DocumentoAddRiga(ref PublicData.Documento, PublicData.RigaDocumento, MeldaVia.Configurazioni.getQtaUlteNonFraz(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this.context)));
                        break;
                    case Modalita.UPDATE:
                        PublicData.Documento.STDT_Docrig[this.indexRowUpdate] = PublicData.RigaDocumento;
                        break;
                }
                // The temporary document is written in every mode, CONSULTA included, after any
                // change to the list.
                SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this.context);
            }
            #endregion
      }
        #region CHIAMANTE
        /// <summary>
        /// Indica chi manda la chiamata (di documenti in caso di valorizzazione prezzi)
        /// </summary>
        public enum CHIAMANTE { DOCUMENTO = 0, ALTRO = 1, EDITOR = 2 };
        #endregion
    }
    #region Calendario

    /// <summary>
    /// Date-picker dialog. Its state lives in static fields, so each new instance overwrites the
    /// values left by the one before.
    /// </summary>
    public class Calendario : DialogFragment, DatePicker.IOnDateChangedListener
    {
        #region Variabili
        /// <summary>
        /// Uso il flag per sapere se sto chiudendo
        /// </summary>
        public static bool InCloseDialog;
        /// <summary>
        /// Stays null until OK is pressed. The constructor resets it, so inside the closeDialog
        /// callback null means cancel or back, and a value means a date was chosen.
        /// </summary>
        public static DateTime? dateSelect;
        private Context context;
        private DateTime date;
        /// <summary>
        /// Static builder, replaced each time OnCreateDialog runs.
        /// </summary>
        public static AlertDialog.Builder Dialog;
        private System.EventHandler closeDialog;
        public static Calendario frag = null;
        /// <summary>
        /// Static inflated layout, read by the OK handler and by SetLabelGiorno, so it must be set
        /// before either of them runs.
        /// </summary>
        public static View view_calendar = null;
        #endregion

        #region Costruttore
        /// <summary>
        /// Stores the callback and the starting date, and clears both the closing flag and any date
        /// left by an earlier dialog.
        /// </summary>
        public Calendario(Context context, System.EventHandler closeDialog, DateTime date)
        {
            Calendario.InCloseDialog = false;

            this.context = context;
            this.closeDialog = closeDialog;
            this.date = date;
            Calendario.dateSelect = null;
        }
        #endregion

        #region Gestione custom dialog
        /// <summary>
        /// Apre una dialog per visualizzare un calendario
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="ft">The fragment transaction.</param>
        /// <param name="closeDialog">The close dialog.</param>
        /// <param name="date">The date.</param>
        public static void ShowDialogInput(Context context, FragmentTransaction ft, System.EventHandler closeDialog, DateTime date)
        {
            Calendario dialogFragment = NewInstance(context, closeDialog, date);
            // A retained instance is kept across configuration changes, so the context, callback
            // and date passed to the constructor survive a rotation.
            dialogFragment.RetainInstance = true;
            dialogFragment.Show(ft, "Seleziona Data");
        }

        public static Calendario NewInstance(Context context, System.EventHandler _closeDialog, DateTime date)
        {
            Calendario.frag = new Calendario(context, _closeDialog, date);
            // The arguments bundle is empty; all inputs travel through the constructor.
            Bundle args = new Bundle();
            Calendario.frag.Arguments = args;
            return Calendario.frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Calendario.view_calendar = LayoutInflater.From(this.Activity).Inflate(Resource.Layout.calendar, null);


            DatePicker datepicker = Calendario.view_calendar.FindViewById<DatePicker>(Resource.Id.calView);
            // Android DatePicker months start at 0, so March (3) is passed as 2. This instance is
            // registered to receive every date change.
            datepicker.Init(date.Year, date.Month - 1, date.Day, this);


            if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.SMARTPHONE)
            {
                // On smartphones the picker hides its calendar view.
                datepicker.CalendarViewShown = false;
            }

            // Must run after view_calendar is assigned, because the label is looked up in that
            // view.
            this.SetLabelGiorno();

            Calendario.view_calendar.FindViewById<Button>(Resource.Id.btnCalenOk).Click += button_ok_Click;
            Calendario.view_calendar.FindViewById<Button>(Resource.Id.btnCalenAnnulla).Click += button_annulla_Click;
    
            Calendario.Dialog = new AlertDialog.Builder(this.Activity);
            Calendario.Dialog.SetTitle("Seleziona Data");
            Calendario.Dialog.SetView(Calendario.view_calendar);
            // The builder marks the dialog as not cancelable, so it is closed through the two
            // buttons.
            Calendario.Dialog.SetCancelable(false);
            return Calendario.Dialog.Create();
        }
        #endregion

        #region Bottoni
        void button_ok_Click(object sender, EventArgs e)
        {
            DatePicker datepicker = Calendario.view_calendar.FindViewById<DatePicker>(Resource.Id.calView);

            // Builds the picked date as year-month-day text with the month moved back to 1-based,
            // so month index 0 becomes "1". Convert.ToDateTime then parses it with the current
            // culture.
            Calendario.dateSelect = Convert.ToDateTime(datepicker.Year.ToString() + "-" + ((datepicker.Month + 1).ToString() + "-" + datepicker.DayOfMonth.ToString()));
            // dateSelect is set before the callback, so the caller can already read it inside the
            // callback.
            this.closeDialog(null,null);
            this.Dismiss();
        }

        void button_annulla_Click(object sender, EventArgs e)
        {
            // Cancel leaves dateSelect null, so the caller can tell this case apart from OK.
            this.closeDialog(null, null);
            this.Dismiss();
        }
        #endregion

        #region Eventi
        public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Keeps this.date in step with the picker, using the same 1-based month conversion, so
            // the label shows the weekday of the day just picked.
            this.date = Convert.ToDateTime(year.ToString() + "-" + ((monthOfYear + 1).ToString() + "-" + dayOfMonth.ToString()));
            this.SetLabelGiorno();
        }
        #endregion

        #region Funzioni di appoggio
        private void SetLabelGiorno()
        {
            TextView txt = Calendario.view_calendar.FindViewById<TextView>(Resource.Id.txt_day);
            string giorno = "";
            // Turns the weekday into its Italian name, which the label writes before the date in
            // dd/MM/yyyy form.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    giorno = "Lunedì";
                    break;
                case DayOfWeek.Tuesday:
                    giorno = "Martedì";
                    break;
                case DayOfWeek.Wednesday:
                    giorno = "Mercoledì";
                    break;
                case DayOfWeek.Thursday:
                    giorno = "Giovedì";
                    break;
                case DayOfWeek.Friday:
                    giorno = "Venerdì";
                    break;
                case DayOfWeek.Saturday:
                    giorno = "Sabato";
                    break;
                case DayOfWeek.Sunday:
                    giorno = "Domenica";
                    break;
            }

            txt.Text = giorno+" "+ this.date.ToString("dd/MM/yyyy");
        }
        #endregion

        #region Chiudi form con pulsante indietro
        /// <summary>
        /// When back button of the phone is pressed it closes the dialog
        /// </summary>
        /// <see cref="Android.App.DialogFragment.OnCancel"/>
        public override void OnCancel(Android.Content.IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // The back button reaches the same callback as Annulla, with dateSelect still null.
            this.closeDialog(null, null);
        }
        #endregion
    }
    #endregion
}
