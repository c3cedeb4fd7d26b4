/*
 * Copies a mobile case report form model onto a case report DTO, creating the DTO and its inner
 * report when they are absent, so an existing DTO can be updated in place. The public extension
 * method sets ids, flags, dates, incidents, the address and the narrative in turn. The two private
 * helpers decide whether each report date is kept, replaced or dropped, and whether the address is
 * built fresh or reused. The address step reads location inactivity from a location data service
 * resolved through DI.
 */
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.CaseReport;
using TELRETIA.Portable.DTO.Report;
using System;
using System.Linq;
using Common.Mobile.Core.Utilities;
using TalroNor.Mobile.Forms.Models;

namespace TELRETIA.Mobile.Core.Models
{
    public static class CaseReportModelExtensions
    {
        #region Model to DTO


        public static CaseReport ToCaseReportDto(this CaseReportModel model, CaseReport dto = null)
        {
            if (dto == null)
                dto = new CaseReport();

            if (dto.Report == null)
                dto.Report = new Report();

            // All three ids come from the model's string ReportId, and Guid.Parse throws if it is
            // not a valid GUID.
            dto.ReportId = Guid.Parse(model.ReportId);
            dto.CaseReportId = Guid.Parse(model.ReportId);
            dto.Report.ReportId = Guid.Parse(model.ReportId);

            dto.Report.GroupId = model.GroupId;
            // A positive Recorder is kept, otherwise the inner report's recorder is used; for
            // example 0 with Report.Recorder 15 gives 15. This runs before the dates, incidents
            // and address read dto.Recorder.
            dto.Recorder = dto.Recorder <= 0 ? dto.Report.Recorder : dto.Recorder;
            dto.Report.RecordDate = model.RecordDate;


            // The autocomplete value -1 means nothing was selected and maps to null.
            dto.Report.DispositionId = model.Disposition.AutoCompleteObjectId == -1 ? null : (int?)model.Disposition.AutoCompleteObjectId;
            dto.Report.OfflineMobileNumber = model.ReportOfflineNumber;
            dto.Report.ReferenceNumber = model.ReferenceNumber;
            dto.Report.TrackingNumber = model.TrackingNumber;
            dto.Report.Status = model.ReportStatus;

            // This relies on dto.ReportId and dto.Recorder already being set above.
            dto.Report.OccurredDate = SetReportDate(model.IsOccurredDateVisible, model.OccurredDate, dto.Report.OccurredDate, TELRETIA.Common.Enums.ReportDateType.OccurredDate, dto.ReportId, dto.Recorder);
            dto.Report.OccurredEndDate = SetReportDate(model.IsOccurredEndDateVisible, model.OccurredEndDate, dto.Report.OccurredEndDate, TELRETIA.Common.Enums.ReportDateType.IncidentOccurredBefore, dto.ReportId, dto.Recorder);
            dto.Report.DateReported = SetReportDate(model.IsDateReportedVisible, model.DateReported, dto.Report.DateReported, TELRETIA.Common.Enums.ReportDateType.DateReported, dto.ReportId, dto.Recorder);

            dto.IncludeInPassDown = model.IncludeInPassDown;
            // Turning pass-down off also clears any expiry date.
            dto.PassDownExpireDate = !model.IncludeInPassDown ? null : model.PassDownExpireDate;
            dto.Report.GuardTourScheduleId = model.GuardTourScheduleId <= 0 ? null : (int?)model.GuardTourScheduleId;

            dto.Synopsis = model.ReportSynopsis;
            dto.IsConfidential = model.IsConfidential;
            dto.IsJuvenileRelated = model.IsJuvenileRelated;
            dto.IsDomesticViolence = model.IsDomesticViolence;

            // Every existing incident is marked inactive first. Matched ones are taken out of this
            // list and reactivated, and the leftovers are appended, so they are sent as inactive
            // rather than dropped. With existing ids 5 and 7 and a model holding 5 plus a new Id
            // 0, the result is 5 active, the new one, then 7 inactive.
            var existingReportIncidents = dto.ReportIncidents.ToList();
            existingReportIncidents.ForEach(p => p.IsInactive = true);

            dto.ReportIncidents = model.IncidentTypes.Select(incident =>
            {

                // The Id > 0 check keeps unsaved incidents with Id 0 from matching an existing
                // row.
                var reportIncidentDto = existingReportIncidents.FirstOrDefault(p => incident.Id > 0 && p.ReportIncidentId == incident.Id);
                if (reportIncidentDto == null)
                {
                    // New incidents take the DTO's top-level RecordDate and Recorder, not the
                    // model's RecordDate.
                    reportIncidentDto = new ReportIncident { RecordDate = dto.RecordDate, Recorder = dto.Recorder, ReportId = dto.ReportId };
                }
                else
                {
                    existingReportIncidents.Remove(reportIncidentDto);
                }
                reportIncidentDto.IncidentTypeId = incident.IncidentTypeId;
                reportIncidentDto.IsInactive = false;
                reportIncidentDto.ReportIncidentId = incident.Id;
                return reportIncidentDto;

            }).Concat(existingReportIncidents).ToList();

            //Location 
            SetReportAddress(model, dto);

            // The newest narrative is picked by ordering the record date strings, not parsed
            // dates. If it is missing or blank, any narrative already on the DTO is left as is.
            var reportNarrativeModel = model.ReportNarratives.OrderByDescending(n => n.RecordDateString).FirstOrDefault();
            if (reportNarrativeModel != null && !string.IsNullOrWhiteSpace(reportNarrativeModel.Narrative))
            {
                dto.Report.Narrative = reportNarrativeModel.ToReportNarrativeDto();
                dto.Report.Narrative.ReportId = dto.ReportId;
            }

            return dto;
        }

