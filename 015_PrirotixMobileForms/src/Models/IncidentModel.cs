using System;
using System.Globalization;
using Prirotix.Mobile.Core.Dto;
using Xamarin.Forms.Maps;

namespace Prirotix.Mobile.Forms.Models
{
    /// <summary>
    /// An incident as the map page shows it: the server's text fields parsed, plus where the
    /// signed-in user stands on it (responding or staged).
    /// </summary>
    public class IncidentModel
    {
        /// <summary>
        /// The status keys the user's status update takes (IIncidentData.StatusUpdate).
        /// </summary>
        public const string RespondingStatus = "responding";
        public const string StagingStatus = "staging";

        /// <summary>
        /// The status key for a stored status: the key itself, or the server's label for it
        /// ("Responding", "On-Scene"); anything else is none.
        /// </summary>
        public static string ToStatusKey(string status)
        {
            switch (status?.ToLowerInvariant())
            {
                case RespondingStatus:
                    return RespondingStatus;
                case StagingStatus:
                case "on-scene":
                    return StagingStatus;
                default:
                    return null;
            }
        }

        public IncidentModel(Incident incident, string userStatus = null)
        {
            Incident = incident ?? throw new ArgumentNullException(nameof(incident));
            UserStatus = userStatus;

            var culture = new CultureInfo("en-US");
            if (double.TryParse(incident.Latitiude, NumberStyles.Float, culture, out var latitude)
                && double.TryParse(incident.Longitude, NumberStyles.Float, culture, out var longitude))
            {
                Position = new Position(latitude, longitude);
            }

            if (System.DateTime.TryParse(incident.DateTime, culture, DateTimeStyles.None, out var dateTime))
            {
                DateTime = dateTime;
            }
        }

        public Incident Incident { get; }

        public string Id => Incident.Id;

        public string Name => Incident.Name;

        public string Location => Incident.Location;

        public string ImageUrl => Incident.MapIcon;

        /// <summary>
        /// When the incident started; null when the server's text is not a date.
        /// </summary>
        public DateTime? DateTime { get; }

        public string DateTimeString => DateTime?.ToString("MM/dd/yyyy hh:mm tt", new CultureInfo("en-US")) ?? Incident.DateTime;

        /// <summary>
        /// Null when the incident has no usable coordinates.
        /// </summary>
        public Position? Position { get; }

        /// <summary>
        /// The user's own status on this incident ("responding", "staging" or none).
        /// </summary>
        public string UserStatus { get; }

        public bool IsResponding => UserStatus == RespondingStatus;

        public bool IsStaging => UserStatus == StagingStatus;
    }
}
