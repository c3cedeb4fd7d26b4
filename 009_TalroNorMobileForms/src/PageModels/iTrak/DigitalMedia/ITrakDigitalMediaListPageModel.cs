using System;
using System.Linq;
using System.Threading.Tasks;
using iTrak.Mobile.DTO;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DigitalMedia
{
    /// <summary>
    /// The media tab of an iTrak record (a daily log or an incident file). The list is the record's
    /// tabbed page's; an item opens in the media detail page, which saves and removes it through
    /// this page model.
    /// </summary>
    public abstract class ITrakDigitalMediaListPageModel<TMedia> : ITrakBasePageModel, IDigitalMediaListPageModel
        where TMedia : DigitalMediaBase, new()
    {
        private readonly Func<IDataSyncTable<TMedia>> _table;
        private readonly string _recordName;

        private DigitalMediaBase _selectedDigitalMedia;

        protected ITrakDigitalMediaListPageModel(Func<IDataSyncTable<TMedia>> table, string recordName)
        {
            _table = table;
            _recordName = recordName;
        }

        /// <summary>
        /// iTrak media belong to their record, not to a group.
        /// </summary>
        public int GroupId => -1;

        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// The record's id once it is saved.
        /// </summary>
        protected abstract Guid RecordId { get; }

        protected abstract Task<bool> SaveRecord();

        protected abstract Task SyncRecord();

        protected abstract void RefreshDigitalMediaList();

        /// <summary>
        /// A tap opens the item; the selection is cleared at once so the same item opens again.
        /// </summary>
        public DigitalMediaBase SelectedDigitalMedia
        {
            get => _selectedDigitalMedia;
            set
            {
                _selectedDigitalMedia = value;
                if (value != null)
                {
                    PushModalPageModel<DigitalMediaDetailPageModel>(value);
                }
                _selectedDigitalMedia = null;
                RaisePropertyChanged();
            }
        }

        public void Init()
        {
            RefreshDigitalMediaList();
        }

        public override void ReverseInit(object value)
        {
            RefreshDigitalMediaList();
        }

        protected void OpenNewDigitalMedia()
        {
            PushModalPageModel<DigitalMediaDetailPageModel>();
        }

        /// <summary>
        /// The record is saved first, so the media has the id of its parent; a record that can't
        /// be saved stops the save of its media.
        /// </summary>
        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            if (!await SaveRecord() || RecordId == Guid.Empty)
            {
                throw new InvalidOperationException($"The {_recordName} could not be saved.");
            }

            var media = (TMedia)digitalMedia;
            media.ParentId = RecordId.ToString();

            var table = _table();
            // A media's id is set when it is made, so a new one is told by its absence from the table.
            if (!table.Any(x => x.DigitalMediaId == media.DigitalMediaId))
            {
                await table.InsertAsync(media);
            }
            else
            {
                await table.UpdateAsync(media);
            }

            await SyncRecord();
            RefreshDigitalMediaList();
        }

        /// <summary>
        /// Removal is a soft delete: the item is marked inactive and synced.
        /// </summary>
        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            var media = (TMedia)digitalMedia;
            media.IsInactive = true;

            await _table().UpdateAsync(media);

            await SyncRecord();
            RefreshDigitalMediaList();
        }

        public IBinarySynchronizable CreateDigitalMedia()
        {
            return new TMedia
            {
                ParentId = RecordId.ToString(),
                Recorder = CurrentUser?.UserName
            };
        }
    }
}
