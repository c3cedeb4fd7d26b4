/*
 * Builds form models for incident files, their narratives and their participants from iTrak DTOs,
 * resolving stored text values against offline data. Create first picks a daily log, which is the
 * sync-table record or else the incident file itself. It then looks up that log's property in the
 * offline database and turns each dropdown text into an AutoCompleteObject. Specific is filtered
 * by the resolved type's Id, Category by Specific's, and Sublocation by Location's, so those
 * lookups have to run in that order. CreateParticipant starts from the participant DTO and the
 * global settings, replaces values from the Personnel, Contact or Subject table when a person Guid
 * is set, and then resolves the property and roles.
 */
using System;
using System.Linq;
using Common.Mobile.Forms.Controls;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using iTrak.Mobile.DTO.IncidentFile;
using TalroNor.Mobile.Forms.Models.iTrak;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;

namespace TalroNor.Mobile.Forms.Factories.iTrak
{
    public class IncidentFileModelFactory : IIncidentFileModelFactory
    {
        private readonly IDropdownData _dropdownData;
        private readonly IDailyLogData _dailyLogData;
        /// <summary>
        /// The offline database behind _dataClient is queried directly for the Property,
        /// PropertyGroup, Personnel, Contact and Subject tables.
        /// </summary>
        private readonly IDataClient _dataClient;
        private readonly IGlobalSettingsData _globalSettingsData;

        public IncidentFileModelFactory(
            IDropdownData dropdownData, 
            IDailyLogData dailyLogData, 
            IDataClient dataClient,
            IGlobalSettingsData globalSettingsData)
        {
            _dropdownData = dropdownData;
            _dailyLogData = dailyLogData;
            _dataClient = dataClient;
            _globalSettingsData = globalSettingsData;
        }
        public IncidentFileModel Create(global::iTrak.Mobile.DTO.IncidentFile.IncidentFile incidentFile)
        {
            // Daily-log fields come from the sync table when it holds a record for DailyLogId;
            // otherwise incidentFile itself is used through the explicit IDailyLog cast.
            var dailyLog = GetDailyLogValue(incidentFile);
            
            // The property Guid becomes the AutoCompleteObject id string and the index is 0; the
            // result is null when no Property row matches.
            var propertyValue = _dataClient.OfflineDB
                .Table<Property>()
                .Where(x => x.Id == dailyLog.PropertyGUID)
                .Select(x => new AutoCompleteObject<Property>(x.Name, default(int), x, x.Id.ToString()))
                .FirstOrDefault();
            
            // The incident type and Custom4 are looked up by property and department only, with no
            // parent filter.
            var typeValue = GetDropdownValue(incidentFile.IncidentType, "DetailedReportType", dailyLog.PropertyGUID, dailyLog.DepartmentGUID);

            // The as-cast yields null when typeValue is not an AutoCompleteObject<Dropdown>, and
            // the Specific lookup then runs with no parent.
            var specific = GetDropdownValue(incidentFile.Specific, "Specific",
                dailyLog.PropertyGUID, dailyLog.DepartmentGUID, (typeValue as AutoCompleteObject<Dropdown>)?.Model?.Id);

            var category = GetDropdownValue(incidentFile.Category, "Category", dailyLog.PropertyGUID, dailyLog.DepartmentGUID, (specific as AutoCompleteObject<Dropdown>)?.Model?.Id);
            var custom4 = GetDropdownValue(incidentFile.Custom4, "DetailedReportCustom4", dailyLog.PropertyGUID, dailyLog.DepartmentGUID);

            // Location and Sublocation are read from the daily log rather than from the incident
            // file, and Sublocation is narrowed by the resolved location's Id.
            var location = GetDropdownValue(dailyLog.Location, "Location", dailyLog.PropertyGUID, dailyLog.DepartmentGUID);

            var subLocation = GetDropdownValue(dailyLog.SubLocation, "Sublocation", 
                dailyLog.PropertyGUID, dailyLog.DepartmentGUID, (location as AutoCompleteObject<Dropdown>)?.Model?.Id);

            // IsEndDateVisible is derived only from whether OccurredTillDate has a value.
            return  new IncidentFileModel
            {
                DailyLogId = dailyLog.DailyLogId,
                PropertyGUID = dailyLog.PropertyGUID,
                Property = propertyValue,
                CreatedBy = dailyLog.CreatedBy,
                DepartmentGUID = dailyLog.DepartmentGUID,
                CreatedDate = dailyLog.CreatedDate,
                DailyLogNumber = dailyLog.Number,
                Location = location,
                SubLocation = subLocation,
                Synopsis = dailyLog.Synopsis,
                DailyLogReference = dailyLog.Reference,
                IncidentFileId = incidentFile.IncidentFileId,
                IncidentFileNumber = incidentFile.Number,
                ReportedDate = incidentFile.ReportedDate,
                IncidentFileOccurredDate = incidentFile.OccurredDate,
                IncidentFileOccurredTillDate = incidentFile.OccurredTillDate,
                IsEndDateVisible = incidentFile.OccurredTillDate.HasValue,
                IncidentType = typeValue,
                Specific = specific,
                Category = category,
                Checklist = incidentFile.Checklist,
                Custom3 = incidentFile.Custom3,
                Custom4 = custom4,
                IncidentFileStatus = incidentFile.Status,
                ClosedDate = incidentFile.ClosedDate
            };
        }

