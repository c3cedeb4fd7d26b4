/*
 * Replaces the cached GroupModuleReportType rows, which GroupData's flag lookups read, with the
 * rows the web API returns for a fixed list of report type ids. The ids are sent as repeated query
 * parameters. The static CacheStatus moves from Started to CompletedSuccessfully or
 * CompletedFailed. Unlike the mapping loader, there is no early return, so every call downloads
 * again.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using ServiceStack;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class GroupModuleReportTypeData : BaseData, IGroupModuleReportTypeData
    {
        private readonly IDataClient _dataClient;

        public static CacheStatus CacheStatus { get; set; }

        public GroupModuleReportTypeData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadGroupModuleReportTypeData()
        {
            List<int> omittedReportTypeIds =
                    new List<int>() { 103, 111 };

            var omittedReportTypeIdsToStringList = omittedReportTypeIds.Select(x => x.ToString()).ToList();

            var reportTypeIdStringBuilder = new StringBuilder();

            // For the two ids this builds "reportTypeIds=103&reportTypeIds=111&", trailing
            // ampersand included, which becomes the query string of the request.
            omittedReportTypeIdsToStringList.ForEach(reportTypeId =>
            {
                reportTypeIdStringBuilder.Append($"reportTypeIds={reportTypeId}&");
            });

            // The status is set to Started on every call, even after an earlier success.
            CacheStatus = CacheStatus.Started;

            try
            {
                ResponseDTO<GroupModuleReportType> response = await _dataClient.GetAsync<ResponseDTO<GroupModuleReportType>>($"/api/GroupModuleReportType/GetAllByReportTypeIds?{reportTypeIdStringBuilder}");

                // Cleared after the download, so on a failed download the cached rows stay.
                WriteToCache(() =>
                {
                    _dataClient.OfflineDB.DeleteAll<GroupModuleReportType>();
                });

                if (response.Results?.Count > 0)
                {
                    WriteToCache(() =>
                    {
                        _dataClient.OfflineDB.InsertOrReplaceAll(response.Results);
                    });
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception exception)
            {
                // A 404 means the server had no rows. It counts as success without logging, and
                // the previously cached rows stay, because the delete only runs after a download
                // succeeds.
                if (exception is WebServiceException webServiceException
                    && webServiceException.StatusCode == 404)
                {
                    // No data does not represent a failure
                    CacheStatus = CacheStatus.CompletedSuccessfully;
                }
                else
                {
                    Logger.Log(exception);

                    // Any other failure is logged and marks the load CompletedFailed.
                    if (CacheStatus != CacheStatus.CompletedSuccessfully)
                    {
                        CacheStatus = CacheStatus.CompletedFailed;
                    }
                }
            }
        }

    }
}
