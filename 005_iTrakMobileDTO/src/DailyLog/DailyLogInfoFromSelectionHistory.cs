using System;
using SQLite;

namespace iTrak.Mobile.DTO.DailyLog
{
    /// <summary>
    /// A person lately chosen as the source of a daily log's information, one entry a person.
    /// </summary>
    public class DailyLogInfoFromSelectionHistory : IPerson
    {
        [PrimaryKey]
        public Guid PersonGuid { get; set; }
        public PersonType PersonType { get; set; }
        public string PersonId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public Guid PropertyGUID { get; set; }
        public DateTime LastSelectedDate { get; set; }
    }
}
