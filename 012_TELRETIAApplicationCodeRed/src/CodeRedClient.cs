/*
 * Entry point to a CodeRed service that wraps a shared HttpClient and an optional
 * TelretiaCoreConfig, and exposes the service areas as settable interface properties. The
 * parameterless PerformLogin uses whatever IAuthenticate is assigned to the Authenticate property.
 * The four-argument overload instead builds a new Authenticate on the stored HttpClient. If a
 * config was given at construction, that overload swaps in the config's credentials and URL.
 */
using TELRETIA.Application.CodeRed.Client;
using TELRETIA.Application.CodeRed.Models;
using TELRETIA.Application.Utility;
using TELRETIA.Common.Extensions;
using System.Net.Http;
using TELRETIA.Application.CodeRed.Interface;
using System;

namespace TELRETIA.Application.CodeRed
{
    public class CodeRedClient
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Left null by the one-argument constructor, and then PerformLogin uses its arguments
        /// unchanged.
        /// </summary>
        private readonly TelretiaCoreConfig _telretiaCoreConfig;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpClient">Client to perform the http requests</param>
        public CodeRedClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Overload with automatic configuration passing.
        /// </summary>
        public CodeRedClient(HttpClient httpClient, TelretiaCoreConfig telretiaCoreConfig)
        {
            _httpClient = httpClient;
            _telretiaCoreConfig = telretiaCoreConfig;
        }

        /// <summary>
        /// Depends on default user/pass/baseurl.
        /// </summary>
        public bool PerformLogin()
        {
            // With no username assigned, login is skipped and false is returned; a failed login
            // with a username throws instead.
            if (Authenticate.Username == null)
            {
                return false;
            }
            // Login fills this through ref, but the links are not used here.
            string[] apiUriLinks = null;
            if (!Authenticate.Login(Authenticate.Username, Authenticate.Password, Authenticate.DefaultBaseAddress, ref apiUriLinks))
            {
                throw new Exception("User was not authenticated in to the CodeRed service.");
            }
            return true;

        }
        public bool PerformLogin(string username, string password, string baseUrl, ref string[] links)
        {
            _httpClient.ThrowIfNull("CodeRed PerformLogin() method cannot accept a null HttpClient.");
            username.ThrowIfNull("CodeRed PerformLogin() method cannot accept a null username.");
            password.ThrowIfNull("CodeRed PerformLogin() method cannot accept a null password.");

            // Perform login
            var auth = new Authenticate(_httpClient);

            // override credentials if the config was passed on CodeRed construction
            if (_telretiaCoreConfig != null)
            {
                // All three values are replaced, so the caller's username, password and baseUrl
                // are ignored whenever a config exists.
                username = _telretiaCoreConfig.CodeRedUsername;
                password = _telretiaCoreConfig.CodeRedPassword;
                baseUrl = _telretiaCoreConfig.CodeRedUrl;
            }
            // Passes Login's result through unchanged, and links holds whatever Login set.
            var loginSuccess = auth.Login(username, password, baseUrl, ref links);

            return loginSuccess;
        }

        /// <summary>
        /// Read only by the parameterless PerformLogin; neither constructor sets this or any of the
        /// properties below.
        /// </summary>
        public IAuthenticate Authenticate { get; set; }
        public IAudience<AudienceModel> Audience { get; set; }
        public IAudienceCircle<AudienceCircleModel> AudienceCircle { get; set; }
        public IContact<ContactModel> Contact { get; set; }
        public IEmailMessage<EmailMessageModel> EmailMessage { get; set; }
        public IMessage<MessageModel> Message { get; set; }
        public IScenario<ScenarioModel> Scenario { get; set; }
        public ISMSMessage<SMSMessageModel> SmsMessage { get; set; }
        public ITTSMessage<TTSMessageModel> TtsMessage { get; set; }
    }
}
