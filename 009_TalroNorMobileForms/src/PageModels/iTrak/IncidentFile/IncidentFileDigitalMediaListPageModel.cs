using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using Melberel.DataSync.Core;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.iTrak.DigitalMedia;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    /// <summary>
    /// The media tab of an incident file. The list is the tabbed page's; an item opens in the
    /// media detail page, which saves and removes it through this page model.
    /// </summary>
    public class IncidentFileDigitalMediaListPageModel : ITrakBasePageModel, IDigitalMediaListPageModel
    {
        private readonly IIncidentFileData _incidentFileData;

        private DigitalMediaBase _selectedDigitalMedia;

        public IncidentFileTabbedPageModel Parent => (IncidentFileTabbedPageModel)PreviousPageModel;

        /// <summary>
        /// iTrak media belong to their record, not to a group.
        /// </summary>
        public int GroupId => -1;

        public bool IsReadOnly => Parent.IsReadOnly;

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
                    PushModalPageModel<DigitalMedia.DigitalMediaDetailPageModel>(value);
                }
                _selectedDigitalMedia = null;
                RaisePropertyChanged();
            }
        }

        public ICommand AddIncidentFileDigitalMediaCommand { get; }

        public IncidentFileDigitalMediaListPageModel(IIncidentFileData incidentFileData)
        {
            _incidentFileData = incidentFileData;

            AddIncidentFileDigitalMediaCommand = GetTapCommand(ExecuteAddIncidentFileDigitalMediaCommand);
        }

        public void Init()
        {
            Parent.RefreshDigitalMediaList();
        }

        public override void ReverseInit(object value)
        {
            Parent.RefreshDigitalMediaList();
        }

        public void ExecuteAddIncidentFileDigitalMediaCommand()
        {
            Analytics.TrackEvent("Incident File Add Digital Media Tapped");
            PushModalPageModel<DigitalMedia.DigitalMediaDetailPageModel>();
        }

        /// <summary>
        /// The incident file is saved first, so the media has the id of its parent; a file that
        /// can't be saved stops the save of its media.
        /// </summary>
        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            if (!await Parent.ExecuteSaveCommand(false, true, true) || Parent.IncidentFileModel.IncidentFileId == Guid.Empty)
            {
                throw new InvalidOperationException("The incident file could not be saved.");
            }

            var media = (IncidentFileDigitalMedia)digitalMedia;
            media.ParentId = Parent.IncidentFileModel.IncidentFileId.ToString();

            var table = _incidentFileData.GetSyncTable<IncidentFileDigitalMedia>();
            // A media's id is set when it is made, so a new one is told by its absence from the table.
            if (!table.Any(x => x.DigitalMediaId == media.DigitalMediaId))
            {
                await table.InsertAsync(media);
            }
            else
            {
                await table.UpdateAsync(media);
            }

            await Parent.Sync(false);
            Parent.RefreshDigitalMediaList();
        }

        /// <summary>
        /// Removal is a soft delete: the item is marked inactive and synced.
        /// </summary>
        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            var media = (IncidentFileDigitalMedia)digitalMedia;
            media.IsInactive = true;

            await _incidentFileData.GetSyncTable<IncidentFileDigitalMedia>().UpdateAsync(media);

            await Parent.Sync(false);
            Parent.RefreshDigitalMediaList();
        }

        public IBinarySynchronizable CreateDigitalMedia()
        {
            return new IncidentFileDigitalMedia
            {
                ParentId = Parent.IncidentFileModel.IncidentFileId.ToString(),
                Recorder = CurrentUser?.UserName
            };
        }
    }
}
