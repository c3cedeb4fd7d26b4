using TalroNor.Mobile.Forms.Base;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;
using Common.Mobile.Resources;
using System.Threading.Tasks;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// One TalroNor photo or file (report, daily event, dynamic form or guard tour media), shown
    /// modally over the list that owns it; the list saves and removes it.
    /// </summary>
    public class DigitalMediaDetailPageModel : DigitalMediaDetailBasePageModel<DigitalMediaBase>
    {
        public int FieldDefPageId => (int)FieldDefPageEnum.Page.DigitalMediaSingle;

        public DigitalMediaDetailPageModel(ICacheManagerBase cacheManager) : base(cacheManager)
        {
        }

        public override void Init(DigitalMediaBase digitalMedia = null)
        {
            base.Init(digitalMedia);

            // TalroNor media carry a description beside the title.
            IsDescriptionVisible = true;
        }

        public override async Task ExecuteCloseCommand()
        {
            if (!IsReadOnly && !HasChanges())
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3d);
            }

            await base.ExecuteCloseCommand();
        }

        protected override DigitalMediaBase Clone(DigitalMediaBase reference)
        {
            return reference?.Clone();
        }

        /// <summary>
        /// The description is editable here too, so it is restored with the base fields.
        /// </summary>
        protected override void RevertChanges(DigitalMediaBase current, DigitalMediaBase original)
        {
            base.RevertChanges(current, original);
            current.Detail = original.Detail;
        }
    }
}
