/*
 * Asks for remote notification permission; the bool reports the outcome.
 */
using System.Threading.Tasks;

namespace Common.Mobile.Core.Interfaces
{
	public interface IRemoteNotificationService
	{
		Task<bool> RequestAccess();
	}
}
