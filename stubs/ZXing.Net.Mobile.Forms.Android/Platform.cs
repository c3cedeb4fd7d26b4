// Stand-in for ZXing.Net.Mobile.Forms' Android part, which is not served: the start-up call that 008's
// MainActivity makes. Headless there is no camera to set up.
namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}
