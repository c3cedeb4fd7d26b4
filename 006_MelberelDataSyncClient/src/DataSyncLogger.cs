using System;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Writes the sync component's messages to the logger set in DataSyncConfiguration.Logger;
    /// without one they are dropped.
    /// </summary>
    internal static class DataSyncLogger
    {
        internal static Action<string> Logger { get; set; }

        public static void Log(string message) => Logger?.Invoke(message);
    }
}
