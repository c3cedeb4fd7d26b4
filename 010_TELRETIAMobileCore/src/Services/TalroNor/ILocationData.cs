/*
 * Declares location loading and cached lookups by id.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface ILocationData : IBaseData
    {
        Task LoadLocationData();
        HLocation GetLocationCacheById(int locationId);
        string GetLocationFullStringById(int? locationId);
        LocationAddress GetLocationAddressCacheById(int? locationId);

        /// <summary>
        /// Holds the last exception; HasException and ClearLastException let callers check it and
        /// reset it.
        /// </summary>
        System.Exception LastException { get; }
        bool HasException { get; }
        void ClearLastException();
    }
}
