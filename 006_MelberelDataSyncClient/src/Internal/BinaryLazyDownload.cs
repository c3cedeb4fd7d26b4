/*
 * Holds the running task, its cancellation source and a progress callback for one lazy binary
 * download, matching DownloadFileAsync's callback shape.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client.Internal
{
    internal sealed class BinaryLazyDownload
    {
        public Task Task { get; set; }
        public CancellationTokenSource CancellationToken { get; set; }
        public Action<long, long> ProgressCallback { get; set; }
    }
}
