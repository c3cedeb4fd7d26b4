// Stand-in for the other Android libraries the app head calls: AndroidX custom tabs, Material tabs,
// Google Play services (availability and maps) and Firebase messaging. Headless: this device has no
// Google Play services, so the availability check answers ServiceMissing and no Firebase message or
// token arrives; a custom tab opens nowhere; a map shows nothing.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Browser.CustomTabs
{
    [Register("androidx/browser/customtabs/CustomTabsSession", DoNotGenerateAcw = true)]
    public partial class CustomTabsSession : Java.Lang.Object
    {
    }

    public partial class CustomTabsActivityManager : Java.Lang.Object
    {
        public CustomTabsActivityManager(Activity activity)
        {
        }

        public CustomTabsSession Session { get; } = new CustomTabsSession();
    }

    [Register("androidx/browser/customtabs/CustomTabsIntent", DoNotGenerateAcw = true)]
    public sealed partial class CustomTabsIntent : Java.Lang.Object
    {
        private CustomTabsIntent()
        {
        }

        /// <summary>
        /// A view intent, shown by a browser app.
        /// </summary>
        public Intent Intent { get; } = new Intent(Intent.ActionView);

        [Register("androidx/browser/customtabs/CustomTabsIntent$Builder", DoNotGenerateAcw = true)]
        public sealed partial class Builder : Java.Lang.Object
        {
            public Builder(CustomTabsSession session)
            {
            }

            /// <summary>
            /// Each setter here drops its value and Build ignores the session, so the intent
            /// carries no toolbar color, title or URL bar setting, unlike AndroidX, where the
            /// builder writes them into the intent's extras.
            /// </summary>
            public Builder SetToolbarColor(int color) => this;

            public Builder SetShowTitle(bool showTitle) => this;

            public Builder EnableUrlBarHiding() => this;

            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}

namespace Google.Android.Material.Tabs
{
    [Register("com/google/android/material/tabs/TabLayout", DoNotGenerateAcw = true)]
    public partial class TabLayout : global::Android.Widget.LinearLayout
    {
        public const int ModeScrollable = 0;
        public const int ModeFixed = 1;

        public TabLayout(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Starts at ModeScrollable (0) here, unlike Material's TabLayout, whose tab mode defaults
        /// to fixed.
        /// </summary>
        public int TabMode { get; set; }
    }
}

namespace Android.Gms.Common
{
    public partial class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    [Register("com/google/android/gms/common/GoogleApiAvailability", DoNotGenerateAcw = true)]
    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always ServiceMissing here, whatever the device, where Google Play services reports the
        /// device's actual status code.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.ServiceMissing;
    }
}

namespace Android.Gms.Maps
{
    [Register("com/google/android/gms/maps/GoogleMap", DoNotGenerateAcw = true)]
    public sealed partial class GoogleMap : Java.Lang.Object
    {
        public UiSettings UiSettings { get; } = new UiSettings();

        /// <summary>
        /// Only records the position and icon on a new marker and draws nothing, where Google Maps
        /// adds the marker to the shown map.
        /// </summary>
        public Model.Marker AddMarker(Model.MarkerOptions options)
        {
            var marker = new Model.Marker { Position = options.Position };
            marker.SetIcon(options.Icon);
            return marker;
        }
    }

    [Register("com/google/android/gms/maps/UiSettings", DoNotGenerateAcw = true)]
    public sealed partial class UiSettings : Java.Lang.Object
    {
        internal UiSettings()
        {
        }

        public bool ZoomControlsEnabled { get; set; } = true;

        public bool MapToolbarEnabled { get; set; } = true;
    }
}

namespace Android.Gms.Maps.Model
{
    [Register("com/google/android/gms/maps/model/LatLng", DoNotGenerateAcw = true)]
    public sealed partial class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    [Register("com/google/android/gms/maps/model/BitmapDescriptor", DoNotGenerateAcw = true)]
    public sealed partial class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor()
        {
        }
    }

    [Register("com/google/android/gms/maps/model/BitmapDescriptorFactory", DoNotGenerateAcw = true)]
    public sealed partial class BitmapDescriptorFactory : Java.Lang.Object
    {
        public static BitmapDescriptor FromBitmap(global::Android.Graphics.Bitmap image) => new BitmapDescriptor();
    }

    [Register("com/google/android/gms/maps/model/MarkerOptions", DoNotGenerateAcw = true)]
    public sealed partial class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }

        public BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor iconDescriptor)
        {
            Icon = iconDescriptor;
            return this;
        }
    }

    [Register("com/google/android/gms/maps/model/Marker", DoNotGenerateAcw = true)]
    public sealed partial class Marker : Java.Lang.Object
    {
        public LatLng Position { get; internal set; }

        public BitmapDescriptor Icon { get; private set; }

        public void SetIcon(BitmapDescriptor iconDescriptor) => Icon = iconDescriptor;
    }
}

namespace Firebase.Messaging
{
    [Register("com/google/firebase/messaging/RemoteMessage", DoNotGenerateAcw = true)]
    public sealed partial class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }

    [Register("com/google/firebase/messaging/FirebaseMessagingService", DoNotGenerateAcw = true)]
    public partial class FirebaseMessagingService : Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}
