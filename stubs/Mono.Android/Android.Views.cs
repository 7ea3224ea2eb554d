// Stand-in for Android (the phone and its OS): Android.Views, only the members the app calls.
// A view keeps plain state (id, visibility, tag, listeners) and fires its events when touched.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17, Start = 8388611, End = 8388613, FillHorizontal = 7, FillVertical = 112, Fill = 119 }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024, ForceNotFullscreen = 2048, Secure = 8192, DimBehind = 2 }

    public enum WindowFeatures { NoTitle = 1, Progress = 2, IndeterminateProgress = 5, ActionBar = 8, CustomTitle = 7 }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }

    public enum Keycode
    {
        Unknown = 0, Home = 3, Back = 4, Call = 5, Endcall = 6,
        Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
        Star = 17, Pound = 18, DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23,
        VolumeUp = 24, VolumeDown = 25, Power = 26, Camera = 27, Clear = 28,
        A = 29, B = 30, C = 31, D = 32, E = 33, F = 34, G = 35, H = 36, I = 37, J = 38, K = 39, L = 40, M = 41, N = 42,
        O = 43, P = 44, Q = 45, R = 46, S = 47, T = 48, U = 49, V = 50, W = 51, X = 52, Y = 53, Z = 54,
        Comma = 55, Period = 56, Tab = 61, Space = 62, Enter = 66, Del = 67, Minus = 69, Menu = 82, Search = 84,
        Escape = 111, ForwardDel = 112, F1 = 131, NumpadEnter = 160
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; x_ = x; y_ = y; }
        readonly float x_, y_;
        public MotionEventActions Action { get; }
        public float GetX() => x_;
        public float GetY() => y_;
    }

    public interface IViewParent : Android.Runtime.IJavaObject
    {
        IViewParent Parent { get; }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public SurfaceOrientation Rotation => (SurfaceOrientation)Device.SettingInt("rotation", 0);
    }

    /// <summary>An activity's or dialog's window: keeps its flags.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Func<View> decor) { this.decor = decor; }
        readonly Func<View> decor;
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }

    /// <summary>A view: plain state and events. Layout files become trees of these.</summary>
    public class View : Java.Lang.Object, Android.Graphics.Drawables.Drawable.ICallback
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyle) : this(context) { }

        public Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();
        public Java.Lang.Object GetTag(int key) => tags.TryGetValue(key, out var t) ? t : null;
        public void SetTag(int key, Java.Lang.Object tag) => tags[key] = tag;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        /// <summary>
        /// Fixed sizes, whatever the layout or content; on Android, Width and Height are the
        /// laid-out size and stay 0 until the first layout pass.
        /// </summary>
        public int Width => 100;
        public int Height => 40;
        public int MeasuredHeight => Height;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        internal Color? BackgroundColor;
        public IViewParent Parent => ParentGroup;
        internal ViewGroup ParentGroup;
        /// <summary>
        /// A new token on every read; on Android this is the token of the window the view is
        /// attached to, and null while the view is not attached.
        /// </summary>
        public IBinder WindowToken => new Binder();
        public bool IsShown => Visibility == ViewStates.Visible && (ParentGroup == null || ParentGroup.IsShown);

        internal static View Focused;
        /// <summary>
        /// Takes focus whatever Focusable, Enabled or Visibility say, and always returns true;
        /// Android refuses focus to a view that is not focusable or not visible, and returns false
        /// then. One static Focused serves every window here, whereas Android keeps focus per
        /// window.
        /// </summary>
        public bool RequestFocus() { var old = Focused; Focused = this; if (old != this) { old?.OnFocus(false); OnFocus(true); } return true; }
        public void ClearFocus() { if (Focused == this) { Focused = null; OnFocus(false); } }
        void OnFocus(bool has)
        {
            FocusChange?.Invoke(this, new FocusChangeEventArgs(has));
            focusListener?.OnFocusChange(this, has);
        }
        internal static View FocusIn(View root) => Focused != null && root is ViewGroup g && g.Contains(Focused) ? Focused : null;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        IOnKeyListener keyListener;
        IOnTouchListener touchListener;
        IOnFocusChangeListener focusListener;
        internal IOnCreateContextMenuListener ContextMenuListener;
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        internal bool HasClickHandler => Click != null || clickListener != null;

        /// <summary>A tap: the view's own reaction first (a check box toggles), then its Click handlers.</summary>
        public virtual bool PerformClick()
        {
            bool handled = HasClickHandler;
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            var e = new LongClickEventArgs(true);
            bool handled = false;
            if (LongClick != null) { LongClick(this, e); handled = e.Handled; }
            if (!handled && longClickListener != null) handled = longClickListener.OnLongClick(this);
            if (!handled && ContextMenuListener != null) handled = ShowContextMenu();
            return handled;
        }

        /// <summary>A key pressed while this view has focus: listeners first, then the view's own reaction.</summary>
        internal virtual bool DispatchKey(KeyEvent e)
        {
            if (KeyPress != null)
            {
                var args = new KeyEventArgs(false, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled) return true;
            }
            return keyListener != null && keyListener.OnKey(this, e.KeyCode, e);
        }

        internal bool DispatchTouch(MotionEvent e)
        {
            if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); if (a.Handled) return true; }
            return touchListener != null && touchListener.OnTouch(this, e);
        }

        public bool ShowContextMenu() => Device.ShowContextMenu(this, null);

        public View FindViewById(int id) => Find(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public View FindViewWithTag(Java.Lang.Object tag) => Find(v => v.Tag != null && v.Tag.Equals(tag));
        internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;

        public void SetBackgroundColor(Color color) { BackgroundColor = color; }
        public void SetBackgroundResource(int resid) { Background = new Android.Graphics.Drawables.Drawable { ResourceId = resid }; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        /// <summary>
        /// These do nothing here, since nothing is drawn or laid out; on Android they schedule a
        /// redraw, schedule a layout pass, measure the view, and draw its background and content.
        /// </summary>
        public void Invalidate() { }
        public void RequestLayout() { }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        public virtual void Draw(Canvas canvas) { }
        public bool Post(Action action) { Device.Post(action); return true; }

        /// <summary>How the host shows this view: "" = nothing of its own.</summary>
        internal virtual string Describe() => "";

        public class MeasureSpec
        {
            /// <summary>
            /// Returns the size alone and drops the mode; Android packs the mode into the top two
            /// bits of the result, so MeasureSpec.GetMode and GetSize can split them again.
            /// </summary>
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size;
        }

        public class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder() { }
            public DragShadowBuilder(View view) { View = view; }
            public View View { get; }
            public virtual void OnDrawShadow(Canvas canvas) { }
        }

        public interface IOnClickListener : Android.Runtime.IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : Android.Runtime.IJavaObject { bool OnLongClick(View v); }
        public interface IOnKeyListener : Android.Runtime.IJavaObject { bool OnKey(View v, Keycode keyCode, KeyEvent e); }
        public interface IOnTouchListener : Android.Runtime.IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnFocusChangeListener : Android.Runtime.IJavaObject { void OnFocusChange(View v, bool hasFocus); }
        public interface IOnCreateContextMenuListener : Android.Runtime.IJavaObject { void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo); }

        public class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public class LayoutChangeEventArgs : EventArgs { }
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException(string message) : base(message) { }
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }

    /// <summary>A view holding other views, in order.</summary>
    public class ViewGroup : View, IViewParent
    {
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context) { }

        internal readonly List<View> Children = new List<View>();
        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child.ParentGroup != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.ParentGroup = this;
            // An index past the end appends the child here; Android appends only for a negative
            // index and throws IndexOutOfBoundsException when the index is greater than the child
            // count.
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
        }
        public virtual void RemoveView(View child) { if (Children.Remove(child)) child.ParentGroup = null; }
        public virtual void RemoveAllViews() { foreach (var c in Children) c.ParentGroup = null; Children.Clear(); }
        public bool Contains(View v) { for (var p = v; p != null; p = p.ParentGroup) if (p == this) return true; return false; }
        internal override View Find(Func<View, bool> match)
        {
            if (match(this)) return this;
            foreach (var c in Children.ToList()) { var f = c.Find(match); if (f != null) return f; }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            public int Width;
            public int Height;
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin, TopMargin, RightMargin, BottomMargin;
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>Builds views from the app's layout files (Resources/layout/NAME.xml).</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Device.Inflate(context, resource, root);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }
    }

    public interface IMenu : Android.Runtime.IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public interface IContextMenu : IMenu
    {
        IContextMenu SetHeaderTitle(string title);
    }

    public interface IContextMenuContextMenuInfo : Android.Runtime.IJavaObject { }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        View ActionView { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
    }

    /// <summary>Reads the app's menu files (Resources/menu/NAME.xml) into a menu.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) => Device.InflateMenu(context, menuRes, menu);
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeMaskAction = 255 }

    /// <summary>The on-screen keyboard: there is none; the person types whole texts.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// These always report success and change nothing; Android returns false when the request
        /// does not apply, for example when the token is not that of the window being served, and
        /// really shows or hides the keyboard.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
        public bool ShowSoftInput(View view, ShowFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Ignores the id and returns an empty animation; Android reads the animation resource and
        /// throws Resources.NotFoundException for an id it does not have.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}
