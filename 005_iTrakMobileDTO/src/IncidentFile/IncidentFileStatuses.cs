/*
 * Status text of an open incident file; Open is its only constant.
 */
namespace iTrak.Mobile.DTO.IncidentFile
{
    public static class IncidentFileStatuses
    {
        public const string Open = "Open";
    }
}
