/*
 * Holds one location's address and contact details as a flat record that sqlite-net can store,
 * keyed by LocationId. Clone produces an independent copy, and Equals compares every property by
 * value, so a copy and its source stay equal until one of them is edited.
 */
using System;
using TELRETIA.Domain;
using Domain = TELRETIA.Domain.LocationAddress;
using SQLite;

namespace TELRETIA.Dto
{
    public class LocationAddress
    {
        public bool IsInactive { get; set; }
        /// <summary>
        /// RecordDate is kept as text, so Equals compares it character by character, and the same
        /// moment written in two formats counts as a difference.
        /// </summary>
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        /// <summary>
        /// sqlite-net uses this property as the table's primary key, so a second row with the same
        /// LocationId conflicts with the first.
        /// </summary>
        [PrimaryKey]
        public int? LocationId { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string StreetNumber { get; set; }
        public int? DirectionId { get; set; }
        public string StreetName { get; set; }
        public int? StreetTypeId { get; set; }
        public string Apartment { get; set; }
        public bool? isCaseReport { get; set; }
        public bool? isDispatchCall { get; set; }
        public string Notes { get; set; }
        public string Country { get; set; }

        public LocationAddress Clone()
        {
            // Every property is a string, bool, int? or bool?, so this member-by-member copy
            // shares no mutable state with the source.
            return new LocationAddress
            {
                Apartment = Apartment,
                City = City,
                Country = Country,
                DirectionId = DirectionId,
                Email = Email,
                Fax = Fax,
                isCaseReport = isCaseReport,
                isDispatchCall = isDispatchCall,
                IsInactive = IsInactive,
                LocationId = LocationId,
                Notes = Notes,
                Phone = Phone,
                RecordDate = RecordDate,
                Recorder = Recorder,
                State = State,
                StreetName = StreetName,
                StreetNumber = StreetNumber,
                StreetTypeId = StreetTypeId,
                Zip = Zip
            };
        }
        public override bool Equals(object obj)
        {
            // The as cast yields null for an object of any other type, which the typed overload
            // turns into false.
            return Equals(obj as LocationAddress);
        }
        public bool Equals(LocationAddress obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (ReferenceEquals(obj, this))
            {
                // The same instance is equal to itself, so the field comparisons are skipped.
                return true;
            }
            else
            {
                // object.Equals treats two nulls as equal and null against a value as unequal, and
                // it compares strings case-sensitively, so City "Austin" differs from "austin".
                return object.Equals(Apartment, obj.Apartment)
                    && object.Equals(City, obj.City)
                    && object.Equals(Country, obj.Country)
                    && object.Equals(DirectionId, obj.DirectionId)
                    && object.Equals(Email, obj.Email)
                    && object.Equals(Fax, obj.Fax)
                    && object.Equals(isCaseReport, obj.isCaseReport)
                    && object.Equals(isDispatchCall, obj.isDispatchCall)
                    && object.Equals(IsInactive, obj.IsInactive)
                    && object.Equals(LocationId, obj.LocationId)
                    && object.Equals(Notes, obj.Notes)
                    && object.Equals(Phone, obj.Phone)
                    && object.Equals(RecordDate, obj.RecordDate)
                    && object.Equals(Recorder, obj.Recorder)
                    && object.Equals(State, obj.State)
                    && object.Equals(StreetName, obj.StreetName)
                    && object.Equals(StreetNumber, obj.StreetNumber)
                    && object.Equals(StreetTypeId, obj.StreetTypeId)
                    && object.Equals(Zip, obj.Zip);
            }
        }


    }
}
