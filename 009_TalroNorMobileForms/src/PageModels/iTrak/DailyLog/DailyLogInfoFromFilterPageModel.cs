using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Resources;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Resources;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
	/// <summary>
	/// Page for picking a person to attach to the daily log; its previous page must be the
	/// info-from list, whose own previous page is the daily log tabbed page.
	/// </summary>
	public class DailyLogInfoFromFilterPageModel : ITrakBasePageModel
	{
		#region Constants

		/// <summary>
		/// These strings are both the action sheet labels and the switch cases, so changing one
		/// changes both.
		/// </summary>
		public const string ACTION_VIEW = "View";
		public const string ACTION_ADD = "Add";

		#endregion

		#region Members

		private readonly IDailyLogData _dailyLogData;

		private IPerson _selectedInfoFrom;
		private List<IPerson> _filteredInfoFroms;
		private string _fullNameSearchText;
		private bool _isSearching;

		#endregion

		#region Properties

		public IPerson SelectedInfoFrom
		{
			get => _selectedInfoFrom;
			set
			{
				// Only takes a new selection while none is pending, so a second tap during the
				// action sheet is ignored; the continuation clears it after the delay, and the
				// unconditional raise below pushes the held value back to the list.
				if (_selectedInfoFrom != value &&
					_selectedInfoFrom == null)
				{
					_selectedInfoFrom = value;

					// Executed selected command
					ExecuteSelectedCommand(_selectedInfoFrom)
						.ContinueWith(async (t) =>
						{
							// Add a delay to prevent double firing of the control
							await Task.Delay(TapCommand.HardCodedDelay);

							// Reset selected info from
							_selectedInfoFrom = null;

							// Publish
							RunOnUiThread(() => RaisePropertyChanged("SelectedInfoFrom"));
						});
				}
				RaisePropertyChanged("SelectedInfoFrom");
			}
		}

		public List<IPerson> FilteredInfoFroms
		{
			get => _filteredInfoFroms;
			set
			{
				if (_filteredInfoFroms != value)
				{
					_filteredInfoFroms = value;
					RaisePropertyChanged("FilteredInfoFroms");
				}
			}
		}

		public string FullNameSearchText
		{
			get => _fullNameSearchText;
			set
			{
				if (_fullNameSearchText != value)
				{
					_fullNameSearchText = value;
					RaisePropertyChanged("FullNameSearchText");
				}
			}
		}

		public bool IsSearching
		{
			get => _isSearching;
			set
			{
				if (_isSearching != value)
				{
					_isSearching = value;
					RaisePropertyChanged("IsSearching");
				}
			}
		}

		/// <summary>
		/// Cast of the previous page; throws if this page was pushed from anywhere other than the
		/// info-from list.
		/// </summary>
		public IDailyLogInfoFromListPageModel Parent
		{
			get => (IDailyLogInfoFromListPageModel)PreviousPageModel;
		}

		#endregion

		#region Commands

		public ICommand CancelCommand { get; }

		public ICommand SearchCommand { get; }

		public ICommand ClearCommand { get; }

		#endregion

		#region Constructors

		public DailyLogInfoFromFilterPageModel(IDailyLogData dailyLogData)
		{
			// Instantiate Services
			_dailyLogData = dailyLogData;

			// Commands
			CancelCommand = GetTapCommand(ExecuteCancelCommand);
			SearchCommand = GetTapCommand(async () =>
			{
				await ExecuteSearchCommand();
			});
			ClearCommand = GetTapCommand(ExecuteClearCommand);
		}

		#endregion

		#region Methods

		public void Init()
		{
			LoadAvailableInfoFroms();
		}

		public async Task ExecuteSelectedCommand(IPerson model)
		{
			// Stop if it's null for some reason
			if (model == null)
			{
				return;
			}

			// Action Sheet
			var result = await DisplayActionSheet(
				"Select an action", 
				"Cancel", 
				null, 
				ACTION_VIEW, ACTION_ADD);

			// Execute result
			switch (result)
			{
				// View Info From
				case ACTION_VIEW:
					// A search result is passed as is; the detail page receives the person, not a
					// saved daily log entry.
					PushPageModel<DailyLogInfoFromDetailPageModel>(model);
					break;
				case ACTION_ADD:
					// We have selected the contact, let's track the selection
					Analytics.TrackEvent("Daily Log Add Contact Attachment Tapped");

					// Let's make sure user can save
					if (!this.Parent.Parent.UserCanSave())
					{
						// Show error
						ErrorToastNotification(NotificationResources.ErrorNoPermissionsToSave, 3);

						return;
					}

					// Lets make sure this person doesn't have an existing Info From (Duplicate)
					var existingInfoFromItem = this.Parent.Parent.DailyLogModel
						.DailyLogInfoFroms
						.Any(x =>
							x.PersonGuid == model.PersonGuid &&
							x.PersonType == model.PersonType);
					// Duplicates match on both PersonGuid and PersonType, so the same guid with a
					// different type can still be added.
					if (existingInfoFromItem)
					{
						// Show warning
						InfoToastNotification("Contact was already added", 3);

						return;
					}

					// Save through the Main form first then there will be an Id on the DailyLog
					var saveResult = await this.Parent.Parent.ExecuteSaveCommand(false, true, true);

					// Stop if the result is false
					if (!saveResult ||
						this.Parent.Parent.DailyLogModel.Id == Guid.Empty)
					{
						return;
					}

					// Create info from
					var dailyLogInfoFrom = new DailyLogInfoFrom
					{
						// This is the inserted Id for the current daily log
						DailyLogGuid = this.Parent.Parent.DailyLogModel.Id,

						// Update Person properties
						FirstName = model.FirstName,
						FullName = model.FullName,
						LastName = model.LastName,
						MiddleName = model.MiddleName,
						PersonGuid = model.PersonGuid,
						PersonId = model.PersonId,
						PersonType = model.PersonType
					};

					// Add Info From Person to the Daily Log Info From list
					await this.Parent.UpdateInsertDailyLogInfoFrom(dailyLogInfoFrom);

					// Refresh DailyLogInfoFromListPageModel
					this.Parent.Parent.RefreshDailyLogInfoFroms();
					
					// If we are on offline mode
					if (OfflineManager.IsOfflineMode)
					{
						// Update daily log info from history
						UpdateDailyLogInfoFromHistory(dailyLogInfoFrom);
					}

					// Pop page
					PopPageModel();
					break;
			}
		}

		public void ExecuteCancelCommand()
		{
			PopPageModel();
		}

		public void ExecuteClearCommand()
		{
			// Update search text
			LoadAvailableInfoFroms();
			// The list is reloaded from history before the text is cleared, so an empty search
			// shows all recent picks.
			FullNameSearchText = string.Empty;
			IsSearching = false;
		}

		/// <summary>
		/// Needs at least three non-blank characters; "ab" warns and searches nothing, while "   a"
		/// passes because the length counts spaces.
		/// </summary>
		public async Task ExecuteSearchCommand()
		{
			// Validate search
			if (string.IsNullOrWhiteSpace(FullNameSearchText) || 
				FullNameSearchText.Length < 3)
			{
				// Show error
				WarningToastNotification(NotificationResources.WarningSearchTextMustHaveAtLeastThreeCharacters, 3);
				return;
			}

			// Update is searching value
			IsSearching = true;

			// Search
			if (OfflineManager.IsOfflineMode)
			{
				var persons = _dailyLogData.GetDailyLogInfoFromSelectionHistory(FullNameSearchText);
				FilteredInfoFroms = persons.Cast<IPerson>().ToList();
			}
			else
			{
				// Display loading
				await DisplayLoadingAsync(LabelResources.Loading);

				try
				{
					// Search info from on the web api
					var searchResult = await _dailyLogData.SearchInfoFromAsync(FullNameSearchText);
					// If the web search throws, IsSearching is reset and the loading indicator is
					// dismissed.
					FilteredInfoFroms = searchResult.Cast<IPerson>().ToList();
				}
				catch
				{
					IsSearching = false;
					throw;
				}
				finally
				{
					// Hide loading
					DismissLoading();
				}
			}
		}

		private void UpdateDailyLogInfoFromHistory(DailyLogInfoFrom DailyLogInfoFrom)
		{
			var dailyLogInfoFromSelectionHistory = new DailyLogInfoFromSelectionHistory
			{
				FirstName = DailyLogInfoFrom.FirstName,
				FullName = DailyLogInfoFrom.FullName,
				LastName = DailyLogInfoFrom.LastName,
				MiddleName = DailyLogInfoFrom.MiddleName,
				PersonGuid = DailyLogInfoFrom.PersonGuid,
				PersonType = DailyLogInfoFrom.PersonType,
				PersonId = DailyLogInfoFrom.PersonId,
				LastSelectedDate = DateTime.Now
			};

			// Save user to storage
			_dailyLogData.SaveDailyLogInfoFromSelectionHistory(dailyLogInfoFromSelectionHistory);
		}

		private void LoadAvailableInfoFroms()
		{
			// A null filter asks the history for every entry, not a name match.
			var info_froms = _dailyLogData.GetDailyLogInfoFromSelectionHistory(null);
			FilteredInfoFroms = info_froms.Cast<IPerson>().ToList();
		}

		#endregion
	}
}
