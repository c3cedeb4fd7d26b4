/*
 * Fills the report-backed part of a model from a stored report. The report is found by id, its
 * header fields are copied, and then group, officer, disposition, address, contacts, vehicles,
 * narratives, digital media and properties are filled through the injected data services and
 * vehicle, contact and property factories. Derived factories create their own model, set their own
 * fields and then call PopulateReportData, which runs the private Populate steps in a fixed order
 * on that one model. Lookups that find nothing leave the matching field unset or at a default.
 * Narratives are replaced on each run, while contacts, vehicles, properties and digital media are
 * added to what the model already holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Common.Mobile.Forms.Controls;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Report;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Factories
{
    /// <summary>
    /// Generic over the concrete model, so each derived factory fills its own model type while
    /// sharing one set of lookup services held in protected fields.
    /// </summary>
    public abstract class ReportModelFactory<T> where T : ReportModelBase
    {
        protected readonly IReportData _reportData;
        protected readonly IGroupData _groupData;
        protected readonly IUserData _userData;
        protected readonly IDictionaryData _dictionaryData;
        protected readonly ISystemSettingsData _systemSettingsData;
        protected readonly IDispositionData _dispositionData;
        protected readonly IContactModelFactory _contactModelFactory;
        protected readonly IVehicleModelFactory _vehicleModelFactory;
        protected readonly IPropertyModelFactory _propertyModelFactory;

        protected ReportModelFactory(IReportData reportData, IGroupData groupData, IUserData userData, IDictionaryData dictionaryData, ISystemSettingsData systemSettingsData, IDispositionData dispositionData, IContactModelFactory contactModelFactory, IVehicleModelFactory vehicleModelFactory, IPropertyModelFactory propertyModelFactory)
        {
            _reportData = reportData;
            _groupData = groupData;
            _userData = userData;
            _dictionaryData = dictionaryData;
            _systemSettingsData = systemSettingsData;
            _dispositionData = dispositionData;
            _contactModelFactory = contactModelFactory;
            _vehicleModelFactory = vehicleModelFactory;
            _propertyModelFactory = propertyModelFactory;
        }

        /// <summary>
        /// When no report is found it returns without touching the model, so the model keeps only
        /// the fields its caller already set.
        /// </summary>
        protected void PopulateReportData(T reportModel, int recorder, System.Guid reportId)
        {
            var reportDto = _reportData.GetReportById(reportId);

            if (reportDto == null)
                return;

            PopulateReportData(reportModel, recorder, reportDto);
        }

        /// <summary>
        /// The copied ReportId, in its string form, replaces any ReportId the caller set. A GroupId
        /// that is null or 0 or less skips the group lookup, and a group that is not found leaves
        /// Group unset.
        /// </summary>
        protected void PopulateReportData(T reportModel, int recorder, TELRETIA.Portable.DTO.Report.Report report)
        {
            reportModel.ReferenceNumber = report.ReferenceNumber;
            reportModel.TrackingNumber = report.TrackingNumber;
            reportModel.ReportStatus = report.Status;
            reportModel.ReportId = report.ReportId.ToString();
            reportModel.ReportOfflineNumber = report.OfflineMobileNumber;

            if (report.GroupId > 0)
            {
                var groupDto = _groupData.GetGroupById(report.GroupId);
                if (groupDto != null)
                {
                    reportModel.Group = new AutoCompleteObject(groupDto.Name, groupDto.Id.Value);
                }
            }

            PopulateOfficer(reportModel, recorder, report);
            PopulateDisposition(reportModel, report);
            PopulateLocationAddress(reportModel, report);
            PopulateContacts(reportModel, report);
            PopulateVehicles(reportModel, report);
            PopulateNarratives(reportModel, report);
            PopulateDigitalMedia(reportModel, report);
            PopulateProperties(reportModel, report);
        }

        private void PopulateDigitalMedia(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            // A null result is treated as an empty list. Only entries whose IsInactive is false
            // are added, and the list is not cleared first, so populating the same model twice
            // duplicates entries.
            var digitalMediaList = _reportData.GetDigitalMediaByReportId(report.ReportId) ?? new List<ReportDigitalMedia>();

            foreach (var digitalMediaDto in digitalMediaList)
            {
                if (digitalMediaDto.IsInactive == false)
                {
                    reportModel.DigitalMediaBaseList.Add(digitalMediaDto);
                }
            }
        }

        private void PopulateDisposition(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            // A missing id and an id of 0 or less both skip the lookup. A disposition that is not
            // found, or whose Value is null or whitespace, leaves Disposition unset.
            if (report.DispositionId <= 0 || report.DispositionId == null)
                return;

            var dispositionId = report.DispositionId.Value;
            var disposition = _dispositionData.GetDispositionById(dispositionId);

            if (!string.IsNullOrWhiteSpace(disposition?.Value))
            {
                reportModel.Disposition = new AutoCompleteObject(disposition.Value, dispositionId);
            }
        }

        private void PopulateOfficer(T reportModel, int recorder, TELRETIA.Portable.DTO.Report.Report report)
        {
            var user = _userData.GetUser();

            // When the caller's recorder is the signed-in user and the report has no recorder
            // (below 1), the user's id is written into the report object itself. Example: recorder
            // 42, user 42 and report.Recorder 0 give report.Recorder 42.
            if (recorder == user.Id)
            {
                if (report.Recorder < 1)
                    report.Recorder = recorder;
            }

            // The signed-in user's own person record is read directly, and any other recorder is
            // resolved by user id. The officer Id is the report's recorder, not the recorder
            // argument, and if no person is found Officer stays unset.
            var person = report.Recorder == user.Id ? _userData.GetPerson() : _userData.GetPersonByUserId(report.Recorder);

            if (person == null)
                return;

            reportModel.Officer = new OfficerModel { Id = report.Recorder, FirstName = person.FirstName, MiddleName = person.MiddleName, LastName = person.LastName };
        }

        private void PopulateLocationAddress(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            reportModel.LocationId = report.ReportAddress?.LocationId ?? -1;
            reportModel.LocationAddressModel = new LocationAddressModel()
            {
                Apartment = report.ReportAddress?.Apartment,
                City = report.ReportAddress?.City,
                Country = report.ReportAddress?.Country,
                State = report.ReportAddress?.State,
                StreetName = report.ReportAddress?.Street,
                StreetNumber = report.ReportAddress?.StreetNumber,
                Zip = report.ReportAddress?.Zip
            };

            if (report.ReportAddress?.DirectionId > 0)
            {
                // A positive direction id that is missing from the "Direction" dictionary leaves
                // the default direction.
                var direction = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(report.ReportAddress.DirectionId.Value, "Direction");
                reportModel.LocationAddressModel.StreetDirection = direction != null ? new AutoCompleteObject(direction.Value, direction.Id) : AutoCompleteObject.Default;
            }
            else
            {
                reportModel.LocationAddressModel.StreetDirection = AutoCompleteObject.Default;
            }

            // Street type follows the same rule as direction, using the C_StreetType dictionary:
            // an id that is missing, 0 or less, or not in the dictionary gives the default entry.
            if (report.ReportAddress?.StreetTypeId > 0)
            {
                var streetType = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(report.ReportAddress.StreetTypeId.Value, "C_StreetType");
                reportModel.LocationAddressModel.StreetType = streetType != null ? new AutoCompleteObject(streetType.Value, streetType.Id) : AutoCompleteObject.Default;
            }
            else
            {
                reportModel.LocationAddressModel.StreetType = AutoCompleteObject.Default;
            }

            // A missing setting gives false. Convert.ToBoolean reads "true" and "false" in any
            // case and throws FormatException for any other text.
            reportModel.IsMultipleFieldAddress = Convert.ToBoolean(_systemSettingsData.GetIndividualSystemSetting(null, "EnableReportAddress")?.Data.ToLower());
        }

        private void PopulateNarratives(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            // The count is taken first, and the first item is removed that many times, so the
            // collection is empty before it is reloaded.
            var reportNarrativesLength = reportModel.ReportNarratives.Count;
            for (var i = 0; i < reportNarrativesLength; i++)
            {
                reportModel.ReportNarratives.RemoveAt(0);
            }
            var narratives = this._reportData.GetReportNarrativesByReportId(report.ReportId) ?? new List<TELRETIA.Portable.DTO.Report.ReportNarrative>();
            foreach (var narrative in narratives)
            {
                if (narrative.IsInactive == false)
                {
                    var recorderFullName = _userData.GetUserFullNameById(narrative.Recorder);
                    var dto = narrative.ToReportNarrativeModel();
                    dto.RecorderFullName = recorderFullName;
                    reportModel.ReportNarratives.Add(dto);
                }
            }

            if (reportModel.ReportNarratives.Count > 0)
            {
                // Exactly one narrative, the one with the latest RecordDate, is flagged. Among
                // equal dates the earliest in list order wins, because OrderByDescending keeps
                // tied items in their original order.
                var n = reportModel.ReportNarratives.OrderByDescending(x => x.RecordDate).FirstOrDefault();
                if (n != null)
                    n.IsLatestNarrativeVersion = true;
            }
        }

        private void PopulateVehicles(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            // A report without a group passes -1 as the group id. A null result counts as empty,
            // and only active items are added, in one range call. Contacts and properties below
            // work the same way.
            var vehicles = _vehicleModelFactory.Create(report.ReportId, report.GroupId ?? -1) ?? new List<VehicleModel>();

            reportModel.Vehicles.AddRange(vehicles.Where(x => x.IsInactive == false), NotifyCollectionChangedAction.Add);
        }

        private void PopulateContacts(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            var contacts = _contactModelFactory.Create(report.ReportId, report.GroupId ?? -1) ?? new List<ContactModel>();

            reportModel.Contacts.AddRange(contacts.Where(x => x.IsInactive == false), NotifyCollectionChangedAction.Add);
        }

        private void PopulateProperties(T reportModel, TELRETIA.Portable.DTO.Report.Report report)
        {
            var properties = _propertyModelFactory.Create(report.ReportId, report.GroupId ?? -1) ?? new List<PropertyModel>();

            reportModel.Properties.AddRange(properties.Where(x => x.IsInactive == false), NotifyCollectionChangedAction.Add);
        }
    }
}
