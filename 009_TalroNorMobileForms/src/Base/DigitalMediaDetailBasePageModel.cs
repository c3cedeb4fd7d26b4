/*
 * Supports the edit page for a single digital media item (an image with title, data, size and file
 * name), opened from a list page model reached through Parent. Assigning CurrentDigitalMedia also
 * stores a Clone of it as a snapshot, and HasChanges compares that snapshot with the edited
 * instance through object.Equals. Saving hands the item to Parent, reads the stored row back from
 * the cache manager's offline sync table by ReferenceId, and takes a new snapshot. Closing asks
 * what to do only when the item is editable and changed, and closing without saving copies the
 * snapshot's fields back. The toolbar is rebuilt from IsReadOnly after Init and after a download
 * completes, and subclasses supply Clone and may override validation, image storing and reverting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Core;
using Plugin.Media.Abstractions;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Resources;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Base
{
    public abstract class DigitalMediaDetailBasePageModel<TDigitalMedia> : BasePageModel where TDigitalMedia : class, IBinarySynchronizable
    {
        protected readonly ICacheManagerBase _cacheManager;

        /// <summary>
        /// Read-only when the parent list is read-only or the image has not been downloaded;
        /// IsImageDownloaded starts false, so a new page stays read-only until
        /// ExecuteDownloadCompletedCommand runs.
        /// </summary>
        public bool IsReadOnly => Parent.IsReadOnly || !IsImageDownloaded;

        private bool _isEditMediaVisible;
        private IList<ToolbarItem> _toolBarItemList;
        private bool _isTitleReadOnly;
        private bool _isDescriptionVisible;
        private bool _isImageDownloaded;
        private bool _isImageUpdated;
        /// <summary>
        /// The instance the page edits in place and finally hands back when the modal closes.
        /// </summary>
        protected TDigitalMedia _currentDigitalMedia;
        /// <summary>
        /// Snapshot made by Clone, used by HasChanges and as the source for RevertChanges.
        /// </summary>
        protected TDigitalMedia _originalDigitalMedia;

        public TDigitalMedia CurrentDigitalMedia
        {
            get => _currentDigitalMedia;
            set
            {
                _currentDigitalMedia = value;

                // Every assignment replaces the snapshot, so a newly assigned item always starts
                // with HasChanges false.
                _originalDigitalMedia = Clone(value);

                RaisePropertyChanged(nameof(CurrentDigitalMedia));
            }
        }

        public bool IsEditMediaVisible
        {
            get => _isEditMediaVisible;
            set
            {
                if (_isEditMediaVisible != value)
                {
                    _isEditMediaVisible = value;
                    RaisePropertyChanged(nameof(IsEditMediaVisible));
                }
            }
        }
        
        /// <summary>
        /// Unlike the other flags, this raises PropertyChanged even when the value does not change.
        /// </summary>
        public bool IsImageUpdated
        {
            get => _isImageUpdated;
            set
            {
                _isImageUpdated = value;
                RaisePropertyChanged(nameof(IsImageUpdated));
            }
        }

        public IList<ToolbarItem> ToolBarItemList
        {
            get => _toolBarItemList;
            set
            {
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged(nameof(ToolBarItemList));
                }
            }
        }

        public bool IsTitleReadOnly
        {
            get => _isTitleReadOnly;
            set
            {
                if (_isTitleReadOnly != value)
                {
                    _isTitleReadOnly = value;
                    RaisePropertyChanged(nameof(IsTitleReadOnly));
                }
            }
        }

        public bool IsDescriptionVisible
        {
            get => _isDescriptionVisible;
            set
            {
                if (_isDescriptionVisible != value)
                {
                    _isDescriptionVisible = value;
                    RaisePropertyChanged(nameof(IsDescriptionVisible));
                }
            }
        }

        public bool IsImageDownloaded
        {
            get => _isImageDownloaded;
            set
            {
                if (_isImageDownloaded != value)
                {
                    _isImageDownloaded = value;
                    RaisePropertyChanged(nameof(IsImageDownloaded));
                    // IsReadOnly is computed from this flag, so bindings on it must be told as
                    // well.
                    RaisePropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        /// <summary>
        /// Resolved with an as-cast on each access, so it is null unless the previous page model
        /// implements IDigitalMediaListPageModel; IsReadOnly, Init and saving all read it.
        /// </summary>
        public PageModels.IDigitalMediaListPageModel Parent => PreviousPageModel as PageModels.IDigitalMediaListPageModel;
    
        public ICommand SaveCommand { get; private set; }
        public ICommand ShowImageOptionsCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand DownloadCompletedCommand { get; private set; }

        protected DigitalMediaDetailBasePageModel(ICacheManagerBase cacheManager)
        {
            _cacheManager = cacheManager;

            SaveCommand = GetTapCommand(async () => await ExecuteSaveDigitalMediaCommand());
            // CloseCommand is not declared here but is assigned alongside the other commands so
            // that SetupToolbarItems can bind it.
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
            ShowImageOptionsCommand = GetTapCommand(async () => await ExecuteShowImageOptionsCommand());
            DownloadCompletedCommand = GetTapCommand(ExecuteDownloadCompletedCommand);
        }

        /// <summary>
        /// An existing item opens in edit mode with the edit-media control shown; without one, the
        /// parent creates a blank item. The toolbar is built last because it depends on IsReadOnly.
        /// </summary>
        public virtual void Init(TDigitalMedia digitalMedia = null)
        {
            if (digitalMedia != null)
            {
                CurrentDigitalMedia = digitalMedia;

                IsEditMediaVisible = true;
            }
            else
            {
                CurrentDigitalMedia = (TDigitalMedia)Parent.CreateDigitalMedia();
            }

            SetupToolbarItems();
        }

        /// <summary>
        /// Marking the image downloaded can clear IsReadOnly, so the toolbar is rebuilt to add
        /// Save.
        /// </summary>
        public void ExecuteDownloadCompletedCommand()
        {
            IsImageDownloaded = true;
            IsImageUpdated = false;
            SetupToolbarItems();
        }

        /// <summary>
        /// Returns true when the save succeeded or when there was nothing to save. Returns false on
        /// validation errors or on any exception, which is reported to the user here.
        /// </summary>
        public async Task<bool> ExecuteSaveDigitalMediaCommand()
        {
            var saveResult = false;

            DisplayLoading(LabelResources.Saving);

            try
            {
                // A non-null result is a message listing what is missing; it is shown as a
                // warning, nothing is saved and false is returned.
                var errors = VerifyRequiredFields();

                if (errors != null)
                {
                    await AlertNotificationAsync(NotificationResources.WarningTitle, errors);
                }
                else if (HasChanges())
                {
                    await Parent.SaveDigitalMedia(CurrentDigitalMedia);

                    var dataTable = _cacheManager.GetDigitalMediaOfflineSyncTable<TDigitalMedia>(CurrentDigitalMedia.GetType());

                    // When the row is found, assigning it through the setter makes it the edited
                    // instance and resets the snapshot, so HasChanges reads false after a save.
                    var updatedDigitalMedia = dataTable.FirstOrDefault(p => p.ReferenceId == CurrentDigitalMedia.ReferenceId);
                    // In some cases (eg private weblink) mobile is not the master and the Id is regenerated by the server upon saving
                    if (updatedDigitalMedia != null)
                    {
                        CurrentDigitalMedia = updatedDigitalMedia;
                        _originalDigitalMedia = Clone(CurrentDigitalMedia);
                    }

                    saveResult = true;
                }
                else
                {
                    // Having nothing to change counts as success, so the close flows that check
                    // the result still go on to close or add new.
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
                    saveResult = true;
                }
            }
            catch (Exception)
            {
                saveResult = false;
                ErrorToastNotification(NotificationResources.ErrorFailedToSave, 3);
            }
            finally
            {
                DismissLoading();
            }

            return saveResult;
        }

        /// <summary>
        /// Without edits or when read-only the default action is used and no prompt appears. If the
        /// sheet returns "Cancel" or any text not matched below, no case runs and the page stays
        /// open.
        /// </summary>
        public virtual async Task ExecuteCloseCommand()
        {
            var action = "Close Without Saving";

            if (!IsReadOnly && HasChanges())
            {
                action = await DisplayActionSheet("Close", "Cancel", null, "Save & Close",
                    "Save & Add New", "Close Without Saving");
            }

            switch (action)
            {
                case "Save & Close":
                case "Save & Add New":
                {
                    bool saveResult;

                    try
                    {
                        // Any exception here dismisses the loading view, shows the save error and
                        // breaks out, leaving the page open.
                        saveResult = await ExecuteSaveDigitalMediaCommand();
                    }
                    catch (Exception)
                    {
                        DismissLoading();

                        ErrorToastNotification(NotificationResources.ErrorFailedToSave, 3);
                        break;
                    }

                    // A false result (validation warning or handled failure) keeps the page open
                    // so the user can correct it.
                    if (saveResult)
                    {
                        if (action == "Save & Close")
                        {
                            await HandleSaveAndClose();
                        }
                        else
                        {
                            await HandleSaveAndAddNew();
                        }
                    }
                    break;
                }
                case "Close Without Saving":
                    Analytics.TrackEvent("Report Digital Media Close Without Saving Tapped");

                    // The edited instance is the one passed back to the caller, so its fields are
                    // restored from the snapshot before the page is popped.
                    if (!IsReadOnly && HasChanges())
                    {
                        RevertChanges(_currentDigitalMedia, _originalDigitalMedia);
                    }

                    await PopModalPageModelAsync(CurrentDigitalMedia);
                    break;
            }
        }

        /// <summary>
        /// Nothing happens unless the user confirms. The loading view is dismissed even if removal
        /// fails, and the exception then propagates to the caller.
        /// </summary>
        public async Task ExecuteDeleteCommand()
        {
            if (!await ConfirmDelete())
                return;

            DisplayLoading(TalroNor.Mobile.Resources.LabelResources.Deleting);

            try
            {
                await Parent.RemoveDigitalMedia(CurrentDigitalMedia);

                PopModalPageModel(CurrentDigitalMedia);
            }
            finally
            {
                DismissLoading();
            }
        }

        public async Task ExecuteShowImageOptionsCommand()
        {
            // Image selection is blocked while the parent is read-only or before the download
            // completes.
            if (IsReadOnly)
                return;

            await DisplayDigitalMediaActionSheetAsync(image =>
            {
                // A null image, such as when the user backs out of the picker, leaves the item and
                // IsImageUpdated unchanged.
                if (image != null)
                {
                    var byteArray = MediaFileToByteArray(image);
                    StoreSelectedImage(byteArray, image);
                    IsImageUpdated = true;
                }
                return Task.CompletedTask;
            });
        }

        public bool HasChanges()
        {
            return !Equals(_originalDigitalMedia, _currentDigitalMedia);
        }

        /// <summary>
        /// Must return a distinct copy; if it returned the same reference, the snapshot would
        /// mirror every edit and HasChanges would stay false.
        /// </summary>
        protected abstract TDigitalMedia Clone(TDigitalMedia reference);

        protected virtual void StoreSelectedImage(byte[] buffer, MediaFile image)
        {
            // The item holds the image as Base64 text, while Size records the raw byte count: a
            // 3-byte buffer becomes a 4-character string with Size 3.
            CurrentDigitalMedia.Data = Convert.ToBase64String(buffer);
            CurrentDigitalMedia.Size = buffer.Length;
            CurrentDigitalMedia.FormerFilename = Path.GetFileName(image.Path);
        }

        protected virtual void RevertChanges(TDigitalMedia current, TDigitalMedia original)
        {
            // Only these four properties are restored from the snapshot; overrides must copy any
            // other edited fields.
            _currentDigitalMedia.Data = _originalDigitalMedia.Data;
            _currentDigitalMedia.Title = _originalDigitalMedia.Title;
            _currentDigitalMedia.FormerFilename = _originalDigitalMedia.FormerFilename;
            _currentDigitalMedia.Size = _originalDigitalMedia.Size;
        }

        protected virtual string VerifyRequiredFields()
        {
            // By default there is no validation and every save proceeds.
            return null;
        }

        private void SetupToolbarItems()
        {
            // Close is always present and Save only when editable; a new list is built each time,
            // so the reference check in the setter always raises the change.
            var toolBarItems = new List<ToolbarItem>
            {
                new ToolbarItem
                {
                    Text = "Close",
                    Command = CloseCommand
                }
            };

            if (!IsReadOnly)
            {
                toolBarItems.Add(new ToolbarItem
                {
                    Text = "Save",
                    Command = SaveCommand
                });
            }


            ToolBarItemList = toolBarItems;
        }

        /// <summary>
        /// For the two guard tour parents this page closes and the parent opens a fresh detail
        /// page. Any other parent gets a new blank item on this same page, with the edit-media
        /// control hidden.
        /// </summary>
        async Task HandleSaveAndAddNew()
        {
            Analytics.TrackEvent("Report Digital Media Save & Add New Tapped");

            if (Parent is GuardTourCheckpointPageModel)
            {
                var checkpointModel = Parent as GuardTourCheckpointPageModel;

                await PopModalPageModelAsync(CurrentDigitalMedia);
                await checkpointModel.ExecuteCheckpointDigitalMediaCommand(checkpointModel.SelectedDigitalMediaCheckpoint);
            }
            else if (Parent is GuardTourDigitalMediaListPageModel)
            {
                var checkpointModel = Parent as GuardTourDigitalMediaListPageModel;

                await PopModalPageModelAsync(CurrentDigitalMedia);
                await checkpointModel.ExecuteAddTourDigitalMediaCommand();
            }
            else
            {
                CurrentDigitalMedia = (TDigitalMedia)Parent.CreateDigitalMedia();

                IsEditMediaVisible = false;
            }
        }

        async Task HandleSaveAndClose()
        {
            Analytics.TrackEvent("Report Digital Media Save & Close Tapped");

            // The saved item is handed back to the caller as the modal result.
            await PopModalPageModelAsync(CurrentDigitalMedia);
        }
    }
}
