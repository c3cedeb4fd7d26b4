// Stand-in for Mono.Android's Android.Views namespace: views, view groups, touch events, the window
// and the display. Headless: nothing is drawn or laid out by a screen; a view keeps the settings it is
// given, a measure gives the size asked for, work posted to a view runs on the main looper, and the
// display is a phone's (1080 x 1920 pixels at density 3).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Cancel = 3,
    }

    [Flags]
    public enum SoftInput
    {
        AdjustResize = 0x10,
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 0x11,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = int.MinValue,
    }

    public enum OverScrollMode
    {
        Always = 0,
    }

    public enum ScrollbarStyles
    {
        InsideInset = 0x1000000,
    }

    public interface IViewParent : IJavaObject
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>
    /// The window manager of the one display.
    /// </summary>
    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    [Register("android/view/Display", DoNotGenerateAcw = true)]
    public partial class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = 1080;
            outMetrics.HeightPixels = 1920;
            outMetrics.Density = 3;
        }
    }

    [Register("android/view/Window", DoNotGenerateAcw = true)]
    public partial class Window : Java.Lang.Object
    {
        internal Window()
        {
        }

        public SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }

    [Register("android/view/MotionEvent", DoNotGenerateAcw = true)]
    public sealed partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }

        public MotionEventActions ActionMasked => Action;
    }

    [Register("android/view/View", DoNotGenerateAcw = true)]
    public partial class View : Java.Lang.Object
    {
        private IOnTouchListener _touchListener;

        public View(Context context)
        {
            Context = context;
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public IViewParent Parent { get; internal set; }

        public Drawable Background { get; set; }

        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

        public int Width { get; protected set; }

        public int Height { get; protected set; }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public bool Enabled { get; set; } = true;

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool Clickable { get; set; }

        public string ContentDescription { get; set; }

        public OverScrollMode OverScrollMode { get; set; }

        public ScrollbarStyles ScrollBarStyle { get; set; }

        public bool VerticalScrollBarEnabled { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<TouchEventArgs> Touch;

        /// <summary>
        /// The mode bits are dropped and no OnMeasure runs, so the measured size is just the spec's
        /// size. On Android a view picks its own size within the spec. With this stub, an
        /// Unspecified spec of size 0 measures as 0.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = MeasureSpec.GetSize(widthMeasureSpec);
            MeasuredHeight = MeasureSpec.GetSize(heightMeasureSpec);
        }

        public bool Post(Action action)
        {
            Android.OS.Looper.MainLooper.Post(action, 0);
            return true;
        }

        public virtual View FindViewById(int id) => null;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        /// <summary>
        /// Does nothing here and stores no layer type, unlike Android, which sets the view's layer.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>
        /// A touch goes to the touch listener, then the Touch handlers; true when one took it.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (_touchListener != null && _touchListener.OnTouch(this, e))
                return true;
            var args = new TouchEventArgs(true, e);
            Touch?.Invoke(this, args);
            if (e.Action == MotionEventActions.Up && Clickable)
                Click?.Invoke(this, EventArgs.Empty);
            return Touch != null && args.Handled;
        }

        protected void InitializeScrollbars(Android.Content.Res.TypedArray a)
        {
        }

        internal void RaiseFocusChange(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(true, hasFocus));

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public static partial class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;

            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus)
            {
                Handled = handled;
                HasFocus = hasFocus;
            }

            public bool Handled { get; set; }

            public bool HasFocus { get; }
        }
    }

    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public abstract partial class ViewGroup : View, IViewParent
    {
        private readonly System.Collections.Generic.List<View> _children = new System.Collections.Generic.List<View>();

        protected ViewGroup(Context context)
            : base(context)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public bool DisallowInterceptTouchEvent { get; private set; }

        /// <summary>
        /// There is no check that the child already has a parent, and no layout is requested.
        /// Android throws IllegalStateException when the child already has a parent.
        /// </summary>
        public void AddView(View child)
        {
            _children.Add(child);
            child.Parent = this;
        }

        /// <summary>
        /// Only records the flag. Android's ViewGroup also passes the request on to its own parent.
        /// </summary>
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => DisallowInterceptTouchEvent = disallowIntercept;

        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime) => false;

        protected abstract void OnLayout(bool changed, int l, int t, int r, int b);

        [Register("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    [Register("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public DisplayMetrics()
        {
        }

        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }

        public float Density { get; set; }
    }
}
