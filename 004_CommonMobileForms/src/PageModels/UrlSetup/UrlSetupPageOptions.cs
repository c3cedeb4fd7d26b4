using System;
using System.Threading.Tasks;

namespace Common.Mobile.Forms.PageModels.UrlSetup
{
    /// <summary>
    /// Hooks for a URL setup opened from elsewhere than the first launch (e.g. the admin
    /// settings). Both receive the URL being set.
    /// </summary>
    public class UrlSetupPageOptions
    {
        /// <summary>
        /// Asked before the URL is checked; false stops the setup there.
        /// </summary>
        public Func<string, Task<bool>> OnBeforeValidateUrl { get; set; }

        /// <summary>
        /// Run once the URL has passed the check and been stored.
        /// </summary>
        public Func<string, Task> OnAfterValidateUrl { get; set; }
    }
}
