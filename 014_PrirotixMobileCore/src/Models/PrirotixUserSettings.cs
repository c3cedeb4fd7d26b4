/*
 * Local SQLite row for the signed-in user: identity, signing credentials, preferences and the last
 * reported position. Readers take the table's first row.
 */
using SQLite;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Prirotix.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class PrirotixUserSettings
    {
        /// <summary>
        /// Auto-incremented key; a login inserts a new row rather than reusing one.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Holds the Id from the login reply.
        /// </summary>
        public string AuthenticateId { get; set; }
        public bool? IsLocationTrackingEnabled { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        /// <summary>
        /// SendUserLocation writes this from DateTime.UtcNow, and UserData marks it as UTC when
        /// read back.
        /// </summary>
        public DateTime? LastPositionUpdateDate { get; set; }
        public int? MapType { get; set; }
        public string CallSign { get; set; }
        public string CoordinateTimestamp { get; set; }
        /// <summary>
        /// Stored as text even though the login reply carries an int?.
        /// </summary>
        public string TaskId { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public int? IncidentId { get; set; }
        public string AccessKeyId { get; set; }
        public string Secret { get; set; }
        public string SecurityToken { get; set; }
        public string Sid { get; set; }
    }
}
