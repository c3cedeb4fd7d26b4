namespace TinyIoC
{
    /// <summary>
    /// Special Unregistered Resolution options
    /// </summary>
#if TINYIOC_PUBLIC
    public enum UnregisteredResolutionActions : int
#else
    internal enum UnregisteredResolutionActions : int
#endif
    {
        /// <summary>
        /// Attempt to resolve unregistered type
        /// </summary>
        AttemptResolve = 0,

        /// <summary>
        /// Fail with an exception
        /// </summary>
        Fail = 1,

        /// <summary>
        /// Specials case of only generics attempting resolution
        /// </summary>
        GenericsOnly = 2
    }
}
