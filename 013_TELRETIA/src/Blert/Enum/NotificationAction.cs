/*
 * Names the events that can raise a notification. Each member carries a Display name from
 * DataAnnotations for showing to users, and that name often differs from the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace TELRETIA.Blert.Enum
{
    public enum NotificationAction
    {

        [Display(Name = "Create Dispatch Call")]
        CreateDispatchCall = 1,
        [Display(Name = "Create Report")]
        CreateReport = 2,
        [Display(Name = "Mobile User Continued")]
        MobileUserContinued = 3,
        [Display(Name = "Operator Continued")]
        OperatorContinued = 4,
        [Display(Name = "Mass Notification")]
        MassNotificationSent = 5,
        /// <summary>
        /// This member's Display text is "Reply Selected", not its own name, so the text shown to
        /// users and the name in code differ.
        /// </summary>
        [Display(Name = "Reply Selected")]
        MassReplySent = 6,
        [Display(Name = "Geo-Fenced Mass Notification")]
        GeoFencedMassNotification = 7,
        [Display(Name = "New Security Request Received")]
        NewBlertReceived = 8,
        /// <summary>
        /// The Display text fixes the delay at 10 minutes while the member name does not; the enum
        /// holds no timer of its own.
        /// </summary>
        [Display(Name = "New Security Request Pending After 10 Minutes")]
        NewBlertPendingAfterXMinutes = 9,
        [Display(Name = "Security Request Claimed")]
        BlertClaimed = 10,
        [Display(Name = "Security Request Dismissed by Operator")]
        BlertDismissedByOperator = 11,
        [Display(Name = "Operator Ended")]
        OperatorEnded = 12,
        /// <summary>
        /// The numbering skips 13, so casting 13 to this enum gives a value with no named member.
        /// </summary>
        [Display(Name = "Security Request Closed/Completed")]
        BlertClosedCompleted = 14,
        [Display(Name = "911 Button Press")]
        EmergencyNumberButtonPress = 15,
        [Display(Name = "Ethics Violation Report Submitted")]
        EthicsViolationReportSubmitted = 16


    }
}
