/*
 * Holds the cascading pickers of an incident file. Picking a type clears the specific and category
 * and reloads the specific list scoped to that type. Picking a specific clears the category and
 * reloads the category list. Every value is written straight into the parent tabbed page model's
 * IncidentFileModel, and every dropdown query is scoped by that model's property and department
 * GUIDs. The checklist page calls back into GetChecklistDropdowns and GetChecklistCount, and
 * writes the checklist as a separator-joined string that GetCheckedItems splits. Every member
 * casts PreviousPageModel to the tabbed page model, so it must be that type.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    /// <summary>
    /// The incident tab of an incident file: type, specific and category (each list scoped by the
    /// one before), the checklist of the specific, and the custom fields, edited in the tabbed
    /// page's IncidentFileModel.
    /// </summary>
    public class IncidentFileDetailPageModel : ITrakBasePageModel
    {
        /// <summary>
        /// The checklist is stored in the file as the ticked items joined by this separator.
        /// </summary>
        public const char ChecklistSeparator = ';';

        private readonly IDropdownData _dropdownData;
        private readonly IDesignFieldData _designFieldData;

        /// <summary>
        /// True only while the level above holds a value picked from a list, that is, one with a
        /// dropdown id. The layout binds each field's IsEnabled to these flags.
        /// </summary>
        private bool _enabledSpecific;
        private bool _enabledCategory;
        private string _checklistButtonText;

        public IncidentFileTabbedPageModel Parent => (IncidentFileTabbedPageModel)PreviousPageModel;

        public bool EnabledSpecific
        {
            get => _enabledSpecific;
            set { _enabledSpecific = value; RaisePropertyChanged(nameof(EnabledSpecific)); }
        }

        public bool EnabledCategory
        {
            get => _enabledCategory;
            set { _enabledCategory = value; RaisePropertyChanged(nameof(EnabledCategory)); }
        }

        public string ChecklistButtonText
        {
            get => _checklistButtonText;
            set { _checklistButtonText = value; RaisePropertyChanged(nameof(ChecklistButtonText)); }
        }

        public string Custom3FieldText { get; private set; }

        public string Custom4FieldText { get; private set; }

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> IncidentTypeList { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> SpecificList { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> CategoryList { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> Custom4List { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ICommand IncidentTypeSelectedCommand { get; }
        public ICommand SpecificSelectedCommand { get; }
        public ICommand CategorySelectedCommand { get; }
        public ICommand Custom4SelectedCommand { get; }
        public ICommand ChecklistCommand { get; }

        public IncidentFileDetailPageModel(IDropdownData dropdownData, IDesignFieldData designFieldData)
        {
            _dropdownData = dropdownData;
            _designFieldData = designFieldData;

            IncidentTypeSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteIncidentTypeSelectedCommand);
            SpecificSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteSpecificSelectedCommand);
            // Category and Custom4 have no lists below them, so picking one only stores the value.
            CategorySelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(x => Parent.IncidentFileModel.Category = x);
            Custom4SelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(x => Parent.IncidentFileModel.Custom4 = x);
            // Opens even when the file is read-only; the checklist page checks the tabbed page's
            // IsReadOnly before it toggles anything.
            ChecklistCommand = GetTapCommand(() => PushPageModel<IncidentFileChecklistPageModel>());
        }

        public void Init()
        {
            // The custom fields are captioned by the design fields the server set up.
            Custom3FieldText = _designFieldData.GetDesignField("Custom3", DesignRecordType.Part)?.FieldName ?? "Custom 3";
            Custom4FieldText = _designFieldData.GetDesignField("Custom4", DesignRecordType.Part)?.FieldName ?? "Custom 4";
            // Raised by hand because these properties have private setters that raise nothing.
            RaisePropertyChanged(nameof(Custom3FieldText));
            RaisePropertyChanged(nameof(Custom4FieldText));

            // Lists are loaded before the count, but neither step depends on the other.
            ReloadDropdowns();
            GetChecklistCount();
        }

        /// <summary>
        /// Reloads every list for the file's property; the tabbed page calls it when the property
        /// changes.
        /// </summary>
        public void ReloadDropdowns()
        {
            var model = Parent.IncidentFileModel;

            // The type and Custom4 lists take no parent id, so they depend only on the property
            // and department.
            IncidentTypeList.ReplaceRange(GetDropdowns("DetailedReportType"));
            Custom4List.ReplaceRange(GetDropdowns("DetailedReportCustom4"));

            // Specific and category are rebuilt from the values already stored. A stored type that
            // was typed in rather than picked has no id, so the specific list ends up empty and
            // disabled.
            LoadSpecificList(DropdownId(model.IncidentType));
            LoadCategoryList(DropdownId(model.Specific));
        }

        /// <summary>
        /// Shows on the checklist button how many items of the checklist are ticked.
        /// </summary>
        public void GetChecklistCount()
        {
            // Example: a Checklist of "A;;B;" splits to ["A","B"], giving "Checklist (2)".
            ChecklistButtonText = $"Checklist ({GetCheckedItems(Parent.IncidentFileModel.Checklist).Length})";
        }

        /// <summary>
        /// The checklist items of the file's specific, for the checklist page.
        /// </summary>
        public Dropdown[] GetChecklistDropdowns()
        {
            var specificId = DropdownId(Parent.IncidentFileModel.Specific);

            // With no picked specific, the checklist page gets no items. Otherwise items are
            // looked up under type "Specifics", scoped by the specific's id.
            return specificId == Guid.Empty
                ? new Dropdown[0]
                : GetDropdowns("Specifics", specificId).Select(x => x.Model).ToArray();
        }

        public static string[] GetCheckedItems(string checklist)
        {
            // A null checklist is read as empty, giving zero items. Empty entries between
            // separators are dropped.
            return (checklist ?? string.Empty).Split(new[] { ChecklistSeparator }, StringSplitOptions.RemoveEmptyEntries);
        }

        private void ExecuteIncidentTypeSelectedCommand(AutoCompleteObject<Dropdown> incidentType)
        {
            var model = Parent.IncidentFileModel;

            model.IncidentType = incidentType;
            // The specific and category depend on the type, so they are reset; otherwise a pick
            // from the previous type would remain.
            model.Specific = AutoCompleteObject.Default;
            model.Category = AutoCompleteObject.Default;

            LoadSpecificList(DropdownId(incidentType));
            // The category list is emptied and disabled because the specific was just reset.
            LoadCategoryList(Guid.Empty);
        }

        private void ExecuteSpecificSelectedCommand(AutoCompleteObject<Dropdown> specific)
        {
            Parent.IncidentFileModel.Specific = specific;
            Parent.IncidentFileModel.Category = AutoCompleteObject.Default;

            LoadCategoryList(DropdownId(specific));
        }

        private void LoadSpecificList(Guid incidentTypeId)
        {
            // Set first, because the next line reads this property to choose between a query and
            // an empty list.
            EnabledSpecific = incidentTypeId != Guid.Empty;
            SpecificList.ReplaceRange(EnabledSpecific ? GetDropdowns("Specific", incidentTypeId).ToList() : new System.Collections.Generic.List<AutoCompleteObject<Dropdown>>());
        }

        private void LoadCategoryList(Guid specificId)
        {
            EnabledCategory = specificId != Guid.Empty;
            CategoryList.ReplaceRange(EnabledCategory ? GetDropdowns("Category", specificId).ToList() : new System.Collections.Generic.List<AutoCompleteObject<Dropdown>>());
        }

        private IOrderedEnumerable<AutoCompleteObject<Dropdown>> GetDropdowns(string type, Guid? parentId = null)
        {
            var model = Parent.IncidentFileModel;

            // Each dropdown is wrapped with its Value as display text, the dropdown itself as
            // model and its id as a string, then sorted by display text so every list is
            // alphabetical.
            return _dropdownData.GetByType(type, model.PropertyGUID, model.DepartmentGUID, parentId)
                .Select(x => new AutoCompleteObject<Dropdown>(x.Value, -1, x, x.Id.ToString()))
                .OrderBy(x => x.AutoCompleteObjectText);
        }

        /// <summary>
        /// The id of a value picked from a list; typed text and an empty choice have none.
        /// </summary>
        private static Guid DropdownId(AutoCompleteObject value)
        {
            // Callers treat Guid.Empty as "nothing picked". It disables the level below and yields
            // an empty checklist.
            return (value as AutoCompleteObject<Dropdown>)?.Model?.Id ?? Guid.Empty;
        }
    }
}
