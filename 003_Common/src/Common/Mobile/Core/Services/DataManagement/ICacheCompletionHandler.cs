/*
 * Reports whether the cache completed successfully and whether it is newer than 24 hours.
 */
namespace Common.Mobile.Core.Services.DataManagement
{
	public interface ICacheCompletionHandler
	{
		bool IsCacheCompletedSuccessfully();
		bool IsCacheNewerThan24Hours();
	}
}
