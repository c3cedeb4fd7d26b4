// Stand-in for the Plugin.Media package, which is not served: only what is called (Common.Mobile.Forms'
// BasePageModel and 009), written from those calls. The camera and the gallery are the device's;
// headless there is neither, so a photo is taken or picked from the files that a test's or a
// driver's own call queued, and an empty queue answers as a user who cancelled (null).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice
    {
        Rear,
        Front
    }

    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full
    }

    public class StoreCameraMediaOptions
    {
        public CameraDevice DefaultCamera { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
        public int? MaxWidthHeight { get; set; }
    }

    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        /// <summary>
        /// The photo as stored; no rotation is recorded headless.
        /// </summary>
        public Stream GetStreamWithImageRotatedForExternalStorage() => GetStream();

        public void Dispose()
        {
        }
    }

    public interface IMedia
    {
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    public sealed class MediaImplementation : IMedia
    {
        /// <summary>
        /// Paths of the photos the next camera or gallery calls return, in order.
        /// </summary>
        public static ConcurrentQueue<string> QueuedPhotos { get; } = new ConcurrentQueue<string>();

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Next());

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult(Next());

        static MediaFile Next() => QueuedPhotos.TryDequeue(out var path) ? new MediaFile(path) : null;
    }
}
