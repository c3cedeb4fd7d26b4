using System;
using Newtonsoft.Json;
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    /// <summary>
    /// The JSON title and TABLE_NAME both read "LocationTable"; keep them equal when renaming.
    /// </summary>
    [JsonObject(Title = "LocationTable")]
    public class Location : ITreeNode
    {
        /// <summary>
        /// Marked JsonIgnore so the constant is never written into the serialized record.
        /// </summary>
        [JsonIgnore]
        public const string TABLE_NAME = "LocationTable";

        /// <summary>
        /// Primary Key
        /// </summary>
        [Column("id")]
        [JsonProperty("Id")]
        public int LocationId { get; set; }

        /// <summary>
        /// Duplicates  the Location.ID
        /// </summary>
        [JsonIgnore]
        int? ITreeNode.Id
        {
            get { return LocationId; }
            set { if (value.HasValue) LocationId = value.Value; }
        }

        /// <summary>
        /// Contains the name of each individual location.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Contains the name of the entire location hierarchy for better readability.
        /// </summary>
        public string FullString { get; set; }

        /// <summary>
        /// Similar to name but is allowed to be shorter to fit the needs of the field being used in.
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Contains the absolute node location of each individual location.  
        /// </summary>
        public int? ParentID { get; set; }

        /// <summary>
        /// Notes contains a more detailed description of the physical location of the
        /// checkpoint (e.g. in Building 4, on the west side by the stairwell).
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Contains the numeric number representing the depth of the location in the tour lineage.
        /// </summary>
        public int? ChildLevel { get; set; }

        /// <summary>
        /// Contains the relative path to the location.
        /// </summary>
        public string NodePath { get; set; }

        /// <summary>
        /// Identifies the user who created the record.
        /// </summary>
        public int Recorder { get; set; }

        /// <summary>
        /// Contains the date and time the record was created.
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Indicates if the record is inactive or active.
        /// </summary>
        public bool? IsInactive { get; set; }
    }
}
