using System.Collections.Generic;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Result of a login or session start: the session token, the user with the roles and sites
    /// the user works under, and the settings and licences of the modules.
    /// </summary>
    public class AuthenticateResponse
    {
        public bool IsAuthenticated { get; set; }
        public string ErrorMessage { get; set; }
        public string Token { get; set; }
        public ITrakUser User { get; set; }
        public List<RoleAssignment> RoleAssignments { get; set; }
        public List<Property> Properties { get; set; }
        public List<PropertyGroup> PropertyGroups { get; set; }
        public GuardTourSettings GuardTourSettings { get; set; }
        public WatchedListSettings WatchedListSettings { get; set; }
        public bool CheckMobileAccessLicense { get; set; }
        public bool HasMobileAccessLicense { get; set; }
    }
}
