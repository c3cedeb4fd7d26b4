/*
 * Carries whether Active Directory sign-in is on, and its domain names.
 */
using System.Collections.Generic;

namespace iTrak.Mobile.DTO
{
    public class ActiveDirectoryResponse
    {
        public bool IsActiveDirectoryEnabled { get; set; }
        public List<string> Domains { get; set; }
    }
}
