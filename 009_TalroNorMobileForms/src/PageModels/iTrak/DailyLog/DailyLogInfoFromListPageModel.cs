using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Resources;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
	/// <summary>
	/// List of contacts attached to one daily log; its previous page must be the daily log tabbed
	/// page.
	/// </summary>
	public class DailyLogInfoFromListPageModel : ITrakBasePageModel, IDailyLogInfoFromListPageModel
	{
		#region Members

		private readonly IDailyLogData _dailyLogData;

		private IPerson _selectedInfoFrom;

		#endregion

		#region Properties

		public IPerson SelectedInfoFrom
		{
			get => _selectedInfoFrom;
			set
			{
				// Unlike the filter page, any set while nothing is held, including null, is
				// stored; ExecuteSelectedCommand returns early on null.
				if (_selectedInfoFrom == null)
				{
					_selectedInfoFrom = value;
					
					// Executed selected command
					ExecuteSelectedCommand(_selectedInfoFrom)
						.ContinueWith(async (t) =>
						{
							// Report a failed action so it is not lost
							if (t.IsFaulted)
							{
								ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorFailedToSave, 3);
							}

							// Add a delay to prevent double firing of the control
							await Task.Delay(TapCommand.HardCodedDelay);

							// Set selected Info From
							_selectedInfoFrom = null;

							// Publish
							RunOnUiThread(() => RaisePropertyChanged("SelectedInfoFrom"));
						});
				}
				// Raised on every set so the list shows the held value again after an ignored
				// second tap.
				RaisePropertyChanged("SelectedInfoFrom");
			}
		}

		public IDailyLogTabbedPageModel Parent
		{
			get => (IDailyLogTabbedPageModel)PreviousPageModel;
		}

		#endregion

		#region Commands

		public ICommand AddCommand { get; private set; }

		#endregion

		#region Constructors

		public DailyLogInfoFromListPageModel(IDailyLogData dailyLogData)
		{
			// Instantiate Services
			_dailyLogData = dailyLogData;

			// Commands
			AddCommand = GetTapCommand(ExecuteAddCommand);
		}

		#endregion

		#region Methods

		public void Init() 
		{
			// Refresh daily log info from
			Parent.RefreshDailyLogInfoFroms();
		}

		/// <summary>
		/// Runs when returning from the filter or detail page, so contacts added there show up.
		/// </summary>
		public override void ReverseInit(object value)
		{
			// Refresh daily log info from
			Parent.RefreshDailyLogInfoFroms();
		}

		public void ExecuteAddCommand()
		{
			// Display loading
			DisplayLoading("Loading...");

			// Push add info from page
			PushPageModel<DailyLogInfoFromFilterPageModel>(null);

			// Dismiss loading
			DismissLoading();
		}

		public async Task ExecuteSelectedCommand(IPerson model)
		{
			// Stop execution if its null
			if (model == null)
			{
				return;
			}

			// Setup actions
			var actions = new System.Collections.Generic.List<string> {"View"};

			// Add remove if it's not in read only
			if (!Parent.IsReadOnly)
			{
				actions.Add("Remove");
			}
			
			// Action Sheet
			var result = await DisplayActionSheet("Select an action", "Cancel", null, actions.ToArray());

			// Execute result
			switch (result)
			{
				// View Info From
				case "View":
					PushPageModel<DailyLogInfoFromDetailPageModel>(model);
					break;

				// Remove Info From
				case "Remove":
					// Validate Delete
					var resultDelete = await ConfirmDelete();

					// Validate result
					if (resultDelete)
					{
						// Track event
						Analytics.TrackEvent("Contact Attachment Remove Tapped");
						
						// Display loading
						DisplayLoading(LabelResources.Deleting);
						
						try
						{
						// Mark item as deleted
						var dailyLogInfoFrom = model as DailyLogInfoFrom;
						// Removal is a soft delete: the row is kept with IsInactive set and
						// written back, so the sync carries the change.
						dailyLogInfoFrom.IsInactive = true;

						// UpdateInsert Info From item
						await UpdateInsertDailyLogInfoFrom(dailyLogInfoFrom);

						// Sync list again
						await Parent.Sync(true);

						// Refresh info from items
						Parent.RefreshDailyLogInfoFroms();

						// Success
						SuccessToastNotification(Common.Mobile.Resources.NotificationResources.SuccessDeletedSuccessfully, 3);
						}
						finally
						{
						// Dismiss loading
						DismissLoading();
						}
					}
					break;
			}
		}

		/// <summary>
		/// Inserts new contacts and updates existing ones, including soft-deleted ones, through the
		/// same sync table.
		/// </summary>
		public async Task UpdateInsertDailyLogInfoFrom(DailyLogInfoFrom dailyLogInfoFrom)
		{
			IDataSyncTable<DailyLogInfoFrom> dailyLogItemsTable = _dailyLogData.GetSyncTable<DailyLogInfoFrom>();
			await dailyLogItemsTable.InsertOrUpdateAsync(dailyLogInfoFrom);
		}

		#endregion
	}
}
