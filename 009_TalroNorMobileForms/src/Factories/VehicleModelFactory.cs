/*
 * Turns stored vehicle records into VehicleModel objects for a report and resolves coded fields to
 * display entries. The list Create loads a report's vehicles and maps each one through the single
 * Create. The single Create copies the record, looks up the owner contact and four dictionary
 * values, and copies tow details when the new model reports tow information. Lookups that find
 * nothing give AutoCompleteObject.Default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Forms.Controls;
using TELRETIA.Common.Extensions;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Vehicle;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Factories
{
    public class VehicleModelFactory : IVehicleModelFactory
    {
        private readonly IDictionaryData _dictionaryData;
        private readonly IContactData _contactData;
        private readonly IVehicleData _vehicleData;

        public VehicleModelFactory(IDictionaryData dictionaryData, IContactData contactData, IVehicleData vehicleData)
        {
            _dictionaryData = dictionaryData;
            _contactData = contactData;
            _vehicleData = vehicleData;
        }

        /// <summary>
        /// A null or empty result gives a new empty list, so this overload never returns null.
        /// Inactive vehicles are included here, and ReportModelFactory filters them out.
        /// </summary>
        public List<VehicleModel> Create(Guid reportId, int groupId)
        {
            var vehicles = _vehicleData.GetVehicleByReportId(reportId);
            if (vehicles?.Count > 0)
            {
                return vehicles.Select(v => Create(v, groupId)).ToList();
            }
            return new List<VehicleModel>();
        }

        public VehicleModel Create(TELRETIA.Portable.DTO.Vehicle.Vehicle vehicle, int groupId)
        {
            // groupId and the report id string go to the VehicleModel constructor. A nullable
            // IsVehicleTowed counts as false unless it is true, and a null Plate becomes an empty
            // string. Dictionary names come from the member names of the DictionaryName enum.
            var vehicleModel = new VehicleModel(groupId, vehicle.ReportId.ToString())
            {
                Id = vehicle.VehicleId,
                ReferenceId = vehicle.ReferenceId,
                IsInactive = vehicle.IsInactive,
                RecordDate = vehicle.RecordDate,
                Recorder = vehicle.Recorder,
                MasterVehicleId = vehicle.MasterVehicleId,
                Damage = vehicle.Damage,
                EntityId = vehicle.EntityId,
                Owner = LoadOwner(vehicle.EntityId),
                PlateType = SetAutoCompleteObject(vehicle.PlateTypeId, DictionaryName.PlateType.ToString()),
                VehicleColor = SetAutoCompleteObject(vehicle.VehicleColorId, DictionaryName.C_VehicleColor.ToString()),
                VehicleStyle = SetAutoCompleteObject(vehicle.VehicleStyleId, DictionaryName.VehicleStyle.ToString()),
                VehicleMake = SetAutoCompleteObject(vehicle.VehicleMakeId, DictionaryName.VehicleMake.ToString()),
                IsPrintInCitation = vehicle.IsPrintInCitation,
                IsDamaged = vehicle.IsDamaged,
                Model = vehicle.Model,
                PermitNumber = vehicle.PermitNumber,
                PermitNumbersCache = vehicle.PermitNumbers,
                PlateState = vehicle.PlateState,
                ExpiryDate = vehicle.ExpiryDate,
                InsurancePolicyNumber = vehicle.InsurancePolicyNumber,
                InsuranceCompany = vehicle.InsuranceCompany,
                Note = vehicle.Note,
                IsVehicleTowed = vehicle.IsVehicleTowed == true,
                Plate = vehicle.Plate ?? string.Empty,
                Vin = vehicle.Vin,
                VehicleYear = vehicle.VehicleYear,
                PlateExpiration = vehicle.PlateExpiration,
                IsCreatedOffline = vehicle.IsCreatedOffline
            };

            // Tow fields are copied only when the new model reports tow information. The tow
            // record date is stored as a Unix time string, or as an empty string when there is no
            // date, and the tow recorder is the vehicle's own Recorder.
            if (vehicleModel.HasTowInformation)
            {
                vehicleModel.CurrentTowInformation.Address = vehicle.TowAddress;
                vehicleModel.CurrentTowInformation.Note = vehicle.TowNote;
                vehicleModel.CurrentTowInformation.RecordDate = vehicle.TowRecordDate.HasValue
                    ? vehicle.TowRecordDate.Value.ToUnixTime().ToString()
                    : string.Empty;
                vehicleModel.CurrentTowInformation.Recorder = vehicle.Recorder;
                vehicleModel.CurrentTowInformation.TowTruckCompany = vehicle.TowTruckCompany;
                vehicleModel.CurrentTowInformation.TowTruckDriver = vehicle.TowTruckDriver;
                vehicleModel.CurrentTowInformation.TowTruckPlate = vehicle.TowTruckPlate;
                vehicleModel.CurrentTowInformation.VehicleId = vehicle.VehicleId;
            }

            return vehicleModel;
        }

        private AutoCompleteObject LoadOwner(int? entityId)
        {
            // An entity id that is missing or 0 or less gives the default entry without a contact
            // lookup. An id with no matching contact also gives the default entry.
            if (entityId == null || entityId.Value <= 0)
                return AutoCompleteObject.Default;

            var contact = _contactData.GetContactById(entityId.Value);

            if (contact != null)
            {
                // A temporary ContactModel is built only to get the display name from its
                // FullName, which is paired with the contact's id.
                var owner = new ContactModel
                {
                    EntityId = contact.ContactId,
                    FirstName = contact.FirstName,
                    LastName = contact.LastName
                };

                return new AutoCompleteObject(owner.FullName, owner.EntityId);
            }

            return AutoCompleteObject.Default;
        }

        /// <summary>
        /// An id of null or ≤ 0 gives the default entry. An unknown positive id also gives the
        /// default entry.
        /// </summary>
        private AutoCompleteObject SetAutoCompleteObject(int? dictionaryId, string dictionaryName)
        {
            if (dictionaryId == null || dictionaryId.Value <= 0)
                return AutoCompleteObject.Default;

            var dictionaryRow = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);

            if (dictionaryRow == null)
                return AutoCompleteObject.Default;

            // The entry keeps the requested dictionary id and does not read an id from the row.
            var result = new AutoCompleteObject(dictionaryRow.Value, dictionaryId.Value);

            return result;
        }
    }
}
