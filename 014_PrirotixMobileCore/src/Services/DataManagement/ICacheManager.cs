namespace Prirotix.Mobile.Core.Services.DataManagement
{
    /// <summary>
    /// Creates, drops and clears the Prirotix tables of the local database.
    /// </summary>
    public interface ICacheManager
    {
        void CreateOfflineTables();
        void DropOfflineTables();
        void DeleteOfflineTables();
    }
}
