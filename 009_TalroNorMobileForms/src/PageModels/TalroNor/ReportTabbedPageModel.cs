/*
 * Serves as the abstract base for a tabbed report editor: it builds the report's tab pages, keeps
 * the toolbar in step with read-only state, and runs the close, save and submit flows. Derived
 * classes supply the report identity, the model and the persistence hooks (HasChanges, Sync,
 * NewReport, DiscardReportChanges). Save checks permission, then required fields, and calls Sync
 * only when there are changes. Submit needs connectivity, saves first, asks for confirmation, then
 * calls the server, retrying once with a user-chosen review set if the server requests one.
 * SetFieldDefAndTabs reads ReportModel.GroupId, so ReportModel must be available before it runs.
 */
using Common.Mobile.Forms.Controls;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.Pages.TalroNor.Property;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Property;
using TELRETIA.Common.Enums;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using LabelResources = TalroNor.Mobile.Resources.LabelResources;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor
{
    /// <summary>
    /// Owns the commands, toolbar list and tab list; subclasses fill in the abstract members that
    /// say which report this is and how it is stored.
    /// </summary>
    public abstract class ReportTabbedPageModel : TalroNorBasePageModel, IReportTabbedPageModel
    {
        /// <summary>
        /// Used here only to submit the report by its Guid id.
        /// </summary>
        private readonly IBaseReportData _baseReportData;
        /// <summary>
        /// Registered with the report's sub-report types in SetSubReportTypes and then asked, per
        /// section, whether that tab is visible.
        /// </summary>
        private readonly ISubReportTypeData _subReportTypeData;

        private bool _isReadOnly;
        private bool _isSaved;

        /// <summary>
        /// Kept across rebuilds so SetFieldDefAndTabs can reuse pages that already exist instead of
        /// resolving new ones.
        /// </summary>
        private IList<Page> _tabPageList;

        private Page _selectedTab;

        #region Abstract Properties

        protected abstract string ReportName { get; }
        protected abstract ZenmerelModuleType ModuleType { get; }
        protected abstract ReportType ReportType { get; }
        protected abstract SubReportType MainSubReportType { get; }
        /// <summary>
        /// Handed back to the previous page by PopPageModel after a successful Save &amp; Close.
        /// </summary>
        protected abstract object ReportDto { get; }
        /// <summary>
        /// ReportId must parse as a Guid for submit; GroupId drives permission checks and tab
        /// visibility.
        /// </summary>
        public abstract IReportModel ReportModel { get; }

        #endregion Abstract Properties

        #region Events

        /// <summary>
        /// Raised only through RaiseReportModelChanged, always with empty event args.
        /// </summary>
        public event EventHandler ReportModelChanged;

        #endregion Events

        #region Implemetation Of IReportModel

        /// <summary>
        /// Changing this does not rebuild the toolbar by itself; SetupToolbarItems must run again
        /// for Save and Submit to appear or disappear.
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        public Page SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (_selectedTab != value)
                {
                    _selectedTab = value;
                    RaisePropertyChanged(nameof(SelectedTab));
                }
            }
        }

        public IList<Page> TabPageList
        {
            get => _tabPageList;

            set
            {
                // List<T> does not override Equals, so this is a reference check and assigning any
                // new list instance always notifies, even if it holds the same pages.
                if (!Equals(_tabPageList, value))
                {
                    _tabPageList = value;
                    RaisePropertyChanged(nameof(TabPageList));
                }
            }
        }

        public IList<ToolbarItem> ToolBarItemList
        {
            get => _toolBarItemList;

            set
            {
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged(nameof(ToolBarItemList));
                }
            }
        }

        /// <summary>
        /// Starts as an empty list rather than null, so bindings have something to show before
        /// SetupToolbarItems first runs.
        /// </summary>
        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();

        /// <summary>
        /// Set to true after a successful Sync in ExecuteSaveCommand; nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool IsSaved
        {
            get => _isSaved;
            set
            {
                if (_isSaved != value)
                {
                    _isSaved = value;
                    RaisePropertyChanged(nameof(IsSaved));
                }
            }
        }

        #endregion Implemetation Of IReportModel

        #region CommandProperties

        public ICommand SaveCommand { get; }
        public ICommand SubmitCommand { get; }

        #endregion CommandProperties

        #region Implemetation of abstract methods

        /// <summary>
        /// Gates the Submit toolbar item, together with the login's submit right.
        /// </summary>
        public abstract bool CanSubmit();
        /// <summary>
        /// Decides whether Sync runs on save and whether closing prompts the user at all.
        /// </summary>
        public abstract bool HasChanges();
        public abstract Task Sync(bool displayFeedbackToast = true);

        #endregion Implemetation of abstract methods

        #region Abstract Methods

        /// <summary>
        /// Returns null when all required fields are filled; any other value is shown to the user
        /// as the reason the save was refused.
        /// </summary>
        protected abstract string VerifyRequiredFields();
        /// <summary>
        /// When true, the close prompt offers a third option, Save &amp; Add New.
        /// </summary>
        protected abstract bool HasSaveAndAddNewSupport();
        protected abstract Task NewReport();
        protected abstract Task DiscardReportChanges();

        #endregion Abstract Methods

        protected ReportTabbedPageModel(IBaseReportData baseReportData, ISubReportTypeData subReportTypeData)
        {
            _baseReportData = baseReportData;
            _subReportTypeData = subReportTypeData;

            // Each handler is wrapped by GetTapCommand; Save and Submit run with validation on,
            // because bypassValidation defaults to false.
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            SubmitCommand = GetTapCommand(async () => await ExecuteSubmitCommand());
        }

        #region Implemetation of public methods

        public async Task ExecuteCloseCommand()
        {
            // This default is what runs when the report is read-only or unchanged, so those cases
            // go straight to the discard path without a prompt.
            var action = "Close Without Saving";

            if (!IsReadOnly)
            {
                if (HasChanges())
                {
                    if (HasSaveAndAddNewSupport())
                    {
                        // Returns the tapped button's text; a text that no case in
                        // HandleCloseCommandAction matches, such as Cancel, makes the close a
                        // no-op.
                        action = await DisplayActionSheet("Close", "Cancel", null, "Save & Close",
                            "Save & Add New", "Close Without Saving");
                    }
                    else
                    {
                        action = await DisplayActionSheet("Close", "Cancel", null, "Save & Close",
                            "Close Without Saving");
                    }
                }
                else
                {
                    // The toast is shown, but execution still falls through to the Close Without
                    // Saving path.
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
                }
            }
            else
            {
                Analytics.TrackEvent($"{ReportName} in Read Only Mode");
            }

            await HandleCloseCommandAction(action);
        }

        /// <summary>
        /// Returns true only when the server accepts the submission; every early exit returns
        /// false.
        /// </summary>
        public async Task<bool> ExecuteSubmitCommand(bool bypassValidation = false)
        {
            Analytics.TrackEvent($"{ReportName} Submit Tapped");

            // Checked before saving, so an offline submit attempt does not even persist local
            // changes.
            if (!ConnectivityManager.IsConnected || OfflineManager.IsOfflineMode)
            {
                InfoToastNotification(NotificationResources.InfoCannotSubmitReportWhileOffline);
                return false;
            }

            // A failed save, whether from permission or required fields, stops the submit before
            // the confirmation prompt.
            var saveResult = await ExecuteSaveCommand(bypassValidation);

            if (!saveResult)
                return false;

            if (!await DisplayConfirmation(NotificationResources.WarningTitle,
                NotificationResources.WarningEnterpriseRequiredFieldsMayExist, "Yes", "No")) return false;

            // Null on the first attempt; after the user picks a set it holds that id, which limits
            // the loop to at most two server calls.
            int? reviewSet = null;

            while (true)
            {
                DisplayLoading(LabelResources.Submitting);
                // Guid.Parse throws FormatException if ReportId is not a valid GUID string.
                var result = await _baseReportData.Submit(Guid.Parse(ReportModel.ReportId), reviewSet);
                DismissLoading();

                if (result.Success)
                {
                    // A Closed status means the report was completed outright; any other
                    // successful status is treated as sent for review.
                    SuccessToastNotification(result.ReportStatus == ReportStatus.Closed
                        ? NotificationResources.SuccessReportCompleted
                        : NotificationResources.SuccessReportSubmittedForReview);

                    // Updates the bound state on the UI thread and rebuilds the toolbar, so Save
                    // and Submit drop out now that IsReadOnly is true.
                    RunOnUiThread(() =>
                    {
                        IsReadOnly = true;
                        ReportModel.ReportStatus = result.ReportStatus;
                        SetupToolbarItems();
                    });
                    // Persists the new status without validation; this save's result is ignored
                    // and the method returns true regardless.
                    await ExecuteSaveCommand(true);
                    return true;
                }

                // Gives up when the server does not want a review set, offers none, or one was
                // already sent. Example: the first call fails with two sets offered, the user
                // picks one, and the second call also fails; reviewSet.HasValue is now true, so
                // the error is shown and the method returns false.
                if (!result.RequiresReviewSet ||
                    result.AvailableReviewSets.Count == 0 ||
                    reviewSet.HasValue)
                {
                    await DisplayAlert(NotificationResources.WarningTitle, result.ErrorMessage, "Ok");
                    return false;
                }

                // Each offered set becomes a pickable item; the chosen item's AutoCompleteObjectId
                // is sent as the review set on the next pass.
                var selections = result.AvailableReviewSets
                    .Select(p => new AutoCompleteObject(p.Value, p.Key, "")).ToArray();

                var page = RootNavigation.CreateAutoCompleteListPage(selections);
                page.Title = "Select a Review Level Set";
                var selectedItem = await page.OpenAndWaitSelection();

                if (selectedItem == null)
                {
                    // User cancelled, do nothing
                    return false;
                }

                reviewSet = selectedItem.AutoCompleteObjectId;
            }
        }

        /// <summary>
        /// The checks run in a fixed order: permission, then required fields (unless bypassed),
        /// then Sync only if HasChanges. Returns true even when nothing changed, so callers such as
        /// submit and Save &amp; Close can still go ahead.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand(bool bypassValidation = false)
        {
            Analytics.TrackEvent($"{ReportName} Save Tapped");

            if (!UserCanSave())
            {
                ErrorToastNotification(NotificationResources.ErrorNoPermissionsToSave);
                return false;
            }

            if (!bypassValidation)
            {
                var verifyFieldsMessage = VerifyRequiredFields();

                if (verifyFieldsMessage != null)
                {
                    await AlertNotificationAsync(NotificationResources.WarningTitle, verifyFieldsMessage);

                    return false;
                }
            }

            if (HasChanges())
            {
                DisplayLoading(LabelResources.Saving);
                // An exception from Sync propagates and skips DismissLoading here;
                // HandleCloseCommandAction catches it and dismisses the loading indicator.
                await Sync();
                IsSaved = true;
                DismissLoading();
                return true;
            }

            InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
            return true;
        }

        /// <summary>
        /// Close is always present. Save is added only when not read-only, and Submit additionally
        /// needs LoginData.HasReportSubmit and CanSubmit().
        /// </summary>
        public virtual void SetupToolbarItems()
        {
            var toolbarItems = new List<ToolbarItem>
            {
                new() { Text = "Close", Command = CloseCommand }
            };

            if (!IsReadOnly)
            {
                toolbarItems.Add(new()
                    { Text = "Save", Command = SaveCommand });

                if (LoginData.HasReportSubmit && CanSubmit())
                {
                    toolbarItems.Add(new()
                        { Text = "Submit", Command = SubmitCommand });
                }
            }

            ToolBarItemList = toolbarItems;
        }

        #endregion Implemetation of public methods

        protected void RaiseReportModelChanged()
        {
            ReportModelChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Registers the sub-report types first, so the visibility checks below see them. The main
        /// TPage tab comes first, followed by the section tabs in dictionary order, then any custom
        /// tabs, and the result is assigned as a new list.
        /// </summary>
        protected void SetFieldDefAndTabs<TPage, TPageModel>()
            where TPage : Page
            where TPageModel : BasePageModel
        {
            SetSubReportTypes();

            var tabPageList = new List<Page>();

            // Reuses the existing main tab if one is present; otherwise it resolves TPageModel
            // with this tabbed model as its context.
            var mainPage = TabPageList?.FirstOrDefault(x => x is TPage) ?? ResolvePageModel<TPageModel>(null, this);

            if (mainPage != null) tabPageList.Add(mainPage);

            var sectionPages = new Dictionary<SubReportType, Type>
            {
                {SubReportType.Contact, typeof(ContactListPage)},
                {SubReportType.Vehicle, typeof(VehicleListPage)},
                {SubReportType.Property, typeof(PropertyListPage)},
                {SubReportType.Digitalmedia, typeof(DigitalMediaListPage)},
                {SubReportType.Narrative, typeof(NarrativeDetailPage)}
            };
            
            var portalSystemSettingsData = SystemSettingsDataFactory();

            var enablePropertyTabOnMobileTabbedPages =
                portalSystemSettingsData.GetIndividualSystemSetting(null, "EnablePropertyTabOnMobileTabbedPages");
            // The Property tab is removed only on iOS 15 or later, when the setting exists and its
            // Data is "false" in any letter case. For example, "False" removes it, while null Data
            // or "true" keeps it.
            if (IsiOS() &&
                DeviceManager.Version.Major >= 15 &&
                enablePropertyTabOnMobileTabbedPages is not null)
            {
                if (enablePropertyTabOnMobileTabbedPages.Data?.ToUpper() == "FALSE")
                {
                    sectionPages.Remove(SubReportType.Property);
                }
            }

            foreach (var page in sectionPages)
            {
                // Matches on exact runtime type, so a page of a derived type will not be reused.
                var tabPage = TabPageList?.FirstOrDefault(x => x.GetType().Equals(page.Value));

                // Sections that are not visible for this report type and group are left out, even
                // if a page for them already existed.
                if (_subReportTypeData.IsSubReportVisible(page.Key, ReportType, ReportModel.GroupId))
                    tabPageList.Add(tabPage ?? GetSubReportPage(page.Key));
            }

            AddCustomTabs(tabPageList);
            TabPageList = tabPageList;
        }

        /// <summary>
        /// A hook that runs after the standard tabs are added and before TabPageList is assigned,
        /// so any added tabs arrive in the same change notification.
        /// </summary>
        protected virtual void AddCustomTabs(List<Page> tabPageList)
        {
        }

        /// <summary>
        /// Save &amp; Close bypasses validation while Save &amp; Add New validates. Save failures
        /// in both are caught and shown as an error toast, and any action not matched here does
        /// nothing.
        /// </summary>
        protected virtual async Task HandleCloseCommandAction(string action)
        {
            switch (action)
            {
                case "Save & Close":
                    {
                        try
                        {
                            Analytics.TrackEvent($"{ReportName} Save & Close Tapped");

                            var isSaved = await ExecuteSaveCommand(true);

                            if (isSaved) PopPageModel(ReportDto);
                        }
                        catch (Exception)
                        {
                            DismissLoading();
                            ErrorToastNotification(NotificationResources.ErrorFailedToSave);
                        }

                        break;
                    }

                case "Save & Add New":
                    {
                        try
                        {
                            Analytics.TrackEvent($"{ReportName} Save & Add New Tapped");

                            var isSaved = await ExecuteSaveCommand();
                            if (isSaved) await NewReport();
                        }
                        catch (Exception)
                        {
                            DismissLoading();
                            ErrorToastNotification(NotificationResources.ErrorFailedToSave);
                        }

                        break;
                    }
                case "Close Without Saving":
                    {
                        Analytics.TrackEvent($"{ReportName} Close Without Saving Tapped");

                        // Reached both by the user's choice and by the default action for
                        // read-only or unchanged reports.
                        await DiscardReportChanges();

                        break;
                    }
            }
        }

        /// <summary>
        /// A missing permission record allows saving; otherwise the user must be a creator or a
        /// writer in the report's group.
        /// </summary>
        protected virtual bool UserCanSave()
        {
            var permission = UserPermissionData.GetUserRolePermission(ModuleType, ReportModel.GroupId);
            return permission is null || permission.IsCreator || permission.IsWriter;
        }

        /// <summary>
        /// Returns whether the report should open read-only. showMessage is set only for Approved
        /// or Closed reports: true for an administrator, or for a supervisor on an Approved report.
        /// </summary>
        protected virtual bool SetIsReadOnly(out bool showMessage)
        {
            showMessage = false;
            if (ReportModel.ReportStatus == ReportStatus.Pending)
            {
                const string message = "Web Api returned a deprecated Report Status (0). Please contact your system Administrator.";
                Analytics.TrackEvent(message);

                // Not awaited, so evaluation continues while the alert is showing; the Pending
                // status itself does not make the report read-only.
                DisplayAlert(NotificationResources.WarningTitle, message, "OK");
            }

            var admin = UserPermissionData.UserIsGrantedRoleInGroup(RoleType.Administrator, ReportModel.GroupId);

            if (ReportModel.ReportStatus == ReportStatus.Approved || ReportModel.ReportStatus == ReportStatus.Closed)
            {
                Analytics.TrackEvent($"{ReportName} in Read Only Mode");
                showMessage = admin || ReportModel.ReportStatus == ReportStatus.Approved &&
                    UserPermissionData.UserIsGrantedRoleInGroup(RoleType.Supervisor, ReportModel.GroupId);

                return true;
            }

            // An open report is read-only only when the current user is not its officer and is
            // neither an administrator nor a supervisor in its group. For example, a supervisor
            // viewing another officer's draft gets false and can edit.
            return ReportModel.Officer.Id != CurrentUser.Id &&
                !admin && !UserPermissionData.UserIsGrantedRoleInGroup(RoleType.Supervisor, ReportModel.GroupId);
        }

        /// <summary>
        /// Sends the main sub-report type followed by the five section types, as ints, along with
        /// the report type and group.
        /// </summary>
        private void SetSubReportTypes()
        {
            var subReportTypes = new List<int>
            {
                (int) MainSubReportType,
                (int) SubReportType.Contact,
                (int) SubReportType.Vehicle,
                (int) SubReportType.Property,
                (int) SubReportType.Digitalmedia,
                (int) SubReportType.Narrative,
            };

            _subReportTypeData.SetSubReportTypes(subReportTypes, (int) ReportType, ReportModel.GroupId);
        }

        /// <summary>
        /// Called only with keys from the section dictionary, all of which are mapped here; any
        /// other value throws.
        /// </summary>
        private Page GetSubReportPage(SubReportType subReportType)
        {
            return subReportType switch
            {
                SubReportType.Contact => ResolvePageModel<ContactListPageModel>(null, this),
                SubReportType.Vehicle => ResolvePageModel<VehicleListPageModel>(null, this),
                SubReportType.Digitalmedia => ResolvePageModel<DigitalMediaListPageModel>(null, this),
                SubReportType.Narrative => ResolvePageModel<NarrativeDetailPageModel>(null, this),
                SubReportType.Property => ResolvePageModel<PropertyListPageModel>(null, this),
                _ => throw new InvalidOperationException($"{subReportType} is not supported"),
            };
        }
    }
}
