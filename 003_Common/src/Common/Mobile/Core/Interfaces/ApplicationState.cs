/*
 * App lifecycle states, exposed through IApplicationSettings.State.
 */
namespace Common.Mobile.Core.Interfaces
{
	public enum ApplicationState
	{
		Foreground,
		Background,
		Active,
		Foregrounded
	}
}
