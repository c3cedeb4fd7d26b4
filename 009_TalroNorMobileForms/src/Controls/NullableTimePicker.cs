using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace TalroNor.Mobile.Forms.Controls
{
    /// <summary>
    /// IsNull is a plain property with no binding, so only code sets it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class NullableTimePicker : Xamarin.Forms.TimePicker
    {
        /// <summary>
        /// Because this is set in the code behind the IsNull value is the same as the control is null value
        /// </summary>
        public bool IsNull
        {
            get;
            set;
        }

        public NullableTimePicker()
        {
            // On iOS the time is committed only when the user finishes picking, not while the
            // wheel scrolls.
            On<iOS>().SetUpdateMode(
                UpdateMode.WhenFinished);
        }
    }
}
