using System;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// One incident type on a case report.
    /// </summary>
    public class IncidentTypeModel : BaseModel
    {
        /// <summary>
        /// The report incident's id; 0 for one added on the device.
        /// </summary>
        public int Id { get; set; }

        public int IncidentTypeId { get; set; }

        public string Name { get; set; }

        public string ReportId { get; set; }

        public DateTime RecordDate { get; set; }

        public int Recorder { get; set; }

        public IncidentTypeModel Clone()
        {
            return ShallowCopy<IncidentTypeModel>();
        }

        public override bool Equals(object obj)
        {
            return obj is IncidentTypeModel other && Id == other.Id && IncidentTypeId == other.IncidentTypeId && Equals(ReportId, other.ReportId);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, IncidentTypeId, ReportId);
        }
    }
}
