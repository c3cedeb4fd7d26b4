/*
 * Creates, drops or empties the local PrirotixUserSettings table through the shared
 * OfflineDatabase that DataClient owns.
 */
using Prirotix.Mobile.Core.Models;

namespace Prirotix.Mobile.Core.Services.DataManagement
{
    /// <summary>
    /// Manages the local tables; PrirotixUserSettings is the only table created or cleared here.
    /// </summary>
    public class CacheManager : ICacheManager
    {
        private readonly IDataClient _dataClient;

        public CacheManager(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public void CreateOfflineTables()
        {
            // sqlite-net's CreateTable creates the table only when it is missing and otherwise
            // migrates it, so repeated calls are harmless.
            _dataClient.OfflineDB.CreateTable<PrirotixUserSettings>();
        }

        public void DropOfflineTables()
        {
            // Removes the table itself; after this, UserData.GetUserSettingsFromSqlite sees no
            // table and returns null.
            _dataClient.OfflineDB.DropTable<PrirotixUserSettings>();
        }

        public void DeleteOfflineTables()
        {
            // Empties the table but keeps it, which is the same effect as a logout.
            _dataClient.OfflineDB.DeleteAll<PrirotixUserSettings>();
        }
    }
}
