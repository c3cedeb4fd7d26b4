/*
 * Supplies a lazily built IdentityModel OidcClient for sign-in, or null when the configured
 * authentication mode is not MELBEREL. On the first call it loads the application settings and
 * fetches the authentication settings. When an iTrak URL is set and the product is iTrak it uses
 * the global settings source, and otherwise it uses the system settings source. Later calls reuse
 * those cached settings. The client itself is created once per instance under a lock and returned
 * on every later call, with scopes chosen from the product and the guard tour mode.
 */
using System;
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using TELRETIA.Mobile.Core;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.iTrak;
using TELRETIA.Portable.DTO;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Enums;

namespace TalroNor.Mobile.Forms.Factories
{
    public class OidcClientFactory : IOidcClientFactory
    {
        #region Fields

        /// <summary>
        /// Static, so the lock is shared by every instance of the factory even though each instance
        /// keeps its own _oidcClient.
        /// </summary>
        private static readonly object _oidcCreatorLock = new object();
        /// <summary>
        /// Held as factories, so the settings services are resolved only when authentication
        /// settings are first fetched.
        /// </summary>
        private readonly Func<ISystemSettingsData> _systemSettingsData;
        private readonly Func<IGlobalSettingsData> _globalSettingsData;
        private readonly IBrowser _browser;
        private readonly IApplicationSettings _applicationSettings;
        private AuthenticationSettingsModel _authenticationSettings;
        private OidcClient _oidcClient;
        #endregion

        #region Properties

        /// <summary>
        /// Three states: null before any settings are loaded, and otherwise true or false depending
        /// on whether AuthenticationMode equals "MELBEREL". GetOidcClientAsync uses the null state
        /// to decide whether to load settings.
        /// </summary>
        public bool? IsMelberelAuthenticationEnabled => _authenticationSettings == null ? (bool?)null : _authenticationSettings.AuthenticationMode == "MELBEREL";

        #endregion

        #region Constructors

        public OidcClientFactory(Func<ISystemSettingsData> systemSettingsData, Func<IGlobalSettingsData> globalSettingsData, IBrowser browser, IApplicationSettings applicationSettings)
        {
            _systemSettingsData = systemSettingsData;
            _globalSettingsData = globalSettingsData;
            _browser = browser;
            _applicationSettings = applicationSettings;
        }

        #endregion

        #region OidcClientFactory Implementation

        public async Task<OidcClient> GetOidcClientAsync()
        {
            if (!IsMelberelAuthenticationEnabled.HasValue)
            {
                // Settings are loaded before the ITrakUrl and Product checks, so those checks see
                // current values. The false argument is passed to both settings sources.
                _applicationSettings.Load();

                _authenticationSettings = string.IsNullOrWhiteSpace(_applicationSettings.ITrakUrl) || !_applicationSettings.Product.IsITrak() ? await _systemSettingsData().GetAuthenticationSettingsAsync(false) : await _globalSettingsData().GetAuthenticationSettingsAsync(false);
            }
            if (IsMelberelAuthenticationEnabled == true)
            {
                // Double-checked creation: the outer test skips the lock once a client exists. The
                // inner test stops a second caller that waited on the lock from building another
                // client.
                if (_oidcClient == null)
                {
                    lock (_oidcCreatorLock)
                    {
                        if (_oidcClient == null)
                        {
                            var scopes = GetScopes();
                            // Uses the authorization code flow with redirect response mode.
                            // ProviderInformation is left null, so provider details are not preset
                            // here.
                            var options = new OidcClientOptions
                            {
                                Authority = _authenticationSettings.Authority,
                                ClientId = _authenticationSettings.ClientId,
                                Scope = scopes,
                                RedirectUri = _authenticationSettings.RedirectUri,
                                PostLogoutRedirectUri = _authenticationSettings.PostLogoutRedirectUri,
                                Browser = _browser,
                                ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
								FilterClaims = false,
                                Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
                                ProviderInformation = null
							};
                            _oidcClient = new OidcClient(options);
                        }
                    }
                }
                return _oidcClient;
            }
			// Null means Melberel authentication is off and no OIDC sign-in should be attempted.
			return null;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Scope sets are checked in priority order. iTrak, which needs both an iTrak URL and the
        /// iTrak product, wins over the CleanTraq stand-alone guard tour mode, and everything else
        /// gets the default Constants.Scopes. Each set is joined into one space-separated string.
        /// </summary>
        private string GetScopes()
        {
            if (!string.IsNullOrWhiteSpace(_applicationSettings.ITrakUrl) && _applicationSettings.Product.IsITrak())
            {
                return string.Join(" ", Constants.Scopes_iTrak);
            }
            else if (_applicationSettings.GuardTourMode == GuardTourMode.CleanTraqStandAlone)
            {
                return string.Join(" ", Constants.Scopes_CleanTraQ);
            }
            else
            {
                return string.Join(" ", Constants.Scopes);
            }
        }

        #endregion
    }
}
