/*
 * Holds the editable state of a citation report on top of the shared report base class, and raises
 * a property-change notification when a field's value actually changes. The violation list drives
 * the fine. When violations are added, removed or replaced, the total fine is recomputed from
 * their fines, or set to zero while the citation is a warning. Removed violations are kept in a
 * separate list so callers can see which ones were dropped. Toggling the warning flag rewrites
 * every violation's fine, and restores amounts from the violation data lookup when the warning is
 * lifted. Equality compares all citation fields plus the violations, and Clone builds a deep copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public class CitationModel : ReportModelBase
    {
        /// <summary>
        /// Only Remove events add entries here, and Replace or Reset events empty it. Add events
        /// and swapping in a whole new collection through the Violations setter leave it unchanged.
        /// </summary>
        private readonly List<ViolationModel> _deletedViolations = new List<ViolationModel>();
        private readonly ViolationData _violationData;

        private AutoCompleteObject _citationType = AutoCompleteObject.Default;
        private DateTime? _citationOccurredDate;
        private ObservableRangeCollection<ViolationModel> _violations = new ObservableRangeCollection<ViolationModel>();
        private decimal? _fineAmount;
        private bool? _isWarning;
        private DateTime? _paymentDueDate;
        private bool? _isMandatoryCourtAppearance;
        private string _notes;
        
        public CitationModel() : base()
        {
            // Resolved once per instance. Only the IsWarning setter uses it, to look up each
            // violation's configured fine when a warning is lifted.
            _violationData = DI.Get<ViolationData>();
            // Subscribing the initial collection makes fine totals follow it from construction.
            // The Violations setter moves this subscription when the collection is replaced.
            _violations.CollectionChanged += HandleViolationsChanged;
        }

        private void HandleViolationsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Suppose violations are fined 50 and 25. The total becomes 75, or 0 while IsWarning
            // is true. A null IsWarning counts as not a warning.
            if (IsWarning == true)
            {
                FineAmount = 0;
            }
            else
            {
                FineAmount = _violations.Sum(x => x.FineAmount);
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // OldItems holds the entries just removed. OfType keeps only the ViolationModel
                // instances among them.
                _deletedViolations.AddRange(e.OldItems.OfType<ViolationModel>());
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // After a replace or reset, earlier removals are no longer reported through
                // DeletedViolations.
                _deletedViolations.Clear();
            }
        }

        /// <summary>
        /// Always reports the citation report type, whatever the field values are.
        /// </summary>
        public override ReportType ReportType
        {
            get { return ReportType.CitationReport; }
        }

        public AutoCompleteObject CitationType
        {
            get
            {
                return _citationType;
            }
            set
            {
                // Comparing first means that assigning the same value raises no notification. The
                // other simple setters follow the same pattern.
                if (!Equals(_citationType, value))
                {
                    _citationType = value;
                    OnPropertyChanged(nameof(CitationType));
                }
            }
        }

        public DateTime? CitationOccurredDate
        {
            get
            {
                return _citationOccurredDate;
            }
            set
            {
                if (!Equals(_citationOccurredDate, value))
                {
                    _citationOccurredDate = value;
                    OnPropertyChanged(nameof(CitationOccurredDate));
                }
            }
        }

        /// <summary>
        /// Exposes the same list instance without copying, so it reflects removals made later.
        /// </summary>
        public IReadOnlyList<ViolationModel> DeletedViolations => _deletedViolations;

        public ObservableRangeCollection<ViolationModel> Violations
        {
            get
            {
                return _violations;
            }
            set
            {
                // Unhooking the old collection stops it from changing this model's fine after it
                // has been swapped out. Assigning a new collection does not recompute FineAmount;
                // the total only changes on the new collection's next change event.
                if (_violations != null)
                {
                    _violations.CollectionChanged -= HandleViolationsChanged;
                }

                _violations = value;

                if (_violations != null)
                {
                    _violations.CollectionChanged += HandleViolationsChanged;
                }

                OnPropertyChanged(nameof(Violations));
            }
        }

        public decimal? FineAmount
        {
            get
            {
                return _fineAmount;
            }
            set
            {
                if (!Equals(_fineAmount, value))
                {
                    _fineAmount = value;
                    OnPropertyChanged(nameof(FineAmount));
                }
            }
        }

        public bool? IsWarning
        {
            get
            {
                return _isWarning;
            }
            set
            {
                if (!Equals(_isWarning, value))
                {
                    _isWarning = value;

                    // A warning zeroes both the total and each violation's fine.
                    if (_isWarning == true)
                    {
                        FineAmount = 0m;
                        foreach (var violation in Violations)
                        {
                            violation.FineAmount = 0m;
                        }
                    }
                    else
                    {
                        foreach (var violation in Violations)
                        {
                            // If no record is found for a violation's id, the violation keeps its
                            // current fine, and that fine is still counted in the sum below.
                            var hViolationCode = _violationData.GetHViolationById(violation.ViolationId);
                            if (hViolationCode != null)
                            {
                                violation.FineAmount = hViolationCode.FineAmount.GetValueOrDefault(decimal.Zero);
                            }
                        }

                        // The sum is taken here because changing a violation's fine does not raise
                        // CollectionChanged, so the handler would not recompute the total.
                        FineAmount = Violations.Sum(x => x.FineAmount);
                    }

                    // The notification is raised after the fines have been adjusted, so listeners
                    // already see the updated amounts.
                    OnPropertyChanged(nameof(IsWarning));
                }
            }
        }

        public DateTime? PaymentDueDate
        {
            get
            {
                return _paymentDueDate;
            }
            set
            {
                if (!Equals(_paymentDueDate, value))
                {
                    _paymentDueDate = value;
                    OnPropertyChanged(nameof(PaymentDueDate));
                }
            }
        }

        public bool? IsMandatoryCourtAppearance
        {
            get
            {
                return _isMandatoryCourtAppearance;
            }
            set
            {
                if (!Equals(_isMandatoryCourtAppearance, value))
                {
                    _isMandatoryCourtAppearance = value;
                    OnPropertyChanged(nameof(IsMandatoryCourtAppearance));
                }
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if (!Equals(_notes, value))
                {
                    _notes = value;
                    OnPropertyChanged(nameof(Notes));
                }
            }
        }
        
        public override bool Equals(object obj)
        {
            if (!(obj is CitationModel other))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            // DeletedViolations is left out of the comparison, so two citations whose lists differ
            // only in removal history still compare equal.
            return base.Equals(obj)
                && Equals(CitationOccurredDate, other.CitationOccurredDate)
                && Equals(CitationType, other.CitationType)
                && Equals(FineAmount, other.FineAmount)
                && Equals(IsMandatoryCourtAppearance, other.IsMandatoryCourtAppearance)
                && Equals(IsWarning, other.IsWarning)
                && Equals(Notes, other.Notes)
                && Equals(PaymentDueDate, other.PaymentDueDate)
                && CollectionEquals(Violations, other.Violations);

        }

        public CitationModel Clone()
        {
            // Initializer assignments run in the order listed. Setting IsWarning first adjusts the
            // clone's still-empty violation list, then FineAmount overwrites the total with the
            // source value. Violations is assigned later through its setter, which raises no
            // CollectionChanged, so the copied total survives. DeletedViolations is not copied.
            return new CitationModel
            {
                CitationOccurredDate = CitationOccurredDate,
                CitationType = CitationType?.Clone(),
                Disposition = Disposition?.Clone(),
                IsWarning = IsWarning,
                FineAmount = FineAmount,
                Group = Group?.Clone(),
                IsMandatoryCourtAppearance = IsMandatoryCourtAppearance,
                IsMultipleFieldAddress = IsMultipleFieldAddress,
                LocationAddressModel = LocationAddressModel?.Clone(),
                LocationId = LocationId,
                Notes = Notes,
                Officer = Officer.Clone(),
                PaymentDueDate = PaymentDueDate,
                ReferenceNumber = ReferenceNumber,
                ReportId = ReportId,
                TrackingNumber = TrackingNumber,
                Violations = new ObservableRangeCollection<ViolationModel>(
                    Violations.Select(x => x.Clone())),
                Contacts = new ObservableRangeCollection<ContactModel>(
                    Contacts.Select(x => x.Clone())),
                Vehicles = new ObservableRangeCollection<VehicleModel>(
                    Vehicles.Select(x => x.Clone())),
                DigitalMedia = new ObservableRangeCollection<DigitalMediaModel>(
                    DigitalMedia.Select(x => x.Clone())),
                ReportNarratives = new ObservableRangeCollection<ReportNarrativeModel>(
                    ReportNarratives.Select(x => x.Clone()))
            };
        }

        /// <summary>
        /// Only the base class hash is used, so the citation fields compared in Equals do not
        /// affect the hash value.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
    }
}
