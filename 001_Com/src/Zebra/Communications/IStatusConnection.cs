using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// A connection to a printer's status channel.
	/// </summary>
	[Register ("com/zebra/sdk/comm/StatusConnection")]
	public partial interface IStatusConnection : global::Zebra.Communications.IConnection
	{
	}
}
