/*
 * Builds and shows Android alert dialogs of several kinds: a plain message, OK/Cancel, yes/no,
 * text entry, text entry under a message, a single-choice list and a multi-choice list. Callers go
 * through ShowDialog. It picks a fragment tag and builds the fragment with NewInstance, which puts
 * the title and message in the Arguments bundle and the handlers and options in fields. It then
 * shows the fragment through the given transaction. OnCreateDialog later reads the bundle and
 * picks an icon attribute and a builder chain by kind and font type. List choices and typed text
 * are kept in the static OptionSelect, _CheckCheched and text_entry_view, which the positive
 * handler reads after the click, and each new dialog of that kind overwrites them.
 */
using System;
using System.Linq;
using System.Text;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Media;
using Android.Graphics;

namespace belvobex.Core
{
    /// <summary>
    /// Only the title and message travel in the Arguments bundle. The handlers, option values and
    /// text and font types live in instance fields filled by the constructor.
    /// </summary>
    public class AlertMessage : DialogFragment
    {
        
        /// <summary>
        /// Handed to the builder's positive button; _eventNegative goes to the negative button and
        /// is also invoked from OnCancel.
        /// </summary>
        private EventHandler<DialogClickEventArgs> _eventPositive;
        private EventHandler<DialogClickEventArgs> _eventNegative;
        /// <summary>
        /// Label of the neutral button. Only Text and TextAndMessage use it, and only when it is
        /// not blank after trimming and _eventAnotherButton is set.
        /// </summary>
        private string _anotherButton;
        private EventHandler<DialogClickEventArgs> _eventAnotherButton;
        private EventHandler<DialogKeyEventArgs> _eventKeyDown;
        private TipoAlert _tipoAlert;
        /// <summary>
        /// Row labels for the Option and CheckBox lists.
        /// </summary>
        private string[] _valoriOption;
        private TextType _text_type;
        private FontType _font_type;
        /// <summary>
        /// Static and shared. The constructor replaces it only for CheckBox dialogs, so other kinds
        /// leave the last array in place. Because the caller's array reference itself is stored,
        /// ticks written by MultiListClicked show up in the caller's array.
        /// </summary>
        public static bool[] _CheckCheched;
        /// <summary>
        /// Starting text of the edit box for Text and TextAndMessage, and the label to preselect
        /// for Option.
        /// </summary>
        private string _valoreOption;

        /// <summary>
        /// Static and set by each Text or TextAndMessage dialog to its inflated layout, so the
        /// positive handler can find the edit box with id edt through it.
        /// </summary>
        public static View text_entry_view;
        /// <summary>
        /// Shared by every instance. It is -1 when nothing is chosen, 0 or more for the chosen
        /// index. Each new Option dialog sets it in OnCreateDialog; other dialogs, and an Option
        /// dialog recreated from its saved state, leave it as it is.
        /// </summary>
        public static int OptionSelect;

        /// <summary>
        /// Text, Option and CheckBox use the message as the dialog title and show no icon;
        /// TextAndMessage puts the message inside the layout instead.
        /// </summary>
        public enum TipoAlert
        {
            Errore,
            Avviso,
            Successo,
            Conferma,
            Domanda,
            Text,
            TextAndMessage,
            Option,
            CheckBox
        }

        /// <summary>
        /// NUMBER switches the edit box to signed decimal input aligned right; NONE and TEXT leave
        /// the layout's own settings.
        /// </summary>
        public enum TextType 
        {
            NONE,
            TEXT,
            NUMBER
        }

        /// <summary>
        /// MONOSPACE replaces the builder's message with a 16sp monospace TextView that has
        /// 20-pixel padding.
        /// </summary>
        public enum FontType
        {
            DEFAULT,
            MONOSPACE
        }

        public AlertMessage()
        {
        }

