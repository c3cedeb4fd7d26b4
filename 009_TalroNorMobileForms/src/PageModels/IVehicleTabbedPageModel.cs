/*
 * Describes a vehicle tabbed page model: its report model, the tab pages and toolbar items it
 * hosts, the vehicle and its digital media, and calls to initialise, save, delete, load histories
 * and check required fields. Save, close and delete are exposed both as ICommand properties and as
 * awaitable Execute methods.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Portable.DTO.Vehicle;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public interface IVehicleTabbedPageModel
    {
        #region Properties
        Models.IReportModel ReportModel { get; }

        ICommand SaveCommand { get; }

        ICommand CloseCommand { get; }

        ICommand DeleteCommand { get; }

        IList<Page> TabPageList { get; set; }

        IList<ToolbarItem> ToolBarItemList { get; set; }

        bool IsReadOnly { get; }

        int FieldDefPageId { get; }

        VehicleListPageModel Parent { get; }

        VehicleModel VehicleModel { get; set; }

        VehicleDigitalMedia VehicleDigitalMedia { get; set; }

        VehicleDigitalMedia VehicleDigitalMediaOriginal { get; }

        bool IsVehicleSaved { get; set; }

        bool IsVehicleSavedOrIsOffline { get; set; }

        #endregion

        #region Methods

        Task ExecuteCloseCommand();

        Task ExecuteDeleteCommand();

        /// <summary>
        /// Both parameters are optional, so a plain call validates and shows notifications; the
        /// outcome comes back as a bool.
        /// </summary>
        Task<bool> ExecuteSaveCommand(bool bypassValidation = false, bool displayNotifications = true);

        Task Init(VehicleModel vehicle);

        /// <summary>
        /// The id is nullable, so callers may pass null for the master vehicle.
        /// </summary>
        Task LoadVehicleHistoriesFromServer(int? masterVehicleId);

        void RefreshChanges();

        void RemoveVehicleDigitalMedia(bool sync = false);

        Task SaveSearchedVehicle(VehicleModel selectedVehicle);

        void SetIsVehicleSavedOrIsOffline();

        string VerifyRequiredFields();

        #endregion
    }
}
