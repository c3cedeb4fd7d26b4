using System.Threading.Tasks;

namespace Common.Mobile.Core.Interfaces
{
	/// <summary>
	/// Stored logins, kept separately for the main product and for Prirotix.
	/// </summary>
	public interface ICredentialsService
	{
		Task SaveCredentialsAsync(string username, string password);
		Task DeleteCredentialsAsync();
		Task<bool> DoCredentialsExistAsync();
		Task<string> GetUsernameAsync();
		Task<string> GetPasswordAsync();

		Task SavePrirotixCredentialsAsync(string username, string password);
		Task DeletePrirotixCredentialsAsync();
		Task<bool> DoPrirotixCredentialsExistAsync();
		Task<string> GetPrirotixUsernameAsync();
		Task<string> GetPrirotixPasswordAsync();
	}
}
