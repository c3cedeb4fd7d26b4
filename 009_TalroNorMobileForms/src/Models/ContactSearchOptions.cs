/*
 * Groups the criteria for a contact search: name parts, SSNumber, race/ethnicity and gender ids,
 * and age, weight and height, each paired with a range field.
 */
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public class ContactSearchOptions
    {
        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public int Age { get; set; }

        public int AgeRange { get; set; }

        public string SSNumber { get; set; }

        public int RaceEthnicityId { get; set; }

        /// <summary>
        /// These numeric fields are not nullable, so an unset criterion reads as 0.
        /// </summary>
        public int GenderId { get; set; }

        public decimal Weight { get; set; }

        public int WeightRange { get; set; }

        public int Height { get; set; }

        public int HeightRange { get; set; }
    }
}
