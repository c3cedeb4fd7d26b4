using System;
using Common.Mobile.Core.Interfaces;

namespace Common.Mobile.Core
{
    public class AuthenticationManager : IAuthenticationManager
    {
        readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// Set while the licence-revoked alert is up, so only one screen shows it.
        /// </summary>
        public static bool IsLicenseRevokePopUpOpen { get; set; }

        /// <summary>
        /// Set while the server-unavailable page is up, so it isn't pushed twice.
        /// </summary>
        public static bool IsServerUnavailablePageOpen { get; set; }

        public event EventHandler AuthenticationChanged;
        public event EventHandler<bool> ServerUnavailableChanged;

        public bool IsAuthenticated { get; private set; }

        public string Token { get; private set; }

        public bool IsServerUnavailable { get; private set; }

        public bool IsiTrak
        {
            get
            {
                _applicationSettings.Load();
                return _applicationSettings.Product.IsITrak();
            }
        }

        public AuthenticationManager(IApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// The token is replaced on every call; the event is raised only when the state flips.
        /// </summary>
        public void SetIsAuthenticated(bool isAuthenticated, string token = null)
        {
            var changed = IsAuthenticated != isAuthenticated;

            IsAuthenticated = isAuthenticated;
            Token = token;

            if (changed)
            {
                AuthenticationChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised on every call, since the argument tells listeners whether to show the page.
        /// </summary>
        public void SetIsServerUnavailable(bool isServerUnavailable, bool showServerUnavailablePage = true)
        {
            IsServerUnavailable = isServerUnavailable;

            ServerUnavailableChanged?.Invoke(this, showServerUnavailablePage);
        }
    }
}
