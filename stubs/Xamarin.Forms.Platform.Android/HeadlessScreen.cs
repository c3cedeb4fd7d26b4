// Stand-in for what the Android backend's page renderers do for the pages they show: headless, the
// screen is the application's main page, or the top modal page over it, down through each navigation
// page's, tabbed page's and carousel page's current page and each flyout page's detail. When the pages on
// the screen change (main page set, modal pushed or popped, page pushed or popped, tab or detail changed)
// the pages that left get Disappearing, the ones that came get Appearing, as on a device, and
// FrontPageChanged tells of the page now in front. A page on the screen (and a flyout page's flyout) is
// platform-enabled as a rendered page is, so its alerts are shown. Each main page gets a modal stack of its
// own (the backend's platform for it), so the modal pages over the last main page go with it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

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
            NewModalStack();
            Refresh();
        }

        private static void OnModalChanged(object sender, EventArgs e) => Refresh();

        private static void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == _application && e.PropertyName == nameof(Application.MainPage))
                NewModalStack();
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

        private static void NewModalStack()
        {
            if (_application?.MainPage?.Navigation is NavigationProxy page && page.Inner is NavigationProxy application)
                application.Inner = new ModalPages();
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
    
        /// <summary>
        /// The modal pages shown over one main page; other navigation goes through a NavigationPage.
        /// </summary>
        private sealed class ModalPages : INavigation
        {
            private readonly List<Page> _modals = new List<Page>();

            public IReadOnlyList<Page> ModalStack => _modals.ToList();

            public IReadOnlyList<Page> NavigationStack => new Page[0];

            public Task PushModalAsync(Page page) => PushModalAsync(page, true);

            public Task PushModalAsync(Page page, bool animated)
            {
                _modals.Add(page);
                return Task.CompletedTask;
            }

            public Task<Page> PopModalAsync() => PopModalAsync(true);

            public Task<Page> PopModalAsync(bool animated)
            {
                var page = _modals[_modals.Count - 1];
                _modals.RemoveAt(_modals.Count - 1);
                return Task.FromResult(page);
            }

            public void InsertPageBefore(Page page, Page before) => throw Unsupported();
            public Task<Page> PopAsync() => throw Unsupported();
            public Task<Page> PopAsync(bool animated) => throw Unsupported();
            public Task PopToRootAsync() => throw Unsupported();
            public Task PopToRootAsync(bool animated) => throw Unsupported();
            public Task PushAsync(Page page) => throw Unsupported();
            public Task PushAsync(Page page, bool animated) => throw Unsupported();
            public void RemovePage(Page page) => throw Unsupported();

            private static Exception Unsupported() => new InvalidOperationException("Use a NavigationPage to push and pop pages.");
        }
    }
}
