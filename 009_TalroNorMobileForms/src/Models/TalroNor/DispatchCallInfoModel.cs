using System;
using System.Collections.Generic;
using Common.Mobile.Forms.Models;
using TELRETIA.Portable.DTO;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Models.TalroNor
{
    /// <summary>
    /// A call the officer is dispatched to.
    /// </summary>
    public class DispatchCallInfoModel : BaseModel
    {
        public int UserId { get; set; }

        public int DispatchCallId { get; set; }

        public string DispatchCallNumber { get; set; }

        public DateTime DispatchedDateTime { get; set; }

        public DateTime DispatchCallDateTime { get; set; }

        public string DispatchCallPriority { get; set; }

        /// <summary>
        /// The priority's colour as an RGB number; -1 or null for none.
        /// </summary>
        public int? DispatchCallPriorityColor { get; set; }

        public Color PriorityColor => DispatchCallPriorityColor is int rgb && rgb != -1
            ? Color.FromRgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF)
            : Color.Transparent;

        public string DispatchFinalCallType { get; set; }

        public string DispatchCallLocation { get; set; }

        public string DispatchCallLocationAddress { get; set; }

        public string DispatchCallSpecificLocation { get; set; }

        public bool UseSpecificLocationAddressFormat { get; set; }

        public DispatchCallGeoPosition DispatchCallGeoPosition { get; set; }

        public int LocationId { get; set; }

        public int GroupId { get; set; }

        public string DispatchedOfficerName { get; set; }

        public bool IsCompleted { get; set; }

        public bool EnforceChronological { get; set; }

        /// <summary>
        /// What the push message asked for, e.g. "Remove" when the officer was taken off the call.
        /// </summary>
        public string Action { get; set; }

        public List<DispatchCallInfoContact> DispatchCallInfoContacts { get; set; }

        public List<DispatchCallInfoNote> DispatchCallInfoNotes { get; set; }
    }
}