        public AlertMessage(TipoAlert tipoAlert, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative,string anotherButton, EventHandler<DialogClickEventArgs> eventAnotherButton,string[] ValoriOption, string ValoreOption,bool[] CheckChecked, TextType text_type, FontType font_type)
        {
            _tipoAlert = tipoAlert;
            _eventPositive = eventPositive;
            _eventNegative = eventNegative;
            _anotherButton = anotherButton;
            _eventAnotherButton = eventAnotherButton;
            _valoriOption = ValoriOption;
            _valoreOption = ValoreOption;
            // Non-CheckBox dialogs skip this so they do not wipe the array of a CheckBox dialog.
            if (tipoAlert == TipoAlert.CheckBox)
            {
                _CheckCheched = CheckChecked;
            }
            _text_type = text_type;
            _font_type = font_type;
        }

        public static void ShowDialog(string Messaggio, FragmentTransaction ft, TipoAlert tipoAlert = TipoAlert.Errore, EventHandler<DialogClickEventArgs> ok_click = null, EventHandler<DialogClickEventArgs> eventNegative = null, string[] dropItems = null, string dropSelectIdItem = null, bool[] CheckChecked = null, TextType text_type = TextType.NONE, FontType fontType = FontType.DEFAULT)
        {
            // Passes an empty neutral label and no handler, so Text dialogs opened this way get
            // only OK and Cancel.
            ShowDialog(Messaggio, ft, tipoAlert, ok_click, eventNegative, "",  null, dropItems, dropSelectIdItem, CheckChecked,  text_type, fontType);
        }

        public static void ShowDialog(string Messaggio,FragmentTransaction ft, TipoAlert tipoAlert, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string anotherButton, EventHandler<DialogClickEventArgs> eventAnotherButton, string[] ValoriOption, string ValoreOption, bool[] CheckChecked, TextType text_type, FontType font_type = FontType.DEFAULT)
        {
            // The tag is both the fragment tag and the title. Option and CheckBox keep the empty
            // tag; Text uses the message itself, which OnCreateDialog also uses as its title.
            string tag="";
            switch (tipoAlert)
            {
                case TipoAlert.Avviso:
                    tag = "Avviso";
                    break;
                case TipoAlert.Conferma:
                    tag = "Conferma";
                    break;
                case TipoAlert.Domanda:
                    tag = "Domanda";
                    break;
                case TipoAlert.Errore:
                    tag = "Errore";
                    break;
                case TipoAlert.Successo:
                    tag = "Successo";
                    break;
                case TipoAlert.Text:
                    tag = Messaggio;
                    break;
                case TipoAlert.TextAndMessage:
                    tag = "Richiesta";
                    break;
            }

            DialogFragment newFragment = AlertMessage.NewInstance(tag, Messaggio, tipoAlert, eventPositive, eventNegative,anotherButton, eventAnotherButton, ValoriOption,  ValoreOption, CheckChecked, text_type, font_type);
            // The retained fragment object survives activity recreation, and with it the handler
            // and option fields that are not in the bundle.
            newFragment.RetainInstance = true;
            // Any exception from Show is swallowed, so the caller gets no sign that the dialog did
            // not appear.
            try
            {
                newFragment.Show(ft, tag);
            }
            catch (Exception)
            {
            }
        }

