/*
 * Date-of-birth helpers that treat DateTime.MinValue and 1 January 1900 as unset, comparing only
 * the date part so the time of day is ignored.
 */
using System;

namespace TELRETIA.Mobile.Core.Utilities
{
    public static class BlankDate
    {
        private static readonly DateTime _blankSqlBaseDate = new DateTime(1900, 1, 1, 0, 0, 0);

        public static bool IsDateOfBirthSet(this DateTime dateOfBirth)
        {
            // Today's date is also treated as not set, so a real birth date of today reads as
            // missing.
            return (dateOfBirth.Date != DateTime.Now.Date && dateOfBirth.Date != DateTime.MinValue.Date && dateOfBirth.Date != _blankSqlBaseDate.Date);
        }

        public static bool IsBlankOrMinValue(this DateTime dateOfBirth)
        {
            return (dateOfBirth.Date == DateTime.MinValue.Date || dateOfBirth.Date == _blankSqlBaseDate.Date);
        }

        public static DateTime ConvertStringToDateOfBirth(string dateOfBirth)
        {
            // If parsing fails, the result is DateTime.MinValue, which IsBlankOrMinValue reports
            // as blank; parsing follows the current culture.
            DateTime.TryParse(dateOfBirth, out var convertedDob);
            return convertedDob;
        }
    }
}
