/*
 * Gathers platform and UI services behind one interface: platform and phone flags, the app
 * version, running work on the UI thread, opening URIs, timers, the alert, action sheet and prompt
 * dialogs, and the current Xamarin.Forms page.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Common.Mobile.Core.Services;

namespace Common.Mobile.Core
{
	public interface IDeviceManager
	{
		bool IsAndroid { get; }

		bool IsiOS { get; }

		bool IsPhone { get; }

		Version Version { get; }

		void RunOnUiThread(Action action);

		Task RunOnUiThreadAsync(Func<Task> func);

		Task OpenUriAsync(Uri uri);

		void StartTimer(TimeSpan interval, Func<bool> callback);

		Task DisplayAlert(string title, string message, string cancel);

		Task<bool> DisplayAlert(string title, string message, string accept, string cancel);

		Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);

		Task<string> DisplayPrompt(string title, string prompt, string answer = null, int? limit = null);

		Page GetCurrentPage();
	}
}
