using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Effects
{
    /// <summary>
    /// Asks the platform to show a date or time picker as a spinning wheel; a platform with no
    /// such effect keeps its own picker.
    /// </summary>
    public class WheelPickerEffect : RoutingEffect
    {
        public WheelPickerEffect() : base("TalroNor.WheelPickerEffect")
        {
        }
    }
}
