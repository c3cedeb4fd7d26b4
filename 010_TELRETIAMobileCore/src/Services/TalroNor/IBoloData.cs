/*
 * Declares the Bolo data service: a cache of Bolo records and per-user read records keyed by user
 * id and report Guid, loaders that pull from the server, and an event that carries unread-count
 * updates. Because it extends IBaseReportData, every implementation also offers Submit by report
 * Guid.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Bolo;
using TELRETIA.Portable.DTO.DTO.Bolo;
using ServiceStack.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IBoloData : IBaseReportData, IBaseData
    {
        /// <summary>
        /// Subscribers get a BoloHubResponse as event data; GetUnreadBoloCount is the synchronous
        /// way to query the count.
        /// </summary>
        event EventHandler<BoloHubResponse> BoloUnreadCountUpdated;
        string GetBoloModuleName();
        IList<Bolo> GetBoloListFromCache();
        int GetUnreadBoloCount();
        Task LoadBoloAndData(bool loadReportDetails = true);
        UserBolo GetReadInformation(int userId, Guid reportId);
        /// <summary>
        /// Read state is keyed by the same user id and report Guid pair as GetReadInformation, and
        /// the caller supplies the isOffline flag.
        /// </summary>
        Task MarkAsRead(int userId, Guid reportId, bool isOffline);
        Bolo GetBoloFromCacheByReportId(Guid reportId);
        void InsertSingleBoloIntoCache(Bolo bolo);
        void InsertSingleUserBoloIntoCache(UserBolo userBolo);
        bool HasBolo();
        Task PullSingleBoloData(Guid reportId);
        Task RetrieveSingleBoloFromServerAndInsertIntoCache(Guid reportId);
        bool UserHasBoloReadPermission(Bolo reportToCheck);
        Task<Bolo> RetrieveSingleBoloFromServerForHistory(Guid reportId);
        Task PullSingleBoloDataForSearchHistory(Guid reportId);
    }
}
