using System.ComponentModel;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The history tab of a vehicle on a report: the reports the vehicle appears on, as the
    /// vehicle page loaded them. Read only.
    /// </summary>
    public class VehicleHistoryReadOnlyListPageModel : TalroNorBasePageModel
    {
        public IVehicleTabbedPageModel Parent => PreviousPageModel as IVehicleTabbedPageModel;

        public VehicleModel VehicleModel => Parent?.VehicleModel;

        public ObservableRangeCollection<VehicleHistory> VehicleHistoriesList => VehicleModel?.VehicleHistoriesList;

        public int FieldDefPageId => Parent?.FieldDefPageId ?? 0;

        public void Init()
        {
            // The vehicle page replaces its vehicle on "Save & Add New" and after a sync.
            if (PreviousPageModel is INotifyPropertyChanged parent)
            {
                parent.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(IVehicleTabbedPageModel.VehicleModel))
                    {
                        RaisePropertyChanged(nameof(VehicleModel));
                        RaisePropertyChanged(nameof(VehicleHistoriesList));
                    }
                };
            }
        }
    }
}
