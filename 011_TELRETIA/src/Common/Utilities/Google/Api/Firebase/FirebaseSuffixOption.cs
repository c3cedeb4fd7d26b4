namespace TELRETIA.Common.Utilities.Google.Api.Firebase
{
    /// <summary>
    /// Valid for Firebase Dynamic Link long url shortening. Default value was
    /// <see cref="FirebaseSuffixOption.Short"/>
    /// </summary>
    public enum FirebaseSuffixOption
    {
        /// <summary>
        /// consecutively, accessible to guessing 
        /// </summary>
        Short = 0,

        /// <summary>
        ///  random crypto-strong string of characters, irregular pattern guessing 
        /// </summary>
        Unguessable = 1
    }
}
