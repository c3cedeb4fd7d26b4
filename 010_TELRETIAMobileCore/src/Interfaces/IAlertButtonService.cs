/*
 * Contract for a service that scans for alert buttons and raises events when a button is clicked,
 * double-clicked, held, connected or removed, or when a scan stops. It lists buttons as
 * AlertButtonModel items, renames and removes them by identifier, and starts or stops a foreground
 * service.
 */
using TELRETIA.Mobile.Core.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TELRETIA.Mobile.Core.Interfaces
{
	public interface IAlertButtonService
	{
		event EventHandler<EventArgs> ScanStopped;
		event EventHandler<AlertButtonEventArgs> AlertButtonClick;
		event EventHandler<AlertButtonEventArgs> AlertButtonDoubleClick;
		event EventHandler<AlertButtonEventArgs> AlertButtonHold;
		event EventHandler<AlertButtonEventArgs> AlertDidConnect;
		event EventHandler<AlertButtonEventArgs> AlertButtonRemoved;
		void AddTestPage<TPage>() where TPage : Page;
		void OnScanStopped();
		List<AlertButtonModel> InitializeButtons();
		List<AlertButtonModel> GetKnownButtons();
		void RenameButton(string buttonIdentifier, string name);
		void StartScan();
		void StopScan();
		void RemoveButton(string buttonIdentifier);
		void RemoveAllButtons();
		void StartForegroundService();
		void StopForegroundService();
		void ClearButtonEvents();
	}
}
