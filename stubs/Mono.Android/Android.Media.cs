// Stand-in for Mono.Android's Android.Media, Android.Net.Uri and Android.Provider.Settings: sounds,
// the ringer and URIs. Headless: there is no speaker, the ringer is at its normal setting, and a
// ringtone plays nowhere.
using Android.Content;
using Android.Runtime;

namespace Android.Media
{
    public enum AudioContentType
    {
        Sonification = 4,
    }

    public enum AudioUsageKind
    {
        Notification = 5,
    }

    public enum RingerMode
    {
        Silent = 0,
        Vibrate = 1,
        Normal = 2,
    }

    public enum RingtoneType
    {
        Notification = 2,
    }

    [Register("android/media/AudioAttributes", DoNotGenerateAcw = true)]
    public sealed partial class AudioAttributes : Java.Lang.Object
    {
        private AudioAttributes()
        {
        }

        [Register("android/media/AudioAttributes$Builder", DoNotGenerateAcw = true)]
        public partial class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The builder ignores every setting, so the built attributes carry none of them,
            /// unlike Android's.
            /// </summary>
            public Builder SetContentType(AudioContentType contentType) => this;

            public Builder SetUsage(AudioUsageKind usage) => this;

            public AudioAttributes Build() => new AudioAttributes();
        }
    }

    [Register("android/media/AudioManager", DoNotGenerateAcw = true)]
    public partial class AudioManager : Java.Lang.Object
    {
        internal AudioManager()
        {
        }

        public RingerMode RingerMode { get; set; } = RingerMode.Normal;
    }

    [Register("android/media/Ringtone", DoNotGenerateAcw = true)]
    public partial class Ringtone : Java.Lang.Object
    {
        internal Ringtone()
        {
        }

        public void Play()
        {
        }
    }

    [Register("android/media/RingtoneManager", DoNotGenerateAcw = true)]
    public partial class RingtoneManager : Java.Lang.Object
    {
        /// <summary>
        /// Ignores the type and always gives the notification sound, while Android gives each type
        /// its own default.
        /// </summary>
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");

        /// <summary>
        /// Never null here; Android gives null when the sound can't be opened.
        /// </summary>
        public static Ringtone GetRingtone(Context context, Android.Net.Uri uri) => new Ringtone();
    }
}

namespace Android.Net
{
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public abstract partial class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Parsed(uriString);

        public static Uri FromFile(Java.IO.File file) => new Parsed(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public override string ToString() => _text;

        private sealed class Parsed : Uri
        {
            public Parsed(string text)
                : base(text)
            {
            }
        }
    }
}

namespace Android.Provider
{
    public static partial class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        public static partial class System
        {
            public static Android.Net.Uri DefaultNotificationUri { get; } = Android.Net.Uri.Parse("content://settings/system/notification_sound");
        }
    }
}
