/*
 * Serves as the OIDC client's browser by opening the start URL in a Chrome custom tab and
 * returning a task that completes when OidcCallbackActivity raises its callbacks. Before launch, a
 * one-shot callback is subscribed. It turns a non-blank URL into the response and a null or blank
 * one into a user cancel. MainActivity raises the callbacks with null when the tab returns with
 * LOGIN_DISMISSED, so leaving the tab also completes the pending login.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using AndroidX.Browser.CustomTabs;
using IdentityModel.OidcClient.Browser;
using Plugin.CurrentActivity;

namespace TalroNor.Mobile.Droid
{
    [ExcludeFromCodeCoverage]
    public class ChromeCustomTabsBrowser : IBrowser
    {
        /// <summary>
        /// Request code given to StartActivityForResult; MainActivity.OnActivityResult compares
        /// against it to tell that the login tab has returned.
        /// </summary>
        public const int LOGIN_DISMISSED = 12312;

        private Activity _context;
        private CustomTabsActivityManager _manager;

        public ChromeCustomTabsBrowser()
        {
        }

        public Task<BrowserResult> InvokeAsync(BrowserOptions options, System.Threading.CancellationToken cancellationToken = default)
        {
            var task = new TaskCompletionSource<BrowserResult>();


            // The activity and tab manager are captured again whenever the current activity has
            // changed since the previous login.
            var currentActivity = CrossCurrentActivity.Current.Activity;
            if (_context != currentActivity)
            {
                _context = currentActivity;//Didn't have access to MainActivity, so looking for Activity
                _manager = new CustomTabsActivityManager(_context);
            }

            var builder = new CustomTabsIntent.Builder(_manager.Session)
                        .SetToolbarColor(Color.Argb(255, 52, 152, 219))
                        .SetShowTitle(true)
                        .EnableUrlBarHiding(); //Hide custom tab urlbar

            var customTabsIntent = builder.Build();

            // NoHistory keeps the custom tab out of the activity history once the user leaves it.
            customTabsIntent.Intent.AddFlags(ActivityFlags.NoHistory);

            //After __successful login__, we're going to get redirected. This handles the callback
            System.Action<string> callback = null;
            callback = (url) =>
            {
                // The handler unsubscribes itself so it runs for one raise only. The variable is
                // first set to null so the lambda can refer to itself.
                OidcCallbackActivity.Callbacks -= callback;
                if (string.IsNullOrWhiteSpace(url))
                {
                    task.SetResult(new BrowserResult
                    {
                        ResultType = BrowserResultType.UserCancel
                    });
                }
                else
                {
                    task.SetResult(new BrowserResult
                    {
                        Response = url
                    });
                }
            };

            OidcCallbackActivity.Callbacks += callback;

            customTabsIntent.Intent.SetData(Uri.Parse(options.StartUrl));
            _context.StartActivityForResult(customTabsIntent.Intent, LOGIN_DISMISSED);

            return task.Task;
        }
    }
}
