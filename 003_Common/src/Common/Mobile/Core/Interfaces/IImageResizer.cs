/*
 * Returns resized image bytes for a given width and height.
 */
namespace Common.Mobile.Core.Interfaces
{
	public interface IImageResizer
	{
		byte[] ResizeImage(byte[] imageData, float width, float height);
	}
}
