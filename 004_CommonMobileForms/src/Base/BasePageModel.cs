/*
 * Base class of the app's page models. It lazily fetches shared services through swappable static
 * factories and raises property changes. It builds a page for a page model by naming convention
 * and links the two. Resolving runs the model's Init with the data, then the page's parameterless
 * Init. Push methods record this model as the new model's PreviousPageModel. Pops hand data back
 * to that previous model through ReverseInit before closing, and the OnPushed and OnPopped hooks
 * run after each navigation. It also wraps dialogs, toasts, UI-thread calls, tap commands and
 * permission checks.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Plugin.Connectivity.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using IConnectivity = Plugin.Connectivity.Abstractions.IConnectivity;

namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// Base of every page model: the shared services, navigation by page model (each XPageModel
    /// is shown by its XPage, found beside it under Pages), dialogs, toasts and tap commands.
    /// </summary>
    public abstract class BasePageModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Settable factories so each service can be swapped before first use; each page model
        /// calls each one at most once.
        /// </summary>
        public static Func<IRootNavigation> RootNavigationFactory { get; set; } = DI.Get<IRootNavigation>;
        public static Func<IApplicationSettings> ApplicationSettingsFactory { get; set; } = DI.Get<IApplicationSettings>;
        public static Func<IOfflineManager> OfflineManagerFactory { get; set; } = DI.Get<IOfflineManager>;
        public static Func<IConnectivity> ConnectivityFactory { get; set; } = DI.Get<IConnectivity>;
        public static Func<IDeviceManager> DeviceManagerFactory { get; set; } = DI.Get<IDeviceManager>;
        public static Func<IToastService> ToastServiceFactory { get; set; } = DI.Get<IToastService>;
        public static Func<IHudDisplay> HudDisplayFactory { get; set; } = DI.Get<IHudDisplay>;
        public static Func<IApp> AppFactory { get; set; } = DI.Get<IApp>;
        public static Func<IPermissions> PermissionsFactory { get; set; } = DI.Get<IPermissions>;
        /// <summary>
        /// Popup navigation and media come from the plugins' own static instances, while the other
        /// services default to DI.
        /// </summary>
        public static Func<IPopupNavigation> PopupNavigationFactory { get; set; } = () => Rg.Plugins.Popup.Services.PopupNavigation.Instance;
        public static Func<IMedia> MediaFactory { get; set; } = () => CrossMedia.Current;
        public static Func<PageResolver> PageResolverFactory { get; set; } = () => new PageResolver();

        /// <summary>
        /// These backing fields stay null until the matching protected property is first read. That
        /// property then fills the field from its factory.
        /// </summary>
        private IRootNavigation _rootNavigation;
        private IApplicationSettings _applicationSettings;
        private IOfflineManager _offlineManager;
        private IConnectivity _connectivity;
        private IDeviceManager _deviceManager;
        private IToastService _toastService;
        private IHudDisplay _hudDisplay;
        private IApp _app;
        private IPopupNavigation _popupNavigation;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The page model that opened this one (or the tabbed page model holding it); ReverseInit
        /// is called on it when this one is popped with data.
        /// </summary>
        public BasePageModel PreviousPageModel { get; set; }

        /// <summary>
        /// The page showing this page model.
        /// </summary>
        public Page CurrentPage { get; set; }

        /// <summary>
        /// Closes the page; each page model sets what closing does, and the pages bind to it.
        /// </summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// The ?? form calls the factory only while the field is null. A null result is not stored,
        /// so the factory runs again on the next read.
        /// </summary>
        protected IRootNavigation RootNavigation => _rootNavigation ?? (_rootNavigation = RootNavigationFactory());
        protected IApplicationSettings ApplicationSettings => _applicationSettings ?? (_applicationSettings = ApplicationSettingsFactory());
        protected IOfflineManager OfflineManager => _offlineManager ?? (_offlineManager = OfflineManagerFactory());
        protected IConnectivity ConnectivityManager => _connectivity ?? (_connectivity = ConnectivityFactory());
        protected IDeviceManager DeviceManager => _deviceManager ?? (_deviceManager = DeviceManagerFactory());
        protected IToastService ToastService => _toastService ?? (_toastService = ToastServiceFactory());
        protected IHudDisplay HudDisplay => _hudDisplay ?? (_hudDisplay = HudDisplayFactory());
        protected IApp App => _app ?? (_app = AppFactory());
        protected IPopupNavigation PopupNavigation => _popupNavigation ?? (_popupNavigation = PopupNavigationFactory());

        #region Property changes

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a setter can call this with no
        /// argument. Because the method is virtual, every overload below passes through an
        /// override.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // The expression body must be a member access; for example, () => Title raises
            // "Title". Any other body, such as a method call, makes the cast throw
            // InvalidCastException.
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // OnPropertyChanged is another name for the same call, so it also reaches an
            // overridden RaisePropertyChanged.
            RaisePropertyChanged(propertyName);
        }

        #endregion

        #region Life cycle

        /// <summary>
        /// Receives the data a popped page model hands back.
        /// </summary>
        public virtual void ReverseInit(object value)
        {
        }

        /// <summary>
        /// Called on the new page model after its page has been pushed.
        /// </summary>
        public virtual void OnPushed()
        {
        }

        /// <summary>
        /// Called on this page model after its page has been popped.
        /// </summary>
        public virtual void OnPopped()
        {
        }

        #endregion

        #region Page model resolution

        /// <summary>
        /// Builds the page model (through DI), its page, binds them, then calls the model's Init
        /// with the data when it has one. A Task returned by Init is not awaited here.
        /// </summary>
        public static Page ResolvePageModel<T>(object data = null, BasePageModel previousPageModel = null) where T : BasePageModel
        {
            // The model's Init runs before the page's Init, so the page can build on the model's
            // data. Any Task that Init returns is dropped here, so the page's Init may run before
            // that Task finishes.
            var (page, pageModel) = CreatePage<T>(previousPageModel);
            InvokeInit(pageModel, data);
            InitPage(page);
            return page;
        }

        /// <summary>
        /// As ResolvePageModel, and completes once the model's Init has (when it returns a Task).
        /// </summary>
        public static async Task<Page> ResolvePageModelAsync<T>(object data = null, BasePageModel previousPageModel = null) where T : BasePageModel
        {
            var (page, pageModel) = CreatePage<T>(previousPageModel);
            // Init is called through reflection and returns object. A returned Task, including a
            // Task<T>, is awaited before the page's Init runs. A void or missing Init gives null
            // and is skipped.
            if (InvokeInit(pageModel, data) is Task task)
            {
                await task;
            }

            InitPage(page);
            return page;
        }

        /// <summary>
        /// The page type for a page model: XPageModel in a PageModels namespace is shown by XPage in
        /// the matching Pages namespace of the same assembly.
        /// </summary>
        public static Type GetPageType(Type pageModelType)
        {
            // For example, MyApp.PageModels.OrderPageModel becomes MyApp.Pages.OrderPageModel.
            // Trimming "Model" below then gives MyApp.Pages.OrderPage. Every .PageModels. or
            // .ViewModels. segment in the name is replaced.
            var pageName = pageModelType.FullName
                                        .Replace(".PageModels.", ".Pages.")
                                        .Replace(".ViewModels.", ".Pages.");
            // Only names ending in PageModel are trimmed. A name such as OrderViewModel keeps its
            // suffix and is looked up unchanged.
            if (pageName.EndsWith("PageModel"))
            {
                pageName = pageName.Substring(0, pageName.Length - "Model".Length);
            }

            // The page must live in the page model's own assembly. Assembly.GetType returns null
            // for an unknown name, which becomes an exception naming both types.
            return pageModelType.GetTypeInfo().Assembly.GetType(pageName)
                   ?? throw new InvalidOperationException($"No page found for {pageModelType.FullName} (looked for {pageName})");
        }

        private static (Page page, BasePageModel pageModel) CreatePage<T>(BasePageModel previousPageModel) where T : BasePageModel
        {
            // The page model is built first so that the page can receive it as its binding
            // context.
            var pageModel = DI.Get<T>();
            pageModel.PreviousPageModel = previousPageModel;

            // The cast throws if the type found by name is not a Page.
            var page = (Page)DI.Get(GetPageType(typeof(T)));
            // The page and its model are linked both ways: the page binds to the model, and the
            // model keeps its page in CurrentPage.
            page.BindingContext = pageModel;
            pageModel.CurrentPage = page;

            // A page that declares a PageModel property of its model's type gets its model there.
            foreach (var property in page.GetType().GetProperties().Where(p => p.Name == "PageModel" && p.CanWrite && p.PropertyType.IsInstanceOfType(pageModel)))
            {
                // IsInstanceOfType means a PageModel property typed as a base class or interface
                // of the model also gets the model.
                property.SetValue(page, pageModel);
            }

            return (page, pageModel);
        }

        /// <summary>
        /// A page with a public Init builds what depends on its model's data, once the model's Init
        /// has run.
        /// </summary>
        private static void InitPage(Page page)
        {
            // Only a public parameterless instance Init is called. Any value it returns, including
            // a Task, is ignored.
            page.GetType().GetMethod("Init", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(page, null);
        }

        /// <summary>
        /// Picks the model's public Init with zero or one parameter and returns whatever it
        /// returns.
        /// </summary>
        private static object InvokeInit(BasePageModel pageModel, object data)
        {
            // Page models name their Init's parameter after what they expect; one taking nothing
            // is called without the data.
            var init = pageModel.GetType()
                                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                                .Where(m => m.Name == "Init" && m.GetParameters().Length <= 1)
                                .OrderByDescending(m => m.GetParameters().Length == 1 && (data == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(data)))
                                .FirstOrDefault();
            if (init == null)
            {
                // A model without an Init is simply left as built.
                return null;
            }

            var parameters = init.GetParameters();
            // A parameterless Init is called with no arguments even when data is given. A
            // one-parameter Init with null data gets the parameter's default value instead.
            return init.Invoke(pageModel, parameters.Length == 0 ? new object[0] : new[] { data ?? DefaultOf(parameters[0]) });
        }

        private static object DefaultOf(ParameterInfo parameter)
        {
            if (parameter.HasDefaultValue)
            {
                // A declared default is used first; for example, Init(int id = 5) called without
                // data receives 5.
                return parameter.DefaultValue;
            }

            // With no declared default, a value type gets its zero value (for example, 0 for
            // Init(int id)), and a reference type gets null.
            return parameter.ParameterType.GetTypeInfo().IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
        }

        #endregion

        #region Navigation

        public virtual void PushPageModel<T>(object data = null) where T : BasePageModel
        {
            // This model is passed as the new model's PreviousPageModel, so a later pop can hand
            // data back here.
            var page = ResolvePageModel<T>(data, this);
            // OnPushed runs only after the page is on the navigation stack.
            RootNavigation.PushPage(page);
            (page.BindingContext as BasePageModel)?.OnPushed();
        }

        public virtual async Task PushPageModelAsync<T>(object data = null) where T : BasePageModel
        {
            // Waits for the new model's async Init before pushing, so the page appears already
            // initialised.
            var page = await ResolvePageModelAsync<T>(data, this);
            RootNavigation.PushPage(page);
            (page.BindingContext as BasePageModel)?.OnPushed();
        }

        public virtual void PushModalPageModel<T>(object data = null) where T : BasePageModel
        {
            // The modal push is started but not awaited, so this method can return before the page
            // is shown.
            PushModalPageModelAsync<T>(data).FireAndForgetSafe();
        }

        public virtual async Task PushModalPageModelAsync<T>(object data = null) where T : BasePageModel
        {
            var page = await ResolvePageModelAsync<T>(data, this);
            await RootNavigation.PushModalPageAsync(page);
            (page.BindingContext as BasePageModel)?.OnPushed();
        }

        /// <summary>
        /// Closes this page model's page; data, when given, goes to the previous page model's
        /// ReverseInit first.
        /// </summary>
        public virtual void PopPageModel(object data = null)
        {
            // ReverseInit runs only for non-null data, and before the pop, so the previous model
            // has the data before its page reappears. A model with no PreviousPageModel skips it.
            if (data != null)
            {
                PreviousPageModel?.ReverseInit(data);
            }

            RootNavigation.PopPage();
            // OnPopped runs on this model after RootNavigation has popped.
            OnPopped();
        }

        public virtual void PopModalPageModel(object data = null)
        {
            PopModalPageModelAsync(data).FireAndForgetSafe();
        }

        public virtual async Task PopModalPageModelAsync(object data = null)
        {
            if (data != null)
            {
                PreviousPageModel?.ReverseInit(data);
            }

            // OnPopped waits for the modal page to finish closing.
            await RootNavigation.PopModalPageAsync();
            OnPopped();
        }

        /// <summary>
        /// Goes back to the target page model's page, handing the data to the page model before
        /// this one.
        /// </summary>
        public Task PopToPageModelAsync(BasePageModel targetPageModel, object data = null)
        {
            return RootNavigation.PopToPageModelAsync(this, targetPageModel, data);
        }

        /// <summary>
        /// Goes back to the page model that opened this one, handing it the data.
        /// </summary>
        public Task PopToPreviousPageModelAsync(object data = null)
        {
            // PreviousPageModel is null for a page model that nothing else opened, and that null
            // is passed through as the target.
            return RootNavigation.PopToPageModelAsync(this, PreviousPageModel, data);
        }

        public Task PushModalPageAsync(Page page)
        {
            return RootNavigation.PushModalPageAsync(page);
        }

        public virtual Task GoToLogin(object state = null)
        {
            return RootNavigation.GoToLogin(state);
        }

        public Task GoToUrlSetup(UrlSetupPageOptions options = null)
        {
            return RootNavigation.GoToUrlSetup(options);
        }

        public Task UnloadPrirotixPage()
        {
            return RootNavigation.UnloadPrirotixPage();
        }

        public IAutoCompleteListPage CreateAutoCompleteListPage(params AutoCompleteObject[] items)
        {
            return RootNavigation.CreateAutoCompleteListPage(items);
        }

        #endregion

        #region Toasts and dialogs

        /// <summary>
        /// Toasts are shown only while this returns true.
        /// </summary>
        protected virtual bool ShouldShowToast()
        {
            // Override this and return false to silence all four toast kinds. Alerts and dialogs
            // are not affected.
            return true;
        }

        public void ErrorToastNotification(string message, double seconds = 3)
        {
            SendToast(ToastNotificationType.Error, NotificationResources.ErrorTitle, message, seconds);
        }

        public void WarningToastNotification(string message, double seconds = 3)
        {
            SendToast(ToastNotificationType.Warning, NotificationResources.WarningTitle, message, seconds);
        }

        public void InfoToastNotification(string message, double seconds = 3)
        {
            SendToast(ToastNotificationType.Info, NotificationResources.InfoTitle, message, seconds);
        }

        public void SuccessToastNotification(string message, double seconds = 3)
        {
            SendToast(ToastNotificationType.Success, NotificationResources.SuccessTitle, message, seconds);
        }

        private void SendToast(ToastNotificationType type, string title, string message, double seconds)
        {
            if (ShouldShowToast())
            {
                // A null title is sent as an empty string, so the toast service always gets a
                // non-null title.
                ToastService.SendToast(type, title ?? string.Empty, message, seconds);
            }
        }

        public void AlertNotification(string title, string message, Action action = null)
        {
            // Alerts skip ShouldShowToast and are always sent.
            ToastService.SendAlert(title, message, action);
        }

        public Task AlertNotificationAsync(string title, string message, Action action = null)
        {
            return ToastService.SendAlertAsync(title, message, action);
        }

        protected Task DisplayAlert(string title, string message, string cancel)
        {
            return DeviceManager.DisplayAlert(title, message, cancel);
        }

        protected Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return DeviceManager.DisplayAlert(title, message, accept, cancel);
        }

        protected Task<bool> DisplayConfirmation(string title, string message, string accept = "Yes", string cancel = "No")
        {
            // The same two-button dialog as DisplayAlert, with Yes and No as the default button
            // texts.
            return DeviceManager.DisplayAlert(title, message, accept, cancel);
        }

        protected Task<bool> ConfirmDelete()
        {
            // The title comes from resources, but the message and button texts are fixed English
            // strings.
            return DeviceManager.DisplayAlert(NotificationResources.ConfirmationTitle, "Are you sure you want to delete this item?", "Delete", "Cancel");
        }

        protected Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return DeviceManager.DisplayActionSheet(title, cancel, destruction, buttons);
        }

        protected Task<string> DisplayPrompt(string title, string message, string answer = null, int? limit = null)
        {
            return DeviceManager.DisplayPrompt(title, message, answer, limit);
        }

        public void DisplayLoading(string message = "Loading...")
        {
            // The HUD is shown on the UI thread, so this can be called from a background task.
            RunOnUiThread(() => HudDisplay.Show(message, MaskType.Black));
        }

        public Task DisplayLoadingAsync(string message = "Loading...")
        {
            return RunOnUiThreadAsync(() =>
            {
                HudDisplay.Show(message, MaskType.Black);
                // The action is wrapped as a completed Task to match the Func<Task> form of
                // RunOnUiThreadAsync.
                return Task.CompletedTask;
            });
        }

        public void DismissLoading()
        {
            RunOnUiThread(() => HudDisplay.Dismiss());
        }

        public Task InfoToastNotificationAsync(string message, double seconds = 3)
        {
            return RunOnUiThreadAsync(() =>
            {
                // Still goes through ShouldShowToast, so a silenced page model shows nothing here
                // either.
                InfoToastNotification(message, seconds);
                return Task.CompletedTask;
            });
        }

        public Task WarningToastNotificationAsync(string message, double seconds = 3)
        {
            return RunOnUiThreadAsync(() =>
            {
                WarningToastNotification(message, seconds);
                return Task.CompletedTask;
            });
        }

        protected void TrackEvent(string name)
        {
            // Sends a named event to App Center Analytics through its static API.
            Analytics.TrackEvent(name);
        }

        #endregion

        #region Threads, commands and permissions

        protected void RunOnUiThread(Action action)
        {
            // All UI-thread work in this class goes through DeviceManager, so a swapped
            // DeviceManagerFactory also changes how it is dispatched.
            DeviceManager.RunOnUiThread(action);
        }

        protected Task RunOnUiThreadAsync(Func<Task> func)
        {
            return DeviceManager.RunOnUiThreadAsync(func);
        }

        protected Task RunOnUiThreadAsync(Action action)
        {
            // The Action is wrapped in a completed Task to fit the Func<Task> form of
            // DeviceManager.RunOnUiThreadAsync.
            return DeviceManager.RunOnUiThreadAsync(() =>
            {
                action();
                return Task.CompletedTask;
            });
        }

        protected TapCommand GetTapCommand(Action execute, Func<bool> canExecute = null)
        {
            // TapCommand takes an async delegate, so the synchronous action is wrapped to return a
            // completed Task. A null canExecute is passed on unchanged.
            return new TapCommand(() =>
            {
                execute();
                return Task.CompletedTask;
            }, canExecute);
        }

        protected TapCommand<T> GetTapCommand<T>(Action<T> execute, Func<T, bool> canExecute = null)
        {
            return new TapCommand<T>(parameter =>
            {
                execute(parameter);
                return Task.CompletedTask;
            }, canExecute);
        }

        protected TapCommand GetTapCommandAsync(Func<Task> execute, Func<bool> canExecute = null)
        {
            // The async delegate is handed to TapCommand as it is, with no wrapping.
            return new TapCommand(execute, canExecute);
        }

        protected TapCommand<T> GetTapCommandAsync<T>(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            return new TapCommand<T>(execute, canExecute);
        }

        /// <summary>
        /// Asks for the camera when it is not granted yet; true once it is.
        /// </summary>
        protected Task<bool> RequestCameraPermission()
        {
            return RequestPermission<Permissions.Camera>();
        }

        protected Task<bool> RequestLocationPermission()
        {
            // This and RequestLocationWhenInUsePermission both ask for the same when-in-use
            // location permission.
            return RequestPermission<Permissions.LocationWhenInUse>();
        }

        protected Task<bool> RequestLocationWhenInUsePermission()
        {
            return RequestPermission<Permissions.LocationWhenInUse>();
        }

        /// <summary>
        /// Whether the permission is granted, without asking for it.
        /// </summary>
        protected async Task<bool> HasPermission<TPermission>() where TPermission : Permissions.BasePermission, new()
        {
            // Only Granted counts as true; every other status gives false.
            return await PermissionsFactory().CheckStatusAsync<TPermission>() == PermissionStatus.Granted;
        }

        protected bool IsPhone()
        {
            return DeviceManager.IsPhone;
        }

        protected bool IsAndroid()
        {
            return DeviceManager.IsAndroid;
        }

        protected bool IsiOS()
        {
            return DeviceManager.IsiOS;
        }

        protected Task<bool> RequestReadOnlyStoragePermission()
        {
            return RequestPermission<Permissions.StorageRead>();
        }

        private async Task<bool> RequestPermission<TPermission>() where TPermission : Permissions.BasePermission, new()
        {
            // Unlike the services above, the permissions service is not stored: the factory is
            // called again on every request.
            var permissions = PermissionsFactory();
            var status = await permissions.CheckStatusAsync<TPermission>();
            if (status != PermissionStatus.Granted)
            {
                // The user is asked only when the permission is not already granted. The answer to
                // that request decides the result.
                status = await permissions.RequestAsync<TPermission>();
            }

            return status == PermissionStatus.Granted;
        }

        #endregion
    }
}
