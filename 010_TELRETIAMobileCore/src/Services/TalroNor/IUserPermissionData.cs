/*
 * Answers permission questions for the current user by module type and group. It returns a role
 * permission, yes-or-no checks per permission kind, a role check and the groups with read access.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IUserPermissionData : IBaseData
    {
        /// <summary>
        /// Looks up a single module type in a single group.
        /// </summary>
        Permission GetUserRolePermission(ZenmerelModuleType moduleType, int groupId);
        /// <summary>
        /// This and the next three methods take only a module type and ask whether any of the
        /// user's groups grants that kind of permission.
        /// </summary>
        bool UserBelongsToAGroupWithCreatePermission(ZenmerelModuleType zenmerelModuleType);
        bool UserBelongsToAGroupWithReadPermission(ZenmerelModuleType zenmerelModuleType);
        bool UserBelongsToAGroupWithAnyPermission(ZenmerelModuleType zenmerelModuleType);
        bool UserBelongsToAGroupWithWritePermission(ZenmerelModuleType zenmerelModuleType);
        /// <summary>
        /// Checks a role type in one given group.
        /// </summary>
        bool UserIsGrantedRoleInGroup(RoleType roleTypeToCheck, int groupId);
        /// <summary>
        /// Returns the groups themselves rather than a bool, for the read case only.
        /// </summary>
        List<Group> GetUserGroupsWithReadPermission(ZenmerelModuleType zenmerelModuleType);
    }
}
