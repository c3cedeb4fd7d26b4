/*
 * Drives a modal page shown when the server cannot be reached, offering a retry and, when an
 * offline cache has finished downloading, a switch to offline mode. Both commands run their work
 * on the thread pool, so closing the page is marshalled back to the UI thread. The shared
 * server-unavailable page flag is cleared only after the page has been popped.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Resources;
using Prirotix.Mobile.Forms.PageModels;
using System;
using TELRETIA.Mobile.Core.Services.DataManagement;
using System.Threading.Tasks;
using System.Windows.Input;
using TalroNor.Mobile.Resources;

namespace TalroNor.Mobile.Forms.PageModels
{
	public class ServerUnavailablePageModel : global::TalroNor.Mobile.Forms.Base.BasePageModel
	{
        private readonly IDataClientBase _dataClient;

        private bool _offlineButtonVisible;
        /// <summary>
        /// Unlike the safety check page, these setters raise change notification on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool OfflineButtonVisible
        {
            get => _offlineButtonVisible;
            set
            {
                _offlineButtonVisible = value;
                RaisePropertyChanged(nameof(OfflineButtonVisible));
            }
        }

        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        public ICommand RefreshCommand { get; private set; }
        public ICommand EnableOfflineModeCommand { get; private set; }

        /// <summary>
        /// The parameterless path resolves the data client from the DI container.
        /// </summary>
        public ServerUnavailablePageModel() : this(DI.Get<IDataClientBase>()) { }

        public ServerUnavailablePageModel(IDataClientBase dataClient)
        {
            _dataClient = dataClient;

            RefreshCommand = GetTapCommand(async () => await Task.Run(ExecuteRefreshCommand));
            EnableOfflineModeCommand = GetTapCommand(async () => await Task.Run(ExecuteEnableOfflineModeCommand));
        }

        /// <summary>
        /// Until this runs, the offline button stays hidden and the description is null; the
        /// description joins two resource strings and a final period.
        /// </summary>
        public void Init()
        {
            OfflineButtonVisible = OfflineManager.IsCacheDownloadCompletedSuccessfully;
            Description = string.Concat(LabelResources.ServerUnavailablePageDescription, LabelResources.ConnectionLostPageDescriptionOfflineAddend, ".");
        }

        public async Task ExecuteRefreshCommand()
        {
            DisplayLoading("Checking Server");
            bool isAlive = await CheckServerIsUp();
            DismissLoading();
            if (isAlive)
            {
                // isAlive is true in this branch, so the first argument is false and clears the
                // server-unavailable state.
                AuthenticationManager.SetIsServerUnavailable(!isAlive, false);

                await RunOnUiThreadAsync(async () =>
                {
                    await PopModalPageModelAsync(null);
                });
                Common.Mobile.Core.AuthenticationManager.IsServerUnavailablePageOpen = false;
            }
            else
            {
                ErrorToastNotification(NotificationResources.ErrorServerUnavailable, 3);
            }
        }

        public async Task ExecuteEnableOfflineModeCommand()
        {
            OfflineManager.ValidateAndSetOfflineMode(true);

            // The setter validates, so offline mode may stay off; in that case the page simply
            // stays open.
            if (OfflineManager.IsOfflineMode)
            {
                await RunOnUiThreadAsync(async () =>
                {
                    await PopModalPageModelAsync(null);
                });
                Common.Mobile.Core.AuthenticationManager.IsServerUnavailablePageOpen = false;
            }
        }

        /// <summary>
        /// Runs the blocking keep-alive call on a pool thread and reports its boolean answer as
        /// server availability.
        /// </summary>
        private async Task<bool> CheckServerIsUp()
        {
            bool isAlive = false;
            await Task.Run(() =>
            {
               isAlive = _dataClient.KeepSessionAlive();
            });
            return isAlive;
        }
    }
}
