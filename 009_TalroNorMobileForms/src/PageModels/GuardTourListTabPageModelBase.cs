/*
 * Shared base of the tour list tabs. Each subclass supplies Filter, and RefreshList applies it to
 * the tours cached by GuardTourData, sorts them by StartDate and replaces GuardTourList on the UI
 * thread. Pulling down delegates to the parent list page model, whose sync refreshes every tab.
 * Tapping a tour opens it, after asking for location permission when its checkpoints need
 * location.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// One tab of the tour list: the cached tours its filter keeps, in start order. Pulling down
    /// syncs every tab; a tapped tour opens.
    /// </summary>
    public abstract class GuardTourListTabPageModelBase : TalroNorBasePageModel
    {
        protected readonly IGuardTourData GuardTourData;
        private bool _noToursAvailable;

        /// <summary>
        /// Tabs are resolved with the tabbed list page model as their previous page model, so this
        /// cast yields that parent.
        /// </summary>
        public GuardTourListTabbedPageModel Parent => (GuardTourListTabbedPageModel)PreviousPageModel;

        public ObservableRangeCollection<GuardTourModel> GuardTourList { get; } = new ObservableRangeCollection<GuardTourModel>();

        public bool NoToursAvailable
        {
            get => _noToursAvailable;
            set
            {
                if (_noToursAvailable != value)
                {
                    _noToursAvailable = value;
                    RaisePropertyChanged(nameof(NoToursAvailable));
                }
            }
        }

        public ICommand SyncCommand { get; private set; }

        public ICommand TourSelectedCommand { get; private set; }

        protected GuardTourListTabPageModelBase(IGuardTourData guardTourData)
        {
            GuardTourData = guardTourData;
            // The pull runs the parent's SyncAsync, which refreshes every tab and not just this
            // one.
            SyncCommand = GetTapCommandAsync(() => ExecuteIfNotBusy(Parent.SyncAsync));
            TourSelectedCommand = GetTapCommandAsync<GuardTourModel>(ExecuteTourSelectedCommand);
        }

        public virtual Task Init()
        {
            RefreshList();
            return Task.CompletedTask;
        }

        protected abstract IEnumerable<GuardTourModel> Filter(IEnumerable<GuardTourModel> guardTours);

        public void RefreshList()
        {
            // Filter is applied to a fresh read of the cache on every refresh. ToList fixes the
            // result once, so the bound list and NoToursAvailable come from the same tours.
            var guardTours = Filter(GuardTourData.GetGuardToursCache()).OrderBy(t => t.StartDate).ToList();
            RunOnUiThread(() => GuardTourList.ReplaceRange(guardTours));
            NoToursAvailable = guardTours.Count == 0;
        }

        /// <summary>
        /// A tour with geolocation or beacon checkpoints opens only once location use is allowed.
        /// </summary>
        public async Task ExecuteTourSelectedCommand(GuardTourModel guardTour)
        {
            if (guardTour == null)
            {
                return;
            }

            // A checkpoint needs location when either id is above 0. For example, a tour whose
            // checkpoints have only barcodes (both ids 0) opens without a permission request.
            var needsLocation = GuardTourData.GetGuardTourScheduledCheckpointsByGuardTourId(guardTour.GuardTourId)
                                             .Any(c => c.LocationGeolocationId > 0 || c.LocationBeaconId > 0);
            // If permission is refused, the tour stays closed and the list remains shown.
            if (needsLocation && !await RequestGuardTourGpsPermission())
            {
                return;
            }

            await PushPageModelAsync<GuardTourTabbedPageModel>(guardTour);
        }

        /// <summary>
        /// Whether the officer's name is among the tour's assigned officers (names separated by
        /// commas), ignoring case.
        /// </summary>
        protected static bool IsAssignedTo(GuardTourModel guardTour, string officerName)
        {
            // A blank officer name never matches, and null AssignedOfficers counts as empty. Both
            // sides are trimmed, so "A B , C D" with "c d" gives true.
            return !string.IsNullOrWhiteSpace(officerName)
                   && (guardTour.AssignedOfficers ?? string.Empty).Split(',')
                                                                   .Any(n => string.Equals(n.Trim(), officerName.Trim(), System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
