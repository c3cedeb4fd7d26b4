/*
 * Offline-mode flag with a change event, connectivity, the offline label text and whether the
 * cache download finished successfully.
 */
using System;

namespace Common.Mobile.Core {
	public interface IOfflineManager
	{
		event EventHandler OfflineModeChanged;
		bool IsOfflineMode { get; }
		bool IsConnected { get; }

		void SetIsOfflineMode(bool isOfflineMode);
		string GetOfflineLabelText();

		void ValidateAndSetOfflineMode(bool enableOfflineMode);

		bool IsCacheDownloadCompletedSuccessfully { get; }
	}
}
