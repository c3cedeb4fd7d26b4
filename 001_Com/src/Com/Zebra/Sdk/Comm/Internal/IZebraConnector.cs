using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {

	/// <summary>
	/// Opens the socket of a connection.
	/// </summary>
	[Register ("com/zebra/sdk/comm/internal/ZebraConnector")]
	public partial interface IZebraConnector : global::Java.Lang.IObject
	{
	}
}