        public static AlertMessage NewInstance(string title,string message, TipoAlert tipoAlert, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative,string anotherButton, EventHandler<DialogClickEventArgs> eventAnotherButton, string[] ValoriOption, string ValoreOption, bool[] CheckChecked, TextType text_type, FontType font_type)
        {
            AlertMessage frag = new AlertMessage(tipoAlert, eventPositive, eventNegative,anotherButton, eventAnotherButton, ValoriOption, ValoreOption, CheckChecked, text_type, font_type);
            Bundle args = new Bundle();
            args.PutString("title", title);
            args.PutString("message", message);
            frag.Arguments = args;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Both strings come from the bundle NewInstance filled.
            string messaggio = Arguments.GetString("message");
            string title = Arguments.GetString("title");

            // Stays -1 for Text, Option and CheckBox, whose branches never set an icon.
            int id_icon=-1;

            // The values are passed to SetIconAttribute as attribute ids; Conferma, Domanda and
            // TextAndMessage share one.
            switch (_tipoAlert)
            {
                case TipoAlert.Avviso:
                    id_icon = 2130772003;
                    break;
                case TipoAlert.Conferma:
                    id_icon = 2130772004;
                    break;
                case TipoAlert.Domanda:
                    id_icon = 2130772004;
                    break;
                case TipoAlert.Errore:
                    id_icon = 2130772005;
                    // Plays two tones at full volume on the alarm stream each time an Errore
                    // dialog is created, including after recreation.
                    ToneGenerator toneGen1 = new ToneGenerator(Stream.Alarm, Volume.Max);
                    toneGen1.StartTone(Tone.CdmaAlertNetworkLite, 2000);
                    toneGen1.StartTone(Tone.CdmaAlertCallGuard, 4000);
                    break;
                case TipoAlert.Successo:
                    id_icon = 2130772006;
                    break;
                case TipoAlert.TextAndMessage:
                    id_icon = 2130772004;
                    break;
                case TipoAlert.Option:
                    // Only a freshly created Option dialog resets the shared selection; a
                    // recreated one keeps what the user had tapped.
                    if (savedInstanceState == null)
                        OptionSelect = 0;
                    break;
            }

            // Confirmation dialog: OK and Cancel wired to the positive and negative handlers.
            if (_tipoAlert == TipoAlert.Conferma)
            {
                switch (_font_type)
                {
                    case FontType.DEFAULT:
                        return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetMessage(messaggio).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
                    case FontType.MONOSPACE:
                        TextView message = getMessageMonoSpace(messaggio);
                        return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetView(message).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
                    default:
                        break;
                }
            }

            // Same as Conferma, but with fixed "SI" and "NO" labels.
            if (_tipoAlert == TipoAlert.Domanda)
            {
                switch (_font_type)
                {
                    case FontType.DEFAULT:
                        return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetMessage(messaggio).SetPositiveButton("SI", _eventPositive).SetNegativeButton("NO", _eventNegative).Create();
                    case FontType.MONOSPACE:
                        TextView message = getMessageMonoSpace(messaggio);
                        return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetView(message).SetPositiveButton("SI", _eventPositive).SetNegativeButton("NO", _eventNegative).Create();
                    default:
                        break;
                }
            }

            if (_tipoAlert == TipoAlert.Text)
            {
                // Inflated with no parent and kept in the static field so the edit box can be read
                // later.
                text_entry_view =  LayoutInflater.From(Activity).Inflate(Resource.Layout.EditText, null);

                EditText text_box = (EditText)text_entry_view.FindViewById(Resource.Id.edt);

                if(_valoreOption!=null)
                {
                    text_box.Text = _valoreOption;
                }

                if (_text_type == TextType.NUMBER)
                {
                    // Allows a sign and a decimal point, so input such as "-3.5" can be typed.
                    text_box.InputType = Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.NumberFlagDecimal | Android.Text.InputTypes.ClassNumber;
                    text_box.Gravity = GravityFlags.Right;
                }

                // With the short ShowDialog overload the label is "", so Trim().Length is 0 and
                // the two-button form below is built.
                if ((_anotherButton.Trim().Length > 0) && (_eventAnotherButton!=null))
                {
                    return new AlertDialog.Builder(Activity).SetTitle(messaggio).SetView(text_entry_view).SetNeutralButton(_anotherButton, _eventAnotherButton).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
                }
                else
                {
                    return new AlertDialog.Builder(Activity).SetTitle(messaggio).SetView(text_entry_view).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
                }
            }

            if (_tipoAlert == TipoAlert.TextAndMessage)
            {
                // This layout holds a TextView with id messaggio above the same edt edit box.
                text_entry_view = LayoutInflater.From(Activity).Inflate(Resource.Layout.correction_layout, null);

                TextView messaggio_text = (TextView)text_entry_view.FindViewById(Resource.Id.messaggio);

                messaggio_text.Text = messaggio;

                if (_font_type == FontType.MONOSPACE)
                {

                    // Same styling as getMessageMonoSpace, applied to the layout's own TextView.
                    messaggio_text.Typeface = Typeface.Monospace;
                    messaggio_text.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                    messaggio_text.SetPadding(20, 20, 20, 20);
                }

                EditText text_box = (EditText)text_entry_view.FindViewById(Resource.Id.edt);

                if(_valoreOption != null)
                {
                    text_box.Text = _valoreOption;
                }

                if (_text_type == TextType.NUMBER)
                {
                    text_box.InputType = Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.NumberFlagDecimal | Android.Text.InputTypes.ClassNumber;
                    text_box.Gravity = GravityFlags.Right;
                }

                if ((_anotherButton.Trim().Length > 0) && (_eventAnotherButton != null))
                {
                    // Unlike Text, this form keeps the tag title and the icon.
                    return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetView(text_entry_view).SetNeutralButton(_anotherButton, _eventAnotherButton).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
                }
                else
                {
                    return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetView(text_entry_view).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
                }
            }

            if (_tipoAlert == TipoAlert.Option)
            {
                // The row checked when the list opens is 0 when no value is given. For items
                // {"A","B","C"} and value "B", IndexOf gives 1, so B is checked and a fresh dialog
                // sets OptionSelect to 1.
                Int32 Selezionato = 0;

                if(_valoreOption!=null)
                {
                     Selezionato = _valoriOption.ToList().IndexOf(_valoreOption);
                    if (savedInstanceState == null)
                        OptionSelect = Selezionato;
                }

                // Taps go to ListClicked, which updates OptionSelect. The OK handler is expected
                // to read that field, since the click arguments do not carry the chosen row.
                return new AlertDialog.Builder(Activity).SetTitle(messaggio).SetSingleChoiceItems(_valoriOption, Selezionato, ListClicked).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
            }

            if (_tipoAlert == TipoAlert.CheckBox)
            {
                // The static array supplies the starting ticks and also takes each change from
                // MultiListClicked.
                return new AlertDialog.Builder(Activity).SetTitle(messaggio).SetMultiChoiceItems(_valoriOption,_CheckCheched, MultiListClicked).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).SetNegativeButton(Android.Resource.String.Cancel, _eventNegative).Create();
            }

