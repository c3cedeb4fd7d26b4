/*
 * Shows one property read-only and lets the user open its history, close the modal, or hand the
 * property back. Init stores the passed PropertyModel and builds the toolbar from it. It then
 * fetches the property's digital media through IPropertyData if the model carries none. Init must
 * run before any command or toolbar use, because each of them reads PropertyModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class PropertyReadOnlyPageModel : TalroNorBasePageModel
    {
        private readonly IPropertyData _propertyData;

        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        private PropertyModel _propertyModel;

        public IList<ToolbarItem> ToolBarItemList
        {
            get { return _toolBarItemList; }
            set
            {
                // List<T> does not override Equals, so this compares references: assigning the
                // same instance again raises no notification, while a new list with equal contents
                // does.
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged(() => ToolBarItemList);
                }
            }
        }

        public PropertyModel PropertyModel
        {
            get { return _propertyModel; }
            set
            {
                // Unlike ToolBarItemList, this setter raises the change notification on every
                // assignment, even when the same model is assigned again.
                _propertyModel = value;
                RaisePropertyChanged(() => PropertyModel);
            }
        }

        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.PropertySearch;

        public int FieldDefGroupId => -1;

        public ICommand NavigatePropertyHistoryCommand { get; private set; }

        public ICommand AddToReportCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public PropertyReadOnlyPageModel(IPropertyData propertyData)
        {
            _propertyData = propertyData;
            NavigatePropertyHistoryCommand = GetTapCommand(async () => await ExecuteNavigatePropertyHistoryCommand());
            AddToReportCommand = GetTapCommand(ExecuteAddToReportCommand);
            CancelCommand = GetTapCommand(ExecuteCancelCommand);
        }

        /// <summary>
        /// Order matters: PropertyModel is set first because SetupToolbarItems and
        /// InitDigitalMediaAsync both dereference it, and a null property would throw in
        /// SetupToolbarItems.
        /// </summary>
        public async Task Init(PropertyModel property)
        {
            PropertyModel = property;
            SetupToolbarItems();
            await InitDigitalMediaAsync();
        }

        private async Task ExecuteNavigatePropertyHistoryCommand()
        {
            await PushPageModelAsync<PropertyHistoryListPageModel>(PropertyModel);
        }

        private void ExecuteAddToReportCommand()
        {
            // Two pops in sequence: the first closes this page with no result, and the second
            // passes PropertyModel along with the next pop.
            PopModalPageModel();
            PopModalPageModel(PropertyModel);
        }

        private async Task InitDigitalMediaAsync()
        {
            // The service is called only when DigitalMedia is null, empty or whitespace, and the
            // result is written into the same model object the page binds to.
            if (string.IsNullOrWhiteSpace(PropertyModel.DigitalMedia))
            {
                PropertyModel.DigitalMedia = await _propertyData.GetPropertyDigitalMedia(PropertyModel.PropertyId);
            }
        }

        private void ExecuteCancelCommand()
        {
            PopModalPageModel();
        }
        
        private void SetupToolbarItems()
        {
            // A fresh list is assigned so the reference-comparing setter raises a change. It stays
            // empty unless the property came from report search results, in which case it holds
            // one Cancel item bound to CancelCommand.
            var newToolbarItems = new List<ToolbarItem>();
            if (PropertyModel.IsForReportSearchResults)
            {
                var cancelToolbarItem = new ToolbarItem()
                {
                    Text = "Cancel",
                    Command = CancelCommand
                };

                newToolbarItems.Add(cancelToolbarItem);
            }

            ToolBarItemList = newToolbarItems;
        }
    }
}
