using System;
using System.ComponentModel.DataAnnotations;

namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Type of a node in the guard tour location tree
    /// </summary>
    public enum GuardTourLocationNodeType
    {
        /// <summary>
        /// A location
        /// </summary>
        Location = 1,
        /// <summary>
        /// A sub item of a location
        /// </summary>
        SubItem = 2
    }

    /// <summary>
    /// Technologies used to acknowledge a checkpoint
    /// </summary>
    [Flags]
    public enum TechnologyType
    {
        /// <summary>
        /// These are bit flags, so a checkpoint can carry several technologies at once. Unknown is
        /// 1, not 0, which means a flags test for Unknown is a real bit.
        /// </summary>
        Unknown = 1,
        Barcode = 2,
        Beacon = 4,
        Geolocation = 8,
        Nfc = 16,
        TourManagerOverride = 32
    }

    /// <summary>
    /// Valid Status of a Guard Tour Patrol
    /// </summary>
    public enum GuardTourPatrolStatus : byte
    {
        /// <summary>
        /// Scheduled, not started
        /// </summary>
        Scheduled = 1,
        /// <summary>
        /// Started and In Progress
        /// </summary>
        [Display(Name = "In Progress")]
        InProgress = 2,
        /// <summary>
        /// Completed successfully
        /// </summary>
        Complete = 3,
        /// <summary>
        /// Completed unsucessfully
        /// </summary>
        Incomplete = 4,
        /// <summary>
        /// Paused, but can be resumed
        /// </summary>
        Pause = 5,
        /// <summary>
        /// Patrol not assigned to an officer, but activitied logged
        /// </summary>
        Unscheduled = 6,
        /// <summary>
        /// All Open (selection only, not a valid status for database)
        /// </summary>
        AllOpen = 0xFF
    }

    /// <summary>
    /// Valid activity types for different activity statuses.
    /// </summary>
    public enum GuardTourPatrolActivityType : byte
    {
        /// <summary>
        /// Activity log represents a change in Patrol Status
        /// </summary>
        StatusChanged = 1,

        /// <summary>
        /// Activity log represents a checkpoint (location)
        /// </summary>
        ScheduledCheckpoint = 2,

        /// <summary>
        /// Activity log represents a checkpoint Acknowledged via Barcode
        /// </summary>
        AcknowledgedBarcode = 3,

        /// <summary>
        /// Activity log represents a checkpoint Acknowledged to be Acknowledged via Beacon
        /// </summary>
        AcknowledgedBeacon = 4,

        /// <summary>
        /// Activity log represents a checkpoint Acknowledged to be Acknowledged via Location (GPS, Network, Passive)
        /// </summary>
        AcknowledgedGeolocation = 5,

        /// <summary>
        /// Activity log represents a checkpoint Acknowledged via an unknown technology
        /// </summary>
        AcknowledgedUnknown = 6,

        /// <summary>
        /// Activity log represents a checkpoint Acknowledged to be Acknowledged via NFC
        /// </summary>
        AcknowledgedNfc = 7,

        /// <summary>
        /// Activity log represents a Note
        /// </summary>
        AddedNote = 8,

        /// <summary>
        /// Activity log represents a piece of Digital Media
        /// </summary>
        AddedTourDigitalMedia = 9,

        /// <summary>
        /// Activity log represents an Override
        /// </summary>
        TourManagerOverride = 10,

        /// <summary>
        /// Activity log represents a Case Report
        /// </summary>
        AddedCaseReport = 11
    }
}
