/*
 * Builds a narrative model from either of two narrative records, the TELRETIA.Dto one or the
 * portable report one, and records which source it came from through IsLatestNarrativeVersion. A
 * null record gives a new empty model rather than null.
 */
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    public static class ReportNarrativeExtensions
    {
        /// <summary>
        /// This record's RecordDate goes into RecordDateString and its ReportId is kept as it is.
        /// No ReferenceId is set, and the result is never marked as the latest version.
        /// </summary>
        public static ReportNarrativeModel ToReportNarrativeModel(this ReportNarrative dto)
        {
            if (dto == null)
            {
                return new ReportNarrativeModel();
            }

            return new ReportNarrativeModel
            {
                IsInactive = dto.IsInactive,
                Id = dto.Id,
                ReportId = dto.ReportId,
                RecordDateString = dto.RecordDate,
                Recorder = dto.Recorder,
                NarrativeVersion = dto.NarrativeVersion,
                Narrative = dto.Narrative,
                IsLatestNarrativeVersion = false
            };
        }

        /// <summary>
        /// The portable record fills RecordDate, and its ReportNarrativeId becomes Id. ReportId is
        /// turned into its string form, ReferenceId is kept, and the result is always marked as the
        /// latest version.
        /// </summary>
        public static ReportNarrativeModel ToReportNarrativeModel(this TELRETIA.Portable.DTO.Report.ReportNarrative dto)
        {
            if (dto == null)
            {
                return new ReportNarrativeModel();
            }

            return new ReportNarrativeModel
            {
                IsInactive = dto.IsInactive,
                Id = dto.ReportNarrativeId,
                ReportId = dto.ReportId.ToString(),
                RecordDate = dto.RecordDate,
                Recorder = dto.Recorder,
                NarrativeVersion = dto.NarrativeVersion,
                Narrative = dto.Narrative,
                ReferenceId = dto.ReferenceId,
                IsLatestNarrativeVersion = true
            };
        }
    }
}
