using Android.Runtime;

namespace Com.Zebra.Sdk.Device.Internal {

	/// <summary>
	/// Handles the components of a printer profile.
	/// </summary>
	[Register ("com/zebra/sdk/device/internal/ProfileComponentHandler")]
	public partial interface IProfileComponentHandler : global::Java.Lang.IObject
	{
	}
}