            // Remaining kinds (Avviso, Errore, Successo) get only an OK button. The negative
            // handler has no button here, but OnCancel still calls it.
            switch (_font_type)
            {
                case FontType.DEFAULT:
                    return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetMessage(messaggio).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).Create();
                case FontType.MONOSPACE:
                    TextView message = getMessageMonoSpace(messaggio);
                    return new AlertDialog.Builder(Activity).SetTitle(title).SetIconAttribute(id_icon).SetView(message).SetPositiveButton(Android.Resource.String.Ok, _eventPositive).Create();
                default:
                    break;
            }

            // Reached only when _font_type holds a value outside both enum members.
            return null;
        }

        /// <summary>
        /// Wraps the message in a 16sp monospace TextView with 20-pixel padding, used in place of
        /// SetMessage.
        /// </summary>
        private TextView getMessageMonoSpace(string message)
        {
            TextView messageText = new TextView(Activity){Text=message,Typeface=Typeface.Monospace};
            messageText.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
            messageText.SetPadding(20, 20, 20, 20);
            return messageText;
        }

        /// <summary>
        /// Runs when the dialog is cancelled rather than closed by a button. The handler gets null
        /// for both sender and arguments, so it must not read e.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            if (_eventNegative != null)
            {
                _eventNegative.Invoke(null, null);
            }
            
        }

        void ListClicked(object sender, DialogClickEventArgs e)
        {
            // e.Which is the tapped row's index within _valoriOption.
            OptionSelect = e.Which;
        }

        void MultiListClicked(object sender, DialogMultiChoiceClickEventArgs e)
        {
            // Writes into the same array the builder shows, indexed by the toggled row.
            _CheckCheched[e.Which] = e.IsChecked;
        }
    }


    /// <summary>
    /// Plays the barcode-success sound outside of any dialog.
    /// </summary>
    public class Suoni
    {
        public static void SuonoBarcodeSuccesso()
        {
            // A new generator on the alarm stream at full volume for each call.
            ToneGenerator toneG = new ToneGenerator(Stream.Alarm, Volume.Max);
            toneG.StartTone(Tone.PropAck, 5000);
            // The release is posted on the main looper after the same 5000 ms the tone lasts, so
            // the generator is freed once the tone ends, whatever thread called this.
            new Handler(Looper.MainLooper).PostDelayed(() => toneG.Release(), 5000);
        }
    }
}
