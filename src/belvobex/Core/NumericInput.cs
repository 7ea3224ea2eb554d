/*
 * Shows a modal numeric input dialog: OnCreateDialog inflates the layout and fills the edit field
 * with Valore, formatted to NumeroDecimali decimals. On an Enter key-down it stores the parsed
 * text back into Valore, invokes closeDialog with Sender and dismisses; cancelling invokes
 * cancelDialog instead. The static frag, view_qta and Dialog fields hold whatever the latest
 * NewInstance and OnCreateDialog produced, so a second dialog overwrites them. OnCreateView uses
 * view_qta, so it depends on OnCreateDialog having run first.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using MeldaVia;

namespace belvobex.Core
{
    public class NumericInput : DialogFragment
    {
        Context context;
        /// <summary>
        /// Static, so it is shared by every instance and replaced on each OnCreateDialog call.
        /// </summary>
        public static AlertDialog.Builder Dialog;
        private int NumeroInteri;
        private int NumeroDecimali;
        /// <summary>
        /// The closeDialog handler reads this after Enter to get the result typed by the user.
        /// </summary>
        public decimal Valore;
        /// <summary>
        /// Passed unchanged as the sender argument of both callbacks, so the caller can tell which
        /// field the dialog was editing.
        /// </summary>
        public object Sender;
        EventHandler closeDialog;
        EventHandler cancelDialog;

        public static NumericInput frag;
        public static View view_qta;

        public NumericInput(Context context, EventHandler closeDialog, EventHandler cancelDialog, int NumeroInteri, int NumeroDecimali, decimal Valore, object Sender)
        {
            this.context = context;
            this.closeDialog = closeDialog;
            this.cancelDialog = cancelDialog;
            this.NumeroInteri = NumeroInteri;
            this.NumeroDecimali = NumeroDecimali;
            this.Valore = Valore;
            this.Sender = Sender;
        }

        public static void ShowDialogInput(Context context, FragmentTransaction ft, EventHandler closeDialog, EventHandler cancelDialog, int NumeroInteri, int NumeroDecimali, decimal Valore, object Sender)
        {
            NumericInput dialogFrag = NewInstance(context, closeDialog, cancelDialog, NumeroInteri, NumeroDecimali, Valore, Sender);
            // RetainInstance keeps this fragment object when the activity is re-created, so the
            // context, callbacks and Valore set by the constructor survive a configuration change.
            dialogFrag.RetainInstance = true;
            dialogFrag.Show(ft, "");
        }

        public static NumericInput NewInstance(Context context, EventHandler _closeDialog, EventHandler _cancelDialog, int NumeroInteri, int NumeroDecimali, decimal Valore, object Sender)
        {
            frag = new NumericInput(context, _closeDialog, _cancelDialog, NumeroInteri, NumeroDecimali, Valore, Sender);
            //Installa il dialog fragment come UI
            Android.OS.Bundle args = new Android.OS.Bundle();
            // The Bundle carries no values; all of the dialog's state lives in the fields set by
            // the constructor.
            frag.Arguments = args;
            return frag;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Stored in the static view_qta because OnCreateView needs the same view to request
            // focus and show the keyboard.
            view_qta = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialogo_qta, null);
            view_qta.SetBackgroundColor(Android.Graphics.Color.Azure);
            View v = view_qta;
            EditText EdValore = (EditText)v.FindViewById(Resource.Id.Ed_DialogQta);
            // GetFormatoDecimaliZero supplies the format string for NumeroDecimali digits, and
            // Valore is formatted into it as the starting text.
            EdValore.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimali), Valore);
            EdValore.KeyPress += (object s, View.KeyEventArgs o) =>
            {
                // Keys other than Enter are marked unhandled so the EditText still inserts them.
                // Enter is acted on only on key-down, so the matching key-up does not fire
                // closeDialog a second time.
                if (o.KeyCode.Equals(Keycode.Enter))
                {
                    if (o.Event.Action == KeyEventActions.Down)
                    {
                        //Registro il valore
                        try
                        {
                            // The comma or the dot is the decimal separator, whatever the
                            // device culture. If parsing fails, Valore keeps its previous value
                            // and the dialog still closes.
                            Valore = Func_Generiche.ConvertiADecimalDigitato(EdValore.Text);
                        }
                        catch { }
                        //Questo evento su Desktop è azionato dalla view principale
                        closeDialog.Invoke(Sender, null);
                        Dismiss();
                    }
                }
                else
                    o.Handled = false;
            };
            // Selecting all text on tap lets a new number replace the prefilled value instead of
            // being appended to it.
            EdValore.Click += (object s, EventArgs o) =>
            {
                EdValore.SelectAll();
            };
            Dialog = new AlertDialog.Builder(Activity);
            Dialog.SetView(view_qta);
            Dialog.SetCancelable(false);
            return Dialog.Create();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The keyboard is forced open on every device type except F4SP, using the view that
            // OnCreateDialog built.
            if (PublicData.tipoDispositivo != PublicData.TipoDispositivo.F4SP)
            {
                view_qta.RequestFocus();
                InputMethodManager imm = view_qta.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
                imm.ShowSoftInput(view_qta, ShowFlags.Forced);
                imm.ToggleSoftInput(ShowFlags.Forced, 0);
            }
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnCancel(Android.Content.IDialogInterface dialog)
        {
            // cancelDialog may be null, so cancelling without a handler does nothing.
            if (cancelDialog != null)
                cancelDialog.Invoke(Sender, null);
        }
    }
}
