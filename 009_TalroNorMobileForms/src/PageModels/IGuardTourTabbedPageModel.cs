/*
 * Sets out what a guard tour tabbed page model offers its pages: the tour and its ids, the active
 * patrol, flags for NFC, GPS, beacon and barcode use, the checkpoint and digital media lists, and
 * awaitable start, end, sync and initialisation calls. The interface holds no state itself, so
 * every member is supplied by an implementing class.
 */
#region

using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.GuardTour;
using TalroNor.Mobile.Forms.Models;

#endregion

namespace TalroNor.Mobile.Forms.PageModels
{
    public interface IGuardTourTabbedPageModel
    {
        #region Properties

        int GuardTourId { get; }

        int GuardTourGroupId { get; }

        GuardTourModel GuardTour { get; }

        GuardTourPatrol GuardTourPatrol { get; set; }

        bool IsNfcEnabled { get; set; }

        bool IsReadOnly { get; set; }

        bool IsGpsEnabled { get; set; }

        bool IsBeaconEnabled { get; set; }

        List<GuardTourCheckpointModel> GuardTourCheckpointList { get; set; }

        ObservableRangeCollection<DigitalMediaBase> DigitalMediaList { get; set; }

        bool CanTimestamp { get; set; }

        bool IsBarcodeEnabled { get; set; }

        bool TourIsStarted { get; }

        #endregion

        #region Methods

        Task Sync();

        Task ExecuteEndTourCommand();

        /// <summary>
        /// Unlike ending a tour, starting one hands a bool back to the awaiting caller.
        /// </summary>
        Task<bool> ExecuteStartTourCommand();

        void RefreshDigitalMediaList();

        bool AllCheckpointsAreComplete();

        Task Init(GuardTourModel guardTour);

        #endregion
    }
}
