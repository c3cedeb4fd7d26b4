using System;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Report;
using SQLite;

namespace TELRETIA.Portable.DTO.Contact
{
    /// <summary>
    /// Person recorded on a report; RecordDate defaults to the local time of creation.
    /// </summary>
    [JsonObject(Title = "ContactTable")]
    public class Contact : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ContactTable";

        public Contact()
        {
            RecordDate = DateTime.Now;
        }

        [Column("id")]
        public int ContactId { get; set; }
        [Reference(typeof(Report.Report), nameof(Report.Report.ReportId))]
        public Guid ReportId { get; set; }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Held as text, so IsDateOfBirthSet compares it as a formatted string.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Clothing { get; set; }
        public int? ContactTypeId { get; set; }

        public int? EntityTypeId { get; set; }
        public int? MasterNameId { get; set; }
        public int? BuildId { get; set; }
        public int? DemeanorId { get; set; }
        public int? GenderId { get; set; }
        public int? RaceId { get; set; }
        public int? HairColorId { get; set; }
        public int? EyeColorId { get; set; }
        public int? Height { get; set; }
        public decimal? Weight { get; set; }
        public int? AgeId { get; set; }
        public string DriversLicenseNumber { get; set; }
        public string DriversLicenseState { get; set; }
        public string SSNumber { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Treats the value as plain text only when it parses as a number after dashes are removed;
        /// "123-45-6789" becomes 123456789 and returns true.
        /// </summary>
        public bool IsSSNumberDecrypted()
        {
            // Blank counts as not decrypted, so IsSSNumberEncrypted returns true for a blank
            // value.
            if (string.IsNullOrWhiteSpace(SSNumber))
            {
                return false;
            }

            long decryptedSSN = 0;
            return long.TryParse(SSNumber.Replace("-", ""), out decryptedSSN);
        }

        /// <summary>
        /// The exact inverse of IsSSNumberDecrypted, so blank or non-numeric text counts as
        /// encrypted.
        /// </summary>
        public bool IsSSNumberEncrypted()
        {
            return !this.IsSSNumberDecrypted();
        }

        /// <summary>
        /// This method determines if it is set or not.
        /// Business rule:
        /// If Date of Birth is Blank/NULL,  is set to default (Todays Date)
        /// if Date of Birth is Todays date then we will use as a sentinel value to know it is set to the default value.
        /// </summary>
        public bool IsDateOfBirthSet()
        {
            // Today's date in M/d/yyyy form counts as unset; a real birth date falling on today
            // also reads as unset, and any other format, such as "01/05/2024", does not match.
            if (string.IsNullOrWhiteSpace(this.DateOfBirth) 
                || this.DateOfBirth == String.Format("{0:M/d/yyyy}", DateTime.Today))
            {
                return false;
            }

            return true;
        }
    }
}
