/*
 * Runs a modal form attached to a guard tour checkpoint. Init loads the form definition and any
 * data already saved for this patrol checkpoint, builds one field model per form field, then
 * decides read-only mode and builds the toolbar. Save checks required fields and whether anything
 * changed. It then writes each field to the sync tables: existing records are updated, new ones
 * are inserted with a patrol link record, and media goes last. When the patrol is neither Complete
 * nor Incomplete, Save syncs through the patrol page model three levels up and reloads the stored
 * records. Close compares current values with the loaded records, so Init must run before either
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Melberel.DataSync.Client;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Portable.DTO.GuardTour;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Common.Mobile.Core.Utilities;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class DynamicFormDetailPageModel : TalroNorBasePageModel, IDynamicFormDetailPageModel
    {
        private readonly IGuardTourData _guardTourData;
        private string _dynamicFormTitle;
        /// <summary>
        /// Starts as an empty collection so that Init can fill it with ReplaceRange without
        /// creating a new instance.
        /// </summary>
        private ObservableRangeCollection<DynamicFormFieldModel> _dynamicFormFields = new ObservableRangeCollection<DynamicFormFieldModel>();
        private bool _isReadOnly;
        /// <summary>
        /// Empty until SetupToolbarItems runs at the end of Init.
        /// </summary>
        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();


        public string DynamicFormTitle
        {
            get => _dynamicFormTitle;
            set
            {
                // Skips the change notification when the same title is assigned again.
                if (Equals(_dynamicFormTitle, value)) return;
                _dynamicFormTitle = value;
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<DynamicFormFieldModel> DynamicFormFields
        {
            get => _dynamicFormFields;
            // Unlike the other setters, this one raises PropertyChanged on every assignment, even
            // when the same instance is assigned.
            set { _dynamicFormFields = value; RaisePropertyChanged(); }
        }
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged();
                }
            }
        }
        public IList<ToolbarItem> ToolBarItemList
        {
            get => _toolBarItemList;
            set
            {
                if (Equals(_toolBarItemList, value)) return;
                _toolBarItemList = value;
                RaisePropertyChanged();
            }
        }

        public DynamicForm DynamicForm { get; private set; }
        public GuardTourCheckpointModel GuardTourCheckpointModel { get; private set; }
        /// <summary>
        /// The cast throws InvalidCastException if the previous page model is of any other type, so
        /// this page must be pushed from the form list page.
        /// </summary>
        public DynamicFormListPageModel Parent => (DynamicFormListPageModel)PreviousPageModel;
        /// <summary>
        /// Walks three page models up to the patrol on every access, so it always reflects whatever
        /// patrol that ancestor holds at the time.
        /// </summary>
        public int GuardTourPatrolId => Parent.Parent.Parent.GuardTourPatrol.GuardTourPatrolId;
        public ICommand SaveCommand { get; private set; }
       
        public DynamicFormDetailPageModel(IGuardTourData guardTourData)
        {
            _guardTourData = guardTourData;

            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
        }

        public void Init(GuardTourCheckpointModel checkpoint)
        {
            Analytics.TrackEvent("Guard Tour Dynamic Form Opened");
            GuardTourCheckpointModel = checkpoint;
            // Reading Value throws if the checkpoint has no selected location form, so Init needs
            // a checkpoint with SelectedLocationDynamicFormId set.
            DynamicForm = _guardTourData.GetGuardTourScheduledCheckpointDynamicFormByLocationDynamicFormId(checkpoint.SelectedLocationDynamicFormId.Value);
            if (DynamicForm != null)
            {
                DynamicFormTitle = DynamicForm.Title;
                // Fields are sorted by Order and built into a plain list first, so that
                // ReplaceRange adds them to the bound collection in one step.
                var list = DynamicForm.Fields.OrderBy(d => d.Order).Select(d => new DynamicFormFieldModel
                {
                    DynamicFormField = d
                }).ToList();
                foreach (var field in list)
                {
                    // The lookup is keyed on patrol, checkpoint, location form and field. A null
                    // result means nothing has been saved yet, so DynamicFormData stays null and
                    // Save later takes the insert path for this field.
                    var data = _guardTourData.GetDynamicFormDataByGuardTourPatrolId(GuardTourPatrolId,
                        checkpoint.Checkpoint.GuardTourPatrolCheckpointId,
                        checkpoint.SelectedLocationDynamicFormId.Value,
                        field.DynamicFormField.DynamicFormFieldId);
                    if (data != null)
                    {
                        field.DynamicFormData = data;
                        // The field's text starts equal to the stored text, so HasChanges reports
                        // no change until the user edits something.
                        field.DataText = field.DynamicFormData.DataText;
                        if (field.DynamicFormField.FieldType == TELRETIA.Common.Enums.DynamicFormFieldType.DigitalMedia)
                        {
                            //procure by images
                            var media = _guardTourData.GetDynamicFormDataDigitalMedia(data.DynamicFormDataId);
                            // Media is loaded only for DigitalMedia fields that already have a
                            // saved data record, because it is fetched by that record's id.
                            field.DynamicFormDataDigitalMedia.AddRange(media);
                        }
                    }
                }
                DynamicFormFields.ReplaceRange(list);
            }
            else
            {
                ErrorToastNotification("Form not found");
                // Execution continues after the pop, so read-only state and toolbar items are
                // still set for a form that was not found.
                PopModalPageModel(null);
            }
            // Read-only is decided from the patrol's stored status, and the toolbar built next
            // depends on it.
            IsReadOnly = SetIsReadOnly();
            if (IsReadOnly)
            {
                Analytics.TrackEvent("Guard Tour Dynamic Form in Read Only Mode");
            }

            SetupToolbarItems();
        }
        public async Task ExecuteCloseCommand()
        {
            // With nothing changed, the page closes at once and hands the loaded form back to the
            // previous page model.
            if (!HasChanges())
            {
                PopModalPageModel(DynamicForm);
                return;
            }
            // On a required form with a required field left empty, the warning about not
            // completing the checkpoint replaces the generic discard prompt. Choosing Keep Editing
            // returns and leaves the page open.
            if (DynamicForm.IsRequired)
            {
                var errorMessage = VerifyRequiredFields();
                if (errorMessage != null)
                {
                    if (await DisplayDiscardChanges(NotificationResources.WarningTitle,
                        NotificationResources.WarningUnableToCompleteCheckpointFormIsRequired, "Discard", "Keep Editing"))
                    {
                        PopModalPageModel(DynamicForm);
                    }
                    return;
                }
            }
            // HasChanges is evaluated again here, which re-reads stored media for DigitalMedia
            // fields.
            if (HasChanges())
            {
                if (await DisplayDiscardChanges(NotificationResources.ConfirmationLoseChangesTitle,
                    NotificationResources.ConfirmationLoseChanges, "Discard", "Keep Editing"))
                {
                    PopModalPageModel(DynamicForm);
                }
            }
            else
            {
                PopModalPageModel(DynamicForm);
            }
        }
        public async Task ExecuteSaveCommand()
        {
            //test for any required fields!
            string errorMessage = VerifyRequiredFields();
            // Validation runs before the change check, so a form with missing required fields
            // shows the warning even when nothing was edited.
            if (errorMessage != null)
            {
                await AlertNotificationAsync(NotificationResources.WarningTitle, errorMessage);
                return;
            }

            if (!HasChanges())
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
                return;
            }
            Analytics.TrackEvent("Guard Tour Dynamic Form Save Tapped");
            // The three sync tables are fetched once and shared by every field in the loop.
            var dynamicFormDataTable = _guardTourData.GetSyncTable<DynamicFormData>();
            var guardTourPatrolFormDataTable = _guardTourData.GetSyncTable<GuardTourPatrolDynamicFormData>();
            var dynamicFormDataDigitalMedia = _guardTourData.GetSyncTable<DynamicFormDataDigitalMedia>();
            var hasErrors = false;
            // Starts from false and comes back true if any field failed to save. A failed field
            // does not stop the remaining fields from being saved.
            hasErrors = await ProcessDynamicFormFields(dynamicFormDataTable, guardTourPatrolFormDataTable, dynamicFormDataDigitalMedia, hasErrors);
            // Only patrols that are neither Complete nor Incomplete are synced here. RefreshData
            // then reloads the stored records, and no success toast is shown on this path.
            if (Parent.Parent.Parent.GuardTourPatrol.GuardPatrolStatusId != (int)TELRETIA.Common.Enums.GuardTourPatrolStatus.Complete
                && Parent.Parent.Parent.GuardTourPatrol.GuardPatrolStatusId != (int)TELRETIA.Common.Enums.GuardTourPatrolStatus.Incomplete)
            {
                await Parent.Parent.Parent.Sync();
                RefreshData();
            }
            else if(!hasErrors)
            {
                // Reached only for Complete or Incomplete patrols, and only when every field saved
                // without an exception.
                SuccessToastNotification("Form saved successfully");
            }
        }

        /// <summary>
        /// Setup toolbar items
        /// </summary>
        private void SetupToolbarItems()
        {
            var toolbarItems = new List<ToolbarItem>()
            {
                new ToolbarItem()
                {
                    Text = "Close",
                    Command = CloseCommand
                }
            };
            // Close is always added. Save is added only when the form is editable.
            if (!IsReadOnly)
            {
                //save is only shown if form is editable
                toolbarItems.Add(new ToolbarItem()
                {
                    Text = "Save",
                    Command = SaveCommand
                });
            }
            // A new list instance is assigned, so the reference comparison in the setter fails and
            // PropertyChanged fires for the toolbar binding.
            ToolBarItemList = toolbarItems;
        }
           
        private bool SetIsReadOnly()
        {
            // The patrol is re-read from the data store by ReferenceId rather than using the
            // in-memory status object.
            var gp = _guardTourData.GetGuardTourPatrolByReference(Parent.Parent.Parent.GuardTourPatrol.ReferenceId);
            return gp.GuardPatrolStatusId == (int) TELRETIA.Common.Enums.GuardTourPatrolStatus.Incomplete;// Completed is ok to update as part of a resync
        }

        private async Task<bool> ProcessDynamicFormFields(IDataSyncTable<DynamicFormData> dynamicFormDataTable, IDataSyncTable<GuardTourPatrolDynamicFormData> guardTourPatrolFormDataTable, IDataSyncTable<DynamicFormDataDigitalMedia> dynamicFormDataDigitalMedia, bool hasErrors)
        {
            foreach (var field in DynamicFormFields)
            {
                // Before saving, DataText is set from the control state. For example, a checked
                // checkbox becomes "True", and a radio button with option id 7 selected becomes
                // that option's Value. If no option id matches, for instance when the selected id
                // is 0, DataText becomes null.
                switch (field.DynamicFormField.FieldType)
                {
                    case TELRETIA.Common.Enums.DynamicFormFieldType.Checkbox:
                        field.DataText = field.IsData ? bool.TrueString : bool.FalseString;
                        break;
                    case TELRETIA.Common.Enums.DynamicFormFieldType.Dropdown:
                    case TELRETIA.Common.Enums.DynamicFormFieldType.RadioButton:
                        field.DataText = field.DynamicFormField.DropdownValues.FirstOrDefault(d => d.DynamicFormFieldDropdownValueId == field.SelectedDynamicFormFieldId)?.Value;
                        break;
                }
                try
                {
                    // When DynamicFormData is null, the null-conditional comparison is false, so
                    // fields never saved before go to the insert path.
                    if (field.DynamicFormData?.DynamicFormDataId > 0)
                    {
                        await UpdateDynamicFormData(dynamicFormDataTable, field);
                    }
                    else
                    {
                        await InsertDynaicFormDataAndGuardTourPatrolForm(dynamicFormDataTable, guardTourPatrolFormDataTable, field);
                    }
                    // Media runs after the insert so that DynamicFormData is already set.
                    // DigitalMedia is not a text type, so a new DigitalMedia field is always
                    // inserted and gets its record before the media loop reads its id.
                    await InsertUpdateDynamicFormDataDigitalMedia(dynamicFormDataDigitalMedia, field);
                }
                catch (Exception ex)
                {
                    // An exception on one field is logged and shown as a toast naming the field
                    // label, and the loop moves on to the next field.
                    hasErrors = true;
                    Logger.Log(new Exception("Error saving form data for field " + field.DynamicFormField.Label, ex));
                    ErrorToastNotification("Error saving form data for field " + field.DynamicFormField.Label);
                }
            }

            return hasErrors;
        }

        private static async Task InsertUpdateDynamicFormDataDigitalMedia(IDataSyncTable<DynamicFormDataDigitalMedia> dynamicFormDataDigitalMedia,
            DynamicFormFieldModel field)
        {
            if (field.DynamicFormField.FieldType == TELRETIA.Common.Enums.DynamicFormFieldType.DigitalMedia)
            {
                foreach (var media in field.DynamicFormDataDigitalMedia)
                {
                    // ParentId is the string form of the parent data record's id, which is set
                    // after an insert.
                    media.ParentId = field.DynamicFormData.DynamicFormDataId.ToString(); // always set it in case it is new data!
                    // A DigitalMediaId of Guid.Empty marks media not yet stored, so it is
                    // inserted. Any other id is updated in place.
                    if (media.DigitalMediaId == Guid.Empty)
                    {
                        await dynamicFormDataDigitalMedia.InsertAsync(media);
                    }
                    else
                    {
                        await dynamicFormDataDigitalMedia.UpdateAsync(media);
                    }
                }
            }
        }

        private static async Task UpdateDynamicFormData(IDataSyncTable<DynamicFormData> dynamicFormDataTable,
            DynamicFormFieldModel field)
        {
            field.DynamicFormData.DataText = field.DataText;
            // The dropdown value id is written only when a selection exists. With
            // SelectedDynamicFormFieldId at 0, the stored value id is left as it was while
            // DataText is still overwritten.
            if (field.SelectedDynamicFormFieldId > 0)
            {
                field.DynamicFormData.DynamicFormFieldDropdownValueId = field.SelectedDynamicFormFieldId;
            }
            var model = field.DynamicFormData;
            await dynamicFormDataTable.UpdateAsync(model);
        }

        private async Task InsertDynaicFormDataAndGuardTourPatrolForm(IDataSyncTable<DynamicFormData> dynamicFormDataTable,
            IDataSyncTable<GuardTourPatrolDynamicFormData> guardTourPatrolFormDataTable, DynamicFormFieldModel field)
        {
            // Non-text fields are always inserted, while Text and Textarea fields are inserted
            // only when they hold text. For example, an untouched Text field with "" creates no
            // record, but an unchecked Checkbox with "False" does.
            if ((field.DynamicFormField.FieldType != TELRETIA.Common.Enums.DynamicFormFieldType.Text &&
                field.DynamicFormField.FieldType != TELRETIA.Common.Enums.DynamicFormFieldType.Textarea) ||
                !string.IsNullOrEmpty(field.DataText))
            {
                var model = new DynamicFormData
                {
                    DynamicFormId = field.DynamicFormField.DynamicFormId,
                    DynamicFormFieldId = field.DynamicFormField.DynamicFormFieldId,
                    FieldType = field.DynamicFormField.FieldType, //need to store field type in dynamic form data because form field could get updated later
                    DataText = field.DataText,
                    Recorder = ZenmerelMobileSession.CurrentUserId,
                    RecordDate = DateTime.UtcNow,
                    IsInactive = false
                };
                // An id of 0 or less means no option was chosen, so no dropdown value id is
                // stored.
                if (field.SelectedDynamicFormFieldId > 0)
                {
                    model.DynamicFormFieldDropdownValueId = field.SelectedDynamicFormFieldId;
                }
                await dynamicFormDataTable.InsertAsync(model);
                // Keeping the inserted record on the field makes later saves take the update path
                // and gives HasChanges a baseline to compare against.
                field.DynamicFormData = model;
                // The link record takes model.DynamicFormDataId as it stands after InsertAsync. It
                // ties the data to this patrol, checkpoint and location form, which is the key
                // Init uses to find it again.
                var guardTourPatrolFormData = new GuardTourPatrolDynamicFormData
                {
                    GuardTourPatrolId = GuardTourPatrolId,
                    GuardTourPatrolCheckpointId = GuardTourCheckpointModel.Checkpoint.GuardTourPatrolCheckpointId,
                    DynamicFormDataId = model.DynamicFormDataId,
                    LocationDynamicFormId = GuardTourCheckpointModel.SelectedLocationDynamicFormId.Value,
                    DynamicFormFieldId = model.DynamicFormFieldId
                };
                await guardTourPatrolFormDataTable.InsertAsync(guardTourPatrolFormData);
            }
        }

        private bool HasChanges()
        {
            var retval = DynamicFormFields.Any(x =>
            {
                // With no saved record, the stored text counts as null, so any non-null DataText
                // counts as a change.
                if (x.DataText != x.DynamicFormData?.DataText)
                    return true;

                // DataText for a checkbox is only normalised during save, so a toggle shows up
                // here. For example, with stored "False", IsData true and DataText still "False",
                // the checkbox counts as changed.
                if (x.DynamicFormField.FieldType == TELRETIA.Common.Enums.DynamicFormFieldType.Checkbox &&
                        x.DataText != (x.IsData ? bool.TrueString : bool.FalseString))
                    return true;

                // A radio selection counts as changed when an option is chosen and it differs from
                // the stored dropdown value id, including when there is no stored record.
                if (x.DynamicFormField.FieldType == TELRETIA.Common.Enums.DynamicFormFieldType.RadioButton &&
                        x.SelectedDynamicFormFieldId > 0 &&
                        x.SelectedDynamicFormFieldId != x.DynamicFormData?.DynamicFormFieldDropdownValueId)
                    return true;

                return false;
            });
            if (!retval)
            {
                // The media check runs only when the first pass found nothing, because it queries
                // the store for each saved DigitalMedia field.
                retval = DynamicFormFields.Any(x =>
                {
                    if (x.DynamicFormField.FieldType == TELRETIA.Common.Enums.DynamicFormFieldType.DigitalMedia)
                    {
                        if (x.DynamicFormData?.DynamicFormDataId > 0)
                        {
                            //procure existing media then test to see
                            var existing =
                                _guardTourData.GetDynamicFormDataDigitalMedia(x.DynamicFormData.DynamicFormDataId);
                            // A different item count is a change. With equal counts, the field
                            // counts as changed if any current item has no equal item among the
                            // stored ones.
                            if (existing.Count != x.DynamicFormDataDigitalMedia.Count)
                            {
                                return true;
                            }
                            else
                            {
                                return x.DynamicFormDataDigitalMedia.Any(p => !existing.Any(e => e.Equals(p)));
                            }
                        }
                    }
                    return false;
                });
            }
            return retval;
        }

        private string VerifyRequiredFields()
        {
            // The &= accumulation evaluates every required field, so the message lists all missing
            // labels rather than only the first.
            var isGood = true;
            var errorMessage = new StringBuilder();
            errorMessage.AppendLine("The following are required:");
            foreach (var field in DynamicFormFields)
            {
                if (field.DynamicFormField.IsRequired)
                {
                    // Checkbox fields have no case here, so a required checkbox never fails this
                    // check.
                    switch (field.DynamicFormField.FieldType)
                    {
                        case TELRETIA.Common.Enums.DynamicFormFieldType.Text:
                        case TELRETIA.Common.Enums.DynamicFormFieldType.Textarea:
                            isGood &= ValidateText(errorMessage, MobileFieldConfig.RequiredConfig(field.DynamicFormField.Label), field.DataText);
                            break;
                        case TELRETIA.Common.Enums.DynamicFormFieldType.Dropdown:
                            isGood &= ValidateAutoCompleteObject(errorMessage, MobileFieldConfig.RequiredConfig(field.DynamicFormField.Label), new AutoCompleteObject(field.DataText, field.SelectedDynamicFormFieldId, ""));
                            break;
                        case TELRETIA.Common.Enums.DynamicFormFieldType.RadioButton:
                            isGood &= ValidateRadioButton(errorMessage, MobileFieldConfig.RequiredConfig(field.DynamicFormField.Label), field.SelectedDynamicFormFieldId);
                            break;
                        case TELRETIA.Common.Enums.DynamicFormFieldType.PhoneNumber:
                            isGood &= ValidateText(errorMessage, MobileFieldConfig.RequiredConfig(field.DynamicFormField.Label), field.DataText);
                            break;
                        case TELRETIA.Common.Enums.DynamicFormFieldType.ESignature:
                            isGood &= ValidateText(errorMessage, MobileFieldConfig.RequiredConfig(field.DynamicFormField.Label), field.DataText);
                            break;
                        case TELRETIA.Common.Enums.DynamicFormFieldType.DigitalMedia:
                            // A required media field needs at least one item that is not inactive.
                            isGood &= ValidateCustom(errorMessage, MobileFieldConfig.RequiredConfig(field.DynamicFormField.Label), () => field.DynamicFormDataDigitalMedia.Any(x => !x.IsInactive));
                            break;
                    }
                }
            }
            // The header line is always built, but it is returned only on failure. A null result
            // means the form passed, and both callers rely on that.
            if (!isGood)
            {
                return errorMessage.ToString();
            }
            return null;
        }

        private void RefreshData()
        {
            var dynamicFormDataTable = _guardTourData.GetSyncTable<DynamicFormData>();
            foreach (var field in DynamicFormFields)
            {
                // Only fields with a saved record are refreshed. Each record is looked up again by
                // ReferenceId, and the field's record becomes null if the table no longer has a
                // match.
                if (field.DynamicFormData != null && field.DynamicFormData.DynamicFormDataId > 0)
                {
                    field.DynamicFormData = dynamicFormDataTable.FirstOrDefault(p => p.ReferenceId == field.DynamicFormData.ReferenceId);
                    if (field.DynamicFormField?.FieldType == TELRETIA.Common.Enums.DynamicFormFieldType.DigitalMedia &&
                         field.DynamicFormData != null)
                    {
                        var digitalMediaList = _guardTourData.GetDynamicFormDataDigitalMedia(field.DynamicFormData.DynamicFormDataId);
                        if (digitalMediaList != null)
                        {
                            // The media collection is changed on the UI thread, posted as two
                            // separate calls: clear first, then add the reloaded items.
                            RunOnUiThread(() => { field.DynamicFormDataDigitalMedia?.Clear(); });
                            RunOnUiThread(() => { field.DynamicFormDataDigitalMedia?.AddRange(digitalMediaList); });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks a required radio button, adding the field's name to the message when no option is
        /// chosen.
        /// </summary>
        protected bool ValidateRadioButton(StringBuilder errorMessage, MobileFieldConfig fieldDef, int value)
        {
            // Any value below 1 means no option was chosen. The field name is added to the message
            // only when CanValidateField accepts the config.
            if (FieldDefFieldData.CanValidateField(fieldDef) && value < 1)
            {
                errorMessage.AppendLine(fieldDef.Name);
                return false;
            }
            return true;
        }
    }
}
