/*
 * Holds the Page enumeration of numeric page identifiers for field definitions, plus an extension
 * that gives any enum value a display name. GetName finds the enum member's field by its ToString
 * text and returns the Name of that field's DisplayAttribute. If there is no such attribute or
 * field, it falls back to the ToString text.
 */
namespace TELRETIA.Common.Enums
{
    using System.Reflection;

    public class FieldDefPageEnum
    {
        /// <summary>
        /// Values are explicit and not in declaration order. For example, DigitalMediaSingle is 5
        /// while Narrative is 78, so every new member needs its own number. No member carries a
        /// DisplayAttribute, so GetName returns plain names such as "CaseReportMain".
        /// </summary>
        public enum Page
        {
            CaseReportMain = 1,
            CitationReportMain = 3,
            BoloReportMain = 7,
            FieldInterviewMain = 8,
            LostItemReportMain = 9,
            FollowUpReportMain = 10,
            FoundItemReportMain = 11,
            TowedVehicleReportMain = 12,
            TresspassReportMain = 13,
            DispatchCallReportMain = 14,

            ParkingPermitSearch = 45,
            ParkingPermitSearchVehiclesAndContacts = 64,
            ReportSearchMain = 76,

            DailyEventSingle = 79,
            DailyEventSearch = 82,

            Narrative = 78,

            EntityContactSingle = 15,

            VehicleSingle = 17,
            DigitalMediaSingle = 5,

            CitationSearch = 71,

            EntitySearchFull = 66,
            EntityContactSearchFinal = 68,

            VehicleSearchMain = 75,
            VehicleSearchReview = 74,

            VisitorTracking = 85,
            AddVisitor = 91,

            GuardTourMain = 104,
            GuardTourSchedule = 106,

            PropertySingle = 18,
            PropertySearch = 69,
        }

        public FieldDefPageEnum() { }
    }

    public static class EnumExtensions
    {
        public static string GetName(this System.Enum enumeration)
        {
            // An undefined number or a combined flags value matches no field by its ToString text,
            // so fieldInfo is null and the plain text is returned.
            var fieldInfo = enumeration.GetType().GetRuntimeField(enumeration.ToString());
            if (fieldInfo != null)
            {
                var displayAttribute = fieldInfo.GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>();
                if (displayAttribute != null)
                {
                    return displayAttribute.Name;
                }
            }
            return enumeration.ToString();
        }
    }
}
