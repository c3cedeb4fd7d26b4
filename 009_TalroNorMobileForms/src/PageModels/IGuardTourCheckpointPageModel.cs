/*
 * Contract for a guard tour checkpoint page model: checkpoint lists and counts, the selected
 * checkpoint, scan-button visibility and commands, and steps to acknowledge, timestamp and
 * complete checkpoints by barcode, NFC, beacon or GPS. It also covers checkpoint digital media,
 * beacon ranging and lifecycle hooks. Completed, Pending, Total, GroupId, IsReadOnly, Parent and
 * NfcCheckpointTimestampedTask are get-only; every other property is settable.
 */
using Melberel.DataSync.Core;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalroNor.Mobile.Forms.PageModels
{
    public interface IGuardTourCheckpointPageModel
    {
        List<GuardTourCheckpointModel> AllCheckpoints { get; set; }

        bool BarcodeScanButtonIsVisible { get; set; }

        ICommand BarcodeScanCommand { get; set; }

        bool CanTimestamp { get; set; }

        List<GuardTourCheckpointModel> CheckpointBeaconsCurrentlyRangingList { get; set; }

        ICommand CheckpointDigitalMediaCommand { get; set; }

        string CheckpointPageTitle { get; set; }

        int Completed { get; }

        int GroupId { get; }

        ObservableCollection<GuardTourCheckpointModel> GuardTourCheckpointList { get; set; }

        bool IsReadOnly { get; }

        bool NfcScanButtonIsVisible { get; set; }

        IGuardTourTabbedPageModel Parent { get; }

        int Pending { get; }

        ICommand ScanNfcCommand { get; set; }

        GuardTourCheckpointModel SelectedCheckpoint { get; set; }

        bool ShowCompleted { get; set; }

        int Total { get; }

        /// <summary>
        /// The checkpoint is optional and defaults to null, as in the NFC variant.
        /// </summary>
        Task AcknowledgeCheckpointWithBarcode(GuardTourCheckpointModel checkpoint = null);

        /// <summary>
        /// Beacon and GPS acknowledgement need a checkpoint and take a flag, default false, to skip
        /// the confirmation popup.
        /// </summary>
        Task AcknowledgeCheckpointWithBeacon(GuardTourCheckpointModel checkpoint, bool bypassConfirmationPopup = false);

        Task AcknowledgeCheckpointWithGps(GuardTourCheckpointModel checkpoint, bool bypassConfirmationPopup = false);

        Task AcknowledgeCheckpointWithNfc(GuardTourCheckpointModel checkpoint = null);

        /// <summary>
        /// Returns a bool task; the flag, default false, asks to keep the checkpoint selected when
        /// completion is cancelled.
        /// </summary>
        Task<bool> CompleteCheckpoint(GuardTourCheckpointModel checkpoint, bool keepCheckpointSelectedWhenCancelled = false);

        IBinarySynchronizable CreateDigitalMedia();

        Task ExecuteCheckpointDigitalMediaCommand(GuardTourCheckpointModel checkpoint);

        Task ExecuteCheckpointSelectedCommand();

        /// <summary>
        /// Takes an action that closes the dynamic form, alongside the checkpoint to complete.
        /// </summary>
        Task ExecuteCompleteCheckpointFromDynamicForm(GuardTourCheckpointModel checkPoint, System.Action closeDynamicFormMethod);

        void Init();

        void OnAppearing();

        void OnDisappearing();

        Task RefreshBeaconRanging();

        void RefreshCheckpointPageProperties();

        Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia);

        void ReverseInit(object value);

        Task SaveDigitalMedia(IBinarySynchronizable digitalMedia);

        Task StopBeaconRanging();

        Task TimeStampCheckpointTask(GuardTourCheckpointModel pendingCheckpoint, TELRETIA.Common.Enums.TechnologyType technologyType);

        Task NfcCheckpointTimestampedTask { get; }
    }
}
