using Android.Runtime;

namespace Zebra.Device
{
	/// <summary>
	/// A device whose settings can be read and written; IDeviceInvoker carries the settings members.
	/// </summary>
	[Register ("com/zebra/sdk/device/Device")]
	public partial interface IDevice : global::Zebra.Settings.ISettingsProvider
	{
	}
}
