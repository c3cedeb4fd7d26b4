/*
 * Declares watched list data access. The list can be loaded, read from the cache, refreshed from
 * the server, and changed one person at a time.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IWatchedListData : IBaseData
    {
        Task LoadWatchedListData();
        IList<WatchedPerson> GetWatchedListFromCache();
        /// <summary>
        /// Fetches from the server and writes the results into the cache in a single call.
        /// </summary>
        Task RetrieveFromServerAndInsertWatchedPersonsIntoCache();
        void InsertWatchedPersonIntoCache(WatchedPerson watchedPerson);
        void RemoveWatchedPersonFromCache(WatchedPerson watchedPerson);
    }
}
