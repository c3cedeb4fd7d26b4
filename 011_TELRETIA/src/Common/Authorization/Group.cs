/*
 * Serializable group record: name, ID, parent group, inactive and reporting flags, and an assigned
 * Role.
 */
namespace TELRETIA.Common.Authorization
{
    using System;

    [Serializable]
    public class Group
    {
        public string Name { get; set; }

        public string ID { get; set; }

        public string ParentGroup { get; set; }

        public bool IsInactive { get; set; }

        public Role AssingedRole { get; set; }

        public bool ReportingEnabled { get; set; }

        public Group()
        {
            // New groups start with an empty role rather than null.
            AssingedRole = new Role();
        }
    }
}
