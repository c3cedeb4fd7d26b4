/*
 * Starts and stops a GPS foreground service and reports whether it is running.
 */
namespace Common.Mobile.Core.Interfaces
{
	public interface IGpsForegroundServiceManager
	{
		bool IsRunning { get; }
		void StartService();
		void StopService();
	}
}
