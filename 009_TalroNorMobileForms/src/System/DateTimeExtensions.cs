using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Common.Mobile.Core.Utilities;
using System;

namespace System
{
    ///<summary>
    ///Extension methods for the DateTime class
    /// </summary>
    public static class DateTimeExtensions
    {
        private static readonly ISystemSettingsData SystemSettingsData = DI.Get<ISystemSettingsData>();

        /// <summary>
        /// A simplified date &amp; time string format for the purpose of grouping displays
        /// </summary>
        /// <param name="dateTime">A Date and time in UTC</param>
        /// <param name="groupId">Group ID to pull custom formatting</param>
        /// <returns></returns>
        public static string ToGroupFormat(this DateTime dateTime, int? groupId)
        {
            // Falls back to the default DateTime string, unconverted to local time, when no
            // positive group ID is given.
            var groupDateTime = $"{dateTime}";
            if (groupId.HasValue & groupId > 0)
            {
                // Default M/d/y hh:mm tt
                String dateFormat = @"M/d/y hh:mm tt";

                // A missing setting returns null and keeps the default; both lookups run only for
                // a positive group ID.
                Datum dateFormatDatum = SystemSettingsData.GetIndividualSystemSetting(groupId, "DateFormatOverride");
                Datum timeModeDatum = SystemSettingsData.GetIndividualSystemSetting(groupId, "TimeMode");

                if (dateFormatDatum != null)
                {
                    dateFormat = dateFormatDatum.Data;
                }

                string timeMode = "";
                if (timeModeDatum != null)
                {
                    // The time comes from TimeMode alone, so the default keeps only the date.
                    if (dateFormatDatum == null)
                    {
                        dateFormat = @"M/d/y";
                    }

                    // The comparison ignores case, so "military" and "Military" both select
                    // 24-hour time.
                    if (timeModeDatum.Data.ToUpper().Equals("MILITARY"))
                    {
                        timeMode = "HHmm";
                    }
                    else
                    {
                        timeMode = "hh:mm tt";
                    }
                }
                // When TimeMode is unset the result ends in a trailing space. When TimeMode is set
                // and there is no override, the date-only default is joined with it, e.g. "M/d/y HHmm".
                dateFormat = dateFormat + " " + timeMode;
                // Input is taken as UTC and shown in the device's local time zone.
                groupDateTime = dateTime.ToLocalTime().ToString(dateFormat);
            }

            return groupDateTime;
        }
    }
}
