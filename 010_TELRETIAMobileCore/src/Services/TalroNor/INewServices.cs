/*
 * Groups several small data service contracts: dispatch calls with their dispatched officers,
 * group dictionary mappings, property history, the alert button, report submission and daily
 * events. IBaseReportData is the shared submit contract that the Bolo, case report and citation
 * interfaces extend. The DailyEvent alias pins that name to the Portable DTO type.
 */
using TELRETIA.Common;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Models.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Bolo;
using TELRETIA.Portable.DTO.CaseReport;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.Dispatch;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Portable.DTO.GuardTour;
using TELRETIA.Portable.DTO.PassDownLog;
using TELRETIA.Portable.DTO.Report;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IDispatchCallInfoData : IBaseData
    {
        /// <summary>
        /// The event data is an int.
        /// </summary>
        event EventHandler<int> DispatchedOfficerTimesUpdated;

        /// <summary>
        /// Takes both the user id and the dispatch call id, the same pair that RemoveFromCache and
        /// SyncSingleDispatchCall use.
        /// </summary>
        Task<DispatchCallInfo> RetrieveSingleDispatchCallInfoFromServer(int userId, int dispatchCallId);

        Task LoadDispatchCallListData();
        IList<DispatchCallInfo> GetDispatchCallListWithChildrenPopulatedFromCache();
        Task RetrieveFromServerAndInsertDispatchCallsIntoCache();
        void InsertDispatchCallIntoCache(DispatchCallInfo dispatchCall);
        /// <summary>
        /// Looked up by dispatch call id alone.
        /// </summary>
        DispatchedOfficer GetDispatchedOfficer(int fk_DispatchCallId);
        Task UpdateInsertDispatchedOfficerInCache(DispatchedOfficer dispatchedOfficer);
        bool IsOfficerOnDuty(int userId);
        void InsertDispatchedOfficerIntoCache(DispatchedOfficer dispatchedOfficer);
        void RemoveFromCache(int userId, int dispatchCallId);
        bool HasDispatchNotifications();
        Task SyncSingleDispatchCall(int userId, int dispatchCallId);
    }

    public interface IGroupDictionaryMappingData : IBaseData
    {
        Task LoadGroupDictionaryMappingData();
    }

    public interface IPropertyHistoryData : IBaseData
    {
        /// <summary>
        /// Returns a tuple of the history list and a string.
        /// </summary>
        Task<(List<PropertyHistory>, string)> GetPropertyHistoryById(int? propertyId);
    }

    public interface IAlertButtonData
    {
        /// <summary>
        /// The optional callback receives a bool and returns a Task; it defaults to null.
        /// </summary>
        Task<bool> SendAlertButtonAsync(Func<bool, Task> alertButtonSentCallback = null);
    }
    public interface IBaseReportData
    {
        /// <summary>
        /// reviewSet is an optional nullable int.
        /// </summary>
        Task<SubmitReportResponse> Submit(Guid reportId, int? reviewSet = null);
    }

    public interface IDailyEventData : IBaseData
    {
        Task LoadDailyEventAndData();
        DailyEvent NewDailyEvent(int userId, int groupId);
        DailyEvent GetDailyEventByReferenceId(Guid referenceId);
        List<User> GetAvailableBackupOfficers(int groupId);
        string GetBackupOfficerFullName(int officerId);
        string GetDailyEventModuleName();
        Task<List<DailyEvent>> GetOfflineDailyEventsByFilterIds(DailyEventRequest request);
        Task<ResponseDTO<DailyEventSearch>> GetDailyEventsByFilterIds(DailyEventRequest request);
        DailyEvent GetSyncTableDailyEventById(int? dailyEventId);
        /// <summary>
        /// Daily events use int ids, unlike the Guid report ids used by the other report types.
        /// </summary>
        Task PullDailyEventById(int dailyEventId);
        Task PullDailyEventsAndData(string syncKey, List<int> dailyEventIds);
        /// <summary>
        /// The params array lets callers pass one or many string ids.
        /// </summary>
        List<DailyEventDigitalMedia> GetDailyEventDigitalMedia(params string[] dailyEventIds);        
        /// <summary>
        /// Has the same constraint as the guard tour GetSyncTable: the type must derive from
        /// DtoBase and have a parameterless constructor.
        /// </summary>
        Melberel.DataSync.Client.IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : DtoBase, new();
        Task<bool> HasDigitalMediaAndCaseReportIntegrationSupportAsync();
    }
}
