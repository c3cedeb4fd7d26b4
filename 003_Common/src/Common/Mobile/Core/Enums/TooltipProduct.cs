/*
 * Three tooltip products; values start at zero, so they differ numerically from Product.
 */
namespace Common.Mobile.Core.Enums
{
	public enum TooltipProduct
	{
		iTrak,
		TalroNor,
		Prirotix
	}
}
