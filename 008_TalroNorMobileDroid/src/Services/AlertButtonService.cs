/*
 * Connects the Flic2 buttons held by MainActivity's button manager to the shared
 * IAlertButtonService contract. MainActivity raises click, double-click, hold and connect events
 * statically; this instance relays them through its own events, after CheckIfIsTestPage flags any
 * event that arrives while a registered test page is shown. A local list of AlertButtonModel
 * mirrors the manager's buttons by BdAddr and holds their display names. Names that are empty or
 * not ASCII are replaced with numbered names from GetNewButtonName. InitializeButtons also
 * connects the buttons and starts the foreground service, whose started flag is static and shared
 * across instances.
 */
using Android.Content;
using Android.OS;
using Common.Mobile.Forms.Base;
using Common.Mobile.Core.Utilities;
using IO.Flic.Flic2libandroid;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TalroNor.Mobile.Droid.Core.AlertButton;
using TalroNor.Mobile.Forms.Base;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Xamarin.Forms;

namespace TalroNor.Mobile.Droid.Services
{
    [ExcludeFromCodeCoverage]
    public class AlertButtonService : IAlertButtonService
    {
        private static Context Context => Android.App.Application.Context;
        /// <summary>
        /// This flag is static, so every instance sees the same started state. It is cleared only
        /// by a failed start or by StopForegroundService.
        /// </summary>
        private static bool IsForegroundServiceStarted { get; set; }
        public event EventHandler<AlertButtonEventArgs> AlertButtonClick;
        public event EventHandler<AlertButtonEventArgs> AlertButtonDoubleClick;
        public event EventHandler<AlertButtonEventArgs> AlertButtonHold;
        public event EventHandler<AlertButtonEventArgs> AlertDidConnect;
        public event EventHandler<AlertButtonEventArgs> AlertButtonRemoved;
        public event EventHandler<EventArgs> ScanStopped;
        /// <summary>
        /// Mirrors the manager's buttons, with Id set to BdAddr. RemoveButton and RemoveAllButtons
        /// replace this list rather than change it, so a list returned earlier by InitializeButtons
        /// or GetKnownButtons keeps its old contents.
        /// </summary>
        List<AlertButtonModel> _localAlertButtons = new List<AlertButtonModel>();
        /// <summary>
        /// This counter drives generated names such as Alert Button 3. RenameButton,
        /// GetKnownButtons and RemoveAllButtons reset it to 0.
        /// </summary>
        int _alertButtonNumber;
        readonly List<Type> _testPages = new List<Type>();
        readonly IRootNavigation _rootNavigation = DI.Get<IRootNavigation>();

        public AlertButtonService()
        {
            // These lambdas subscribe to static events and nothing here removes them, so
            // MainActivity keeps every constructed instance referenced and each one relays every
            // event.
            MainActivity.AlertButtonClick += (eventSender, eventArgs) => OnClick(eventArgs);
            MainActivity.AlertButtonDoubleClick += (eventSender, eventArgs) => OnDoubleClick(eventArgs);
            MainActivity.AlertButtonHold += (eventSender, eventArgs) => OnHold(eventArgs);
            MainActivity.AlertButtonDidConnect += (eventSender, eventArgs) => OnDidConnect(eventArgs);
        }

        void OnClick(AlertButtonEventArgs eventArgs)
        {
            // The args are passed by ref so that a test-page match can swap in a new args object
            // before subscribers see it.
            CheckIfIsTestPage(ref eventArgs);

            AlertButtonClick?.Invoke(this, eventArgs);
        }

        void OnDoubleClick(AlertButtonEventArgs eventArgs)
        {
            CheckIfIsTestPage(ref eventArgs);

            AlertButtonDoubleClick?.Invoke(this, eventArgs);
        }

        void OnHold(AlertButtonEventArgs eventArgs)
        {
            CheckIfIsTestPage(ref eventArgs);

            AlertButtonHold?.Invoke(this, eventArgs);
        }
        void OnDidConnect(AlertButtonEventArgs eventArgs)
        {
            CheckIfIsTestPage(ref eventArgs);

            AlertDidConnect?.Invoke(this, eventArgs);
        }

        void OnRemoved(string buttonName, string buttonIdentifier)
        {
            // The removal args carry only a name and an identifier, built from the button that was
            // just forgotten.
            var eventArgs = new AlertButtonEventArgs(buttonName, buttonIdentifier);

            CheckIfIsTestPage(ref eventArgs);

            AlertButtonRemoved?.Invoke(this, eventArgs);
        }

