using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.SharedResources
{
    /// <summary>
    /// State Province model
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StateProvince
    {
        /// <summary>
        /// Full Name for State eg Queensland
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// abreviation eg QLD
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Returns the Name
        /// </summary>
        /// <returns>Name Property</returns>
        public override string ToString()
        {
            // Pickers and lists show this text, so the full name appears rather than the
            // abbreviation; a null Name shows as blank.
            return Name;
        }
    }
}
