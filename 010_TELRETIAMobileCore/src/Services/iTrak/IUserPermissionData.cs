/*
 * Answers iTrak permission questions by module type, by permission name and by property, property
 * group and department. Some methods return yes or no, and others return the properties or
 * property groups that hold a permission.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Enums.iTrak;
using System;
using System.Collections.Generic;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IUserPermissionData
    {
        bool HasPermission(ITrakModuleType moduleType);
        bool HasCreatePermission(ITrakModuleType moduleType);
        bool HasSearchPermission(ITrakModuleType moduleType);
        /// <summary>
        /// Overloaded to select properties by module type or by person type.
        /// </summary>
        IList<Property> GetPropertiesWithCreatePermission(ITrakModuleType moduleType);
        IList<Property> GetPropertiesWithCreatePermission(PersonType personType);
        IList<Property> GetPropertiesWithPermission(string permission);
        IList<PropertyGroup> GetPropertyGroupsWithPermission(string permission);

        /// <summary>
        /// The overloads narrow the check from no scope, to a property and a required department,
        /// to a property group, a property and a department that are all nullable.
        /// </summary>
        bool HasSpecificPermission(string permission);
        bool HasSpecificPermission(string permission, Guid? propertyId, Guid departmentId);
        bool HasSpecificPermission(string permission, Guid? propertyGroupId, Guid? propertyId, Guid? departmentId);
        /// <summary>
        /// Checks whether a Guid refers to a property group.
        /// </summary>
        bool IsPropertyGroupGuid(Guid propertyGuid);
    }
}
