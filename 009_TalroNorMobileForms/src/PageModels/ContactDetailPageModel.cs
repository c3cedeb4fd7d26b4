/*
 * Backs the details tab of a contact editor. It reads and writes the contact held by the parent
 * tabbed page model, and exposes commands to pick a contact type, add or remove a photo, search
 * existing records and scan a driver's license barcode. A search queries the contact data service
 * by SSN, license number, name or scanned license, merges master-name and ODBC results into one
 * pick list, and copies the chosen record into the parent and saves it. A successful scan is
 * parsed and, when online, first runs a search. If that search finds nothing, or its list is
 * closed without a pick, the scanned values fill the form, unknown dictionary values are looked
 * up, and the contact and its address are saved. The previous page model must be a
 * ContactTabbedPageModel before Init or any command runs, since nearly every member goes through
 * Parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using IdParser;

using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;

using Microsoft.AppCenter.Analytics;

using TELRETIA.Common.Extensions;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Utilities;
using TELRETIA.Portable.DTO.Contact;

using Xamarin.Essentials;
using Xamarin.Forms;

using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Pages.Contact;
using TalroNor.Mobile.Forms.Util;

using PopModel = TELRETIA.Dto.MasterName;
using BarcodeScanResult = Common.Mobile.Core.Interfaces.BarcodeScanResult;

namespace TalroNor.Mobile.Forms.PageModels
{
	public class ContactDetailPageModel : TalroNorBasePageModel
	{
		/// <summary>
		/// True only while the results of a scan-driven search are pending. Every search resets it,
		/// and the results-list close handler reads it so that a dismissed scan search can still
		/// fall back to the scanned data.
		/// </summary>
		private bool _isDriversLicenseScanSearch;
		private readonly IContactData _contactData;
		private readonly IDictionaryData _dictionaries;
		private readonly Common.Mobile.Core.Interfaces.IBarcodeScanner _barcodeScanner;
		private DateTime? _dateOfBirth;
		/// <summary>
		/// Set when a result is picked and cleared on every close of the results list, so the close
		/// handler can tell a pick from a dismissal.
		/// </summary>
		private bool _searchContactWasSelected = false;

		/// <summary>
		/// Filled by the scan command from the parsed barcode. Search, field population and
		/// MapToSearchModel all read it after that.
		/// </summary>
		public IdentificationCard ParsedDriversLicenseData { get; set; }
		/// <summary>
		/// A direct cast, so it throws if the previous page model is of any other type.
		/// </summary>
		public ContactTabbedPageModel Parent => (ContactTabbedPageModel) PreviousPageModel;

		public DateTime? DateOfBirth
		{
			get => _dateOfBirth;
			set
			{
				_dateOfBirth = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Filled by InitContactTypeAutoComplete, sorted by display text.
		/// </summary>
		public ObservableRangeCollection<AutoCompleteObject> ContactTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

		public ICommand ContactTypeSelectedCommand { get; private set; }
		public ICommand ShowImageOptionsCommand { get; private set; }
		public ICommand SearchContactCommand { get; set; }
		public ICommand OpenCautionsCommand { get; set; }
		public ICommand ScanDriversLicenseCommand { get; set; }

		public ContactDetailPageModel(IContactData contactData, IDictionaryData dictionaries, Common.Mobile.Core.Interfaces.IBarcodeScanner barcodeScanner)
		{
			_contactData = contactData;
			_dictionaries = dictionaries;
			_barcodeScanner = barcodeScanner;

			// SearchContactCommand takes a column key string; ExecuteSearchContactCommand matches
			// it case-insensitively.
			ContactTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteContactTypeSelectedCommand);
			ShowImageOptionsCommand = GetTapCommandAsync(async () => await ExecuteShowImageOptionsCommand());
			SearchContactCommand = GetTapCommand<string>(async e => await ExecuteSearchContactCommand(e));
			OpenCautionsCommand = GetTapCommand(ExecuteOpenCautionsCommand);
			ScanDriversLicenseCommand = GetTapCommandAsync(ExecuteScanDriversLicenseCommand);
		}

		/// <summary>
		/// Loads the contact types first, then chooses the date of birth. A read-only contact with
		/// a set date shows the stored date, and an unset date defaults to today. An editable
		/// contact with a set date leaves DateOfBirth unchanged.
		/// </summary>
		public void Init()
		{
			InitContactTypeAutoComplete();

			if (Parent.IsReadOnly && BlankDate.IsDateOfBirthSet(Parent.ContactModel.DateOfBirth))
			{
				DateOfBirth = Parent.ContactModel.DateOfBirth;
			}
			else if (!BlankDate.IsDateOfBirthSet(Parent.ContactModel.DateOfBirth))
			{
				DateOfBirth = DateTime.Today;
			}
		}

		public void ExecuteOpenCautionsCommand()
		{
			Analytics.TrackEvent("Contact Show Cautions Tapped");
			Parent.ShowCautions();
		}

		public void ExecuteContactTypeSelectedCommand(AutoCompleteObject selectedItem)
		{
			// The selected item is stored as given, with no null check.
			Parent.ContactModel.ContactType = selectedItem;
		}

		/// <summary>
		/// Lower-cases the key, so a null key throws. A key matching no case gives no message and
		/// no results, so it ends in the "No Results" toast. Each valid key needs its field to be
		/// non-empty before the service is called.
		/// </summary>
		public async Task ExecuteSearchContactCommand(string searchColumn)
		{
			var masterNameResults = new List<PopModel>();
			var searchResults = new List<ContactModel>();
			var message = string.Empty;

			// Cleared on every search, so only a scan search with a non-empty license number
			// leaves it set.
			_isDriversLicenseScanSearch = false;

			DisplayLoading("Searching...");

			switch (searchColumn.ToLower())
			{
				case "ssn":
					if (string.IsNullOrEmpty(Parent.ContactModel.SSN))
					{
						message = "You must provide at least one value for Security Social Number";
					}
					else
					{
						masterNameResults = await _contactData.GetMasterNamesByContactOptions(new CitationContact { SSNumber = Parent.ContactModel.SSN }, maxRecordLimitPlusOne: 31);
					}

					break;

				case "driverslicense":
					if (string.IsNullOrEmpty(Parent.ContactModel.DriversLicense))
					{
						message = "You must provide at least one value for Drivers License";
					}
					else
					{
						masterNameResults = await _contactData.GetMasterNamesByContactOptions(new CitationContact { DriversLicenseNumber = Parent.ContactModel.DriversLicense }, maxRecordLimitPlusOne: 31);
					}

					break;

				case "driverslicensebarcodescan":
					if (string.IsNullOrEmpty(ParsedDriversLicenseData?.IdNumber))
					{
						message = "You must provide at least one value for Drivers License";
					}
					else
					{
						_isDriversLicenseScanSearch = true;

						// The search model carries license number, state, names and birth date
						// from the scan, and is marked as a scan.
						masterNameResults = await _contactData.GetMasterNamesByContactOptions(MapToSearchModel(), maxRecordLimitPlusOne: 31);
					}

					break;

				case "name":
					if (string.IsNullOrEmpty(Parent.ContactModel.LastName) && string.IsNullOrEmpty(Parent.ContactModel.FirstName) && string.IsNullOrEmpty(Parent.ContactModel.MiddleName))
					{
						message = "You must provide at least one value for First Name, Middle Name or Last Name";
					}
					else
					{
						// A name search queries two sources. Master names use all three name parts
						// untrimmed. The ODBC contact search gets only the trimmed first and last
						// names.
						masterNameResults = await _contactData.SearchMasterNamesByNameAsync(Parent.ContactModel.LastName, Parent.ContactModel.FirstName, Parent.ContactModel.MiddleName);

						var contactsResults = await _contactData.SearchContactsODBC(string.Empty,
						                                                            Parent.ContactModel.FirstName?.Trim(),
						                                                            Parent.ContactModel.LastName?.Trim());

						searchResults = contactsResults.Select(x => x.ToContactModel()).ToList();
					}

					break;
			}

			// Loading is dismissed on every path before an alert, toast or results page appears.
			DismissLoading();

			if (!string.IsNullOrEmpty(message))
			{
				await AlertNotificationAsync(NotificationResources.ErrorTitle, message);
				return;
			}

			// Results from either source count; the method stops here only when both lists are
			// empty.
			if (!masterNameResults.Any() && !searchResults.Any())
			{
				WarningToastNotification("No Results", 3.0);

				//if it was a drivers license scan search, since there is no result, it should populate the fields with local data
				if (_isDriversLicenseScanSearch)
				{
					DisplayLoading("Loading...");
					await PopulateFieldsWithScannedData();
					DismissLoading();

					// Cleared once the scanned data has been applied, so the flag does not carry
					// into later list closes.
					_isDriversLicenseScanSearch = false;
				}

				return;
			}

			SetAndOpenContactSearchResultsPage(masterNameResults, searchResults);
		}

		/// <summary>
		/// The action sheet gets a pick callback, a flag telling whether a photo exists (non-blank
		/// Data), and a remove callback. Parent.ContactDigitalMedia must be non-null, since its
		/// Data is read here.
		/// </summary>
		public async Task ExecuteShowImageOptionsCommand()
		{
			await DisplayDigitalMediaActionSheetAsync(image =>
			{
				Analytics.TrackEvent("Contact Add or Update Image");

				if (image != null)
				{
					// The old media is removed before the new one replaces it, so only one photo
					// is attached.
					Parent.RemoveContactDigitalMedia();

					var imageBytes = MediaFileToByteArray(image);

					// Data holds the Base64 text while Size holds the raw byte count, so a
					// 3000-byte file gives Size 3000 and 4000 characters of Data. The content type
					// comes from the extension: ".jpg" gives "image/jpeg" and ".png" gives
					// "image/png".
					Parent.ContactDigitalMedia = new ContactDigitalMedia
					                             {
						                             Data = Convert.ToBase64String(imageBytes),
						                             Size = imageBytes.Length,
						                             ParentId = Parent.ContactModel.EntityId.ToString(),
						                             FormerFilename = Path.GetFileNameWithoutExtension(image.Path),
						                             Extension = Path.GetExtension(image.Path),
						                             ContentType = "image/" + Path.GetExtension(image.Path).TrimStart('.').Replace("jpg", "jpeg"),
						                             Title = string.Empty,
						                             Detail = string.Empty
					                             };
				}

				return Task.CompletedTask;
			}, !string.IsNullOrWhiteSpace(Parent.ContactDigitalMedia.Data), () =>
			{
				Analytics.TrackEvent("Contact Remove Image");
				Parent.RemoveContactDigitalMedia();

				return Task.CompletedTask;
			});
		}

		/// <summary>
		/// Stops with an alert when camera permission is refused. Otherwise it scans in a loop
		/// until text is read, the user declines a retry, or the scan ends without text or timeout.
		/// </summary>
		private async Task ExecuteScanDriversLicenseCommand()
		{
			var hasCameraPermission = await RequestCameraPermission().ConfigureAwait(false);

			if (!hasCameraPermission)
			{
				await DisplayAlert(NotificationResources.PermissionRequired,
				                   NotificationResources.PermissionNoAccessCamera,
				                   "OK").ConfigureAwait(false);

				return;
			}

			var shouldScan = true;

			// The settings are reloaded so the resolution named in the prompt matches the stored
			// setting.
			ApplicationSettings.Load(); // just to make sure is the same value in the UI

			_barcodeScanner.ScanTitle = "ID Barcode";

			Analytics.TrackEvent("Contact Scan Driver's License");

			BarcodeScanResult result;

			// Text ends the loop. A timeout asks to flip between high and low resolution and scan
			// again. Any other empty result, such as a cancelled scan, returns without parsing.
			do
			{
				_barcodeScanner.TopText = $"Scanning will happen automatically in {(ApplicationSettings.IsHiResDriversLicenseScan ? "HighRes mode" : "LowRes mode")}";

				await InfoToastNotificationAsync($"Scanning will happen automatically in {(ApplicationSettings.IsHiResDriversLicenseScan ? "HighRes mode" : "LowRes mode")}", 5).ConfigureAwait(false);

				result = await _barcodeScanner.ScanDriversLicense().ConfigureAwait(false);

				if (!string.IsNullOrWhiteSpace(result.Text))
				{
					shouldScan = false;
				}
				else if (result.HasTimmedOut)
				{
					var tryAgain = await DisplayConfirmation("ID Barcode", "Scan unsuccessful. Change the resolution and try again?", "Yes", "No");

					if (tryAgain)
					{
						// The flipped resolution is saved, so it also applies to later scans.
						ApplicationSettings.IsHiResDriversLicenseScan = !ApplicationSettings.IsHiResDriversLicenseScan;
						ApplicationSettings.Save();
					}
					else
					{
						// Declining ends the loop with the timed-out result, which still goes to
						// the parser below.
						shouldScan = false;
					}
				}
				else
				{
					return;
				}
			} while (shouldScan);

			ParsedDriversLicenseData = Barcode.Parse(result.Text);

			// Only a parse with a non-blank license number goes on to search or fill the form.
			if (!string.IsNullOrWhiteSpace(ParsedDriversLicenseData?.IdNumber))
			{
				await HandleParsedDriversLicense();
			}
			else
			{
				await WarningToastNotificationAsync("Invalid Driver's License barcode", 3).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Online, the scan goes through the normal search, which can fall back to the scanned
		/// data. Offline, no search runs and the scanned values are applied directly.
		/// </summary>
		private async Task HandleParsedDriversLicense()
		{
			if (!OfflineManager.IsOfflineMode)
			{
				await ExecuteSearchContactCommand("DriversLicenseBarcodeScan").ConfigureAwait(false);
			}
			else
			{
				DisplayLoading("Loading...");

				await PopulateFieldsWithScannedData();

				DismissLoading();
			}
		}

		/// <summary>
		/// Overwrites license, state, names and birth date on the parent's contact, then height,
		/// weight and the four dictionary fields. Name is read without a null check, so the parsed
		/// card must carry one.
		/// </summary>
		private async Task PopulateFieldsWithScannedData()
		{
			if (ParsedDriversLicenseData == null)
			{
				return;
			}

			Parent.ContactModel.DriversLicense = ParsedDriversLicenseData.IdNumber;
			Parent.ContactModel.DriversLicenseState = ParsedDriversLicenseData.Address?.JurisdictionCode ?? string.Empty;
			Parent.ContactModel.FirstName = ParsedDriversLicenseData.Name.First;
			Parent.ContactModel.MiddleName = ParsedDriversLicenseData.Name.Middle;
			Parent.ContactModel.LastName = ParsedDriversLicenseData.Name.Last;
			Parent.ContactModel.DateOfBirth = ParsedDriversLicenseData.DateOfBirth;

			if (ParsedDriversLicenseData.Height != null)
			{
				if (Parent.ContactModel.IsMetric)
				{
					Parent.ContactModel.Height = Convert.ToInt32(ParsedDriversLicenseData.Height.Centimeters);
				}
				else
				{
					// In non-metric mode the centimetres are converted with TelretiaHeight. In metric
					// mode they are truncated to whole centimetres by Convert.ToInt32, which
					// rounds to even.
					Parent.ContactModel.Height = TelretiaHeight.ConvertToTelretiaHeight(ParsedDriversLicenseData.Height.Centimeters);
				}
			}
			else
			{
				// A card without a height sets height to 0.
				Parent.ContactModel.Height = 0;
			}

			// Unlike height, a missing weight or missing kilograms leaves the existing weight
			// untouched.
			if (ParsedDriversLicenseData.Weight != null)
			{
				if (ParsedDriversLicenseData.Weight.Kilograms.HasValue)
				{
					if (Parent.ContactModel.IsMetric)
					{
						Parent.ContactModel.Weight = Math.Round((decimal) ParsedDriversLicenseData.Weight.Kilograms.Value, 2);
					}
					else
					{
						// Kilograms are turned into pounds: 80 kg times 2.20462 gives 176.3696,
						// stored as 176.37.
						var pounds = (decimal) ParsedDriversLicenseData.Weight.Kilograms.Value * 2.20462m;
						Parent.ContactModel.Weight = Math.Round(pounds, 2);
					}
				}
			}

			// Each of the four dictionary fields is reset to Default before its lookup, so a value
			// from an earlier contact never survives. The enum name is the lookup text, and an id
			// above zero means a local match.
			Parent.ContactModel.HairColor = AutoCompleteObject.Default;

			if (ParsedDriversLicenseData.HairColor.HasValue)
			{
				var hairColorText = ParsedDriversLicenseData.HairColor.ToString();
				var hairColorId = _dictionaries.GetDictionaryIdFromTextOnly(hairColorText, DictionaryName.HairColor.ToString());

				if (hairColorId > 0)
				{
					Parent.ContactModel.HairColor = new AutoCompleteObject(hairColorText.ToUpper(), hairColorId, "");
				}
				else
				{
					// With no local match the value is resolved online. Offline it stays Default.
					await AddNewHairColorValueToDictionary(hairColorText.ToUpper());
				}
			}

			Parent.ContactModel.EyeColor = AutoCompleteObject.Default;

			if (ParsedDriversLicenseData.EyeColor.HasValue)
			{
				var eyeColorText = ParsedDriversLicenseData.EyeColor.ToString();
				var eyeColorId = _dictionaries.GetDictionaryIdFromTextOnly(eyeColorText, DictionaryName.EyeColor.ToString());

				if (eyeColorId > 0)
				{
					Parent.ContactModel.EyeColor = new AutoCompleteObject(eyeColorText.ToUpper(), eyeColorId, "");
				}
				else
				{
					await AddNewEyeColorValueToDictionary(eyeColorText.ToUpper());
				}
			}

			Parent.ContactModel.Gender = AutoCompleteObject.Default;

			// An unspecified sex leaves Gender at Default.
			if (ParsedDriversLicenseData.Sex != Sex.NotSpecified)
			{
				var genderText = ParsedDriversLicenseData.Sex.ToString();
				var genderId = _dictionaries.GetDictionaryIdFromTextOnly(genderText, DictionaryName.Gender.ToString());

				if (genderId > 0)
				{
					Parent.ContactModel.Gender = new AutoCompleteObject(genderText.ToUpper(), genderId, "");
				}
				else
				{
					await AddNewGenderValueToDictionary(genderText.ToUpper());
				}
			}

			Parent.ContactModel.RaceEthnicity = AutoCompleteObject.Default;

			if (ParsedDriversLicenseData.Ethnicity.HasValue)
			{
				var raceText = ParsedDriversLicenseData.Ethnicity.ToString();
				var raceId = _dictionaries.GetDictionaryIdFromTextOnly(raceText, DictionaryName.C_Race.ToString());

				if (raceId > 0)
				{
					Parent.ContactModel.RaceEthnicity = new AutoCompleteObject(raceText.ToUpper(), raceId, "");
				}
				else
				{
					await AddNewRaceValueToDictionary(raceText.ToUpper());
				}
			}

			// The contact and address are saved only when the card carries an address.
			if (ParsedDriversLicenseData?.Address != null)
			{
				await MapAndSaveDriverLicenseScanContactAndAddress();
			}
		}

		private async Task MapAndSaveDriverLicenseScanContactAndAddress()
		{
			if (ParsedDriversLicenseData?.Address == null)
			{
				return;
			}

			if (Parent.ContactModel.EntityId < 1)
			{
				await Parent.UpdateInsertContact();

				// Refreshes the parent after the insert, before the address is built from the
				// contact's EntityId.
				Parent.RefreshChanges();
			}

			if (!string.IsNullOrEmpty(ParsedDriversLicenseData.Address.StreetLine1) && !Parent.ContactModel.Addresses.Any(x => x.StreetName == ParsedDriversLicenseData.Address.StreetLine1))
			{
				// Fields the card does not supply get Default or empty values. The reference id is
				// a new sequential GUID.
				var address = new ContactAddressModel
				              {
					              IsInactive = false,
					              EntityId = Parent.ContactModel.EntityId,
					              AddressType = AutoCompleteObject.Default,
					              Apartment = ParsedDriversLicenseData.Address.StreetLine2 ?? string.Empty,
					              City = ParsedDriversLicenseData.Address.City,
					              Country = ParsedDriversLicenseData.Address.JurisdictionCountry,
					              State = ParsedDriversLicenseData.Address.JurisdictionCode,
					              StreetDirection = AutoCompleteObject.Default,
					              StreetType = AutoCompleteObject.Default,
					              StreetNumber = string.Empty,
					              StreetName = ParsedDriversLicenseData.Address.StreetLine1,
					              Zip = ParsedDriversLicenseData.Address.PostalCode,
					              RecordDate = DateTime.Now,
					              Recorder = ZenmerelMobileSession.CurrentUserId,
					              ReferenceId = SequentialGuid.NewGuid()
				              };

				// Saved through the parent first, then added to the in-memory list, which the
				// duplicate check above reads.
				await Parent.UpdateInsertDriversLicenseContactAddress(address);
				Parent.ContactModel.Addresses.Add(address);
			}

			Parent.IsContactSaved = true;
			Parent.IsContactSavedOrIsOffline = true;
			Parent.IsDriversLicenseScanAutoSave = true;
		}

		/// <summary>
		/// Converts master names to contact models and appends them after the ODBC results. It
		/// gives every item the parent's GroupId and opens a pick list of them. Any exception is
		/// shown as an error alert rather than thrown.
		/// </summary>
		private void SetAndOpenContactSearchResultsPage(List<PopModel> masternameSearchResults, List<ContactModel> searchResults)
		{
			try
			{
				foreach (var masterName in masternameSearchResults)
				{
					if (masterName.Entities?.Count > 0)
					{
						// Only the entity with the greatest RecordDate is kept, and its RecordDate
						// is overwritten with the current Unix time as text.
						masterName.Entities = masterName.Entities.OrderByDescending(x => x.RecordDate).Take(1).ToList();
						masterName.Entities[0].RecordDate = DateTime.Now.ToUnixTime().ToString();
					}
					else
					{
						// A master name with no entities gets one blank entity, so the conversion
						// always has one to read.
						masterName.Entities = new List<TELRETIA.Dto.Entity> { new TELRETIA.Dto.Entity() };
					}

					var contactModel = masterName.ToContactModel();
					contactModel.GroupId = Parent.ContactModel.GroupId;
					searchResults.Add(contactModel);
				}

				var items = searchResults.Select(x =>
				{
					x.GroupId = Parent.ContactModel.GroupId;
					// Each item shows the full name, uses MasterNameId as its id and carries the
					// contact model for the selection handler.
					return new AutoCompleteObject<ContactModel>(x.FullName, x.MasterNameId, x, "");
				}).ToArray();

				var searchListPage = CreateAutoCompleteListPage(items);
				searchListPage.ItemTemplate = new DataTemplate(typeof(ContactSearchResultViewCell));
				searchListPage.SelectItemInListEvent += HandleContactSelected;
				// Detached before attaching, so the close handler is not registered twice on the
				// same page.
				searchListPage.AutoCompleteViewClosed -= HandleOnContactSearchClosed;
				searchListPage.AutoCompleteViewClosed += HandleOnContactSearchClosed;
				searchListPage.Open();
			}
			catch (Exception e)
			{
				AlertNotification(NotificationResources.ErrorTitle, e.Message);
			}
		}

		private void InitContactTypeAutoComplete()
		{
			ContactTypeList.Clear();

			// Contact types come from the dictionary cache for the contact's group, sorted by
			// text. The contact's stored type id is then applied.
			ContactTypeList.AddRange(_dictionaries.GetDictionariesCache(Parent.ContactModel.GroupId, "ContactType")
			                                      .Select(g => new AutoCompleteObject(g.Value, g.Id, ""))
			                                      .OrderBy(x => x.AutoCompleteObjectText)
			                                      .ToList());

			SetContactTypeById(Parent.ContactModel.ContactTypeId);
		}

		/// <summary>
		/// A null id, or one that matches no loaded type (0 included), gives
		/// AutoCompleteObject.Default.
		/// </summary>
		private void SetContactTypeById(int? contactTypeId)
		{
			if (contactTypeId == null)
			{
				Parent.ContactModel.ContactType = AutoCompleteObject.Default;
				return;
			}

			Parent.ContactModel.ContactType = ContactTypeList.FirstOrDefault(x => x.AutoCompleteObjectId == contactTypeId);

			if (Parent.ContactModel.ContactType == null)
			{
				Parent.ContactModel.ContactType = AutoCompleteObject.Default;
			}
		}

		private void HandleOnContactSearchClosed(object sender, EventArgs e)
		{
			// When the list closes without a pick after a scan search, the scanned data fills the
			// form on a background task.
			if (!_searchContactWasSelected && _isDriversLicenseScanSearch)
			{
				Task.Run(async () =>
				{
					DisplayLoading("Loading...");

					await PopulateFieldsWithScannedData();

					DismissLoading();
				});
			}

			// Reset on every close, so each list starts with no pick recorded.
			_searchContactWasSelected = false;
		}

		/// <summary>
		/// Expects items built as AutoCompleteObject&lt;ContactModel&gt; in
		/// SetAndOpenContactSearchResultsPage. The copy and save run on a background task after the
		/// pick is recorded.
		/// </summary>
		private void HandleContactSelected(object sender, AutoCompleteObject e)
		{
			var selectedContact = ((AutoCompleteObject<ContactModel>) e).Model;

			if (selectedContact == null)
			{
				return;
			}

			_searchContactWasSelected = true;

			Task.Run(async () =>
			{
				if (!string.IsNullOrWhiteSpace(selectedContact.DigitalMedia))
				{
					// An existing photo is marked changed, so it is saved with the new local
					// record.
					selectedContact.DigitalMediaHasBeenChanged = true;
				}

				// Both ids are set to -1, so the picked record is saved as a new local contact,
				// not over the source.
				selectedContact.EntityId = -1;
				selectedContact.SqliteId = -1;

				// Cautions and trespasses are taken from the search record before it may be
				// replaced by the ODBC fetch. They are put back on the parent's contact after the
				// save.
				var holdMasterCautions = selectedContact.MasterUseCautions;
				var holdEntityCautions = selectedContact.EntityUseCautions;
				var holdTrespasses = selectedContact.Trespasses;

				if (!string.IsNullOrWhiteSpace(selectedContact.ODBCContactId))
				{
					//Get ODBC Contact and populate rest of the data

					DisplayLoading("Loading...");

					// An ODBC pick is fetched again by its id to get the full record. Its first
					// result replaces the picked model, with MasterNameId -1 and the tabbed page's
					// parent GroupId.
					var odbcContact = await _contactData.SearchContactsODBC(selectedContact.ODBCContactId, string.Empty, string.Empty);
					selectedContact = odbcContact[0].ToContactModel();
					selectedContact.MasterNameId = -1;
					selectedContact.GroupId = Parent.Parent.GroupId;

					DismissLoading();
				}
				else //M-Name selected, reset contact type
				{
					// A master-name pick has its contact type cleared, so the user chooses one for
					// this record.
					selectedContact.ContactType = null;
					selectedContact.ContactTypeId = 0;
				}

				await Parent.SaveSearchedContact(selectedContact);

				Parent.ContactModel.MasterUseCautions = holdMasterCautions;
				Parent.ContactModel.EntityUseCautions = holdEntityCautions;
				Parent.ContactModel.Trespasses = holdTrespasses;

				//Show Cautions
				if (holdMasterCautions?.Count > 0 || holdEntityCautions?.Count > 0 || holdTrespasses?.Count > 0)
				{
					Parent.HasCautions = true;
					Parent.ShowCautions();
				}
			});
		}

		/// <summary>
		/// A null scan gives an empty search model. Otherwise Address and Name are read directly,
		/// so both must be present.
		/// </summary>
		private CitationContact MapToSearchModel()
		{
			if (ParsedDriversLicenseData == null)
			{
				return new CitationContact();
			}

			return new CitationContact
			       {
				       IsDriversLicenseScan = true,
				       DriversLicenseNumber = ParsedDriversLicenseData.IdNumber,
				       DriversLicenseState = ParsedDriversLicenseData.Address.JurisdictionCode,
				       FirstName = ParsedDriversLicenseData.Name.First,
				       MiddleName = ParsedDriversLicenseData.Name.Middle,
				       LastName = ParsedDriversLicenseData.Name.Last,
				       DateOfBirth = ParsedDriversLicenseData.DateOfBirth
			       };
		}

		/// <summary>
		/// Runs only online. It asks the server for the id of the text. On a match it inserts the
		/// value into the local hair color cache, so later lookups find it locally, and sets the
		/// field. Offline or unmatched, the field stays Default.
		/// </summary>
		private async Task AddNewHairColorValueToDictionary(string hairColorText)
		{
			if (!OfflineManager.IsOfflineMode)
			{
				var hairColorId = await _contactData.GetHairColorIdByValueAsync(hairColorText);

				if (hairColorId > 0)
				{
					var addDictionaryModel = new DictionaryRow
					                         {
						                         Id = hairColorId,
						                         Value = hairColorText,
						                         Abbreviation = string.Empty,
						                         IsInactive = false
					                         };

					_dictionaries.InsertSingleItemIntoDictionaryCache(DictionaryName.HairColor.ToString(), addDictionaryModel);

					Parent.ContactModel.HairColor = new AutoCompleteObject(hairColorText, hairColorId, "");
				}
			}
		}

		/// <summary>
		/// Same flow as the hair color lookup, for the eye color dictionary and field.
		/// </summary>
		private async Task AddNewEyeColorValueToDictionary(string eyeColorText)
		{
			if (!OfflineManager.IsOfflineMode)
			{
				var eyeColorId = await _contactData.GetEyeColorIdByValueAsync(eyeColorText);

				if (eyeColorId > 0)
				{
					var addDictionaryModel = new DictionaryRow
					                         {
						                         Id = eyeColorId,
						                         Value = eyeColorText,
						                         Abbreviation = string.Empty,
						                         IsInactive = false
					                         };

					_dictionaries.InsertSingleItemIntoDictionaryCache(DictionaryName.EyeColor.ToString(), addDictionaryModel);

					Parent.ContactModel.EyeColor = new AutoCompleteObject(eyeColorText, eyeColorId, "");
				}
			}
		}

		/// <summary>
		/// Same flow as the hair color lookup, for the gender dictionary and field.
		/// </summary>
		private async Task AddNewGenderValueToDictionary(string genderText)
		{
			if (!OfflineManager.IsOfflineMode)
			{
				var genderColorId = await _contactData.GetGenderIdByValueAsync(genderText);

				if (genderColorId > 0)
				{
					var addDictionaryModel = new DictionaryRow
					                         {
						                         Id = genderColorId,
						                         Value = genderText,
						                         Abbreviation =  string.Empty,
						                         IsInactive = false
					                         };

					_dictionaries.InsertSingleItemIntoDictionaryCache(DictionaryName.Gender.ToString(), addDictionaryModel);

					Parent.ContactModel.Gender = new AutoCompleteObject(genderText, genderColorId, "");
				}
			}
		}

		/// <summary>
		/// Same flow as the hair color lookup, for the race dictionary and the RaceEthnicity field.
		/// </summary>
		private async Task AddNewRaceValueToDictionary(string raceText)
		{
			if (!OfflineManager.IsOfflineMode)
			{
				var raceId = await _contactData.GetRaceIdByValueAsync(raceText);

				if (raceId > 0)
				{
					var addDictionaryModel = new DictionaryRow
					                         {
						                         Id = raceId,
						                         Value = raceText,
						                         Abbreviation =  string.Empty,
						                         IsInactive = false
					                         };

					_dictionaries.InsertSingleItemIntoDictionaryCache(DictionaryName.C_Race.ToString(), addDictionaryModel);

					Parent.ContactModel.RaceEthnicity = new AutoCompleteObject(raceText, raceId, "");
				}
			}
		}
	}
}
