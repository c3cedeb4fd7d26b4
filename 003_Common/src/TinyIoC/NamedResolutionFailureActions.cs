namespace TinyIoC
{
    /// <summary>
    /// Special Named Resolution exception options
    /// </summary>
#if TINYIOC_PUBLIC
    public enum NamedResolutionFailureActions : int
#else
    internal enum NamedResolutionFailureActions : int
#endif
    {
        /// <summary>
        /// Attempt to resolve the type using an unnamed resolution
        /// </summary>
        AttemptUnnamedResolution = 0,

        /// <summary>
        /// Fail with an exception
        /// </summary>
        Fail = 1
    }
}
