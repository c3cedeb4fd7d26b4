/*
 * Backs a logout popup that shows the signed-in user's name, call sign and last position update
 * time, and offers either logout or a switch to the call sign popup. The constructor fills none of
 * the displayed values, so Init must be called to load them. Name and call sign come from the
 * settings read from SQLite, and the date comes from the user data service. Logout ends the
 * session, deletes stored credentials, closes the popup and opens the login page, strictly in that
 * order.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Pages;
using Prirotix.Mobile.Core.Services;


namespace Prirotix.Mobile.Forms.PageModels.Main
{
    public class LogoutPopupPageModel : BasePageModel
    {
        // Services
        private readonly IUserData _userData;
        private readonly ICredentialsService _credentialsService;


        // Private Fields
        private string _userFullName;
        private string _callSign;
        private string _formattedDateString;

        // Public Fields
        public string UserFullName
        {
            get => _userFullName;
            set
            {
                if (_userFullName != value)
                {
                    _userFullName = value;
                    RaisePropertyChanged(nameof(UserFullName));
                }
            }
        }

        public string CallSign
        {
            // The stored value is shown in parentheses, so "ALPHA" reads "(ALPHA)". Null or empty
            // shows "(no call sign)".
            get
            {
                if (!string.IsNullOrEmpty(_callSign))
                {
                    return $"({_callSign})";
                }

                return "(no call sign)";
            }

            set
            {
                // The comparison uses the raw field, not the wrapped text the getter returns.
                if (_callSign != value)
                {
                    _callSign = value;
                    RaisePropertyChanged(nameof(CallSign));
                }
            }
        }

        public string FormattedDateString
        {
            get => _formattedDateString;
            set
            {
                if (_formattedDateString != value)
                {
                    _formattedDateString = value;
                    RaisePropertyChanged(nameof(FormattedDateString));
                }
            }
        }
        // Commands
        public System.Windows.Input.ICommand LogoutButtonTappedCommand { get; set; }
        public System.Windows.Input.ICommand ChangeCallSignTappedCommand { get; set; }

        // Constructor
        public LogoutPopupPageModel() : this(

            //services
            userData: DI.Get<IUserData>(),
            credentialsService: DI.Get<ICredentialsService>()
        )
        {
        }
        public LogoutPopupPageModel(IUserData userData, ICredentialsService credentialsService)
        {
            // Services
            _userData = userData;
            _credentialsService = credentialsService;

            //Commands
            LogoutButtonTappedCommand = GetTapCommandAsync(OnLogoutButtonTapped);
            ChangeCallSignTappedCommand = GetTapCommandAsync(OnChangeCallSignTapped);
        }

        public void Init()
        {
            var sqliteSettings = _userData.GetUserSettingsFromSqlite();

            UserFullName = sqliteSettings.Name;
            CallSign = sqliteSettings.CallSign;
            var lastUpdate = _userData.LastPositionUpdateDate;

            // MinValue marks that no update was recorded, and FormattedDateString then keeps
            // whatever it held before.
            if (lastUpdate != DateTime.MinValue)
            {
                FormattedDateString = FormatDateString(lastUpdate);
            }
        }

        // Command Methods
        private async Task OnLogoutButtonTapped()
        {
            // Each step is awaited in turn, so if one throws, the later steps and the analytics
            // event do not run.
            await _userData.Logout();
            await _credentialsService.DeletePrirotixCredentialsAsync();
            await PopupNavigation.PopAsync();
            await RootNavigation.GoToPrirotixLogin();
            Analytics.TrackEvent("Prirotix Logout");
        }

        private async Task OnChangeCallSignTapped()
        {
            // This popup is closed before the call sign popup is pushed, so the two are not shown
            // together.
            await PopupNavigation.PopAsync();
            var page = ResolvePageModel<CallSignPopupPageModel>();
            await PopupNavigation.PushAsync(page as PopupPage);
        }

        public string FormatDateString(DateTime? date)
        {
            // Null and MinValue both give empty text, matching the check in Init.
            if (date == null || date == DateTime.MinValue)
            {
                return "";
            }
            // With a fixed culture, the ":" time separator does not change with the device's
            // culture.
            var culture = new CultureInfo("en-US");
            var timeZoneId = TimeZoneInfo.Local.Id;

            try
            {
                // Converting to the local zone changes a UTC value into local time and leaves a
                // Local or Unspecified value as it is.
                DateTime newWithTimeZone = TimeZoneInfo.ConvertTimeBySystemTimeZoneId((DateTime)date, timeZoneId);
                // Gives a two-digit month-day-year and a 24-hour time. Two spaces follow the
                // colon, because the quoted literal already ends in one.
                return newWithTimeZone.ToString("'Updated: ' MM-dd-yy 'at' HH:mm:ss", culture);
            }
            catch (Exception)
            {
                // A conversion failure shows as empty text rather than reaching the caller.
                return "";
            }
        }
    }
}
