/*
 * Binds the generic media list to an incident file. The read-only flag, the record id, saving,
 * syncing and list refresh all go through the parent tabbed page model. The table factory is the
 * incident file data's GetSyncTable method group, so a table is fetched at each save or removal.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using iTrak.Mobile.DTO.IncidentFile;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.PageModels.iTrak.DigitalMedia;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    /// <summary>
    /// The media tab of an incident file.
    /// </summary>
    public class IncidentFileDigitalMediaListPageModel : ITrakDigitalMediaListPageModel<IncidentFileDigitalMedia>
    {
        public IncidentFileTabbedPageModel Parent => (IncidentFileTabbedPageModel)PreviousPageModel;

        public override bool IsReadOnly => Parent.IsReadOnly;

        /// <summary>
        /// Guid.Empty until the file is saved; the base class refuses to save media while it stays
        /// empty.
        /// </summary>
        protected override Guid RecordId => Parent.IncidentFileModel.IncidentFileId;

        public ICommand AddIncidentFileDigitalMediaCommand { get; }

        public IncidentFileDigitalMediaListPageModel(IIncidentFileData incidentFileData)
            : base(incidentFileData.GetSyncTable<IncidentFileDigitalMedia>, "incident file")
        {
            AddIncidentFileDigitalMediaCommand = GetTapCommand(ExecuteAddIncidentFileDigitalMediaCommand);
        }

        public void ExecuteAddIncidentFileDigitalMediaCommand()
        {
            Analytics.TrackEvent("Incident File Add Digital Media Tapped");
            OpenNewDigitalMedia();
        }

        /// <summary>
        /// The boolean result gates the media save in the base class; a false result makes it
        /// throw.
        /// </summary>
        protected override Task<bool> SaveRecord() => Parent.ExecuteSaveCommand(false, true, true);

        protected override Task SyncRecord() => Parent.Sync(false);

        protected override void RefreshDigitalMediaList() => Parent.RefreshDigitalMediaList();
    }
}
