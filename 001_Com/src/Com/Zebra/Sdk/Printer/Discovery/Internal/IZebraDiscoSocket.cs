using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {

	/// <summary>
	/// The datagram socket a discovery broadcasts on.
	/// </summary>
	[Register ("com/zebra/sdk/printer/discovery/internal/ZebraDiscoSocket")]
	public partial interface IZebraDiscoSocket : global::Java.Lang.IObject
	{
	}
}
