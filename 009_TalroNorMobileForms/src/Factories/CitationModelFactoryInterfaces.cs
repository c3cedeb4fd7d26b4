using TELRETIA.Portable.DTO.Citation;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Factories
{
    /// <summary>
    /// Builds the page model for a citation DTO.
    /// </summary>
    public interface ICitationModelFactory
    {
        CitationModel Create(Citation citation);
    }

    /// <summary>
    /// Builds the printable form from an edited citation model; null when it cannot be built in full.
    /// </summary>
    public interface ICitationPrintModelFactory
    {
        CitationPrintModel Create(CitationModel citationModel);
    }
}
