/*
 * Kinds of toast that IToastService.SendToast takes as its first argument.
 */
namespace Common.Mobile.Core.Enums
{
	public enum ToastNotificationType
	{
		Info,
		Success,
		Warning,
		Error,
		Message
	}
}
