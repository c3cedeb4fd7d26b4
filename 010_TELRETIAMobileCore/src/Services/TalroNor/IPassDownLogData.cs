/*
 * Declares the pass down log service, where an entry is identified by a report id or a daily event
 * id. It covers cache reads, server pulls, read tracking and an event for unread-count updates.
 */
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO.PassDownLog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IPassDownLogData : IBaseData

    {
        event EventHandler<PassDownLogHubResponse> PassDownLogUnreadCountUpdated;
        IList<PassDownLog> GetPassDownLogListFromCache();
        PassDownLog GetPassDownLogByReportIdFromCache(string reportOrDailyEventId);
        Task<bool> RetrieveSinglePassDownLogFromServerAndInsertIntoCache(string reportOrDailyEventId);
        Task PullSinglePassDownLogData(string syncKey, string reportOrDailyEventId);
        Task LoadPassDownLogAndData(bool loadReportDetails = true);
        bool HasPassDownLog();
        string GetPassDownLogName();
        /// <summary>
        /// Both ids default to null, so callers supply whichever one identifies the entry.
        /// </summary>
        PassDownIsRead GetReadInformation(int userId, Guid? reportId = null, int? dailyEventId = null);
        /// <summary>
        /// Takes both nullable ids, plus a nullable report reference id and an offline flag.
        /// </summary>
        Task MarkAsRead(int userId, Guid? reportId, int? dailyEventId, Guid? reportReferenceId, bool isOffline);
        int GetUnreadPassDownLogCount();
        void DeletePassDownLog(string reportId);
    }
}
