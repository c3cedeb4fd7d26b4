using Android.Runtime;

namespace Zebra.Device {

	/// <summary>
	/// Told of the progress of a file sent to the printer.
	/// </summary>
	[Register ("com/zebra/sdk/device/ProgressMonitor")]
	public partial interface IProgressMonitor : global::Java.Lang.IObject
	{
	}
}
