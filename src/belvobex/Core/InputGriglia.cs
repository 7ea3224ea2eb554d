/*
 * Shows a modal dialog that asks for one decimal value for an article row. It also shows the row's
 * two variants, its price and discount, its lot and, when enabled, the product image.
 * ShowDialogInput creates the fragment through NewInstance, which stores the newest instance in
 * the static frag, and then shows it. OnCreateDialog prices the article through
 * STDT_Docrig.GetPrezzoSconto with settings from the user configuration; when an existing row is
 * passed as Sender, that row's price, discount and lot replace the computed ones. Pressing Enter
 * parses the text into Valore, calls closeDialog with Sender and dismisses the dialog. OnCancel
 * forwards to cancelDialog when one was supplied.
 */
using System;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace belvobex.Core
{
    public class InputGriglia : DialogFragment
    {
        Android.Content.Context context = null;
        /// <summary>
        /// Replaced by a new builder on every OnCreateDialog call, so it refers to the most recent
        /// dialog.
        /// </summary>
        public static AlertDialog.Builder Dialog;

        int NumeroInteri = 0;
        int NumeroDecimali = 0;

        /// <summary>
        /// Holds the initial value and, after Enter, the parsed entry. closeDialog receives only
        /// Sender, so handlers must read the result through a fragment reference such as frag.
        /// </summary>
        public decimal Valore;
        public MAGART articolo;

        /// <summary>
        /// Either null for a new entry or an existing STDT_Docrig row. OnCreateDialog casts it to
        /// that type when it is non-null.
        /// </summary>
        public object Sender;

        EventHandler closeDialog;
        EventHandler cancelDialog;

        public static InputGriglia frag;
        public static Android.Views.View view;

        AnagrafeManager anagrafe_manager = new AnagrafeManager();

        /// <summary>
        /// All state comes from these parameters and lives only in this instance. Nothing is
        /// written to Arguments.
        /// </summary>
        public InputGriglia(Android.Content.Context context, EventHandler closeDialog, EventHandler cancelDialog, int NumeroInteri, int NumeroDecimali, decimal Valore, MAGART articolo, object Sender)
        {
            this.context = context;
            this.closeDialog = closeDialog;
            this.cancelDialog = cancelDialog;

            this.articolo = articolo;
            this.NumeroInteri = NumeroInteri;
            this.NumeroDecimali = NumeroDecimali;
            this.Valore = Valore;
            this.Sender = Sender;
        }

        public static void ShowDialogInput(Android.Content.Context context, FragmentTransaction ft, EventHandler closeDialog, EventHandler cancelDialog, int NumeroInteri, int NumeroDecimali, decimal Valore, MAGART articolo, object Sender)
        {
            InputGriglia ddf1 = NewInstance(context, closeDialog, cancelDialog, NumeroInteri, NumeroDecimali, Valore, articolo, Sender);
            // RetainInstance keeps the same fragment object across activity recreation, so the
            // fields set by the constructor, which are not in Arguments, survive.
            ddf1.RetainInstance = true;
            ddf1.Show(ft, "");
        }

        public static InputGriglia NewInstance(Android.Content.Context context, EventHandler _closeDialog, EventHandler _cancelDialog, int NumeroInteri, int NumeroDecimali, decimal Valore, MAGART articolo, object Sender)
        {


            // Every call overwrites the static frag, so it always points to the latest dialog.
            frag = new InputGriglia(context, _closeDialog, _cancelDialog, NumeroInteri, NumeroDecimali, Valore, articolo, Sender);

            var args = new Bundle();
            frag.Arguments = args;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Inflated with no parent and stored in the static view. The background colour is set
            // in code, not in the layout.
            view = LayoutInflater.From(Activity).Inflate(Resource.Layout.DialogInputGriglia, null);

            view.SetBackgroundColor(Android.Graphics.Color.Azure);


            TextView TxtTaglia = (TextView)view.FindViewById(Resource.Id.TxtTaglia);
            TextView TxtPrezzoZE = (TextView)view.FindViewById(Resource.Id.TxtPrezzoZE);
            TextView TxtScontoZE = (TextView)view.FindViewById(Resource.Id.TxtScontoZE);
            

            TxtTaglia.Text = articolo.Variante1 + " - " + articolo.Variante2;


            // Pricing uses the customer of the document currently open in PublicData.
            PELLEDEX.Models.ANAGRAFE anagrafica = anagrafe_manager.GetAnagrafica(PublicData.Documento.CodiceCliente);
            decimal PrezzoUnitario = 0;
            string Sconti = "";
            decimal prezzo_listino_thread = 0;
            bool PrezzoDaApplicare = false;

            int NumeroDecimaliPrezzi = MeldaVia.Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            int NumeroDecimaliSconti = MeldaVia.Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            
            MeldaVia.Configurazioni.SommaScontiClientiArticoli SommaSconti = MeldaVia.Configurazioni.getSommaScontiCliente(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool ScontoListinoBase = MeldaVia.Configurazioni.getScontoListinoBase(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            bool ScontoAssegnaScontoListinoZeroOVuoto = MeldaVia.Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            int ListinoPrezzoZero = MeldaVia.Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            
            
            MeldaVia.Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati = MeldaVia.Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

            bool PrezzoMinimoLocale = false;
            bool PrezzoMinimoServer = false;
            bool PrezzoMinimoServerSuccessivo = false;
            LISTINI_BASE_A_VALIDITA listiniBaseAValidita = null;

            // Fills the ref arguments with the computed price, discounts and flags. Of these
            // outputs, only PrezzoUnitario and Sconti are shown in this dialog.
            MeldaVia.STDT_Docrig.GetPrezzoSconto(PublicData.Documento.CodiceDocumento, articolo, anagrafica,
                PublicData.List_Listini, PublicData.List_ListConf, PublicData.List_ListEvol, PublicData.List_Sconti,
                ref PrezzoUnitario, ref Sconti, ref prezzo_listino_thread, ref PrezzoDaApplicare,
                NumeroDecimaliPrezzi, NumeroDecimaliSconti, SommaSconti, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoPrezzoZero, ref PrezzoMinimoLocale, ref PrezzoMinimoServer, ref PrezzoMinimoServerSuccessivo,PublicData.Documento.DataConsegna, VerificaValiditaListiniPersonalizzati, ref listiniBaseAValidita);



            string TestoPrezzoZE = "Prezzo. " + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), PrezzoUnitario);
            // An empty discount string is shown as "Sconto. 0%". Any other value is shown as
            // received, followed by %.
            string TestoScontoZE = Sconti == "" ? "Sconto. 0%" : "Sconto. " + Sconti + "%";

            String Lotto = "";
            if (Sender!=null)
            {
                // If Sender is not an STDT_Docrig, the cast throws and the catch leaves the
                // computed price and discount texts and an empty lot.
                try
                {
                    MeldaVia.STDT_Docrig docrig = (MeldaVia.STDT_Docrig)Sender;
                    TestoPrezzoZE = "Prezzo. " + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), docrig.PrezzoUnitario);
                    TestoScontoZE = docrig.Sconti == "" ? "Sconto. 0%" : "Sconto. " + docrig.Sconti + "%";

                    Lotto = docrig.Lotto;
                    if (Lotto.Trim().Length>0)
                    {
                        Lotto = "Lotto. " + Lotto;
                    }
                }
                catch 
                {
                }
            }else
            {
                // A temporary row is created only to compute the lot for a new entry, using the
                // current document and the article's code and variants.
                MeldaVia.STDT_Docrig docrig = new MeldaVia.STDT_Docrig();

                MeldaVia.TipoLotto TipoVisualizzazione = docrig.getTipologiaVisualizzazioneLotto(PublicData.Documento.TipoDocumento, PublicData.Documento.CodiceDocumento, 
                                                                                                PublicData.List_Docana, PublicData.List_ModuliConfig);

                docrig.AssegnaLotto(PublicData.Documento, ref docrig, articolo.CODICE, articolo.Variante1, articolo.Variante2, TipoVisualizzazione);
                Lotto = docrig.Lotto;
                // The "Lotto. " prefix is added only when a lot exists, so an empty lot leaves the
                // label blank.
                if (Lotto.Trim().Length > 0)
                {
                    Lotto = "Lotto. " + Lotto;
                }
            }

            TxtPrezzoZE.SetText(TestoPrezzoZE, Android.Widget.TextView.BufferType.Normal);
            TxtScontoZE.SetText(TestoScontoZE, Android.Widget.TextView.BufferType.Normal);


            TextView TxtLotto = (TextView)view.FindViewById(Resource.Id.TxtLotto);
            TxtLotto.SetText(Lotto, Android.Widget.TextView.BufferType.Normal);


            
            bool ShowImage = MeldaVia.Configurazioni.getListeImmagini(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

            ImageView myImage = (ImageView)view.FindViewById(Resource.Id.imgImage);
            if (!ShowImage)
            {
                myImage.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                // Shows a placeholder and clears Tag before the lookup, so until an image is found
                // the click handler sees an empty tag and does nothing.
                myImage.SetImageResource(Resource.Drawable.noimage);

                myImage.Tag = "";

                PublicData.VisualizzazioneImmaginiProdotti((Activity)context, myImage, articolo.CODICE, articolo.Variante1, articolo.Variante2);

                myImage.Click += immagine_articolo_Click;
            }



            EditText EdValore = (EditText)view.FindViewById(Resource.Id.EdValore);

            // Shows a dot as the decimal separator whatever the culture. On Enter the text is
            // read back with the same invariant format.
            EdValore.Text = Valore.ToString(CultureInfo.InvariantCulture);



            EdValore.KeyPress += (object s, View.KeyEventArgs o) =>
            {
                if (o.KeyCode == Android.Views.Keycode.Enter)
                {
                    // Acting only on key-down handles each Enter press once, so the key-up event
                    // cannot close the dialog a second time.
                    if (o.Event.Action == Android.Views.KeyEventActions.Down)
                    {
                        try
                        {
                            // Both the comma and the dot are read as decimal separators.
                            // On a parse failure Valore keeps its previous value, and the dialog
                            // still closes and reports it.
                            Valore = Func_Generiche.ConvertiADecimalDigitato(EdValore.Text);
                        }
                        catch 
                        {
                        }
                        // Runs after the parse attempt, so a failed parse still closes the dialog
                        // and reports the earlier value.
                        closeDialog(Sender, null);
                        Dismiss();
                    }
                }
                else
                {
                    // Keys other than Enter are left unhandled, so the EditText still receives
                    // ordinary typing.
                    o.Handled = false;
                }
            };

            // Tapping the field selects all its text, so the next typed value replaces the old
            // one.
            EdValore.Click += delegate { EdValore.SelectAll(); };


            Dialog = new AlertDialog.Builder(Activity);
            Dialog.SetView(view);
            // Tapping outside the dialog does not close it. It is meant to close through Enter.
            Dialog.SetCancelable(false);

            return Dialog.Create();
        }




        private void immagine_articolo_Click(object sender, EventArgs e)
        {
            // The tag holds a file name only after the image lookup succeeded, and is empty
            // otherwise.
            string nome_file_immagine = ((ImageView)sender).Tag.ToString();

            if (nome_file_immagine.Trim().Length > 0)
            {
                string note = "";


                // The viewer activity receives the tag value as NomeFileImmagine and an empty
                // note.
                Android.Content.Intent intent = new Android.Content.Intent(context, typeof(ac_ImageViewBase));

                intent.PutExtra("NomeFileImmagine", nome_file_immagine);
                intent.PutExtra("Note", note);
                context.StartActivity(intent);
            }
        }

        public override void OnCancel(Android.Content.IDialogInterface dialog)
        {
            // Runs only if a cancel handler was supplied. It receives the same Sender as
            // closeDialog.
            if (cancelDialog != null) cancelDialog(Sender, null);
        }
    }
}
