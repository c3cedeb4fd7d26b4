/*
 * Answers permission questions for a module or group from the offline database. A group's member
 * row gives either admin and supervisor flags or a member role id, and that role id together with
 * the module id selects a Permission row. The group-level checks take the groups IGroupData lists
 * for a module, skip those without an Id, and run the role lookup once per group, so each group
 * costs two local queries.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using System.Linq;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using Melberel.DataSync.Core;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class UserPermissionData : BaseData, IUserPermissionData
    {
        readonly IDataClient _dataClient;
        private readonly IGroupData _groupData;

        public UserPermissionData(IDataClient dataClient,
                                  IGroupData groupData)
        {
            _dataClient = dataClient;
            _groupData = groupData;
        }

        /// <summary>
        /// Reads the first GroupMember row whose GroupId matches, with no other filter, and returns
        /// false when there is none. Only Administrator and Supervisor are checked, each against
        /// its nullable flag, where null counts as false; any other role type returns false.
        /// </summary>
        public bool UserIsGrantedRoleInGroup(RoleType roleTypeToCheck, int groupId)
        {
            string sqlQuery = " SELECT  * FROM [GroupMember]    WHERE  GroupId  = ? ";
            var groupMember = _dataClient.OfflineDB.Query<GroupMember>(sqlQuery, groupId).FirstOrDefault();
            if (groupMember == null)
            {
                return false;
            }

            if (roleTypeToCheck == RoleType.Administrator)
            {
                return groupMember.IsGroupAdmin ?? false;
            }
            else if (roleTypeToCheck == RoleType.Supervisor)
            {
                return groupMember.IsGroupSupervisor ?? false;
            }

            return false;
        }

        public Permission GetUserRolePermission(ZenmerelModuleType moduleType, int groupId)
        {
            // MeterMaid permissions are looked up under the Citation module, so a caller passing
            // MeterMaid gets Citation's Permission row.
            if (moduleType == ZenmerelModuleType.MeterMaid)
            {
                moduleType = ZenmerelModuleType.Citation;
            }

            var module = (int)moduleType;
            Permission permission = null;
            // Only MemberRoleId is selected, so the other GroupMember fields keep their defaults.
            // The method returns null when the group has no member row or when no Permission row
            // matches both the module and the role.
            var sqlQuery = " SELECT  MemberRoleId FROM [GroupMember]    WHERE  GroupId  = ? ";
            var groupMember = _dataClient.OfflineDB.Query<GroupMember>(sqlQuery, groupId).FirstOrDefault();
            if (groupMember != null)
            {
                sqlQuery = " SELECT  [Permission].* FROM [Permission]    WHERE  ModuleId = ? AND MemberRoleId = ?";
                permission = _dataClient.OfflineDB.Query<Permission>(sqlQuery, module, groupMember.MemberRoleId).FirstOrDefault();
            }

            return permission;
        }

        public bool UserBelongsToAGroupWithAnyPermission(ZenmerelModuleType zenmerelModuleType)
        {
            // True as soon as any group is listed for the module; no permission flag is checked.
            var groups = _groupData.GetAllGroupsForModule((int)zenmerelModuleType);
            return groups.Any();
        }

        public bool UserBelongsToAGroupWithReadPermission(ZenmerelModuleType zenmerelModuleType)
        {
            // Groups are listed under the original module id, and only the permission lookup maps
            // MeterMaid to Citation. A missing Permission row counts as no read right.
            var groups = _groupData.GetAllGroupsForModule((int)zenmerelModuleType).OrderBy(d => d.Name).ToList();
            return groups.Any(g => g.Id.HasValue && (GetUserRolePermission(zenmerelModuleType, g.Id.Value)?.IsReader ?? false));
        }

        public List<Group> GetUserGroupsWithReadPermission(ZenmerelModuleType zenmerelModuleType)
        {
            // The name sort sets the order of the returned list, so readable groups B and A come
            // back as A, B.
            var groups = _groupData.GetAllGroupsForModule((int)zenmerelModuleType).OrderBy(d => d.Name).ToList();
            return groups.Where(g => g.Id.HasValue && (GetUserRolePermission(zenmerelModuleType, g.Id.Value)?.IsReader ?? false)).ToList();
        }

        public bool UserBelongsToAGroupWithCreatePermission(ZenmerelModuleType zenmerelModuleType)
        {
            var groups = _groupData.GetAllGroupsForModule((int)zenmerelModuleType).OrderBy(d => d.Name).ToList();
            return groups.Any(g => g.Id.HasValue && (GetUserRolePermission(zenmerelModuleType, g.Id.Value)?.IsCreator ?? false));
        }

        public bool UserBelongsToAGroupWithWritePermission(ZenmerelModuleType zenmerelModuleType)
        {
            var groups = _groupData.GetAllGroupsForModule((int)zenmerelModuleType).OrderBy(d => d.Name).ToList();
            return groups.Any(g => g.Id.HasValue && (GetUserRolePermission(zenmerelModuleType, g.Id.Value)?.IsWriter ?? false));
        }
    }
}
