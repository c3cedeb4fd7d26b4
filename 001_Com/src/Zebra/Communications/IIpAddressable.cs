using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// A connection reached by an IP address and port.
	/// </summary>
	[Register ("com/zebra/sdk/comm/IpAddressable")]
	public partial interface IIpAddressable : global::Java.Lang.IObject
	{
	}
}
