/*
 * Holds one vehicle tow record as a SQLite row, with value equality over its eleven properties and
 * a field-by-field copy, so a Clone() result compares equal to its source until one of its
 * properties is changed.
 */
using SQLite;

namespace TELRETIA.Dto
{
    public class VehicleTowInformation
    {
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }
        public int? ParentSqliteId { get; set; }

        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public int? VehicleId { get; set; }

        public string Address { get; set; }
        public string TowTruckCompany { get; set; }
        public string TowTruckPlate { get; set; }
        public string TowTruckDriver { get; set; }
        public string Note { get; set; }



        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not a VehicleTowInformation, so the
            // typed overload then returns false.
            return Equals(obj as VehicleTowInformation);
        }

        public bool Equals(VehicleTowInformation obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;


            // Each pair goes through the static object.Equals, which is true when both sides are
            // null, as a nullable without a value boxes to null; SqliteId is included, so two rows
            // with identical content but different ids are unequal.
            return Equals(ParentSqliteId, obj.ParentSqliteId) &&
                    Equals(SqliteId, obj.SqliteId) &&
                    Equals(IsInactive, obj.IsInactive) &&
                    Equals(RecordDate, obj.RecordDate) &&
                    Equals(Recorder, obj.Recorder) &&
                    Equals(VehicleId, obj.VehicleId) &&

                    Equals(Address, obj.Address) &&
                    Equals(TowTruckCompany, obj.TowTruckCompany) &&
                    Equals(TowTruckPlate, obj.TowTruckPlate) &&
                    Equals(TowTruckDriver, obj.TowTruckDriver) &&
                    Equals(Note, obj.Note);
        }

        public VehicleTowInformation Clone()
        {
            // Strings are shared by reference; being immutable, they cannot be changed through the
            // copy.
            return (new VehicleTowInformation
            {
                ParentSqliteId = this.ParentSqliteId,
                SqliteId = this.SqliteId,
                IsInactive = this.IsInactive,
                RecordDate = this.RecordDate,
                Recorder = this.Recorder,
                VehicleId = this.VehicleId,

                Address = this.Address,
                TowTruckCompany = this.TowTruckCompany,
                TowTruckPlate = this.TowTruckPlate,
                TowTruckDriver = this.TowTruckDriver,
                Note = this.Note
            });
        }
    }
}
