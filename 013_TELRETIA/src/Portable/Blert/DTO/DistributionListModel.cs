using System.Collections.Generic;

namespace TELRETIA.Portable.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class DistributionListModel
    {
        /// <summary>
        /// Named email and phone targets for one group, keyed by record ID.
        /// </summary>
        public int ID { get; set; }
        public string Title { get; set; }
        public Dictionary<int, string> Emails { get; set; }
        public Dictionary<int, string> PhoneNumbers { get; set; }
        public bool IsInactive { get; set; }
        public int GroupId { get; set; }
    }
}
