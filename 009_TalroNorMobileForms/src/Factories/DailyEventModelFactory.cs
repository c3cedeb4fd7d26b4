/*
 * Builds DailyEventModel instances for the daily-event form from stored DailyEvent records. The id
 * overload loads the record from the sync table and hands it to the record overload. That overload
 * reads the report-address setting and looks up the group and officer names. It also fills
 * defaults for missing times and ids, resolves activity, direction and street type ids through the
 * dictionary cache, and copies the active backup officers.
 */
using Common.Mobile.Core;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.DailyEvent;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;
using System;
using System.Linq;

namespace TalroNor.Mobile.Forms.Factories
{
    public class DailyEventModelFactory : IDailyEventModelFactory
    {
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly IGroupData _groupData;
        private readonly IUserData _userData;
        private readonly IDailyEventData _dailyEventData;
        private readonly IDictionaryData _dictionaryData;

        public DailyEventModelFactory(ISystemSettingsData systemSettingsData,
                                      IGroupData groupData,
                                      IUserData userData,
                                      IDailyEventData dailyEventData,
                                      IDictionaryData dictionaryData)
        {
            _systemSettingsData = systemSettingsData;
            _groupData = groupData;
            _userData = userData;
            _dailyEventData = dailyEventData;
            _dictionaryData = dictionaryData;
        }

        /// <summary>
        /// Builds the model of the stored daily event with this id; null when there is none.
        /// </summary>
        public DailyEventModel Create(int dailyEventId)
        {
            var dailyEvent = _dailyEventData.GetSyncTableDailyEventById(dailyEventId);

            return dailyEvent == null ? null : Create(dailyEvent);
        }

        public DailyEventModel Create(DailyEvent dailyEvent)
        {
            // Multi-field address entry is the default when the EnableReportAddress setting is
            // absent. When present, its Data is lower-cased and passed to Convert.ToBoolean, so
            // "True" and "FALSE" both parse.
            var isMultipleFieldAddress = true;

            var systemSettings = _systemSettingsData.GetIndividualSystemSetting(null, "EnableReportAddress");
            if (systemSettings != null)
            {
                isMultipleFieldAddress = Convert.ToBoolean(systemSettings.Data.ToLower());
            }

            // An event with no EventEnd gets the current time as its end, and a missing
            // PassDownExpireDate defaults to one day from now. Every time is only marked Local by
            // SpecifyKind, not converted. Missing location ids become -1 and IncludeInPassDown
            // defaults to false.
            var dailyEventModel =
                new DailyEventModel
                {
                    Id = dailyEvent.DailyEventId,
                    GroupId = dailyEvent.GroupId.Value,
                    Group = _groupData.GetGroupNameById(dailyEvent.GroupId.Value),
                    Officer = _userData.GetUserFullNameById(dailyEvent.UserId),
                    EndDateTime = DateTime.SpecifyKind(dailyEvent.EventEnd ?? DateTime.Now, DateTimeKind.Local),
                    StartDateTime = DateTime.SpecifyKind(dailyEvent.EventStart, DateTimeKind.Local),
                    IsMultipleFieldAddress = isMultipleFieldAddress,
                    LocationId = dailyEvent.LocationId.GetValueOrDefault(-1),
                    SecondaryLocationId = dailyEvent.SecondaryLocationId.GetValueOrDefault(-1),
                    ReportId = dailyEvent.ReportId,
                    LocationAddressModel = new LocationAddressModel
                    {
                        StreetNumber = dailyEvent.StreetNumber,
                        StreetName = dailyEvent.Street,
                        Apartment = dailyEvent.Apartment,
                        City = dailyEvent.City,
                        State = dailyEvent.State,
                        Zip = dailyEvent.Zip,
                        Country = dailyEvent.Country
                    },
                    Note = dailyEvent.Note,
                    DailyEventType = dailyEvent.ActivityTypeId > 0
                        ? GetFromDictionary(dailyEvent.ActivityTypeId, nameof(DictionaryName.ActivityType))
                        : AutoCompleteObject.Default,
                    PassDownExpireDate = DateTime.SpecifyKind(dailyEvent.PassDownExpireDate ?? DateTime.Now.AddDays(1), DateTimeKind.Local),
                    IncludeInPassDown = dailyEvent.IncludeInPassDown.GetValueOrDefault(),
                };

            // Direction and street type follow the activity-type rule: an absent, zero or negative
            // id gives Default, otherwise the dictionary lookup decides.
            dailyEventModel.LocationAddressModel.StreetDirection =
                dailyEvent.DirectionId.GetValueOrDefault() > 0
                ? GetFromDictionary(dailyEvent.DirectionId, nameof(DictionaryName.Direction))
                : AutoCompleteObject.Default;

            dailyEventModel.LocationAddressModel.StreetType =
                dailyEvent.StreetTypeId.GetValueOrDefault() > 0
                ? GetFromDictionary(dailyEvent.StreetTypeId, nameof(DictionaryName.C_StreetType))
                : AutoCompleteObject.Default;

            // The collection is always created, so an event without backup officers still yields
            // an empty, non-null list.
            dailyEventModel.BackupOfficerList = new ObservableRangeCollection<BackupOfficerModel>();

            if (dailyEvent.BackupOfficers?.Count > 0)
            {
                // Inactive backup officers are filtered out. Each remaining one must carry start,
                // end and officer id values because Value is read directly. Each officer's full
                // name is fetched with its own data call.
                dailyEventModel.BackupOfficerList.ReplaceRange(dailyEvent.BackupOfficers
                    .Where(p => !p.IsInactive)
                    .Select(p => new BackupOfficerModel
                    {
                        Id = p.BackupOfficerId,
                        EndDate = DateTime.SpecifyKind(p.EventEnd.Value, DateTimeKind.Local),
                        StartDate = DateTime.SpecifyKind(p.EventStart.Value, DateTimeKind.Local),
                        OfficerId = p.OfficerId.Value,
                        FullName = _dailyEventData.GetBackupOfficerFullName(p.OfficerId.Value)
                    }));
            }

            return dailyEventModel;
        }

        /// <summary>
        /// An absent id and a missing cached row both yield Default here, so this helper never
        /// returns null; the callers also send Default for non-positive ids before reaching it.
        /// </summary>
        private AutoCompleteObject GetFromDictionary(int? dictionaryId, string dictionaryName)
        {
            if (dictionaryId.HasValue)
            {
                DictionaryRowSQLite dto = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);
                if (dto != null)
                {
                    return new AutoCompleteObject(dto.Value, dictionaryId.Value, "");
                }
            }
            return AutoCompleteObject.Default;
        }

    }
}
