/*
 * Backs the page for editing one property record that belongs to a report. Init takes a
 * PropertyModel and builds the toolbar. It fills the picker lists from cached data and finds the
 * record's newest active image in the offline media table. Snapshots taken by the PropertyModel
 * setter and InitPropertyDigitalMedia are compared by HasChanges, which drives both the close
 * prompt and saving. A save checks the configurable required fields, then writes the property and
 * any changed image to offline sync tables. It then adds the model to the report's list, asks the
 * grandparent page model to sync, and reloads the record. A barcode can be scanned or typed and
 * searched online: one match is copied into this report, and several matches open a modal list
 * whose add action takes the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Media.Abstractions;
using Prirotix.Mobile.Forms;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Pages.TalroNor.Property;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Resources;
using System.Text;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Dto;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Xamarin.Forms;
using TELRETIA.Portable.DTO.Property;
using TELRETIA.Common.Enums;


namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Property
{
    public class PropertyDetailPageModel : TalroNorBasePageModel
    {
		/// <summary>
		/// Only ever replaced wholesale by SetupToolbarItems. The setter's Equals is reference
		/// equality for a List, so changing the list in place would raise no change notification.
		/// </summary>
		private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        private readonly ICacheManager _cacheManager;
        private readonly IPropertyModelFactory _propertyModelFactory;
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly IDispositionData _dispositionData;
        private readonly IBarcodeScanner _barcodeScanner;
        private readonly IPropertyData _propertyData;
        private readonly IDigitalMediaData _digitalMediaData;

        /// <summary>
        /// The model being edited; bound fields and the selection commands write straight into it.
        /// </summary>
        private PropertyModel _propertyModel;
        /// <summary>
        /// Baseline for HasChanges. Close Without Saving also puts it back into the report's list
        /// in place of the edited model.
        /// </summary>
        private PropertyModel _propertyModelOriginal;
        private PropertyDigitalMedia _propertyDigitalMedia;
        /// <summary>
        /// Starts true, so the damage field stays visible unless SetIsDamageVisible finds a field
        /// config that says otherwise.
        /// </summary>
        private bool _isDamageVisible = true;
        private bool _isPropertySavedOrIsOffline;
        private bool _isPropertySaved;


        public bool IsDamageVisible
        {
            get => _isDamageVisible;

            set
            {
                if (!Equals(_isDamageVisible, value))
                {
                    _isDamageVisible = value;
                    RaisePropertyChanged();
                }
            }
        }

		public IList<ToolbarItem> ToolBarItemList
		{
			get => _toolBarItemList;

			set
			{
				if (!Equals(_toolBarItemList, value))
				{
					_toolBarItemList = value;
					RaisePropertyChanged();
				}
			}
		}


		/// <summary>
		/// Page id passed to every field-config lookup, so required-field and visibility rules come
		/// from this page's configuration for the record's group.
		/// </summary>
		public int FieldDefPageId => (int)FieldDefPageEnum.Page.PropertySingle;


		public PropertyModel PropertyModel
        {
            get => _propertyModel;

            set
            {
                // Clones the outgoing model, not the incoming one. The first assignment leaves the
                // snapshot null. Init overwrites it with a clone of the new model afterwards.
                // Other callers (Save & Add New, RefreshChanges, the searched-property save) keep
                // the outgoing model's clone as the baseline.
                _propertyModelOriginal = _propertyModel?.Clone();
                _propertyModel = value;
                RaisePropertyChanged();
            }
        }

        public PropertyDigitalMedia PropertyDigitalMedia
        {
            get => _propertyDigitalMedia;
            set
            {
                _propertyDigitalMedia = value;
                RaisePropertyChanged();
            }
        }

		/// <summary>
		/// Snapshot of the image as loaded. HasChanges and UpdateInsertProperty compare it with
		/// PropertyDigitalMedia. RemovePropertyDigitalMedia flags it inactive so the next save
		/// writes that flag.
		/// </summary>
		public PropertyDigitalMedia PropertyDigitalMediaOriginal { get; private set; }

		/// <summary>
		/// Picker sources bound by the page. Disposition is refilled by its own loader; the other
		/// lists are filled by the inherited LoadAutoCompleteListValues during Init.
		/// </summary>
		public ObservableRangeCollection<AutoCompleteObject> PropertyDispositionList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyColorList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyCategoryList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> UcrPropertyCodeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> OwnershipList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        /// <summary>
        /// Reads through the list page model to its own parent, so read-only state and the report
        /// are shared with the pages above this one.
        /// </summary>
        public bool IsReadOnly => Parent.Parent.IsReadOnly;
        public IReportModel ReportModel => Parent.Parent.ReportModel;

        public bool IsPropertySavedOrIsOffline
        {
            get => _isPropertySavedOrIsOffline;
            set
            {
                if (_isPropertySavedOrIsOffline != value)
                {
                    _isPropertySavedOrIsOffline = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsPropertySaved
        {
            get => _isPropertySaved;
            set
            {
                if (_isPropertySaved != value)
                {
                    _isPropertySaved = value;
                    RaisePropertyChanged();
                }
            }
        }

		/// <summary>
		/// Explicit cast: a previous page model of any other type throws InvalidCastException. A
		/// null one makes IsReadOnly, ReportModel and the sync calls fail on dereference.
		/// </summary>
		public PropertyListPageModel Parent => (PropertyListPageModel)PreviousPageModel;
		public ICommand DeleteCommand { get; private set; }
		public ICommand SaveCommand { get; private set; }
		public ICommand ShowImageOptionsCommand { get; private set; }
        public ICommand PropertyDispositionSelectedCommand { get; private set; }
        public ICommand PropertyTypeSelectedCommand { get; private set; }
        public ICommand PropertyColorSelectedCommand { get; private set; }
        public ICommand PropertyCategorySelectedCommand { get; private set; }
        public ICommand UcrPropertyCodeSelectedCommand { get; private set; }
        public ICommand OwnershipSelectedCommand { get; private set; }
        public ICommand ScanBarcodeCommand { get; private set; }
        public ICommand SearchBarcodeCommand { get; private set; }

        /// <summary>
        /// Each picker selection command simply assigns the chosen item to the matching model
        /// field. Scan and search run asynchronously. CloseCommand is declared in the base class
        /// and is only assigned here.
        /// </summary>
        public PropertyDetailPageModel(
            IFieldDefFieldData fieldDefFieldData, 
            IPropertyModelFactory propertyModelFactory,
            ICacheManager cacheManager, 
            IDispositionData dispositionData,
            IBarcodeScanner barcodeScanner,
            IPropertyData propertyData,
            IDigitalMediaData digitalMediaData)
        {
            _fieldDefFieldData = fieldDefFieldData;
            _propertyModelFactory = propertyModelFactory;
            _cacheManager = cacheManager;
            _dispositionData = dispositionData;
            _barcodeScanner = barcodeScanner;
            _propertyData = propertyData;
            _digitalMediaData = digitalMediaData;

            PropertyDispositionSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyDispositionSelectedCommand);
            PropertyTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyTypeSelectedCommand);
            PropertyColorSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyColorSelectedCommand);
            PropertyCategorySelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyCategorySelectedCommand);
            UcrPropertyCodeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteUcrPropertyCodeSelectedCommand);
            OwnershipSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteOwnershipSelectedCommand);
            ScanBarcodeCommand = GetTapCommandAsync(ExecuteScanBarcodeCommand);
            SearchBarcodeCommand = GetTapCommandAsync(ExecuteSearchBarcodeCommand);

            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            ShowImageOptionsCommand = GetTapCommandAsync(async () => await ExecuteShowImageOptionsCommand());
        }

        /// <summary>
        /// Handles a property handed back to this page. The cast throws for any other type.
        /// IsForReportSearchResults is cleared because OnSearchResultItemClicked sets it before
        /// showing the read-only view. The property is then copied into this report like a single
        /// barcode match.
        /// </summary>
        public override void ReverseInit(object value)
        {
            var property = (PropertyModel)value;

            if (property != null)
            {
                property.IsForReportSearchResults = false;
                HandleSingleBarcodeSearchResult(property);
            }
        }

        /// <summary>
        /// Order matters. PropertyModel must be assigned first because the list loaders, the media
        /// lookup and the flags all read it. The final clone replaces the setter's snapshot of the
        /// previous model, so changes are measured against the incoming record.
        /// </summary>
        public void Init(PropertyModel property)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("New Offline Sync Property");

            PropertyModel = property;

            if (IsReadOnly)
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property in Read Only Mode");
            }

            SetupToolbarItems();
            InitPropertyDigitalMedia();
            LoadDispositionAutoCompleteListValues();
            // Each call names a cached list key and passes the record's group id, so choices
            // differ by group.
            LoadAutoCompleteListValues(PropertyTypeList, "C_PropertyType", PropertyModel.GroupId);
            LoadAutoCompleteListValues(PropertyColorList, "C_PropertyColor", PropertyModel.GroupId);
            LoadAutoCompleteListValues(PropertyCategoryList, "C_PropertyCategory", PropertyModel.GroupId);
            LoadAutoCompleteListValues(UcrPropertyCodeList, "C_UCRPropertyCode", PropertyModel.GroupId);
            LoadAutoCompleteListValues(OwnershipList, "Ownership", PropertyModel.GroupId);

            // Membership in the report's list is what marks the record as already saved. Contains
            // uses the model's equality, and UpdateInsertProperty adds the model on first save.
            IsPropertySaved = ReportModel.Properties.Contains(PropertyModel);
            SetIsPropertySavedOrIsOffline();
            SetIsDamageVisible();

            _propertyModelOriginal = PropertyModel?.Clone();
        }

        /// <summary>
        /// The selection handlers below only set model fields. HasChanges later notices them by
        /// comparing the model with its snapshot.
        /// </summary>
        private void ExecutePropertyColorSelectedCommand(AutoCompleteObject selectedItem)
        {
            PropertyModel.PropertyColor = selectedItem;
        }

        private void ExecuteOwnershipSelectedCommand(AutoCompleteObject selectedItem)
        {
            PropertyModel.OwnerShip = selectedItem;
        }

        private void ExecutePropertyCategorySelectedCommand(AutoCompleteObject selectedItem)
        {
            PropertyModel.PropertyCategory = selectedItem;
        }

        private void ExecutePropertyTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            PropertyModel.PropertyType = selectedItem;
        }

        private void ExecutePropertyDispositionSelectedCommand(AutoCompleteObject selectedItem)
        {
            PropertyModel.PropertyDisposition = selectedItem;
        }

        private void ExecuteUcrPropertyCodeSelectedCommand(AutoCompleteObject selectedItem)
        {
            PropertyModel.UcrPropertyCode = selectedItem;
        }

        /// <summary>
        /// Clears and refills rather than appending, so a second Init does not duplicate entries.
        /// Each cached disposition becomes an item with its Value as text and its ID as key, sorted
        /// by text. A disposition with a null ID throws on ID.Value.
        /// </summary>
        private void LoadDispositionAutoCompleteListValues()
        {
            if (PropertyDispositionList.Count > 0)
            {
                PropertyDispositionList.Clear();
            }

            PropertyDispositionList.AddRange(_dispositionData.GetDispositionsCache(PropertyModel.GroupId, 135).Select(x => new AutoCompleteObject(x.Value, x.ID.Value)).OrderBy(x => x.AutoCompleteObjectText));
        }


		/// <summary>
		/// Picks the image for the current record, or an empty one, and snapshots it so HasChanges
		/// starts clean for the media.
		/// </summary>
		private void InitPropertyDigitalMedia()
		{
			// Only positive ids are looked up. The newest active media whose ParentId equals the
			// id's string form wins; for id 42 that means ParentId "42" with the latest
			// RecordDate.
			if (PropertyModel.PropertyId > 0) {
				var propertyDigitalMediaOfflineTable = _cacheManager.GetOfflineSyncTable<PropertyDigitalMedia>();
				PropertyDigitalMedia = propertyDigitalMediaOfflineTable.Where(p => p.ParentId == PropertyModel.PropertyId.ToString() && !p.IsInactive).OrderByDescending(p => p.RecordDate).FirstOrDefault();
				PropertyDigitalMediaOriginal = PropertyDigitalMedia?.Clone() as PropertyDigitalMedia;
			}

			// Also reached when the id is not positive. In that case an already set non-null
			// PropertyDigitalMedia is kept, which is why Save & Add New nulls it first.
			if (PropertyDigitalMedia == null)
			{
				PropertyDigitalMedia = new PropertyDigitalMedia
				{
					ParentId = PropertyModel.PropertyId.ToString()
				};
				PropertyDigitalMediaOriginal = PropertyDigitalMedia?.Clone() as PropertyDigitalMedia;
			}
		}

		/// <summary>
		/// Close is always offered; Save only when the report is editable.
		/// </summary>
		private void SetupToolbarItems()
		{
			var toolBarItemList = new List<ToolbarItem>();

			var closeToolBarItem = new ToolbarItem
			{
				Text = "Close",
				Command = CloseCommand
			};

			toolBarItemList.Add(closeToolBarItem);

			if (!IsReadOnly)
			{
				var saveToolBarItem = new ToolbarItem
				{
					Text = "Save",
					Command = SaveCommand
				};

				toolBarItemList.Add(saveToolBarItem);
			}

			ToolBarItemList = toolBarItemList;
		}

		/// <summary>
		/// Writes the record to the offline property table, then the image only if it differs from
		/// its snapshot. New records (id below 1) are stamped with whether they were created while
		/// offline.
		/// </summary>
		private async Task UpdateInsertProperty()
		{
			var property = PropertyModel.ToPropertyDto();

			if (property.PropertyId < 1)
			{
				property.IsCreatedOffline = OfflineManager.IsOfflineMode;
			}

			var propertyOfflineTable = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.Property.Property>();
			
			await propertyOfflineTable.InsertOrUpdateAsync(property);

			if (!Equals(PropertyDigitalMediaOriginal, PropertyDigitalMedia))
			{
				var propertyDigitalMediaTable = _cacheManager.GetOfflineSyncTable<PropertyDigitalMedia>();

				// A snapshot flagged inactive by RemovePropertyDigitalMedia is written first, so
				// the old image is retired even when no new one replaces it.
				if (PropertyDigitalMediaOriginal?.IsInactive == true)
				{
					await propertyDigitalMediaTable.InsertOrUpdateAsync(PropertyDigitalMediaOriginal);
				}

				// An empty placeholder (no Data) is never stored. A real image is reparented to
				// the DTO's id before the upsert, so for a new record it carries the same
				// non-positive id as the DTO.
				if (!string.IsNullOrWhiteSpace(PropertyDigitalMedia.Data))
				{
					PropertyDigitalMedia.ParentId = property.PropertyId.ToString();
					await propertyDigitalMediaTable.InsertOrUpdateAsync(PropertyDigitalMedia);
				}
			}

			// Adds the model only once. This membership is what Init and
			// SetIsPropertySavedOrIsOffline later read as saved.
			if (!ReportModel.Properties.Contains(PropertyModel))
			{
				ReportModel.Properties.Add(PropertyModel);
			}
		}

		/// <summary>
		/// RetrySaveToServer is inherited. When it returns true, a save is attempted even with no
		/// edits.
		/// </summary>
		private bool HasChanges()
		{

			return !Equals(_propertyModel, _propertyModelOriginal) || !Equals(PropertyDigitalMedia, PropertyDigitalMediaOriginal) || RetrySaveToServer();
		}

		/// <summary>
		/// Returns null when every configured rule passes, otherwise a message listing the failures
		/// under a heading. Each lookup passes a field key, this page, the record's group and a
		/// label.
		/// </summary>
		private string VerifyRequiredFields()
		{
			var isPassed = true;

			var messageBuilder = new StringBuilder();
			messageBuilder.AppendLine("The following are required:");

			var propertyReferenceNo = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPropertyReferenceNo", FieldDefPageId, PropertyModel.GroupId, "Property Reference #");
			var ownership = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddOwnerShip", FieldDefPageId, PropertyModel.GroupId, "Ownership");
			var propertyCategory = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddPropertyCategory", FieldDefPageId, PropertyModel.GroupId, "Property Category");
			var propertyDescription = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPropertyDescription", FieldDefPageId, PropertyModel.GroupId, "Property Description");
			var propertyType = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddPropertyType", FieldDefPageId, PropertyModel.GroupId, "Property Type");
			var dispositionType = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddPropertyDisposition", FieldDefPageId, PropertyModel.GroupId, "Property Disposition");
			var serialNumber = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbSerialNumber", FieldDefPageId, PropertyModel.GroupId, "Serial Number");
			var barcodeNumber = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbBarcodeNumber", FieldDefPageId, PropertyModel.GroupId, "Barcode Number");
			var brand = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbBrand", FieldDefPageId, PropertyModel.GroupId, "Brand");
			var model = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbModel", FieldDefPageId, PropertyModel.GroupId, "Model");
			var color = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddPropertyColor", FieldDefPageId, PropertyModel.GroupId, "Property Color");
			var approximateSize = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbApproximateSize", FieldDefPageId, PropertyModel.GroupId, "Approximate Size");
			var approximateValue = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbApproximateValue", FieldDefPageId, PropertyModel.GroupId, "Approximate Value");
			var quantity = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbQuantity", FieldDefPageId, PropertyModel.GroupId, "Quantity");
			var note = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbNote", FieldDefPageId, PropertyModel.GroupId, "Note");
			var damage = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbSpecificDamage", FieldDefPageId, PropertyModel.GroupId, "Specific Damage");

            // The &= operator does not short-circuit, so every validator runs after a failure. If
            // both Ownership and Quantity fail, isPassed turns false at Ownership and Quantity is
            // still checked, so the message lists both.
            isPassed &= ValidateText(messageBuilder, propertyReferenceNo, PropertyModel.PropertyReferenceNo);
			isPassed &= ValidateAutoCompleteObject(messageBuilder, ownership, PropertyModel.OwnerShip);
            isPassed &= ValidateAutoCompleteObject(messageBuilder, propertyCategory, PropertyModel.PropertyCategory);
			isPassed &= ValidateText(messageBuilder, propertyDescription, PropertyModel.Description);
            isPassed &= ValidateAutoCompleteObject(messageBuilder, propertyType, PropertyModel.PropertyType);
            isPassed &= ValidateAutoCompleteObject(messageBuilder, dispositionType, PropertyModel.PropertyDisposition);
			isPassed &= ValidateText(messageBuilder, serialNumber, PropertyModel.SerialNumber);
			isPassed &= ValidateText(messageBuilder, barcodeNumber, PropertyModel.BarcodeUpc);
			isPassed &= ValidateText(messageBuilder, brand, PropertyModel.Brand);
			isPassed &= ValidateText(messageBuilder, model, PropertyModel.Model);
            isPassed &= ValidateAutoCompleteObject(messageBuilder, color, PropertyModel.PropertyColor);
            isPassed &= ValidateText(messageBuilder, approximateSize, PropertyModel.Size);
			isPassed &= ValidateNumber(messageBuilder, approximateValue, PropertyModel.Value);
            isPassed &= ValidateNumber(messageBuilder, quantity, PropertyModel.Quantity);
			isPassed &= ValidateText(messageBuilder, note, PropertyModel.Note);
			isPassed &= ValidateText(messageBuilder, damage, PropertyModel.Damage);
			
			// Callers test for null (save) or for blank (close prompt), so an empty result is
			// never produced here.
			return !isPassed ? messageBuilder.ToString() : null;
		}


		/// <summary>
		/// Deletion is a soft delete. The model is flagged inactive and goes through the same
		/// offline write and sync as a save. Only after that is it removed from the report's list,
		/// and the page is popped with the model as its return value.
		/// </summary>
		private async Task ExecuteDeleteCommand()
		{
			var hasConfirmedDelete = await ConfirmDelete();

			if (hasConfirmedDelete)
			{
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Remove Tapped");

				DisplayLoading(LabelResources.Deleting);

				PropertyModel.IsInactive = true;
				await UpdateInsertProperty();
				await Parent.Parent.Sync(true);

				ReportModel.Properties.Remove(PropertyModel);

                PopPageModel(PropertyModel);

				DismissLoading();
			}
		}

		/// <summary>
		/// Read-only pages close straight away. Editable pages prompt only when there are changes
		/// or a required field is missing. The switch labels must match the action-sheet button
		/// texts exactly. Any other result, such as the Cancel label, matches no case and leaves
		/// the page open.
		/// </summary>
		private async Task ExecuteCloseCommand()
		{
			var buttonSelected = "Close Without Saving";
			string selectedOption;

			if (!IsReadOnly)
			{
				if (HasChanges() || !string.IsNullOrWhiteSpace(VerifyRequiredFields()))
				{
					selectedOption = await DisplayActionSheet("Close", "Cancel", null, "Save & Close", "Save & Add New", "Close Without Saving");
					buttonSelected = selectedOption;
				}
			}

			switch (buttonSelected)
			{
				case "Save & Close":
					Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Save & Close Tapped");

					// Closes only when the save succeeds. A required-field failure returns false
					// and keeps the page open for correction.
					var closePropertySaved = await ExecuteSaveCommand();

					if (closePropertySaved)
					{
						PopPageModel(PropertyModel);
					}
					break;

				case "Save & Add New":
					Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Save & Add New Tapped");

					// After a successful save, the page is reused for a fresh record in the same
					// report and group, recorded by the current user. Guid.Parse throws
					// FormatException if the report id is not a valid GUID.
					var newPropertySaved = await ExecuteSaveCommand();

					if (newPropertySaved)
					{
						var propertyDto = new TELRETIA.Portable.DTO.Property.Property
						{
							ReportId = Guid.Parse(ReportModel.ReportId),
							Recorder = CurrentUserId
						};

						// Through the setter, the baseline for HasChanges becomes a clone of the
						// record just saved.
						PropertyModel = _propertyModelFactory.Create(propertyDto, PropertyModel.GroupId);

						if (!OfflineManager.IsOfflineMode)
						{
							// Barcode pre-fill needs the server, so it is skipped offline and the
							// new record starts without one.
							PropertyModel.BarcodeUpc = await _propertyData.GenerateBarcodeIfGroupEnabled(PropertyModel.GroupId);
						}

						// Cleared so InitPropertyDigitalMedia builds a new empty image instead of
						// keeping the saved record's one, since the new id is not positive.
						PropertyDigitalMedia = null;
						InitPropertyDigitalMedia();

						IsPropertySaved = ReportModel.Properties.Contains(PropertyModel);
						SetIsPropertySavedOrIsOffline();
					}
					break;

				case "Close Without Saving":
					Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Close Without Saving Tapped");

					// Puts the snapshot back into the report's list at the same index, so unsaved
					// edits on the listed model are dropped. A model not in the list (IndexOf -1)
					// is left alone.
					if (!IsReadOnly && HasChanges())
					{
						var index = ReportModel.Properties.IndexOf(PropertyModel);

						if (index != -1)
						{
							ReportModel.Properties.RemoveAt(index);
							ReportModel.Properties.Insert(index, _propertyModelOriginal);
						}
                    }

					// The same toast is shown whether or not edits were discarded, and the page
					// pops without a return value.
					InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
					PopPageModel();

                    break;
			}
		}

		/// <summary>
		/// Passes three things to the inherited media sheet: a handler for a picked image, whether
		/// the current media holds data, and a handler for removal. Both handlers only change
		/// in-memory state; nothing is written until a save.
		/// </summary>
		private async Task ExecuteShowImageOptionsCommand()
		{
			await DisplayDigitalMediaActionSheetAsync(image =>
			{
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Add or Update Image");

				// A null image changes nothing. Otherwise the old image is retired before the new
				// one replaces it.
				if (image != null)
				{
					RemovePropertyDigitalMedia();

					var imageBytes = MediaFileToByteArray(image);

					// The content type comes from the file extension, with "jpg" rewritten. For
					// "/x/photo.jpg" this gives FormerFilename "photo", Extension ".jpg" and
					// ContentType "image/jpeg". A ".png" file gives "image/png".
					PropertyDigitalMedia = new PropertyDigitalMedia
					{
						Data = Convert.ToBase64String(imageBytes),
						Size = imageBytes.Length,
                        ParentId = PropertyModel.PropertyId.ToString(),
						FormerFilename = Path.GetFileNameWithoutExtension(image.Path),
						Extension = Path.GetExtension(image.Path),
						ContentType = $"image/{Path.GetExtension(image.Path).TrimStart('.').Replace("jpg", "jpeg")}",
						Title = string.Empty,
						Detail = string.Empty
					};
				}

				return Task.CompletedTask;
			}, !string.IsNullOrWhiteSpace(PropertyDigitalMedia.Data), () =>
			{
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Remove Image");

				RemovePropertyDigitalMedia();
				return Task.CompletedTask;
			});
		}

		/// <summary>
		/// Marks the stored image for retirement and leaves an empty current image. The empty image
		/// differs from the snapshot, so HasChanges reports the removal.
		/// </summary>
		private void RemovePropertyDigitalMedia()
		{
			// Only a snapshot with a real, non-empty id is flagged, because only such a record is
			// worth writing back as inactive.
			if (PropertyDigitalMediaOriginal != null && PropertyDigitalMediaOriginal.DigitalMediaId != Guid.Empty)
			{
				PropertyDigitalMediaOriginal.IsInactive = true;
			}

			var dtOfflineTable = _cacheManager.GetOfflineSyncTable<PropertyDigitalMedia>();
			// Looks for an offline media record whose ParentId is the empty-Guid string and tags
			// it with the Property item type.
			var defaultMediaForInsert = dtOfflineTable.FirstOrDefault(c => c.ParentId == Guid.Empty.ToString());

            if (defaultMediaForInsert != null)
            {
				defaultMediaForInsert.ItemTypeId = (int)ItemType.Property;
				// Wait(100) blocks the calling thread for at most 100 ms. If the upsert takes
				// longer, it keeps running after this method moves on.
				dtOfflineTable.InsertOrUpdateAsync(defaultMediaForInsert).Wait(100);
			}

			PropertyDigitalMedia = new PropertyDigitalMedia();
		}

        /// <summary>
        /// Returns false only when validation fails. With no changes it still returns true, so Save
        /// &amp; Close closes and Save &amp; Add New proceeds.
        /// </summary>
        private async Task<bool> ExecuteSaveCommand()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Save Tapped");

            var requiredFieldsMessage = VerifyRequiredFields();

            if (requiredFieldsMessage != null)
            {
                await AlertNotificationAsync(NotificationResources.WarningTitle, requiredFieldsMessage);

                return false;
            }

            if (HasChanges())
            {
                DisplayLoading(LabelResources.Saving);

                // The flags are raised before the write, so bound controls switch to their saved
                // state while the loading overlay is shown.
                IsPropertySavedOrIsOffline = true;
                IsPropertySaved = true;

                await UpdateInsertProperty();
                await Parent.Parent.Sync(true);
                // Reloads the record from the offline table, so the page shows what was stored
                // rather than the edited instance.
                RefreshChanges();

                DismissLoading();

                return true;
            }

            InfoToastNotification(NotificationResources.InfoNoChangesWereMade);

            return true;
        }

		private async Task ExecuteScanBarcodeCommand()
		{
			// Without camera permission the user is told and no scan happens.
			var hasPermission = await RequestCameraPermission();

			if (!hasPermission)
			{
				await DisplayAlert(NotificationResources.PermissionRequired, NotificationResources.PermissionNoAccessCamera, "OK");

				return;
			}

			Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Scan Barcode");

			// ConfigureAwait(false) lets the rest of this method, including the model update and
			// the search, run off the UI thread.
			var scanResult = await _barcodeScanner.Scan().ConfigureAwait(false);

			PropertyModel.BarcodeUpc = scanResult.Text;
			await ExecuteSearchBarcodeCommand().ConfigureAwait(false);
		}


        /// <summary>
        /// Shared by the scan path and the search button. A blank barcode gets a warning. Offline
        /// mode returns silently because the lookup needs the server.
        /// </summary>
        private async Task ExecuteSearchBarcodeCommand()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Search Barcode");

            if (string.IsNullOrWhiteSpace(PropertyModel.BarcodeUpc))
            {
                await WarningToastNotificationAsync("No property matches were found for the barcode value supplied").ConfigureAwait(false);

                return;
            }

            if (OfflineManager.IsOfflineMode)
            {
                return;
            }

            DisplayLoading("Loading...");
            await SearchPropertiesByBarcode().ConfigureAwait(false);
            DismissLoading();
        }


        /// <summary>
        /// Searches by the barcode alone and passes the matches on to HandleBarcodeSearchResults.
        /// </summary>
        private async Task SearchPropertiesByBarcode()
        {
            var searchOptions = new TELRETIA.Dto.Property
            {
                Upc = PropertyModel.BarcodeUpc
            };

            var matchingProperties = await _propertyData.GetPropertiesBySearchOptions(searchOptions, 30, 0).ConfigureAwait(false);

            await HandleBarcodeSearchResults(matchingProperties).ConfigureAwait(false);
        }

        /// <summary>
        /// No match shows a toast. Exactly one match is copied into the report immediately. More
        /// than one match opens a list for the user to choose from.
        /// </summary>
        private async Task HandleBarcodeSearchResults(List<TELRETIA.Dto.Property> properties)
        {
            switch (properties.Count)
            {
                case 0:
                    await InfoToastNotificationAsync("No property matches were found for the barcode value supplied");
                    break;

                case 1:
                    HandleSingleBarcodeSearchResult(properties.First().ToPropertyModel());
                    break;

                default:
                    await HandleMultipleBarcodeSearchResults(properties).ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// Copies a found record into this report on a background task that is not awaited, so
        /// callers return before the save ends. A failure hides the loading overlay and shows an
        /// alert on the main thread instead of propagating.
        /// </summary>
        private void HandleSingleBarcodeSearchResult(PropertyModel searchResultProperty)
        {
            if (searchResultProperty == null)
            {
                return;
            }

            Task.Run(async () =>
            {
              try
              {
                // An empty media string is fetched from the server. When media is present, it is
                // marked as changed so it travels with the new copy.
                if (string.IsNullOrWhiteSpace(searchResultProperty.DigitalMedia))
                {
                    searchResultProperty.DigitalMedia = await _propertyData.GetPropertyDigitalMedia(searchResultProperty.PropertyId);
                }

                if (!string.IsNullOrWhiteSpace(searchResultProperty.DigitalMedia))
                {
                    searchResultProperty.DigitalMediaHasBeenChanged = true;
                }

                searchResultProperty.RecordDate = DateTime.Now;

                // Moves the copy into this report, group and reference. Quantity and value are
                // cleared so they are not carried over from the source record.
                searchResultProperty.ReportId = PropertyModel.ReportId;
                searchResultProperty.GroupId = PropertyModel.GroupId;
                searchResultProperty.ReferenceId = PropertyModel.ReferenceId;
                searchResultProperty.Quantity = null;
                searchResultProperty.Value = null;

                DisplayLoading(LabelResources.Saving);
                await SaveSearchedPropertyAndAssignToPropertyModel(searchResultProperty);
                DismissLoading();
              }
              catch (Exception)
              {
                DismissLoading();
                Device.BeginInvokeOnMainThread(async () => await AlertNotificationAsync(NotificationResources.WarningTitle, "The property could not be saved."));
              }
            });
        }

        /// <summary>
        /// Replaces the current image with the server thumbnail of the given record, hidden from
        /// upload notices. With a non-positive id or no thumbnail data the current image is left
        /// unchanged. Size is the decoded length; 8 unpadded Base64 characters decode to 6 bytes.
        /// </summary>
        private async Task LoadPropertyDigitalMediaFromServer(PropertyModel selectedProperty)
        {
            DigitalMediaManager digitalMedia = null;

            if (selectedProperty.PropertyId > 0)
            {
                digitalMedia = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(selectedProperty.PropertyId.ToString());
            }

            if (!string.IsNullOrWhiteSpace(digitalMedia?.DigitalMediaData))
            {
                var imageBytes = Convert.FromBase64String(digitalMedia.DigitalMediaData);

                PropertyDigitalMedia = new PropertyDigitalMedia
                {
                    Data = digitalMedia.DigitalMediaData,
                    Size = imageBytes.Length,
                    FormerFilename = digitalMedia.FormerFilename,
                    Extension = digitalMedia.Extension,
                    ContentType = digitalMedia.ContentType,
                    Title = digitalMedia.Title,
                    Detail = digitalMedia.Detail,
                    HideUploadNotification = true
                };
            }
        }

        /// <summary>
        /// Saves a found record as a new one in this report and shows it on the page.
        /// </summary>
        private async Task SaveSearchedPropertyAndAssignToPropertyModel(PropertyModel selectedProperty)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Property Searched and Saved To Server");

            // The media is loaded before the id is reset, because the lookup uses the source
            // record's id.
            if (selectedProperty.HasDigitalMedia)
            {
                await LoadPropertyDigitalMediaFromServer(selectedProperty);
            }

            // A non-positive id makes UpdateInsertProperty treat the record as new and stamp
            // IsCreatedOffline. It also keeps InitPropertyDigitalMedia from searching the table by
            // id.
            selectedProperty.PropertyId = -1;

            PropertyModel = selectedProperty;

            await UpdateInsertProperty();

            IsPropertySavedOrIsOffline = true;
            IsPropertySaved = true;

            await Parent.Parent.Sync(true);

            RefreshChanges();
        }

        /// <summary>
        /// Shows the matches in a modal list, wrapped in a NavigationPage.
        /// </summary>
        private async Task HandleMultipleBarcodeSearchResults(List<TELRETIA.Dto.Property> properties)
        {
            var page = new SearchResultListPage
            {
                BindingContext = CreateSearchResultListPageModel(properties)
            };

            await RootNavigation.PushModalPageAsync(new NavigationPage(page)).ConfigureAwait(false);
        }


        /// <summary>
        /// Select is deferred, so each enumeration of searchResults builds new models. Each one
        /// gets the list page's group id, and the page model gets the list page's field-definition
        /// page id.
        /// </summary>
        private SearchResultListPageModel<PropertyModel> CreateSearchResultListPageModel(IEnumerable<TELRETIA.Dto.Property> properties)
        {
            var searchResults = properties.Select(property =>
            {
                var propertyModel = property.ToPropertyModel();
                propertyModel.GroupId = Parent.GroupId;
                return propertyModel;
            });

            var pageModel = new SearchResultListPageModel<PropertyModel>(searchResults, OnSearchResultItemClicked, OnSearchResultAddClicked)
            {
                PageId = Parent.FieldDefPageId
            };

            return pageModel;
        }


        /// <summary>
        /// Opens a read-only view of the tapped result. The flag set here is cleared by ReverseInit
        /// if the property comes back.
        /// </summary>
        private async Task OnSearchResultItemClicked(PropertyModel property)
        {
            if (property == null)
            {
                return;
            }

            DisplayLoading("Loading...");

            property.IsForReportSearchResults = true;

            await PushModalPageModelAsync<PropertyReadOnlyPageModel>(property);

            DismissLoading();
        }


        /// <summary>
        /// Starts the background copy and then closes the modal list without waiting for the save
        /// to finish.
        /// </summary>
        private async Task OnSearchResultAddClicked(PropertyModel property)
        {
            HandleSingleBarcodeSearchResult(property);
            
            await RootNavigation.PopModalPageAsync();
        }

        /// <summary>
        /// Reads a different key from the "tbSpecificDamage" one used in validation. When no config
        /// exists the current value, true by default, is kept.
        /// </summary>
        private void SetIsDamageVisible()
        {
            var damage = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("cbSpecificDamage", FieldDefPageId, PropertyModel.GroupId);

            if (damage != null)
            {
                IsDamageVisible = damage.IsVisible;
            }
		}

        /// <summary>
        /// Offline mode counts as saved, as does membership in the report's list.
        /// </summary>
        private void SetIsPropertySavedOrIsOffline()
        {
            IsPropertySavedOrIsOffline = OfflineManager.IsOfflineMode || ReportModel.Properties.Contains(PropertyModel);
        }

        /// <summary>
        /// Rebuilds the model from the offline row with the same ReferenceId, then reloads its
        /// image. Through the setter, the snapshot becomes a clone of the pre-reload model.
        /// </summary>
        private void RefreshChanges()
        {
            var propertyOfflineTable = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.Property.Property>();
            var property = propertyOfflineTable.FirstOrDefault(p => p.ReferenceId == PropertyModel.ReferenceId);
            PropertyModel = _propertyModelFactory.Create(property, Parent.GroupId);
            InitPropertyDigitalMedia();
        }
	}
}
