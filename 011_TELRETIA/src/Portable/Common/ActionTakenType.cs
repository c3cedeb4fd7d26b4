namespace TELRETIA.Portable.Common
{
    /// <summary>
    /// Represents the type of interactions with a resource(item)
    /// </summary>
    public enum ActionTakenType
    {
        /// <summary>
        /// Clear Session
        /// </summary>
        ClearSession = 0,
        /// <summary>
        /// Insert Item
        /// </summary>
        Insert = 1,
        /// <summary>
        /// Requested View on an Item
        /// </summary>
        RequestedView = 2,
        /// <summary>
        /// Access to an Item
        /// </summary>
        Access = 3,
        /// <summary>
        /// Deleted an Item
        /// </summary>
        Delete = 4,
        /// <summary>
        /// Updated an Item
        /// </summary>
        Update = 5,
        /// <summary>
        /// Item was emailed
        /// </summary>
        Email = 6
    }
}
