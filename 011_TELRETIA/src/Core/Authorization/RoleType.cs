/*
 * Serializable role codes whose values match UserRoleType Administrator 105 and Supervisor 104.
 */
namespace TELRETIA.Core.Authorization
{
    using System;

    [Serializable]
    public enum RoleType
    {
        Administrator = 105,
        Supervisor = 104
    }
}
