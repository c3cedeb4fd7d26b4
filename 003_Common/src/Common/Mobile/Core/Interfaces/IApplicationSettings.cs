/*
 * Persistent app settings: the selected product, device and push identifiers, the printer, stored
 * login names, server URLs, guard tour mode, location-permission prompts and last-update times.
 * DeviceId, BundleUrl, ZenmerelAppVersion and State are read-only, and every other property can be
 * set.
 */
using System;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Models;

namespace Common.Mobile.Core.Interfaces
{
	public interface IApplicationSettings
	{
		Product Product { get; set; }
		string DeviceId { get; }
		string FirebaseRegistrationToken { get; set; }

		string BluetoothPrinterId { get; set; }
		string BundleUrl { get; }
		bool IncludeContactInPrint { get; set; }
		int AutoLogoutIdleMinutes { get; set; }
		bool SaveUsername { get; set; }
		string StoredUsername { get; set; }
		/// <summary>
		/// The Prirotix login name has its own save flag and value, separate from the main
		/// username.
		/// </summary>
		bool SavePrirotixUsername { get; set; }
		string StoredPrirotixUsername { get; set; }
		DateTime OfflineEnableStartDateTime { get; set; }
		ZenmerelAppVersionInfo ZenmerelAppVersion { get; }

		string TalroNorUrl { get; set; }
		string ITrakUrl { get; set; }
		/// <summary>
		/// The Prirotix server; when blank, the Prirotix data client uses its built-in address.
		/// </summary>
		string PrirotixUrl { get; set; }
		GuardTourMode GuardTourMode { get; set; }
		bool HasRequestedLocationUsage { get; set; }
		bool HasShownMissingLocationPermissionWarning { get; set; }
		/// <summary>
		/// One last-refresh or last-update timestamp for each list, kept independently of the
		/// others.
		/// </summary>
		DateTime WatchedListLastRefreshDateTime { get; set; }
		DateTime DispatchLastUpdatedDateTime { get; set; }
		DateTime BoloLastUpdatedDateTime { get; set; }
		DateTime PassDownLogLastUpdatedDateTime { get; set; }

		bool IsHiResDriversLicenseScan { get; set; }
		bool IsOfflineMode { get; set; }
		ApplicationState State { get; }
		bool HasGuardTour { get; set; }

		void Load();
		void Save();
		void OpenLocationSettings();
	}
}
