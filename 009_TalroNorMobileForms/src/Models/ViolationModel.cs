using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Parent class for violation model
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ViolationModel : BaseModel
    {
        private int _id;
        private string _name;
        private decimal _fineAmount;
        private int _violationId;

        /// <summary>
        /// Id to identify the violation
        /// </summary>
        public int Id
        {
            get => _id;
            set
            {
                // Raising the notification only when the value actually changes avoids redundant
                // UI refreshes when bindings write back the same id.
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        /// Name of the violation type
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Description of the violation
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Amount of fine to be charged to the violation
        /// </summary>
        public decimal FineAmount
        {
            get => _fineAmount;
            set
            {
                // Decimal comparison ignores trailing zeros, so setting 10.0 over 10.00 raises no
                // notification and the stored scale stays as before.
                if (_fineAmount != value)
                {
                    _fineAmount = value;
                    OnPropertyChanged(nameof(FineAmount));
                }
            }
        }

        /// <summary>
        /// Id for the violation 
        /// </summary>
        public int ViolationId
        {
            get => _violationId;
            set
            {
                if (_violationId != value)
                {
                    _violationId = value;
                    // Literal name must be kept in step with the property if it is ever renamed,
                    // unlike the nameof calls used elsewhere.
                    OnPropertyChanged("ViolationId");
                }
            }
        }

        /// <summary>
        /// Checks to see if the objects are equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (!(obj is ViolationModel other))
            {
                return false;
            }

            // With no operator overload shown, this is a reference check that short-circuits
            // comparing an instance to itself.
            if (this == other)
            {
                return true;
            }

            // Equality uses only Id and ViolationId; two models differing only in Name, FineAmount
            // or Description compare equal.
            return Equals(Id, other.Id) 
                   && Equals(ViolationId, other.ViolationId);
        }

        /// <summary>
        /// Used to generate copies of the ViolationModel class.
        ///
        /// This will create a new instance of ViolationModel class that
        /// has a new memory address. Thus, modifying the cloned object
        /// won't modify the initial ViolationModel.
        /// </summary>
        /// <returns></returns>
        public ViolationModel Clone()
        {
            // Object initializer runs the change-checking setters on a fresh instance, so only
            // non-default values raise notifications during the copy.
            return new ViolationModel
            {
                Id = Id,
                Name = Name,
                FineAmount = FineAmount,
                ViolationId = ViolationId,
                Description = Description
            };
        }

        /// <summary>
        /// Gets hashcode of the given ViolationModel object
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Must hash exactly the fields Equals compares, so equal models land in the same
            // dictionary or set bucket.
            return HashCode.Combine(
                Id,
                ViolationId);
        }
    }
}
