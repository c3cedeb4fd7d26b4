/*
 * Builds the call-detail page in code: a Close toolbar item, a header with a Removed banner,
 * offline-only last-updated fields, a caution button and a pull-to-refresh list whose rows come
 * from a template selector. Five data templates are registered in the page resources under fixed
 * keys. Each has a loader object whose LoadDataTemplate delegate calls back into the page to build
 * that kind of cell whenever the list needs a row. The selector reads those templates back from
 * the resources by key, so they must be added before the selector is filled.
 */
namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch {
    
    
    public partial class DispatchCallInfoDetailPage : BasePage {
        
        /// <summary>
        /// Registers the page under "This" in its name scope before wiring anything else. The five
        /// templates then go into resources ahead of the selector, because reading a key that is
        /// not yet in the ResourceDictionary would throw. Bindings without an explicit source
        /// resolve against the page's binding context.
        /// </summary>
        private void InitializeComponent() {
            global::Xamarin.Forms.ToolbarItem closeToolbarItem = new global::Xamarin.Forms.ToolbarItem();
            global::Xamarin.Forms.DataTemplate detailTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate timesTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate contactTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate noteTemplate = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.DataTemplate sectionTemplate = new global::Xamarin.Forms.DataTemplate();
            global::TalroNor.Mobile.Forms.Controls.DispatchCallInfoDataTemplateSelector dispatchCallInfoDataTemplateSelector = new global::TalroNor.Mobile.Forms.Controls.DispatchCallInfoDataTemplateSelector();
            global::Xamarin.Forms.ResourceDictionary resources = new global::Xamarin.Forms.ResourceDictionary();
            global::Xamarin.Forms.Label removedLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.StackLayout headerStack = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label lastUpdatedCaption = new global::Xamarin.Forms.Label();
            global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel lastUpdatedLabel = new global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel();
            global::Xamarin.Forms.BoxView offlineSeparator = new global::Xamarin.Forms.BoxView();
            global::Xamarin.Forms.Button cautionButton = new global::Xamarin.Forms.Button();
            global::Common.Mobile.Forms.Controls.ExtendedListView mainList = new global::Common.Mobile.Forms.Controls.ExtendedListView();
            global::Xamarin.Forms.StackLayout contentStack = new global::Xamarin.Forms.StackLayout();
            global::TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch.DispatchCallInfoDetailPage __rootElement = this;
            global::Xamarin.Forms.Internals.INameScope __nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(__rootElement) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(__rootElement, __nameScope);
            __nameScope.RegisterName ("This", __rootElement);
            if (__rootElement.StyleId == null) __rootElement.StyleId = "This";
            
            
            this.This = __rootElement;
            __rootElement.Resources = resources;
            
            
            ((global::Xamarin.Forms.Internals.IDataTemplate)detailTemplate).LoadTemplate = new DetailTemplateLoader {
                parentValues = new object[] {
                                        detailTemplate,
                                        resources,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            resources.Add("DetailTemplate", detailTemplate);
            ((global::Xamarin.Forms.Internals.IDataTemplate)timesTemplate).LoadTemplate = new TimesTemplateLoader {
                parentValues = new object[] {
                                        timesTemplate,
                                        resources,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            resources.Add("TimesTemplate", timesTemplate);
            ((global::Xamarin.Forms.Internals.IDataTemplate)contactTemplate).LoadTemplate = new ContactTemplateLoader {
                parentValues = new object[] {
                                        contactTemplate,
                                        resources,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            resources.Add("ContactTemplate", contactTemplate);
            ((global::Xamarin.Forms.Internals.IDataTemplate)noteTemplate).LoadTemplate = new NoteTemplateLoader {
                parentValues = new object[] {
                                        noteTemplate,
                                        resources,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            resources.Add("NoteTemplate", noteTemplate);
            ((global::Xamarin.Forms.Internals.IDataTemplate)sectionTemplate).LoadTemplate = new SectionTemplateLoader {
                parentValues = new object[] {
                                        sectionTemplate,
                                        resources,
                                        __rootElement
                                },
                root = __rootElement
            }.LoadDataTemplate;
            resources.Add("SectionTemplate", sectionTemplate);
            dispatchCallInfoDataTemplateSelector.ContactTemplate = (global::Xamarin.Forms.DataTemplate)resources["ContactTemplate"];
            dispatchCallInfoDataTemplateSelector.DetailTemplate = (global::Xamarin.Forms.DataTemplate)resources["DetailTemplate"];
            dispatchCallInfoDataTemplateSelector.NoteTemplate = (global::Xamarin.Forms.DataTemplate)resources["NoteTemplate"];
            dispatchCallInfoDataTemplateSelector.SectionTemplate = (global::Xamarin.Forms.DataTemplate)resources["SectionTemplate"];
            dispatchCallInfoDataTemplateSelector.TimesTemplate = (global::Xamarin.Forms.DataTemplate)resources["TimesTemplate"];
            resources.Add("DispatchCallInfoDataTemplateSelector", dispatchCallInfoDataTemplateSelector);
            __rootElement.SetValue(global::Xamarin.Forms.Page.TitleProperty, "Call Details");
            __rootElement.SetValue(global::Xamarin.Forms.NavigationPage.HasBackButtonProperty, false);
            closeToolbarItem.SetBinding(global::Xamarin.Forms.MenuItem.CommandProperty, new global::Xamarin.Forms.Binding("CloseCommand"));
            closeToolbarItem.SetValue(global::Xamarin.Forms.MenuItem.TextProperty, "Close");
            __rootElement.ToolbarItems.Add(closeToolbarItem);
            __rootElement.Resources = resources;
            
            global::Xamarin.Forms.ResourceDictionary __appResources = global::Xamarin.Forms.Application.Current.Resources;
            contentStack.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            headerStack.BackgroundColor = (global::Xamarin.Forms.Color)__appResources["MelberelOxideColor"];
            headerStack.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            removedLabel.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            removedLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsRemovedLabelVisible"));
            removedLabel.Style = (global::Xamarin.Forms.Style)__appResources["RemovedLabel"];
            removedLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Removed");
            headerStack.Children.Add(removedLabel);
            contentStack.Children.Add(headerStack);
            lastUpdatedCaption.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsOffline"));
            lastUpdatedCaption.Style = (global::Xamarin.Forms.Style)__appResources["EntryLabel"];
            lastUpdatedCaption.SetValue(global::Xamarin.Forms.Label.TextProperty, "Last Updated");
            contentStack.Children.Add(lastUpdatedCaption);
            lastUpdatedLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel.DateProperty, new global::Xamarin.Forms.Binding("LastUpdatedDate"));
            lastUpdatedLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel.GroupIdProperty, new global::Xamarin.Forms.Binding("DispatchCallInfo.GroupId"));
            lastUpdatedLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsOffline"));
            lastUpdatedLabel.Style = (global::Xamarin.Forms.Style)__appResources["EntryFieldLabel"];
            contentStack.Children.Add(lastUpdatedLabel);
            offlineSeparator.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsOffline"));
            offlineSeparator.Style = (global::Xamarin.Forms.Style)__appResources["FieldSeparator"];
            contentStack.Children.Add(offlineSeparator);
            cautionButton.SetBinding(global::Xamarin.Forms.Button.CommandProperty, new global::Xamarin.Forms.Binding("OpenCautionsCommand"));
            cautionButton.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("HasCautions"));
            cautionButton.Style = (global::Xamarin.Forms.Style)__appResources["CautionaryAlertButton"];
            cautionButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Caution");
            contentStack.Children.Add(cautionButton);
            mainList.SetValue(global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
            mainList.SetValue(global::Common.Mobile.Forms.Controls.ExtendedListView.HighlightSelectedProperty, false);
            mainList.SetValue(global::Xamarin.Forms.ListView.IsPullToRefreshEnabledProperty, true);
            mainList.SetBinding(global::Xamarin.Forms.ListView.IsRefreshingProperty, new global::Xamarin.Forms.Binding("IsBusy", global::Xamarin.Forms.BindingMode.OneWay));
            mainList.ItemTemplate = (global::Xamarin.Forms.DataTemplate)resources["DispatchCallInfoDataTemplateSelector"];
            mainList.SetBinding(global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemsSourceProperty, new global::Xamarin.Forms.Binding("Items"));
            mainList.SetBinding(global::Xamarin.Forms.ListView.RefreshCommandProperty, new global::Xamarin.Forms.Binding("RefreshCommand"));
            mainList.SetValue(global::Xamarin.Forms.ListView.SelectionModeProperty, global::Xamarin.Forms.ListViewSelectionMode.None);
            mainList.SetValue(global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.None);
            mainList.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            contentStack.Children.Add(mainList);
            __rootElement.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, contentStack);
        }
    
        /// <summary>
        /// Holds the page itself, set near the start of InitializeComponent.
        /// </summary>
        private global::TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch.DispatchCallInfoDetailPage This;

        /// <summary>
        /// Builds one cell of a template; the page's own builders make each kind of row.
        /// </summary>
        private abstract class TemplateLoader {
            internal object[] parentValues;
            /// <summary>
            /// The page whose cell-building methods each loader calls.
            /// </summary>
            internal DispatchCallInfoDetailPage root;
            internal abstract object LoadDataTemplate();
        }

        private sealed class DetailTemplateLoader : TemplateLoader {
            /// <summary>
            /// Unlike the other loaders, this one goes through root.LoadDataTemplate() and returns
            /// that template's created content.
            /// </summary>
            internal override object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
        }

        private sealed class TimesTemplateLoader : TemplateLoader {
            internal override object LoadDataTemplate() => root.CreateTimesCell();
        }

        private sealed class ContactTemplateLoader : TemplateLoader {
            internal override object LoadDataTemplate() => root.CreateContactCell();
        }

        private sealed class NoteTemplateLoader : TemplateLoader {
            internal override object LoadDataTemplate() => root.BuildNoteCell();
        }

        private sealed class SectionTemplateLoader : TemplateLoader {
            internal override object LoadDataTemplate() => root.BuildTitleCell();
        }

        /// <summary>
        /// The officer's en-route, arrival and cleared times, each with Set and Clear buttons while
        /// the call is open; read-only labels once it is completed, nothing once the officer was
        /// removed from the call.
        /// </summary>
        private global::Xamarin.Forms.ViewCell CreateTimesCell() {
            var stack = new global::Xamarin.Forms.StackLayout();
            // Binds through the page (source: this), not the row's own context, so the whole stack
            // follows the page model's IsRemovedLabelVisible, inverted by the Negate converter.
            stack.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("BindingContext.IsRemovedLabelVisible", converter: FindStaticResource<global::Xamarin.Forms.IValueConverter>("Negate"), source: this));
            AddTime(stack, "EnRoute Date/Time", "EnRouteTime", "SetEnRouteTimeCommand", "ClearEnRouteTimeCommand", "Set EnRoute Date/Time");
            AddTime(stack, "Arrival Date/Time", "ArrivalTime", "SetArrivalTimeCommand", "ClearArrivalTimeCommand", "Set Arrival Date/Time");
            AddTime(stack, "Cleared Date/Time", "CompletedTime", "SetCompletedTimeCommand", "ClearCompletedTimeCommand", "Set Cleared Date/Time");
            return new global::Xamarin.Forms.ViewCell { View = stack };
        }

        /// <summary>
        /// Appends a separator, a caption, a picker and label sharing one grid cell, and a
        /// Set/Clear button row. The time value and GroupId bind to the row's context, but the
        /// commands bind to the page's context: setCommand "SetArrivalTimeCommand" becomes the path
        /// "BindingContext.SetArrivalTimeCommand" with the page as source.
        /// </summary>
        private void AddTime(global::Xamarin.Forms.StackLayout stack, string caption, string timePath, string setCommand, string clearCommand, string setText) {
            var negate = FindStaticResource<global::Xamarin.Forms.IValueConverter>("Negate");
            stack.Children.Add(new global::Xamarin.Forms.BoxView { Style = FindStyle("FieldSeparator") });
            stack.Children.Add(new global::Xamarin.Forms.Label { Style = FindStyle("EntryLabel"), Text = caption });

            var picker = new global::TalroNor.Mobile.Forms.Controls.DateTimePicker { HasSeconds = true };
            // TwoWay, so a date and time picked here is written back to the row's timePath
            // property.
            picker.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimePicker.DateTimeProperty, new global::Xamarin.Forms.Binding(timePath, global::Xamarin.Forms.BindingMode.TwoWay));
            picker.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimePicker.GroupIdProperty, new global::Xamarin.Forms.Binding("GroupId"));
            picker.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsCompleted", converter: negate));
            var label = new global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel { Style = FindStyle("EntryFieldLabel") };
            label.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel.DateProperty, new global::Xamarin.Forms.Binding(timePath));
            label.SetBinding(global::TalroNor.Mobile.Forms.Controls.DateTimeGroupFormatLabel.GroupIdProperty, new global::Xamarin.Forms.Binding("GroupId"));
            label.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsCompleted"));
            // Neither child sets a row or column, so both sit in cell 0,0. Their opposite
            // IsCompleted bindings mean only one of them shows at a time.
            stack.Children.Add(new global::Xamarin.Forms.Grid { Children = { picker, label } });

            var setButton = new global::Xamarin.Forms.Button { Text = setText, HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand };
            setButton.SetBinding(global::Xamarin.Forms.Button.CommandProperty, new global::Xamarin.Forms.Binding("BindingContext." + setCommand, source: this));
            var clearButton = new global::Xamarin.Forms.Button { Text = "Clear", HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand };
            clearButton.SetBinding(global::Xamarin.Forms.Button.CommandProperty, new global::Xamarin.Forms.Binding("BindingContext." + clearCommand, source: this));
            global::Xamarin.Forms.Grid.SetColumn(clearButton, 1);
            // Star widths 7 and 3 give Set 70% of the row and Clear, placed in column 1, the
            // remaining 30%.
            var buttons = new global::Xamarin.Forms.Grid {
                HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
                ColumnDefinitions = {
                    new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(7, global::Xamarin.Forms.GridUnitType.Star) },
                    new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(3, global::Xamarin.Forms.GridUnitType.Star) }
                },
                Children = { setButton, clearButton }
            };
            // Hides the buttons on completed calls, matching the picker, so completed times can
            // only be read, not edited.
            buttons.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsCompleted", converter: negate));
            stack.Children.Add(buttons);
        }
    }
}
