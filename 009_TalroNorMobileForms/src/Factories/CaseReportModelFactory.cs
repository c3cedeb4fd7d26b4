/*
 * Turns a case report record into the editable model used by the mobile case report screen. Create
 * copies the scalar fields and fills gaps with defaults. It then adds the dates, then the active
 * incident types, and finally calls the shared PopulateReportData from the ReportModelFactory base
 * class with the recorder and the underlying report. The incident type names come from the
 * injected incident type data, and every other dependency is passed straight to the base class.
 */
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.CaseReport;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using System;

namespace TalroNor.Mobile.Forms.Factories
{
    public class CaseReportModelFactory : ReportModelFactory<CaseReportModel>, ICaseReportModelFactory
    {
        /// <summary>
        /// Used only to turn each incident's type id into a display name while the incident list is
        /// built.
        /// </summary>
        private readonly IIncidentTypeData _incidentTypeData;

        public CaseReportModelFactory(IReportData reportData, IGroupData groupData, ISystemSettingsData systemSettingsData, IUserData userData, IDictionaryData dictionaryData, IIncidentTypeData incidentTypeData, IDispositionData dispositionData, IContactModelFactory contactModelFactory, IVehicleModelFactory vehicleModelFactory, IPropertyModelFactory propertyModelFactory) : base(reportData, groupData, userData, dictionaryData, systemSettingsData, dispositionData, contactModelFactory, vehicleModelFactory, propertyModelFactory)
        {
            _incidentTypeData = incidentTypeData;
        }

        public CaseReportModel Create(CaseReport caseReport)
        {
            // The null-coalescing defaults mean the model never holds nulls for these flags and
            // ids. A missing secondary location becomes -1, a missing guard tour schedule becomes
            // 0, and the three report flags and IncludeInPassDown become false.
            var model = new CaseReportModel
            {
                Id = caseReport.Report.ReportId.ToString(),
                RecordDate = caseReport.Report.RecordDate,
                ReportSynopsis = caseReport.Synopsis,
                SecondaryLocationId = caseReport.Report.ReportAddress.LocationSecondaryId ?? -1,
                IsConfidential = caseReport.IsConfidential ?? false,
                IsJuvenileRelated = caseReport.IsJuvenileRelated ?? false,
                IsDomesticViolence = caseReport.IsDomesticViolence ?? false,
                PassDownExpireDate = DateTime.SpecifyKind(caseReport.PassDownExpireDate ?? DateTime.Now.AddDays(1), DateTimeKind.Local),
                IncludeInPassDown = caseReport.IncludeInPassDown ?? false,
                GuardTourScheduleId = caseReport.Report.GuardTourScheduleId ?? 0
            };

            PopulateReportDates(model, caseReport);
            PopulateReportIncidentTypes(model, caseReport);
            // Runs last, after the case-specific fields are set, so the shared report fields are
            // filled from caseReport.Report and the recorder.
            PopulateReportData(model, caseReport.Recorder, caseReport.Report);
            return model;
        }

        /// <summary>
        /// Handles three dates the same way. A present date sets its visibility flag and keeps only
        /// the calendar day, so 14:30 on a given day becomes midnight of that day. An absent date
        /// defaults to the current time, and its visibility flag is left unchanged.
        /// </summary>
        private void PopulateReportDates(CaseReportModel model, CaseReport caseReport)
        {
            if (caseReport.Report?.DateReported != null)
            {
                model.IsDateReportedVisible = true;
                model.DateReported = caseReport.Report.DateReported.Date;
            }
            else
            {
                model.DateReported = DateTime.Now;
            }

            if (caseReport.Report?.OccurredDate != null)
            {
                model.IsOccurredDateVisible = true;
                model.OccurredDate = caseReport.Report.OccurredDate.Date;
            }
            else
            {
                model.OccurredDate = DateTime.Now;
            }

            if (caseReport.Report?.OccurredEndDate != null)
            {
                model.IsOccurredEndDateVisible = true;
                model.OccurredEndDate = caseReport.Report.OccurredEndDate.Date;
            }
            else
            {
                model.OccurredEndDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Only incidents whose IsInactive is false are added, so inactive links never reach the
        /// model. An incident type the lookup does not find still produces an entry, with a null
        /// Name.
        /// </summary>
        private void PopulateReportIncidentTypes(CaseReportModel model, CaseReport caseReport)
        {
            foreach (var reportIncident in caseReport.ReportIncidents)
            {
                if (reportIncident.IsInactive == false)
                {
                    HIncidentType incidentType = _incidentTypeData.GetHIncidentTypeById(reportIncident.IncidentTypeId);
                    // Id is the link record's own id, while IncidentTypeId is the type it refers
                    // to. The record date, recorder and report id are taken from the case report,
                    // not from the incident.
                    model.IncidentTypes.Add(new IncidentTypeModel
                    {
                        Id = reportIncident.ReportIncidentId,
                        Name = incidentType?.FullString,
                        RecordDate = caseReport.RecordDate,
                        Recorder = caseReport.Report.Recorder,
                        ReportId = caseReport.ReportId.ToString(),
                        IncidentTypeId = reportIncident.IncidentTypeId
                    });
                }
            }
        }
    }
}
