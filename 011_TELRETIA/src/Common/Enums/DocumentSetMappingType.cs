namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// The numbers differ from DocumentSetType for the same names, so convert by name and not by
    /// casting.
    /// </summary>
    public enum DocumentSetMappingType
    {
        /// <summary>
        /// Maps a document set to a location
        /// </summary>
        Location = 0,

        /// <summary>
        /// Maps a document set to an incident/offense type
        /// </summary>
        IncidentType = 1,

        /// <summary>
        /// Maps a document set to a call type
        /// </summary>
        CallType = 2,

        /// <summary>
        /// Violation is 3 here but 4 in DocumentSetType.
        /// </summary>
        Violation = 3
    }
}
