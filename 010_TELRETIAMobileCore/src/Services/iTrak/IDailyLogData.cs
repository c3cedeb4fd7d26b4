/*
 * Declares daily log data access. It loads and searches daily logs, both against the server
 * asynchronously and against offline data synchronously. It also reads and pulls single logs,
 * creates new ones for a property, and fetches media, info-from records, selection history and
 * linked incident files. Generic sync table access is exposed as well.
 */
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using iTrak.Mobile.DTO.IncidentFile;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IDailyLogData : IBaseData
    {
        Task LoadDailyLogAndData();
        /// <summary>
        /// Returns concrete DailyLog items, while the searches return IDailyLog.
        /// </summary>
        Task<List<DailyLog>> GetDailyLogsAsync();
        /// <summary>
        /// This online search and the offline search below take the same DailyLogRequest.
        /// </summary>
        Task<List<IDailyLog>> SearchDailyLogsWithOptions(DailyLogRequest request);
        List<IDailyLog> SearchOfflineDailyLogsWithOptions(DailyLogRequest request);

        /// <summary>
        /// GetSyncTableDailyLogById reads the sync table and returns an IDailyLog, while
        /// PullDailyLogById is asynchronous and returns no value.
        /// </summary>
        IDailyLog GetSyncTableDailyLogById(Guid dailyLogId);
        Task PullDailyLogById(Guid dailyLogId);

        DailyLog NewDailyLog(Property property);

        /// <summary>
        /// Takes the ids as strings, while the sibling lookups take Guids.
        /// </summary>
        List<DailyLogDigitalMedia> GetDailyLogDigitalMedia(params string[] dailyLogIds);
        List<DailyLogInfoFrom> GetDailyLogInfoFrom(params Guid[] dailyLogIds);
        /// <summary>
        /// searchTerm defaults to null, as in SearchInfoFromAsync.
        /// </summary>
        List<DailyLogInfoFromSelectionHistory> GetDailyLogInfoFromSelectionHistory(string searchTerm = null);
        void SaveDailyLogInfoFromSelectionHistory(DailyLogInfoFromSelectionHistory newDailyLogInfoFromSelectionHistory);
        Task<List<Person>> SearchInfoFromAsync(string searchTerm = null);

        /// <summary>
        /// The table type must be a class that implements ISynchronizable and has a parameterless
        /// constructor.
        /// </summary>
        IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : class, ISynchronizable, new();

        List<IncidentFile> GetDailyLogIncidentFiles(params Guid[] dailyLogIds);
    }
}
