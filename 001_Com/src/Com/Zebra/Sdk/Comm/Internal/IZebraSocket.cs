using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {

	/// <summary>
	/// The socket of an open connection.
	/// </summary>
	[Register ("com/zebra/sdk/comm/internal/ZebraSocket")]
	public partial interface IZebraSocket : global::Java.Lang.IObject
	{
	}
}
