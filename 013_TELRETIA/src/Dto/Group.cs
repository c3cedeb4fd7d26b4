/*
 * Group is a group's settings record, stored in a table named "Group". It holds the group's name
 * and messages, default ids for incident type, location and violation, and badge-number settings.
 * It also has several refresh intervals, an address and phone, and nullable visibility and
 * required flags. Three related collections are ignored by sqlite-net, so they are not stored as
 * columns.
 */
using TELRETIA.Common.Extensions;
using SQLite;
using System;
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    [Table("Group")]
    public class Group
    {
        /// <summary>
        /// The key is nullable but not auto-incremented, so each group must be given its Id before
        /// insert.
        /// </summary>
        [PrimaryKey]
        public int? Id { get; set; }

        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
        public bool IsInvestigation { get; set; }
        public int? IncidentTypeId { get; set; }
        public int? LocationId { get; set; }
        public int? ViolationId { get; set; }
        public string CurrentBadgeNumber { get; set; }
        public bool? IsAutomaticBadgeNumber { get; set; }
        public string OPRGroupMessage { get; set; }
        public string Prefix { get; set; }
        /// <summary>
        /// These intervals are nullable ints. The code does not show their unit, and null means no
        /// value was given.
        /// </summary>
        public int? report_refresh_interval { get; set; }
        public int? bolo_refresh_interval { get; set; }
        public int? tasks_refresh_interval { get; set; }
        public int? mesages_refresh_interval { get; set; }
        public string OLRMessage { get; set; }
        public bool? IncludeFinalReviewer { get; set; }
        public int? BarCodeType { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public int? fk_SecondaryLocation { get; set; }
        public string PhoneNumber { get; set; }
        public bool? UseGroupNameOnCitationLetters { get; set; }
        public Guid? iTrakPropertyGUID { get; set; }
        public bool? IsVisibleCaseReportSecondaryLocation { get; set; }
        public bool? IsRequiredCaseReportSecondaryLocation { get; set; }

        /// <summary>
        /// These collections are not initialised and stay null unless assigned.
        /// </summary>
        [Ignore]
        public IEnumerable<GroupDictionaryMapping> GroupDictionaryMappings { get; set; }

        [Ignore]
        public IEnumerable<GroupModule> GroupModules { get; set; }

        [Ignore]
        public IEnumerable<AutoNumberingSetting> AutoNumberingSettings { get; set; }
    }
}
