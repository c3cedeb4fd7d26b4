/*
 * Declares the guard tour data service. It reads cached tours, patrols, scheduled checkpoints and
 * their location markers, and dynamic forms with their data and media. It loads from the server,
 * syncs, and saves tour data to a report. LoadGuardToursAndData and SyncAsync both return lists of
 * GuardTourStatusNotification. Dynamic form completion is checked by patrol id and checkpoint id,
 * and the requirement check runs across a list of location dynamic form ids.
 */
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Portable.DTO.GuardTour;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IGuardTourData : IBaseData
    {
        /// <summary>
        /// All four ids are needed to select one form data record.
        /// </summary>
        DynamicFormData GetDynamicFormDataByGuardTourPatrolId(int guardTourPatrolId, int checkpointId, int locationDynamicFormId, int dynamicFormFieldId);
        List<DynamicFormDataDigitalMedia> GetDynamicFormDataDigitalMedia(int dynamicFormDataId);
        List<DynamicForm> GetDynamicFormsCache();
        /// <summary>
        /// Start and end dates are nullable.
        /// </summary>
        GuardTourModel GetGuardTourById(int guardTourScheduleId, DateTime? startDate, DateTime? endDate);
        List<LocationDynamicForm> GetGuardTourLocationDynamicFormsByLocation(int locationId, string fullstring);
        string GetGuardTourModuleName();
        /// <summary>
        /// Patrols are looked up here by Guid reference, while checkpoint and form queries use int
        /// patrol ids.
        /// </summary>
        GuardTourPatrol GetGuardTourPatrolByReference(Guid guardTourPatrolReferenceId);
        List<GuardTourPatrol> GetGuardTourPatrolCache();
        /// <summary>
        /// The params array lets callers pass one or many string ids;
        /// GetGuardTourPatrolDigitalMedia works the same way.
        /// </summary>
        List<GuardTourPatrolCheckpointDigitalMedia> GetGuardTourPatrolCheckpointDigitalMedia(params string[] guardTourPatrolCheckpointIds);
        Task<List<GuardTourPatrolCheckpoint>> GetGuardTourPatrolCheckpointsByScheduleId(int guardTourScheduleId);
        List<GuardTourPatrolDigitalMedia> GetGuardTourPatrolDigitalMedia(params string[] guardTourPatrolIds);
        List<GuardTourPatrolDynamicFormData> GetGuardTourPatrolDynamicFormDataCache();
        List<GuardTourModel> GetGuardToursCache();
        DynamicForm GetGuardTourScheduledCheckpointDynamicFormById(int dynamicFormId);
        DynamicForm GetGuardTourScheduledCheckpointDynamicFormByLocationDynamicFormId(int locationDynamicFormId);
        List<LocationBarcode> GetGuardTourScheduledLocationBarcodesById(int guardTourId);
        LocationBeacon GetGuardTourScheduledLocationBeaconById(int locationBeaconId);
        LocationGeoLocation GetGuardTourScheduledLocationGeoLocationById(int locationGeoLocationId);
        List<LocationNfc> GetGuardTourScheduledLocationNfcsById(int guardTourId);
        List<GuardTourScheduledCheckpoint> GetGuardTourScheduledCheckpointsByGuardTourId(int guardTourId);
        Task<List<GuardTourScheduleNote>> GetGuardTourScheduleNotesByGuardTourId(int guardTourId);
        /// <summary>
        /// Returns the typed sync table; the type argument must derive from DtoBase and have a
        /// parameterless constructor.
        /// </summary>
        Melberel.DataSync.Client.IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : DtoBase, new();
        /// <summary>
        /// Takes the list of required location dynamic form ids together with the patrol and
        /// checkpoint.
        /// </summary>
        bool IsCheckpointDynamicFormRequirementComplete(List<int> requiredLocationDynamicFormIds, int guardTourPatrolId, int checkpointId);
        bool IsDynamicFormComplete(LocationDynamicForm locationDynamicForm, int guardTourPatrolId, int checkpointId);
        bool IsDynamicFormRequired(LocationDynamicForm locationDynamicForm, int guardTourPatrolId);
        /// <summary>
        /// serverFilters defaults to null.
        /// </summary>
        Task<List<GuardTourStatusNotification>> LoadGuardToursAndData(GuardTourServerFilters serverFilters = null);
        /// <summary>
        /// reportId is a string here, and the result is a bool.
        /// </summary>
        Task<bool> SaveGuardTourDataToReport(int guardTourScheduleId, string reportId);
        Task<List<GuardTourStatusNotification>> SyncAsync();
        void UpdateTour(GuardTourModel model);
        bool HasGuardTour();
    }
}
