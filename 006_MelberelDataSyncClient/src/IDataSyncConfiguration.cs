/*
 * Bundles the client, storage, upload handler, authentication provider, feature flags and logger
 * that sync components read; BinaryLazyUpload checks EnableBackgroundUpload and queries Storage
 * through it.
 */
using System;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncConfiguration
    {
        IDataSyncClient Client { get; }
        IDataSyncStorage Storage { get; }
        IDataSyncUploadHandler UploadHandler { get; }
        IDataSyncAuthenticationProvider AuthenticationProvider { get; }
        bool EnableIncrementalSync { get; }
        bool EnableBackgroundUpload { get; }
        Action<string> Logger { get; }

    }
}
