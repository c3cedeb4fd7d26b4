/*
 * Holds one version of a report narrative as a bindable model. The text and flag properties keep
 * backing fields whose setters raise PropertyChanged only when the value actually changes. Id,
 * ReportId, the record dates, ReferenceId, Recorder and IsInactive are plain auto-properties with
 * no notification. Equality and hashing use the same six members: ReferenceId, NarrativeVersion,
 * NarrativeVersionText, Narrative, IsLatestNarrativeVersion and RecorderFullName. The other
 * members never affect whether two narratives match. Clone builds a new instance by assigning
 * every property through its setter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public sealed class ReportNarrativeModel : BaseModel, IEquatable<ReportNarrativeModel>
    {
        #region Private Fields

        /// <summary>
        /// Narrative version.
        /// </summary>
        private int _narrativeVersion;

        /// <summary>
        /// Human readable version popup text.
        /// </summary>
        private string _narrativeVersionText;

        /// <summary>
        /// Narrative text itself; ReportModelBase's equality skips narratives whose text is null or
        /// whitespace, so blank entries never make two reports differ.
        /// </summary>
        private string _narrative;

        /// <summary>
        /// Latest version of this narrative? This is for UI purposes only.
        /// </summary>
        private bool _isLatestNarrativeVersion;
        private string _recorderFullName;
        private string _recorderLastName;

        #endregion Private Fields

        #region Public Properties (With Backing Fields)

        public bool IsInactive
        {
            get; set;
        }

        /// <summary>
        /// Unique identifier for this narrative.
        /// </summary>
        public int Id { get; set; }
        public string ReportId { get; set; }
        public string RecordDateString { get; set; }
        public DateTime RecordDate { get; set; }
        public Guid ReferenceId { get; set; }
        public int Recorder { get; set; }

        /// <summary>
        /// Narrative version.
        /// </summary>
        public int NarrativeVersion
        {
            get
            {
                return _narrativeVersion;
            }
            set
            {
                if (_narrativeVersion != value)
                {
                    _narrativeVersion = value;
                    OnPropertyChanged(nameof(NarrativeVersion));
                    // Views bound to the version text are told to re-read it as well, even though
                    // this setter leaves _narrativeVersionText untouched.
                    OnPropertyChanged(nameof(NarrativeVersionText));
                }
            }
        }

        /// <summary>
        /// Human readable version popup text.
        /// </summary>
        public string NarrativeVersionText
        {
            get
            {
                return _narrativeVersionText;
            }
            set
            {
                if (_narrativeVersionText != value)
                {
                    _narrativeVersionText = value;
                    OnPropertyChanged(nameof(NarrativeVersionText));
                }
            }
        }

        public string Narrative
        {
            get
            {
                return _narrative;
            }
            set
            {
                // String != compares contents, so assigning an equal string from another source
                // raises no notification, while null to empty string does.
                if (_narrative != value)
                {
                    _narrative = value;
                    OnPropertyChanged(nameof(Narrative));
                }
            }
        }

        /// <summary>
        /// Latest version of this narrative? This is for UI purposes only.
        /// </summary>
        public bool IsLatestNarrativeVersion
        {
            get
            {
                return _isLatestNarrativeVersion;
            }
            set
            {
                if (_isLatestNarrativeVersion != value)
                {
                    _isLatestNarrativeVersion = value;
                    OnPropertyChanged(nameof(IsLatestNarrativeVersion));
                }
            }
        }

        public string RecorderFullName
        {
            get
            {
                return _recorderFullName;
            }
            set
            {
                if (_recorderFullName != value)
                {
                    _recorderFullName = value;
                    OnPropertyChanged(nameof(RecorderFullName));
                }
            }
        }

        public string RecorderLastName
        {
            get
            {
                return _recorderLastName;
            }
            set
            {
                if (_recorderLastName != value)
                {
                    _recorderLastName = value;
                    OnPropertyChanged(nameof(RecorderLastName));
                }
            }
        }
        #endregion Public Properties (With Backing Fields)

        #region Public Methods        

        public override bool Equals(object obj)
        {
            // Null or an object of any other type becomes null through 'as', which the typed
            // overload turns into false.
            return Equals(obj as ReportNarrativeModel);
        }

        public bool Equals(ReportNarrativeModel other)
        {
            if (other is null)
            {
                return false;
            }
            // They are the same object in memory.
            if (other == this)
                return true;

            // Static object.Equals handles nulls on either side: two null strings count as equal,
            // while a null and a non-null count as unequal. RecorderLastName is not compared, so
            // two narratives differing only there are equal.
            return Equals(NarrativeVersion, other.NarrativeVersion)
              && Equals(NarrativeVersionText, other.NarrativeVersionText)
              && Equals(Narrative, other.Narrative)
              && Equals(IsLatestNarrativeVersion, other.IsLatestNarrativeVersion)
              && Equals(RecorderFullName, other.RecorderFullName)
              && Equals(ReferenceId, other.ReferenceId);
        }

        public ReportNarrativeModel Clone()
        {
            // Every copied member is a string, number, bool, DateTime or Guid, so the copy's
            // properties share nothing mutable with the source.
            var result = new ReportNarrativeModel
            {
                RecordDateString = RecordDateString,
                RecordDate = RecordDate,
                Recorder = Recorder,
                IsInactive = IsInactive,
                Id = Id,
                ReportId = ReportId,
                NarrativeVersion = NarrativeVersion,
                NarrativeVersionText = NarrativeVersionText,
                Narrative = Narrative,
                IsLatestNarrativeVersion = IsLatestNarrativeVersion,
                RecorderFullName = RecorderFullName,
                RecorderLastName = RecorderLastName,
                ReferenceId = ReferenceId
            };

            return result;
        }

        public override int GetHashCode()
        {
            // Hashes exactly the members Equals compares, so equal narratives get equal codes. All
            // of them are settable, so the code changes when one is edited, and a narrative must
            // not be modified while it sits in a hash set or serves as a dictionary key.
            HashCode hash = new();

            hash.Add(ReferenceId);
            hash.Add(NarrativeVersion);
            hash.Add(NarrativeVersionText);
            hash.Add(Narrative);
            hash.Add(IsLatestNarrativeVersion);
            hash.Add(RecorderFullName);

            return hash.ToHashCode();
        }
        #endregion Public Methods
    }
}
