/*
 * Produces DispatchCallInfoModel objects either from a DispatchCallInfo DTO or from a flat
 * dictionary of string values. The DTO overload is a direct field copy. The dictionary overload
 * parses numbers, flags, dates and a packed contact list, and its date format comes from the
 * group's system settings. It also inserts a DispatchedOfficer into the cache through the
 * IDispatchCallInfoData it receives, so calling it has a side effect beyond returning the model.
 */
using TalroNor.Mobile.Forms.Models.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TELRETIA.Portable.DTO.Dispatch;

namespace TalroNor.Mobile.Forms.Factories
{
    public class DispatchCallInfoFactory : IDispatchCallInfoFactory
    {
        private readonly ISystemSettingsData _systemSettingsData;

        public DispatchCallInfoFactory(ISystemSettingsData systemSettingsData)
        {
            _systemSettingsData = systemSettingsData;
        }

        /// <summary>
        /// Copies the DTO field for field; the only change is that a null fk_LocationId becomes 0.
        /// </summary>
        public DispatchCallInfoModel Create(DispatchCallInfo dispatchCallInfo)
        {
            var dispatchCallInfoModel = new DispatchCallInfoModel
            {
                UserId = dispatchCallInfo.fk_User,
                DispatchCallId = dispatchCallInfo.fk_DispatchCallId,
                DispatchedDateTime = dispatchCallInfo.DispatchedDateTime,
                DispatchCallNumber = dispatchCallInfo.DispatchCallNumber,
                DispatchCallDateTime = dispatchCallInfo.DispatchCallDateTime,
                DispatchCallPriority = dispatchCallInfo.DispatchCallPriority,
                DispatchCallPriorityColor = dispatchCallInfo.DispatchCallPriorityColor,
                DispatchFinalCallType = dispatchCallInfo.DispatchFinalCallType,
                DispatchCallLocation = dispatchCallInfo.DispatchCallLocation,
                DispatchCallLocationAddress = dispatchCallInfo.DispatchCallLocationAddress,
                DispatchCallSpecificLocation = dispatchCallInfo.DispatchCallSpecificLocation,
                DispatchCallInfoContacts = dispatchCallInfo.DispatchCallInfoContacts,
                DispatchCallInfoNotes = dispatchCallInfo.DispatchCallInfoNotes,
                UseSpecificLocationAddressFormat = dispatchCallInfo.UseSpecificLocationAddressFormat,
                DispatchCallGeoPosition = dispatchCallInfo.DispatchCallGeoPosition,
                IsCompleted = dispatchCallInfo.IsCompleted,
                EnforceChronological = dispatchCallInfo.EnforceChronological,
                LocationId = dispatchCallInfo.fk_LocationId.GetValueOrDefault(),
                GroupId = dispatchCallInfo.GroupId,
                DispatchedOfficerName = dispatchCallInfo.DispatchedOfficerName
            };

            return dispatchCallInfoModel;
        }

