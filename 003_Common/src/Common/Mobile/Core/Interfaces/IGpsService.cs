/*
 * Disposable GPS runner started under a string key; the stop key may be null.
 */
using System.Threading.Tasks;
using System;
using Xamarin.Forms;

namespace Common.Mobile.Core.Interfaces
{
	public interface IGpsService : IDisposable
	{
		bool IsRunning { get; }
		Task RunGpsManager(string key);
		Task StopGpsManager(string key = null);
	}
}
