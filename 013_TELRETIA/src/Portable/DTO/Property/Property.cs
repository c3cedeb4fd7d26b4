/*
 * One property item on a report, keyed by PropertyId in column "id" and referencing
 * Report.ReportId. It holds descriptive fields, optional lookup ids for disposition, category,
 * type, code and color, and details of value, quantity, damage and recovery.
 */
using System;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRETIA.Portable.DTO.Report;
using SQLite;

namespace TELRETIA.Portable.DTO.Property
{
    [JsonObject(Title = "PropertyTable")]
    public class Property : DtoBase
    {
        public Property()
        {
            // Sets RecordDate from the local clock at construction, so a new item has a date
            // before anything else assigns one.
            RecordDate = DateTime.Now;
        }

        [JsonIgnore]
        public const string TABLE_NAME = "PropertyTable";

        [Column("id")]
        public int PropertyId { get; set; }

        [Reference(typeof(TELRETIA.Portable.DTO.Report.Report), nameof(Report.Report.ReportId))]
        public Guid ReportId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        public int? GroupId { get; set; }
        public string Description { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string Upc { get; set; }
        public string SerialNumber { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// Nullable decimals, so an unknown value stays null rather than becoming zero.
        /// </summary>
        public decimal? Value { get; set; }
        public int? Quantity { get; set; }
        public string Note { get; set; }
        public int? PropertyDispositionId { get; set; }
        public int? PropertyCategoryId { get; set; }
        public int? PropertyTypeId { get; set; }
        public int? UcrPropertyCodeId { get; set; }
        public int? PropertyColorId { get; set; }
        public int? OwnerShip { get; set; }
        public bool IsDamaged { get; set; }
        public string Damage { get; set; }
        public decimal? RecoveredValue { get; set; }
        public DateTime? RecoveredDate { get; set; }
        public string ReferenceNo { get; set; }
    }
}
