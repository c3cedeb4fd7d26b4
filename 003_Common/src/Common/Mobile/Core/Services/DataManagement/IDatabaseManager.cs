/*
 * Two parameterless database hooks, Setup and CleanUp, with no results.
 */
namespace Common.Mobile.Core.Services.DataManagement
{
	public interface IDatabaseManager
	{
		void CleanUp();

		void Setup();
	}
}
