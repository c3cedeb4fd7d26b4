/*
 * Holds seven vehicle filter values as a bindable model: plate, VIN, model, permit number and
 * barcode as strings, plus a colour and a make as auto-complete selections. Each setter stores the
 * new value and raises PropertyChanged only when it differs. The strings compare by content, while
 * the two AutoCompleteObject properties compare by reference. Clone produces a copy with its own
 * colour and make objects. Equals and GetHashCode both cover all seven properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public sealed class VehicleFilters : BaseModel, IEquatable<VehicleFilters>
    {
        #region Private Fields

        /// <summary>
        /// Colour and make are auto-complete selections rather than free text; Clone copies them
        /// through AutoCompleteObject.Clone instead of sharing the instances.
        /// </summary>
        private AutoCompleteObject _vehicleColor;
        private AutoCompleteObject _vehicleMake;

        /// <summary>
        /// Barcode associated with driver liscence.
        /// </summary>
        private string _barcode;

        /// <summary>
        /// License plate
        /// </summary>
        private string _plate;

        /// <summary>
        /// Vehicle VIN.
        /// </summary>
        private string _vin;

        /// <summary>
        /// Vehicle make / model
        /// </summary>
        private string _model;

        /// <summary>
        /// Vehicle permit.
        /// </summary>
        private string _permitNumber;

        #endregion Private Fields

        #region Public Properties (With Backing Fields)

        /// <summary>
        /// License plate
        /// </summary>
        public string Plate
        {
            get
            {
                return _plate;
            }
            set
            {
                // String != compares contents, so null to empty string counts as a change, but an
                // equal string from a new source does not.
                if (_plate != value)
                {
                    _plate = value;
                    OnPropertyChanged(nameof(Plate));
                }
            }
        }

        /// <summary>
        /// Vehicle VIN.
        /// </summary>
        public string Vin
        {
            get
            {
                return _vin;
            }
            set
            {
                if (_vin != value)
                {
                    _vin = value;
                    OnPropertyChanged(nameof(Vin));
                }
            }
        }

        /// <summary>
        /// Color of the vehicle.
        /// </summary>
        public AutoCompleteObject VehicleColor
        {
            get
            {
                return _vehicleColor;
            }
            set
            {
                // ReferenceEquals means a different instance with the same content still raises a
                // notification, and reassigning the same instance does not. The string properties
                // behave differently because they compare by value.
                if (!ReferenceEquals(_vehicleColor, value))
                {
                    _vehicleColor = value;
                    OnPropertyChanged(nameof(VehicleColor));
                }
            }
        }

        /// <summary>
        /// Make of the vehicle.
        /// </summary>
        public AutoCompleteObject VehicleMake
        {
            get
            {
                return _vehicleMake;
            }
            set
            {
                if (!ReferenceEquals(_vehicleMake, value))
                {
                    _vehicleMake = value;
                    OnPropertyChanged(nameof(VehicleMake));
                }
            }
        }

        /// <summary>
        /// Vehicle make / model
        /// </summary>
        public string Model
        {
            get
            {
                return _model;
            }
            set
            {
                if (_model != value)
                {
                    _model = value;
                    OnPropertyChanged(nameof(Model));
                }
            }
        }

        /// <summary>
        /// Vehicle permit.
        /// </summary>
        public string PermitNumber
        {
            get
            {
                return _permitNumber;
            }
            set
            {
                if (_permitNumber != value)
                {
                    _permitNumber = value;
                    OnPropertyChanged(nameof(PermitNumber));
                }
            }
        }

        /// <summary>
        /// Barcode associated with driver liscence.
        /// </summary>
        public string Barcode
        {
            get
            {
                return _barcode;
            }
            set
            {
                if (_barcode != value)
                {
                    _barcode = value;
                    OnPropertyChanged(nameof(Barcode));
                }
            }
        }

        #endregion Public Properties (With Backing Fields)

        #region Public Methods        

        public VehicleFilters Clone()
        {
            // Strings are immutable and are shared as they are. The two auto-complete objects are
            // cloned with ?., so a null colour or make stays null in the copy instead of throwing.
            VehicleFilters clone = new VehicleFilters
            {
                Plate = Plate,
                Vin = Vin,
                VehicleColor = VehicleColor?.Clone(),
                VehicleMake = VehicleMake?.Clone(),
                Model = Model,
                PermitNumber = PermitNumber,
                Barcode = Barcode
            }; 

            return clone;
        }

        public override bool Equals(object obj)
        {
            // Null or any object that is not a VehicleFilters becomes null through 'as' and so
            // compares unequal.
            return Equals(obj as VehicleFilters);
        }

        public bool Equals(VehicleFilters other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Static Equals treats two nulls as equal. For colour and make it defers to
            // AutoCompleteObject.Equals, rather than comparing references as their setters do.
            if (!Equals(Plate, other.Plate) ||
                !Equals(Vin, other.Vin) ||
                !Equals(VehicleColor, other.VehicleColor) ||
                !Equals(VehicleMake, other.VehicleMake) ||
                !Equals(Model, other.Model) ||
                !Equals(PermitNumber, other.PermitNumber) ||
                !Equals(Barcode, other.Barcode))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the same seven properties that Equals checks, and a null property adds a
            // fixed value. All of them are settable, so the hash changes after any edit, and a
            // filter must not be mutated while it is held in a set or as a dictionary key.
            return HashCode.Combine(Plate, Vin, VehicleColor, VehicleMake, Model, PermitNumber, Barcode);
        }

        #endregion Public Methods
    }
}
