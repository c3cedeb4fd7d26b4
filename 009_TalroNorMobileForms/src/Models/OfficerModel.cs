using System;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// The officer a report belongs to.
    /// </summary>
    public class OfficerModel : BaseModel
    {
        /// <summary>
        /// A report with no officer yet; a new instance on each read.
        /// </summary>
        public static OfficerModel NoOfficer => new OfficerModel { Id = -1 };

        public int Id { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// "Last, First", or the one name that is filled in.
        /// </summary>
        public string FullName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(LastName) && !string.IsNullOrWhiteSpace(FirstName))
                    return LastName + ", " + FirstName;

                return string.IsNullOrWhiteSpace(LastName) ? FirstName ?? string.Empty : LastName;
            }
        }

        public OfficerModel Clone()
        {
            return ShallowCopy<OfficerModel>();
        }

        public override bool Equals(object obj)
        {
            return obj is OfficerModel other
                   && Id == other.Id
                   && Equals(FirstName, other.FirstName)
                   && Equals(MiddleName, other.MiddleName)
                   && Equals(LastName, other.LastName);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, FirstName, MiddleName, LastName);
        }
    }
}
