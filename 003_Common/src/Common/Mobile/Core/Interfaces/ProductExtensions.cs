/*
 * Maps Product values to feature groups. A combined value such as TalroNor_Prirotix returns true
 * from both IsTalroNor and HasPrirotix, while None returns false from all three.
 */
namespace Common.Mobile.Core.Interfaces
{
	public static class ProductExtensions
	{
		public static bool IsTalroNor(this Product product)
		{
			return (product == Product.TalroNor || product == Product.TalroNor_Prirotix);
		}

		public static bool IsITrak(this Product product)
		{
			return (product == Product.iTrak || product == Product.iTrak_Prirotix);
		}

		public static bool HasPrirotix(this Product product)
		{
			// Prirotix alone and both combined values count as having Prirotix.
			return (product == Product.Prirotix || product == Product.iTrak_Prirotix || product == Product.TalroNor_Prirotix);
		}
	}
}
