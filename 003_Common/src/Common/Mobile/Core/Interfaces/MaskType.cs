/*
 * Values start at 1, so the default zero matches no member.
 */
namespace Common.Mobile.Core.Interfaces
{
	public enum MaskType
	{
		None = 1,
		Clear = 2,
		Black = 3,
		Gradient = 4
	}
}
