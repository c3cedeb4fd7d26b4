/*
 * Kinds of tree view: location, secondary location, violation and incident type.
 */
namespace TalroNor.Mobile.Forms.Controls
{
    public enum TreeViewType
    {
        Location,
        SecondaryLocation,
        Violation,
        IncidentType
    }
}
