using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Common.Mobile.Forms.Extensions
{
    public static class PageExtensions
    {
        /// <summary>
        /// Keeps the page's content inside the iPhone's safe area (clear of the notch and the home
        /// indicator).
        /// </summary>
        public static void SetIPhoneSafeArea(this Xamarin.Forms.Page page)
        {
            page.On<iOS>().SetUseSafeArea(true);
        }
    }
}
