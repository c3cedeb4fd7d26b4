using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Models;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;
using SQLite;
using Stubs.Server;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TalroNor.Mobile.Forms.Pages;
using Common.Mobile.Forms.Controls;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Report;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using TELRETIA.Mobile.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using BasePageModel = Common.Mobile.Forms.Base.BasePageModel;
using FormsApplication = Xamarin.Forms.Application;
using LoginPageModel = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;
using TalroNorUserData = TELRETIA.Mobile.Core.Services.TalroNor.IUserData;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// The shell and TalroNor's record pages (jobs B1-B7, C1-C12, C16-C21) through their page
    /// models, started as the app starts them (the root container, its blank page routing to the
    /// login), against the server stand-in and a local SQLite database.
    /// </summary>
    [Collection("Android platform")]
    public class TalroNorRecordsTests : IDisposable
    {
        const string UserName = "jsmith", Password = "Patrol#1";

        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        readonly RecordsApp _app = new RecordsApp(Server.BaseUrl);

        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task TheLoginWarnsOfNoPremiumLicenceAndOpensTheDashboardWithTheUserInTheMenu()
        {
            var login = RecordsApp.Front<LoginPageModel>();
            // The licence probe of the login page: the server grants no premium licence.
            Assert.Equal("Notice:", (await _app.Alerts.Dequeue()).Title);

            var dashboard = await _app.LogIn(login, UserName, Password);

            Assert.True(DI.Get<IAuthenticationManager>().IsAuthenticated);
            Assert.Contains(_app.Menu.UserName, new[] { "Jordan Smith", "Smith, Jordan" });
            Assert.False(dashboard.HasPrirotix);
        }

        /// <summary>
        /// Logs in and adds a case report from the case report search, in the user's group.
        /// </summary>
        async Task<CaseReportTabbedPageModel> NewCaseReport()
        {
            var dashboard = await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            dashboard.OpenSearchesCommand.Execute(null);
            var searches = RecordsApp.Front<SearchesPageModel>();
            ITrakApp.Until(() => searches.IsCacheLoaded);
            searches.OpenCaseReportSearchCommand.Execute(null);
            RecordsApp.Front<CaseReportFilterListPageModel>().AddCaseReportCommand.Execute(null);
            var groups = RecordsApp.FrontPage<AutoCompleteListPage>();
            groups.SelectItem(groups.VisibleItems.Single(g => g.AutoCompleteObjectText == "Patrol"));
            return RecordsApp.Front<CaseReportTabbedPageModel>();
        }

        [Fact]
        public async Task ACaseReportWithoutLocationOrIncidentTypeIsNotSavedAndSaysWhatIsMissing()
        {
            var report = await NewCaseReport();

            Assert.False(await report.ExecuteSaveCommand());

            var message = (string)_app.Toasts.Calls.Last(c => c.Name == "SendAlertAsync").Args[1];
            Assert.StartsWith("The following are required:", message);
            Assert.Contains("Location", message);
        }

        [Fact]
        public async Task ACaseReportWithItsLocationAndIncidentTypeIsSavedToTheServer()
        {
            var report = await NewCaseReport();
            var detail = RecordsApp.Tab<CaseReportDetailPageModel>(report.TabPageList);
            await detail.ExecuteLocationSelectedCommand(DI.Get<ILocationData>().GetLocationCacheById(2));
            detail.ExecuteIncidentTypeCommand();
            await RecordsApp.Front<IncidentTypeListPageModel>().ExecuteIncidentTypeTreeSelectedCommand(DI.Get<IIncidentTypeData>().GetHIncidentTypeById(1));
            detail.ExecuteDispositionSelectedCommand(detail.DispositionList.First());
            var synopsis = report.CaseReportModel.ReportSynopsis = "Bicycle taken from the rack " + Guid.NewGuid();

            Assert.True(await report.ExecuteSaveCommand());

            var saved = ITrakApp.Wait(() => Server.Sync.Rows<CaseReport>().SingleOrDefault(c => c.Synopsis == synopsis));
            Assert.Contains(Server.Sync.Rows<ReportIncident>(), i => i.ReportId == saved.ReportId && i.IncidentTypeId == 1);
            Assert.Equal("North Campus/Library", detail.CurrentLocation);
        }
    }

    /// <summary>
    /// The app as its start leaves it for TalroNor: the headless Forms platform, the services
    /// registered as the app registers them (settings, credentials, toasts, the HUD, the camera,
    /// the scanner and the printer as recording stand-ins for the device's), the root container
    /// as the main page.
    /// </summary>
    sealed class RecordsApp : IDisposable
    {
        public readonly Fake<IApplicationSettings> Settings = Fake<IApplicationSettings>.Create();
        public readonly Fake<IToastService> Toasts = Fake<IToastService>.Create();
        public readonly Fake<ILogger> Log = Fake<ILogger>.Create();
        public readonly Fake<IBarcodeScanner> Scanner = Fake<IBarcodeScanner>.Create();
        public readonly Fake<IBluetoothPrinter> Printer = Fake<IBluetoothPrinter>.Create();
        public readonly Queue<Task<AlertArguments>> Alerts = new Queue<Task<AlertArguments>>();
        public readonly RootContainerPage Root;
        readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"talronor-{Guid.NewGuid():N}.db3");

        public MenuPageModel Menu => (MenuPageModel)Root.Flyout.BindingContext;

        public RecordsApp(string serverUrl)
        {
            Android.App.Application.HostDataDirectory = Path.Combine(Path.GetTempPath(), "talronor-records-tests");
            GC.KeepAlive(typeof(XamarinForms.CustomControls.Droid.CustomRenderer.CustomSearchBarRenderer));
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);

            Settings.Values["Product"] = Product.TalroNor;
            Settings.Values["TalroNorUrl"] = serverUrl;
            Settings.Values["ZenmerelAppVersion"] = new ZenmerelAppVersionInfo();
            Register();

            // The login's first alert (the licence notice) is answered as it comes.
            Alerts.Enqueue(NextAlert());
            Root = OnMain(() =>
            {
                var app = new FormsApplication();
                Resources.Fill(app.Resources);
                FillRecordResources(app.Resources);
                var root = new RootContainerPage();
                DI.RegisterInstanceAsImplementedInterfaces(root);
                root.Init(null);
                app.MainPage = root;
                new Activity().Load(app);
                return Task.FromResult(root);
            }).Result;
        }

        void Register()
        {
            DI.RegisterInstance(Settings.Proxy);
            DI.RegisterInstance(Toasts.Proxy);
            DI.RegisterInstance(Log.Proxy);
            Logger.LoggerFactory = DI.Get<ILogger>;
            DI.RegisterInstance(Scanner.Proxy);
            DI.RegisterInstance(Printer.Proxy);
            DI.RegisterInstance(Fake<IHudDisplay>.Create().Proxy);
            DI.RegisterInstance(Fake<IApp>.Create().Proxy);
            DI.RegisterInstance(Fake<ICommonAppContext>.Create().Proxy);
            DI.RegisterInstance(Fake<ICredentialsService>.Create().Proxy);
            DI.RegisterInstance(Fake<IRemoteNotificationService>.Create().Proxy);
            DI.RegisterInstance(Fake<ILocalNotification>.Create().Proxy);
            DI.RegisterInstance(Fake<IOidcClientFactory>.Create().Proxy);
            DI.RegisterInstance(Fake<IGpsService>.Create().Proxy);
            DI.RegisterInstance(Fake<IGpsListenerManager>.Create().Proxy);
            DI.RegisterInstance(Fake<IAlertButtonService>.Create().Proxy);
            var connectivity = Fake<IConnectivity>.Create();
            connectivity.Values["IsConnected"] = true;
            DI.RegisterInstance(connectivity.Proxy);
            DI.RegisterInstance<ISQLite>(new Sqlite(_dbPath));
            DI.MapClassToInterfaceSingleton<AuthenticationManager, IAuthenticationManager>();
            DI.MapClassToInterfaceSingleton<OfflineManager, IOfflineManager>();
            DI.MapClassToInterface<DeviceManager, IDeviceManager>();
            DI.MapClassToInterface<HttpService, IHttpService>();
            DI.MapClassToInterface<TalroNor.Mobile.Forms.Helpers.XamarinMessagingCenter, IMessagingCenter>();
            DI.MapClassToInterfaceSingleton<DataSyncManager, IDataSyncManager>();
            DI.MapClassToInterfaceSingleton<BackgroundUploadHandler, IDataSyncUploadHandler>();
            DI.MapFactoryToInterface<Func<IOidcClientFactory>>(() => DI.Get<IOidcClientFactory>);

            // Each TalroNor service interface of 010 and each model factory of 009 by its class.
            foreach (var (assembly, ns) in new[]
            {
                (typeof(TalroNorUserData).Assembly, "TELRETIA.Mobile.Core.Services.TalroNor"),
                (typeof(TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase).Assembly, "TELRETIA.Mobile.Core.Services.DataManagement"),
                (typeof(TalroNor.Mobile.Forms.Factories.IPropertyModelFactory).Assembly, "TalroNor.Mobile.Forms.Factories"),
            })
            {
                var types = assembly.GetTypes();
                foreach (var contract in types.Where(t => t.IsInterface && t.Namespace?.StartsWith(ns) == true && !t.Namespace.Contains("iTrak")))
                {
                    var implementation = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.Namespace?.StartsWith(ns) == true && !t.Namespace.Contains("iTrak")
                                                                   && t.Name == contract.Name.Substring(1) && contract.IsAssignableFrom(t));
                    if (implementation != null)
                        typeof(DI).GetMethod(nameof(DI.MapClassToInterfaceSingleton)).MakeGenericMethod(implementation, contract).Invoke(null, null);
                }
            }
            var cacheManager = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>();
            DI.RegisterInstance<TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase>(cacheManager);
            DI.RegisterInstance<Common.Mobile.Core.Services.DataManagement.ICacheCompletionHandler>(cacheManager);
            DI.RegisterInstance(new Lazy<TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase>(() => cacheManager));

            BasePageModel.RootNavigationFactory = DI.Get<IRootNavigation>;
            BasePageModel.ApplicationSettingsFactory = DI.Get<IApplicationSettings>;
            BasePageModel.OfflineManagerFactory = DI.Get<IOfflineManager>;
            BasePageModel.ConnectivityFactory = DI.Get<IConnectivity>;
            BasePageModel.DeviceManagerFactory = DI.Get<IDeviceManager>;
            BasePageModel.ToastServiceFactory = DI.Get<IToastService>;
            BasePageModel.HudDisplayFactory = DI.Get<IHudDisplay>;
            BasePageModel.AppFactory = DI.Get<IApp>;
            TalroNor.Mobile.Forms.Base.BasePageModel.AuthenticationManagerFactory = DI.Get<IAuthenticationManager>;
            TalroNor.Mobile.Forms.Base.BasePageModel.DataSyncManagerFactory = DI.Get<IDataSyncManager>;
            TalroNor.Mobile.Forms.Base.BasePageModel.AlertButtonServiceFactory = DI.Get<IAlertButtonService>;
            TalroNorBasePageModel.TalroNorRootNavigationFactory = DI.Get<ITalroNorRootNavigation>;
            TalroNorBasePageModel.UserPermissionDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IUserPermissionData>;
            TalroNorBasePageModel.SystemSettingsDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.ISystemSettingsData>;
            TalroNorBasePageModel.FieldDefFieldFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IFieldDefFieldData>;
            TalroNorBasePageModel.DictionaryDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IDictionaryData>;
        }

        /// <summary>
        /// The keys the record pages look up beside the ones the iTrak pages do.
        /// </summary>
        static void FillRecordResources(ResourceDictionary resources)
        {
            foreach (var key in new[] { "ToUpperCase", "Trim", "Base64ToImageSource", "IsBiggerThanZero", "IsBiggerThan", "AutoCompleteObject", "DateOfBirth" })
                resources[key] = resources["Replace"];
            foreach (var key in new[] { "FaCircleSolid", "FaLock" })
                resources[key] = key;
            foreach (var key in new[] { "DeleteButtonBackgroundColor", "PrimaryColor", "DefaultPageBackgroundColor", "DarkColor" })
                resources[key] = Color.Gray;
            resources["TopPadding"] = new Thickness(5);
            foreach (var key in new[] { "TitleLabel", "TreeNodeLabel", "OdbcLabel", "MenuButton", "PrimaryMenuButton", "InfoSmallLabel",
                         "PrintCompanyLabel", "PrintGroupLabel", "DefaultEnabledButton", "FontAwesomeSmallCircleLabel" })
                resources[key] = new Style(typeof(VisualElement));
        }

        /// <summary>
        /// Types the credentials into the login page and logs in; the dashboard it opens.
        /// </summary>
        public async Task<DashboardPageModel> LogIn(LoginPageModel login, string userName, string password)
        {
            login.Username = userName;
            login.Password = password;
            await login.ExecuteLoginCommand();
            return Front<DashboardPageModel>();
        }

        /// <summary>
        /// The next alert shown, answered with accept (or cancel).
        /// </summary>
        public static Task<AlertArguments> NextAlert(bool accept = false)
        {
            var shown = new TaskCompletionSource<AlertArguments>(TaskCreationOptions.RunContinuationsAsynchronously);
            void OnShown(object dialog)
            {
                if (dialog is AlertArguments alert)
                {
                    HeadlessDialogs.Shown -= OnShown;
                    shown.TrySetResult(alert);
                }
            }
            HeadlessDialogs.Shown += OnShown;
            HeadlessDialogs.AnswerAlert(accept);
            return shown.Task;
        }

        /// <summary>
        /// The page model of the page that comes to the front.
        /// </summary>
        public static T Front<T>() where T : class
        {
            ITrakApp.Until(() => FrontPage()?.BindingContext is T);
            return (T)FrontPage().BindingContext;
        }

        static Page FrontPage()
        {
            var root = (RootContainerPage)FormsApplication.Current.MainPage;
            var detail = (NavigationPage)root.Detail;
            var page = detail.Navigation.ModalStack.LastOrDefault() ?? detail.CurrentPage;
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        public static T Tab<T>(IList<Page> tabs) where T : class =>
            tabs.Select(p => p.BindingContext).OfType<T>().Single();

        public static T FrontPage<T>() where T : Page
        {
            ITrakApp.Until(() => FrontPage() is T);
            return (T)FrontPage();
        }

        public static Task<T> OnMain<T>(Func<Task<T>> work) => ITrakRoot.OnMain(work);

        public void Dispose()
        {
            foreach (var call in Log.Calls)
                Console.WriteLine("LOGGED: " + call.Args[0]);
            SQLiteAsyncConnection.ResetPool();
        }

        class Activity : FormsAppCompatActivity
        {
            public void Load(FormsApplication application) => LoadApplication(application);
        }

        class Sqlite : ISQLite
        {
            readonly string _path;
            public Sqlite(string path) => _path = path;
            public SQLiteConnection GetConnection() => new SQLiteConnection(_path);
            public Task<Stream> GetDatabaseBackupAsync() => throw new NotSupportedException();
        }
    }
}
