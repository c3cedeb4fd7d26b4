/*
 * Describes an organization by a numeric id and two string ids, an account name, the web API and
 * SignalR server URLs, and a PIN. [Serializable] allows it to pass through .NET serialization.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    [Serializable]
    public class OrganizationModel
    {
        public int ID { get; set; }

        public string UniqueID { get; set; }

        public string OrganizationID { get; set; }

        public string Account_Name { get; set; }

        public string WebApiServerURL { get; set; }
        
        public string SignalRServerURL { get; set; }
        
        public string PinNumber { get; set; }
    }
}
