/*
 * Holds the authentication and server-availability state. Each is read through a property, changed
 * through a Set method and paired with a change event, and the server event passes the new bool.
 */
using System;

using Common.Mobile.Core.Resources;
using Common.Mobile.Core.Services.DataManagement;

using Xamarin.Essentials;

namespace Common.Mobile.Core
{
	public interface IAuthenticationManager
	{
		event EventHandler AuthenticationChanged;
		event EventHandler<bool> ServerUnavailableChanged;

		bool IsAuthenticated { get; }
		bool IsiTrak { get; }
		string Token { get; }
		void SetIsAuthenticated(bool isAuthenticated, string token = null);

		bool IsServerUnavailable { get; }
		void SetIsServerUnavailable(bool isServerUnavailable, bool showServerUnavailablePage = true);
	}
}
