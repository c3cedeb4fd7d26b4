/*
 * Wraps a DispatchedOfficer so that the times shown for a call are read from that object and
 * written straight into it. Each time raises a change notice only when its value actually changes.
 * GroupId and the completed flag are taken once, at construction.
 */
using System;
using Common.Mobile.Forms.Models;
using TELRETIA.Portable.DTO.Dispatch;

namespace TalroNor.Mobile.Forms.Models.TalroNor
{
    /// <summary>
    /// The officer's en route, arrival and completion times on a call, written through to the
    /// officer's dispatch record.
    /// </summary>
    public class DispatchCallInfoTimeModel : BaseModel
    {
        private readonly DispatchedOfficer _dispatchedOfficer;
        private bool _isCompleted;

        public DispatchCallInfoTimeModel(DispatchedOfficer dispatchedOfficer, DispatchCallInfoModel dispatchCallInfo)
        {
            // A null officer is replaced by a fresh one, so the getters never dereference null;
            // times set after that go only into this private object.
            _dispatchedOfficer = dispatchedOfficer ?? new DispatchedOfficer();
            _isCompleted = dispatchCallInfo?.IsCompleted ?? false;
            // When call info is given, its GroupId wins even if it is zero; otherwise the
            // officer's GroupId is used.
            GroupId = dispatchCallInfo?.GroupId ?? _dispatchedOfficer.GroupId;
        }

        public int GroupId { get; }

        public DateTime? EnRouteTime
        {
            get => _dispatchedOfficer.EnRouteTime;
            set
            {
                // Lifted nullable comparison: null against null counts as unchanged, so no notice
                // is raised.
                if (_dispatchedOfficer.EnRouteTime == value)
                    return;

                _dispatchedOfficer.EnRouteTime = value;
                OnPropertyChanged();
            }
        }

        public DateTime? ArrivalTime
        {
            get => _dispatchedOfficer.ArrivalTime;
            set
            {
                if (_dispatchedOfficer.ArrivalTime == value)
                    return;

                _dispatchedOfficer.ArrivalTime = value;
                OnPropertyChanged();
            }
        }

        public DateTime? CompletedTime
        {
            get => _dispatchedOfficer.CompletedTime;
            set
            {
                if (_dispatchedOfficer.CompletedTime == value)
                    return;

                _dispatchedOfficer.CompletedTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A completed call's times can no longer be changed.
        /// </summary>
        public bool IsCompleted { get => _isCompleted; set => SetProperty(ref _isCompleted, value); }
    }
}
