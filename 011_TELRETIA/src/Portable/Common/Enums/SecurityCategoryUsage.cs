namespace TELRETIA.Portable.Common.Enums
{
    /// <summary>
    /// Enumeration to truly enumerate the usage of a security categories and icon
    /// </summary>
    public enum SecurityCategoryUsage
    {
        /// <summary>
        /// Just send as normal alert
        /// </summary>
        Alert = 1,

        /// <summary>
        /// Send it as a silent alert
        /// </summary>
        SilentAlert = 2
    }
}