        private static ReportDate SetReportDate(bool isDateVisible, DateTime? date, ReportDate reportDate, TELRETIA.Common.Enums.ReportDateType reportDateType, Guid reportId, int recorder)
        {
            // A visible date with no record, or with a changed value, gets a new record stamped
            // with the current time. A hidden date returns null. A visible, unchanged date keeps
            // the existing record.
            if (isDateVisible && (reportDate == null || reportDate.Date != date))
                return new ReportDate { Date = date, DateTypeId = reportDateType, RecordDate = DateTime.Now, ReportId = reportId, Recorder = recorder };

            if (!isDateVisible)
                return null;

            return reportDate;


        }


        private static void SetReportAddress(CaseReportModel model, CaseReport dto)
        {
            // The address always exists afterwards and its RecordDate is refreshed even when no
            // location is set.
            if (dto.Report.ReportAddress == null)
                dto.Report.ReportAddress = new ReportAddress
                {
                    Recorder = dto.Recorder,
                    ReportId = dto.ReportId
                };
            
            dto.Report.ReportAddress.RecordDate = dto.RecordDate;

            // Address fields are only overwritten when a location is chosen and its address model
            // is present.
            if (model.LocationId > 0 && model.LocationAddressModel != null)
            {
                var locationData = DI.Get<ILocationData>();
                // A location missing from the cache counts as active.
                bool isInactive = locationData.GetLocationCacheById(model.LocationId)?.IsInactive ?? false;

                var reportAddress = new ReportAddress
                {
                    RecordDate = dto.RecordDate,
                    Recorder = dto.Recorder,
                    ReportId = dto.ReportId
                };
               // The existing address is reused only if it has a real id, so a freshly created one
               // with an empty id is replaced.
               if (dto.Report.ReportAddress != null && dto.Report.ReportAddress.ReportAddressId != Guid.Empty)
                    reportAddress = dto.Report.ReportAddress;

                reportAddress.IsInactive = isInactive;
                reportAddress.LocationId = model.LocationId;
                reportAddress.LocationSecondaryId = model.SecondaryLocationId;
                reportAddress.Apartment = model.LocationAddressModel.Apartment;
                reportAddress.City = model.LocationAddressModel.City;
                reportAddress.Country = model.LocationAddressModel.Country;
                reportAddress.State = model.LocationAddressModel.State;
                reportAddress.StreetNumber = model.LocationAddressModel.StreetNumber;
                reportAddress.Street = model.LocationAddressModel.StreetName;
                reportAddress.Zip = model.LocationAddressModel.Zip;


                // As with disposition, -1 from the autocomplete becomes null for both direction
                // and street type.
                reportAddress.DirectionId = model.LocationAddressModel.StreetDirection.AutoCompleteObjectId == -1 ? null : (int?)model.LocationAddressModel.StreetDirection.AutoCompleteObjectId;
                reportAddress.StreetTypeId = model.LocationAddressModel.StreetType.AutoCompleteObjectId == -1 ? null : (int?)model.LocationAddressModel.StreetType.AutoCompleteObjectId;
                dto.Report.ReportAddress = reportAddress;
            }

        }
        #endregion
    }
}
