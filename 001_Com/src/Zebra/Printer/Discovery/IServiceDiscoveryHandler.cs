using Android.Runtime;
using Zebra.Communications;

namespace Zebra.Printer.Discovery
{
	/// <summary>
	/// Told of each connection channel a printer offers, then of the end of the search.
	/// </summary>
	[Register ("com/zebra/sdk/printer/discovery/ServiceDiscoveryHandler")]
	public partial interface IServiceDiscoveryHandler : global::Java.Lang.IObject
	{
		[Register ("discoveryFinished", "()V", "GetDiscoveryFinishedHandler")]
		void DiscoveryFinished ();

		[Register ("foundService", "(Lcom/zebra/sdk/comm/ConnectionChannel;)V", "GetFoundService_Lcom_zebra_sdk_comm_ConnectionChannel_Handler")]
		void FoundService (ConnectionChannel channel);
	}
}
