/*
 * Shown when the connection drops, this page model decides whether to offer offline mode, builds
 * the page text, and supplies two commands that close the modal page. One closes it when
 * connectivity is back, the other once offline mode is on. Init must run before the view binds:
 * until then both commands are null. Both commands share the static
 * ConnectionLostPage.ConnectionLostPageIsShowing flag and clear it before popping, so the page is
 * popped at most once per showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Resources;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Pages;
using Common.Mobile.Forms.Pages.UrlSetup;
using Common.Mobile.Resources;

namespace Common.Mobile.Forms.PageModels
{
    public class ConnectionLostPageModel : BasePageModel
    {
        #region Fields

        private bool _offlineButtonVisible;
        private string _description;

        #endregion

        #region Properties

        public bool OfflineButtonVisible
        {
            get => _offlineButtonVisible;
            set
            {
                _offlineButtonVisible = value;
                RaisePropertyChanged(nameof(OfflineButtonVisible));
            }
        }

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

        #endregion

        #region Fields

        /// <summary>
        /// Offline mode is hidden if any page in the modal stack has one of these exact runtime
        /// types. GetType is compared by Contains, so subclasses of these pages do not match.
        /// </summary>
        private readonly List<Type> _pagesToIgnoreOfflineMode = new List<Type>
        {
                typeof(ContactFormPage),
                typeof(FirstLaunchPage),
                typeof(OptionUserProvideContactInfoPage),
                typeof(UrlSetupPage),
                typeof(UrlSetupPassedPage),
                typeof(UserDeclinesProvidingContactInfoPage)
        };

        #endregion

        #region Constructors

        public ConnectionLostPageModel() { }

        #endregion

        #region Methods

        public void Init()
        {
            // The button appears only when neither ignore rule applies and the offline cache
            // download finished successfully.
            OfflineButtonVisible = !ShouldIgnoreOfflineMode() && OfflineManager.IsCacheDownloadCompletedSuccessfully;

            // Description is reassigned rather than appended to, so calling Init again does not
            // pile up addends. Each assignment raises its own PropertyChanged. With the button
            // visible the text becomes base + offline addend + "."; otherwise it is base + ".".
            Description = LabelResources.ConnectionLostPageDescription;

            if (OfflineButtonVisible)
            {
                Description += LabelResources.ConnectionLostPageDescriptionOfflineAddend;
            }

            Description += ".";

            RefreshCommand = GetTapCommand(async () => 
                                           {
                                               // Task.Run moves the handler onto the thread pool,
                                               // and the tap command awaits it.
                                               await Task.Run(ExecuteRefreshCommand);
                                           });

            EnableOfflineModeCommand = GetTapCommand(async () =>
                                                     {
                                                        await Task.Run(ExecuteEnableOfflineModeCommand); 
                                                     });
        }

        public async Task ExecuteRefreshCommand()
        {
            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet, 3);
            }
            else
            {
                SuccessToastNotification(NotificationResources.SuccessYouAreNowOnline, 3);

                // Clearing the flag before the pop means a repeat tap, or the offline command,
                // finds it false and pops nothing further.
                if (ConnectionLostPage.ConnectionLostPageIsShowing)
                {
                    ConnectionLostPage.ConnectionLostPageIsShowing = false;
                    await PopModalPageModelAsync();
                }
            }
        }

        public async Task ExecuteEnableOfflineModeCommand()
        {
            // Offline mode is requested, not assumed: the pop below happens only if IsOfflineMode
            // actually ends up true.
            OfflineManager.ValidateAndSetOfflineMode(true);

            if (OfflineManager.IsOfflineMode && ConnectionLostPage.ConnectionLostPageIsShowing)
            {
                ConnectionLostPage.ConnectionLostPageIsShowing = false;
                await PopModalPageModelAsync();
            }
        }
        
        private bool ShouldIgnoreOfflineMode()
        {
            // Settings are reloaded so the URL checks below see the stored values, not earlier
            // in-memory ones.
            ApplicationSettings.Load();

            // When both server URLs are blank, offline mode is ignored.
            if (string.IsNullOrWhiteSpace(ApplicationSettings.ITrakUrl) &&
                string.IsNullOrWhiteSpace(ApplicationSettings.TalroNorUrl))
            {
                return true;
            }

            // The null-conditional combined with == true treats a null modal stack as "no ignored
            // page present".
            if (RootNavigation.ModalStack?.Any(x => _pagesToIgnoreOfflineMode.Contains(x.GetType())) == true)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
