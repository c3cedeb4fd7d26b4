/*
 * Fetches dropdown entries of the requested types from the server once per process and stores them
 * in an offline table. Later lookups are answered from that table, filtered by property,
 * department and parent scope. GetByType only finds entries after LoadDropdownData has stored
 * them, and the static CacheStatus is shared by every instance.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    /// <summary>
    /// Class that access the API and database for the Dropdown list
    /// </summary>
    public class DropdownData : BaseData, IDropdownData
    {
        public const string DropdownUrl = "/api/v1/Dropdown";
        private readonly IDataClient _dataClient;
        /// <summary>
        /// Static, so the load state is shared by all instances; only CompletedSuccessfully makes
        /// later LoadDropdownData calls return early, so a failed load can be tried again.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public DropdownData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        /// <summary>
        /// Calls the api and LoadDropdownData the result into the dropdown cache
        /// </summary>
        /// <returns></returns>
        public async Task LoadDropdownData(params string[] types)
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            CacheStatus = CacheStatus.Started;

            try
            {
                //Call API
                var result = await _dataClient.GetAsync<Response<Dropdown>>($"{DropdownUrl}?types=" + string.Join("&types=", types));

                // A null or empty result leaves the cached rows as they were but still marks the
                // load successful.
                if (result.Results != null && result.Results.Count > 0)
                {
                    SaveDropdownsCache(result.Results);
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                global::Common.Mobile.Core.Utilities.Logger.Log(ex);
                // A success recorded meanwhile by another call through the shared static status is
                // not downgraded to failed.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }

        /// <summary>
        /// Type is matched ignoring case, and an entry is kept when each of its PropertyId,
        /// DepartmentId and ParentId is either null or equal to the given argument. For example,
        /// property P, department D and no parent return unscoped entries plus those scoped to P,
        /// to D, or to both, all with a null ParentId.
        /// </summary>
        public IList<Dropdown> GetByType(string type, Guid? propertyId, Guid? departmentId, Guid? parentId = null)
        {
            return _dataClient.OfflineDB.Table<Dropdown>().Where(x => x.Type.ToLower() == type.ToLower())
                                                  .Where(x => (x.PropertyId == null && x.DepartmentId == null && x.ParentId == null) ||
                                                              (propertyId == x.PropertyId && x.DepartmentId == null && x.ParentId == null) ||
                                                              (departmentId == x.DepartmentId && x.PropertyId == null && x.ParentId == null) ||
                                                              (departmentId == x.DepartmentId && propertyId == x.PropertyId && x.ParentId == null) ||
                                                              (parentId == x.ParentId && x.PropertyId == null && x.DepartmentId == null) ||
                                                              (parentId == x.ParentId && propertyId == x.PropertyId && x.DepartmentId == null) ||
                                                              (parentId == x.ParentId && departmentId == x.DepartmentId && x.PropertyId == null) ||
                                                              (parentId == x.ParentId && departmentId == x.DepartmentId && propertyId == x.PropertyId)).ToList();
        }

        /// <summary>
        /// Save the dropdown entries to the offline database
        /// </summary>
        /// <param name="dropdowns"></param>
        private void SaveDropdownsCache(List<Dropdown> dropdowns)
        {
            Retry((retry) =>
            {
                // When the retry count is 1, the table is dropped and recreated before it is
                // refilled.
                if (retry == 1)
                {
                    _dataClient.OfflineDB.DropTable<Dropdown>();
                    _dataClient.OfflineDB.CreateTable<Dropdown>();
                }

                // Clearing first leaves only the latest download in the table.
                _dataClient.OfflineDB.DeleteAll<Dropdown>();
                _dataClient.OfflineDB.InsertAll(dropdowns);
            });
        }
    }
}
