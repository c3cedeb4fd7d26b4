/*
 * Toasts take a type and default to 3 seconds; alerts come in sync and async forms with an
 * optional action.
 */
using System;
using System.Threading.Tasks;

using Common.Mobile.Core.Enums;
namespace Common.Mobile.Core.Services
{
	public interface IToastService
	{
		void SendToast(ToastNotificationType type, string title, string message, double seconds = 3);

		Task SendAlertAsync(string title, string message, Action action = null);
		void SendAlert(string title, string message, Action action = null);
	}
}
