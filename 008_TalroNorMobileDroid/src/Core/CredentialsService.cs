using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Newtonsoft.Json;
using Melberel.Mobile.Forms;
using Xamarin.Essentials;

namespace TalroNor.Mobile.Droid.Core
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Stores two credential pairs as JSON in SecureStorage. The app's own pair is keyed by
    /// App.AppName and the partner pair by App.AppName plus "-Prirotix".
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CredentialsService : ICredentialsService
    {
        private class Account
        {
            public string Username { get; set; }

            public string Password { get; set; }
        }

        private class PrirotixAccount
        {
            public string PrirotixUsername { get; set; }

            public string PrirotixPassword { get; set; }
        }

        /// <summary>
        /// Get the user name.
        /// </summary>
        /// <returns>The user name.</returns>
        public async Task<string> GetUsernameAsync()
        {
            var account = await GetAccountAsync();
            return account != null ? account.Username : null;
        }

        /// <summary>
        /// Get the password.
        /// </summary>
        /// <returns>The password.</returns>
        public async Task<string> GetPasswordAsync()
        {
            var account = await GetAccountAsync();
            return account != null ? account.Password : null;
        }

        /// <summary>
        /// Save the user name and password.
        /// </summary>
        /// <param name="username">The user name.</param>
        /// <param name="password">The password.</param>
        public async Task SaveCredentialsAsync(string username, string password)
        {
            // A blank username or password is ignored without error, and any stored pair is kept
            // unchanged.
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            {
                return;
            }

            var account = new Account { Username = username, Password = password };
            // Saving replaces the stored pair as a whole; there is no merge with the earlier
            // value.
            await SecureStorage.SetAsync(App.AppName, JsonConvert.SerializeObject(account));
        }

        /// <summary>
        /// Delete the user name and password.
        /// </summary>
        public async Task DeleteCredentialsAsync()
        {
            // Remove is only called when a pair can be read. An entry that is not valid JSON is
            // left in place by this method.
            if (await GetAccountAsync() != null)
            {
                SecureStorage.Remove(App.AppName);
            }
        }

        /// <summary>
        /// Check if the user name and password exist.
        /// </summary>
        /// <returns><c>true</c> if the user name and password exist; otherwise <c>false</c>.</returns>
        public async Task<bool> DoCredentialsExistAsync()
        {
            return await GetAccountAsync() != null;
        }

        /// <summary>
        /// Returns null when nothing is stored, when the value is blank, or when it cannot be
        /// deserialized, so callers only ever see a pair or null.
        /// </summary>
        private static async Task<Account> GetAccountAsync()
        {
            var accountString = await SecureStorage.GetAsync(App.AppName);

            try
            {
                // A JSON "null" deserializes to null and is treated the same as a missing entry.
                if (!string.IsNullOrWhiteSpace(accountString))
                {
                    var account = JsonConvert.DeserializeObject<Account>(accountString);
                    return account;
                }
            }
            catch { }

            return null;
        }
        #region Prirotix Creds

        /// <summary>
        /// Get the user name.
        /// </summary>
        /// <returns>The user name.</returns>
        public async Task<string> GetPrirotixUsernameAsync()
        {
            var account = await GetPrirotixAccountAsync();
            return account != null ? account.PrirotixUsername : null;
        }

        /// <summary>
        /// Get the password.
        /// </summary>
        /// <returns>The password.</returns>
        public async Task<string> GetPrirotixPasswordAsync()
        {
            var account = await GetPrirotixAccountAsync();
            return account != null ? account.PrirotixPassword : null;
        }

        /// <summary>
        /// Save the user name and password.
        /// </summary>
        /// <param name="username">The user name.</param>
        /// <param name="password">The password.</param>
        public async Task SavePrirotixCredentialsAsync(string username, string password)
        {
            // As with the app credentials, a blank username or password is ignored and nothing is
            // stored.
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            {
                return;
            }

            var account = new PrirotixAccount { PrirotixUsername = username, PrirotixPassword = password };
            await SecureStorage.SetAsync(App.AppName + "-Prirotix", JsonConvert.SerializeObject(account));
        }

        /// <summary>
        /// Delete the user name and password.
        /// </summary>
        public async Task DeletePrirotixCredentialsAsync()
        {
            if (await GetPrirotixAccountAsync() != null)
            {
                SecureStorage.Remove(App.AppName + "-Prirotix");
            }
        }

        /// <summary>
        /// Check if the user name and password exist.
        /// </summary>
        /// <returns><c>true</c> if the user name and password exist; otherwise <c>false</c>.</returns>
        public async Task<bool> DoPrirotixCredentialsExistAsync()
        {
            return await GetPrirotixAccountAsync() != null;
        }

        /// <summary>
        /// Uses its own key and its own property names, so the two pairs never overwrite each
        /// other.
        /// </summary>
        private static async Task<PrirotixAccount> GetPrirotixAccountAsync()
        {
            var accountString = await SecureStorage.GetAsync(App.AppName + "-Prirotix");

            try
            {
                if (!string.IsNullOrWhiteSpace(accountString))
                {
                    var account = JsonConvert.DeserializeObject<PrirotixAccount>(accountString);
                    return account;
                }
            }
            catch { }

            return null;
        }
        #endregion
    }
}
