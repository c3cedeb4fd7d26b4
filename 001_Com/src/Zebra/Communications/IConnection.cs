using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// A connection to a printer, opened and closed.
	/// </summary>
	[Register ("com/zebra/sdk/comm/Connection")]
	public partial interface IConnection : global::Java.Lang.IObject
	{
		[Register ("isConnected", "()Z", "GetIsConnectedHandler")]
		bool IsConnected { get; }

		[Register ("close", "()V", "GetCloseHandler")]
		void Close ();

		[Register ("open", "()V", "GetOpenHandler")]
		void Open ();
	}
}
