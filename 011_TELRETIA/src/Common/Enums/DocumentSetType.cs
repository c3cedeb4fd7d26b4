namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Provides enum for document set type
    /// </summary>
    public enum DocumentSetType
    {
        /// <summary>
        /// Mapping document set to produce guidance based on category
        /// </summary>
        Category = 0,
        
        /// <summary>
        /// Mapping document set to incident type
        /// </summary>
        IncidentType = 1,

        /// <summary>
        /// Mapping document set to location
        /// </summary>
        Location = 2,

        /// <summary>
        /// Mapping document set to call type
        /// </summary>
        CallType = 3,

        /// <summary>
        /// Mapping document set to offense type
        /// </summary>
        Violation = 4
    }
}
