/*
 * Holds a set of contact search criteria, raises property-change notifications for some fields,
 * can be copied, and compares by value. The name, social-security-number, race and gender setters
 * call OnPropertyChanged from BaseModel. The age, height and weight fields are plain
 * auto-properties and raise nothing. Clone, Equals and GetHashCode all cover the same twelve
 * fields, so a new field must be added to all three.
 */
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public sealed class ContactFilters : BaseModel, IEquatable<ContactFilters>
    {
        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // String inequality compares contents, so assigning an equal string, or null over
                // null, raises no notification.
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged(nameof(FirstName));
                }
            }
        }

        private string _middleName;
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                if (_middleName != value)
                {
                    _middleName = value;
                    OnPropertyChanged(nameof(MiddleName));
                }
            }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged(nameof(LastName));
                }
            }
        }

        /// <summary>
        /// Setting this or any other numeric auto-property raises no change notification, so bound
        /// views are not told when code changes it.
        /// </summary>
        public int Age { get; set; }

        public int AgeRange { get; set; }

        private string _ssNumber;
        public string SSNumber
        {
            get { return _ssNumber; }
            set
            {
                if (_ssNumber != value)
                {
                    _ssNumber = value;
                    OnPropertyChanged(nameof(SSNumber));
                }
            }
        }

        private AutoCompleteObject _race;
        public AutoCompleteObject Race
        {
            get { return _race; }
            set
            {
                // Unlike the string setters, this setter has no equality check and notifies on
                // every assignment, even when the same object is assigned again.
                _race = value;
                OnPropertyChanged(nameof(Race));
            }
        }

        private AutoCompleteObject _gender;
        public AutoCompleteObject Gender
        {
            get { return _gender; }
            set
            {
                _gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }
        
        public int Height { get; set; }

        public int HeightRange { get; set; }

        public decimal Weight { get; set; }

        public int WeightRange { get; set; }

        public ContactFilters Clone()
        {
            // The copy is built through the public setters, so the new object raises its own
            // notifications while being filled. Race and Gender go through their own Clone, and a
            // null value stays null. Strings are shared, which is harmless since they are
            // immutable.
            return new ContactFilters
            {
                FirstName = this.FirstName,
                MiddleName = this.MiddleName,
                LastName = this.LastName,
                Age = this.Age,
                AgeRange = this.AgeRange,
                SSNumber = this.SSNumber,
                Race = this.Race?.Clone(),
                Gender = this.Gender?.Clone(),
                Height = this.Height,
                HeightRange = this.HeightRange,
                Weight = this.Weight,
                WeightRange = this.WeightRange
            };
        }

        public override bool Equals(object obj)
        {
            // The 'as' cast gives null for any object of another type, and the typed overload
            // turns that null into false.
            return Equals(obj as ContactFilters);
        }

        public bool Equals(ContactFilters other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The static object.Equals treats two nulls as equal and a single null as unequal.
            // Otherwise it defers to each value's own Equals, so Race and Gender compare by
            // whatever AutoCompleteObject defines.
            return Equals(this.FirstName, other.FirstName)
                && Equals(this.MiddleName, other.MiddleName)
                && Equals(this.LastName, other.LastName)
                && Equals(this.Age, other.Age)
                && Equals(this.AgeRange, other.AgeRange)
                && Equals(this.SSNumber, other.SSNumber)
                && Equals(this.Race, other.Race)
                && Equals(this.Gender, other.Gender)
                && Equals(this.Height, other.Height)
                && Equals(this.HeightRange, other.HeightRange)
                && Equals(this.Weight, other.Weight)
                && Equals(this.WeightRange, other.WeightRange);
        }

        public override int GetHashCode()
        {
            // HashCode mixes the fields with a per-process random seed, so these values must not
            // be stored or compared across runs. The field order differs from Equals, which does
            // not matter because both use the same fields.
            var hash = new HashCode();
            hash.Add(this.FirstName);
            hash.Add(this.MiddleName);
            hash.Add(this.LastName);
            hash.Add(this.SSNumber);
            hash.Add(this.Age);
            hash.Add(this.AgeRange);
            hash.Add(this.Race);
            hash.Add(this.Gender);
            hash.Add(this.Height);
            hash.Add(this.HeightRange);
            hash.Add(this.Weight);
            hash.Add(this.WeightRange);
            return hash.ToHashCode();
        }
    }
}
