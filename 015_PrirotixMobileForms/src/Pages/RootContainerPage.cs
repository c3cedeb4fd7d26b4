/*
 * Serves as the app's root navigation container. It starts on a BlankPage that holds the Init
 * data, and routes to the first-launch, URL setup, login and main dashboard screens. Each
 * navigation call is queued to the main thread. The awaitable variants complete a
 * TaskCompletionSource inside that callback, so callers resume only after the navigation has
 * finished. Modal pages sit above the navigation stack, and GoToMainDashboard clears both stacks
 * before pushing the main page.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Common.Mobile.Forms.Pages;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Models;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Prirotix.Mobile.Forms.PageModels.Login;
using Prirotix.Mobile.Forms.PageModels.Main;
using Prirotix.Mobile.Forms.Pages.Login;
using Prirotix.Mobile.Forms.Pages.Main;
using Common.Mobile.Forms.Pages.UrlSetup;

namespace Prirotix.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    public class RootContainerPage : NavigationPage, IRootNavigation
    {
        readonly IApplicationSettings _appSettings;

        /// <summary>
        /// Null propagation yields null instead of throwing when Navigation is not set.
        /// </summary>
        public IReadOnlyList<Page> NavigationStack => Navigation?.NavigationStack;
        public IReadOnlyList<Page> ModalStack => Navigation?.ModalStack;
        /// <summary>
        /// Callers asking for the detail page get the container itself.
        /// </summary>
        public Page Detail => this;


        public RootContainerPage() : this(DI.Get<IApplicationSettings>())
        {

        }

        /// <summary>
        /// Init later casts RootPage back to BlankPage, so the root must stay a BlankPage.
        /// </summary>
        public RootContainerPage(IApplicationSettings applicationSettings) : base(new BlankPage())
        {
            _appSettings = applicationSettings;
        }

        /// <summary>
        /// Call this after construction, because it stores the data on the BlankPage root.
        /// </summary>
        public void Init(object data)
        {
            BarTextColor = Color.White;
            BarBackgroundColor = Color.FromHex("#2d2d2d");

            DI.Get<ICommonAppContext>().InitPrirotix();
            DI.Get<ICommonAppContext>().InitFactories();
            
            ((BlankPage)RootPage).Data = data;
        }

        public async Task UnloadPrirotixPage()
        {
            await GoToLogin();
        }

        public void SetPrirotixPageToNull()
        {
        }

        public async Task GoToFirstLaunchPage()
        {
            await PushModalPageAsync(new FirstLaunchPage());
        }

        public async Task GoToUrlSetup(UrlSetupPageOptions options = null)
        {
            await PushModalPageAsync(BasePageModel.ResolvePageModel<UrlSetupPageModel>(options));
        }

        public async Task GoToLogin(object state = null)
        {
            // CurrentPage is the top of the non-modal navigation stack, so only that page's type
            // is compared with LoginPage before the login modal is pushed.
            if (CurrentPage?.GetType() != typeof(LoginPage))
            {
                await PushModalPageAsync(BasePageModel.ResolvePageModel<LoginPageModel>(state));
            }
        }

        public async Task GoToPrirotixLogin(object state = null)
        {
            await GoToLogin(state);
        }

        public async Task GoToMainDashboard(object state = null)
        {
            // The loop rechecks the count on every pass. If popping a login modal over BlankPage
            // opens the first-launch modal, that modal is popped on the next pass.
            while (Navigation.ModalStack.Count > 0)
                await PopModalPageAsync();

            if (Navigation.NavigationStack.Count > 1)
                await Navigation.PopToRootAsync();

            // Settings are reloaded before the main page model is resolved.
            _appSettings.Load();

            // PushPage does not wait for the push, so this task can finish before the main page is
            // on the stack.
            PushPage(BasePageModel.ResolvePageModel<MainPageModel>(state));
        }

        public async Task GoToPrirotixDashboard(object state = null)
        {
            await GoToMainDashboard(state);
        }

        public IAutoCompleteListPage CreateAutoCompleteListPage(params AutoCompleteObject[] items)
        {
            return new AutoCompleteListPage(items, false);
        }

        public void PushPage<TPage>() where TPage : BasePage
        {
            var page = DI.Get<TPage>();
            PushPage(page);
        }

        public void PushPage(Page page)
        {
            // The push is queued to the main thread and the method returns at once without waiting
            // for it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PushAsync(page);
            });
        }

        public void PopPage()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PopAsync();
            });
        }

        /// <summary>
        /// Walks back to the nearest ancestor of targetPageModel still on either stack, then pops
        /// down to it. If the page bound to currentPageModel is about to be popped and state is
        /// given, its previous page model gets ReverseInit(state) first.
        /// </summary>
        public async Task PopToPageModelAsync(BasePageModel currentPageModel, BasePageModel targetPageModel, object state = null)
        {
            // Example: target C was removed but its PreviousPageModel B is still shown, so B
            // becomes the target. If no ancestor is found, the loop ends on null and nothing is
            // popped.
            while (!Contains(targetPageModel) && targetPageModel != null)
            {
                targetPageModel = targetPageModel.PreviousPageModel;
            }

            if (targetPageModel == null)
                return;

            if (Navigation.ModalStack.Any(x => x.BindingContext == targetPageModel))
            {
                // Only the modals above the target are popped, and the non-modal stack stays
                // untouched.
                while (Navigation.ModalStack.LastOrDefault()?.BindingContext != targetPageModel)
                {
                    if (Navigation.ModalStack.LastOrDefault()?.BindingContext == currentPageModel && state != null)
                    {
                        currentPageModel?.PreviousPageModel?.ReverseInit(state);
                    }
                    await PopModalPageAsync();
                }
                return;
            }

            await PopAllModalPagesAsync();

            while (CurrentPage?.BindingContext != targetPageModel)
            {
                if (CurrentPage?.BindingContext == currentPageModel && state != null)
                {
                    currentPageModel?.PreviousPageModel?.ReverseInit(state);
                }
                await PopPageAsync();
            }
        }

        public async Task PushModalPageAsync<TPage>() where TPage : Page
        {
            var page = DI.Get<TPage>();
            await PushModalPageAsync(page);
        }

        public async Task PushModalPageAsync(Page page)
        {
            // A void main-thread callback cannot be awaited directly, so the source signals the
            // caller when the push has finished.
            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushModalAsync(page);
                tcs.SetResult(true);
            });
            await tcs.Task;
        }

        public async Task<Page> PopModalPageAsync()
        {
            var tcs = new TaskCompletionSource<Page>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                Page page = null;
                // An empty modal stack yields a null result instead of a pop.
                if (Navigation.ModalStack.Count > 0)
                {
                    page = await Navigation.PopModalAsync();

                    if (page is LoginPage)
                    {
                        // When login is dismissed above MainPage, the stack unwinds to the
                        // BlankPage root, so the next check then opens the first-launch page.
                        if (Navigation.NavigationStack.Count > 1 && CurrentPage is MainPage)
                            await Navigation.PopToRootAsync();

                        if (CurrentPage is BlankPage)
                        	await GoToFirstLaunchPage();
                    }
                }
                tcs.SetResult(page);
            });

            return await tcs.Task;
        }

        async Task PopPageAsync()
        {
            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopAsync();
                tcs.SetResult(true);
            });
            await tcs.Task;
        }

        async Task PopAllModalPagesAsync()
        {
            while (Navigation.ModalStack.Count > 0)
            {
                await PopModalPageAsync();
            }
        }

        bool Contains(BasePageModel pageModel)
        {
            // Matches by reference on BindingContext in both stacks. A null Navigation counts as
            // not found.
            return Navigation?.NavigationStack?.Any(x => x.BindingContext == pageModel) == true || Navigation?.ModalStack?.Any(x => x.BindingContext == pageModel) == true;
        }
    }
}
