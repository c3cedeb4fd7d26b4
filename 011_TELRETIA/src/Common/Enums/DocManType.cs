namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// The numbers here differ from the DocMan codes in DocumentFileType.
    /// </summary>
    public enum DocManType
    {
        /// <summary>
        /// This filter shows all enterprise manual items accessed by zenmerel/rms
        /// </summary>
        Enterprise = 1,

        /// <summary>
        /// This filter shows all blert manual items accessed by blert
        /// </summary>
        Blert = 2
    }
}
