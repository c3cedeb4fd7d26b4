using Android.Runtime;

namespace Zebra.Printer.Discovery {

	/// <summary>
	/// Told of what a printer discovery finds.
	/// </summary>
	[Register ("com/zebra/sdk/printer/discovery/DiscoveryHandler")]
	public partial interface IDiscoveryHandler : global::Java.Lang.IObject
	{
	}
}
