/*
 * Edits a report's narrative inside a report tabbed page, working on a clone of one version while
 * the list of versions lives on the parent's report model. Init sets the group, the tab label and
 * the versioning flag, then chooses the working copy: a clone of the newest version, an empty
 * narrative when the report is read-only, or a new version that is also added to the list. Saving
 * checks required fields, copies the working text onto the newest stored version, writes it to the
 * offline sync table and asks the parent to sync. Leaving the page with unsaved changes saves
 * automatically. Group or report model change events repeat the setup.
 */
using System;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using TELRETIA.Common.Extensions;
using Common.Mobile.Forms.Base;
using TELRETIA.Mobile.Core.Services;
using Microsoft.AppCenter.Analytics;
using System.Text;
using System.Linq;
using TalroNor.Mobile.Resources;
using TalroNor.Mobile.Forms.Util;

namespace TalroNor.Mobile.Forms.PageModels
{
	public class NarrativeDetailPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler
	{
		private readonly IFieldDefFieldData _fieldDefData;
		private readonly ISystemSettingsData _systemSettingsData;
		private readonly IUserData _userData;
		private readonly ISubReportTypeData _subReportTypeData;
		private readonly ICacheManager _cacheManager;

        /// <summary>
        /// Stays -1 until Init reads the group from the parent's report model.
        /// </summary>
        private int _groupId = -1;
        private bool _allowVersioning = false;
        private ReportNarrativeModel _currentReportNarrative;
        private string _narrativeTabName;

		public IReportModel ReportModel => Parent.ReportModel;

		public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.Narrative;

		public IReportTabbedPageModel Parent => PreviousPageModel as IReportTabbedPageModel;

