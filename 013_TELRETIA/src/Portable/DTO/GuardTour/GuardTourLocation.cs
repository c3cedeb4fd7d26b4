/*
 * A node in a guard tour location tree: each node names its parent by ParentId and holds its child
 * nodes in Children. A node may carry optional ids for a beacon, barcode, geolocation, NFC tag and
 * dynamic form. Computed Has flags report which of those ids are set and are left out of JSON.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO.Sync;
using SQLite;
using Newtonsoft.Json;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourLocation
    {
        public GuardTourLocation()
        {
            // Every node starts with an empty child list, so children can be added without a null
            // check; deserialized data may still replace the list.
            Children = new List<GuardTourLocation>();
        }

        public int LocationId { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public int? BeaconId { get; set; }
        public int? BarcodeId { get; set; }
        public int? GeolocationId { get; set; }
        public int? NfcId { get; set; }
        public int? DynamicFormId { get; set; }
        public GuardTourLocationNodeType NodeType { get; set; }
        public int ParentId { get; set; }
        /// <summary>
        /// Set on its own; it is not computed from Children.
        /// </summary>
        public bool HasChildren { get; set; }
        public List<GuardTourLocation> Children { get; set; }
        /// <summary>
        /// The Is...Enabled flags are separate from the Has flags, so a location can have a barcode
        /// id while barcode use is off, or the reverse.
        /// </summary>
        public bool IsGeoEnabled { get; set; }
        public bool IsBarcodeEnabled { get; set; }
        public bool IsBeaconEnabled { get; set; }
        public bool IsNfcEnabled { get; set; }
        public int Order { get; set; }

        [JsonIgnore]
        public bool HasBeacon { get { return BeaconId.HasValue;  } }
        [JsonIgnore]
        public bool HasBarcode { get { return BarcodeId.HasValue; } }
        [JsonIgnore]
        public bool HasGeolocation { get { return GeolocationId.HasValue; } }
        [JsonIgnore]
        public bool HasNfc { get { return NfcId.HasValue; } }
        [JsonIgnore]
        public bool HasDynamicForm { get { return DynamicFormId.HasValue; } }
    }
}
