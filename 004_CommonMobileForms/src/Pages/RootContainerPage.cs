/*
 * Acts as the root navigation container, starting with a FirstLaunchPage at the bottom of the
 * stack. Push and pop requests are sent to the main thread through Device.BeginInvokeOnMainThread.
 * The awaitable variants use a TaskCompletionSource, so their task finishes only after the
 * main-thread work is done. PopToPageModelAsync finds a target page model on the navigation or
 * modal stack, then pops pages until that model's page is on top. Pops are skipped while the
 * current page's title contains "Admin Settings".
 */
namespace Common.Mobile.Forms.Pages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading.Tasks;
    using Common.Mobile.Core.Utilities;
    using Common.Mobile.Forms.Base;
    using Common.Mobile.Forms.Controls;
    using Common.Mobile.Forms.Models;
    using Common.Mobile.Forms.Pages.UrlSetup;
    using Common.Mobile.Forms.PageModels.UrlSetup;
    using Xamarin.Forms;

    [ExcludeFromCodeCoverage]
    public class RootContainerPage : NavigationPage, IRootNavigation
    {
        /// <summary>
        /// Null when Navigation is null, because of the null-conditional access; the same holds for
        /// ModalStack.
        /// </summary>
        public IReadOnlyList<Page> NavigationStack => this.Navigation?.NavigationStack;
        
        public IReadOnlyList<Page> ModalStack => this.Navigation?.ModalStack;

        /// <summary>
        /// Detail is the container itself, so callers asking for the detail page get this
        /// navigation page.
        /// </summary>
        public Page Detail => this;

        public RootContainerPage()
            : base(new FirstLaunchPage())
        {
        }

        #region Page Life Cycle
        public void Init(object data)
        {
            this.BarTextColor = Color.White;
        }
        #endregion

        #region Root level navigation

        public async Task GoToFirstLaunchPage()
        {
            // Returns to the FirstLaunchPage given to the base constructor, since it is the stack
            // root.
            await this.PopToRootAsync();
        }

        public async Task GoToUrlSetup(UrlSetupPageOptions options = null)
        {
            // The options go to ResolvePageModel, and what it returns is shown modally on the main
            // thread.
            await this.PushModalPageAsync(BasePageModel.ResolvePageModel<UrlSetupPageModel>(options));
        }

        public Task GoToLogin(object state = null)
        {
           return Task.CompletedTask;
        }

        public Task GoToPrirotixLogin(object state = null)
        {
            return Task.CompletedTask;
        }

        public Task GoToMainDashboard(object state = null)
        {
            return Task.CompletedTask;
        }

        public Task GoToPrirotixDashboard(object state = null)
        {
            return Task.CompletedTask;
        }

        public Task UnloadPrirotixPage()
        {
            return Task.CompletedTask;
        }

        public void SetPrirotixPageToNull()
        {
        }

        #endregion

        #region Other Navigation
        public IAutoCompleteListPage CreateAutoCompleteListPage(params AutoCompleteObject[] items)
        {
            return new AutoCompleteListPage(items, false);
        }

        #region Sync Page Navigation

        /// <summary>
        /// The page instance comes from DI and is pushed by the Page overload.
        /// </summary>
        public void PushPage<TPage>()
            where TPage : BasePage
            => this.PushPage(DI.Get<TPage>());

        /// <summary>
        /// Returns before the push happens, so callers cannot wait for it or see its errors.
        /// </summary>
        public void PushPage(Page page)
            => Device.BeginInvokeOnMainThread(async () => await base.PushAsync(page));

        public void PopPage()
            => Device.BeginInvokeOnMainThread(async () =>
            {
                // A null title is popped, while a title containing "Admin Settings" keeps the page
                // on screen.
                if (CurrentPage.Title == null || !CurrentPage.Title.Contains("Admin Settings"))
                {
                    await PopAsync();
                }
            });

        public async Task PopToPageModelAsync(BasePageModel currentPageModel, BasePageModel targetPageModel, object state = null)
        {
            // When the target model is on neither stack, the loop walks back through
            // PreviousPageModel until a shown model is found or the chain ends in null.
            while (!this.Contains(targetPageModel) && targetPageModel != null)
            {
                targetPageModel = (BasePageModel)targetPageModel.PreviousPageModel;
            }

            if (targetPageModel == null)
            {
                return;
            }

            // A target on the modal stack is reached by popping the modal pages above it.
            if (this.Navigation.ModalStack.Any(x => x.BindingContext == targetPageModel))
            {
                while (this.Navigation.ModalStack.LastOrDefault()?.BindingContext != targetPageModel)
                {
                    // When state is given, it is handed back to the model before the current one
                    // through ReverseInit as the current page leaves.
                    if (this.Navigation.ModalStack.LastOrDefault()?.BindingContext == currentPageModel && state != null)
                    {
                        currentPageModel?.PreviousPageModel?.ReverseInit(state);
                    }

                    // Each pass removes one modal page, and the loop ends once the target's page
                    // is the topmost modal.
                    await this.PopModalPageAsync();
                }

                return;
            }

            // The target is on the navigation stack, so any modal pages covering it must be
            // removed first.
            await this.PopAllModalPagesAsync();

            while (this.CurrentPage?.BindingContext != targetPageModel)
            {
                if (this.CurrentPage?.BindingContext == currentPageModel && state != null)
                {
                    currentPageModel?.PreviousPageModel?.ReverseInit(state);
                }

                // Without this check, a pop that changes nothing (at the root, or a kept "Admin
                // Settings" page) would loop forever.
                var pageBeforePop = this.CurrentPage;
                await this.PopPageAsync();

                // Stop when the pop did not change the current page (root reached or page kept).
                if (this.CurrentPage == pageBeforePop)
                {
                    break;
                }
            }
        }

        #endregion

        #region Async Page Navigation
        public async Task PushModalPageAsync<TPage>()
            where TPage : Page
        {
            await this.PushModalPageAsync(DI.Get<TPage>());
        }

        public Task PushModalPageAsync(Page page)
        {
            // The caller's task completes with true only after PushModalAsync has finished on the
            // main thread.
            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () => {await this.Navigation.PushModalAsync(page); tcs.SetResult(true); });

            return tcs.Task;
        }

        public async Task<Page> PopModalPageAsync()
        {
            var tcs = new TaskCompletionSource<Page>();

            Device.BeginInvokeOnMainThread(async () =>
            {
                Page result = null;

                // An empty modal stack gives a null result instead of calling PopModalAsync.
                if (this.Navigation.ModalStack.Count > 0)
                {
                    result = await this.Navigation.PopModalAsync();
                }

                tcs.SetResult(result);
            });

            return await tcs?.Task;
        }

        private async Task PopPageAsync()
        {
            var tcs = new TaskCompletionSource<bool>();

            Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (CurrentPage.Title == null || !CurrentPage.Title.Contains("Admin Settings"))
                        {
                            await this.Navigation.PopAsync();
                        }

                        // Completes even when the pop was skipped, so PopToPageModelAsync can
                        // detect that nothing changed.
                        tcs.SetResult(true);
                    });

            await tcs?.Task;
        }

        private async Task PopAllModalPagesAsync()
        {
            // Count is read again after each awaited pop, so the loop stops when no modal page is
            // left.
            while (this.Navigation.ModalStack.Count > 0)
            {
                await this.PopModalPageAsync();
            }
        }

        #endregion
        private bool Contains(BasePageModel pageModel)
        {
            // Compares binding contexts on both stacks; "== true" turns a null Navigation or stack
            // into false.
            return this.Navigation?.NavigationStack?.Any(x => x.BindingContext == pageModel) == true
                || this.Navigation?.ModalStack?.Any(x => x.BindingContext == pageModel) == true;
        }

        #endregion
    }
}
