/*
 * Flattens either a mobile alert or a silent alert into one row shape, so a single grid can list
 * both kinds. Each mapping constructor copies fields from its source, tags the row with AlertType,
 * and keeps the source in BackingObject so its type-specific data can be reached later. Fields a
 * silent alert lacks get fixed fallbacks: not inactive, an empty claimer name and null claim
 * dates, while its geolocation list and RowVersion stay null. The parameterless constructor starts
 * at Version 1 with an empty geolocation list.
 */
using System;
using System.Collections.Generic;
using TELRETIA.Blert.Enum;
using TELRETIA.Blert.DTO;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Portable.Blert.DTO
{
    public class BlertGenericAlertGridRowModel : IVersionedDto
    {
        public BlertAlertType AlertType { get; set; }
        public int ID { get; set; }
        public bool IsInactive { get; set; } // Not present in SilentAlerts
        public string DeviceID { get; set; }
        public string InitialAlertDescription { get; set; } // SilentAlert stores information about user. For MobileAlert, store Alert Description
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Whole numbers; the silent-alert constructor rounds its double values into Elevation and
        /// Accuracy.
        /// </summary>
        public int? Elevation { get; set; }
        public int? Accuracy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime CreatedDateUTC { get; set; }
        public string ClaimedByUserDisplayName { get; set; }
        public DateTime? ClaimedDate { get; set; }
        public DateTime? ClaimedDateUTC { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? CompletedDateUTC { get; set; }
        public Guid? ReportId { get; set; }
        /// <summary>
        /// Both mapping constructors store 0 when the source has no dispatch call ID, so in a row 0
        /// and an absent call look the same.
        /// </summary>
        public int DispatchCallID { get; set; }
        public int Version { get; protected set; }
        public DictionaryModel SecurityCategory { get; set; }
        public DictionaryModel Status { get; set; }
        /// <summary>
        /// Copied from a mobile alert; the silent-alert constructor leaves it null.
        /// </summary>
        public byte[] RowVersion { get; set; }
        /// <summary>
        /// Holds the same object that was passed to the mapping constructor; cast it according to
        /// AlertType to reach fields the row does not carry.
        /// </summary>
        public object BackingObject { get; set; }
        public List<MobileAlertGeolocationModel> MobileAlertGeolocationModels { get; set; }
        public GroupModel Group { get; set; }
        public string BeaconLocation { get; set; }

        /// <summary>
        /// Builds an empty row, for example for a deserializer; unlike the silent-alert
        /// constructor, it supplies an empty geolocation list.
        /// </summary>
        public BlertGenericAlertGridRowModel() {
            Version = 1;
            MobileAlertGeolocationModels = new List<MobileAlertGeolocationModel>();
        }

        /// <summary>
        /// Maps a mobile alert field by field, with RecordDate becoming CreatedDate and
        /// MobileAlertStatus becoming Status. The geolocation list is the source's own list
        /// reference, so later changes to that list also show up through this row.
        /// </summary>
        public BlertGenericAlertGridRowModel(MobileAlertModel mobileAlertModel)
        {
            AlertType = BlertAlertType.MobileAlert;
            ID = mobileAlertModel.ID;
            IsInactive = mobileAlertModel.IsInactive;
            DeviceID = mobileAlertModel.DeviceID;
            InitialAlertDescription = mobileAlertModel.InitialAlertDescription;
            Latitude = mobileAlertModel.Latitude; 
            Longitude = mobileAlertModel.Longitude;
            Elevation = mobileAlertModel.Elevation;
            Accuracy = mobileAlertModel.Accuracy;
            CreatedDate = mobileAlertModel.RecordDate;
            CreatedDateUTC = mobileAlertModel.RecordDateUTC;
            ClaimedByUserDisplayName = mobileAlertModel.ClaimedByUserDisplayName;
            ClaimedDate = mobileAlertModel.ClaimedDate;
            ClaimedDateUTC = mobileAlertModel.ClaimedDateUTC;
            CompletedDate = mobileAlertModel.CompletedDate;
            CompletedDateUTC = mobileAlertModel.CompletedDateUTC;
            ReportId = mobileAlertModel.ReportId;
            // Example: a DispatchCallID of null gives 0, and 57 gives 57.
            DispatchCallID = mobileAlertModel.DispatchCallID.HasValue ? mobileAlertModel.DispatchCallID.Value : 0;
            // The row reports the source's version, not the 1 that the parameterless constructor
            // would set.
            Version = mobileAlertModel.Version;
            SecurityCategory = mobileAlertModel.SecurityCategory;
            Status = mobileAlertModel.MobileAlertStatus;
            RowVersion = mobileAlertModel.RowVersion;
            BackingObject = mobileAlertModel;
            MobileAlertGeolocationModels = mobileAlertModel.MobileAlertGeolocationModels;
            Group = mobileAlertModel.Group;
            // The null-conditional operator yields a null location when the alert has no beacon
            // identification, instead of throwing.
            BeaconLocation = mobileAlertModel.BeaconIdentification?.Location;
        }

        /// <summary>
        /// Maps a silent alert. It has no claim data or inactive flag, so those get fixed values,
        /// and the geolocation list and RowVersion are left null.
        /// </summary>
        public BlertGenericAlertGridRowModel(BlertSilentAlertModel silentAlertModel)
        {
            AlertType = BlertAlertType.SilentAlert;
            ID = silentAlertModel.ID;
            IsInactive = false;
            DeviceID = silentAlertModel.DeviceID;
            // The description is built from the creator's name and ID instead of being copied from
            // the source.
            InitialAlertDescription = CreateInitialAlertForSilentAlert(silentAlertModel);
            Latitude = silentAlertModel.Latitude; 
            Longitude = silentAlertModel.Longitude;
            // Math.Round uses banker's rounding by default: 12.5 gives 12 and 13.5 gives 14; the
            // rounded double is then cast to int.
            Elevation = (int)Math.Round(silentAlertModel.Elevation);
            Accuracy = (int)Math.Round(silentAlertModel.Accuracy);
            CreatedDate = silentAlertModel.CreatedDate;
            CreatedDateUTC = silentAlertModel.CreatedDateUTC;
            ClaimedByUserDisplayName = "";
            ClaimedDate = null;
            ClaimedDateUTC = null;
            CompletedDate = silentAlertModel.CompletedDate;
            CompletedDateUTC = silentAlertModel.CompletedDateUTC;
            ReportId = silentAlertModel.ReportId;
            DispatchCallID = silentAlertModel.DispatchCallID.HasValue ? silentAlertModel.DispatchCallID.Value : 0;
            Version = silentAlertModel.Version;
            SecurityCategory = silentAlertModel.SecurityCategory;
            // Builds a status record from the enum: ID is the member's numeric value and Value is
            // its name in upper case. For a member Foo with value 2, this gives ID 2 and Value
            // "FOO".
            Status = new DictionaryModel { ID = (int)silentAlertModel.MobileAlertStatus, Value = silentAlertModel.MobileAlertStatus.ToString().ToUpper() };
            Group = silentAlertModel.Group;
            BackingObject = silentAlertModel;
            BeaconLocation = silentAlertModel.BeaconIdentification?.Location;
        }

        /// <summary>
        /// Name and ID are checked separately. A null or empty name gives "Created by: Anonymous",
        /// a name X with ID 42 gives "Created by: X (id# 42)", and an empty name with ID 42 gives
        /// "Created by: Anonymous (id# 42)".
        /// </summary>
        private string CreateInitialAlertForSilentAlert(BlertSilentAlertModel silentAlertModel)
        {
            System.Text.StringBuilder constructSilentAlertInfo = new System.Text.StringBuilder();
            constructSilentAlertInfo.Append("Created by: ");
            if (string.IsNullOrEmpty(silentAlertModel.CreatedByProfileName))
                constructSilentAlertInfo.Append("Anonymous");
            else
                constructSilentAlertInfo.Append(silentAlertModel.CreatedByProfileName);
            if (!string.IsNullOrEmpty(silentAlertModel.CreatedByProfileId))
            {
                constructSilentAlertInfo.Append(" (id# ");
                constructSilentAlertInfo.Append(silentAlertModel.CreatedByProfileId);
                constructSilentAlertInfo.Append(")");
            }
            return constructSilentAlertInfo.ToString();
        }
    }
}
