/*
 * A SQLite-mapped address record for an entity, with value equality over its columns and a copy
 * method. Equals compares the local keys, the record metadata and every address field, but not
 * HasChanged. Clone copies every property, HasChanged included, so a clone always compares equal
 * to its source.
 */
using System;
using SQLite;

namespace TELRETIA.Dto
{
    public class EntityAddress
    {
        /// <summary>
        /// The attributes make SqliteId the table's primary key, filled in by SQLite on insert
        /// through auto-increment.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }
        public int? ParentSqliteId { get; set; }

        public bool IsInactive { get; set; }

        public int EntityAddressId { get; set; }
        public int? EntityId { get; set; }
        public int? Recorder { get; set; }
        public string RecordDate { get; set; }
        public string StreetNumber { get; set; }
        public string StreetName { get; set; }
        public int? StreetTypeId { get; set; }
        public int? DirectionId { get; set; }
        public string Apartment { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public bool? HasChanged { get; set; }
        public int? AddressTypeId { get; set; }
        public bool? PrintOnReport { get; set; }

        /// <summary>
        /// Any argument that is null or not an EntityAddress becomes null through the `as` cast, so
        /// the typed overload returns false for it.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as EntityAddress);
        public bool Equals(EntityAddress obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            // object.Equals counts two nulls as equal and a null against a value as unequal, and
            // it compares strings by content. HasChanged is not in this chain, so two records that
            // differ only in that flag still compare equal. SqliteId is in the chain, so an
            // unsaved copy with a null key differs from its saved twin.
            return
                object.Equals(IsInactive, obj.IsInactive) &&
                object.Equals(EntityId, obj.EntityId) &&
                object.Equals(ParentSqliteId, obj.ParentSqliteId) &&
                object.Equals(RecordDate, obj.RecordDate) &&
                object.Equals(Recorder, obj.Recorder) &&
                object.Equals(SqliteId, obj.SqliteId) &&
                
                object.Equals(obj.AddressTypeId, this.AddressTypeId) &&
                object.Equals(obj.Apartment, this.Apartment) &&
                object.Equals(obj.City, this.City) &&
                object.Equals(obj.Country, this.Country) &&
                object.Equals(obj.DirectionId, this.DirectionId) &&
                object.Equals(obj.EntityAddressId, this.EntityAddressId) &&
                object.Equals(obj.PrintOnReport, this.PrintOnReport) &&
                object.Equals(obj.State, this.State) &&
                object.Equals(obj.StreetName, this.StreetName) && 
                object.Equals(obj.StreetNumber, this.StreetNumber) &&
                object.Equals(obj.StreetTypeId, this.StreetTypeId) &&
                object.Equals(obj.Zip, this.Zip)
                ;
        }

        /// <summary>
        /// All members are strings, nullable values or bools, so the copy shares no mutable state
        /// with this instance and later edits to either stay separate.
        /// </summary>
        public EntityAddress Clone()
        {
            return new EntityAddress
            {
                EntityId = this.EntityId,
                IsInactive =  this.IsInactive,
                ParentSqliteId =  this.ParentSqliteId,
                RecordDate =  this.RecordDate,
                Recorder =  this.Recorder,
                SqliteId =  this.SqliteId,
                AddressTypeId =  this.AddressTypeId,
                Apartment =  this.Apartment,
                City =  this.City,
                Country =  this.Country,
                DirectionId =  this.DirectionId,
                EntityAddressId =  this.EntityAddressId,
                HasChanged =  this.HasChanged,
                PrintOnReport =  this.PrintOnReport,
                State =  this.State,
                StreetName =  this.StreetName,
                StreetNumber =  this.StreetNumber,
                StreetTypeId =  this.StreetTypeId,
                Zip = this.Zip,
            };
        }
    }
}
