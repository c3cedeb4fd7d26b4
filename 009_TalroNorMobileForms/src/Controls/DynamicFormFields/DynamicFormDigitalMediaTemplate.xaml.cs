/*
 * Shows a digital media form field and, when its button is clicked, opens the digital media list
 * page modally for the field this view is bound to, going through the page model of the detail
 * page that hosts it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DynamicFormDigitalMediaTemplate : ContentView
    {
        private DynamicFormDetailPageModel _dynamicFormDetailPageModel;

        public DynamicFormDigitalMediaTemplate(DynamicFormDetailPage dynamicFormDetailPage)
        {
            InitializeComponent();

            // The page model is read once here, so the hosting page must already have it set when
            // this view is built.
            _dynamicFormDetailPageModel = dynamicFormDetailPage.PageModel;
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // A null or non-field binding context makes the click do nothing.
            if (!(BindingContext is DynamicFormFieldModel dynamicFormFieldModel)) return;

            _dynamicFormDetailPageModel.PushModalPageModel<DynamicFormDigitalMediaListPageModel>(dynamicFormFieldModel);
        }
    }
}
