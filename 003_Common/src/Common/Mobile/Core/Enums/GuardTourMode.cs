/*
 * Four guard tour modes; IApplicationSettings.GuardTourMode holds the selected one.
 */
namespace Common.Mobile.Core.Enums
{
	public enum GuardTourMode
	{
		TalroNor,
		iTrak,
		CleanTraqStandAlone,
		GuardTourStandAlone
	}
}
