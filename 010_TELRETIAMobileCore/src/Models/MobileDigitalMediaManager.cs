/*
 * Adds to DigitalMediaManager a flag marking that its digital media has changed.
 */
using TELRETIA.Dto;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class MobileDigitalMediaManager : DigitalMediaManager
    {
        public bool DigitalMediaHasBeenChanged { get; set; }
    }
}
