/*
 * Turns a narrative model back into either narrative record, the reverse of the two conversions in
 * the neighbouring extensions. The first conversion reads RecordDateString; the second reads
 * RecordDate and ReferenceId.
 */
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    public static class ReportNarrativeModelExtensions
    {
        /// <summary>
        /// A null model gives null, but an empty narrative is still sent as a record.
        /// </summary>
        public static ReportNarrative ToOnlineReportNarrativeDto(this ReportNarrativeModel model)
        {
            if (model == null)
            {
                return null;
            }
            
            return new ReportNarrative
            {
                IsInactive = model.IsInactive,
                Id = model.Id,
                ReportId = model.ReportId,
                RecordDate = model.RecordDateString,
                Recorder = model.Recorder,
                NarrativeVersion = model.NarrativeVersion,
                Narrative = model.Narrative
            };
        }
        
        /// <summary>
        /// Returns null both for a null model and for a null or empty Narrative, so a blank
        /// narrative produces no record. Otherwise ReportId must be a GUID string, or new Guid
        /// throws.
        /// </summary>
        public static TELRETIA.Portable.DTO.Report.ReportNarrative ToReportNarrativeDto(this ReportNarrativeModel model)
        {
            if (model == null || string.IsNullOrEmpty(model.Narrative))
            {
                return null;
            }
            
            return new TELRETIA.Portable.DTO.Report.ReportNarrative
            {
                IsInactive = model.IsInactive,
                ReferenceId = model.ReferenceId,
                ReportNarrativeId =model.Id,
                ReportId = new System.Guid(model.ReportId),
                RecordDate = model.RecordDate,
                Recorder = model.Recorder,
                NarrativeVersion = model.NarrativeVersion,
                Narrative = model.Narrative
            };
        }
    }
}
