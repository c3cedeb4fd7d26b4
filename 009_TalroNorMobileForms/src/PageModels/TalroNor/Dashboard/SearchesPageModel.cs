/*
 * Builds the searches hub. Init reads the read permission for each module, announces every
 * property at once, and polls the cache manager each second until the module cache download
 * reports complete. Every search command goes through PushWhenLoaded, which shows a toast instead
 * of navigating while that flag is false. Row titles join the user's custom module name, or a
 * default name, to " Search".
 */
using System;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard
{
    /// <summary>
    /// The searches hub: one row per record kind the user may read (case reports, citations,
    /// daily events, contacts and vehicles with either report kind, property), each with its
    /// module's custom name and a spinner while the cache still loads.
    /// </summary>
    public class SearchesPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Polled only for IsModuleCacheDownloadComplete.
        /// </summary>
        private readonly ICacheManager _cacheManager;
        private readonly IUserData _userData;

        /// <summary>
        /// The setter raises a change only when the value differs, so the one-second poll stays
        /// quiet while the state is unchanged.
        /// </summary>
        private bool _isCacheLoaded;

        public bool HasCaseReport { get; private set; }
        public bool HasCitation { get; private set; }
        public bool HasDailyEvent { get; private set; }
        public bool HasProperty { get; private set; }
        /// <summary>
        /// Computed and never announced on its own; the all-properties change in Init refreshes it
        /// together with the flags.
        /// </summary>
        public bool HasCaseReportOrCitation => HasCaseReport || HasCitation;

        public bool IsCacheLoaded
        {
            get => _isCacheLoaded;
            set
            {
                if (_isCacheLoaded != value)
                {
                    _isCacheLoaded = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// A custom name "Incident" gives "Incident Search"; a null or whitespace name gives "Case
        /// Report Search".
        /// </summary>
        public string CaseReportModuleName => ModuleName(ZenmerelModuleType.CaseReport, "Case Report") + " Search";
        public string CitationModuleName => ModuleName(ZenmerelModuleType.Citation, "Citation") + " Search";
        public string DailyEventModuleName => ModuleName(ZenmerelModuleType.DailyEvent, "Daily Event") + " Search";
        /// <summary>
        /// The contact and vehicle titles are fixed and don't consult the user data.
        /// </summary>
        public string ContactModuleName => "Contact Search";
        public string VehicleModuleName => "Vehicle Search";
        public string PropertyModuleName => ModuleName(ZenmerelModuleType.Property, "Property") + " Search";

        public ICommand OpenCaseReportSearchCommand { get; }
        public ICommand OpenCitationSearchCommand { get; }
        public ICommand OpenDailyEventSearchCommand { get; }
        public ICommand OpenContactSearchCommand { get; }
        public ICommand OpenVehicleSearchCommand { get; }
        public ICommand OpenPropertySearchCommand { get; }

        public SearchesPageModel(ICacheManager cacheManager, IUserData userData)
        {
            _cacheManager = cacheManager;
            _userData = userData;

            // All six commands share the same cache gate.
            OpenCaseReportSearchCommand = GetTapCommand(() => PushWhenLoaded<CaseReportFilterListPageModel>());
            OpenCitationSearchCommand = GetTapCommand(() => PushWhenLoaded<CitationFilterListPageModel>());
            OpenDailyEventSearchCommand = GetTapCommand(() => PushWhenLoaded<DailyEventListPageModel>());
            OpenContactSearchCommand = GetTapCommand(() => PushWhenLoaded<ContactFilterListPageModel>());
            OpenVehicleSearchCommand = GetTapCommand(() => PushWhenLoaded<VehicleFilterListPageModel>());
            OpenPropertySearchCommand = GetTapCommand(() => PushWhenLoaded<PropertyFilterListPageModel>());
        }

        public void Init()
        {
            HasCaseReport = UserPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.CaseReport);
            HasCitation = UserPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.Citation);
            HasDailyEvent = UserPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.DailyEvent);
            HasProperty = UserPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.Property);
            // The Has* setters raise no notification, so an empty property name tells the view to
            // re-read all of them together.
            RaisePropertyChanged(string.Empty);

            // The rows show a spinner until the cache has loaded, done or failed.
            if (RefreshCacheStatus())
            {
                // Device.StartTimer repeats while the callback returns true, so the timer stops on
                // the first poll that finds the download complete. If it is already complete at
                // the first check, no timer starts.
                Device.StartTimer(TimeSpan.FromSeconds(1), RefreshCacheStatus);
            }
        }

        /// <summary>
        /// True while the cache still loads, so the timer keeps running.
        /// </summary>
        public bool RefreshCacheStatus()
        {
            IsCacheLoaded = _cacheManager.IsModuleCacheDownloadComplete();
            return !IsCacheLoaded;
        }

        private void PushWhenLoaded<T>() where T : Base.BasePageModel
        {
            // IsCacheLoaded comes from the last poll, so it may lag the cache manager by up to a
            // second.
            if (!IsCacheLoaded)
            {
                InfoToastNotification("Please wait until the data has finished loading");
                return;
            }

            PushPageModel<T>();
        }

        private string ModuleName(ZenmerelModuleType moduleType, string defaultName)
        {
            var name = _userData.GetModuleNameByZenmerelModuleType(moduleType);
            // Whitespace-only names count as missing.
            return string.IsNullOrWhiteSpace(name) ? defaultName : name;
        }
    }
}
