/*
 * Handles push notifications about dispatch calls. When a notification carries a non-empty callId,
 * its string fields are turned into a DispatchCallInfo with its contacts and a DispatchedOfficer,
 * and both are written to the dispatch cache. A DispatchOfficerRemoved action then asks the cache
 * to remove the call for that user. Afterwards the visible page is reloaded if its model
 * implements the dispatch call list interface. Date fields are parsed with a pattern built per
 * group from system settings, and tapping the notification navigates to the call on the UI thread.
 */
using Common.Mobile.Core;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Handlers;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DTO;
using TELRETIA.Portable.DTO.Dispatch;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Handlers.TalroNor
{
    public class DispatchNotificationHandler : INotificationHandler
    {
        private readonly IDispatchCallInfoData _dispatchCallInfoData;
        private readonly ITalroNorRootNavigation _rootNavigation;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly Common.Mobile.Core.IDeviceManager _deviceManager;

        public DispatchNotificationHandler(IDispatchCallInfoData dispatchcallInfoData,
            ITalroNorRootNavigation rootNavigation,
            ISystemSettingsData systemSettingsData,
            Common.Mobile.Core.IDeviceManager deviceManager)
        {
            _dispatchCallInfoData = dispatchcallInfoData;
            _rootNavigation = rootNavigation;
            _systemSettingsData = systemSettingsData;
            _deviceManager = deviceManager;
        }

        public Task OnNotificationReceivedAsync(IDictionary<string, string> notificationData)
        {
            // Without a dictionary or a non-empty callId, nothing is cached or refreshed. The
            // callId value read into boloId here is reused below as the dispatch call id for
            // removal.
            if ((notificationData == null) || !notificationData.TryGetValue("callId", out string boloId) ||
                string.IsNullOrEmpty(boloId))
            {
                return Task.CompletedTask;
            }

            // The insert runs for every accepted notice, removal notices included, and always
            // before the removal step below.
            MapToDtoAndInsertInCache(notificationData);

            notificationData.TryGetValue("dispatchedAction", out string dispatchedAction);
            // The action text is compared with the enum name exactly, so letter case matters, and
            // a missing action gives null and skips removal. Errors while removing, such as a
            // userId that is not a number, are logged and swallowed so the page refresh still
            // happens.
            if (dispatchedAction == DispatchNotificationAction.DispatchOfficerRemoved.ToString())
            {
                try
                {
                    notificationData.TryGetValue("userId", out string userId);

                    _dispatchCallInfoData.RemoveFromCache(
                        userId: Convert.ToInt32(userId),
                        dispatchCallId: Convert.ToInt32(boloId));
                }
                catch (Exception ex)
                {
                    Common.Mobile.Core.Utilities.Logger.Log(new Exception("Error removing dispatch call from cache", ex));
                }
            }

            // Unwraps a flyout's Detail and then a navigation stack's top page; the list reloads
            // only if that page's model is the dispatch list interface.
            Page tabPage = _rootNavigation.CurrentPage;
            if (tabPage is FlyoutPage flyoutTest)
            {
                tabPage = flyoutTest.Detail;
            }

            if (tabPage is NavigationPage nav)
            {
                tabPage = nav.CurrentPage;
            }

            if (tabPage?.BindingContext is IDispatchCallInfoListPageModel p)
            {
                p.LoadDispatchCallListFromCache();
            }

            return Task.CompletedTask;
        }

        public async Task OnNotificationPressedAsync(IDictionary<string, string> notificationData)
        {
            // Navigation works on Xamarin.Forms pages, so it runs on the UI thread with the raw
            // notification data passed through.
            await _deviceManager.RunOnUiThreadAsync(async () =>
            {
                await _rootNavigation.GoToDispatchCallInfo(notificationData);
            });
        }

        private void MapToDtoAndInsertInCache(IDictionary<string, string> dispatchCallInfo)
        {
            // Missing keys leave their variables null. Convert.ToInt32 maps those to 0 and the
            // three flags become false. refId and version feed Guid.Parse and
            // Convert.FromBase64String, which throw on null or malformed text, so those two keys
            // are required.
            dispatchCallInfo.TryGetValue("userId", out string userId);
            dispatchCallInfo.TryGetValue("callId", out string callId);
            dispatchCallInfo.TryGetValue("callNumber", out string callNumber);
            dispatchCallInfo.TryGetValue("priority", out string priority);
            dispatchCallInfo.TryGetValue("priorityColor", out string priorityColor);
            dispatchCallInfo.TryGetValue("finalCallType", out string finalCallType);
            dispatchCallInfo.TryGetValue("location", out string location);
            dispatchCallInfo.TryGetValue("locationAddress", out string locationAddress);
            dispatchCallInfo.TryGetValue("specificLocation", out string specificLocation);
            dispatchCallInfo.TryGetValue("contacts", out string contacts);
            dispatchCallInfo.TryGetValue("groupId", out string groupId);
            dispatchCallInfo.TryGetValue("officerId", out string officerId);
            dispatchCallInfo.TryGetValue("version", out string version);
            dispatchCallInfo.TryGetValue("useLaf", out string useLaf);
            dispatchCallInfo.TryGetValue("useChrono", out string useChrono);
            dispatchCallInfo.TryGetValue("completed", out string completed);
            dispatchCallInfo.TryGetValue("refId", out string refId);
            dispatchCallInfo.TryGetValue("dispatchedOfficerName", out string dispatchedOfficerName);

            // DispatchCallPriorityColor is -1 when priorityColor is missing or empty, otherwise it
            // is parsed as an integer. The completed, useLaf and useChrono flags are true only for
            // "true" in any letter case.
            var dispatchCall = new DispatchCallInfo()
            {
                fk_User = Convert.ToInt32(userId),
                fk_DispatchCallId = Convert.ToInt32(callId),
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
                DispatchedOfficerName = dispatchedOfficerName
            };

            // The default pattern is "M/d/yyyy hh:mm tt" unless the group's settings change it. A
            // date whose text is absent or does not match exactly leaves its property at the
            // default value.
            string dateFormat = GetDateFormat(Convert.ToInt32(groupId));
            if (dispatchCallInfo.TryGetValue("dispatchedDate", out string dispatchedDate) &&
                DateTime.TryParseExact(dispatchedDate, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var dispatchDt))
            {
                dispatchCall.DispatchedDateTime = dispatchDt;
            }

            if (dispatchCallInfo.TryGetValue("callDateTime", out string callIncidentDate) &&
                DateTime.TryParseExact(callIncidentDate, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var incidentDt))
            {
                dispatchCall.DispatchCallDateTime = incidentDt;
            }

            // contacts packs several records separated by '|', and each record holds ';'-separated
            // fields: call id, contact type, name, phone number and an optional entity id. For
            // example "12;T;N;P;7" has four semicolons, so count is 4 and fk_EntityId becomes 7,
            // while "12;T;N;P" leaves it unset. Each record needs at least four fields. An empty
            // or missing contacts value leaves DispatchCallInfoContacts untouched.
            if(!string.IsNullOrEmpty(contacts))
            {
                List<DispatchCallInfoContact> contactsList = new List<DispatchCallInfoContact>();
                List<string> contactTypes = contacts.Split('|').ToList();
                foreach (string contactInfo in contactTypes)
                {
                    string[] contactData = contactInfo.Split(';');

                    var count = contactInfo.Count(x => x == ';');
                    DispatchCallInfoContact contact = new DispatchCallInfoContact()
                    {
                        fk_DispatchCallId = Convert.ToInt32(contactData[0]),
                        ContactType = contactData[1],
                        ContactName = contactData[2],
                        ContactPhoneNumber = contactData[3]
                    };
                    if (count > 3)
                    {
                        contact.fk_EntityId = Convert.ToInt32(contactData[4]);
                    }

                    contactsList.Add(contact);
                }
                dispatchCall.DispatchCallInfoContacts = contactsList; 
            }

            _dispatchCallInfoData.InsertDispatchCallIntoCache(dispatchCall);

            // The officer entry is always marked actively dispatched. Its RecordDate copies
            // DispatchedDateTime, so it stays unset when dispatchedDate was missing or did not
            // parse.
            var dispatchedOfficer = new DispatchedOfficer()
            {
                DispatchedOfficerId = Convert.ToInt32(officerId),
                UserId = dispatchCall.fk_User,
                DispatchCallId = dispatchCall.fk_DispatchCallId,
                GroupId = Convert.ToInt32(groupId),
                IsActivelyDispatched = true,
                RecordDate = dispatchCall.DispatchedDateTime,
                ReferenceId = Guid.Parse(refId),
                Version = Convert.FromBase64String(version)
            };
            _dispatchCallInfoData.InsertDispatchedOfficerIntoCache(dispatchedOfficer);
        }

        /// <summary>
        /// Builds the pattern as date part, a space, then time part. DateFormatOverride for the
        /// group replaces M/d/yyyy when present. TimeMode MILITARY in any letter case swaps hh:mm
        /// tt for four-digit HHmm, so a time is written like 2130 with no colon.
        /// </summary>
        private string GetDateFormat(int groupId)
        {
            string dateFormat = "M/d/yyyy";
            var dateFormatSetting = _systemSettingsData.GetIndividualSystemSetting(groupId, "DateFormatOverride");
            if (dateFormatSetting != null)
            {
                dateFormat = dateFormatSetting.Data;
            }

            string timeFormat = "hh:mm tt";
            var timeModeSetting = _systemSettingsData.GetIndividualSystemSetting(groupId, "TimeMode");
            if (timeModeSetting != null && timeModeSetting.Data.ToUpper().Equals("MILITARY"))
            {
                timeFormat = "HHmm";
            }

            return dateFormat + " " + timeFormat;
        }
    }
}
