/*
 * Holds one violation, with an optional fine amount, as both a sqlite-net row and a service DTO,
 * plus a list response wrapping several violations with a ResponseStatus. With no Table attribute,
 * sqlite-net names the table after the class.
 */
namespace TELRETIA.Dto
{
    using System;
    using System.Collections.Generic;
    using TELRETIA.Dto.Interface;
    using Newtonsoft.Json;
    using TELRETIA.Common.Extensions;
    using SQLite;

    public class HViolation : IServiceDto, ITreeNode
    {
        [PrimaryKey]
        public int? Id { get; set; }
        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Violation { get; set; }
        public string Description { get; set; }
        public decimal? FineAmount { get; set; }
        public int? left { get; set; }
        public int? right { get; set; }
        public string FullString { get; set; }
        /// <summary>
        /// Name has no column of its own: it reads and writes Violation, so setting Name to "X"
        /// leaves Violation equal to "X", and that is the value stored.
        /// </summary>
        [Ignore]
        public string Name
        { 
            get
            { 
                return this.Violation;
            }
            set
            { 
                this.Violation = value;
            }
        }
        public string Abbreviation { get; set; }
        public int? ParentID { get; set; }
        public string NodePath { get; set; }
        public int? ChildLevel { get; set; }
        public int? GroupId { get; set; }

        /// <summary>
        /// An unparsable or null RecordDate reads as DateTime.Now, never null; assigning a DateTime
        /// stores its converted number as text.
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

    public class HViolationListResponse : IHasResponseStatus
    {

        public List<HViolation> HViolationResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
