/*
 * Declares the digital media service, which returns DigitalMediaManager records by parent id,
 * vehicle or entity in synchronous and task-returning forms, and offers save and remove calls.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IDigitalMediaData : IBaseData
    {
        /// <summary>
        /// parentId is a string here, while RemoveDigitalMediaImage takes it as an int.
        /// </summary>
        DigitalMediaManager GetDigitalMediaManagerByParentId(string parentId, int groupId, int maxRecordsReturned, int itemTypeId);
        DigitalMediaManager GetDigitalMediaManagerForThumbnailByParentId(string parentId, int groupId, int itemTypeId = -1);
        /// <summary>
        /// Unlike the synchronous thumbnail overload, this one also defaults groupId to -1.
        /// </summary>
        Task<DigitalMediaManager> GetDigitalMediaManagerForThumbnailByParentIdAsync(string parentId, int groupId = -1, int itemTypeId = -1);
        void RemoveDigitalMediaImage(int parentId, int groupId, int itemTypeId = -1);
        /// <summary>
        /// Saves a whole list in one call and wraps the result in ResponseDTO.
        /// </summary>
        Portable.DTO.ResponseDTO<DigitalMediaManager> SaveUpdateDigitalMedia(System.Collections.Generic.List<DigitalMediaManager> digitalMediaManagers, int groupId);
        DigitalMediaManager GetDigitalMediaForVehicle(int masterVehicleId, int? groupId);
        Task<DigitalMediaManager> GetDigitalMediaForVehicleAsync(int masterVehicleId, int? groupId);
        DigitalMediaManager GetDigitalMediaForEntity(int masterEntityId, int? groupId);
        Task<DigitalMediaManager> GetDigitalMediaForEntityAsync(int masterEntityId, int? groupId);
    }
}
