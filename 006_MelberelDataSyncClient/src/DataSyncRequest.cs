/*
 * Pairs a table type with an IDataSyncClient and forwards reads and writes of the base address and
 * custom headers to that client. Changes made here are therefore seen by anything else that shares
 * the client. The constructor rejects a null client but accepts a null table type.
 */
using System;
using System.Collections.Generic;
using Melberel.DataSync.Core;

namespace Melberel.DataSync.Client
{
    public class DataSyncRequest : IDataSyncRequest
    {
        private readonly IDataSyncClient _dataSyncHttpClient;

        /// <summary>
        /// Read from the client on each access, not copied when the request is built.
        /// </summary>
        public string BaseAddress => _dataSyncHttpClient.BaseAddress;
        public IReadOnlyDictionary<string, string> Headers => _dataSyncHttpClient.CustomHeaders;
        public Type DataSyncTable { get; private set; }

        public DataSyncRequest(IDataSyncClient dataSyncHttpClient, Type dataSyncTable)
        {
            _dataSyncHttpClient = dataSyncHttpClient ?? throw new ArgumentNullException(nameof(dataSyncHttpClient));
            DataSyncTable = dataSyncTable;
        }

        public void ConfigureBaseAddress(string baseAddress) =>
            _dataSyncHttpClient.ConfigureBaseAddress(baseAddress);

        public void ConfigureCustomHeaders(Dictionary<string, string> customHeaders) =>
            _dataSyncHttpClient.ConfigureCustomHeaders(customHeaders);
    }
}
