/*
 * Orientation control per page type; every generic method is constrained to Xamarin.Forms Page
 * subclasses.
 */
using Xamarin.Forms;

namespace Common.Mobile.Core.Interfaces
{
	public interface IOrientationService
	{
		void LockToLandscape<TPageType>()
			where TPageType : Page;

		void LockToPortrait<TPageType>()
			where TPageType : Page;

		void UnlockOrientation<TPageType>()
			where TPageType : Page;

		void CacheOrientation<TPageType>()
			where TPageType : Page;
	}
}
