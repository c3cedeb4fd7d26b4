/*
 * Address of a report in ReportAddressTable. It has a primary and a secondary set of location,
 * street number, direction, street, street type and apartment, followed by city, state, country
 * and zip. Location, direction and street type are nullable ids; the other parts are text.
 */
using System;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportAddressTable")]
    public class ReportAddress : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportAddressTable";

        /// <summary>
        /// The Guid key maps to the column named id, the same as on the other report tables.
        /// </summary>
        [Column("id")]
        public Guid ReportAddressId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// The Reference attribute links this row to its parent through Report.ReportId.
        /// </summary>
        [Reference(typeof(Report), nameof(Report.ReportId))]
        public Guid ReportId { get; set; }
        public int? LocationId { get; set; }
        public string StreetNumber { get; set; }
        public int? DirectionId { get; set; }
        public string Street { get; set; }
        public int? StreetTypeId { get; set; }
        public string Apartment { get; set; }
        public int? LocationSecondaryId { get; set; }
        public string StreetNumberSecondary { get; set; }
        public int? DirectionSecondaryId { get; set; }
        public string StreetSecondary { get; set; }
        public int? StreetTypeSecondaryId { get; set; }
        public string ApartmentSecondary { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
    }
}
