// Stand-in for Android (the phone and its OS): Android.Widget, only the members the app calls.
// Widgets keep plain state (text, checked, selection, adapter) and fire their events; adapters do their real work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    /// <summary>
    /// Typing and Enter go through TextView's internal Type and PressEnter, and Type ends in the
    /// Text setter, which raises the before, on and after text events in that order. Setting
    /// Checked to true on a button whose parent is a RadioGroup makes the group clear its other
    /// RadioButtons and record the new id. AutoCompleteTextView runs its adapter's filter on each
    /// text change once the text reaches Threshold, and PickRow copies the chosen item into the
    /// text before raising ItemClick.
    /// </summary>
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2, MultipleModal = 3 }
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        /// <summary>
        /// The attribute set and default style are ignored here, so XML attributes never reach the
        /// widget, whereas Android applies them when it inflates the view.
        /// </summary>
        public TextView(Context context, IAttributeSet attrs) : base(context) { }
        public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }

        string text = "";
        List<ITextWatcher> watchers;
        IInputFilter[] filters = new IInputFilter[0];

        /// <summary>Setting the text fires the text-change events, as it does on the phone.</summary>
        public virtual string Text
        {
            get => text;
            set
            {
                value ??= "";
                string old = text;
                var oldSeq = new SpannedString(old);
                foreach (var w in Watchers()) w.BeforeTextChanged(oldSeq, 0, old.Length, value.Length);
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
                text = value;
                var seq = new SpannedString(value);
                foreach (var w in Watchers()) w.OnTextChanged(seq, 0, old.Length, value.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
                foreach (var w in Watchers()) w.AfterTextChanged(seq);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(seq));
            }
        }
        List<ITextWatcher> Watchers() => watchers == null ? new List<ITextWatcher>() : watchers.ToList();
        public void SetText(string value, BufferType type) => Text = value;
        public string Hint { get; set; }
        public string Error { get; set; }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public GravityFlags Gravity { get; set; }
        public float TextSize { get; set; } = 14;
        /// <summary>
        /// The unit is ignored and the size is stored as given, while Android converts it to pixels
        /// by the unit and TextSize then reports pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public void SetTextColor(Color color) => CurrentTextColor = color;
        /// <summary>
        /// These setters have empty bodies and change no state here, unlike Android, where they
        /// apply the style, the single-line mode and the width or height.
        /// </summary>
        public void SetTextAppearance(Context context, int resId) { }
        public Typeface Typeface { get; set; }
        public void SetSingleLine(bool singleLine) { }
        public void SetWidth(int px) { }
        public void SetHeight(int px) { }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public void SetFilters(IInputFilter[] filters) => this.filters = filters ?? new IInputFilter[0];

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        IOnEditorActionListener editorActionListener;

        /// <summary>What a person types: the input filters have their say, then the text is set.</summary>
        internal void Type(string typed)
        {
            string result = typed;
            foreach (var f in filters)
            {
                var r = f.FilterFormatted(new SpannedString(result), 0, result.Length, new SpannedString(Text), 0, Text.Length);
                if (r != null) result = r.ToString();
            }
            RequestFocus();
            Text = result;
        }

        /// <summary>The Enter key: the editor action first, then key listeners.</summary>
        internal bool PressEnter()
        {
            var action = ImeOptions == 0 ? Android.Views.InputMethods.ImeAction.Done : ImeOptions;
            var e = new KeyEvent(KeyEventActions.Down, Keycode.Enter);
            if (EditorAction != null)
            {
                var args = new EditorActionEventArgs(false, action, e);
                EditorAction(this, args);
                if (args.Handled) return true;
            }
            if (editorActionListener != null && editorActionListener.OnEditorAction(this, action, e)) return true;
            bool r = DispatchKey(e);
            DispatchKey(new KeyEvent(KeyEventActions.Up, Keycode.Enter));
            return r;
        }

        internal override string Describe() => Quote(Text) + (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? " (hint " + Quote(Hint) + ")" : "") + (Error != null ? " error " + Quote(Error) : "");
        internal static string Quote(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context) { }
        public EditText(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        /// <summary>
        /// The index is stored without checking it against the text length, whereas Android throws
        /// IndexOutOfBoundsException for a position outside the text.
        /// </summary>
        public void SetSelection(int index) { SelectionStart = SelectionEnd = index; }
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SelectAll() { SelectionStart = 0; SelectionEnd = Text.Length; }
    }

    /// <summary>A text field that filters its adapter as text is typed and shows the matches in a drop-down to pick from.</summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { TextChanged += (s, e) => Filtering(); }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : this(context) { }
        public IListAdapter Adapter { get; set; }
        public int Threshold { get; set; } = 2;
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        internal bool DropDownShown;
        void Filtering()
        {
            if (Adapter is IFilterable f && Text.Length >= Threshold) { f.Filter.InvokeFilter(Text); DropDownShown = true; }
            else DropDownShown = false;
        }
        /// <summary>A row of the drop-down picked: its item becomes the text, then ItemClick.</summary>
        internal void PickRow(int position)
        {
            var view = Adapter.GetView(position, null, null);
            long id = Adapter.GetItemId(position);
            DropDownShown = false;
            var item = Adapter.GetItem(position);
            if (item != null) Text = item.ToString();
            DropDownShown = false;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, view, position, id));
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context) { }
        public Button(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
    }

    public abstract class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context) { }
        bool isChecked;
        IOnCheckedChangeListener checkedListener;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                checkedListener?.OnCheckedChanged(this, value);
                if (value && ParentGroup is RadioGroup g) g.ChildChecked(this);
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => checkedListener = l;
        public override bool PerformClick() { Toggle(); base.PerformClick(); return true; }
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context) { }
        /// <summary>A radio button only turns on when tapped.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        internal int ImageResource;
        public void SetImageResource(int resId) { ImageResource = resId; Drawable = new Android.Graphics.Drawables.Drawable { ResourceId = resId }; }
        public void SetImageBitmap(Bitmap bm) { Drawable = new Android.Graphics.Drawables.BitmapDrawable(bm); }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; }
        /// <summary>
        /// No image is loaded from the URI here; the view gets an empty Drawable, while Android
        /// decodes the image the URI points to.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) { Drawable = new Android.Graphics.Drawables.Drawable(); }
        /// <summary>
        /// The scale type is ignored here, while Android uses it to fit the image into the view.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static readonly ScaleType FitCenter = new ScaleType();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        /// <summary>
        /// Progress is stored unclamped here, while Android keeps it between zero and Max.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        internal override string Describe() => Indeterminate ? "" : Progress + "/" + Max;
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class RatingBar : ProgressBar
    {
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context) { }
        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight;
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        IEnumerable<RadioButton> Buttons() => Children.OfType<RadioButton>().ToList();
        internal void ChildChecked(CompoundButton button)
        {
            foreach (var b in Buttons()) if (b != button) b.Checked = false;
            SetChecked(button.Id);
        }
        void SetChecked(int id)
        {
            if (CheckedRadioButtonId == id) return;
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public GravityFlags Gravity;
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// Scrolling does nothing in this stub, unlike Android, which moves the scroll position.
        /// </summary>
        public void ScrollTo(int x, int y) { }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
        public TableLayout(Context context, IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
        }
    }

    public class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context) { }
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }
        /// <summary>
        /// Setting DisplayedChild only stores the number here, while Android wraps an out-of-range
        /// index and shows that child.
        /// </summary>
        public int DisplayedChild { get; set; }
    }

    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context) { }
        public void SetFactory(IViewFactory factory) { if (ChildCount == 0) { AddView(factory.MakeView()); AddView(factory.MakeView()); } }
        public View NextView => GetChildAt(1 - DisplayedChild);
        public interface IViewFactory : Android.Runtime.IJavaObject { View MakeView(); }
    }

    public class ImageSwitcher : ViewSwitcher
    {
        public ImageSwitcher(Context context) : base(context) { }
        public ImageSwitcher(Context context, IAttributeSet attrs) : base(context) { }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { (NextView as ImageView)?.SetImageDrawable(drawable); Flip(); }
        public void SetImageURI(Android.Net.Uri uri) { (NextView as ImageView)?.SetImageURI(uri); Flip(); }
        void Flip() { if (ChildCount == 2) DisplayedChild = 1 - DisplayedChild; }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context) { }
        DateTime date = DateTime.Today;
        IOnDateChangedListener listener;
        public int Year => date.Year;
        /// <summary>0-based, as on the phone.</summary>
        public int Month => date.Month - 1;
        public int DayOfMonth => date.Day;
        public bool CalendarViewShown { get; set; }
        public event EventHandler<DateChangedEventArgs> DateChanged;
        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener) { date = new DateTime(year, monthOfYear + 1, dayOfMonth); listener = onDateChangedListener; }
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var d = new DateTime(year, month + 1, dayOfMonth);
            if (d == date) return;
            date = d;
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
            listener?.OnDateChanged(this, year, month, dayOfMonth);
        }
        internal override string Describe() => date.ToString("yyyy-MM-dd");
        public interface IOnDateChangedListener : Android.Runtime.IJavaObject { void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth); }
        public class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context) { }
        public int Hour { get; set; } = DateTime.Now.Hour;
        public int Minute { get; set; } = DateTime.Now.Minute;
        internal override string Describe() => Hour.ToString("00") + ":" + Minute.ToString("00");
    }

    public class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context) { }
        int value;
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public event EventHandler<ValueChangeEventArgs> ValueChanged;
        public int Value
        {
            get => value;
            // Any set value is kept and raises ValueChanged here, whereas Android's setValue keeps
            // the value within MinValue and MaxValue and does not notify the value-change
            // listener.
            set { int old = this.value; this.value = value; if (old != value) ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, value)); }
        }
        internal override string Describe() => value.ToString();
        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal) { OldVal = oldVal; NewVal = newVal; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
    }

    public class Toast : Java.Lang.Object
    {
        readonly Context context;
        public Toast(Context context) { this.context = context; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        /// <summary>
        /// The text goes straight to Device.ShowToast and Duration is not passed on, while Android
        /// queues the toast and shows it for the short or long time.
        /// </summary>
        public void Show() => Device.ShowToast(Text ?? (View != null ? Device.TextOf(View) : ""));
    }
}
