using System.Collections.Generic;
using Common.Mobile.Forms.Models;
using Newtonsoft.Json;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// One checkpoint of a patrol: the scheduled location (its barcode, NFC tag, beacon, geolocation
    /// and required technologies), the patrol's record of it and the forms of its location.
    /// </summary>
    public class GuardTourCheckpointModel : BaseModel
    {
        private bool _completed;

        public GuardTourCheckpointModel(GuardTourScheduledCheckpoint scheduledLocation, GuardTourPatrolCheckpoint checkpoint,
            List<LocationDynamicForm> locationDynamicForms, bool isFirstCheckpoint)
        {
            ScheduledLocation = scheduledLocation;
            Checkpoint = checkpoint;
            LocationDynamicForms = locationDynamicForms ?? new List<LocationDynamicForm>();
            IsFirstCheckpoint = isFirstCheckpoint;
            _completed = checkpoint.IsCompleted;
        }

        public GuardTourScheduledCheckpoint ScheduledLocation { get; }

        public GuardTourPatrolCheckpoint Checkpoint { get; }

        public List<LocationDynamicForm> LocationDynamicForms { get; }

        public bool IsFirstCheckpoint { get; }

        /// <summary>
        /// The form picked on the checkpoint's form list.
        /// </summary>
        public int? SelectedLocationDynamicFormId { get; set; }

        public string Name => ScheduledLocation.Name;

        public int LocationId => ScheduledLocation.LocationId;

        public int? BarcodeId => ScheduledLocation.LocationBarcodeId;

        public int? NfcId => ScheduledLocation.LocationNfcId;

        public int? BeaconId => ScheduledLocation.LocationBeaconId;

        public int? GeoLocationId => ScheduledLocation.LocationGeolocationId;

        public bool HasBarcode => BarcodeId > 0;

        public bool HasNfc => NfcId > 0;

        public bool HasBeacon => BeaconId > 0;

        public bool HasGeoLocation => GeoLocationId > 0;

        public bool HasLocationDynamicForm => LocationDynamicForms.Count > 0;

        public bool Completed
        {
            get => _completed;
            set => SetProperty(ref _completed, value);
        }

        /// <summary>
        /// Records the technology as acknowledged on this checkpoint and returns a copy of the
        /// patrol's record to store. With several technologies required, the checkpoint completes
        /// once every one of them is acknowledged; otherwise any acknowledgement completes it.
        /// </summary>
        public GuardTourPatrolCheckpoint Complete(GuardTourPatrol patrol, TechnologyType technologyType)
        {
            var required = (TechnologyType?)ScheduledLocation.RequiredTechnologyType;

            Checkpoint.GuardTourPatrolId = patrol.GuardTourPatrolId;
            Checkpoint.AcknowledgedTechnology |= technologyType;
            Checkpoint.IsCompleted = !required.HasMoreThanOneRequiredTechnologySet()
                                     || (Checkpoint.AcknowledgedTechnology & required.Value) == required.Value;
            Completed = Checkpoint.IsCompleted;

            return JsonConvert.DeserializeObject<GuardTourPatrolCheckpoint>(JsonConvert.SerializeObject(Checkpoint));
        }
    }

    public static class GuardTourModelExtensions
    {
        public static bool IsCompleted(this GuardTourModel guardTour) => guardTour.StatusId == (byte)GuardTourPatrolStatus.Complete;

        public static bool IsIncomplete(this GuardTourModel guardTour) => guardTour.StatusId == (byte)GuardTourPatrolStatus.Incomplete;

        public static bool IsUnscheduled(this GuardTourModel guardTour) => guardTour.StatusId == (byte)GuardTourPatrolStatus.Unscheduled;
    }
}
