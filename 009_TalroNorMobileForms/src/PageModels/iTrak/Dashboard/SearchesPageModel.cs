/*
 * Shows a search tile for each module the user may search and opens that module's filter list
 * page. Init reads the user's permissions once and sets the two Has flags, whose setters raise
 * change notifications. Both flags stay false until Init runs. Each command pushes its filter page
 * with no permission check of its own, so the flags set by Init are the only gate.
 */
using System.Windows.Input;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog;
using TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard
{
    /// <summary>
    /// The searches hub: a tile per module the user may search, opening its search page.
    /// </summary>
    public class SearchesPageModel : ITrakBasePageModel
    {
        private readonly ICacheManager _cacheManager;

        private bool _hasDailyLog;
        private bool _hasIncidentFile;

        public bool HasDailyLog
        {
            get => _hasDailyLog;
            set
            {
                _hasDailyLog = value;
                RaisePropertyChanged(nameof(HasDailyLog));
            }
        }

        public bool HasIncidentFile
        {
            get => _hasIncidentFile;
            set
            {
                _hasIncidentFile = value;
                RaisePropertyChanged(nameof(HasIncidentFile));
            }
        }

        /// <summary>
        /// Computed from the cache manager on every read. Nothing here raises a change for it, so a
        /// view sees a new value only when it reads the property again.
        /// </summary>
        public bool IsCacheLoaded => !_cacheManager.IsCacheLoading();

        public string DailyLogModuleName => DashboardPageModel.DailyLogModuleTitle;

        public string IncidentFileModuleName => DashboardPageModel.IncidentFileModuleTitle;

        public ICommand OpenDailyLogSearchCommand { get; }

        public ICommand OpenIncidentFileSearchCommand { get; }

        public SearchesPageModel(ICacheManager cacheManager)
        {
            _cacheManager = cacheManager;

            OpenDailyLogSearchCommand = GetTapCommand(() => PushPageModel<DailyLogFilterListPageModel>());
            OpenIncidentFileSearchCommand = GetTapCommand(() => PushPageModel<IncidentFileFilterListPageModel>());
        }

        public void Init()
        {
            var permissions = UserPermissionDataFactory();

            // Each flag is read from the permission data for its own module type, so a user may
            // see one tile, both tiles or none.
            HasDailyLog = permissions.HasSearchPermission(ITrakModuleType.DailyLog);
            HasIncidentFile = permissions.HasSearchPermission(ITrakModuleType.IncidentFile);
        }
    }
}
