namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch {
    
    
    public partial class DispatchCallInfoDetailPage : BasePage {
        
        /// <summary>
        /// Templates must be registered before the selector reads them by key.
        /// </summary>
        private void InitializeComponent() {
            global::Xamarin.Forms.ToolbarItem _CloseToolbarItem = new global::Xamarin.Forms.ToolbarItem();
            global::Xamarin.Forms.DataTemplate detailTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate timesTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate contactTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate noteTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate sectionTemplate = new global::Xamarin.Forms.DataTemplate();
            global::TalroNor.Mobile.Forms.Controls.DispatchCallInfoDataTemplateSelector dispatchCallInfoDataTemplateSelector = new global::TalroNor.Mobile.Forms.Controls.DispatchCallInfoDataTemplateSelector();
            global::Xamarin.Forms.ResourceDictionary __resourceDictionary1 = new global::Xamarin.Forms.ResourceDictionary();
            global::Xamarin.Forms.Label _RemovedLabelLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.StackLayout _StackHeader = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label _EntryLabelLabel = new global::Xamarin.Forms.Label();
            global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel dateTimeGroupFormatLabel = new global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel();
            global::Xamarin.Forms.BoxView _FieldSeparatorLabel = new global::Xamarin.Forms.BoxView();
            global::Xamarin.Forms.Button _CautionaryAlertButtonButton = new global::Xamarin.Forms.Button();
            global::Common.Mobile.Forms.Controls.ExtendedListView mainList = new global::Common.Mobile.Forms.Controls.ExtendedListView();
            global::Xamarin.Forms.StackLayout _ContentStack = new global::Xamarin.Forms.StackLayout();
            global::TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch.DispatchCallInfoDetailPage __rootElement = this;
            global::Xamarin.Forms.Internals.INameScope __nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(__rootElement) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(__rootElement, __nameScope);
            __nameScope.RegisterName ("This", __rootElement);
            if (__rootElement.StyleId == null) __rootElement.StyleId = "This";
            
            
            this.This = __rootElement;
            __rootElement.Resources = __resourceDictionary1;
            
            
            global::Xamarin.Forms.DataTemplate __dataTemplate1 = detailTemplate;
            ((global::Xamarin.Forms.Internals.IDataTemplate)__dataTemplate1).LoadTemplate = new DetailTemplateLoader {
                parentValues = new object[] {
                                        detailTemplate,
                                        __resourceDictionary1,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            __resourceDictionary1.Add("DetailTemplate", detailTemplate);
            global::Xamarin.Forms.DataTemplate __dataTemplate2 = timesTemplate;
            ((global::Xamarin.Forms.Internals.IDataTemplate)__dataTemplate2).LoadTemplate = new TimesTemplateLoader {
                parentValues = new object[] {
                                        timesTemplate,
                                        __resourceDictionary1,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            __resourceDictionary1.Add("TimesTemplate", timesTemplate);
            global::Xamarin.Forms.DataTemplate __dataTemplate3 = contactTemplate;
            ((global::Xamarin.Forms.Internals.IDataTemplate)__dataTemplate3).LoadTemplate = new ContactTemplateLoader {
                parentValues = new object[] {
                                        contactTemplate,
                                        __resourceDictionary1,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            __resourceDictionary1.Add("ContactTemplate", contactTemplate);
            global::Xamarin.Forms.DataTemplate __dataTemplate4 = noteTemplate;
            ((global::Xamarin.Forms.Internals.IDataTemplate)__dataTemplate4).LoadTemplate = new NoteTemplateLoader {
                parentValues = new object[] {
                                        noteTemplate,
                                        __resourceDictionary1,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            __resourceDictionary1.Add("NoteTemplate", noteTemplate);
            global::Xamarin.Forms.DataTemplate __dataTemplate5 = sectionTemplate;
            ((global::Xamarin.Forms.Internals.IDataTemplate)__dataTemplate5).LoadTemplate = new SectionTemplateLoader {
                parentValues = new object[] {
                                        sectionTemplate,
                                        __resourceDictionary1,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            __resourceDictionary1.Add("SectionTemplate", sectionTemplate);
            dispatchCallInfoDataTemplateSelector.ContactTemplate = (global::Xamarin.Forms.DataTemplate)__resourceDictionary1["ContactTemplate"];
            dispatchCallInfoDataTemplateSelector.DetailTemplate = (global::Xamarin.Forms.DataTemplate)__resourceDictionary1["DetailTemplate"];
            dispatchCallInfoDataTemplateSelector.NoteTemplate = (global::Xamarin.Forms.DataTemplate)__resourceDictionary1["NoteTemplate"];
            dispatchCallInfoDataTemplateSelector.SectionTemplate = (global::Xamarin.Forms.DataTemplate)__resourceDictionary1["SectionTemplate"];
            dispatchCallInfoDataTemplateSelector.TimesTemplate = (global::Xamarin.Forms.DataTemplate)__resourceDictionary1["TimesTemplate"];
            __resourceDictionary1.Add("DispatchCallInfoDataTemplateSelector", dispatchCallInfoDataTemplateSelector);
            __rootElement.SetValue(global::Xamarin.Forms.Page.TitleProperty, "Call Details");
            __rootElement.SetValue(global::Xamarin.Forms.NavigationPage.HasBackButtonProperty, false);
            _CloseToolbarItem.SetBinding(global::Xamarin.Forms.MenuItem.CommandProperty, new global::Xamarin.Forms.Binding("CloseCommand"));
            _CloseToolbarItem.SetValue(global::Xamarin.Forms.MenuItem.TextProperty, "Close");
            __rootElement.ToolbarItems.Add(_CloseToolbarItem);
            __rootElement.Resources = __resourceDictionary1;
            
            global::Xamarin.Forms.ResourceDictionary __appResources = global::Xamarin.Forms.Application.Current.Resources;
            _ContentStack.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            _StackHeader.BackgroundColor = (global::Xamarin.Forms.Color)__appResources["MelberelOxideColor"];
            _StackHeader.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            _RemovedLabelLabel.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            _RemovedLabelLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsRemovedLabelVisible"));
            _RemovedLabelLabel.Style = (global::Xamarin.Forms.Style)__appResources["RemovedLabel"];
            _RemovedLabelLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Removed");
            _StackHeader.Children.Add(_RemovedLabelLabel);
            _ContentStack.Children.Add(_StackHeader);
            _EntryLabelLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsOffline"));
            _EntryLabelLabel.Style = (global::Xamarin.Forms.Style)__appResources["EntryLabel"];
            _EntryLabelLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Last Updated");
            _ContentStack.Children.Add(_EntryLabelLabel);
            dateTimeGroupFormatLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel.DateProperty, new global::Xamarin.Forms.Binding("LastUpdatedDate"));
            dateTimeGroupFormatLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel.GroupIdProperty, new global::Xamarin.Forms.Binding("DispatchCallInfo.GroupId"));
            dateTimeGroupFormatLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsOffline"));
            dateTimeGroupFormatLabel.Style = (global::Xamarin.Forms.Style)__appResources["EntryFieldLabel"];
            _ContentStack.Children.Add(dateTimeGroupFormatLabel);
            _FieldSeparatorLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsOffline"));
            _FieldSeparatorLabel.Style = (global::Xamarin.Forms.Style)__appResources["FieldSeparator"];
            _ContentStack.Children.Add(_FieldSeparatorLabel);
            _CautionaryAlertButtonButton.SetBinding(global::Xamarin.Forms.Button.CommandProperty, new global::Xamarin.Forms.Binding("OpenCautionsCommand"));
            _CautionaryAlertButtonButton.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("HasCautions"));
            _CautionaryAlertButtonButton.Style = (global::Xamarin.Forms.Style)__appResources["CautionaryAlertButton"];
            _CautionaryAlertButtonButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Caution");
            _ContentStack.Children.Add(_CautionaryAlertButtonButton);
            mainList.SetValue(global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
            mainList.SetValue(global::Common.Mobile.Forms.Controls.ExtendedListView.HighlightSelectedProperty, false);
            mainList.SetValue(global::Xamarin.Forms.ListView.IsPullToRefreshEnabledProperty, true);
            mainList.SetBinding(global::Xamarin.Forms.ListView.IsRefreshingProperty, new global::Xamarin.Forms.Binding("IsBusy", global::Xamarin.Forms.BindingMode.OneWay));
            mainList.ItemTemplate = (global::Xamarin.Forms.DataTemplate)__resourceDictionary1["DispatchCallInfoDataTemplateSelector"];
            mainList.SetBinding(global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemsSourceProperty, new global::Xamarin.Forms.Binding("Items"));
            mainList.SetBinding(global::Xamarin.Forms.ListView.RefreshCommandProperty, new global::Xamarin.Forms.Binding("RefreshCommand"));
            mainList.SetValue(global::Xamarin.Forms.ListView.SelectionModeProperty, global::Xamarin.Forms.ListViewSelectionMode.None);
            mainList.SetValue(global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.None);
            mainList.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            _ContentStack.Children.Add(mainList);
            __rootElement.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, _ContentStack);
        }
    }
}