        public int GroupId
        {
            get { return _groupId; }
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged(nameof(GroupId));
                }
            }
        }

        public bool AllowVersioning
        {
            get { return _allowVersioning; }
            set
            {
                // Raises a change on every assignment, even when the value is the same.
                _allowVersioning = value;
                RaisePropertyChanged(nameof(AllowVersioning));
            }
        }

		public ReportNarrativeModel CurrentReportNarrative
		{
			get { return _currentReportNarrative; }
			set
			{
				// Null assignments are ignored, so the previous working copy is kept.
				if (value != null)
				{
                    _currentReportNarrative = value;
                	RaisePropertyChanged(nameof(CurrentReportNarrative));
				}
			}
		}

        /// <summary>
        /// This is the parent report model's own collection, so Add and the flags set in Init
        /// change the report model directly.
        /// </summary>
        public ObservableRangeCollection<ReportNarrativeModel> NarrativeVersionList => Parent.ReportModel.ReportNarratives;

        public string NarrativeTabName
        {
            get { return _narrativeTabName; }
            set
            {
                if (_narrativeTabName != value)
                {
                    _narrativeTabName = value;
                    RaisePropertyChanged(nameof(NarrativeTabName));
                }
            }
        }

        public string NarrativeFullTabString { get; set; }

		public ICommand SaveCommand { get; private set; }

		public NarrativeDetailPageModel(
			IFieldDefFieldData fieldDefData,
			ISubReportTypeData subReportTypeData,
			ISystemSettingsData systemSettingsData,
			IUserData userData,
			ICacheManager cacheManager)
		{
			_fieldDefData = fieldDefData;
			_subReportTypeData = subReportTypeData;
			_systemSettingsData = systemSettingsData;
			_userData = userData;
			_cacheManager = cacheManager;
			SaveCommand = GetTapCommand(async () => await ExecuteSaveNarrativeCommand());
		}

		public void Init()
		{
			SetGroupIdAndTabName();
			SetAllowVersioning();
			ReportNarrativeModel narrativeVersion;
			if (NarrativeVersionList.Count > 0)
			{
				// The newest version is chosen by RecordDate and flagged as latest on the stored
				// item, and the flag is cleared when the report is read-only. The view edits a
				// clone, so the stored item is not touched until ApplyChanges.
				narrativeVersion = NarrativeVersionList.OrderByDescending(n => n.RecordDate).First();
				narrativeVersion.IsLatestNarrativeVersion = true;
				if(Parent.IsReadOnly)
				{
					narrativeVersion.IsLatestNarrativeVersion = false;
				}
				CurrentReportNarrative = narrativeVersion.Clone();
			}
			else if (Parent.IsReadOnly)
			{
				AllowVersioning = false;
				CurrentReportNarrative = new ReportNarrativeModel()
				{
					Narrative = string.Empty,
					IsLatestNarrativeVersion = false,
				};
			}
            else
			{
				// The list gets a clone and the view edits the original, so the two are separate
				// objects from the start.
				narrativeVersion = SetNewReportNarrative();
				NarrativeVersionList.Add(narrativeVersion.Clone());
				CurrentReportNarrative = narrativeVersion;
			}
		}

		public async Task ExecuteSaveNarrativeCommand()
		{
			Analytics.TrackEvent("Report Narrative Save Tapped");
			// Returns null when nothing is missing; otherwise it returns a header line followed by
			// one line for each missing field name.
			var missingFieldMessage = VerifyRequiredFields();
			if(!string.IsNullOrWhiteSpace(missingFieldMessage))
			{ 
				await AlertNotificationAsync(NotificationResources.WarningTitle, missingFieldMessage);
				return;
			}
			DisplayLoading(LabelResources.Saving);
			// The text is stored before Parent.Sync runs, so the sync sees the saved narrative.
			await UpdateInsertNarrative();
			await Parent.Sync(true);
			DismissLoading();
		}

		public bool HasChanges()
		{
			if (NarrativeVersionList != null && NarrativeVersionList.Count > 0)
			{
				// Compares only the narrative text of the newest version, ordered by RecordDate,
				// with the working copy.
				ReportNarrativeModel currentNarrativeVersion = NarrativeVersionList.OrderByDescending(n => n.RecordDate).First();
				return currentNarrativeVersion?.Narrative != CurrentReportNarrative?.Narrative ? true : false;
			}
			return false;
		}

		public void OnAppearing()
		{
		}

		/// <summary>
		/// Saves only when the report is editable and the text differs from the newest stored
		/// version.
		/// </summary>
		public async void OnDisappearing()
		{
			if (!Parent.IsReadOnly && HasChanges())
			{
				await ExecuteSaveNarrativeCommand();
			}
		}

		public ReportNarrativeModel ApplyChanges()
		{
				// Picks the newest version by the string form of its date and copies the working
				// text and recorder name onto it; an empty list returns null.
				var existing = NarrativeVersionList.OrderByDescending(n => n.RecordDateString).FirstOrDefault();
				if (existing != null)
				{
					existing.Narrative = CurrentReportNarrative.Narrative;
					existing.RecorderFullName = CurrentReportNarrative.RecorderFullName;
				}
				return existing;
		}

		private void SetGroupIdAndTabName()
		{
			GroupId = Parent.ReportModel.GroupId;
			// Any earlier subscription is removed first, so each handler stays attached once even
			// though HandleGroupChanged calls this again.
			Parent.ReportModel.GroupChanged -= HandleGroupChanged;
			Parent.ReportModel.GroupChanged += HandleGroupChanged;
			Parent.ReportModelChanged -= HandleReportModelChanged;
			Parent.ReportModelChanged += HandleReportModelChanged;
			// Falls back to the default "Narrative" sub report type when the cache lookup returns
			// null.
			var subReportType = _subReportTypeData.GetSubReportTypeByIdFromCache(1008, (int)Parent.ReportModel.ReportType, GroupId) ?? _subReportTypeData.DefaultSubReportType("Narrative");
			// Phone labels longer than 12 characters become the first 9 characters plus "..." (12
			// in total); other labels longer than 18 become 15 plus "...". For example, "Incident
			// Narrative Details" shows as "Incident ..." on a phone. The full text is kept in
			// NarrativeFullTabString.
			if (Device.Idiom == TargetIdiom.Phone && subReportType.CustomLabel.Length > 12)
			{
				NarrativeTabName = subReportType.CustomLabel.Substring(0, 9) + "...";
			}
			else if (subReportType.CustomLabel.Length > 18)
			{
				NarrativeTabName = subReportType.CustomLabel.Substring(0, 15) + "...";
			}
			else
			{
				NarrativeTabName = subReportType.CustomLabel;
			}
			NarrativeFullTabString = subReportType.CustomLabel;
		}
		private void SetAllowVersioning()
		{
			var setting = _systemSettingsData.GetIndividualSystemSetting(GroupId, "NarrativeVersioning");
			if(setting != null)
			{
				// A missing setting leaves the current value; a value that does not parse as a
				// boolean gives false.
				AllowVersioning = bool.TryParse(setting.Data, out var allowVersioning) && allowVersioning;
			}
		}

		private void HandleReportModelChanged(object sender, EventArgs e)
		{
            // Init subscribes again through SetGroupIdAndTabName, which removes an earlier
            // subscription first, so the handler stays attached once.
            Parent.ReportModelChanged -= HandleReportModelChanged;
            Init();
			// NarrativeVersionList reads through the parent's current ReportModel, so this
			// notification makes the view bind to the new report's list.
			RaisePropertyChanged(nameof(NarrativeVersionList));
		}

        private void HandleGroupChanged(object sender, EventArgs e)
		{
			SetGroupIdAndTabName();
			SetAllowVersioning();
		}

		private string VerifyRequiredFields()
		{
			var missingRequiredField = false;
			var requiredFieldsBuilder = new StringBuilder();
			requiredFieldsBuilder.AppendLine("The following are required:");
			//Version
			var version = _fieldDefData.GetMobileFieldConfigByIdFromCache("ddlVersion", FieldDefPageId, GroupId, "Version");
			var narrativeText = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbNarrativeEditBox", FieldDefPageId, GroupId, "Narrative");
			// The version field counts as missing only when no version exists yet.
			if (_fieldDefData.CanValidateField(version) && NarrativeVersionList.Count < 1)
			{
				requiredFieldsBuilder.AppendLine(version.Name);
				missingRequiredField = true;
			}
			if (_fieldDefData.CanValidateField(narrativeText))
			{
				if (string.IsNullOrWhiteSpace(CurrentReportNarrative?.Narrative))
				{
					requiredFieldsBuilder.AppendLine(narrativeText.Name);
					missingRequiredField = true;
				}
			}
			if (missingRequiredField)
			{
				return requiredFieldsBuilder.ToString();
			}
			return null;
		}

		private ReportNarrativeModel SetNewReportNarrative(string narrative = null)
		{
			var user = _userData.GetPerson();
			var reportNarrative = new ReportNarrativeModel
			{
				IsInactive = false,
				RecordDate = DateTime.Now,
				Recorder = ZenmerelMobileSession.CurrentUserId,
				RecorderFullName = user.FirstName + " " + user.LastName,
				RecorderLastName = user.LastName,
				NarrativeVersion = 1,
				ReportId = ReportModel.ReportId,
				Narrative = string.Empty,
				ReferenceId = SequentialGuid.NewGuid(),
				IsLatestNarrativeVersion = true
			};
			if (!Parent.IsReadOnly)
			{
				reportNarrative.IsLatestNarrativeVersion = true;
			}
			// AllowVersioning has already been read by SetAllowVersioning earlier in Init, so the
			// flag reflects the current group.
			if (AllowVersioning)
			{
				reportNarrative.NarrativeVersionText = GetNarrativeVersionText(reportNarrative);
			}
			if (!string.IsNullOrWhiteSpace(narrative))
			{
				reportNarrative.Narrative = narrative;
			}
			return reportNarrative;
		}

		private string GetNarrativeVersionText(ReportNarrativeModel reportNarrative)
		{
			var overrideSetting = _systemSettingsData.GetIndividualSystemSetting(GroupId, "DateFormatOverride");
			// Gives text such as "Version  1 - <short date> : LastName" (two spaces after
			// Version). "d" is the current culture's short date pattern; a non-empty
			// DateFormatOverride setting replaces it as the format string.
			var narrativeVersion = "Version  " + reportNarrative.NarrativeVersion.ToString() + " - " + reportNarrative.RecordDate.ToString("d") + " : " + reportNarrative.RecorderLastName;
			if (!string.IsNullOrEmpty(overrideSetting?.Data))
			{
				narrativeVersion = "Version  " + reportNarrative.NarrativeVersion.ToString() + " - " + reportNarrative.RecordDate.ToString(overrideSetting.Data) + " : " + reportNarrative.RecorderLastName;
			}
			return narrativeVersion;
		}

		private async Task UpdateInsertNarrative()
		{
			var existing = ApplyChanges();
				//Check To Make Sure The Narrative Is NOT empty
				var convertedNarrative = existing?.ToReportNarrativeDto();
				// Nothing is written when there is no stored version or its narrative is empty.
				if (convertedNarrative != null && !string.IsNullOrEmpty(convertedNarrative.Narrative))
				{
					// new Guid throws a FormatException if ReportId is not in a GUID format.
					convertedNarrative.ReportId = new Guid(Parent.ReportModel.ReportId);
					var table = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.Report.ReportNarrative>();
					await table.InsertOrUpdateAsync(convertedNarrative);

					// The stored version takes the identifier from the written record, and the
					// working copy is refreshed from it.
					existing.Id = convertedNarrative.ReportNarrativeId;
					CurrentReportNarrative = existing.Clone();
				}
		}
	}
}
