using Android.Runtime;

namespace Zebra.Graphics
{
	/// <summary>
	/// An image to print or store, in pixels.
	/// </summary>
	[Register ("com/zebra/sdk/graphics/ZebraImageI")]
	public partial interface IZebraImageI : global::Java.Lang.IObject
	{
		[Register ("getHeight", "()I", "GetGetHeightHandler")]
		int Height { get; }

		[Register ("getWidth", "()I", "GetGetWidthHandler")]
		int Width { get; }
	}
}
