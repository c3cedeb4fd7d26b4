/*
 * Progress HUD and toasts; progress defaults to -1, and toasts default to centered and 1000 ms.
 */
using Acr.UserDialogs;

namespace Common.Mobile.Core.Interfaces
{
	public interface IHudDisplay
	{
		void Show(string message, MaskType maskType, int progress = -1);
		void Dismiss();

		void ShowToast(string message, bool showToastCentered = true, double timeoutMs = 1000);
		void ShowToast(string message, MaskType maskType, bool showToastCentered = true, double timeoutMs = 1000);
	}
}
