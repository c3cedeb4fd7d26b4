/*
 * Declares a request's base address, read-only header view and target table type, plus setters for
 * the address and custom headers.
 */
using System;
using System.Collections.Generic;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncRequest
    {
        string BaseAddress { get; }

        IReadOnlyDictionary<string, string> Headers { get; }

        Type DataSyncTable { get; }

        void ConfigureBaseAddress(string baseAddress);

        void ConfigureCustomHeaders(Dictionary<string, string> customHeaders);
    }
}
