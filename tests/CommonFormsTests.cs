/*
 * Page models and Xamarin.Forms views run here without a device. Each test gets a new FormsHost,
 * which installs a minimal platform and points every static BasePageModel service factory at a
 * recording Fake. Tests drive a page model, then inspect the Fake's Calls and Values. The URL
 * setup tests replace the static HttpService factory with a Handler that answers 200 only for one
 * exact validation URL and 404 for anything else. Since the platform and factories are static, the
 * Forms collection keeps these tests from running in parallel with one another.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls.FirstLaunch;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Common.Mobile.Forms.Pages.UrlSetup;
using Common.Mobile.Resources;
using Plugin.Connectivity.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 004: the URL setup, the product picked on first launch, page-model navigation and the range
    // collection the lists rest on.
    [Collection(FormsCollection.Name)]
    public class CommonFormsTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so this host and its constructor run per
        /// test. The static factories therefore point at fresh recordings every time.
        /// </summary>
        readonly FormsHost _host = new FormsHost();

        /// <summary>
        /// Records every requested URL. Only the exact validation URL gets 200, so a different host
        /// or path gets 404.
        /// </summary>
        class Handler : HttpMessageHandler
        {
            public readonly List<string> Urls = new List<string>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Urls.Add(request.RequestUri.ToString());
                var ok = request.RequestUri.ToString() == "https://server.example/itrak/api/v1/validation";
                return Task.FromResult(new HttpResponseMessage(ok ? HttpStatusCode.OK : HttpStatusCode.NotFound));
            }
        }

        /// <summary>
        /// The product and the HttpService factory are set before the model is constructed and
        /// initialised. Anything the model reads during construction or Init therefore already sees
        /// this test's values.
        /// </summary>
        UrlSetupPageModel UrlSetup(Product product, Handler handler)
        {
            _host.Settings.Values["Product"] = product;
            // The factory is static, so it is replaced on every call to bind the model to this
            // test's Handler.
            UrlSetupPageModel.HttpServiceFactory = () => new HttpService(handler);
            var model = new UrlSetupPageModel();
            // Init runs without options. The confirmation test calls Init again later, this time
            // with options.
            model.Init(null);
            return model;
        }

        [Theory]
        [InlineData("")]
        [InlineData("   ")]
        [InlineData("server.example/itrak")]
        [InlineData("ftp://server.example/itrak")]
        [InlineData("https://server.example/wrong")]
        public async Task UrlSetupRefusesAnEmptyMalformedOrWrongUrlAndStoresNothing(string url)
        {
            var handler = new Handler();
            var model = UrlSetup(Product.iTrak, handler);
            model.UrlEntryText = url;

            // For a refused address, the assertions require one error toast, no stored URL and no
            // modal push.
            await model.ExecuteUrlEntryCommand();

            // Exactly one SendToast call is allowed. Its first argument is the notification type
            // and its third is the message.
            var toast = Assert.Single(_host.Toasts.Calls.Where(c => c.Name == "SendToast"));
            Assert.Equal(ToastNotificationType.Error, toast.Args[0]);
            Assert.Equal(NotificationResources.ErrorSuppliedUrl, toast.Args[2]);
            Assert.False(_host.Settings.Values.ContainsKey("ITrakUrl"));
            Assert.DoesNotContain(_host.Navigation.Calls, c => c.Name == "PushModalPageAsync");
            // Only a well-formed address is asked.
            Assert.Equal(url.StartsWith("https://") ? 1 : 0, handler.Urls.Count);
        }

        [Fact]
        public async Task UrlSetupStoresAGoodUrlForItsProductAndOpensThePassedPage()
        {
            var handler = new Handler();
            var model = UrlSetup(Product.iTrak_Prirotix, handler);
            // The surrounding spaces and the trailing slash are removed before storing, as the
            // expected stored value shows.
            model.UrlEntryText = " https://server.example/itrak/ ";

            await model.ExecuteUrlEntryCommand();

            Assert.Equal("https://server.example/itrak", _host.Settings.Values["ITrakUrl"]);
            // A combined product stores only under the URL key of its base product.
            Assert.False(_host.Settings.Values.ContainsKey("TalroNorUrl"));
            Assert.Contains(_host.Settings.Calls, c => c.Name == "Save");
            var push = Assert.Single(_host.Navigation.Calls, c => c.Name == "PushModalPageAsync");
            // PushModalPageAsync is generic, so the pushed page type is read from the recorded
            // MethodInfo's generic argument.
            Assert.Equal(typeof(UrlSetupPassedPage), push.Method.GetGenericArguments().Single());
            Assert.DoesNotContain(_host.Toasts.Calls, c => c.Name == "SendToast");
        }

        [Fact]
        public async Task UrlSetupChecksATalroNorServerByItsAnonymousSettingsAndStopsWhenTheCallerSaysNo()
        {
            var handler = new Handler();
            var model = UrlSetup(Product.TalroNor, handler);
            var asked = new List<string>();
            // The callback records each URL and allows validation only from its second call: it
            // returns false first, then true.
            model.Init(new UrlSetupPageOptions { OnBeforeValidateUrl = u => { asked.Add(u); return Task.FromResult(asked.Count > 1); } });
            model.UrlEntryText = "https://server.example/itrak";

            await model.ExecuteUrlEntryCommand();
            // A false answer from the callback stops the command before any request is sent.
            Assert.Empty(handler.Urls);

            await model.ExecuteUrlEntryCommand();
            // For this product the check goes to the anonymous authentication-setting route with
            // client=Mobile, not the validation route. Handler answers that route with 404, so
            // nothing is stored.
            Assert.Equal(new[] { "https://server.example/itrak/api/systemsetting/authentication?client=Mobile" }, handler.Urls);
            Assert.False(_host.Settings.Values.ContainsKey("TalroNorUrl"));
        }

        /// <summary>
        /// Each row gives the first radio button, the second radio button, the switch, and the
        /// product expected. With neither radio button checked, the switch alone decides between
        /// None and the standalone product.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, Product.None)]
        [InlineData(true, false, false, Product.iTrak)]
        [InlineData(true, false, true, Product.iTrak_Prirotix)]
        [InlineData(false, true, false, Product.TalroNor)]
        [InlineData(false, true, true, Product.TalroNor_Prirotix)]
        [InlineData(false, false, true, Product.Prirotix)]
        public void ProductSelectionGivesTheProductOfItsRadioButtonsAndSwitch(bool iTrak, bool talroNor, bool prirotix, Product expected)
        {
            // The view's XAML looks up application resources, so they have to exist before the
            // view is constructed.
            _host.UseApplicationResources();
            var view = new ProductSelectionView();

            // Controls are found by their x:Name in the view's XAML.
            view.FindByName<RadioButton>("iTrakRadioButton").IsChecked = iTrak;
            view.FindByName<RadioButton>("talroNorRadioButton").IsChecked = talroNor;
            view.FindByName<Switch>("prirotixSwitch").IsToggled = prirotix;

            Assert.Equal(expected, view.SelectedProduct);
        }

        [Fact]
        public void PushingAPageModelPushesItsResolvedPageBoundToIt()
        {
            // SamplePageModel and SamplePage sit in sibling PageModels and Pages namespaces.
            // Pushing must resolve the page that matches the model.
            var current = new PageModels.SamplePageModel();

            // The argument "note" reaches the new model through its Init.
            current.PushPageModel<PageModels.SamplePageModel>("note");

            var push = Assert.Single(_host.Navigation.Calls, c => c.Name == "PushPage");
            var page = Assert.IsType<Pages.SamplePage>(push.Args[0]);
            var pushed = Assert.IsType<PageModels.SamplePageModel>(page.BindingContext);
            Assert.Equal("note", pushed.Note);
            // PreviousPageModel links the new model back to the one that pushed it, which is how
            // the pop below returns a value.
            Assert.Same(current, pushed.PreviousPageModel);

            // Popping hands "back" to the previous model's ReverseInit and records a PopPage call.
            pushed.PopPageModel("back");
            Assert.Equal("back", current.Returned);
            Assert.Contains(_host.Navigation.Calls, c => c.Name == "PopPage");
        }

        [Fact]
        public void RangeCollectionRaisesOneChangePerRange()
        {
            // The collection starts as [1]. Subscription happens after construction, so the
            // initial item raises no event.
            var collection = new ObservableRangeCollection<int>(new[] { 1 });
            var events = new List<NotifyCollectionChangedEventArgs>();
            collection.CollectionChanged += (s, e) => events.Add(e);

            // Three items added without an action raise a single Reset, not three Add events.
            collection.AddRange(new[] { 2, 3, 4 });
            // With the Add action, one event carries both items. Its starting index is 4 because
            // 1, 2, 3 and 4 already occupy indexes 0 to 3.
            collection.AddRange(new[] { 5, 6 }, NotifyCollectionChangedAction.Add);
            // ReplaceRange swaps the whole content with one Reset, leaving only 7.
            collection.ReplaceRange(new[] { 7 });

            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset }, events.Select(e => e.Action));
            Assert.Equal(new[] { 5, 6 }, events[1].NewItems.Cast<int>());
            Assert.Equal(4, events[1].NewStartingIndex);
            Assert.Equal(new[] { 7 }, collection);
        }
    }

    namespace PageModels
    {
        /// <summary>
        /// Init receives the argument passed to the push. ReverseInit receives the value passed to
        /// the pop from the page above.
        /// </summary>
        public class SamplePageModel : BasePageModel
        {
            public string Note { get; private set; }
            public object Returned { get; private set; }

            public void Init(string note) => Note = note;

            public override void ReverseInit(object value) => Returned = value;
        }
    }

    namespace Pages
    {
        /// <summary>
        /// The page that navigation pairs with SamplePageModel. It is empty because only its type
        /// and BindingContext are checked.
        /// </summary>
        public class SamplePage : ContentPage
        {
        }
    }

    /// <summary>
    /// Test classes marked with this collection name run one at a time, so they never share the
    /// static platform and factories at the same moment.
    /// </summary>
    [CollectionDefinition(Name)]
    public class FormsCollection
    {
        public const string Name = "Forms";
    }

    /// <summary>
    /// Runs the page models and Xamarin.Forms headless: recording fakes for the services a page
    /// model reaches, and a small platform for Xamarin.Forms.
    /// </summary>
    public class FormsHost
    {
        /// <summary>
        /// Page models receive each Fake through its Proxy. Tests then read what the Fake recorded
        /// in Calls and Values.
        /// </summary>
        public readonly Fake<IApplicationSettings> Settings = Fake<IApplicationSettings>.Create();
        public readonly Fake<IToastService> Toasts = Fake<IToastService>.Create();
        public readonly Fake<IRootNavigation> Navigation = Fake<IRootNavigation>.Create();
        public readonly Fake<IConnectivity> Connectivity = Fake<IConnectivity>.Create();
        public readonly Fake<IDeviceManager> DeviceManager = Fake<IDeviceManager>.Create();
        public readonly Fake<IHudDisplay> Hud = Fake<IHudDisplay>.Create();

        public FormsHost()
        {
            // Xamarin.Forms needs Device.PlatformServices before any view is created.
            Device.PlatformServices = new PlatformServices();
            // The IsConnected getter answers from Values, so page models see the device as online.
            Connectivity.Values["IsConnected"] = true;
            // UI-thread work runs inline. Anything a page model queues for the UI thread therefore
            // finishes before its awaited command returns. The async variant returns the
            // callback's own task.
            DeviceManager.Handlers["RunOnUiThread"] = args => { ((Action)args[0])(); return null; };
            DeviceManager.Handlers["RunOnUiThreadAsync"] = args => ((Func<Task>)args[0])();

            // The static factories are reassigned in every constructor, so a test never sees the
            // recordings of an earlier one.
            BasePageModel.ApplicationSettingsFactory = () => Settings.Proxy;
            BasePageModel.ToastServiceFactory = () => Toasts.Proxy;
            BasePageModel.RootNavigationFactory = () => Navigation.Proxy;
            BasePageModel.ConnectivityFactory = () => Connectivity.Proxy;
            BasePageModel.DeviceManagerFactory = () => DeviceManager.Proxy;
            BasePageModel.HudDisplayFactory = () => Hud.Proxy;
        }

        /// <summary>
        /// The application resources that 004's views look up (App.xaml, which defines them, is
        /// the app's).
        /// </summary>
        public void UseApplicationResources()
        {
            // Looking up application resources needs an ISystemResourcesProvider. This one
            // supplies an empty dictionary.
            DependencyService.Register<SystemResources>();
            // Each call sets a new Application, replacing whatever an earlier test left, before
            // filling in the three keys the views read.
            Application.Current = new Application();
            Application.Current.Resources["LightBackgroundColor"] = Color.Black;
            Application.Current.Resources["LightGrayTextColor"] = Color.LightGray;
            Application.Current.Resources["FieldSeparator"] = new Style(typeof(BoxView));
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Main-thread work runs inline, named sizes are 14, timers never fire and the theme is
        /// unspecified. Streams, isolated storage and tickers throw NotSupportedException.
        /// </summary>
        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => input.GetHashCode().ToString();
            public string GetMD5Hash(string input) => GetHash(input);
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) { }
            public void StartTimer(TimeSpan interval, Func<bool> callback) { }
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }
    }

    /// <summary>
    /// A recording stand-in for an interface: each call is kept; a property keeps what was set;
    /// a handler answers a member by name; anything else answers its type's default (a
    /// completed task for a Task).
    /// </summary>
    /// <summary>
    /// The app's SQLite access on a database file of the test's own.
    /// </summary>
    sealed class Sqlite : ISQLite
    {
        /// <summary>
        /// GetConnection opens a new connection on the given path each time it is called. Asking
        /// for a backup throws NotSupportedException.
        /// </summary>
        readonly string _path;
        public Sqlite(string path) => _path = path;
        public SQLite.SQLiteConnection GetConnection() => new SQLite.SQLiteConnection(_path);
        public Task<System.IO.Stream> GetDatabaseBackupAsync() => throw new NotSupportedException();
    }

    /// <summary>
    /// DispatchProxy.Create builds an instance of this class that also implements T, so one object
    /// both records calls and serves as the T. T must be an interface for DispatchProxy to accept
    /// it.
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly List<(string Name, object[] Args, MethodInfo Method)> Calls = new List<(string, object[], MethodInfo)>();
        public readonly Dictionary<string, Func<object[], object>> Handlers = new Dictionary<string, Func<object[], object>>();

        /// <summary>
        /// The proxy object is this instance, so the cast to T succeeds.
        /// </summary>
        public T Proxy => (T)(object)this;

        public static Fake<T> Create() => (Fake<T>)(object)DispatchProxy.Create<T, Fake<T>>();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // List is not safe for concurrent writers, so the append is locked in case calls
            // arrive from several threads.
            lock (Calls)
            {
                Calls.Add((method.Name, args, method));
            }

            // A handler takes precedence over the property logic, including for get_ and set_
            // accessors.
            if (Handlers.TryGetValue(method.Name, out var handler))
            {
                return handler(args);
            }

            if (method.Name.StartsWith("set_"))
            {
                // The key is the property name after the prefix: set_Url stores Values["Url"], and
                // get_Url later returns it.
                Values[method.Name.Substring(4)] = args[0];
                return null;
            }

            // A getter with nothing stored falls through to the default of its return type.
            if (method.Name.StartsWith("get_") && Values.TryGetValue(method.Name.Substring(4), out var value))
            {
                return value;
            }

            return DefaultOf(method.ReturnType);
        }

        /// <summary>
        /// Gives the default of a return type. Task&lt;T&gt; becomes a completed task holding T's
        /// default, computed recursively: Task&lt;bool&gt; gives a task of false, and
        /// Task&lt;Task&lt;int&gt;&gt; gives a completed task holding a completed task of 0.
        /// </summary>
        static object DefaultOf(Type type)
        {
            if (type == typeof(void))
            {
                return null;
            }

            if (type == typeof(Task))
            {
                return Task.CompletedTask;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                var result = type.GetGenericArguments()[0];
                // FromResult is generic, so reflection closes it over the result type before
                // invoking it.
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                                   .Invoke(null, new[] { DefaultOf(result) });
            }

            // A value type gets a zero-valued instance from Activator. A reference type gets null.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
