using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TalroNor.Mobile.Resources;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Used as part of the violation process. Shows entity status whether a violation has been issued or not.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TechnologyModel : BaseModel
    {
        private string _name;
        private bool _isCompleted;
        private TechnologyType _technologyType;

        /// <summary>
        /// Name of the shown technology.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                // Unlike ViolationModel, this setter notifies on every assignment, even when the
                // value is unchanged.
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Does the checkbox show a green checkmark or does it show as default?
        /// </summary>
        public bool IsCompleted
        {
            get => _isCompleted;
            set
            {
                // Always notifies, so reassigning the same state still makes the bound checkbox
                // re-read its value.
                _isCompleted = value;
                OnPropertyChanged(nameof(IsCompleted));
            }
        }

        /// <summary>
        /// Type of the technology shown
        /// </summary>
        public TechnologyType TechnologyType
        {
            get => _technologyType;
            // Private setter lets only the factory methods fix the type; it raises no change
            // notification, so it is meant to be set once at creation.
            private set => _technologyType = value;
        }

        /// <summary>
        /// Create a barcode type technology shown
        /// </summary>
        /// <param name="isCompleted">Does the checkbox come up with a green checkmark?</param>
        /// <returns>Returns the barcode technology model.</returns>
        public static TechnologyModel Barcode(bool isCompleted)
        {
            // Each factory pairs a localized label from LabelResources with its matching
            // TechnologyType; keep the two in step when adding a technology.
            return new TechnologyModel
            {
                Name = LabelResources.Barcode,
                IsCompleted = isCompleted,
                TechnologyType = TechnologyType.Barcode
            };
        }

        /// <summary>
        /// Create a beacon type technology shown
        /// </summary>
        /// <param name="isCompleted">Does the checkbox come up with a green checkmark?</param>
        /// <returns>Returns the beacon technology model.</returns>
        public static TechnologyModel Beacon(bool isCompleted)
        {
            return new TechnologyModel
            {
                Name = LabelResources.Beacon,
                IsCompleted = isCompleted,
                TechnologyType = TechnologyType.Beacon
            };
        }

        /// <summary>
        /// Create a geolocation type technology shown
        /// </summary>
        /// <param name="isCompleted">Does the checkbox come up with a green checkmark?</param>
        /// <returns>Returns the geolocation technology model.</returns>
        public static TechnologyModel Geolocation(bool isCompleted)
        {
            return new TechnologyModel
            {
                Name = LabelResources.Geolocation,
                IsCompleted = isCompleted,
                TechnologyType = TechnologyType.Geolocation
            };
        }

        /// <summary>
        /// Create a nfc type technology shown
        /// </summary>
        /// <param name="isCompleted">Does the checkbox come up with a green checkmark?</param>
        /// <returns>Returns the nfc technology model.</returns>
        public static TechnologyModel Nfc(bool isCompleted)
        {
            // The label resource is named NFC while the factory is Nfc; both refer to the same
            // TechnologyType.Nfc value.
            return new TechnologyModel
            {
                Name = LabelResources.NFC,
                IsCompleted = isCompleted,
                TechnologyType = TechnologyType.Nfc
            };
        }
    }
}
