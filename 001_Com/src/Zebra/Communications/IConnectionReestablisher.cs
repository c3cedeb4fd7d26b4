using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// Reconnects to a printer that went offline, such as after a firmware update.
	/// </summary>
	[Register ("com/zebra/sdk/comm/ConnectionReestablisher")]
	public partial interface IConnectionReestablisher : global::Java.Lang.IObject
	{
	}
}
