using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core
{
	/// <summary>
	/// Message names shared between senders and subscribers; both sides must use the same strings.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static class Events
	{
		/// <summary>
		/// This message is sent when a user successfully logs into the application
		/// </summary>
		public const string LOGIN_SUCCESSFUL_MESSAGE = "LoginSuccessful";

		/// <summary>
		/// This message is sent when the firebase device token is updated
		/// </summary>
		public const string FIREBASE_TOKEN_UPDATED = "FirebaseTokenUpdated";
	}
}
