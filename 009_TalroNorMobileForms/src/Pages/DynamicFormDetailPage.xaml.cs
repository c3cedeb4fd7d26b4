/*
 * Builds a form page at run time from the field list on PageModel, adding one bound view per field
 * to DynamicLayout in the list's order. Init picks between editable templates and read-only ones
 * from PageModel.IsReadOnly. Checkbox, dropdown and radio fields get their starting value written
 * into the field model before their view is bound, so the view shows it at once. While the page is
 * visible, the gesture on the root container page is switched off, and it is switched back on when
 * the page goes away.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.DynamicForms;
using TalroNor.Mobile.Forms.Controls.DynamicFormFields;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.PageModels;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynamicFormDetailPage : BasePage
    {
		/// <summary>
		/// Must be set before Init is called, because Init reads its field list and IsReadOnly
		/// flag.
		/// </summary>
		public DynamicFormDetailPageModel PageModel { get; set; }

		public DynamicFormDetailPage()
		{
			InitializeComponent();

			// Disable back button
			NavigationPage.SetHasBackButton(this, false);
		}

		/// <summary>
		/// Appends views without clearing DynamicLayout first, so a second call would add every
		/// field again.
		/// </summary>
		public void Init()
		{
			foreach(var field in PageModel.DynamicFormFields)
			{
				if (PageModel.IsReadOnly)
				{
					AddReadOnlyDynamicField(field);
				}
				else
				{
					AddDynamicField(field);
				}
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Requires the main page to be a RootContainerPage, since the result of the cast is
			// used without a null check.
			RootContainerPage rootContainerPage = Xamarin.Forms.Application.Current.MainPage as RootContainerPage;
			rootContainerPage.IsGestureEnabled = false;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			RootContainerPage rootContainerPage = Xamarin.Forms.Application.Current.MainPage as RootContainerPage;
			// Undoes OnAppearing so the gesture works again on other pages.
			rootContainerPage.IsGestureEnabled = true;
		}

		/// <summary>
		/// Field types not listed here add no view, so the field is silently missing from the form.
		/// </summary>
		private void AddDynamicField(DynamicFormFieldModel field)
		{
			switch (field.DynamicFormField.FieldType)
			{
				case DynamicFormFieldType.Text:
					DynamicLayout.Children.Add(new DynamicFormEntryTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.Checkbox:
					SetDynamicCheckboxData(field);
					DynamicLayout.Children.Add(new DynamicFormSwitchTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.Dropdown:
					SetDynamicDropdownData(field);
					DynamicLayout.Children.Add(new DynamicFormAutocompleteTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.Textarea:
					DynamicLayout.Children.Add(new DynamicFormEditorTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.RadioButton:
					SetDynamicRadioButtonData(field);
					DynamicLayout.Children.Add(new DynamicFormRadioButtonTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.PhoneNumber:
					DynamicLayout.Children.Add(new DynamicFormPhoneNumberTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.ESignature:
					DynamicLayout.Children.Add(new DynamicFormSignatureTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.DigitalMedia:
					// Unlike the other templates, this one is given the page itself.
					DynamicLayout.Children.Add(new DynamicFormDigitalMediaTemplate(this) { BindingContext = field });
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Saved text wins over the default, and only the exact text "True" counts. For example,
		/// "true" or "False" leaves IsData as it was, because this method never sets it to false.
		/// </summary>
		private void SetDynamicCheckboxData(DynamicFormFieldModel field)
		{
			if (!string.IsNullOrWhiteSpace(field.DataText))
			{
				if (field.DataText == bool.TrueString)
				{
					field.IsData = true;
				}
			}
			else if (!string.IsNullOrWhiteSpace(field.DynamicFormField.DefaultValue) && field.DynamicFormField.DefaultValue == bool.TrueString)
			{
				field.IsData = true;
			}
		}

		private void SetDynamicDropdownData(DynamicFormFieldModel field)
		{
			// If no value, no changes should be applied
			if (field.DynamicFormData?.DynamicFormFieldDropdownValueId != null && field.DynamicFormData?.DynamicFormFieldDropdownValueId > 0)
			{
				field.SelectedDynamicFormFieldId = field.DynamicFormData.DynamicFormFieldDropdownValueId.Value;
			}
		}

		private void SetDynamicRadioButtonData(DynamicFormFieldModel field)
		{
			// Set the data if any was captured previously
			if (field.DynamicFormData?.DynamicFormFieldDropdownValueId != null && field.DynamicFormData?.DynamicFormFieldDropdownValueId > 0)
			{
				field.SelectedDynamicFormFieldId = field.DynamicFormData.DynamicFormFieldDropdownValueId.Value;
			}
			// Otherwise set the default value if any is defined
			else if(!string.IsNullOrWhiteSpace(field.DynamicFormField.DefaultValue))
			{
				// The default is matched by display text. For example, a default of "Yes" with an
				// option whose Value is "Yes" and id 7 selects 7.
				var dropdown = field.DynamicFormField.DropdownValues?.FirstOrDefault(d => d.Value == field.DynamicFormField.DefaultValue);
				// An unmatched default or a null option list selects -1.
				field.SelectedDynamicFormFieldId = dropdown?.DynamicFormFieldDropdownValueId ?? -1;
			}
		}

		/// <summary>
		/// Most types show only a label, while signatures and digital media keep a dedicated view.
		/// </summary>
		private void AddReadOnlyDynamicField(DynamicFormFieldModel field)
		{
			switch (field.DynamicFormField.FieldType)
			{
				case DynamicFormFieldType.Text:
					DynamicLayout.Children.Add(new DynamicFormReadOnlyLabelTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.Checkbox:
					DynamicLayout.Children.Add(new DynamicFormReadOnlyLabelTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.Dropdown:
					DynamicLayout.Children.Add(new DynamicFormReadOnlyLabelTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.Textarea:
					DynamicLayout.Children.Add(new DynamicFormReadOnlyLabelTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.RadioButton:
					DynamicLayout.Children.Add(new DynamicFormReadOnlyLabelTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.PhoneNumber:
					DynamicLayout.Children.Add(new DynamicFormReadOnlyLabelTemplate { BindingContext = field });
					break;
				case DynamicFormFieldType.DigitalMedia:
					DynamicLayout.Children.Add(new DynamicFormDigitalMediaTemplate(this) { BindingContext = field });
					break;
				case DynamicFormFieldType.ESignature:
					DynamicLayout.Children.Add(new DynamicFormReadOnlySignatureTemplate { BindingContext = field });
					break;
				default:
					break;
			}
		}
	}
}
