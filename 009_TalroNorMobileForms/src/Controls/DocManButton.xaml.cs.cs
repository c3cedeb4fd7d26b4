/*
 * Backs a XAML button that finds the document set mapped, within a group, to a call type,
 * location, incident type or violation, and opens it in a modal tabbed page. Changing any bindable
 * key calls the matching loader. The loader records what was requested, clears the current set,
 * fetches asynchronously and then refreshes the visibility of the button and its two labels. A
 * shared version counter lets only the newest fetch apply its result. Offline-mode changes replay
 * the last load, and the open and close commands guard against repeated taps.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Input;
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DocManButton
    {

        #region Const

        // Location
        public static readonly BindableProperty LocationIdProperty = BindableProperty.Create("LocationId", typeof(int), typeof(DocManButton), -1, BindingMode.OneWay, null, HandleLocationChanged);

        // Call Type
        public static readonly BindableProperty CallTypeProperty = BindableProperty.Create("CallType", typeof(string),typeof(DocManButton), "", BindingMode.OneWay, null, HandleCallTypeChanged);
        // Incident Type
        public static readonly BindableProperty IncidentTypeIdProperty = BindableProperty.Create("IncidentTypeId", typeof(int), typeof(DocManButton), 0, BindingMode.OneWay, null, HandleIncidentTypeChanged);

        // Violation
        public static readonly BindableProperty ViolationIdProperty = BindableProperty.Create("ViolationId", typeof(int), typeof(DocManButton), 0, BindingMode.OneWay, null, HandleViolationChanged);

        // Group
        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create("GroupId", typeof(int), typeof(DocManButton), -1, BindingMode.OneWay, null, HandleGroupIdChanged);

        /// <summary>
        /// _documentSet is the single source for both the visible state and the page that opens.
        /// Null means nothing is loaded, or the fetch was skipped, failed or is still pending.
        /// </summary>
        private readonly IRootNavigation _rootNavigation = DI.Get<IRootNavigation>();
        private EntityMappedDocumentSet _documentSet;
        /// <summary>
        /// Each factory is a delegate that resolves from DI when invoked, so IsOfflineMode and
        /// UpdateButtonState ask the container on every use instead of holding an instance.
        /// </summary>
        public static Func<IOfflineManager> OfflineManagerFactory => DI.Get<IOfflineManager>;
        public static Func<IDeviceManager> DeviceManagerFactory => DI.Get<IDeviceManager>;
        public static Func<IAuthenticationManager> AuthenticationManagerFactory => DI.Get<IAuthenticationManager>;
        /// <summary>
        /// With a single permit, only one close can pop a page at a time.
        /// </summary>
        private readonly SemaphoreSlim _commandSemaphore = new SemaphoreSlim(1, 1);

        #endregion

        #region Properties

        public int LocationId
        {
            get { return (int)GetValue(LocationIdProperty); }
            set { SetValue(LocationIdProperty, value); }
        }

        public int IncidentTypeId
        {
            get { return (int)GetValue(IncidentTypeIdProperty); }
            set { SetValue(IncidentTypeIdProperty, value); }
        }

        public int ViolationId
        {
            get { return (int)GetValue(ViolationIdProperty); }
            set { SetValue(ViolationIdProperty, value); }
        }

        public int GroupId
        {
            get { return (int)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        public string CallType
        {
            get { return (string)GetValue(CallTypeProperty); }
            set { SetValue(CallTypeProperty, value); }
        }

        private bool _isBusy;
        /// <summary>
        /// IsBusy is a plain CLR property, not a bindable one, and it raises change notification
        /// only when the value actually changes.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(nameof(IsBusy));
                }
            }
        }
        
        public ICommand OpenDocumentWindowCommand { get; private set; }

        /// <summary>
        /// This flag blocks a second open while the modal push is still being awaited.
        /// </summary>
        private bool _doubleTapped;

        public ICommand CloseCommand { get; }
        /// <summary>
        /// The first close sets this flag, and each completed open resets it.
        /// </summary>
        private bool _isClosed;

        public bool IsOfflineMode => OfflineManagerFactory.Invoke().IsOfflineMode;

        /// <summary>
        /// These fields remember the most recent load so an offline-mode change can repeat it.
        /// _lastCallType is read only when the remembered type is CallType.
        /// </summary>
        private DocumentSetMappingType? _lastDocumentSetType;
        private int _lastId;
        private string _lastCallType;
        /// <summary>
        /// Every loader increments this counter, and a fetch result is applied only if no newer
        /// load has started since.
        /// </summary>
        private int _loadVersion;
        private readonly EventHandler _offlineChangedHandler;

        #endregion

        #region ctor

        public DocManButton()
        {
            InitializeComponent();
            OpenDocumentWindowCommand = new Command(async () => await ExecuteOpenDocumentWindowCommand());
            CloseCommand = new Command(async () => await ExecuteCloseCommand());
            // Bindings inside the inner button resolve against this control's own properties
            // rather than an inherited context.
            InnerButton.BindingContext = this;

            // Subscribed per instance through a weak reference, so the manager does not keep the
            // control alive.
            var weakSelf = new WeakReference<DocManButton>(this);
            _offlineChangedHandler = (s, e) =>
            {
                DocManButton button;
                if (weakSelf.TryGetTarget(out button))
                {
                    button.HandleOfflineChanged(s, e);
                }
            };
            OfflineManagerFactory.Invoke().OfflineModeChanged += _offlineChangedHandler;
        }

        /// <summary>
        /// This runs only after the control is collected, which the weak subscription allows, and
        /// it removes the wrapper handler from the manager.
        /// </summary>
        ~DocManButton()
        {
            var offlineManager = OfflineManagerFactory.Invoke();
            if (offlineManager != null)
            {
                offlineManager.OfflineModeChanged -= _offlineChangedHandler;
            }
        }
        #endregion

        #region events

        public void Load(int locationId)
        {
            // The control stays busy until UpdateButtonState clears the flag, either right away or
            // when the fetch finishes.
            IsBusy = true;

            _lastDocumentSetType = DocumentSetMappingType.Location;
            _lastId = locationId;

            // The set is cleared first so that a pending, failed or skipped fetch shows the
            // no-document state instead of the previous set.
            _documentSet = null;
            var version = Interlocked.Increment(ref _loadVersion);
            if (HasGroup() && !IsOfflineMode)
            {
                new DocumentSets().GetForLocation(locationId, GroupId).ContinueWith(t =>
                {
                    // A stale result is dropped here. For example, this call took version 3 but a
                    // later load raised the counter to 4, so this fetch touches neither the set
                    // nor the labels.
                    if (version != Volatile.Read(ref _loadVersion)) return;
                    // A faulted fetch leaves _documentSet null, so the no-document label appears.
                    if (!t.IsFaulted)
                    {
                        _documentSet = t.Result;
                    }
                    UpdateButtonState();
                });
            }
            else
            {
                // With no group, or while offline, no fetch is made and only the labels are
                // refreshed.
                UpdateButtonState();
            }

        }

               
        public void Load(DocumentSetMappingType type, int? id)
        {
            // Without an id, or while offline, this only refreshes the labels and leaves the
            // remembered load and the version unchanged.
            if(!id.HasValue || IsOfflineMode)
            {
                IsBusy = true;
                UpdateButtonState();
                return;
            }


            // CallType has no case here and falls to default. HandleOfflineChanged handles that
            // type before it ever calls this method.
            switch (type)
            {
                case DocumentSetMappingType.Location:
                    Load(id.Value);
                    break;
                case DocumentSetMappingType.IncidentType:
                    LoadIncidentTypeDocs(id.Value);
                    break;
                default:
                    LoadViolationDocs(id.Value);
                    break;
            }
        }

        public void LoadIncidentTypeDocs(int incidentTypeId)
        {
            IsBusy = true;

            _lastDocumentSetType = DocumentSetMappingType.IncidentType;
            _lastId = incidentTypeId;

            _documentSet = null;
            var version = Interlocked.Increment(ref _loadVersion);
            if (HasGroup() && !IsOfflineMode)
            {
                new DocumentSets().GetForIncidentType(incidentTypeId, GroupId).ContinueWith(t =>
                {
                    if (version != Volatile.Read(ref _loadVersion)) return;
                    if (!t.IsFaulted)
                    {
                        _documentSet = t.Result;
                    }
                    UpdateButtonState();
                });
            }
            else
            {
                UpdateButtonState();
            }

        }

        public void LoadViolationDocs(int violationId)
        {
            IsBusy = true;

            _lastDocumentSetType = DocumentSetMappingType.Violation;
            _lastId = violationId;


            _documentSet = null;
            var version = Interlocked.Increment(ref _loadVersion);
            if (HasGroup() && !IsOfflineMode)
            {
                new DocumentSets().GetForViolation(violationId, GroupId).ContinueWith(t =>
                {
                    if (version != Volatile.Read(ref _loadVersion)) return;
                    if (!t.IsFaulted)
                    {
                        _documentSet = t.Result;
                    }
                    UpdateButtonState();
                });
            }
            else
            {
                UpdateButtonState();
            }
        }

        public void LoadCallTypeDocs(string callType)
        {
            IsBusy = true;

            _lastDocumentSetType = DocumentSetMappingType.CallType;
            // The remembered id is LocationId; the call type string is kept separately so a
            // replay after an offline change loads the call type again.
            _lastId = LocationId;
            _lastCallType = callType;

            _documentSet = null;
            var version = Interlocked.Increment(ref _loadVersion);
            if (HasGroup() && !IsOfflineMode)
            {
                new DocumentSets().GetForCallType(callType, GroupId).ContinueWith(t =>
                {
                    if (version != Volatile.Read(ref _loadVersion)) return;
                    if (!t.IsFaulted)
                    {
                        _documentSet = t.Result;
                    }
                    UpdateButtonState();
                });
            }
            else
            {
                UpdateButtonState();
            }
        }

        private void HandleOfflineChanged(object sender, EventArgs e)
        {
            // Coming back online with a call type reloads it by its string. Going offline, a
            // CallType goes through Load, which stops at the offline check and just refreshes the
            // labels.
            if (_lastDocumentSetType == DocumentSetMappingType.CallType && !IsOfflineMode)
            {
                LoadCallTypeDocs(_lastCallType);
                return;
            }
            // The other types replay through Load, which refetches when online and only refreshes
            // the labels when offline.
            if(_lastDocumentSetType.HasValue)
            {
                Load(_lastDocumentSetType.Value, _lastId);
                return;
            }

            // If nothing has been loaded yet, only the offline and no-document labels are updated.
            UpdateButtonState();
        }

        private async System.Threading.Tasks.Task ExecuteOpenDocumentWindowCommand()
        {
            // Opening requires a loaded set with at least one category, no open already in
            // progress, and online mode.
            if (_documentSet == null || _documentSet.Categories.Count == 0 || _doubleTapped || IsOfflineMode) return;

            _doubleTapped = true;
            var modalNavPage = new NavigationPage(new DocManTabbedPage(_documentSet));

            var closeToolbarItem = new ToolbarItem { Text = "Close", Command = CloseCommand };
            modalNavPage.ToolbarItems.Add(closeToolbarItem);

            // _doubleTapped stays true until the push completes, so taps made during the push are
            // ignored.
            await _rootNavigation.PushModalPageAsync(modalNavPage);

            _doubleTapped = false;
            // A page opened again can be closed again, since the close guard is reset here.
            _isClosed = false;
        }

        private async System.Threading.Tasks.Task ExecuteCloseCommand()
        {
            // This is a cheap check before waiting. It repeats inside the lock because another
            // close may have finished while this one waited.
            if (_isClosed) return;
            await _commandSemaphore.WaitAsync();

            try
            {
                if (_isClosed) return;
                _isClosed = true;

                await _rootNavigation.PopModalPageAsync();
            }
            finally
            {
                _commandSemaphore.Release();
            }
        }
        #endregion

        #region methods
        private bool HasGroup()
        {
            return GroupId > 0;
        }
        private void UpdateButtonState()
        {
            // IsBusy is cleared on the calling thread, which after a fetch is the continuation's
            // thread. Only the label and button changes are posted to the UI thread.
            IsBusy = false;

            DeviceManagerFactory.Invoke().RunOnUiThread(() => {
                if (IsOfflineMode)
                {
                    OfflineLabel.IsVisible = true;
                    InnerButton.IsVisible = false;
                    NoDocLabel.IsVisible = false;
                    return;
                }

                OfflineLabel.IsVisible = false;
                // The button and the no-document label are complementary. For example, a set with
                // 0 categories hides the button and shows the label, while 2 categories do the
                // reverse.
                InnerButton.IsVisible = _documentSet != null && _documentSet.Categories.Count > 0;
                NoDocLabel.IsVisible = _documentSet == null || _documentSet.Categories.Count <= 0;
            });

        }

        /// <summary>
        /// Acts only on a change away from an unset group (-1 or 0) while no set is loaded, so keys
        /// bound before the group get their documents once the group is known.
        /// </summary>
        private static void HandleGroupIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            
            if (bindable != null)
            {
                var docManButton = bindable as DocManButton;
                // Example: GroupId changes from -1 to 12 while CallType is empty and LocationId is
                // 5, so Load(5) fetches the location documents for group 12.
                if (docManButton != null &&
                    (int)oldValue <= 0 &&
                    (int)newValue > -1 &&
                    docManButton._documentSet == null)
                {

                    // the doc man key is known first by this condition
                    // then call type, then location, then incident type, then violation
                    if (!string.IsNullOrEmpty(docManButton.CallType))
                    {
                        docManButton.LoadCallTypeDocs(docManButton.CallType);
                    }
                    else if (docManButton.LocationId > 0)
                    {
                        docManButton.Load(docManButton.LocationId);
                    }
                    else if (docManButton.IncidentTypeId > 0)
                    {
                        docManButton.LoadIncidentTypeDocs(docManButton.IncidentTypeId);
                    }
                    else if (docManButton.ViolationId > 0)
                    {
                        docManButton.LoadViolationDocs(docManButton.ViolationId);

                    }
                }
            }
        }

        /// <summary>
        /// Each of the four key handlers calls its loader on every change. Because the newest
        /// loader wins through the version counter, when several keys are set in a row, the last
        /// one set decides the document set.
        /// </summary>
        private static void HandleViolationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var docManButton = bindable as DocManButton;
            if (docManButton == null)
            {
                return;
            }

            // A value of 0 still starts a load. With no group, or while offline, that load only
            // refreshes the labels.
            docManButton.LoadViolationDocs((int)newValue);
        }

        private static void HandleIncidentTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var docManButton = bindable as DocManButton;
            if (docManButton == null)
            {
                return;
            }

            docManButton.LoadIncidentTypeDocs((int)newValue);
        }

        private static void HandleLocationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var docManButton = bindable as DocManButton;
            if (docManButton == null)
            {
                return;
            }

            // LocationId defaults to -1, so a change back to -1 still runs Load and clears any
            // loaded set.
            docManButton.Load((int)newValue);
        }

        private static void HandleCallTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var docManButton = bindable as DocManButton;
            if (docManButton == null)
            {
                return;
            }

            docManButton.LoadCallTypeDocs((string)newValue);
        }

        #endregion
    }
}
