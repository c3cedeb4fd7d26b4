using Android.Runtime;

namespace Com.Zebra.Android.Discovery {

	/// <summary>
	/// The handler of the older discovery API.
	/// </summary>
	[Register ("com/zebra/android/discovery/DiscoveryHandler")]
	public partial interface IDiscoveryHandler : global::Java.Lang.IObject
	{
	}
}
