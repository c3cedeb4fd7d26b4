/*
 * A Xamarin.Forms base page that pushes a modal ConnectionLostPage when connectivity drops and
 * lets the toolbar be set through a bindable list. The constructor subscribes to connectivity
 * changes. OnAppearing re-subscribes and OnDisappearing unsubscribes, so normally only the visible
 * page reacts. Subclasses opt out or filter through the two virtual hooks.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Extensions;
using Plugin.Connectivity.Abstractions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
    {
        protected readonly IConnectivity _connectivity;
        protected readonly IDeviceManager _deviceManager;

        /// <summary>
        /// Clears ToolbarItems and then adds each item from the new list, so the toolbar mirrors
        /// the latest list. A null new value leaves the current items in place.
        /// </summary>
        private static void OnToolbarItemsListUpdated(BindableObject bindable, object oldValue, object newValue)
        {
            var page = bindable as BasePage;
            if (page != null && newValue != null)
            {
                page.ToolbarItems.Clear();
                foreach (var item in newValue as IEnumerable<ToolbarItem>)
                {
                    page.ToolbarItems.Add(item);
                }
            }
        }

        /// <summary>
        /// The changed callback runs only when a list is assigned, so adding to the current list in
        /// place does not update the toolbar.
        /// </summary>
        public static readonly BindableProperty ToolbarItemsListProperty =
            BindableProperty.Create(nameof(ToolbarItemsList), typeof(IList<ToolbarItem>), typeof(BasePage), new List<ToolbarItem>(), BindingMode.OneWay, null, OnToolbarItemsListUpdated, null, null, null);

        public IList<ToolbarItem> ToolbarItemsList
        {
            get => (IList<ToolbarItem>)GetValue(ToolbarItemsListProperty);
            set => SetValue(ToolbarItemsListProperty, value);
        }

        public BasePage(IDeviceManager deviceManager, IConnectivity connectivity)
        {
            _deviceManager = deviceManager;
            _connectivity = connectivity;

            // Subscribes at construction, so the page reacts to connectivity changes even before
            // it first appears.
            if (ShouldHandleConnectionLost())
            {
                _connectivity.ConnectivityChanged += HandleConnectivityChanged;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                this.SetIPhoneSafeArea();
            }
        }

        /// <summary>
        /// Resolves both dependencies from the DI container for pages created from XAML or without
        /// arguments.
        /// </summary>
        public BasePage() : this(DI.Get<IDeviceManager>(), DI.Get<IConnectivity>())
        {
        }

        ~BasePage()
        {
            if (ShouldHandleConnectionLost())
            {
                _connectivity.ConnectivityChanged -= HandleConnectivityChanged;
            }
        }

        protected virtual bool ShouldHandleConnectionLost() => true;
        protected virtual bool ShouldShowConnectionLostPage(ConnectivityChangedEventArgs e) => true;

        /// <summary>
        /// Whether the page offers the side menu; pages that do override it.
        /// </summary>
        protected virtual bool ShowMenu => false;

        /// <summary>
        /// Removing before adding keeps exactly one subscription. For example, after the
        /// constructor subscribed, the first appearance removes it and adds it back rather than
        /// doubling it.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (ShouldHandleConnectionLost())
            {
                _connectivity.ConnectivityChanged -= HandleConnectivityChanged;
                _connectivity.ConnectivityChanged += HandleConnectivityChanged;
            }
            (BindingContext as IPageLifeCycleEventHandler)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (ShouldHandleConnectionLost())
            {
                // The next OnAppearing subscribes again.
                _connectivity.ConnectivityChanged -= HandleConnectivityChanged;
            }
            (BindingContext as IPageLifeCycleEventHandler)?.OnDisappearing();
        }

        private void HandleConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // The static flag is set before the push, so later disconnect events on this or other
            // pages don't stack a second ConnectionLostPage.
            if (ShouldShowConnectionLostPage(e) && !e.IsConnected &&
                GetType() != typeof(ConnectionLostPage) && !ConnectionLostPage.ConnectionLostPageIsShowing)
            {
                ConnectionLostPage.ConnectionLostPageIsShowing = true;
                _deviceManager.RunOnUiThread(async () => await DI.Get<IRootNavigation>().PushModalPageAsync(new ConnectionLostPage()));
            }
        }
    }
}
