using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// An image shown cropped to a circle (the platform renderer crops it).
    /// </summary>
    public class CircleImage : Image
    {
    }
}
