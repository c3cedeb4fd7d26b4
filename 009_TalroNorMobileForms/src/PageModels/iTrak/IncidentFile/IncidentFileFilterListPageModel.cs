/*
 * Drives a screen that searches incident files within a date window, shows them as a sortable
 * list, and opens or creates files. Init calls InitData once to build default filters and the sort
 * picker and to copy filter values into the bound properties. Applying the filters, either through
 * CloseCommand or on return from a pushed page, clears the list and then searches the server, or
 * local storage when offline. The results are then converted to display models and sorted locally.
 * Tapping a row opens that file, and the add command asks which property a new file belongs to.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.iTrak;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
	public class IncidentFileFilterListPageModel : ITrakBasePageModel
	{
		/// <summary>
		/// Source of incident file searches, pulls, sync-table reads and new-file creation.
		/// </summary>
		readonly IIncidentFileData _incidentFileData;

		/// <summary>
		/// Read only for the global direct-creation flag used in SetHasCreatePermission.
		/// </summary>
		readonly IGlobalSettingsData _globalSettingsData;

		/// <summary>
		/// Created on the first add with two or more eligible properties and reused afterwards, so
		/// later opens show the options built that first time.
		/// </summary>
		IAutoCompleteListPage _selectPropertyListPage;
		
		/// <summary>
		/// Bound results list; the code changes it in place through Clear, AddRange and
		/// ReplaceRange rather than replacing it.
		/// </summary>
		ObservableRangeCollection<IncidentFileSearchModel> _incidentFileList = new ObservableRangeCollection<IncidentFileSearchModel>();
		public ObservableRangeCollection<IncidentFileSearchModel> IncidentFileList
		{
			get => _incidentFileList;
			set
			{
				_incidentFileList = value;
				RaisePropertyChanged(nameof(IncidentFileList));
			}
		}

		ObservableRangeCollection<string> _sortTextList = new ObservableRangeCollection<string>();
		public ObservableRangeCollection<string> SortTextList
		{
			get => _sortTextList;
			private set => _sortTextList = value;

		}

		IncidentFileFilters _currentFilters;
		public IncidentFileFilters CurrentFilters
		{
			get => _currentFilters;
			set
			{
				// Reference comparison, so assigning a new filters object always raises the
				// change.
				if (_currentFilters == value) return;

				_currentFilters = value;
				RaisePropertyChanged(nameof(CurrentFilters));
			}
		}

		IncidentFileSearchModel _selectedIncidentFile;
		public IncidentFileSearchModel SelectedIncidentFile
		{
			get => _selectedIncidentFile;
			set
			{
				if (_selectedIncidentFile != value)
				{
					// A new value is taken only when nothing is selected, so taps made while a
					// file is still opening are ignored until the delayed reset below.
					if (_selectedIncidentFile == null)
					{
						_selectedIncidentFile = value;
						//Run Command
						ExecuteSelectedIncidentFileCommand(_selectedIncidentFile).ContinueWith(async t =>
						{
							//Allow time to navigate if needed
							await Task.Delay(TapCommand.HardCodedDelay);
							//Unset
							_selectedIncidentFile = null;
							// Clearing after the delay lets the list deselect the row so the same
							// file can be tapped again; the change is raised on the UI thread.
							RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedIncidentFile)));
						});

					}
				}

				// Raised even when the value was refused, so the list's selection is pushed back
				// to the stored value.
				RaisePropertyChanged(nameof(SelectedIncidentFile));
			}
		}

		bool _isFilterVisible = true;
		public bool IsFilterVisible
		{
			get => _isFilterVisible;
			set
			{
				if (_isFilterVisible == value) return;
				_isFilterVisible = value;
				RaisePropertyChanged(nameof(IsFilterVisible));
			}
		}

		string _filterAction = "Reset";
		public string FilterAction
		{
			get => _filterAction;
			set
			{
				if (_filterAction == value) return;
				_filterAction = value;
				RaisePropertyChanged(nameof(FilterAction));
			}
		}

		bool _isDescending = false;
		public bool IsDescending
		{
			get => _isDescending;
			set
			{
				if (_isDescending == value) return;
				_isDescending = value;
				RaisePropertyChanged(nameof(IsDescending));
			}
		}

		string _isDescendingText;
		public string IsDescendingText
		{
			get => _isDescendingText;
			set
			{
				if (_isDescendingText == value) return;
				_isDescendingText = value;
				RaisePropertyChanged(nameof(IsDescendingText));
			}
		}

		string _currentSortItem;
		public string CurrentSortItem
		{
			get => _currentSortItem;
			set
			{
				_currentSortItem = value;
				RaisePropertyChanged(nameof(CurrentSortItem));
			}
		}

		public ICommand AddIncidentFileCommand { get; private set; }

		public ICommand ToggleFilterCommand { get; private set; }
		public ICommand IsDescendingCommand { get; private set; }
		public ICommand SortChangedCommand { get; private set; }
		bool _isLoading = false;
		public bool IsLoading
		{
			get => _isLoading;

			set
			{
				if (_isLoading != value)
				{
					_isLoading = value;
					RaisePropertyChanged(nameof(IsLoading));
				}
			}
		}

		bool _hasCreatePermission;

		public bool HasCreatePermission
		{
			get => _hasCreatePermission;
			set
			{
				_hasCreatePermission = value;
				RaisePropertyChanged(nameof(HasCreatePermission));
			}
		}

		public IncidentFileFilterListPageModel(IIncidentFileData incidentFileData, IGlobalSettingsData globalSettingsData)
		{
			_incidentFileData = incidentFileData;
			_globalSettingsData = globalSettingsData;

			// CloseCommand is declared outside this class; its string argument decides whether a
			// search runs.
			AddIncidentFileCommand = GetTapCommand(async () => await ExecuteAddIncidentFileCommand());
			ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
			CloseCommand = GetTapCommand<string>(async (e) => await ExecuteCloseCommand(e));
			IsDescendingCommand = GetTapCommand(ExecuteIsDescendingCommand);
			SortChangedCommand = GetTapCommand(ExecuteSortChangedCommand);
		}

		public void Init()
		{
			// Filters are built only on the first Init, so returning to the page keeps the user's
			// filters. The permission is recomputed on every Init.
			if (CurrentFilters == null)
			{
				InitData();
			}

			HasCreatePermission = SetHasCreatePermission();
		}

		public async override void ReverseInit(object value)
		{
			// Coming back from a pushed page re-runs the search so the list reflects any changes
			// made there.
			await ExecuteCloseCommand("Apply");
		}

		public void InitData()
		{
			// SetDefaultFilters must run first: InitSortPicker and LoadFilters write to and read
			// from CurrentFilters and would fail while it is null.
			SetDefaultFilters();
			IsFilterVisible = true;
			InitSortPicker();
			LoadFilters();
		}

		public async Task ExecuteSelectedIncidentFileCommand(IncidentFileSearchModel model)
		{
			if (model == null || string.IsNullOrEmpty(model.IncidentFileId))
			{
				return;
			}

			await DisplayLoadingAsync("Loading...");


			// The loading indicator stays up through the pull and push and is dismissed before any
			// error toast.
			bool unableToOpen = await SelectAndPushToIncidentFileTabbedPage(new Guid(model.IncidentFileId));
			

			DismissLoading();

			if (unableToOpen)
			{
				ErrorToastNotification("Unable to open. Please contact your administrator.", 3);
			}
		}

		public async Task ExecuteAddIncidentFileCommand()
		{
			var autocompleteObjects = UserPermissionDataFactory()
				.GetPropertiesWithCreatePermission(ITrakModuleType.IncidentFile)
				.Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, x.Id.ToString()))
				.OrderBy(x => x.AutoCompleteObjectText).ToArray();

			// Zero eligible properties shows an alert. Exactly one skips the picker and creates
			// the file for that property directly. Two or more open the picker.
			if (autocompleteObjects.Length == 0)
			{
				await DisplayAlert("Permissions:", "You do not have the appropriate permissions to do this", "Ok");
				return;
			}

			if (autocompleteObjects.Length == 1)
			{
				HandlePropertySelected(this, autocompleteObjects.Single());
				return;
			}


			if (_selectPropertyListPage is null)
			{
				_selectPropertyListPage = CreateAutoCompleteListPage(autocompleteObjects);
				// Subscribed only when the page is created, so the handler is attached once.
				_selectPropertyListPage.SelectItemInListEvent += HandlePropertySelected;
			}


			_selectPropertyListPage.Open();
		}

		public void ExecuteSortChangedCommand()
		{
			CurrentFilters.SortByText = CurrentSortItem;
		}

		public async Task ExecuteCloseCommand(string args)
		{
			// Any other argument only hides the filter panel and leaves the current list as it is.
			if (args == "Apply")
			{
				Analytics.TrackEvent("iTrak Incident File Search Filters Applied");
				DisplayLoading("Loading...");
				// Cleared before searching because GetSearchResults only appends.
				IncidentFileList.Clear();
				await GetSearchResults();
				DismissLoading();
			}

			RunOnUiThread(() =>
			{
				// After closing, the toggle button reads "Filter" and reopens the panel. While the
				// panel is open it reads "Reset".
				FilterAction = "Filter";
				IsFilterVisible = false;
			});
		}

		async Task<bool> SelectAndPushToIncidentFileTabbedPage(Guid incidentFileId)
		{
			var unableToOpen = false;

			// Online, the file is pulled first so the local sync table holds a current copy;
			// offline, or when the pull fails (it has logged why), only what is already stored can
			// be opened.
			if (!OfflineManager.IsOfflineMode)
			{
				try
				{
					await _incidentFileData.PullIncidentFileById(incidentFileId);
				}
				catch (Exception)
				{
				}
			}

			var incidentFile = _incidentFileData.GetSyncTableIncidentFileById(incidentFileId);

			if (incidentFile != null)
			{
				await this.PushPageModelAsync<IncidentFileTabbedPageModel>(incidentFile);
				return unableToOpen;
			}

			// Reached only when the file is in neither the fresh pull nor existing local storage.
			unableToOpen = true;

			return unableToOpen;
		}

		async void HandlePropertySelected(object sender, AutoCompleteObject e)
		{
			// The cast holds because both the single-property path and the picker supply
			// AutoCompleteObject<Property> items.
			var autoCompleteObject = (AutoCompleteObject<Property>)e;
			var incidentFile = _incidentFileData.NewIncidentFile(autoCompleteObject.Model);

			await this.PushPageModelAsync<IncidentFileTabbedPageModel>(incidentFile);
		}

		void InitSortPicker()
		{
			InitFilterCustomSortTextValues();

			SortTextList.Clear();

			// Date is the only sort option, so the picker holds one entry.
			SortTextList.Add(CurrentFilters.SortTextIncidentFileDate);

			CurrentFilters.SortByText = CurrentFilters.SortTextIncidentFileDate;

		}

		void SetDefaultFilters()
		{
			CurrentFilters = new IncidentFileFilters
			{
				StartDateTime = DateTime.Now.AddDays(-1),
				EndDateTime = DateTime.Now,
				IsDescending = true
			};

			// On the first InitData the picker is still empty, so the sort text is set later by
			// InitSortPicker. On a reset it takes the picker's first entry.
			if (SortTextList.Count > 0)
			{
				CurrentFilters.SortByText = SortTextList[0];
			}
		}

		void InitFilterCustomSortTextValues()
		{
			CurrentFilters.SortTextIncidentFileDate = "Incident File Date";

			CurrentFilters.SortByText = CurrentFilters.SortTextIncidentFileDate;
		}

		private void ExecuteToggleFilterCommand()
		{
			// When the panel is hidden, the button shows it and reloads the current filters. When
			// it is visible, the button resets the filters to the defaults without searching
			// again.
			if (!IsFilterVisible)
			{
				FilterAction = "Reset";
				IsFilterVisible = true;
				LoadFilters();
				return;
			}

			DisplayLoading("Loading...");
			SetDefaultFilters();
			LoadFilters();
			DismissLoading();
		}

		void ExecuteIsDescendingCommand()
		{
			// Flips the page flag, the filter and the label together. The shown list is not
			// re-sorted until the next search.
			if (IsDescending)
			{
				IsDescending = false;
				CurrentFilters.IsDescending = false;
				IsDescendingText = "Ascending";
			}
			else
			{
				IsDescending = true;
				CurrentFilters.IsDescending = true;
				IsDescendingText = "Descending";
			}
		}

		void SortIncidentFileList()
		{
			// Sorting is done only when the chosen text matches the date option. Any other value
			// leaves the list in the order returned.
			if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextIncidentFileDate))
			{
				if (CurrentFilters.IsDescending)
				{
					// Sorts on the raw date because the formatted text would not sort in time
					// order.
					IncidentFileList.ReplaceRange(IncidentFileList.OrderByDescending(d => d.IncidentFileDateTime).ToList());
				}
				else
				{
					IncidentFileList.ReplaceRange(IncidentFileList.OrderBy(d => d.IncidentFileDateTime).ToList());
				}
			}

		}

		void LoadFilters()
		{
			IsDescending = CurrentFilters.IsDescending;
			IsDescendingText = CurrentFilters.IsDescending ? "Descending" : "Ascending";

			// Null when the filter's sort text is not in the picker, which leaves the picker
			// empty.
			CurrentSortItem = SortTextList.FirstOrDefault(x => x == CurrentFilters.SortByText);
		}

		async Task GetSearchResults()
		{
			var incidentFileRequest = SetupRequestObject();
			List<global::iTrak.Mobile.DTO.IncidentFile.IncidentFile> incidentFiles;

			if (OfflineManager.IsOfflineMode)
			{
				incidentFiles = _incidentFileData.SearchOfflineIncidentFilesWithOptions(incidentFileRequest);
			}
			else
			{
				incidentFiles = await _incidentFileData.SearchIncidentFilesWithOptions(incidentFileRequest);
			}

			// When nothing is found, the list stays empty because it was already cleared.
			if (incidentFiles.Count > 0)
			{
				IncidentFileList.AddRange(ConvertToModelList(incidentFiles), NotifyCollectionChangedAction.Add);
				SortIncidentFileList();
			}
		}

		IncidentFileRequest SetupRequestObject()
		{
			var incidentFileRequest = new IncidentFileRequest
			{
				Start = CurrentFilters.StartDateTime,
				End = CurrentFilters.EndDateTime,
				RecordMax = 30
			};

			return incidentFileRequest;
		}

		bool SetHasCreatePermission()
		{
			var create = UserPermissionDataFactory().HasCreatePermission(ITrakModuleType.IncidentFile);
			var allowDirectCreation = _globalSettingsData.GetGlobalSettings().AllowDirectIncidentCreation; 

			// Creation needs both the user's create permission for incident files and the global
			// direct-creation setting.
			return create && allowDirectCreation;
		}

		List<IncidentFileSearchModel> ConvertToModelList(List<global::iTrak.Mobile.DTO.IncidentFile.IncidentFile> incidentFiles)
		{
			var userSettings = UserDataFactory().GetUserSettings();

			var incidentFileSearchModels = new List<IncidentFileSearchModel>();

			foreach (var incidentFile in incidentFiles)
			{
				// Date and time are formatted separately with the user's formats and joined with a
				// space, for example a DateFormat of dd/MM/yyyy and a TimeFormat of HH:mm give
				// date text, a space, then time text.
				var dateString = incidentFile.OccurredDate.ToString(userSettings.DateFormat);

				var formattedDateString = incidentFile.OccurredDate.ToString(userSettings.TimeFormat);

				incidentFileSearchModels.Add(new IncidentFileSearchModel
				{
					Number = incidentFile.Number,
					IncidentFileId = incidentFile.IncidentFileId.ToString(),
					IncidentFileFormattedDateTime = $"{dateString} {formattedDateString}",
					IncidentFileDateTime = incidentFile.OccurredDate,
					CreatedBy = incidentFile.CreatedBy,
					IncidentType = incidentFile.IncidentType,
					Specific = incidentFile.Specific,
					Category = incidentFile.Category,
					Status = incidentFile.Status
				});
			}

			return incidentFileSearchModels;
		}
	}
}
