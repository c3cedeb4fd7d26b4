/*
 * A vehicle row in VehicleTable, tied to a report through ReportId. It holds plate, VIN, year,
 * style, make, color and model, plus damage, insurance, permit and tow details. Lookups such as
 * plate type, style, make and color are nullable ids, while plate state and plate expiration are
 * free text.
 */
namespace TELRETIA.Portable.DTO.Vehicle
{
    using System;
    using Newtonsoft.Json;
    using SQLite;
    using Melberel.DataSync.Core;
    /// <inheritdoc />
    /// <PrimaryProperty>VehicleId</PrimaryProperty>
    /// <IdField>VehicleId</IdField>
    [JsonObject(Title = "VehicleTable")]
    public class Vehicle : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "VehicleTable";
        /// <summary>
        /// RecordDate starts as the device's local time, so a new vehicle is timestamped before it
        /// is saved.
        /// </summary>
        public Vehicle()
        {
            this.RecordDate = DateTime.Now;
        }

        /// <summary>
        /// Int primary key stored in the column named id.
        /// </summary>
        [Column("id")]
        public int VehicleId { get; set; }
        /// <summary>
        /// Links the vehicle to its parent report through Report.ReportId, the same way the report
        /// child tables do.
        /// </summary>
        [Reference(typeof(Report.Report), nameof(Report.Report.ReportId))]
        public Guid ReportId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        public int? PlateTypeId { get; set; }

        public string Plate { get; set; }

        public string PlateState { get; set; }

        public string PlateExpiration { get; set; }

        public string Vin { get; set; }

        public int? VehicleYear { get; set; }

        public int? VehicleStyleId { get; set; }

        public int? VehicleMakeId { get; set; }

        public int? VehicleColorId { get; set; }

        public string Model { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// References Contact.ContactId, linking the vehicle to a contact entry; it is null when
        /// there is none.
        /// </summary>
        [Reference(typeof(Contact.Contact), nameof(Contact.Contact.ContactId))]
        public int? EntityId { get; set; }

        public int? MasterVehicleId { get; set; }

        public string Damage { get; set; }

        public bool? IsDamaged { get; set; }

        public string InsuranceCompany { get; set; }

        public string InsurancePolicyNumber { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public string PermitNumber { get; set; }
        public string PermitNumbers { get; set; }

        public bool? IsPrintInCitation { get; set; }

        public bool? IsVehicleTowed { get; set; }

        /// <summary>
        /// Marked DateTimeLocal like RecordDate, while ExpiryDate has no such attribute.
        /// </summary>
        [DateTimeLocal]
        public DateTime? TowRecordDate { get; set; }

        public string TowAddress { get; set; }

        public int? TowRecorder { get; set; }

        public string TowTruckCompany { get; set; }

        public string TowTruckPlate { get; set; }

        public string TowTruckDriver { get; set; }

        public string TowNote { get; set; }
    }
}
