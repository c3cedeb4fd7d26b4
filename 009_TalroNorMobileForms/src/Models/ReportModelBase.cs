using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Abstract base for report models. Equality is by value over identifiers, location, people,
    /// officer and collections, while the hash code uses only ReportId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class ReportModelBase : BaseModel, IReportModel
    {

        #region Private Fields

        /// <summary>
        /// Identifier for an incident.
        /// </summary>
        private string _referenceNumber;

        /// <summary>
        /// Tracking number of this record.
        /// </summary>
        private int _trackingNumber;

        /// <summary>
        /// Id of the related location table.
        /// </summary>
        private int _locationId;

        /// <summary>
        /// Does the address have multiple fields?
        /// </summary>
        private bool _isMultipleFieldAddress;

        /// <summary>
        /// Report number assigned by Ticket when the ticket is created.
        /// </summary>
        private string _reportNumber;

        /// <summary>
        /// Report number used when offline
        /// </summary>
        private string _reportOfflineNumber;

        /// <summary>
        /// Status of the report.
        /// </summary>
        private ReportStatus _reportStatus;

        /// <summary>
        /// Is the report marked as confidential
        /// </summary>
        private bool _isConfidential;

        #endregion Private Fields

        #region Public Properties        

        /// <summary>
        /// Type of incident.
        /// </summary>
        public abstract ReportType ReportType { get; }

        /// <summary>
        /// Group change event.
        /// </summary>
        private event EventHandler _groupChanged;

        /// <summary>
        /// Lock used for controlling event handler subscribe/unsubscribe operations.
        /// </summary>
        private readonly object _groupChangedLock = new object();

        /// <summary>
        /// List of subscribers to the 'GroupCHanged' event.
        /// </summary>
        private readonly List<EventHandler> _groupChangedEventHandlers = new();

        #endregion Public Properties        

        #region Public Properties (With Backing Fields)

        /// <summary>
        /// Group associated with this report.
        /// </summary>
        private AutoCompleteObject _group = AutoCompleteObject.Default;

        /// <summary>
        /// Officer assigned to respond to this report.
        /// </summary>
        private OfficerModel _officer = OfficerModel.NoOfficer;

        /// <summary>
        /// Disposition of the incident.
        /// </summary>
        private AutoCompleteObject _disposition = AutoCompleteObject.Default;

        /// <summary>
        /// Field for backing "Location" prop.
        /// </summary>
        private LocationAddressModel _locationAddressModel = new LocationAddressModel();

        /// <summary>
        /// Persons on the report.
        /// </summary>
        private ObservableRangeCollection<ContactModel> _contacts = new ObservableRangeCollection<ContactModel>();

        /// <summary>
        /// Vehicles on the incident report.
        /// </summary>
        private ObservableRangeCollection<VehicleModel> _vehicles = new ObservableRangeCollection<VehicleModel>();

        /// <summary>
        /// Digital media files.
        /// </summary>
        private ObservableRangeCollection<DigitalMediaModel> _digitalMedia = new ObservableRangeCollection<DigitalMediaModel>();

        /// <summary>
        /// Basic digital media models
        /// </summary>
        private ObservableRangeCollection<DigitalMediaBase> _digitalMediaBaseList = new ObservableRangeCollection<DigitalMediaBase>();

        /// <summary>
        /// Narratives associated with this report.
        /// </summary>
        private ObservableRangeCollection<ReportNarrativeModel> _reportNarratives = new ObservableRangeCollection<ReportNarrativeModel>();

        /// <summary>
        /// Properties included on the report.
        /// </summary>
        private ObservableRangeCollection<PropertyModel> _properties = new ObservableRangeCollection<PropertyModel>();

        #endregion Public Properties (With Backing Fields)

        #region Constructor

        protected ReportModelBase() { }

        #endregion Constructor
        #region Events

        /// <summary>
        /// Adds thread-safe event handlers to the Group Changed event.
        /// </summary>
        public event EventHandler GroupChanged
        {
            // The handler is added to the delegate and recorded in the list under one lock, so the
            // two stay in step for ClearEventHandlers. Adding the same handler twice records it
            // twice, and each remove takes off one copy.
            add
            {
                lock (_groupChangedLock)
                {
                    _groupChanged += value;
                    _groupChangedEventHandlers.Add(value);
                }
            }
            // Removing a handler that was never added leaves both the delegate and the list
            // unchanged.
            remove
            {
                lock (_groupChangedLock)
                {
                    _groupChanged -= value;
                    _groupChangedEventHandlers.Remove(value);
                }
            }
        }

        #endregion Events

        #region Properties        

        /// <summary>
        /// Id of this report.
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// Status of the incident.
        /// </summary>
        public ReportStatus ReportStatus
        {
            get => _reportStatus;
            // ReportStatusString is derived from this value, so it is notified as well.
            set
            {
                if (_reportStatus != value)
                {
                    _reportStatus = value;
                    OnPropertyChanged(nameof(ReportStatus));
                    OnPropertyChanged(nameof(ReportStatusString));
                }
            }
        }

        /// <summary>
        /// Human readable status of the incident.
        /// </summary>
        public string ReportStatusString
        {
            get
            {
                // Any status not listed falls back to the same text as InProgress.
                return ReportStatus switch
                {
                    ReportStatus.NotStarted => "Not Started",
                    ReportStatus.Closed => "Completed",
                    ReportStatus.InProgress => "In Progress",
                    ReportStatus.ToReview => "In Review",
                    _ => "In Progress",
                };
            }
        }

        /// <summary>
        /// Offline Number assigned for use when Offline mode
        /// </summary>
        public string ReportOfflineNumber
        {
            get => _reportOfflineNumber;
            set
            {
                if (_reportOfflineNumber != value)
                {
                    _reportOfflineNumber = value;
                    OnPropertyChanged(nameof(ReportOfflineNumber));
                }
            }
        }

        /// <summary>
        /// Identifier for an incident.
        /// </summary>
        public string ReportNumber
        {
            get
            {
                // The derived value is not stored in the field, so later reads derive it again.
                // A non-blank ReferenceNumber wins over TrackingNumber. For
                // example, with ReferenceNumber null and TrackingNumber 42 this yields "42".
                var reportNumber = _reportNumber;
                if (reportNumber is null && (!string.IsNullOrWhiteSpace(ReferenceNumber) || TrackingNumber > 0))
                {
                    reportNumber = !string.IsNullOrWhiteSpace(ReferenceNumber) ? ReferenceNumber : TrackingNumber.ToString();
                }

                // With no reference or tracking number, the offline number is used. If that is
                // also null the getter returns null and tries again on the next read.
                if (reportNumber is null)
                {
                    reportNumber = _reportOfflineNumber;
                }

                return reportNumber;
            }
            // No change notification is raised here directly. One only arrives through
            // ReferenceNumber when that value changes.
            set
            {
                _reportNumber = value;
                // Values that equal the tracking number text or the offline number are kept out of
                // ReferenceNumber. For example, with TrackingNumber 42, assigning "42" leaves
                // ReferenceNumber as it was.
                if (!object.Equals(value, TrackingNumber.ToString()) && !object.Equals(value, ReportOfflineNumber))
                {
                    ReferenceNumber = value;
                }
            }
        }

        /// <summary>
        /// Identifier for an incident.
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return _referenceNumber;
            }
            set
            {
                if (_referenceNumber != value)
                {
                    _referenceNumber = value;
                    // ReportNumber can be derived from this value, so it is notified too.
                    OnPropertyChanged(nameof(ReferenceNumber));
                    OnPropertyChanged(nameof(ReportNumber));
                }
            }
        }

        /// <summary>
        /// Tracking number of this record.
        /// </summary>
        public int TrackingNumber
        {
            get
            {
                return _trackingNumber;
            }
            set
            {
                if (_trackingNumber != value)
                {
                    _trackingNumber = value;
                    // ReportNumber can be derived from this value, so it is notified too.
                    OnPropertyChanged(nameof(TrackingNumber));
                    OnPropertyChanged(nameof(ReportNumber));
                }
            }
        }

        /// <summary>
        /// Id of the group associated with this report.
        /// </summary>
        public int GroupId
        {
            // Returns -1 when there is no group.
            get => !(Group is null) ? Group.AutoCompleteObjectId : -1;
            set
            {
                // With no group the assigned id is discarded. Because the id is written into the
                // Group object itself, this setter raises no change notification.
                if (!(Group is null))
                {
                    Group.AutoCompleteObjectId = value;
                }
            }
        }

        /// <summary>
        /// Name of the group associated with this report.
        /// </summary>
        public string GroupName => Group?.AutoCompleteObjectText ?? string.Empty;

        /// <summary>
        /// Group associated with this report.
        /// </summary>
        public AutoCompleteObject Group
        {
            get
            {
                return _group;
            }
            set
            {
                // object.Equals accepts null on either side and uses AutoCompleteObject's own
                // equality, so assigning an equal group raises nothing.
                if (!Equals(_group, value))
                {
                    _group = value;
                    // GroupChanged is raised before the property notifications, and its handlers
                    // already see the new Group.
                    _groupChanged?.Invoke(this, EventArgs.Empty);
                    OnPropertyChanged(nameof(Group));
                    OnPropertyChanged(nameof(GroupId));
                    // GroupId and GroupName are read from Group, so they are notified with it.
                    OnPropertyChanged(nameof(GroupName));
                }
            }
        }

        /// <summary>
        /// Officer assigned to this report.
        /// </summary>
        public OfficerModel Officer
        {
            get
            {
                return _officer;
            }
            set
            {
                if (!Equals(_officer, value))
                {
                    _officer = value;
                    OnPropertyChanged(nameof(Officer));
                }
            }
        }

        /// <summary>
        /// Disposition of the incident.
        /// </summary>
        public AutoCompleteObject Disposition
        {
            get
            {
                return _disposition;
            }
            set
            {
                if (!Equals(_disposition, value))
                {
                    _disposition = value;
                    OnPropertyChanged(nameof(Disposition));
                }
            }
        }

        /// <summary>
        /// Persons on the incident report.
        /// </summary>
        public ObservableRangeCollection<ContactModel> Contacts
        {
            get => _contacts;
            // The collection setters have no equality check. They always raise a notification,
            // even when the same instance is assigned again.
            protected set
            {
                _contacts = value;
                OnPropertyChanged(nameof(Contacts));
            }
        }

        /// <summary>
        /// Vehicles on the incident report.
        /// </summary>
        public ObservableRangeCollection<VehicleModel> Vehicles
        {
            get => _vehicles;
            protected set
            {
                _vehicles = value;
                OnPropertyChanged(nameof(Vehicles));
            }
        }

        /// <summary>
        /// Digital Media on the report.
        /// </summary>
        public ObservableRangeCollection<DigitalMediaModel> DigitalMedia
        {
            get => _digitalMedia;
            protected set
            {
                _digitalMedia = value;
                OnPropertyChanged(nameof(DigitalMedia));
            }
        }

        /// <summary>
        /// Digital Media on the report as recieved from the TELRETIA data service.
        /// </summary>
        public ObservableRangeCollection<DigitalMediaBase> DigitalMediaBaseList
        {
            get => _digitalMediaBaseList;
            protected set
            {
                _digitalMediaBaseList = value;
                OnPropertyChanged(nameof(DigitalMediaBaseList));
            }
        }

        /// <summary>
        /// Narratives associated with this incident.
        /// </summary>
        public ObservableRangeCollection<ReportNarrativeModel> ReportNarratives
        {
            get => _reportNarratives;
            protected set
            {
                _reportNarratives = value;
                OnPropertyChanged(nameof(ReportNarratives));
            }
        }

        /// <summary>
        /// Properties associated with this incident.
        /// </summary>
        public ObservableRangeCollection<PropertyModel> Properties
        {
            get => _properties;
            protected set
            {
                _properties = value;
                OnPropertyChanged(nameof(Properties));
            }
        }

        /// <summary>
        /// Location of the incident.
        /// </summary>
        public LocationAddressModel LocationAddressModel
        {
            get
            {
                return _locationAddressModel;
            }
            set
            {
                if (!Equals(_locationAddressModel, value))
                {
                    _locationAddressModel = value;
                    OnPropertyChanged(nameof(LocationAddressModel));
                }
            }
        }

        /// <summary>
        /// Id of the related location table.
        /// </summary>
        public int LocationId
        {
            get
            {
                return _locationId;
            }
            set
            {
                if (!Equals(_locationId, value))
                {
                    _locationId = value;
                    OnPropertyChanged(nameof(LocationId));
                }
            }
        }

        /// <summary>
        /// Does the address have multiple fields?
        /// </summary>
        public bool IsMultipleFieldAddress
        {
            get
            {
                return _isMultipleFieldAddress;
            }
            set
            {
                if (!Equals(_isMultipleFieldAddress, value))
                {
                    _isMultipleFieldAddress = value;
                    OnPropertyChanged("IsMultipleFieldAddress");
                }
            }
        }

        /// <summary>
        /// Is the report marked as confidential
        /// </summary>
        public bool IsConfidential
        {
            get => _isConfidential;
            set
            {
                if (_isConfidential != value)
                {
                    _isConfidential = value;
                    OnPropertyChanged(nameof(IsConfidential));
                }
            }
        }

        #endregion Properties


        #region Public Methods        

        /// <summary>
        /// Clears all subscribers from the 'GroupChanged' event.
        /// </summary>
        public void ClearEventHandlers()
        {
            // The list is copied first because removing through GroupChanged also removes from
            // _groupChangedEventHandlers, and changing a list while enumerating it throws.
            var handlers = _groupChangedEventHandlers.ToList();
            foreach (var handler in handlers)
            {
                GroupChanged -= handler;
            }
        }

        /// <summary>
        /// ReportStatus, IsConfidential, ReportOfflineNumber, Properties and DigitalMediaBaseList
        /// are not compared. Narratives with blank text are skipped on both sides, so a report
        /// holding only an empty narrative equals one that has none.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ReportModelBase;

            // A null argument, or one that is not a ReportModelBase, never compares equal.
            if (other is null)
            {
                return false;
            }

            // They are the same object in memory.
            if (other == this)
                return true;

            if (Equals(Disposition, other.Disposition)
             && Equals(Group, other.Group)
             && Equals(IsMultipleFieldAddress, other.IsMultipleFieldAddress)
             && Equals(LocationAddressModel, other.LocationAddressModel)
             && Equals(LocationId, other.LocationId)
             && Equals(Officer, other.Officer)
             && Equals(ReferenceNumber, other.ReferenceNumber)
             && Equals(ReportId, other.ReportId)
             && Equals(TrackingNumber, other.TrackingNumber)
             && CollectionEquals(Contacts, other.Contacts)
             && CollectionEquals(Vehicles, other.Vehicles)
             && CollectionEquals(DigitalMedia, other.DigitalMedia)
             && CollectionEquals(ReportNarratives.Where(x => !string.IsNullOrWhiteSpace(x.Narrative)), other.ReportNarratives.Where(x => !string.IsNullOrWhiteSpace(x.Narrative))))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only ReportId is hashed. Equal reports share a ReportId, so they hash alike. Changing
        /// ReportId while the report sits in a hashed collection leaves it under the old bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(ReportId);
        }

        #endregion Public Methods
    }
}
