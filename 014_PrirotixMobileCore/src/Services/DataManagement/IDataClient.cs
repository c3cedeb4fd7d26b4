using Common.Mobile.Core.Services.DataManagement;
using Prirotix.Mobile.Core.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Prirotix.Mobile.Core.Services.DataManagement
{
    /// <summary>
    /// Signed form posts to the Prirotix API and the local database.
    /// </summary>
    public interface IDataClient
    {
        OfflineDatabase OfflineDB { get; }

        /// <summary>
        /// Server and transport errors come back as a response with Success false.
        /// </summary>
        Task<TResponse> PostAsync<TResponse>(string endpoint, IDictionary<string, string> parameters) where TResponse : Response, new();
    }
}