        public void OnScanStopped()
        {
            ScanStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Any manager button not yet mirrored gets a display name, a connection, a fresh listener
        /// and a local entry, and is then announced through MainActivity. Buttons already mirrored
        /// are only reconnected, so calling this again adds no duplicate listeners. The method
        /// returns the live field, not a copy.
        /// </summary>
        public List<AlertButtonModel> InitializeButtons()
        {
            foreach (var button in MainActivity.AlertButtonManager.Buttons)
            {
                if (!_localAlertButtons.Any(x => x.Id == button.BdAddr))
                {
                    var buttonName = button.Name;

                    // The check c > 127 rejects any non-ASCII character, such as an accented
                    // letter, and a generated name is used instead. The counter is not reset here,
                    // so numbering continues from the last generated name.
                    if (string.IsNullOrEmpty(buttonName) || buttonName.Any(c => c > 127))
                    {
                        buttonName = GetNewButtonName();
                    }

                    button.Connect();
                    button.AddListener(new AlertButtonListener());

                    _localAlertButtons.Add(new AlertButtonModel()
                    {
                        Id = button.BdAddr,
                        ButtonName = buttonName
                    });

                    MainActivity.OnAlertButtonDidConnect(button);
                }
                else
                {
                    button.Connect();
                }
            }

            // The foreground service starts only when at least one button is known. The static
            // flag turns any repeat call into a no-op.
            if (_localAlertButtons.Any())
            {
                StartForegroundService();
            }

            return _localAlertButtons;
        }

        public void RenameButton(string buttonIdentifier, string name)
        {
            // Passing exactly the default label resets the counter and picks the lowest free
            // numbered name. For example, if no button is named Alert Button 1, that name is used
            // for both the manager button and the local entry.
            if (name == "Alert Button")
            {
                _alertButtonNumber = 0;
                name = GetNewButtonName();
            }

            var button = MainActivity.AlertButtonManager.Buttons.FirstOrDefault(x => x.BdAddr == buttonIdentifier);

            if (button != null)
            {
                button.Name = name;
            }

            foreach (var b in _localAlertButtons)
            {
                if (b.Id == buttonIdentifier)
                {
                    b.ButtonName = name;
                }
            }

            Console.WriteLine("Button renamed to " + name);
        }

        public void RemoveButton(string buttonIdentifier)
        {
            var button = MainActivity.AlertButtonManager.Buttons.FirstOrDefault(x => x.BdAddr == buttonIdentifier);
            // The removal event is raised only if the manager knew the button, but the local entry
            // is filtered out either way.
            if (button != null)
            {
                MainActivity.AlertButtonManager.ForgetButton(button);
                OnRemoved(button.Name, buttonIdentifier);
            }

            _localAlertButtons = _localAlertButtons.Where(x => x.Id != buttonIdentifier).ToList();
        }

        public List<AlertButtonModel> GetKnownButtons()
        {
            foreach (var button in MainActivity.AlertButtonManager.Buttons)
            {
                if (!_localAlertButtons.Any(x => x.Id == button.BdAddr))
                {
                    var buttonName = button.Name;

                    // The counter is reset before each generated name here, so the search starts
                    // from 1 and finds the lowest free number. For example, with Alert Button 1
                    // and Alert Button 3 taken, 0 becomes 1, which is taken, and the recursion
                    // reaches 2, which is free. Only the local entry gets this name; the manager
                    // button is not renamed.
                    if (string.IsNullOrEmpty(buttonName) || buttonName.Any(c => c > 127))
                    {
                        _alertButtonNumber = 0;
                        buttonName = GetNewButtonName();
                    }

                    _localAlertButtons.Add(new AlertButtonModel()
                    {
                        Id = button.BdAddr,
                        ButtonName = buttonName
                    });
                }
            }

            return _localAlertButtons;
        }

        public void StartScan()
        {
            // Any scan in progress is stopped before a new one starts with a fresh callback.
            MainActivity.AlertButtonManager.StopScan();
            Console.WriteLine("Scanning for alert buttons...");
            MainActivity.AlertButtonManager.StartScan(new AlertButtonScanCallback());
        }

        public void StopScan()
        {
            Console.WriteLine("Alert button scan stopped");
            MainActivity.AlertButtonManager.StopScan();
        }

        public void RemoveAllButtons()
        {
            // Local state is cleared before the null or empty check, so it resets even when the
            // manager holds no buttons.
            _localAlertButtons = new List<AlertButtonModel>();
            _alertButtonNumber = 0;

            if (MainActivity.AlertButtonManager.Buttons == null || MainActivity.AlertButtonManager.Buttons.Count == 0)
            {
                return;
            }

            foreach (var button in MainActivity.AlertButtonManager.Buttons)
            {
                MainActivity.AlertButtonManager.ForgetButton(button);
            }
        }

        public void StartForegroundService()
        {
            if (IsForegroundServiceStarted)
            {
                return;
            }

            // The flag is set before the start attempt so that repeat calls return early. The
            // catch clears it again so that a failed start can be retried.
            IsForegroundServiceStarted = true;

            try
            {
                var intent = new Intent(Context, typeof(AlertButtonForegroundService));

                // From O on, StartForegroundService must be followed promptly by StartForeground,
                // which AlertButtonForegroundService calls in OnStartCommand.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    Context.StartForegroundService(intent);
                }
                else
                {
                    Context.StartService(intent);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                IsForegroundServiceStarted = false;
            }
        }

        public void StopForegroundService()
        {
            var intent = new Intent(Context, typeof(AlertButtonForegroundService));

            // Every manager button is also disconnected, or its pending connection aborted. The
            // buttons stay paired, and InitializeButtons reconnects them.
            Context.StopService(intent);
            IsForegroundServiceStarted = false;

            foreach (var button in MainActivity.AlertButtonManager.Buttons)
            {
                button.DisconnectOrAbortPendingConnection();
            }
        }

        public void ClearButtonEvents()
        {
            // Each invocation list is walked and every handler removed, for click, hold and
            // double-click only. Handlers for connect, removed and scan-stopped are kept.
            var events = AlertButtonClick?.GetInvocationList().Cast<EventHandler<AlertButtonEventArgs>>();
            if (events != null && events.Count() > 0)
            {
                foreach (var e in events)
                {
                    AlertButtonClick -= e;
                }
            }

            events = AlertButtonHold?.GetInvocationList().Cast<EventHandler<AlertButtonEventArgs>>();
            if (events != null && events.Count() > 0)
            {
                foreach (var e in events)
                {
                    AlertButtonHold -= e;
                }
            }

            events = AlertButtonDoubleClick?.GetInvocationList().Cast<EventHandler<AlertButtonEventArgs>>();
            if (events != null && events.Count() > 0)
            {
                foreach (var e in events)
                {
                    AlertButtonDoubleClick -= e;
                }
            }
        }

        public void AddTestPage<TPage>()
            where TPage : Page
        {
            // Registration is by exact type, and registering a type twice is ignored.
            if (_testPages.Contains(typeof(TPage)))
            {
                return;
            }

            _testPages.Add(typeof(TPage));
        }

        /// <summary>
        /// Increments from the current counter and recurses past names already given or used by the
        /// manager, so the generated name is unique among paired buttons.
        /// </summary>
        string GetNewButtonName()
        {
            _alertButtonNumber = _alertButtonNumber + 1;

            var name = $"{"Alert Button"} {_alertButtonNumber}";

            if (CheckIfButtonNameAlreadyExist(name))
            {
                // The recursion depth equals the number of consecutive taken names after the
                // counter's starting value.
                return GetNewButtonName();
            }

            return name;
        }

        bool CheckIfButtonNameAlreadyExist(string buttonName)
        {
            // A name counts as taken if it is a local display name or a name stored on any manager
            // button.
            return _localAlertButtons.Any(x => x.ButtonName == buttonName) || MainActivity.AlertButtonManager.Buttons.Any(x => x.Name == buttonName);
        }

        void CheckIfIsTestPage(ref AlertButtonEventArgs eventArgs)
        {
            // Null stacks become empty lists so that the concatenation and scan below never see
            // null.
            var modalStack = _rootNavigation.ModalStack ?? new List<Page>();
            var navigationStack = _rootNavigation.NavigationStack ?? new List<Page>();

            var pageStack = modalStack.Concat(navigationStack);

            // NavigationPage wrappers are replaced by their current page, so a test page pushed
            // inside one still matches. The match uses the exact runtime type, so a subclass of a
            // registered page does not count.
            if (pageStack.Select(x => x is NavigationPage p ? p.CurrentPage : x).Any(x => _testPages.Contains(x.GetType())))
            {
                // A new args object copies every field and sets the final flag to true. The
                // original instance is left unchanged.
                eventArgs = new AlertButtonEventArgs(eventArgs.ButtonName,
                                                     eventArgs.ButtonIdentifier,
                                                     eventArgs.Queued,
                                                     eventArgs.TimestampSeconds,
                                                     eventArgs.Action,
                                                     true);
            }
        }
    }
}
