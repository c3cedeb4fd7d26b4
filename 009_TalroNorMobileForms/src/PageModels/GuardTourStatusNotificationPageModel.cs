using System.Collections.Generic;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Shows, in a modal, the status changes the server reported for the officer's tours on the
    /// last sync.
    /// </summary>
    public class GuardTourStatusNotificationPageModel : TalroNorBasePageModel
    {
        public List<GuardTourStatusNotification> StatusNotifications { get; private set; }

        public GuardTourStatusNotificationPageModel()
        {
            CloseCommand = GetTapCommand(() => PopModalPageModel());
        }

        public void Init(List<GuardTourStatusNotification> statusNotifications)
        {
            StatusNotifications = statusNotifications;
            RaisePropertyChanged(nameof(StatusNotifications));
        }
    }
}
