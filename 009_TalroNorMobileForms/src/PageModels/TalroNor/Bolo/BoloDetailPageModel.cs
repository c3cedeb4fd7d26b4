/*
 * Shows the location of the bolo held by the parent tabbed page model. Init fills the street
 * direction and street type lookup lists, shows the location for Parent.BoloModel.LocationId, and
 * subscribes to the parent's ReportModelChanged so the location is shown again when that event
 * fires. A positive id yields the cached location text plus either the multi-field layout or a
 * single composed address label, chosen by the model's IsMultipleFieldAddress; an id of zero or
 * less shows the default autocomplete text. The composed label is written back into
 * Parent.BoloModel.LocationAddressModel.FullAddressLabel rather than kept in this class.
 */
namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo
{
    using System;
    using System.Linq;
    using Common.Mobile.Forms.Controls;
    using Common.Mobile.Forms.Helpers;
    using global::TalroNor.Mobile.Forms.Base;
    using TELRETIA.Dto;
    using TELRETIA.Mobile.Core.Services.TalroNor;

    public class BoloDetailPageModel : TalroNorBasePageModel
    {
        #region Local Variables

        private readonly ILocationData _locationData;
        /// <summary>
        /// Lookup lists filled in Init and used only to turn DirectionId and StreetTypeId into
        /// display text when the single-line address label is built.
        /// </summary>
        private readonly ObservableRangeCollection<AutoCompleteObject> _streetDirectionList = new ObservableRangeCollection<AutoCompleteObject>();
        private readonly ObservableRangeCollection<AutoCompleteObject> _streetTypeList = new ObservableRangeCollection<AutoCompleteObject>();

        private string _currentLocation = "";
        private bool _isMultiFieldLocationVisible;
        private bool _isSpecificLocationVisible;
        #endregion

        #region Public Properties

        public string CurrentLocation
        {
            get => _currentLocation;
            set
            {
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    RaisePropertyChanged(nameof(CurrentLocation));
                }
            }
        }

        public bool IsMultiFieldLocationVisible
        {
            get => _isMultiFieldLocationVisible;
            set
            {
                if (_isMultiFieldLocationVisible != value)
                {
                    _isMultiFieldLocationVisible = value;
                    RaisePropertyChanged(nameof(IsMultiFieldLocationVisible));
                }
            }
        }

        public bool IsSpecificLocationVisible
        {
            get => _isSpecificLocationVisible;
            set
            {
                if (_isSpecificLocationVisible != value)
                {
                    _isSpecificLocationVisible = value;
                    RaisePropertyChanged(nameof(IsSpecificLocationVisible));
                }
            }
        }

        /// <summary>
        /// Hides the base Parent with a cast of PreviousPageModel, so this page model must follow a
        /// page model implementing IBoloTabbedPageModel; any other previous page model makes the
        /// cast throw InvalidCastException on first access.
        /// </summary>
        public new IBoloTabbedPageModel Parent => (IBoloTabbedPageModel)PreviousPageModel;
        #endregion

        #region Constructor

        public BoloDetailPageModel(ILocationData locationData)
        {
            _locationData = locationData;
        }
        #endregion

        #region Public Methods

        public void Init()
        {
            // The lookup lists have to be loaded before SetLocationById, because building the
            // single-line address label reads them.
            LoadAutoCompleteListValues(_streetDirectionList, "Direction", -1);
            LoadAutoCompleteListValues(_streetTypeList, "C_StreetType", -1);

            SetLocationById(Parent.BoloModel.LocationId);

            // BoloTabbedPageModel calls RaiseReportModelChanged from its BoloModel setter; when
            // this event fires, SetLocationById runs again with the new model's LocationId.
            Parent.ReportModelChanged += HandlBoloModelChanged;
        }

        public void SetLocationById(int locationId)
        {
            // Ids of zero or below mean no location; only positive ids are looked up in the
            // location cache.
            if (locationId > 0)
            {
                var location = _locationData.GetLocationCacheById(locationId);
                CurrentLocation = location.FullString;

                SetLocationAddressByLocationId(locationId);
            }
            else
            {
                CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
            }
        }
        #endregion

        #region Private Methods
        private void SetLocationAddressByLocationId(int locationId)
        {
            // Both layouts are hidden first, so at most one is visible once the branch below has
            // run.
            IsMultiFieldLocationVisible = false;
            IsSpecificLocationVisible = false;

            var locationAddress = _locationData.GetLocationAddressCacheById(locationId);
            if (Parent.BoloModel.IsMultipleFieldAddress)
            {
                // Only reached with a positive id from SetLocationById, so this shows the
                // multi-field layout; the address fetched above is not used on this path.
                IsMultiFieldLocationVisible = locationId > 0;
            }
            else
            {
                SetFullAddressLabel(locationAddress);
            }
        }
        private void SetFullAddressLabel(LocationAddress locationAddress)
        {
            // The label area is shown and the old label cleared even when no cached address
            // exists, so a missing address leaves an empty label.
            IsSpecificLocationVisible = true;
            Parent.BoloModel.LocationAddressModel.FullAddressLabel = string.Empty;
            if (locationAddress == null)
            {
                return;
            }

            // Each non-blank part gets a trailing space, in the order number, direction, name,
            // street type, apartment, city, state, zip, country; for example number "12", name
            // "Main", city "Town" and country "X" give "12 Main Town X".
            var fullString = string.Empty;
            fullString += !string.IsNullOrWhiteSpace(locationAddress.StreetNumber) ? locationAddress.StreetNumber + " " : string.Empty;

            // A positive DirectionId is matched against the loaded list; if no entry matches, the
            // null text plus " " still appends a single space.
            var directionStr = locationAddress.DirectionId.HasValue && locationAddress.DirectionId > 0 ? _streetDirectionList.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.DirectionId))?.AutoCompleteObjectText + " " : string.Empty;
            fullString += directionStr;

            fullString += !string.IsNullOrWhiteSpace(locationAddress.StreetName) ? locationAddress.StreetName + " " : string.Empty;

            // Same lookup as the direction, against the street type list, with the same lone-space
            // result when no entry matches.
            var streetTypeStr = locationAddress.StreetTypeId.HasValue && locationAddress.StreetTypeId > 0 ? _streetTypeList.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.StreetTypeId))?.AutoCompleteObjectText + " " : string.Empty;
            fullString += streetTypeStr;

            fullString += !string.IsNullOrWhiteSpace(locationAddress.Apartment) ? locationAddress.Apartment + " " : string.Empty;
            fullString += !string.IsNullOrWhiteSpace(locationAddress.City) ? locationAddress.City + " " : string.Empty;
            fullString += !string.IsNullOrWhiteSpace(locationAddress.State) ? locationAddress.State + " " : string.Empty;
            fullString += !string.IsNullOrWhiteSpace(locationAddress.Zip) ? locationAddress.Zip + " " : string.Empty;
            // Country is the last part and gets no trailing space, so the label ends with a space
            // only when Country is blank.
            fullString += !string.IsNullOrWhiteSpace(locationAddress.Country) ? locationAddress.Country : string.Empty;

            Parent.BoloModel.LocationAddressModel.FullAddressLabel = fullString;
        }

        private void HandlBoloModelChanged(object sender, EventArgs e)
        {
            SetLocationById(Parent.BoloModel.LocationId);
        }

        #endregion
    }
}
