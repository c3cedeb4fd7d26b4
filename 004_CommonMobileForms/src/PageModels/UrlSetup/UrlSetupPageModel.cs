using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Pages.UrlSetup;
using Common.Mobile.Resources;

namespace Common.Mobile.Forms.PageModels.UrlSetup
{
    /// <summary>
    /// Takes the server URL of the chosen product, checks that the server answers there, stores
    /// it and moves on to the "good news" page.
    /// </summary>
    public class UrlSetupPageModel : BasePageModel
    {
        /// <summary>
        /// The paths each product's server answers with 200 when the URL is right.
        /// </summary>
        public const string ITrakValidationPath = "/api/v1/validation";
        public const string TalroNorValidationPath = "/api/systemsetting/authentication?client=Mobile";

        public static Func<IHttpService> HttpServiceFactory { get; set; } = DI.Get<IHttpService>;

        private string _urlEntryText;
        private UrlSetupPageOptions _options;

        public UrlSetupPageModel()
        {
            UrlEntryCommand = GetTapCommandAsync(ExecuteUrlEntryCommand);
            UrlEntryFocusedCommand = GetTapCommand(ExecuteUrlEntryFocusedCommand);
            BackCommand = GetTapCommandAsync(ExecuteBackCommand);
        }

        public string UrlEntryText
        {
            get => _urlEntryText;
            set
            {
                _urlEntryText = value;
                RaisePropertyChanged(nameof(UrlEntryText));
            }
        }

        public ICommand UrlEntryCommand { get; }

        public ICommand UrlEntryFocusedCommand { get; }

        public ICommand BackCommand { get; }

        /// <summary>
        /// Shows the URL stored for the chosen product, if any.
        /// </summary>
        public void Init(object data)
        {
            _options = data as UrlSetupPageOptions;

            ApplicationSettings.Load();
            UrlEntryText = ApplicationSettings.Product.IsITrak() ? ApplicationSettings.ITrakUrl : ApplicationSettings.TalroNorUrl;
        }

        /// <summary>
        /// A blank or malformed URL, or one where the server does not answer, is refused with the
        /// "invalid URL" message and nothing is stored.
        /// </summary>
        public async Task ExecuteUrlEntryCommand()
        {
            var url = NormalizeUrl(UrlEntryText);
            if (url == null)
            {
                ErrorToastNotification(NotificationResources.ErrorSuppliedUrl);
                return;
            }

            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet);
                return;
            }

            if (_options?.OnBeforeValidateUrl != null && !await _options.OnBeforeValidateUrl(url))
            {
                return;
            }

            ApplicationSettings.Load();
            var product = ApplicationSettings.Product;

            DisplayLoading("Checking Server");
            bool isValid;
            try
            {
                isValid = await IsServerUrlAsync(product, url);
            }
            finally
            {
                DismissLoading();
            }

            if (!isValid)
            {
                ErrorToastNotification(NotificationResources.ErrorSuppliedUrl);
                return;
            }

            UrlEntryText = url;
            if (product.IsITrak())
            {
                ApplicationSettings.ITrakUrl = url;
            }
            else
            {
                ApplicationSettings.TalroNorUrl = url;
            }

            ApplicationSettings.Save();

            if (_options?.OnAfterValidateUrl != null)
            {
                await _options.OnAfterValidateUrl(url);
            }

            await RootNavigation.PushModalPageAsync<UrlSetupPassedPage>();
        }

        /// <summary>
        /// The URL as it is stored: an absolute http(s) address without a trailing slash; null when
        /// the text is not one.
        /// </summary>
        public static string NormalizeUrl(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var trimmed = text.Trim().TrimEnd('/');
            if (!Uri.TryCreate(trimmed, UriKind.Absolute, out var uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                || string.IsNullOrEmpty(uri.Host))
            {
                return null;
            }

            return trimmed;
        }

        /// <summary>
        /// Asks the product's server at the URL; any failure to reach it counts as a wrong URL.
        /// </summary>
        private static async Task<bool> IsServerUrlAsync(Product product, string url)
        {
            string path;
            if (product.IsITrak())
            {
                path = ITrakValidationPath;
            }
            else if (product.IsTalroNor())
            {
                path = TalroNorValidationPath;
            }
            else
            {
                return false;
            }

            try
            {
                var response = await HttpServiceFactory().GetAsync<HttpResponseMessage>(url + path);
                return response?.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
        }

        private void ExecuteUrlEntryFocusedCommand()
        {
            // An empty field starts with the scheme, the part every URL needs.
            if (string.IsNullOrWhiteSpace(UrlEntryText))
            {
                UrlEntryText = "https://";
            }
        }

        private async Task ExecuteBackCommand()
        {
            await RootNavigation.PopModalPageAsync();
        }
    }
}
