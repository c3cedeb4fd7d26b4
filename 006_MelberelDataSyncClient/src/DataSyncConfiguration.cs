using System;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// The settings that DataSyncManager.Init hands to its caller to fill.
    /// </summary>
    public class DataSyncConfiguration : IDataSyncConfiguration
    {
        public IDataSyncClient Client { get; set; }
        public IDataSyncStorage Storage { get; set; }
        public IDataSyncUploadHandler UploadHandler { get; set; }
        public IDataSyncAuthenticationProvider AuthenticationProvider { get; set; }
        public bool EnableIncrementalSync { get; set; }
        public bool EnableBackgroundUpload { get; set; }

        /// <summary>
        /// Receives the messages written through DataSyncLogger.
        /// </summary>
        public Action<string> Logger
        {
            get => DataSyncLogger.Logger;
            set => DataSyncLogger.Logger = value;
        }
    }
}
