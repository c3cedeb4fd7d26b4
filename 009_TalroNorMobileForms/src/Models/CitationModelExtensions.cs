/*
 * Copies a CitationModel onto a Citation DTO, either a new one or an existing one. Selection ids
 * of -1 become null. Violations are merged with the existing ones by id, the report address is
 * refreshed from the chosen location, and the newest narrative becomes the report narrative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.Report;

namespace TalroNor.Mobile.Forms.Models
{
    public static class CitationModelExtensions
    {
        /// <summary>
        /// When dto is passed in, it is updated in place and returned. dto.Report and
        /// dto.ReportViolations are dereferenced without null checks, so they must already be set.
        /// </summary>
        public static Citation ToCitationDto(this CitationModel model, Citation dto = null)
        {
            dto = dto ?? new Citation();
            // An AutoCompleteObjectId of -1 means nothing is selected and maps to a null id.
            dto.CitationTypeId = model.CitationType.AutoCompleteObjectId != -1 ? model.CitationType.AutoCompleteObjectId : (int?) null;
            dto.FineAmount = model.FineAmount;
            dto.IsCourtAppearance = model.IsMandatoryCourtAppearance ?? default(bool);
            dto.IsInactive = false;
            dto.IsWarning = model.IsWarning ?? default(bool);
            dto.MobileNote = model.Notes;
            // ReportId must be a Guid string, because new Guid throws FormatException on any other
            // text.
            dto.ReportId = new Guid(model.ReportId);
            // The occurred date falls back to the citation's RecordDate, and a new ReportDate is
            // built on every call.
            dto.Report.OccurredDate = new ReportDate { ReportId = dto.ReportId, DateTypeId = ReportDateType.OccurredDate, Date = model.CitationOccurredDate ?? dto.RecordDate };
            dto.Report.OfflineMobileNumber = model.ReportOfflineNumber;
            dto.Report.TrackingNumber = model.TrackingNumber;
            dto.Report.Status = model.ReportStatus;
            dto.Report.ReferenceNumber = model.ReferenceNumber;
            // A due date creates a new ReportDate stamped with DateTime.Now; a null due date
            // clears the value.
            dto.PaymentDueDate = model.PaymentDueDate == null ? null : new ReportDate { Date = model.PaymentDueDate, DateTypeId = ReportDateType.DueDate, RecordDate = DateTime.Now, ReportId = dto.ReportId, Recorder = dto.Recorder };
            dto.Report.GroupId = model.GroupId;
            dto.Report.DispositionId = model.Disposition.AutoCompleteObjectId != -1 ? model.Disposition.AutoCompleteObjectId : (int?) null;

            var existingReportViolations = dto.ReportViolations.ToList();

            // Every existing violation is first marked inactive, and only those matched again
            // below are reactivated.
            existingReportViolations.ForEach(p => p.IsInactive = true);

            dto.ReportViolations = model.Violations
                                        .Select(violation =>
                                                {
                                                    // Only model violations with a positive Id can
                                                    // match, and a matched one is removed from the list
                                                    // so it cannot be reused. For example, existing 5
                                                    // and 6 with model violations 5 and 0 give the
                                                    // result 5 active, a new one, and 6 inactive.
                                                    var reportViolation = existingReportViolations.FirstOrDefault(p => violation.Id > 0 && p.ReportViolationId == violation.Id);

                                                    if (reportViolation == null)
                                                    {
                                                        reportViolation = new ReportViolation { RecordDate = dto.RecordDate, Recorder = dto.IssuingOfficerId, ReportId = dto.ReportId };
                                                    }
                                                    else
                                                    {
                                                        existingReportViolations.Remove(reportViolation);
                                                    }

                                                    reportViolation.FineAmount = violation.FineAmount;
                                                    reportViolation.IsInactive = false;
                                                    reportViolation.StatuteId = violation.ViolationId;

                                                    return reportViolation;
                                                })
                                        .Concat(existingReportViolations)
                                        .ToList();

            SetReportAddress(model, dto);

            // Only the most recent narrative by RecordDate is sent, and with no narratives the
            // report narrative becomes null.
            var narrativeModel =  model.ReportNarratives.OrderByDescending(p => p.RecordDate).FirstOrDefault();
            dto.Report.Narrative = narrativeModel != null ? narrativeModel.ToReportNarrativeDto() : null;

            return dto;
        }

        /// <summary>
        /// Makes sure an address exists and stamps its RecordDate, then overwrites its fields only
        /// when a positive LocationId and an address model are both present.
        /// </summary>
        private static void SetReportAddress(CitationModel model, Citation dto)
        {
            if (dto.Report.ReportAddress == null)
            {
                dto.Report.ReportAddress = new ReportAddress {Recorder = dto.IssuingOfficerId, ReportId = dto.ReportId};
            }

            dto.Report.ReportAddress.RecordDate = dto.RecordDate;

            if (model.LocationId > 0 && model.LocationAddressModel != null)
            {
                // ILocationData is fetched from the DI container, and a location missing from the
                // cache counts as active.
                var locationService = Common.Mobile.Core.Utilities.DI.Get<ILocationData>();
                var isLocationInactive = locationService.GetLocationCacheById(model.LocationId)?.IsInactive ?? false;

                var dtoReportAddress = new ReportAddress
                {
                    RecordDate = dto.RecordDate, 
                    Recorder = dto.IssuingOfficerId, 
                    ReportId = dto.ReportId
                };

                // After the first step ReportAddress is never null, so this test only checks the
                // id. An address with an empty ReportAddressId is replaced by a fresh one.
                if (dto.Report.ReportAddress != null && dto.Report.ReportAddress.ReportAddressId != Guid.Empty)
                {
                    dtoReportAddress = dto.Report.ReportAddress;
                }

                dtoReportAddress.IsInactive = isLocationInactive;
                dtoReportAddress.LocationId = model.LocationId;
                dtoReportAddress.Apartment = model.LocationAddressModel.Apartment;
                dtoReportAddress.City = model.LocationAddressModel.City;
                dtoReportAddress.Country = model.LocationAddressModel.Country;
                dtoReportAddress.State = model.LocationAddressModel.State;
                dtoReportAddress.StreetNumber = model.LocationAddressModel.StreetNumber;
                dtoReportAddress.Street = model.LocationAddressModel.StreetName;
                dtoReportAddress.Zip = model.LocationAddressModel.Zip;
                // Direction and street type use the same rule, where -1 becomes a null id.
                dtoReportAddress.DirectionId = model.LocationAddressModel.StreetDirection.AutoCompleteObjectId != -1 ? model.LocationAddressModel.StreetDirection.AutoCompleteObjectId : (int?) null;
                dtoReportAddress.StreetTypeId = model.LocationAddressModel.StreetType.AutoCompleteObjectId != -1 ? model.LocationAddressModel.StreetType.AutoCompleteObjectId : (int?) null;

                dto.Report.ReportAddress = dtoReportAddress;
            }
        }
    }
}
