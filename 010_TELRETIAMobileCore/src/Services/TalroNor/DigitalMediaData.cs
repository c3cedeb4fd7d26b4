/*
 * Reads and writes digital media records through the injected data client, each call building a
 * digitalmediamanager API URL from a parent, vehicle or entity id and a group id. Lookups return
 * the first record of the response or null, and most of them log and swallow request errors, while
 * GetDigitalMediaManagerByParentId lets them reach the caller. RemoveDigitalMediaImage chains a
 * thumbnail lookup with an update that flags the record inactive and then deletes the local
 * offline copy. SaveUpdateDigitalMedia sends each record in turn, choosing update or create by
 * whether it already has a digitalMediaId.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using SQLite;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class DigitalMediaData : BaseData, IDigitalMediaData
    {
        #region Fields
        /// <summary>
        /// Used by every method for server requests, and RemoveDigitalMediaImage also uses its
        /// offline database.
        /// </summary>
        private readonly IDataClient _dataClient;
        /// <summary>
        /// Fixed endpoint with group -1, used only for the inactive-flag update in
        /// RemoveDigitalMediaImage.
        /// </summary>
        private const string DigitalMediaUrl = "/api/digitalmediamanager/?groupid=-1";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalMediaData"/> class.
        /// </summary>
        /// <param name="dataClient">The data client.</param>
        public DigitalMediaData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        #endregion Constructors
        /// <summary>
        /// Does nothing when the lookup finds no active record, including when the lookup request
        /// itself failed, because that lookup logs errors and returns null.
        /// </summary>
        public void RemoveDigitalMediaImage(int parentId, int groupId, int itemTypeId =-1)
        {
            var parentIdStr = parentId.ToString();
            // The lookup matches only records with isInactive=0, so a record already flagged
            // inactive is not found again and a repeated call does nothing.
            var digitalMediaManager = GetDigitalMediaManagerForThumbnailByParentId(parentIdStr, -1, itemTypeId);
            if (digitalMediaManager != null)
            {
                // The server is told first. The local row is deleted only after the server update
                // succeeds; if it fails, the local copy is kept and the error is only logged.
                // This is set before the request, so the request sent below carries IsInactive
                // = true and the server record is flagged rather than removed.
                digitalMediaManager.IsInactive = true;
                var digitalMedias = new List<DigitalMediaManager>();
                digitalMedias.Add(digitalMediaManager);
                var req = new DigitalMediaManagerRequest()
                {
                    digitalMedia = digitalMediaManager
                    
                };              

                // A failed server update is logged and swallowed, and the local row is kept so it
                // still matches the active item on the server.
                try
                {
                    _dataClient.Update<ResponseDTO<DigitalMediaManager>>(DigitalMediaUrl, req);
                    _dataClient.OfflineDB.Delete(digitalMediaManager);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Returns the first active record for the parent, or null when the response has no
        /// results; exceptions from the request are not caught here and reach the caller.
        /// </summary>
        public DigitalMediaManager GetDigitalMediaManagerByParentId(string parentId,int groupId, int maxRecordsReturned, int itemTypeId)
        {

            // For example, parentId "42", groupId 3, maxRecordsReturned 1 and itemTypeId 5 give
            // "/api/digitalmediamanager/?groupid=3&parentid=42&isInactive=0&MaxRecordsReturned=1&itemType=5".
            var urlParms = string.Format("/api/digitalmediamanager/?groupid={0}&parentid={1}&isInactive=0&MaxRecordsReturned={2}&itemType={3}", groupId.ToString(), parentId, maxRecordsReturned, itemTypeId);         
            var digitalMediaListResponse = _dataClient.Get<ResponseDTO<DigitalMediaManager>>(urlParms, true);
            DigitalMediaManager dg = null;
            if (digitalMediaListResponse.Results.Count > 0)
                dg = digitalMediaListResponse.Results[0];
            return dg;
        }

        /// <summary>
        /// Returns the first record for the vehicle, or null when the response or its Results is
        /// null or empty, or when the request throws, in which case the exception is logged.
        /// </summary>
        public DigitalMediaManager GetDigitalMediaForVehicle(int masterVehicleId, int? groupId)
        {
            try
            {
                // A null groupId interpolates as an empty string, so vehicle 7 with no group gives
                // "/api/digitalmediamanager/mastervehicle/7?groupid=".
                var url = $"/api/digitalmediamanager/mastervehicle/{masterVehicleId}?groupid={groupId}";
                var digitalMediaListResponse = _dataClient.Get<ResponseDTO<DigitalMediaManager>>(url, true);
                return digitalMediaListResponse?.Results?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Async form of GetDigitalMediaForVehicle with the same URL and the same null-on-failure
        /// rule; exceptions from the awaited call are caught by this try.
        /// </summary>
        public async Task<DigitalMediaManager> GetDigitalMediaForVehicleAsync(int masterVehicleId, int? groupId)
        {
            try
            {
                var url = $"/api/digitalmediamanager/mastervehicle/{masterVehicleId}?groupid={groupId}";
                var digitalMediaListResponse = await _dataClient.GetAsync<ResponseDTO<DigitalMediaManager>>(url, true);
                return digitalMediaListResponse?.Results?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetDigitalMediaForVehicle but on the masterentity path; it returns the
        /// first record or null, and logs any request error.
        /// </summary>
        public DigitalMediaManager GetDigitalMediaForEntity(int masterEntityId, int? groupId)
        {
            try
            {
                // For example, entity 12 in group 4 gives
                // "/api/digitalmediamanager/masterentity/12?groupid=4".
                var url = $"/api/digitalmediamanager/masterentity/{masterEntityId}?groupid={groupId}";
                var digitalMediaListResponse = _dataClient.Get<ResponseDTO<DigitalMediaManager>>(url, true);
                return digitalMediaListResponse?.Results?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Async form of GetDigitalMediaForEntity, returning null on an empty response or after
        /// logging an exception.
        /// </summary>
        public async Task<DigitalMediaManager> GetDigitalMediaForEntityAsync(int masterEntityId, int? groupId)
        {
            try
            {
                var url = $"/api/digitalmediamanager/masterentity/{masterEntityId}?groupid={groupId}";
                var digitalMediaListResponse = await _dataClient.GetAsync<ResponseDTO<DigitalMediaManager>>(url, true);
                return digitalMediaListResponse?.Results?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Request errors are logged and leave the response null, so the method returns null rather
        /// than throwing; RemoveDigitalMediaImage depends on this to skip removal.
        /// </summary>
        public DigitalMediaManager GetDigitalMediaManagerForThumbnailByParentId(string parentId, int groupId, int itemTypeId = -1)
        {
            // For example, parentId "42", groupId -1 and the default itemTypeId give
            // "/api/digitalmediamanager/?groupid=-1&parentid=42&itemType=-1&isInactive=0".
            var urlParms = string.Format("/api/digitalmediamanager/?groupid={0}&parentid={1}&itemType={2}&isInactive=0", groupId.ToString(), parentId, itemTypeId);
            ResponseDTO<DigitalMediaManager> digitalMediaListResponse = null;
            try
            {
                digitalMediaListResponse = _dataClient.Get<ResponseDTO<DigitalMediaManager>>(urlParms, true);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            DigitalMediaManager dg = null;
            // The null-conditional chain makes this comparison false when the response or Results
            // is null, so a failed request and an empty list both return null.
            if (digitalMediaListResponse?.Results?.Count > 0)
                dg = digitalMediaListResponse.Results[0];
            return dg;
        }

        /// <summary>
        /// Async form of the thumbnail lookup with the same URL, error logging and null result.
        /// </summary>
        public async Task<DigitalMediaManager> GetDigitalMediaManagerForThumbnailByParentIdAsync(string parentId, int groupId, int itemTypeId = -1)
        {
            var urlParms = string.Format("/api/digitalmediamanager/?groupid={0}&parentid={1}&itemType={2}&isInactive=0", groupId.ToString(), parentId, itemTypeId);
            ResponseDTO<DigitalMediaManager> digitalMediaManagerListResponse = null;
            try
            {
                digitalMediaManagerListResponse = await _dataClient.GetAsync<ResponseDTO<DigitalMediaManager>>(urlParms, true);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            DigitalMediaManager dg = null;
            if (digitalMediaManagerListResponse?.Results?.Count > 0)
                dg = digitalMediaManagerListResponse.Results[0];
            return dg;
        }

        /// <summary>
        /// Sends the records in list order and collects the first result of each response. An
        /// exception stops the loop, keeps the results gathered so far and records the error on the
        /// returned response through populateResponseErrors. An empty list returns an empty
        /// response.
        /// </summary>
        public ResponseDTO<DigitalMediaManager> SaveUpdateDigitalMedia(List<DigitalMediaManager> digitalMediaManagers, int groupId)
        {
            var results = new ResponseDTO<DigitalMediaManager>();
            ResponseDTO<DigitalMediaManager> res = null;
            try
            {
                foreach (var digitalMediaManager in digitalMediaManagers)
                {
                    var req = new DigitalMediaManagerRequest()
                    {
                        digitalMedia = digitalMediaManager,
                        itemType = digitalMediaManager.itemTypeId,
                        GroupId = groupId,
                        Title = digitalMediaManager.Title,
                        Description = digitalMediaManager.Detail,
                        parentId = digitalMediaManager.ParentId
                    };
                    var urlParms = String.Format("/api/DigitalMediaManager/?groupid={0}", groupId);
                    // A non-empty digitalMediaId marks a record the server already has, so it is
                    // updated; otherwise it is created.
                    if (!string.IsNullOrEmpty(digitalMediaManager.digitalMediaId))
                    {
                        res = _dataClient.Update<ResponseDTO<DigitalMediaManager>>(urlParms, req);
                    }
                    else
                    {
                        res = _dataClient.Create<ResponseDTO<DigitalMediaManager>>(urlParms, req);
                        // Writes the server-assigned ID onto the caller's object, so records in
                        // the input list carry their new IDs after creation.
                        if (res.Results.Count > 0)
                            digitalMediaManager.ID = res.Results[0].ID;
                    }
                    // Only the first result of each request is kept, so the returned list holds at
                    // most one entry per input record.
                    if (res.Results.Count > 0)

                        results.Results.Add(res.Results[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                results.populateResponseErrors(ex);
            }
            return results;
        }
    }
}
