/*
 * Describes one incident type as a row of the local SQLite table HIncidentType and as a JSON
 * payload, with a list response that wraps several of them beside a ResponseStatus. RecordDate
 * stays a string, so it is stored and serialized as text, while RawRecordDate converts it to and
 * from a DateTime when read or assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using Newtonsoft.Json;
using TELRETIA.Common.Extensions;
using SQLite;

namespace TELRETIA.Dto
{
    [Table("HIncidentType")]
    public class HIncidentType : ITreeNode
    {
        [PrimaryKey]
        public int? Id { get; set; }
        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public string IncidentType { get; set; }
        public int? Left { get; set; }
        public int? Right { get; set; }
        public string FullString { get; set; }
        public int? fk_Clery { get; set; }
        public int? fk_EntityCategoricalInformation { get; set; }
        public string Abbreviation { get; set; }
        public int? ParentID { get; set; }
        public string EmailReportsAfterWritten { get; set; }
        public string EmailReportsAfterReview { get; set; }
        public string EmailAnalysisAlertNotifications { get; set; }
        public int? ChildLevel { get; set; }

        /// <summary>
        /// Marked Ignore, so sqlite-net keeps no column for it; after a load it holds only what
        /// code adds to the empty list made by the constructor.
        /// </summary>
        [Ignore]
        public List<int> Children { get; set; }

        public string NodePath { get; set; }

        public string Name { get; set; }

        public HIncidentType()
        {
            Children = new List<int>();
        }

        /// <summary>
        /// Neither stored nor serialized. Reading parses RecordDate as a long, and null, empty or
        /// non-numeric text such as "abc" reads as DateTime.Now; assigning writes the converted
        /// number back as text.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public DateTime RawRecordDate
        {
            get
            {
                long unixTime;
                if (long.TryParse(RecordDate, out unixTime))
                {
                    return unixTime.FromUnixTime();
                }
                return DateTime.Now;
            }
            set
            {
                RecordDate = value.ToUnixTime().ToString();
            }
        }
    }

    public class HIncidentTypeListResponse : IHasResponseStatus
    {
        public List<HIncidentType> HIncidentTypeResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
