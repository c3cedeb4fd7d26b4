/*
 * A SQLite-mapped phone record for an entity. Its Equals compares all twelve properties. Clone
 * copies each of them, so a clone compares equal to its source until one of the two is changed.
 */
using System;
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
    public class EntityPhone : IServiceDto
    {
        /// <summary>
        /// The attributes make SqliteId the table's primary key, filled in by SQLite on insert
        /// through auto-increment.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }
        public int? ParentSqliteId { get; set; }

        /// <summary>
        /// Both the text PhoneType and the numeric PhoneTypeId are stored, and Equals checks both.
        /// </summary>
        public string PhoneType { get; set; }

        public bool IsInactive { get; set; }

        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public int? Id { get; set; }
        public int? GroupId { get; set; }
        public int? EntityId { get; set; }
        public int? PhoneTypeId { get; set; }
        public string PhoneNumber { get; set; }
        public string Extension { get; set; }



        /// <summary>
        /// A null argument, or any object that is not an EntityPhone, becomes null through `as`, so
        /// the comparison returns false.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as EntityPhone);
        public bool Equals(EntityPhone obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            // Unlike the address record, no property is left out here. Two phones match only when
            // every field is equal, local keys included, with nulls counted equal only to nulls.
            return
                object.Equals(IsInactive, obj.IsInactive) &&
                object.Equals(EntityId, obj.EntityId) &&
                object.Equals(Extension, obj.Extension) &&
                object.Equals(GroupId, obj.GroupId) &&
                object.Equals(Id, obj.Id) &&
                object.Equals(ParentSqliteId, obj.ParentSqliteId) &&
                object.Equals(PhoneNumber, obj.PhoneNumber) &&
                object.Equals(PhoneType, obj.PhoneType) &&
                object.Equals(PhoneTypeId, obj.PhoneTypeId) &&
                object.Equals(RecordDate, obj.RecordDate) &&
                object.Equals(Recorder, obj.Recorder) &&
                object.Equals(SqliteId, obj.SqliteId);
        }

        /// <summary>
        /// All fields are strings, nullable ints or a bool, so the copy can be edited without
        /// affecting this instance.
        /// </summary>
        public EntityPhone Clone()
        {
            return new EntityPhone
            {
                EntityId = this.EntityId,
                GroupId = this.GroupId,
                Extension = this.Extension,
                Id = this.Id,
                IsInactive = this.IsInactive,
                ParentSqliteId = this.ParentSqliteId,
                PhoneNumber = this.PhoneNumber,
                PhoneType = this.PhoneType,
                PhoneTypeId = this.PhoneTypeId,
                RecordDate = this.RecordDate,
                Recorder = this.Recorder,
                SqliteId = this.SqliteId,
            };
        }
    }
}
