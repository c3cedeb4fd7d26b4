/*
 * Handles push notifications about BOLO entries. When a notification carries a non-empty
 * boloTypeId, its string fields are turned into a Bolo and a matching UserBolo and written to the
 * local BOLO cache. The page currently shown is then refreshed if it is the BOLO list or the
 * dashboard. Payload dates are parsed with a pattern built from the group's system settings.
 * Tapping the notification navigates to the BOLO screen on the UI thread.
 */
using Common.Mobile.Core;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Handlers;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Bolo;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Handlers.TalroNor
{
    public class BoloNotificationHandler : INotificationHandler
    {
        private readonly IBoloData _boloData;
        private readonly ITalroNorRootNavigation _rootNavigation;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly Common.Mobile.Core.IDeviceManager _deviceManager;

        public BoloNotificationHandler(IBoloData boloData,
            ITalroNorRootNavigation rootNavigation,
            ISystemSettingsData systemSettingsData,
            Common.Mobile.Core.IDeviceManager deviceManager)
        {
            _boloData = boloData;
            _rootNavigation = rootNavigation;
            _systemSettingsData = systemSettingsData;
            _deviceManager = deviceManager;
        }

        public Task OnNotificationReceivedAsync(IDictionary<string, string> notificationData)
        {
            // A missing dictionary or an absent or empty boloTypeId ends the call without caching
            // or refreshing anything; no other key is checked here.
            if ((notificationData == null) || !notificationData.TryGetValue("boloTypeId", out string boloId) ||
                string.IsNullOrEmpty(boloId))
            {
                return Task.CompletedTask;
            }

            // The cache is written before the page lookup so that a reload from cache below can
            // include the new entry.
            MapToDtoAndInsertInCache(notificationData);

            // Unwraps the visible page: a flyout's Detail first, then a navigation stack's top
            // page. Only a page bound directly to one of the two models below is refreshed, and
            // any other page is left alone.
            Page tabPage = _rootNavigation.CurrentPage;
            if (tabPage is FlyoutPage flyoutTest)
            {
                tabPage = flyoutTest.Detail;
            }

            if (tabPage is NavigationPage nav)
            {
                tabPage = nav.CurrentPage;
            }

            if (tabPage?.BindingContext is BoloListPageModel boloPageModel)
            {
                boloPageModel.LoadBoloListFromCache();
            }

            if (tabPage?.BindingContext is DashboardPageModel dashPageModel)
            {
                dashPageModel.UpdateBoloUnreadCount();
            }
            return Task.CompletedTask;
        }

        public async Task OnNotificationPressedAsync(IDictionary<string, string> notificationData)
        {
            // Navigation works on Xamarin.Forms pages, so it is marshalled onto the UI thread, and
            // the raw notification data is passed through to GoToBolo unchanged.
            await _deviceManager.RunOnUiThreadAsync(async () =>
            {
                await _rootNavigation.GoToBolo(notificationData);
            });

        }

        private void MapToDtoAndInsertInCache(IDictionary<string, string> boloInfo)
        {
            // TryGetValue leaves a missing key's variable null. Convert.ToInt32 maps null to 0,
            // but Guid.Parse and Convert.FromBase64String throw on null or malformed text. So
            // reportId, userBoloReferenceId and userBoloVersion must be present and well formed,
            // or the insert stops with an exception.
            boloInfo.TryGetValue("actionPlan", out string actionPlan);
            boloInfo.TryGetValue("actionTaken", out string actionTaken);
            boloInfo.TryGetValue("boloTypeId", out string boloTypeId);
            boloInfo.TryGetValue("boloType", out string boloType);
            boloInfo.TryGetValue("generatedAsResultOf", out string generatedAsResultOf);
            boloInfo.TryGetValue("isInactive", out string isInactive);
            boloInfo.TryGetValue("groupId", out string groupId);
            boloInfo.TryGetValue("groupName", out string groupName);
            boloInfo.TryGetValue("reportId", out string reportId);
            boloInfo.TryGetValue("recorderId", out string recorderId);
            boloInfo.TryGetValue("userBoloReferenceId", out string userBoloReferenceId);
            boloInfo.TryGetValue("userBoloVersion", out string userBoloVersion);
            boloInfo.TryGetValue("userId", out string userId);

            // IsInactive is true only for the text "true" in any letter case; any other value or a
            // missing key gives false.
            var bolo = new Bolo()
            {
                BoloType = boloType,
                BoloTypeId = Convert.ToInt32(boloTypeId),
                IsInactive = isInactive?.ToLower().Equals("true") ?? false,
                GeneratedAsResultOf = generatedAsResultOf,
                ActionPlan = actionPlan,
                ActionTaken = actionTaken,
                ReportId = (Guid.Parse(reportId)),
                GroupId = Convert.ToInt32(groupId),
                Group = groupName,
                Recorder = Convert.ToInt32(recorderId)
            };

            // The user's copy always starts unread and active whatever the payload says, and it
            // carries the same reportId as the bolo.
            var userBolo = new UserBolo()
            {
                ReferenceId = Guid.Parse(userBoloReferenceId),
                Version = Convert.FromBase64String(userBoloVersion),
                UserId = Convert.ToInt32(userId),
                ReportId = Guid.Parse(reportId),
                IsRead = false,
                IsInactive = false
            };

            // With no settings for the group the pattern is "M/d/yyyy hh:mm tt", a 12-hour clock
            // with AM/PM. Each date below is set only when its text matches the pattern exactly;
            // otherwise the property keeps its default.
            string dateFormat = GetDateFormat(Convert.ToInt32(groupId));
            if (boloInfo.TryGetValue("releaseDate", out string releaseDate) &&
                DateTime.TryParseExact(releaseDate, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var releaseDt))
            {
                bolo.ReleaseDate = releaseDt;
            }
            if (boloInfo.TryGetValue("expirationDate", out string expirationDate) &&
                DateTime.TryParseExact(expirationDate, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var expirationDt))
            {
                bolo.ExpirationDate = expirationDt;
            }
            if (boloInfo.TryGetValue("recordDate", out string recordDate) &&
                DateTime.TryParseExact(recordDate, dateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var recordDt))
            {
                bolo.RecordDate = recordDt;
            }

            _boloData.InsertSingleBoloIntoCache(bolo);
            _boloData.InsertSingleUserBoloIntoCache(userBolo);
        }

        /// <summary>
        /// Builds the exact-parse pattern as date part, a space, then time part. The group's
        /// DateFormatOverride setting replaces M/d/yyyy when present. A TimeMode of MILITARY in any
        /// letter case swaps the 12-hour hh:mm tt for four-digit HHmm, giving for instance
        /// "M/d/yyyy HHmm".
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