        /// <summary>
        /// The narrative DTO carries no property or department, so the caller supplies both to
        /// scope the NarrativeTitle lookup; the raw Title is kept next to the resolved TitleSelect.
        /// </summary>
        public IncidentFileNarrativeModel CreateNarrative(IncidentFileNarrative narrative, Guid propertyGuid, Guid? departmentGuid)
        {
            var titleSelect = GetDropdownValue(narrative.Title, "NarrativeTitle", propertyGuid, departmentGuid);
               
            return new IncidentFileNarrativeModel()
            {
                IncidentFileNarrativeId = narrative.MultiNoteId,
                IncidentFileId = narrative.HostRecordId,
                Title = narrative.Title,
                TitleSelect = titleSelect,
                Narrative = narrative.Note,
                RecordDate = narrative.RecordDate,
                DateCreated = narrative.DateCreated,
                DateModified = narrative.DateModified,
                CreatedBy = narrative.CreatedBy,
                ModifiedBy = narrative.ModifiedBy,
                IsInactive = narrative.IsInactive,
            };
        }

        public IncidentFileParticipantModel CreateParticipant(IncidentFileParticipant incidentFileParticipant, Guid? departmentGuid)
        {
            // A Guid.Empty PersonGuid means the participant is not linked to a stored person, so
            // the values on the DTO are used unchanged.
            var personGuidNotEmpty = incidentFileParticipant.PersonGuid != Guid.Empty;

            var propertyGuid = incidentFileParticipant.PropertyGUID;
            var middlename = incidentFileParticipant.MiddleName;
            // The default for isGlobal comes from the global settings for the participant's person
            // type.
            var isGlobal = this.GetDefaultIsGlobal(incidentFileParticipant.PersonType);

            // For a linked person, all four values are replaced, including the departmentGuid
            // argument. If no matching row is found, isGlobal becomes false rather than keeping
            // the global-settings default.
            if (personGuidNotEmpty)
            {
                (propertyGuid, middlename, isGlobal, departmentGuid) = this.GetPersonDetails(incidentFileParticipant, departmentGuid);
            }

            // The Property table is tried first, then the PropertyGroup table, and finally
            // AutoCompleteObject.Default.
            var propertyValue = _dataClient.OfflineDB
                                    .Table<Property>()
                                    .Where(x => x.Id == propertyGuid)
                                    .Select(x => new AutoCompleteObject<Property>(x.Name, default(int), x, x.Id.ToString()))
                                    .FirstOrDefault()
                                    ??
                                    _dataClient.OfflineDB
                            .Table<PropertyGroup>()
                            .Where(x => x.Id == propertyGuid)
                            .Select(x => new AutoCompleteObject<Property>(x.Name, default(int), x, x.Id.ToString()))
                            .FirstOrDefault() ?? AutoCompleteObject.Default;

            // Role lookups pass a null property, so only the department scopes the dropdown list.
            var participantRoleValue =
                GetDropdownValue(incidentFileParticipant.PrimaryRole, "ParticipantRole", null, departmentGuid);
            var secondaryRoleValue =
                GetDropdownValue(incidentFileParticipant.SecondaryRole, "ParticipantSecondaryRole", null, departmentGuid);

            var fullName = incidentFileParticipant.FullName;
            // When both names are present, fullName is built as LastName, FirstName, for example
            // "Ng" and "Ana" give "Ng, Ana". If either name is empty, the DTO's FullName is kept.
            if (!string.IsNullOrEmpty(incidentFileParticipant.LastName)
                && !string.IsNullOrEmpty(incidentFileParticipant.FirstName))
            {
                fullName = incidentFileParticipant.LastName + ", " + incidentFileParticipant.FirstName;
            }

            var participantModel =  new IncidentFileParticipantModel()
            {
                PersonId = incidentFileParticipant.PersonGuid,
                FirstName = incidentFileParticipant.FirstName,
                MiddleName = middlename,
                LastName = incidentFileParticipant.LastName,
                FullName = fullName,
                ParticipantId = incidentFileParticipant.PersonId,
                PropertyGUID = propertyGuid,
                Property = propertyValue,
                PersonType = incidentFileParticipant.PersonType,
                IncidentFileId = incidentFileParticipant.IncidentFileGuid,
                PrimaryRole = participantRoleValue,
                SecondaryRole = secondaryRoleValue,
                IsInactive = incidentFileParticipant.IsInactive,
                AssignedBy = incidentFileParticipant.AssignedBy,
                AssignedDate = incidentFileParticipant.AssignedDate,
                DepartmentGUID = departmentGuid,
                IsGlobal = isGlobal
            };

            return participantModel;
        }

