/*
 * Backs a read-only vehicle page. Init fills the vehicle's Owner from the first contact found for
 * its EntityId, publishes the vehicle through VehicleModel, then loads its digital media if none
 * is present. The history command pushes the history page model with the current VehicleModel, so
 * Init must run first.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class VehicleReadOnlyPageModel : TalroNorBasePageModel
    {
        private readonly IContactData _contactData;
        private readonly IVehicleData _vehicleData;
        private VehicleModel _vehicleModel;
        public VehicleModel VehicleModel
        {
            get { return _vehicleModel; }
            set { _vehicleModel = value; RaisePropertyChanged(nameof(VehicleModel)); }
        }

        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.VehicleSearchReview;
        public int FieldDefGroupId => -1;

        public ICommand NavigateVehicleHistoryCommand { get; private set; }

        public VehicleReadOnlyPageModel(IContactData contactData, IVehicleData vehicleData)
        {
            _contactData = contactData;
            _vehicleData = vehicleData;
            NavigateVehicleHistoryCommand = GetTapCommand(async () => await ExecuteNavigateVehicleHistoryCommand());
        }

        /// <summary>
        /// The vehicle must not be null; Owner is replaced only when EntityId is positive,
        /// otherwise any existing Owner is kept.
        /// </summary>
        public async Task Init(VehicleModel vehicle)
        {
            if (vehicle.EntityId > 0)
                vehicle.Owner = GetVehicleOwnerInfo(vehicle.EntityId);

            VehicleModel = vehicle;
            
            // Must come after the assignment above because InitDigitalMediaAsync reads the
            // VehicleModel property, not the argument.
            await InitDigitalMediaAsync();
        }

        public AutoCompleteObject GetVehicleOwnerInfo(int? entityId)
        {
            var autoCompleteObject = AutoCompleteObject.Default;
            
            if (entityId != null && entityId > 0)
            {
                var owner = _contactData.GetContactByEntityId(entityId);
                // Returns AutoCompleteObject.Default unchanged for a null or non-positive id, a
                // null or empty result, or a null first entry; with several contacts only the
                // first is used, so FirstName "A" and LastName "B" give "A B".
                if (owner?.Count > 0 && owner[0] != null)
                {
                    autoCompleteObject.AutoCompleteObjectId = entityId.Value;
                    autoCompleteObject.AutoCompleteObjectText = owner[0].FirstName + " " + owner[0].LastName;
                }
            }

            return autoCompleteObject;
        }

        private async Task ExecuteNavigateVehicleHistoryCommand()
        {
            await this.PushPageModelAsync<VehicleHistoryListPageModel>(VehicleModel);
        }
        
        private async Task InitDigitalMediaAsync()
        {
            // Media is fetched only when the string is null, empty or whitespace, so media already
            // present is not requested again.
            if (string.IsNullOrWhiteSpace(VehicleModel.DigitalMedia))
                VehicleModel.DigitalMedia = await _vehicleData.GetVehicleDigitalMedia(VehicleModel.Id, VehicleModel.MasterVehicleId);
        }
    }
}
