/*
 * Local notifications with sound and vibration flags; one Notify overload also carries a string
 * dictionary of data.
 */
using System.Collections.Generic;

namespace Common.Mobile.Core.Interfaces
{
	public interface ILocalNotification
	{
		void SoundAndVibrate(bool soundAlways = true, bool vibrateAlways = true);

		void Notify(string title, string message, bool sound, bool vibrate);
		void Notify(string title, string message, bool sound, bool vibrate, IDictionary<string, string> data);
	}
}
