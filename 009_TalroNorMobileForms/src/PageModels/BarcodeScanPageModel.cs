using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using TalroNor.Mobile.Forms.Base;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The app's barcode scanner: Scan shows the camera page in a modal and completes with the
    /// first barcode read, with nothing on Cancel, or flagged as timed out when the page gives up.
    /// </summary>
    public class BarcodeScanPageModel : TalroNorBasePageModel, IBarcodeScanner
    {
        private TaskCompletionSource<BarcodeScanResult> _scanResult;
        private bool _isTorchOn;

        public string ScanTitle { get; set; } = "Scan Barcode";

        public string TopText { get; set; }

        public string BottomText { get; set; }

        public bool IsTorchOn
        {
            get => _isTorchOn;
            set
            {
                if (_isTorchOn != value)
                {
                    _isTorchOn = value;
                    RaisePropertyChanged(nameof(IsTorchOn));
                }
            }
        }

        public MobileBarcodeScanningOptions ZOptions { get; private set; } = new MobileBarcodeScanningOptions();

        /// <summary>
        /// Set by the page when its timer runs out, before it runs OnScannedCommand.
        /// </summary>
        public bool HasTimmedOut { get; set; }

        public ZXingScannerView ScannerView { get; set; }

        public ZXingDefaultOverlay ScannerOverlay { get; set; }

        /// <summary>
        /// Runs with the scan's result, or with null on Cancel or time-out.
        /// </summary>
        public ICommand OnScannedCommand { get; private set; }

        public BarcodeScanPageModel()
        {
            OnScannedCommand = new Command<object>(async result => await ExecuteOnScannedCommand(result as Result));
        }

        public Task<BarcodeScanResult> Scan()
        {
            return ScanAsync(new MobileBarcodeScanningOptions { TryHarder = true });
        }

        public Task<BarcodeScanResult> ScanDriversLicense()
        {
            return ScanAsync(new MobileBarcodeScanningOptions
            {
                TryHarder = true,
                PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.PDF_417 }
            });
        }

        private async Task<BarcodeScanResult> ScanAsync(MobileBarcodeScanningOptions options)
        {
            ZOptions = options;
            HasTimmedOut = false;
            _scanResult = new TaskCompletionSource<BarcodeScanResult>();
            var scanResult = _scanResult;

            await RunOnUiThreadAsync(async () =>
            {
                var page = (Page)DI.Get(GetPageType(typeof(BarcodeScanPageModel)));
                page.BindingContext = this;
                CurrentPage = page;
                await PushModalPageAsync(new NavigationPage(page));
            });

            return await scanResult.Task;
        }

        /// <summary>
        /// Only the first of a scan, a Cancel and a time-out counts; the page closes and Scan
        /// completes with it.
        /// </summary>
        private async Task ExecuteOnScannedCommand(Result result)
        {
            var scanResult = _scanResult;
            if (scanResult == null || scanResult.Task.IsCompleted)
            {
                return;
            }

            var barcodeScanResult = new BarcodeScanResult { Text = result?.Text, HasTimmedOut = HasTimmedOut };
            _scanResult = null;

            await RunOnUiThreadAsync(async () => await RootNavigation.PopModalPageAsync());
            scanResult.TrySetResult(barcodeScanResult);
        }
    }
}
