namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Provides enum for entity type
    /// </summary>
    public enum EntityType
    {
        /// <summary>
        /// Entities who have registered contact
        /// </summary>
        Contact = 100,
        
        /// <summary>
        /// Entities who have registered business
        /// </summary>
        Business = 101
    }
}
