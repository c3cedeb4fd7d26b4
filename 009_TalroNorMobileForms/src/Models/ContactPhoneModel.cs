/*
 * Holds one phone entry of a contact, with its ids, recorder, record date and reference fields.
 * Setters for type, number and extension call OnPropertyChanged only when the value actually
 * changes. Equals and GetHashCode both depend on those same three fields. Clone builds a new
 * instance from the current values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public class ContactPhoneModel : BaseModel
    {
        /// <summary>
        /// Backing fields for the only three properties whose setters check for a change and
        /// notify; the others are plain auto-properties.
        /// </summary>
        private AutoCompleteObject _phoneType;
        private string _phoneNumber;
        private string _extension;

        public int Id { get; set; }

        public bool IsInactive { get; set; }

        public int? EntityId { get; set; }

        public int? SqliteId { get; set; }

        public int? ParentSqliteId { get; set; }

        /// <summary>
        /// Nothing here derives RecordDateString from RecordDate or the reverse: each is set on its
        /// own, and Clone copies both.
        /// </summary>
        public string RecordDateString { get; set; }
        public DateTime RecordDate { get; set; }

        public int? Recorder { get; set; }

        public Guid ReferenceId { get; set; }

        public AutoCompleteObject PhoneType
        {
            get { return _phoneType; }
            set
            {
                // The static Equals treats two nulls as equal and compares strings by content, so
                // assigning "555" twice notifies only once.
                if (!Equals(_phoneType, value))
                {
                    _phoneType = value;
                    OnPropertyChanged();
                }
            }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                if (!Equals(_phoneNumber, value))
                {
                    _phoneNumber = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Extension
        {
            get { return _extension; }
            set
            {
                if (!Equals(_extension, value))
                {
                    _extension = value;
                    OnPropertyChanged();
                }
            }
        }

        public override bool Equals(object obj)
        {
            // A null or any object that is not a ContactPhoneModel returns false here.
            var m = obj as ContactPhoneModel;
            if (m == null)
            {
                return false;
            }
            if (m == this)
            {
                return true;
            }

            // Id, EntityId, SqliteId, RecordDate and the other bookkeeping fields are ignored, so
            // two records with different Ids but the same type, number and extension compare
            // equal.
            return Equals(m.PhoneType, PhoneType) &&
                Equals(m.PhoneNumber, PhoneNumber) &&
                Equals(m.Extension, Extension);
        }

        public ContactPhoneModel Clone()
        {
            // PhoneType is cloned when present and stays null otherwise; the value-type and string
            // fields are assigned directly.
            return new ContactPhoneModel()
            {
                Id = Id,
                EntityId = EntityId,
                PhoneType = PhoneType?.Clone(),
                PhoneNumber = PhoneNumber,
                Extension = Extension,
                RecordDateString = RecordDateString,
                RecordDate = RecordDate,
                Recorder = Recorder,
                SqliteId = SqliteId,
                ParentSqliteId = ParentSqliteId,
                ReferenceId = ReferenceId
            };
        }

        /// <summary>
        /// The hash uses the same fields Equals compares: type, number and extension.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(PhoneType, PhoneNumber, Extension);
        }
    }
}
