/*
 * Carries the filters and display text for a citation search. Each IsVisible property is true only
 * when its text is non-empty. IsSingleGroup picks the field-definition page ids for both the
 * citation and vehicle fields, and the group id that goes with them.
 */
using System;

namespace TELRETIA.Portable.DTO.Citation
{
    public class CitationSearch
    {
        public bool IsSingleGroup { get; set; }
        public int SingleGroupId { get; set; }
        public string CitationNumber { get; set; }
        public string OfflineMobileNumber { get; set; }
        public string ViolationText { get; set; }
        public DateTime CitationDateTime { get; set; }
        public bool IsVisibleViolation => !string.IsNullOrEmpty(ViolationText);
        public bool IsVisibleContacts => !string.IsNullOrEmpty(ContactsText);
        public string ContactsText { get; set; }
        /// <summary>
        /// When ContactsText is null, the concatenation yields only "Contact(s): ", so
        /// IsVisibleContacts is the check for whether there is anything to show.
        /// </summary>
        public string ContactTextAndHeader =>  "Contact(s): " + ContactsText;
        public bool IsVisiblePlates => !string.IsNullOrEmpty(PlateNumberText);
        public string PlateNumberText { get; set; }
        public string ReportId { get; set; }
        public int CitationId { get; set; }
        public int GroupId { get; set; }
        public int Recorder { get; set; }
        public int IssuingOfficerId { get; set; }
        public bool HasOfflineMobileNumber => !string.IsNullOrEmpty(OfflineMobileNumber);

        #region Self describing properties
        private const int ALL_GROUP_FIELDDEFPAGEID = 71;
        private const int SINGLE_GROUP_FIELDDEFPAGEID = 3;

        private const int ALL_GROUP_VEHICLEFIELDDEFPAGEID = 75;
        private const int SINGLE_GROUP_VEHICLEFIELDDEFPAGEID = 17;

        /// <summary>
        /// IsSingleGroup true gives citation page 3, vehicle page 17 and FieldDefGroupId equal to
        /// SingleGroupId; false gives 71, 75 and -1.
        /// </summary>
        public int CitationFieldDefPageId => this.IsSingleGroup ? SINGLE_GROUP_FIELDDEFPAGEID : ALL_GROUP_FIELDDEFPAGEID;
        /// <summary>
        /// Reads SingleGroupId, not GroupId, so setting only GroupId does not change this value.
        /// </summary>
        public int FieldDefGroupId => this.IsSingleGroup ? this.SingleGroupId : -1;

        public int VehicleFieldDefPageId => this.IsSingleGroup ? SINGLE_GROUP_VEHICLEFIELDDEFPAGEID : ALL_GROUP_VEHICLEFIELDDEFPAGEID;
        #endregion
    }
}
