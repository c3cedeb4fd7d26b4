using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// System settings cache for report modules.
    /// </summary>
    public interface ISystemSettingsData : TELRETIA.Mobile.Core.Bases.IBaseData
    {
        /// <summary>
        /// A null groupId and an empty data type are the defaults, so callers that pass neither get
        /// an unfiltered lookup.
        /// </summary>
        Datum GetIndividualSystemSetting(int? groupId = null, string data = "");
        Task LoadSystemSettingData();

        Dictionary<int, string> GetGroupDateTimeFormatDict();
        /// <summary>
        /// When force is true the settings are fetched again instead of reused.
        /// </summary>
        Task<AuthenticationSettingsModel> GetAuthenticationSettingsAsync(bool force = false);
        AuthenticationSettingsModel GetAuthenticationSettings(bool force = false);
        void EnsureTablesAreMigrated();
    }
}