        /// <summary>
        /// The global settings are read on every call, and any person type other than Contact,
        /// Personnel or Subject gives false.
        /// </summary>
        private bool GetDefaultIsGlobal(PersonType personType)
        {
            var globalSettings = _globalSettingsData.GetGlobalSettings();

            return personType switch 
                   {
                        PersonType.Contact => globalSettings.MakeContactsGlobal,
                        PersonType.Personnel => globalSettings.MakePersonnelGlobal,
                        PersonType.Subject => globalSettings.MakeSubjectsGlobal,
                        _ => false
                   };
        }

        /// <summary>
        /// The branch is chosen by PersonType and queries the matching table by PersonGuid. If
        /// there is no row, or the type is none of the three, the DTO's property and middle name
        /// are returned with isGlobal false and the caller's department.
        /// </summary>
        private (Guid propertyGuid, string middleName, bool isGlobal, Guid? departmentGuid) GetPersonDetails(IncidentFileParticipant incidentFileParticipant, Guid? defaultDepartmentGuid)
        {
            var propertyGuid = incidentFileParticipant.PropertyGUID;
            var middlename = incidentFileParticipant.MiddleName;
            var isGlobal = false;
            var departmentGuid = defaultDepartmentGuid;
            
            if (incidentFileParticipant.PersonType == PersonType.Personnel)
            {
                var personnel = _dataClient.OfflineDB.Table<Personnel>()
                                           .FirstOrDefault(p => p.PersonGuid == incidentFileParticipant.PersonGuid);

                if (personnel != null)
                {
                    propertyGuid = personnel.PropertyGUID;
                    middlename = personnel.MiddleName;
                    isGlobal = personnel.IsGlobal;
                    departmentGuid = personnel.DepartmentGUID;
                }
            }
            else if (incidentFileParticipant.PersonType == PersonType.Contact)
            {
                var contact = _dataClient.OfflineDB.Table<Contact>()
                                         .FirstOrDefault(p => p.PersonGuid == incidentFileParticipant.PersonGuid);

                if (contact != null)
                {
                    propertyGuid = contact.PropertyGUID;
                    middlename = contact.MiddleName;
                    isGlobal = contact.IsGlobal;
                    departmentGuid = contact.DepartmentGUID;
                }
            }
            else if (incidentFileParticipant.PersonType == PersonType.Subject)
            {
                var subject = _dataClient.OfflineDB.Table<Subject>()
                                         .FirstOrDefault(p => p.PersonGuid == incidentFileParticipant.PersonGuid);

                if (subject != null)
                {
                    propertyGuid = subject.PropertyGUID;
                    middlename = subject.MiddleName;
                    isGlobal = subject.IsGlobal;
                    departmentGuid = subject.DepartmentGUID;
                }
            }

            return (propertyGuid, middlename, isGlobal, departmentGuid);
        }

        private IDailyLog GetDailyLogValue(global::iTrak.Mobile.DTO.IncidentFile.IncidentFile incidentFile)
        {
            var syncDailyLog = _dailyLogData.GetSyncTableDailyLogById(incidentFile.DailyLogId);

            return syncDailyLog ?? (IDailyLog)incidentFile;
        }

        /// <summary>
        /// Returns AutoCompleteObject.Default for blank text. Otherwise it scans the dropdowns of
        /// the given type, scoped by property, department and optional parent, for an exact,
        /// case-sensitive match on Value. For example, "Slip" under "Category" that matches a row
        /// becomes an object with index -1 and the row's Id as its id string.
        /// </summary>
        private AutoCompleteObject GetDropdownValue(
                                                string text,
                                                string type,
                                                Guid? propertyId,
                                                Guid? departmentId,
                                                Guid? parentId = null)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return AutoCompleteObject.Default;
            }

            var value = _dropdownData.GetByType(type, propertyId, departmentId, parentId)
                                    .Where(p => p.Value == text)
                                    .Select(p => new AutoCompleteObject<Dropdown>(p.Value, -1, p, p.Id.ToString()))
                                    .FirstOrDefault();
            // Unmatched text is still kept: a new Dropdown holds the text and the id string is
            // empty.
            if (value == null)
            {
                value = new AutoCompleteObject<Dropdown>(text, -1, new Dropdown { Value = text }, "");
            }
                
            return value;
        }
    }
}
