/*
 * Declares access to iTrak global settings, which can be loaded and then read. It also exposes
 * asynchronous queries for Active Directory and authentication settings.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IGlobalSettingsData : IBaseData
    {
        Task LoadGlobalSettings();

        GlobalSettings GetGlobalSettings();

        Task<ActiveDirectoryResponse> GetActiveDirectorySettings();
        /// <summary>
        /// force defaults to false.
        /// </summary>
        Task<AuthenticationSettingsModel> GetAuthenticationSettingsAsync(bool force = false);
    }
}
