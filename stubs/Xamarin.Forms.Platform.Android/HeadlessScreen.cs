// Stand-in for what the Android backend's page renderers do for the pages they show: headless, the
// screen is the application's main page, or the top modal page over it, down through each navigation
// page's, tabbed page's and carousel page's current page and each flyout page's detail. When the pages on
// the screen change (main page set, modal pushed or popped, page pushed or popped, tab or detail changed)
// the pages that left get Disappearing, the ones that came get Appearing, as on a device, and
// FrontPageChanged tells of the page now in front. A page on the screen (and a flyout page's flyout) is
// platform-enabled as a rendered page is, so its alerts are shown.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    public static class HeadlessScreen
    {
        private static readonly HashSet<Page> Watched = new HashSet<Page>();
        private static Application _application;
        private static List<Page> _shown = new List<Page>();

        /// <summary>
        /// The page in front, or null before the application has a main page.
        /// </summary>
        public static Page FrontPage => _shown.LastOrDefault();

        public static event EventHandler<Page> FrontPageChanged;

        internal static void Show(Application application)
        {
            if (_application != null)
            {
                _application.PropertyChanged -= OnPropertyChanged;
                _application.ModalPushed -= OnModalChanged;
                _application.ModalPopped -= OnModalChanged;
            }

            _application = application;
            application.PropertyChanged += OnPropertyChanged;
            application.ModalPushed += OnModalChanged;
            application.ModalPopped += OnModalChanged;
            Refresh();
        }

        private static void OnModalChanged(object sender, EventArgs e) => Refresh();

        private static void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) || e.PropertyName == nameof(NavigationPage.CurrentPage)
                || e.PropertyName == nameof(FlyoutPage.Detail))
            {
                Refresh();
            }
        }

        private static void Refresh()
        {
            var root = _application?.MainPage;
            var modals = root?.Navigation.ModalStack;
            if (modals != null && modals.Count > 0)
                root = modals[modals.Count - 1];

            var shown = new List<Page>();
            for (var page = root; page != null && !shown.Contains(page); page = Inner(page))
                shown.Add(page);

            var left = _shown.Where(p => !shown.Contains(p)).Reverse().ToList();
            var came = shown.Where(p => !_shown.Contains(p)).ToList();
            var front = FrontPage;
            _shown = shown;

            foreach (var page in shown.Where(Watched.Add))
                page.PropertyChanged += OnPropertyChanged;
            foreach (var page in came)
            {
                page.IsPlatformEnabled = true;
                if (page is FlyoutPage flyoutPage && flyoutPage.Flyout != null)
                    flyoutPage.Flyout.IsPlatformEnabled = true;
            }
            foreach (var page in left)
                page.SendDisappearing();
            foreach (var page in came)
                page.SendAppearing();

            if (FrontPage != front && FrontPage != null)
                FrontPageChanged?.Invoke(_application, FrontPage);
        }

        private static Page Inner(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation:
                    return navigation.CurrentPage;
                case FlyoutPage flyout:
                    return flyout.Detail;
                case IPageContainer<Page> container:
                    return container.CurrentPage;
                default:
                    return null;
            }
        }
    }
}
