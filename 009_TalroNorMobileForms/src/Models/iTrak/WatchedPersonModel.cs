using System;
using iTrak.Mobile.DTO;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// A person on the watched list, with the addresses of their photo.
    /// </summary>
    public class WatchedPersonModel
    {
        public Guid PersonGuid { get; set; }

        public string PersonId { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string FullName { get; set; }

        public PersonType PersonType { get; set; }

        public string Property { get; set; }

        public Guid PropertyGUID { get; set; }

        public Guid BestMediaGUID { get; set; }

        public DateTime WatchStartDate { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string Gender { get; set; }

        public string Race { get; set; }

        public string ImageUrl { get; set; }

        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// What the push message asked for: the person added to or removed from the list.
        /// </summary>
        public string Action { get; set; }
    }
}
