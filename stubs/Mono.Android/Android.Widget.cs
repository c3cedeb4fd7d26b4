// Stand-in for Mono.Android's Android.Widget, Android.Text.Method and Android.Webkit namespaces: text
// fields, pickers, layouts, lists and the web view. Headless: a widget keeps what it is given and draws
// nothing; a web view loads nothing.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    [Register("android/widget/TextView", DoNotGenerateAcw = true)]
    public partial class TextView : View
    {
        public TextView(Context context)
            : base(context)
        {
        }

        public string Text { get; set; }

        public Color TextColor { get; private set; }

        public float TextSize { get; private set; }

        public bool TextIsSelectable { get; private set; }

        public IMovementMethod MovementMethod { get; set; }

        public IKeyListener KeyListener { get; set; }

        public void SetTextColor(Color color) => TextColor = color;

        /// <summary>
        /// The unit is ignored and the size is stored as given. On Android the size is converted to
        /// pixels by its unit, so TextSize reads back in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetTextIsSelectable(bool selectable) => TextIsSelectable = selectable;
    }

    [Register("android/widget/EditText", DoNotGenerateAcw = true)]
    public partial class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
        }
    }

    [Register("android/widget/ImageView", DoNotGenerateAcw = true)]
    public partial class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Does nothing; Android tints the image with the colour.
        /// </summary>
        public void SetColorFilter(Color color)
        {
        }
    }

    [Register("android/widget/LinearLayout", DoNotGenerateAcw = true)]
    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        [Register("android/widget/LinearLayout$LayoutParams", DoNotGenerateAcw = true)]
        public new partial class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }
        }
    }

    /// <summary>
    /// A wheel of whole numbers between MinValue and MaxValue; setting Value keeps it in range.
    /// </summary>
    [Register("android/widget/NumberPicker", DoNotGenerateAcw = true)]
    public partial class NumberPicker : LinearLayout
    {
        private int _value;

        public NumberPicker(Context context)
            : base(context)
        {
        }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public int Value
        {
            get => _value;
            // The value is clamped into MinValue..MaxValue, so Min 0 and Max 10 with 15 gives 10.
            // ValueChanged fires whenever a set changes the value, including sets from code.
            // Android's NumberPicker notifies its value-change listener only for changes the user
            // makes, not for setValue.
            set
            {
                var old = _value;
                _value = Math.Max(MinValue, Math.Min(MaxValue, value));
                if (old != _value)
                    ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, _value));
            }
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        /// <summary>
        /// Does nothing here, whereas Android's NumberPicker (API 29 and up) recolours its numbers.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        public partial class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal)
            {
                Picker = picker;
                OldVal = oldVal;
                NewVal = newVal;
            }

            public NumberPicker Picker { get; }

            public int OldVal { get; }

            public int NewVal { get; }
        }
    }

    [Register("android/widget/TimePicker", DoNotGenerateAcw = true)]
    public partial class TimePicker : View
    {
        public TimePicker(Context context)
            : base(context)
        {
        }
    }

    [Register("android/widget/DatePicker", DoNotGenerateAcw = true)]
    public partial class DatePicker : View
    {
        public DatePicker(Context context)
            : base(context)
        {
        }

        public DateTime DateTime { get; set; }
    }

    [Register("android/widget/SearchView", DoNotGenerateAcw = true)]
    public partial class SearchView : LinearLayout
    {
        public SearchView(Context context)
            : base(context)
        {
        }
    }

    [Register("android/widget/ListView", DoNotGenerateAcw = true)]
    public partial class ListView : ViewGroup
    {
        public ListView(Context context)
            : base(context)
        {
        }

        public Drawable Selector { get; set; }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject
    {
    }

    public interface IKeyListener : IJavaObject
    {
    }

    [Register("android/text/method/ScrollingMovementMethod", DoNotGenerateAcw = true)]
    public partial class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
    }
}

namespace Android.Webkit
{
    [Register("android/webkit/WebView", DoNotGenerateAcw = true)]
    public partial class WebView : ViewGroup
    {
        public WebView(Context context)
            : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public WebViewClient WebViewClient { get; private set; }

        public void ClearCache(bool includeDiskFiles)
        {
        }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    [Register("android/webkit/WebSettings", DoNotGenerateAcw = true)]
    public partial class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool LoadsImagesAutomatically { get; set; } = true;
    }

    [Register("android/webkit/WebViewClient", DoNotGenerateAcw = true)]
    public partial class WebViewClient : Java.Lang.Object
    {
        public WebViewClient()
        {
        }

        /// <summary>
        /// Null lets the web view load the address itself.
        /// </summary>
        [Obsolete("deprecated")]
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
    }

    [Register("android/webkit/WebResourceResponse", DoNotGenerateAcw = true)]
    public partial class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }

        public string Encoding { get; }

        public Stream Data { get; }
    }
}
