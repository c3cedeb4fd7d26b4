/*
 * Builds the citation screen model from a citation record. Create sets the warning and court
 * flags, notes and dates, and resolves the citation type through the dictionary data it inherits.
 * It then adds the active violations and finally fills the common report fields through the base
 * class PopulateReportData. Violation names, descriptions and ids come from the injected violation
 * data.
 */
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Citation;
using Citation = TELRETIA.Portable.DTO.Citation.Citation;
using System;
using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Factories
{
    public class CitationModelFactory : ReportModelFactory<CitationModel>, ICitationModelFactory
    {
        private readonly IViolationData _violationData;

        public CitationModelFactory(IReportData reportData, IGroupData groupData, IUserData userData, IDictionaryData dictionaryData, IViolationData violationData, ISystemSettingsData systemSettingsData, IDispositionData dispositionData, IContactModelFactory contactModelFactory, IVehicleModelFactory vehicleModelFactory, IPropertyModelFactory propertyModelFactory) : base(reportData, groupData, userData, dictionaryData, systemSettingsData, dispositionData, contactModelFactory, vehicleModelFactory, propertyModelFactory)
        {
            _violationData = violationData;
        }

        public CitationModel Create(Citation citation)
        {
            // FineAmount starts at zero here. Each violation carries its own fine, set in
            // PopulateCitationViolations.
            var citationModel = new CitationModel { FineAmount = 0.00m };

            citationModel.IsWarning = citation.IsWarning ?? false;
            citationModel.IsMandatoryCourtAppearance = citation.IsCourtAppearance ?? false;
            citationModel.Notes = citation.MobileNote;
            // Keeps only the calendar day of the report's occurred date, and uses the current time
            // when that date is absent. A missing payment due date stays null.
            citationModel.CitationOccurredDate = citation.Report.OccurredDate?.Date ?? DateTime.Now;
            citationModel.PaymentDueDate = citation.PaymentDueDate?.Date;

            // A null or non-positive type id leaves CitationType unset. Otherwise the description
            // is looked up in the "CitationType" dictionary for the report's group.
            if (citation.CitationTypeId != null && citation.CitationTypeId > 0)
            {
                string citationTypeDescription = _dictionaryData.GetDictionaryValueFromId(citation.CitationTypeId, citation.Report.GroupId, "CitationType");
                citationModel.CitationType = new AutoCompleteObject(citationTypeDescription, (int)citation.CitationTypeId, "");
            }

            PopulateCitationViolations(citationModel, citation);
            PopulateReportData(citationModel, citation.Recorder, citation.Report);
            return citationModel;
        }

        private void PopulateCitationViolations(CitationModel citationModel, Citation citation)
        {
            // A null violation list is treated as empty, so a citation without violations simply
            // produces an empty Violations collection.
            var reportViolations = citation.ReportViolations ?? new List<TELRETIA.Portable.DTO.Report.ReportViolation>();
            foreach (var reportViolation in reportViolations)
            {
                if (reportViolation.IsInactive == false)
                {
                    // A missing StatuteId is looked up as -1.
                    HViolation violation = _violationData.GetHViolationById(reportViolation.StatuteId ?? -1);
                    // ViolationId falls back in order: the looked-up violation's Id, then the raw
                    // StatuteId, then -1. For example, a statute 42 that the lookup does not find
                    // still yields ViolationId 42, with a null Name and Description. A missing
                    // fine becomes 0.00.
                    citationModel.Violations.Add(new ViolationModel
                    {
                        Id = reportViolation.ReportViolationId,
                        ViolationId = violation?.Id ?? reportViolation.StatuteId ?? -1,
                        Name = violation?.FullString,
                        FineAmount = reportViolation.FineAmount ?? 0.00m,
                        Description = violation?.Description,
                    });
                }
            }
        }
    }
}
