/*
 * Reads group settings from the offline database held by the injected data client, and never
 * writes to it. It finds groups by id, lists all groups or their ids, and lists the groups linked
 * to a module through active GroupModule rows. It also reads per-group, per-report-type flags from
 * AutoNumberingSetting and GroupModuleReportType rows. Each flag lookup returns false when no
 * matching row exists.
 */
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using System.Collections.Generic;
using System.Linq;
using System;
using ServiceStack.Text;
using Common.Mobile.Core.Utilities;
using ServiceStack;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.Common;
using TELRETIA.Mobile.Core.Utilities;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class GroupData : BaseData, IGroupData
    {
        private readonly IDataClient _dataClient;

        public static CacheStatus CacheStatus { get; set; }

        public GroupData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }
        /// <summary>
        /// Loads the whole Group table into memory, then Find returns the first match or null. A
        /// null groupId matches a group whose Id is null, because two null int? values compare
        /// equal.
        /// </summary>
        public Group GetGroupById(int? groupId)
        {
            var query = _dataClient.OfflineDB.Table<Group>().ToList();

            var groups =
                query.Find(x => x.Id == groupId);

            return groups;
        }

        /// <summary>
        /// Filters in the table query rather than in memory. It returns an empty string, not null,
        /// when no group has that id.
        /// </summary>
        public string GetGroupNameById(int groupId)
        {
            var group = _dataClient.OfflineDB.Table<Group>().FirstOrDefault(g => g.Id == groupId);

            if (group != null)
            {
                return group.Name;
            }

            return string.Empty;
        }

        public List<Group> GetAllGroups()
        {
            var query = _dataClient.OfflineDB.Table<Group>().ToList();

            return query;
        }

        /// <summary>
        /// Any moduleId of zero or below, including the default -1, returns an empty list without
        /// running a query.
        /// </summary>
        public List<Group> GetAllGroupsForModule(int moduleId = -1)
        {
            var groups = new List<Group>();

            if (moduleId > 0)
            {
                // Table and column names come from nameof, so renaming Group or GroupModule
                // changes the SQL. A group with several active GroupModule rows for the same
                // module is returned once per row.
                string query = @"SELECT [" + nameof(Group) + "].* \n" +
                               "FROM [" + nameof(Group) + "] \n" +
                               "INNER JOIN " + nameof(GroupModule) + "   \n" +
                               " ON " + nameof(GroupModule) + "." + nameof(GroupModule.GroupId) + " = " + "[" + nameof(Group) + "]" + "." + nameof(Group.Id) + " \n" +
                               "WHERE \n" +
                               nameof(GroupModule) + "." + nameof(GroupModule.ModuleId) + " = ?\n" +
                               "AND " + nameof(GroupModule) + "." + nameof(GroupModule.IsInactive) + " = 0";

                // The module id is bound to the ? placeholder as a parameter, not concatenated
                // into the SQL text.
                groups = _dataClient.OfflineDB.Query<Group>(query, new object[] { moduleId }).ToList();
            }

            return groups;
        }

        public List<int> GetAllGroupIds()
        {
            var groups = _dataClient.OfflineDB.Table<Group>().ToList();

            List<int> groupIds = new List<int>();
            // Groups whose nullable Id has no value are left out, so the result can be shorter
            // than the table.
            foreach (var group in groups)
            {
                if (group.Id != null)
                    groupIds.Add(group.Id.Value);
            }

            return groupIds;
        }

        public bool HasAutoNumbering(int groupId, ReportType reportType)
        {
            // If several rows match, the first row's IsAutoNumber is used. The result is false
            // both when no row matches and when the stored value is null.
            bool hasAutoNumbering = _dataClient.OfflineDB.Table<AutoNumberingSetting>().Where(p => p.GroupId == groupId && p.ReportTypeId == (int)reportType).Select(p => p.IsAutoNumber).FirstOrDefault() ?? false;

            return hasAutoNumbering;
        }

        public bool IsOrio(ReportType reportType, int groupId)
        {
            // IsOrio, IsReviewed and BypassWebValidationInMobile use the same lookup: the first
            // row matching the report type and group decides the result, and no row means false.
            var gmrts = _dataClient.OfflineDB.Table<GroupModuleReportType>()
                                   .Where(g => g.ReportTypeId == (int)reportType && g.GroupId == groupId)
                                   .ToList();

            if (gmrts.Count < 1)
                return false;

            GroupModuleReportType gmrt = gmrts.First();

            return gmrt.IsORIO;
        }

        public bool IsReviewed(ReportType reportType, int groupId)
        {
            var gmrts = _dataClient.OfflineDB.Table<GroupModuleReportType>()
                                   .Where(g => g.ReportTypeId == (int)reportType && g.GroupId == groupId)
                                   .ToList();

            if (gmrts.Count < 1)
                return false;

            GroupModuleReportType gmrt = gmrts.First();

            return gmrt.IsReviewed;
        }

        public bool BypassWebValidationInMobile(ReportType reportType, int groupId)
        {
            var gmrts = _dataClient.OfflineDB.Table<GroupModuleReportType>()
                                   .Where(g => g.ReportTypeId == (int)reportType && g.GroupId == groupId)
                                   .ToList();

            if (gmrts.Count < 1)
                return false;

            GroupModuleReportType gmrt = gmrts.First();

            return gmrt.BypassWebValidationInMobile;
        }
    }
}
