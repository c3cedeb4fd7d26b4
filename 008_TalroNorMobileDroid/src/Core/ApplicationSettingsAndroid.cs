using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Android.Content;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Models;
using Newtonsoft.Json;
using Application = Android.App.Application;

namespace TalroNor.Mobile.Droid.Core
{
    /// <summary>
    /// The app's settings, kept as JSON in settings.json in the app's private files. A new instance
    /// holds the saved values; Load reads them into this instance again (a missing file leaves the
    /// defaults), and Save writes them all. The device id is made once and kept with them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ApplicationSettingsAndroid : IApplicationSettings
    {
        private static readonly object FileLock = new object();

        public ApplicationSettingsAndroid()
        {
            Load();
        }

        private static string SettingsPath => Path.Combine(Application.Context.FilesDir.Path, "settings.json");

        public Product Product { get; set; }

        [JsonProperty]
        public string DeviceId { get; private set; }

        public string FirebaseRegistrationToken { get; set; }

        public string BluetoothPrinterId { get; set; }

        /// <summary>
        /// Web views load their bundled files (style sheets, scripts) from the app's assets.
        /// </summary>
        [JsonIgnore]
        public string BundleUrl => "file:///android_asset/";

        public bool IncludeContactInPrint { get; set; }

        public int AutoLogoutIdleMinutes { get; set; }

        public bool SaveUsername { get; set; }

        public string StoredUsername { get; set; }

        public bool SavePrirotixUsername { get; set; }

        public string StoredPrirotixUsername { get; set; }

        public DateTime OfflineEnableStartDateTime { get; set; }

        /// <summary>
        /// The app's version name (major.minor) and its build number.
        /// </summary>
        [JsonIgnore]
        public ZenmerelAppVersionInfo ZenmerelAppVersion
        {
            get
            {
                var version = typeof(ApplicationSettingsAndroid).Assembly.GetName().Version;
                return new ZenmerelAppVersionInfo
                {
                    AppMajorVersion = $"{version.Major}.{version.Minor}",
                    AppMinorVersion = version.Build.ToString(),
                };
            }
        }

        public string TalroNorUrl { get; set; }

        public string ITrakUrl { get; set; }

        public string PrirotixUrl { get; set; }

        public GuardTourMode GuardTourMode { get; set; }

        public bool HasRequestedLocationUsage { get; set; }

        public bool HasShownMissingLocationPermissionWarning { get; set; }

        public DateTime WatchedListLastRefreshDateTime { get; set; }

        public DateTime DispatchLastUpdatedDateTime { get; set; }

        public DateTime BoloLastUpdatedDateTime { get; set; }

        public DateTime PassDownLogLastUpdatedDateTime { get; set; }

        public bool IsHiResDriversLicenseScan { get; set; }

        public bool IsOfflineMode { get; set; }

        /// <summary>
        /// Whether the user is looking at the app, as the activity lifecycle last left it.
        /// </summary>
        [JsonIgnore]
        public ApplicationState State => MainApplication.State;

        public bool HasGuardTour { get; set; }

        public void Load()
        {
            lock (FileLock)
            {
                if (File.Exists(SettingsPath))
                {
                    JsonConvert.PopulateObject(File.ReadAllText(SettingsPath), this);
                }

                if (string.IsNullOrEmpty(DeviceId))
                {
                    DeviceId = Guid.NewGuid().ToString("N");
                    File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(this));
                }
            }
        }

        public void Save()
        {
            lock (FileLock)
            {
                if (string.IsNullOrEmpty(DeviceId))
                {
                    DeviceId = Guid.NewGuid().ToString("N");
                }

                File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(this));
            }
        }

        /// <summary>
        /// Opens the system's location settings, where the user turns location on.
        /// </summary>
        public void OpenLocationSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
