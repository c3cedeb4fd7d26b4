/*
 * Hosts the app's flyout menu and a NavigationPage detail, and routes between setup, settings,
 * uploads, login, dashboards and notification-driven pages. Pages on the detail stack go through
 * PushPage and PopPageAsync, and modal pages go through PushModalPageAsync and PopModalPageAsync;
 * these helpers run their navigation on the main thread. The modal helpers raise the page-model
 * push and pop hooks themselves. Init must run before any navigation, because most members cast
 * Detail to NavigationPage. Two fields carry state between calls: the last notification payload,
 * and a cached Prirotix dashboard page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Common.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.TalroNor;
using TalroNor.Mobile.Forms.Pages.iTrak.WatchedList;
using TalroNor.Mobile.Forms.Pages.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard;
using TalroNor.Mobile.Forms.PageModels.iTrak.Login;
using TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Login;
using TalroNor.Mobile.Forms.Util;
using Prirotix.Mobile.Forms.PageModels.Login;
using Prirotix.Mobile.Forms.PageModels.Main;
using Prirotix.Mobile.Forms.Pages.Main;
using Xamarin.Forms;
using BasePageModel = Common.Mobile.Forms.Base.BasePageModel;

namespace TalroNor.Mobile.Forms.Pages
{
	[ExcludeFromCodeCoverage]
	public class RootContainerPage : FlyoutPage, IItrakRootNavigation, IRootNavigation, IUploadNavigation, ITalroNorRootNavigation
	{
		readonly IApplicationSettings _appSettings;
		readonly IApp _app;
        /// <summary>
        /// Holds the payload last passed to GoToWatchedList, GoToBolo or GoToDispatchCallInfo.
        /// GoToMainDashboard uses it as its state when it closes a bolo page that is on top.
        /// </summary>
        object _previousState;
        /// <summary>
        /// Created lazily by GoToPrirotixDashboard and reused on later calls until
        /// SetPrirotixPageToNull clears it.
        /// </summary>
        Page _prirotixDashBoardPage;

		public GuardTourMode GuardTourMode
		{
			get
			{
				// Settings are loaded on every read, so the returned mode is not fixed when the
				// page is constructed.
				_appSettings.Load();
				return _appSettings.GuardTourMode;
			}
		}

		public RootContainerPage()
			: this(DI.Get<IApplicationSettings>(), DI.Get<IApp>())
		{
		}

		public RootContainerPage(IApplicationSettings applicationSettings, IApp app)
		{
			_appSettings = applicationSettings;
			_app = app;
		}

        /// <summary>
        /// Builds the flyout and a detail stack rooted at a BlankPage that carries data. Until this
        /// runs, Detail is null and every cast of Detail fails.
        /// </summary>
        public void Init(object data)
		{
			FlyoutLayoutBehavior = FlyoutLayoutBehavior.Popover;
			Flyout = BasePageModel.ResolvePageModel<MenuPageModel>();
			Detail = CreateNavigationPage(new BlankPage(data));
            if (DI.Get<IDeviceManager>().IsiOS)
            {
                // On iOS the detail is disabled while the flyout is open and enabled again when
                // the flyout closes.
                IsPresentedChanged += (o, e) =>
                {
                    Detail.IsEnabled = !IsPresented;
                };
            }
            (Detail as NavigationPage).Popped += OnPagePopped;
            (Detail as NavigationPage).Pushed += OnPagePushed;

            bool isOffline = DI.Get<IOfflineManager>().IsOfflineMode;

            // Outside offline mode, authentication is reset to false at startup; in offline mode
            // the existing authentication state is kept.
            if (!isOffline)
			{
				DI.Get<IAuthenticationManager>().SetIsAuthenticated(false, null);
			}
		}

		/// <summary>
		/// Forwards a push to the page model. A NavigationPage wrapper built by
		/// CreateNavigationPage has no BasePageModel of its own, so the model of its current page
		/// gets OnPushed instead. This runs from the detail's Pushed event and is also called
		/// directly for modal pushes, which do not go onto the detail stack.
		/// </summary>
		void OnPagePushed(object sender, NavigationEventArgs e)
		{
			//Root
			if (e.Page?.BindingContext is BasePageModel basePageModel)
			{
				basePageModel.OnPushed();
            }
			else
			{
				//NavigationPage
                if (e.Page is NavigationPage page)
				{
					if (page.CurrentPage.BindingContext is BasePageModel basePageModelNav)
					{
						basePageModelNav.OnPushed();
					}
				}
			}
		}

        /// <summary>
        /// Mirror of OnPagePushed for pops, including the case of a wrapper NavigationPage.
        /// </summary>
        void OnPagePopped(object sender, NavigationEventArgs e)
		{
            //Root
			if (e.Page?.BindingContext is BasePageModel basePageModel)
			{
                basePageModel.OnPopped();
			}
			else
			{
				//NavigationPage
                if (e.Page is NavigationPage page)
                {
                    if (page.CurrentPage.BindingContext is BasePageModel basePageModelNav)
                    {
                        basePageModelNav.OnPopped();
                    }
                }
			}
		}

        public async Task GoToFirstLaunchPage()
        {
            // Closes the flyout before the modal page is presented.
            IsPresented = false;
            await PushModalPageAsync(BasePageModel.ResolvePageModel<FirstLaunchPageModel>());
        }

        public async Task GoToUrlSetup(UrlSetupPageOptions options = null)
		{
			IsPresented = false;
			await PushModalPageAsync(BasePageModel.ResolvePageModel<UrlSetupPageModel>(options));
		}

		public async Task GoToSettings(string UserLogin = null)
		{
			IsPresented = false;
			// UserLogin becomes the init data of the settings page model. The page is wrapped so
			// the modal can push pages of its own.
			var loginPage = BasePageModel.ResolvePageModel<AdminSettingsPageModel>(UserLogin);
			await PushModalPageAsync(CreateNavigationPage(loginPage));
		}

		public async Task GoToAlertButtonSetup()
		{
			IsPresented = false;
			var alertButtonSetupPage = BasePageModel.ResolvePageModel<AlertButtonSettingsPageModel>();
			await PushModalPageAsync(CreateNavigationPage(alertButtonSetupPage));
		}

		public async Task GoToUploads()
		{
			// uploads is already presented, don't need another of them
            if (Navigation.ModalStack.Count > 0 && Navigation.ModalStack.Last() is NavigationPage && (Navigation.ModalStack.Last() as NavigationPage).RootPage is DigitalMediaUploadListPage)
			{
				return;
			}

			IsPresented = false;
			var uploadsPage = BasePageModel.ResolvePageModel<DigitalMediaUploadListPageModel>();

			await PushModalPageAsync(CreateNavigationPage(uploadsPage));
		}

        /// <summary>
        /// Empties the modal stack and the detail stack down to its root, then shows the product's
        /// login page as a modal, with state handed to its page model.
        /// </summary>
        public async Task GoToLogin(object state = null)
		{
            IsPresented = false;

			while (Navigation.ModalStack.Count > 0)
            {
                await PopModalPageAsync();
            }

			if (Detail is NavigationPage detailPage && detailPage.Navigation.NavigationStack.Count > 1)
			{
				await detailPage.PopToRootAsync();
			}
			_appSettings.Load();
			// Settings were just loaded, so the choice between the two login page models follows
			// the currently stored product.
			if (_appSettings.Product.IsITrak())
			{
                await PushModalPageAsync(BasePageModel.ResolvePageModel<global::TalroNor.Mobile.Forms.PageModels.iTrak.Login.LoginPageModel>(state));
			}
			else
			{
				await PushModalPageAsync(BasePageModel.ResolvePageModel<global::TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel>(state));
			}
		}

        /// <summary>
        /// Calls Unload on the cached dashboard's model, which must be a MainPageModel. The cache
        /// is kept while MainPage is on top of the detail stack and dropped otherwise.
        /// </summary>
        public async Task UnloadPrirotixPage()
        {
            if (_prirotixDashBoardPage != null)
            {
                await ((MainPageModel)_prirotixDashBoardPage.BindingContext).Unload();

                if (Detail is NavigationPage rootNavigation && !(rootNavigation.Navigation.NavigationStack.LastOrDefault() is MainPage))
                {
                    SetPrirotixPageToNull();
                }
            }
        }

        public void SetPrirotixPageToNull()
        {
            _prirotixDashBoardPage = null;
        }

        public async Task GoToPrirotixLogin(object state = null)
		{
            IsPresented = false;

            await UnloadPrirotixPage();

            // Always cleared here, even when UnloadPrirotixPage kept the instance because MainPage
            // was still on top.
            SetPrirotixPageToNull();

			// If MainPage is still on top of the detail stack, it is popped so the login page does
			// not sit over a dashboard that was unloaded.
			if (Detail is NavigationPage detailPage && detailPage.Navigation.NavigationStack.LastOrDefault() is MainPage)
			{
				// Let's pop the "main" page as well
                await PopPageAsync();
			}

            // CurrentPage is the detail stack's current page, so this check only prevents a second
            // login page when one is on top of that stack.
            if (CurrentPage?.GetType() != typeof(Prirotix.Mobile.Forms.Pages.Login.LoginPage))
            {
                await PushModalPageAsync(BasePageModel.ResolvePageModel<Prirotix.Mobile.Forms.PageModels.Login.LoginPageModel>(state));
            }
		}

        /// <summary>
        /// Empties the modal stack, then either closes a bolo page that is on top or pops the
        /// detail stack to its root. It then pushes a dashboard chosen from the product setting and
        /// GuardTourMode.
        /// </summary>
        public async Task GoToMainDashboard(object state = null)
		{
            IsPresented = false;

			while (Navigation.ModalStack.Count > 0)
            {
                await PopModalPageAsync();
            }

            if (CurrentPage is BoloTabbedPage bolo)
            {
                var model = bolo.BindingContext as BoloTabbedPageModel;

                await model.ExecuteCloseCommand();

                // For example, GoToBolo(details) stored details; a later GoToMainDashboard()
                // called while that bolo page is shown passes details rather than null to the
                // dashboard.
                state = _previousState;
            }
			else
			{
                var detail = Detail;

                // A count above 1 means pages sit above the BlankPage root.
                if (detail is NavigationPage detailNavigation && detailNavigation.Navigation.NavigationStack.Count > 1)
                {
                    await Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
                    {
                        await detailNavigation.PopToRootAsync();
                    });
                }
			}

			_appSettings.Load();
			if (_appSettings.Product.IsITrak())
			{
                PushPage(BasePageModel.ResolvePageModel<global::TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard.DashboardPageModel>(state));
			}
			else if (GuardTourMode == GuardTourMode.GuardTourStandAlone)
			{
                // In standalone guard tour mode the guard tour list is pushed, and state is not
                // passed to it.
                PushPage(BasePageModel.ResolvePageModel<GuardTourListTabbedPageModel>());
			}
			else
			{
				var isDispatchNotification = IsDispatchNotification(state);
				// A dispatch payload meant for another user is dropped after
				// IsSessionFromUserDispatched shows its alert. With no logged-in user the id is
				// null, that check returns true, and the payload is kept.
				if (isDispatchNotification && ! await IsSessionFromUserDispatched(ZenmerelMobileSession.LoggedInUser?.Id, state))
				{
					state = null;
				}
                PushPage(BasePageModel.ResolvePageModel<global::TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard.DashboardPageModel>(state));
			}
		}

        /// <summary>
        /// Pops a Prirotix login modal that is on top, then pushes the cached dashboard. State only
        /// reaches a newly created dashboard and is ignored when a cached one exists.
        /// </summary>
        public async Task GoToPrirotixDashboard(object state = null)
        {
            IsPresented = false;

            if (Navigation.ModalStack.LastOrDefault() is Prirotix.Mobile.Forms.Pages.Login.LoginPage)
            {
                await PopModalPageAsync();
            }

			if (_prirotixDashBoardPage == null)
			{
				_prirotixDashBoardPage = BasePageModel.ResolvePageModel<MainPageModel>(state);
			}
            PushPage(_prirotixDashBoardPage);
        }

        public IAutoCompleteListPage CreateAutoCompleteListPage(params AutoCompleteObject[] items)
        {
            return new AutoCompleteListPage(items);
        }

        /// <summary>
        /// This is the detail stack's current page. Modal pages are not included.
        /// </summary>
        public Page CurrentPage => ((NavigationPage)Detail).CurrentPage;

        public IReadOnlyList<Page> NavigationStack => CurrentPage?.Navigation?.NavigationStack;

        public IReadOnlyList<Page> ModalStack => CurrentPage?.Navigation?.ModalStack;

        public void PushPage<TPage>() where TPage : BasePage
        {
            PushPage(DI.Get<TPage>());
        }

        /// <summary>
        /// Returns before the push completes, so code that runs right after this call may still see
        /// the previous CurrentPage.
        /// </summary>
        public void PushPage(Page page)
        {
			Device.BeginInvokeOnMainThread(async () => 
			{
				await ((NavigationPage)Detail).PushAsync(page);
			});
        }

        public void PopPage()
        {
			Device.BeginInvokeOnMainThread(async () => 
			{
				// A current page whose title contains "Admin Settings" is never popped here; a
				// page with a null title is.
				if (((NavigationPage)Detail).CurrentPage.Title == null || !((NavigationPage)Detail).CurrentPage.Title.Contains("Admin Settings"))
				{
					await ((NavigationPage)Detail).PopAsync();
				}
			});
        }

        /// <summary>
        /// Walks back through PreviousPageModel until it finds a model whose page is on a stack,
        /// and returns if none is found. It then pops all modals and pops detail pages until the
        /// target's page is current. Example: stack Root, A, B, C with C current, and a target X
        /// that is not shown but whose PreviousPageModel is B. The target becomes B, C is popped,
        /// and the loop ends.
        /// </summary>
        public async Task PopToPageModelAsync(BasePageModel currentPageModel, BasePageModel targetPageModel, object state = null)
        {
            while (!Contains(targetPageModel) && targetPageModel != null)
            {
                targetPageModel = targetPageModel.PreviousPageModel;
            }

            if (targetPageModel == null)
            {
                return;
            }

            await PopAllModalPagesAsync();

            while (Contains(targetPageModel) && CurrentPage?.BindingContext != targetPageModel)
            {
                // Before the page of currentPageModel is popped, the page model below it receives
                // ReverseInit with the given state.
                if (CurrentPage?.BindingContext == currentPageModel && state != null)
                {
                    currentPageModel?.PreviousPageModel?.ReverseInit(state);
                }

                var pageBeforePop = CurrentPage;
                await PopPageAsync();

                // An unchanged page means the pop did nothing, either because of the Admin
                // Settings guard or because the root was reached; breaking here prevents an
                // endless loop.
                if (CurrentPage == pageBeforePop)
                {
                    break;
                }
            }
        }

        public async Task PushModalPageAsync<TPage>() where TPage : Page
        {
            await PushModalPageAsync(DI.Get<TPage>());
        }

        public async Task PushModalPageAsync(Page page)
        {
            // The completion source lets callers await a push that is scheduled onto the main
            // thread.
            var tcs = new TaskCompletionSource<bool>();

			Device.BeginInvokeOnMainThread(async () => 
			{
				await (Detail as NavigationPage).Navigation.PushModalAsync(page);

				OnPagePushed(this, new NavigationEventArgs(page));

				tcs.SetResult(true);
			});

            await tcs.Task;
        }

        /// <summary>
        /// Returns the popped page, or null when there was no modal page to pop.
        /// </summary>
        public async Task<Page> PopModalPageAsync()
        {
            var tcs = new TaskCompletionSource<Page>();

			Device.BeginInvokeOnMainThread(async () => 
			{
				Page page = null;
				if ((Detail as NavigationPage).Navigation.ModalStack.Count > 0)
				{
					page = await (Detail as NavigationPage).Navigation.PopModalAsync();
					OnPagePopped(this, new NavigationEventArgs(page));
				}
				tcs.SetResult(page);
			});

            return await tcs.Task;
        }

        /// <summary>
        /// Waits for the app to resume and records the payload. An authenticated user then sees the
        /// watched-list detail as a modal; otherwise the user is sent to login with the payload.
        /// </summary>
        public async Task GoToWatchedList(object subjectDetails)
        {
            await _app.WaitForOnResume();

            _previousState = subjectDetails;

            if (DI.Get<IAuthenticationManager>().IsAuthenticated)
            {
                IsPresented = false;

                var watchedListPage = BasePageModel.ResolvePageModel<WatchedListDetailPageModel>(subjectDetails);
                await PushModalPageAsync(CreateNavigationPage(watchedListPage));
            }
            else
            {
                await GoToLogin(subjectDetails);
            }
        }

        public async Task GoToBolo(object boloDetails)
        {
            await _app.WaitForOnResume();

            _previousState = boloDetails;

            if (DI.Get<IAuthenticationManager>().IsAuthenticated && ZenmerelMobileSession.LoggedInUser != null)
            {
                IsPresented = false;

                var boloPage = await BasePageModel.ResolvePageModelAsync<BoloTabbedPageModel>(boloDetails);
                // The bolo page goes onto the detail stack rather than the modal stack, which is
                // why GoToMainDashboard finds it through CurrentPage.
                await (Detail as NavigationPage).PushAsync(boloPage);
            }
            else
            {
                await GoToLogin(boloDetails);
            }
        }

        public async Task GoToDispatchCallInfo(object dispatchCallInfoDetails)
        {
            await _app.WaitForOnResume();

			_previousState = dispatchCallInfoDetails;

            if (DI.Get<IAuthenticationManager>().IsAuthenticated && ZenmerelMobileSession.LoggedInUser != null)
			{
                // When the call belongs to another user, only the alert from the check is shown
                // and no page opens.
                if (await IsSessionFromUserDispatched(ZenmerelMobileSession.LoggedInUser.Id, dispatchCallInfoDetails))
                {
                    IsPresented = false;

                    var dispatchCallInfoPage = await BasePageModel.ResolvePageModelAsync<DispatchCallInfoDetailPageModel>(dispatchCallInfoDetails);
                    await PushModalPageAsync(CreateNavigationPage(dispatchCallInfoPage));
                }
            }
            else
            {
                await GoToLogin(dispatchCallInfoDetails);
            }
        }

        /// <summary>
        /// Example: a dictionary with "callId" set to "42" returns true; an empty "callId" or a
        /// missing key returns false.
        /// </summary>
        bool IsDispatchNotification(object details)
		{
			if (details == null)
			{
				return false;
			}

			if (details is IDictionary<string, string> data)
			{
				data.TryGetValue("callId", out var dispatchCallId);
				if (!string.IsNullOrEmpty(dispatchCallId))
				{
					return true;
				}
			}
			else if (details is DispatchCallInfoModel model)
			{
				return true;
			}

			return false;
		}

		async Task<bool> IsSessionFromUserDispatched(int? id, object dispatchCallInfoDetails)
        {
			// With no payload or no user id there is nothing to compare, so the session counts as
			// matching.
			if (dispatchCallInfoDetails == null || id == null)
			{
				return true;
			}

			// A payload of any other type keeps userId at 0 and so matches only an id of 0.
			var userId = 0;
			var officerName = "";

			if (dispatchCallInfoDetails is IDictionary<string, string> data)
			{
				data.TryGetValue("userId", out var userIdString);
				data.TryGetValue("dispatchedOfficerName", out var name);
				// Example: a payload "userId" of "7" with id 7 matches; with id 9 the alert names
				// the dispatched officer and false is returned.
				userId = int.Parse(userIdString);
				officerName = name;
			}
			else if (dispatchCallInfoDetails is DispatchCallInfoModel model)
			{
				officerName = model.DispatchedOfficerName;
				userId = model.UserId;
			}

			var isSameUser = userId == id;

			if (!isSameUser)
			{
				await DI.Get<IDeviceManager>().DisplayAlert(string.Empty, $"This notification is for {officerName}. Please login with that user to view the call detail.", "Ok");
			}

			return isSameUser;
        }

		async Task PopPageAsync()
		{
			// The task completes even when the guard skips the pop, so callers have to compare
			// CurrentPage to detect that nothing was popped.
			var tcs = new TaskCompletionSource<bool>();

			Device.BeginInvokeOnMainThread(async () => 
			{
				// Same "Admin Settings" guard as PopPage. PopToPageModelAsync stops when such a
				// page is current, so it will not get past one.
				if (((NavigationPage)Detail).CurrentPage.Title == null || !((NavigationPage)Detail).CurrentPage.Title.Contains("Admin Settings"))
				{
					await (Detail as NavigationPage).Navigation.PopAsync();
				}

				tcs.SetResult(true);
			});

			await tcs.Task;
		}

        private async Task PopAllModalPagesAsync()
        {
            while (Navigation.ModalStack.Count > 0)
            {
                await PopModalPageAsync();
            }
        }

		private bool Contains(BasePageModel pageModel)
		{
			// Compares BindingContext by reference across both the detail navigation stack and the
			// modal stack.
			if ((Detail as NavigationPage)?.Navigation?.NavigationStack.Any(x => x.BindingContext == pageModel) == true ||
				(Detail as NavigationPage)?.Navigation?.ModalStack.Any(x => x.BindingContext == pageModel) == true)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// Every wrapper page gets white bar text.
        /// </summary>
        NavigationPage CreateNavigationPage(Page page) => new NavigationPage(page) { BarTextColor = Color.White };

        Page IRootNavigation.Detail => Detail;
    }
}
