using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melberel.Mobile.Forms
{
    /// <summary>
    /// The application: its resources, its main page chosen from the product set up on this
    /// device, and whether the user has it in front.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application, IApp
    {
        /// <summary>
        /// The name the app's stored credentials are kept under.
        /// </summary>
        public const string AppName = "Melberel Mobile";

        private readonly IDictionary<string, string> _pushData;
        private TaskCompletionSource<bool> _resumed = new TaskCompletionSource<bool>();

        /// <summary>
        /// The push data is what the app was started with (a tapped notification's), or null; the
        /// product's root page gets it.
        /// </summary>
        public App(IDictionary<string, string> pushData)
        {
            InitializeComponent();

            _pushData = pushData;
            DI.RegisterInstance<IApp>(this);

            ShowProductRoot();
        }

        public bool IsAppInBackground { get; private set; }

        public bool IsBackgroundForPhotoOrFile { get; set; }

        /// <summary>
        /// The stored product (and its URL) is read again and its root page shown.
        /// </summary>
        public void SetupCompleted()
        {
            ShowProductRoot();
        }

        public Task WaitForOnResume()
        {
            return IsAppInBackground ? _resumed.Task : Task.CompletedTask;
        }

        protected override void OnSleep()
        {
            // Leaving for the camera or a file picker is not leaving the app.
            if (!IsBackgroundForPhotoOrFile)
            {
                IsAppInBackground = true;
            }
        }

        protected override void OnResume()
        {
            IsAppInBackground = false;
            var resumed = _resumed;
            _resumed = new TaskCompletionSource<bool>();
            resumed.TrySetResult(true);
        }

        /// <summary>
        /// With no product, or TalroNor or iTrak without its server URL, the first launch (product
        /// and URL setup) is shown; Prirotix alone has its own root, TalroNor and iTrak (with or
        /// without Prirotix) share theirs. The root is what the pages navigate through.
        /// </summary>
        private void ShowProductRoot()
        {
            var applicationSettings = DI.Get<IApplicationSettings>();
            applicationSettings.Load();
            var product = applicationSettings.Product;

            IRootNavigation root = null;
            if (product == Product.None
                || (product.IsTalroNor() && string.IsNullOrWhiteSpace(applicationSettings.TalroNorUrl))
                || (product.IsITrak() && string.IsNullOrWhiteSpace(applicationSettings.ITrakUrl)))
            {
                root = new Common.Mobile.Forms.Pages.RootContainerPage();
            }
            else if (product == Product.Prirotix)
            {
                root = new Prirotix.Mobile.Forms.Pages.RootContainerPage();
            }
            else
            {
                CreateTalroNorRoot(ref root);
            }

            // Registered and initialised before it is shown: its first page routes through it
            // when it appears.
            DI.RegisterInstanceAsImplementedInterfaces(root);
            root.Init(_pushData);
            MainPage = (Page)root;
        }

        /// <summary>
        /// TalroNor's and iTrak's root (App.TalroNorRoot.cs).
        /// </summary>
        partial void CreateTalroNorRoot(ref IRootNavigation root);
    }
}
