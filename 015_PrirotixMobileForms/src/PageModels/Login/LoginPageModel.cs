/*
 * Backs the Prirotix login page. The constructor wires the commands and fills the username from
 * settings when it is remembered. Init stores a state object that is passed on to the dashboard
 * after login. ExecuteLoginCommand checks the fields and connectivity, then calls IUserData.Login.
 * On success it creates the offline tables, lets IUserData process the reply, saves the
 * credentials and the remember-username choice, clears the password and navigates.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Prirotix.Mobile.Core.Services;
using Prirotix.Mobile.Core.Services.DataManagement;

namespace Prirotix.Mobile.Forms.PageModels.Login
{
    /// <summary>
    /// Signs the user in to Prirotix: both fields are needed and the device must be online; a
    /// good login stores the session (its table created first) and the credentials, then opens the
    /// incident map.
    /// </summary>
    public class LoginPageModel : BasePageModel
    {
        private readonly IUserData _userData;
        private readonly ICredentialsService _credentialsService;
        private readonly ICacheManager _cacheManager;

        private string _username;
        private string _password;
        private bool _rememberUsername;
        private bool _isPasswordFocused;
        private string _versionInfo;
        private string _copyrightYear;
        private object _state;

        /// <summary>
        /// Parameterless form resolves the three services through DI for the page framework.
        /// </summary>
        public LoginPageModel() : this(DI.Get<IUserData>(), DI.Get<ICredentialsService>(), DI.Get<ICacheManager>())
        {
        }

        public LoginPageModel(IUserData userData, ICredentialsService credentialsService, ICacheManager cacheManager)
        {
            _userData = userData;
            _credentialsService = credentialsService;
            _cacheManager = cacheManager;

            // The login button and completing the password entry run the same ExecuteLoginCommand,
            // so pressing return in the password field submits.
            LoginCommand = GetTapCommandAsync(ExecuteLoginCommand);
            PasswordCompleted = GetTapCommandAsync(ExecuteLoginCommand);
            // Return in the username entry only moves focus to the password entry.
            // ExecuteLoginCommand sets this flag back to false.
            UsernameCompletedCommand = GetTapCommand(() => IsPasswordFocused = true);
            BackCommand = GetTapCommandAsync(async () => await RootNavigation.PopModalPageAsync());

            // Settings must be loaded before the remembered-username flag and value are read.
            ApplicationSettings.Load();
            RememberUsername = ApplicationSettings.SavePrirotixUsername;
            if (RememberUsername)
            {
                Username = ApplicationSettings.StoredPrirotixUsername;
            }

            var version = ApplicationSettings.ZenmerelAppVersion;
            // With no version the text is empty. Major 2 and minor 15 give "Version: 2 (Build
            // 15)".
            VersionInfo = version == null ? string.Empty : $"Version: {version.AppMajorVersion} (Build {version.AppMinorVersion})";
            CopyrightYear = $" {DateTime.Now.Year}";
        }

        public string Username
        {
            get => _username;
            set
            {
                _username = value;
                RaisePropertyChanged(nameof(Username));
                // IsLoginButtonEnabled is computed from both fields, so each setter raises it to
                // refresh the button.
                RaisePropertyChanged(nameof(IsLoginButtonEnabled));
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                RaisePropertyChanged(nameof(Password));
                RaisePropertyChanged(nameof(IsLoginButtonEnabled));
            }
        }

        public bool RememberUsername
        {
            get => _rememberUsername;
            set
            {
                _rememberUsername = value;
                RaisePropertyChanged(nameof(RememberUsername));
            }
        }

        public bool IsPasswordFocused
        {
            get => _isPasswordFocused;
            set
            {
                _isPasswordFocused = value;
                RaisePropertyChanged(nameof(IsPasswordFocused));
            }
        }

        /// <summary>
        /// A username of only spaces counts as missing, but a password of spaces is accepted. For
        /// example, "  " with password "x" leaves the button disabled.
        /// </summary>
        public bool IsLoginButtonEnabled => !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrEmpty(Password);

        public string VersionInfo
        {
            get => _versionInfo;
            set
            {
                _versionInfo = value;
                RaisePropertyChanged(nameof(VersionInfo));
            }
        }

        public string CopyrightYear
        {
            get => _copyrightYear;
            set
            {
                _copyrightYear = value;
                RaisePropertyChanged(nameof(CopyrightYear));
            }
        }

        public ICommand LoginCommand { get; }

        public ICommand PasswordCompleted { get; }

        public ICommand UsernameCompletedCommand { get; }

        public ICommand BackCommand { get; }

        /// <summary>
        /// The state (e.g. a tapped notification's data) goes on to the dashboard after login.
        /// </summary>
        public void Init(object state)
        {
            // Stays null when Init is not called. The dashboard then receives null.
            _state = state;
        }

        public async Task ExecuteLoginCommand()
        {
            IsPasswordFocused = false;

            // The same check as the button, repeated because completing the password entry can
            // trigger login while a field is empty.
            if (!IsLoginButtonEnabled)
            {
                ErrorToastNotification("Please enter your username and password.");
                return;
            }

            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet);
                return;
            }

            DisplayLoading("Logging in...");
            Core.Dto.Response<Core.Dto.AuthenticateResponse> response;
            try
            {
                // The username is sent trimmed and the password as typed. The finally block hides
                // the spinner even if Login throws, and the exception still propagates.
                response = await _userData.Login(Username.Trim(), Password);
            }
            finally
            {
                DismissLoading();
            }

            // Login answers null when the server could not be reached.
            if (response?.Success != true || response.Data == null)
            {
                // A null reply, Success false or missing Data all fail. The server's message is
                // shown when it is not blank, otherwise a generic one.
                ErrorToastNotification(string.IsNullOrWhiteSpace(response?.Message) ? "Unable to login. Please try again." : response.Message);
                return;
            }

            // Runs before ProcessPrirotixLoginResponse because that call writes to these tables.
            _cacheManager.CreateOfflineTables();
            _userData.ProcessPrirotixLoginResponse(response);
            await _credentialsService.SavePrirotixCredentialsAsync(Username.Trim(), Password);

            // Reloads before changing the two username settings, so the save starts from the
            // stored values rather than those read in the constructor.
            ApplicationSettings.Load();
            ApplicationSettings.SavePrirotixUsername = RememberUsername;
            // Not remembering clears any stored username to null.
            ApplicationSettings.StoredPrirotixUsername = RememberUsername ? Username.Trim() : null;
            ApplicationSettings.Save();

            // The password is cleared only after the credentials have been saved with it.
            Password = string.Empty;
            Analytics.TrackEvent("Prirotix Login");

            await RootNavigation.GoToPrirotixDashboard(_state);
        }
    }
}
