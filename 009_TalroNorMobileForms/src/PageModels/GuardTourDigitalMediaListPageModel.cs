/*
 * Runs the digital media tab of a guard tour, with the tabbed tour page model as Parent; that
 * parent holds the tour, the patrol and the shown list, and refreshes that list itself. The add
 * command lets the user pick an image, builds a patrol media from it and opens
 * DigitalMediaDetailPageModel modally. SaveDigitalMedia and RemoveDigitalMedia write the media to
 * its own sync table (patrol or checkpoint), call Parent.Sync and then have the parent refresh the
 * list.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Core;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Digital media tab of a tour: the patrol's photos and its checkpoints' photos; new photos are
    /// attached to the patrol.
    /// </summary>
    public class GuardTourDigitalMediaListPageModel : TalroNorBasePageModel, IDigitalMediaListPageModel
    {
        private readonly IGuardTourData _guardTourData;

        public IGuardTourTabbedPageModel Parent => (IGuardTourTabbedPageModel)PreviousPageModel;

        /// <summary>
        /// The group comes from the tour's tabbed page model rather than from a report.
        /// </summary>
        public int GroupId => Parent.GuardTourGroupId;

        public bool IsReadOnly => Parent.IsReadOnly;

        /// <summary>
        /// A tap opens the item; the selection is cleared so the same item can be opened again.
        /// </summary>
        public DigitalMediaBase SelectedDigitalMedia
        {
            // Always null, so the list never shows a lasting selection.
            get => null;
            set
            {
                if (value != null)
                {
                    PushModalPageModel<DigitalMediaDetailPageModel>(value);
                }
                RaisePropertyChanged(nameof(SelectedDigitalMedia));
            }
        }

        public ICommand AddTourDigitalMediaCommand { get; private set; }

        public GuardTourDigitalMediaListPageModel(IGuardTourData guardTourData)
        {
            _guardTourData = guardTourData;
            AddTourDigitalMediaCommand = GetTapCommandAsync(ExecuteAddTourDigitalMediaCommand);
        }

        public void Init()
        {
            // The parent owns the list, so loading here only asks it to refresh.
            Parent.RefreshDigitalMediaList();
        }

        public override void ReverseInit(object value)
        {
            Parent.RefreshDigitalMediaList();
        }

        public async Task ExecuteAddTourDigitalMediaCommand()
        {
            Analytics.TrackEvent("Guard Tour Add Tour Digital Media Tapped");

            // The callback receives the picked image, or null when nothing was picked.
            await DisplayDigitalMediaActionSheetAsync(async image =>
            {
                // Nothing was picked, so no detail page opens.
                if (image != null)
                {
                    byte[] imageBytes = MediaFileToByteArray(image);

                    var newDigitalMedia = (GuardTourPatrolDigitalMedia)CreateDigitalMedia();
                    // Stored as Base64 text, while Size keeps the raw byte count: 300000 bytes
                    // give Size 300000 and a Data string of 400000 characters.
                    newDigitalMedia.Data = Convert.ToBase64String(imageBytes);
                    newDigitalMedia.Size = imageBytes.Length;
                    newDigitalMedia.FormerFilename = Path.GetFileName(image.Path);
                    // Path.GetExtension keeps the dot, so "IMG_1.jpg" gives ".jpg".
                    newDigitalMedia.Extension = Path.GetExtension(newDigitalMedia.FormerFilename);
                    newDigitalMedia.ContentType = "image";
                    // The media takes the tour's title.
                    newDigitalMedia.Title = Parent.GuardTour.Title;

                    // The media is not stored yet; it is written only when the detail page saves
                    // it.
                    PushModalPageModel<DigitalMediaDetailPageModel>(newDigitalMedia);
                }

                // The lambda must return a Task; awaiting a completed one does so without waiting.
                await Task.CompletedTask;
            });
        }

        /// <summary>
        /// Checkpoint photos shown in this list are stored back in their own table. Media never
        /// stored (empty DigitalMediaId) is inserted, the rest updated; a new tour photo also records
        /// its activity on the patrol.
        /// </summary>
        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Guard Tour Save Tour Digital Media Tapped");

            try
            {
                DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Loading);

                // Checkpoint media is tested first and stored in its own table; its insert result
                // is ignored, so it never records a patrol activity.
                if (digitalMedia is GuardTourPatrolCheckpointDigitalMedia checkpointDigitalMedia)
                {
                    // Any other type goes through the patrol media cast, and a failed cast is
                    // caught below and ends in the error toast.
                    await StoreAsync(checkpointDigitalMedia);
                }
                else if (await StoreAsync((GuardTourPatrolDigitalMedia)digitalMedia))
                {
                    // Only a first insert of a patrol photo records the activity; updating an
                    // existing photo adds none.
                    await _guardTourData.GetSyncTable<GuardTourPatrolActivity>().InsertAsync(new GuardTourPatrolActivity
                    {
                        ActivityType = GuardTourPatrolActivityType.AddedTourDigitalMedia,
                        GuardTourPatrolId = Parent.GuardTourPatrol.GuardTourPatrolId,
                        Recorder = CurrentUserId,
                        RecordDate = DateTime.UtcNow,
                        Detail = "DIGITAL MEDIA ADDED"
                    });
                }

                // Syncs after the local write; a failed sync is caught like a failed store.
                await Parent.Sync();
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error saving Digital Media", ex));
                ErrorToastNotification("Error saving Digital Media", 3);
            }
            finally
            {
                // Runs whether the save succeeded or not, so the loading overlay never stays up.
                DismissLoading();
            }

            // Runs after the try, so the list is refreshed even after an error.
            Parent.RefreshDigitalMediaList();
        }

        /// <summary>
        /// Stored media is flagged inactive rather than deleted, and synced.
        /// </summary>
        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Guard Tour Remove Tour Digital Media Tapped");

            var media = (DigitalMediaBase)digitalMedia;
            // Media with an empty id was never stored, so nothing is written or synced; the list
            // is still refreshed.
            if (media.DigitalMediaId != Guid.Empty)
            {
                media.IsInactive = true;
                if (media is GuardTourPatrolCheckpointDigitalMedia checkpointDigitalMedia)
                {
                    await _guardTourData.GetSyncTable<GuardTourPatrolCheckpointDigitalMedia>().UpdateAsync(checkpointDigitalMedia);
                }
                else
                {
                    await _guardTourData.GetSyncTable<GuardTourPatrolDigitalMedia>().UpdateAsync((GuardTourPatrolDigitalMedia)media);
                }
                await Parent.Sync();
            }

            Parent.RefreshDigitalMediaList();
        }

        public IBinarySynchronizable CreateDigitalMedia()
        {
            // The patrol id is stored as a string in ParentId.
            return new GuardTourPatrolDigitalMedia
            {
                ParentId = Parent.GuardTourPatrol.GuardTourPatrolId.ToString()
            };
        }

        /// <summary>
        /// Returns true when the media was inserted.
        /// </summary>
        private async Task<bool> StoreAsync<T>(T digitalMedia) where T : DigitalMediaBase, new()
        {
            // The table is chosen by the media type, so patrol and checkpoint media each go to
            // their own table.
            var syncTable = _guardTourData.GetSyncTable<T>();
            // An empty DigitalMediaId means the media has never been stored.
            if (digitalMedia.DigitalMediaId == Guid.Empty)
            {
                await syncTable.InsertAsync(digitalMedia);
                return true;
            }

            await syncTable.UpdateAsync(digitalMedia);
            return false;
        }
    }
}
