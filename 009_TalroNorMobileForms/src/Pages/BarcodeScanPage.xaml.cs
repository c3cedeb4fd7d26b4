/*
 * Hosts a ZXing scanner view and overlay, and hands both to the bound BarcodeScanPageModel
 * whenever the binding context changes. Scanning and a 21-second timer run only while the page is
 * visible. A scan result stops analysis on the main thread, while timer expiry marks the model as
 * timed out and runs its scanned command.
 */
using TalroNor.Mobile.Forms.PageModels;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace TalroNor.Mobile.Forms.Pages
{
    /// <summary>
    /// Barcode scanning page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class BarcodeScanPage : ContentPage
	{
		private Timer _scanTimer;
		private BarcodeScanPageModel _pageModel;

        /// <summary>
        /// Instantiates the barcode scan page.
        /// </summary>
        public BarcodeScanPage()
        {
            InitializeComponent();
            _zxing.AutoFocus();

			// Set up scantimer duration
			_scanTimer = new Timer(21000);

			// Once scan is found, kick out of scanning mode
			_zxing.OnScanResult += (result) =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					_zxing.IsAnalyzing = false;
				});
			};

            _overlay.FlashButtonClicked += (sender, e) =>
            {
                _zxing.IsTorchOn = !_zxing.IsTorchOn;
            };
		}

		/// <inheritdoc />
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// A null context leaves _pageModel null and skips the wiring; a context of any other
			// type makes this cast throw.
			_pageModel = (BarcodeScanPageModel)BindingContext;

            // Bind data from page model
			if (_pageModel != null)
			{
				_pageModel.ScannerView = _zxing;
                _pageModel.ScannerOverlay = _overlay;
                _overlay.TopText = _pageModel.TopText;
                _overlay.BottomText = _pageModel.BottomText;
			}
		}

		/// <inheritdoc />
		protected override void OnAppearing()
		{
			// The handler is attached here and detached on disappearing, so repeated appearances
			// don't stack duplicate handlers.
			_scanTimer.Elapsed += scanTimer_Elapsed;
			_scanTimer.Start();
			_zxing.IsScanning = true;

			base.OnAppearing();
		}

		/// <inheritdoc />
		protected override void OnDisappearing()
		{
			_scanTimer.Elapsed -= scanTimer_Elapsed;
			_scanTimer.Stop();
			_zxing.IsScanning = false;

			base.OnDisappearing();
		}

		private void scanTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			var vm = (BarcodeScanPageModel)BindingContext;

			// The timer auto-resets by default, so stopping it makes timeout fire once per
			// appearance rather than every 21 seconds.
			_scanTimer.Stop();
			if (vm != null)
			{
				vm.HasTimmedOut = true;
				vm.OnScannedCommand?.Execute(null);
			}
		}
	}
}
