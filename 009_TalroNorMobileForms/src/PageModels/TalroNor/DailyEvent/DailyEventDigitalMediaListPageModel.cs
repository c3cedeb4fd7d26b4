/*
 * Runs a daily event's digital media tab, while the tabbed parent reached through
 * PreviousPageModel keeps the list and does the syncing. Adding media makes sure the event has a
 * stored id, saving it first if needed. It then turns a picked image into a base64 record whose
 * ParentId is that id and opens the record in the detail modal. Saving and removing write to the
 * event's sync table, sync through the parent, then ask the parent to reload. Init and ReverseInit
 * also ask the parent to reload, so the tab always shows the parent's current list.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Melberel.DataSync.Core;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DailyEvent;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    /// <summary>
    /// Digital media tab of a daily event. Parent is the daily event tabbed page model, which holds
    /// the list.
    /// </summary>
    public class DailyEventDigitalMediaListPageModel : TalroNorBasePageModel, IDigitalMediaListPageModel
    {
        /// <summary>
        /// The source of the DailyEventDigitalMedia sync table, used only by the save and remove
        /// methods.
        /// </summary>
        private readonly IDailyEventData _dailyEventData;

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the previous page model is any other
        /// type; every member that goes through Parent depends on it.
        /// </summary>
        public DailyEventTabbedPageModel Parent => (DailyEventTabbedPageModel)PreviousPageModel;

        public string DigitalMediaTabName => "Digital Media";

        public int GroupId => Parent.DailyEventGroupId;

        public bool IsReadOnly => Parent.IsReadOnly;

        /// <summary>
        /// A tap opens the item; the selection is cleared so the same item can be opened again.
        /// </summary>
        public DigitalMediaBase SelectedDigitalMedia
        {
            get => null;
            set
            {
                if (value != null)
                {
                    PushModalPageModel<DigitalMediaDetailPageModel>(value);
                }
                // Raising the change after the push makes the bound list read the null getter
                // again and drop its highlighted row.
                RaisePropertyChanged(nameof(SelectedDigitalMedia));
            }
        }

        public ICommand AddDailyEventDigitalMediaCommand { get; private set; }

        public DailyEventDigitalMediaListPageModel(IDailyEventData dailyEventData)
        {
            _dailyEventData = dailyEventData;
            AddDailyEventDigitalMediaCommand = GetTapCommandAsync(ExecuteAddDailyEventDigitalMediaCommand);
        }

        public void Init()
        {
            // The list belongs to the parent, so this tab only asks it to reload.
            Parent.RefreshDigitalMediaList();
        }

        public override void ReverseInit(object value)
        {
            Parent.RefreshDigitalMediaList();
        }

        /// <summary>
        /// A new event is saved first, so the photo is attached to a stored event; if it still has
        /// no id, nothing opens.
        /// </summary>
        public async Task ExecuteAddDailyEventDigitalMediaCommand()
        {
            Analytics.TrackEvent("Daily Event Add Digital Media Tapped");

            // Zero and negative ids both count as unsaved. For example, an event with Id 0 is
            // saved; if its Id is still 0 after that, the method returns before any picker is
            // shown.
            if (Parent.DailyEventModel.Id <= 0)
            {
                await Parent.ExecuteSaveCommand(false);
                if (Parent.DailyEventModel.Id <= 0)
                {
                    return;
                }
            }

            await DisplayDigitalMediaActionSheetAsync(async image =>
            {
                if (image != null)
                {
                    // The bytes are read once and used for both fields, so Size is the raw length
                    // and not the base64 length: 3000 bytes give Size 3000 and 4000 characters of
                    // Data.
                    byte[] imageBytes = MediaFileToByteArray(image);

                    // The cast holds because CreateDigitalMedia builds a DailyEventDigitalMedia,
                    // with ParentId already set to the now-positive event id.
                    var newDigitalMedia = (DailyEventDigitalMedia)CreateDigitalMedia();
                    newDigitalMedia.Data = Convert.ToBase64String(imageBytes);
                    newDigitalMedia.Size = imageBytes.Length;
                    newDigitalMedia.FormerFilename = Path.GetFileName(image.Path);
                    // Path.GetExtension keeps the leading dot: "IMG_01.jpg" gives ".jpg", and a
                    // name with no extension gives an empty string.
                    newDigitalMedia.Extension = Path.GetExtension(newDigitalMedia.FormerFilename);
                    newDigitalMedia.ContentType = "image";
                    // Null when the event has no type, through the ?. operator.
                    newDigitalMedia.Title = Parent.DailyEventModel.DailyEventType?.AutoCompleteObjectText;

                    // The record is not written here; only SaveDigitalMedia and RemoveDigitalMedia
                    // in this class write to the sync table.
                    PushModalPageModel<DigitalMediaDetailPageModel>(newDigitalMedia);
                }

                // Gives the async callback an awaited step on the null-image path as well; it
                // completes at once.
                await Task.CompletedTask;
            });
        }

        /// <summary>
        /// Media never stored (empty DigitalMediaId) is inserted, the rest updated; then the event
        /// is synced.
        /// </summary>
        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Daily Event Save Digital Media Tapped");

            // Throws InvalidCastException for any other IBinarySynchronizable kind.
            var dailyEventDigitalMedia = (DailyEventDigitalMedia)digitalMedia;
            var syncTable = _dailyEventData.GetSyncTable<DailyEventDigitalMedia>();

            if (dailyEventDigitalMedia.DigitalMediaId == Guid.Empty)
            {
                await syncTable.InsertAsync(dailyEventDigitalMedia);
            }
            else
            {
                await syncTable.UpdateAsync(dailyEventDigitalMedia);
            }

            // Syncing comes before the refresh so that the reloaded list reflects the synced
            // state.
            await Parent.Sync(false);
            Parent.RefreshDigitalMediaList();
        }

        /// <summary>
        /// Stored media is flagged inactive rather than deleted, and synced.
        /// </summary>
        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Daily Event Remove Digital Media Tapped");

            var dailyEventDigitalMedia = (DailyEventDigitalMedia)digitalMedia;
            // Media that was never stored skips the table and the sync, and only the list is
            // refreshed.
            if (dailyEventDigitalMedia.DigitalMediaId != Guid.Empty)
            {
                dailyEventDigitalMedia.IsInactive = true;
                await _dailyEventData.GetSyncTable<DailyEventDigitalMedia>().UpdateAsync(dailyEventDigitalMedia);
                await Parent.Sync(false);
            }

            Parent.RefreshDigitalMediaList();
        }

        public IBinarySynchronizable CreateDigitalMedia()
        {
            // ParentId is the event's numeric id as text, so Id 42 gives "42". Call this only once
            // the id is positive, as the add command makes sure.
            return new DailyEventDigitalMedia
            {
                ParentId = Parent.DailyEventModel.Id.ToString()
            };
        }
    }
}
