/*
 * Local SQLite row for one guard tour, keyed by Id, holding display strings such as Group, Status
 * and AssignedOfficers next to the matching ids. Members marked Ignore are not columns. The
 * officer ids, checkpoints, location technology lists, dynamic forms and linked reports exist only
 * on the in-memory object, and whoever loads the row must fill them.
 */
using TELRETIA.Portable.DTO.DynamicForms;
using SQLite;
using System;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourModel
    {
        [PrimaryKey]
        public int Id { get; set; }
        /// <summary>
        /// Separate from the primary key Id.
        /// </summary>
        public int GuardTourId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Group { get; set; }
        public bool Claimed { get; set; }
        public string AssignedOfficers { get; set; }
        public string OfficersOnTour { get; set; }
        public string AreaBeatSector { get; set; }
        public string Status { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? OriginalStartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Timezone { get; set; }
        public string Repeat { get; set; }
        /// <summary>
        /// Nullable; null means no recurring parent is set.
        /// </summary>
        public int? RecurringParentId { get; set; }
        public int GroupId { get; set; }
        public int? AreaBeatSectorId { get; set; }
        /// <summary>
        /// A byte, matching the byte key of GuardPatrolStatus.
        /// </summary>
        public byte StatusId { get; set; }
        public bool IsCalculatedOccurrence { get; set; }

        [Ignore]
        public int[] AssignedOfficerIds { get; set; }
        [Ignore]
        public List<GuardTourScheduledCheckpoint> Checkpoints { get; set; }
        [Ignore]
        public List<LocationBarcode> LocationBarcodes { get; set; }
        [Ignore]
        public List<LocationBeacon> LocationBeacons { get; set; }
        [Ignore]
        public List<LocationGeoLocation> LocationGeolocations { get; set; }
        [Ignore]
        public List<LocationNfc> LocationNfcs { get; set; }
        [Ignore]
        public List<LocationDynamicForm> LocationDynamicForms { get; set; }
        [Ignore]
        public List<DynamicForm> DynamicForms { get; set; }
        [Ignore]
        public List<GuardTourScheduleReport> GuardTourScheduleReports { get; set; }
    }
}
