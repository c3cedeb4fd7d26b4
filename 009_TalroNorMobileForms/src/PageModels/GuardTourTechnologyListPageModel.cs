/*
 * Lists the ways a guard-tour checkpoint can be acknowledged (barcode, beacon, geolocation, NFC)
 * and marks each one completed as the acknowledgement succeeds. Init receives the checkpoint and
 * builds the list from the checkpoint's required flags and the technologies enabled on the tabbed
 * page model two pages back. Tapping an entry sends the acknowledgement through the previous
 * checkpoint page model, then closes this page once the checkpoint is completed. When IsAndroid()
 * is true, NFC listening follows the page's appearing and disappearing, and detected tags are
 * matched against the tour's NFC records.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using Common.Mobile.Forms.Base;
using Xamarin.Forms;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
	public class GuardTourTechnologyListPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler
	{
		private readonly INfcTagReader _nfcTagReader;
		private readonly IGuardTourData _guardTourData;

		/// <summary>
		/// Filled by Init; the page lifecycle handlers check it for an NFC entry, and a matching
		/// NFC scan flips that entry to completed.
		/// </summary>
		private ObservableRangeCollection<TechnologyModel> _requiredTechnologies = new ObservableRangeCollection<TechnologyModel>();
		public ObservableRangeCollection<TechnologyModel> RequiredTechnologies
		{
			get => _requiredTechnologies;
			set
			{
				_requiredTechnologies = value;
				RaisePropertyChanged();
			}
		}

		private TechnologyModel _technologyModel;
		public TechnologyModel SelectedTechnologyModel
		{
			get => _technologyModel;
			set
			{
				_technologyModel = value;
				RaisePropertyChanged();
				// The setter acts as a tap handler: a non-null selection starts completion and
				// then resets the selection to null, so the same entry can be tapped again; the
				// nested null assignment only raises the change.
				if (_technologyModel != null)
				{
					var completeCheckpointTask = CompleteCheckpoint(_technologyModel);
					var geolocation = _requiredTechnologies.FirstOrDefault(p => p.TechnologyType == TechnologyType.Geolocation);
					// Geolocation is chained after any other technology; e.g. tapping Barcode with
					// [Barcode, Geolocation] listed runs the barcode acknowledgement, then the GPS
					// one. Tapping Geolocation itself runs it once.
					if (_technologyModel.TechnologyType != TechnologyType.Geolocation && geolocation != null)
					{
						completeCheckpointTask = completeCheckpointTask.ContinueWith(t =>
							CompleteCheckpoint(geolocation)).Unwrap();
					}

					// The continuation runs off the UI thread, so closing the page is marshalled
					// to the main thread, and it only happens if the chain left the checkpoint
					// Completed.
					completeCheckpointTask.ContinueWith(t =>
					{
						if (SelectedCheckpoint.Completed)
							Device.BeginInvokeOnMainThread(() => PopPageModel(this));
					});
					SelectedTechnologyModel = null;
				}
			}
		}

		/// <summary>
		/// Both casts throw if the page was not pushed from a checkpoint page model that was itself
		/// pushed from the tabbed page model.
		/// </summary>
		public IGuardTourCheckpointPageModel Parent => (IGuardTourCheckpointPageModel)PreviousPageModel;

		public GuardTourTabbedPageModel GrandParent => (GuardTourTabbedPageModel)PreviousPageModel.PreviousPageModel;

		public TechnologyType Technology { get; private set; }

		public GuardTourCheckpointModel SelectedCheckpoint { get; private set; }

		public ICommand StartListeningForNfcCommand { get; set; }

		public ICommand OnTagDetectedCommand { get; set; }

		public GuardTourTechnologyListPageModel(INfcTagReader nfcTagReader, IGuardTourData guardTourData)
		{
			OnTagDetectedCommand = new Command(() =>
			{
				OnTagDetected();
			});
			_nfcTagReader = nfcTagReader;
			// Reader events are routed through OnTagDetectedCommand into OnTagDetected.
			_nfcTagReader.TagDetected += (sender, e) =>
			{
				OnTagDetectedCommand.Execute(null);
			};
			_guardTourData = guardTourData;

			CloseCommand = GetTapCommand(ExecuteCloseCommand);
			StartListeningForNfcCommand = new Command(async () => { await StartListeningForNfc(); });
		}

		public void Init(object data)
		{
			// The navigation data must be a GuardTourCheckpointModel or the cast throws.
			SelectedCheckpoint = (GuardTourCheckpointModel)data;
			// RequiredTechnologyType is treated as a flag set; an entry is added only when its
			// flag is set and the technology is enabled, and it starts completed if the checkpoint
			// already has that flag acknowledged.
			Technology = (TechnologyType)SelectedCheckpoint.ScheduledLocation.RequiredTechnologyType;

			var checkpointAcknowledgedTechnology = SelectedCheckpoint.Checkpoint.AcknowledgedTechnology;

			if (GrandParent.IsBarcodeEnabled && Technology.HasBarcodeFlag())
			{
				RequiredTechnologies.Add(TechnologyModel.Barcode(checkpointAcknowledgedTechnology.HasBarcodeFlag()));
			}
			if (GrandParent.IsBeaconEnabled && Technology.HasBeaconFlag())
			{
				RequiredTechnologies.Add(TechnologyModel.Beacon(checkpointAcknowledgedTechnology.HasBeaconFlag()));
			}
			if (GrandParent.IsGpsEnabled && Technology.HasGeolocationFlag())
			{
				RequiredTechnologies.Add(TechnologyModel.Geolocation(checkpointAcknowledgedTechnology.HasGeolocationFlag()));
			}
			if (GrandParent.IsNfcEnabled && Technology.HasNfcFlag())
			{
				RequiredTechnologies.Add(TechnologyModel.Nfc(checkpointAcknowledgedTechnology.HasNfcFlag()));
			}
		}

		public void OnAppearing()
		{
			if (RequiredTechnologies.Any(r => r.TechnologyType == TechnologyType.Nfc)
				&& IsAndroid())
			{
				StartListeningForNfcCommand.Execute(null);
			}
		}

		public void OnDisappearing()
		{
			if (RequiredTechnologies.Any(r => r.TechnologyType == TechnologyType.Nfc)
				&& IsAndroid())
			{
				StopListeningForNfc();
			}
		}

		public Task CompleteCheckpoint(TechnologyModel technologyModel)
		{
			Task task = Task.FromResult(true);
			// Null or already completed entries yield a finished task with no acknowledgement.
			if (technologyModel == null || technologyModel.IsCompleted)
				return task;
			switch (technologyModel.TechnologyType)
			{
				case TechnologyType.Barcode:
					// The barcode acknowledgement is started through RunOnUiThreadAsync; beacon
					// and GPS are called directly.
					task = RunOnUiThreadAsync(async () => await Parent.AcknowledgeCheckpointWithBarcode(SelectedCheckpoint))
						.ContinueWith(t =>
						{
							CheckTechnologyCheckpoint(technologyModel, t, TechnologyType.Barcode);
						});
					break;
				case TechnologyType.Beacon:
					task = Parent.AcknowledgeCheckpointWithBeacon(SelectedCheckpoint, true)
						.ContinueWith(t =>
						{
							CheckTechnologyCheckpoint(technologyModel, t, TechnologyType.Beacon);
						});
					break;
				case TechnologyType.Geolocation:
					task = Parent.AcknowledgeCheckpointWithGps(SelectedCheckpoint, true)
						.ContinueWith(t =>
						{
							CheckTechnologyCheckpoint(technologyModel, t, TechnologyType.Geolocation);
						});
					break;
				case TechnologyType.Nfc:
					task = Parent.AcknowledgeCheckpointWithNfc(SelectedCheckpoint)
						.ContinueWith(t =>
						{
							// For NFC the result is checked only after the parent's timestamp
							// task, when one exists; Unwrap flattens the nested task so callers
							// wait for that too.
							if (t.IsCompleted)
							{
								if (Parent.NfcCheckpointTimestampedTask != null)
									return Parent.NfcCheckpointTimestampedTask.ContinueWith(nfc =>
									{
										CheckTechnologyCheckpoint(technologyModel, t, TechnologyType.Nfc);
									});
								else
								{
									if (SelectedCheckpoint.Checkpoint.AcknowledgedTechnology.HasFlag(TechnologyType.Nfc))
										technologyModel.IsCompleted = true;
								}
							}
							return Task.FromResult(true);
						}).Unwrap();
					break;
			}
			return task;
		}

		private void CheckTechnologyCheckpoint(TechnologyModel technologyModel, Task t, TechnologyType technologyType)
		{
			// IsCompleted is also true for faulted or cancelled tasks, so the acknowledged flag on
			// the checkpoint is what actually decides completion.
			if (t.IsCompleted && SelectedCheckpoint.Checkpoint.AcknowledgedTechnology.HasFlag(technologyType))
				technologyModel.IsCompleted = true;
		}

		#region Commands
		void ExecuteCloseCommand()
		{
			PopPageModel();
		}
		#endregion

		#region private
		private async Task StartListeningForNfc()
		{
			// Unavailable or disabled readers show a warning and clear the expected checkpoint;
			// errors from StartListeningAsync become an error toast.
			if (!_nfcTagReader.IsAvailable())
			{
				WarningToastNotification(Common.Mobile.Resources.NotificationResources.WarningNFCReadingNotSupported);
				_selectedNfcCheckpoint = null;
				return;
			}

			var isEnabled = await _nfcTagReader.IsEnabledAsync();
			if (!isEnabled)
			{
				WarningToastNotification(Common.Mobile.Resources.NotificationResources.WarningNFCReaderNotEnabled);
				_selectedNfcCheckpoint = null;
				return;
			}

			try
			{
				await _nfcTagReader.StartListeningAsync();
			}
			catch (Exception)
			{
				ErrorToastNotification("Error reading NFC Tag");
			}
		}

		private void StopListeningForNfc()
		{
			_nfcTagReader.StopListening();
		}

		/// <summary>
		/// Holds the checkpoint a scan is expected to match; set in OnTagDetected and cleared when
		/// CheckPendingCheckpointWithSelected reads it.
		/// </summary>
		private GuardTourCheckpointModel _selectedNfcCheckpoint;
		private void OnTagDetected()
		{
			string scannedData = _nfcTagReader.GetNdefText();
			// Blank tag text and tours with no NFC records are ignored without a message; unknown
			// tag IDs show a warning.
			if (string.IsNullOrWhiteSpace(scannedData))
			{
				return;
			}
			_selectedNfcCheckpoint = SelectedCheckpoint;
			var nfcItems = _guardTourData.GetGuardTourScheduledLocationNfcsById(GrandParent.GuardTourId);
			if (nfcItems.Count <= 0)
				return;
			var foundNdef = nfcItems.FirstOrDefault(x => x.NfcId == scannedData);
			if (foundNdef != null)
			{
				// The scanned NFC record is mapped to a checkpoint through its LocationNfcId.
				var pendingCheckpoint = Parent.AllCheckpoints.FirstOrDefault(c => c.NfcId == foundNdef.LocationNfcId);
				CheckPendingCheckpointWithSelected(foundNdef, pendingCheckpoint);
			}
			else
			{
				WarningToastNotification(Common.Mobile.Resources.NotificationResources.WarningNfcIsNotPartOfTour);
			}
		}

		private void CheckPendingCheckpointWithSelected(LocationNfc foundNfc, GuardTourCheckpointModel pendingCheckpoint)
		{
			// OnTagDetected sets the expected checkpoint just before this call, so the
			// already-completed branch only runs when SelectedCheckpoint is null. Example:
			// expected NfcId 5 and scanned LocationNfcId 7 gives a warning and no timestamp.
			if (_selectedNfcCheckpoint != null)
			{
				int? expectedNfcId = _selectedNfcCheckpoint.NfcId;
				_selectedNfcCheckpoint = null;
				if (expectedNfcId != foundNfc.LocationNfcId)
				{
					WarningToastNotification(Common.Mobile.Resources.NotificationResources.WarningDidNotScanTheSelectedCheckpoint);
					return;
				}
			}
			else if (pendingCheckpoint != null && pendingCheckpoint.Completed)
			{
				InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoCheckpointAlreadyCompleted);
				return;
			}
			// The timestamp runs on the thread pool without being awaited, and the NFC entry is
			// marked completed straight away.
			Task.Run(async () => await Parent.TimeStampCheckpointTask(pendingCheckpoint, TechnologyType.Nfc));
			RequiredTechnologies.FirstOrDefault(t => t.TechnologyType == TechnologyType.Nfc).IsCompleted = true;
		}
		#endregion
	}
}
