/*
 * Declares the surface through which page models drive the app's root container. It exposes the
 * current page, the detail page and the navigation and modal stacks. It jumps to fixed
 * destinations such as first launch, URL setup, the logins and the dashboards, and it pushes and
 * pops ordinary and modal pages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// The app's root container: each product's container page implements it and the page models
    /// navigate through it.
    /// </summary>
    public interface IRootNavigation
    {
        Page CurrentPage { get; }

        Page Detail { get; }

        IReadOnlyList<Page> NavigationStack { get; }

        IReadOnlyList<Page> ModalStack { get; }

        void Init(object data);

        Task GoToFirstLaunchPage();

        Task GoToUrlSetup(UrlSetupPageOptions options = null);

        Task GoToLogin(object state = null);

        Task GoToPrirotixLogin(object state = null);

        Task GoToMainDashboard(object state = null);

        Task GoToPrirotixDashboard(object state = null);

        Task UnloadPrirotixPage();

        void SetPrirotixPageToNull();

        /// <summary>
        /// The pick list made here is opened with PushModalPageAsync(Page) and closed with
        /// PopModalPageAsync, as AutoCompleteListPage does through DI.
        /// </summary>
        IAutoCompleteListPage CreateAutoCompleteListPage(params AutoCompleteObject[] items);

        void PushPage(Page page);

        void PopPage();

        /// <summary>
        /// Both the current and the target page model are passed, with an optional state for the
        /// target.
        /// </summary>
        Task PopToPageModelAsync(BasePageModel currentPageModel, BasePageModel targetPageModel, object state = null);

        Task PushModalPageAsync<TPage>() where TPage : Page;

        Task PushModalPageAsync(Page page);

        Task<Page> PopModalPageAsync();
    }
}
