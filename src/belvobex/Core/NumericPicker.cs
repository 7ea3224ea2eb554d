/*
 * Shows a quantity as a row of digit wheels in an AlertDialog and turns the wheels back into a
 * decimal when the dialog is cancelled. ShowDialogInput goes through NewInstance, which stores the
 * new fragment in the static frag, and then shows it. OnCreateDialog splits Valore into 15 digits,
 * sets one wheel per digit and hides the wheels beyond NumeroInteri and NumeroDecimali. OnCancel
 * reads the same wheels through the static view_qtaPick, puts the result in Valore, clears
 * PublicData.RigaDocumento and then calls closeDialog.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace belvobex.Core
{
    /// <summary>
    /// Dialog where a quantity is set with up to 15 digit wheels: 10 for the integer part and 5 for
    /// the decimals. The static fields hold the last instance only.
    /// </summary>
    public class NumericPicker : DialogFragment
    {
        Context context;
        /// <summary>
        /// Rebuilt by every OnCreateDialog call, so it holds the builder of the picker created
        /// last.
        /// </summary>
        public static AlertDialog.Builder Dialog;
        /// <summary>
        /// Only the values 1 to 9 hide integer wheels; any other value leaves all ten shown.
        /// </summary>
        private int NumeroInteri;
        /// <summary>
        /// Only the values 0 to 4 hide decimal wheels; 5 or more leaves all five shown.
        /// </summary>
        private int NumeroDecimali;
        /// <summary>
        /// Holds the starting value until OnCancel replaces it with the wheel total; callers read
        /// the result here.
        /// </summary>
        public decimal Valore;
        EventHandler closeDialog;

        /// <summary>
        /// Set by NewInstance and overwritten by each new picker.
        /// </summary>
        public static NumericPicker frag;
        /// <summary>
        /// Set in OnCreateDialog and read in OnCancel. Because it is static, OnCancel reads the
        /// wheels of whichever picker inflated its view last.
        /// </summary>
        public static View view_qtaPick;

        /// <summary>
        /// Only stores the arguments; the view and the wheels are built later, in OnCreateDialog.
        /// </summary>
        public NumericPicker (Context context, EventHandler closeDialog, int NumeroInteri, int NumeroDecimali, decimal Valore)
        {
            this.context = context;
            this.closeDialog = closeDialog;
            this.NumeroInteri = NumeroInteri;
            this.NumeroDecimali = NumeroDecimali;
            this.Valore = Valore;
        }

        /// <summary>
        /// Creates the picker through NewInstance and shows it by committing the given transaction.
        /// </summary>
        public static void ShowDialogInput(Context context, FragmentTransaction ft, EventHandler closeDialog, int NumeroInteri, int NumeroDecimali, decimal Valore)
        {
            NumericPicker dialogFrag = NewInstance(context, closeDialog, NumeroInteri, NumeroDecimali, Valore);
            // The constructor arguments live only in fields, so retaining the instance is what
            // keeps them across a configuration change.
            dialogFrag.RetainInstance = true;
            // With an empty tag, the fragment has no name it can be found by later.
            dialogFrag.Show(ft, "");
        }

        public static NumericPicker NewInstance(Context context, EventHandler _closeDialog, int NumeroInteri, int NumeroDecimali, decimal Valore)
        {
            frag = new NumericPicker(context, _closeDialog, NumeroInteri, NumeroDecimali, Valore);
            //Installa il dialog fragment come UI
            Android.OS.Bundle args = new Android.OS.Bundle();
            // The Bundle stays empty; none of the constructor values are put into it.
            frag.Arguments = args;
            return frag;
        }

        /// <summary>
        /// Formatting with "0.00000" rounds away any digits past the fifth decimal, so 1.234567 is
        /// shown as 1.23457 and comes back that way from OnCancel even if no wheel is moved. A
        /// negative value shows its absolute digits; OnCancel restores the sign.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Builds one char per wheel: the absolute value with five fixed decimals, the decimal
            // point removed, then padded to 15 chars. For example, 12,5 gives "12.50000", then
            // "1250000", then "000000001250000". A value with more than 10 integer digits breaks the
            // digit-per-wheel match.
            string VForm = Math.Abs(Valore).ToString("0.00000", CultureInfo.InvariantCulture).Replace(".", "").PadLeft(15, '0');
            view_qtaPick = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialogo_pick, null);
            view_qtaPick.SetBackgroundColor(Android.Graphics.Color.Azure);
            NumberPicker Val12 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal12);
            // Every wheel spans 0 to 9, so each holds exactly one char of VForm. The first char
            // sets numVal12, the 10^9 place.
            Val12.MaxValue = 9;
            Val12.MinValue = 0;
            Val12.Value = Convert.ToInt16(VForm.Substring(0, 1));
            // When the layout changes, the row is scrolled to the far right so the lowest digits
            // stay in view.
            Val12.LayoutChange+= (object s, View.LayoutChangeEventArgs o) =>
            {
                ((HorizontalScrollView)view_qtaPick.FindViewById(Resource.Id.scrollnumeri)).ScrollTo(1000, 0);
            };
            NumberPicker Val11 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal11);
            Val11.MaxValue = 9;
            Val11.MinValue = 0;
            Val11.Value = Convert.ToInt16(VForm.Substring(1, 1));
            NumberPicker Val10 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal10);
            Val10.MaxValue = 9;
            Val10.MinValue = 0;
            Val10.Value = Convert.ToInt16(VForm.Substring(2, 1));
            NumberPicker Val9 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal9);
            Val9.MaxValue = 9;
            Val9.MinValue = 0;
            Val9.Value = Convert.ToInt16(VForm.Substring(3, 1));
            NumberPicker Val8 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal8);
            Val8.MaxValue = 9;
            Val8.MinValue = 0;
            Val8.Value = Convert.ToInt16(VForm.Substring(4, 1));
            NumberPicker Val7 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal7);
            Val7.MaxValue = 9;
            Val7.MinValue = 0;
            Val7.Value = Convert.ToInt16(VForm.Substring(5, 1));
            NumberPicker Val6 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal6);
            Val6.MaxValue = 9;
            Val6.MinValue = 0;
            Val6.Value = Convert.ToInt16(VForm.Substring(6, 1));
            NumberPicker Val5 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal5);
            Val5.MaxValue = 9;
            Val5.MinValue = 0;
            Val5.Value = Convert.ToInt16(VForm.Substring(7, 1));
            NumberPicker Val4 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal4);
            Val4.MaxValue = 9;
            Val4.MinValue = 0;
            Val4.Value = Convert.ToInt16(VForm.Substring(8, 1));
            NumberPicker Val3 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal3);
            Val3.MaxValue = 9;
            Val3.MinValue = 0;
            Val3.Value = Convert.ToInt16(VForm.Substring(9, 1));
            // Val2 and Val1 take chars 10 and 11, the first and second decimal places; OnCancel
            // weights them 1/10 and 1/100.
            NumberPicker Val2 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal2);
            Val2.MaxValue = 9;
            Val2.MinValue = 0;
            Val2.Value = Convert.ToInt16(VForm.Substring(10, 1));
            NumberPicker Val1 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numVal1);
            Val1.MaxValue = 9;
            Val1.MinValue = 0;
            Val1.Value = Convert.ToInt16(VForm.Substring(11, 1));
            // ValD1 to ValD3 take the last three chars, the third to fifth decimal places.
            NumberPicker ValD1 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numValD1);
            ValD1.MaxValue = 9;
            ValD1.MinValue = 0;
            ValD1.Value = Convert.ToInt16(VForm.Substring(12, 1));
            NumberPicker ValD2 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numValD2);
            ValD2.MaxValue = 9;
            ValD2.MinValue = 0;
            ValD2.Value = Convert.ToInt16(VForm.Substring(13, 1));
            NumberPicker ValD3 = (NumberPicker)view_qtaPick.FindViewById(Resource.Id.numValD3);
            ValD3.MaxValue = 9;
            ValD3.MinValue = 0;
            ValD3.Value = Convert.ToInt16(VForm.Substring(14, 1));

            //Nascondi i picker che non servono... 
            switch (NumeroInteri)
            {
                // Each case hides the 10 - n leftmost integer wheels. For example, NumeroInteri 3
                // hides numVal12 to numVal6 and leaves numVal5, numVal4 and numVal3, the hundreds,
                // tens and units.
                case 1:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    Val9.Visibility = ViewStates.Gone;
                    Val8.Visibility = ViewStates.Gone;
                    Val7.Visibility = ViewStates.Gone;
                    Val6.Visibility = ViewStates.Gone;
                    Val5.Visibility = ViewStates.Gone;
                    Val4.Visibility = ViewStates.Gone;
                    break;
                case 2:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    Val9.Visibility = ViewStates.Gone;
                    Val8.Visibility = ViewStates.Gone;
                    Val7.Visibility = ViewStates.Gone;
                    Val6.Visibility = ViewStates.Gone;
                    Val5.Visibility = ViewStates.Gone;
                    break;
                case 3:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    Val9.Visibility = ViewStates.Gone;
                    Val8.Visibility = ViewStates.Gone;
                    Val7.Visibility = ViewStates.Gone;
                    Val6.Visibility = ViewStates.Gone;
                    break;
                case 4:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    Val9.Visibility = ViewStates.Gone;
                    Val8.Visibility = ViewStates.Gone;
                    Val7.Visibility = ViewStates.Gone;
                    break;
                case 5:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    Val9.Visibility = ViewStates.Gone;
                    Val8.Visibility = ViewStates.Gone;
                    break;
                case 6:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    Val9.Visibility = ViewStates.Gone;
                    break;
                case 7:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    Val10.Visibility = ViewStates.Gone;
                    break;
                case 8:
                    Val12.Visibility = ViewStates.Gone;
                    Val11.Visibility = ViewStates.Gone;
                    break;
                // With 9, only numVal12 is hidden. There is no case for 10, because all ten wheels
                // are already shown.
                case 9:
                    Val12.Visibility = ViewStates.Gone;
                    break;
            }
            // For NumeroDecimali d from 0 to 4, the 5 - d trailing wheels are hidden. With 0, the
            // separator label is hidden too; with 5 or more, all wheels stay.
            switch (NumeroDecimali)
            {
                case 0:
                    view_qtaPick.FindViewById<TextView>(Resource.Id.imgPickDecimali).Visibility = ViewStates.Gone;
                    Val2.Visibility = ViewStates.Gone;
                    Val1.Visibility = ViewStates.Gone;
                    ValD1.Visibility = ViewStates.Gone;
                    ValD2.Visibility = ViewStates.Gone;
                    ValD3.Visibility = ViewStates.Gone;
                    break;
                case 1:
                    Val1.Visibility = ViewStates.Gone;
                    ValD1.Visibility = ViewStates.Gone;
                    ValD2.Visibility = ViewStates.Gone;
                    ValD3.Visibility = ViewStates.Gone;
                    break;
                // With 2 decimals and Valore 1.234, ValD1 is hidden but still holds 4, so OnCancel
                // returns 1.234, not 1.23.
                case 2:
                    ValD1.Visibility = ViewStates.Gone;
                    ValD2.Visibility = ViewStates.Gone;
                    ValD3.Visibility = ViewStates.Gone;
                    break;
                case 3:
                    ValD2.Visibility = ViewStates.Gone;
                    ValD3.Visibility = ViewStates.Gone;
                    break;
                case 4:
                    ValD3.Visibility = ViewStates.Gone;
                    break;
            }
            // A new builder is made on every call, replacing the one left in the static field.
            Dialog = new AlertDialog.Builder(Activity);
            Dialog.SetView(view_qtaPick);
            // Back and taps outside do not cancel the dialog, so OnCancel, where the value is
            // read, runs only when the dialog is cancelled in code.
            Dialog.SetCancelable(false);
            return Dialog.Create();
        }

        /// <summary>
        /// The value is read back when the dialog is cancelled. All 15 wheels are read, hidden ones
        /// too, so their starting digits still count.
        /// </summary>
        public override void OnCancel(Android.Content.IDialogInterface dialog)
        {
            // Weights run from 10^9 for the first wheel down to 1 for numVal3, then 1/10 to
            // 1/100000 for the five decimal wheels. For example, the wheels 000000001250000 give
            // 12.5. The wheels hold the digits only, so the sign of the value shown comes back.
            bool negativo = this.Valore < 0;
            // The m suffix makes this product a decimal: 9 * 1000000000 would overflow int.
            decimal dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal12))).Value * 1000000000m;
            this.Valore = dec;
            // From here the products stay in int, since the largest, 9 * 100000000, is below
            // int.MaxValue, and are then widened to decimal.
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal11))).Value * 100000000;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal10))).Value * 10000000;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal9))).Value * 1000000;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal8))).Value * 100000;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal7))).Value * 10000;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal6))).Value * 1000;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal5))).Value * 100;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal4))).Value * 10;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal3))).Value;
            this.Valore += dec;
            // Dividing by 10m keeps the fraction; integer division would make every decimal wheel
            // worth 0. A wheel at 5 gives 0.5.
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal2))).Value / 10m;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numVal1))).Value / 100m;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numValD1))).Value / 1000m;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numValD2))).Value / 10000m;
            this.Valore += dec;
            dec = ((NumberPicker)(view_qtaPick.FindViewById(Resource.Id.numValD3))).Value / 100000m;
            this.Valore += dec;
            // negativo was taken before Valore was overwritten, so the order matters. For -12.5
            // the wheels give 12.5, which is negated back to -12.5; zero stays positive.
            if (negativo)
                this.Valore = -this.Valore;

            // RigaDocumento is cleared before the caller is notified.
            PublicData.RigaDocumento = null;
            // The base handling runs first, and the caller is notified last, once Valore holds the
            // final value.
            base.OnCancel(dialog);
            // The handler is called with a null sender and must not be null; the caller reads the
            // result from Valore.
            closeDialog(null, null);
        }
    }
}
