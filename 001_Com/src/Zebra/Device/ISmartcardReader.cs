using Android.Runtime;

namespace Zebra.Device {

	/// <summary>
	/// The smart card reader of a printer.
	/// </summary>
	[Register ("com/zebra/sdk/device/SmartcardReader")]
	public partial interface ISmartcardReader : global::Java.Lang.IObject
	{
	}
}
