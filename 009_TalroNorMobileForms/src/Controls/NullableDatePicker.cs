/*
 * A DatePicker that on iOS commits the chosen date only when the user finishes with the picker;
 * IsNull is a plain settable flag that this class itself never reads.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace TalroNor.Mobile.Forms.Controls
{
    // https://forums.xamarin.com/discussion/24933/xamarin-forms-datepicker-null-by-default-in-ios
    [ExcludeFromCodeCoverage]
    public class NullableDatePicker : Xamarin.Forms.DatePicker
    {
        public bool IsNull { get; set; }
        public NullableDatePicker()
        {
            On<iOS>().SetUpdateMode(UpdateMode.WhenFinished);
        }
    }
}
