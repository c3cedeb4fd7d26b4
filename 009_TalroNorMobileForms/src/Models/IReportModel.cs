/*
 * Shared shape of a report model: observable collections of contacts, vehicles, digital media,
 * narratives and properties, plus group, number, id, type, status, officer and confidentiality.
 * Only TrackingNumber, ReportStatus, Officer and IsConfidential are settable, and the collections
 * are get-only, so callers change their contents instead of replacing them.
 */
using Common.Mobile.Forms.Helpers;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DynamicForms;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.PageModels;
using System;

namespace TalroNor.Mobile.Forms.Models
{
    public interface IReportModel
    {
        event EventHandler GroupChanged;
        ObservableRangeCollection<ContactModel> Contacts { get; }
        ObservableRangeCollection<VehicleModel> Vehicles { get; }
        ObservableRangeCollection<DigitalMediaModel> DigitalMedia { get; }
        ObservableRangeCollection<DigitalMediaBase> DigitalMediaBaseList { get; }
        ObservableRangeCollection<ReportNarrativeModel> ReportNarratives { get; }
        ObservableRangeCollection<PropertyModel> Properties { get; }
        int GroupId { get; }
        string GroupName { get; }
        string ReportNumber { get; }

        string ReportId { get; }

        int TrackingNumber { get; set; }

        ReportType ReportType { get; }

        ReportStatus ReportStatus { get; set; }

        OfficerModel Officer { get; set; }

        bool IsConfidential { get; set; }
    }
}
