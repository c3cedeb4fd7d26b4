using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Common.Mobile.Core
{
    /// <summary>
    /// Thin wrapper over Xamarin.Forms and Xamarin.Essentials device and UI-thread calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DeviceManager : IDeviceManager
    {
        public bool IsAndroid => Device.RuntimePlatform == Device.Android;
        public bool IsiOS => Device.RuntimePlatform == Device.iOS;
        public bool IsPhone => Device.Idiom == TargetIdiom.Phone;
        public Version Version => Xamarin.Essentials.DeviceInfo.Version;

        /// <summary>
        /// Invokes the action on the UI/Main thread.
        /// </summary>
        /// <param name="action">The action to perform on the UI thread.</param>
        public void RunOnUiThread(Action action)
        {
            // Returns immediately. The action runs later on the main thread, so callers cannot
            // await it or observe its exceptions.
            Device.BeginInvokeOnMainThread(action);
        }

        /// <summary>
        /// Invokes the func given.
        /// </summary>
        /// <param name="func">The action to perform on the UI thread.</param>
        public Task RunOnUiThreadAsync(Func<Task> func)
        {
            return Device.InvokeOnMainThreadAsync(func);
        }

        /// <summary>
        /// Repeats a timer on the UI thread.
        /// </summary>
        /// <param name="interval">The interval the timer should occur on.</param>
        /// <param name="callback">The callback to invoke.</param>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // Xamarin.Forms repeats the timer while the callback returns true and stops once it
            // returns false.
            Device.StartTimer(interval, callback);
        }

        /// <summary>
        /// Shows a warning alert popup message.
        /// </summary>
        /// <param name="title">The title of the popup.</param>
        /// <param name="message">The message of the popup.</param>
        /// <param name="cancel">Text for confirming cancel action.</param>
        public async Task DisplayAlert(string title, string message, string cancel)
        {
            // BeginInvokeOnMainThread cannot be awaited, so this source lets the caller wait until
            // the alert is dismissed.
            var task = new TaskCompletionSource<bool>();

            RunOnUiThread(async () =>
            {
                // The page is looked up on the UI thread, just before the alert is shown.
                var mainPage = GetCurrentPage();
                await mainPage.DisplayAlert(title, message, cancel);

                // If DisplayAlert throws, this line is not reached and the awaiting caller does
                // not resume.
                task.SetResult(true);
            });

            await task.Task;
        }

        /// <summary>
        /// Shows a alert popup message with multiple options.
        /// </summary>
        /// <param name="title">The title of the popup.</param>
        /// <param name="message">The message of the popup.</param>
        /// <param name="accept">Text for confirming accept action.</param>
        /// <param name="cancel">Text for confirming cancel action.</param>
        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var task = new TaskCompletionSource<bool>();

            // Unlike the single-button overload, the page is picked on the calling thread, before
            // the UI work is queued.
            var mainPage = GetCurrentPage();
            RunOnUiThread(async () =>
            {
                var result = await mainPage.DisplayAlert(title, message, accept, cancel);
                // The result is true when the accept button was chosen and false for cancel.
                task.SetResult(result);
            });

            if (IsNavigationStackEmpty(mainPage))
            {
                return await task.Task;
            }

            return await task.Task;
        }

        /// <summary>
        /// Shows a action sheet popup message.
        /// </summary>
        /// <param name="title">The title of the popup.</param>
        /// <param name="cancel">Text for cancel action.</param>
        /// <param name="destruction">Text for destruct action.</param>
        /// <param name="buttons">The buttons.</param>
        public async Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            var task = new TaskCompletionSource<string>();

            var mainPage = GetCurrentPage();
            RunOnUiThread(async () =>
            {
                var result = await mainPage.DisplayActionSheet(title, cancel, destruction, buttons);
                // The result is the text of the chosen button.
                task.SetResult(result);
            });

            if (IsNavigationStackEmpty(mainPage))
            {
                return await task.Task;
            }

            return await task.Task;
        }

        /// <summary>
        /// Shows a input popup message, to prompt for single input.
        /// </summary>
        /// <param name="title">The title of the popup.</param>
        /// <param name="prompt">The description or question of the input.</param>
        /// <param name="limit">The limit of input, not required</param>
        /// <param name="answer">The answer of the input, not required</param>
        public async Task<string> DisplayPrompt(string title, string prompt, string answer = null, int? limit = null)
        {
            var mainPage = GetCurrentPage();
            // A null limit becomes -1, which Xamarin.Forms treats as no length limit.
            return await mainPage.DisplayPromptAsync(title, prompt, accept: "OK", cancel: "Cancel", initialValue: answer, maxLength: limit ?? -1);
        }

        /// <summary>
        /// Returns the page that should host dialogs: the current page of a navigation stack,
        /// including one inside a flyout's Detail. Any other page type is returned as MainPage
        /// itself. Application.Current must be set.
        /// </summary>
        public Page GetCurrentPage()
        {
            var mainPage = Application.Current.MainPage;

            if (mainPage is FlyoutPage flyoutPage)
            {
                if (flyoutPage.Detail is NavigationPage detailNavPage && detailNavPage.CurrentPage != null)
                {
                    mainPage = detailNavPage.CurrentPage;
                }
                else
                {
                    // Detail is used as-is when it is not a NavigationPage or when its stack has
                    // no current page.
                    mainPage = flyoutPage.Detail;
                }
            }
            else if (mainPage is NavigationPage navigationPage && navigationPage.CurrentPage != null)
            {
                mainPage = navigationPage.CurrentPage;
            }

            return mainPage;
        }

        /// <summary>
        /// Opens a URI.
        /// </summary>
        public Task OpenUriAsync(Uri uri)
        {
            return Xamarin.Essentials.Launcher.OpenAsync(uri);
        }

        /// <summary>
        /// True only when both the navigation stack and the modal stack are empty.
        /// </summary>
        bool IsNavigationStackEmpty(Page currentPage)
        {
            if (currentPage.Navigation.NavigationStack.Count <= 0 && currentPage.Navigation.ModalStack.Count <= 0)
            {
                return true;
            }

            return false;
        }
    }
}
