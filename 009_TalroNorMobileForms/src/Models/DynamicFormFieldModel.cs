/*
 * Holds one dynamic form field and its entered data as a bindable model for a Xamarin.Forms view.
 * Each property setter stores the new value and raises a change notification only when the value
 * differs from the current one. A drop-down reads its sorted choices from
 * DynamicFormFieldAutocompleteDropDownValues. On a selection it runs DropDownValueSelectedCommand,
 * which writes the chosen text and id back into DataText and SelectedDynamicFormFieldId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;
using TELRETIA.Portable.DTO.DynamicForms;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Models
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DynamicFormFieldModel : BaseModel
    {
        private DynamicFormField _dynamicFormField;
        private DynamicFormData _dynamicFormData;
        private string _dataText;
        private bool _isData;
        private int _selectedDynamicFormFieldId;

        public DynamicFormFieldModel()
        {
            // The command and the media list are created here and their setters are private, so
            // bindings and callers get these same instances for the model's whole life instead of
            // null.
            DropDownValueSelectedCommand =  new Command<AutoCompleteObject>(ExecuteDropDownValueSelectedCommand);
            DynamicFormDataDigitalMedia = new List<DynamicFormDataDigitalMedia>();
        }

        public  DynamicFormField DynamicFormField
        {
            get => _dynamicFormField;

            set
            {
                if (_dynamicFormField != value)
                {
                    _dynamicFormField = value;
                    OnPropertyChanged("DynamicFormField");
                }
            }
        }

        public DynamicFormData DynamicFormData
        {
            get => _dynamicFormData;

            set
            {
                if (_dynamicFormData != value)
                {
                    _dynamicFormData = value;
                    OnPropertyChanged("DynamicFormData");
                }
            }
        }

        public List<DynamicFormDataDigitalMedia> DynamicFormDataDigitalMedia { get; private set; }

        public string DataText
        {
            get => _dataText;

            set
            {
                if (_dataText != value)
                {
                    _dataText = value;
                    OnPropertyChanged("DataText");
                }
            }
        }
        
        public bool IsData
        {
            get => _isData;

            set
            {
                if (_isData != value)
                {
                    _isData = value;
                    OnPropertyChanged("IsData");
                }
            }
        }

        public int SelectedDynamicFormFieldId
        {
            get => _selectedDynamicFormFieldId;

            set
            {
                if (_selectedDynamicFormFieldId != value)
                {
                    _selectedDynamicFormFieldId = value;
                    OnPropertyChanged("SelectedDynamicFormFieldId");
                }
            }
        }

        /// <summary>
        /// A new list is built on every read, with each drop-down value becoming an item of its
        /// text and its id, sorted by text. For example, values "B" (id 2) and "A" (id 1) come out
        /// as A then B. Reading this needs DynamicFormField to be set, and a field whose
        /// DropdownValues is null gives an empty list.
        /// </summary>
        public List<AutoCompleteObject> DynamicFormFieldAutocompleteDropDownValues
        {
            get
            {
                var autocompleteList = new List<AutoCompleteObject>();
                if (DynamicFormField.DropdownValues != null)
                {
                    autocompleteList.AddRange(DynamicFormField.DropdownValues.Select(g => new AutoCompleteObject(g.Value, g.DynamicFormFieldDropdownValueId)).OrderBy(x => x.AutoCompleteObjectText).ToList());
                }
                return autocompleteList;
            }
        }

        /// <summary>
        /// DataText is set before SelectedDynamicFormFieldId, and each raises its own notification.
        /// Picking the same value again fires neither, since both setters skip unchanged values.
        /// </summary>
        private void ExecuteDropDownValueSelectedCommand(AutoCompleteObject selectedValue)
        {
            DataText = selectedValue.AutoCompleteObjectText;
            SelectedDynamicFormFieldId = selectedValue.AutoCompleteObjectId;
        }

        public ICommand DropDownValueSelectedCommand { get; private set; }
    }
}
