/*
 * Shows the binary uploads that the data sync manager still reports as pending. Init and
 * RefreshCommand both load them through ExecuteIfNotBusy, which replaces the bound list on the UI
 * thread and sets HasDigitalMedia from the new count.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Melberel.DataSync.Client;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The photos and files still waiting in the background upload queue, opened from the menu or
    /// an upload notification. Pull to refresh reads the queue again.
    /// </summary>
    public class DigitalMediaUploadListPageModel : BasePageModel
    {
        private bool _hasDigitalMedia;

        public ObservableRangeCollection<IDataSyncBinaryUpload> DigitalMediaList { get; } = new ObservableRangeCollection<IDataSyncBinaryUpload>();

        public bool HasDigitalMedia
        {
            get => _hasDigitalMedia;
            set
            {
                if (_hasDigitalMedia != value)
                {
                    _hasDigitalMedia = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ICommand RefreshCommand { get; }

        public DigitalMediaUploadListPageModel()
        {
            // Wrapped in ExecuteIfNotBusy so a refresh is not started while a load is running.
            RefreshCommand = GetTapCommandAsync(() => ExecuteIfNotBusy(LoadPendingUploads));
            CloseCommand = GetTapCommandAsync(() => PopModalPageModelAsync());
        }

        public Task Init()
        {
            return ExecuteIfNotBusy(LoadPendingUploads);
        }

        private Task LoadPendingUploads()
        {
            var uploads = DataSyncManager.GetPendingUploads();

            RunOnUiThread(() =>
            {
                DigitalMediaList.ReplaceRange(uploads);
                // Read after the replace, so it reflects the new queue; an empty queue sets it to
                // false.
                HasDigitalMedia = DigitalMediaList.Count > 0;
            });

            return Task.CompletedTask;
        }
    }
}
