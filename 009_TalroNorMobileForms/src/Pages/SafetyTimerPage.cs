using System;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    /// <summary>
    /// Allows the user to manually confirm they are safe while using the application
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class SafetyTimerPage : BasePage
    {
        /// <summary>
        /// Must be set before the sixth digit is typed; it is used without a null check.
        /// </summary>
        public SafetyTimerPageModel PageModel { get; set; }

        public SafetyTimerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Manually calls focus on the next Code entry Control
        /// </summary>
        /// <param name="sender">The control that triggered the Event</param>
        /// <param name="e">The EventArgs of the Event</param>
        private async void Handle_TextChanged_AnyDigit(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry) sender;
            
            // Clearing a box leaves focus where it is.
            if(e.NewTextValue.Length > 0)
            {
                // A box that already held a digit now holds two. Keeping only the last one
                // reassigns Text, which raises this handler again with one character, and that
                // pass moves focus.
                if (entry.Text?.Length > 1)
                {
                    var lastChar = entry.Text[entry.Text.Length - 1].ToString();
                    entry.Text = lastChar;
                }
                else if (FirstDigit.IsFocused)
                {
                    SecondDigit.Focus();
                }
                else if (SecondDigit.IsFocused)
                {
                    ThirdDigit.Focus();
                }
                else if (ThirdDigit.IsFocused)
                {
                    FourthDigit.Focus();
                }
                else if(FourthDigit.IsFocused)
                {
                    FifthDigit.Focus();
                }
                else if (FifthDigit.IsFocused)
                {
                    SixthDigit.Focus();
                }
                else if (SixthDigit.IsFocused)
                {
                    // After the sixth digit the code is confirmed without tapping Confirm.
                    entry.Unfocus();
                    await PageModel.ExecuteConfirmCommand();
                }
            }
        }
    }
}
