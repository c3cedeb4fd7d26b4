namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// This is not used in Common class, JS will used this
    /// </summary>
    public enum IncidentType
    {
        /// <summary>
        /// Values are explicit, so reordering the members does not change the stored numbers.
        /// </summary>
        Incident = 0,
        Violation = 1
    }
}
