/*
 * Ties a device id to an application type and an organization by foreign key, with its own id and
 * a record date.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    public class LicenseModel
    {
        public string DeviceID { get; set; }

        public int fk_ApplicationTypeID { get; set; }

        public int fk_OrganizationID { get; set; }

        public int ID { get; set; }

        public DateTime RecordDate { get; set; }
    }
}
