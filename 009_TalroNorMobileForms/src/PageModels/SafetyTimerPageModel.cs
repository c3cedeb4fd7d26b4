/*
 * Runs a safety check page that shows six random digits and completes an awaitable result once the
 * user types them back correctly. The constructor draws each digit from a cryptographic generator
 * and wires the confirm command. Each confirm first requires connectivity, then compares the six
 * entry strings with the digits. A match completes Result with a positive SafetyTimerResult,
 * optionally switches out of offline mode after asking, closes the modal and swaps in a fresh
 * completion source, so Result read after that is a new, incomplete task.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using TalroNor.Mobile.Forms.PageModels;
using Prirotix.Mobile.Forms.PageModels;
using System.Windows.Input;
using Xamarin.Forms;
using TalroNor.Mobile.Forms.Models;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using Common.Mobile.Core;
using System.Security.Cryptography;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class SafetyTimerPageModel : global::TalroNor.Mobile.Forms.Base.BasePageModel
    {
        public const string SAFETY_CHECK_KEY = "safetycheck";

        /// <summary>
        /// TrySetResult is used on this source, so a second completion attempt on the same source
        /// is ignored rather than throwing.
        /// </summary>
        TaskCompletionSource<SafetyTimerResult> _result;
        public Task<SafetyTimerResult> Result => _result.Task;

        bool _tryAgainLabelIsVisible;

        /// <summary>
        /// Raw text from the six entry boxes; each stays null until the view writes it, and a null
        /// entry never matches a digit.
        /// </summary>
        string _firstDigitEntry;
        string _secondDigitEntry;
        string _thirdDigitEntry;
        string _fourthDigitEntry;
        string _fifthDigitEntry;
        string _sixthDigitEntry;

        /// <summary>
        /// Each entry setter raises change notification only when the text actually differs.
        /// </summary>
        public string FirstDigitEntry
        {
            set
            {
                if (_firstDigitEntry != value)
                {
                    _firstDigitEntry = value;
                    RaisePropertyChanged(nameof(FirstDigitEntry));
                }
            }
            get
            {
                return _firstDigitEntry;
            }
        }
        public string SecondDigitEntry
        {
            set
            {
                if (_secondDigitEntry != value)
                {
                    _secondDigitEntry = value;
                    RaisePropertyChanged(nameof(SecondDigitEntry));
                }
            }
            get
            {
                return _secondDigitEntry;
            }
        }
        public string ThirdDigitEntry
        {
            set
            {
                if (_thirdDigitEntry != value)
                {
                    _thirdDigitEntry = value;
                    RaisePropertyChanged(nameof(ThirdDigitEntry));
                }
            }
            get
            {
                return _thirdDigitEntry;
            }
        }
        public string FourthDigitEntry
        {
            set
            {
                if (_fourthDigitEntry != value)
                {
                    _fourthDigitEntry = value;
                    RaisePropertyChanged(nameof(FourthDigitEntry));
                }
            }
            get
            {
                return _fourthDigitEntry;
            }
        }
        public string FifthDigitEntry
        {
            set
            {
                if (_fifthDigitEntry != value)
                {
                    _fifthDigitEntry = value;
                    RaisePropertyChanged(nameof(FifthDigitEntry));
                }
            }
            get
            {
                return _fifthDigitEntry;
            }
        }
        public string SixthDigitEntry
        {
            set
            {
                if (_sixthDigitEntry != value)
                {
                    _sixthDigitEntry = value;
                    RaisePropertyChanged(nameof(SixthDigitEntry));
                }
            }
            get
            {
                return _sixthDigitEntry;
            }
        }

        /// <summary>
        /// Digits shown to the user, each 0 to 9, set once in the constructor; these
        /// auto-properties raise no change notification, so later assignments would not reach a
        /// bound view.
        /// </summary>
        public int FirstDigitLabel { get; set; }
        public int SecondDigitLabel { get; set; }
        public int ThirdDigitLabel { get; set; }
        public int FourthDigitLabel { get; set; }
        public int FifthDigitLabel { get; set; }
        public int SixthDigitLabel { get; set; }

        /// <summary>
        /// Shown after a failed confirm (no connection or wrong digits) and cleared by each confirm
        /// that gets past the connectivity check.
        /// </summary>
        public bool TryAgainLabelIsVisible
        {
            set
            {
                if (_tryAgainLabelIsVisible != value)
                {
                    _tryAgainLabelIsVisible = value;
                    RaisePropertyChanged(nameof(TryAgainLabelIsVisible));
                }
            }
            get
            {
                return _tryAgainLabelIsVisible;
            }
        }

        public ICommand ConfirmCommand { get; set; }

        public SafetyTimerPageModel() : base()
        {
            _result = new TaskCompletionSource<SafetyTimerResult>();

            FirstDigitLabel = GetRandomNumber(0, 9);
            SecondDigitLabel = GetRandomNumber(0, 9);
            ThirdDigitLabel = GetRandomNumber(0, 9);
            FourthDigitLabel = GetRandomNumber(0, 9);
            FifthDigitLabel = GetRandomNumber(0, 9);
            SixthDigitLabel = GetRandomNumber(0, 9);

            ConfirmCommand = GetTapCommand(async () => await ExecuteConfirmCommand());
        }

        /// <summary>
        /// Returns an integer in min..max inclusive by scaling a cryptographic 32-bit value into
        /// [0, 1) and multiplying by the range width. For 0..9, a value of uint.MaxValue - 1 gives
        /// about 0.99999999977 × 10 = 9.9999999977, truncated to 9; a value of 2^31 gives just over
        /// 5.0, truncated to 5.
        /// </summary>
        private static int GetRandomNumber(int min, int max)
        {
            const uint MAX_UINT32 = uint.MaxValue;

            // Starts at the excluded value so the loop always draws at least once.
            uint randomUInt32 = MAX_UINT32;

            // 1 in 2^32 chance of this happening
            while (randomUInt32 == MAX_UINT32)
            {
                // A new generator is created and disposed for each draw.
                var randomBytes = new byte[4];

                using (var generator = RandomNumberGenerator.Create())
                {
                    generator.GetBytes(randomBytes);
                }

                randomUInt32 = BitConverter.ToUInt32(randomBytes, 0);
            }

            // Because uint.MaxValue is rejected above, this ratio is strictly below 1, which keeps
            // the truncated result from reaching max + 1.
            double randomInRange = randomUInt32 / (double)MAX_UINT32;
            return (int)(min + (max + 1 - min) * randomInRange);
        }

        /// <summary>
        /// Closes the check only when connected and all six entries equal the digits' decimal
        /// strings; on any failure it leaves the page open with the try-again label shown.
        /// </summary>
        public async Task ExecuteConfirmCommand()
        {
            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet, 3);
                TryAgainLabelIsVisible = true;
                return;
            }
            else if (OfflineManager.IsOfflineMode)
            {
                // Offline mode alone does not block the check; the user is only told that
                // acknowledging it goes online for the moment.
                InfoToastNotification(NotificationResources.InfoTemporarilyGoingOnlineToAcknowledgeSafetyCheck, 3);
            }

            // Cleared before comparing so a previous failure's label disappears when this attempt
            // succeeds.
            TryAgainLabelIsVisible = false;

            // Comparison is ordinal string equality, so entries such as " 5", "05" or null count
            // as wrong.
            if (
                FirstDigitEntry != FirstDigitLabel.ToString()
                || SecondDigitEntry != SecondDigitLabel.ToString()
                || ThirdDigitEntry != ThirdDigitLabel.ToString()
                || FourthDigitEntry != FourthDigitLabel.ToString()
                || FifthDigitEntry != FifthDigitLabel.ToString()
                || SixthDigitEntry != SixthDigitLabel.ToString()
            ) {
                TryAgainLabelIsVisible = true;
                return;
            }

            // The result is completed before the offline prompt, so an awaiting caller can resume
            // while the dialog is still open.
            _result.TrySetResult(new SafetyTimerResult(true));

            // The user is asked only when in offline mode; declining keeps offline mode, accepting
            // turns it off through the validating setter.
            bool confirmation = OfflineManager.IsOfflineMode;
            if (confirmation)
            {
                confirmation = await DisplayConfirmation("Currently offline", "Do you want to go online permanently?", "Yes", "No");
            }

            if (confirmation)
            {
                OfflineManager.ValidateAndSetOfflineMode(false);
            }

            // After closing, a fresh source replaces the completed one, so Result read from now on
            // belongs to a new, pending check.
            PopModalPageModel(null);
            _result = new TaskCompletionSource<SafetyTimerResult>();
        }
    }
}
