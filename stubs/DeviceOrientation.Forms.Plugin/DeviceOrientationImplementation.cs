// Stand-in for the device-orientation plugin (not served): 008's MainActivity calls only its
// start-up hook. The device's orientation sensor is not rebuilt: headless there is none.
namespace DeviceOrientation.Forms.Plugin.Droid
{
    public static class DeviceOrientationImplementation
    {
        public static void Init()
        {
        }
    }
}