        /// <summary>
        /// A missing key leaves its variable null. Convert.ToInt32 turns a null string into 0, so
        /// an absent userId, callId or groupId becomes 0, while a present but non-numeric value
        /// throws FormatException.
        /// </summary>
        public DispatchCallInfoModel Create(IDictionary<string, string> dispatchCallInfo, IDispatchCallInfoData dispatchCallInfoData)
        {
            dispatchCallInfo.TryGetValue("userId", out var userId);
            dispatchCallInfo.TryGetValue("callId", out var callId);
            dispatchCallInfo.TryGetValue("callNumber", out var callNumber);
            dispatchCallInfo.TryGetValue("priority", out var priority);
            dispatchCallInfo.TryGetValue("priorityColor", out var priorityColor);
            dispatchCallInfo.TryGetValue("finalCallType", out var finalCallType);
            dispatchCallInfo.TryGetValue("location", out var location);
            dispatchCallInfo.TryGetValue("locationAddress", out var locationAddress);
            dispatchCallInfo.TryGetValue("specificLocation", out var specificLocation);
            dispatchCallInfo.TryGetValue("contacts", out var contacts);
            dispatchCallInfo.TryGetValue("groupId", out var groupId);
            dispatchCallInfo.TryGetValue("officerId", out var officerId);
            dispatchCallInfo.TryGetValue("version", out var version);
            dispatchCallInfo.TryGetValue("useLaf", out var useLaf);
            dispatchCallInfo.TryGetValue("useChrono", out var useChrono);
            dispatchCallInfo.TryGetValue("completed", out var completed);
            dispatchCallInfo.TryGetValue("refId", out var reference);
            dispatchCallInfo.TryGetValue("dispatchedAction", out var dispatchedAction);
            dispatchCallInfo.TryGetValue("dispatchedOfficerName", out var dispatchedOfficerName);

            // An empty or missing priorityColor becomes -1. Each of the three flags is true only
            // for a case-insensitive "true", and any other or absent value gives false.
            var dispatchCallInfoModel = new DispatchCallInfoModel
            {
                UserId = Convert.ToInt32(userId),
                DispatchCallId = Convert.ToInt32(callId),
                DispatchCallNumber = callNumber,
                DispatchCallPriority = priority,
                DispatchCallPriorityColor = string.IsNullOrEmpty(priorityColor) ? -1 : Convert.ToInt32(priorityColor),
                DispatchFinalCallType = finalCallType,
                DispatchCallLocation = location,
                DispatchCallLocationAddress = locationAddress,
                DispatchCallSpecificLocation = specificLocation,
                IsCompleted = completed?.ToLower().Equals("true") ?? false,
                UseSpecificLocationAddressFormat = useLaf?.ToLower().Equals("true") ?? false,
                EnforceChronological = useChrono?.ToLower().Equals("true") ?? false,
                GroupId = Convert.ToInt32(groupId),
                DispatchedOfficerName = dispatchedOfficerName,
                Action = dispatchedAction
            };

            // The format is resolved once from groupId and shared by both date fields below.
            var dateFormat = GetDateFormat(Convert.ToInt32(groupId));

            // Parsing is exact with the invariant culture, so the text must match the built
            // pattern, for example "M/d/yyyy HHmm" in military mode. A missing or non-matching
            // dispatchedDate leaves DispatchedDateTime unset by this method.
            if (dispatchCallInfo.TryGetValue("dispatchedDate", out var dispatchedDateTime) &&
                DateTime.TryParseExact(dispatchedDateTime, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var dispatchedDate))
            {
                dispatchCallInfoModel.DispatchedDateTime = dispatchedDate;
            }

            if (dispatchCallInfo.TryGetValue("callDateTime", out var callDateTime) &&
                DateTime.TryParseExact(callDateTime, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var callDate))
            {
                dispatchCallInfoModel.DispatchCallDateTime = callDate;
            }

            // Contacts arrive packed: '|' separates contacts and ';' separates fields in the order
            // call id, type, name, phone, with an optional fifth entity id. Each segment needs at
            // least three semicolons for contact[3] to exist.
            if (!string.IsNullOrEmpty(contacts))
            {
                var contactList = new List<DispatchCallInfoContact>();
                var splitContacts = contacts.Split('|').ToList();
                foreach (var splitContact in splitContacts)
                {
                    // The semicolon count decides whether a fifth field exists. Four semicolons
                    // mean five fields, so contact[4] is parsed as fk_EntityId; with exactly three
                    // it stays unset.
                    var noOfTokens = splitContact.Count(x => x == ';');
                    var contact = splitContact.Split(';');
                    var dispatchCallInfoContact = new DispatchCallInfoContact
                    {
                        fk_DispatchCallId = Convert.ToInt32(contact[0]),
                        ContactType = contact[1],
                        ContactName = contact[2],
                        ContactPhoneNumber = contact[3]
                    };

                    if (noOfTokens > 3)
                    {
                        dispatchCallInfoContact.fk_EntityId = Convert.ToInt32(contact[4]);
                    }
                    contactList.Add(dispatchCallInfoContact);
                }
                // Without contacts in the input, the model's contact list is left as the
                // initializer produced it.
                dispatchCallInfoModel.DispatchCallInfoContacts = contactList;
            }

            // Built after date parsing so that RecordDate receives the parsed dispatched time.
            // version must be valid Base64 and refId a valid Guid string, because
            // Convert.FromBase64String and Guid.Parse throw otherwise, ending the call before the
            // cache insert.
            var dispatchedOfficer = new DispatchedOfficer()
            {
                DispatchedOfficerId = Convert.ToInt32(officerId),
                UserId = dispatchCallInfoModel.UserId,
                DispatchCallId = dispatchCallInfoModel.DispatchCallId,
                GroupId = Convert.ToInt32(groupId),
                IsActivelyDispatched = true,
                RecordDate = dispatchCallInfoModel.DispatchedDateTime,
                Version = Convert.FromBase64String(version),
                ReferenceId = Guid.Parse(reference)
            };

            // The officer is cached as actively dispatched before the model is returned, so the
            // cache is updated even if the caller discards the model.
            dispatchCallInfoData.InsertDispatchedOfficerIntoCache(dispatchedOfficer);
            return dispatchCallInfoModel;
        }

        #region Private Methods

        /// <summary>
        /// Joins a date part and a time part with one space. The date part is the
        /// DateFormatOverride setting when present, else "M/d/yyyy". The time part is "HHmm" when
        /// TimeMode is MILITARY in any letter case, else "hh:mm tt". With neither setting the
        /// result is "M/d/yyyy hh:mm tt".
        /// </summary>
        private string GetDateFormat(int groupId)
        {
            var dateFormat = "M/d/yyyy";

            var systemSetting = _systemSettingsData.GetIndividualSystemSetting(groupId, "DateFormatOverride");
            if (systemSetting != null)
            {
                dateFormat = systemSetting.Data;
            }

            var timeFormat = "hh:mm tt";
            systemSetting = _systemSettingsData.GetIndividualSystemSetting(groupId, "TimeMode");
            if (systemSetting != null)
            {
                if (systemSetting.Data.ToUpper().Equals("MILITARY"))
                    timeFormat = "HHmm";
            }

            return dateFormat + " " + timeFormat;
        }

        #endregion
    }
}
