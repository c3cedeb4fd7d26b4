using Xamarin.Forms;

namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// Builds a page model's page for showing on its own, inside a navigation page of its own.
    /// </summary>
    public class PageResolver
    {
        public Page ResolveNavigationPageModel<T>(object data = null, BasePageModel previousPageModel = null) where T : BasePageModel
        {
            return new NavigationPage(BasePageModel.ResolvePageModel<T>(data, previousPageModel));
        }
    }
}
