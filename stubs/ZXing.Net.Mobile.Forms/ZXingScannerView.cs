// Stand-in for the ZXing.Net.Mobile.Forms package, which is not served: only what 009's barcode
// scan page calls, written from those calls. The camera is the device's; headless there is none,
// so the frames the scanner looks at are those a test's or a driver's own call queued, and each
// is decoded by the real ZXing.Net reader.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    /// <summary>
    /// What the scanner looks for.
    /// </summary>
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();

        public bool? TryHarder { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    /// <summary>
    /// The camera view that reads barcodes while it is scanning and analyzing.
    /// </summary>
    public class ZXingScannerView : View
    {
        /// <summary>
        /// The camera's frames: 8-bit luminance pixels, row after row, with their size.
        /// </summary>
        public static ConcurrentQueue<(byte[] Luminances, int Width, int Height)> CameraFrames { get; } = new ConcurrentQueue<(byte[], int, int)>();

        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false,
                propertyChanged: (bindable, oldValue, newValue) => { if ((bool)newValue) ((ZXingScannerView)bindable).StartScanning(); });

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        /// <summary>
        /// Nothing reads IsTorchOn here, so setting it changes nothing. In the library it switches
        /// the camera's torch.
        /// </summary>
        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty ScanResultCommandProperty =
            BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView));

        public static readonly BindableProperty OptionsProperty =
            BindableProperty.Create(nameof(Options), typeof(MobileBarcodeScanningOptions), typeof(ZXingScannerView), null);

        private bool _scanLoopRunning;

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsAnalyzing
        {
            get => (bool)GetValue(IsAnalyzingProperty);
            set => SetValue(IsAnalyzingProperty, value);
        }

        public bool IsTorchOn
        {
            get => (bool)GetValue(IsTorchOnProperty);
            set => SetValue(IsTorchOnProperty, value);
        }

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        public MobileBarcodeScanningOptions Options
        {
            get => (MobileBarcodeScanningOptions)GetValue(OptionsProperty);
            set => SetValue(OptionsProperty, value);
        }

        /// <summary>
        /// Focuses the camera; there is nothing to focus headless.
        /// </summary>
        public void AutoFocus()
        {
        }

        private void StartScanning()
        {
            if (_scanLoopRunning)
                return;

            _scanLoopRunning = true;
            // Each pass of about 100 ms takes at most one queued frame, and only while IsAnalyzing
            // is set. A frame that decodes to nothing is dropped. The loop ends when IsScanning is
            // false at the start of a pass.
            Task.Run(async () =>
            {
                while (IsScanning)
                {
                    if (IsAnalyzing && CameraFrames.TryDequeue(out var frame))
                    {
                        var result = Decode(frame.Luminances, frame.Width, frame.Height);
                        if (result != null)
                        {
                            OnScanResult?.Invoke(result);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                if (ScanResultCommand?.CanExecute(result) == true)
                                    ScanResultCommand.Execute(result);
                            });
                        }
                    }

                    await Task.Delay(100);
                }

                _scanLoopRunning = false;
            });
        }

        private Result Decode(byte[] luminances, int width, int height)
        {
            var reader = new BarcodeReaderGeneric();
            var options = Options;
            if (options != null)
            {
                if (options.PossibleFormats?.Count > 0)
                    reader.Options.PossibleFormats = options.PossibleFormats;
                reader.Options.TryHarder = options.TryHarder ?? false;
            }

            // The frame is read whole, with no crop offset, as plain luminance bytes. With no
            // Options, the reader's defaults apply.
            return reader.Decode(new PlanarYUVLuminanceSource(luminances, width, height, 0, 0, width, height, false));
        }
    }

    /// <summary>
    /// The texts above and below the viewfinder, and the torch button.
    /// </summary>
    public class ZXingDefaultOverlay : Grid
    {
        public static readonly BindableProperty TopTextProperty =
            BindableProperty.Create(nameof(TopText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public static readonly BindableProperty BottomTextProperty =
            BindableProperty.Create(nameof(BottomText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public ZXingDefaultOverlay()
        {
            var top = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Start };
            top.SetBinding(Label.TextProperty, new Binding(nameof(TopText), source: this));
            var bottom = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.End };
            bottom.SetBinding(Label.TextProperty, new Binding(nameof(BottomText), source: this));
            var flash = new Button { Text = "Flash", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            flash.Clicked += (sender, e) => FlashButtonClicked?.Invoke(this, e);
            Children.Add(top);
            Children.Add(bottom);
            Children.Add(flash);
        }

        public event EventHandler FlashButtonClicked;

        public string TopText
        {
            get => (string)GetValue(TopTextProperty);
            set => SetValue(TopTextProperty, value);
        }

        public string BottomText
        {
            get => (string)GetValue(BottomTextProperty);
            set => SetValue(BottomTextProperty, value);
        }
    }
}
