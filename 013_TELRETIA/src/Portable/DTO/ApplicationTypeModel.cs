using System;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Model used for application type
    /// </summary>
    public class ApplicationTypeModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ApplicationTypeModel()
        {
            // Created in the constructor so callers can add licenses without a null check. A
            // deserializer or ORM may still replace the whole collection.
            Licenses = new HashSet<LicenseModel>();
        }

        /// <summary>
        /// Gets or sets the id for the application type
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the record date for the application type
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Gets or sets the application name for the application type
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the licenses for the application type
        /// </summary>
        public virtual ICollection<LicenseModel> Licenses { get; set; }
    }
}
