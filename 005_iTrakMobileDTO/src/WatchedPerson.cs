/*
 * Person on the watched list, stored locally and keyed by PersonGuid. It is either read back from
 * storage through the empty constructor or built from the string pairs of a watched list
 * notification. In the second case each value is parsed on its own, and a bad value only leaves
 * its field at the default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SQLite;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A person on the watched list.
    /// </summary>
    public class WatchedPerson
    {
        /// <summary>
        /// Needed alongside the dictionary constructor so SQLite can create instances when reading
        /// rows.
        /// </summary>
        public WatchedPerson()
        {
        }

        /// <summary>
        /// Reads the person from the data of a watched list notification (keys "subjectId",
        /// "subjectFirstName", ...); a missing or unreadable value leaves its field unset.
        /// </summary>
        public WatchedPerson(IDictionary<string, string> subjectDetails)
        {
            // A missing key leaves the out value null, so the matching text field ends up null.
            subjectDetails.TryGetValue("subjectId", out var personId);
            subjectDetails.TryGetValue("subjectFirstName", out var firstName);
            subjectDetails.TryGetValue("subjectMiddleName", out var middleName);
            subjectDetails.TryGetValue("subjectLastName", out var lastName);
            subjectDetails.TryGetValue("subjectGender", out var gender);
            subjectDetails.TryGetValue("subjectRace", out var race);

            PersonId = personId;
            FirstName = firstName;
            MiddleName = middleName;
            LastName = lastName;
            Gender = gender;
            Race = race;

            // Example: "subjectId" holding Guid text sets both PersonId and PersonGuid; any other
            // text sets only PersonId, and PersonGuid stays Guid.Empty.
            if (Guid.TryParse(personId, out var personGuid))
            {
                PersonGuid = personGuid;
            }

            // Invariant "d" means exactly MM/dd/yyyy; a day-first value fails and DateOfBirth
            // stays null.
            if (subjectDetails.TryGetValue("subjectDoB", out var dateOfBirth)
                && DateTime.TryParseExact(dateOfBirth, "d", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var parsedDateOfBirth))
            {
                DateOfBirth = parsedDateOfBirth;
            }

            // Invariant "G" is MM/dd/yyyy HH:mm:ss; on failure WatchStartDate keeps
            // DateTime.MinValue, since it is not nullable.
            if (subjectDetails.TryGetValue("subjectDateAdded", out var dateAdded)
                && DateTime.TryParseExact(dateAdded, "G", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var watchStartDate))
            {
                WatchStartDate = watchStartDate;
            }

            if (subjectDetails.TryGetValue("subjectBestMediaId", out var bestMediaId)
                && Guid.TryParse(bestMediaId, out var bestMediaGuid))
            {
                BestMediaGUID = bestMediaGuid;
            }
        }

        [PrimaryKey]
        public Guid PersonGuid { get; set; }
        public string PersonId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// The notification constructor never sets it, so there it stays Contact.
        /// </summary>
        public PersonType PersonType { get; set; }
        public string Property { get; set; }
        public Guid PropertyGUID { get; set; }
        public Guid BestMediaGUID { get; set; }
        public DateTime WatchStartDate { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Race { get; set; }
    }
}
