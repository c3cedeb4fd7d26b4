/*
 * Converts vehicle data between the app's editable VehicleModel and three other shapes: the mobile
 * core's citation vehicle, the online vehicle DTO and the portable vehicle DTO. The model holds
 * pick-list fields as autocomplete objects, and these are split into separate text and id values
 * on the way out. ToVehicleModel joins them back through ToAutoCompleteObject. The citation and
 * online shapes carry dates as Unix time in text, while the portable DTO takes DateTime values
 * directly. An expiry date counts as missing when it is null or DateTime.MinValue, and tow records
 * are copied into a new list rather than passed on as the model's own list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Forms.Extensions;
using TELRETIA.Common.Extensions;
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    public static class VehicleModelExtensions
    {
        /// <summary>
        /// Returns null for a null vehicle. Tow information goes into a new list built by ToList,
        /// so adding to or removing from the model's list later does not change the citation
        /// vehicle's list.
        /// </summary>
        public static TELRETIA.Mobile.Core.Models.CitationVehicle ToCitationVehicle(this VehicleModel vehicle)
        {
            if (vehicle == null)
            {
                return null;
            }

            // Each pick-list field yields two values through the nullable extensions, its text and
            // its id. RecordDate is written as Unix time converted to text.
            var citationVehicle = new TELRETIA.Mobile.Core.Models.CitationVehicle
            {
                ReportId = vehicle.ReportId,
                digitalMedia = vehicle.DigitalMedia,
                DigitalMediaHasBeenChanged = vehicle.DigitalMediaHasBeenChanged,
                GroupId = vehicle.GroupId,
                IsInactive = vehicle.IsInactive,
                SqliteId = vehicle.SqliteId,
                ParentSqliteId = vehicle.ParentSqliteId,
                Damage = vehicle.Damage,
                EntityId = vehicle.EntityId,
                Id = vehicle.Id,
                InsuranceCompany = vehicle.InsuranceCompany,
                InsurancePolicyNumber = vehicle.InsurancePolicyNumber,
                IsDamaged = vehicle.IsDamaged,
                IsPrintInCitation = vehicle.IsPrintInCitation,
                IsVehicleTowed = vehicle.IsVehicleTowed,
                MasterVehicle = vehicle.MasterVehicle,
                MasterVehicleId = vehicle.MasterVehicleId,
                Model = vehicle.Model,
                Note = vehicle.Note,
                OwnerSqliteId = vehicle.OwnerSqliteId,
                PermitNumber = vehicle.PermitNumber,
                PermitNumbersCache = vehicle.PermitNumbersCache,
                Plate = vehicle.Plate,
                PlateExpiration = vehicle.PlateExpiration,
                PlateState = vehicle.PlateState,
                PlateType = vehicle.PlateType.ToNullableAutoCompleteObjectText(),
                PlateTypeId = vehicle.PlateType.ToNullableAutoCompleteObjectId(),
                VehicleColor = vehicle.VehicleColor.ToNullableAutoCompleteObjectText(),
                VehicleColorId = vehicle.VehicleColor.ToNullableAutoCompleteObjectId(),
                VehicleMake = vehicle.VehicleMake.ToNullableAutoCompleteObjectText(),
                VehicleMakeId = vehicle.VehicleMake.ToNullableAutoCompleteObjectId(),
                VehicleStyle = vehicle.VehicleStyle.ToNullableAutoCompleteObjectText(),
                VehicleStyleId = vehicle.VehicleStyle.ToNullableAutoCompleteObjectId(),
                VehicleYear = vehicle.VehicleYear,
                Vin = vehicle.Vin,
                RecordDate = vehicle.RecordDate.ToUnixTime().ToString()
            };

            // An expiry date that is null or DateTime.MinValue is treated as unset. In that case
            // ExpiryDate stays at whatever the new object starts with, rather than the Unix time
            // of the minimum date.
            if (vehicle.ExpiryDate.HasValue && vehicle.ExpiryDate != DateTime.MinValue)
            {
                citationVehicle.ExpiryDate = vehicle.ExpiryDate.Value.ToUnixTime().ToString();
            }

            // A vehicle without tow information still gets an empty list, not null, so readers of
            // VehicleTowInformation can enumerate it without a null check.
            if (vehicle.HasTowInformation)
            {
                citationVehicle.VehicleTowInformation = vehicle.VehicleTowInformation.ToList();
            }
            else
            {
                citationVehicle.VehicleTowInformation = new List<VehicleTowInformation>();
            }

            // When PermitNumbers is null, the comparison is false and this step is skipped;
            // otherwise an empty entry is removed from it.
            if (citationVehicle.PermitNumbers?.Count > 0)
            {
                citationVehicle.PermitNumbers.Remove(string.Empty);
            }

            return citationVehicle;
        }

        /// <summary>
        /// The reverse of ToCitationVehicle, for a vehicle found by a search: null for null, and
        /// a pick-list field with no id gives the empty choice.
        /// </summary>
        public static VehicleModel ToVehicleModel(this TELRETIA.Mobile.Core.Models.CitationVehicle vehicle)
        {
            if (vehicle == null)
            {
                return null;
            }

            // A citation vehicle with no group id gets -1 for the group, a missing Recorder
            // becomes 0, and a null Plate becomes an empty string.
            var vehicleModel = new VehicleModel(vehicle.GroupId ?? -1, vehicle.ReportId)
            {
                SqliteId = vehicle.SqliteId,
                ParentSqliteId = vehicle.ParentSqliteId,
                Id = vehicle.Id,
                IsInactive = vehicle.IsInactive,
                Recorder = vehicle.Recorder ?? 0,
                DigitalMedia = vehicle.digitalMedia,
                DigitalMediaHasBeenChanged = vehicle.DigitalMediaHasBeenChanged,
                Damage = vehicle.Damage,
                EntityId = vehicle.EntityId,
                InsuranceCompany = vehicle.InsuranceCompany,
                InsurancePolicyNumber = vehicle.InsurancePolicyNumber,
                IsDamaged = vehicle.IsDamaged,
                IsPrintInCitation = vehicle.IsPrintInCitation,
                MasterVehicle = vehicle.MasterVehicle,
                MasterVehicleId = vehicle.MasterVehicleId,
                Model = vehicle.Model,
                Note = vehicle.Note,
                OwnerSqliteId = vehicle.OwnerSqliteId,
                PermitNumber = vehicle.PermitNumber,
                PermitNumbersCache = vehicle.PermitNumbersCache,
                Plate = vehicle.Plate ?? string.Empty,
                PlateExpiration = vehicle.PlateExpiration,
                PlateState = vehicle.PlateState,
                PlateType = ToAutoCompleteObject(vehicle.PlateTypeId, vehicle.PlateType),
                VehicleColor = ToAutoCompleteObject(vehicle.VehicleColorId, vehicle.VehicleColor),
                VehicleMake = ToAutoCompleteObject(vehicle.VehicleMakeId, vehicle.VehicleMake),
                VehicleStyle = ToAutoCompleteObject(vehicle.VehicleStyleId, vehicle.VehicleStyle),
                VehicleYear = vehicle.VehicleYear,
                Vin = vehicle.Vin
            };

            // Dates travel as Unix time in text; a missing or unreadable one stays unset.
            if (long.TryParse(vehicle.RecordDate, out var recordDate))
            {
                vehicleModel.RecordDate = recordDate.FromUnixTime();
            }

            if (long.TryParse(vehicle.ExpiryDate, out var expiryDate))
            {
                vehicleModel.ExpiryDate = expiryDate.FromUnixTime();
            }

            // Tow records are appended to the list the new model already holds, and only when
            // there is at least one. A null list on the input is skipped.
            if (vehicle.VehicleTowInformation?.Count > 0)
            {
                vehicleModel.VehicleTowInformation.AddRange(vehicle.VehicleTowInformation);
            }

            // IsVehicleTowed on the citation side can be null, and comparing it with true turns
            // null into false.
            vehicleModel.IsVehicleTowed = vehicle.IsVehicleTowed == true;

            return vehicleModel;
        }

        /// <summary>
        /// Only a positive id gives a real choice: id 7 with text "Red" yields that pair. An id of
        /// 0, a negative id or null (the lifted comparison is then false) yields
        /// AutoCompleteObject.Default and drops the text.
        /// </summary>
        private static Common.Mobile.Forms.Controls.AutoCompleteObject ToAutoCompleteObject(int? id, string text)
        {
            return id > 0 ? new Common.Mobile.Forms.Controls.AutoCompleteObject(text, id.Value) : Common.Mobile.Forms.Controls.AutoCompleteObject.Default;
        }

        /// <summary>
        /// Copies the model into the given DTO, or into a new one when none is passed, and returns
        /// that same object. Fields not written here keep whatever values a passed-in DTO already
        /// had, and so does ExpiryDate when the model's expiry is unset.
        /// </summary>
        public static TELRETIA.Dto.Vehicle ToOnlineVehicleDto(this VehicleModel vehicleModel, TELRETIA.Dto.Vehicle vehicle = null)
        {
            if (vehicle == null)
            {
                vehicle = new TELRETIA.Dto.Vehicle();
            }

            vehicle.ReportId = vehicleModel.ReportId;
            vehicle.GroupId = vehicleModel.GroupId;
            vehicle.IsInactive = vehicleModel.IsInactive;
            vehicle.Damage = vehicleModel.Damage;
            vehicle.EntityId = vehicleModel.EntityId;
            vehicle.Id = vehicleModel.Id;
            vehicle.InsuranceCompany = vehicleModel.InsuranceCompany;
            vehicle.InsurancePolicyNumber = vehicleModel.InsurancePolicyNumber;
            vehicle.IsDamaged = vehicleModel.IsDamaged;
            vehicle.IsPrintInCitation = vehicleModel.IsPrintInCitation;
            vehicle.IsVehicleTowed = vehicleModel.IsVehicleTowed;
            vehicle.MasterVehicle = vehicleModel.MasterVehicle;
            vehicle.MasterVehicleId = vehicleModel.MasterVehicleId;
            vehicle.Model = vehicleModel.Model;
            vehicle.Note = vehicleModel.Note;
            vehicle.PermitNumber = vehicleModel.PermitNumber;
            vehicle.Plate = vehicleModel.Plate;
            vehicle.PlateExpiration = vehicleModel.PlateExpiration;
            vehicle.PlateState = vehicleModel.PlateState;
            vehicle.PlateTypeId = vehicleModel.PlateType.ToNullableAutoCompleteObjectId();
            vehicle.VehicleColorId = vehicleModel.VehicleColor.ToNullableAutoCompleteObjectId();
            vehicle.VehicleMakeId = vehicleModel.VehicleMake.ToNullableAutoCompleteObjectId();
            vehicle.VehicleStyleId = vehicleModel.VehicleStyle.ToNullableAutoCompleteObjectId();
            vehicle.VehicleYear = vehicleModel.VehicleYear;
            vehicle.Vin = vehicleModel.Vin;
            // RecordDate and ExpiryDate are sent as Unix time in text, the same way as for the
            // citation vehicle.
            vehicle.RecordDate = vehicleModel.RecordDate.ToUnixTime().ToString();

            if (vehicleModel.ExpiryDate.HasValue && vehicleModel.ExpiryDate != DateTime.MinValue)
            {
                vehicle.ExpiryDate = vehicleModel.ExpiryDate.Value.ToUnixTime().ToString();
            }

            // This assignment comes after the one from vehicleModel.IsVehicleTowed, so the value
            // sent is whether the model has tow information.
            vehicle.IsVehicleTowed = vehicleModel.HasTowInformation;

            if (vehicleModel.HasTowInformation)
            {
                vehicle.VehicleTowInformation = vehicleModel.VehicleTowInformation.ToList();
            }
            else
            {
                vehicle.VehicleTowInformation = new List<VehicleTowInformation>();
            }

            return vehicle;
        }

        /// <summary>
        /// Fills the given portable DTO, or a new one, and returns it. Guid.Parse throws when
        /// ReportId is null or not a GUID, so the model's ReportId must hold one. A null IsInactive
        /// becomes false and a null Id becomes 0, and dates are passed as DateTime with no Unix
        /// conversion.
        /// </summary>
        public static TELRETIA.Portable.DTO.Vehicle.Vehicle ToVehicleDto(this VehicleModel vehicleModel,
            TELRETIA.Portable.DTO.Vehicle.Vehicle vehicle = null)
        {
            if (vehicle == null)
            {
                vehicle = new TELRETIA.Portable.DTO.Vehicle.Vehicle();
            }

            vehicle.ReferenceId = vehicleModel.ReferenceId;
            vehicle.ReportId = System.Guid.Parse(vehicleModel.ReportId);
            vehicle.IsInactive = vehicleModel.IsInactive ?? false;
            vehicle.Damage = vehicleModel.Damage;
            vehicle.EntityId = vehicleModel.EntityId;
            vehicle.VehicleId = vehicleModel.Id ?? 0;
            vehicle.InsuranceCompany = vehicleModel.InsuranceCompany;
            vehicle.InsurancePolicyNumber = vehicleModel.InsurancePolicyNumber;
            vehicle.IsDamaged = vehicleModel.IsDamaged;
            vehicle.IsPrintInCitation = vehicleModel.IsPrintInCitation;
            vehicle.IsVehicleTowed = vehicleModel.IsVehicleTowed;
            vehicle.MasterVehicleId = vehicleModel.MasterVehicleId;
            vehicle.Model = vehicleModel.Model;
            vehicle.Note = vehicleModel.Note;
            vehicle.PermitNumber = vehicleModel.PermitNumber;
            vehicle.Plate = vehicleModel.Plate;
            vehicle.PlateExpiration = vehicleModel.PlateExpiration;
            vehicle.PlateState = vehicleModel.PlateState;
            vehicle.PlateTypeId = vehicleModel.PlateType.ToNullableAutoCompleteObjectId();
            vehicle.VehicleColorId = vehicleModel.VehicleColor.ToNullableAutoCompleteObjectId();
            vehicle.VehicleMakeId = vehicleModel.VehicleMake.ToNullableAutoCompleteObjectId();
            vehicle.VehicleStyleId = vehicleModel.VehicleStyle.ToNullableAutoCompleteObjectId();
            vehicle.VehicleYear = vehicleModel.VehicleYear;
            vehicle.Vin = vehicleModel.Vin;
            vehicle.RecordDate = vehicleModel.RecordDate;
            vehicle.IsCreatedOffline = vehicleModel.IsCreatedOffline;

            if (vehicleModel.ExpiryDate.HasValue && vehicleModel.ExpiryDate != DateTime.MinValue)
            {
                vehicle.ExpiryDate = vehicleModel.ExpiryDate;
            }

            // Tow details go into flat fields. The record date comes from the first entry of
            // VehicleTowInformation, read as Unix time, and the rest come from
            // CurrentTowInformation, with TowRecorder taken from the model's Recorder. Without tow
            // information, these fields keep the values they already had.
            if (vehicleModel.HasTowInformation)
            {
                // A blank record date is skipped, but any other text must parse as a whole number
                // or long.Parse throws.
                if (!string.IsNullOrWhiteSpace(vehicleModel.VehicleTowInformation[0].RecordDate))
                {
                    vehicle.TowRecordDate =
                        long.Parse(vehicleModel.VehicleTowInformation[0].RecordDate)
                        .FromUnixTime();
                }

                vehicle.TowAddress = vehicleModel.CurrentTowInformation.Address;
                vehicle.TowRecorder = vehicleModel.Recorder;
                vehicle.TowTruckCompany = vehicleModel.CurrentTowInformation.TowTruckCompany;
                vehicle.TowTruckPlate = vehicleModel.CurrentTowInformation.TowTruckPlate;
                vehicle.TowTruckDriver = vehicleModel.CurrentTowInformation.TowTruckDriver;
                vehicle.TowNote = vehicleModel.CurrentTowInformation.Note;
            }

            return vehicle;
        }
    }
}
