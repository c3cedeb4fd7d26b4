using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Forms.Controls;
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    public static class LocationAddressExtensions
    {
        /// <summary>
        /// The address on one line, its direction and street type named from the given lists;
        /// blank parts are left out and a missing address gives an empty text.
        /// </summary>
        public static string GetFullAddress(this LocationAddress locationAddress, IEnumerable<AutoCompleteObject> streetDirections, IEnumerable<AutoCompleteObject> streetTypes)
        {
            if (locationAddress == null)
            {
                return string.Empty;
            }

            var parts = new[]
            {
                locationAddress.StreetNumber,
                streetDirections?.FirstOrDefault(s => locationAddress.DirectionId > 0 && s.AutoCompleteObjectId.Equals(locationAddress.DirectionId))?.AutoCompleteObjectText,
                locationAddress.StreetName,
                streetTypes?.FirstOrDefault(s => locationAddress.StreetTypeId > 0 && s.AutoCompleteObjectId.Equals(locationAddress.StreetTypeId))?.AutoCompleteObjectText,
                locationAddress.Apartment,
                locationAddress.City,
                locationAddress.State,
                locationAddress.Zip,
                locationAddress.Country
            };

            return string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
