/*
 * Lets a dynamic form phone-number field dial its number: a button click marks the bound field
 * model with "True" in DataText, strips leading letters from the field's default value and hands
 * the rest to the platform dialer. Dial failures are logged and written to the console, never
 * rethrown.
 */
using System;
using System.Text.RegularExpressions;
using Common.Mobile.Core.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynamicFormPhoneNumberTemplate : ContentView
    {
        public DynamicFormPhoneNumberTemplate()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Does nothing unless the BindingContext is a DynamicFormFieldModel. DataText is set
        /// before dialing, so it stays "True" even when dialing fails.
        /// </summary>
        private void Button_OnClicked(object sender, EventArgs e)
        {
            if (!(BindingContext is Models.DynamicFormFieldModel model)) return;

            (BindingContext as Models.DynamicFormFieldModel).DataText = bool.TrueString;
            // A null default becomes empty. Only letters at the very start are removed, so
            // "Tel5551234" gives "5551234" and "Tel: 555" gives ": 555".
            var phoneNumber = Regex.Replace(model.DynamicFormField.DefaultValue ?? string.Empty,@"^[A-Za-z]+","");
            try
            {
                PhoneDialer.Open(phoneNumber);
            }
            catch (ArgumentNullException anEx)
            {
                Logger.Log(anEx);
                // Number was null or white space
                Console.WriteLine("Argument is null or whitespace.");
            }
            catch (FeatureNotSupportedException ex)
            {
                Logger.Log(ex);
                // Phone Dialer is not supported on this device.
                Console.WriteLine("dialing is not supported on this device - " + phoneNumber);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Other error has occurred.
                Console.WriteLine("Dialer threw an exception - " + phoneNumber);
            }
        }
    }
}
